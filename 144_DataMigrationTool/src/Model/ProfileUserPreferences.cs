/*
 * Copies one profile's preference rows from the 28 database to the 29 database. The constructor
 * asks both states for profile-switched copies, and the callbacks store them in Xm8State28 and
 * Xm8State29. Set28Values then reads rows of each preference type from the 28 UserProfileData and
 * ProfileData tables into the row-collection properties. SetIn29 converts each row through
 * DataRowConverter, using an xid looked up in userRecs by the row's code, and calls AddOrUpdate on
 * the matching 29 table. The calls must run in that order: callbacks done, then Set28Values, then
 * SetIn29.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Db.Database;
using Core.Interface.ITables;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

namespace DataMigrationTool.Model
{
    public class ProfileUserPreferences
    {
        private IXm8State Xm8State28 { get; set; }
        private IXm8State Xm8State29 { get; set; }
        /// <summary>
        /// The field is static, so all instances share it; whichever 29 callback runs last sets its
        /// value.
        /// </summary>
        private static int _xid;

        #region Transformed Assets
        
        /// <summary>
        /// The as cast yields null when the table is not the concrete type, and the Get methods
        /// then fail when they read TypeColumn.
        /// </summary>
        private UserProfileData UserProfileData28 => Xm8State28.Xm8Tables.UserProfileData as UserProfileData;
        private ProfileData ProfileData28 => Xm8State28.Xm8Tables.ProfileData as ProfileData;
        private UserProfileData UserProfileData29 => Xm8State29.Xm8Tables.UserProfileData as UserProfileData;
        private ProfileData ProfileData29 => Xm8State29.Xm8Tables.ProfileData as ProfileData;
        #endregion

        public ProfileUserPreferences(IXm8State xm8State28, IXm8State xm8State29, string profileCode)
        {
            // The states are set only when the callbacks run. Until then Xm8State28 and Xm8State29
            // are null, and every table property above throws on access.
            xm8State28.ChangeProfileAsCopyAsync(profileCode, (state, reason) => { Xm8State28 = state as IXm8State; });
            xm8State29.ChangeProfileAsCopyAsync(profileCode,
                (state, reason) =>
                {
                    Xm8State29 = state as IXm8State;
                    // checked makes a UserXid outside the int range, for example 2^31, throw
                    // OverflowException inside the callback instead of wrapping to a negative
                    // number.
                    _xid = checked((int) Xm8State29.UserXid);
                });
        }

        /// <summary>
        /// Region and vendor rows are written twice: the rows read from ProfileData28 go to
        /// ProfileData29, and the rows read from UserProfileData28 go to UserProfileData29.
        /// Overload resolution on the table argument picks the right converter for each.
        /// </summary>
        public void SetIn29(int instanceId, Dictionary<string, int> userRecs)
        {
            #region UserProfileData

            AddProjDefaultsRows(instanceId, UserProfileData29, ProjDefaultsRows, userRecs);
            AddSketchOptionsRows(instanceId, UserProfileData29, SketchOptionsRows, userRecs);
            AddSystemSettingsRows(instanceId, ProfileData29, SystemSettingsRows, userRecs);
            AddPermitsFeesRows(instanceId, UserProfileData29, PermitsFeesRows, userRecs);
            AddRegionSettingsRows(instanceId, ProfileData29, RegionSettingsProfileRows, userRecs);
            AddVendorDefaultsRows(instanceId, ProfileData29, VendorDefaultsProfileRows, userRecs);
            // UserProfileData29 is the concrete UserProfileData type, so this call binds to the
            // UserProfileData overload of AddRegionSettingsRows rather than the IProfileData2 one.
            AddRegionSettingsRows(instanceId, UserProfileData29, RegionSettingsRows, userRecs);
            AddVendorDefaultsRows(instanceId, UserProfileData29, VendorDefaultsRows, userRecs);
            AddThirdPartyRows(instanceId, UserProfileData29, ThirdPartyRows, userRecs);

            #endregion
        }

        /// <summary>
        /// Needs Xm8State28 from the constructor callback. Each property gets the rows of one type,
        /// read with all columns.
        /// </summary>
        public void Set28Values()
        {
            ProjDefaultsRows = GetProjDefaultsRows(UserProfileData28);
            SketchOptionsRows = GetSketchOptionsRows(UserProfileData28);
            SystemSettingsRows = GetSystemSettingsRows(ProfileData28);
            PermitsFeesRows = GetPermitsFeesRows(UserProfileData28);
            RegionSettingsRows = GetRegionSettingsRows(UserProfileData28);
            VendorDefaultsRows = GetVendorDefaultsRows(UserProfileData28);
            RegionSettingsProfileRows = GetRegionSettingsRows(ProfileData28);
            VendorDefaultsProfileRows = GetVendorDefaultsRows(ProfileData28);
            ThirdPartyRows = GetThirdPartyRows(UserProfileData28);
        }

        #region Local Properties

        /// <summary>
        /// These collections are written by Set28Values and read by SetIn29. If SetIn29 runs first,
        /// its foreach loops meet null collections.
        /// </summary>
        private DataRowCollection ProjDefaultsRows { get; set; }
        private DataRowCollection SketchOptionsRows { get; set; }
        private DataRowCollection SystemSettingsRows { get; set; }
        private DataRowCollection PermitsFeesRows { get; set; }
        private DataRowCollection RegionSettingsRows { get; set; }
        private DataRowCollection VendorDefaultsRows { get; set; }
        private DataRowCollection RegionSettingsProfileRows { get; set; }
        private DataRowCollection VendorDefaultsProfileRows { get; set; }
        private DataRowCollection ThirdPartyRows { get; set; }
        private DataRowCollection PriceListRows { get; set; }
        #endregion

        #region Static Methods

        /// <summary>
        /// Third-party rows are the user profile rows whose type is ProfileDataTypeBase.
        /// </summary>
        private static DataRowCollection GetThirdPartyRows(UserProfileData userProfileData)
        {
            var whereTypeCondition = WhereTypeIs(userProfileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.ProfileDataTypeBase));

            return GetDataRows(userProfileData, whereTypeCondition);
        }

        /// <summary>
        /// Converts each row to user profile data through AddRowsToUserProfileData, with the same
        /// per-row steps as AddUserProfileDataRow.
        /// </summary>
        private static void AddThirdPartyRows(int instanceId, IUserProfileData2 userprofileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            AddRowsToUserProfileData(instanceId, userprofileData2, rows, userRecs);
        }

        /// <summary>
        /// The vendor-defaults rows are the rows whose type column equals the PhotoPrefs string.
        /// This overload reads them from the profile-level table.
        /// </summary>
        private static DataRowCollection GetVendorDefaultsRows(ProfileData profileData)
        {
            var whereTypeCondition = WhereTypeIs(profileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.PhotoPrefs));

            return GetDataRows(profileData, whereTypeCondition);
        }

        /// <summary>
        /// Same PhotoPrefs filter as the ProfileData overload, applied to the user-level table.
        /// </summary>
        private static DataRowCollection GetVendorDefaultsRows(UserProfileData userProfileData)
        {
            var whereTypeCondition = WhereTypeIs(userProfileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.PhotoPrefs));

            return GetDataRows(userProfileData, whereTypeCondition);
        }

        private static void AddVendorDefaultsRows(int instanceId, IUserProfileData2 userprofileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                AddUserProfileDataRow(instanceId, userprofileData2, row, userRecs);
            }
        }

        /// <summary>
        /// Profile-level rows are converted with ConvertToProfileDataData, the same per-row steps
        /// as AddProfileDataRow.
        /// </summary>
        private static void AddVendorDefaultsRows(int instanceId, IProfileData2 profileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                var xid = GetXidFromUser(userRecs, row);
                var data = DataRowConverter.ConvertToProfileDataData(instanceId, row, xid);
                profileData2.AddOrUpdate(null, data.Key, data.Value);
            }
        }

        private static DataRowCollection GetRegionSettingsRows(ProfileData profileData)
        {
            var whereTypeCondition = WhereTypeIs(profileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.RegionSettings));

            return GetDataRows(profileData, whereTypeCondition);
        }

        private static DataRowCollection GetRegionSettingsRows(UserProfileData profileData)
        {
            var whereTypeCondition = WhereTypeIs(profileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.RegionSettings));

            return GetDataRows(profileData, whereTypeCondition);
        }

        /// <summary>
        /// Writes user-level region rows through AddUserProfileDataRow; a UserProfileData argument
        /// is passed on as IUserProfileData2.
        /// </summary>
        private static void AddRegionSettingsRows(int instanceId, UserProfileData userProfileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                AddUserProfileDataRow(instanceId, userProfileData2, row, userRecs);
            }
        }

        /// <summary>
        /// Profile-level region rows are converted with ConvertToProfileDataData and written to the
        /// IProfileData2 table.
        /// </summary>
        private static void AddRegionSettingsRows(int instanceId, IProfileData2 profileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                var xid = GetXidFromUser(userRecs, row);
                var data = DataRowConverter.ConvertToProfileDataData(instanceId, row, xid);
                profileData2.AddOrUpdate(null, data.Key, data.Value);
            }
        }

        /// <summary>
        /// Selects the rows whose type is PermitsFees from the user-level table only.
        /// </summary>
        private static DataRowCollection GetPermitsFeesRows(UserProfileData userProfileData)
        {
            var whereTypeCondition = WhereTypeIs(userProfileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.PermitsFees));

            return GetDataRows(userProfileData, whereTypeCondition);
        }

        private static void AddPermitsFeesRows(int instanceId, IUserProfileData2 userProfileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                AddUserProfileDataRow(instanceId, userProfileData2, row, userRecs);
            }
        }

        /// <summary>
        /// System settings are read only from the profile-level table, never from the user-level
        /// one.
        /// </summary>
        private static DataRowCollection GetSystemSettingsRows(ProfileData profileData)
        {
            var whereTypeCondition = WhereTypeIs(profileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.SystemSettings));

            return GetDataRows(profileData, whereTypeCondition);
        }

        private static void AddSystemSettingsRows(int instanceId, IProfileData2 userProfileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                AddProfileDataRow(instanceId, userProfileData2, row, userRecs);
            }
        }

        /// <summary>
        /// Unlike the other filters, this one takes its type string from UserProfileDataTypes and
        /// the SketchPrefs value.
        /// </summary>
        private static DataRowCollection GetSketchOptionsRows(UserProfileData userProfileData)
        {
            var whereTypeCondition = WhereTypeIs(userProfileData.TypeColumn, UserProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.UserProfileDataType.SketchPrefs));

            return GetDataRows(userProfileData, whereTypeCondition);
        }

        private static void AddSketchOptionsRows(int instanceId, IUserProfileData2 userProfileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                AddUserProfileDataRow(instanceId, userProfileData2, row, userRecs);
            }
        }

        /// <summary>
        /// Selects the rows whose type is ProjDefaults from the user-level table.
        /// </summary>
        private static DataRowCollection GetProjDefaultsRows(UserProfileData userProfileData)
        {
            var whereTypeCondition = WhereTypeIs(userProfileData.TypeColumn, ProfileDataTypes.EnumToString(Ixrerio.Interface.ITables.ProfileDataTypeEnum.ProjDefaults));

            return GetDataRows(userProfileData, whereTypeCondition);
        }

        private static void AddProjDefaultsRows(int instanceId, IUserProfileData2 userProfileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                AddUserProfileDataRow(instanceId, userProfileData2, row, userRecs);
            }
        }

        #endregion

        #region User Profile Data

        /// <summary>
        /// For each row, looks up the xid, converts the row to a key/value pair and upserts it, so
        /// a row whose key already exists in 29 updates that entry.
        /// </summary>
        private static void AddRowsToUserProfileData(int instanceId, IUserProfileData2 userProfileData2,
            DataRowCollection rows, Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                var xid = GetXidFromUser(userRecs, row);
                var data = DataRowConverter.ConvertToUserProfileDataData(instanceId, row, xid);
                userProfileData2.AddOrUpdate(null, data.Key, data.Value);
            }
        }
        #endregion
        #region Static Methods

        /// <summary>
        /// Requests every column by index, plus one condition on the type column; the third
        /// argument is passed as null. With 5 columns, for example, the index array is [0,1,2,3,4].
        /// </summary>
        private static DataRowCollection GetDataRows(Table table, WhereConditions whereConditions)
        {
            var columns = AllColumns(table.Layout.Columns.Length);
            DataRowCollection dataRows;
            table.GetDataRows(columns, whereConditions, null, out dataRows);
            return dataRows;
        }

        /// <summary>
        /// Produces 0..columnCount-1; a count of 0 gives an empty array.
        /// </summary>
        private static int[] AllColumns(int columnCount)
        {
            return Enumerable.Range(0, columnCount).ToArray();
        }

        /// <summary>
        /// Builds a single condition that ties the type column to the given type value.
        /// </summary>
        private static WhereConditions WhereTypeIs(int typeColumn, object type)
        {
            return new WhereConditions(new WhereCondition(typeColumn, type));
        }

        /// <summary>Adds row to user profile data table within 29 database</summary>
        private static void AddUserProfileDataRow(int instanceId, IUserProfileData2 userProfileData2, DataRow row,
            Dictionary<string, int> userRecs)
        {
            var xid = GetXidFromUser(userRecs, row);
            var data = DataRowConverter.ConvertToUserProfileDataData(instanceId, row, xid);
            userProfileData2.AddOrUpdate(null, data.Key, data.Value);
        }

        /// <summary>
        /// A code missing from userRecs yields xid 0, because TryGetValue sets the out value to
        /// default. A null code makes Dictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        private static int GetXidFromUser(Dictionary<string, int> userRecs, DataRow row)
        {
            var xid = 0;
            userRecs.TryGetValue(DataRowConverter.GetCode(row), out xid);
            return xid;
        }

        /// <summary>
        /// Profile-level counterpart of AddUserProfileDataRow: it converts with
        /// ConvertToProfileDataData and upserts into the IProfileData2 table.
        /// </summary>
        private static void AddProfileDataRow(int instanceId, IProfileData2 profileData2, DataRow row,
            Dictionary<string, int> userRecs)
        {
            var xid = GetXidFromUser(userRecs, row);
            var data = DataRowConverter.ConvertToProfileDataData(instanceId, row, xid);
            profileData2.AddOrUpdate(null, data.Key, data.Value);
        }

        #endregion
    }
}
