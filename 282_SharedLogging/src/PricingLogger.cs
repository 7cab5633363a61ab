namespace Shared.Logging
{
	/// <summary>
	/// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to "Estimate Pricing".
	/// Estimate Pricing is used in many places in the UI, most notably:
	/// <see cref="NavigationPage.Information"/> when the user taps the "Manage Price List" row
	/// <see cref="NavigationPage.OutsideVendor"/> when the user taps the "Manage Price List" button
	/// When initially opening a new estimate and the Price List Not Loaded modal dialog is displayed
	/// When expanding the Accordian WebSettings.Gear_EstimatePricing
	/// </summary>
	public static class PricingLogger
    {
		/// <summary>
		/// Is Request By Name constant for parameter key
		/// </summary>
		private const string RequestByName = "Requested By Name";

        /// <summary>
        /// Places a logging record for the Feature.RequestPriceList FEATURE
        /// </summary>
        /// <param name="requestByName">If this value is true, the price list request was made by tapping the 'Apply Price List' button.
		/// If this value is false, the price list request was made by tapping the 'Apply Matched Price List' button when the matched price list
		/// request was unable to be applied</param>
        public static void RequestedPriceList(bool requestByName)
		{
			// True means the request was made by name; false means it came from the matched-list
			// fallback.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RequestPricelist);
			analyticsEvent.AddParameter(RequestByName, requestByName.ToString());
			analyticsEvent.Log();
		}
	}
}
