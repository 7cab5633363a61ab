/*
 * Wraps an optional progress reporter so callers can report steps without null checks. With no
 * reporter, updates are ignored and work is never treated as cancelled.
 */
namespace Core.Sys
{
	public class ProgressHelpers
	{
		public static void Begin(IDynamicProgress prog, string action, int maximum)
		{
			Begin(prog, action, maximum, AllowCancelEnum.Inherited);
		}

        public static void Begin(IDynamicProgress prog, string action, int maximum, AllowCancelEnum allowCancel)
		{
			if (prog != null)
				prog.Push(action, maximum, allowCancel);
		}

		/// <summary>
		/// Returns false once the reporter is cancelled, so a loop can stop right after reporting
		/// its current item or value.
		/// </summary>
		public static bool CurrentItem(IDynamicProgress prog, string item)
		{
			if (prog != null)
			{
				prog.Item = item;
				return !prog.Cancelled;
			}
			return true;
		}

		public static bool SetValue(IDynamicProgress prog, int value)
		{
			if (prog != null)
			{
				prog.Value = value;
				return !prog.Cancelled;
			}
			return true;
		}

		public static bool IsCancelled(IDynamicProgress prog)
		{
			return prog != null && prog.Cancelled;
		}

		public static void End(IDynamicProgress prog)
		{
			if (prog != null)
				prog.Pop();
		}
	}
}
