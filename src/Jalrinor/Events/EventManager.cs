/*
 * Post looks up only the event's runtime type, so a listener registered for a base type or an
 * interface is never called.
 */
using System;
using System.Collections.Generic;
using Jalrinor.Cs;

namespace Jalrinor.Events
{
	public interface IEvent
	{
	}

	public class EventManager : SingletonScript<EventManager>
	{
		private Dictionary<Type,Action<IEvent>> listeners = new Dictionary<Type,Action<IEvent>>();

		public void AddListener<T>(Action<T> listener) where T : IEvent
		{
			Action<IEvent> current;
			listeners.TryGetValue(typeof(T), out current);
			// current is null for a type's first listener, and adding a delegate to null gives the
			// new delegate alone.
			listeners[typeof(T)] = current + (e => listener((T)e));
		}

		/// <summary>
		/// Delivers the event to what listens for its type.
		/// </summary>
		public void Post(IEvent e)
		{
			Action<IEvent> listener;
			if(listeners.TryGetValue(e.GetType(), out listener))
				listener(e);
		}
	}
}
