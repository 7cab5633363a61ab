/*
 * Gives two labels for a LockOptions value. DisplayString names the current state, while
 * ToggleDisplayString names the action that switches it.
 */
using Shared.Res;
using Sketch.Busi;

namespace Shared.Extensions
{
    public static class LockOptionsExtensions
    {
        public static string DisplayString(this LockOptions type)
        {
            switch (type)
            {
                case LockOptions.NONE:      return RS.NONE;
                case LockOptions.LOCKED:   return RS.LOCKED;
                case LockOptions.UNLOCKED:    return RS.UNLOCKED;
            }

            return type.ToString();
        }

        /// <summary>
        /// The mapping is reversed here: LOCKED shows RS.UNLOCK and UNLOCKED shows RS.LOCK. NONE
        /// has no opposite state and keeps RS.NONE.
        /// </summary>
        public static string ToggleDisplayString(this LockOptions type)
        {
            switch (type)
            {
                case LockOptions.NONE:      return RS.NONE;
                case LockOptions.LOCKED:    return RS.UNLOCK;
                case LockOptions.UNLOCKED:  return RS.LOCK;
            }

            return type.ToString();
        }
    }
}
