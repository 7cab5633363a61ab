/*
 * Holds a code, display code and description as a list row, serving them by column name.
 * DisplayCode is readable through GetColVal but is not one of the key columns.
 */
using Core.Data;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class MiscSearchResultRow : SmartListRow
	{
		public const string COL_NAME_CODE = "Code";
		public const string COL_NAME_DISPLAY_CODE = "DisplayCode";
		public const string COL_NAME_DESCRIPTION = "Description";
		
		public string Code { get; private set; }

		public string DisplayCode { get; private set; }

		public string Description { get; private set; }

		/// <summary>
		/// ColumnKeys returns this shared array to every row.
		/// </summary>
		private static readonly string[] _keyColumns = new[] { COL_NAME_CODE, COL_NAME_DESCRIPTION };

		public MiscSearchResultRow(string code, string displayCode, string description)
		{
			this.Code = code;
			this.DisplayCode = displayCode;
			this.Description = description;
		}

		public override object GetColVal(string columnName)
		{
			switch(columnName)
			{
				case COL_NAME_CODE:
					return Code;
				case COL_NAME_DISPLAY_CODE:
					return DisplayCode;
				case COL_NAME_DESCRIPTION:
					return Description;
				// Unknown column names return null.
				default:
					return null;
			}
		}

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
