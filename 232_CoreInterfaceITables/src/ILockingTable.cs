/*
 * Row locking by key, with an owner, a lock type, an optional override of the maximum lock time
 * and a minimum-type check. The async form passes each result to an onComplete callback instead of
 * returning it.
 */
using System;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
    public interface ILockingTable<Key>
    {
        bool Lock(Key key, LockTypeEnum lockType, string owner, out string[] lockedBy, TimeSpan? maxLockTimeOverride = null);
        bool IsLocked(Key key, LockTypeEnum minLockType);
        bool Unlock(Key key);
    }

    public interface ILockingTableAsync<Key> : ILockingTable<Key>
    {
        void LockAsync(Key key, LockTypeEnum lockType, string owner, TimeSpan? maxLockTimeOverride, Action<bool, string[]> onComplete);
        void IsLockedAsync(Key key, LockTypeEnum minLockType, Action<bool> onComplete);
        void UnlockAsync(Key key, Action<bool> onComplete);
    }
}
