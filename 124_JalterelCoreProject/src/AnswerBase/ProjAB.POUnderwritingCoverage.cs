/*
 * Answers answer-base questions about purchase orders, the underwriting checklist and coverages by
 * walking a linked chain of ABPair filters. Each GetValueFrom method consumes one pair. When that
 * pair has no successor, it answers the current QuestionID by setting _answer and returning OK;
 * otherwise it hands the next pair to a deeper handler. A missing document yields NotFound and an
 * unsupported question or chain yields NotHandled. Coverage lookups share state: the
 * _cachedCoverageID and _currentCoverageID fields, plus two caches (_deductibleReductionAmountUsed
 * and _filteredAddlCovIDs) that are built on first use and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.Extensions.ChecklistDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		#region PO
		/// <summary>
		/// Handles a purchase order only when the filter is the last in its chain. Address and
		/// claim questions come from the order itself. For any other question, the filter's answer
		/// is read as a component item ID and the first item with that ID answers. The item handler
		/// gets the same filter, so its own last-in-chain check also passes.
		/// </summary>
		private ABStatus GetValueFromPurchaseOrder(ISFPurchaseOrderDoc doc, ABPair filter)
		{
			if (filter.Next == null)
			{
				if(QuestionID == ABID.STREET)
				{
					_answer = doc.ClientAddress.Streets();
					return ABStatus.OK;
				}
				if(QuestionID == ABID.CSZ)
				{
					_answer = doc.ClientAddress.CityStatePostal();
					return ABStatus.OK;
				}
				if(QuestionID == ABID.CLAIM_NUM)
				{
					_answer = doc.ClaimNum;
					return ABStatus.OK;
				}
				// An ID that matches no component falls through to NotHandled, not NotFound, as
				// does a filter that has a successor.
				int cmid = filter.Answer.GetInt();
				IPurchaseOrderItemDoc item = doc.Components.Items.FirstOrDefault(x => x.ID == cmid);
				if (item != null)
				{
					return GetValueFromPurchaseOrderItem(item,filter);
				}
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Answers per-item questions from one purchase order item; any other question, or a filter
		/// with a successor, gives NotHandled.
		/// </summary>
		private ABStatus GetValueFromPurchaseOrderItem(IPurchaseOrderItemDoc doc, ABPair filter)
		{
			if (filter.Next == null)
			{
				if (QuestionID == ABID.QTY)
				{
					string u = doc.Unit;
					// The unit code becomes display text according to whether the embedded price
					// list is non-English based. QTY joins quantity and unit with one space, so
					// quantity 3 with a unit shown as EA gives "3 EA".
					u = Translator.UnitCodeToDisplay(u, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					_answer = doc.Quantity + " " + u;
					return ABStatus.OK;
				}
				if (QuestionID == ABID.UNIT)
				{
					string u = doc.Unit;
					u = Translator.UnitCodeToDisplay(u, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					_answer = u;
					return ABStatus.OK;
				}
				if (QuestionID == ABID.DESC)
				{
					_answer = doc.Description;
					return ABStatus.OK;
				}
				if (QuestionID == ABID.SKU_NO)
				{
					_answer = doc.SKUNumber;
					return ABStatus.OK;
				}
				if (QuestionID == ABID.COST)
				{
					_answer = doc.Price;
					return ABStatus.OK;
				}
				if(QuestionID == ABID.COMMENTS)
				{
					_answer = doc.Comment;
					return ABStatus.OK;
				}
			}
			return ABStatus.NotHandled;
		}
		#endregion

		#region UW

		/// <summary>
		/// Get the answer from UW Checklist
		/// </summary>
		/// <param name="filter">The linked-list of filter</param>
		/// <returns>ABStatus</returns>
		private ABStatus GetValueFromUnderwritingChecklist(ABPair filter)
		{
			// A null filter means the question concerns the checklist as a whole rather than any
			// heading inside it.
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.HAS_DATA:
						{
							_answer = UwChecklistDoc.ContainsNonEmptyOuterHeadingTitle();
							return ABStatus.OK;
						}

					case ABID.COMMENTS:
						{
							// Comments are read from the estimate's checklist, not from
							// UwChecklistDoc.
							_answer = _estData.Estimate.Checklist.Comments;
							return ABStatus.OK;
						}
				}

				return ABStatus.NotHandled;
			}

			// Only a filter with question ID 1453 descends. Below it, the chain must continue with
			// 756 for a heading and then 2036 for a question, each step checked by the method it
			// calls.
			if (filter.Question.QuestionID == 1453)
			{
				return GetValueFromUwOuterHeading(filter);
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Get the answer from UW Checklist's Outer Heading List
		/// </summary>
		/// <param name="filter">The linked-list of filter</param>
		/// <returns>ABStatus</returns>
		private ABStatus GetValueFromUwOuterHeading(ABPair filter)
		{
			IUnderwritingOuterHeadingDoc outerHeadingDoc;
			// The outer heading is looked up by the title held in the filter's answer. An unknown
			// title returns NotFound before any deeper filter is examined.
			string title = filter.Answer.GetString();

			if (!UwChecklistDoc.Get(title, out outerHeadingDoc))
			{
				return ABStatus.NotFound;
			}

			ABPair nextFilter = filter.Next;

			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						{
							string s = outerHeadingDoc.Description;
							// Descriptions at every checklist level pass through
							// Translator.MiscStrToDisplay before being returned.
							_answer = Translator.MiscStrToDisplay(s);
							return ABStatus.OK;
						}
				}

				return ABStatus.NotHandled;
			}

			// A successor with any other question ID is not supported under an outer heading.
			if (nextFilter.Question.QuestionID == 756)
			{
				return GetValueFromUwHeading(nextFilter, outerHeadingDoc.Headings);
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Get the answer from UW Checklist's Heading List
		/// </summary>
		/// <param name="filter">The linked-list of filter</param>
		/// <param name="headings">The list of heading</param>
		/// <returns>ABStatus</returns>
		private ABStatus GetValueFromUwHeading(ABPair filter, IUnderwritingHeadingsDoc headings)
		{
			IUnderwritingHeadingDoc headingDoc;
			string title = filter.Answer.GetString();

			// A null heading list is treated the same as an unknown title.
			if (headings == null || !headings.Get(title, out headingDoc))
			{
				return ABStatus.NotFound;
			}

			ABPair nextFilter = filter.Next;

			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						{
							string s = headingDoc.Description;
							_answer = Translator.MiscStrToDisplay(s);
							return ABStatus.OK;
						}
				}

				return ABStatus.NotHandled;
			}

			// Only question ID 2036 continues into the heading's question list.
			if (nextFilter.Question.QuestionID == 2036)
			{
				return GetValueFromUwQuestion(nextFilter, headingDoc.Questions);
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Get the answer from UW Checklist's Question List
		/// </summary>
		/// <param name="filter">The linked-list of filter</param>
		/// <param name="questions">The list of question</param>
		/// <returns>ABStatus</returns>
		private ABStatus GetValueFromUwQuestion(ABPair filter, IUnderwritingQuestionsDoc questions)
		{
			IUnderwritingQuestionDoc uwQuestionDoc;
			string title = filter.Answer.GetString();

			// A question document that Get reports as found but that is null still counts as not
			// found.
			if (questions == null || !questions.Get(title, out uwQuestionDoc) || uwQuestionDoc == null)
			{
				return ABStatus.NotFound;
			}

			if (filter.Next != null)
			{
				//There is no filter at Answer
				return ABStatus.NotHandled;
			}

			// DESC and NUMBER are answered from the question document. Every other QuestionID goes
			// to the answer handler, which returns NotHandled for IDs it does not know.
			switch (QuestionID)
			{
				case ABID.DESC:
					{

						string text = uwQuestionDoc.Description;
						_answer = Translator.MiscStrToDisplay(text);
						return ABStatus.OK;
					}

				case ABID.NUMBER:
					{
						_answer = uwQuestionDoc.LineNumber;
						return ABStatus.OK;
					}
			}

			return GetValueFromUwQuestionAnswer(uwQuestionDoc);
		}


		/// <summary>
		///  Get the answer from UW Checklist's Question's Answer
		/// </summary>
		/// <param name="question">The Underwriting question document</param>
		/// <returns>ABStatus</returns>
		private ABStatus GetValueFromUwQuestionAnswer(IUnderwritingQuestionDoc question)
		{
			// A null or empty stored answer falls back to the question's default answer. That
			// default may itself be null, in which case YES, NO and NA are all false, and TEXT
			// displays as empty.
			string answer = _estData.Estimate.Checklist.GetAnswer(question.Attribute);

			if (string.IsNullOrEmpty(answer))
			{
				answer = question.DefaultAnswer;
			}

			switch (QuestionID)
			{
				// These comparisons are exact and case-sensitive, so a stored "yes" makes YES
				// false.
				case ABID.YES:
					{
						_answer = answer == "Yes";
						return ABStatus.OK;
					}
				case ABID.NO:
					{
						_answer = answer == "No";
						return ABStatus.OK;
					}
				case ABID.NA:
					{
						_answer = answer == "N/A";
						return ABStatus.OK;
					}
				case ABID.TYPE_TEXT:
					{
						// TYPE_TEXT reports the question's IsTextAnswer flag, not anything about
						// the stored answer.
						_answer = question.IsTextAnswer;
						return ABStatus.OK;
					}
				case ABID.ANSWER:
					{
						_answer = answer;
						return ABStatus.OK;
					}
				case ABID.TEXT:
					{
						// Text answers carry the "|Text=|" marker, and TEXT removes every
						// occurrence of it, so "|Text=|Roof ok" gives "Roof ok". Answers without
						// the leading marker, such as "Yes", give an empty string.
						if (!string.IsNullOrEmpty(answer) && answer.StartsWith("|Text=|"))
						{
							_answer = answer.Replace("|Text=|", "");
						}
						else
						{
							_answer = string.Empty;
						}
						return ABStatus.OK;
					}
			}
            return ABStatus.NotHandled;
		}
		#endregion // UW

		/// <summary>
		/// Picks a coverage from the filter's answer in one of three ways. The special current
		/// answer takes the payment tracker's current coverage. A non-zero integer is used directly
		/// and remembered in _cachedCoverageID. Zero reuses the last remembered ID, so a filter
		/// with 12 followed by one with 0 both resolve to coverage 12.
		/// </summary>
		private ABStatus GetValueFromCoverageInfo(ABPair filter)
		{
			int sublimit;
			// A filter asking for all answers cannot select a single coverage here.
			if(filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}
			
			if (IsSpecialCurrentAnswer(filter.Answer))
			{
				sublimit = _estData.CurrentPaymentTrackerCov;
			}
			else
			{
				sublimit = filter.Answer.GetInt();

				if (sublimit == 0)
				{
					sublimit = _cachedCoverageID;
				}
				else
				{
					_cachedCoverageID = sublimit;
				}
			}

			ICoveragesDoc covDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
			ICoverageDoc cov = covDoc.GetByID(sublimit);
			if (cov == null)
			{
				return ABStatus.NotFound;
			}

			// _currentCoverageID is set only once the coverage exists; the ADJUSTMENT case
			// compares against it.
			_currentCoverageID = sublimit;

			ABPair nextFilter = filter.Next;

			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.NUMBER:
						{
							_answer = sublimit;
							return ABStatus.OK;
						}

					// NAME and ADDL_COV_NAME share the coverage's display name.
					case ABID.NAME:
                    case ABID.ADDL_COV_NAME:
						{
							_answer = _estData.GetCovDisplayName(cov);
							return ABStatus.OK;
						}

				    case ABID.ADDL_UPGRADE_COV:
				    {
				        _answer = cov.IsAdditionalUpgradeCoverage();
                            return ABStatus.OK;
				        }

                    case ABID.ADDL_COV_TYPE:
					{
						_answer = (int)cov.AdditionalCoverageType;
						return ABStatus.OK;
					}

					case ABID.ADDL_COV_TYPE_DESC:
						{
							_answer = Coverage.GetDescriptionFromType(cov.AdditionalCoverageType);
							return ABStatus.OK;
						}

                    case ABID.ADDL_COV_NOT_ADDL:
						{
							_answer = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit;
							return ABStatus.OK;
						}

					case ABID.ADJUSTMENT:
						{
							IPermitFeeDoc fee = _estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc();
							// True only when the estimate has an adjustment permit or fee document
							// whose KnownCoverageID is this coverage.
							_answer = fee != null && fee.KnownCoverageID == _currentCoverageID;
							return ABStatus.OK;
						}

					case ABID.LAST_ADDL_COV:
						{
							_answer = IsLastAdditionalCov(cov);
							return ABStatus.OK;
						}

					case ABID.TYPE:
						{
							_answer = (int)cov.Type;
							return ABStatus.OK;
						}
					case ABID.TYPE_OF_POLICY:
						{
							_answer = Coverage.GetDescriptionFromType(cov.Type);
							return ABStatus.OK;
						}

					case ABID.LIMIT:
						{
							// A coverage tied to a combined coverage reports that combined
							// coverage's policy limit, or 0d when the reference cannot be
							// resolved. Otherwise the estimate computes this coverage's own limit.
							if(cov.CombinedCoverageRefID != 0)
							{
								if(EstData.Estimate.Get(cov.CombinedCoverageRefID,out ICombinedCoverageDoc combinedCov))
								{
									_answer = combinedCov.PolicyLimit;
								}
								else
								{
									_answer = 0d;
								}
							}
							else
							{
								_answer = EstData.Estimate.GetPolicyLimitAmount(cov);
							}
							return ABStatus.OK;
						}

					case ABID.LIMIT_STRING:
						{
							_answer = _estData.GetPolicyLimitString(cov);
							return ABStatus.OK;
						}

					case ABID.DEDUCT:
						{
							// DEDUCT reads report totals by coverage ID. FULL_DEDUCT gives the
							// configured deductible unless the settings flag forces it to zero.
							_answer = _projAmounts.ReportTots.GetDeductByCov(sublimit);
							return ABStatus.OK;
						}

					case ABID.FULL_DEDUCT:
						{
							_answer = _projAmounts.Settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero ? 0 : cov.Deductible;
							return ABStatus.OK;
						}

					case ABID.POLICY_DEDUCTIBLE:
						{
							_answer = cov.PolicyDeductible;
							return ABStatus.OK;
						}

					case ABID.DEDUCTIBLE_CREDIT:
						{
							// The credit is read from the first coverage in GetList(false),
							// whichever coverage the filter chose. With no coverages the answer is
							// 0.0.
							ICoverageDoc theCov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
							double dsCredit = theCov != null ? theCov.DeductibleCredit : 0.0;
							_answer = dsCredit;
							return ABStatus.OK;
						}

				    case ABID.EFFECTIVE_DEDUCTIBLE_CREDIT:
				    {
				        // The effective credit is rounded to two decimals.
				        _answer = SysMath.Round(cov.GetEffectiveDeductibleCredit(), 2);
				        return ABStatus.OK;
				    }

					case ABID.DEDUCT_A:
						{
							ICoverageDoc refCov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(cov.SharedDeductibleRefID);
							// DEDUCT_A and DEDUCT_UNK build the same display state from this
							// coverage, the coverage named by its shared-deductible reference, and
							// the ACV-adjusted deductible lookup. DEDUCT_A returns ShowNumbers and
							// DEDUCT_UNK returns ShowExplanation.
							var displayState = new DeductibleCreditDisplayState(cov, refCov, _projAmounts.ReportTots.GetDeductACVAdjustedByCov);
							_answer = displayState.ShowNumbers;
							return ABStatus.OK;
						}
					case ABID.DEDUCTIBLE_CREDIT_BASED_ON_XML:
						{
							ICoverageDoc theCov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
							// Needs both the first coverage's flag for showing available credit in
							// the UI and the data provider reporting the feature as available.
							bool showavaliableBasedOnXML = theCov != null && theCov.ShowAvailableDeductibleCreditInUI
								&& _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute);

							_answer = showavaliableBasedOnXML;
							return ABStatus.OK;
						}

					case ABID.DEDUCT_UNK:
						{
							ICoverageDoc refCov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(cov.SharedDeductibleRefID);
							var displayState = new DeductibleCreditDisplayState(cov, refCov, _projAmounts.ReportTots.GetDeductACVAdjustedByCov);
							_answer = displayState.ShowExplanation;
							return ABStatus.OK;
						}

					case ABID.CONSIDERING_DEDUCT:
						{
							double firstDeductible = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstDeductible();
							// The explanation combines this coverage's effective credit with the
							// first deductible across all coverages.
							_answer = DeductibleDiplomat.GetDeductibleCreditExplanation(_estData.GetGeneralDataProvider(), cov.GetEffectiveDeductibleCredit(), firstDeductible, false);
							return ABStatus.OK;
						}

					case ABID.DEDUCTIBLE_CREDIT_DISPLAY:
						{
							_answer = DeductibleLabel.GetDeductibleCreditLabel(_estData.GetGeneralDataProvider(), false);
							return ABStatus.OK;
						}

					case ABID.DEDUCTIBLE_ZEROED:
						{
							// A coverage absent from the dictionary leaves the out value false, so
							// most coverages answer false here.
							DeductibleReductionAmountUsed.TryGetValue(sublimit, out bool deductibleZeroed);
							_answer = deductibleZeroed;
							return ABStatus.OK;
						}

					case ABID.DEDUCT_ADJUSTED:
						{
							// This is the estimate-wide adjusted deductible total, not a
							// per-coverage figure; the answer is true when it is zero.
							_answer = SysMath.IsZero(_projAmounts.ReportTots.DeductAdjustedTotal);
							return ABStatus.OK;
						}

					case ABID.FACTOR:
						{
							_answer = cov.Factor;
							return ABStatus.OK;
						}

					case ABID.APPLY_FACTOR:
						{
							_answer = cov.ApplyFactor;
							return ABStatus.OK;
						}

					case ABID.APPLY_RCV:
						{
							// APPLY_RCV, APPLY_ACV and BOTH compare the coverages document's
							// apply-to setting. APPLY_TO_RC_RUN_TIME instead uses the run-time
							// value held in report totals.
							_answer = covDoc.GetApplyTo(cov) == CovApplyTo.RCV;
							return ABStatus.OK;
						}

					case ABID.APPLY_ACV:
						{
							_answer = covDoc.GetApplyTo(cov) == CovApplyTo.ACV;
							return ABStatus.OK;
						}
					case ABID.BOTH:
						{
							_answer = covDoc.GetApplyTo(cov) == CovApplyTo.BOTH;
							return ABStatus.OK;
						}
					case ABID.APPLY_TO_RC_RUN_TIME:
						{
							_answer = _projAmounts.ReportTots.GetCoverageApplyTo(sublimit) == CovApplyTo.RCV;
							return ABStatus.OK;
						}

					case ABID.B_AMOUNT:
						{
							// Billable and overage amounts are indexed by coverage ID in the claim
							// answer base's per-coverage amounts.
							_answer = _claimAB.BSAmounts.CovsAmounts[sublimit].BillableAmount;
							return ABStatus.OK;
						}

					case ABID.OVERAGE:
						{
							_answer = _claimAB.BSAmounts.CovsAmounts[sublimit].Overage;
							return ABStatus.OK;
						}

					case ABID.COINSURANCE:
						{
							_answer = cov.CoInsurancePercent;
							return ABStatus.OK;
						}

					case ABID.RESERVE:
						{
							_answer = cov.ReserveAmount;
							return ABStatus.OK;
						}

					case ABID.NOTE:
						{
							// The stored note is converted to RTF before being returned.
							_answer = RtfConvert.MleAndHtmlToRtf(cov.Note);
							return ABStatus.OK;
						}

					case ABID.REMOVAL:
						{
							_answer = cov.IsRemovalProtection;
							return ABStatus.OK;
						}
					case ABID.PROGRESS_AMOUNT:
						{
							_answer = cov.ProgressItem.Amount;
							return ABStatus.OK;
						}
					case ABID.PROGRESS_CHECKED:
						{
							_answer = cov.ProgressItem.Checked;
							return ABStatus.OK;
						}
					case ABID.SOL_CATEGORY_LABEL:
						{
							_answer = cov.SOLData.CoverageLabel;
							return ABStatus.OK;
						}
				    case ABID.HAS_FACTORED_ITEMS:
				    {
				        _answer = GetCoverageHasFactoredItems(cov);
				        return ABStatus.OK;
				    }
					case ABID.HAS_ITEMS:
						{
							// HAS_ITEMS passes all four flags as true to CoverageInUseByItems.
							_answer = _estData.CoverageInUseByItems(sublimit, true, true, true, true);
							return ABStatus.OK;
						}
                    case ABID.SUBLIMIT_USED:
                        {
                            LimitInfo limitInfo;
                            // Each SUBLIMIT_* question first fetches the coverage's limit info.
                            // When there is none, SUBLIMIT_USED is false and the amounts are 0.
                            // The boolean argument separates each plain variant (true) from its
                            // NO_SUPERLIMITS variant (false).
                            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(sublimit, out limitInfo)
                                && limitInfo.HasSublimitsThatHaveItems();

                            return ABStatus.OK;
                        }
                    case ABID.SUBLIMIT_ACV:
                        {
                            LimitInfo limitInfo;
                            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(sublimit, out limitInfo) ? limitInfo.GetSublimitACVAmount() : 0;
                            return ABStatus.OK;
                        }
                    case ABID.SUBLIMIT_RC:
                        {
                            LimitInfo limitInfo;
                            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(sublimit, out limitInfo) ? limitInfo.GetSublimitRCAmount(true) : 0;
                            return ABStatus.OK;
                        }
                    case ABID.SUBLIMIT_RC_NO_SUPERLIMITS:
                        {
                            LimitInfo limitInfo;
                            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(sublimit, out limitInfo) ? limitInfo.GetSublimitRCAmount(false) : 0;
                            return ABStatus.OK;
                        }
                    case ABID.SUBLIMIT_OVERAGE:
                        {
                            LimitInfo limitInfo;

                            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(sublimit, out limitInfo)
                                ? limitInfo.GetSublimitOverageAmount(
                                    _projAmounts.ReportTots.GetCoverageApplyTo(sublimit) == CovApplyTo.RCV, true) : 0;
                            return ABStatus.OK;
                        }
                    case ABID.SUBLIMIT_OVERAGE_NO_SUPERLIMITS:
                    {
                        LimitInfo limitInfo;

                        _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(sublimit, out limitInfo)
                            ? limitInfo.GetSublimitOverageAmount(
                                _projAmounts.ReportTots.GetCoverageApplyTo(sublimit) == CovApplyTo.RCV, false) : 0;
                        return ABStatus.OK;
                    }
					case ABID.ADDL_COV_ACV:
					case ABID.ADDL_COV_RC:
					case ABID.ADDL_COV_OVERAGE:
						// The three additional-coverage amounts share one summing helper, which
						// switches on QuestionID itself.
						return GetSummedAdditionalCovAmountForCoverage(cov);
                    case ABID.CAUSE_LOSS:
						{
							_answer = cov.CauseOfLoss;
							return ABStatus.OK;
						}
					case ABID.AGE:
						{
							_answer = _projAmounts.CoverageItemsWithAge.GetAmountByID(sublimit);
							return ABStatus.OK;
						}
					case ABID.DESC:
					{
						// DESC is empty when both site and coverage code are empty; otherwise it
						// is the display name.
						_answer = cov.Site.Length == 0 && cov.CoverageCode.Length == 0? "" :  _estData.GetCovDisplayName(cov);
						return ABStatus.OK;
					}
					default:
						return ABStatus.NotHandled;
				}
			}
			// With a further filter, that pair's question ID selects the sub-handler, which
			// receives the pair together with the coverage ID or document.
			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.PERMIT:
					{
						return GetValueFromPermitOrFee(nextFilter, sublimit);
					}

				case ABID.SUBLIMIT:
					{
						return GetValueFromSublimit(nextFilter, cov);
					}

				case ABID.ADDL_COV:
					{
						return GetValueFromAdditionalCov(nextFilter);
					}

				case ABID.ASSOC_COV_INFO:
					{
						if (!cov.IsAdditionalCoverage())
						{
							return ABStatus.NotFound;
						}

						// Only an additional coverage has an associated coverage. A pair is built
						// from the next pair with question 2078 and the associated coverage ID as
						// its answer, and this method re-enters on it. The rest of the chain then
						// applies to the associated coverage, and a non-zero associated ID
						// replaces _cachedCoverageID.
						var newFilter = new ABPair(nextFilter);
						newFilter.Assign(nextFilter);
						newFilter.Question = new ABQuestion(2078);
						newFilter.Answer = new ABAnswer(cov.AssociatedCoverageID);
						return GetValueFromCoverageInfo(newFilter);
					}

				case ABID.GROUPING:
					{
						return GetValueFromGrouping(nextFilter, sublimit, null);
					}

				case ABID.COUNT:
					{
						return CoverageCounting(nextFilter, sublimit);
					}

				case ABID.LOSS_RECAP:
					{
						return GetValueFromLossRecapLossDoc(cov, covDoc, nextFilter);
					}

				case ABID.STATEMENTOFLOSS:
					{
						return GetValueFromStatementOfLoss(cov, nextFilter);
					}

				case ABID.TOTALS:
					{
						// The totals pair itself is skipped, and the pair after it, which may be
						// null, is what gets passed on.
						nextFilter = nextFilter.Next;
						return GetValueFromReportTotalsCov(nextFilter, sublimit);
					}

				default:
					{
						return ABStatus.NotHandled;
					}
			}
		}

		/// <summary>
		/// Built once and cached. It walks FilteredOrderedCoverages in order and stores true only
		/// for the first coverage whose subtotal is non-zero, then stops, so it holds at most one
		/// entry. With subtotals 0, 120 and 40 for coverages 3, 5 and 8, it holds only {5: true}.
		/// </summary>
		private Dictionary<int /* coverage ID */, bool /* Deductible reduction amount used */> DeductibleReductionAmountUsed
		{
			get
			{
				if (_deductibleReductionAmountUsed == null)
				{
					_deductibleReductionAmountUsed = new Dictionary<int, bool>();

					foreach (int coverageId in FilteredOrderedCoverages)
					{
						if (!SysMath.IsZero(_projAmounts.ReportTots.GetSubtotalByCov(coverageId)))
						{
							_deductibleReductionAmountUsed.Add(coverageId, true);
							break;
						}
					}
				}

				return _deductibleReductionAmountUsed;
			}
		}
		#region Coverage Counting
		/// <summary>
		/// Must be the last filter, and only the GROUP_PART answer is supported. It sums the
		/// integer results of GroupCount over every group for the coverage, ignoring OK results
		/// that are not integers. Groups returning 2, 0 and 4 give 6. The first non-OK status
		/// aborts with _answer set to null.
		/// </summary>
		private ABStatus CoverageCounting(ABPair filter, int? covID)
		{
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			var AnswerID = (ABID)filter.Answer.AnswerID;
			if (AnswerID == ABID.GROUP_PART)
			{
				int count = 0;
				foreach (GroupInfo gi in _projAmounts.GroupList.Values)
				{
					object obj;
					ABStatus status = GroupCount(gi, QuestionID, covID, out obj);
					if (status == ABStatus.OK)
					{
						if (obj is int)
						{
							count += (int)obj;
						}
					}
					else
					{
						_answer = null;
						return status;
					}
				}
				_answer = count;
				return ABStatus.OK;
			}
			_answer = null;
			return ABStatus.NotHandled;
		}
		#endregion // coverage counting

		/// <summary>
		/// Applies only to a primary coverage; an additional coverage returns NotFound. The IDs of
		/// its additional coverages that pass CoverageIsInFilter are computed once per primary ID
		/// and cached in _filteredAddlCovIDs.
		/// </summary>
		private ABStatus GetSummedAdditionalCovAmountForCoverage(ICoverageDoc cov)
		{
			if (cov.IsAdditionalCoverage())
			{
				return ABStatus.NotFound;
			}

			if (_filteredAddlCovIDs == null)
			{
				_filteredAddlCovIDs = new Dictionary<int, List<int>>();
			}

			int covID = cov.ID; // the primary coverage ID

			List<int> addlCovIDs;

			if (!_filteredAddlCovIDs.TryGetValue(covID, out addlCovIDs))
			{
				ICoveragesDoc covDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
				addlCovIDs = new List<int>();

				foreach (ICoverageDoc addlCov in covDoc.GetListOfAdditionalCoverages(true, covID))
				{
					if (CoverageIsInFilter(addlCov))
					{
						addlCovIDs.Add(addlCov.ID);
					}
				}

				_filteredAddlCovIDs.Add(covID, addlCovIDs);
			}

			// Adds each additional coverage's amount from its limit info; one without limit info
			// adds nothing. ACV amounts of 100 and 250 give 350.
			double bucket = 0;

			foreach (int addlCovID in addlCovIDs)
			{
				LimitInfo policyLimitInfo;

				if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(addlCovID, out policyLimitInfo))
				{
					switch (QuestionID)
					{
						case ABID.ADDL_COV_ACV:
							bucket += policyLimitInfo.GetACVAmount(false);
							break;
						case ABID.ADDL_COV_RC:
							bucket += policyLimitInfo.GetRCAmount(false);
							break;
						case ABID.ADDL_COV_OVERAGE:
							// The overage side follows the primary coverage's run-time apply-to,
							// not that of the additional coverage.
							bucket += policyLimitInfo.GetOverageAmount(_projAmounts.ReportTots.GetCoverageApplyTo(cov.ID) == CovApplyTo.RCV, false, null);
							break;
						// Another QuestionID returns NotFound only once some limit info is found;
						// with none found, the result is OK with 0.
						default:
							return ABStatus.NotFound;
					}
				}
			}

			_answer = bucket;
			return ABStatus.OK;
		}

		/// <summary>
		/// True when this coverage is the last one, in Items order, among additional coverages that
		/// share its associated coverage, pass the filter and have a non-zero item total. A primary
		/// coverage, or one whose own item total is zero, gives false.
		/// </summary>
		private bool IsLastAdditionalCov(ICoverageDoc cov)
		{
			if (!cov.IsAdditionalCoverage())
			{
				return false;
			}

			int covID = cov.AssociatedCoverageID;
			return _estData.Estimate.Adm.CoverageLossInfo.Coverages.Items
				.LastOrDefault(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == covID && CoverageIsInFilter(x) && !SysMath.IsZero(_projAmounts.ReportTots.GetItemTotalByCov(x.ID)))?.ID == cov.ID;
		}

		/// <summary>
		/// The filter's answer is read as a sublimit ID. With a further filter, the call goes on to
		/// the activity breakdown (after SetCoverageAndSublimit records the pair) or to grouping,
		/// without first checking that the sublimit exists on the coverage.
		/// </summary>
		private ABStatus GetValueFromSublimit(ABPair filter, ICoverageDoc cov)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.NotHandled;
			}
			int sublimitID = filter.Answer.GetInt();
			ABPair nextFilter = filter.Next;

			if (nextFilter != null)
			{
				switch ((ABID)nextFilter.Question.QuestionID)
				{
					case ABID.ACT_ACCUM:
						{
							SetCoverageAndSublimit(nextFilter, cov.ID, sublimitID);
							return GetValueFromActivityBreakdown(_projAmounts.Totals, nextFilter);
						}

					case ABID.GROUPING:
						{
							return GetValueFromGrouping(nextFilter, cov.ID, sublimitID);
						}

					default:
						{
							return ABStatus.NotHandled;
						}
				}
			}

			// Only for a final filter is the sublimit looked up on the coverage; an unknown ID
			// gives NotFound.
			ISubLimitDoc sublimit = cov.SubLimits.GetByID(sublimitID);
			if (sublimit == null)
			{
				return ABStatus.NotFound;
			}

			switch (QuestionID)
			{
				case ABID.COV_SUBLIMIT_ID:
					{
						// Gives the combined identifier from GetCovAndSublimitID for this coverage
						// and sublimit pair.
						_answer = GetCovAndSublimitID(cov.ID, sublimit.ID);
						return ABStatus.OK;
					}
				case ABID.NAME:
					{
						_answer = Translator.CoverageDescToDisplay(sublimit.Feature);
						return ABStatus.OK;
					}

				case ABID.SINGLE:
					{
						_answer = sublimit.SingleAmount;
						return ABStatus.OK;
					}

				case ABID.AGGREGATE:
					{
						_answer = sublimit.AggregateAmount;
						return ABStatus.OK;
					}

				case ABID.EXCEEDING_LIMITS_RAW:
					{
						// When GetSublimitInfo finds no info, the amount questions still return OK
						// with 0d, and SUBLIMIT_USED returns false.
						_answer = 0d;
						SingleAndAggLimitInfo limitInfo;

						if (GetSublimitInfo(cov.ID, sublimit.ID, out limitInfo))
						{
							// Overage is computed on the RCV side when the coverage's run-time
							// apply-to is RCV.
							_answer = limitInfo.GetOverageAmount(_projAmounts.ReportTots.GetCoverageApplyTo(cov.ID) == CovApplyTo.RCV);
						}

						return ABStatus.OK;
					}

				case ABID.ACV:
					{
						_answer = 0d;
						SingleAndAggLimitInfo limitInfo;

						if (GetSublimitInfo(cov.ID, sublimit.ID, out limitInfo))
						{
							_answer = limitInfo.ACV;
						}

						return ABStatus.OK;
					}

				case ABID.RCV:
					{
						_answer = 0d;
						SingleAndAggLimitInfo limitInfo;

						if (GetSublimitInfo(cov.ID, sublimit.ID, out limitInfo))
						{
							_answer = limitInfo.RCV;
						}

						return ABStatus.OK;
					}
                case ABID.SUBLIMIT_USED:
                    {
                        _answer = false;
                        SingleAndAggLimitInfo limitInfo;

                        if (GetSublimitInfo(cov.ID, sublimit.ID, out limitInfo))
                        {
                            _answer = limitInfo.HasItems();
                        }

                        return ABStatus.OK;
                    }
                case ABID.IS_ADDITIONAL_AMOUNT_LIMIT:
                    {
                        _answer = sublimit.IsAdditionalAmountLimit;
                        return ABStatus.OK;
                    }
				default:
					return ABStatus.NotHandled;
			}
		}
	}
}
