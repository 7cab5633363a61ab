using System;
using Core.Data;

namespace Ixrerio.Busi.EDPL
{
    /// <summary>
    /// Event args passed to the OnPriceLevelChanged event to inform a new price list was loaded
    /// or loading of the price list was canceled.
    /// </summary>
    public class PriceListChangerEventArgs : EventArgs
    {
        /// <summary>
        /// Did load succeed or not.  If not, check the ErrorMessage property
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Filled in if the load price list failed or was canceled.  This message is localized.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// If the load price list succeeded in loading a new currency, this property will hold the CurrencyDoc.  It will be null
        /// if the new price list currency and the old were the same.
        /// </summary>
        public CurrencyDoc CurrencyDocIfChanged { get; set; }

        /// <summary>
        /// Blank, unsuccessful PriceListChangerEventArgs for cancel events
        /// </summary>
        public static PriceListChangerEventArgs CancelArgs
        {
            // Each read builds a new instance, so a handler changing it cannot affect other
            // events. ErrorMessage and CurrencyDocIfChanged stay null.
            get { return new PriceListChangerEventArgs { Success = false }; }
        }
    }
}
