/*
 * Base for analytics back ends. SharedInstance is the single instance that AnalyticsEvent.Log and
 * EndLog reach. The default Log, LogEndEvent and LogException turn their input into text and pass
 * it to Logger at Info level, marked Anonymous. Subclasses supply session start and instance ID
 * handling, and may override the three logging methods.
 */
using System;

namespace Shared.Logging
{
    public abstract class AnalyticsWrapper : IDisposable 
    {
        protected const string Instance = "Instance";

        public abstract void StartSession(params object[] parameters);

        public abstract void AddInstanceId(int instanceId);

        public static AnalyticsWrapper SharedInstance { get; set; }

        public IMobileLogger Logger { get; set; }

        protected internal virtual void Log(AnalyticsEvent analyticsEvent)
        {
            Write(analyticsEvent.ToString());
        }

        protected internal virtual void LogEndEvent(AnalyticsEvent analyticsEvent)
        {
            // For simple implementation, just write end.
            Write(analyticsEvent.ToString() + " [end]");
        }

        public virtual void LogException(Exception exception)
        {
            Write(exception.ToString());
        }

        protected void Write(string s)
        {
            // With no Logger set, every write is skipped without error.
            Logger?.Log(MessageLevel.Info, MessageSensitivity.Anonymous, s);
        }

        public void Dispose()
        {
            // Nothing is released here; the call only suppresses finalization.
            GC.SuppressFinalize(this);
        }
    }
}
