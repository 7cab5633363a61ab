/*
 * An API request that keeps its paging and search settings in Headers instead of fields. Each
 * setter adds a header under its KEY_ constant, and each getter reads that header back through
 * GetValue and converts it. Filter alone is a plain property.
 */
using System.Net.Http;

namespace Ixrerio.Data.NetworkingModels
{
    public class ProjectRequestMessage : ApiRequestMessage
    {
        public const string KEY_START_ROW = "startrow";
        public const string KEY_MAX_ROWS = "maxrows";
        public const string KEY_SEARCH = "search";
        public const string KEY_DESCENDING = "isdecending";

        public string Filter { get; set; }

        public int StartRow
        {
            // If GetValue yields null, Convert.ToInt32 returns 0. Non-numeric text throws a
            // FormatException.
            get { return System.Convert.ToInt32(GetValue(this, KEY_START_ROW)); }
            set { Headers.Add(KEY_START_ROW, value.ToString()); }
        }

        public int MaxRows
        {
            get { return System.Convert.ToInt32(GetValue(this, KEY_MAX_ROWS)); }
            set { Headers.Add(KEY_MAX_ROWS, value.ToString()); }
        }

        public string SearchString
        {
            get { return GetValue(this, KEY_SEARCH); }
            set { Headers.Add(KEY_SEARCH, value); }
        }

        public bool IsDescending
        {
            // Convert.ToBoolean accepts the "True" or "False" text that bool.ToString writes in
            // the setter, and null gives false.
            get { return System.Convert.ToBoolean(GetValue(this, KEY_DESCENDING)); }
            set { Headers.Add(KEY_DESCENDING, value.ToString()); }
        }
    }
}
