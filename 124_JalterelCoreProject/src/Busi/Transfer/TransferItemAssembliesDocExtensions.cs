/*
 * Extension methods over a collection of assembly items, where each item holds a component ID, a
 * supporting-event ID and a direct yield that are resolved through a container's Components and
 * SupportingEvents. The collection can be filled from a summary activity or a price list, copied,
 * moved in from another container, compared with a peer collection, or used to compute a tax base.
 * IDs belong to one container, so each peer comparison resolves each side in its own container.
 * The methods that fill the collection clear Items first, so they replace its contents rather than
 * append.
 */
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferItemAssembliesDocExtensions
    {
        /// <summary>
        /// Replaces dest's items with copies built by dest.CreateItem. The IDs are copied
        /// unchanged, so they only make sense if dest uses the same container as source;
        /// AddFromOtherContainer handles the cross-container case.
        /// </summary>
        public static void CopyTo(this ITransferItemAssembliesDoc source, ITransferItemAssembliesDoc dest)
        {
            dest.Items.Clear();

            foreach (var itemSrc in source.Items)
            {
                var itemDest = dest.CreateItem();
                itemSrc.CopyTo(itemDest);
                dest.Items.Add(itemDest);
            }
        }

        /// <summary>
        /// Items are paired by component type and code, not by position, and the first result other
        /// than MatchOK is returned. Each doc item is looked up on its own, so one peer item may
        /// pair with several doc items.
        /// </summary>
        public static ItemFlags Match(this ITransferItemAssembliesDoc doc, ITransferContainerDoc container,
            ITransferItemAssembliesDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags)
        {
            if (doc.Items.Count != peer.Items.Count)
                return ItemFlags.Assemblies;

            foreach (var itemAsm in doc.Items)
            {
                // An unknown CmpID gives null here, and FindMatchingComponent never matches null,
                // so the result becomes Assemblies.
                var cmp = container.Components.GetByID(itemAsm.CmpID);
                var peerItemAsm = FindMatchingComponent(peer, peerContainer, cmp);

                if (null == peerItemAsm)
                    return ItemFlags.Assemblies;

                var sts = itemAsm.Match(container, peerItemAsm, peerContainer, flags);
                if (ItemFlags.MatchOK != sts)
                    return sts;
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Returns the first item whose resolved component has the same type and Code as component.
        /// Returns null when component is null, when no item's CmpID resolves, or when nothing
        /// matches.
        /// </summary>
        public static ITransferItemAssemblyDoc FindMatchingComponent(this ITransferItemAssembliesDoc doc, ITransferContainerDoc container, ITransferComponentDoc component)
        {
            foreach (var itemAsm in doc.Items)
            {
                var cmp = container.Components.GetByID(itemAsm.CmpID);
                if (cmp != null && component != null && cmp.IsSameType(component) && cmp.Code == component.Code)
                    return itemAsm;
            }

            return null;
        }

        /// <summary>
        /// Sums per-unit costs of the components of the kind taxType selects. Returns whether any
        /// such component was found; if none was, taxBase stays 0. cmpAllTaxed becomes false as
        /// soon as one component of that kind is not taxable.
        /// </summary>
        public static bool GetTaxBase(this ITransferItemAssembliesDoc doc,
            ITransferContainerDoc container,
            TaxType taxType,
            out double taxBase,
            bool isHomeowner,
            out bool cmpAllTaxed)
        {
            taxBase = 0;
            cmpAllTaxed = true;

            double matTaxBase = 0;
            double matTaxBaseNotCS = 0;
            bool AnyCmpTaxed = false;

            foreach (var itemAsm in doc.Items)
            {
                var cmp = container.Components.GetByID(itemAsm.CmpID);
                // GetSptRate gives 0 when the item has no supporting event.
                var sptRate = itemAsm.GetSptRate(container);

                if (null == cmp)
                    continue;

                switch (taxType)
                {
                    case TaxType.Mat:
                    case TaxType.MatCS:
                    case TaxType.MatNCS:
                        {
                            var cmpMat = cmp as ITransferMaterialComponentDoc;
                            // Components of other kinds are skipped here, so they change neither
                            // AnyCmpTaxed nor cmpAllTaxed.
                            if (null == cmpMat)
                                continue;

                            AnyCmpTaxed = true;
                            if (cmp.Taxable)
                            {
                                var unitCost = Calculate.AsmPricePerUnit(
                                    cmp.BaseUnitPrice, itemAsm.DirectYield, sptRate, true, false);

                                matTaxBase += unitCost;

                                // Contractor-supplied costs go only into the total, so the MatCS
                                // amount is later found as total minus not-CS.
                                if (!cmp.ContractorSupplied)
                                    matTaxBaseNotCS += unitCost;
                            }
                            else
                                cmpAllTaxed = false;
                            break;
                        }
                    case TaxType.Lab:
                        {
                            var cmpLab = cmp as ITransferLaborComponentDoc;
                            if (null == cmpLab)
                                continue;

                            AnyCmpTaxed = true;
                            if (cmp.Taxable)
                            {
                                taxBase += Calculate.AsmPricePerUnit(cmp.BaseUnitPrice, itemAsm.DirectYield, sptRate, true, true);

                                // For homeowners only the base price is taxed. This continue moves
                                // on to the next item and skips markup and burden.
                                if (isHomeowner)
                                    continue;

                                taxBase += Calculate.AsmPricePerUnit(cmp.Markup, itemAsm.DirectYield, sptRate, true, true);

                                // Burden is rounded to cents before the per-unit conversion, the
                                // same way ComputePricePerUnit does it.
                                var burden = SysMath.Round(cmpLab.ComputeLabBur(), 2);

                                taxBase += Calculate.AsmPricePerUnit(burden, itemAsm.DirectYield, sptRate, true, true);
                            }
                            else
                                cmpAllTaxed = false;
                            break;
                        }
                    case TaxType.Equ:
                        if (cmp as ITransferEquipmentComponentDoc != null)
                        {
                            AnyCmpTaxed = true;
                            if (cmp.Taxable)
                            {
                                taxBase += Calculate.AsmPricePerUnit(
                                    cmp.BaseUnitPrice, itemAsm.DirectYield, sptRate, true, false);
                            }
                            else
                                cmpAllTaxed = false;
                        }
                        break;
                    // Other tax types add nothing, so the method returns false with taxBase 0.
                    default:
                        continue;
                }
            }

            if (AnyCmpTaxed)
            {
                // The tiny addend lifts sums that floating error leaves just under a half cent,
                // e.g. 2.344999999 becomes 2.3450000989 and rounds to 2.35.
                matTaxBase = SysMath.Round(matTaxBase + .0000001d, 2);
                matTaxBaseNotCS = SysMath.Round(matTaxBaseNotCS + .0000001d, 2);

                switch (taxType)
                {
                    case TaxType.Mat:
                        taxBase = matTaxBase;
                        break;
                    case TaxType.MatCS:
                        // Contractor-supplied part, e.g. total 10.00 with 7.50 not contractor
                        // supplied gives 2.50.
                        taxBase = (matTaxBase - matTaxBaseNotCS);
                        break;
                    case TaxType.MatNCS:
                        taxBase = matTaxBaseNotCS;
                        break;
                    default:
                        // Labor and equipment sums are rounded without the addend.
                        taxBase = SysMath.Round(taxBase, 2);
                        break;
                }
            }

            return AnyCmpTaxed;
        }

        /// <summary>
        /// Rebuilds the items from a summary activity's assemblies, adding each referenced
        /// component and supporting event to parent. Add returns a negative ID on failure, and the
        /// method then stops; items and entries added before that point stay in place.
        /// </summary>
        public static ErrorStatus GetFromSumAsm(this ITransferItemAssembliesDoc doc,
            ITransferContainerDoc parent,
            IProjectDoc projDoc,
            ProjDoc.ISumActivityDoc sumAct,
            ItemFlags flags)
        {
            doc.Items.Clear();

            foreach (var sumAsm in sumAct.SumAssemblies.Items)
            {
                var cmpRef = sumAsm.CmpRef;
                var sptRef = sumAsm.SptRef;

                var cmpID = parent.Components.Add(parent, projDoc, cmpRef, flags);
                if (cmpID < 0)
                {
                    return ErrorStatus.ComponentNotFound;
                }

                var sptID = parent.SupportingEvents.Add(parent, projDoc, sptRef);
                if (sptID < 0)
                {
                    return ErrorStatus.SptNotFound;
                }

                var itemAsm = doc.CreateItem();
                itemAsm.CmpID = cmpID;
                itemAsm.DirectYield = sumAsm.DirectYield;
                itemAsm.SptID = sptID;

                doc.Items.Add(itemAsm);
            }

            return ErrorStatus.Success;
        }

        /// <summary>
        /// itemAsm belongs to peerContainer. After the plain copy, AddConnectedData replaces the
        /// copied IDs with IDs of copies added to container.
        /// </summary>
        public static void AddFromOtherContainer(this ITransferItemAssembliesDoc doc, ITransferItemAssemblyDoc itemAsm, ITransferContainerDoc container, ITransferContainerDoc peerContainer)
        {
            var newAsm = doc.CreateItem();
            itemAsm.CopyTo(newAsm);
            doc.Items.Add(newAsm);

            newAsm.AddConnectedData(container, itemAsm, peerContainer);
        }

        /// <summary>
        /// Rebuilds the items from a price-list activity instance: labor, then material, then
        /// equipment assemblies. For each one it awaits adding the component and the supporting
        /// event to container. Unlike GetFromSumAsm, it does not stop on a failure: that item is
        /// skipped and the loop goes on.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPL(this ITransferItemAssembliesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, ActivityInstance actInst, LaborEfficienciesType laborEffType)
        {
            doc.Items.Clear();
            ErrorStatus sts = ErrorStatus.Success;

            var asmList = actInst.AsmList;

            // Labor
            var asmLabList = asmList.LabAsmList;
            int count = asmLabList.Count;
            for (int i = 0; i < count; i++)
            {
                // Component
                var asmInst = asmLabList[i];
                // Only labor components take the labor-efficiency type.
                var cmpID = await container.Components.LaborComponents.Add(container, pl, asmInst.contents.component, laborEffType);

                // Supporting Events
                var sptID = await container.SupportingEvents.AddLabor(pl, asmInst.contents.supportingEvent, container);

                var sts2 = doc.AddItemAsm(asmInst, cmpID, sptID);
                // sts changes only while it is still Success, so the first error is the one
                // returned, e.g. ComponentNotFound on a labor item, then SptNotFound on a material
                // item, returns ComponentNotFound.
                if (ErrorStatus.Success == sts)
                    sts = sts2;
            }

            // Material
            var asmMatList = asmList.MatAsmList;
            count = asmMatList.Count;
            for (int i = 0; i < count; i++)
            {
                // Component
                var asmInst = asmMatList[i];
                var cmpID = await container.Components.MaterialComponents.Add(container, pl, asmInst.contents.component);

                // Supporting Events
                var sptID = await container.SupportingEvents.AddMaterial(pl, asmInst.contents.supportingEvent, container);

                var sts2 = doc.AddItemAsm(asmInst, cmpID, sptID);
                if (ErrorStatus.Success == sts)
                    sts = sts2;
            }

            // Equipment
            var asmEquList = asmList.EquAsmList;
            count = asmEquList.Count;
            for (int i = 0; i < count; i++)
            {
                // Component
                var asmInst = asmEquList[i];
                var cmpID = await container.Components.EquipmentComponents.Add(container, pl, asmInst.contents.component);

                // Supporting Events
                var sptID = await container.SupportingEvents.AddEquipment(pl, asmInst.contents.supportingEvent, container);

                var sts2 = doc.AddItemAsm(asmInst, cmpID, sptID);
                if (ErrorStatus.Success == sts)
                    sts = sts2;
            }

            return sts;
        }

        /// <summary>
        /// The component check comes first, so if both IDs are negative the result is
        /// ComponentNotFound; nothing is added on failure.
        /// </summary>
        private static ErrorStatus AddItemAsm(this ITransferItemAssembliesDoc doc, AssemblyInstance asmInst, int cmpID, int sptID)
        {
            if (cmpID < 0)
            {
                return ErrorStatus.ComponentNotFound;
            }

            if (sptID < 0)
            {
                return ErrorStatus.SptNotFound;
            }

            var itemAsm = doc.CreateItem();
            itemAsm.CmpID = cmpID;
            itemAsm.DirectYield = asmInst.contents.directYield;
            itemAsm.SptID = sptID;

            doc.Items.Add(itemAsm);

            return ErrorStatus.Success;
        }
    }
}
