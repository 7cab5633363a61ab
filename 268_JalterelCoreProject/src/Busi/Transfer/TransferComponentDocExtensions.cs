/*
 * Extension methods for transfer components of three kinds, labor, material and equipment, told
 * apart by their interface type. They cover comparison, copying, pricing and filling from a price
 * list. Match sends each pair to a matcher for its kind, which checks the price fields first and
 * then the shared fields through MatchBase. It returns the ItemFlags value for the first
 * difference found and sets priceDifferent when a price field caused it. GetDiv maps a component
 * to a one-letter division, and FillFromPL goes the other way, using a division letter to pick
 * which price list lookup and fill method to run. Labor unit prices go through Calculate with
 * burden values; the other kinds use BaseUnitPrice directly.
 */
using System;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferComponentDocExtensions
    {
        /// <summary>
        /// Components of different kinds, or of no listed kind, return ItemFlags.Components with no
        /// price difference; e.g. a labor doc matched against a material peer yields Components
        /// with priceDifferent false.
        /// </summary>
        public static ItemFlags Match(this ITransferComponentDoc doc, ITransferComponentDoc peer, ItemFlags flags, out bool priceDifferent)
        {
            if (doc is ITransferEquipmentComponentDoc && peer is ITransferEquipmentComponentDoc)
            {
                return MatchEquipment((ITransferEquipmentComponentDoc)doc, (ITransferEquipmentComponentDoc)peer, flags, out priceDifferent);
            }
            else if (doc is ITransferLaborComponentDoc && peer is ITransferLaborComponentDoc)
            {
                return MatchLabor((ITransferLaborComponentDoc)doc, (ITransferLaborComponentDoc)peer, flags, out priceDifferent);
            }
            else if (doc is ITransferMaterialComponentDoc && peer is ITransferMaterialComponentDoc)
            {
                return MatchMaterial((ITransferMaterialComponentDoc)doc, (ITransferMaterialComponentDoc)peer, flags, out priceDifferent);
            }
            else
            {
                priceDifferent = false;
                return ItemFlags.Components;
            }
        }

        /// <summary>
        /// Compares the fields that all kinds share, and IsSameType also separates homeowner labor
        /// from other labor. priceDifferent is always set to false here, because the callers check
        /// the price fields before this runs.
        /// </summary>
        private static ItemFlags MatchBase(ITransferComponentDoc doc, ITransferComponentDoc peer, ItemFlags flags, out bool priceDifferent)
        {
            priceDifferent = false;

            if (!doc.IsSameType(peer) ||
                doc.Code != peer.Code ||
                doc.Desc != peer.Desc ||
                doc.Unit != peer.Unit ||
                doc.Taxable != peer.Taxable)
            {
                return ItemFlags.Components;
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Price is checked before MatchBase, so a component that differs in both price and
        /// description reports priceDifference true; any non-zero result from
        /// SysMath.CompareDoubles counts as a difference.
        /// </summary>
        private static ItemFlags MatchEquipment(ITransferEquipmentComponentDoc doc, ITransferEquipmentComponentDoc peer, ItemFlags flags, out bool priceDifference)
        {
            if (SysMath.CompareDoubles(doc.BaseUnitPrice, peer.BaseUnitPrice) != 0)
            {
                priceDifference = true;
                return ItemFlags.Components;
            }

            ItemFlags result = MatchBase(doc, peer, flags, out priceDifference);
            if (result != ItemFlags.MatchOK)
            {
                return result;
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Labor compares both BaseUnitPrice and Markup as price fields. Once those and the shared
        /// fields match, BSCDesc and BSCQty are checked only when the import flag is present, and a
        /// mismatch there yields ComponentBSCInfo with no price difference.
        /// </summary>
        private static ItemFlags MatchLabor(ITransferLaborComponentDoc doc, ITransferLaborComponentDoc peer, ItemFlags flags, out bool priceDifference)
        {
            if (SysMath.CompareDoubles(doc.BaseUnitPrice, peer.BaseUnitPrice) != 0 ||
                SysMath.CompareDoubles(doc.Markup, peer.Markup) != 0)
            {
                priceDifference = true;
                return ItemFlags.Components;
            }

            ItemFlags result = MatchBase(doc, peer, flags, out priceDifference);
            if (result != ItemFlags.MatchOK)
            {
                return result;
            }

            // Masking with & and testing > 0 finds the flag even when flags has other bits set as
            // well.
            if ((flags & ItemFlags.ImportScopeWithCheckedFinancialInformation) > 0)
            {
                if (doc.BSCDesc != peer.BSCDesc || SysMath.CompareDoubles(doc.BSCQty, peer.BSCQty) != 0)
                {
                    return ItemFlags.ComponentBSCInfo;
                }
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// ContractorSupplied counts as a price difference, e.g. equal prices with a changed
        /// ContractorSupplied value still return Components with priceDifference true.
        /// </summary>
        private static ItemFlags MatchMaterial(ITransferMaterialComponentDoc doc, ITransferMaterialComponentDoc peer, ItemFlags flags, out bool priceDifference)
        {
            if (SysMath.CompareDoubles(doc.BaseUnitPrice, peer.BaseUnitPrice) != 0 ||
                doc.ContractorSupplied != peer.ContractorSupplied)
            {
                priceDifference = true;
                return ItemFlags.Components;
            }

            ItemFlags result = MatchBase(doc, peer, flags, out priceDifference);
            if (result != ItemFlags.MatchOK)
            {
                return result;
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Homeowner labor gives H and other labor gives L; a component of none of the three kinds
        /// gives an empty string. Labor is tested first, so a doc that implements several of these
        /// interfaces resolves to a labor division.
        /// </summary>
        public static string GetDiv(this ITransferComponentDoc doc)
        {
            if (doc is ITransferLaborComponentDoc)
            {
                if (((ITransferLaborComponentDoc)doc).IsHomeowner)
                    return "H";
                return "L";
            }
            if (doc is ITransferMaterialComponentDoc)
                return "M";
            if (doc is ITransferEquipmentComponentDoc)
                return "E";
            return String.Empty;
        }

        /// <summary>
        /// Labor matches labor only when IsHomeowner is the same on both, so homeowner labor and
        /// other labor count as different types.
        /// </summary>
        public static bool IsSameType(this ITransferComponentDoc doc, ITransferComponentDoc peer)
        {
            return (doc is ITransferLaborComponentDoc && peer is ITransferLaborComponentDoc && ((ITransferLaborComponentDoc)doc).IsHomeowner == ((ITransferLaborComponentDoc)peer).IsHomeowner) ||
                   (doc is ITransferMaterialComponentDoc && peer is ITransferMaterialComponentDoc) ||
                   (doc is ITransferEquipmentComponentDoc && peer is ITransferEquipmentComponentDoc);
        }

        /// <summary>
        /// For labor, the doc's own IsHomeowner decides the target: amt goes to BaseUnitPrice for
        /// homeowner labor and to Markup for other labor. For the other kinds it always goes to
        /// BaseUnitPrice.
        /// </summary>
        public static void SetPriceByType(this ITransferComponentDoc doc, double amt, bool isHomeowner)
        {
            if (doc is ITransferLaborComponentDoc)
            {
                var labDoc = (ITransferLaborComponentDoc)doc;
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
        /// Non-labor components return BaseUnitPrice unchanged; labor combines BaseUnitPrice,
        /// Markup and the doc's ComputeLabBur() result through Calculate.Lab.
        /// </summary>
        public static double GetComponentUnitPrice(this ITransferComponentDoc trCmp)
        {
            var trLabCmp = trCmp as ITransferLaborComponentDoc;
            if (trLabCmp == null)
            {
                return trCmp.BaseUnitPrice;
            }

            return Calculate.Lab(trCmp.BaseUnitPrice, trCmp.Markup, trLabCmp.ComputeLabBur());
        }

        /// <summary>
        /// Compares every field CopyTo copies except PLId and ID, plus the labor-specific fields
        /// when both sides are labor. Doubles are compared with exact == here, not with the
        /// SysMath.CompareDoubles that Match uses.
        /// </summary>
        public static bool EqualsIgnoringID(this ITransferComponentDoc doc, ITransferComponentDoc other)
        {
            if (doc is ITransferLaborComponentDoc && other is ITransferLaborComponentDoc)
            {
                if (!((ITransferLaborComponentDoc)doc).CompareLaborSpecificFieldsTo(((ITransferLaborComponentDoc)other)))
                    return false;
            }

            return doc.Code == other.Code
                && doc.RefID == other.RefID
                && doc.Desc == other.Desc
                && doc.PriceModified == other.PriceModified
                && doc.Unit == other.Unit
                && doc.Taxable == other.Taxable
                && doc.TaxableIsDefault == other.TaxableIsDefault
                && doc.ContentsFlagString == other.ContentsFlagString
                && doc.Tags == other.Tags
                && doc.PLFeeTags == other.PLFeeTags
                && doc.BaseUnitPrice == other.BaseUnitPrice
                && doc.ContractorSupplied == other.ContractorSupplied
                && doc.Markup == other.Markup
                && doc.BSCQty == other.BSCQty
                && doc.BSCDesc == other.BSCDesc
                && doc.FringeBenefitsPercent == other.FringeBenefitsPercent
                && doc.FringeBenefitsAmount == other.FringeBenefitsAmount
                && doc.WorkersCompType == other.WorkersCompType
                && doc.WorkersCompAmount == other.WorkersCompAmount
                && doc.GeneralLiabilityPercent == other.GeneralLiabilityPercent;
        }

        /// <summary>
        /// Also copies PLId and ID, so dest becomes a full duplicate. Labor-specific fields are
        /// copied only when both sides are labor, so copying labor into another kind leaves them
        /// out.
        /// </summary>
        public static void CopyTo(this ITransferComponentDoc source, ITransferComponentDoc dest)
        {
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
            dest.PLFeeTags = source.PLFeeTags;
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

            if (source is ITransferLaborComponentDoc && dest is ITransferLaborComponentDoc)
            {
                ((ITransferLaborComponentDoc)source).CopyLaborSpecificFieldsTo((ITransferLaborComponentDoc)dest);
            }
        }

        /// <summary>
        /// A static helper, not an extension method. It awaits the burden tax accumulation from the
        /// price list and passes it, together with the component's WorkersComp, FringeBenefits and
        /// GeneralLiabilityPercent values, to Calculate.CmpLabBrd; pl must be non-null.
        /// </summary>
        public static async Task<double> ComputeLabBur(ITransferLaborComponentDoc cmp, IPriceListBaseAsync pl)
        {
            var lab = cmp.BaseUnitPrice;
            var burdenTaxAccum = await pl.GetBurdenTaxAccum();
            return Calculate.CmpLabBrd(lab, burdenTaxAccum, cmp.WorkersCompType,
                cmp.WorkersCompAmount, cmp.FringeBenefitsAmount,
                cmp.FringeBenefitsPercent, cmp.GeneralLiabilityPercent);
        }

        /// <summary>
        /// div selects the lookup: L, M or E. If the price list has no component with that code,
        /// ComponentNotFound is returned before anything is written. If the doc lacks the interface
        /// the division needs, an exception with the mismatch resource string is thrown. Any other
        /// div value performs no lookup and returns Success.
        /// </summary>
        public static async Task<ErrorStatus> FillFromPL(this ITransferLaborComponentDoc source, IPriceListBaseAsync pl, string div, string code, LaborEfficienciesType labEff)
        {
            if (div == "L")
            {
                var plComp = await pl.GetLaborComponent(code);
                if (plComp == null)
                {
                    return ErrorStatus.ComponentNotFound;
                }

                // The price list's burden taxes are fetched only on this path, after the labor
                // lookup has succeeded, and are passed to FillFromLabPL together with labEff.
                if (source is ITransferLaborComponentDoc)
                {
                    ((ITransferLaborComponentDoc)source).FillFromLabPL(plComp, labEff, await pl.GetBurdenTaxes());
                }
                else
                {
                    throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
                }
            }
            else if (div == "M")
            {
                var plComp = await pl.GetMaterialComponent(code);
                if (plComp == null)
                {
                    return ErrorStatus.ComponentNotFound;
                }

                var trComp = source as ITransferMaterialComponentDoc;
                if (trComp != null)
                {
                    trComp.FillFromMatPL(plComp);
                }
                else
                {
                    throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
                }
            }
            else if (div == "E")
            {
                var plComp = await pl.GetEquipmentComponent(code);
                if (plComp == null)
                {
                    return ErrorStatus.ComponentNotFound;
                }

                var trComp = source as ITransferEquipmentComponentDoc;
                if (trComp != null)
                {
                    trComp.FillFromEquPL(plComp);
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
