/*
 * Holds the labor component list for one coverage. FillFromExtDiv adds the components of an item's
 * assemblies in divisions "L" and "H", with quantities derived from the item quantity. Add and
 * Subtract merge lists, and the copy paths build new lists so that instances share no list.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class CovInfo // Coverage Information
    {
        public LaborComponentList LabCompList { get; private set; }

        //
        // CovInfo
        //

        public CovInfo() => LabCompList = new LaborComponentList();

        public CovInfo(CovInfo peer)
        {
            Assign(peer);
            LabCompList = new LaborComponentList(peer.LabCompList);
        }

        public void Assign(CovInfo peer) => LabCompList = new LaborComponentList(peer.LabCompList);

        public void Add(CovInfo peer) => LabCompList.Add(peer.LabCompList);

        public void Subtract(CovInfo peer) => LabCompList.Subtract(peer.LabCompList);

        internal void FillFromExtDiv(ItemFillParams itemFillParams, double qty)
        {
            // Assemblies whose component ID is not found in the container are skipped.
            foreach (ITransferItemAssemblyDoc itemAssembly in itemFillParams._itemAct.ItemAssemblies.Items)
            {
                var component = itemFillParams._trContainer.Container.Components.GetByID(itemAssembly.CmpID);
                if (component == null)
                {
                    continue;
                }

                string div = component.GetDiv();
                if (div == "L" || div == "H")
                {
                    // The assembly converts the item quantity into this component's quantity using
                    // the transfer container.
                    double componentQty = itemAssembly.GetQty(itemFillParams._trContainer.Container, qty);
                    LabCompList.Add(component.RefID, component.Code, componentQty);
                }
            }
        }
    }
}
