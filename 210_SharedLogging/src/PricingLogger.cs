/*
 * Logs a price-list request as an untimed Feature event whose one parameter records whether it was
 * by name.
 */
namespace Shared.Logging
{
    public static class PricingLogger
    {
        private const string RequestByName = "Requested By Name";

        public static void RequestedPriceList(bool requestByName)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RequestPricelist);
            analyticsEvent.AddParameter(RequestByName, requestByName.ToString());
            analyticsEvent.Log();
        }
    }
}
