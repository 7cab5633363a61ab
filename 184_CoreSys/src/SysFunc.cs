/*
 * Provides extension methods that invoke a possibly null delegate and return caller-supplied
 * defaults instead of throwing. One set covers Func with zero to six arguments. The other covers
 * OutFunc delegates with zero to six inputs plus an out value; when the delegate is null, both the
 * out value and the result get defaults. DebuggerStepThrough keeps the debugger from stepping into
 * these wrappers.
 */
namespace Core.Sys
{
	using System;
	using System.Diagnostics;
	
	public static partial class SysFunc
	{
		/// <summary>
		/// When func is null, defaultResult is returned unchanged. With the default parameter that
		/// means null for reference types and zero or false for value types. For example, a null
		/// Func&lt;int&gt; yields 0 and a null Func&lt;string&gt; yields null.
		/// </summary>
		[DebuggerStepThrough]
		public static TResult RunFunc<TResult>([CanBeNull] this Func<TResult> func, TResult defaultResult = default(TResult))
		{
			return func != null ? func.Invoke() : defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T, TResult>([CanBeNull] this Func<T, TResult> func, T arg, TResult defaultResult = default(TResult))
		{
			// Only the null check guards the call, so exceptions thrown by func reach the caller.
			return func != null ? func.Invoke(arg) : defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, TResult>([CanBeNull] this Func<T1, T2, TResult> func, T1 arg1, T2 arg2, TResult defaultResult = default(TResult))
		{
			return func != null ? func.Invoke(arg1, arg2) : defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, TResult>([CanBeNull] this Func<T1, T2, T3, TResult> func, T1 arg1, T2 arg2, T3 arg3, TResult defaultResult = default(TResult))
		{
			return func != null ? func.Invoke(arg1, arg2, arg3) : defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, TResult>([CanBeNull] this Func<T1, T2, T3, T4, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, TResult defaultResult = default(TResult))
		{
			return func != null ? func.Invoke(arg1, arg2, arg3, arg4) : defaultResult;
		}
		
		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, TResult>([CanBeNull] this Func<T1, T2, T3, T4, T5, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, TResult defaultResult = default(TResult))
		{
			// The caller still evaluates the argument expressions when func is null, since
			// arguments are computed before the call.
			return func != null ? func.Invoke(arg1, arg2, arg3, arg4, arg5) : defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, T6, TResult>([CanBeNull] this Func<T1, T2, T3, T4, T5, T6, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, TResult defaultResult = default(TResult))
		{
			return func != null ? func.Invoke(arg1, arg2, arg3, arg4, arg5, arg6) : defaultResult;
		}

		/// <summary>
		/// An out parameter must be assigned on every path, so a null func copies defaultOutput
		/// into it. Otherwise the delegate itself assigns it.
		/// </summary>
		[DebuggerStepThrough]
		public static TResult RunFunc<TOutPut, TResult>([CanBeNull] this OutFunc<TOutPut, TResult> func, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (func != null)
			{
				return func.Invoke(out output);
			}
			
			// For example, a null delegate called with only the out variable sets output to
			// default(TOutPut), such as 0 for int, and returns default(TResult), such as false for
			// bool.
			output = defaultOutput;
			return defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T, TOutPut, TResult>([CanBeNull] this OutFunc<T, TOutPut, TResult> func, T arg, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (func != null)
			{
				return func.Invoke(arg, out output);
			}

			output = defaultOutput;
			return defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, TOutPut, TResult> func, T1 arg1, T2 arg2, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			// When func is present, defaultOutput has no effect, because only the delegate sets
			// the out value.
			if (func != null)
			{
				return func.Invoke(arg1, arg2, out output);
			}

			output = defaultOutput;
			return defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (func != null)
			{
				return func.Invoke(arg1, arg2, arg3, out output);
			}

			output = defaultOutput;
			return defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, T4, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (func != null)
			{
				return func.Invoke(arg1, arg2, arg3, arg4, out output);
			}

			output = defaultOutput;
			return defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, T4, T5, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (func != null)
			{
				return func.Invoke(arg1, arg2, arg3, arg4, arg5, out output);
			}

			output = defaultOutput;
			return defaultResult;
		}

		[DebuggerStepThrough]
		public static TResult RunFunc<T1, T2, T3, T4, T5, T6, TOutPut, TResult>([CanBeNull] this OutFunc<T1, T2, T3, T4, T5, T6, TOutPut, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, out TOutPut output, TOutPut defaultOutput = default(TOutPut), TResult defaultResult = default(TResult))
		{
			if (func != null)
			{
				return func.Invoke(arg1, arg2, arg3, arg4, arg5, arg6, out output);
			}

			output = defaultOutput;
			return defaultResult;
		}
	}
}
