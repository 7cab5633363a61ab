/*
 * Looks up, adds, deletes and renames rows in the ProcessActivity table, each scoped to the
 * Process string this object holds. Instance 0 means the user's own rows, keyed by the user's Xid;
 * any other instance is read under SharedXid. A rename runs in order: read the row, find a unique
 * name, add the row under that name, then delete the old row.
 */
using System;

using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8ProcessActivityTableOperations : IXm8ProcessActivityTableOperations
    {
        private IXm8State _xm8State;
        private const int MaxCodeLength = 32;
        /// <summary>
        /// Xid for rows of non-user instances: GetProcessActivityData(5, "A") builds key (5, 0,
        /// Process, "A"), while instance 0 builds (0, Xid, Process, "A").
        /// </summary>
        private const long SharedXid = 0;

        public int InstanceId { get; set; }
        public int UserInstanceId { get { return 0; } }

        public long Xid { get; set; }
        public string Process { get; set; }
        public string UserCode { get { return _xm8State.UserCode; } }

        public Xm8ProcessActivityTableOperations(IXm8State xm8State)
        {
            Initialize(xm8State);
            Process = "";
        }
        public Xm8ProcessActivityTableOperations(IXm8State xm8State, string processName)
        {
            Initialize(xm8State);
            Process = processName;
        }
        /// <summary>
        /// Instance and Xid are copied once here, so later changes to the state's user record are
        /// not reflected in this object.
        /// </summary>
        private void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            InstanceId = _xm8State.Instance;
            Xid = _xm8State.UserRecord.Xid;
        }

        public bool ProcessActivityExists(int instance, string name)
        {
            if (instance == UserInstanceId)
                return UserProcessActivityExists(name);

            var filter = new ProcessActivityFilter(instance, SharedXid, false, Process, name);
            var result = _xm8State.Xm8Tables.ProcessActivity.Count(filter, 1);

            return result > 0;
        }
        public bool UserProcessActivityExists(string name)
        {
            var filter = new ProcessActivityFilter(UserInstanceId, Xid, false, Process, name);
            var result = _xm8State.Xm8Tables.ProcessActivity.Count(filter, 1);

            return result > 0;
        }

        public ProcessActivityData GetProcessActivityData(int instance, string name)
        {
            if (instance == UserInstanceId)
                return GetUserProcessActivityData(name);

            ProcessActivityData data;
            var key = new ProcessActivityKey(instance, SharedXid, Process, name);
            _xm8State.Xm8Tables.ProcessActivity.Get(key, out data);

            return data;
        }
        public ProcessActivityData GetUserProcessActivityData(string name)
        {
            ProcessActivityData data;
            var key = new ProcessActivityKey(UserInstanceId, Xid, Process, name);
            _xm8State.Xm8Tables.ProcessActivity.Get(key, out data);

            return data;
        }

        /// <summary>
        /// Any exception from the table add is swallowed and turned into false.
        /// </summary>
        public bool AddUserProcessActivity(ProcessActivityData data)
        {
            try
            {
                _xm8State.Xm8Tables.ProcessActivity.Add(data);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool DeleteUserProcessActivity(string name)
        {
            var filter = new ProcessActivityFilter(UserInstanceId, Xid, false, Process, name);
            var result = _xm8State.Xm8Tables.ProcessActivity.Delete(filter);

            return result;
        }

        /// <summary>
        /// Returns the new name, or null if no user row has oldName or the add fails, in which case
        /// the old row stays. The fetched object is renamed and added before the old row is
        /// deleted.
        /// </summary>
        public string RenameUserProcessActivity(string oldName)
        {
            var data = GetUserProcessActivityData(oldName);

            if (data == null)
                return null;

            var process = _xm8State.Xm8Tables.ProcessActivity.Extensions;

            try
            {
                data.Activity = GenerateUniqueName(oldName);

                // Both names stay registered with the table extensions, when present, across the
                // add and the delete; the finally block removes them on success, early return or
                // exception.
                process?.AddExclusion(data.Activity);
                process?.AddExclusion(oldName);

                if (!AddUserProcessActivity(data))
                    return null;

                var result = DeleteUserProcessActivity(oldName);

                return data.Activity;
            }
            finally
            {
                process?.RemoveExclusion(data.Activity);
                process?.RemoveExclusion(oldName);
            }
        }

        /// <summary>
        /// The predicate marks a candidate free when no user row of this process has it; the loop
        /// asks MakeUnique again until the returned name is absent from the table.
        /// </summary>
        public string GenerateUniqueName(string oldName)
        {
            string uniqueName;

            do
            {
                uniqueName = Uniquify.MakeUnique(
                    oldName,
                    MaxCodeLength,
                    headerCode => !UserProcessActivityExists(headerCode)
                );
            }
            while (UserProcessActivityExists(uniqueName));

            return uniqueName;
        }
    }
}
