using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// This class attributes are the properties that shared across labor minimum and its attched items.
    /// </summary>
    public class QuickLookupLbMin
	{

		public int RefID { get; set; }

        /// <summary>
        /// Whether this labor minimum would be applied or not.
        /// </summary>
		public bool Apply { get; set; }

		/// <summary>
        /// BaseAmount stores the amount the base amount is set. During initial settlement,
        /// base amount should be re-initialized with new AdjustedAmt. Because labor minimum
        /// will be re-allocated in the final settlement, all the items that has filter exclude will
        /// need BaseAmount to re-calculate adjusted labor amount.
		/// </summary>
		public bool BaseAmountInitialized { get; set; }

		/// <summary>
		/// Internal so that only the lookup classes change it; QuickLookup.Total adds in the labor
		/// minimum collection's total.
		/// </summary>
		internal double AdjustedAmount { get; set; }

		/// <summary>
		/// Dictionary where key (int) is the item line item id where the refid is located and the value 
        /// is a class containing the lbrAmt, pwi, and filter exclude data of the item.
		/// </summary>
        public Dictionary<int, QuickLookupLbMinItemInfo> ItemIDsUsingThisLaborMinimum
        {
            get;
            private set;
        }

		public QuickLookupLbMin()
		{
            ItemIDsUsingThisLaborMinimum = new Dictionary<int, QuickLookupLbMinItemInfo>();
		}

        public void AddItemUsingThisLaborMinimum(int itemID, double laborAmount, bool pwi, bool filterExcluded)
		{
			// Adding an item that is already attached is ignored, so its original labor amount,
			// PWI and filter flags are kept; remove the item first to replace them.
			if (!ItemIDsUsingThisLaborMinimum.ContainsKey(itemID))
			{
                ItemIDsUsingThisLaborMinimum.Add(itemID, new QuickLookupLbMinItemInfo()
                    { LaborAmount = laborAmount, PWI = pwi, FilterExcluded = filterExcluded });
			}
		}

		public void RemoveItemUsingThisLaborMinimum(int itemID)
		{
			if (ItemIDsUsingThisLaborMinimum.ContainsKey(itemID))
			{
				ItemIDsUsingThisLaborMinimum.Remove(itemID);
			}
		}

	    /// <summary>
	    /// All() is true for an empty dictionary, so a labor minimum with no items counts as all
	    /// PWI.
	    /// </summary>
	    public bool AreItemsAttachedToLaborMinAllPwi()
	    {
	        //we consider the scenario where no items are attached to be all pwi
	        var result = ItemIDsUsingThisLaborMinimum.All(itemInfo => itemInfo.Value.PWI);
            return result;
	    }

	}

    /// <summary>
    /// Properties of the line item that is attached with the labor minimum
    /// </summary>
    public struct QuickLookupLbMinItemInfo
    {
        /// <summary>
        /// Amount used in the labor minimum.
        /// </summary>
        public double LaborAmount { get; set; }

        /// <summary>
        /// True: If item is present when lossed
        /// </summary>
        public bool PWI { get; set; }

        /// <summary>
        /// provides info where this item is excluded from the labor minimum calculation or not. 
        /// When true, this line item is excluded from LM calculation.
        /// </summary>
        public bool FilterExcluded { get; set; }
    }
}
