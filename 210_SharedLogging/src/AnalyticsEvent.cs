/*
 * Holds one analytics event: a type prefix, a name and an optional set of string parameters. It
 * hands itself to the process-wide AnalyticsWrapper.SharedInstance to be logged. The logger
 * classes build an event, add parameters, then call Log for a point or start event, or EndLog to
 * close a timed one. ToString gives the text form that the base wrapper writes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Shared.Logging
{
    public class AnalyticsEvent
    {
        private AnalyticsEventType _eventType;
        private string _name;
        /// <summary>
        /// Created by the first AddParameter, so null means no parameter was ever added.
        /// </summary>
        private Dictionary<string, string> _parameters;

        /// <summary>
        /// Returns null, not an empty view, when no parameter exists, so callers must check before
        /// enumerating.
        /// </summary>
        public ReadOnlyDictionary<string, string> Parameters => _parameters == null ? null : new ReadOnlyDictionary<string, string>(_parameters);
        public bool IsTimed { get; set; }
        /// <summary>
        /// Type value and name are joined with no separator; a null name was stored as "", which
        /// leaves just the type value.
        /// </summary>
        public string EventName => _eventType.Value + _name;

        internal AnalyticsEvent(AnalyticsEventType type, IAnalyticsString name, bool timed = false)
        {
            _eventType = type;
            _name = name?.Value ?? "";
            IsTimed = timed;
        }

        internal void AddParameter(string key, string value)
        {
            if (_parameters == null)
            {
                _parameters = new Dictionary<string, string>();
            }

            // Dictionary.Add throws on a duplicate or null key; a null value is accepted and later
            // prints as "Key => ".
            _parameters.Add(key, value);
        }

        internal void Log()
        {
            // With no wrapper assigned, the event is dropped without error.
            AnalyticsWrapper.SharedInstance?.Log(this);
        }

        internal void EndLog()
        {
            AnalyticsWrapper.SharedInstance?.LogEndEvent(this);
        }

        public override string ToString()
        {
            // Still do this even if _parameters is null for consistency
            string keyValueString = MakeKeyValueListString();
            string eventName = $"[AnalyticsEvent -  {EventName}]";
            // The string is empty only when no parameter exists, because the dictionary only comes
            // into being with its first entry. For example, one parameter Item=Pipe gives
            // "[AnalyticsEvent -  N], Item => Pipe".
            if (!string.IsNullOrEmpty(keyValueString))
            {
                return $"{eventName}, {keyValueString}";
            }

            return eventName;
        }

        private string MakeKeyValueListString()
        {
            if (Parameters == null)
            {
                return string.Empty;
            }

            // a set of "Key => Value" string pairs
            List<string> kvPairs = new List<string>();
            foreach(var kv in Parameters)
            {
                kvPairs.Add($"{kv.Key} => {kv.Value}");
            }

            return string.Join(", ", kvPairs);
        }
    }
}
