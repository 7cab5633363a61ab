/*
 * Helper routines for the ProjAB report answer engine. They turn a question and filter pair chain
 * into calculation settings, walk the filtered coverages, test items against the accumulation
 * filters, and build display text such as description prefixes, margin formulas, age/use/life
 * strings and line-number prefixes. Many of them share instance state: results go into _answer,
 * item text is read from _cachedLinTrItem, and fetched objects are cached in fields keyed on the
 * last requested id. The Set...BasedOnEstimate methods copy the estimate's print and prefix
 * options into ProjAmounts.Settings and _settings, so they must run before filtering and prefixing
 * read those values.
 */
#region

using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    /// <summary>
    /// The ProjAB class is a universal way to interpret questions and return the right answers for
    /// reports. It takes an ABPairSet that is compatible with the old way of doing things to do PL.
    /// It internally calls the appropriate functions to get the answer.
    /// </summary>
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Private Methods

        /// <summary>
        /// Interprets a filter based on a pair and sets it in the cValues section to be
        /// returned for multiple calcs.
        /// </summary>
        /// <param name="cValues">Values are filled to be returned for multiple calcs</param>
        /// <param name="filter">
        /// A filter based on the sub-pair.value returned from the a pair set on each
        /// item.
        /// </param>
        /// <returns>Normal Status if it was a valid filter, Warning otherwise</returns>
        private ABStatus FillActBDCalcSumValuesFromEndFilter(
            [NotNull] ActBDCalcSumValues cValues, [NotNull] ABPair filter)
        {
            // Only what follows the filter pair decides the result. With no sub-pair, the question
            // ID alone picks the extended price type; with one, it must be a tax-number pair.
            var subPair = filter.Next;
            if (subPair == null)
            {
                // Each listed question maps to exactly one ExtPriceType. An unlisted question
                // leaves epType untouched and still falls through to the OK return at the end.
                switch (QuestionID)
                {
                    case ABID.MATERIAL:
                        cValues.epType = ExtPriceType.Material;
                        break;

                    case ABID.SYSGETAMOUNTLABORMINIMUMBELOW:
                        cValues.epType = ExtPriceType.LaborMinimumBelow;
                        break;

                    case ABID.SYSGETQUOTERESULT:
                        cValues.epType = ExtPriceType.Quote;
                        break;

                    case ABID.ORDINARYLIFE:
                        cValues.epType = ExtPriceType.DepRestoreRdcLife;
                        break;

                    case ABID.ORDINARYAGE:
                        cValues.epType = ExtPriceType.DepRestoreRdcAge;
                        break;

                    case ABID.ORDINARYLABORONLY:
                        cValues.epType = ExtPriceType.LaborOnly;
                        break;

                    case ABID.MKT_CONDITIONS:
                        cValues.epType = ExtPriceType.MarketConditions;
                        break;

                    case ABID.ORDINARYGENERALCONDITIONS:
                        cValues.epType = ExtPriceType.GeneralConditions;
                        break;

                    case ABID.SYSGETLABORMINIMABOVE:
                        cValues.epType = ExtPriceType.LaborMinimum;
                        break;

                    case ABID.ORDINARYINSOVERTAXNONTAX:
                        cValues.epType = ExtPriceType.MaterialAllowance;
                        break;

                    case ABID.ORDINARYINSOVERTAXNONTAX2:
                        cValues.epType = ExtPriceType.OtherCatAllowance;
                        break;

                    case ABID.ORDINARYYESNO:
                        cValues.epType = ExtPriceType.Active;
                        break;

                    case ABID.SYSGETPROJPRICELIST:
                        cValues.epType = ExtPriceType.PriceList;
                        break;

                    case ABID.ORDINARYUSE:
                        cValues.epType = ExtPriceType.DepRestoreRdcUse;
                        break;

                    case ABID.SYSGETTODAYSPRICELIST:
                        cValues.epType = ExtPriceType.TodaysPriceList;
                        break;

                    case ABID.ORDINARYEQUIPMENTONLY:
                        cValues.epType = ExtPriceType.EquipmentOnly;
                        break;

                    case ABID.OVERHEAD:
                        cValues.epType = ExtPriceType.Overhead;
                        break;

                    case ABID.ORDINARYONLYOTHERCAT:
                        cValues.epType = ExtPriceType.OtherCat;
                        break;

                    case ABID.PROFIT:
                        cValues.epType = ExtPriceType.Profit;
                        break;

                    case ABID.LABOR:
                        cValues.epType = ExtPriceType.Labor;
                        break;

                    case ABID.ORDINARYRECOVERABLEDEPRECTAX:
                        cValues.epType = ExtPriceType.RecoverableDeprecTax;
                        break;

                    case ABID.ORDINARYRECOVERABLEDEPREC:
                        cValues.epType = ExtPriceType.RecoverableDeprec;
                        break;

                    case ABID.ORDINARYNONRECOVERABLEDEPRECTAX:
                        cValues.epType = ExtPriceType.NonRecoverableDeprecTax;
                        break;

                    case ABID.ORDINARYNONRECOVERABLEDEPREC:
                        cValues.epType = ExtPriceType.NonRecoverableDeprec;
                        break;

                    case ABID.ORDINARYCLEANINGONLY:
                        cValues.epType = ExtPriceType.CleaningOnly;
                        break;

                    case ABID.ORDINARYPERMITSFEES:
                        cValues.epType = ExtPriceType.PermitsFees;
                        break;

                    case ABID.ORDINARYINSOVER:
                        cValues.epType = ExtPriceType.LaborAllowance;
                        break;

                    case ABID.ORDINARYRETAINAGE:
                        cValues.epType = ExtPriceType.Retainage;
                        break;

                    // This subtotal also needs the list of tax numbers its add-ons apply to, so
                    // that list is copied into cValues along with the type.
                    case ABID.SUBTOTAL_W_OP_ON_TAX_TAX:
                        cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
                        cValues.AddonsOnTaxTypeTaxNums = AddonsOnTaxTypeTaxNums;
                        break;
                }
            }
            else
            {
                // sub pair
                if (subPair.Question.QuestionID == (int)ABID.TAX_NUM)
                {
                    // AllAnswers is stored as -1, meaning every tax number. Otherwise the answer
                    // is converted to an int, so an answer of "2" gives taxNum 2.
                    if (subPair.Answer.AllAnswers)
                    {
                        cValues.taxNum = -1;
                    }
                    else
                    {
                        cValues.taxNum = Convert.ToInt32(subPair.Answer.Answer);
                    }

                    // The tax-number pair must end the chain. Any further pair returns
                    // FoundWithProblems, but taxNum has already been written to cValues.
                    if (subPair.Next != null)
                    {
                        return ABStatus.FoundWithProblems;
                    }

                    // With a tax number the price type is always Taxes, and the question only
                    // selects the tax subtype. A question without a tax mapping returns NotHandled
                    // after epType and taxNum are already set.
                    cValues.epType = ExtPriceType.Taxes;
                    switch (QuestionID)
                    {
                        case ABID.MATERIAL:
                            cValues.eptType = ExtPriceTaxType.Material;
                            break;

                        case ABID.LABOR:
                            cValues.eptType = ExtPriceTaxType.LaborTax;
                            break;

                        case ABID.ORDINARYINSOVER:
                            cValues.eptType = ExtPriceTaxType.LaborAllowanceTax;
                            break;

                        case ABID.SYSGETLABORMINIMABOVE:
                            cValues.eptType = ExtPriceTaxType.LaborMinimumNonTax;
                            break;

                        case ABID.ORDINARYINSOVERTAXNONTAX:
                            cValues.eptType = ExtPriceTaxType.MaterialAllowanceNonTax;
                            break;

                        case ABID.ORDINARYINSOVERTAXNONTAX2:
                            cValues.eptType = ExtPriceTaxType.OtherCatAllowanceNonTax;
                            break;

                        case ABID.OVERHEAD:
                            cValues.eptType = ExtPriceTaxType.Overhead;
                            break;

                        case ABID.ORDINARYONLYOTHERCAT:
                            cValues.eptType = ExtPriceTaxType.OtherCatTax;
                            break;

                        case ABID.PROFIT:
                            cValues.eptType = ExtPriceTaxType.Profit;
                            break;

                        case ABID.ORDINARYBETWEENLABORTAX:
                            cValues.eptType = ExtPriceTaxType.LaborAdditionalTax;
                            break;

                        case ABID.TOTAL:
                            cValues.eptType = ExtPriceTaxType.Total;
                            break;

                        case ABID.SYSGETROOFARERDC:
                            cValues.eptType = ExtPriceTaxType.RoofsTax;
                            break;

                        case ABID.SYSGETROOFAREADRC:
                            cValues.eptType = ExtPriceTaxType.RoofsNonTax;
                            break;

                        case ABID.SYSGETLABMINTTYPEIABOVE:
                            cValues.eptType = ExtPriceTaxType.MinimumClaceNonTask;
                            break;

                        case ABID.SYSGETNUMMINITERTYPEIABOVE:
                            cValues.eptType = ExtPriceTaxType.NumMinimumClaceNonTask;
                            break;

                        default:
                            return ABStatus.NotHandled;
                    }

                    return ABStatus.OK;
                }

                // A sub-pair that is not a tax number is rejected without changing cValues.
                return ABStatus.FoundWithProblems;
            }

            // Reached only from the branch with no sub-pair, including when the question matched
            // none of the cases.
            return ABStatus.OK;
        }

        /// <summary>
        /// Rebuilds the image cache from scratch on each call: first the estimate's item images in
        /// iteration order, then the project images.
        /// </summary>
        private void FillCachedImages()
        {
            _cachedImages = new List<ImageDoc>();

            ItemImageDoc itemImage;
            // The loop stops as soon as either the getter returns false or the out item is null.
            for (var gotImg = _estData.GetFirstImageItem(out itemImage);
                itemImage != null && gotImg;
                gotImg = _estData.GetNextImageItem(itemImage, out itemImage))
            {
                _cachedImages.Add(itemImage);
            }

            ProjImagesDoc projImages;
            // If the project images cannot be fetched, an empty doc gives a count of zero, so only
            // item images are cached.
            if (!GetProjImages(out projImages))
            {
                projImages = new ProjImagesDoc();
            }

            var numPImgs = projImages.Count;
            for (var i = 0; i < numPImgs; ++i)
            {
                var projImage = projImages[i];
                // Project images flagged as excluded from reports are skipped; item images have no
                // such check here.
                if (projImage.ExcludeFromReports)
                {
                    continue;
                }

                _cachedImages.Add(projImage);
            }
        }

        /// <summary>
        /// _abEnum.ItemNum is used as the index into FilteredOrderedCoverages, and this method does
        /// not advance it. An index at or past the count ends the enumeration.
        /// </summary>
        private ABStatus GetNextCoverageID()
        {
            if (_abEnum.ItemNum >= FilteredOrderedCoverages.Count)
            {
                return ABStatus.EndOfList;
            }

            var covID = FilteredOrderedCoverages[_abEnum.ItemNum];
            _answer = covID;

            // The coverage also becomes the estimate's current coverage, so questions answered
            // later in the same step see that coverage.
            _estData.Adm.CoverageLossInfo.Coverages.CurrentCoverage = covID;
            return ABStatus.OK;
        }

        /// <summary>
        /// When AllCoverages is set, every coverage passes. Otherwise the coverage and its
        /// additional type (None for ordinary coverages) are looked up in the print filters; only
        /// the found flag is used, not the returned filter.
        /// </summary>
        private bool CoverageIsInFilter([NotNull] CoverageDoc cov)
        {
            if (_accumSettings.AllCoverages)
            {
                return true;
            }

            CoveragePrintFilter filter;
            var additionalType = cov.IsAdditionalCoverage
                                     ? cov.AdditionalCoverageType
                                     : AdditionalCovType.None;
            return _accumSettings.Coverages.Find(cov, additionalType, out filter);
        }

        private string GetMarginCalculationString(double baseAmount)
        {
            // The estimate margin is used only when margin mode is on. Otherwise the percent is 0,
            // giving text like "(100.00 / (100% - 0.0%)) - 100.00".
            return GetMarginCalculationString(baseAmount, _estData.Prm.IsMargin ? _estData.Prm.Margin : 0);
        }

        public static string GetMarginCalculationString(double baseAmount, double percent)
        {
            // The base is rounded to 2 decimals and the percent to 1. For example, 250 and 20 give
            // "(250.00 / (100% - 20.0%)) - 250.00". N2 and N1 format with the current culture, so
            // separators vary by locale.
            var baseStr = SysMath.Round(baseAmount, 2).ToString("N2");
            var percStr = SysMath.Round(percent, 1).ToString("N1");
            return "(" + baseStr + " / (100% - " + percStr + "%)) - " + baseStr;
        }

        private bool IsItemInFilter([NotNull] ItemDoc item, int linID, string act, bool setAnswer)
        {
            bool subtractOut, addIn, includeTypeH;
            // Filter membership comes from _projAmounts, with the labor-minimum callbacks used for
            // accumulation and transfer lookup. The out flags then adjust the action for
            // summary-reference items only.
            if (_projAmounts.IsItemInFilter(
                item,
                LaborMinimumVirtualizor.DoesItemAccumulate,
                LaborMinimumVirtualizor.GetTransferItem,
                out subtractOut,
                out addIn,
                out includeTypeH))
            {
                if (item.Type == ItemType.SummaryRef)
                {
                    if (subtractOut || addIn)
                    {
                        if (act != null)
                        {
                            // A caller-given action must agree with the flags: subtractOut
                            // requires "-" and addIn forbids it. With both flags set, no non-null
                            // action can pass, so the item is rejected.
                            if ((subtractOut && act != "-") || (addIn && act == "-"))
                            {
                                return false;
                            }
                        }
                        else if (subtractOut)
                        {
                            // With no action supplied, subtractOut supplies "-". If addIn is also
                            // set, the next step replaces it with "+".
                            act = "-";
                        }

                        if (addIn)
                        {
                            act = "+";
                        }
                    }
                }

                if (setAnswer)
                {
                    // With no action the answer is the int line ID. Otherwise it is a string of
                    // the ID followed by the action, so ID 12 with "-" gives "12-". The same value
                    // is recorded as the enumerator's last answer.
                    _answer = act == null
                                  ? (object)linID
                                  : 
                                  linID + act;
                    _abEnum.LastAnswer = _answer;
                }

                return true;
            }

            return false;
        }

        public void PrefixDescription(ref string desc, TransferItemDoc trItem)
        {
            // A null transfer item leaves the description unchanged.
            if (trItem == null)
            {
                return;
            }

            var prepend = "";

            // Material-only ("M") and install-only ("I") actions get a prefix even when IsNoPrefix
            // is set. All other actions are prefixed only when IsNoPrefix is false.
            if (trItem.IsNoPrefix == false || trItem.Act == "M" || trItem.Act == "I")
            {
                if (trItem.Act == "+")
                {
                    prepend = _settings.PrefixReplace;
                }
                else if (trItem.Act == "-")
                {
                    prepend = _settings.PrefixRemove;
                }
                else if (trItem.Act == "R")
                {
                    prepend = _settings.PrefixReset;
                }
                else if (trItem.Act == "&")
                {
                    prepend = _settings.PrefixR_R;
                }
                else if (trItem.Act == "F")
                {
                    prepend = _settings.PrefixRepair;
                }
                else if (trItem.Act == "M")
                {
                    // These two prefixes are wrapped in parentheses; the others are used as stored
                    // in _settings.
                    prepend = "(" + _settings.PrefixMaterialOnly + ")";
                }
                else if (trItem.Act == "I")
                {
                    prepend = "(" + _settings.PrefixInstallOnly + ")";
                }
                else
                {
                    // Any other action code falls back to the activity table's description. Any
                    // exception from that lookup just leaves the prefix empty.
                    try
                    {
                        prepend = Act.GetActivityInfo(trItem.Act).Desc;
                    }
                    catch
                    {
                        // something screwed up..but it's really not that important...just don't prepend
                    }
                }
            }

            // An empty prefix, such as the blank replace prefix for general contractors, leaves
            // the description as is. Otherwise prefix and description are joined by one space, so
            // "Remove" and "Drywall" give "Remove Drywall".
            if (prepend.Length > 0)
            {
                desc = prepend + " " + desc;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Token handling is delegated wholly to TokenSerializer.
        /// </summary>
        public string GetTokenValue(string token)
        {
            return TokenSerializer.GetTokenValue(token);
        }

        public bool IsCoverageToken(string token, out string tokenBase)
        {
            return TokenSerializer.IsCoverageToken(token, out tokenBase);
        }

        public ABPairSet GetCoverageFilter(int coverage)
        {
            //all activities, first one is all coverages, second is some coverages
            var filter = new ABPairSet();
            // The head pair is the handler: it routes GetValue to the multi-value sum calculation
            // that the following pairs filter.
            var pair = new ABPair((int)ABID.CALCGETMULTVALUE, (int)ABID.ACTBDCALCSUMVALUES);
            filter.AddPairToHead(pair);
            filter.HandlerPair = pair;
            // The working handler is reset after setting HandlerPair so that evaluation starts
            // from the new handler pair.
            filter.ResetWorkingHandler();

            // The pair variable is given a new question and answer before each AddPairToTail call.
            // The chain reads: all activities, then either one coverage or all coverages.
            pair.Question = new ABQuestion((int)ABID.ORDINARYACTIVITY);
            pair.Answer = new ABAnswer {AllAnswers = true};
            filter.AddPairToTail(pair);

            pair.Question = new ABQuestion((int)ABID.ORDINARYFROMCOVERAGELIMITS);
            if (coverage != -1)
            {
                pair.Answer = new ABAnswer(coverage); // the coverage type here 
            }
            else
            {
                // A coverage of -1 selects all coverages by setting AllAnswers on the answer
                // object created for the activity pair.
                pair.Answer.AllAnswers = true;
            }

            filter.AddPairToTail(pair);
            return filter;
        }

        public double GetRCVTreeAnswer(int coverage, ABID answerRequested)
        {
            var filter = GetCoverageFilter(coverage);
            // An RCV-tree pair is appended to the coverage filter. The requested question is then
            // answered against that chain, and the result is converted to double.
            var pairR = new ABPair((int)ABID.ORDINARYTREE, (int)ABID.ORDINARYRCVTREE);
            filter.AddPairToTail(pairR);

            object answer;
            GetValue(filter.Head, new ABQuestion((int)answerRequested), out answer);
            return Convert.ToDouble(answer);
        }

        [NotNull]
        private static string GetVarNameFromQuest(ABID questID)
        {
            // Maps each listed question ID to its variable-name string; SYSGETSQUARE maps to "SH".
            // Any other ID returns an empty string, never null.
            switch (questID)
            {
                case ABID.C:
                    return "C";

                case ABID.F:
                    return "F";

                case ABID.PC:
                    return "PC";

                case ABID.PF:
                    return "PF";

                case ABID.SY:
                    return "SY";

                case ABID.LW:
                    return "LW";

                case ABID.SW:
                    return "SW";

                case ABID.LL:
                    return "LL";

                case ABID.HH:
                    return "HH";

                case ABID.W:
                    return "W";

                case ABID.WC:
                    return "WC";

                case ABID.WW:
                    return "WW";

                case ABID.SYSGETSQUARE:
                    return "SH";
            }

            return "";
        }

        // returns whether there is any data in these risk cat's
        private static bool GetRiskCatHasData([NotNull] PropertyRiskCategoryDoc riskCat)
        {
            // The first present property risk returns true at once. Only when none is present does
            // the category's free text decide.
            PropertyRiskDoc prop;
            if (riskCat.GetFirst(out prop))
            {
                do
                {
                    if (prop.IsPresent)
                    {
                        return true;
                    }
                }
                while (riskCat.GetNext(ref prop));
            }

            return riskCat.OtherText.Length > 0;
        }

        private bool CheckCachedVendorInvDoc(string vendorInvID)
        {
            // check to see if there's anything to cache
            // make sure it isn't the estimate or the most recent
            if (string.Compare(vendorInvID, "C", true) == 0)
            {
                vendorInvID = _settings.CurrentVendorInvoiceID;
            }

            if (string.Compare(vendorInvID, "E", true) == 0)
            {
                // "E" builds a new document around the estimate's roofs on every call, with no
                // lookup or cache check.
                _cachedVInvDoc = new VendorInvoiceDoc
                                     {
                                         Roofs = _estData.RoofsDoc
                                     };
                return true;
            }

            // if the ids are not equal, we need the new one
            if (_cachedVInvDoc == null || _cachedVInvDoc.GetID() != vendorInvID)
            {
                // A failed lookup leaves an empty document in the cache and returns false, so
                // callers still get a non-null document.
                if (!_estData.VendorInvoices.Get(vendorInvID, out _cachedVInvDoc))
                {
                    _cachedVInvDoc = new VendorInvoiceDoc();
                    return false;
                }
            }

            return true;
        }

        public void SetCurrentVendorInvoiceID(string vendorInvID)
        {
            // Stored here and read by CheckCachedVendorInvDoc when "C" is requested.
            _settings.CurrentVendorInvoiceID = vendorInvID;
        }

        public void SetActivityAccumSettingsBasedOnEstimate()
        {
            // The marked activities are replaced only when not all activities print. When all
            // print, any earlier MarkedActivities list is left as it was.
            ProjAmounts.Settings.AllActivities = _estData.ShouldAllActivitiesPrint();
            if (!ProjAmounts.Settings.AllActivities)
            {
                ProjAmounts.Settings.MarkedActivities = _estData.Setting.PrintActivities.GetSelectedActivities();
            }
        }

        public void SetCategoryAccumSettingsBasedOnEstimate()
        {
            // Unlike activities, the marked category list is reset to an empty KeyList when all
            // categories print.
            if (_estData.ShouldAllCategoriesPrint())
            {
                ProjAmounts.Settings.AllCategories = true;
                ProjAmounts.Settings.MarkedCats = new KeyList();
            }
            else
            {
                ProjAmounts.Settings.AllCategories = false;
                ProjAmounts.Settings.MarkedCats = _estData.Setting.PrintCategories.GetCategoriesSelected();
            }
        }

        public void SetCoverageAccumSettingsBasedOnEstimate(bool isContents)
        {
            // The coverage print filters are copied even when AllCoverages is true; isContents
            // only affects whether all coverages print.
            ProjAmounts.Settings.AllCoverages = _estData.ShouldAllCoveragesPrint(isContents);
            ProjAmounts.Settings.Coverages = _estData.Setting.CoverageTypes.CoveragePrintFilters;
        }

        public void SetTagFiltersBasedOnEstimate()
        {
            // Tag filtering turns on only when at least one tag is defined, but the tag filters
            // are copied either way.
            ProjAmounts.Settings.FilterByTags = (_estData.Setting.PrintFilters.TagFilters.NumTags > 0);
            ProjAmounts.Settings.TagFilters = _estData.Setting.PrintFilters.TagFilters;
        }

        public void SetPrefixSettingsBasedOnEstimate()
        {
            // General contractor companies get fixed resource texts with an empty replace prefix,
            // so "+" items get no prefix. Other companies use the estimate's line prefix options.
            // Each text passes through ItemPrefixDescToDisplay.
            if (_estData.Xm8State.CompanyType == CompanyTypeEnum.GeneralContractors)
            {
                _settings.PrefixReplace = "";
                _settings.PrefixRemove = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_REMOVE);
                _settings.PrefixR_R = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_RR);
                _settings.PrefixReset = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_DETACH_RESET);
                _settings.PrefixMaterialOnly = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_MAT_ONLY);
                _settings.PrefixInstallOnly = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_INSTALL_ONLY);
                _settings.PrefixRepair = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_REPAIR);
            }
            else
            {
                var opts = _estData.Setting.LinPrefixOpts;

                _settings.PrefixReplace = Translator.ItemPrefixDescToDisplay(opts.PrefixReplace);
                _settings.PrefixRemove = Translator.ItemPrefixDescToDisplay(opts.PrefixRemove);
                _settings.PrefixR_R = Translator.ItemPrefixDescToDisplay(opts.PrefixRAndR);
                _settings.PrefixReset = Translator.ItemPrefixDescToDisplay(opts.PrefixDAndR);
                _settings.PrefixMaterialOnly = Translator.ItemPrefixDescToDisplay(opts.PrefixMaterialOnly);
                _settings.PrefixInstallOnly = Translator.ItemPrefixDescToDisplay(opts.PrefixInstallOnly);
                _settings.PrefixRepair = Translator.ItemPrefixDescToDisplay(opts.PrefixRepair);
            }
        }

        public void SetSplitRRItems(bool splitRR)
        {
            _settings.SplitR_R = splitRR;
        }

        private int GetOfficialCoverageID(int covID)
        {
            // Coverage ID 0 stands for the first main coverage; any other ID is returned
            // unchanged.
            if (covID == 0)
            {
                return _firstMainCovID;
            }

            return covID;
        }

        private string GetGroupingDesc([NotNull] GroupingDoc grp)
        {
            var desc = grp.Desc;
            return Translator.GrpDescToDisplay(desc);
        }

        #region Other doc shortcuts

        private bool GetAgeLifeString(string yrDesignation, string delimiter, string postAppend, out string result)
        {
            string age, life;
            // Reads _cachedLinTrItem, which must be set before the call. Only Item-type transfer
            // items produce text: age 5, "yrs", "/" and life 20 give "5yrs/20yrs".
            if (_cachedLinTrItem.Type == Jalterel.Core.Project.TransferItemType.Item &&
                GetAgeString(yrDesignation, out age) &&
                GetLifeString(yrDesignation, postAppend, out life))
            {
                result = string.Format("{0}{1}{2}", age, delimiter, life);
                return true;
            }

            result = "";
            return false;
        }

        private bool GetAgeString(string yearDesignation, out string ageString)
        {
            var doAage = false;
            ageString = string.Empty;

            if (_cachedLinTrItem.Type == Jalterel.Core.Project.TransferItemType.Item)
            {
                // The age is used as stored without rounding; only the life value is rounded to 2
                // decimals.
                ageString = string.Format("{0}{1}", _cachedLinTrItem.Age, yearDesignation);

                doAage = true;
            }

            return doAage;
        }

        private bool GetLifeString(string yearDesignation, string postAppend, out string lifeString)
        {
            var doLife = false;
            lifeString = string.Empty;

            if (_cachedLinTrItem.Type == Jalterel.Core.Project.TransferItemType.Item)
            {
                var life = _cachedLinTrItem.GetLifeExpectancy();
                // A life of zero or less yields the not-applicable text, but the method still
                // reports success.
                lifeString = life > 0
                                 ? string.Concat(SysMath.Round(life, 2), yearDesignation, postAppend)
                                 : 
                                 RS.PROJAB_NOT_APPLICABLE;
                doLife = true;
            }

            return doLife;
        }

        private bool GetUseString(out string useString)
        {
            var doUse = false;
            useString = string.Empty;

            if (_cachedLinTrItem.Type == Jalterel.Core.Project.TransferItemType.Item)
            {
                doUse = true;

                // Any use value not listed, including normal use, falls back to the normal-use
                // text.
                switch (_cachedLinTrItem.DeprecUse)
                {
                    case Core.Data.Estimation.DeprecUse.Heavy:
                        useString = RS.DEPREC_USE_HEAVY;
                        break;

                    case Core.Data.Estimation.DeprecUse.InsReplaced:
                        useString = RS.DEPREC_USE_INS_REPLACED_ABBR;
                        break;

                    case Core.Data.Estimation.DeprecUse.Light:
                        useString = RS.DEPREC_USE_LIGHT;
                        break;

                    case Core.Data.Estimation.DeprecUse.New:
                        useString = RS.DEPREC_USE_NEW;
                        break;

                    default:
                        useString = RS.DEPREC_USE_NORMAL;
                        break;
                }
            }

            return doUse;
        }

        private bool GetAgeUseLifeString(string yearDesignation, string delimiter, out string ageUseLifeString)
        {
            var returnVal = false;
            ageUseLifeString = string.Empty;

            string age, use, life;
            if (GetAgeString(yearDesignation, out age) &&
                GetUseString(out use) &&
                GetLifeString(yearDesignation, "", out life))
            {
                // The delimiter appears twice, and life is built without the post-append text. For
                // example, "5yrs", "/", heavy-use text and "20yrs" give "5yrs/<heavy>/20yrs".
                ageUseLifeString = string.Format("{0}{1}{2}{1}{3}", age, delimiter, use, life);
                returnVal = true;
            }

            return returnVal;
        }

        private bool GetPTPmtGrpReceipts(int paymentIdx, out Ixrerio.Busi.PaymentTracker.PTPaymentGrpReceipts grpReceipts)
        {
            // The receipts are fetched again only when no receipts are cached or the payment
            // position differs. A null result keeps the cache empty, so the next call fetches
            // again.
            if (_cachedPTPmtGrpRcpts == null || _cachedPTPmtGrpRcpts.PaymentPosition != paymentIdx)
            {
                _cachedPTPmtGrpRcpts = PayTrackInfo.GetPaymentGrpReceipts(paymentIdx);
            }

            grpReceipts = _cachedPTPmtGrpRcpts;
            return grpReceipts != null;
        }

        private void GetPTPmtAdj(int paymentIdx)
        {
            // Uses the same position-keyed caching as the receipts, but callers read the result
            // from _cachedPTPmtAdj instead of an out value.
            if (_cachedPTPmtAdj == null || _cachedPTPmtAdj.PmtPosition != paymentIdx)
            {
                _cachedPTPmtAdj = PayTrackInfo.GetPaymentAdjustments(paymentIdx);
            }
        }

        private void GetPTPmtAdjAllCovs(int paymentIdx)
        {
            if (_cachedPTPmtAdjAllCovs == null || _cachedPTPmtAdjAllCovs.PmtPosition != paymentIdx)
            {
                // This variant passes the estimate data so that adjustments cover all coverages;
                // it is cached separately from the single-coverage adjustments.
                _cachedPTPmtAdjAllCovs = PayTrackInfo.GetPaymentAdjustmentsAllCovs(_estData, paymentIdx);
            }
        }

        private static string GetCovAndSublimitID(int covID, int sublimitID)
        {
            // Builds text such as "[<letter> 2:3]" for coverage 2 and sublimit 3, with the letter
            // taken from the resource string.
            var letter = RS.SUBLIMIT_FIRST_LETTER;
            return string.Format("[{0} {1}:{2}]", letter, covID, sublimitID);
        }

        #endregion

        #region IsAvailable stuff

        private bool UKSquareYards(ABID question)
        {
            // When the UK square feature is unavailable, an SY question is answered with 0.0. True
            // tells the caller the answer is set; false leaves _answer untouched.
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.UKSquare) && question == ABID.SY)
            {
                _answer = 0.0;
                return true;
            }

            return false;
        }

        private bool UKNumSquares(string var)
        {
            // The same gating applies to the "SQ" variable when the square-count feature is
            // unavailable.
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.UKSquareCnt) && var != null && var == "SQ")
            {
                _answer = 0.0;
                return true;
            }

            return false;
        }

        private string PrefixWithLineNum(string str, string separator, string numericFormatString = "n0")
        {
            var all = str;

            // The line number is prefixed only when line numbers are not excluded and the number
            // is positive. With the default "n0" format, 1234 formats as "1,234" in en-US,
            // followed by _lineNumberSuffix and then the separator.
            if (_accumSettings.ExcludeLineNumbers == false)
            {
                var lineNum = _cachedLinTrItem.LineNumber;
                if (lineNum > 0)
                {
                    var formattedLineNum = lineNum.ToString(numericFormatString) + _lineNumberSuffix;
                    all = formattedLineNum + separator + all;
                }
            }

            return all;
        }

        #endregion

        private int GetChangeNum([NotNull] TransferItemDoc trItem)
        {
            // The session-to-change-number map is created on first use and kept for the life of
            // this instance.
            if (_sessionIDtoChangeNum == null)
            {
                _sessionIDtoChangeNum = new Dictionary<int, int>();
            }

            int val;
            // Each session ID is looked up in the estimate only once. The TryGetValue check before
            // Add keeps repeated IDs from throwing a duplicate-key exception.
            if (_sessionIDtoChangeNum.TryGetValue(trItem.LastModifiedSessionID, out val))
            {
                return val;
            }

            val = _estData.LIN_GetChangeNumFromSessionID(trItem.LastModifiedSessionID);
            _sessionIDtoChangeNum.Add(trItem.LastModifiedSessionID, val);

            return val;
        }
        #endregion
    }
}
