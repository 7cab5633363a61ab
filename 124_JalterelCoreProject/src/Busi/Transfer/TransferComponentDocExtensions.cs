/*
 * Builds, compares, copies and prices transfer components, which are the labor, material and
 * equipment entries that a transfer container holds and its items point at. CreateFromPL and
 * FillFromPL pull component data from a price list. Match and EqualsIgnoringID decide whether two
 * transfer components count as the same, and CopyTo and the Get/Set helpers move field values
 * between documents. Most methods branch on the concrete interface (labor, material or equipment),
 * and labor is split further by IsHomeowner, which both GetDiv and IsSameType read. The ItemFlags
 * values that are returned report which part differed, with MatchOK meaning no difference was
 * found.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferComponentDocExtensions
    {
        /// <summary>
        /// Picks the transfer type that fits the price-list component and passes the matching
        /// collection's CreateItem as the factory, so the new doc comes from the container's own
        /// list. Only the labor path awaits the price list, and it reads the labor efficiencies
        /// first. A component of none of the three kinds yields null.
        /// </summary>
        public static async Task<ITransferComponentDoc> CreateFromPL(ITransferContainerDoc container, IComponentDoc component, IPriceListBaseAsync pl)
        {
            if (component is IMaterialComponentDoc)
            {
                return TransferMaterialComponentDocExtensions.CreateFromPL(
                    (IMaterialComponentDoc) component, container.Components.MaterialComponents.CreateItem);
            }
            if (component is ILaborComponentDoc)
            {
                ILaborComponentDoc laborComp = (ILaborComponentDoc) component;
                LaborEfficienciesType laborEfficiencies = await pl.GetLaborEfficienciesType();
                return await TransferLaborComponentDocExtensions.CreateFromPL(laborComp, laborEfficiencies, pl, container.Components.LaborComponents.CreateItem);
            }
            if (component is IEquipmentComponentDoc)
            {
                return TransferEquipmentComponentDocExtensions.CreateFromPL(
                    (IEquipmentComponentDoc) component, container.Components.EquipmentComponents.CreateItem);
            }
            return null;
        }

        /// <summary>
        /// Dispatches only when both sides are the same kind. A labor doc against a material peer,
        /// for example, falls through to Components with priceDifferent false.
        /// </summary>
        public static ItemFlags Match(this ITransferComponentDoc doc, ITransferComponentDoc peer, ItemFlags flags, out bool priceDifferent)
        {
            if (doc is ITransferEquipmentComponentDoc && peer is ITransferEquipmentComponentDoc)
            {
                return MatchEquipment((ITransferEquipmentComponentDoc)doc, (ITransferEquipmentComponentDoc)peer, flags, out priceDifferent);
            }
            if (doc is ITransferLaborComponentDoc && peer is ITransferLaborComponentDoc)
            {
                return MatchLabor((ITransferLaborComponentDoc) doc, (ITransferLaborComponentDoc) peer, flags, out priceDifferent);
            }
            if (doc is ITransferMaterialComponentDoc && peer is ITransferMaterialComponentDoc)
            {
                return MatchMaterial((ITransferMaterialComponentDoc)doc, (ITransferMaterialComponentDoc)peer, flags, out priceDifferent);
            }
            
            priceDifferent = false;
            return ItemFlags.Components;
        }

        /// <summary>
        /// Always reports priceDifferent as false and checks only identity fields, in the order
        /// type (homeowner flag included), Code, Desc, Unit, Taxable. It stops at the first
        /// mismatch with Components, so callers can't tell which field differed.
        /// </summary>
        private static ItemFlags MatchBase(ITransferComponentDoc doc, ITransferComponentDoc peer, ItemFlags flags, out bool priceDifferent)
        {
            priceDifferent = false;
            if (!doc.IsSameType(peer))
            {
                return ItemFlags.Components;
            }
            if (doc.Code != peer.Code)
            {
                return ItemFlags.Components;
            }
            if (doc.Desc != peer.Desc)
            {
                return ItemFlags.Components;
            }
            if (doc.Unit != peer.Unit)
            {
                return ItemFlags.Components;
            }
            if (doc.Taxable != peer.Taxable)
            {
                return ItemFlags.Components;
            }
            return ItemFlags.MatchOK;
        }

        private static ItemFlags MatchEquipment(ITransferEquipmentComponentDoc doc, ITransferEquipmentComponentDoc peer, ItemFlags flags, out bool priceDifference)
        {
            // Price is checked before identity. A peer with another code and another price
            // therefore comes back with priceDifference true, not just Components.
            if (SysMath.CompareDoubles(doc.BaseUnitPrice, peer.BaseUnitPrice) != 0)
            {
                priceDifference = true;
                return ItemFlags.Components;
            }
            ItemFlags baseMatch = MatchBase(doc, peer, flags, out priceDifference);
            {
                if (baseMatch != ItemFlags.MatchOK)
                {
                    return baseMatch;
                }
            }
            return ItemFlags.MatchOK;
        }

        private static ItemFlags MatchLabor(ITransferLaborComponentDoc doc, ITransferLaborComponentDoc peer, ItemFlags flags, out bool priceDifference)
        {
            // For labor the price is BaseUnitPrice or Markup. For example, equal base prices with
            // markups of 10 and 12 give Components with priceDifference true.
            if (SysMath.CompareDoubles(doc.BaseUnitPrice, peer.BaseUnitPrice) != 0 || 
                SysMath.CompareDoubles(doc.Markup, peer.Markup) != 0)
            {
                priceDifference = true;
                return ItemFlags.Components;
            }
            ItemFlags baseMatch = MatchBase(doc, peer, flags, out priceDifference);
            {
                if (baseMatch != ItemFlags.MatchOK)
                {
                    return baseMatch;
                }
            }
            // BSC description and quantity count only when the caller asks for them through
            // ComponentBSCInfo. A difference here returns that flag instead of Components, after
            // price and identity have already matched, and priceDifference stays false as set by
            // MatchBase.
            if ((flags & ItemFlags.ComponentBSCInfo) > 0)
            {
                if (doc.BSCDesc != peer.BSCDesc || SysMath.CompareDoubles(doc.BSCQty, peer.BSCQty) != 0)
                {
                    return ItemFlags.ComponentBSCInfo;
                }
            }
            return ItemFlags.MatchOK;
        }

        private static ItemFlags MatchMaterial(ITransferMaterialComponentDoc doc, ITransferMaterialComponentDoc peer, ItemFlags flags, out bool priceDifference)
        {
            // For material, a change in ContractorSupplied counts as a price difference, the same
            // as a change in BaseUnitPrice.
            if (SysMath.CompareDoubles(doc.BaseUnitPrice, peer.BaseUnitPrice) != 0 ||
                doc.ContractorSupplied != peer.ContractorSupplied)
            {
                priceDifference = true;
                return ItemFlags.Components;
            }
            ItemFlags baseMatch = MatchBase(doc, peer, flags, out priceDifference);
            {
                if (baseMatch != ItemFlags.MatchOK)
                {
                    return baseMatch;
                }
            }
            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// A null doc gives null, and a null ContentsFlagString also gives null through ?..
        /// Otherwise a stored "a,b" becomes ["a", "b"].
        /// </summary>
        public static string[] GetContentsFlag(this ITransferComponentDoc doc)
        {
            if (doc == null)
            {
                return null;
            }
            return doc.ContentsFlagString?.Split(',');
        }

        /// <summary>
        /// The inverse of GetContentsFlag: ["a", "b"] is stored as "a,b". A null array makes
        /// string.Join throw ArgumentNullException.
        /// </summary>
        public static void SetContentsFlag(this ITransferComponentDoc doc, string[] flag)
        {
            doc.ContentsFlagString = string.Join(",", flag);
        }

        /// <summary>
        /// Returns the division code: "H" for homeowner labor, "L" for other labor, "M" for
        /// material, "E" for equipment, and an empty string for anything else. FillFromPL accepts
        /// the same codes except "H".
        /// </summary>
        public static string GetDiv(this ITransferComponentDoc doc)
        {
            if (doc is ITransferLaborComponentDoc)
            {
                if (((ITransferLaborComponentDoc) doc).IsHomeowner)
                {
                    return "H";
                }
                return "L";
            }
            if (doc is ITransferMaterialComponentDoc)
            {
                return "M";
            }
            else if (doc is ITransferEquipmentComponentDoc)
            {
                return "E";
            }
            return string.Empty;
        }

        /// <summary>
        /// Two labor docs count as the same type only when their IsHomeowner flags agree. Material
        /// and equipment just need the same interface on both sides.
        /// </summary>
        public static bool IsSameType(this ITransferComponentDoc doc, ITransferComponentDoc peer)
        {
            if (doc is ITransferLaborComponentDoc && peer is ITransferLaborComponentDoc && 
                ((ITransferLaborComponentDoc) doc).IsHomeowner == ((ITransferLaborComponentDoc) peer).IsHomeowner)
            {
                return true;
            }
            if (doc is ITransferMaterialComponentDoc && peer is ITransferMaterialComponentDoc)
            {
                return true;
            }
            return doc is ITransferEquipmentComponentDoc && peer is ITransferEquipmentComponentDoc;
        }

        /// <summary>
        /// Homeowner labor stores the amount as BaseUnitPrice, while contractor labor stores it as
        /// Markup. Non-labor docs always get BaseUnitPrice.
        /// </summary>
        public static void SetPriceByType(this ITransferComponentDoc doc, double amt, bool isHomeowner)
        {
            if (doc is ITransferLaborComponentDoc)
            {
                ITransferLaborComponentDoc labDoc = (ITransferLaborComponentDoc) doc;
                if (labDoc.IsHomeowner)
                {
                    labDoc.BaseUnitPrice = amt;
                }
                else
                {
                    labDoc.Markup = amt;
                }
            }
            else
            {
                doc.BaseUnitPrice = amt;
            }
        }

        /// <summary>
        /// The labor unit price comes from Calculate.Lab over base price, markup and the burden
        /// from the labor doc's parameterless ComputeLabBur, not the async price-list overload in
        /// this class. Other kinds return BaseUnitPrice unchanged.
        /// </summary>
        public static double GetComponentUnitPrice(this ITransferComponentDoc trCmp)
        {
            ITransferLaborComponentDoc trLCmp = trCmp as ITransferLaborComponentDoc;
            if (trLCmp != null)
            {
                return Calculate.Lab(trCmp.BaseUnitPrice, trCmp.Markup, trLCmp.ComputeLabBur());
            }
            return trCmp.BaseUnitPrice;
        }

        public static bool HasComponentTag(this ITransferComponentDoc doc, string tag)
        {
            // Matches on the tag Name using string ==, which is ordinal and case-sensitive.
            return doc.Tags.Any(t => t.Name == tag);
        }

        public static bool HasPLFeeTag(this ITransferComponentDoc doc, string tag)
        {
            return XStrings.StringListContainsString(doc.PLFeeTags, tag);
        }

        /// <summary>
        /// Labor-specific fields are checked first through CompareLaborSpecificFieldsTo, then the
        /// shared fields. ID and PLId are left out, so two docs that differ only in ID compare
        /// equal, and AddWithNewID depends on this to find an existing entry. Doubles are compared
        /// with == here rather than CompareDoubles, so the test is exact.
        /// </summary>
        public static bool EqualsIgnoringID(this ITransferComponentDoc doc, ITransferComponentDoc other)
        {
            if (doc is ITransferLaborComponentDoc && other is ITransferLaborComponentDoc)
            {
                if (!((ITransferLaborComponentDoc) doc).CompareLaborSpecificFieldsTo((ITransferLaborComponentDoc) other))
                {
                    return false;
                }
            }
            return doc.Code == other.Code && doc.RefID == other.RefID && doc.Desc == other.Desc &&
                   doc.PriceModified == other.PriceModified && doc.Unit == other.Unit && doc.Taxable == other.Taxable &&
                   doc.TaxableIsDefault == other.TaxableIsDefault && doc.ContentsFlagString == other.ContentsFlagString &&
                   doc.Tags == other.Tags && doc.BaseUnitPrice == other.BaseUnitPrice &&
                   doc.ContractorSupplied == other.ContractorSupplied && doc.Markup == other.Markup &&
                   doc.BSCQty == other.BSCQty && doc.BSCDesc == other.BSCDesc &&
                   doc.FringeBenefitsPercent == other.FringeBenefitsPercent &&
                   doc.FringeBenefitsAmount == other.FringeBenefitsAmount && doc.WorkersCompType == other.WorkersCompType &&
                   doc.WorkersCompAmount == other.WorkersCompAmount &&
                   doc.GeneralLiabilityPercent == other.GeneralLiabilityPercent;
        }

        public static void CopyTo(this ITransferComponentDoc source, ITransferComponentDoc dest)
        {
            // Unlike AddWithNewID, this copies ID and PLId as well, so dest takes on the source's
            // identity. Callers that need a fresh ID must assign one afterwards.
            dest.PLId = source.PLId;
            dest.ID = source.ID;
            dest.Code = source.Code;
            dest.RefID = source.RefID;
            dest.Desc = source.Desc;
            dest.PriceModified = source.PriceModified;
            dest.Unit = source.Unit;
            dest.Taxable = source.Taxable;
            dest.TaxableIsDefault = source.TaxableIsDefault;
            dest.ContentsFlagString = source.ContentsFlagString;
            dest.Tags = source.Tags;
            dest.BaseUnitPrice = source.BaseUnitPrice;
            dest.ContractorSupplied = source.ContractorSupplied;
            dest.Markup = source.Markup;
            dest.BSCQty = source.BSCQty;
            dest.BSCDesc = source.BSCDesc;
            dest.FringeBenefitsPercent = source.FringeBenefitsPercent;
            dest.FringeBenefitsAmount = source.FringeBenefitsAmount;
            dest.WorkersCompType = source.WorkersCompType;
            dest.WorkersCompAmount = source.WorkersCompAmount;
            dest.GeneralLiabilityPercent = source.GeneralLiabilityPercent;

            // Labor-only fields are copied only when both sides are labor. Copying labor into a
            // material dest leaves them out.
            if (source is ITransferLaborComponentDoc && dest is ITransferLaborComponentDoc)
            {
                ((ITransferLaborComponentDoc) source).CopyLaborSpecificFieldsTo((ITransferLaborComponentDoc) dest);
            }
        }

        /// <summary>
        /// The burden comes from the base price alone, combined with the price list's accumulated
        /// burden tax and the doc's workers comp, fringe benefit and general liability values.
        /// Markup plays no part.
        /// </summary>
        public static async Task<double> ComputeLabBur(this ITransferLaborComponentDoc cmp, IPriceListBaseAsync pl)
        {
            double burdenless = cmp.BaseUnitPrice;
            double val = burdenless;
            return Calculate.CmpLabBrd(val, await pl.GetBurdenTaxAccum(), cmp.WorkersCompType, cmp.WorkersCompAmount, cmp.FringeBenefitsAmount, cmp.FringeBenefitsPercent, cmp.GeneralLiabilityPercent);
        }

        /// <summary>
        /// Refills source from the price-list entry named by code in division div. A code missing
        /// from the price list returns ComponentNotFound and leaves source untouched. A found entry
        /// whose kind doesn't fit source throws with the division mismatch message. Any div other
        /// than "L", "M" or "E" matches no branch and returns Success without a lookup.
        /// </summary>
        public static async Task<ErrorStatus> FillFromPL(this ITransferLaborComponentDoc source, IPriceListBaseAsync pl, string div, string code, LaborEfficienciesType labEff)
        {
            if (div == "L")
            {
                ILaborComponentDoc laborPl = await pl.GetLaborComponent(code);
                if (laborPl == null)
                {
                    return ErrorStatus.ComponentNotFound;
                }
                // The labor branch tests only for null, since source is already typed as labor. It
                // also reads burden taxes from the price list before filling.
                if (source != null)
                {
                    source.FillFromLabPL(laborPl, labEff, await pl.GetBurdenTaxes());
                }
                else
                {
                    throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
                }
            }
            else if (div == "M")
            {
                IMaterialComponentDoc matPl = await pl.GetMaterialComponent(code);
                if (matPl == null)
                {
                    return ErrorStatus.ComponentNotFound;
                }
                // source is declared as labor, so this cast and the equipment cast below succeed
                // only for an object that also implements the other interface. Otherwise the
                // mismatch exception follows.
                ITransferMaterialComponentDoc trMat = source as ITransferMaterialComponentDoc;
                if (trMat != null)
                {
                    trMat.FillFromMatPL(matPl);
                }
                else
                {
                    throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
                }
            }
            else if (div == "E")
            {
                IEquipmentComponentDoc equPl = await pl.GetEquipmentComponent(code);
                if (equPl == null)
                {
                    return ErrorStatus.ComponentNotFound;
                }
                ITransferEquipmentComponentDoc trEqu = source as ITransferEquipmentComponentDoc;
                if (trEqu != null)
                {
                    trEqu.FillFromEquPL(equPl);
                }
                else
                {
                    throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
                }
            }
            return ErrorStatus.Success;
        }
    }
}
