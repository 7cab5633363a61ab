/*
 * Reads, adds, deletes and renames rows in the state's group code table, keyed by user instance,
 * Xid, profile code and code. Initialize copies the instance, Xid and profile from the state.
 * GetGroupCodeDocData also stores the fetched row's Type, which GenerateUniqueCode then passes to
 * GroupCodeExists. RenameGroupCode chains these calls: fetch the row, pick a free code, add the
 * row under the new code, then delete the old one.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8GroupCodeOperations : IXm8GroupCodeOperations
    {
        private IXm8State _xm8State;
        /// <summary>
        /// Length limit passed to Uniquify.MakeUnique when a new code is generated.
        /// </summary>
        private const int MaxCodeLength = 12;

        public int InstanceId { get; set; }
        /// <summary>
        /// Every GroupCodeKey built here uses this constant 0, not InstanceId; InstanceId is only
        /// used in the GroupCodeExists filters.
        /// </summary>
        public int UserInstanceId => 0;
        public string UserCode => _xm8State.UserCode;
        public string ProfileCode { get; set; }
        public long Xid { get; set; }
        public GroupingType Type { get; set; }
        public bool ByInstance { get; set; }

        public Xm8GroupCodeOperations(IXm8State xm8State)
        {
            Initialize(xm8State);
        }

        /// <summary>
        /// The given profileCode replaces the state's profile that Initialize set; a null here lets
        /// the first GetGroupCodeDocData call adopt its own argument.
        /// </summary>
        public Xm8GroupCodeOperations(IXm8State xm8State, string profileCode)
        {
            Initialize(xm8State);
            ProfileCode = profileCode;
        }

        private void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            InstanceId = xm8State.Instance;
            Xid = xm8State.UserRecord.Xid;
            ProfileCode = _xm8State.ProfileCode;
        }

        public GroupCodeData GetGroupCodeDocData(string code, string profileCode)
        {
            // The argument is used only while ProfileCode is null; after that, a call naming
            // another profile still looks up the stored one.
            if (ProfileCode == null)
            {
                ProfileCode = profileCode;
            }
            GroupCodeData data;
            var key = new GroupCodeKey(UserInstanceId, Xid, ProfileCode, code);
            _xm8State.Xm8Tables.GroupCode.Get(key, out data);
            // Keeps Type in step with the fetched row, so a later GenerateUniqueCode checks codes
            // of the same grouping type.
            if (data != null)
            {
                Type = data.Type;
            }
            return data;
        }

        public bool AddGroupCode(GroupCodeData data)
        {
            try
            {
                _xm8State.Xm8Tables.GroupCode.Add(data);
            }
            catch
            {
                // Any exception from Add comes back as false, with nothing logged.
                return false;
            }
            return true;
        }

        public bool DeleteGroupCode(string name)
        {
            var groupCodeKeysToDelete = new List<GroupCodeKey>() { new GroupCodeKey(UserInstanceId, Xid, ProfileCode, name) };
            var success = false;
            _xm8State.Xm8Tables.GroupCode.DeleteListAsync(groupCodeKeysToDelete,
                    deletedKeys => success = deletedKeys.All(x => groupCodeKeysToDelete.Contains(x)));

            return success;
        }

        public string RenameGroupCode(string oldCode)
        {
            var data = GetGroupCodeDocData(oldCode, ProfileCode);
            if (data == null)
            {
                return null;
            }
            var ext = _xm8State.Xm8Tables.GroupCode.Extensions;
            try
            {
                data.Code = GenerateUniqueCode(oldCode);
                // Both codes are excluded while the add and delete run; the finally block removes
                // them on every exit path, including the early null returns.
                ext?.AddExclusion(data.Code);
                ext?.AddExclusion(oldCode);
                // The new row is added before the old one is deleted, so a failed add leaves the
                // old row in place.
                if (!AddGroupCode(data))
                {
                    return null;
                }
                DeleteGroupCode(oldCode);
                return data.Code;
            }
            finally
            {

                ext?.RemoveExclusion(data.Code);
                ext?.RemoveExclusion(oldCode);
            }
        }

        public bool GroupCodeExists(string codeName, string profile, long xid, int instance, GroupingType type)
        {
            var filter = new GroupCodeFilter(instance, xid, true, profile, codeName, type);
            // A limit of 1 is enough, because only whether any row matches is needed.
            return _xm8State.Xm8Tables.GroupCode.Count(filter, 1) > 0;
        }

        public string GenerateUniqueCode(string oldCode)
        {
            string newName;
            bool codeExists;
            do
            {
                newName = Core.Sys.Uniquify.MakeUnique(oldCode, MaxCodeLength,
                    groupCode => !GroupCodeExists(groupCode, ProfileCode, Xid, InstanceId, Type));
                // MakeUnique's result is checked again, and the loop retries until no row with
                // that code exists.
                codeExists = GroupCodeExists(newName, ProfileCode, Xid, InstanceId, Type);
            } while (codeExists);
            return newName;
        }
    }
}
