/*
 * Moves the prices out of a price list into a separate SplitPricingPLDoc and later writes them
 * back. SplitPricing copies the info, burden tax and jurisdiction sections into the new document.
 * It then writes each price group (material, labor, equipment, item market conditions, labor
 * minimums) into a delimited string while emptying those values in the list, clears the three
 * sections in the list and stores a checksum of what is left. Combine recomputes that checksum on
 * a list and accepts the split document only on a match, then copies the sections back and parses
 * each string into the list in the same group order. With codes, each element starts with the key
 * it belongs to; without codes, elements are matched by position, so both sides must enumerate
 * components and items in the same order.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Calculations;
using SysMath = Jalterel.Core.Calculations.SysMath;
using Ixrerio.Data.PLDoc;
using Core.Sys;
using System.Globalization;

namespace Ixrerio.Busi.PL {

    public static class SplitPricingPL {

        /// <summary>
        /// Separates elements in every price string; each element is one component, one item
        /// activity or one minimum.
        /// </summary>
        private const char ELEMENT_SEPARATOR = ',';
        /// <summary>
        /// Separates a code from its value and the labor values from one another; the fill methods
        /// also test the first element for this character to tell whether codes were written.
        /// </summary>
        private const char ATTRIBUTE_SEPARATOR = '|';

        /// <summary>
        /// Changes the list in place: every extracted price is emptied and the three copied
        /// sections are reset, so the list only holds prices again after a successful Combine.
        /// includeCodes chooses keyed elements over positional ones.
        /// </summary>
        public static void SplitPricing(PriceList list, bool includeCodes, out SplitPricingPLDoc newSplitPL) {
            foreach (ILaborComponentDoc labCmp in list.PLDoc.Components.LaborComponents.Items) {
                WorkersCompType compType = labCmp.WorkersCompType;
                labCmp.WorkersCompType = compType;
            }
            // A direct cast, so a PLDoc of any other type throws InvalidCastException here, before
            // anything is changed.
            PLDoc splPL = (PLDoc)list.PLDoc;

            newSplitPL = new SplitPricingPLDoc();
            // The new document's sections are filled from the list here, before the list's own
            // sections are reset at the end of this method.
            newSplitPL.PLInfo.Assign(splPL.PLInfo);
            newSplitPL.BurdenTaxes.Assign(splPL.BurdenTaxes);
            newSplitPL.Jurisdictions.Assign(splPL.Jurisdictions);

            // Each extraction writes one string and empties the values it wrote. The groups are
            // written in the same order that Combine reads them back.
            ExtractMaterialComponentPricing(newSplitPL, list.PLDoc.Components.MaterialComponents, includeCodes);
            ExtractLaborComponentPricing(newSplitPL, list.PLDoc.Components.LaborComponents, includeCodes);
            ExtractEquipmentComponentPricing(newSplitPL, list.PLDoc.Components.EquipmentComponents, includeCodes);
            ExtractItemPricing(list, newSplitPL, includeCodes);
            ExtractLaborMinimimAmounts(newSplitPL, list.PLDoc.Minimums, includeCodes);

            // Clear information left over
            splPL.PLInfo.Assign(new PLInfoDoc());
            splPL.BurdenTaxes.Assign(new BurdenTaxesDoc());
            splPL.Jurisdictions.Assign(new JurisdictionsDoc());

            // The checksum is taken only after every price and the three sections have been
            // emptied. Combine compares it with the same value computed on the list it receives,
            // so it rejects a list whose checksummed content differs from this stripped state.
            uint checkValue = splPL.GetOrderedCRCDepricated();
            newSplitPL.SharedCRC = checkValue;
        }

        #region Extraction of components

        /// <summary>
        /// Writes one element per material component: the unit price, preceded by "code|" when
        /// codes are included. Example: M1 at 12.5 and M2 at 0 give "M1|12.5,M2|" with codes and
        /// "12.5," without.
        /// </summary>
        private static void ExtractMaterialComponentPricing(SplitPricingPLDoc splitPL, IMaterialComponentsDoc matCmps, bool includeCodes) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(20000);
            bool first = true;

            foreach (IMaterialComponentDoc matCmp in matCmps.Items) {
                // A comma goes before every element except the first, so the string has no leading
                // or trailing separator and splits back into exactly one element per component.
                if (!first) {
                    builder.Append(ELEMENT_SEPARATOR);
                }
                else {
                    first = false;
                }

                if (includeCodes) {
                    builder.Append(matCmp.Code);
                    builder.Append(ATTRIBUTE_SEPARATOR);
                }

                double amount = matCmp.UnitPrice;
                // A zero price is written as an empty attribute. The fill side fails to parse it
                // and leaves that value untouched.
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }

                // The price is emptied only after it has been appended.
                matCmp.EmptyCosts();
            }

            splitPL.MaterialComponentPricesStr = builder.ToString();
        }

        /// <summary>
        /// Writes seven values per labor component, eight with the code: base, markup, workers comp
        /// type, workers comp amount, fringe percent, fringe amount and general liability percent.
        /// Example: "L1|25.5||2||3.5||1.2" has eight attributes; the empty ones are zeros.
        /// </summary>
        private static void ExtractLaborComponentPricing(SplitPricingPLDoc splitPL, ILaborComponentsDoc labCmps, bool includeCodes) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(5000);
            bool first = true;

            foreach (var labCmp in labCmps.Items) {
                if (!first) {
                    builder.Append(ELEMENT_SEPARATOR);
                }
                else {
                    first = false;
                }

                if (includeCodes) {
                    builder.Append(labCmp.Code);
                    builder.Append(ATTRIBUTE_SEPARATOR);
                }

                double amount = labCmp.LabBase;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }
                // The separator is appended even when the value is empty, so every element keeps
                // the same attribute count. That count is what FillLaborComponentPricing checks.
                // The last value gets no trailing separator.
                builder.Append(ATTRIBUTE_SEPARATOR);

                amount = labCmp.LabMarkup;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }
                builder.Append(ATTRIBUTE_SEPARATOR);

                // The enum is written as its integer value, with 0 left empty like the zero
                // amounts.
                int type = (int)labCmp.WorkersCompType;
                if (type != 0) {
                    builder.Append(type.ToString());
                }
                builder.Append(ATTRIBUTE_SEPARATOR);

                amount = labCmp.WorkersCompAmount;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }
                builder.Append(ATTRIBUTE_SEPARATOR);

                amount = labCmp.FringeBenefitsPercent;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }
                builder.Append(ATTRIBUTE_SEPARATOR);

                amount = labCmp.FringeBenefitsAmount;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }
                builder.Append(ATTRIBUTE_SEPARATOR);

                amount = labCmp.GeneralLiabilityPercent;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }

                // Costs are emptied only after all seven values have been read.
                labCmp.EmptyCosts();
            }

            splitPL.LaborComponentPricesStr = builder.ToString();
        }

        /// <summary>
        /// Uses the same format as the material prices: one unit price per equipment component,
        /// optionally preceded by "code|".
        /// </summary>
        private static void ExtractEquipmentComponentPricing(SplitPricingPLDoc splitPL, IEquipmentComponentsDoc equCmps, bool includeCodes) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(1000);
            bool first = true;

            foreach (IEquipmentComponentDoc equiCmp in equCmps.Items) {
                if (!first) {
                    builder.Append(ELEMENT_SEPARATOR);
                }
                else {
                    first = false;
                }

                if (includeCodes) {
                    builder.Append(equiCmp.Code);
                    builder.Append(ATTRIBUTE_SEPARATOR);
                }

                double amount = equiCmp.UnitPrice;
                if (SysMath.CompareDoubles(amount, 0.0) != 0) {
                    builder.Append(amount.ToString(CultureInfo.InvariantCulture));
                }

                equiCmp.EmptyCosts();
            }

            splitPL.EquipmentComponentPricesStr = builder.ToString();
        }

        /// <summary>
        /// Writes market conditions for every activity of every item, in the order
        /// GetCompleteItemList returns the item keys. With codes, only nonzero activities are
        /// written, as "activity code|value". Without codes, every activity gets an element so that
        /// position alone identifies it.
        /// </summary>
        private static void ExtractItemPricing(PriceList list, SplitPricingPLDoc splitPL, bool includeCodes) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(30000);
            bool first = true;

            System.Collections.Generic.List<string> itemKeys = list.GetCompleteItemList();
            int count = itemKeys.Count;
            string cat = null;
            string lineItem = null;
            IItemDoc item = null;

            for (int loop = 0; loop < count; loop++) {
                // Splits each item key into category and line item so the item can be fetched and
                // its activity codes built.
                Item.ExtractCodePieces(itemKeys[loop], out cat, out lineItem);
                list.GetItem(cat, lineItem, out item);
                foreach (IItemActivityDoc act in item.ActivityItems) {
                    double marketConditions = act.MarketConditions;
                    if (includeCodes) {
                        if (SysMath.CompareDoubles(marketConditions, 0.0) != 0) {
                            // The first flag is handled inside the nonzero check, so skipped
                            // activities add no commas. An all-zero list produces an empty string.
                            if (!first) {
                                builder.Append(ELEMENT_SEPARATOR);
                            }
                            else {
                                first = false;
                            }

                            string actCode = Item.BuildCode(cat, lineItem, act.Act);
                            builder.Append(actCode);
                            builder.Append(ATTRIBUTE_SEPARATOR);
                            builder.Append(marketConditions.ToString(CultureInfo.InvariantCulture));
                            // Only the values written here are reset to zero. Activities that were
                            // already zero are left as they are.
                            act.MarketConditions = 0;
                        }
                    }
                    else {
                        // Without codes, a separator is written for every activity, zero or not. A
                        // zero produces an empty element, which keeps the positions aligned with
                        // FillItemPricing.
                        if (!first) {
                            builder.Append(ELEMENT_SEPARATOR);
                        }
                        else {
                            first = false;
                        }
                        if (SysMath.CompareDoubles(marketConditions, 0.0) != 0) {
                            builder.Append(marketConditions.ToString(CultureInfo.InvariantCulture));
                            act.MarketConditions = 0;
                        }
                    }
                }
            }

            splitPL.ItemPricesStr = builder.ToString();
        }

        /// <summary>
        /// Writes one element per labor minimum, keyed by GetKey when codes are included. Zero
        /// amounts are left empty, as in the component strings.
        /// </summary>
        private static void ExtractLaborMinimimAmounts([NotNull] SplitPricingPLDoc splitPL, [NotNull] IPlMinimumsDoc labMins, bool includeCodes) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(30000);
            bool first = true;

            foreach (IPlMinimumDoc labMin in labMins.Items) {
                if (!first) {
                    builder.Append(ELEMENT_SEPARATOR);
                }
                else {
                    first = false;
                }

                if (includeCodes) {
                    builder.Append(labMin.GetKey());
                    builder.Append(ATTRIBUTE_SEPARATOR);
                }

                if (SysMath.CompareDoubles(labMin.Amount, 0.0) != 0) {
                    builder.Append(labMin.Amount.ToString(CultureInfo.InvariantCulture));
                }
                // The amount is emptied after it has been written.
                labMin.EmptyAmount();
            }

            splitPL.LaborMinimumAmountsStr = builder.ToString();
        }

        #endregion

        #region Combining of received pricing checker

        /// <summary>
        /// Returns false on the first failure. The checksum is checked before anything is changed,
        /// but the sections are filled in order, so any section already filled stays filled when a
        /// later one fails.
        /// </summary>
        public static bool Combine(PriceList list, SplitPricingPLDoc splitPL) {
            PLDoc combPL = (PLDoc)list.PLDoc;

            // Computed on the list as received, which must still be in the stripped state
            // SplitPricing left it in.
            uint checkValue = combPL.GetOrderedCRCDepricated();
            if (checkValue != splitPL.SharedCRC) {
                return false;
            }

            combPL.PLInfo.Assign(splitPL.PLInfo);
            combPL.BurdenTaxes.Assign(splitPL.BurdenTaxes);
            combPL.Jurisdictions.Assign(splitPL.Jurisdictions);

            // The groups are read in the same order SplitPricing wrote them. Each one validates
            // its own string against the matching part of the list.
            if (!FillMaterialComponentPricing(splitPL, list.PLDoc.Components.MaterialComponents)) {
                return false;
            }
            if (!FillLaborComponentPricing(splitPL, list.PLDoc.Components.LaborComponents)) {
                return false;
            }
            if (!FillEquipmentComponentPricing(splitPL, list.PLDoc.Components.EquipmentComponents)) {
                return false;
            }
            if (!FillItemPricing(list, splitPL)) {
                return false;
            }
            if (!FillLaborMinimumAmounts(splitPL, list.PLDoc.Minimums)) {
                return false;
            }

            return true;
        }

        #region Material Component

        private static bool FillMaterialComponentPricing(SplitPricingPLDoc splitPL, IMaterialComponentsDoc matCmps) {
            string[] elements = splitPL.MaterialComponentPricesStr.Split(ELEMENT_SEPARATOR);
            int count = elements.Length;
            if ((count == 1) && (elements[0].Length == 0) && (matCmps.Items.Count == 0)) {
                count = 0;
            }

            // String.Split always returns at least one element, so an empty string is taken as no
            // elements when there are no material components, and as one empty element otherwise.
            if (matCmps.Items.Count != count) {
                return false;
            }
            if (count == 0) {
                return true;
            }

            // Elements written with codes always contain the attribute separator and elements
            // without codes never do, so the first element decides the mode for the whole string.
            if (elements[0].IndexOf(ATTRIBUTE_SEPARATOR) >= 0) {
                // Records the codes already applied, so that a code repeated in the string fails
                // the combine instead of being applied twice.
                SysDictionary<string> list = new SysDictionary<string>();

                for (int loop = 0; loop < count; loop++) {
                    string[] attrs = elements[loop].Split(ATTRIBUTE_SEPARATOR);
                    IMaterialComponentDoc matCmp = null;

                    string code = attrs[0];
                    // A code that names no material component in the list fails the combine.
                    if (!matCmps.Get(code, ref matCmp)) {
                        return false;
                    }
                    if (list.Contains(code)) {
                        return false;
                    }
                    list.Add(code);

                    double amount;
                    // The price is rounded to three decimals. An empty attribute, meaning zero,
                    // fails TryParse and leaves the unit price unchanged.
                    if (double.TryParse(attrs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        matCmp.UnitPrice = SysMath.Round(amount, 3);
                    }
                }
            }
            else {
                int index = 0;

                // Positional mode: the n-th element goes to the n-th component in enumeration
                // order, which the count check above has already matched.
                foreach (IMaterialComponentDoc matCpm in matCmps.Items) {
                    double amount;
                    if (double.TryParse(elements[index++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        matCpm.UnitPrice = SysMath.Round(amount, 3);
                    }
                }
            }

            return true;
        }

        #endregion

        #region Labor Component

        /// <summary>
        /// Follows the same empty-string and count rules as the material prices. Codes are detected
        /// by the attribute count of the first element, not by the presence of the separator.
        /// </summary>
        private static bool FillLaborComponentPricing(SplitPricingPLDoc splitPL, ILaborComponentsDoc labCmps) {
            string[] elements = splitPL.LaborComponentPricesStr.Split(ELEMENT_SEPARATOR);
            int count = elements.Length;
            if ((count == 1) && (elements[0].Length == 0) && (labCmps.Items.Count == 0)) {
                count = 0;
            }

            if (labCmps.Items.Count != count) {
                return false;
            }
            if (count == 0) {
                return true;
            }

            string[] attrs = elements[0].Split(ATTRIBUTE_SEPARATOR);
            // Eight attributes mean a code followed by the seven values; seven mean values only.
            // Any other count in the first element fails the combine.
            if (attrs.Length == 8) {
                SysDictionary<string> list = new SysDictionary<string>();

                for (int loop = 0; loop < count; loop++) {
                    attrs = elements[loop].Split(ATTRIBUTE_SEPARATOR);
                    ILaborComponentDoc labCmp = null;

                    string code = attrs[0];
                    if (!labCmps.Get(code, ref labCmp)) {
                        return false;
                    }
                    if (list.Contains(code)) {
                        return false;
                    }
                    list.Add(code);

                    // Starts at attribute 1 so the code at position 0 is skipped.
                    FillLaborComponentAmounts(labCmp, attrs, 1);
                }
            }
            else if (attrs.Length == 7) {
                int index = 0;

                foreach (ILaborComponentDoc labCmp in labCmps.Items) {
                    attrs = elements[index++].Split(ATTRIBUTE_SEPARATOR);

                    FillLaborComponentAmounts(labCmp, attrs, 0);
                }
            }
            else {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the seven labor values in the order ExtractLaborComponentPricing wrote them,
        /// starting at pos. Base and markup are rounded to two decimals and the other amounts to
        /// three. An empty or unparsable attribute leaves that field as it is.
        /// </summary>
        private static void FillLaborComponentAmounts(ILaborComponentDoc labCmp, string[] attrs, int pos) {
            double amount;
            if (double.TryParse(attrs[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                labCmp.LabBase = SysMath.Round(amount, 2);
            }

            if (double.TryParse(attrs[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                labCmp.LabMarkup = SysMath.Round(amount, 2);
            }

            int intNum;
            // The workers comp type is set from its integer only when SysConvert.StringToInt
            // reports success, so an empty attribute keeps the current type.
            if (SysConvert.StringToInt(attrs[pos++], out intNum)) {
                labCmp.WorkersCompType = (WorkersCompType)intNum;
            }

            if (double.TryParse(attrs[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                labCmp.WorkersCompAmount = SysMath.Round(amount, 3);
            }

            if (double.TryParse(attrs[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                labCmp.FringeBenefitsPercent = SysMath.Round(amount, 3);
            }

            if (double.TryParse(attrs[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                labCmp.FringeBenefitsAmount = SysMath.Round(amount, 3);
            }

            // The last attribute, so pos is not advanced.
            if (double.TryParse(attrs[pos], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                labCmp.GeneralLiabilityPercent = SysMath.Round(amount, 3);
            }
        }

        #endregion

        #region Equipment Component

        /// <summary>
        /// Follows the same rules as FillMaterialComponentPricing: matching element count, code
        /// mode when the first element contains the separator, and unit prices rounded to three
        /// decimals.
        /// </summary>
        public static bool FillEquipmentComponentPricing(SplitPricingPLDoc splitPL, IEquipmentComponentsDoc equCmps) {
            string[] elements = splitPL.EquipmentComponentPricesStr.Split(ELEMENT_SEPARATOR);
            int count = elements.Length;
            if ((count == 1) && (elements[0].Length == 0) && (equCmps.Items.Count == 0)) {
                count = 0;
            }

            if (equCmps.Items.Count != count) {
                return false;
            }
            if (count == 0) {
                return true;
            }

            if (elements[0].IndexOf(ATTRIBUTE_SEPARATOR) >= 0) {
                SysDictionary<string> list = new SysDictionary<string>();

                for (int loop = 0; loop < count; loop++) {
                    string[] attrs = elements[loop].Split(ATTRIBUTE_SEPARATOR);
                    IEquipmentComponentDoc equCmp = null;

                    string code = attrs[0];
                    if (!equCmps.Get(code, ref equCmp)) {
                        return false;
                    }
                    if (list.Contains(code)) {
                        return false;
                    }
                    list.Add(code);

                    double amount;
                    if (double.TryParse(attrs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        equCmp.UnitPrice = SysMath.Round(amount, 3);
                    }
                }
            }
            else {
                int index = 0;

                foreach (IEquipmentComponentDoc equiCmp in equCmps.Items) {
                    double amount;
                    if (double.TryParse(elements[index++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        equiCmp.UnitPrice = SysMath.Round(amount, 3);
                    }
                }
            }

            return true;
        }

        #endregion

        #region Items

        /// <summary>
        /// No count check is made here, because in code mode only nonzero activities were written.
        /// The number of elements therefore need not match the number of activities.
        /// </summary>
        private static bool FillItemPricing(PriceList list, SplitPricingPLDoc splitPL) {
            string[] prices = splitPL.ItemPricesStr.Split(ELEMENT_SEPARATOR);
            int priceCount = prices.Length;
            // An empty string means no nonzero market conditions were written in code mode, or a
            // single zero activity in positional mode; either way there is nothing to apply.
            if ((priceCount == 0) || ((priceCount == 1) && (prices[0].Length == 0))) {
                return true;
            }

            IItemDoc item = null;

            if (prices[0].IndexOf(ATTRIBUTE_SEPARATOR) >= 0) {
                for (int loop = 0; loop < priceCount; loop++) {
                    string[] attrs = prices[loop].Split(ATTRIBUTE_SEPARATOR);
                    string lineItem = null;
                    string cat = null;
                    string actCode = null;
                    IItemActivityDoc act = null;

                    // Splits the key into category, line item and activity code. Both the item and
                    // the activity must exist, or the combine fails.
                    ItemActivityDocHelpers.ExtractCodePieces(attrs[0], out cat, out lineItem, out actCode);
                    if (!list.GetItem(cat, lineItem, out item)) {
                        return false;
                    }
                    if (!item.Get(actCode, ref act)) {
                        return false;
                    }

                    double amount;
                    if (double.TryParse(attrs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        // Market conditions are rounded to two decimals.
                        act.MarketConditions = SysMath.Round(amount, 2);
                    }
                }
            }
            else {
                // Positional mode: loop runs across all activities of all items in
                // GetCompleteItemList order, matching the order ExtractItemPricing wrote them.
                int loop = 0;
                foreach (string itemKey in list.GetCompleteItemList()) {
                    string cat = null;
                    string li = null;
                    Item.ExtractCodePieces(itemKey, out cat, out li);
                    list.GetItem(cat, li, out item);
                    foreach (IItemActivityDoc act in item.ActivityItems) {
                        double amount;
                        if (double.TryParse(prices[loop++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                            act.MarketConditions = SysMath.Round(amount, 2);
                        }
                    }
                }
            }

            return true;
        }

        #endregion

        #region Labor Minimums

        /// <summary>
        /// Unlike the component groups, an empty string returns true before the count check. A
        /// single minimum written as an empty zero amount is therefore accepted without comparing
        /// counts.
        /// </summary>
        private static bool FillLaborMinimumAmounts([NotNull] SplitPricingPLDoc splitPL, [NotNull] IPlMinimumsDoc labMins) {
            string[] elements = splitPL.LaborMinimumAmountsStr.Split(ELEMENT_SEPARATOR);
            int count = elements.Length;

            if ((count == 0) || ((count == 1) && (elements[0].Length == 0))) {
                return true;
            }
            if (labMins.Items.Count != count) {
                return false;
            }

            // Code mode is detected as for the components: unknown or repeated keys fail the
            // combine, and amounts are rounded to two decimals.
            if (elements[0].IndexOf(ATTRIBUTE_SEPARATOR) >= 0) {
                SysDictionary<string> list = new SysDictionary<string>();

                for (int loop = 0; loop < count; loop++) {
                    string[] attrs = elements[loop].Split(ATTRIBUTE_SEPARATOR);
                    IPlMinimumDoc labMin = null;

                    string code = attrs[0];
                    if (!labMins.Get(code, ref labMin)) {
                        return false;
                    }
                    if (list.Contains(code)) {
                        return false;
                    }
                    list.Add(code);

                    double amount;
                    if (double.TryParse(attrs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        labMin.Amount = SysMath.Round(amount, 2);
                    }
                }
            }
            else {
                int index = 0;

                // Positional mode assigns elements to minimums in enumeration order. An empty
                // element leaves that amount unchanged.
                foreach (IPlMinimumDoc labMin in labMins.Items) {
                    double amount;
                    if (double.TryParse(elements[index++], NumberStyles.Float, CultureInfo.InvariantCulture, out amount)) {
                        labMin.Amount = SysMath.Round(amount, 2);
                    }
                }
            }

            return true;
        }

        #endregion

        #endregion
    }
}
