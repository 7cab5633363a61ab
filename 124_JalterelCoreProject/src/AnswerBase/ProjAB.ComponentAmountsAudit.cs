/*
 * Answers report questions about estimate components, coverages, editing sessions, ownership
 * periods, audit entries, sketch takeoffs and roof images. Each method reads QuestionID, and
 * sometimes the next node of an ABPair filter chain, then either stores the value in _answer and
 * returns OK, or returns NotFound, InvalidAnswer or NotHandled. Component values come from two
 * places: the estimate's component document, fetched by ID, and the accumulated ComponentInfo
 * amounts. When a fake credit BSC entry is passed, it is resolved through its original component
 * ID, and its price and amount values are turned into credit amounts. Session, ownership and audit
 * lookups cache the last index they resolved, and their times are converted into the estimate's
 * time zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Pricelist.Calculations;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using NodaTime;
using NodaTime.TimeZones;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		/// <summary>
		/// Answers a component-level question. A null cmpInfo means the component was not
		/// accumulated: cmpID stays -1, WAS_ACCUMED answers false, and the amount questions return
		/// InvalidAnswer. Questions not listed in either group fall through to NotHandled.
		/// </summary>
		private ABStatus GetValueFromComponent(ComponentInfo cmpInfo, bool isFakeCreditBsc)
		{
			int cmpID = -1;
			bool wasAccumed = false;
			if (cmpInfo != null)
			{
				// A fake credit BSC entry has no document of its own, so its values are read from
				// the component it was derived from.
				cmpID = isFakeCreditBsc ? cmpInfo.FakeCmpOrigID : cmpInfo.CmpID;
				wasAccumed = true;
			}
			switch (QuestionID)
			{
				case ABID.WAS_ACCUMED:
					_answer = wasAccumed;
					return ABStatus.OK;
				case ABID.DIV:
				case ABID.CODE:
				case ABID.DESC:
				case ABID.UNIT:
				case ABID.UNIT_PRICE:
				case ABID.IS_TAXABLE:
				case ABID.IS_CONT_SUPP:
				case ABID.PRICE_CHANGED:
				case ABID.BSC_APPLY:
				case ABID.BSC_QTY:
				case ABID.BSC_QTY_CHANGED:
				case ABID.BSC_DESC:
          case ABID.APPLY:
          case ABID.APPLY_TEXT:
					{
						// This group reads only the component document, so it works even when the
						// component was not accumulated, as long as the lookup by cmpID succeeds.
						IComponentDoc cmp;
                        if (_estData.Estimate.Get(cmpID, out cmp))
                        {
                            switch (QuestionID)
                            {
                                case ABID.DIV:
                                    _answer = cmp.GetDiv();
                                    return ABStatus.OK;
                                case ABID.CODE:
                                    {
                                        string code = Translator.CmpCodeToDisplay(cmp.GetDiv(), cmp.Code, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                                        _answer = code;
                                        return ABStatus.OK;
                                    }
                                case ABID.DESC:
                                    {
                                        string desc = Translator.CmpDescToDisplay(cmp.GetDiv(), cmp.Code, cmp.Desc, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                                        _answer = desc;
                                        return ABStatus.OK;
                                    }
                                case ABID.UNIT:
                                    {
                                        string unitCode = cmp.Unit;
                                        unitCode = Translator.UnitCodeToDisplay(unitCode, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                                        _answer = unitCode;
                                        return ABStatus.OK;
                                    }
                                case ABID.UNIT_PRICE:
                                    double price = cmp.GetComponentUnitPrice();
                                    // Only unit price and extended amount pass through
                                    // Calculate.CreditAmount for fake credit entries; the flags,
                                    // codes and quantities are returned unchanged.
                                    _answer = isFakeCreditBsc ? Calculate.CreditAmount(price) : price;
                                    return ABStatus.OK;
                                case ABID.IS_TAXABLE:
                                    _answer = cmp.Taxable;
                                    return ABStatus.OK;
                                case ABID.IS_CONT_SUPP:
                                    _answer = cmp.ContractorSupplied;
                                    return ABStatus.OK;
                                case ABID.BSC_APPLY:
                                    // BSC_APPLY is true only when the estimate uses the BSC labour
                                    // cost model with breakout labour efficiencies and the
                                    // component itself has BscApplies set; any one of the three
                                    // being false yields false.
                                    _answer = _estData.Estimate.Prm.LaborCostModel == LCMChoice.BSC &&
                                        _estData.Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.RSRWithBreakout &&
                                        cmp.BscApplies;
                                    return ABStatus.OK;
                                case ABID.BSC_QTY:
                                    _answer = cmp.BscQty;
                                    return ABStatus.OK;
                                case ABID.BSC_DESC:
                                    // BSC_DESC leaves the inner switch through break rather than
                                    // return, and reaches the shared OK return after the switch.
                                    _answer = cmp.BscDesc;
                                    break;
                                case ABID.PRICE_CHANGED:
                                    _answer = cmp.PriceModified;
                                    return ABStatus.OK;
                                case ABID.BSC_QTY_CHANGED:
                                    _answer = cmp.BscQtyModified;
                                    return ABStatus.OK;
                                case ABID.APPLY:
                                    _answer = (int)_estData.GetBscApplyType(cmp);
                                    return ABStatus.OK;
                                case ABID.APPLY_TEXT:
                                    _answer = _estData.GetBscApplyTextForDisplay(cmp);
                                    return ABStatus.OK;
                            }
                            return ABStatus.OK;
                        }
                        else
                        {
                            return ABStatus.NotFound;
                        }
					}
				case ABID.QTY:
				case ABID.UNADJ_QTY:
				case ABID.AMOUNT:
				case ABID.EXT_PRICE_DIFF:
				case ABID.BSC_AMT:
				case ABID.BSC_FAC_AMT:
				case ABID.BSC_UNFAC_AMT:
				case ABID.BSC_IS_OP:
				case ABID.BSC_IS_PWI_ONLY:
				case ABID.LABOR_UNITS:
					{
						// The accumulated amounts exist only on ComponentInfo, so a component
						// without one answers InvalidAnswer instead of a zero.
						if (wasAccumed)
						{
							switch (QuestionID)
							{
								case ABID.QTY:
									// Both flags are true here, which is the
									// includeNonPwi/includePwi pair that GetCmpLaborUnits
									// forwards, so the quantity covers both portions across every
									// coverage.
									_answer = cmpInfo.GetQty(true, true, false);
									return ABStatus.OK;
								case ABID.UNADJ_QTY:
									_answer = cmpInfo.GetUnadjustedQty(true, true, false);
									return ABStatus.OK;
								case ABID.EXT_PRICE_DIFF:
                                    IComponentDoc cmp;
                                    if (_estData.Estimate.Get(cmpID, out cmp))
                                    {
                                        // Compares the accumulated extended amount with the unit
                                        // price from the document; the document must exist, or the
                                        // answer is NotFound.
                                        _answer = cmpInfo.HasRoundingIssue(cmp.GetComponentUnitPrice(), true, true, false);
                                        return ABStatus.OK;
                                    }
                                    return ABStatus.NotFound;
								case ABID.BSC_AMT:
									_answer = cmpInfo.GetBscAmt(_projAmounts.Settings);
									return ABStatus.OK;
                                case ABID.BSC_FAC_AMT:
                                    // The factored and unfactored BSC amounts sum only the
                                    // coverage IDs in the matching coverage set, while BSC_AMT
                                    // uses the overload without a coverage list.
                                    _answer = cmpInfo.GetBscAmt(FactoredCoverages.CoverageIDs, _projAmounts.Settings);
                                    return ABStatus.OK;
                                case ABID.BSC_UNFAC_AMT:
                                    _answer = cmpInfo.GetBscAmt(UnfactoredCoverages.CoverageIDs, _projAmounts.Settings);
                                    return ABStatus.OK;
								case ABID.BSC_IS_OP:
									_answer = cmpInfo.BscIsOP;
									return ABStatus.OK;
								case ABID.BSC_IS_PWI_ONLY:
									_answer = cmpInfo.BscIsPwiOnly;
									return ABStatus.OK;
								case ABID.AMOUNT:
									{
										double amt = cmpInfo.ExtendedAmount;
										_answer = isFakeCreditBsc ? Calculate.CreditAmount(amt) : amt;
										return ABStatus.OK;
									}
								case ABID.LABOR_UNITS:
									// Labour units need the unit tag from the document, so they
									// are handed to GetCmpLaborUnits with both PWI flags set.
									return GetCmpLaborUnits(cmpID, cmpInfo, true, true);
							}
						}
						else
						{
							return ABStatus.InvalidAnswer;
						}
					}
					break;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Computes labour units from the unadjusted quantity, but only for components whose unit
		/// carries the UNIT_HR tag. _answer is set to 0 as soon as the document is found, so a
		/// non-hourly component returns NotFound with _answer left at 0. A missing document also
		/// returns NotFound and leaves _answer unchanged.
		/// </summary>
		private ABStatus GetCmpLaborUnits(int cmpID, ComponentInfo cmpInfo, bool includeNonPwi, bool includePwi)
		{
			IComponentDoc cmpDoc;
			if (_estData.Estimate.Get(cmpID, out cmpDoc))
			{
				_answer = 0d;
				if (_estData.Estimate.UnitHasTag(cmpDoc.Unit, UnitTag.UNIT_HR))
				{
					// The rounding flag passed to GetUnadjustedQty is false here, as it is in
					// every quantity call in this class.
					_answer = Calculate.CmpLabUnits(cmpInfo.GetUnadjustedQty(includeNonPwi, includePwi, false), AccumSettings.UnitsPerHour);
					return ABStatus.OK;
				}
			}
			return ABStatus.NotFound;
		}

		// Gets a value from a componentCov node in the tree
		private ABStatus GetValueFromComponentCov(ComponentInfo cmpInfo, ABPair filter, bool isFakeCreditBsc)
		{
			// Only a COV filter node is handled. Its answer picks one coverage, or -1 when the
			// filter means all answers.
			switch (filter.Question.QuestionID)
			{
				case (int) ABID.COV:
					{
						int covID = filter.Answer.AllAnswers ? -1 : filter.Answer.GetInt();
						var child = filter.Next;
						// With no further node, the question is answered for this component within
						// the chosen coverage.
						if (child == null)
						{
							switch (QuestionID)
							{
								case ABID.COV:
									_answer = covID;
									return ABStatus.OK;
								case ABID.QTY:
									_answer = cmpInfo.GetQty(covID, true, true, false);
									return ABStatus.OK;
								case ABID.UNADJ_QTY:
									_answer = cmpInfo.GetUnadjustedQty(covID, true, true, false);
									return ABStatus.OK;
								case ABID.BSC_AMT:
									_answer = cmpInfo.GetBscAmt(covID, _projAmounts.Settings);
									return ABStatus.OK;
								case ABID.BSC_QTY:
									IComponentDoc cmp;
									int cmpID = isFakeCreditBsc ? cmpInfo.FakeCmpOrigID : cmpInfo.CmpID;
									if (_estData.Estimate.Get(cmpID, out cmp))
									{
										// The BSC quantity is split by coverage: the coverage's
										// fraction times the document's BscQty. For example, a
										// fraction of 0.25 and a BscQty of 8 gives 2.
										_answer = cmpInfo.GetBscQtyFrac(covID, _projAmounts.Settings)*cmp.BscQty;
										return ABStatus.OK;
									}
									else
									{
										return ABStatus.NotFound;
									}
								case ABID.FIRST_NON_ZERO:
									return GetFirstNonZero(cmpInfo, covID, null);
								case ABID.FIRST_FAC_NON_ZERO:
									return GetFirstNonZero(cmpInfo, covID, true);
								case ABID.FIRST_UNFAC_NON_ZERO:
									return GetFirstNonZero(cmpInfo, covID, false);
								case ABID.FACTOR:
									// This reads _projAmounts.FactoredCoverages, which is a
									// different member from the FactoredCoverages map used in
									// GetFirstNonZero.
									_answer = _projAmounts.FactoredCoverages.Contains(covID);
									return ABStatus.OK;
							}
						}
						else if (child.Question.QuestionID == (int) ABID.CMP_BSC)
						{
							// The coverage type is set on the child node only when a specific
							// coverage was chosen; the all-coverages case leaves it alone.
							if (covID != -1)
							{
								SetCoverageType(covID, child);
							}
							ActivityBreakdown bsc;
							// The activity breakdown list is keyed by cmpInfo.CmpID itself, even
							// for fake credit entries. A component without a breakdown answers
							// NotFound.
							if (!_projAmounts.BSCList.TryGetValue(cmpInfo.CmpID, out bsc))
							{
								return ABStatus.NotFound;
							}
							return GetValueFromActivityBreakdown(bsc, filter.Next);
						}
					}
					break;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Answers whether covID is the first coverage, in FilteredCoverageIDList order, where this
		/// component has a nonzero BSC amount. getFactored set to null ignores the factored state,
		/// true counts only factored coverages and false counts only unfactored ones. A zero amount
		/// in covID always answers false.
		/// </summary>
		private ABStatus GetFirstNonZero(ComponentInfo cmpInfo, int covID, bool? getFactored)
		{
			_answer = false;
			if (!SysMath.IsZero(cmpInfo.GetBscAmt(covID, _projAmounts.Settings)))
			{
				// Shortcut: the all-coverages ID, or the first coverage, answers true at once when
				// its factored state matches the filter. If the state does not match, the method
				// goes on to the scan below.
				if (covID == -1 || covID == _firstCovID)
				{
					if (!getFactored.HasValue || FactoredCoverages.ContainsKey(covID) == getFactored.Value)
					{
						_answer = true;
						return ABStatus.OK;
					}
				}
				bool foundNonZero = false;
				int index = TokenSerializer.FilteredCoverageIDList.IndexOf(covID);
				// The scan walks backwards over the coverages listed before covID. An index of 0,
				// or a coverage not in the list, skips the scan, so the answer becomes true.
				if (index > 0)
				{
					for (int ndx = index - 1; ndx >= 0; ndx--)
					{
						if (!SysMath.IsZero(cmpInfo.GetBscAmt(TokenSerializer.FilteredCoverageIDList[ndx], _projAmounts.Settings)))
						{
							// A nonzero earlier coverage on the wrong side of the factored filter
							// is skipped. For example, with list A, B, C, covID C, B nonzero but
							// unfactored, A zero and getFactored true, nothing counts and the
							// answer is true; with getFactored null, B counts and the answer is
							// false.
							if (getFactored != null && FactoredCoverages.ContainsKey(TokenSerializer.FilteredCoverageIDList[ndx]) != getFactored.Value)
							{
								continue;
							}
							foundNonZero = true;
							break;
						}
					}
				}
				_answer = !foundNonZero;
			}
			return ABStatus.OK;
		}

		// Gets a value from a cmpAmounts node in the tree
		private ABStatus GetValueFromComponentAmounts(ComponentInfo cmpInfo, ABPair filter, bool isFakeCreditBsc)
		{
			// Only a final PWI_NON_PWI node is handled. PWI maps to nonPwi false and NON_PWI to
			// nonPwi true, both over all coverages (-1).
			if (filter.Next == null && filter.Question.QuestionID == (int) ABID.PWI_NON_PWI)
			{
				ABID tag = (ABID) filter.AnswerID;
				switch (tag)
				{
					case ABID.PWI:
						return GetValueFromComponentAmount(cmpInfo, -1, false, isFakeCreditBsc);
					case ABID.NON_PWI:
						return GetValueFromComponentAmount(cmpInfo, -1, true, isFakeCreditBsc);
				}
			}
			return ABStatus.NotHandled;
		}

		// Gets values from a cmpAmount node in the tree
		private ABStatus GetValueFromComponentAmount(ComponentInfo cmpInfo, int covID, bool nonPwi, bool isFakeCreditBsc)
		{
			// A fake credit BSC entry is looked up through the component it was derived from.
			int cmpID = isFakeCreditBsc ? cmpInfo.FakeCmpOrigID : cmpInfo.CmpID;
			// Each call passes nonPwi and its negation as the include-non-PWI and include-PWI
			// pair, so exactly one portion is counted. This differs from GetValueFromComponent,
			// which counts both.
			switch (QuestionID)
			{
				case ABID.QTY:
                    _answer = cmpInfo.GetQty(covID, nonPwi, !nonPwi, false);
					return ABStatus.OK;
				case ABID.UNADJ_QTY:
                    _answer = cmpInfo.GetUnadjustedQty(covID, nonPwi, !nonPwi, false);
					return ABStatus.OK;
				case ABID.AMOUNT:
					{
                        double amt = cmpInfo.GetExtendedAmount(covID, nonPwi, !nonPwi, false);
						_answer = isFakeCreditBsc ? Calculate.CreditAmount(amt) : amt;
						return ABStatus.OK;
					}
				case ABID.EXT_PRICE_DIFF:
                    IComponentDoc cmp;
                    // The cmp null check guards against a lookup that reports success but yields
                    // no document.
                    if (_estData.Estimate.Get(cmpID, out cmp) && cmp != null)
					{
                        _answer = cmpInfo.HasRoundingIssue(cmp.GetComponentUnitPrice(), nonPwi, !nonPwi, false);
						return ABStatus.OK;
					}
					return ABStatus.NotFound;
				case ABID.LABOR_UNITS:
                    return GetCmpLaborUnits(cmpID, cmpInfo, nonPwi, !nonPwi);
			}
			return ABStatus.NotHandled;
		}

		// Gets a value from a stat node in the tree
		private ABStatus GetValueFromStats(ABPair filter)
		{
			// Only a final stats node with one specific answer is handled; an all-answers filter
			// has no single session or owner to read.
			if (filter.Next == null)
			{
				if (!filter.Answer.AllAnswers)
				{
					var id = (ABID) filter.Question.QuestionID;
					switch (id)
					{
						case ABID.SESSION:
							return GetValueFromSession(filter);
						case ABID.OWNERSHIP:
							return GetValueFromOwnership(filter);
					}
				}
			}
			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromSession(ABPair filter)
		{
			// The answer is used as a zero-based index into the session list. The last index and
			// its document are cached, so repeated questions about the same session skip the
			// lookup.
			int session = filter.Answer.GetInt();
			if (session != _cachedSessionNum)
			{
				// ElementAtOrDefault gives the default value for an index out of range, so a bad
				// index is cached as missing and answers NotFound.
				_cachedSessionDoc = _estData.Estimate.SessionStats.Items.ElementAtOrDefault(session);
				_cachedSessionNum = session;
			}
			if (_cachedSessionDoc == null)
			{
				return ABStatus.NotFound;
			}
			switch (QuestionID)
			{
				case ABID.USER_ID:
                    // When the ID and the name differ by ordinal comparison, both are shown as
                    // "(ID) name"; when they are equal, only the ID is shown.
                    if (string.CompareOrdinal(_cachedSessionDoc.UserID, _cachedSessionDoc.UserName) != 0 )
                    {
                        _answer = "(" + _cachedSessionDoc.UserID + ") " + _cachedSessionDoc.UserName;
                    }
                    else
                    {
                        _answer = _cachedSessionDoc.UserID;
                    }
					break;
				case ABID.USER_NAME:
					_answer = _cachedSessionDoc.UserName;
					break;
				case ABID.START_TIME:
					// A missing time becomes DateTime.MinValue through GetValueOrDefault, which
					// GetEstTimeZoneConverted returns unconverted.
					_answer = GetEstTimeZoneConverted(_cachedSessionDoc.StartTime.GetValueOrDefault());
					break;
				case ABID.END_TIME:
					_answer = GetEstTimeZoneConverted(_cachedSessionDoc.EndTime.GetValueOrDefault());
					break;
				case ABID.SAME_DATE:
					// The date comparison uses the stored times before any time zone conversion,
					// so it can differ from the dates shown by START_TIME and END_TIME.
					_answer = _cachedSessionDoc.StartTime.GetValueOrDefault().Date == _cachedSessionDoc.EndTime.GetValueOrDefault().Date;
					break;
				case ABID.HOURS:
					_answer = _cachedSessionDoc.GetDurationInHours();
					break;
				case ABID.ITEM_COUNT:
					_answer = _cachedSessionDoc.EndItemCount;
					break;
				case ABID.AMOUNT:
					_answer = _cachedSessionDoc.EndAmount;
					break;
				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// The answer is used as an ownership number. GetNthOwner yields the session documents that
		/// open and close that ownership period, and both are cached with the number. A failed
		/// lookup returns NotFound before the cache is touched, so the cache keeps the previous
		/// period.
		/// </summary>
		private ABStatus GetValueFromOwnership(ABPair filter)
		{
			int ownership = filter.Answer.GetInt();
			if (ownership != _cachedOwnershipNum)
			{
				if (!_estData.Estimate.SessionStats.GetNthOwner(ownership, out var startDoc, out var endDoc))
				{
					return ABStatus.NotFound;
				}
				_cachedOwnershipStartDoc = startDoc;
				_cachedOwnershipEndDoc = endDoc;
				_cachedOwnershipNum = ownership;
			}
			switch (QuestionID)
			{
				// User details and the start time come from the opening session, while the end
				// time, item count and amount come from the closing session. SAME_DATE and HOURS
				// are not answered here and fall to NotHandled.
				case ABID.USER_ID:
                    if (string.CompareOrdinal(_cachedOwnershipStartDoc.UserID, _cachedOwnershipStartDoc.UserName)!= 0)
                    {
                        _answer = "(" + _cachedOwnershipStartDoc.UserID + ") " + _cachedOwnershipStartDoc.UserName;
                    }
                    else
                    {
                        _answer = _cachedOwnershipStartDoc.UserID;
                    }
					break;
				case ABID.USER_NAME:
					_answer = _cachedOwnershipStartDoc.UserName;
					break;
				case ABID.START_TIME:
					_answer = GetEstTimeZoneConverted(_cachedOwnershipStartDoc.StartTime);
					break;
				case ABID.END_TIME:
					_answer = GetEstTimeZoneConverted(_cachedOwnershipEndDoc.EndTime);
					break;
				case ABID.ITEM_COUNT:
					_answer = _cachedOwnershipEndDoc.EndItemCount;
					break;
				case ABID.AMOUNT:
					_answer = _cachedOwnershipEndDoc.EndAmount;
					break;
				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

        /// <summary>
        /// Converts a stored time into wall-clock time in the estimate's time zone. Null, empty and
        /// DateTime.MinValue values are returned as they are, with no conversion.
        /// </summary>
        private DateTime? GetEstTimeZoneConverted(DateTime? retTime)
        {
            if (retTime == null || retTime.Value.IsEmpty() || retTime.Value == DateTime.MinValue)
            {
                return retTime;
            }
            var returndate = retTime.Value;

            DateTimeZone ianaTz = null;
            var beginningZone = new ZonedDateTime();

            // The time zone is resolved from the estimate data on every call; it is not cached.
            ianaTz = NodaTimeHelper.GetCorrectDateTimeZone(_estData);

            //FIRST set to UTC
            returndate = returndate.ToUniversalTime();

            //convert to NodaTime UTC timezone
            returndate = DateTime.SpecifyKind(returndate, DateTimeKind.Utc);
            
            // Instant.FromDateTimeUtc accepts only a DateTime whose Kind is Utc, which is why the
            // value is normalised and marked as UTC first.
            var localTime = Instant.FromDateTimeUtc(returndate);
            beginningZone = localTime.InZone(ianaTz);
            
            // The result carries no time zone kind: it is the local clock reading in the
            // estimate's zone.
            return beginningZone.ToDateTimeUnspecified();
        }


		// Gets a value from auditTrail
		private ABStatus GetValueFromAuditTrail(ABPair filter, IAuditEntriesDoc auditEntriesDoc)
		{
			// Only a final AUDIT node with one specific entry index is handled. The entry is
			// cached by index, much like sessions, and an index out of range answers NotFound.
			if (filter.Next == null)
			{
				if (!filter.Answer.AllAnswers)
				{
					if (filter.Question.QuestionID == (int) ABID.AUDIT)
					{
						int auditTrailEntry = filter.Answer.GetInt();
						if (auditTrailEntry != _cachedAuditNum)
						{
							_cachedAuditDoc = auditEntriesDoc.Items.ElementAtOrDefault(auditTrailEntry);
							_cachedAuditNum = auditTrailEntry;
						}
						if (_cachedAuditDoc == null)
						{
							return ABStatus.NotFound;
						}
						switch (QuestionID)
						{
							case ABID.DT_MODIFY:
								DateTime? retTime = GetEstTimeZoneConverted(_cachedAuditDoc.Time);
								_answer = retTime;
								break;
							case ABID.USER_ID:
								// Unlike sessions and ownership, audit entries always show "(ID)
								// name", even when the two are equal.
								_answer = "(" + _cachedAuditDoc.UserID + ") " + _cachedAuditDoc.UserName;
								break;
							case ABID.AMOUNT:
								_answer = _cachedAuditDoc.AfterAmt;
								break;
							case ABID.TYPE:
								_answer = (int) _cachedAuditDoc.Type;
								break;
							case ABID.NOTES:
                                // The extended note is built with the general data provider's
                                // profile code and translator; the provider is fetched anew for
                                // each argument.
                                _answer = _cachedAuditDoc.GetAuditExtendedNote(_estData.GetGeneralDataProvider(), _estData.GetGeneralDataProvider().GetProfileCode(), _estData.GetGeneralDataProvider().GetTranslator());
								break;
							case ABID.BEFORE_AMOUNT:
								_answer = _cachedAuditDoc.GetBeforeAmt(auditEntriesDoc);
								break;
							case ABID.BEFORE_ITEM_COUNT:
								_answer = _cachedAuditDoc.GetBeforeItemCount(auditEntriesDoc);
								break;
							case ABID.AFTER_ITEM_COUNT:
								_answer = _cachedAuditDoc.AfterItemCount;
								break;
							case ABID.PERCENT:
								// A before amount of zero or less answers the string "N/A", so the
								// percentage never divides by zero or by a negative base.
								if (SysMath.CompareDoubles(_cachedAuditDoc.GetBeforeAmt(auditEntriesDoc), 0) <= 0)
								{
									_answer = "N/A";
								}
								else
								{
									double changeInAmount = _cachedAuditDoc.AfterAmt - _cachedAuditDoc.GetBeforeAmt(auditEntriesDoc);
									// The percentage change is rounded to one decimal place. For
									// example, a before amount of 200 and an after amount of 230
									// gives 15.0, shown as "+15.0"; an after amount of 150 gives
									// "-25.0". A zero change shows "0.0" with no sign.
									changeInAmount = SysMath.Round((changeInAmount/_cachedAuditDoc.GetBeforeAmt(auditEntriesDoc))*100, 1);
									// PERCENT answers a string, not a number, and ToString("F1")
									// formats it in the current culture.
									_answer = changeInAmount.ToString("F1");
									if (changeInAmount > 0)
									{
										_answer = "+" + _answer;
									}
								}
								break;
							default:
								return ABStatus.NotHandled;
						}
						return ABStatus.OK;
					}
				}
			}
			return ABStatus.NotHandled;
		}

		// Gets data from sketch elements in the tree
		private ABStatus GetValueFromSketch(ABPair filter)
		{
			var child = filter.Next;
			// With no child node, the sketch question is answered directly. The SKT_PRINT_TK cases
			// refresh the takeoff before reading it.
			if (child == null)
			{
				switch (QuestionID)
				{
					case ABID.HAS_ROOF:
						_answer = _estData.Estimate.SketchDocument.HasRoof();
						break;
					case ABID.SKT_PRINT_TK_WALL:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection wallArea = new TakeOffItemCollection();
						// A new collection is passed by ref for each call. The answer is
						// GetTakeOff's return value, and the filled collection is not kept.
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.FramingWall, ref wallArea);
						break;
					case ABID.SKT_PRINT_TK_FLOOR:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection floorArea = new TakeOffItemCollection();
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.FramingFloor, ref floorArea);
						break;
					case ABID.SKT_PRINT_TK_FLOORING:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection flooringArea = new TakeOffItemCollection();
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.Flooring, ref flooringArea);
						break;
					case ABID.SKT_PRINT_TK_ROOF:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection roofArea = new TakeOffItemCollection();
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.FramingRoof, ref roofArea);
						break;
					case ABID.SKT_PRINT_TK_MASONRY:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection masonryArea = new TakeOffItemCollection();
						// The masonry question reads the Foundation takeoff; the child dispatch
						// below uses the same mapping.
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.Foundation, ref masonryArea);
						break;
					case ABID.SKT_PRINT_TK_DECK:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection deckArea = new TakeOffItemCollection();
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.Deck, ref deckArea);
						break;
					case ABID.SKT_PRINT_TK_STAIRCASE:
						UpdateTakeoffIfNeeded();
						TakeOffItemCollection staircaseArea = new TakeOffItemCollection();
						_answer = _estData.Estimate.SketchDocument.GetTakeOff(TakeOff.Staircase, ref staircaseArea);
						break;
					default:
						return ABStatus.NotHandled;
				}
				return ABStatus.OK;
			}
			else
			{
				// Child nodes are sent to the handler for that sketch section. The takeoff nodes
				// share one handler and pass the TakeOff kind, and unknown children answer
				// NotHandled.
				switch ((ABID) child.Question.QuestionID)
				{
					case ABID.DOCUMENTS:
						return GetValueFromSketchDocs(child);
					case ABID.EXTERIOR_OPENING:
						return GetValueFromSketchExteriorOpening(child);
					case ABID.EXTERIOR:
						return GetValueFromSketchExterior(child);
					case ABID.PROPERTY_SUMMARY:
						return GetValueFromPropertySummary(child);
					case ABID.PI_SUMMARY:
						return GetValueFromPISummary(child);
					case ABID.TAKEOFF_FRAMING_WALL:
						return GetValueFromSketchTakeOff(child, TakeOff.FramingWall);
					case ABID.TAKEOFF_FRAMING_FLOOR:
						return GetValueFromSketchTakeOff(child, TakeOff.FramingFloor);
					case ABID.TAKEOFF_FLOORING:
						return GetValueFromSketchTakeOff(child, TakeOff.Flooring);
					case ABID.TAKEOFF_FRAMING_ROOF:
						return GetValueFromSketchTakeOff(child, TakeOff.FramingRoof);
					case ABID.TAKEOFF_MASONRY:
						return GetValueFromSketchTakeOff(child, TakeOff.Foundation);
					case ABID.TAKEOFF_DECK:
						return GetValueFromSketchTakeOff(child, TakeOff.Deck);
					case ABID.TAKEOFF_STAIRCASE:
						return GetValueFromSketchTakeOff(child, TakeOff.Staircase);
					case ABID.ROOF_RPT:
						return GetValueFromSketchDocRoofRpt(child);
				}
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Picks the overhead roof image for reports. It prefers the last overhead image whose
		/// group matches an aerial image from provider "1001", and otherwise takes the last
		/// overhead image. It returns false, with doc set to null, when no overhead image is both
		/// present and included in reports.
		/// </summary>
		public static Boolean GetRoofOverheadImage(IProjImagesDoc images, IAerialImagesDoc aerialImages, out IProjImageDoc doc)
		{
			var OverheadList = new List<IProjImageDoc>();

			//Process all the overhead Roof Images
			foreach(IProjImageDoc img in images.Items)
			{
				// The type test lowercases the value and compares it to "overhead" with
				// culture-sensitive string methods, and it skips images excluded from reports.
				if (img.Type.ToLower().CompareTo("overhead") == 0 && !img.ExcludeFromReports)
					OverheadList.Add(img); 
			}

			if (OverheadList.Count > 0)
			{
				//First check to see if the overhead image is an aerial
                if (aerialImages != null)
                {
                    // Images are scanned from last to first, so the latest matching image is
                    // preferred.
                    for (int idx = (OverheadList.Count - 1); idx >= 0; idx--)
                    {
                        foreach (IAerialImageDoc aerialDoc in aerialImages.Items)
                        {
                            if (OverheadList[idx].GroupID == aerialDoc.GroupID)
                            {
                                if (aerialDoc.ProviderID == "1001")
                                {
                                    doc = OverheadList[idx];
                                    return true;
                                }
                                else
                                {
                                    // For each image, only the first aerial document with the same
                                    // GroupID is checked; a different provider ends the search for
                                    // that image.
                                    break;
                                }
                            }
                        }
                    }
                }

				//If not, just get the last overhead image
                doc = OverheadList[OverheadList.Count - 1];
				return true;


			}

			// No overhead images were found, so there is no roof image to return.
			doc = null;
			return false;
		}


	}
}
