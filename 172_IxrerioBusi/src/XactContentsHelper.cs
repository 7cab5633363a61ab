/*
 * Resolves a department name to a category in an estimate's embedded price list, creating and
 * storing one when none exists, and decides whether a transfer item passes an RCV-based threshold.
 * GetCat tries the embedded categories first, then the loaded price list, then a cached contents
 * category list. Because it stores what it creates, later calls for the same department find the
 * category directly. ViolationResourceTranslator turns a violation's rule name into RC lookups.
 */
using System;
using Core.Data;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.InspRes;
using RC = Ixrerio.Data.InspRes.RC;
using CatCodeAndDescs = Ixrerio.Busi.Transfer.CatCodeAndDescs;

namespace Ixrerio.Busi
{
    public class XactContentsHelper
    {
        private const string APP_CATEGORY = @"APP";
        private const string APM_CATEGORY = @"APM";

        [CanBeNull]
        internal static CategoryDoc GetCat([CanBeNull]EDPL.EDPL edpl, [CanBeNull]string dept)
        {
            CategoryDoc cat = null;

            // A null edpl or null tables return null before any lookup.
            if (edpl?.ED.Xm8Tables == null)
            {
                return cat;
            }

            var cats = Ixrerio.Busi.Transfer.MILCatCache.GetCategories(edpl.ED.Xm8State);
            // Without a contents group in the cached categories the method returns null and adds
            // nothing.
            if (!cats.TryGetValue(SearchResultItem.GetContentsGroupId(Core.Sys.CountryType.USA), out CatCodeAndDescs countsCatCodeAndDesc))
            {
                return null;
            }
            // Example: "Kitchen & Bath" cleans to kitchenbath and gives code KIT; names shorter
            // than three characters after cleaning return null.
            var cleanDeptName = CleanName(dept);
            if (cleanDeptName == null || cleanDeptName.Length < 3)
            {
                return null;
            }
            var cleanDeptCode = cleanDeptName.Substring(0, 3).ToUpper();

            // APP also matches an existing APM category, so both resolve to one embedded entry.
            if (edpl.ED.EstimateDoc.EmbeddedPL.Categories.Get(cleanDeptCode, out cat)
                || (cleanDeptCode == APP_CATEGORY && edpl.ED.EstimateDoc.EmbeddedPL.Categories.Get(APM_CATEGORY, out cat)))
            {
                return cat;
            }

            // These are the defaults when no source matches: taxable, empty description, not
            // contents.
            var taxable = true;
            var desc = "";
            var is_contents = false;

            if (edpl.PriceListAvailable && edpl.PL != null && edpl.PL.PLDoc.Categories.Get(cleanDeptCode, out Jalterel.Core.Pricelist.ICategoryDoc catDoc) && catDoc != null)
            {
                taxable = catDoc.Taxable;
                desc = catDoc.Desc;
                is_contents = catDoc.IsContents();
            }
            else
            {
                var needToCheckCounts = true;

                // app is not in PL categories for US, but there is an equivelant apm
                if (cleanDeptCode.ToUpper() == APP_CATEGORY)
                {
                    // The code switches to APM even when the price list lacks it, so the category
                    // created below for an APP department is coded APM.
                    cleanDeptCode = APM_CATEGORY;
                    if (edpl.PriceListAvailable && edpl.PL != null && edpl.PL.PLDoc.Categories.Get(cleanDeptCode, out catDoc) && catDoc != null)
                    {
                        needToCheckCounts = false;
                        taxable = catDoc.Taxable;
                        desc = catDoc.Desc;
                        is_contents = true;
                    }
                }

                if (needToCheckCounts && countsCatCodeAndDesc != null)
                {
                    // Every entry is scanned and the last one with a matching trimmed code wins;
                    // its description is stored in cleaned, lower-case form.
                    foreach (var catCodeAndDesc in countsCatCodeAndDesc)
                    {
                        var counts_cat = CleanName(catCodeAndDesc.Desc);
                        var code = catCodeAndDesc.Code;
                        code = code?.Trim();

                        if (cleanDeptName.Length >= 3 && code == cleanDeptCode)
                        {
                            desc = counts_cat;
                            is_contents = true;
                        }
                    }
                }
            }

            // desc can still be null when a price list or contents description was null, which the
            // fallback covers.
            cat = new CategoryDoc
            {
                Code = cleanDeptCode,
                Desc = desc ?? string.Empty,
                FromMIL = true,
                MatDist = 100,
                OPable = false,
                Taxable = taxable,
                IsContents = is_contents,
                ShowPrefix = false
            };
            // Adding the category to the embedded list makes the next call for this code return
            // from the first lookup.
            edpl.ED.EstimateDoc.EmbeddedPL.Categories.Add(cat);

            return cat;
        }

        [CanBeNull]
        private static string CleanName([CanBeNull]string name)
        {
            // Null or empty names come back unchanged; otherwise the name is lower-cased and
            // stripped of spaces, hyphens, ampersands and commas, so Home-Office, Misc becomes
            // homeofficemisc.
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                name = name.Replace(" ", "");
                name = name.Replace("-", "");
                name = name.Replace("&", ""); // & illegal character
                name = name.Replace(",", "");
            }

            return name;
        }

        public static bool ShouldSkipItem([NotNull] TransferItemDoc trItem,
            bool useHighlightItemsAboveAmount,
            double highlightItemsAbove,
            [NotNull] ProjExtendedPriceData extPrice,
            [NotNull] ProjExtendedPriceCalculator extendedPriceCalculator)
        {
            // When the extended price cannot be derived from the item, the answer is false.
            if (extPrice.GetFromTransferItem(extendedPriceCalculator, new TransferContainerWithItem(trItem, trItem.Container), out string _))
            {
                var rcv = extPrice.GetRcvTotal();
                // True when highlighting is off, when rcv.GE(highlightItemsAbove) holds, or when
                // the RCV total is within 0.000001 of zero.
                return !useHighlightItemsAboveAmount || rcv.GE(highlightItemsAbove) || Math.Abs(rcv) < 0.000001;
            }

            return false;
        }
    }

    public class ViolationResourceTranslator : IViolationTranslator
    {
        private const string HELP = "_HELP";
        private const string DESC = "_DESC";
        private const string RULE_GROUP = "_RULE_GROUP";

        public string GetRuleDescription(Violation violation)
        {
            // The rule name is upper-cased and passed with a suffix to RC.GetConcatString, and the
            // help and group methods differ only in suffix. A null RuleName throws
            // NullReferenceException.
            return RC.GetConcatString(violation.RuleName.ToUpper(), DESC);
        }

        public string GetRuleHelp(Violation violation)
        {
            return RC.GetConcatString(violation.RuleName.ToUpper(), HELP);
        }

        public string GetRuleGroup(Violation violation)
        {
            return RC.GetConcatString(violation.RuleName.ToUpper(), RULE_GROUP);
        }
    }
}
