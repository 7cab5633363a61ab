/*
 * Defines a list row for a process or activity with a code, a description, a display value and a
 * display description. Unlike the other rows, its setters call OnChange every time they run, even
 * when the value is unchanged. GetColVal reads values back by the column constants, and all four
 * columns together form the key.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Row object is created via reflection")]
    public class ProcessAndActivitySlRow : SmartListRow
    {
        /// <summary>
        /// displayValue is exposed as Value and displayDescription as Description. Arguments are
        /// stored without null checks and without raising OnChange.
        /// </summary>
        public ProcessAndActivitySlRow(string code, string desc, string displayValue, string displayDescription)
        {
            _code = code;
            _desc = desc;
            _displayValue = displayValue;
            _displayDesc = displayDescription;
        }

        /// <summary>
        /// Creates an empty instance of the smart list row.
        /// </summary>
        /// <returns>The new row object.</returns>
        public static ProcessAndActivitySlRow CreateEmptyInstance()
        {
            return new ProcessAndActivitySlRow
            (
                "",
                "",
                "",
                ""
            );
        }

        /// <summary>
        /// Keys are case-sensitive and mixed: "code" and "desc" are lower-case while "Value" and
        /// "Description" are capitalised. So GetColVal("Code") throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_CODE:
                    return Code;
                case COL_DESC:
                    return Desc;
                case COL_VALUE_DISP:
                    return Value;
                case COL_DESC_DISP:
                    return Description;
                default:
                    throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #region Properties

        public const string COL_CODE = "code";
        [CanBeNull, DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                // There is no equality check, so assigning the same code again still raises
                // OnChange with "code".
                _code = value;
                OnChange(COL_CODE);
            }
        }

        public const string COL_DESC = "desc";

        [CanBeNull, DataMember]
        public string Desc
        {
            get { return _desc; }
            set
            {
                _desc = value;
                OnChange(COL_DESC);
            }
        }


        public const string COL_VALUE_DISP = "Value";

        [CanBeNull, DataMember]
        public string Value
        {
            get { return _displayValue; }
            set
            {
                _displayValue = value;
                OnChange(COL_VALUE_DISP);
            }
        }

        /// <summary>
        /// "Description" is the display description, separate from the "desc" column behind the
        /// Desc property.
        /// </summary>
        public const string COL_DESC_DISP = "Description";

        [CanBeNull, DataMember]
        public string Description
        {
            get { return _displayDesc; }
            set
            {
                _displayDesc = value;
                OnChange(COL_DESC_DISP);
            }
        }

        #endregion /properties

        #region Implementation

        private string _code;
        private string _desc;
        private string _displayValue;
        private string _displayDesc;

        /// <summary>
        /// All four constants are key columns, in the order code, desc, Value, Description.
        /// </summary>
        private static readonly string[] _keyColumns = { COL_CODE, COL_DESC, COL_VALUE_DISP, COL_DESC_DISP };

        #endregion /implementation
    }
}
