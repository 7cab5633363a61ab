/*
 * Declares the per-instance lock table, in which locks are keyed by an object type and object
 * name, held by an owner string and graded by LockTypeEnum. It also offers bulk clearing, owner
 * transfer, owner queries and crash recovery. Lock and Unlock have async callback forms.
 */
using System;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface ILocks : ICoreInstanceTable
    {
        /// <summary>
        /// DefaultOwner is settable; Lock and ChangeLockOwner take the owner explicitly.
        /// </summary>
        string DefaultOwner { get; set; }

        bool Lock(string objType, string objName, LockTypeEnum lockType, string owner, out string[] lockedBy);

        bool IsLocked(string objType, string objName);

        bool IsLocked(string objType, string objName, LockTypeEnum minLockType);

        bool Unlock(string objType, string objName);

        /// <summary>
        /// Clears locks matching both an owner and a process string. ClearMyLocks takes no
        /// arguments, and ClearAllOldLocks takes a verify flag.
        /// </summary>
        bool ClearLocks(string owner, string process);

        bool ClearMyLocks();

        bool ClearAllOldLocks(bool verify);

        /// <summary>
        /// Moves a lock of the given type from prevOwner to newOwner.
        /// </summary>
        bool ChangeLockOwner(string objType, string objName, LockTypeEnum lockType, string prevOwner, string newOwner);

        string[] GetOwners(string objType, string objName);

        string[] GetOwners(string objType, string objName, LockTypeEnum lockType);

        void UpdateActiveLocks();

        bool RecoverFromCrash();

        void LockAsync(string objType, string objName, LockTypeEnum lockType, string owner,
                       Action<bool, string[]> onComplete);

        void UnlockAsync(string objType, string objName, Action<bool> onComplete);
    }
}
