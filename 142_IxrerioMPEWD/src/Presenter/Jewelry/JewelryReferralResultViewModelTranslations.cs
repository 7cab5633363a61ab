/*
 * Localized captions for the add-items-to-estimate dialog: the window title, the column headers
 * for description, grouping and the two costs, and the button labels. WindowTitle and
 * AddToEstimate read the same resource, so the title and the add button show the same text. Each
 * getter reads RS on every access.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryReferralResultViewModelTranslations
    {
        [Core.Sys.NotNull]
        public string WindowTitle { get { return RS.JEWELRY_REFERRAL_ADD_ITEMS_TO_ESTIMATE; } }

        [Core.Sys.NotNull]
        public string AddItem { get { return RS.JEWELRY_REFERRAL_ADD_ITEM; } }
        [Core.Sys.NotNull]
        public string ItemDescription { get { return RS.EWD2_ITEM_DESCRIPTION; } }
        [Core.Sys.NotNull]
        public string AddItemtoGrouping { get { return RS.JEWELRY_REFERRAL_ADD_ITEM_TO_GROUPING; } }
        [Core.Sys.NotNull]
        public string QuotedCost { get { return RS.JEWELRY_REFERRAL_QUOTED_COST; } }
        [Core.Sys.NotNull]
        public string EstimatedCost { get { return RS.JEWELRY_REFERRAL_ESTIMATED_COST; } }
        [Core.Sys.NotNull]
        public string Cancel { get { return RS.GENERIC_CANCEL_BUTTON; } }
        [Core.Sys.NotNull]
        public string AddToEstimate { get { return RS.JEWELRY_REFERRAL_ADD_ITEMS_TO_ESTIMATE; } }
    }
}
