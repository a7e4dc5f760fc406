using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A stack of UI states, each with the message it was opened with.
/// </summary>
public class ShooterUIManager : MonoBehaviour
{
	public string currentStateName = string.Empty;
	public object currentMessage;
	private Stack<KeyValuePair<string,object>> states = new Stack<KeyValuePair<string,object>>();

	public void Next(string stateName, object message)
	{
		states.Push(new KeyValuePair<string,object>(currentStateName, currentMessage));
		currentStateName = stateName;
		currentMessage = message;
	}

	public void Last()
	{
		KeyValuePair<string,object> state = states.Pop();
		currentStateName = state.Key;
		currentMessage = state.Value;
	}
}
