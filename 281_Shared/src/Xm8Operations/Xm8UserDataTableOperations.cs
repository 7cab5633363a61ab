using System;
using System.Linq;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Logging;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Basic table operations for the UserData2 table in both IXRERIO.db and XM8User.db.
    ///
    /// </summary>
    public class Xm8UserDataTableOperations: global::Xm8Operations.IXm8UserDataTableOperations
    {
        #region Fields

        private readonly IXm8State _xm8State;

        #endregion

        #region Properties
        public int InstanceId => _xm8State.Instance;

        public int UserInstanceId => Ixrerio.Interface.ITables.Xm8Constants.UserInstanceId;

        /// <summary>
        /// Unlike the sketch template operations, the Xid comes from the user record.
        /// </summary>
        public long Xid => _xm8State.UserRecord.Xid;

        public UserDataType Type { get; set; }

        public string UserCode => _xm8State.UserCode;

        #endregion

        #region Constructors-Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xm8State">state object instance</param>
        public Xm8UserDataTableOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
            // Defaults to Reg, which also sets the 50-character code limit used by GetCodeLength.
            Type = UserDataType.Reg;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xm8State">state object instance</param>
        /// <param name="type">The type of data being stored</param>
        public Xm8UserDataTableOperations(IXm8State xm8State, UserDataType type)
        {
            _xm8State = xm8State;
            Type = type;
        }
        #endregion

        #region UserUserData methods

        public bool AddUserUserData(UserDataData data)
        {
            try
            {
                // Any exception from the insert is swallowed and reported as false.
                _xm8State.CoreTables.UserData.Add(data);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes a record of a particular type from this table.
        /// </summary>
        /// <param name="code">The code of the record to delete.</param>
        /// <param name="type">The type of the record to delete.</param>
        /// <returns>True if the record was successfully deleted.</returns>
        public bool DeleteUserData(string code, UserDataType type)
        {
            // The filter uses the Type property, not the type argument, so a type that differs
            // from Type is ignored here.
            return _xm8State.CoreTables.UserData.Delete(new UserDataFilter(InstanceId, Xid, true, UserCode, Type, code));
        }



        /// <summary>
        /// Copies the record under a unique code, then deletes the old one. Returns the new code,
        /// or null if the record is missing or the insert fails.
        /// </summary>
        public string RenameUserData(string oldCode, UserDataType type)
        {
            // The lookup goes through the user instance and the Type property, whatever type is
            // passed in.
            var userDataData = GetUserSpecificUserData(oldCode);
            if (userDataData is null)
            {
                return null;
            }

            var extension = _xm8State.CoreTables.UserData.Extensions;

            try
            {
                userDataData.Code = GenerateUniqueCode(oldCode, type);
                // Both codes are excluded from the extension during the swap, and the finally
                // block always releases them.
                extension?.AddExclusion(userDataData.Code);
                extension?.AddExclusion(oldCode);

                if (!AddUserUserData(userDataData))
                {
                    return null;
                }

                // The old record is removed only after the copy was added, so a failure never
                // loses the data.
                DeleteUserData(oldCode, type);
                return userDataData.Code;
            }
            finally
            {
                extension?.RemoveExclusion(userDataData.Code);
                extension?.RemoveExclusion(oldCode);
            }
        }

        /// <summary>
        /// Gets the UserData with the specified instance, user code and code.
        /// </summary>
        /// <param name="instance">The instance of the code to find.</param>
        /// <param name="code">The code of to find.</param>
        /// <returns>The UserData if it can be found; otherwise null.</returns>
        public UserDataData GetUserDataData(int instance, string code)
        {
            // The key is built from the Type property. data stays null when nothing matches.
            _xm8State.CoreTables.UserData.Get(new UserDataKey(instance, Xid, UserCode, Type, code), out UserDataData data);
            return data;
        }

        public UserDataData GetUserSpecificUserData(string code)
        {
            return GetUserDataData(UserInstanceId, code);
        }


        /// <summary>
        /// Determines if the UserData specific to a particular user exists in the specified instance(s).
        /// </summary>
        public bool UserDataExists(string code, UserDataType type)
        {
            // The filter uses InstanceId, unlike the lookups, which use UserInstanceId.
            return _xm8State.CoreTables.UserData.BestMatchExists(new UserDataFilter(InstanceId, Xid, true, UserCode, type, code), out var _);
        }

        /// <summary>
        /// Retries until the candidate is confirmed unused after MakeUnique returns, guarding
        /// against a code taken in between.
        /// </summary>
        public string GenerateUniqueCode(string oldCode, UserDataType type)
        {
            do
            {
                var uniqueUserDataCode = Uniquify.MakeUnique(oldCode, GetCodeLength(), (userDataCode) =>
                {
                    return !UserDataExists(userDataCode, type);
                });

                if (UserDataExists(uniqueUserDataCode, type))
                {
                    continue;
                }

                return uniqueUserDataCode;
            }
            while (true);
        }

        /// <summary>
        /// Gets the maximum number of character in the Code column for a given user data type.
        /// </summary>
        /// <returns>The maximum length.</returns>
        private int GetCodeLength()
        {
            // Reg codes allow 50 characters and every other type allows 32. For example, a
            // 60-character Reg code is limited to 50.
            return Type == UserDataType.Reg ? 50 : 32;
        }

        #endregion
    }
}
