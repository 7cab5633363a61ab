/*
 * Wraps a progress reporter so each call is skipped when the reporter is null, and the update
 * methods report whether work may go on. Begin pushes a level and End pops it, so the two are
 * meant to be called in pairs.
 */
namespace Core.Sys
{
    public class ProgressHelpers
    {
        public static void Begin(IDynamicProgress prog, string action, int maximum)
        {
            // Uses Inherited as the default cancel setting.
            Begin(prog, action, maximum, AllowCancelEnum.Inherited);
        }

        public static void Begin(IDynamicProgress prog, string action, int maximum, AllowCancelEnum allowCancel)
        {
            if (prog != null)
            {
                prog.Push(action, maximum, allowCancel);
            }
        }

        public static bool CurrentItem(IDynamicProgress prog, string item)
        {
            if (prog != null)
            {
                prog.Item = item;
                // Gives false once cancellation is requested, so a loop can stop. With no reporter
                // it always gives true.
                return !prog.Cancelled;
            }
            return true;
        }

        // Value the current position we want to display in dialog box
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
            {
                prog.Pop();
            }
        }
    }
}
