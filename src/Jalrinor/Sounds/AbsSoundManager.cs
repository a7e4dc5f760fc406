using UnityEngine;
using Jalrinor.Cs;

namespace Jalrinor.Sounds
{
	public abstract class AbsSoundManager<T> : SingletonScript<T> where T : MonoBehaviour
	{
		private AudioClip Load(string name)
		{
			return Resources.Load(name, typeof(AudioClip)) as AudioClip;
		}

		/// <summary>
		/// Plays the clip once at the point.
		/// </summary>
		public void PlayEffect(string name, Vector3 position)
		{
			AudioSource.PlayClipAtPoint(Load(name), position);
		}

		/// <summary>
		/// Plays the clip on the manager's own source, looping or once.
		/// </summary>
		public void PlayEffect(string name, bool loop)
		{
			AudioSource source = GetComponent<AudioSource>();
			if(source == null)
				source = gameObject.AddComponent<AudioSource>();
			source.clip = Load(name);
			source.loop = loop;
			source.Play();
		}
	}
}
