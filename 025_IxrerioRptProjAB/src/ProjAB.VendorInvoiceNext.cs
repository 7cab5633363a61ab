/*
 * Answers report questions about vendor invoices and roof slopes by walking a chain of ABPair
 * filters, one level per nested question, and putting the result in _answer with an ABStatus. The
 * invoice named at the first level is loaded by CheckCachedVendorInvDoc, and the deeper handlers
 * read _cachedVInvDoc, so that check runs before any of them. Enumeration across calls uses
 * _abEnum: ItemNum zero starts at the first entry, otherwise LastAnswer finds the previous entry
 * and steps to the next one. Each success writes the new answer back into LastAnswer.
 */
using System;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Rpt.Data;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Rpt.ContactAB;
using Ixrerio.Data.WorkOrderDoc;

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ProjAB : AnswerBase , IEstDataAB
	{
		#region roofslope

		/// <summary>
		/// Returns one value from the slope picked by the filter's integer answer, and only when
		/// this is the last filter level.
		/// </summary>
		private ABStatus GetValueFromRoofSlope([NotNull] ABPair filter, [NotNull] VIRoofSlopesDoc slopes)
		{
			if (filter.Next != null)
				return ABStatus.NotHandled;

			// One position is needed to pick one slope, so "all answers" is refused.
			if (filter.Answer.AllAnswers) { return ABStatus.WildcardNotSupported; }

			if (!(filter.Answer.Answer is Int32)) { return ABStatus.InvalidAnswerType; }

			int nth = filter.Answer.GetInt();
			VIRoofSlopeDoc roofSlope;
			// A position past the last slope ends the list instead of failing.
			if (!slopes.GetNth(nth, out roofSlope))
			{
				return ABStatus.EndOfList;
			}

			switch (QuestionID)
			{
				case ABID.DESC:
					_answer = roofSlope.SlopeFacing;
					return ABStatus.OK;

				case ABID.RoofSlopeQty:
					_answer = roofSlope.TotalCount;
					return ABStatus.OK;

				case ABID.SF:
					_answer = roofSlope.SFPerSlope;
					return ABStatus.OK;

				case ABID.HAIL:
					_answer = roofSlope.HailHits;
					return ABStatus.OK;

				case ABID.FALL:
					_answer = roofSlope.FootFall;
					return ABStatus.OK;

				case ABID.THRESHOLD:
					_answer = roofSlope.ReplacementThreshold;
					return ABStatus.OK;

				case ABID.RoofPercTotal:
					// The percentage is taken against the square footage of all slopes in the
					// collection, not this slope alone.
					_answer = roofSlope.GetPercentTotalRoof((double)slopes.TotalSquareFootage);
					return ABStatus.OK;
			}

			return ABStatus.NotHandled;
		}
		#endregion

		#region vendorinvoice
		/// <summary>
		/// Level one lists invoice IDs, level two picks an invoice and counts its roofs, and level
		/// three hands off to the claim summary or roof handler.
		/// </summary>
		private ABStatus GetNextValueFromVendorInvoice([NotNull] ABPair filter)
		{
			ABPair next = filter.Next;

			if (next == null)	// first level
			{
				if (QuestionID == ABID.VendorInvoices)
				{
					VendorInvoiceDoc vInvDoc;
					bool found = false;

					if (_abEnum.ItemNum == 0)
					{
						if (_estData.VendorInvoices.GetFirst(out vInvDoc))
						{
							found = true;
						}
					}
					else
					{
						// To resume, the previous invoice is found again by its stored ID and then
						// advanced; if that ID is no longer found, the list ends.
						if (_estData.VendorInvoices.Get(_abEnum.LastAnswer.ToString(), out vInvDoc) &&
							_estData.VendorInvoices.GetNext(ref vInvDoc))
						{
							found = true;
						}
					}

					if (found)
					{
						_answer = vInvDoc.GetID();
						_abEnum.LastAnswer = _answer;
						return ABStatus.OK;
					}

					return ABStatus.EndOfList;
				}

				return ABStatus.NotHandled;
			}

			if (next.Question.QuestionID != (int)ABID.VendorInvoices)
			{
				return ABStatus.NotHandled;
			}

			// Loads the invoice named by the filter into _cachedVInvDoc, which every deeper
			// handler below reads.
			if (!CheckCachedVendorInvDoc(next.Answer.GetString()))
			{
				return ABStatus.EndOfList;   // special semantics for no-more-vinvs
			}

			next = next.Next;
			if (next == null)	// second level
			{
				if (QuestionID == ABID.VIRoofs)
				{
					// Roofs are listed by position, so only their count is needed.
					return GetNextValueBasedOnEnumItemNum(_cachedVInvDoc.Roofs.Count);
				}
				
				return ABStatus.NotHandled;
			}
			
			switch (next.Question.QuestionID)
			{
				case (int)ABID.VIClaimSummary:
					return GetNextValueFromVIClaimSummary(next);

				case (int)ABID.VIRoofs:
					return GetNextValueFromVIRoof(next);
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// At its own last level this lists claim summary details by count or risk category names;
		/// deeper questions go to the risk, subrogation or salvage handlers.
		/// </summary>
		private ABStatus GetNextValueFromVIClaimSummary([NotNull] ABPair filter)
		{
			ABPair next = filter.Next;

			if (next == null)	// third level
			{
				bool found;

				switch (QuestionID)
				{
					case ABID.VIClaimSummaries:
						return GetNextValueBasedOnEnumItemNum(_cachedVInvDoc.ClaimSummary.ClaimSummaryDetails.Count);

					case ABID.RISK:
						{
							found = false;
							PropertyRiskCategoryDoc pRiskCatDoc;
							// Same resume pattern as for invoices, keyed on the category Name.
							if (_abEnum.ItemNum == 0 )
							{
								if (_cachedVInvDoc.ClaimSummary.RiskReview.GetFirst(out pRiskCatDoc))
								{
									found = true;
								}
							}
							else
							{
								if (_cachedVInvDoc.ClaimSummary.RiskReview.Get(_abEnum.LastAnswer.ToString(), out pRiskCatDoc) &&
									_cachedVInvDoc.ClaimSummary.RiskReview.GetNext(ref pRiskCatDoc))
								{
									found = true;
								}
							}

							if (found)
							{
								_answer = pRiskCatDoc.Name;
								_abEnum.LastAnswer = _answer;
								return ABStatus.OK;
							}

							return ABStatus.EndOfList;
						}
				}

				return ABStatus.NotHandled;
			}
			
			switch (next.Question.QuestionID)
			{
				case (int)ABID.RISK:
					return GetNextValueFromVIClaimRisk(next);

				case (int)ABID.SUBROGATION:
					return GetNextValueFromVIClaimSubrogation(next);

				case (int)ABID.SALVAGE:
					return GetNextValueFromVIClaimSalvage(next);
			}

			return ABStatus.NotHandled;
		}


		/// <summary>
		/// Lists the risk names in the category named by the filter's string answer, then the
		/// category's OtherText as one extra entry.
		/// </summary>
		private ABStatus GetNextValueFromVIClaimRisk([NotNull] ABPair filter)
		{
			if (filter.Next != null || QuestionID != ABID.ItemDescriptionN)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is String)) 
			{ 
				return ABStatus.InvalidAnswerType; 
			}
		
			PropertyRiskCategoryDoc pRiskCatDoc;
			if (!_cachedVInvDoc.ClaimSummary.RiskReview.Get(filter.Answer.GetString(), out pRiskCatDoc))
			{
				return ABStatus.EndOfList;
			}

			bool found = false;
			PropertyRiskDoc propertyRisk;
			if (_abEnum.ItemNum == 0)
			{
				if (pRiskCatDoc.GetFirst(out propertyRisk))
				{
					found = true;
				}
			}
			else
			{
				if (pRiskCatDoc.Get(_abEnum.LastAnswer.ToString(), out propertyRisk) &&
					pRiskCatDoc.GetNext(ref propertyRisk))
				{
					found = true;
				}
			}

			if (found)
			{
				_answer = propertyRisk.Name;
				_abEnum.LastAnswer = _answer;
				return ABStatus.OK;
			}
			else						// See if we need to add "Other"
			{
				// With Count 3 and no risk left at ItemNum 3, 3 <= 3 returns OtherText; at ItemNum
				// 4 the test fails and the list ends.
				if (pRiskCatDoc.OtherText.Length > 0 &&
					_abEnum.ItemNum <= pRiskCatDoc.Count)
				{
					_answer = pRiskCatDoc.OtherText;
					_abEnum.LastAnswer = _answer;
					return ABStatus.OK;
				}
			}

			return ABStatus.EndOfList;
		}

		private ABStatus GetNextValueFromVIClaimSubrogation([NotNull] ABPair filter)
		{
			if (filter.Next != null) 
			{
				return ABStatus.NotHandled;
			}

			switch (QuestionID)
			{
				case ABID.ContactAddresses:
					// The shared ContactAB enumerators take _abEnum to keep their own resume state
					// and write _answer themselves.
					return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromAddresses(_cachedVInvDoc.ClaimSummary.Subrogation.Addresses, _abEnum, out _answer);

				case ABID.ContactPhones:
					return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromContactMethods(
						_cachedVInvDoc.ClaimSummary.Subrogation.ContactMethods, _abEnum, out _answer);
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Lists item IDs from the estimate data rather than the cached invoice, using the first
		/// and next item helpers with the same arguments each time.
		/// </summary>
		private ABStatus GetNextValueFromVIClaimSalvage([NotNull] ABPair filter)
		{
			if (filter.Next != null || QuestionID != ABID.ItemDescriptionN)
			{
				return ABStatus.NotHandled;
			}

			bool found = false;
			ItemDoc itemDoc = null;

			if (_abEnum.ItemNum == 0)
			{
				if (_estData.GetFirstItemForSum(0, out itemDoc, true))
				{
					found = true;
				}

			}
			else
			{
				ItemDoc curItemDoc;

				// LastAnswer holds an item ID here, so it is cast to int to find the previous item
				// before stepping on.
				if (_estData.Get((int)_abEnum.LastAnswer, out curItemDoc) &&
					curItemDoc != null)
				{
					if (_estData.GetNextItemForSum(0, curItemDoc, out itemDoc, true))
					{
						found = true;
					}
				}    
			}

			if (found)
			{
				_answer = itemDoc.ID;
				_abEnum.LastAnswer = _answer;
				return ABStatus.OK;
			}

			return ABStatus.EndOfList;
		}

		/// <summary>
		/// The filter's integer answer picks a roof by position; at the last level its depreciation
		/// items or slopes are listed by count.
		/// </summary>
		private ABStatus GetNextValueFromVIRoof([NotNull] ABPair filter)
		{
			if (!(filter.Answer.Answer is Int32))
			{
				return ABStatus.InvalidAnswerType;
			}

			int nth = filter.Answer.GetInt();
			VIRoofDoc roof;
			if (!_cachedVInvDoc.Roofs.GetNth(nth, out roof))
			{
				return ABStatus.EndOfList;
			}

			ABPair next = filter.Next;
			if (next == null)	// third level
			{
				switch (QuestionID)
				{
					case ABID.ItemDescriptionN:
						return GetNextValueBasedOnEnumItemNum(roof.DeprItems.Count);
				
					case ABID.RoofSlopes:
						return GetNextValueBasedOnEnumItemNum(roof.RoofSlopes.Count);
				}
				return ABStatus.NotHandled;
			}

			// Questions nested below a roof's own level are left to other handlers.
			return ABStatus.NotHandled;
		}

		#endregion
	}
}
