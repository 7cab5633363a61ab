/*
 * Resolves report answer-book questions against the current estimate: additional coverages, loss
 * recap figures, statement-of-loss items, contacts, restored materials, labor burden taxes, sales
 * taxes with their exceptions, and image grouping paths. Each GetValueFrom method takes an ABPair
 * filter chain, checks whether this filter is the last one and whether it is a wildcard, then
 * finds the addressed document. It then switches on the current question ID and writes the result
 * into the shared _answer field. The returned ABStatus tells the caller whether a value was
 * produced (OK) or why not. Contact questions are passed on to the static ContactAB handlers,
 * which fill _answer through an out parameter.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Rpt.ContactAB;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjPLShared;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Rpt.ProjAB
{
   // ********************************************************************************
   // ********************************************************************************
   public partial class ProjAB : AnswerBase, IEstDataAB
   {
      // ===============================================================================
      private ABStatus GetValueFromAdditionalCov([NotNull] ABPair filter)
      {
         // Verify there's no extra filter and we have a specific answer.
         if (filter.Answer.AllAnswers || filter.Next != null)
            return ABStatus.WildcardNotSupported;

         // Look up the coverage by 'ID'.
         CoverageDoc cDoc;
         // The filter's answer is read as a coverage ID; a coverage that exists but is not an
         // additional coverage also reports NotFound, so regular coverages cannot be read through
         // this path.
         if (!_estData.Get(filter.Answer.GetInt(), out cDoc) || !cDoc.IsAdditionalCoverage)
            return ABStatus.NotFound;

         // Each handled case assigns _answer and falls through to OK; an unknown question returns
         // NotHandled without assigning _answer.
         switch (QuestionID)
         {
            // Both question IDs map to the same display name, which comes from the estimate data
            // rather than straight from the coverage document.
            case ABID.AdditionalGeneralIDC:               // 140
            case ABID.AdditionalGeneralCaption:
               _answer = _estData.GetCovDisplayName(cDoc);
               break;
            case ABID.ADDL_UPGRADE_COV:              // 2073
               _answer = cDoc.IsAdditionalUpgradeCoverage;
               break;
            case ABID.ADDL_COV_TYPE:              // 2070
               _answer = (int)cDoc.AdditionalCoverageType;
               break;
            case ABID.ADDL_COV_TYPE_DESC:          // 2074
               _answer = Coverage.GetDescriptionFromType(cDoc.AdditionalCoverageType);
               break;
            case ABID.SINGLE:   // 1158
               _answer = cDoc.AdditionalCoverageSingleItemLimit;
               break;
            case ABID.AGGREGATE:       // 510
               // The aggregate is asked of the estimate data for this coverage instead of being
               // read from a field on the coverage document.
               _answer = _estData.GetPolicyLimitAmount(cDoc);
               break;
            case ABID.ADDL_COV_NOT_ADDL:   // 2125
               _answer = cDoc.AdditionalCoverageSubjectToPrimaryCoverageLimit;
               break;
            case ABID.AdditionalGeneralRCExpire:          // 167
               // When the policy-limit excess info has no entry for this coverage ID, the answer
               // is 0.0 instead of a failure status.
               _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cDoc.ID, out LimitInfo lmtCoverageInfo) ? lmtCoverageInfo.GetRCAmount(false) : 0.0;
               break;
            case ABID.AdditionalGeneralExpire:            // 1679
               // Uses the same lookup as the RC case above, but reports the overage amount; a
               // coverage without limit info again yields 0.0.
               _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cDoc.ID, out LimitInfo coverageInfo) ? coverageInfo.GetOverageAmount(true, false, null) : 0.0;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }

      // ===============================================================================
      private ABStatus GetValueFromLossRecapLossDoc([NotNull] CoverageDoc cDoc, [NotNull] ABPair filter)
      {
         var lRecDoc = cDoc.LossRecapData;

         // A wildcard is rejected before any recap refresh is done.
         if (filter.Answer.AllAnswers)
            return ABStatus.WildcardNotSupported;

         // Refresh Loss Recap if it's outdated.
         if (!_projAmounts.LossRecapHasBeenUpdated)
            _projAmounts.UpdateLossRecap(true);

         // Only a filter with no further link is answered; when another filter follows, the method
         // ends with NotHandled.
         var summaryLossRecap = filter.Next;
         if (summaryLossRecap == null)
         {
            // These locals are declared once above the switch because in C# all case sections
            // share one scope, and several cases reuse them.
            CovApplyTo applyTo;
            SysDictionary<int> apCovLimit;
            switch ((ABID)_question.QuestionID)
            {
               case ABID.Lrecap_RCSubtotal:
                  _answer = lRecDoc.RCL;
                  break;
               case ABID.Lrecap_BettermentDepr:
                  _answer = lRecDoc.BettermentDepr;
                  break;
               case ABID.Lrecap_BettermentNonRecDep:
                  // For example, BettermentDepr 500 and NonRecDeprec 200 give 300.
                  _answer = lRecDoc.BettermentDepr - lRecDoc.NonRecDeprec;
                  break;
               case ABID.NonRecDepr:
               case ABID.Lrecap_NonRecDepr:
                  _answer = lRecDoc.NonRecDeprec;
                  break;
               case ABID.Lrecap_RCLBettLessNonRecDepr:
                  _answer = lRecDoc.ACVLoss;
                  break;
               case ABID.Lrecap_DeductApplied:
                  _answer = lRecDoc.DeductApplied;
                  break;
               case ABID.Lrecap_InsuredVal:
                  // Both carried values are rounded to whole numbers with Math.Round's default
                  // to-even rule, so 12345.6 becomes 12346 and 2.5 becomes 2.
                  var insuredValueRCV = Math.Round(lRecDoc.RCVInsCarried, 0);
                  var insuredValueACV = Math.Round(lRecDoc.ACVInsCarried, 0);
                  // Unlike the numeric cases, this answer is a string: one value for ACV or RCV,
                  // otherwise both joined, e.g. "12346 | 10000" with RCV first.
                  applyTo = cDoc.GetApplyTo();
                  if (applyTo == CovApplyTo.ACV)
                     _answer = insuredValueACV.ToString();
                  else if (applyTo == CovApplyTo.RCV)
                     _answer = insuredValueRCV.ToString();
                  else
                     _answer = insuredValueRCV + " | " + insuredValueACV;
                  break;
               case ABID.Lrecap_TotalLoss:
                  _answer = lRecDoc.AdjLossAmt;
                  break;
               case ABID.Lrecap_PotentialSupp:
                  _answer = lRecDoc.PotentialSupp;
                  break;
               case ABID.Lrecap_RCVClaim:
                  _answer = lRecDoc.RCVClaim;
                  break;
               case ABID.Lrecap_ACVClaim:
                  _answer = lRecDoc.ACVClaim;
                  break;
               case ABID.Lrecap_CombinedClaim:
                  applyTo = cDoc.GetApplyTo();
                  // With BOTH, the larger claim wins; RCV 1000 and ACV 800 give 1000.
                  if (applyTo == CovApplyTo.RCV)
                     _answer = lRecDoc.RCVClaim;
                  else if (applyTo == CovApplyTo.ACV)
                     _answer = lRecDoc.ACVClaim;
                  else if (applyTo == CovApplyTo.BOTH)
                     _answer = lRecDoc.ACVClaim > lRecDoc.RCVClaim ? lRecDoc.ACVClaim : lRecDoc.RCVClaim;
                  break;
               case ABID.Lrecap_OriginalJobRCVForInsCarried:
                  _answer = lRecDoc.ValRCV;
                  break;
               case ABID.Lrecap_OriginalJobACVForInsCarried:
                  _answer = lRecDoc.ValACV;
                  break;
               case ABID.LIMIT:
                  // A new empty dictionary is passed by ref to satisfy the signature; whatever the
                  // call puts into it is not used afterwards.
                  apCovLimit = new SysDictionary<int>();
                  _answer = _estData.GetGeneralLossPolicyLimit(cDoc, ref apCovLimit);
                  break;
               case ABID.Lrecap_CoInsuranceSummaryField1A:
                  // NOTE: Should still be the full insurance percentage, even if ApplyTo is ACV.
                  _answer = Calculate.InsRequiredAmt(cDoc.CoInsurancePercent, cDoc.LossRecapData.ValRCV);
                  break;
               case ABID.Lrecap_CoInsuranceSummaryField2A:
                  // NOTE: Should still be the full insurance percentage, even if ApplyTo is RCV.
                  _answer = Calculate.InsRequiredAmt(cDoc.CoInsurancePercent, cDoc.LossRecapData.ValACV);
                  break;
               case ABID.Lrecap_CoInsuranceSummaryDepSummary:
                  // The depreciation summary is derived from the valuation RCV and ACV, the same
                  // two figures the co-insurance fields above use.
                  _answer = Calculate.ValuationDepreciation(lRecDoc.ValRCV, lRecDoc.ValACV);
                  break;
               case ABID.Lrecap_PredeterminedTotal:
                  _answer = lRecDoc.APP_Total;
                  break;
               case ABID.Lrecap_PolicyLimitString:
                  // The limit string is built for this coverage together with the coverages that
                  // share its policy limit.
                  _answer = _estData.GetGeneralLossPolicyLimitString(cDoc, _estData.GetCovsSharingPolicyLimitWith(cDoc));
                  break;
               default:
                  return ABStatus.NotHandled;
            }
            return ABStatus.OK;
         }

         return ABStatus.NotHandled;
      }

      // ===============================================================================
      private ABStatus GetValueFromSOLItem([NotNull] SOLItemDoc doc)
      {
         // The raw question ID is cast to ABID so it can be switched on like the other handlers.
         switch ((ABID)_question.QuestionID)
         {
            case ABID.DESC:
               _answer = doc.Description;
               break;
            case ABID.VALUE:
               _answer = doc.Value;
               break;
            case ABID.IS_BOLD:
               _answer = doc.Bold;
               break;
            case ABID.RC_DETAIL:  // 1381
               _answer = doc.RCDetail;
               break;
            case ABID.ACV_DETAIL: // 1382
               _answer = doc.ACVDetail;
               break;
            case ABID.CLAIM:     // 705
               _answer = doc.Claim;
               break;
            case ABID.LOSS:      // 703
               _answer = doc.Loss;
               break;
            case ABID.StatementOfLossAmount:    // 704
               // The statement-of-loss amount is deliberately reported as NotHandled here, the
               // same result as the default case.
               return ABStatus.NotHandled;
            case ABID.LIMIT:
               _answer = doc.PolicyLimit;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }

      // ===============================================================================
      private ABStatus GetValueFromStatementOfLoss([NotNull] ABPair filter)
      {
         // This overload has no coverage selected, so it scans all coverages and only answers when
         // this is the last filter.
         ABPair next = filter.Next;

         // If we're at the end of the filters and asking for data...
         if (next == null)
         {
            if (QuestionID == ABID.StatementOfLossPriorPayments) // 908
            {
               bool priorPayments = false;
               CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;
               // Coverages are walked with GetFirst/GetNext, and the loop stops at the first one
               // with positive prior payments; payments of 0, 0 and 150 end the loop on the third,
               // giving true. With no coverages the answer stays false.
               if (covs.GetFirst(true, out CoverageDoc cov))
               {
                  do
                  {
                     // CompareDoubles against 0.0 returning more than zero counts as a positive
                     // payment amount.
                     priorPayments = (SysMath.CompareDoubles(cov.LossRecapData.PriorPayments, 0.0) > 0);
                  } while (priorPayments == false && covs.GetNext(true, ref cov));
               }
               _answer = priorPayments;
               return ABStatus.OK;
            }
         }
         return ABStatus.NotHandled;
      }

      // ===============================================================================
      private ABStatus GetValueFromStatementOfLoss([NotNull] CoverageDoc cov, [NotNull] ABPair filter)
      {
         // With a coverage already chosen, only a last filter is answered; if another filter
         // follows, the result is NotHandled.
         ABPair f6 = filter.Next;
         if (f6 == null)
         {
            if (QuestionID == ABID.StatementOfLossPriorPayments) // 908
            {
               // Unlike the overload above, only this coverage's prior payments are checked.
               _answer = SysMath.CompareDoubles(cov.LossRecapData.PriorPayments, 0.0) > 0;
               return ABStatus.OK;
            }

            // Get a single Statement of Loss Item.
            int sol_id = filter.Answer.GetInt();
            // Valid indexes run from 0 to Count-1 (0 to 2 for three items); an index out of range
            // gives NotHandled, while an empty slot gives NotFound.
            if (-1 < sol_id && sol_id < cov.SOLData.Count)
            {
               SOLItemDoc sol_doc = cov.SOLData[sol_id];
               if (sol_doc == null)
                  return ABStatus.NotFound;
               // The item's own fields supply the answer, and its status is passed back unchanged.
               return GetValueFromSOLItem(sol_doc);
            }
         }
         return ABStatus.NotHandled;
      }

      // ===============================================================================
      private ABStatus GetValueFromClient(ABPair filter)
      {
         switch (QuestionID)
         {
            case ABID.MortgageCompanies:
               // With no mortgages the answer is an empty string rather than an empty list.
               _answer = _estData.Client.Mortgages.Count == 0 ? "" : _estData.Client.Mortgages.GetMortgageeList();
               break;
            case ABID.LoanNumbers:
               _answer = _estData.Client.Mortgages.Count == 0 ? "" : _estData.Client.Mortgages.GetLoanNumberList();
               break;
            case ABID.IsOwner:
               // IsOwner is true only when the client's carrier contact type equals the claimant
               // constant.
               _answer = _estData.Client.CarrierContactType == ContactDoc.CONTACT_TYPE_CLAIMANT;
               break;
            default:
               // All other client questions go to the generic contact handler, which sets _answer
               // and the status.
               var c = _estData.Client;
               return ContactAB.GetValueFromContact(c, filter, _question, out _answer);
         }
         return ABStatus.OK;
      }

      // ===============================================================================
      private ABStatus GetValueFromClaimRep(ABPair filter)
      {
         var e = new EstimatorDoc();
         // The claim rep is copied into a new EstimatorDoc through CloneReferenceFrom, so the same
         // ContactAB estimator handler used for the estimator and sales rep can answer it.
         e.CloneReferenceFrom(_estData.Contacts.ClaimRep);
         return ContactAB.GetValueFromEstimator(e, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromClaimant(ABPair filter)
      {
         var c = new ClaimantDoc();
         // The claimant is copied into a new ClaimantDoc in the same way before going to the
         // generic contact handler.
         c.CloneReferenceFrom(_estData.Contacts.Claimant);
         return ContactAB.GetValueFromContact(c, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromSalesRep(ABPair filter)
      {
         var c = new EstimatorDoc();
         c.CloneReferenceFrom(_estData.Contacts.SalesRep);
         return ContactAB.GetValueFromEstimator(c, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromEstimator(ABPair filter)
      {
         // The estimator, reference, contractor, property contact and agency documents are passed
         // directly to their ContactAB handlers without a new wrapper document.
         return ContactAB.GetValueFromEstimator(_estData.Contacts.Estimator, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromReference(ABPair filter)
      {
         return ContactAB.GetValueFromReference(_estData.Contacts.Reference, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromContractor(ABPair filter)
      {
         return ContactAB.GetValueFromContractor(_estData.Contacts.Contractor, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromPropertyContact(ABPair filter)
      {
         return ContactAB.GetValueFromPropertyContact(_estData.Contacts.PropertyContact, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromAgency(ABPair filter)
      {
         return ContactAB.GetValueFromCompany(_estData.Contacts.Agency, filter, _question, out _answer);
      }

      // ===============================================================================
      private ABStatus GetValueFromReportTotalsRestoredMaterial([NotNull] ABPair filter)
      {
         // Report totals answer only a last filter, and always from the root group's entry in the
         // group list.
         if (filter.Next != null)
            return ABStatus.NotHandled;

         // Verify the group exists.
         if (!_projAmounts.GroupList.TryGetValue(_estData.RootGrpID, out GroupInfo grpInfo) || grpInfo == null)
            return ABStatus.NotFound;
         // Room and group totals of the root group are merged by the combined handler.
         return GetValueFromCombinedRestoredMaterial(filter, grpInfo);
      }

      // ===============================================================================
      private ABStatus GetValueFromRestoredMaterial([NotNull] ABPair filter, [NotNull] RestoredMaterialList materials)
      {
         if (filter.Next != null)
            return ABStatus.NotHandled;

         // Verify the Restored Material exists.
         int matID = filter.Answer.GetInt();
         // The material ID is used as a position in Values; IDs at or beyond Count report
         // NotFound.
         if (matID >= materials.Count)
            return ABStatus.NotFound;
         RestoredMaterialInfo matInfo = materials.Values[matID];
         switch (QuestionID)
         {
            case ABID.DESC:   // 61
               // The description comes from the material type, not from the entry itself.
               _answer = RestoredMaterialDoc.GetDescriptionsFromType(matInfo.MaterialType);
               break;
            case ABID.EXTRACTED: // 645
               _answer = matInfo.QtyExtracted;
               break;
            case ABID.RESTORED:  // 644
               _answer = matInfo.QtyRestored;
               break;
            case ABID.PERCENT:  // 979
               // The per-list percentage is computed by the entry; the combined handler below
               // recomputes it from summed quantities instead.
               _answer = matInfo.GetPercentRestored();
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }

      // ===============================================================================
      private ABStatus GetValueFromCombinedRestoredMaterial([NotNull] ABPair filter, [NotNull] GroupInfo grpInfo)
      {
         // Get the selected data from the room totals.
         ABStatus status = GetValueFromRestoredMaterial(filter, grpInfo.RoomTotals.RestoredMaterials);
         // When the room totals cannot answer, the result comes entirely from the group totals,
         // including their status.
         if (status != ABStatus.OK)
            return GetValueFromRestoredMaterial(filter, grpInfo.GroupTotals.RestoredMaterials);

         // The original room total value.
         object room = _answer;

         // Get data from group totals.
         status = GetValueFromRestoredMaterial(filter, grpInfo.GroupTotals.RestoredMaterials);
         // The second lookup writes to the same _answer field, so the saved room answer is put
         // back and still reported as OK.
         if (status != ABStatus.OK)
         {
            _answer = room;
            return ABStatus.OK;
         }

         // Only numeric answers are merged; for non-double answers such as DESC, the group-total
         // value from the second lookup is kept.
         if (room is double)
         {
            // A percentage cannot be added, so it is recomputed from the summed quantities: room 4
            // restored of 10 and group 6 of 30 give 10 of 40, which is 25, whereas adding 40 and
            // 20 would give 60. Other numeric answers are simply summed.
            if (QuestionID == ABID.PERCENT)
            {
               int matID = filter.Answer.GetInt();

               // Extract stats from original room restored material.
               RestoredMaterialInfo matInfo = grpInfo.RoomTotals.RestoredMaterials.Values[matID];
               double qtyExtracted = matInfo.QtyExtracted;
               double qtyRestored = matInfo.QtyRestored;

               // Add those same stats from the grand totals restored materials.
               matInfo = grpInfo.GroupTotals.RestoredMaterials.Values[matID];
               qtyExtracted += matInfo.QtyExtracted;
               qtyRestored += matInfo.QtyRestored;

               // Zero extracted quantity yields 0.0 rather than dividing by zero.
               _answer = SysMath.CompareDoubles(qtyExtracted, 0.0) == 0 ? 0.0 : qtyRestored / qtyExtracted * 100.0;
            }
            else
               _answer = (double)_answer + (double)room;
         }

         return ABStatus.OK;
      }

      // ===============================================================================
      private ABStatus GetValueFromLabBrdTax(int cmpID, [NotNull] ABPair filter)
      {
         // Only a last filter is answered, and the component ID must resolve to a component in the
         // estimate.
         if (filter.Next != null)
            return ABStatus.NotHandled;

         // Verify the number of the component.
         if (!_estData.Get(cmpID, out ComponentDoc c))
            return ABStatus.NotFound;


         // A wildcard asks for the component's accumulated burden rate, scaled by 100, so 0.15 is
         // reported as 15.
         if (filter.Answer.AllAnswers)
         {
            switch (QuestionID)
            {
               case ABID.GroupsBurdenRate: // 166
                  _answer = c.BurdenTaxes.AccumulatedRate * 100.0;
                  break;
               default:
                  return ABStatus.NotHandled;
            }
         }
         else if (filter.Answer.Answer is string)
         {
            // answer is a string, description
            var name = (string)filter.Answer.Answer;
            // A string answer names one burden tax: IDC echoes the name back, and GroupsRate looks
            // the tax up by that name, reporting NotFound if it is missing.
            switch (QuestionID)
            {
               case ABID.IDC:          // 140
                  _answer = name;
                  break;
               case ABID.GroupsRate:   // 166
                  var bts = c.BurdenTaxes;
                  if (!bts.Get(name, out BurdenTaxDoc bt))
                     return ABStatus.NotFound;
                  _answer = bt.Percent;
                  break;
               default:
                  return ABStatus.NotHandled;
            }
         }
         else  // LBTtid is an integer
            return ABStatus.InvalidAnswer;
         // An answer that is neither a wildcard nor a string was already rejected as InvalidAnswer
         // above.
         return ABStatus.OK;
      }

      // ===============================================================================
      private ABStatus GetValueFromSalesTax([NotNull] ABPair filter)
      {
         if (filter.Answer.AllAnswers)
            return ABStatus.WildcardNotSupported;

         // answer is an integer, Array Index
         int taxID = Convert.ToInt32(filter.Answer.Answer);
         SalesTaxesDoc sts = _estData.SalesTaxes;
         SalesTaxDoc st = sts[taxID];
         if (st == null)
            return ABStatus.NotFound;

         ABPair next = filter.Next;
         // When this is the last filter, each case returns directly; otherwise the next filter may
         // open a tax exception of this tax.
         if (next == null)
         {
            switch (QuestionID)
            {
               case ABID.IDC: // 140
                  string s = Translator.SalesTaxDescToDisplay(st.Type);
                  _answer = s;
                  return ABStatus.OK;
               case ABID.SalesTaxBase: // 12
                  string s1 = Translator.SalesTaxBaseToDisplay(st.Base);
                  _answer = s1;
                  return ABStatus.OK;
               case ABID.IS_MATERIAL_ONLY:  // 1485
                  _answer = st.IsMaterialOnlyTax();
                  return ABStatus.OK;
               case ABID.RATE: // 166
                  _answer = st.Rate;
                  return ABStatus.OK;
               case ABID.SalesTaxTaxOP:   // 201
                  _answer = st.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax;  // 201
                  return ABStatus.OK;
               case ABID.SalesTaxOPTax:   // 264
                  _answer = st.TaxOP == SalesTaxDoc.TaxOPType.TaxOnOP;  // 264
                  return ABStatus.OK;
               case ABID.SalesTaxMMTax:   // 205
                  // The label depends on the order of tax and the other charge and on
                  // _useMarginMarkup, which picks the margin/markup wording over the standard one.
                  if (st.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax)
                     _answer = _useMarginMarkup ? RS.PLD_TAX_MM : RS.PLD_TAX_OP;
                  else if (st.TaxOP == SalesTaxDoc.TaxOPType.TaxOnOP)
                     _answer = _useMarginMarkup ? RS.PLD_MM_ON_TAX : RS.PLD_OP_TAX;
                  else
                     _answer = RS.PLD_NEITHER;
                  return ABStatus.OK;
               case ABID.SalesTaxTaxMethod:  // 926
                  // Numeric code for the same setting: OPOnTax gives 1, TaxOnOP gives 2, anything
                  // else gives 0.
                  if (st.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax)
                     _answer = 1;
                  else if (st.TaxOP == SalesTaxDoc.TaxOPType.TaxOnOP)
                     _answer = 2;
                  else // TaxAndOP == SalesItemDoc.TAX_NOTAPPLY
                     _answer = 0;
                  return ABStatus.OK;
               case ABID.RESULT:  // 181
                  _answer = st.Result;
                  return ABStatus.OK;
               case ABID.SalesTaxDescAndPercent:
                  // Combines the display description and the rate into one resource-formatted
                  // string.
                  _answer = RS.CMB_TAX_DESC_AND_PCT(Translator.SalesTaxDescToDisplay(st.Type), st.Rate);
                  return ABStatus.OK;
               default:
                  return ABStatus.NotHandled;
            }
         }
         if (next.Question.QuestionID == 2310)   // Tax Exception
            return GetValueFromTaxException(next, st);
         return ABStatus.NotHandled;
      }

      /// <summary>
      /// Answers questions about one exception of the sales tax chosen by the previous filter; only
      /// a last filter is handled.
      /// </summary>
      ABStatus GetValueFromTaxException([NotNull] ABPair filter, [NotNull] SalesTaxDoc tax)
      {
         if (filter.Next != null)
            return ABStatus.NotHandled;

         // answer is an integer, Array Index
         int exceptID = filter.Answer.GetInt();
         // The answer is used as an index into the tax's exceptions, and an empty slot reports
         // NotFound.
         ExceptionDoc exc = tax.Exceptions[exceptID];
         if (exc == null)
            return ABStatus.NotFound;

         switch (QuestionID)
         {
            case ABID.IDC:
               _answer = exc.ExceptionName;
               break;
            case ABID.SalesTaxExceptionTaxable: // 120
               // The Taxable and PortionTaxable enums are returned as their integer values for
               // numeric report fields.
               _answer = (int)exc.Taxable;
               break;
            case ABID.SalesTaxExceptionAmount: // 270
               _answer = exc.Amount;
               break;
            case ABID.SalesTaxExceptionExcessOnly: // 392
               _answer = (int)exc.PortionTaxable;
               break;
            case ABID.SalesTaxExceptionTaxableOnlyIf: // 2292
               // The text form maps the taxable setting to a resource string, and only the
               // conditional case builds a formatted sentence.
               switch (exc.Taxable)
               {
                  case ExceptionDoc.TaxableType.NotTaxable:
                     _answer = RS.NOT_TAXABLE;
                     break;
                  case ExceptionDoc.TaxableType.Taxable:
                     _answer = RS.PLD_TAXABLE;
                     break;
                  case ExceptionDoc.TaxableType.TaxableOnlyIf:
                     _answer = GetFormattedTaxableOnlyIfAttributes(exc);
                     break;
               }
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }

      [NotNull]
      internal static string GetFormattedTaxableOnlyIfAttributes([NotNull] ExceptionDoc exception)
      {
         // The amount is formatted with the "C" currency format of the current culture (100
         // becomes "$100.00" under en-US), and the wording switches between excess-only and full
         // portion.
         return RS.TAXABLE_ONLY_IF_GREATER_THAN(exception.Amount.ToString("C"), exception.PortionTaxable == ExceptionDoc.PortionTaxableType.OnlyAmountInExcess ? RS.ST_EXCESS : RS.ST_FULL);
      }

      // ===============================================================================
      public bool GetImageGroupingPath(ProjImageDoc image, out string path)
      {
         // The path stays empty when neither lookup matches; personal groupings are checked first,
         // so they win if both could match.
         path = "";
         if (IsPersonalGrouping(image, out PersonalGroupingDoc pgDoc))
         {
            path = pgDoc.FullPath;
            return true;
         }
         if (IsEstimateGrouping(image, out GroupingDoc doc))
         {
            path = doc.FullPath;
            return true;
         }
         return false;
      }

      // ===============================================================================
      public bool IsPersonalGrouping(ProjImageDoc image, out PersonalGroupingDoc groupingDoc)
      {
         // FilterID must be longer than the prefix, start with it, and end in an integer, e.g. the
         // prefix followed by "12" looks up grouping 12 in the estimate data.
         int     prefix = PersonalGroupingDoc.IDPrefix.Length;
         // groupingDoc is set to null first so the out parameter is assigned even when the chain
         // stops early.
         groupingDoc = null;

         return image != null &&
                !string.IsNullOrEmpty(image.FilterID) && 
                image.FilterID.Length > prefix && 
                image.FilterID.Substring(0, prefix) == PersonalGroupingDoc.IDPrefix && 
                int.TryParse(image.FilterID.Substring(prefix), out int id) &&
                EstData.Get(id, out groupingDoc);
      }

      // ===============================================================================
      public bool IsEstimateGrouping(ProjImageDoc image, out GroupingDoc groupingDoc)
      {
         // Same parsing rules as the personal grouping check, but with the estimate GroupingDoc
         // prefix and document type.
         int prefix = GroupingDoc.IDPrefix.Length;
         groupingDoc = null;

         return image != null &&
                !string.IsNullOrEmpty(image.FilterID) &&
                image.FilterID.Length > prefix &&
                image.FilterID.Substring(0, prefix) == GroupingDoc.IDPrefix && 
                int.TryParse(image.FilterID.Substring(prefix), out int id) &&
                EstData.Get(id, out groupingDoc);
      }
   }
}
