/*
 * Plain settable holder for claim-info menu items, carrying several flags and the estimate UI
 * document; it has no logic or validation.
 */
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Low.Menu.MenuItemParams
{
    public class ClaimInfoParameters
    {
        public bool IsFemaFlood { get; set; }
        public EstimateUIDoc EstUiDoc { get; set; }
        public bool HasPreviousLossIxrerio { get; set; }
        public bool HasPreviousLossIso { get; set; }
        public bool HasPropeortyInSightData { get; set; }
    }
}
