/*
 * Plays the named sound effect once when the object starts, passing false as the second argument.
 */
using UnityEngine;
using Jalrinor.Cs;

public class SoundPlayer : MonoBehaviour
{
	public string soundName;
	
	private void Start ()
	{
		SingletonScript<SoundManager>.Instance.PlayEffect(soundName,false);
	}
}
