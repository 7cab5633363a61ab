/*
 * Supplies the label text for a jewelry stone view: fixed English strings, except the add label,
 * which comes from the string resources.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryStoneViewModelTranslations
    {
        [NotNull] public string NumberOfStones => "# of Stones:";
        [NotNull] public string Cut => "Cut:";
        [NotNull] public string TotalCaratWeight => "Total Carat Weight:";
        [NotNull] public string Color => "Color:";
        [NotNull] public string Clarity => "Clarity:";
        [NotNull] public string Quality => "Quality:";
        /// <summary>
        /// This label is read from the resources on every access.
        /// </summary>
        [NotNull] public string Add => RS.JEWELRY_STONE_ITEM_ADD;
    }
}
