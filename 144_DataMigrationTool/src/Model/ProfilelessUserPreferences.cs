/*
 * Copies four groups of rows that are not tied to a profile from the 28 tables to the 29 tables.
 * These are signatures from global data, user-company-code rows from user data, and
 * ApplicationToolbarState and WebServiceState rows from instance data. GetFrom28 snapshots them
 * into an immutable instance, and SetIn29 writes that snapshot. Signature blobs are reloaded as
 * XactDoc objects. The other rows go through DataRowConverter, with an xid found in userRecs by
 * the row's code.
 */
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Interface.IDatabase;
using Core.Sys.XactDocs;

namespace DataMigrationTool.Model
{
    internal class ProfilelessUserPreferences
    {
        /// <summary>Gets all needed data from 28</summary>
        public static ProfilelessUserPreferences GetFrom28(GlobalData globalData, UserData userData,
            InstanceData instanceData)
        {
            var signatureRows = GetSignatureRows(globalData);
            var userOptionsRows = GetUserOptionsRows(userData);
            var ecsDownloadListRows = GetEcsDownloadListRows(instanceData);
            var ecsDownloadRows = GetEcsDownloadRows(instanceData);

            return new ProfilelessUserPreferences(signatureRows, userOptionsRows, ecsDownloadListRows, ecsDownloadRows);
        }

        /// <summary>
        /// The signature rows are written without instanceId or userRecs; the other three groups
        /// use both.
        /// </summary>
        public static void SetIn29(int instanceId, ProfilelessUserPreferences profileUserPreferences,
            IGlobalData globalData, IUserData2 userData2, IInstanceData2 instanceData2,
            Dictionary<string, int> userRecs)
        {
            AddSignatureRows(globalData, profileUserPreferences.SignatureRows);
            AddUserOptionsRows(instanceId, userData2, profileUserPreferences.UserOptionsRows, userRecs);
            AddEcsDownloadListRows(instanceId, instanceData2, profileUserPreferences.EcsDownloadListRows, userRecs);
            AddEcsDownloadRows(instanceId, instanceData2, profileUserPreferences.EcsDownloadRows, userRecs);
        }

        /// <summary>
        /// Private, so instances come only from GetFrom28.
        /// </summary>
        private ProfilelessUserPreferences(DataRowCollection signatureRows, DataRowCollection userOptionsRows,
            DataRowCollection ecsDownloadListRows, DataRowCollection ecsDownloadRows)
        {
            SignatureRows = signatureRows;
            UserOptionsRows = userOptionsRows;
            EcsDownloadRows = ecsDownloadRows;
            EcsDownloadListRows = ecsDownloadListRows;
        }

        #region Local Properties

        private DataRowCollection SignatureRows { get; }
        private DataRowCollection UserOptionsRows { get; }
        private DataRowCollection EcsDownloadRows { get; }
        private DataRowCollection EcsDownloadListRows { get; }
        #endregion

        #region Static Methods

        /// <summary>
        /// The rows stored as EcsDownloadRows are the instance rows whose type is
        /// ApplicationToolbarState.
        /// </summary>
        private static DataRowCollection GetEcsDownloadRows(InstanceData instanceData)
        {
            var whereTypeCondition = WhereTypeIs(instanceData.TypeColumn,
                InstanceDataTypes.EnumToString(Core.Interface.ITables.InstanceDataType.ApplicationToolbarState));

            return GetDataRows(instanceData, whereTypeCondition);
        }

        private static void AddEcsDownloadRows(int instanceId, IInstanceData2 instanceData2, DataRowCollection rows,
            Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                var xid = GetXidFromUser(userRecs, row);
                var data = DataRowConverter.ConvertToInstanceDataData(instanceId, row, xid);
                instanceData2.AddOrUpdate(null, data.Key, data.Value);
            }
        }

