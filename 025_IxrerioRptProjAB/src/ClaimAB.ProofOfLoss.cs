/*
 * Resolves report abstract questions against claim documents. Each handler switches on the shared
 * _question's QuestionID, writes the value into the shared _answer field and returns OK, or
 * returns NotHandled when it has no case for that ID. Layered document types are answered by
 * chaining: the EvvezoACV handler falls through to the ACV handler, that one falls through to the
 * general proof-of-loss handler, and GenACV also falls through to ACV. A filter whose Next is set
 * is routed to a sub-document chosen by the next filter's question ID, as in the combined proof of
 * loss with its RCV, ACV and ICC parts. Several handlers refuse wildcard filters, and the combined
 * RCV and ACV handlers refresh the loss recap before answering.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using ClaimDoc = Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ClaimAB
	{
		#region GetValueFromPreliminaryRptProgram

		/// <summary>
		/// Answers from the preliminary report's program choice and looks at no filter. The Yes and
		/// No questions become booleans, so a program that is neither Rcv nor Acv answers false to
		/// both.
		/// </summary>
		ABStatus GetValueFromPreliminaryRptProgram([NotNull] ClaimDoc.PreliminaryRptDoc doc)
		{
			switch (_question.QuestionID)
			{
				case (int)ABID.PreliminaryRpt_Program:        _answer = doc.Program;                                     return ABStatus.OK;
				case (int)ABID.PreliminaryRpt_Yes:            _answer = doc.Program == ClaimDoc.ProgramEnum.Rcv;        return ABStatus.OK;
				case (int)ABID.PreliminaryRpt_No:             _answer = doc.Program == ClaimDoc.ProgramEnum.Acv;        return ABStatus.OK;
				default:                                      return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Maps the coverage-verified-from choice onto one raw value and three booleans, each
		/// comparing against a different source; for example Application gives IsApplication true
		/// and the other two false. The InsuredAgainst and PrintNFIPToBePrinted IDs mean something
		/// different here from their use in the proof-of-loss handlers, where they read other
		/// fields.
		/// </summary>
		ABStatus GetValueFromPreliminaryRptVerified([NotNull] ClaimDoc.PreliminaryRptDoc doc)
		{
			switch (_question.QuestionID)
			{
				case (int)ABID.PreliminaryRpt_VerifiedFrom:   _answer = doc.CoverageVerifiedFrom;                         return ABStatus.OK;
				case (int)ABID.PrintNFIPToBePrinted:          _answer = doc.CoverageVerifiedFrom == ClaimDoc.VerifiedFromEnum.Policy;
																																return ABStatus.OK;
				case (int)ABID.PreliminaryRpt_IsApplication:  _answer = doc.CoverageVerifiedFrom == ClaimDoc.VerifiedFromEnum.Application;
																																return ABStatus.OK;
				case (int)ABID.InsuredAgainst:                _answer = doc.CoverageVerifiedFrom == ClaimDoc.VerifiedFromEnum.Rental;
																																return ABStatus.OK;
				default:                                      return ABStatus.NotHandled;
			}
		}

		#endregion

		#region POL (Proof Of Loss) abstract questions

		/// <summary>
		/// Base of the proof-of-loss chain that the ACV, GenACV and combined handlers fall back to.
		/// It answers only when the filter is the last in its chain; a filter with Next set yields
		/// NotHandled here, since this document has no sub-documents to route to.
		/// </summary>
		ABStatus GetValueFromProofOfLoss([NotNull] ClaimDoc.ProofOfLossDoc doc, [NotNull] ABPair filter)
		{
			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					case (int)ABID.InsuredAgainst:          _answer = doc.InsuredAgainst;                                   return ABStatus.OK;
					// A null or empty disclaimer on the document falls back to the project
					// default, so a blank field takes the default text.
					case (int)ABID.DISCLAIMER:              _answer = string.IsNullOrEmpty(doc.Disclaimer)? _estData.Xm8State.ProjDefaults.Disclaimer
																									: doc.Disclaimer;       return ABStatus.OK;
					case (int)ABID.POLPartialAmount:        _answer = doc.PartialAmount;                                    return ABStatus.OK;
					case (int)ABID.CAUSE_LOSS:
							var causeOfLoss = doc.CauseOfLoss;
							// Cause of loss falls back in two steps: first the document's own
							// text, then the coverage loss info's cause. When that cause equals
							// RS.OTHER, the free-text OtherCause is used instead.
							if (string.IsNullOrEmpty(causeOfLoss))
							{
								causeOfLoss = _estData.Adm.CoverageLossInfo.CauseOfLoss;
								if (causeOfLoss == RS.OTHER)
									causeOfLoss = _estData.Adm.CoverageLossInfo.OtherCause;
							}
							_answer = causeOfLoss;
							return ABStatus.OK;
					case (int)ABID.POLPartialProof:         _answer = doc.PartialProof;                                     return ABStatus.OK;
					// For FEMA flood estimates the interests come from the client's list rather
					// than the document, so doc.Interests is ignored in that case.
					case (int)ABID.Interests:               _answer = _estData.Info.IsFemaFlood? _estData.Client.GetInterestsList(true)
																									: doc.Interests;        return ABStatus.OK;
					case (int)ABID.COMMENTS:                _answer = doc.Comments;                                         return ABStatus.OK;
					// The answer is the occupancy text, not a boolean. When the document leaves it
					// empty, the text is derived from the preliminary report's building occupancy
					// enum through the flood form converter.
					case (int)ABID.IsResidential:           var occupancy = doc.Occupancy;
																	if (string.IsNullOrEmpty(occupancy))
																		FloodFormUtils.OccupancyEnumToString(_estData.ClaimInfo.PreliminaryRpt.Building.Occupancy, out occupancy);
															_answer = occupancy;                                            return ABStatus.OK;
					case (int)ABID.WhomPaying:           _answer = doc.ToWhom;                                           return ABStatus.OK;
				}
			}
			return ABStatus.NotHandled;
		}

		#endregion

		#region ACV (Actual Cash Value) POL abstract questions

		/// <summary>
		/// Adds the ACV amounts on top of the base proof of loss. IDs not in the switch go on to
		/// GetValueFromProofOfLoss with the same document and filter, so an ACV document answers
		/// every base question too. Wildcard filters are not rejected here.
		/// </summary>
		ABStatus GetValueFromACVProofOfLoss([NotNull] ClaimDoc.ACVProofOfLossDoc doc, [NotNull] ABPair filter)
		{
			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					case (int)ABID.ContentsAmount:   _answer = doc.ContentsAmount;                               return ABStatus.OK;
					case (int)ABID.BuildingAmount:   _answer = doc.BuildingAmount;                               return ABStatus.OK;
					case (int)ABID.BLANKET:          _answer = doc.Blanket;                                      return ABStatus.OK;
					case (int)ABID.BlanketAmount:    _answer = doc.BlanketAmount;                                return ABStatus.OK;
					case (int)ABID.POLCoverageAmt:   _answer = doc.CoverageAmt;                                  return ABStatus.OK;
				}

				// ... continue with bottom classes' code
				return GetValueFromProofOfLoss(doc, filter);
			}
			return ABStatus.NotHandled;
		}

		#endregion

		#region EvvezoACV (Actual Cash Value) POL abstract questions

		/// <summary>
		/// Third layer of the chain: it handles the Evvezo ACV amounts and passes anything else to
		/// the ACV handler, which in turn reaches the base handler.
		/// </summary>
		ABStatus GetValueFromEvvezoACVProofOfLoss([NotNull] ClaimDoc.EvvezoACVProofOfLossDoc doc, [NotNull] ABPair filter)
		{
			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					// Claim coverage is the blanket amount when Blanket is set, otherwise building
					// plus contents. For example, building 150000 and contents 50000 without
					// blanket give 200000; with blanket set, those two amounts are ignored.
					case (int)ABID.Coverage_Claim:         _answer = doc.Blanket? doc.BlanketAmount
																		: doc.BuildingAmount + doc.ContentsAmount;  return ABStatus.OK;
					case (int)ABID.NetAmtClaimed:          _answer = doc.NetAmtClaimed;               return ABStatus.OK;
					case (int)ABID.AllPropertyACV:         _answer = doc.AllPropertyACV;              return ABStatus.OK;
					case (int)ABID.Coverage_ACV:           _answer = doc.BuildingACV;                 return ABStatus.OK;
					case (int)ABID.RepairCost:             _answer = doc.RepairCost;                  return ABStatus.OK;
					case (int)ABID.DEPREC:           _answer = doc.Depreciation;                return ABStatus.OK;
					case (int)ABID.Deductibles:            _answer = doc.Deductibles;                 return ABStatus.OK;
					case (int)ABID.Coverage_ContentsACV:   _answer = doc.ContentsACV;                 return ABStatus.OK;
					case (int)ABID.Coverage_ACVLoss:       _answer = doc.ACVLoss;                     return ABStatus.OK;
					case (int)ABID.LOSS_TYPE:               _answer = doc.LossType;                    return ABStatus.OK;
				}

				// ... continue with bottom classes' code
				return GetValueFromACVProofOfLoss(doc, filter);
			}
			return ABStatus.NotHandled;
		}

		#endregion

		#region GenACV (Generic Actual Cash Value) POL abstract questions

		/// <summary>
		/// Unlike the stored-amount handlers, this one derives most figures from the ACV, repair
		/// cost, depreciation and deductible breakdowns. Wildcards are rejected before anything
		/// else, including before delegating to the ACV handler.
		/// </summary>
		ABStatus GetValueFromGenACVProofOfLoss([NotNull] ClaimDoc.GenACVProofOfLossDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					// Each total is taken with doc.Blanket passed through, so the same breakdown
					// can total differently for blanket and non-blanket documents.
					case (int)ABID.AllPropertyACV:      _answer = doc.ACV.Total(doc.Blanket);                                                                                               return ABStatus.OK;
					case (int)ABID.Coverage_ContentsACV:_answer = doc.ACV.Contents;                                                                                                         return ABStatus.OK;
					case (int)ABID.Coverage_ACV:        _answer = doc.ACV.Building;                                                                                                         return ABStatus.OK;
					case (int)ABID.RepairCost:          _answer = doc.RepairCost.Total(doc.Blanket);                                                                                        return ABStatus.OK;
					case (int)ABID.DEPREC:        _answer = doc.Depreciation.Total(doc.Blanket);                                                                                      return ABStatus.OK;
					// ACV loss is repair cost minus depreciation, floored at zero: 8000 and 3000
					// give 5000, while 2000 and 3000 give 0 rather than -1000.
					case (int)ABID.Coverage_ACVLoss:    double acvLoss = doc.RepairCost.Total(doc.Blanket) - doc.Depreciation.Total(doc.Blanket);	_answer = (acvLoss > 0)? acvLoss : 0;return ABStatus.OK;
					case (int)ABID.Deductibles:         _answer = doc.Deductible.Total(doc.Blanket);                                                                                    return ABStatus.OK;
					// Net amount claimed repeats the floored ACV loss step, subtracts the
					// deductible, then limits the result to the coverage amount. Repair 10000,
					// depreciation 2500 and deductible 1000 give 6500, which becomes 5000 when
					// CoverageAmt is 5000.
					case (int)ABID.NetAmtClaimed:       double totalNetAmtClaimed = doc.RepairCost.Total(doc.Blanket) - doc.Depreciation.Total(doc.Blanket);	totalNetAmtClaimed = (totalNetAmtClaimed > 0)? totalNetAmtClaimed : 0;
																	totalNetAmtClaimed -= doc.Deductible.Total(doc.Blanket);
																	totalNetAmtClaimed = SysMath.KeepInRange(totalNetAmtClaimed, 0, doc.CoverageAmt);		// can't be below zero and above coverage
																														_answer = totalNetAmtClaimed;       return ABStatus.OK;
					case (int)ABID.POLPartialProof:     _answer = doc.PartialProof;                                                                                                         return ABStatus.OK;
					case (int)ABID.POLPartialAmount:    _answer = doc.PartialAmount;                                                                                                        return ABStatus.OK;
					// No value is set here; breaking out of the switch hands this ID to the ACV
					// handler chain below.
					case (int)ABID.OtherCauseOfLoss:    break;
					// The time-of-loss questions read the estimate's admin date of loss rather
					// than the document, in AM/PM, short-time and hour-text forms.
					case (int)ABID.TIME_OF_LOSS:          _answer = GetAMPMTextFromDate(_estData.Adm.DateOfLoss);                                                                              return ABStatus.OK;
					case (int)ABID.POL_ExactTimeLoss:   _answer = _estData.Adm.DateOfLoss.ToShortTimeString();                                                                               return ABStatus.OK;
					case (int)ABID.POL_HourLoss:        _answer = GetHourTextFromInt(_estData.Adm.DateOfLoss);                                                                               return ABStatus.OK;
					case (int)ABID.PrintNFIPHeader:     _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);                                                           return ABStatus.OK;
				}
				// go with rest of questions to those who knows or which is this filter done from
				return GetValueFromACVProofOfLoss(doc, filter);
			}

			// With a nested filter, the next filter's question ID picks which amount breakdown to
			// read, and that next filter is passed on for the wildcard check. The helper still
			// switches on the outer _question, so a ContentsAmount question under an
			// AllPropertyACV filter returns doc.ACV.Contents.
			switch (nextFilter.Question.QuestionID)
			{
				case (int)ABID.AllPropertyACV:	return GetValueFromPOLAmounts(doc.ACV, nextFilter);
				case (int)ABID.DEPREC:	return GetValueFromPOLAmounts(doc.Depreciation, nextFilter);
				case (int)ABID.RepairCost:		return GetValueFromPOLAmounts(doc.RepairCost, nextFilter);
			}
			return ABStatus.NotHandled;
		}

		#endregion

		#region Combined POL

		#region Combined General POL

		/// <summary>
		/// Top of the combined proof of loss. A plain filter answers the shared time-of-loss,
		/// county, state and notary fields and defers the rest to the base handler. A nested filter
		/// is routed by its next question ID to the RCV, ACV or ICC part of the document.
		/// </summary>
		ABStatus GetValueFromCombinedProofOfLoss([NotNull] ClaimDoc.CombinedProofOfLoss doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					case (int)ABID.POL_ExactTimeLoss: _answer = _estData.Adm.DateOfLoss.ToShortTimeString();                                              return ABStatus.OK;
					// The hour text is guarded by the date's IsEmpty check and gives an empty
					// string for an unset date, whereas the GenACV handler calls
					// GetHourTextFromInt without this check.
					case (int)ABID.POL_HourLoss:     _answer = _estData.Adm.DateOfLoss.IsEmpty? string.Empty
																						: GetHourTextFromInt(_estData.Adm.DateOfLoss);               return ABStatus.OK;
					case (int)ABID.TIME_OF_LOSS:       _answer = GetAMPMTextFromDate(_estData.Adm.DateOfLoss);                                             return ABStatus.OK;
					case (int)ABID.Claim_Policy_Cty: _answer = doc.County;                                                                              return ABStatus.OK;
					case (int)ABID.Applicant_State:  _answer = doc.State;                                                                                return ABStatus.OK;
					case (int)ABID.NOTARY:           _answer = doc.Notary;                                                                               return ABStatus.OK;
				}

				// ... continue with rest of questions to those who knows
				return GetValueFromProofOfLoss(doc, filter);
			}

			// The sub-handlers receive the next filter as their own filter and answer only when
			// its Next is null, so combined routing goes at most one level down.
			switch (nextFilter.Question.QuestionID)
			{
				case (int)ABID.POL_ITEM_ORIGINAL:	return GetValueFromCombinedRCVPOL(doc.RCVProofOfLoss, nextFilter);
				case (int)ABID.AllPropertyACV:		return GetValueFromCombinedACVPOL(doc.ACVProofOfLoss, nextFilter);
				case (int)ABID.AmountPaidICC:		return GetValueFromCombinedICCPOL(doc.ICCProofOfLoss, nextFilter);
			}

			return ABStatus.NotHandled;
		}

		#endregion

		#region Combined ACV POL

		/// <summary>
		/// Computes the combined ACV figures from the estimate's coverage loss info rather than
		/// from stored document amounts. The exceptions are the blanket, partial proof, comments
		/// and building fields, which are read from doc.
		/// </summary>
		ABStatus GetValueFromCombinedACVPOL([NotNull] ClaimDoc.CombinedACV_POL doc, [NotNull] ABPair filter)
		{
			// Runs before the wildcard check and before any coverage value is read, and runs again
			// on each recursive call made for Deductibles.
			EnsureLossRecapUpdated();

			// The other-structure flag comes from the claim's own ACV proof of loss, not from the
			// doc argument, and is applied to every structural figure below.
			var includeOtherStructure = _estData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.IncludeOtherStructure;
			var isFema = _estData.Info.IsFemaFlood;

			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					// All property ACV is the first structural ACV valuation plus the first
					// contents ACV valuation.
					case (int)ABID.AllPropertyACV:         double structAndContAcv = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation(includeOtherStructure);
																structAndContAcv += _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVValuation();
																_answer = structAndContAcv;                                                                 return ABStatus.OK;
					case (int)ABID.DEPREC:           double totalBetterment = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralBetterment(includeOtherStructure, isFema);
																totalBetterment += _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsBetterment(isFema);
																_answer = totalBetterment;                                                                  return ABStatus.OK;
					// ACV loss is total RCL minus total betterment across structure and contents.
					// It is not floored at zero here, so betterment above RCL gives a negative
					// answer.
					case (int)ABID.Coverage_ACVLoss:       var coverages = _estData.Adm.CoverageLossInfo.Coverages;
																double totalRcl = coverages.GetFirstStructuralRCL(includeOtherStructure, isFema) + coverages.GetFirstContentsRCL(isFema);
																double totalBett = coverages.GetFirstStructuralBetterment(includeOtherStructure, isFema) + coverages.GetFirstContentsBetterment(isFema);
																_answer = totalRcl - totalBett;                                                             return ABStatus.OK;
					// Deductibles are derived, not stored. The method swaps _question.QuestionID,
					// recurses first for ACV loss and then for net amount claimed, and reads each
					// boxed double from _answer. It then restores the ID and answers the
					// difference: an ACV loss of 9000 and a net claim of 8000 give 1000. A non-OK
					// status from either call is returned at once.
					case (int)ABID.Deductibles:            _question.QuestionID = (int)ABID.Coverage_ACVLoss;
																var status = GetValueFromCombinedACVPOL(doc, filter);
																if (status != ABStatus.OK)
																	return status;
																double acvLossAmt = (double)_answer;
																_question.QuestionID = (int)ABID.NetAmtClaimed;
																status = GetValueFromCombinedACVPOL(doc, filter);
																if (status != ABStatus.OK)
																	return status;
																double netClaimedAmt = (double)_answer;
																_question.QuestionID = (int)ABID.Deductibles;
																_answer = acvLossAmt - netClaimedAmt;                                                       return ABStatus.OK;
					// Without blanket, the total insurance amount counts additional insurance only
					// when both the other-structure flag and the claim's AddlAmtInsurance flag are
					// set.
					case (int)ABID.POLCoverageAmt:         if (doc.Blanket)
																{
																	_answer = doc.BlanketAmount;
																}
																else
																{
																	var addlAmtInsurance = includeOtherStructure && _estData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.AddlAmtInsurance;
																	_answer = FloodFormUtils.GetTotalInsuranceAmt(_estData, addlAmtInsurance);
																}
																return ABStatus.OK;
					case (int)ABID.Coverage_ContentsACV:   _answer = _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVValuation();                       return ABStatus.OK;
					case (int)ABID.Coverage_ACV:           _answer = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation(includeOtherStructure);return ABStatus.OK;
					case (int)ABID.RepairCost:             double totalRepairCost = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralRCL(includeOtherStructure, isFema);
																totalRepairCost += _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsRCL(isFema);
																_answer = totalRepairCost;                                                                  return ABStatus.OK;
					// Net amount claimed sums the first structural and first contents ACV claim
					// values. The Deductibles case relies on this case and on Coverage_ACVLoss
					// both leaving a double in _answer.
					case (int)ABID.NetAmtClaimed:          double totalACVLoss = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVClaim(includeOtherStructure, isFema);
																totalACVLoss += _estData.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVClaim(isFema);
																														 _answer = totalACVLoss;            return ABStatus.OK;
					case (int)ABID.BLANKET:                _answer = doc.Blanket;                                                                                  return ABStatus.OK;
					case (int)ABID.BlanketAmount:          _answer = doc.BlanketAmount;                                                                            return ABStatus.OK;
					case (int)ABID.POLPartialProof:        _answer = doc.PartialProof;                                                                             return ABStatus.OK;
					case (int)ABID.POLPartialAmount:       _answer = doc.PartialProofAmount;                                                                       return ABStatus.OK;
					case (int)ABID.POL_Comments:           _answer = doc.Comments;                                                                                 return ABStatus.OK;
					case (int)ABID.COMBINED_POL_BUILDING:  _answer = doc.Building;                                                                                 return ABStatus.OK;
					// Both print questions share one answer from the FEMA flag.
					case (int)ABID.PrintNFIPHeader:
					case (int)ABID.PrintNFIPToBePrinted:   _answer = _estData.ClaimInfo.GetPrintNFIPHeader(isFema);                                                 return ABStatus.OK;
					// The form number answer is true only when both the NFIP header flag and the
					// form number flag are true.
					case (int)ABID.FemaFormNumber:         _answer = _estData.ClaimInfo.GetPrintNFIPHeader(isFema) && _estData.ClaimInfo.GetPrintFormNumber(isFema);return ABStatus.OK;
				}
			}

			return ABStatus.NotHandled;
		}

		#endregion

		#region Combined RCV POL

		/// <summary>
		/// Answers the RCV part of a combined proof of loss, refreshing the loss recap first and
		/// rejecting wildcards.
		/// </summary>
		ABStatus GetValueFromCombinedRCVPOL([NotNull] ClaimDoc.CombinedRCV_POL doc, [NotNull] ABPair filter)
		{
			EnsureLossRecapUpdated();

			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					case (int)ABID.OtherInterested:        _answer = doc.OtherInterested;                                                                       return ABStatus.OK;
					case (int)ABID.POLPartialProof:        _answer = doc.PartialProof;                                                                          return ABStatus.OK;
					case (int)ABID.POLPartialAmount:       _answer = doc.PartialProofAmount;                                                                    return ABStatus.OK;
					case (int)ABID.POLChanges:             _answer = doc.Changes;                                                                               return ABStatus.OK;
					case (int)ABID.POL_Comments:           _answer = doc.Comments;                                                                              return ABStatus.OK;
					case (int)ABID.PrintNFIPToBePrinted:   _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);                           return ABStatus.OK;

					// Potential supplemental amounts come from the loss recap total when the new
					// flood form UI is on. Otherwise they come from the supplemental claim amount
					// stored on the claim's RCV proof of loss, not on doc.
					case (int)ABID.PotentialSLAmounts:     _answer = _estData.ClaimInfo.UseNewFloodFormUI? _estData.Adm.CoverageLossInfo.Total_LossRecapPotSuppClaim(null)
																							: _estData.ClaimInfo.ProofOfLoss.RCVProofOfLoss.SuppClaimAmount;    return ABStatus.OK;
					case (int)ABID.SUPP_CLAIM:              _answer = doc.SuppClaim;                                                                             return ABStatus.OK;

					// Converts the filed-units choice to its display text and lower-cases it.
					case (int)ABID.POL_ITEM_HIGHLIGHT_COV_AMOUNT: string result;
																  FloodFormUtils.FiledUnitsEnumToString(doc.FiledUnits, out result, true);
																  _answer = result.ToLower();                                                                return ABStatus.OK;
				}
			}

			return ABStatus.NotHandled;
		}
		#endregion

		#region Combined ICC POL

		/// <summary>
		/// Answers the ICC part of a combined proof of loss. It reads only stored document fields
		/// and print flags and does not call EnsureLossRecapUpdated.
		/// </summary>
		ABStatus GetValueFromCombinedICCPOL([NotNull] ClaimDoc.CombinedICC_POL doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (_question.QuestionID)
				{
					case (int)ABID.FileDate:               _answer = doc.FileDate;                                                                                          return ABStatus.OK;
					case (int)ABID.InsuranceAmount:        _answer = doc.InsuranceAmount;                                                                                   return ABStatus.OK;
					// In the ICC part, the coverage-amount question reads AmountPaidCovA instead
					// of a blanket or total amount.
					case (int)ABID.POLCoverageAmt:         _answer = doc.AmountPaidCovA;                                                                                    return ABStatus.OK;
					case (int)ABID.ICC_Mitigation:         _answer = doc.Mitigation;                                                                                        return ABStatus.OK;

					case (int)ABID.PrintNFIPHeader:
					case (int)ABID.PrintNFIPToBePrinted:   _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);                                        return ABStatus.OK;

					case (int)ABID.ComplianceAmount:       _answer = doc.ComplianceAmount;                                                                                  return ABStatus.OK;
					case (int)ABID.AmountPaidICC:          _answer = doc.AmountPaidICC;                                                                                     return ABStatus.OK;

					case (int)ABID.FemaFormNumber:         _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood) && _estData.ClaimInfo.GetPrintFormNumber(_estData.Info.IsFemaFlood);	return ABStatus.OK;
				}
			}

			return ABStatus.NotHandled;
		}
		#endregion
		#endregion

		#region Helpers

		/// <summary>
		/// Reads building or contents from one amount breakdown chosen by the caller. It switches
		/// on the outer _question, ignores the filter's Next, and uses the filter only for the
		/// wildcard check.
		/// </summary>
		ABStatus GetValueFromPOLAmounts([NotNull] ClaimDoc.POLAmountsDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}

			switch (_question.QuestionID)
			{
				case (int)ABID.ContentsAmount:          _answer = doc.Contents;                                     return ABStatus.OK;
				case (int)ABID.COMBINED_POL_BUILDING:   _answer = doc.Building;                                     return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		#endregion
	}
}
