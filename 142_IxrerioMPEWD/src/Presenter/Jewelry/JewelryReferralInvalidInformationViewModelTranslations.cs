/*
 * Localized captions for the invalid-information dialog: its title, the heading above the list of
 * things to correct, and the close button text, each read from RS on access.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryReferralInvalidInformationViewModelTranslations
    {
        [Core.Sys.NotNull]
        public string InvalidInformation { get { return RS.JEWELRY_REFERRAL_INVALID_INFORMATION; } }
        [Core.Sys.NotNull]
        public string TheFollowingInformationMustBeCorrectedBeforeTheItemsCanBeSubmitted { get { return RS.JEWELRY_REFERRAL_THE_FOLLOWING_INFORMATION_MUST_BE_CORRECTED_BEFORE_THE_ITEMS_CAN_BE_SUBMITTED_COLON; } }
        [Core.Sys.NotNull]
        public string Close { get { return RS.GENERIC_CLOSE_BUTTON; } }
    }
}
