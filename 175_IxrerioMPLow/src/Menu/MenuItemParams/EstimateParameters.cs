/*
 * Plain holder for estimate menu items, carrying display switches, a labor cost model choice and a
 * line item search service. Each property is set independently and starts at its type's default.
 */
using Jalterel.Core.Project;
using Ixrerio.MP.Low.Data;

namespace Ixrerio.MP.Low.Menu.MenuItemParams
{
    public class EstimateParameters
    {
        public bool ShowCollaborationButton { get; set; }
        public bool IsXactContentsOnline { get; set; }
        public bool ShowLaborSummary { get; set; }
        public bool ShowPriceAdjustments { get; set; }
        public bool ShowCollaboration { get; set; }
        public LCMChoice LaborCostModel { get; set; }
        public ILineItemSearch LineItemSearch { get; set; }
    }
}
