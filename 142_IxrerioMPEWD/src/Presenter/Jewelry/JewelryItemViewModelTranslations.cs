/*
 * Supplies the view's label texts for a jewelry item, reading each one from the RS resource
 * strings on every access. Most labels append a colon, CustomSetting appends a question mark and
 * Gender a colon and space. RemoveItem, ImportFromEstimate, StoneSetting and StoneInformation
 * return the resource text unchanged.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// <summary>
    /// Holds no state; JewelryItemViewModel creates one instance in its constructor and exposes it
    /// through its Translations property.
    /// </summary>
    public class JewelryItemViewModelTranslations
    {
        #region View
        [NotNull]
        public string ItemDescription
        {
            get { return RS.EWD2_ITEM_DESCRIPTION + ":"; }
        }

        [NotNull]
        public string RemoveItem
        {
            get { return RS.IXRERIO_REMOVE_ITEM; }
        }

        [NotNull]
        public string ImportFromEstimate
        {
            get { return RS.IMPORT_FROM_ESTIMATE; }
        }
        #endregion

        #region Settings
        [NotNull]
        public string JewelryType
        {
            get { return RS.JEWELRY_TYPE + ":"; }
        }

        [NotNull]
        public string CustomSetting
        {
            get { return RS.CUSTOM_SETTING + "?"; }
        }

        [NotNull]
        public string SettingMetalType
        {
            get { return RS.JEWELRY_REFERRAL_SETTING_METAL_TYPE + ":"; }
        }

        [NotNull]
        public string ProngHeadMetalType
        {
            get { return RS.PRONG_OR_HEAD_METAL_TYPE + ":"; }
        }

        [NotNull]
        public string MetalWeight
        {
            get { return RS.METAL_WEIGHT + ":"; }
        }

        [NotNull]
        public string ExactWeightIfKnown
        {
            get { return RS.EXACT_WEIGHT_IF_KNOWN + ":"; }
        }

        [NotNull]
        public string LengthInInches
        {
            get { return RS.LENGTH_INCHES + ":"; }
        }

        [NotNull]
        public string Gender
        {
            get { return RS.GENDER + ": "; }
        }

        [NotNull]
        public string MetalStyle
        {
            get { return RS.METAL_STYLE + ":"; }
        }

        [NotNull]
        public string StoneSetting
        {
            get { return RS.STONE_SETTING; }
        }
        #endregion

        #region Stone

        [NotNull]
        public string StoneInformation
        {
            get { return RS.STONE_INFORMATION; }
        }
        #endregion
    }
}
