/*
 * Looks up, adds, deletes and renames rows of the Process table, keyed by instance, Xid and
 * process name. Instance 0 routes to the user's rows under the user's Xid, and other instances use
 * SharedXid. Renaming reads the row, picks an unused name, adds a copy under it, then deletes the
 * old row.
 */
using System;

using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8ProcessTableOperations : IXm8ProcessTableOperations
    {
        private IXm8State _xm8State;
        /// <summary>
        /// Limit passed to Uniquify.MakeUnique for generated process names.
        /// </summary>
        private const int MaxNameLength = 30;
        private const long SharedXid = 0;

        public int InstanceId { get; set; }
        public int UserInstanceId { get { return 0; } }

        public long Xid { get; set; }
        public string UserCode { get { return _xm8State.UserCode; } }

        /// <summary>
        /// Instance and user Xid are read once at construction and not refreshed from the state
        /// afterwards.
        /// </summary>
        public Xm8ProcessTableOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
            InstanceId = _xm8State.Instance;
            Xid = _xm8State.UserRecord.Xid;
        }

        /// <summary>
        /// Instance equal to UserInstanceId (0) is delegated to UserProcessExists; e.g.
        /// ProcessExists(3, "P") counts rows matching (3, 0, "P").
        /// </summary>
        public bool ProcessExists(int instance, string name)
        {
            if (instance == UserInstanceId)
                return UserProcessExists(name);

            var filter = new ProcessFilter(instance, SharedXid, false, name);
            var result = _xm8State.Xm8Tables.Process.Count(filter, 1);

            return result > 0;
        }
        public bool UserProcessExists(string name)
        {
            var filter = new ProcessFilter(UserInstanceId, Xid, false, name);
            var result = _xm8State.Xm8Tables.Process.Count(filter, 1);

            return result > 0;
        }

        public ProcessData GetProcessData(int instance, string name)
        {
            if (instance == UserInstanceId)
                return GetUserProcessData(name);

            ProcessData data;
            var key = new ProcessKey(instance, SharedXid, name);
            _xm8State.Xm8Tables.Process.Get(key, out data);

            return data;
        }
        public ProcessData GetUserProcessData(string name)
        {
            ProcessData data;
            var key = new ProcessKey(UserInstanceId, Xid, name);
            _xm8State.Xm8Tables.Process.Get(key, out data);

            return data;
        }

        /// <summary>
        /// Failure of any kind in the table add is reported only as false; the exception is
        /// discarded.
        /// </summary>
        public bool AddUserProcess(ProcessData data)
        {
            try
            {
                _xm8State.Xm8Tables.Process.Add(data);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool DeleteUserProcess(string name)
        {
            var filter = new ProcessFilter(UserInstanceId, Xid, false, name);
            var result = _xm8State.Xm8Tables.Process.Delete(filter);

            return result;
        }

        /// <summary>
        /// Null means either no user row named oldName or a failed add; the old row is deleted only
        /// after the add succeeds.
        /// </summary>
        public string RenameUserProcess(string oldName)
        {
            var data = GetUserProcessData(oldName);

            if (data == null)
                return null;

            var process = _xm8State.Xm8Tables.Process.Extensions;

            try
            {
                data.Process = GenerateUniqueName(oldName);

                // The new and old names are added as exclusions on the table extensions for the
                // duration of the add and delete, and the finally block always removes both.
                process?.AddExclusion(data.Process);
                process?.AddExclusion(oldName);

                if (!AddUserProcess(data))
                    return null;

                var result = DeleteUserProcess(oldName);

                return data.Process;
            }
            finally
            {
                process?.RemoveExclusion(data.Process);
                process?.RemoveExclusion(oldName);
            }
        }

        /// <summary>
        /// Repeats MakeUnique until UserProcessExists confirms the returned name is not in the
        /// table.
        /// </summary>
        public string GenerateUniqueName(string oldName)
        {
            string uniqueName;

            do
            {
                uniqueName = Uniquify.MakeUnique(
                    oldName,
                    MaxNameLength,
                    processName => !UserProcessExists(processName)
                );
            }
            while (UserProcessExists(uniqueName));

            return uniqueName;
        }
    }
}
