/*
 * A list row built from one MacroSelectionItem: the item's Desc becomes DisplayedName and its Name
 * becomes Code. The row serves both values by column name, and Code is its only key column.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

// ReSharper disable StringLiteralTypo
namespace Ixrerio.MP.CovLoss.Model
{
	public class MacroSLRow : SmartListRow
	{
		#region Constants
	    // ReSharper disable InconsistentNaming
	    public const string COL_CODE = "Code";
	    public const string COL_DISPLAYED_NAME = "DisplayedName";
        // ReSharper restore InconsistentNaming
	    readonly static string[] _keyColumns = { "Code" };
	    #endregion
		#region Private Fields

		[NotNull]
		string _displayedName;
		[NotNull]
		string _code;
	    #endregion
		#region Properties

        [NotNull]
        public string DisplayedName
        {
            get { return _displayedName; }
            set
            {
                // Only a real change assigns the value and raises OnChange with the column name,
                // so assigning the same text raises nothing.
                if (value != _displayedName)
                {
                    _displayedName = value;
                    OnChange(COL_DISPLAYED_NAME);
                }
            }
        }
        [NotNull]
        public string Code
        {
            get { return _code; }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnChange(COL_CODE);
                }
            }
        }
	    #endregion
		#region Constructors
		/// <summary>
		/// A null item leaves both fields unassigned, so the properties return null for such a row.
		/// </summary>
		public MacroSLRow(MacroSelectionItem item)
		{
		    if (item != null)
		    {
		        _displayedName = item.Desc;
		        _code = item.Name;
		    }
		}
        #endregion
		#region Methods
        /// <summary>
        /// Only the two column constants are accepted, and any other name throws ArgumentException.
        /// MacroSmartlistModel reads the display name through the literal "DisplayedName", which
        /// equals COL_DISPLAYED_NAME.
        /// </summary>
        public override object GetColVal(string columnName)
	    {
	        switch (columnName)
	        {
	            case COL_DISPLAYED_NAME:
	                return DisplayedName;
	            case COL_CODE:
	                return Code;
	            default:
	                throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
	        }
	    }
	    #endregion
        public override string[] ColumnKeys { get { return _keyColumns; } }
	}
}
// ReSharper restore StringLiteralTypo
