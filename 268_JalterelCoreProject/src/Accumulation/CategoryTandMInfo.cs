/*
 * Keeps T&M info for one category in three InfoByAddonType groups. Each added part goes into Both
 * and into exactly one of OandP or NonOandP, chosen by the item's IsOPable. Each group is created
 * on first access, so a group that never receives a part stays null until it is read.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class CategoryTandMInfo
    {
        private InfoByAddonType _opInfo;
        private InfoByAddonType _nonOPInfo;
        private InfoByAddonType _bothInfo;
        private string _catCode = "";

        public CategoryTandMInfo(string catCode)
        {
            _catCode = catCode;
        }

        public void Add(string actCode, RepairedByBreakdown totals, Settings settings, ITransferContainerWithItem trContainer)
        {
            Both.Add(actCode, totals, settings, trContainer);
            if (trContainer.Item.IsOPable())
            {
                OandP.Add(actCode, totals, settings, trContainer);
            }
            else
            {
                NonOandP.Add(actCode, totals, settings, trContainer);
            }
        }

        public InfoByAddonType OandP => _opInfo ?? (_opInfo = new InfoByAddonType());

        public InfoByAddonType NonOandP => _nonOPInfo ?? (_nonOPInfo = new InfoByAddonType());

        public InfoByAddonType Both => _bothInfo ?? (_bothInfo = new InfoByAddonType());
    }
}