        /// <summary>
        /// The rows stored as EcsDownloadListRows are the instance rows whose type is
        /// WebServiceState.
        /// </summary>
        private static DataRowCollection GetEcsDownloadListRows(InstanceData instanceData)
        {
            var whereTypeCondition = WhereTypeIs(instanceData.TypeColumn,
                InstanceDataTypes.EnumToString(Core.Interface.ITables.InstanceDataType.WebServiceState));

            return GetDataRows(instanceData, whereTypeCondition);
        }

        private static void AddEcsDownloadListRows(int instanceId, IInstanceData2 instanceData2, DataRowCollection rows,
            Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                var xid = GetXidFromUser(userRecs, row);
                var data = DataRowConverter.ConvertToInstanceDataData(instanceId, row, xid);
                instanceData2.AddOrUpdate(null, data.Key, data.Value);
            }
        }

        /// <summary>
        /// The rows stored as user options are the user rows whose type is UserCompanyCode.
        /// </summary>
        private static DataRowCollection GetUserOptionsRows(UserData userData)
        {
            const UserDataType type = UserDataType.UserCompanyCode;
            var whereTypeCondition = WhereTypeIs(userData.TypeColumn, UserDataTypes.EnumToString(type));

            return GetDataRows(userData, whereTypeCondition);
        }

        private static void AddUserOptionsRows(int instanceId, IUserData2 userData2, DataRowCollection rows,
            Dictionary<string, int> userRecs)
        {
            foreach (DataRow row in rows)
            {
                var xid = GetXidFromUser(userRecs, row);
                var data = DataRowConverter.ConvertToUserDataData(instanceId, row, xid);
                userData2.AddOrUpdate(null, data.Key, data.Value);
            }
        }

        /// <summary>
        /// A code missing from userRecs gives xid 0. A null code makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        private static int GetXidFromUser(Dictionary<string, int> userRecs, DataRow row)
        {
            var xid = 0;
            userRecs.TryGetValue(DataRowConverter.GetCode(row), out xid);
            return xid;
        }

        private static DataRowCollection GetSignatureRows(GlobalData globalData)
        {
            var whereTypeCondition = WhereTypeIs(globalData.TypeColumn, GlobalDataTypes.EnumToString(Core.Interface.ITables.GlobalDataType.Signature));

            DataRowCollection dataRows;
            // Only column indexes 1 and 3 are fetched. AddSignatureRows reads the rows by the
            // names "code" and "data", so those columns must be among the two selected.
            globalData.GetDataRows(new[] { 1, 3 }, whereTypeCondition, null, out dataRows);
            return dataRows;
        }

        private static void AddSignatureRows(IGlobalData globalData, DataRowCollection rows)
        {
            foreach (DataRow row in rows)
            {
                var code = IDbUtils.ColumnAsString(row, "code");

                var blob = IDbUtils.ColumnAsBlob(row, "data");
                var xactDoc = new XactDoc();

                // The && stops Load from being called on a null blob. Rows with no blob, or whose
                // blob fails to load, are skipped without any error.
                if (blob != null && xactDoc.Load(blob, true))
                {
                    // The code becomes the key, an empty string fills the fourth argument, and the
                    // parsed document is stored instead of the raw blob.
                    globalData.AddOrUpdate(null, GlobalDataType.Signature, code, string.Empty, xactDoc);
                }
            }
        }

        /// <summary>
        /// Same helper as in ProfileUserPreferences: it fetches every column index with one type
        /// condition.
        /// </summary>
        private static DataRowCollection GetDataRows(Table table, WhereConditions whereConditions)
        {
            var columns = AllColumns(table.Layout.Columns.Length);
            DataRowCollection dataRows;
            table.GetDataRows(columns, whereConditions, null, out dataRows);
            return dataRows;
        }

        private static int[] AllColumns(int columnCount)
        {
            return Enumerable.Range(0, columnCount).ToArray();
        }

        private static WhereConditions WhereTypeIs(int typeColumn, object type)
        {
            return new WhereConditions(new WhereCondition(typeColumn, type));
        }

        #endregion
    }
}
