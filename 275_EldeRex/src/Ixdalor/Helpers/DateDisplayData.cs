/*
 * Display state for one date field: value, title, enabled, visible and time options.
 */
using Core.Sys;

namespace Ixdalor.Helpers
{
    public class DateDisplayData
    {
        public XWDateTime Date;
        public string Title;
        public bool Enabled;
        public bool Visible;
        public bool ShowTime;
        public bool IsTimeRequired;
    }
}
