/*
 * Answers report-field questions for several claim report documents (general loss statement, loss
 * information, narrative, notice of loss, preliminary report and preliminary damage assessment) by
 * walking an ABPair filter chain. Most methods first reject a wildcard answer on the current link.
 * When the link has no Next, they switch on the shared _question ID, store the value in the shared
 * _answer field and return OK. When a Next link exists, they switch on that link's question ID and
 * pass the matching sub-document and the next link to a narrower method. The chain picks the
 * document path, _question alone picks the final field, and unmatched IDs fall through to
 * WildcardNotSupported.
 */
using System;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Core.Sys.Drawing;

namespace Ixrerio.Rpt.ProjAB {
	public partial class ClaimAB {

		/// <summary>
		/// Resolves a question against the general loss statement, either from the document's own
		/// fields, from coverage totals in _estData, or by descending into one of its amount
		/// groups.
		/// </summary>
		private ABStatus GetValueFromGeneralLossStatement([NotNull] GLStatementDoc doc, 
		                                                  [NotNull] ABPair filter) {
			// Called first, before even the wildcard check, so it runs on every request for this
			// document, including ones that end up rejected.
			EnsureLossRecapUpdated();

			// A filter link asking for all answers cannot be resolved to one value here, so the
			// request stops before any field is read.
			if (filter.Answer.AllAnswers) {
				return ABStatus.WildcardNotSupported;
			} 

			// The next link decides the mode: without one, this document holds the leaf field;
			// with one, the request continues into a sub-group.
			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property
				

				switch ( (ABID) _question.QuestionID ) {
					case ABID.ADVANCES:
						_answer = doc.Advances;
						return ABStatus.OK;
					case ABID.DUE:
						_answer = doc.DueInsured;
						return ABStatus.OK;
					case ABID.NET:
						_answer = doc.NetClaim;
						return ABStatus.OK;
					case ABID.NON_RECOVERABLE:
						_answer = doc.NonrecoverableDepreciation;
						return ABStatus.OK;
					case ABID.PAYABLE:
						_answer = doc.ClaimPayable;
						return ABStatus.OK;
					case ABID.EXPLANATION:
						_answer = doc.UserSetExplanation;
						return ABStatus.OK;
					case ABID.RECOVERABLE:
						_answer = doc.RecoverableDepreciation;
						return ABStatus.OK;
					case ABID.RecoverableDepreciation:
						 // Derived value, not a stored field: recoverable depreciation minus the
						 // over-limits total, rounded to two decimals. For example, 1200.456 minus
						 // 200.1 gives 1000.356, stored as 1000.36.
						 _answer = SysMath.Round(doc.RecoverableDepreciation - _estData.Adm.CoverageLossInfo.Total_OverLimits(),2);
						return ABStatus.OK;

					case ABID.DEDUCT:
						_answer = doc.Deductible;
						return ABStatus.OK;

					case ABID.Recoverable_Depreciation:
						// These totals come from the estimate's coverage loss info rather than
						// from the statement document, and each is called with a null argument.
						_answer = _estData.Adm.CoverageLossInfo.Total_LossRecapRCL(null);
						return ABStatus.OK;

					case ABID.Betterment:
						_answer = _estData.Adm.CoverageLossInfo.Total_LossRecapBetterment(null);
						return ABStatus.OK;

					case ABID.TotalOverLimits:
						_answer = _estData.Adm.CoverageLossInfo.Total_OverLimits();
						return ABStatus.OK;

					case ABID.LossRecapACVLoss:
						_answer = _estData.Adm.CoverageLossInfo.Total_LossRecapACVLoss(null);
						return ABStatus.OK;

					case ABID.REPORT_UPDATED:
						// Answers true unconditionally; the only work done for this question is
						// the EnsureLossRecapUpdated call at the top of the method.
						_answer = true;
						return ABStatus.OK;
				}

				
			} else {

				// ACV, depreciation, limit and RCV are amount groups, and GetValueFromAmounts
				// resolves the rest of the chain starting from the next link.
				switch ( (ABID) nextFilter.Question.QuestionID ) {
					case ABID.ACV:
						return GetValueFromAmounts( doc.ACV, nextFilter );
					case ABID.DEPREC:
						return GetValueFromAmounts( doc.Depreciation, nextFilter );
					case ABID.LIMIT:
						return GetValueFromAmounts( doc.Limit, nextFilter );
					case ABID.RCV:
						return GetValueFromAmounts( doc.RCV, nextFilter );
				}
			}
			// Shared fallback for both branches: an unknown leaf ID and an unknown sub-group ID
			// both end with this status, not NotFound.
			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Resolves a question against the loss information document, either from a direct field or
		/// from one of its many amount groups.
		/// </summary>
		private ABStatus GetValueFromLossInfo( [NotNull] LossInfoDoc doc,
														   [NotNull] ABPair filter ) {
			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			} 

			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property
				

