/*
 * Turns a DataRow into a key and payload pair for one of four tables: user-profile, profile, user
 * or instance data. The instance id and xid come from the caller. The row supplies the type, code,
 * profile, user code, description and data blob through the column helpers at the bottom.
 */
using System.Collections.Generic;
using System.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using IDbUtils = Core.Interface.IDatabase.IDbUtils;

namespace DataMigrationTool.Model
{
    public class DataRowConverter
    {
        /// <summary>
        /// The key is built from instance, xid, user, profile, type and code, with the type column
        /// text converted by UserProfileDataTypes.StringToEnum. The selection item carries no
        /// description.
        /// </summary>
        public static KeyValuePair<UserProfileDataKey, UserProfileDataData> ConvertToUserProfileDataData(int instanceId, DataRow row, int xid)
        {
            var key = new UserProfileDataKey(
                instanceId,
                xid,
                GetUserCode(row),
                GetProfile(row),
                UserProfileDataTypes.StringToEnum(GetType(row)),
                GetCode(row));

            var data = new UserProfileDataData(
                new UserProfileData2SelectionItem(
                    key,
                    null),
                GetDataBytes(row));

            return new KeyValuePair<UserProfileDataKey, UserProfileDataData>(key, data);
        }

        /// <summary>
        /// Same pattern without a user. The type enum is wrapped in ProfileDataType, and the
        /// description is null.
        /// </summary>
        public static KeyValuePair<ProfileData2Key, ProfileDataData> ConvertToProfileDataData(int instanceId, DataRow row, int xid)
        {
            var key = new ProfileData2Key(
                instanceId,
                xid,
                GetProfile(row),
                new ProfileDataType(ProfileDataTypes.StringToEnum(GetType(row))),
                GetCode(row));

            var data = new ProfileDataData(
                new ProfileData2SelectionItem(
                    key,
                    null),
                GetDataBytes(row));

            return new KeyValuePair<ProfileData2Key, ProfileDataData>(key, data);
        }

        /// <summary>
        /// User data keys have no profile. Unlike the two profile variants, this one copies the
        /// description column into the selection item.
        /// </summary>
        public static KeyValuePair<UserDataKey, UserDataData> ConvertToUserDataData(int instanceId, DataRow row, int xid)
        {
            var key = new UserDataKey(
                instanceId,
                xid,
                GetUserCode(row),
                UserDataTypes.StringToEnum(GetType(row)),
                GetCode(row));

            var data = new UserDataData(
                new UserData2SelectionItem(
                    key,
                    GetDescription(row)),
                GetDataBytes(row));

            return new KeyValuePair<UserDataKey, UserDataData>(key, data);
        }

        /// <summary>
        /// The key holds only instance, xid, type and code, with no user or profile; the
        /// description is copied.
        /// </summary>
        public static KeyValuePair<InstanceDataKey, InstanceDataData> ConvertToInstanceDataData(int instanceId, DataRow row, int xid)
        {
            var key = new InstanceDataKey(
                instanceId,
                xid,
                InstanceDataTypes.StringToEnum(GetType(row)),
                GetCode(row));

            var data = new InstanceDataData(
                new InstanceData2SelectionItem(
                    key,
                    GetDescription(row)),
                GetDataBytes(row));

            return new KeyValuePair<InstanceDataKey, InstanceDataData>(key, data);
        }

        #region Implementation

        /// <summary>
        /// Each helper reads one named column through the IDbUtils conversions, so these names must
        /// match the source table's columns.
        /// </summary>
        private static byte[] GetDataBytes(DataRow row) => IDbUtils.ColumnAsBlob(row, "data");

        private static string GetType(DataRow row) => IDbUtils.ColumnAsString(row, "type");

        private static int GetXid(DataRow row) => IDbUtils.ColumnAsInteger(row, "xid");

        /// <summary>
        /// Public, unlike the other helpers, so callers can read a row's code directly.
        /// </summary>
        public static string GetCode(DataRow row) => IDbUtils.ColumnAsString(row, "code");

        private static string GetDescription(DataRow row) => IDbUtils.ColumnAsString(row, "description");

        private static string GetProfile(DataRow row) => IDbUtils.ColumnAsString(row, "profile");

        private static string GetUserCode(DataRow row)
        {
            return IDbUtils.ColumnAsString(row, "user_code");
        }
        #endregion
    }
}
