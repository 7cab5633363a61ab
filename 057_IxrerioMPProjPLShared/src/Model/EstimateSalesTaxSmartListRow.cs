/*
 * Wraps one SalesTax as a grid row. Property setters write through to the SalesTax and raise a
 * change notice with a column name, and GetColVal serves cell values by the same column keys the
 * list model defines.
 */
using System;
using Ixrerio.Data.ProjPLShared;
using Core.Data;

namespace Ixrerio.MP.ProjPLShared.Model
{
	public class EstimateSalesTaxSmartListRow : SmartListRow
	{
		public const string NAME_COL = "Name";
		public const string BASE_COL = "Base";
		public const string RATE_COL = "Rate";
		public const string OP_COL = "OverHeadAndProfit";
		public const string JOB_TYPE_COL = "JobType";

		/// <summary>
		/// Name is the only key column, which matches the list model's uniqueness check on names.
		/// </summary>
		private static readonly string[] _keyColumns = new[] {NAME_COL};
		/// <summary>
		/// The item list is kept on the row itself rather than in the wrapped SalesTax.
		/// </summary>
		private string _itemsList;

		public EstimateSalesTaxSmartListRow(SalesTax salesTax)
		{
			SalesTax = salesTax;
		}

		public string Name
		{
			get { return SalesTax.Name; }
			set
			{
				SalesTax.Name = value;
				OnChange(NAME_COL);
			}
		}

		public int TaxType
		{
			get { return SalesTax.TaxType; }
			set
			{
				SalesTax.TaxType = value;
				OnChange("OverheadAndProfit");
			}
		}

		public string Base
		{
			get { return SalesTax.Base; }
			set
			{
				SalesTax.Base = value;
				OnChange(BASE_COL);
			}
		}

		public double Rate
		{
			get { return SalesTax.Rate; }
			set
			{
				SalesTax.Rate = value;
				OnChange(RATE_COL);
			}
		}

		public string OverheadAndProfit
		{
			get { return SalesTax.TaxOP; }
		}

		public int JobType
		{
			get { return SalesTax.JobType; }
			set
			{
				SalesTax.JobType = value;
				OnChange(JOB_TYPE_COL);
			}
		}

		public int ItemsToTax
		{
			get { return SalesTax.ItemsToTax; }
			set
			{
				SalesTax.ItemsToTax = value;
				OnChange("ItemsToTax");
			}
		}

		public string Result
		{
			get { return SalesTax.Result; }
			set
			{
				SalesTax.Result = value;
				OnChange("Result");
			}
		}

		public string ItemsList
		{
			get { return _itemsList; }
			set
			{
				_itemsList = value;
				OnChange("ItemsList");
			}
		}

		/// <summary>
		/// Changing Order raises no change notice; the list model renumbers rows directly when
		/// reordering or deleting.
		/// </summary>
		public int Order
		{
			get { return SalesTax.Order; }
			set { SalesTax.Order = value; }
		}

        public ExceptionsDoc Exceptions { get; set; }

        public SalesTax SalesTax { get; private set; }

		/// <summary>
		/// Only the five grid columns are served; any other name, including "Result" or
		/// "ItemsList", throws ArgumentException.
		/// </summary>
		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case NAME_COL:
					return Name;
				case BASE_COL:
					return Base;
				case RATE_COL:
					return Rate;
				case OP_COL:
					return OverheadAndProfit;
				case JOB_TYPE_COL:
					return JobType;
				default:
					throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
