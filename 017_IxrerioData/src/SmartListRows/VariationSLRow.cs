using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
	/// <summary>One row of the variation summary list.</summary>
	public class VariationSLRow : SmartListRow
	{
		public const string COL_SUMID = "SumID";
		public const string COL_HEADID = "HeadID";
		public const string COL_DESC = "Desc";
		public const string COL_UNITS = "Units";
		public const string COL_UNIT_PRICE = "UnitPrice";
		public const string COL_PRICE_ATTR = "PriceAttr";
		public const string COL_GREEN = "Green";
		
		/// <summary>
		/// Row Keys
		/// </summary>
		private static readonly string[] _keyColumns = new[] {COL_HEADID, COL_SUMID};
		
		/// <summary>
		/// SumID of the item
		/// </summary>
		private string _sumId;

		/// <summary>
		/// HeadId of the item
		/// </summary>
		private int _headId;
		
		/// <summary>
		/// Description of the variation item
		/// </summary>
		private string _desc;
		
		/// <summary>
		/// Units of the variation item
		/// </summary>
		private string _units;

		/// <summary>
		/// Unit Price of the variation item
		/// </summary>
		private double _unitPrice;

		/// <summary>
		/// Price attribute of the variation item
		/// </summary>
		private string _priceAttr;

		/// <summary>
		/// Green status of the variation item
		/// </summary>
		private bool _green;

		public VariationSLRow(string sumID, int headID, string desc, string units, double unitPrice, string priceAttr, bool green)
		{
			_sumId = sumID;
			_headId = headID;
			_desc = desc;
			_units = units;
			_unitPrice = unitPrice;
			_priceAttr = priceAttr;
			_green = green;
			
		}
		
		/// <summary>
		/// Create an empty instance
		/// </summary>
		public static VariationSLRow CreateEmptyInstance ()
		{
			// All strings start empty, the head ID and unit price at zero, and green false.
			return new VariationSLRow("",0,"","",0.0,"",false);
		}

		/// <summary>
		/// Varioation item summary SumID
		/// </summary>
		public string SumID
		{
			get 
			{ 
				return _sumId; 
			}
			set
			{
				if (value != _sumId)
				{
					_sumId = value;
					OnChange (COL_SUMID);
				}
			}
		}
		

		/// <summary>
		/// Variation item summary HeadId
		/// </summary>
		public int HeadID
		{
			get { return _headId; }
			set
			{
				if (value != _headId)
				{
					_headId = value;
					OnChange (COL_HEADID);
				}
			}
		}
		
		/// <summary>
		/// Description of the variation item
		/// </summary>
		public string Desc
		{
			get { return _desc; }
			set
			{
				if (value != _desc)
				{
					_desc = value;
					OnChange (COL_DESC);
				}
			}
		}

		/// <summary>
		/// Units of the variaiton item (Months, People etc)
		/// </summary>
		public string Units
		{
			get { return _units; }
			set
			{
				if (value != _units)
				{
					_units = value;
					OnChange (COL_UNITS);
				}
			}
		}

		/// <summary>
		/// Unit price of the variation item
		/// </summary>
		public double UnitPrice
		{
			get { return _unitPrice; }
			set
			{
				// Doubles are compared through SysMath.CompareDoubles rather than with !=, so
				// OnChange fires only when that comparison reports a difference.
				if (SysMath.CompareDoubles (value, _unitPrice) != 0)
				{
					_unitPrice = value;
					OnChange (COL_UNIT_PRICE);
				}
			}
		}

		/// <summary>
		/// Price attribute of the variation item
		/// </summary>
		public string PriceAttr
		{
			get { return _priceAttr; }
			set
			{
				if (value != _priceAttr)
				{
					_priceAttr = value;
					OnChange (COL_PRICE_ATTR);
				}
			}
		}

		/// <summary>
		/// Green status of the variation item
		/// </summary>
		public bool Green
		{
			get { return _green; }
			set
			{
				// Only a change of the flag raises OnChange, so reassigning the same value is
				// silent.
				if (value != _green)
				{
					_green = value;
					OnChange (COL_GREEN);
				}
			}
		}
		
		
		/// <summary>
		/// Enable rows to be selectable.
		/// </summary>
		public override object GetColVal (string columnName)
		{
			switch (columnName)
			{
				case COL_SUMID:
					return SumID;
				case COL_HEADID:
					// Numeric and boolean columns are returned boxed as object.
					return HeadID;
				case COL_DESC:
					return Desc;
				case COL_UNITS:
					return Units;
				case COL_UNIT_PRICE:
					return UnitPrice;
                case COL_PRICE_ATTR:
                    return PriceAttr;
				case COL_GREEN:
					return Green;
				default:
                    // Unknown column names throw, so callers must use the seven COL_ constants.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}


		/// <summary>
		/// Return the name of the key columns.
		/// </summary>
		/// <returns>For derived classes use a static readonly backing field as the return value. Never construct a new array on every call.</returns>
		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
