/*
 * Holds a labor component list for one coverage and combines instances by adding or subtracting
 * their lists. FillFromExtDiv walks the item activity's assemblies and adds the quantity of each
 * component whose division is "L" or "H", with the sign flipped for credit items.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class CovInfo
    {
        public LaborComponentList LabCompList { get; private set; }
        public CovInfo()
        {
            LabCompList = new LaborComponentList();
        }

        public CovInfo(CovInfo peer)
        {
            Assign(peer);
            LabCompList = new LaborComponentList(peer.LabCompList);
        }

        /// <summary>
        /// Builds a new LaborComponentList from the peer's list instead of pointing at the peer's
        /// list object.
        /// </summary>
        public void Assign(CovInfo peer)
        {
            LabCompList = new LaborComponentList(peer.LabCompList);
        }

        public void Add(CovInfo peer)
        {
            LabCompList.Add(peer.LabCompList);
        }

        public void Subtract(CovInfo peer)
        {
            LabCompList.Subtract(peer.LabCompList);
        }

        internal void FillFromExtDiv(ItemFillParams itemFillParams, double qty)
        {
            ITransferItemAssembliesDoc tias = itemFillParams._itemAct.ItemAssemblies;
            bool credit = itemFillParams._trItem.CreditItem;
            foreach (ITransferItemAssemblyDoc tia in tias.Items)
            {
                ITransferComponentDoc compExtInfo = itemFillParams._trContainer.Container.Components.GetByID(tia.CmpID);
                // Assemblies whose component ID is not found in the container are skipped.
                if (compExtInfo != null)
                {
                    string div = compExtInfo.GetDiv();
                    if (div == "L" || div == "H")
                    {
                        double tempQty = tia.GetQty(itemFillParams._trContainer.Container, qty);
                        // Credit items subtract, so a computed quantity of 3 is added as -3.
                        LabCompList.Add(compExtInfo.RefID, compExtInfo.Code, credit ? -tempQty : tempQty);
                    }
                }
            }
        }
    }
}