				switch ( (ABID) _question.QuestionID ) {
					// These auto-transfer IDs return the same status the method uses for unmatched
					// IDs, so none of them is ever answered from loss information.
					case ABID.AutoTransBurrowedSepticTank:
					case ABID.AutoTransSiteSanitation:
					case ABID.AutoTransTankEmptying:
					case ABID.AutoTransToiletRental:
					case ABID.AutoTransWaterTesting:
						return ABStatus.WildcardNotSupported;
					case ABID.ALE:
						_answer = doc.ALE;
						return ABStatus.OK;
					case ABID.LOSS:
						_answer = doc.DescLossInfo;
						return ABStatus.OK;
					case ABID.FRV:
						_answer = doc.FRV;
						return ABStatus.OK;
					case ABID.PROBABLE_AMOUNT_LOSS:
						_answer = doc.ProbableAmountLoss;
						return ABStatus.OK;
					case ABID.POLICE_REPORTED:
						_answer = doc.PoliceReported;
						return ABStatus.OK;
					case ABID.RECEIVED_BY:
						_answer = doc.ReceivedBy;
						return ABStatus.OK;
					case ABID.REFERRED_BY:
						_answer = doc.ReferredBy;
						return ABStatus.OK;
					case ABID.REFERRED_BY_PHONE:
						// The answer is a formatted string, not the raw field: number and
						// extension are joined with the default separator using the report's phone
						// format, and the Canadian availability flag from the estimate state is
						// passed in as well.
						_answer = PhoneFormatting.FormatPhone( doc.ReferredByPhone, doc.ReferredByPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, GetPhoneFormat(),
							((ICoreState) _estData.Xm8State).IsAvailable( AvailableEnum.Canadian ) );
						return ABStatus.OK;
				}

				
			} else {

				// Each case picks one amount group from the document, and the next link then
				// chooses the value inside it.
				switch ( (ABID) nextFilter.Question.QuestionID ) {
					case ABID.ACV:
						return GetValueFromAmounts( doc.ACV, nextFilter );
					case ABID.DEPREC:
						return GetValueFromAmounts( doc.Depreciation, nextFilter );
					case ABID.EXCESS:
						return GetValueFromAmounts( doc.Excess, nextFilter );
					case ABID.LOSS:
						return GetValueFromAmounts( doc.Loss, nextFilter );
					case ABID.RECOVERABLE:
						return GetValueFromAmounts( doc.RecoverableDepreciation, nextFilter );
					case ABID.REMOVAL:
						return GetValueFromAmounts( doc.Removal, nextFilter );
					case ABID.SALVAGE:
						return GetValueFromAmounts( doc.Salvage, nextFilter );

					case ABID.ACV_CLAIM:
						return GetValueFromAmounts( doc.ACVClaim, nextFilter );
					case ABID.ADVANCES:
						return GetValueFromAmounts( doc.Advances, nextFilter );
					case ABID.EST_REPL_COST:
						return GetValueFromAmounts( doc.EstimatedReplacementCost, nextFilter );
					case ABID.RCV_CLAIM:
						return GetValueFromAmounts( doc.RCVClaim, nextFilter );
				}
			}
			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Resolves a question against the narrative report, either from its header fields, from
		/// totals over its items, or by indexing into its enclosures, items or sections.
		/// </summary>
		private ABStatus GetValueFromNarrative( [NotNull] NarrativeRptDoc doc, 
		                                                    [NotNull] Core.Sys.ABPair filter ) {
			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			} 

			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property

