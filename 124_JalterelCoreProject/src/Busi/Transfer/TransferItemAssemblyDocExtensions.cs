/*
 * Single-item helpers for assembly items: copying, moving IDs into another container, comparing
 * with a peer item, and computing prices, burden, yield and quantity. An item stores only IDs and
 * a direct yield, so every method resolves its component and supporting event through the
 * container it is given, which must be the one that owns those IDs. In the price methods a labor
 * component adds its markup and its cent-rounded burden unless the owner is a homeowner; any other
 * component uses only its base unit price. The supporting-event rate, 0 when there is no event,
 * goes into the Calculate functions together with the direct yield.
 */
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferItemAssemblyDocExtensions
    {
        /// <summary>
        /// Copies the raw IDs, which stay tied to the source's container.
        /// </summary>
        public static void CopyTo(this ITransferItemAssemblyDoc source, ITransferItemAssemblyDoc dest)
        {
            dest.CmpID = source.CmpID;
            dest.SptID = source.SptID;
            dest.DirectYield = source.DirectYield;
        }

        /// <summary>
        /// Resolves peer's component and supporting event in peerContainer, adds copies of them to
        /// container, and stores whatever IDs AddCopy returns.
        /// </summary>
        internal static void AddConnectedData(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container, ITransferItemAssemblyDoc peer, ITransferContainerDoc peerContainer)
        {
            var cmp = peerContainer.Components.GetByID(peer.CmpID);
            doc.CmpID = container.Components.AddCopy(container, cmp);

            var spt = peerContainer.SupportingEvents.GetByID(peer.SptID);
            doc.SptID = container.SupportingEvents.AddCopy(container, spt);
        }

        /// <summary>
        /// Checks in this order and returns the first mismatch: yield, component presence,
        /// component type, code, supporting-event fields, and finally the component's own Match.
        /// Direct yield, code and supporting-event checks only run with the Assemblies flag.
        /// </summary>
        public static ItemFlags Match(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container,
            ITransferItemAssemblyDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags)
        {
            // With the Assemblies flag the yields must be equal under SysMath.CompareDoubles.
            if ((flags & ItemFlags.Assemblies) > 0
                && SysMath.CompareDoubles(doc.DirectYield, peer.DirectYield) != 0)
            {
                return ItemFlags.Assemblies;
            }

            var cmp = container.Components.GetByID(doc.CmpID);
            var cmpPeer = peerContainer.Components.GetByID(peer.CmpID);

            // A component that is present on one side only counts as an Assemblies mismatch
            // whatever the flags are.
            if ((cmp == null) != (cmpPeer == null))
            {
                return ItemFlags.Assemblies;
            }

            // Stays empty when neither side has a component, so the L/H comparisons below are
            // skipped.
            string sCmp = "";

            if (cmp != null)
            {
                // A type difference on its own is reported as a component mismatch unless the
                // Assemblies flag is set.
                if (!cmp.IsSameType(cmpPeer))
                {
                    if ((flags & ItemFlags.Assemblies) > 0)
                        return ItemFlags.Assemblies;

                    return ItemFlags.Components;
                }
                else if ((flags & ItemFlags.Assemblies) > 0 && cmp.Code != cmpPeer.Code)
                        return ItemFlags.Assemblies;

                sCmp = cmp.GetDiv();
            }

            if ((flags & ItemFlags.Assemblies) > 0)
            {
                var spt = container.SupportingEvents.GetByID(doc.SptID);
                var sptPeer = peerContainer.SupportingEvents.GetByID(peer.SptID);

                if ((spt == null) != (sptPeer == null))
                {
                    return ItemFlags.Assemblies;
                }

                if (spt != null)
                {
                    // String comparisons here are exact and case-sensitive; rates are compared
                    // with CompareDoubles.
                    if (spt.Code != sptPeer.Code)
                        return ItemFlags.Assemblies;

                    if (spt.Desc != sptPeer.Desc)
                        return ItemFlags.Assemblies;

                    if (SysMath.CompareDoubles(spt.Rate, sptPeer.Rate) != 0)
                        return ItemFlags.Assemblies;

                    // RSRBreakout and New Construction are conditioned on the class flag
                    if (sCmp == "L" || sCmp == "H")
                    {
                        if (spt.RSRBreakoutDesc != sptPeer.RSRBreakoutDesc)
                            return ItemFlags.Assemblies;

                        if (SysMath.CompareDoubles(
                            spt.RSRBreakoutRate, sptPeer.RSRBreakoutRate) != 0)
                        {
                            return ItemFlags.Assemblies;
                        }

                        if (spt.NewConstructionDesc != sptPeer.NewConstructionDesc)
                            return ItemFlags.Assemblies;

                        if (SysMath.CompareDoubles(
                            spt.NewConstructionRate, sptPeer.NewConstructionRate) != 0)
                        {
                            return ItemFlags.Assemblies;
                        }
                    }
                }
            }

            // cmp is null here when both sides have no component, which matches.
            if ((flags & ItemFlags.Components) > 0 && cmp != null)
            {
                // The exact-match output is ignored; only the flags cmp.Match returns are passed
                // on.
                bool exatcMatch;
                return cmp.Match(cmpPeer, flags, out exatcMatch);
            }

            // Reached when the Components flag is off, or when neither side has a component.
            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// CmpID must resolve in container, because cmp is used without a null check. For labor,
        /// base, markup and burden are each converted per unit and then summed, the same way as the
        /// labor branch of the collection's GetTaxBase.
        /// </summary>
        public static double ComputePricePerUnit(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container, bool isHomeowner)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            var suppEvent = doc.GetSptRate(container);
            var unitPrc = cmp.BaseUnitPrice;

            double prcPerUnit;
            if (cmp as ITransferLaborComponentDoc != null)
            {
                prcPerUnit = Calculate.AsmPricePerUnit(unitPrc, doc.DirectYield, suppEvent, true, true);

                if (!isHomeowner)
                {
                    var cmpLab = cmp as ITransferLaborComponentDoc;
                    var unitMarkup = cmpLab.Markup;
                    prcPerUnit += Calculate.AsmPricePerUnit(unitMarkup, doc.DirectYield, suppEvent, true, true);

                    var unitBurden = SysMath.Round(cmpLab.ComputeLabBur(), 2);
                    prcPerUnit += Calculate.AsmPricePerUnit(unitBurden, doc.DirectYield, suppEvent, true, true);
                }
            }
            else
            {
                prcPerUnit = Calculate.AsmPricePerUnit(unitPrc, doc.DirectYield, suppEvent, true, false);
            }

            return prcPerUnit;
        }

        /// <summary>
        /// Same as the synchronous overload, except that the rate comes from the component already
        /// resolved and the burden is awaited from the price list.
        /// </summary>
        public static async Task<double> ComputePricePerUnit(this ITransferItemAssemblyDoc doc,
            ITransferContainerDoc container, IPriceListBaseAsync pl, bool isHomeowner)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            var suppEvent = doc.GetSptRate(container, cmp);
            var unitPrc = cmp.BaseUnitPrice;

            double prcPerUnit;
            if (cmp as ITransferLaborComponentDoc != null)
            {
                prcPerUnit = Calculate.AsmPricePerUnit(unitPrc, doc.DirectYield, suppEvent, true, true);

                if (!isHomeowner)
                {
                    var cmpLab = cmp as ITransferLaborComponentDoc;
                    var unitMarkup = cmpLab.Markup;
                    prcPerUnit += Calculate.AsmPricePerUnit(unitMarkup, doc.DirectYield, suppEvent, true, true);

                    var unitBurden = SysMath.Round(await cmpLab.ComputeLabBur(pl), 2);
                    prcPerUnit += Calculate.AsmPricePerUnit(unitBurden, doc.DirectYield, suppEvent, true, true);
                }
            }
            else
            {
                prcPerUnit = Calculate.AsmPricePerUnit(unitPrc, doc.DirectYield, suppEvent, true, false);
            }

            return prcPerUnit;
        }

        /// <summary>
        /// A raw unit price, without yield or supporting event. For example, for a non-homeowner,
        /// labor with base 20, markup 5 and burden 3.456 gives 20 + 5 + 3.46 = 28.46.
        /// </summary>
        public static async Task<double> ComputeUnitPrice(this ITransferItemAssemblyDoc doc,
            ITransferContainerDoc container, IPriceListBaseAsync pl, bool isHomeowner)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            var unitPrc = cmp.BaseUnitPrice;

            if (cmp as ITransferLaborComponentDoc != null
                && !isHomeowner)
            {
                var cmpLab = cmp as ITransferLaborComponentDoc;

                var unitMarkup = cmpLab.Markup;
                unitPrc += unitMarkup;

                var unitBurden = SysMath.Round(await cmpLab.ComputeLabBur(pl), 2);
                unitPrc += unitBurden;
            }

            return unitPrc;
        }

        /// <summary>
        /// Synchronous twin of the method above; it computes burden without a price list.
        /// </summary>
        public static double ComputeUnitPrice(this ITransferItemAssemblyDoc doc,
            ITransferContainerDoc container, bool isHomeowner)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            var unitPrc = cmp.BaseUnitPrice;

            if (cmp as ITransferLaborComponentDoc != null
                && !isHomeowner)
            {
                var cmpLab = cmp as ITransferLaborComponentDoc;

                var unitMarkup = cmpLab.Markup;
                unitPrc += unitMarkup;

                var unitBurden = SysMath.Round(cmpLab.ComputeLabBur(), 2);
                unitPrc += unitBurden;
            }

            return unitPrc;
        }

        /// <summary>
        /// Works on a new labor component filled from the item's component by CopyTo rather than on
        /// the stored one. That component must resolve, because its CopyTo is called without a
        /// check. The result is a per-unit price despite the name sts.
        /// </summary>
        public static async Task<double> ComputeLabBur(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl)
        {
            var cmpLab = container.Components.LaborComponents.CreateItem();
            doc.GetComponent(container).CopyTo(cmpLab);
            var sts = await ComputeLabBur(doc.DirectYield, cmpLab, doc.GetSuppEvent(container), pl);
            return sts;
        }

        /// <summary>
        /// Returns 0 when the component is missing or is not labor. Unlike the price methods, the
        /// burden is not rounded to cents before conversion; round is passed on to AsmPricePerUnit.
        /// </summary>
        public static double ComputeLabBur(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container, bool round = true)
        {
            var cmpLab = container.Components.GetByID(doc.CmpID) as ITransferLaborComponentDoc;
            if (null == cmpLab) return 0;

            double unitPrc = cmpLab.ComputeLabBur();

            var suppEvent = doc.GetSptRate(container);
            var perUnitPrice = Calculate.AsmPricePerUnit(unitPrc, doc.DirectYield, suppEvent, round, true);
            return perUnitPrice;
        }

        public static async Task<double> ComputeLabBur(double directYield, ITransferLaborComponentDoc cmp, ITransferSupportingEventBaseDoc spt, IPriceListBaseAsync pl)
        {
            double unitPrc = await cmp.ComputeLabBur(pl);
            // A missing supporting event means a rate of 0.
            var suppEvent = spt == null ? 0 :spt.GetRate(cmp);
            var perUnitPrice = Calculate.AsmPricePerUnit(unitPrc, directYield, suppEvent, true, true);
            return perUnitPrice;
        }

        internal static double ComputeLabBurUnrounded(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            // Same as ComputeLabBur but with rounding turned off inside AsmPricePerUnit.
            var burden = ComputeLabBur(doc, container, round: false);
            return burden;
        }

        public static double ComputeYield(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            var suppEvent = doc.GetSptRate(container);
            // Combines the direct yield with the supporting-event rate, which is 0 when there is
            // no event.
            return Calculate.Yield(doc.DirectYield, suppEvent);
        }

        public static double GetQty(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container, double lineItemQty)
        {
            double qty;
            var sptRate = doc.GetSptRate(container);
            // Converts the line-item quantity into this component's quantity using the direct
            // yield and the supporting-event rate.
            qty = Calculate.CmpQty(lineItemQty, doc.DirectYield, sptRate);

            return qty;
        }

        public static double GetSptRate(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            // The rate depends on the component as well as the event; a CmpID that does not
            // resolve passes null to GetRate.
            var spt = container.SupportingEvents.GetByID(doc.SptID);

            if (null != spt)
            {
                var cmp = container.Components.GetByID(doc.CmpID);
                return spt.GetRate(cmp);
            }

            return 0;
        }

        /// <summary>
        /// Lets callers that already hold the component skip a second lookup by ID.
        /// </summary>
        public static double GetSptRate(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container, ITransferComponentDoc component)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);

            if (null != spt)
            {
                return spt.GetRate(component);
            }

            return 0;
        }

        public static string GetSptCode(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);

            if (null != spt)
            {
                return spt.Code;
            }

            // An empty string stands for "no supporting event".
            return "";
        }

        public static string GetSptDesc(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);

            if (null != spt)
            {
                ITransferComponentDoc cmp = container.Components.GetByID(doc.CmpID);
                // The description, like the rate, is chosen per component.
                return spt.GetDesc(cmp);
            }

            return "";
        }

        /// <summary>
        /// May return null for an unknown ID; the callers above check for this.
        /// </summary>
        public static ITransferSupportingEventBaseDoc GetSuppEvent(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            var spt = container.SupportingEvents.GetByID(doc.SptID);
            return spt;
        }

        /// <summary>
        /// May be null when CmpID does not resolve.
        /// </summary>
        public static ITransferComponentDoc GetComponent(this ITransferItemAssemblyDoc doc, ITransferContainerDoc container)
        {
            var cmp = container.Components.GetByID(doc.CmpID);
            return cmp;
        }
    }
}
