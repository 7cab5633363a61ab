/*
 * Passes non-null exceptions to AnalyticsWrapper.SharedInstance, unless SilentMode is set or there
 * is no shared instance.
 */
using System;

namespace Shared.Logging
{
	public class AnalyticsLogger : IMobileLogger
	{
		public MessageLevel FilterLevel
		{
			get;
			set;
		}

		public bool SilentMode
		{
			get;
			set;
		}

		public void Log(MessageLevel level, MessageSensitivity sensitivity, string msg)
		{
		}

		public void Log(MessageLevel level, string msg)
		{			
		}

		public void LogException(Exception exception)
		{
			var wrapper = AnalyticsWrapper.SharedInstance;
			if (SilentMode || wrapper == null || exception == null)
			{
				return;
			}

			wrapper.LogException(exception);
		}
	}
}
