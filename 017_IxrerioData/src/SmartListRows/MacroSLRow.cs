/*
 * Defines a list row for a macro with a name, a code and a description, serialized through
 * data-contract properties. Setters call OnChange with their column constant only when the value
 * changes. GetColVal reads values back by those constants. Code alone is the key column.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Row object is created via reflection")]
    public class MacroSLRow : SmartListRow
    {
        /// <summary>
        /// The arguments are marked NotNull although the properties are marked CanBeNull. The
        /// fields are assigned without raising OnChange.
        /// </summary>
        public MacroSLRow([NotNull] string name, [NotNull] string code, [NotNull] string desc)
        {
            _name = name;
            _code = code;
            _desc = desc;
        }

        /// <summary>
        /// Creates an empty instance of the smart list row.
        /// </summary>
        /// <returns>The new row object.</returns>
        public static MacroSLRow CreateEmptyInstance()
        {
            return new MacroSLRow
            (
                "",
                "",
                ""
            );
        }

        #region Properties

        public const string NAME_COL = "Name";

        [CanBeNull, DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Compares by string value, so a change from null to "" counts as a change and
                // raises OnChange with "Name".
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        public const string CODE_COL = "Code";

        [CanBeNull, DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public const string DESC_COL = "Desc";

        [CanBeNull, DataMember]
        public string Desc
        {
            get { return _desc; }
            set
            {
                if (value != _desc)
                {
                    _desc = value;
                    OnChange(DESC_COL);
                }
            }
        }

        #endregion /properties

        #region SmartListRow Members

        /// <summary>
        /// "Name", "Code" and "Desc" are the only accepted keys, matched case-sensitively; any
        /// other name throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case CODE_COL:
                    return Code;
                case DESC_COL:
                    return Desc;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        #endregion /SmartListRow Members

        #region Implementation

        /// <summary>
        /// These fields carry no DataMember, so serialization goes through the properties above.
        /// </summary>
        private string _name;
        private string _code;
        private string _desc;

        /// <summary>
        /// Code is the single key column, shared as one static array by every MacroSLRow.
        /// </summary>
        private static readonly string[] _keyColumns = { CODE_COL };

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion /implementation
    }
}
