/*
 * Keeps a user's named group codes in the GroupCode table. It reads and adds codes, deletes them
 * by key, and renames a code by generating a free name of at most 12 characters. Instance, user
 * Xid and profile are taken from the state at construction and then used in every key and filter.
 * GetGroupCodeDocData also records the code's grouping type, which the uniqueness checks in
 * GenerateUniqueCode rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8GroupCodeOperations : IXm8GroupCodeOperations
    {
        private IXm8State _xm8State;

        private const int MaxCodeLength = 12;

        public int InstanceId { get; set; }

        /// <summary>
        /// Lookups and deletes by key use instance 0, where the user's own codes are kept.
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

        public Xm8GroupCodeOperations(IXm8State xm8State, string profileCode)
        {
            Initialize(xm8State);
            ProfileCode = profileCode;
        }

        private void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            InstanceId = _xm8State.Instance;
            Xid = _xm8State.UserRecord.Xid;
            ProfileCode = _xm8State.ProfileCode;
        }

        /// <summary>
        /// The profile argument is used only when ProfileCode is null; otherwise the stored profile
        /// wins. A found code sets Type as a side effect.
        /// </summary>
        public GroupCodeData GetGroupCodeDocData(string code, string profileCode)
        {
            if (ProfileCode == null)
            {
                ProfileCode = profileCode;
            }
            GroupCodeData groupCodeDoc;
            var key = new GroupCodeKey(UserInstanceId, Xid, ProfileCode, code);
            _xm8State.Xm8Tables.GroupCode.Get(key, out groupCodeDoc);
            if (groupCodeDoc != null)
            {
                Type = groupCodeDoc.Type;
            }
            return groupCodeDoc;
        }

        /// <summary>
        /// Any exception from the table is turned into false.
        /// </summary>
        public bool AddGroupCode(GroupCodeData data)
        {
            try
            {
                _xm8State.Xm8Tables.GroupCode.Add(data);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool DeleteGroupCode(string name)
        {
            // The key uses UserInstanceId, as GetGroupCodeDocData's does.
            var groupCodeKeysToDelete = new List<GroupCodeKey> { new GroupCodeKey(UserInstanceId, Xid, ProfileCode, name) };
            var success = false;

            _xm8State.Xm8Tables.GroupCode.DeleteListAsync(groupCodeKeysToDelete, (deletedKeys) => {
                success = deletedKeys.All(x => groupCodeKeysToDelete.Contains(x));
            });

            return success;
        }

        /// <summary>
        /// Returns null when the old code is not found or the add fails. Both names are excluded
        /// through the table's extensions for the duration of the rename, and the finally block
        /// removes both exclusions on every path. The copy is added before the old code is deleted.
        /// </summary>
        public string RenameGroupCode(string oldCode)
        {
            var data = GetGroupCodeDocData(oldCode, ProfileCode);
            if (data == null)
            {
                return null;
            }
            IGroupCodeExtensions extensions = _xm8State.Xm8Tables.GroupCode.Extensions;
            try
            {
                data.Code = GenerateUniqueCode(oldCode);
                extensions?.AddExclusion(data.Code);
                extensions?.AddExclusion(oldCode);
                if (!AddGroupCode(data))
                {
                    return null;
                }
                DeleteGroupCode(oldCode);
                return data.Code;
            }
            finally 
            {
                extensions?.RemoveExclusion(data.Code);
                extensions?.RemoveExclusion(oldCode);
            }
        }

        /// <summary>
        /// Counts at most one match, which is enough for an existence check.
        /// </summary>
        public bool GroupCodeExists(string codeName, string profile, long xid, int instance, GroupingType type)
        {
            var filter = new GroupCodeFilter(instance, xid, true, profile, codeName, type);
            return _xm8State.Xm8Tables.GroupCode.Count(filter, 1) > 0;
        }

        /// <summary>
        /// MakeUnique proposes a name of at most MaxCodeLength characters that passes the existence
        /// test. The result is checked once more, and the loop repeats until a name is confirmed
        /// free in this profile, user, instance and type.
        /// </summary>
        public string GenerateUniqueCode(string oldCode)
        {
            string newCode;
            bool exists;
            do
            {
                newCode = oldCode.MakeUnique(MaxCodeLength, groupCode => !GroupCodeExists(groupCode, ProfileCode, Xid, InstanceId, Type));
                exists = GroupCodeExists(newCode, ProfileCode, Xid, InstanceId, Type);

            } while (exists);

            return newCode;
        }
    }
}
