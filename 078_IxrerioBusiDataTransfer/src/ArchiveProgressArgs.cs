/*
 * Event data for archive progress, filled by one of two constructors: an item update (name and
 * iteration) or a start report (action, type and total); members the chosen constructor skips stay
 * null or zero.
 */
using System;

namespace Ixrerio.Busi.DataTransfer
{
    public class ArchiveProgressArgs : EventArgs
    {
        public ArchiveProgressArgs(string name, int iter)
        {
            this.CurrentName = name;
            this.CurrentIter = iter;
        }

        public ArchiveProgressArgs(string action, string type, int total)
        {
            this.Type = type;
            this.Action = action;
            this.Total = total;
        }

        public string Type { get; set; }

        public string Action { get; set; }

        public string CurrentName { get; set; }

        public int CurrentIter { get; set; }

        public int Total { get; set; }
    }
}
