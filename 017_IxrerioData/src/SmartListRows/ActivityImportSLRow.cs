/*
 * Represents one row of activity import data in a smart list, with six string columns that
 * GetColVal exposes by name. Each property setter stores the new value and raises OnChange with
 * its column name only when the value actually differs. The constructor fills the fields without
 * raising any change. All six columns are listed as key columns.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    public class ActivityImportSLRow : SmartListRow
    {
        #region Ctor
        /// <summary>
        /// Sets all six fields directly instead of going through the setters, so no OnChange is
        /// raised for the initial values.
        /// </summary>
        public ActivityImportSLRow([NotNull]string process, [NotNull]string activity, [NotNull]string description,
                                   [NotNull] string processDescription, [NotNull] string actvitiyDescription, [NotNull] string descriptionDisplay)
        {
            _process = process;
            _activity = activity;
            _description = description;

            _processDescription = processDescription;
            _activityDescription = actvitiyDescription;

            _descriptionDisplay = descriptionDisplay;
        }


        /// <summary>
        /// Every column starts as an empty string.
        /// </summary>
        public static ActivityImportSLRow CreateEmptyInstance()
        {
            return new ActivityImportSLRow("", "", "", "", "", "");
        }

        #endregion

        #region IRowPair

        /// <summary>
        /// Maps a column constant to its property value. Matching is by exact, case-sensitive
        /// string, so any other name throws ArgumentException. That includes "processdescription"
        /// and a null name, which falls to the default case.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PROCESS_COL:
                    return Process;
                case ACTIVITY_COL:
                    return Activity;
                case DESCRIPTION_COL:
                    return Description;
                case PROCESS_DESCRIPTION_COL:
                    return ProcessDescription;
                case ACTIVITY_DESCRIPTION_COL:
                    return ActivityDescription;
                case DESCRIPTION_DISPLAY_COL:
                    return DescriptionDisplay;

                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// Returns one shared static array, so every row reports the same key columns, and a caller
        /// that altered the array would alter them for all rows.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
        #endregion

        #region Properties

        [DataMember,NotNull]
        public string Process
        {
            get { return _process; }
            set
            {
                // String != compares content, so assigning an equal string raises no OnChange. The
                // other setters follow the same rule.
                if (value != _process)
                {
                    _process = value;
                    OnChange(PROCESS_COL);
                }
            }
        }

        [DataMember,NotNull]
        public string Activity
        {
            get { return _activity; }
            set
            {
                if (value != _activity)
                {
                    _activity = value;
                    OnChange(ACTIVITY_COL);
                }
            }
        }

        [DataMember,NotNull]
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnChange(DESCRIPTION_COL);
                }
            }
        }

        [DataMember, NotNull]
        public string ProcessDescription
        {
            get { return _processDescription; }
            set
            {
                if (value != _processDescription)
                {
                    _processDescription = value;
                    OnChange(PROCESS_DESCRIPTION_COL);
                }
            }
        }

        [DataMember, NotNull]
        public string ActivityDescription
        {
            get { return _activityDescription; }
            set
            {
                if (value != _activityDescription)
                {
                    _activityDescription = value;
                    OnChange(ACTIVITY_DESCRIPTION_COL);
                }
            }
        }

        [DataMember,NotNull]
        public string DescriptionDisplay
        {
            get { return _descriptionDisplay; }
            set
            {
                if (value != _descriptionDisplay)
                {
                    _descriptionDisplay = value;
                    OnChange(DESCRIPTION_DISPLAY_COL);
                }
            }
        }
        #endregion Properties

        #region Columns

        /// <summary>
        /// These are the names that GetColVal accepts and that OnChange reports.
        /// </summary>
        public const string PROCESS_COL = "process";
        public const string ACTIVITY_COL = "activity";
        public const string DESCRIPTION_COL = "description";

        public const string PROCESS_DESCRIPTION_COL = "processDescription";
        public const string ACTIVITY_DESCRIPTION_COL = "activityDescription";

        public const string DESCRIPTION_DISPLAY_COL = "descriptionDisplay";

        private static readonly string[] _keyColumns = new string[] { PROCESS_COL, ACTIVITY_COL, 
                                                                      DESCRIPTION_COL, PROCESS_DESCRIPTION_COL,
                                                                      ACTIVITY_DESCRIPTION_COL, DESCRIPTION_DISPLAY_COL};

        // These are the columns used to compare the rows
        // we'll use all of them

        #endregion

        #region Member variables
        [NotNull] private string _process;
        [NotNull] private string _activity;
        [NotNull] private string _description;

        [NotNull]
        private string _processDescription;

        [NotNull]
        private string _activityDescription;

        [NotNull] private string _descriptionDisplay;
        #endregion
    }
}
