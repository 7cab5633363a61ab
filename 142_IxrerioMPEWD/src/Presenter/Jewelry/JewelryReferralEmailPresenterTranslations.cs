/*
 * Exposes the email dialog's localized strings, reading each one from the RS resource class on
 * every access instead of caching it.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryReferralEmailPresenterTranslations
    {
        [Core.Sys.NotNull]
        public string WindowTitle { get { return RS.JEWELRY_REFERRAL_ENTER_EMAIL_ADDRESS; } }
        [Core.Sys.NotNull]
        public string OK { get { return RS.GENERIC_OK_BUTTON; } }
        [Core.Sys.NotNull]
        public string PleaseEnterConfirmYourEmailAddress { get { return RS.JEWELRY_REFERRAL_PLEASE_ENTER_OR_CONFIRM_EMAIL_ADDRESS; } }
    }
}
