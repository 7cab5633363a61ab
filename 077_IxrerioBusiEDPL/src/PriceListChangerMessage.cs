namespace Ixrerio.Busi.EDPL
{
	/// <summary>
	/// Post this message from the EndUserView or EndUserAutoTransferView to let the EndUserRibbon know
	/// they are making the decision to load a new price list or change the price level and retain the current
	/// price list.  
	/// </summary>
    public class PriceListChangerMessage
    {
        /// <summary>
        /// Is our view loading the new price list or changing the price level using the existing price list?
        /// True if our view is loading a new price list.
        /// </summary>
        public bool LoadingPriceList { get; private set; }

        /// <summary>
        /// Pass true when the view loads a new price list. Pass false when it only changes the
        /// price level and keeps the current list.
        /// </summary>
        public PriceListChangerMessage(bool loadingPriceList)
        {
            LoadingPriceList = loadingPriceList;
        }
    }
}