				switch ( (ABID) _question.QuestionID ) {
					case ABID.ADJUSTER:
						_answer = doc.AdjusterName;
						return ABStatus.OK;

					case ABID.CC:
						_answer = doc.CC;
						return ABStatus.OK;

					case ABID.DATE:
						_answer = doc.ReportDate;
						return ABStatus.OK;

					case ABID.HEADING:
						_answer = doc.ReportHeading;
						return ABStatus.OK;

					case ABID.NOTES:
						_answer = doc.Notes;
						return ABStatus.OK;

					case ABID.OPN_STAT:
						_answer = doc.OpeningStatement;
						return ABStatus.OK;

					case ABID.REPORT_TITLE:
						_answer = doc.Title;
						return ABStatus.OK;

					case ABID.NarrativeTotalInsurance:
						// Totals are read from the item collection rather than from any single
						// item; a per-item value is reached through the NarrativeItemCounter
						// branch instead.
						_answer = doc.Items.TotalInsurance;
						return ABStatus.OK;

					case ABID.EST_LOSS:
						_answer = doc.Items.TotalEstimatedLoss;
						return ABStatus.OK;

					case ABID.AMOUNT:
						_answer = doc.Items.TotalAmountPaid;
						return ABStatus.OK;

					case ABID.NFIPHeaderCheckBox:
					case ABID.NarrativeNFIPFloodHeaderFrom:
						// Answered from claim info rather than the narrative document, with the
						// FEMA flood flag from the estimate info; the same call appears in the
						// notice of loss, preliminary report and damage assessment methods.
						_answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
						return ABStatus.OK;

					case ABID.ATTENTION:
						_answer = doc.Attention;
						return ABStatus.OK;
					case ABID.CheckboxPrintTranslationSheet:
						// True when there is any note text or at least one item. For example,
						// empty notes with two items gives true, and empty notes with no items
						// gives false.
						if ( doc.Notes.Length > 0 || doc.Items.Count > 0 ) {
							_answer = true;
						} else {
							_answer = false;
						}
						return ABStatus.OK;
				}

				
			} else {

				switch ( (ABID) nextFilter.Question.QuestionID ) {
					case ABID.ENCLOSURE:
						// The next link's answer must be a boxed Int32 used as an index; any other
						// answer type, such as a string, gives NotFound without touching the
						// collection.
						if ( nextFilter.Answer.Answer is Int32 ) {
							return GetValueFromEnclosure( doc.Enclosures[nextFilter.Answer.GetInt()], nextFilter );
						}
						return ABStatus.NotFound;

					case ABID.NarrativeItemCounter:
						if ( nextFilter.Answer.Answer is Int32 ) {
							// The item at the given index is handed on with the next link.
							// GetValueFromNarrativeItem then answers by _question, so any links
							// after this one are not consulted.
							return GetValueFromNarrativeItem( doc.Items[nextFilter.Answer.GetInt()], nextFilter );
						}
						return ABStatus.NotFound;

					case ABID.NarrativeSection:
						if ( nextFilter.Answer.Answer is Int32 ) {
							return GetValueFromNarrativeSections( doc.Sections[nextFilter.Answer.GetInt()], nextFilter );
						}
						return ABStatus.NotFound;

				}
			}
			return ABStatus.WildcardNotSupported;

		}

		/// <summary>
		/// Leaf handler for one narrative item; it has no NotNull mark because a null item is
		/// answered with NotHandled.
		/// </summary>
		private ABStatus GetValueFromNarrativeItem( NarrItemDoc doc,
		                                                        [NotNull] Core.Sys.ABPair filter ) {

			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			// The null check comes after the wildcard check, so a wildcard on a null item still
			// reports WildcardNotSupported.
			if ( doc == null ) {
				return ABStatus.NotHandled;
			}

			switch ( (ABID) _question.QuestionID ) {
				case ABID.AMOUNT:
					_answer = doc.AmountPaid;
					return ABStatus.OK;
				case ABID.Description:
					_answer = doc.Description;
					return ABStatus.OK;
				case ABID.EST_LOSS:
					_answer = doc.EstimatedLoss;
					return ABStatus.OK;
				case ABID.NarrativeTotalInsurance:
					_answer = doc.Insurance;
					return ABStatus.OK;
			}

			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Leaf handler for one narrative section, with the same wildcard-then-null order as the
		/// item handler.
		/// </summary>
		private ABStatus GetValueFromNarrativeSections( NarrSectionDoc doc,
														[NotNull] ABPair filter ) {

			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			if ( doc == null ) {
				return ABStatus.NotHandled;
			}

			switch ( (ABID) _question.QuestionID ) {
				case ABID.NAME:
					_answer = doc.Name;
					return ABStatus.OK;

				case ABID.SECTION_TITLE:
					_answer = doc.Text;
					return ABStatus.OK;

				case ABID.NarrativeSectionInstructions:
					_answer = doc.Instructions;
					return ABStatus.OK;
			}

			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Resolves a question against the notice of loss, either from its own fields or by
		/// descending into its building, contents or other-insurance parts.
		/// </summary>
		private ABStatus GetValueFromNoticeOfLoss( [NotNull] NoticeOfLossDoc doc,
										   [NotNull] Core.Sys.ABPair filter ) {


			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}

			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property

				switch ( (ABID) _question.QuestionID ) {

					case ABID.DATE:
						_answer = doc.ReportDate;
						return ABStatus.OK;

					case ABID.MortgageeAddress:
						_answer = doc.MortgageeAddress;
						return ABStatus.OK;

					case ABID.NFIPHeaderCheckBox:
						_answer = _estData.ClaimInfo.GetPrintNFIPHeader( _estData.Info.IsFemaFlood );
						return ABStatus.OK;

					case ABID.CatSerialNo:
						_answer = doc.CatSerialNo;
						return ABStatus.OK;

					case ABID.CAT_ZONE:
						_answer = doc.CatZone;
						return ABStatus.OK;

					case ABID.COPY1:
						_answer = doc.Copy1;
						return ABStatus.OK;

					case ABID.COPY2:
						_answer = doc.Copy2;
						return ABStatus.OK;

					case ABID.COPY3:
						_answer = doc.Copy3;
						return ABStatus.OK;

					case ABID.ECAdjuster:
						_answer = doc.ECAdjuster;
						return ABStatus.OK;

					case ABID.EST_LOSS:
						_answer = doc.EstimatedLoss;
						return ABStatus.OK;

					case ABID.NFIPFloodZoneCheckBox:
						_answer = doc.Flood;
						return ABStatus.OK;

					case ABID.ForwardedAdjuster:
						_answer = doc.ForwardedAdjuster;
						return ABStatus.OK;

					case ABID.MudslideZoneCheckBox:
						_answer = doc.Mudslide;
						return ABStatus.OK;

					case ABID.ProbableLoss:
						_answer = doc.ProbableLoss;
						return ABStatus.OK;

					case ABID.LossLocation:
						_answer = doc.PropertyLocation;
						return ABStatus.OK;

					case ABID.REMARKS:
						_answer = doc.Remarks;
						return ABStatus.OK;

				}

				
			} else {

				switch ( (ABID) nextFilter.Question.QuestionID ) {
					case ABID.EnclosureBuilding:
						// Recurses into the overload for NOLBuildingDoc; which overload is chosen
						// depends on the static type of the argument.
						return GetValueFromNoticeOfLoss( doc.Building, nextFilter);

					case ABID.CONTENTS:
						// Contents is cast so that it goes through the same building overload,
						// where the EnclosureBuilding case can answer from the contents-specific
						// InBuilding field.
						return GetValueFromNoticeOfLoss( (NOLBuildingDoc) doc.Contents, nextFilter);

					case ABID.OtherInsApplicable:
						// Other insurance has its own leaf handler, because its EnclosureBuilding
						// and CONTENTS IDs mean flags on that part rather than sub-documents.
						return GetValueFromNoticeOfLossOtherInsurance( doc.OtherInsurance, nextFilter);
				}
			}

			return ABStatus.WildcardNotSupported;
		}


		/// <summary>
		/// Leaf handler shared by the building and contents parts of the notice of loss. It reads
		/// _question directly and does not look at any further links.
		/// </summary>
		private ABStatus GetValueFromNoticeOfLoss( [NotNull] NOLBuildingDoc doc,
				   [NotNull] Core.Sys.ABPair filter ) {


			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			switch ( (ABID) _question.QuestionID ) {
				case ABID.BASEMENT:
					_answer = doc.HasBasement;
					return ABStatus.OK;

				case ABID.EnclosureBuilding:
					// Only a contents part carries InBuilding; for a plain building part the break
					// below leads to the WildcardNotSupported fallback.
					var nolContentsDoc = doc as NOLContentsDoc;
					if ( nolContentsDoc != null ) {
						_answer = nolContentsDoc.InBuilding;
						return ABStatus.OK;
					}
					break;
				case ABID.CONSTRUCTION:
					_answer = doc.Construction;
					return ABStatus.OK;

				case ABID.FAMILIES:
					_answer = doc.Families;
					return ABStatus.OK;

				case ABID.STORIES:
					_answer = doc.Stories;
					return ABStatus.OK;

			}
			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Leaf handler for the other-insurance part; the same IDs that select sub-parts one level
		/// up are answered here as plain fields.
		/// </summary>
		private ABStatus GetValueFromNoticeOfLossOtherInsurance( [NotNull] NOLOtherInsDoc doc,
				   [NotNull] Core.Sys.ABPair filter ) {


			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			switch ( (ABID) _question.QuestionID ) {
				case ABID.Description:
					_answer = doc.Description;
					return ABStatus.OK;

				case ABID.EnclosureBuilding:
					_answer = doc.Building;
					return ABStatus.OK;

				case ABID.OtherInsApplicable:
					_answer = doc.Any;
					return ABStatus.OK;

				case ABID.CONTENTS:
					_answer = doc.Contents;
					return ABStatus.OK;

			}
			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Resolves a question against the preliminary report, either from a few direct fields or
		/// by routing the next link to a dedicated handler for each section of the report.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRpt( [NotNull] PreliminaryRptDoc doc,
										   [NotNull] Core.Sys.ABPair filter ) {


			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property

				switch ( (ABID) _question.QuestionID ) {
					case ABID.DATE:
						_answer = doc.ReportDate;
						return ABStatus.OK;

					case ABID.NFIPHeaderCheckBox:
						_answer = _estData.ClaimInfo.GetPrintNFIPHeader( _estData.Info.IsFemaFlood );
						return ABStatus.OK;

					case ABID.BodyWaterName:
						_answer = doc.BodyOfWater;
						return ABStatus.OK;

					case ABID.GageLocation:
						_answer = doc.Distance;
						return ABStatus.OK;
				}

				
			} else {

				switch ( (ABID) nextFilter.Question.QuestionID ) {
					case ABID.ADVANCES:
						return GetValueFromPreliminaryRptAdvance( doc.AdvancePayment, nextFilter );

					case ABID.BASEMENT:
						return GetValueFromPreliminaryRptBasement( doc.Basement, nextFilter );

					case ABID.EditionInformation:
						// The edition, form, program and verified handlers receive the whole
						// report and no filter, so no wildcard check on the next link is made on
						// these paths.
						return GetValueFromPreliminaryRptEdition( doc );

					case ABID.ExteriorStructure:
						return GetValueFromPreliminaryRptExtStruct( doc.ExteriorStructure, nextFilter );

					case ABID.FormInformation:
						return GetValueFromPreliminaryRptForm( doc );

					case ABID.Occupied:
						return GetValueFromPreliminaryRptOccupancy( doc.Occupancy, nextFilter );

					case ABID.DamageOriginatedCheckbox:
						return GetValueFromPreliminaryRptOrigin( doc.Origin, nextFilter );

					case ABID.PreliminaryRptProgram:
						return GetValueFromPreliminaryRptProgram( doc );

					case ABID.PreliminaryRptVerified:
						return GetValueFromPreliminaryRptVerified( doc );

					case ABID.EnclosureBuilding:
						return GetValueFromPreliminaryRptBuilding( doc.Building, nextFilter );

					case ABID.CONTENTS:
						return GetValueFromPreliminaryRptContents( doc.Contents, nextFilter );

					case ABID.Enclosures:
						// Enclosures go through the generic document-list handler rather than a
						// preliminary-report-specific one.
						return GetValueFromDocuments( doc.Enclosures, nextFilter );

					case ABID.ExteriorWalls:
						return GetValueFromPreliminaryRptExtWall( doc.ExteriorWalls, nextFilter );

					case ABID.FOUNDATION:
						return GetValueFromPreliminaryRptFoundation( doc.Foundation, nextFilter );

				}
			}

			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Resolves a question against the preliminary damage assessment. Only leaf fields are
		/// handled: a chain with a Next link matches no case and returns WildcardNotSupported.
		/// </summary>
		private ABStatus GetValueFromPreliminaryDamageAssessment( [NotNull] PrelimDmgAssessmentDoc doc,
				   [NotNull] Core.Sys.ABPair filter ) {

			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property

				switch ( (ABID) _question.QuestionID ) {
					case ABID.NFIPHeaderCheckBox:
						_answer = _estData.ClaimInfo.GetPrintNFIPHeader( _estData.Info.IsFemaFlood );
						return ABStatus.OK;

					case ABID.PreliminaryFICONumber:
						_answer = doc.FICONumber;
						return ABStatus.OK;

					case ABID.PreliminarySecondCoverageARepairCost:
						_answer = doc.RepairCost1st;
						return ABStatus.OK;

					case ABID.PreliminarySecondName:
						_answer = doc.Insured2nd;
						return ABStatus.OK;

					case ABID.PreliminarySecondPropertyAddressLine1:
						_answer = doc.Street2nd;
						return ABStatus.OK;

					case ABID.PreliminarySecondPropertyAddressLine2:
						_answer = doc.CityStZip2nd;
						return ABStatus.OK;

					case ABID.PreliminarySecondPolicyNumber:
						_answer = doc.PolicyNo2nd;
						return ABStatus.OK;

					case ABID.PreliminarySecondERCRepairCost:
						_answer = doc.RepairCost2nd;
						return ABStatus.OK;

					case ABID.PreliminarySecondERCRCV:
						_answer = doc.RCV2nd;
						return ABStatus.OK;

					case ABID.PreliminarySecondERCACV:
						_answer = doc.ACV2nd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdName:
						_answer = doc.Insured3rd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdPropertyAddressLine1:
						_answer = doc.Street3rd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdPropertyAddressLine2:
						_answer = doc.CityStZip3rd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdPolicyNumber:
						_answer = doc.PolicyNo3rd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdERCRepairCost:
						_answer = doc.RepairCost3rd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdERCRCV:
						_answer = doc.RCV3rd;
						return ABStatus.OK;

					case ABID.PreliminaryThirdERCACV:
						_answer = doc.ACV3rd;
						return ABStatus.OK;
				}
			}
			return ABStatus.WildcardNotSupported;
		}
		/// <summary>
		/// Leaf handler for the advance payment section, giving building, contents or requested
		/// amount; further links are not examined.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptAdvance([NotNull] AdvanceDoc doc,
				   [NotNull] Core.Sys.ABPair filter ) {

					if ( filter.Answer.AllAnswers ) {
						return ABStatus.WildcardNotSupported;
					}


					switch ( (ABID) _question.QuestionID ) {
						case ABID.CONTENTS:
							_answer = doc.Contents;
							return ABStatus.OK;

						case ABID.EnclosureBuilding:
							_answer = doc.Building;
							return ABStatus.OK;

						case ABID.AmountRequested:
							_answer = doc.Requested;
							return ABStatus.OK;

					}
					return ABStatus.WildcardNotSupported;
				}

		/// <summary>
		/// Resolves basement questions: elevated and floodproofed are direct leaves, and the
		/// enclosure and type links lead to handlers that answer either the stored enum or a check
		/// against one of its values.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBasement( [NotNull] BasementDoc doc,
				   [NotNull] Core.Sys.ABPair filter ) {

			if ( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			}


			ABPair nextFilter = filter.Next;

			if ( nextFilter == null ) {
				// Finally we've reached the property

				switch ( (ABID) _question.QuestionID ) {
					case ABID.ELEVATED:
						_answer = doc.Elevated;
						return ABStatus.OK;

					case ABID.FLOODPROOFED:
						_answer = doc.Floodproofed;
						return ABStatus.OK;
				}

			} else {
				switch ( (ABID) nextFilter.Question.QuestionID ) {
					case ABID.ENCLOSURE:
						// Only the document is passed on, so the enclosure handler answers from
						// _question alone and makes no wildcard check of its own.
						return GetValueFromPreliminaryRptBasementEnclosure( doc );

					case ABID.GenericTypeU5EData:
						return GetValueFromPreliminaryRptBasementType( doc );
				}
			}

			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Asking for ENCLOSURE gives the stored enum itself, while each option ID gives a bool for
		/// whether it is the stored value. For example, with Enclosure set to Wall, Wall answers
		/// true and FireDepartment, PoliceDepartment and NONE answer false.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBasementEnclosure( [NotNull] BasementDoc doc ) {

			switch ( (ABID) _question.QuestionID ) {
				case ABID.ENCLOSURE:
					_answer = doc.Enclosure;
					return ABStatus.OK;

				case ABID.FireDepartment:
					_answer = doc.Enclosure == BasementEnclosureEnum.FireDept;
					return ABStatus.OK;

				case ABID.NONE:
					_answer = doc.Enclosure == BasementEnclosureEnum.None;
					return ABStatus.OK;

				case ABID.PoliceDepartment:
					_answer = doc.Enclosure == BasementEnclosureEnum.PoliceDept;
					return ABStatus.OK;

				case ABID.Wall:
					_answer = doc.Enclosure == BasementEnclosureEnum.Wall;
					return ABStatus.OK;

			}
			return ABStatus.WildcardNotSupported;
		}

		/// <summary>
		/// Works like the enclosure handler but on the basement Type, with no NONE case; an
		/// unmatched ID returns WildcardNotSupported. For example, a FireDept type answers true for
		/// FireDepartment and false for Wall.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBasementType( [NotNull] BasementDoc doc ) {

			switch ( (ABID) _question.QuestionID ) {
					case ABID.GenericTypeU5EData:
					_answer = doc.Type;
					return ABStatus.OK;

					case ABID.FireDepartment:
					_answer = doc.Type == BasementTypeEnum.FireDept;
					return ABStatus.OK;

					case ABID.PoliceDepartment:
					_answer = doc.Type == BasementTypeEnum.PoliceDept;
					return ABStatus.OK;

					case ABID.Wall:
					_answer = doc.Type == BasementTypeEnum.Wall;
					return ABStatus.OK;

				}
			return ABStatus.WildcardNotSupported;
		}
	}
}
