/*
 * Defines event arguments for productivity work. One type is a save request carrying the record
 * and a callback that takes an int. The others are notices tagged with an MFN string for items
 * added or priced. Every value is set in a constructor and is read-only afterwards.
 */
using System;
using Core.Busi;
using Core.Sys;


namespace Ixrerio.Busi.EstimateData
{
    public class ProductivitySavingEventArgs : EventArgs
    {
        public ProductivitySavingEventArgs([NotNull]ProductivityRecord record, [NotNull]Action<int> onComplete)
        {
            this.ProductivityRecord = record;
            OnSaveComplete = onComplete;
        }

        public ProductivityRecord ProductivityRecord { get; private set; }

        public Action<int> OnSaveComplete
        {
            get; private set;
        }

    }

    public abstract class ProductivityEventArgs : EventArgs
    {	
        protected ProductivityEventArgs(string mfn)
	    {
            MFN = mfn;
	    }

        public String MFN { get; private set; }
    }

    public class ProductivityItemAddedEventArgs : ProductivityEventArgs
    {
        /// <summary>
        /// numItemsAdded defaults to 1, so a single-item add needs only the MFN and the method.
        /// </summary>
        public ProductivityItemAddedEventArgs(string mfn, ProductivityAddItemMethod method, int numItemsAdded = 1)
            :base(mfn)
        {
            this.AddMethod = method;
            this.NumItemsAdded = numItemsAdded;
        }


        public int NumItemsAdded { get; private set; }
        public ProductivityAddItemMethod AddMethod { get; private set; }
    }

    public class ProdictivityItemPricedEventArgs : ProductivityEventArgs
    {
        public ProdictivityItemPricedEventArgs(string mfn) : base(mfn)
        {		
        }
    }
}
