/*
 * Describes the layout of the "user_data" table and adds rows to it. Each row holds an instance, a
 * user code, a document type, a code, an optional description and a compressed document. GetLayout
 * runs in the constructor and, as a side effect, stores index i1 in the static _index1.
 * UpdateLayout later creates that index when the layout is upgraded at version 3, so a table
 * object must be constructed before UpdateLayout can create the index. The public Add overload
 * writes an empty code and an empty description. As a result, every row it adds for a given user
 * and type has the same four i0 key values.
 */
using System;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    ///     The table for per-user data. It stores the data as documents keyed by instance, user, type and code
    /// </summary>
    public class UserDataPrevious : SimpleInstanceTypeTable
    {
        #region Column Constants

        /// <summary>
        /// Positions in the columns array built by GetLayout. Add and the index definitions pick
        /// columns by these numbers, so they must follow that array's order.
        /// </summary>
        private const int colInstance = 0;
        private const int colUser = 1;
        private const int colType = 2;
        private const int colCode = 3;
        private const int colDesc = 4;
        private const int colData = 5;

        #endregion

        /// <summary>
        ///     Valid doc types for the value part of the table
        /// </summary>
        public class TYPES 
        {
            #region Valid Types
            /// <summary>
            /// Type strings stored in the "type" column. AllTypes gathers them into the list that
            /// the constructor passes to the base table.
            /// </summary>
            public const string TYPE_SMARTLIST_INFO = "SLInfo";
            public const string TYPE_SMARTLIST_DIALOG_INFO = "SLDialogInfo";
            public const string TYPE_WORK_ORDER_INFO = "WorkOrderInfo";
            public const string TYPE_XC_USER_DATA = "XCUserData";
            public const string TYPE_SL2_INFO = "SL2Info";
            public const string TYPE_PROJ_FILTER = "ProjFilter";
            public const string TYPE_REMOTE_PROJ_FILTER = "RemoteProjFilter";
            public const string TYPE_CC_UI = "CC_UI";
            public const string TYPE_TAG_FILTER_DATA = "TagFilterData";
            public const string TYPE_ONLINE_PREFS = "OnlinePrefs";
            public const string TYPE_ONLINE_USER_SESSION = "OnlineUserSession";
            public const string TYPE_XCO_CC_SMARTLIST_INFO = "XcoCcSlInfo";
            public const string TYPE_XCO_EW_SMARTLIST_INFO = "XcoEwSlInfo";
            public const string TYPE_SCHEDULE_TASK = "UserScheduleTask";
            public const string TYPE_SCHEDULE_GANTT_SETTINGS = "UserScheduleGanttSettings";
            public const string TYPE_ESTIMAGE_UI = "Estimate_UI";
            public const string TYPE_ALTABEX_SETTINGS = "AltaBexSettings";
            public const string TYPE_PREFERRED_CULTURE = "PreferredCulture";
            public const string TYPE_MSM_IMPORT = "MsmImport";
            public const string TYPE_LAST_USED_PROJECTS = "LastUsedProjects";
            public const string TYPE_EST_FILTER_CRITERIA = "EstFilterCriteria";
            public const string TYPE_LAST_USED = "LastUsed";
            public const string TYPE_PL_OPTIONS = "PLOptions";
            public const string TYPE_XACTPRM = "XactPRM";
            public const string TYPE_ALTABEX = "AltaBex";

            /// <summary>
            /// Cache for AllTypes. It stays null until the property is first read.
            /// </summary>
            private static string[] _allTypes;

            [NotNull]
            public static string[] AllTypes
            {
                get
                {
                    // The first read builds the array and stores it. Every later read returns that
                    // same array object.
                    return _allTypes ?? (_allTypes = new[] 
                    {
                        TYPE_SMARTLIST_INFO, TYPE_SMARTLIST_DIALOG_INFO, TYPE_WORK_ORDER_INFO, TYPE_XC_USER_DATA, 
                        TYPE_SL2_INFO, TYPE_PROJ_FILTER, TYPE_REMOTE_PROJ_FILTER, TYPE_CC_UI, TYPE_TAG_FILTER_DATA,
                        TYPE_ONLINE_PREFS, TYPE_ONLINE_USER_SESSION, 
                        TYPE_XCO_CC_SMARTLIST_INFO, TYPE_XCO_EW_SMARTLIST_INFO, TYPE_SCHEDULE_TASK, TYPE_SCHEDULE_GANTT_SETTINGS,
                        TYPE_ESTIMAGE_UI, TYPE_ALTABEX_SETTINGS, TYPE_PREFERRED_CULTURE, 
                        TYPE_MSM_IMPORT, TYPE_LAST_USED_PROJECTS, TYPE_EST_FILTER_CRITERIA, TYPE_LAST_USED, TYPE_PL_OPTIONS, 
                        TYPE_XACTPRM, TYPE_ALTABEX
                    });
                }
            }
            #endregion
        }

        #region Database Layout

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The type column allows 32 characters and the code column 64. The data column is a
            // blob of up to 32*1024 = 32768, created with a ".zip" extension.
            var columns = new[] 
            {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("user_code", Column.DataTypeEnum.String, false, 256, 0),
                new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.Fixed),  // Keep old case
                new Column("code", Column.DataTypeEnum.String, false, 64, 0),
                new Column("description", Column.DataTypeEnum.String, true, 256, 0),
                Column.BlobColumn("data", true, 32*1024, ".zip", true)
            };

            // i0 covers instance, user_code, type and code, in that order. i1 covers only type and
            // code.
            var indices = new[] 
            {
                new Index("i0", new[] { columns[colInstance], columns[colUser], columns[colType], columns[colCode] }, true, true),
                _index1 = new Index("i1", new[] { columns[colType], columns[colCode] }, false, false)
            };

            return new TableLayout("user_data", columns, indices);
        }

        /// <summary>
        /// Shared by all instances of this class and overwritten each time GetLayout runs.
        /// UpdateLayout reads it when creating i1.
        /// </summary>
        private static Index _index1;

        #endregion

        #region Construction

        /// <summary>
        /// Builds a fresh layout, which also sets _index1. It passes the wrapped database and the
        /// full type list to the base table.
        /// </summary>
        internal UserDataPrevious([NotNull] PreviousDatabase database) 
            : base(GetLayout(), database.Database, TYPES.AllTypes)
        {
        }

        #endregion

        #region Add

        /// <summary>
        /// Compresses the document into the data column's bytes first. If compression fails, it
        /// returns false and inserts nothing. The instance value comes from the base table's
        /// Instance property.
        /// </summary>
        private bool Add([NotNull] string user, [NotNull] string type, [NotNull] string code, [CanBeNull] string desc, [CanBeNull] XactDoc doc)
        {
            byte[] data;
            if (!CompressDoc(doc, colData, out data))
                return false;
            
            ColumnValue[] colValues =
            {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colUser, user),
                new ColumnValue(colType, type),
                new ColumnValue(colCode, code),
                new ColumnValue(colDesc, desc),
                new ColumnValue(colData, data)
            };

            // The result is whatever the base Insert reports for this single row.
            return Insert(colValues);
        }

        internal bool Add([NotNull] string user, [NotNull] string type, [CanBeNull] XactDoc doc)
        {
            // With code and description both "", two calls for the same user and type produce the
            // same (Instance, user, type, "") key values.
            return Add(user, type, "", "", doc);
        }

        #endregion

        #region Override Core.Db.Tables.SimpleInstanceTypeTable

        /// <summary>
        /// Acts only on layout version 3, and only when updateLayout is true. Every other version,
        /// and the updateData flag, are ignored. reason is always set to null, and the method
        /// returns false only when creating the index fails.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                case 3:
                    if (updateLayout)
                    {
                        // _index1 was set by GetLayout during construction. It is the same i1
                        // definition that new tables get in their layout.
                        if (!CreateIndex(_index1))
                            return false;
                    }
                    break;
            }

            return true;
        }

        #endregion
    }
}
