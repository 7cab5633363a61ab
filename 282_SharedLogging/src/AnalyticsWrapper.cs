using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Logging.AnalyticsStrings;

namespace Shared.Logging
{
    /// <summary>
    /// Abstraction for a 3rd party library, such as (for now) Xamarin Insights that is used to log analytics data and events to the server. This class
    /// depends on <see cref="IMobileLogger"/> which can be shared by all 3rd party modules that all need to connect to the logging server
    /// </summary>
    public abstract class AnalyticsWrapper : IDisposable
    {
        /// <summary>
        /// Called before the user is authenticated so that they can be identified correctly on the server. <see cref="User.Id"/> will be used in this
        /// call and all fields in <see cref="User"/> must be assigned so that server side data analysis can be done using any of the attributes in that class.
        /// </summary>
        /// <param name="parameters">
        /// Parameters to pass to the <see cref="StartSession"/> method for the wrapper. Currently this arguments
        /// are only obtained from <see cref="CoreApplication"/>, so they are not strictly typed since there is nothing specific
        /// to any run-time platform. If at some point this needs to be enforced to ensure everything that is passed to
        /// <see cref="StartSession"/> will work as expected when given to the wrapped class then this array of arguments can be
        /// changed to a strictly typed set of method parameters.
        /// </param>
        public abstract void StartSession(params object[] parameters);

        /// <summary>
        /// Tells the analytics back end which instance the user chose; the base records nothing.
        /// </summary>
        public virtual void AddInstanceId(int instanceId)
        {
        }

        /// <summary>
        /// Static pointer to the sole instance of the <see cref="AnalyticsWrapper"/> that is being used in the application. This must 
        /// be set during application init before anything else is called.
        /// </summary>
        public static AnalyticsWrapper SharedInstance { get; set; }

        /// <summary>
        /// Interface to the third party logging framework (such as Xamarin Insights) that is being used to actually do the logging.
        /// </summary>
        public IMobileLogger Logger { get; set; }

        /// <summary>
        /// Logs an <see cref="AnalyticsEvent"/>
        /// </summary>
        /// <param name="analyticsEvent">The event that is being logged</param>
        protected internal virtual void Log(AnalyticsEvent analyticsEvent)
        {
            // The event is flattened to one text line here, so subclasses that override this
            // decide whether parameters reach the logger as text.
            Write(analyticsEvent.ToString());
        }

        /// <summary>
        /// Logs the end of an event that was logged with timing information.
        /// </summary>
        /// <param name="analyticsEvent">The event that is being logged</param>
        protected internal virtual void LogEndEvent(AnalyticsEvent analyticsEvent)
        {
            // The suffix is the only thing that tells an end record from the start record, since
            // both use the same ToString output.
            Write(analyticsEvent.ToString() + " [end]");
        }

        /// <summary>
        /// Logs an exception to the remote logging provider, preceded by any additional properties that
        /// were given for it.
        /// </summary>
        /// <param name="exception">The exception thrown</param>
        /// <param name="properties">Additional information about the exception (such as a low memory exception might contain physical and virtual memory info)</param>
        public virtual void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            // Properties go out as a separate write before the exception, so the two arrive as two
            // messages, in this order.
            if (properties != null)
            {
                // One "Key: Value" pair per line; an empty dictionary still writes one empty
                // message.
                string keyValueList = string.Join("\n", properties.Select(prop => prop.Key + ": " + prop.Value));
                Write(keyValueList);
            }
            // Called without a null check, so a null exception throws here, after any properties
            // were already written.
            Write(exception.ToString());
        }

        /// <summary>
        /// Logs a message to the 3rd party analytics collection framework
        /// </summary>
        /// <param name="s">The message that needs to be logged</param>
        protected void Write(string s)
        {
            // With no Logger assigned every write is dropped silently rather than throwing.
            Logger?.Log(MessageLevel.Info, MessageSensitivity.Anonymous, s);
        }

        /// <summary>
        /// Only suppresses finalization; no resources are released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
