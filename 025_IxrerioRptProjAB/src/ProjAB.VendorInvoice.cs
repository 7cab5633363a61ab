#region Using directives

using System;
using Core.Sys;
using Core.Data;
using Core.Rpt.Data;
using Core.Data.ThirdPartyApps;

using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.ContactAB;

#endregion // using directives

namespace Ixrerio.Rpt.ProjAB {
   /// <summary>
   /// Report generation for projects
   /// </summary>
   public partial class ProjAB : AnswerBase, IEstDataAB {

      #region getValue methods

      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromVendorInvoice([NotNull] ABPair filter) {
         if(filter.Question.QuestionID != (int)ABID.ProjVendorInvoiceID) {
            return ABStatus.NotHandled;
         }

         string invoiceGUID = filter.Answer.GetString();
         // The vendor invoice is loaded into _cachedVInvDoc here, keyed by the GUID answer. Every
         // branch below reads that cached document, and so do the nested GetValueFrom methods,
         // which take no document argument. This call must therefore stay ahead of both switches.
         CheckCachedVendorInvDoc(invoiceGUID);

         // No more Pairs after this?
         if(filter.Next == null){
            switch(QuestionID) {
               case ABID.INVOICE_DT:                      // Invoice Date
                  _answer = _cachedVInvDoc.InvoiceDate;
                  return ABStatus.OK;
               case ABID.DT_CREATE:              // Invoice Creation Date
                  _answer = _cachedVInvDoc.InvoiceCreationDate;
                  return ABStatus.OK;
               case ABID.SUPPLEMENT:             // Supplement Of
                  _answer = _cachedVInvDoc.SupplementOf;
                  return ABStatus.OK;
               case ABID.COMPANY:               // Vendor Company
                  _answer = _cachedVInvDoc.VendorCompany;
                  return ABStatus.OK;
               case ABID.STORM_NUM:                      // Storm Number
                  _answer = _cachedVInvDoc.StormNumber;
                  return ABStatus.OK;
               case ABID.POLICY_TYPE:                       // Policy Type
                  _answer = _cachedVInvDoc.PolicyType;
                  return ABStatus.OK;
               case ABID.ADJUSTER_NUMBER:         // Adjuster ID
                  _answer = _cachedVInvDoc.AdjusterID;
                  return ABStatus.OK;
               case ABID.ADJUSTER:                  // Adjuster Name
                  _answer = _cachedVInvDoc.AdjusterName;
                  return ABStatus.OK;
               case ABID.GROSS:                      // Gross Loss
                  _answer = _cachedVInvDoc.GrossLoss;
                  return ABStatus.OK;
               case ABID.ADJ_FEE_TYPE:                          // Adjustment Fee Type
                  _answer = _cachedVInvDoc.AdjustmentFeeType;
                  return ABStatus.OK;
               case ABID.ADJUSTMENT:        // Adjustment Fee Amount
                  _answer = _cachedVInvDoc.AdjustmentFeeAmount;
                  return ABStatus.OK;
               case ABID.ADDONS:                       // Service Fee
                  // Service Fee reports only the add-on subtotal. Administrative fees are reported
                  // separately under ProjAdminFee.
                  _answer = _cachedVInvDoc.ServiceFees.GetAddonsSubtotal();
                  return ABStatus.OK;
               case ABID.VENDOR_SERVICE_FEES:                         // Administrative Fee
                  _answer = _cachedVInvDoc.ServiceFees.GetAdminFeesSubtotal();
                  return ABStatus.OK;
               case ABID.ProjDailyRate:                        // Daily Rate
                  _answer = _cachedVInvDoc.DailyRate;
                  return ABStatus.OK;
               case ABID.TOTAL:              // Final Rate
                  // Final Rate is the sum of the adjustment fee, the add-on subtotal, the extra
                  // mileage charge and the admin fee subtotal. Each part is rounded to 2 places
                  // before it is added, so the total matches the rounded figures printed on the
                  // invoice. For example, 100.004 + 25.126 + (12 x 0.555 = 6.66) + 10.00 becomes
                  // 100.00 + 25.13 + 6.66 + 10.00 = 141.79. The daily rate is not part of this
                  // sum.
                  double dFinalRate = SysMath.Round(_cachedVInvDoc.AdjustmentFeeAmount, 2);
                  dFinalRate += SysMath.Round(_cachedVInvDoc.ServiceFees.GetAddonsSubtotal(), 2);
                  // Extra mileage is computed here as quantity times price, not read from a stored
                  // total. It is added on its own, separate from GetAddonsSubtotal.
                  dFinalRate += SysMath.Round(_cachedVInvDoc.ServiceFees.ExtraMileageQty * _cachedVInvDoc.ServiceFees.ExtraMileagePrice, 2);
                  dFinalRate += SysMath.Round(_cachedVInvDoc.ServiceFees.GetAdminFeesSubtotal(), 2);
                  _answer = dFinalRate;
                  return ABStatus.OK;
               case ABID.DT_VIEWED:      // Last Viewed Date
                  _answer = _cachedVInvDoc.LastViewedDate;
                  return ABStatus.OK;
               default:
                  return ABStatus.NotHandled;
            }
         }

         // The invoice pair has a further pair after it. That next pair's question picks the
         // sub-document, and the nested pair is handed on whole.
         switch((ABID)filter.Next.Question.QuestionID) {
            case ABID.ProjVIServiceFee:
               return GetValueFromServiceFee(filter.Next);
            case ABID.ProjClaimSummary:
               return GetValueFromClaimSummary(filter.Next);
            case ABID.ProjVendorInvoiceRoofItem:
               return GetValueFromRoof(filter.Next);
            default:
               return ABStatus.NotHandled;
         }
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromServiceFee([NotNull] ABPair filter) {
         // A service fee pair must be the last in the chain, so any further pair makes the
         // question invalid.
         if(filter.Next != null) {
            return ABStatus.NotHandled;
         }

         switch(QuestionID) {
            case ABID.QTY:		// Quantity
               // The answer ID names the fee row. Quantity-based rows are keyed by their Qty IDs,
               // and flat fees by their Fee IDs. The quantity, unit price and extended price
               // lookups all share these same keys.
               return GetValueFromServiceFeeQty((ABID)filter.Answer.AnswerID);
            case ABID.IS_CHECKED:				// Checked
               // Only flat fees answer Checked, with the bool flag. Quantity-based rows return
               // QuestionInvalid here.
               return GetValueFromServiceFeeChecked((ABID)filter.Answer.AnswerID);
            case ABID.UNIT_PRICE:			// Rate
               return GetValueFromServiceFeeUnitPrice((ABID)filter.Answer.AnswerID);
            case ABID.EXT_PRICE:			// Price
               return GetValueFromServiceFeeExtPrice((ABID)filter.Answer.AnswerID);
            default:
               return ABStatus.NotHandled;
         }
      }


      /// <summary>
      /// Get the value from a service fee quantity AB ID
      /// </summary>
      /// <param name="fee">AB ID of the fee item</param>
      /// <returns>Status of getting the value</returns>
      ABStatus GetValueFromServiceFeeQty(ABID fee) {
         switch(fee){
            case ABID.ADDL_MULT_STORIES:
               _answer = _cachedVInvDoc.ServiceFees.AddlMultipleStoryChargeQty;
               break;
            case ABID.RESIDENTIAL:
               _answer = _cachedVInvDoc.ServiceFees.ResOutBldgInspectionQty;
               break;
            case ABID.MILES:
               _answer = _cachedVInvDoc.ServiceFees.ExtraMileageQty;
               break;
            case ABID.WOOD:
               _answer = _cachedVInvDoc.ServiceFees.WoodRoofInspectionQty;
               break;
            case ABID.MULT_STORIES:
               _answer = _cachedVInvDoc.ServiceFees.MultipleStoryChargeQty;
               break;
            case ABID.STEEP:
               _answer = _cachedVInvDoc.ServiceFees.SteepChargeQty;
               break;
            case ABID.INTERIOR:
               _answer = _cachedVInvDoc.ServiceFees.InteriorDamageQty;
               break;
            case ABID.ADDL_STEEP:
               _answer = _cachedVInvDoc.ServiceFees.AddlSteepChargeQty;
               break;
            case ABID.FARM:
               _answer = _cachedVInvDoc.ServiceFees.FarmOutBldgInspectionQty;
               break;
            case ABID.MULT_FARM:
               _answer = _cachedVInvDoc.ServiceFees.MultFarmsteadLocationQty;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }


      /// <summary>
      /// Get the value from a service fee checked AB ID
      /// </summary>
      /// <param name="fee">AB ID of the fee item</param>
      /// <returns>Status of getting the value</returns>
      ABStatus GetValueFromServiceFeeChecked(ABID fee) {
         switch(fee){
            case ABID.SITE_MANAGED:
               _answer = _cachedVInvDoc.ServiceFees.SiteManagedAdminFee;
               break;
            case ABID.REMOTE_MANAGED:
               _answer = _cachedVInvDoc.ServiceFees.RemoteManagedAdminFee;
               break;
            case ABID.UPLOAD:
               _answer = _cachedVInvDoc.ServiceFees.JalterelUploadFee;
               break;
            case ABID.DENIAL:
               _answer = _cachedVInvDoc.ServiceFees.DenialLetterFee;
               break;
            case ABID.MISC:
               _answer = _cachedVInvDoc.ServiceFees.MiscFee;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }


      /// <summary>
      /// Get the value from a service fee unit price AB ID
      /// </summary>
      /// <param name="fee">AB ID of the fee item</param>
      /// <returns>Status of getting the value</returns>
      ABStatus GetValueFromServiceFeeUnitPrice(ABID  fee) {
         switch(fee){
            case ABID.ADDL_MULT_STORIES:
               _answer = _cachedVInvDoc.ServiceFees.AddlMultipleStoryChargePrice;
               break;
            case ABID.RESIDENTIAL:
               _answer = _cachedVInvDoc.ServiceFees.ResOutBldgInspectionPrice;
               break;
            case ABID.MILES:
               _answer = _cachedVInvDoc.ServiceFees.ExtraMileagePrice;
               break;
            case ABID.WOOD:
               _answer = _cachedVInvDoc.ServiceFees.WoodRoofInspectionPrice;
               break;
            case ABID.MULT_STORIES:
               _answer = _cachedVInvDoc.ServiceFees.MultipleStoryChargePrice;
               break;
            case ABID.STEEP:
               _answer = _cachedVInvDoc.ServiceFees.SteepChargePrice;
               break;
            case ABID.INTERIOR:
               _answer = _cachedVInvDoc.ServiceFees.InteriorDamagePrice;
               break;
            case ABID.ADDL_STEEP:
               _answer = _cachedVInvDoc.ServiceFees.AddlSteepChargePrice;
               break;
            case ABID.FARM:
               _answer = _cachedVInvDoc.ServiceFees.FarmOutBldgInspectionPrice;
               break;
            case ABID.MULT_FARM:
               _answer = _cachedVInvDoc.ServiceFees.MultFarmsteadLocationPrice;
               break;
            case ABID.SITE_MANAGED:
               _answer = _cachedVInvDoc.ServiceFees.SiteManagedAdminFeePrice;
               break;
            case ABID.REMOTE_MANAGED:
               _answer = _cachedVInvDoc.ServiceFees.RemoteManagedAdminFeePrice;
               break;
            case ABID.UPLOAD:
               _answer = _cachedVInvDoc.ServiceFees.JalterelUploadFeePrice;
               break;
            case ABID.DENIAL:
               _answer = _cachedVInvDoc.ServiceFees.DenialLetterFeePrice;
               break;
            case ABID.MISC:
               _answer = _cachedVInvDoc.ServiceFees.MiscPrice;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }


      /// <summary>
      /// Get the value from a service fee extended price AB ID
      /// </summary>
      /// <param name="fee">AB ID of the fee item</param>
      /// <returns>Status of getting the value</returns>
      ABStatus GetValueFromServiceFeeExtPrice(ABID  fee) {
         // sFees is a local shorthand for _cachedVInvDoc.ServiceFees, so each case below reads the
         // same fee document.
         ServiceFeesDoc		sFees = _cachedVInvDoc.ServiceFees;
         switch(fee){
            case ABID.ADDL_MULT_STORIES:
               // For a quantity-based row, the extended price is quantity times unit price, with
               // no rounding. For example, 3 x 45.5 = 136.5, and a quantity of 0 gives 0.
               _answer = sFees.AddlMultipleStoryChargeQty * sFees.AddlMultipleStoryChargePrice;
               break;
            case ABID.RESIDENTIAL:
               _answer = sFees.ResOutBldgInspectionQty * sFees.ResOutBldgInspectionPrice;
               break;
            case ABID.MILES:
               _answer = sFees.ExtraMileageQty * sFees.ExtraMileagePrice;
               break;
            case ABID.WOOD:
               _answer = sFees.WoodRoofInspectionQty * sFees.WoodRoofInspectionPrice;
               break;
            case ABID.MULT_STORIES:
               _answer = sFees.MultipleStoryChargeQty * sFees.MultipleStoryChargePrice;
               break;
            case ABID.STEEP:
               _answer = sFees.SteepChargeQty * sFees.SteepChargePrice;
               break;
            case ABID.INTERIOR:
               _answer = sFees.InteriorDamageQty * sFees.InteriorDamagePrice;
               break;
            case ABID.ADDL_STEEP:
               _answer = sFees.AddlSteepChargeQty * sFees.AddlSteepChargePrice;
               break;
            case ABID.FARM:
               _answer = sFees.FarmOutBldgInspectionQty * sFees.FarmOutBldgInspectionPrice;
               break;
            case ABID.MULT_FARM:
               _answer = sFees.MultFarmsteadLocationQty * sFees.MultFarmsteadLocationPrice;
               break;
            case ABID.SITE_MANAGED:
               // A flat fee counts toward the extended price only when its box is checked;
               // otherwise the price is 0. The unit price lookup returns the price whether or not
               // the box is checked.
               _answer = sFees.SiteManagedAdminFee ? sFees.SiteManagedAdminFeePrice : 0;
               break;
            case ABID.REMOTE_MANAGED:
               _answer = sFees.RemoteManagedAdminFee ? sFees.RemoteManagedAdminFeePrice : 0;
               break;
            case ABID.UPLOAD:
               _answer = sFees.JalterelUploadFee ? sFees.JalterelUploadFeePrice : 0;
               break;
            case ABID.DENIAL:
               _answer = sFees.DenialLetterFee ? sFees.DenialLetterFeePrice : 0;
               break;
            case ABID.MISC:
               _answer = sFees.MiscFee ? sFees.MiscPrice : 0;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromClaimSummary([NotNull] ABPair filter) {
         // No more Pairs after this?
         if(filter.Next == null){
            switch(QuestionID){
               case ABID.DRAFT:                // Draft Request
                  _answer = _cachedVInvDoc.ClaimSummary.DraftRequest;
                  break;
               case ABID.PAYEE:             // Additional Payee
                  _answer = _cachedVInvDoc.ClaimSummary.AdditionalPayee;
                  break;
               case ABID.TYPE:                 // Letter Type
                  _answer = _cachedVInvDoc.ClaimSummary.Notes.LetterType;
                  break;
               case ABID.LIEN:                  // Lien Holder
                  _answer = _cachedVInvDoc.ClaimSummary.LienHolder;
                  break;
               case ABID.ADDITIONAL:                 // 2nd Lien Holder
                  _answer = _cachedVInvDoc.ClaimSummary.SecondLienHolder;
                  break;
               case ABID.ProjVIProjACV:                     // ACV Total
                  _answer = _cachedVInvDoc.ClaimSummary.ClaimSummaryDetails.GetACVTotal();
                  break;
               case ABID.FOOD:         // Food Loss Only
                  _answer = _cachedVInvDoc.ClaimSummary.FoodLossOnlyClaim;
                  break;
               case ABID.LETTER:           // Notes
                  _answer = _cachedVInvDoc.ClaimSummary.Notes.RTFData;
                  break;
               case ABID.NOTES:     // Detail Notes
                  _answer = _cachedVInvDoc.ClaimSummary.DetailNotes;
                  break;
               case ABID.RISK_REVIEW_NOTES:          // Risk Review Comments
                  _answer = _cachedVInvDoc.ClaimSummary.RiskReviewComments;
                  break;
               case ABID.RISK:      // Risk Review
                  // The document stores negative flags (NoRiskReview, NoSubrogation, NoSalvage).
                  // The answer is inverted, so true means the item was processed.
                  _answer = !_cachedVInvDoc.ClaimSummary.NoRiskReview;
                  break;
               case ABID.SUBROGATION:     // Subrogation Processed
                  _answer = !_cachedVInvDoc.ClaimSummary.NoSubrogation;
                  break;
               case ABID.SALVAGE:         // Salvage Processed
                  _answer = !_cachedVInvDoc.ClaimSummary.NoSalvage;
                  break;
               case ABID.SUPPLEMENT:          // Supplement Estimate
                  _answer = _cachedVInvDoc.ClaimSummary.SupplementEstimate;
                  break;
               default:
                  return ABStatus.NotHandled;
            }
            return ABStatus.OK;
         }

         // A further pair selects a claim summary sub-document. For coverage details,
         // ProjVIClaimSummaryDetails is the selector.
         switch((ABID)filter.Next.Question.QuestionID){
            case ABID.RISK:
               return GetValueFromRiskReview(filter.Next);
            case ABID.SUBROGATION:
               return GetValueFromSubrogation(filter.Next);
            case ABID.SALVAGE:
               return GetValueFromSalvage(filter.Next);
            case ABID.ProjVIClaimSummaryDetails:
               return GetValueFromVICoverage(filter.Next);
            default:
               return ABStatus.NotHandled;
         }
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromRiskReview([NotNull] ABPair filter) {
         // Check all answers			
         if(filter.Answer.AllAnswers) {
            // A risk review needs one named category, so the all-answers form is rejected.
            return ABStatus.WildcardNotSupported;
         }

         // Get the coverage answer
         if((!(filter.Answer.Answer is string))) {
            return ABStatus.InvalidAnswerType;
         }
         string			category = filter.Answer.GetString();
         PropertyRiskCategoryDoc riskCat;
         // Boy, this sure makes you want to test for (null==)
         if(!_cachedVInvDoc.ClaimSummary.RiskReview.Get(category, out riskCat)||riskCat==null) {
            return ABStatus.NotFound;
         }

         // No more Pairs after this?
         if(filter.Next == null) {
            switch (base.QuestionID)
            {
               case ABID.ProjVIRiskCategory:						// Category/Item Name		
                  // The stored name is passed through GetDisplayRiskCatAndItem before it is shown.
                  _answer = ProjectDoc.GetDisplayRiskCatAndItem(riskCat.Name);
                  return ABStatus.OK;
               case ABID.ProjVIRiskCatHasData:					// Category Has Data
                  _answer = GetRiskCatHasData(riskCat);
                  return ABStatus.OK;
               default:
                  return ABStatus.NotHandled;
            }
         }

         // Get the item answer
         if(filter.Next.Question.QuestionID == (int)ABID.ITEM) {
            // Only an item pair may follow a category. Any other question after a category is
            // invalid.
            return GetValueFromRiskReviewItem(filter.Next, riskCat);         
         }

         return ABStatus.NotHandled;
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <param name="riskCat">Risk category where the item should be</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromRiskReviewItem([NotNull] ABPair filter, [NotNull] PropertyRiskCategoryDoc riskCat) {
         // More Pairs after this?
         if(filter.Next != null) {
            // An item pair must be last in the chain.
            return ABStatus.NotHandled;
         }

         // Get the item answer
         if(!(filter.Answer.Answer is string)) {
            return ABStatus.InvalidAnswerType;
         }
         string			itemName = filter.Answer.GetString();
         PropertyRiskDoc	riskItem;
         bool				isOtherItem = false;
         // A name not found in the category can still match the category's free-text "other"
         // entry.
         if(!riskCat.Get(itemName, out riskItem)) {
            if(itemName == riskCat.OtherText) {
               riskItem = new PropertyRiskDoc { Name = itemName, IsPresent = true };
               isOtherItem = true;
            }else{
               return ABStatus.NotFound;
            }
         }

         switch(QuestionID) {
            case ABID.ProjVIDepreciationItemDesc:			// Item Name
               // The "other" item name is user-entered text, so it is shown as is, without display
               // formatting.
               _answer = isOtherItem ? riskItem.Name : ProjectDoc.GetDisplayRiskCatAndItem(riskItem.Name);
               break;
            case ABID.IS_CHECKED:				// Present
               _answer = riskItem.IsPresent;
               break;
            case ABID.ProjVIRiskCatHasData:					// Category Has Data
               // This reports the state of the whole category, so it gives the same answer for
               // every item in it.
               _answer = GetRiskCatHasData(riskCat);
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromSubrogation([NotNull] ABPair filter) {
         // addressPair is only the next pair. It is dereferenced only after the null check below.
         ABPair		addressPair =filter.Next;

         // No more Pairs after this?
         if(filter.Next == null) {
            switch (base.QuestionID){
               case ABID.NAME:						// Subrogation Provider/Indep Adj	
                  _answer = _cachedVInvDoc.ClaimSummary.Subrogation.Name;
                  break;
               case ABID.EXPLANATION:        // Subrogation Notes	
                  _answer = _cachedVInvDoc.ClaimSummary.Subrogation.RTFData;
                  break;
               default:
                  return ABStatus.NotHandled;
            }
            return ABStatus.OK;
         }
         
         // Get the address
         if(addressPair.Question.QuestionID == (int)ABID.ContCompanyAddress) {
            VISubrogationDoc	subrogationDoc	= _cachedVInvDoc.ClaimSummary.Subrogation;
            // Address questions are handed to the shared contact answer code. The subrogation name
            // is passed along with the contact methods, and the answer is written through ref
            // _answer.
            return ContactAB.GetValueFromAddresses(subrogationDoc.Addresses,
               subrogationDoc.Name, subrogationDoc.ContactMethods, addressPair, _question,
               out _answer);
         }

         // Get the contact
         if(addressPair.Question.QuestionID == (int)ABID.ContCompanyVIContactInfo) {
            // Contact method questions are likewise handed to the shared contact code, which
            // writes through ref _answer.
            return ContactAB.GetValueFromContactMethods(
               _cachedVInvDoc.ClaimSummary.Subrogation.ContactMethods, addressPair, _question, out _answer);
         }

         return ABStatus.NotHandled;
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromVICoverage([NotNull] ABPair filter) {
      	// No more Pairs after this?
      	if(filter.Next != null){
      		// A coverage detail pair must be last in the chain.
      		return ABStatus.NotHandled;
      	}
      			
      	// Get the coverage answer
      	if(!(filter.Answer.Answer is int)){
      		// The coverage answer must be an int index, not a name.
      		return ABStatus.InvalidAnswerType;
      	}
      	int				cov = filter.Answer.GetInt();
      	VIClaimSummaryDetailDoc      details;
      	// When the index is out of range, GetNth returns false and the result is AnswerInvalid,
      	// not ItemNotFound.
      	if(!_cachedVInvDoc.ClaimSummary.ClaimSummaryDetails.GetNth(cov, out details)) {
      		return ABStatus.InvalidAnswer;
      	}

         switch(QuestionID){
            case ABID.ProjVIRiskType:                       // Coverage
               _answer = details.Coverage;
               break;
            case ABID.ProjVICoveragePeril:                  // Peril Code
               _answer = details.PerilCode;
               break;
            case ABID.ProjVIRC:                             // RC
               _answer = details.RC;
               break;
            case ABID.ProjVIDifferedPrice:                  // Deferred <-- Wha-wha?
               _answer = details.Deferred;
               break;
            case ABID.ProjVIRiskDeducible:                  // Deductible
               _answer = details.Deductible;
               break;
            case ABID.SALVAGE:            // Salvage
               _answer = details.Salvage;
               break;
            case ABID.ProjVISettlementACV:                  // ACV
               _answer = details.ACV;
               break;
            case ABID.ProjVIPayableToInsured:               // Pay To Insured
               _answer = details.PayToInsured;
               break;
            case ABID.LIEN:                     // Pay To Lien Holder
               _answer = details.PayToLienHolder;
               break;
            case ABID.DRAFT:                   // Draft/Hold
               _answer = details.DraftHold;
               break;
            default:
               return ABStatus.NotHandled;
         }
         return ABStatus.OK;
   	}


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromRoof([NotNull] ABPair filter) {
         // Get the answer
         if(!(filter.Answer.Answer is int)) {
            // The roof is selected by its int position in Roofs.
            return ABStatus.InvalidAnswerType;
         }
         int			roofNumber = filter.Answer.GetInt();
         VIRoofDoc      roofDoc;
         // A roof may be present at the index but null; this is treated the same as a bad index.
         if(!_cachedVInvDoc.Roofs.GetNth(roofNumber, out roofDoc) || roofDoc==null) {
            return ABStatus.InvalidAnswer;
         }
         // itemPair is read only after the null check below confirms a further pair exists.
         ABPair		itemPair =			filter.Next;

         // No more Pairs after this?
         if(filter.Next == null) {
            switch (base.QuestionID){
               case ABID.ProjVIRoofName:						// Name/Location		
                  _answer = roofDoc.RoofName;
                  break;
               case ABID.TYPE:					// Shingle Type
                  _answer = roofDoc.ShingleType;
                  break;
               case ABID.ProjVIDepreciationRoofPitch:		// Pitch
                  _answer = roofDoc.Pitch;
                  break;
               case ABID.SF:			// Total SF
                  _answer = roofDoc.RoofSlopes.TotalSquareFootage;
                  break;
               case ABID.TOTAL:			// Total Pct
                  // The total percent is computed from the slopes by GetTotalPercent, unlike total
                  // square footage, which is read straight from RoofSlopes.
                  _answer = roofDoc.RoofSlopes.GetTotalPercent();
                  break;
               case ABID.ProjVIWaste:                     // Waste
                  _answer = roofDoc.Waste;
                  break;
               case ABID.ProjVILayers:                    // Layers
                  _answer = roofDoc.Layers;
                  break;
               case ABID.ProjVIFelt:                      // Felt
                  _answer = roofDoc.Felt;
                  break;
               case ABID.ProjVIDripEdge:                  // Drip Edge
                  _answer = roofDoc.DripEdge;
                  break;
               case ABID.ProjVISpacedDecking:             // Spaced Decking
                  _answer = roofDoc.SpacedDecking;
                  break;
               case ABID.ProjVIHeightAllowance:             //Height Allowance
                  _answer = roofDoc.HeightAllowance;
                  break;
               case ABID.CompCodeProjPO:
                  // The roof index is zero-based, but its label is one-based, so roof 0 is
                  // reported as "1".
                  _answer = (roofNumber + 1).ToString();
                  break;
               default:
                  return ABStatus.NotHandled;
            }
            return ABStatus.OK;
         }
         
         switch((ABID)itemPair.Question.QuestionID){
            case ABID.ITEM:                   // Depreciation Schedule
               // Depreciation items and roof slopes are both resolved against this roof, so the
               // roof index answer applies to them as well.
               return GetValueFromRoofDeprItem(roofDoc, itemPair);
            case ABID.SLOPE:                     // Roof Slopes
               return GetValueFromRoofSlope(itemPair, roofDoc.RoofSlopes);
            default:
               return ABStatus.NotHandled;
         }
      }


      /// <summary>
      /// Get the value for a question
      /// </summary>
      /// <param name="roofDoc">The roof document</param>
      /// <param name="filter">The filter for the question</param>
      /// <returns>The status of the getting the value</returns>
      ABStatus GetValueFromRoofDeprItem([NotNull] VIRoofDoc roofDoc, [NotNull] ABPair filter) {
      	// No more Pairs after this?
      	if(filter.Next != null){
      		return ABStatus.NotHandled;
      	}
      					
      	// Check all answers			
      	if(filter.Answer.AllAnswers){
      		// A depreciation item needs one specific index, so the all-answers form is rejected.
      		return ABStatus.WildcardNotSupported;
      	}
      	
      	// Get the coverage answer
      	int		item;
      	if(filter.Answer.Answer is int){
      		item =  filter.Answer.GetInt();
      	}else{
      		return ABStatus.InvalidAnswerType;
      	}
      	VIDeprItemDoc   deprDoc;
      	// When the item index is past the end of DeprItems, the result is AnswerInvalid.
      	if(!roofDoc.DeprItems.GetNth(item, out deprDoc)){
      		return ABStatus.InvalidAnswer;
      	}

         switch(QuestionID){
            case ABID.ProjVIDepreciationItemDesc:  // Description
               _answer = deprDoc.Item;
               break;
            case ABID.ProjVIAge:                  // Age
               _answer = deprDoc.Age;
               break;
            case ABID.ProjVILife:                 // Useful Life
               _answer = deprDoc.LifeExp;
               break;
            case ABID.ADJUSTMENT:  // Aged Adj. Basis
               // Aged Adj. Basis is answered as formatted text from GetDeprAdjBasisText, not as a
               // number.
               _answer = deprDoc.GetDeprAdjBasisText();
               break;
            case ABID.ProjVendorInvoiceFinalPrice:// Final Deprec %
               _answer = deprDoc.FinalDeprPct;
               break;
            case ABID.ProjVIRoofDepreciationRDFPercent:  // RDF %
               _answer = deprDoc.RDF;
               break;
            default:
               return ABStatus.NotHandled;
         }
      	return ABStatus.OK;
      }

      #endregion // getValue methods
   }
}
