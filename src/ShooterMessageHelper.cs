/*
 * Shorthands that build the Jalrinor messaging switch objects. The OnMessage variants take a
 * message type plus payload, and the OnType variants take the payload alone. The non-generic
 * overloads fix the type parameter to int, and the C variants build the non-generic switch
 * classes.
 */
using Jalrinor.Shooter.Messages;
using Jalrinor.Cs;

public class ShooterMessageHelper
{
	public static SwitchMessage<MessageType,T> OnMessage<T>(MessageType messageType, params object[] messages)
	{
		return new SwitchMessage<MessageType,T>(messageType,messages);
	}
	
	public static SwitchMessage<MessageType,int> OnMessage(MessageType messageType, params object[] messages)
	{
		return new SwitchMessage<MessageType,int>(messageType,messages);
	}
	
	public static SwitchMessageC<MessageType> OnMessageC(MessageType messageType, params object[] messages)
	{
		return new SwitchMessageC<MessageType>(messageType,messages);
	}
	
	public static SwitchType<T> OnType<T>(params object[] messages)
	{
		return SwitchType<T>.On<T>(messages);
	}
	
	public static SwitchType<int> OnType(params object[] messages)
	{
		return SwitchType<int>.On<int>(messages);
	}
	
	public static SwitchTypeC OnTypeC(params object[] messages)
	{
		return SwitchTypeC.On(messages);
	}
}
