/*
 * Checks for, reads, adds, deletes and renames rows of the SketchTemplate table through the
 * state's Xm8Tables. Requests for the user instance use the current user's Xid. Other instances
 * use SharedXid, which is 0. A rename fetches the user row, gives it a name generated to be free
 * among user rows, adds it and then deletes the old row. Both names stay in the table's Extensions
 * exclusions for the duration. Names come from Uniquify.MakeUnique, capped at MaxCodeLength
 * characters.
 */
using System;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Logging;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Basic table operations for the SketchTemplate table in IXRERIO.db.
    ///
    /// </summary>
    public class Xm8SketchTemplateTableOperations : global::Xm8Operations.IXm8SketchTemplateTableOperations
    {
        /// <summary>
        /// Every property reads through this state, so each call sees the state's values at that
        /// time.
        /// </summary>
        private readonly IXm8State _xm8State;

        public int InstanceId => _xm8State.Instance;

        public string UserCode => _xm8State.UserCode;

        public long Xid => _xm8State.UserXid;

        public int UserInstanceId => Ixrerio.Interface.ITables.Xm8Constants.UserInstanceId;

        /// <summary>
        /// The XID of all the shared records.
        /// </summary>
        private const Int64 SharedXid = 0;

        /// <summary>
        /// The maximum number of character in the SketchTemplate.Name column.
        /// </summary>
        private const int MaxCodeLength = 24;

        public Xm8SketchTemplateTableOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        #region 'User' methods

        /// <summary>
        /// A count above zero, with 1 passed as the second argument, counts as the name existing
        /// for this user.
        /// </summary>
        public bool UserSketchTemplateExists(string name)
        {
            var filter = new SketchTemplateFilter(UserInstanceId, Xid, false, name);
            return _xm8State.Xm8Tables.SketchTemplate.Count(filter, 1) > 0;
        }

        /// <summary>
        /// If instance equals UserInstanceId, the check goes to the user's own rows. Any other
        /// instance is checked against rows with SharedXid.
        /// </summary>
        public bool SketchTemplateExists(int instance, string name)
        {
            if (instance == UserInstanceId)
            {
                return UserSketchTemplateExists(name);
            }
            else
            {
                var filter = new SketchTemplateFilter(instance, SharedXid, false, name);
                return _xm8State.Xm8Tables.SketchTemplate.Count(filter, 1) > 0;
            }
        }

        /// <summary>
        /// Only rows in the user instance under the current user's Xid match this filter.
        /// </summary>
        public bool DeletbrimeRelTemplate(string name)
        {
            var filter = new SketchTemplateFilter(UserInstanceId, Xid, false, name);
            return _xm8State.Xm8Tables.SketchTemplate.Delete(filter);
        }

        public SketchTemplateData GetSketchTemplateData(int instance, string name)
        {
            if (instance == UserInstanceId)
            {
                return GetUserSketchTemplateData(name);
            }
            else
            {
                // The out value from Get is returned as it is. The method does not look at Get's
                // return value.
                _xm8State.Xm8Tables.SketchTemplate.Get(new SketchTemplateKeyItem(instance, SharedXid, name), out SketchTemplateData data);
                return data;
            }
        }

        public SketchTemplateData GetUserSketchTemplateData(string name)
        {
            var key = new SketchTemplateKeyItem(UserInstanceId, Xid, name);
            _xm8State.Xm8Tables.SketchTemplate.Get(key, out SketchTemplateData data);
            return data;
        }

        /// <summary>
        /// Any exception thrown by Add is turned into false.
        /// </summary>
        public bool AddUserSketchTemplate(SketchTemplateData data)
        {
            try
            {
                _xm8State.Xm8Tables.SketchTemplate.Add(data);
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns null if the old name has no user row or the add fails. The old row is deleted
        /// only after the new one has been added, so a failed add leaves it in place.
        /// </summary>
        public string RenameUserSketchTemplate(string oldName)
        {
            var sketchTemplateData = GetUserSketchTemplateData(oldName);
            if (sketchTemplateData == null)
            {
                return null;
            }

            var extension = _xm8State.Xm8Tables.SketchTemplate.Extensions;

            try
            {
                // The fetched object is renamed in place and then added as the new row.
                sketchTemplateData.Name = GenerateUniqueName(oldName);
                extension?.AddExclusion(sketchTemplateData.Name);
                extension?.AddExclusion(oldName);

                if (!AddUserSketchTemplate(sketchTemplateData))
                {
                    return null;
                }

                DeletbrimeRelTemplate(oldName);
                return sketchTemplateData.Name;
            }
            finally
            {
                // Runs on every exit path, including the null return after a failed add.
                extension?.RemoveExclusion(sketchTemplateData.Name);
                extension?.RemoveExclusion(oldName);
            }
        }

        public string GenerateUniqueName(string oldName)
        {
            do
            {
                // The callback gets each candidate name and returns true when no user row has it.
                var uniqueHeaderCode = Uniquify.MakeUnique(oldName, MaxCodeLength, (headerCode) =>
                {
                    return !UserSketchTemplateExists(headerCode);
                });

                // The result is checked again, and the loop runs until a name with no user row is
                // returned.
                if (UserSketchTemplateExists(uniqueHeaderCode))
                {
                    continue;
                }

                return uniqueHeaderCode;
            }
            while (true);
        }

        #endregion


    }
}
