/*
 * Records an action and the time it happened, exposing both as text. ActionText maps the enum to
 * and from the exact strings "Reset" and "Use". WhenText formats and parses the time with
 * Settings.DataCultureInfo, so text written by the getter is read back by the setter under the
 * same culture.
 */
namespace Core.Sys
{
    using System;

    [Serializable]
    public class DataExistsInfo
    {
        private ActionEnum _action;
        private DateTime _when;

        public DataExistsInfo()
        {
        }

        public DataExistsInfo(DataExistsInfo info)
        {
            // Copies the fields directly; a null info throws.
            _action = info._action;
            _when = info._when;
        }

        public string ActionText
        {
            get
            {
                // Unknown produces an empty string.
                string result = "";
                switch (_action)
                {
                    case ActionEnum.Reset:
                        result = "Reset";
                        break;
                    case ActionEnum.Use:
                        result = "Use";
                        break;
                }

                return result;
            }
            set
            {
                // The action is reset to Unknown first, so null or any unmatched string leaves it
                // Unknown. This includes a differently cased "reset", since the match is exact.
                _action = ActionEnum.Unknown;
                if (value == null)
                {
                    return;
                }

                switch (value)
                {
                    case "Reset":
                        _action = ActionEnum.Reset;
                        break;
                    case "Use":
                        _action = ActionEnum.Use;
                        break;
                }
            }
        }

        public string WhenText
        {
            get
            {
                return _when.ToString(Settings.DataCultureInfo);
            }
            set
            {
                // Convert.ToDateTime returns DateTime.MinValue for null and throws on text that
                // does not parse in this culture.
                _when = Convert.ToDateTime(value, Settings.DataCultureInfo);
            }
        }

        public enum ActionEnum
        {
            Unknown,

            Reset,

            Use
        }
    }
}
