/*
 * Serves a macro item to a SmartListRow-based grid, exposing Key, Cat, Sel, Act, Calc and
 * ExtraInfo as named columns. Each setter stores a new value and calls OnChange with that column's
 * name constant, but only when the value differs. GetColVal maps the same constants back to
 * values. ColumnKeys names Key as the only key column. The IAttachment members are plain
 * auto-properties that raise no change notice.
 */
using Core.Data;

namespace Ixrerio.MP.EWD.Model.Macro
{
	public class MacroItemRow : SmartListRow, IAttachment
	{
	    /// <summary>
	    /// One static array that ColumnKeys returns for every row. It holds only the Key column
	    /// name.
	    /// </summary>
	    private static readonly string[] _keyColumns = new[] { KEY_COL };
		private int _key;
		private string _cat;
		private string _sel;
		private string _act;
		private string _calc;
		private object _extraInfo;

		internal const string KEY_COL = "Key";
		internal const string CAT_COL = "Cat";
		internal const string SEL_COL = "Sel";
		internal const string ACT_COL = "Act";
		internal const string CALC_COL = "Calc";
		internal const string EXTRA_INFO_COL = "ExtraInfo";

		public MacroItemRow() : base()
		{

		}

		public int Key
		{
			get
			{
				return _key;
			}
			set
			{
				// Assigning the value the row already holds skips OnChange, so the Key column is
				// not reported as changed.
				if (value != _key)
				{
					_key = value;
					OnChange(KEY_COL);
				}
			}
		}

		public string Cat
		{
			get
			{
				return _cat;
			}
			set
			{
				if (value != _cat)
				{
					_cat = value;
					OnChange(CAT_COL);
				}
			}
		}

		public string Sel
		{
			get
			{
				return _sel;
			}
			set
			{
				if (value != _sel)
				{
					_sel = value;
					OnChange(SEL_COL);
				}
			}
		}

		public string Act
		{
			get
			{
				return _act;
			}
			set
			{
				if (value != _act)
				{
					_act = value;
					OnChange(ACT_COL);
				}
			}
		}

		public string Calc
		{
			get
			{
				return _calc;
			}
			set
			{
				if (value != _calc)
				{
					_calc = value;
					OnChange(CALC_COL);
				}
			}
		}

		public object ExtraInfo
		{
			get
			{
				return _extraInfo;
			}
			set
			{
				// ExtraInfo is typed object, so != here compares references. Assigning an equal
				// but separate instance still counts as a change and raises OnChange.
				if (value != _extraInfo)
				{
					_extraInfo = value;
					OnChange(EXTRA_INFO_COL);
				}
			}
		}

		/// <summary>
		/// Matches columnName case-sensitively against the column constants. Any other name, null
		/// included, throws ArgumentException. Key comes back as a boxed int.
		/// </summary>
		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case KEY_COL:
					return Key;
				case CAT_COL:
					return Cat;
				case SEL_COL:
					return Sel;
				case ACT_COL:
					return Act;
				case CALC_COL:
					return Calc;
				case EXTRA_INFO_COL:
					return ExtraInfo;
				default:
					throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}


		public override string[] ColumnKeys
		{
			get 
			{
				return _keyColumns;
			}
		}


		#region IAttachment Members

		/// <summary>
		/// The attachment values are stored on the row only. Changing them does not call OnChange.
		/// </summary>
		public bool IsAttachment { get; set; }

		public string AttachmentText { get; set; }

		public bool IsAttached { get; set; }

		public AttachmentTypeEnum AttachmentType { get; set; }

		#endregion
	}
}
