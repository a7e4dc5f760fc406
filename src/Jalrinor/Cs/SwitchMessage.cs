using System;

namespace Jalrinor.Cs
{
	/// <summary>
	/// A switch over a message: each case runs only for its message type and the types of the messages.
	/// </summary>
	public class SwitchMessageC<E>
	{
		public E type;
		public object[] messages;

		public SwitchMessageC(E type, object[] messages)
		{
			this.type = type;
			this.messages = messages;
		}

		public void Case<A,B>(E type, Action<A,B> action)
		{
			if(Equals(this.type, type) && messages.Length == 2 && messages[0] is A && messages[1] is B)
				action((A)messages[0], (B)messages[1]);
		}
	}

	public class SwitchMessage<E,T> : SwitchMessageC<E>
	{
		public SwitchMessage(E type, object[] messages) : base(type, messages)
		{
		}
	}

	/// <summary>
	/// A switch over the messages' types; it holds the messages.
	/// </summary>
	public class SwitchTypeC
	{
		public object[] messages;

		public SwitchTypeC(object[] messages)
		{
			this.messages = messages;
		}

		public static SwitchTypeC On(params object[] messages)
		{
			return new SwitchTypeC(messages);
		}
	}

	public class SwitchType<T> : SwitchTypeC
	{
		public SwitchType(object[] messages) : base(messages)
		{
		}

		public static SwitchType<U> On<U>(params object[] messages)
		{
			return new SwitchType<U>(messages);
		}
	}
}
