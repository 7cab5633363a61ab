/*
 * Carries the grouping delete dialog's choices, which options are enabled, whether the dialog was
 * accepted, and the grouping's marked state and options.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class GroupingDeleteViewModel : IModel
    {
        public bool DeleteGrouping { get; set; }

        public bool IsDeleteGroupingEnabled { get; set; }

        public bool DeleteLineItemsOnly { get; set; }

        public bool IsLineItemsOnlyEnabled { get; set; }

        public bool DialogAccepted { get; set; }

        public GroupingControlModel.GroupingMarkedState State { get; set; }

        public GroupingControlModel.GroupingDeleteOptions Options { get; set; }
    }
}
