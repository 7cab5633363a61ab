/*
 * Builds, compares and prices the list of assemblies that belongs to one transfer line item, where
 * each entry points by ID at a component and a supporting event stored in a container. Lists are
 * filled either from a summary activity or, asynchronously, from a price list activity, or they
 * are copied from another list. The `Match` and `FindMatchingComponent` methods pair entries with
 * a peer list by component type and code. `GetTaxBase` sums per-unit prices of taxable components
 * of one kind. The per-entry work is delegated to the extensions on `ITransferItemAssemblyDoc`,
 * which resolve IDs against whichever container is passed in.
 */
#region

using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings;

#endregion

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferItemAssembliesDocExtensions
    {
        /// <summary>
        /// Clears dest first, so afterwards it holds exactly one new item per source item, in the
        /// same order. CmpID and SptID are copied unchanged, so the copies only resolve correctly
        /// against the same container as the source.
        /// </summary>
        public static void CopyTo(this ITransferItemAssembliesDoc source, ITransferItemAssembliesDoc dest)
        {
            dest.Items.Clear();
            foreach (ITransferItemAssemblyDoc assembly in source.Items)
            {
                ITransferItemAssemblyDoc lineItemAssembly = dest.CreateItem();
                assembly.CopyTo(lineItemAssembly);
                dest.Items.Add(lineItemAssembly);
            }
        }

        /// <summary>
        /// Returns MatchOK when both lists pair up fully. Otherwise it returns Assemblies for a
        /// structural difference, or the first non-zero flag reported by an item-level match.
        /// </summary>
        public static ItemFlags Match(this ITransferItemAssembliesDoc doc, ITransferContainerDoc container,
            ITransferItemAssembliesDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags)
        {
            // A count difference is enough to report a mismatch without looking at any item.
            if (doc.Items.Count != peer.Items.Count) return ItemFlags.Assemblies;

            foreach (ITransferItemAssemblyDoc itemAsm in doc.Items)
            {
                var component = container.Components.GetByID(itemAsm.CmpID);
                // Items are paired by component type and code, not by position, so the two lists
                // may be in different orders. Several items sharing a component all pair with the
                // first such peer item.
                ITransferItemAssemblyDoc match = FindMatchingComponent(peer, peerContainer,
                    component);

                if (match == null) return ItemFlags.Assemblies;

                // Stops at the first item that reports any difference, so later items are never
                // compared.
                ItemFlags itemFlags = itemAsm.Match(container, match, peerContainer, flags);
                if (itemFlags != 0)
                    return itemFlags;
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Returns the first item whose component, looked up in this list's own container, has the
        /// same type and code as the given component. It returns null when there is none.
        /// </summary>
        public static ITransferItemAssemblyDoc FindMatchingComponent(this ITransferItemAssembliesDoc doc,
            ITransferContainerDoc container, ITransferComponentDoc component)
        {
            foreach (ITransferItemAssemblyDoc item in doc.Items)
            {
                var cmp = container.Components.GetByID(item.CmpID);
                // A missing component on either side never matches, so a null component always
                // yields null.
                if (cmp != null && component != null && cmp.IsSameType(component) && cmp.Code == component.Code)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Returns false when no component of the kind selected by taxType exists; taxBase is then
        /// 0 and cmpAllTaxed stays true. Otherwise it returns true and cmpAllTaxed is false if any
        /// component of that kind is not taxable.
        /// </summary>
        public static bool GetTaxBase(this ITransferItemAssembliesDoc doc, ITransferContainerDoc container,
            TaxType taxType, out double taxBase, bool isHomeowner,
            out bool cmpAllTaxed)
        {
            taxBase = 0;
            cmpAllTaxed = true;

            var matBase = 0.0;
            var matNCSBase = 0.0;
            var cmpFound = false;
            foreach (ITransferItemAssemblyDoc itemAsm in doc.Items)
            {
                var cmp = container.Components.GetByID(itemAsm.CmpID);
                // The rate is resolved for every item, even if the component does not match the
                // requested kind.
                var sptRate = itemAsm.GetSptRate(container);

                if (cmp != null)
                    switch (taxType)
                    {
                        case TaxType.Mat:
                        case TaxType.MatCS:
                        case TaxType.MatNCS:
                            // All three material tax types gather the same two sums here. The
                            // choice between them is made only after the loop.
                            var matCmp = cmp as ITransferMaterialComponentDoc;
                            if (matCmp != null)
                            {
                                cmpFound = true;
                                if (cmp.Taxable)
                                {
                                    double price = Calculate.AsmPricePerUnit(cmp.BaseUnitPrice, itemAsm.DirectYield,
                                        sptRate);
                                    matBase += price;
                                    if (!cmp.ContractorSupplied)
                                    {
                                        // matNCSBase holds the taxable materials that are not
                                        // contractor supplied; matBase holds all taxable
                                        // materials.
                                        matNCSBase += price;
                                    }
                                }
                                else
                                    cmpAllTaxed = false;
                            }

                            break;

                        case TaxType.Lab:
                            var labCmp = cmp as ITransferLaborComponentDoc;
                            if (labCmp != null)
                            {
                                cmpFound = true;
                                if (cmp.Taxable)
                                {
                                    // Labor tax base is base price plus, for non-homeowners,
                                    // markup and burden. Each is scaled by yield and rate
                                    // separately, matching the labor branch of
                                    // ComputePricePerUnit.
                                    taxBase += Calculate.AsmPricePerUnit(cmp.BaseUnitPrice, itemAsm.DirectYield,
                                        sptRate, true, true);

                                    if (!isHomeowner)
                                    {
                                        taxBase += Calculate.AsmPricePerUnit(cmp.Markup, itemAsm.DirectYield,
                                            sptRate, true, true);

                                        // Burden is rounded to two places before scaling.
                                        taxBase += Calculate.AsmPricePerUnit(SysMath.Round(labCmp.ComputeLabBur(), 2),
                                            itemAsm.DirectYield, sptRate, true, true);
                                    }
                                }
                                else
                                    cmpAllTaxed = false;
                            }

                            break;

                        case TaxType.Equ:
                            var equCmp = cmp as ITransferEquipmentComponentDoc;
                            if (equCmp != null)
                            {
                                cmpFound = true;
                                if (cmp.Taxable)
                                    taxBase += Calculate.AsmPricePerUnit(cmp.BaseUnitPrice, itemAsm.DirectYield,
                                        sptRate);
                                else
                                    cmpAllTaxed = false;
                            }

                            break;
                    }
            }

            // Both material sums are rounded even when the tax type is labor or equipment, but
            // they are only used by the material cases.
            if (cmpFound)
            {
                // The small offset pushes a sum stored just below a half-cent boundary over it
                // before rounding. For example, 1.005 held as 1.00499999… becomes 1.0050000999…
                // and rounds to 1.01.
                matBase += 1e-7;
                matBase = matBase.Round(2);

                matNCSBase += 1e-7;
                matNCSBase = matNCSBase.Round(2);

                switch (taxType)
                {
                    case TaxType.Mat:
                        taxBase = matBase;
                        break;

                    case TaxType.MatCS:
                        // The contractor-supplied part is derived as the difference of the two
                        // rounded sums. With matBase 10.00 and matNCSBase 7.50, it is 2.50.
                        taxBase = matBase - matNCSBase;
                        break;

                    case TaxType.MatNCS:
                        taxBase = matNCSBase;
                        break;

                    // Labor and equipment sums are rounded here without the offset.
                    default:
                        taxBase = taxBase.Round(2);
                        break;
                }
            }

            return cmpFound;
        }

        /// <summary>
        /// Rebuilds the list from the summary assemblies, adding each referenced component and
        /// supporting event to the parent container and storing the resulting IDs.
        /// </summary>
        public static ErrorStatus GetFromSumAsm(this ITransferItemAssembliesDoc doc, ITransferContainerDoc parent,
            IProjectDoc projDoc, ISumActivityDoc sumAct, ItemFlags flags)
        {
            doc.Items.Clear();
            foreach (ISumAssemblyDoc sumAsm in sumAct.SumAssemblies.Items)
            {
                var cmpRef = sumAsm.CmpRef;
                var sptRef = sumAsm.SptRef;

                var cmpId = parent.Components.Add(parent, projDoc, cmpRef, flags);
                // Returning early leaves the items already added in place. A component added just
                // before a supporting-event failure also stays in the container.
                if (cmpId < 0)
                    return ErrorStatus.ComponentNotFound;

                var sptID = parent.SupportingEvents.Add(parent, projDoc, sptRef);
                if (sptID < 0)
                    return ErrorStatus.SptNotFound;

                ITransferItemAssemblyDoc projAsm = doc.CreateItem();
                projAsm.CmpID = cmpId;
                projAsm.DirectYield = sumAsm.DirectYield;
                projAsm.SptID = sptID;
                doc.Items.Add(projAsm);
            }

            return ErrorStatus.Success;
        }

        public static void AddFromOtherContainer(this ITransferItemAssembliesDoc doc, ITransferItemAssemblyDoc itemAsm,
            ITransferContainerDoc container, ITransferContainerDoc peerContainer)
        {
            var match = doc.CreateItem();
            itemAsm.CopyTo(match);
            doc.Items.Add(match);
            match.AddConnectedData(container, itemAsm, peerContainer);
        }

        /// <summary>
        /// Rebuilds the list from the activity instance in a fixed order: labor, then material,
        /// then equipment assemblies. Each component and supporting event is added to the container
        /// first, so the stored IDs refer to container entries.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPL(this ITransferItemAssembliesDoc doc,
            ITransferContainerDoc container,
            IPriceListBaseAsync pl,
            ActivityInstance actInst,
            LaborEfficienciesType laborEffType)
        {
            doc.Items.Clear();
            ErrorStatus sts = ErrorStatus.Success;

            AssemblyList asmList = actInst.AsmList;

            var labAsmList = asmList.LabAsmList;
            int count = labAsmList.Count;
            for (int j = 0; j < count; j++)
            {
                AssemblyInstance asmInst = labAsmList[j];
                int cmpID = await container.Components.LaborComponents.Add(container, pl, asmInst.contents.component,
                    laborEffType);
                int sptID = await container.SupportingEvents.AddLabor(pl, asmInst.contents.supportingEvent, container);
                var lbrSts = doc.AddItemAsm(asmInst, cmpID, sptID);
                // The loops keep going after a failure, skipping the failed assembly. Only the
                // first non-success status is kept and returned.
                if (sts == ErrorStatus.Success)
                    sts = lbrSts;
            }

            var matAsmList = asmList.MatAsmList;
            count = matAsmList.Count;
            for (int j = 0; j < count; j++)
            {
                AssemblyInstance asmInst = matAsmList[j];
                int cmpID = await container.Components.MaterialComponents.Add(container, pl,
                    asmInst.contents.component);
                int sptID = await container.SupportingEvents.AddMaterial(pl, asmInst.contents.supportingEvent,
                    container);
                var mtrSts = doc.AddItemAsm(asmInst, cmpID, sptID);
                if (sts == ErrorStatus.Success)
                    sts = mtrSts;
            }

            var equAsmList = asmList.EquAsmList;
            count = equAsmList.Count;
            for (int j = 0; j < count; j++)
            {
                AssemblyInstance asmInst = equAsmList[j];
                int cmpID = await container.Components.EquipmentComponents.Add(container, pl,
                    asmInst.contents.component);
                int sptID = await container.SupportingEvents.AddEquipment(pl, asmInst.contents.supportingEvent,
                    container);
                var equSts = doc.AddItemAsm(asmInst, cmpID, sptID);
                if (sts == ErrorStatus.Success)
                    sts = equSts;
            }

            return sts;
        }

        /// <summary>
        /// Adds an item only when both IDs are valid. A negative ID returns an error status and
        /// adds nothing, with the component checked before the supporting event.
        /// </summary>
        private static ErrorStatus AddItemAsm(this ITransferItemAssembliesDoc doc, AssemblyInstance asmInst, int cmpID, int sptID)
        {
            if (cmpID < 0)
                return ErrorStatus.ComponentNotFound;
            if (sptID < 0)
                return ErrorStatus.SptNotFound;

            ITransferItemAssemblyDoc projAsm = doc.CreateItem();
            projAsm.CmpID = cmpID;
            projAsm.DirectYield = asmInst.contents.directYield;
            projAsm.SptID = sptID;
            doc.Items.Add(projAsm);
            return ErrorStatus.Success;
        }
    }
}
