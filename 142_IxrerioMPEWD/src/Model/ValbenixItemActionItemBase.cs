/*
 * Shared display data for action-item tree entries: display text, name, sort order, bold flag and
 * tooltip.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class ValbenixItemActionItemBase
    {
        public string Display { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public bool Bold { get; set; }
        public string ToolTip { get; set; }

        public ValbenixItemActionItemBase(string display, string name, int order, bool bold, string toolTip)
        {
            Display = display;
            Name = name;
            Order = order;
            Bold = bold;
            ToolTip = toolTip;
        }

        public bool HasContentToDisplay
        {
            get
            {
                // A null or empty Display means there is nothing to show.
                return !Display.IsNullOrEmpty();
            }
        }
    }
}
