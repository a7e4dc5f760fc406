using UnityEngine;
using Jalrinor.Shooter.Messages;
using Jalrinor.Cs;
using Dev;

/// <summary>
/// The base of items that take messages.
/// </summary>
public abstract class AbsItem : MonoBehaviour, IMessageHandler
{
	public virtual void Handle<T> (IMessageHandler source, SwitchMessage<MessageType, T> switchMessage, params object[] messages)
	{
		Log.D(gameObject.name + " handled " + switchMessage.type);
	}
}
