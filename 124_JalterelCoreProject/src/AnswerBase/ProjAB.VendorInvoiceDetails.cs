/*
 * Answers question-tree lookups against the cached vendor invoice in _cachedVInvDoc, writing each
 * result to _answer and reporting success or the reason for failure as an ABStatus. The
 * GetValueFrom methods walk a chain of ABPair filters linked through Next. Each step uses the
 * pair's Answer, a name or an index, to choose a sub-document, then either switches on QuestionID
 * when the chain ends or hands the next pair to a deeper method. The GetNextValue methods
 * enumerate instead: _abEnum.ItemNum marks the first call, and _abEnum.LastAnswer carries the
 * position from one call to the next. NotHandled means the question or path is not served by that
 * method, so every branch that does not recognise its input returns it instead of throwing.
 */
using System.Linq;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Reads the quantity of one of the ten per-unit service fees. The five flat fees
        /// (SITE_MANAGED, REMOTE_MANAGED, UPLOAD, DENIAL, MISC) have no quantity, so they return
        /// NotHandled here; GetValueFromServiceFeeChecked serves them.
        /// </summary>
        private ABStatus GetValueFromServiceFeeQty(ABID fee)
        {
            switch (fee)
            {
                case ABID.INTERIOR: _answer = _cachedVInvDoc.ServiceFees.InteriorDamageQty; break;
                case ABID.MULT_STORIES: _answer = _cachedVInvDoc.ServiceFees.MultipleStoryChargeQty; break;
                case ABID.ADDL_MULT_STORIES: _answer = _cachedVInvDoc.ServiceFees.AddlMultipleStoryChargeQty; break;
                case ABID.STEEP: _answer = _cachedVInvDoc.ServiceFees.SteepChargeQty; break;
                case ABID.ADDL_STEEP: _answer = _cachedVInvDoc.ServiceFees.AddlSteepChargeQty; break;
                case ABID.RESIDENTIAL: _answer = _cachedVInvDoc.ServiceFees.ResOutBldgInspectionQty; break;
                case ABID.FARM: _answer = _cachedVInvDoc.ServiceFees.FarmOutBldgInspectionQty; break;
                case ABID.WOOD: _answer = _cachedVInvDoc.ServiceFees.WoodRoofInspectionQty; break;
                case ABID.MULT_FARM: _answer = _cachedVInvDoc.ServiceFees.MultFarmsteadLocationQty; break;
                case ABID.MILES: _answer = _cachedVInvDoc.ServiceFees.ExtraMileageQty; break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// Reads the on/off flag of each flat fee. These are the same flags
        /// GetValueFromServiceFeeExtPrice tests before charging a flat fee's price, and the ten
        /// per-unit fees return NotHandled here.
        /// </summary>
        private ABStatus GetValueFromServiceFeeChecked(ABID fee)
        {
            switch (fee)
            {
                case ABID.SITE_MANAGED: _answer = _cachedVInvDoc.ServiceFees.SiteManagedAdminFee; break;
                case ABID.REMOTE_MANAGED: _answer = _cachedVInvDoc.ServiceFees.RemoteManagedAdminFee; break;
                case ABID.UPLOAD: _answer = _cachedVInvDoc.ServiceFees.JalterelUploadFee; break;
                case ABID.DENIAL: _answer = _cachedVInvDoc.ServiceFees.DenialLetterFee; break;
                case ABID.MISC: _answer = _cachedVInvDoc.ServiceFees.MiscFee; break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// Unlike the quantity and flag readers, the unit-price reader covers all fifteen fees, so
        /// any fee ID that either of them accepts also resolves here.
        /// </summary>
        private ABStatus GetValueFromServiceFeeUnitPrice(ABID fee)
        {
            switch (fee)
            {
                case ABID.INTERIOR: _answer = _cachedVInvDoc.ServiceFees.InteriorDamagePrice; break;
                case ABID.MULT_STORIES: _answer = _cachedVInvDoc.ServiceFees.MultipleStoryChargePrice; break;
                case ABID.ADDL_MULT_STORIES: _answer = _cachedVInvDoc.ServiceFees.AddlMultipleStoryChargePrice; break;
                case ABID.STEEP: _answer = _cachedVInvDoc.ServiceFees.SteepChargePrice; break;
                case ABID.ADDL_STEEP: _answer = _cachedVInvDoc.ServiceFees.AddlSteepChargePrice; break;
                case ABID.RESIDENTIAL: _answer = _cachedVInvDoc.ServiceFees.ResOutBldgInspectionPrice; break;
                case ABID.FARM: _answer = _cachedVInvDoc.ServiceFees.FarmOutBldgInspectionPrice; break;
                case ABID.WOOD: _answer = _cachedVInvDoc.ServiceFees.WoodRoofInspectionPrice; break;
                case ABID.MULT_FARM: _answer = _cachedVInvDoc.ServiceFees.MultFarmsteadLocationPrice; break;
                case ABID.MILES: _answer = _cachedVInvDoc.ServiceFees.ExtraMileagePrice; break;
                case ABID.SITE_MANAGED: _answer = _cachedVInvDoc.ServiceFees.SiteManagedAdminFeePrice; break;
                case ABID.REMOTE_MANAGED: _answer = _cachedVInvDoc.ServiceFees.RemoteManagedAdminFeePrice; break;
                case ABID.UPLOAD: _answer = _cachedVInvDoc.ServiceFees.JalterelUploadFeePrice; break;
                case ABID.DENIAL: _answer = _cachedVInvDoc.ServiceFees.DenialLetterFeePrice; break;
                case ABID.MISC: _answer = _cachedVInvDoc.ServiceFees.MiscPrice; break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// Computes the extended amount of a fee from the same fields the other three readers
        /// expose. A per-unit fee is quantity times unit price, so ExtraMileageQty 3 at
        /// ExtraMileagePrice 25 gives 75. A flat fee is its price when its flag is set, and 0.0
        /// otherwise.
        /// </summary>
        private ABStatus GetValueFromServiceFeeExtPrice(ABID fee)
        {
            var fees = _cachedVInvDoc.ServiceFees;
            switch (fee)
            {
                case ABID.INTERIOR: _answer = fees.InteriorDamageQty * fees.InteriorDamagePrice; break;
                case ABID.MULT_STORIES: _answer = fees.MultipleStoryChargeQty * fees.MultipleStoryChargePrice; break;
                case ABID.ADDL_MULT_STORIES: _answer = fees.AddlMultipleStoryChargeQty * fees.AddlMultipleStoryChargePrice; break;
                case ABID.STEEP: _answer = fees.SteepChargeQty * fees.SteepChargePrice; break;
                case ABID.ADDL_STEEP: _answer = fees.AddlSteepChargeQty * fees.AddlSteepChargePrice; break;
                case ABID.RESIDENTIAL: _answer = fees.ResOutBldgInspectionQty * fees.ResOutBldgInspectionPrice; break;
                case ABID.FARM: _answer = fees.FarmOutBldgInspectionQty * fees.FarmOutBldgInspectionPrice; break;
                case ABID.WOOD: _answer = fees.WoodRoofInspectionQty * fees.WoodRoofInspectionPrice; break;
                case ABID.MULT_FARM: _answer = fees.MultFarmsteadLocationQty * fees.MultFarmsteadLocationPrice; break;
                case ABID.MILES: _answer = fees.ExtraMileageQty * fees.ExtraMileagePrice; break;
                // When the flag is cleared, a stored price such as 40 still yields 0.0, so a flat
                // fee shows its unit price but is charged only when checked.
                case ABID.SITE_MANAGED: _answer = fees.SiteManagedAdminFee ? fees.SiteManagedAdminFeePrice : 0.0; break;
                case ABID.REMOTE_MANAGED: _answer = fees.RemoteManagedAdminFee ? fees.RemoteManagedAdminFeePrice : 0.0; break;
                case ABID.UPLOAD: _answer = fees.JalterelUploadFee ? fees.JalterelUploadFeePrice : 0.0; break;
                case ABID.DENIAL: _answer = fees.DenialLetterFee ? fees.DenialLetterFeePrice : 0.0; break;
                case ABID.MISC: _answer = fees.MiscFee ? fees.MiscPrice : 0.0; break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// Resolves claim-summary questions. When this pair is the last one in the chain,
        /// QuestionID picks a field directly. Otherwise the next pair's question picks a
        /// sub-section, and that pair is passed on so the called method consumes it.
        /// </summary>
        private ABStatus GetValueFromClaimSummary(ABSymbolTree3Doc.ABPair filter)
        {
            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    // The document stores negative flags, so RISK, SUBROGATION and SALVAGE are
                    // answered with the inverse: NoRiskReview false gives true.
                    case ABID.RISK: _answer = !_cachedVInvDoc.ClaimSummary.NoRiskReview; break;
                    case ABID.SUBROGATION: _answer = !_cachedVInvDoc.ClaimSummary.NoSubrogation; break;
                    case ABID.SALVAGE: _answer = !_cachedVInvDoc.ClaimSummary.NoSalvage; break;
                    case ABID.DRAFT: _answer = _cachedVInvDoc.ClaimSummary.DraftRequest; break;
                    case ABID.SUPPLEMENT: _answer = _cachedVInvDoc.ClaimSummary.SupplementEstimate; break;
                    case ABID.PAYEE: _answer = _cachedVInvDoc.ClaimSummary.AdditionalPayee; break;
                    case ABID.LIEN: _answer = _cachedVInvDoc.ClaimSummary.LienHolder; break;
                    case ABID.ADDITIONAL: _answer = _cachedVInvDoc.ClaimSummary.SecondLienHolder; break;
                    case ABID.NOTES: _answer = _cachedVInvDoc.ClaimSummary.DetailNotes; break;
                    // The ACV total is not stored on the summary. It is computed by the extension
                    // over every coverage detail row.
                    case ABID.ACV_TOTAL: _answer = Extensions.ProjDoc.VIClaimSummaryDetailsDocExtensions.GetACVTotal(_cachedVInvDoc.ClaimSummary.ClaimSummaryDetails); break;
                    case ABID.FOOD: _answer = _cachedVInvDoc.ClaimSummary.FoodLossOnlyClaim; break;
                    case ABID.TYPE: _answer = _cachedVInvDoc.ClaimSummary.Notes.LetterType; break;
                    case ABID.LETTER: _answer = _cachedVInvDoc.ClaimSummary.Notes.RTFData; break;
                    case ABID.RISK_REVIEW_NOTES: _answer = _cachedVInvDoc.ClaimSummary.RiskReviewComments; break;
                    default: return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            // COVERAGE is reached only through this deeper path, because it needs the next pair's
            // integer index. RISK, SUBROGATION and SALVAGE appear both here and above: here they
            // open a sub-section, while above they answer a flag.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.RISK: return GetValueFromRiskReview(next);
                case ABID.SUBROGATION: return GetValueFromSubrogation(next);
                case ABID.SALVAGE: return GetValueFromSalvage(next);
                case ABID.COVERAGE: return GetValueFromVICoverage(next);
                default: return ABStatus.NotHandled;
            }
        }
        /// <summary>
        /// The filter's answer must name one risk category. A wildcard is rejected before the type
        /// check, so a wildcard pair reports WildcardNotSupported, not InvalidAnswerType.
        /// </summary>
        private ABStatus GetValueFromRiskReview(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }
            else if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }
            // A failed lookup and a successful lookup that gives a null category are both reported
            // as NotFound, so later code can use riskCat without a null check.
            if (!Extensions.SystemDoc.PropertyRiskCategoriesDocExtensions.Get(_cachedVInvDoc.ClaimSummary.RiskReview, filter.Answer.GetString(), out var riskCat) || (riskCat == null))
            {
                return ABStatus.NotFound;
            }
            var next = filter.Next;
            if (next == null)
            {
                // With no further pair, only the category's translated display name or its
                // has-data flag can be asked. Every other question is NotHandled.
                if (QuestionID == ABID.CATEGORY)
                {
                    _answer = Busi.Translations.GetDisplayRiskCatAndItem(riskCat.Name);
                }
                else if (QuestionID == ABID.CATEGORY_HAS_DATA)
                {
                    _answer = GetRiskCatHasData(riskCat);
                }
                else return ABStatus.NotHandled;
                return ABStatus.OK;
            }
            else if (next.Question.QuestionID == 123)
            {
                // A next pair with question ID 123 selects an item inside the category just found.
                // That pair is handed on together with riskCat, so the item lookup does not repeat
                // the category search.
                return GetValueFromRiskReviewItem(next, riskCat);
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Must be the last pair in the chain, and its answer must be an item name. A name missing
        /// from the category is still accepted when it equals the category's OtherText. In that
        /// case a new item is built with that name and marked present, so the free-text "other"
        /// entry answers like a checked item.
        /// </summary>
        private ABStatus GetValueFromRiskReviewItem(ABSymbolTree3Doc.ABPair filter, SystemDoc.IPropertyRiskCategoryDoc riskCat)
        {
            if (filter.Next != null) return ABStatus.NotHandled;
            else if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }
            var itemName = filter.Answer.GetString();
            var customItem = false;
            if (!Extensions.SystemDoc.PropertyRiskCategoryDocExtensions.Get(riskCat, itemName, out var riskItem))
            {
                if (itemName == riskCat.OtherText)
                {
                    riskItem = riskCat.CreateItem();
                    riskItem.Name = itemName;
                    riskItem.IsPresent = true;
                    customItem = true;
                }
                else
                {
                    return ABStatus.NotFound;
                }
            }
            if (QuestionID == ABID.DESC)
            {
                // A synthesized OtherText item keeps its text as entered, because it has no
                // translation key. Stored items go through the display translation.
                _answer = customItem ? riskItem.Name : Busi.Translations.GetDisplayRiskCatAndItem(riskItem.Name);
            }
            else if (QuestionID == ABID.IS_CHECKED)
            {
                _answer = riskItem.IsPresent;
            }
            else if (QuestionID == ABID.CATEGORY_HAS_DATA)
            {
                // CATEGORY_HAS_DATA is answered for the whole category, as in
                // GetValueFromRiskReview, so the chosen item does not change the result.
                _answer = GetRiskCatHasData(riskCat);
            }
            else return ABStatus.NotHandled;
            return ABStatus.OK;
        }
        /// <summary>
        /// Serves the subrogation party. With no further pair, it answers the name or the
        /// explanation text. Question IDs 434 and 435 pass the party's addresses or contact methods
        /// to the Contact helpers, which write _answer through their out parameter.
        /// </summary>
        private ABStatus GetValueFromSubrogation(ABSymbolTree3Doc.ABPair filter)
        {
            var next = filter.Next;
            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.NAME: _answer = _cachedVInvDoc.ClaimSummary.Subrogation.Name; break;
                    case ABID.EXPLANATION: _answer = _cachedVInvDoc.ClaimSummary.Subrogation.RTFData; break;
                    default: return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            else if (next.Question.QuestionID == 434)
            {
                var subro = _cachedVInvDoc.ClaimSummary.Subrogation;
                // The party's name and contact methods are passed along with the addresses, so the
                // helper can build answers that combine them.
                return Contact.GetValueFromAddresses(subro.Addresses, subro.Name, subro.ContactMethods, next, _question, out _answer);
            }
            else if (next.Question.QuestionID == 435)
            {
                return Contact.GetValueFromContactMethods(_cachedVInvDoc.ClaimSummary.Subrogation.ContactMethods, next, _question, out _answer);
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Must be the last pair in the chain, and its answer must be an integer index into the
        /// claim-summary detail rows. This method has no separate wildcard check, so only the type
        /// test guards the index.
        /// </summary>
        private ABStatus GetValueFromVICoverage(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null) return ABStatus.NotHandled;
            else if (!(filter.Answer.Answer is int))
            {
                return ABStatus.InvalidAnswerType;
            }
            var index = filter.Answer.GetInt();
            // GetNth reports an out-of-range index, so an index past the last row gives
            // InvalidAnswer rather than an exception.
            if (!Extensions.ProjDoc.VIClaimSummaryDetailsDocExtensions.GetNth(_cachedVInvDoc.ClaimSummary.ClaimSummaryDetails, index, out var claimDetail))
            {
                return ABStatus.InvalidAnswer;
            }
            switch (QuestionID)
            {
                case ABID.COVERAGE_DESC: _answer = claimDetail.Coverage; break;
                case ABID.CODE: _answer = claimDetail.PerilCode; break;
                case ABID.SUBROOM: _answer = claimDetail.SubPeril; break;
                case ABID.REPLACEMENT_COST: _answer = claimDetail.RC; break;
                case ABID.DEFERRED: _answer = claimDetail.Deferred; break;
                case ABID.DEDUCT: _answer = claimDetail.Deductible; break;
                case ABID.SALVAGE: _answer = claimDetail.Salvage; break;
                case ABID.ACV: _answer = claimDetail.ACV; break;
                case ABID.INSURED: _answer = claimDetail.PayToInsured; break;
                case ABID.LIEN: _answer = claimDetail.PayToLienHolder; break;
                case ABID.DRAFT: _answer = claimDetail.DraftHold; break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// The filter's answer is the zero-based index of a roof. A missing roof, or one found but
        /// null, is InvalidAnswer.
        /// </summary>
        private ABStatus GetValueFromRoof(ABSymbolTree3Doc.ABPair filter)
        {
            if (!(filter.Answer.Answer is int))
            {
                return ABStatus.InvalidAnswerType;
            }
            var index = filter.Answer.GetInt();
            if (!Extensions.ProjDoc.VIRoofsDocExtensions.GetNth(_cachedVInvDoc.Roofs, index, out var roofDoc) || roofDoc == null)
            {
                return ABStatus.InvalidAnswer;
            }
            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.NAME: _answer = roofDoc.RoofName; break;
                    case ABID.EXT_ROOF_PITCH: _answer = roofDoc.Pitch; break;
                    case ABID.TYPE: _answer = roofDoc.ShingleType; break;
                    case ABID.WASTE: _answer = roofDoc.Waste; break;
                    case ABID.LAYERS: _answer = roofDoc.Layers; break;
                    case ABID.FELT: _answer = roofDoc.Felt; break;
                    case ABID.DRIP: _answer = roofDoc.DripEdge; break;
                    case ABID.DECKING: _answer = roofDoc.SpacedDecking; break;
                    case ABID.HEIGHT: _answer = roofDoc.HeightAllowance; break;
                    // NUMBER is the one-based position as text: index 0 gives "1". No field is
                    // read for it.
                    case ABID.NUMBER: _answer = (index + 1).ToString(); break;
                    case ABID.SF: _answer = roofDoc.RoofSlopes.TotalSquareFootage; break;
                    // TOTAL is computed by the extension from the roof's slopes, not read from a
                    // stored field.
                    case ABID.TOTAL: _answer = Extensions.ProjDoc.VIRoofSlopesDocExtensions.GetTotalPercent(roofDoc.RoofSlopes); break;
                    case ABID.WATER: _answer = roofDoc.IceAndWaterShield; break;
                    default: return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            // A further pair selects a depreciation item or a slope of this roof. The argument
            // order differs between the two callees, so match each signature when editing.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.ITEM: return GetValueFromRoofDeprItem(roofDoc, next);
                case ABID.SLOPE: return GetValueFromRoofSlope(next, roofDoc.RoofSlopes);
                default: return ABStatus.NotHandled;
            }
        }
        /// <summary>
        /// Must be the last pair in the chain, and its answer must be an integer. Wildcards are
        /// rejected first, and the index is then checked by GetNth, which gives InvalidAnswer when
        /// it is out of range.
        /// </summary>
        private ABStatus GetValueFromRoofDeprItem(ProjDoc.IVIRoofDoc roofDoc, ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null) return ABStatus.NotHandled;
            else if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }
            int index;
            if (filter.Answer.Answer is int)
            {
                index = filter.Answer.GetInt();
            }
            else
            {
                return ABStatus.InvalidAnswerType;
            }
            if (!Extensions.ProjDoc.VIDeprItemsDocExtensions.GetNth(roofDoc.DeprItems, index, out var item))
            {
                return ABStatus.InvalidAnswer;
            }
            switch (QuestionID)
            {
                case ABID.DESC: _answer = item.Item; break;
                case ABID.AGE: _answer = item.Age; break;
                case ABID.LIFE: _answer = item.LifeExp; break;
                // ADJUSTMENT is answered with display text built from the item's basis code, not
                // with the raw code.
                case ABID.ADJUSTMENT: _answer = GetDeprAdjBasisText(item); break;
                case ABID.DEPREC: _answer = item.FinalDeprPct; break;
                case ABID.RDF:
                    var copy = item.CreateCopy();
                    _answer = copy.RDF;
                    break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// Maps the item's depreciation-adjustment basis to a resource string. A code of 0 means
        /// average. Below and Above have their own strings, and any other value leaves the empty
        /// default.
        /// </summary>
        private string GetDeprAdjBasisText(ProjDoc.IVIDeprItemDoc doc)
        {
            var adj = "";
            var basis = (DeprAdjBasisEnum)doc.BasisForDeprAdjustment;
            if (basis == 0)
            {
                adj = Jalterel.Core.ResourceStrings.Data.RS.DEPR_ADJ_BASIS_AVG;
            }
            else if (basis == DeprAdjBasisEnum.Below)
            {
                adj = Jalterel.Core.ResourceStrings.Data.RS.DEPR_ADJ_BASIS_BELOW_AVG;
            }
            else if (basis == DeprAdjBasisEnum.Above)
            {
                adj = Jalterel.Core.ResourceStrings.Data.RS.DEPR_ADJ_BASIS_ABOVE_AVG;
            }
            return adj;
        }
        /// <summary>
        /// Selects one slope by integer index, with the same checks as the depreciation-item
        /// lookup: last pair only, no wildcard, integer answer, and an index in range.
        /// </summary>
        private ABStatus GetValueFromRoofSlope(ABSymbolTree3Doc.ABPair filter, ProjDoc.IVIRoofSlopesDoc slopes)
        {
            if (filter.Next != null) return ABStatus.NotHandled;
            else if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }
            else if (!(filter.Answer.Answer is int))
            {
                return ABStatus.InvalidAnswerType;
            }
            var index = filter.Answer.GetInt();
            if (!Extensions.ProjDoc.VIRoofSlopesDocExtensions.GetNth(slopes, index, out var slope))
            {
                return ABStatus.InvalidAnswer;
            }
            switch (QuestionID)
            {
                case ABID.DESC: _answer = slope.SlopeFacing; break;
                case ABID.HAIL: _answer = slope.HailHits; break;
                case ABID.FALL: _answer = slope.FootFall; break;
                case ABID.TOTAL: _answer = Extensions.ProjDoc.VIRoofSlopeDocExtensions.GetTotalCount(slope); break;
                case ABID.THRESHOLD: _answer = slope.ReplacementThreshold; break;
                case ABID.SF: _answer = slope.SFPerSlope; break;
                // PERCENT is this slope's share of the whole roof. The roof's TotalSquareFootage
                // is passed in, so it is the denominator for each slope.
                case ABID.PERCENT: _answer = Extensions.ProjDoc.VIRoofSlopeDocExtensions.GetPercentTotalRoof(slope, slopes.TotalSquareFootage); break;
                default: return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }
        /// <summary>
        /// Enumerates vendor invoice IDs one per call when the chain ends at VENDOR_INVOICE. With
        /// pair question ID 1767, it instead loads the named invoice into the cache and descends
        /// into its roofs or claim summary.
        /// </summary>
        private ABStatus GetNextValueFromVendorInvoice(ABSymbolTree3Doc.ABPair filter, ProjDoc.IVendorInvoicesDoc invoices)
        {
            var next = filter.Next;
            if (next == null)
            {
                if (QuestionID == ABID.VENDOR_INVOICE)
                {
                    ProjDoc.IVendorInvoiceDoc doc = null;
                    // On the first call, ItemNum 0 starts at the first invoice. On later calls,
                    // the previous ID in LastAnswer is looked up and the element after it is
                    // taken. With invoices A and B, the calls return A, then B, and then NotFound,
                    // because ElementAtOrDefault gives null past the end.
                    if (_abEnum.ItemNum == 0)
                    {
                        doc = invoices.Items.FirstOrDefault();
                    }
                    else if (Extensions.ProjDoc.VendorInvoicesDocExtensions.Get(_estData.Estimate.VendorInvoices, _abEnum.LastAnswer.ToString(), out doc))
                    {
                        var currentIndex = invoices.Items.IndexOf(doc);
                        doc = invoices.Items.ElementAtOrDefault(currentIndex + 1);
                    }
                    if (doc != null)
                    {
                        _answer = Extensions.ProjDoc.VendorInvoicesDocExtensions.GetID(doc);
                        // The returned ID is stored back as LastAnswer, because the next call
                        // locates its position from it.
                        _abEnum.LastAnswer = _answer;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                }
                return ABStatus.NotHandled;
            }
            else if (next.Question.QuestionID == 1767)
            {
                // The pair's string answer names the invoice. CheckCachedVendorInvDoc must succeed
                // before any _cachedVInvDoc access below, otherwise the result is NotFound.
                if (!CheckCachedVendorInvDoc(next.Answer.GetString()))
                {
                    return ABStatus.NotFound;
                }
                next = next.Next;
                if (next == null)
                {
                    if (QuestionID == ABID.ROOF)
                    {
                        // Roofs are enumerated by position only, through the shared count-based
                        // helper, and no roof data is read.
                        return GetNextValueBasedOnEnumItemNum(_cachedVInvDoc.Roofs.Items.Count);
                    }
                    return ABStatus.NotHandled;
                }
                // Question IDs other than CLAIM and ROOF leave the switch and reach the final
                // NotHandled.
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.CLAIM: return GetNextValueFromVIClaimSummary(next);
                    case ABID.ROOF: return GetNextValueFromVIRoof(next);
                }
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Enumerates within the cached invoice's claim summary. At the end of the chain, COVERAGE
        /// steps by count, and RISK steps through category names in the same way invoices are
        /// stepped.
        /// </summary>
        private ABStatus GetNextValueFromVIClaimSummary(ABSymbolTree3Doc.ABPair filter)
        {
            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.COVERAGE: return GetNextValueBasedOnEnumItemNum(_cachedVInvDoc.ClaimSummary.ClaimSummaryDetails.Items.Count);
                    case ABID.RISK:
                        {
                            SystemDoc.IPropertyRiskCategoryDoc current = null;
                            if (_abEnum.ItemNum == 0)
                            {
                                current = _cachedVInvDoc.ClaimSummary.RiskReview.Items.FirstOrDefault();
                            }
                            else if (Extensions.SystemDoc.PropertyRiskCategoriesDocExtensions.Get(_cachedVInvDoc.ClaimSummary.RiskReview, _abEnum.LastAnswer.ToString(), out current))
                            {
                                // The category named by LastAnswer is found and the one after it
                                // is taken. When the last category has already been returned,
                                // ElementAtOrDefault gives null and the method returns NotFound.
                                var currentIndex = _cachedVInvDoc.ClaimSummary.RiskReview.Items.IndexOf(current);
                                current = _cachedVInvDoc.ClaimSummary.RiskReview.Items.ElementAtOrDefault(currentIndex + 1);
                            }
                            if (current != null)
                            {
                                _answer = current.Name;
                                _abEnum.LastAnswer = _answer;
                                return ABStatus.OK;
                            }
                            return ABStatus.NotFound;
                        }
                }
                return ABStatus.NotHandled;
            }
            // A further pair narrows the enumeration to one category's items, the subrogation
            // party's contacts, or the salvage items.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.RISK: return GetNextValueFromVIClaimRisk(next);
                case ABID.SUBROGATION: return GetNextValueFromVIClaimSubrogation(next);
                case ABID.SALVAGE: return GetNextValueFromVIClaimSalvage(next);
                default: return ABStatus.NotHandled;
            }
        }
        /// <summary>
        /// Enumerates item names within the category named by the pair's answer. The only question
        /// accepted is ITEM, at the end of the chain.
        /// </summary>
        private ABStatus GetNextValueFromVIClaimRisk(ABSymbolTree3Doc.ABPair filter)
        {
            if ((filter.Next != null) || (QuestionID != ABID.ITEM))
            {
                return ABStatus.NotHandled;
            }
            else if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }
            if (!Extensions.SystemDoc.PropertyRiskCategoriesDocExtensions.Get(_cachedVInvDoc.ClaimSummary.RiskReview, filter.Answer.GetString(), out var category))
            {
                return ABStatus.NotFound;
            }
            SystemDoc.IPropertyRiskDoc current = null;
            if (_abEnum.ItemNum == 0)
            {
                current = category.Items.FirstOrDefault();
            }
            else if (Extensions.SystemDoc.PropertyRiskCategoryDocExtensions.Get(category, _abEnum.LastAnswer.ToString(), out current))
            {
                var currentIndex = category.Items.IndexOf(current);
                current = category.Items.ElementAtOrDefault(currentIndex + 1);
            }
            if (current != null)
            {
                _answer = current.Name;
                _abEnum.LastAnswer = _answer;
                return ABStatus.OK;
            }
            else if (category.OtherText.Length > 0 && _abEnum.ItemNum <= category.Items.Count)
            {
                _answer = category.OtherText;
                _abEnum.LastAnswer = _answer;
                return ABStatus.OK;
            }
            return ABStatus.NotFound;
        }
        /// <summary>
        /// Delegates subrogation address and phone enumeration to the ContactAB helpers. These
        /// receive _abEnum, so they keep their own position in it.
        /// </summary>
        private ABStatus GetNextValueFromVIClaimSubrogation(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null) return ABStatus.NotHandled;
            if (QuestionID == ABID.ADDRESS)
            {
                return ContactAB.ContactAB.GetNextValueFromAddresses(_cachedVInvDoc.ClaimSummary.Subrogation.Addresses, _abEnum, out _answer);
            }
            else if (QuestionID == ABID.PHONE)
            {
                return ContactAB.ContactAB.GetNextValueFromContactMethods(_cachedVInvDoc.ClaimSummary.Subrogation.ContactMethods, _abEnum, out _answer);
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Enumerates salvage item IDs. Unlike the other enumerations, LastAnswer holds the live
        /// enumerator, not the last value. It is created on the first call and cast back on later
        /// calls, so nothing else may replace LastAnswer between calls.
        /// </summary>
        private ABStatus GetNextValueFromVIClaimSalvage(ABSymbolTree3Doc.ABPair filter)
        {
            if ((filter.Next != null) || (QuestionID != ABID.ITEM))
            {
                return ABStatus.NotHandled;
            }
            System.Collections.Generic.IEnumerator<ProjDoc.IItemDoc> itemEnum;
            if (_abEnum.ItemNum == 0)
            {
                // The item sequence comes from the whole estimate through GetItemsForSum with
                // arguments 0 and true. It does not depend on the cached invoice.
                itemEnum = Extensions.EstimateDoc.ProjectDocExtensions.GetItemsForSum(_estData.Estimate, 0, true).GetEnumerator();
            }
            else
            {
                itemEnum = (System.Collections.Generic.IEnumerator<ProjDoc.IItemDoc>)_abEnum.LastAnswer;
            }
            // MoveNext returning false ends the enumeration with NotFound, and the exhausted
            // enumerator is left in LastAnswer.
            if (!itemEnum.MoveNext())
            {
                return ABStatus.NotFound;
            }
            // The caller receives the item's ID, while the enumerator itself is kept for the next
            // call.
            _answer = itemEnum.Current.ID;
            _abEnum.LastAnswer = itemEnum;
            return ABStatus.OK;
        }
    }
}
