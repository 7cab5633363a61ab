namespace Shared.Logging
{
    /// <summary>
    /// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by Operations with the <see cref="NavigationPage.OutsideVendor"/>
	/// Page in the UI
    /// </summary>
	public static class OutsideVendorLogger
    {
        /// <summary>
        /// Called when the user selects a project in the Outside Vendor page.
        /// </summary>
        public static void ProjectSelected()
        {
			// Parameterless; which project was chosen is not recorded.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.OutsideVendorSelectedProject);
			analyticsEvent.Log();
        }
    }
}
