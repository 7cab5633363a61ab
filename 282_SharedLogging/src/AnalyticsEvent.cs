using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Shared.Logging
{
    /// <summary>
    /// An event that is captured during the use of the application. Each event has an <see cref="AnalyticsEventType"/>
    /// and optionally has some <see cref="Parameters"/>. These events are then uniquely identified by 
    /// the type plus whatever parameters exist on them.
    /// </summary>
    public class AnalyticsEvent
    {
        /// <summary>
        /// An event is built once and then only gains parameters; the type and name never change
        /// after construction.
        /// </summary>
        private AnalyticsEventType _eventType;
        private string _name;
        /// <summary>
        /// Stays null until the first parameter is added, which is how an event with no parameters
        /// is told apart.
        /// </summary>
        private Dictionary<string, string> _parameters;

        /// <summary>
        /// Parameters that are saved with the event. These can be used to identify similar events from one another,
        /// such as an event that is logged for each page that is loaded could be associated with the parameter 
        /// "PageName". Exceptions are standalone from Events but are conceptuall similar in that every time an exception is
        /// created this object may also be made to the same effect.
        /// </summary>
        public ReadOnlyDictionary<string, string> Parameters => _parameters == null ? null : new ReadOnlyDictionary<string, string>(_parameters);

        /// <summary>
        /// True if this event is being timed
        /// </summary>
        public bool IsTimed { get; set; }

        /// <summary>
        /// Readonly property that takes the event type value (<see cref="AnalyticsEventType.Value"/>) and appends the event name
        /// into a unique string.
        /// </summary>
        public string EventName => _eventType.Value + _name;

        /// <summary>
        /// A null name becomes an empty string, so EventName is then just the type value.
        /// </summary>
        internal AnalyticsEvent(AnalyticsEventType type, IAnalyticsString name, bool isInterval = false)
        {
            _eventType = type;
            _name = name?.Value ?? "";
            IsTimed = isInterval;
        }

        internal void AddParameter(string key, string value)
        {
            if (_parameters == null)
            {
                _parameters = new Dictionary<string, string>();
            }

            // Dictionary.Add throws on a repeated key, so each logger must use every key once per
            // event.
            _parameters.Add(key, value);
        }

        internal void Log()
        {
            // If no SharedInstance was set during init, events are dropped without error.
            AnalyticsWrapper.SharedInstance?.Log(this);
        }

        internal void EndLog()
        {
            AnalyticsWrapper.SharedInstance?.LogEndEvent(this);
        }

        /// <summary>
        /// Writes out the analytics event as a string like this (one "Key => Value" entry per parameter):
        /// [AnalyticsEvent -  EventName], Key => Value, Key => Value
        /// </summary>
        /// <returns>The string description of the event</returns>
        public override string ToString()
        {
            // Parameters builds a fresh read-only wrapper on each access, so this reads it once
            // per call.
            var parameters = MakeKeyValueListString();
            var baseDescription = "[AnalyticsEvent -  " + EventName + "]";
            // Events without parameters print only the bracketed name, with no trailing comma.
            if (!string.IsNullOrEmpty(parameters))
            {
                return baseDescription + ", " + parameters;
            }
            else
            {
                return baseDescription;
            }
        }

        private string MakeKeyValueListString()
        {
            // Null here means no parameter was ever added.
            if (Parameters == null)
            {
                return string.Empty;
            }
            var keyValues = new List<string>();
            foreach (var item in Parameters)
            {
                keyValues.Add(String.Format("{0} => {1}", item.Key, item.Value));
            }

            // Entries follow dictionary enumeration order, which is usually insertion order but
            // not guaranteed.
            return string.Join(", ", keyValues);
        }
    }
}
