/*
 * Provides null-tolerant raise helpers: each Call overload invokes the handler only when it is not
 * null. The generic two-type delegate lets the sender be typed. The PropertyChanged overload
 * builds the event args from a property name.
 */
namespace Core.Sys
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;

	public static partial class SysFunc
	{
		/// <summary>
		/// The in modifiers let a handler written for a base sender or base args type be used where
		/// a derived type is expected.
		/// </summary>
		public delegate void EventHandler<in TSender, in TEventArgs>(TSender sender, TEventArgs eventArgs) where TEventArgs : EventArgs;
		
		[DebuggerStepThrough]
		public static void Call<TEventArgs>([CanBeNull] this EventHandler<TEventArgs> eventhandler, [CanBeNull] object sender, [CanBeNull] TEventArgs eventArgs) where TEventArgs : EventArgs
		{
			if (eventhandler != null)
			{
				eventhandler.Invoke(sender, eventArgs);
			}
		}

		[DebuggerStepThrough]
		public static void Call<TSender, TEventArgs>([CanBeNull] this EventHandler<TSender, TEventArgs> eventHandler, [CanBeNull] TSender sender, [CanBeNull] TEventArgs eventArgs) where TEventArgs : EventArgs
		{
			if (eventHandler != null)
			{
				eventHandler.Invoke(sender, eventArgs);
			}
		}

		public static void Call([CanBeNull] this PropertyChangedEventHandler eventHandler, [CanBeNull] object sender, [CanBeNull] string propertyName)
		{
			if (eventHandler != null)
			{
				eventHandler.Invoke(sender, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
