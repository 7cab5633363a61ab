/*
 * Exposes fixed label texts for the jewelry referral window as read-only string properties, each
 * of which forwards to one entry of the resource class RS. A view binds to these through the
 * referral view model's Translations property rather than reaching RS itself.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryReferralViewModelTranslations
    {
        [NotNull]
        public string ImportItemsFromEstimate
        {
            // Each getter reads RS again on every access instead of caching, so bindings get
            // whatever RS returns at that moment.
            get { return RS.JEWELRY_REFERRAL_IMPORT_ITEMS_FROM_ESTIMATE; }
        }

        [NotNull]
        public string AddItem
        {
            get { return RS.ADD_ITEM_BUTTON; }
        }

        [NotNull]
        public string JewelryItems
        {
            get { return RS.JEWELRY_REFERRAL_JEWELRY_ITEMS; }
        }

        [NotNull]
        public string WindowTitle
        {
            get { return RS.JEWELRY_REFERRAL; }
        }

        [NotNull]
        public string RemoveStone
        {
            get { return RS.REMOVE; }
        }

        [NotNull]
        public string PricingAttribution
        {
            get { return RS.JEWELRY_REFERRAL_PRICING_PROVIDED_BY_ERS_VALUATION_SERVICES; }
        }

        [NotNull]
        public string SendManualQuote
        {
            get { return RS.JEWELRY_REFERRAL_SEND_MANUAL_QUOTE; }
        }

        [NotNull]
        public string AsteriskIndicatesIndustryStandard
        {
            get { return RS.JEWELRY_REFERRAL_INDICATES_INDUSTRY_STANDARD; }
        }

        [NotNull]
        public string Cancel
        {
            get { return RS.GENERIC_CANCEL_BUTTON; }
        }

        [NotNull]
        public string Submit
        {
            get { return RS.GENERIC_SUBMIT_BUTTON; }
        }
    }
}
