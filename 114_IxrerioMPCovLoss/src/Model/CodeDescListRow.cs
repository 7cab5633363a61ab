/*
 * Holds a list row with two string values, a code and a description, which are exposed both as
 * properties and by column name through GetColVal. Setters raise OnChange with the column name
 * only when the value really changes, and the code column alone is reported as the row's key.
 */
using System;

using Core.Data;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Represents a row that has a "code" and a "description" column.
    /// </summary>
	public class CodeDescListRow : SmartListRow
	{
	    private const string CodePropertyName = "Code";
	    private const string DescPropertyName = "Description";
	    
        private string _code;
        private string _desc;
        /// <summary>
        /// CODE_COL can be used here before its declaration because it is a const, fixed at compile
        /// time.
        /// </summary>
        private readonly string[] _keyColumns = {CODE_COL};
        
        public const string CODE_COL = CodePropertyName;
        public const string DESC_COL = DescPropertyName;

        public CodeDescListRow()
        {
        }

        /// <summary>
        /// Assigns the fields directly, so building a row raises no OnChange.
        /// </summary>
        public CodeDescListRow(string code, string desc)
        {
            _code = code;
            _desc = desc;
        }

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                // String equality compares by value, so assigning an equal string, or null over
                // null, raises no change.
                if (_code != value)
                {
                    _code = value;
                    OnChange(CodePropertyName);
                }
            }
        }

        public string Description
        {
            get
            {
                return _desc;
            }
            set
            {
                if (_desc != value)
                {
                    _desc = value;
                    OnChange(DescPropertyName);
                }
            }
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return Code;
                case DESC_COL:
                    return Description;
                default:
                    // Any name other than the two column constants, null included, falls through
                    // to here.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName),
                        nameof(columnName));
            }
        }

        public override string[] ColumnKeys
        {
            // Returns the one-element array holding CODE_COL, so rows are keyed by code only.
            get { return _keyColumns; }
        }
	}
}
