/*
 * A selectable list row holding seven display strings for one component. Each setter raises a
 * change notification named by its column constant, but only when the value differs. GetColVal
 * maps the same constants back to the fields, and Code alone is the row key.
 */
using Core.Data;


namespace Ixrerio.MP.Proj.Model.CategorySL
{
	public class CmpRow : SmartListRow
	{
		private string _code;
		internal const string CODE_COL = "Code";
		private string _desc;
		internal const string DESC_COL = "Desc";
		private string _unit;
		internal const string UNIT_COL = "Unit";
		private string _act;
		internal const string ACT_COL = "Act";
		private string _unitPrice;
		internal const string UNIT_PRICE_COL = "UnitPrice";
		private string _div;
		internal const string DIV_COL = "Div";
		private string _realCode;
		internal const string REAL_CODE_COL = "RealCode";

		#region Ctor

		/// <summary>
		/// Because fields are set directly, the constructor raises no change notifications.
		/// </summary>
		public CmpRow(string code, string desc, string unit, string act, string unitPrice,
			 string div, string realCode)
			: base()
		{
			_code = code;
			_desc = desc;
			_unit = unit;
			_act = act;
			_unitPrice = unitPrice;
			_div = div;
			_realCode = realCode;
		}
		#endregion

		#region Public Methods

		#region Public Properties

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

		public string Unit
		{
			get { return _unit; }
			set
			{
				if (value != _unit)
				{
					_unit = value;
					OnChange(UNIT_COL);
				}
			}
		}

		public string Act
		{
			get { return _act; }
			set
			{
				if (value != _act)
				{
					_act = value;
					OnChange(ACT_COL);
				}
			}
		}

		public string UnitPrice
		{
			get { return _unitPrice; }
			set
			{
				if (value != _unitPrice)
				{
					_unitPrice = value;
					OnChange(UNIT_PRICE_COL);
				}
			}
		}


		public string Div
		{
			get { return _div; }
			set
			{
				if (value != _div)
				{
					_div = value;
					OnChange(DIV_COL);
				}
			}
		}

		public string RealCode
		{
			get { return _realCode; }
			set
			{
				if (value != _realCode)
				{
					_realCode = value;
					OnChange(REAL_CODE_COL);
				}
			}
		}

		#endregion

		/// <summary>
		/// The column name must be one of the constants above; any other name, including null,
		/// throws ArgumentException.
		/// </summary>
		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case CODE_COL: return _code;
				case DESC_COL: return _desc;
				case UNIT_COL: return _unit;
				case ACT_COL: return _act;
				case UNIT_PRICE_COL: return _unitPrice;
				case DIV_COL: return _div;
				case REAL_CODE_COL: return _realCode;

				default:
					throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

		/// <summary>
		/// Rows are keyed by display code only, so two rows with the same Code share a key even if
		/// their division or real code differ. One static array is shared by every row.
		/// </summary>
		private static readonly string[] _keyColumns = new string[] { CODE_COL };

		public override string[] ColumnKeys
		{
			get
			{
				return _keyColumns;
			}
		}

		#endregion
	}
}
