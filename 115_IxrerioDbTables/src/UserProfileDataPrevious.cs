/*
 * Describes the layout of the "user_profile_data" table, whose rows are keyed by instance,
 * profile, user, type and code and carry a compressed document. The table keeps the
 * PreviousDatabase it was built from so that it can reach the users table and the user data table
 * during a data upgrade. When the layout is upgraded at version 11 with updateData set, every
 * "EstFilterCriteria" row is read and grouped first by instance and user, then by profile. Each
 * user listed in the users table then gets one of those filters written to the user data table as
 * a project filter. The choice is the user's last-used profile, or else the profile that sorts
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    ///     The table for data that is specific to a user profile. It stores the data as documents keyed by instance, profile, user, type and code
    /// </summary>
    public class UserProfileDataPrevious : SimpleProfileTypeTable
    {
        /// <summary>
        ///     Valid doc types for the value part of the table
        /// </summary>
        public class TYPES
        {
            #region Valid Types
            /// <summary>
            /// Type strings stored in the "type" column. AllTypes passes them to the base table.
            /// </summary>
            public const string TYPE_THIRD_PARTY_SETTINGS = "3rdPartySettings";
            public const string TYPE_EST_FILTER_CRITERIA = "EstFilterCriteria";
            public const string TYPE_PROJECT_DEFAULTS = "ProjDefaults";
            public const string TYPE_PERMITS_FEES_DEFAULTS = "PermitsFeesDefaults";
            public const string TYPE_WORK_ORDER_DEF_CAT_PERCENT = "WODefCatPercent";
            public const string TYPE_PT_OPTIONS = "PTOptions";
            public const string TYPE_LAST_USED_VALUES = "LastUsedValues";
            public const string TYPE_USER_SETTINGS = "UserSettings";
            public const string TYPE_XT_SETTINGS = "XTSettings";
            public const string TYPE_SKETCH_OPTIONS = "SketchOptions";
            public const string TYPE_ESTIMATE_UI = "EstimateUI";
            public const string TYPE_PRICE_ADJUSTMENTS = "PriceAdjustments";
            public const string TYPE_REGION_SETTINGS = "RegionSettings";
            public const string TYPE_EXCEL_IMPORT_OPTIONS = "ExcelImportOptions";

            /// <summary>
            /// Lazily filled cache for AllTypes.
            /// </summary>
            private static string[] _allTypes;

            [NotNull]
            public static string[] AllTypes
            {
                get
                {
                    // Built on the first read. Later reads return the same array.
                    return _allTypes ?? (_allTypes = new[] 
                    {
                        TYPE_THIRD_PARTY_SETTINGS, TYPE_EST_FILTER_CRITERIA, TYPE_PROJECT_DEFAULTS, TYPE_PERMITS_FEES_DEFAULTS, TYPE_WORK_ORDER_DEF_CAT_PERCENT, TYPE_PT_OPTIONS,
                        TYPE_LAST_USED_VALUES, TYPE_USER_SETTINGS, TYPE_XT_SETTINGS, TYPE_SKETCH_OPTIONS, TYPE_ESTIMATE_UI, TYPE_PRICE_ADJUSTMENTS, TYPE_REGION_SETTINGS, TYPE_EXCEL_IMPORT_OPTIONS
                    });
                }
            }
            #endregion
        }

        #region Column Constants

        /// <summary>
        /// Positions in the columns array from GetLayout. The profile column sits at index 1, so
        /// every column after it is shifted by one compared with the user data table.
        /// </summary>
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colUser = 2;
        private const int colType = 3;
        private const int colCode = 4;
        private const int colDesc = 5;
        private const int colData = 6;

        #endregion

        #region Database Layout

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The profile column holds two characters with the Upper case setting. The data blob
            // is allowed up to 1024*1024 = 1048576.
            var columns = new[] 
            {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                new Column("user_code", Column.DataTypeEnum.String, false, 256, 0),
                new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.Fixed),  // Keep old case
                new Column("code", Column.DataTypeEnum.String, false, 64, 0),
                new Column("description", Column.DataTypeEnum.String, true, 256, 0),
                Column.BlobColumn("data", true, 1024*1024, ".zip", true)
            };

            // i0 is the only index. It covers instance, profile, user_code, type and code.
            var indices = new[] 
            {
                new Index("i0", new[] { columns[colInstance], columns[colProfile], columns[colUser], columns[colType], columns[colCode] }, true, true),
            };

            return new TableLayout("user_profile_data", columns, indices);
        }

        /// <summary>
        /// Gives the migration access to the Users and UserData tables of the same database.
        /// </summary>
        [NotNull]
        private readonly PreviousDatabase _previousDatabase;

        #endregion

        #region Construction

        internal UserProfileDataPrevious([NotNull] PreviousDatabase database) 
            : base(GetLayout(), database.Database, TYPES.AllTypes)
        {
            _previousDatabase = database;
        }

        #endregion

        #region Override Core.Db.Tables.SimpleProfileTypeTable

        /// <summary>
        /// Only version 11 does anything, and only when updateData is true. The result of
        /// MoveProjectFilterIntoUserData is not checked, so this method always returns true with
        /// reason set to null.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                // Move project filter into user data
                case 11:
                    if (updateData)
                    {
                        MoveProjectFilterIntoUserData();
                    }
                    break;
            }

            return true;
        }

        #endregion

        #region Private

        [NotNull]
        private static string GetUserKey(int instance, [CanBeNull] string user)
        {
            // Builds the grouping key "instance|user", for example instance 3 and user "abc" give
            // "3|abc". A null user becomes "<null>". Both loops in the migration build keys this
            // way, so rows and user records match only when both parts are equal.
            return string.Format("{0}|{1}", instance, user ?? "<null>");
        }

        /// <summary>
        ///     Copies each user's estimate filter criteria into the user data table
        /// </summary>
        private bool MoveProjectFilterIntoUserData()
        {
            // Read in all project filters indexed by instance/user and profile
            var fields = new[] 
            {
                colInstance, colProfile, colUser, colType, colCode, colDesc, colData
            };

            // Only read the estimate filter criteria type
            var where = new WhereConditions(new WhereCondition(colType, UserProfileDataPrevious.TYPES.TYPE_EST_FILTER_CRITERIA));

            DataRowCollection rows;
            // If the rows cannot be read, the migration stops and returns false before touching
            // the user data table.
            if (!GetDataRows(fields, where, null, out rows))
                return false;

            // Maps each instance|user key to that user's filter documents, keyed by profile.
            // SortedList keeps the profile keys in order, so Values[0] is the document of the
            // lowest profile code.
            var filtersByUser = new Dictionary<string, SortedList<string, XactDoc>>();
            foreach (DataRow row in rows)
            {
                int instance = GetColumnAsInteger(colInstance, row);
                string user = GetColumnAsString(colUser, row);
                var doc = new XactDoc();
                bool isNull;
                // Rows whose document fails to decompress, or is stored as null, are skipped
                // completely. They do not even create an entry for their user.
                if (GetDecompressedDocFromRow(colData, row, doc, out isNull) && !isNull)
                {
                    string userKey = GetUserKey(instance, user);

                    SortedList<string, XactDoc> sortedDocs;
                    // The per-user list is created when the user's first readable document is
                    // found.
                    if (!filtersByUser.TryGetValue(userKey, out sortedDocs))
                    {
                        sortedDocs = new SortedList<string, XactDoc>();
                        filtersByUser.Add(userKey, sortedDocs);
                    }

                    // Key by profile
                    var key = GetColumnAsString(colProfile, row);
                    // Rows with a null profile are not stored. If two rows share a profile, the
                    // first one read is kept. A user whose only rows have a null profile therefore
                    // ends up with an empty list.
                    if (key != null && !(sortedDocs.ContainsKey(key)))
                        sortedDocs.Add(key, doc);
                }
            }

            // For each user take the filter of the last used profile, or else the first one found, and store it in the user data table.
            int errors = 0;
            {
                            // Walks the user records that the users table returns for instance -1.
                            // Only users that also have an entry in filtersByUser get a document
                            // written.
                            foreach (UserRecord user in _previousDatabase.Users.GetAllRecs(-1))
                            {
                                // Users without a code are skipped, since no key can be built for
                                // them and there is no user code to write under.
                                if (user.Code != null)
                                {
                                    string userKey = GetUserKey(user.Instance, user.Code);

                                    SortedList<string, XactDoc> sortedDocs;
                                    if (filtersByUser.TryGetValue(userKey, out sortedDocs))
                                    {
                                        // get last used profile
                                        var profile = user.UserDoc.GetLastUsedProfile(ApplicationEnum.Jalterel);
                                        XactDoc filterDoc;
                                        // Falls back when the user has no last-used profile, or
                                        // when that profile has no stored filter.
                                        if (profile == null || !sortedDocs.TryGetValue(profile, out filterDoc))
                                        {
                                            // An empty list arises only from users whose filter
                                            // rows all had a null profile. Such users are skipped.
                                            if (sortedDocs.Count == 0)
                                                continue;   // No project filter!
                                            // For example, with stored profiles "AB" and "CD" and
                                            // a last-used profile of "ZZ", the "AB" document is
                                            // chosen.
                                            filterDoc = sortedDocs.Values[0];  // Get first one as default
                                        }

                                        if (filterDoc != null)
                                        {
                                            // Builds a ProjFilterDoc from the chosen document
                                            // through CloneReferenceFrom. Its pended status is
                                            // then set equal to its in-progress status, and the
                                            // result is added to the user data table under the
                                            // same EstFilterCriteria type. Each failed Add
                                            // increments errors without stopping the loop.
                                            var criteria = new ProjFilterDoc();
                                            criteria.CloneReferenceFrom(filterDoc);

                                            // We no longer have pended projects in our filter so let's make pended in progress for these old filters
                                            criteria.StatusPended = criteria.StatusInProgress;

                                            // Don't overwrite existing doc
                                            if (!(_previousDatabase.UserData.Add(user.Code, UserDataPrevious.TYPES.TYPE_EST_FILTER_CRITERIA, criteria)))
                                                errors++;
                                        }
                                    }
                                }
                            }

                // Every user is attempted before this point. The method returns false if even one
                // Add failed.
                return !(errors > 0);
            }
        }
        #endregion
    }
}
