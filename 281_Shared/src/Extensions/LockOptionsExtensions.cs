/*
 * Two label mappings for a lock state: one describes the current state, and the other names the
 * action that would switch it.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class LockOptionsExtensions
    {
        public static string DisplayString(this LockOptions type)
        {
            switch(type)
            {
                case LockOptions.None: return RS.NONE;
                case LockOptions.Locked: return RS.LOCKED;
                case LockOptions.Unlocked: return RS.UNLOCKED;
                default: return type.ToString();
            }
        }
        /// <summary>
        /// Gives the opposite action: Locked yields UNLOCK and Unlocked yields LOCK. None reads
        /// NONE in both methods.
        /// </summary>
        public static string ToggleDisplayString(this LockOptions type)
        {
            switch(type)
            {
                case LockOptions.None: return RS.NONE;
                case LockOptions.Locked: return RS.UNLOCK;
                case LockOptions.Unlocked: return RS.LOCK;
                default: return type.ToString();
            }
        }
    }
}
