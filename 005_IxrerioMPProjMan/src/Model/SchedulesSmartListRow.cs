/*
 * Holds one schedule row for the smart list: six string columns plus attached document data. Each
 * column property raises OnChange with its column key only when the new value differs from the
 * stored one, so values filled in asynchronously refresh just the changed cells. GetColVal maps
 * the same keys back to values for the list, and Code is the only key column.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.MP.ProjMan.Model
{
    public class SchedulesSmartListRow : SmartListRow
    {
        /// <summary>
        /// A static array shared by every row and returned by ColumnKeys; Code alone identifies a
        /// row.
        /// </summary>
        private static readonly string[] _keyColumns = {COL_CODE};

        /// <summary>
        /// These keys serve as the column names in SchedulesModel.CreateColumnList and as the cases
        /// in GetColVal, so both must use the same constants.
        /// </summary>
        internal const string COL_CODE = "Code";
        internal const string COL_PROJECT = "Project";
        internal const string COL_START = "Start";
        internal const string COL_FINISH = "Finish";
        internal const string COL_PERCENT_COMPLETE = "PercentComplete";
        internal const string COL_CRITICAL_PATH = "CriticalPath";
        
        [NotNull]
        private string _code;
        [NotNull]
        private string _project;
        [NotNull]
        private string _start;
        [NotNull]
        private string _finish;
        [NotNull]
        private string _percentComplete;
        [NotNull]
        private string _criticalPath;

        /// <summary>
        /// SchedulesModel copies the selection item's bytes here without changing them.
        /// </summary>
        public byte[] ScheduleDocBytes
        {
            get;
            set;
        }
        
        public ScheduleDoc ScheduleDoc
        {
            get;
            set;
        }

        public SchedulableResourcesDoc ResourceDoc
        {
            get;
            set;
        }
        
        [NotNull]
        public string Code
        {
            get { return _code; }
            set 
            {
                // String inequality compares contents, so assigning an equal value raises no
                // change notification; the other column setters follow the same pattern.
                if(value != _code)
                {
                    _code = value;
                    OnChange(COL_CODE);
                }
            }
        }
        
        [NotNull]
        public string Project
        {
            get { return _project; }
            set 
            {
                if(value != _project)
                {
                    _project = value;
                    OnChange(COL_PROJECT);
                }
            }
        }
        
        [NotNull]
        public string Start
        {
            get { return _start; }
            set 
            {
                if(value != _start)
                {
                    _start = value;
                    OnChange(COL_START);
                }
            }
        }
        
        [NotNull]
        public string Finish
        {
            get { return _finish; }
            set 
            {
                if(value != _finish)
                {
                    _finish = value;
                    OnChange(COL_FINISH);
                }
            }
        }
        
        [NotNull]
        public string PercentComplete
        {
            get { return _percentComplete; }
            set 
            {
                if(value != _percentComplete)
                {
                    _percentComplete = value;
                    OnChange(COL_PERCENT_COMPLETE);
                }
            }
        }

        [NotNull]
        public string CriticalPath
        {
            get { return _criticalPath; }
            set 
            {
                if(value != _criticalPath)
                {
                    _criticalPath = value;
                    OnChange(COL_CRITICAL_PATH);
                }
            }
        }

        /// <summary>
        /// Fields are assigned directly, so building a row raises no OnChange events.
        /// </summary>
        public SchedulesSmartListRow ([NotNull] string code, [NotNull] string project, [NotNull] string start, [NotNull] string finish,
            [NotNull] string percentComplete, [NotNull] string criticalPath)
        {
            _code = code;
            _project = project;
            _start = start;
            _finish = finish;
            _percentComplete = percentComplete;
            _criticalPath = criticalPath;
        }
        
        public static SchedulesSmartListRow CreateEmptyInstance()
        {
            // Every column starts as an empty string. SchedulesModel fills the columns afterwards
            // through the setters, which raise change notifications.
            return new SchedulesSmartListRow(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_CODE: return Code;
                case COL_PROJECT: return Project;
                case COL_START: return Start;
                case COL_FINISH: return Finish;
                case COL_PERCENT_COMPLETE: return PercentComplete;
                case COL_CRITICAL_PATH: return CriticalPath;
                // An unknown column name throws an ArgumentException that names the columnName
                // parameter instead of returning null.
                default: throw new ArgumentException (string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            // Returns the shared static array itself, not a copy, for every row.
            get { return _keyColumns; }
        }
    }
}
