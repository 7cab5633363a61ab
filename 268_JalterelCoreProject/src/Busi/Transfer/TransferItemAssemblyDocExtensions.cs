/*
 * Copies, compares and prices a single transfer assembly entry. The entry holds only a component
 * ID, a supporting-event ID and a direct yield, so nearly every method first resolves those IDs
 * against a container passed in by the caller. The supporting-event rate and the yield feed the
 * shared `Calculate` routines that produce per-unit prices, labor burden and quantities.
 * `AddConnectedData` is used when the entry comes from a different container: it re-adds the
 * peer's component and supporting event locally and replaces the IDs.
 */
#region

using System;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;

#endregion

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferItemAssemblyDocExtensions
    {
        /// <summary>
        /// Copies only the raw fields, so the IDs still point into the source's container.
        /// </summary>
        public static void CopyTo(this ITransferItemAssemblyDoc source, ITransferItemAssemblyDoc dest)
        {
            dest.CmpID = source.CmpID;
            dest.SptID = source.SptID;
            dest.DirectYield = source.DirectYield;
        }

        /// <summary>
        /// IDs from the peer container mean nothing in this container. Copies of the peer's
        /// component and supporting event are added here, and the new IDs overwrite whatever CopyTo
        /// placed on this item.
        /// </summary>
        internal static void AddConnectedData(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            ITransferItemAssemblyDoc peer,
            ITransferContainerDoc peerContainer)
        {
            ITransferComponentDoc peerCmp = peerContainer.Components.GetByID(peer.CmpID);
            doc.CmpID = container.Components.AddCopy(container, peerCmp, false);

            var peerSpt = peerContainer.SupportingEvents.GetByID(peer.SptID);
            doc.SptID = container.SupportingEvents.AddCopy(container, peerSpt);
        }

        /// <summary>
        /// Returns MatchOK, Assemblies or Components, or whatever the component-level match
        /// returns. Yield, component code and supporting-event details are compared only when
        /// PriceMatch is set.
        /// </summary>
        public static ItemFlags Match(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            ITransferItemAssemblyDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags)
        {
            if (flags.HasFlag(ItemFlags.PriceMatch) &&
                doc.DirectYield.CompareDoubles(peer.DirectYield) != 0)
                return ItemFlags.Assemblies;

            var component = container.Components.GetByID(doc.CmpID);
            var peerComponent = peerContainer.Components.GetByID(peer.CmpID);

            var code = "";
            // Exactly one side having a component counts as an assembly difference.
            if (component == null != (peerComponent == null))
                return ItemFlags.Assemblies;
            if (component != null)
            {
                // A type change is reported as Assemblies under price matching, otherwise as
                // Components.
                if (!component.IsSameType(peerComponent))
                {
                    if (flags.HasFlag(ItemFlags.PriceMatch))
                        return ItemFlags.Assemblies;
                    return ItemFlags.Components;
                }

                if (flags.HasFlag(ItemFlags.PriceMatch) &&
                    component.Code != peerComponent.Code)
                    return ItemFlags.Assemblies;

                // The division code of the component selects the extra supporting-event checks
                // below. It stays empty when there is no component, so those checks are skipped.
                code = component.GetDiv();
            }

            if (flags.HasFlag(ItemFlags.PriceMatch))
            {
                ITransferSupportingEventBaseDoc spt = container.SupportingEvents.GetByID(doc.SptID);
                ITransferSupportingEventBaseDoc peerSpt = peerContainer.SupportingEvents.GetByID(peer.SptID);
                if (spt == null != (peerSpt == null))
                    return ItemFlags.Assemblies;

                if (spt != null)
                {
                    if (!string.Equals(spt.Code, peerSpt.Code, StringComparison.Ordinal)
                        || !string.Equals(spt.Desc, peerSpt.Desc, StringComparison.Ordinal)
                        ||
                        spt.Rate.CompareDoubles(peerSpt.Rate) != 0
                        )
                        return ItemFlags.Assemblies;

                    // For divisions "L" and "H", the RSR breakout and new-construction
                    // descriptions and rates must also match.
                    if (code == "L" || code == "H")
                        if (spt.RSRBreakoutDesc != peerSpt.RSRBreakoutDesc
                            || spt.RSRBreakoutRate.CompareDoubles(peerSpt.RSRBreakoutRate) != 0
                            || spt.NewConstructionDesc != peerSpt.NewConstructionDesc
                            ||
                            spt.NewConstructionRate.CompareDoubles(peerSpt.NewConstructionRate) != 0
                            )
                            return ItemFlags.Assemblies;
                }
            }

            // Component-level comparison happens only after all assembly-level checks pass, and
            // the totalsChanged output is discarded.
            if (flags.HasFlag(ItemFlags.Components) && component != null)
            {
                bool totalsChanged;
                return component.Match(peerComponent, flags, out totalsChanged);
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// For labor, the per-unit price adds base price, then markup and burden for
        /// non-homeowners, each scaled separately. Burden is rounded to two places first. Every
        /// other component uses only its base price.
        /// </summary>
        public static double ComputePricePerUnit(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            bool isHomeowner)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            var sptRate = doc.GetSptRate(container);

            var price = cmp.BaseUnitPrice;
            double unitPrice;
            if (cmp is ITransferLaborComponentDoc)
            {
                unitPrice = Calculate.AsmPricePerUnit(price, doc.DirectYield, sptRate, true, true);
                if (!isHomeowner)
                {
                    var labCmp = (ITransferLaborComponentDoc) cmp;
                    var markup = labCmp.Markup;
                    unitPrice += Calculate.AsmPricePerUnit(markup, doc.DirectYield, sptRate, true, true);
                    var bur = SysMath.Round(labCmp.ComputeLabBur(), 2);
                    unitPrice += Calculate.AsmPricePerUnit(bur, doc.DirectYield, sptRate, true, true);
                }
            }
            else
            {
                unitPrice = Calculate.AsmPricePerUnit(price, doc.DirectYield, sptRate);
            }

            return unitPrice;
        }

        /// <summary>
        /// Works on a new labor item filled by CopyTo from the stored component, and hands the
        /// yield and resolved supporting event to the static overload that uses the price list.
        /// </summary>
        public static async Task<double> ComputeLabBur(this ITransferItemAssemblyDoc doc,
            ITransferContainerDoc container,
            IPriceListBaseAsync pl)
        {
            ITransferLaborComponentDoc lbrCmp = container.Components.LaborComponents.CreateItem();
            doc.GetComponent(container).CopyTo(lbrCmp);

            return await ComputeLabBur(doc.DirectYield, lbrCmp, doc.GetSuppEvent(container), pl);
        }

        /// <summary>
        /// Returns 0 when the component is missing or is not labor. Otherwise it scales the
        /// component's own burden total by yield and supporting-event rate, passing round through
        /// to the calculation.
        /// </summary>
        public static double ComputeLabBur(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            bool round = true)
        {
            var lbrCmp = container.Components.GetByID(doc.CmpID) as ITransferLaborComponentDoc;
            if (lbrCmp == null)
                return 0;

            var lbrWithBurTotals = lbrCmp.ComputeLabBur();
            double sptRate = doc.GetSptRate(container);
            return Calculate.AsmPricePerUnit(lbrWithBurTotals,
                doc.DirectYield,
                sptRate,
                round,
                true);
        }

        /// <summary>
        /// A missing supporting event is treated as a rate of 0.
        /// </summary>
        public static async Task<double> ComputeLabBur(double directYield, ITransferLaborComponentDoc cmp,
            ITransferSupportingEventBaseDoc spt,
            IPriceListBaseAsync pl)
        {
            var lbrWithBurTotals = await cmp.ComputeLabBur(pl);
            var sptRate = spt == null ? 0.0 : spt.GetRate(cmp);
            return Calculate.AsmPricePerUnit(lbrWithBurTotals,
                    directYield,
                    sptRate,
                    true,
                    true);
        }

        /// <summary>
        /// Converts the line item quantity into this component's quantity using the entry's yield
        /// and supporting-event rate.
        /// </summary>
        public static double GetQty(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            double lineItemQty)
        {
            double sptRate = doc.GetSptRate(container);
            return Calculate.CmpQty(lineItemQty, doc.DirectYield, sptRate);
        }

        /// <summary>
        /// Returns 0 when the supporting event cannot be found. The component may be null when
        /// passed to GetRate.
        /// </summary>
        public static double GetSptRate(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);
            if (spt != null)
            {
                var component = container.Components.GetByID(doc.CmpID);
                return spt.GetRate(component);
            }

            return 0;
        }

        /// <summary>
        /// Same as the overload above, but the caller supplies the component, which saves a second
        /// lookup.
        /// </summary>
        public static double GetSptRate(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            ITransferComponentDoc component)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);
            if (spt != null)
                return spt.GetRate(component);

            return 0;
        }

        public static ITransferSupportingEventBaseDoc GetSuppEvent(this ITransferItemAssemblyDoc doc,
            ITransferContainerDoc container)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);
            return spt;
        }

        public static ITransferComponentDoc GetComponent(this ITransferItemAssemblyDoc doc,
            ITransferContainerDoc container)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            return cmp;
        }
    }
}
