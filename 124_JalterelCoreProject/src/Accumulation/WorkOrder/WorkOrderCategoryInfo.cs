/*
 * Stores one category's figures for a work order summary and holds its items in the inherited
 * ItemList. The accumulation pass sets Total, AddonBase, Percent and the lump-sum flag. The addon
 * pass later sets AddonRate, AddonAmount and UseCatSpecificAddon.
 */
using Jalterel.Core.ResourceStrings.Data;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Project.Accumulation.WorkOrder
{
	public class WorkOrderCategoryInfo : ItemList, WorkOrderCategoryListItem
	{
		private string					_cat;
		private string					_desc;
		/// <summary>
		/// Portion of the total drawn from addon-eligible items; for the pooled default entry it
		/// holds the combined default base instead.
		/// </summary>
		private double					_addonBase;
		private double					_addonAmount;
		/// <summary>
		/// Holds whichever rate was applied, either the default rate or the category's own.
		/// </summary>
		private double					_catSpecificAddonRate;
		private bool					_useCatSpecificAddon;
		private double					_total;
		/// <summary>
		/// Share of the grand total in percent, adjusted against a target of 100 across all
		/// categories.
		/// </summary>
		private double					_percent;
		private bool					_isLumpSum;
		private string					_note;

		public WorkOrderCategoryInfo(string cat, string desc, double addonBase, double total, string note)
		{
			_cat			= cat;
			_desc			= desc;
			_addonBase		= addonBase;
			_total			= total;
			_note = note;

		}

		public override string ToString()
		{
			// Produces the summary line followed by each item's own text, with items read by
			// position.
			string str = RS.WO_BUSI_WOA_CAT_INFO_TOSTRING(_cat, _total, _addonBase, _percent, _isLumpSum);
			int ct = Count;
			for (int ix = 0; ix < ct; ix++)
			{
				ItemInfo wo = (ItemInfo)GetItem(ix);
				str += wo.ToString();
			}
			return str;
		}

		public string Cat
		{
			get { return _cat; }
			set { _cat = value; }
		}

		public string Desc
		{
			get { return _desc; }
			set { _desc = value; }
		}

		public double AddonBase
		{
			get { return _addonBase; }
			set { _addonBase = value; }
		}

		public double AddonAmount
		{
			get { return _addonAmount; }
			set { _addonAmount = value; }
		}

		public double AddonRate
		{
			get { return _catSpecificAddonRate; }
			set { _catSpecificAddonRate = value; }
		}

		public bool UseCatSpecificAddon
		{
			get { return _useCatSpecificAddon; }
			set { _useCatSpecificAddon = value; }
		}

		public double Total
		{
			get { return _total; }
			set { _total = value; }
		}

		public double Percent
		{
			get { return _percent; }
			set { _percent = value; }
		}

		public bool IsLumpSum
		{
			get { return _isLumpSum; }
			set { _isLumpSum = value; }
		}

		public string Note
		{
			get { return _note; }
			set { _note = value; }
		}
	}
}
