/*
 * Menu item whose filter can be replaced after construction. Filter reads and writes the base's
 * protected _filter, and clicking and IsActive use whatever is stored there. Setting it raises no
 * change event, so call UpdateActiveStatus afterwards.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Model.XactContents
{
    public class CustomViewFilterMenuItem : ViewFilterMenuItem
    {
        public FilterOptions Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }

        public CustomViewFilterMenuItem([NotNull] EDPL edpl, [CanBeNull] FilterOptions filter, [NotNull] string displayText, [NotNull] Action viewFilterChangedAction)
            : base(edpl, filter, displayText, viewFilterChangedAction)
        {
        }
    }
}
