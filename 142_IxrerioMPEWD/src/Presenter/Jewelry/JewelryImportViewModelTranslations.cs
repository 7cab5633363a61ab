/*
 * Supplies the dialog's display strings, each property reading a localized resource from RS on
 * every access; one property combines two resources into the instructions text.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryImportViewModelTranslations
    {
        [NotNull]
        public string WindowTitle 
        { 
            get
            {
                return RS.JEWELRY_REFERRAL_IMPORT_ITEMS_FROM_ESTIMATE;
            }
        }

        [NotNull]
        public string ImportItemsFromEstimateInstructions
        {
            get
            {
                return RS.JEWELRY_REFERRAL_IMPORT_ITEMS_FROM_ESTIMATE + "\n\n" + 
                    "\t"+RS.JEWELRY_REFERRAL_PLACE_A_CHECKMARK_IN_THE_APPROPRIATE_CHECKBOX_FOR_THE_ITEMS_YOU_WISH_TO_IMPORT + "\n";
            }
        }

        [NotNull]
        public string Cancel 
        { 
            get
            {
                return RS.GENERIC_CANCEL_BUTTON;
            }
        }

        [NotNull]
        public string OK 
        { 
            get
            {
                return RS.GENERIC_OK_BUTTON;
            }
        }

        [NotNull]
        public string ItemDescription
        {
            get
            {
                return RS.EWD2_ITEM_DESCRIPTION;
            }
        }

        [NotNull]
        public string Room
        {
            get
            {
                return RS.EW2_ROOM;
            }
        }

        [NotNull]
        public string AddToQuote 
        { 
            get
            {
                return RS.JEWELRY_REFERRAL_ADD_TO_QUOTE;
            }
        }
    }
}
