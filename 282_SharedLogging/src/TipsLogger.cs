/*
 * Logs Feature.TipsSkipped as one non-interval Feature event.
 */
using Shared;
using Sketch;

namespace Shared.Logging
{
	public static class TipsLogger
	{
		public static void TipsSkipped()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TipsSkipped, false).Log();
		}
	}
}
