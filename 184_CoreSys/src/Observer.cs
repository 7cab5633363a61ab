/*
 * Runs a callback once every awaited id has been reported, and keeps one shared handler list per
 * message type that each sent message is passed to.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Core.Sys
{
	public class ActionOnAlert<E>
	{
		public ActionOnAlert([NotNull]List<E> idsToWaitFor, [NotNull]Action onComplete)
		{
			IDs = idsToWaitFor;
			OnComplete = onComplete;
		}

		/// <summary>
		/// Remove drops only the first match, so ids [1, 2, 2] need three alerts. An unknown id
		/// changes nothing, and each alert made while the list is empty runs OnComplete again.
		/// </summary>
		public void alert(E id)
		{
			IDs.Remove(id);

			if (IDs.Count == 0)
				SysAction.RunAction(OnComplete);
		}

		readonly List<E> IDs;
		readonly Action OnComplete;
	}

	public class Messenger<V> where V : XactMessage
	{
		/// <summary>
		/// Because this field is static in a generic class, one dictionary exists per closed
		/// Messenger&lt;V&gt;, and it only ever holds the key typeof(V).
		/// </summary>
		private static Dictionary<Type, object> _registry = new Dictionary<Type, object>();

		protected Messenger()
		{
			_messageHandlers = new List<Action<V>>();
		}

		public void SendMessage(V message)
		{
			// Handlers run from a snapshot, so a handler may register or unregister during
			// dispatch.
			foreach (Action<V> handler in _messageHandlers.ToArray())
				SysAction.RunAction(handler, message);
		}

		public void Register(Action<V> handler)
		{
			_messageHandlers.Add(handler);
		}

		public void Unregister(Action<V> handler)
		{
			_messageHandlers.Remove(handler);
		}

		public static Messenger<V> Get()
		{
			object existingValue;
			if (_registry.TryGetValue(typeof(V), out existingValue))
				return existingValue as Messenger<V>;

			Messenger<V> newMessenger = new Messenger<V>();
			_registry.Add(typeof(V), newMessenger);
			return newMessenger;
		}

		List<Action<V>> _messageHandlers;
	}
}
