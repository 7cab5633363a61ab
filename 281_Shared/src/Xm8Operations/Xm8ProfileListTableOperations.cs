/*
 * Reads, adds, deletes and renames entries of the core ProfileLists table, narrowed by the
 * ProfileCode and ProfileListType held here. Instance 0 routes to the user's rows under the user's
 * Xid, and other instances are read under SharedXid. Renames fetch the row, generate a new code
 * within a length limit chosen by Type, add the row under it, then delete the old code. Existence
 * checks go through ItemExists rather than a filter.
 */
using System;

using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8ProfileListTableOperations : IXm8ProfileListTableOperations
    {
        private IXm8State _xm8State;
        private const long SharedXid = 0;

        /// <summary>
        /// Length limit handed to MakeUnique, chosen by list type: with Type FloorType a generated
        /// code may be at most 13 characters, RoomName 50, SwitchType 20, and the listed types as
        /// well as Unknown or any other type 64.
        /// </summary>
        private int MaxCodeLength
        {
            get
            {
                const int DefaultLength = 64;

                switch (Type)
                {
                    case ProfileListType.FloorType:
                        return 13;
                    case ProfileListType.RoomName:
                        return 50;
                    case ProfileListType.BaseDepth:
                    case ProfileListType.BaseMaterial:
                    case ProfileListType.BaseHeight:
                    case ProfileListType.CounterType:
                    case ProfileListType.CabinetType:
                    case ProfileListType.ApplianceCategory:
                    case ProfileListType.WallHeight:
                    case ProfileListType.WindowType:
                    case ProfileListType.DoorType:
                    case ProfileListType.SillType:
                    case ProfileListType.LabelCategory:
                    case ProfileListType.OutletType:
                        return 64;
                    case ProfileListType.SwitchType:
                        return 20;
                    case ProfileListType.Unknown:
                    default:
                        return DefaultLength;
                }
            }
        }

        public int InstanceId { get; set; }
        public int UserInstanceId { get { return 0; } }

        public long Xid { get; set; }
        public string UserCode { get; }

        public string ProfileCode { get; set; }
        public ProfileListType Type { get; set; }

        public Xm8ProfileListTableOperations(IXm8State xm8State)
        {
            Initialize(xm8State);
            ProfileCode = _xm8State.ProfileCode;
            Type = ProfileListType.Unknown;
            // UserCode is get-only and assigned only in this constructor, so it stays null when
            // the other constructor is used.
            UserCode = xm8State.UserCode;
        }

        /// <summary>
        /// ProfileCode and Type passed here scope every key and filter, so one object serves one
        /// list type of one profile.
        /// </summary>
        public Xm8ProfileListTableOperations(IXm8State xm8State, string profileCode, ProfileListType type)
        {
            Initialize(xm8State);
            ProfileCode = profileCode;
            Type = type;
        }

        private void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            InstanceId = _xm8State.Instance;
            Xid = _xm8State.UserRecord.Xid;
        }

        /// <summary>
        /// Only Type and code are passed to ItemExists, with no instance, Xid or ProfileCode, and
        /// the code generator below relies on this check.
        /// </summary>
        public bool ProfileListExists(string code)
        {
            var result = _xm8State.CoreTables.ProfileLists.ItemExists(Type, code);

            return result;
        }

        /// <summary>
        /// GetProfileListData(4, "X") builds key (4, 0, ProfileCode, Type, "X"); instance 0 instead
        /// uses the user's Xid.
        /// </summary>
        public ProfileListData GetProfileListData(int instance, string code)
        {
            if (instance == UserInstanceId)
                return GetUserProfileListData(code);

            ProfileListData data;
            var key = new ProfileListKey(instance, SharedXid, ProfileCode, Type, code);
            _xm8State.CoreTables.ProfileLists.Get(key, out data);

            return data;
        }
        public ProfileListData GetUserProfileListData(string code)
        {
            ProfileListData data;
            var key = new ProfileListKey(UserInstanceId, Xid, ProfileCode, Type, code);
            _xm8State.CoreTables.ProfileLists.Get(key, out data);

            return data;
        }

        /// <summary>
        /// Any exception from the add is swallowed and returned as false.
        /// </summary>
        public bool AddUserProfileList(ProfileListData data)
        {
            try
            {
                _xm8State.CoreTables.ProfileLists.Add(data);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool DeleteUserProfileList(string code)
        {
            var filter = new ProfileListFilter(UserInstanceId, Xid, false, ProfileCode, Type, code);
            var result = _xm8State.CoreTables.ProfileLists.Delete(filter);

            return result;
        }

        /// <summary>
        /// Returns the new code, or null if no user row has oldCode or the add fails, leaving the
        /// old row in place.
        /// </summary>
        public string RenameUserProfileList(string oldCode)
        {
            var data = GetUserProfileListData(oldCode);

            if (data == null)
                return null;

            var profile = _xm8State.CoreTables.ProfileLists.Extensions;

            try
            {

                data.Code = GenerateUniqueCode(oldCode);

                // Both codes are registered as exclusions on the table extensions, when present,
                // for the add and delete; the finally block removes them on any exit path.
                profile?.AddExclusion(data.Code);
                profile?.AddExclusion(oldCode);

                if (!AddUserProfileList(data))
                    return null;

                var result = DeleteUserProfileList(oldCode);

                return data.Code;
            }
            finally
            {
                profile?.RemoveExclusion(data.Code);
                profile?.RemoveExclusion(oldCode);
            }
        }

        /// <summary>
        /// MakeUnique gets a predicate treating a code as free when ProfileListExists is false, and
        /// is called again until its result is absent.
        /// </summary>
        public string GenerateUniqueCode(string oldCode)
        {
            string uniqueCode;

            do
            {
                uniqueCode = Uniquify.MakeUnique(
                    oldCode,
                    MaxCodeLength,
                    listCode => !ProfileListExists(listCode)
                );
            }
            while (ProfileListExists(uniqueCode));

            return uniqueCode;
        }
    }
}
