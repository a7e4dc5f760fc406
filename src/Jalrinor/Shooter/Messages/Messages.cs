using Jalrinor.Cs;

namespace Jalrinor.Shooter.Messages
{
	public enum MessageType
	{
		None,
		Hitted
	}

	/// <summary>
	/// What an item that takes messages implements.
	/// </summary>
	public interface IMessageHandler
	{
		void Handle<T>(IMessageHandler source, SwitchMessage<MessageType,T> switchMessage, params object[] messages);
	}
}
