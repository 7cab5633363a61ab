/*
 * Checks for, reads, adds and deletes rows of the UserProfileData table. Each filter and key is
 * built from InstanceId, UserInstanceId, the user code, ProfileCode, a type and a code. Initialize
 * copies InstanceId and ProfileCode from the state at construction, and both can be reassigned
 * through their setters. Xid and UserCode are read from the state on each access.
 */
using System;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Shared.Logging;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Basic table operations for the UserProfileData table in IXRERIO.db.
    ///
    /// </summary>
    public class Xm8UserProfileDataOperations: global::Xm8Operations.IXm8UserProfileDataOperations
    {
        #region Fields

        private IXm8State _xm8State;

        #endregion

        #region Properties

        /// <summary>
        /// This is a snapshot taken in Initialize, so later changes to the state's Instance are not
        /// picked up unless this is set again.
        /// </summary>
        public int InstanceId { get; set; }

        public int UserInstanceId => Ixrerio.Interface.ITables.Xm8Constants.UserInstanceId;

        public long Xid => _xm8State.UserRecord.Xid;

        public UserProfileDataType Type { get; set; }

        public string ProfileCode { get; set; }

        public string UserCode => _xm8State.UserCode;

        #endregion

        #region 'User' methods

        public bool AddUserProfileData(UserProfileDataData data)
        {
            try
            {
                _xm8State.Xm8Tables.UserProfileData.Add(data);
            }
            catch
            {
                return false;
            }
            return true;
        }


        public bool DeleteUserProfileData(string code, UserProfileDataType type)
        {
            // The delete is limited to the current InstanceId, user code, ProfileCode, the given
            // type and the code.
            return _xm8State.Xm8Tables.UserProfileData.Delete(new UserProfileDataFilter(InstanceId, UserInstanceId, false, UserCode, ProfileCode, type, code));
        }

        public UserProfileDataData GetUserProfileData(string code, UserProfileDataType type)
        {
            // The out value from Get is returned without looking at Get's return value.
            _xm8State.Xm8Tables.UserProfileData.Get(new UserProfileDataKey(InstanceId, UserInstanceId, UserCode, ProfileCode, type, code), out UserProfileDataData data);
            return data;
        }
        #endregion

        #region Constructors/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xm8State">State object.</param>
        public Xm8UserProfileDataOperations(IXm8State xm8State)
        {
            Initialize(xm8State);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xm8State">State object.</param>
        /// <param name="profileCode">The profile code to use.</param>
        /// <param name="type">The data type to use.</param>
        public Xm8UserProfileDataOperations(IXm8State xm8State, String profileCode, UserProfileDataType type)
        {
            // Initialize runs first, so the profileCode argument replaces the one copied from the
            // state.
            Initialize(xm8State);
            ProfileCode = profileCode;
            Type = type;
        }
        #endregion

        public bool UserProfileDataExists(string code, UserProfileDataType type)
        {
            // Any positive count, with 1 passed as the second argument, counts as existing.
            return _xm8State.Xm8Tables.UserProfileData.Count(new UserProfileDataFilter(InstanceId, UserInstanceId, false, UserCode, ProfileCode, type, code), 1) > 0;
        }

        private void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            InstanceId = _xm8State.Instance;
            ProfileCode = _xm8State.ProfileCode;
        }
    }
}
