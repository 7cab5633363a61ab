/*
 * Extension helpers that call a delegate or event handler only when it is not null. Each RunFunc
 * overload forwards its arguments and returns the delegate's result, or returns a caller-supplied
 * default when the delegate is null. The OutFunc overloads also fill the out parameter, taking it
 * from the delegate or from a supplied default. The Call overloads raise event handlers the same
 * way and do nothing when no handler is attached. DebuggerStepThrough makes the debugger step over
 * these wrappers and straight into the target delegate.
 */
using System;
using System.Diagnostics;
using Core.Sys.NoRes;

namespace Core.Sys
{
	public static class SysFunc
	{
		[DebuggerStepThrough]
		public static TResult RunFunc<TResult>([CanBeNull] this Func<TResult> func, TResult defaultResult = default(TResult))
		{
			// The delegate arrives as a parameter, so the null test and the call use the same
			// reference even if the field it came from is cleared in between. Example: RunFunc on
			// a null Func<int> with defaultResult 5 returns 5 without calling anything.
			return null != func ? func() : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T, TResult>([CanBeNull] this Func<T, TResult> func, T arg, TResult defaultResult = default(TResult))
		{
			return null != func ? func(arg) : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, TResult>([CanBeNull] this Func<T1, T2, TResult> func, T1 arg1, T2 arg2, TResult defaultResult = default(TResult))
		{
			return null != func ? func(arg1 , arg2) : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, TResult>([CanBeNull] this Func<T1, T2, T3, TResult> func, T1 arg1, T2 arg2, T3 arg3, TResult defaultResult = default(TResult))
		{
			return null != func ? func(arg1, arg2, arg3) : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, TResult>([CanBeNull] this Func<T1, T2, T3, T4, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, TResult defaultResult = default(TResult))
		{
			return null != func ? func(arg1, arg2, arg3, arg4) : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, TResult>([CanBeNull] this Func<T1, T2, T3, T4, T5, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, TResult defaultResult = default(TResult))
		{
			return null != func ? func(arg1, arg2, arg3, arg4, arg5) : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, T6, TResult>([CanBeNull] this Func<T1, T2, T3, T4, T5, T6, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, TResult defaultResult = default(TResult))
		{
			return null != func ? func(arg1, arg2, arg3, arg4, arg5, arg6) : defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<TOutPut,TResult> ([CanBeNull] this OutFunc<TOutPut,TResult> func, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			// A null delegate never runs, so the out parameter has to be set here before
			// returning. C# requires every path to assign it.
			if (null != func)
				return func(out output);
			// The caller gets defaultOutput, which is default(TOutPut) unless given, and the
			// result value from defaultResult.
			output = defaultOutput;
			return defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T, TOutPut, TResult>([CanBeNull] this OutFunc<T, TOutPut, TResult> func, T arg, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (null != func)
				return func(arg, out output);
			output = defaultOutput;
			return defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, TOutPut, TResult> func, T1 arg1, T2 arg2, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (null != func)
				return func(arg1 , arg2, out output);
			output = defaultOutput;
			return defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (null != func)
				return func(arg1, arg2, arg3, out output);
			output = defaultOutput;
			return defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, T4, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (null != func)
				return func(arg1, arg2, arg3, arg4, out output);
			output = defaultOutput;
			return defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, T4, T5, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (null != func)
				return func(arg1, arg2, arg3, arg4, arg5, out output);
			output = defaultOutput;
			return defaultResult;
		}
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, T6, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, T4, T5, T6, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (null != func)
				return func(arg1, arg2, arg3, arg4, arg5, arg6, out output);
			output = defaultOutput;
			return defaultResult;
		}

		/// <summary>
		/// Raises a standard EventHandler&lt;TEventArgs&gt;. Neither sender nor eventArgs is
		/// checked for null; both are passed through as they are.
		/// </summary>
		[DebuggerStepThrough]
		public static void Call<TEventArgs>([CanBeNull] this EventHandler<TEventArgs> eventhandler, [CanBeNull] object sender, [CanBeNull] TEventArgs eventArgs)
			where TEventArgs : EventArgs
		{
			if (null != eventhandler)
				eventhandler(sender, eventArgs);
		}
		[DebuggerStepThrough]
		public static void Call<TSender, TEventArgs>([CanBeNull] this EventHandler<TSender, TEventArgs> eventHandler, [CanBeNull] TSender sender, [CanBeNull] TEventArgs eventArgs)
			where TEventArgs : EventArgs
		{
			if (null != eventHandler)
				eventHandler(sender, eventArgs);
		}
		/// <summary>
		/// A typed variant of the standard event handler: the sender has its own type parameter
		/// instead of object. Both type parameters are contravariant (in), so a handler written for
		/// a base type can be assigned where a derived type is expected.
		/// </summary>
		public delegate void EventHandler<in TSender, in TEventArgs>(TSender sender, TEventArgs eventArgs) where TEventArgs : EventArgs;
		/// <summary>
		/// The PropertyChangedEventArgs object is only created when a handler is attached. With no
		/// subscribers, raising a change allocates nothing.
		/// </summary>
		public static void Call([CanBeNull] this System.ComponentModel.PropertyChangedEventHandler eventHandler, [CanBeNull] object sender, [CanBeNull] string propertyName)
		{
			if (null != eventHandler)
				eventHandler(sender, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}
}
