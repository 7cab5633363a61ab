/*
 * Reads, adds, deletes and renames ProfileData rows of the user instance 0 under the user's Xid,
 * narrowed by the ProfileCode and Type this object holds. Instance and Xid are read from the state
 * on every access rather than stored. A rename fetches the row, generates an unused code, adds the
 * row under it, then deletes the old code; GetProfileDataRequest wraps a fetched row into a
 * request object.
 */
using System;

using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8ProfileDataTableOperations : IXm8ProfileDataTableOperations
    {
        private readonly IXm8State _xm8State;
        private const int MaxCodeLength = 60;

        public int InstanceId => _xm8State.Instance;
        public int UserInstanceId => 0;
        public long Xid => _xm8State.UserRecord.Xid;

        public string ProfileCode { get; set; }
        public ProfileDataTypeEnum Type { get; set; }
        public string UserCode => _xm8State.UserCode;

        public Xm8ProfileDataTableOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
            // A null ProfileCode from the state becomes an empty string.
            ProfileCode = xm8State.ProfileCode ?? "";
            Type = ProfileDataTypeEnum.Unknown;
        }
        /// <summary>
        /// A call with only the state binds to the one-argument constructor above, because C#
        /// prefers the overload without omitted optional parameters; this one is used once a type
        /// or profile is passed.
        /// </summary>
        public Xm8ProfileDataTableOperations(IXm8State xm8State, ProfileDataTypeEnum type = ProfileDataTypeEnum.Unknown, string profile = "")
        {
            _xm8State = xm8State;

            ProfileCode = profile;
            Type = type;
        }

        /// <summary>
        /// Exceptions from the add are swallowed and reported as false.
        /// </summary>
        public bool AddUserProfileData(ProfileDataData data)
        {
            try
            {
                _xm8State.Xm8Tables.ProfileData.Add(data);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool DeleteProfileData(string code)
        {
            var filter = new ProfileDataFilter(UserInstanceId, Xid, false, ProfileCode, new ProfileDataType(Type), code);
            var result = _xm8State.Xm8Tables.ProfileData.Delete(filter);

            return result;
        }

        /// <summary>
        /// Returns the new code, or null if no row has oldCode or the add fails; exclusions on the
        /// table extensions cover both codes during the add and delete and are cleared in the
        /// finally block.
        /// </summary>
        public string RenameProfileData(string oldCode)
        {
            ProfileDataData data = GetProfileDataData(oldCode);

            if (data == null)
                return null;

            var profile = _xm8State.Xm8Tables.ProfileData.Extensions;

            try
            {
                data.Code = GenerateUniqueCode(oldCode);

                profile?.AddExclusion(data.Code);
                profile?.AddExclusion(oldCode);

                if (!AddUserProfileData(data))
                    return null;

                var result = DeleteProfileData(oldCode);

                return data.Code;
            }
            finally
            {
                profile?.RemoveExclusion(data.Code);
                profile?.RemoveExclusion(oldCode);
            }
        }

        public ProfileDataData GetProfileDataData(string code)
        {
            ProfileDataData data;
            var key = new ProfileData2Key(UserInstanceId, Xid, ProfileCode, new ProfileDataType(Type), code);
            _xm8State.Xm8Tables.ProfileData.Get(key, out data);

            return data;
        }
        /// <summary>
        /// Type is sent as its enum member name, and InstanceId is always the user instance 0.
        /// </summary>
        public ProfileDataRequest GetProfileDataRequest(string code)
        {
            ProfileDataData data = GetProfileDataData(code);

            var res = new ProfileDataRequest {
                Code = data.Code,
                Type = Type.ToString(),
                Description = data.Desc,
                Xid = data.Xid,
                Data = data.DocBytes,
                InstanceId = UserInstanceId,
                Profile = ProfileCode
            };

            return res;
        }

        public bool ProfileDataExists(string code)
        {
            var filter = new ProfileDataFilter(UserInstanceId, Xid, false, ProfileCode, new ProfileDataType(Type), code);
            var result = _xm8State.Xm8Tables.ProfileData.Count(filter, 1);

            return result > 0;
        }
        /// <summary>
        /// The predicate reports a code free when ProfileDataExists finds no row; MakeUnique is
        /// called again until the returned code is absent.
        /// </summary>
        public string GenerateUniqueCode(string oldCode)
        {
            string uniqueCode;

            do
            {
                uniqueCode = Uniquify.MakeUnique(
                    oldCode,
                    MaxCodeLength,
                    profileDataCode => !ProfileDataExists(profileDataCode)
                );
            }
            while (ProfileDataExists(uniqueCode));

            return uniqueCode;
        }
    }
}
