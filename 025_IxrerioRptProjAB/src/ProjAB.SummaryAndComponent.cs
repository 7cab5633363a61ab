using System;
using Core.Sys;
using Core.Data;
using Core.Busi;
using Core.Rpt.Data;
using Ixrerio.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Rpt.ProjAB
{
#region documentation

/// <summary>
/// <h2>Package Help</h2>
/// <p>Contains the report answer base (ProjAB). ProjAB carries out the job of all report answer base functions</p>
/// <h1>Details</h1>
/// <p> In order to make the report building system as flexible as possible, it is unknown beforehand what fields in a work order will be presented.</p>
/// <p> Therefore, there needs to be a "data delivery system" which can separate the rendering of data from the report builder.</p>
/// <p> It does this by determining which items need to be rendered based on an answer base framework.  Each type of data is identified by a number or <see cref="Core.Data.ABID"/>, and the function desiring the data, via "QuerySpecifiedValue" identifies the data the kind of data it is looking for and the context it wants it to be provided in.</p>
/// </summary>

#endregion documentation
public partial class ProjAB : AnswerBase, IEstDataAB
{	
	#region Report Driver Public Helpers
	/// <summary>
	///     Gets the property specified by the queryID at the depth of the questionList and passed into the track an answer object stack passed by reference.
	/// </summary>
	private ABStatus GetValueFromSummary([NotNull] ABPair filter, int? covID)
	{
		// if all the items at this level are needed, return the number of info rows needed.
		if (filter.Answer.AllAnswers)
		{
			// Let the parent collection know that there is more than one row requested.
			return ABStatus.WildcardNotSupported;
		}

		// Account for an older zero based summary item.
		if (filter.Question.QuestionID == (int)ABID.PROJ_ZERO_BASED_INDEX)
		{
			// For some reason, the next object was not included.  Interpret this that zero based summaries
			// Are the only concerned anyway.
			if (filter.Next == null)
			{
				return ABStatus.Error;
			}
			// Skip the zero-based marker pair. The actual summary number is in the pair after it.
			filter = filter.Next;
		}

		// Get the ID of the summary and the activity needed

		// Start by Creating a local temp for the Activity
		String activity = null;
		Int32 sumID;

		// This is a Summary ABID id in String format.  It could contain an activity
		if (filter.Answer.Answer is String)
		{
			String labelAndAct = filter.Answer.GetString();

			// Grab the activity portion
			activity = labelAndAct.Substring(labelAndAct.Length - 1, 1);

			// If the last character is a digit, this is just a String being used to convert to a number
			if (Char.IsDigit(activity[0]))
			{
				// Clear the activity
				activity = null;
				sumID = Convert.ToInt32(((String)labelAndAct));
			}
			// Otherwise this is the Summary label and it contains Activity information.
			else
			{
				// Remove the activity, and convert the rest of the label into a number
				sumID = Convert.ToInt32(labelAndAct.Substring(0, labelAndAct.Length - 1));
			}
		}
		// All other cases should already contain the sumID in its native type
		else
		{
			sumID = Convert.ToInt32(((Object)filter.Answer.Answer));
		}

		// See if the transfer item data needs to be updated
		if (_cachedSumTrItem == null || _cachedSumID != sumID || _cachedSumAct != activity)
		{
			TransferItemDoc tempItemDoc;

			// See if we can get the line item from the summary item number
			if (!LaborMinimumVirtualizor.GetTransferItemFromSum(sumID, activity, ItemFlags.SumFill
			    , out tempItemDoc /* out data object*/))
			{
				// On a failed lookup the cached fields are left as they were, so the previous item
				// remains the cached one.
				return ABStatus.NotFound;
			}

			// The cache fields are set before the settlement deductions run, so the item is
			// already cached even when a deduction below returns NoneFound.
			_cachedSumID = sumID;
			_cachedSumAct = activity;
			_cachedSumTrItem = tempItemDoc;

			// If all categories are ignored, make sure that the details with settlement types are accounted for.
			// No need to adjust the hours here, because they will adjust themselves based off the Estdata object
			// and since no unit factor or productivity percents are limited.
			if (!_accumSettings.AllCategories && _cachedSumTrItem.Act == "&")
			{
				// If all the categories are accounted for, then the settlement types are just deducted
				if (!_accumSettings.MarkedCats.Contains(_cachedSumTrItem.Cat))
				{
					if (_accumSettings.MarkedCats.Contains("DMO"))
					{
						// Deduct the item for individual toal metrics
						if (!_accumSettings.MinusAccumsWithCat && _cachedSumTrItem.GetFromSum(_estData, sumID, "-", ItemFlags.SumFill) != ErrorStatus.Success)
						{
							return ABStatus.NotFound;
						}
					}
				}
				else if (!_accumSettings.MarkedCats.Contains("DMO"))
				{
					// Deduct the item for individual toal metrics
					if (!_accumSettings.MinusAccumsWithCat && _cachedSumTrItem.GetFromSum(_estData, sumID, "+", ItemFlags.SumFill) != ErrorStatus.Success)
					{
						return ABStatus.NotFound;
					}
				}
			}

			// Every time you grab new data, you need to adjust the item and summary data based on what was
			// specifically marked for addition and deletion.
			_projAmounts.AdjustBasedOnAccumSettings(_cachedSumTrItem);

			// Data is different for each item, so throw out the older cached extprice helper object
			_cachedSumUnitExtPrice = null;
		}

		// If there is not another filter, check to see if they are querying for a DB value, otherwise
		// They have queried for a value which does not exist (incorrectly).  All the while, assume
		// They are dealing with the details of the item, not the component.
		ABPair next = filter.Next;

		// If this query has reached the bottom of the tree, 
		SummaryItemInfo baseSItem;
		// A further pair routes the query into a sub-block of the summary. Any unrecognised
		// sub-question fails rather than falling back to item values.
		if (next != null)
		{
			// Wtf, there is a next item.  You are in violation of Summary Standards.  Summaries have only summary items, and possibly blendable contractor summary information.
			switch (next.Question.QuestionID)
			{
			// If the inquiry ID is for the summary block
			case (Int32)ABID.ACT_ACCUM: /* 3 */
				// AutoBSC summaries have a summary block with no amounts.....so here we go
				if (_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out baseSItem))
				{
					if (activity != null && next.Question.QuestionID == (Int32)ABID.ACT_ACCUM)
					{
						// Passes the activity taken from the label down to the summary block, so
						// the breakdown is read for that activity.
						next.Answer.Answer = activity;
					}
					if (covID != null)
					{
						SetCoverageType(covID.Value, next);
					}
					// Do the report filtering
					return GetValueFromActivityBreakdown(baseSItem.SumTotals, next);
				}
				// Now MIGHT want to just say no info found
				return ABStatus.Error;

			case (Int32)ABID.PROJ_SUMMARY_UNIT:
				return GetValueFromSummaryUnit(next);

			case (Int32)ABID.PROJ_SUMMARY_ITEM:
				return GetValueFromItem(next, covID);

			case (Int32)ABID.PROJ_SUMMARY_ACT:
				return GetValueFromSummaryAct(next, _cachedSumID);

			case (Int32)ABID.PROJ_ITEM_FLAGS_STRING:
				return GetValueFromItemFlagsString(next, _cachedSumTrItem);

			default:
				return ABStatus.NotHandled;
			}
		}
		// Otherwise, look at the query condition and return the answer
		else
		{
			// Leaf query: the answer is read from the cached item. Cases that break out leave
			// their value in _answer and report NoError. An unknown ID reports Dormant instead of
			// failure.
			switch (QuestionID)
			{
			case ABID.PROJ_SUMMARY_DESC:
			case ABID.PROJ_ITEM_DESC_EXPANDED:
				String result = Translator.ItemDescToDisplay(_cachedSumTrItem.Cat, _cachedSumTrItem.Sel, _cachedSumTrItem.Desc);
				// The display description is translated first, and then the referenced summary
				// text is substituted into it.
				result = _estData.ExpandSummaryDesc(result, _cachedSumTrItem.RefSumItemID, false); // Currently does NOT bold the substituted category/selector
				if (QuestionID == ABID.PROJ_ITEM_DESC_EXPANDED)
				{
					// Only the expanded description gets the item prefix. The plain summary
					// description is returned without it.
					PrefixDescription(ref result, _cachedSumTrItem);
				}
				_answer = result;
				break;

			case ABID.PROJ_ITEM_UNIT:
				String unit = _cachedSumTrItem.Unit;
				unit = Translator.UnitCodeToDisplay(unit);
				_answer = unit;
				break;

			case ABID.COST:
				return GetValueFromSummaryPrice();

			case ABID.DEPREC:
				return GetValueFromSummaryDepreciation();

			case ABID.PR_REMOVE:
				return GetValueFromRemoveSummaryPrice();

			case ABID.PROJ_ITEM_CATEGORY:
				String cat = _cachedSumTrItem.Cat;
				cat = Translator.CatCodeToDisplay(cat);
				_answer = cat;
				break;

			case ABID.PROJ_ITEM_SELECTOR:
				String sel = _cachedSumTrItem.Sel;
				sel = Translator.SelCodeToDisplay(_cachedSumTrItem.Cat, sel);
				_answer = sel;
				break;

			case ABID.PROJ_ITEM_ACT:
				String act = _cachedSumTrItem.Act;
				act = Translator.ActCodeToDisplay(act);
				_answer = act;
				break;

			case ABID.QTY:
				SummaryItemInfo qtyBaseSItem;
				if (!_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out qtyBaseSItem))
				{
					return ABStatus.NotFound;
				}
				_answer = qtyBaseSItem.Qty;
				break;

			case ABID.IS_TAXABLE:
				_answer = _cachedSumTrItem.Taxable;
				break;

			case ABID.PROJ_ITEM_O_P:
				_answer = _cachedSumTrItem.OPable;
				break;

			case ABID.IS_HOMEOWNER:
				_answer = _cachedSumTrItem.Homeowner;
				break;

			case ABID.IS_CREDIT:
				_answer = _cachedSumTrItem.CreditItem;
				break;

			// Report Changes for Values Categories
			// Item "COVERAGE" is now an answer regardless of which type of item it is.
			// the item type is no longer an answer.
			case ABID.ITEM_TYPE:
				// This ID always throws. Coverage is asked for through the coverage ID and
				// component coverage queries instead.
				throw new Exception("ITEM_TYPE replaced with COVERAGE");

			case ABID.COVERAGE:
				Int32 CoverageID, VendorID;
				_estData.ResolveCoverageIDs(_cachedSumTrItem, false, out CoverageID, out VendorID);
				_answer = CoverageID;
				break;

			case ABID.UNIT_RATES_CHANGED:
				_cachedSumTrItem.GetUnitPrice(_cachedSumTrItem.Act, out String updatedPrice, _estData.QuickLookup.UnitPriceDecPlaces);
				// True when GetUnitPrice produced a non-empty updated price string for the item's
				// own activity.
				_answer = updatedPrice.Length > 0;
				break;

			case ABID.UPDATED_UNIT_PRICE:
				_cachedSumTrItem.GetUnitPrice(_cachedSumTrItem.Act, out String updatedPrice2, _estData.QuickLookup.UnitPriceDecPlaces);
				if (updatedPrice2.Length > 0)
				{
					_answer = updatedPrice2;
				}
				else
				{
					// An empty updated price string is reported as no data rather than as an empty
					// answer.
					return ABStatus.NotFound;
				}
				break;

			// In transition to new value categories.
			case ABID.PRICE_CHANGED:
				_answer = _cachedSumTrItem.UnitPriceModified;
				break;

			case ABID.SC_CHANGED:
				_answer = _cachedSumTrItem.SoftCostsModified;
				break;
			case ABID.LAB_COMP_CHANGED:
				_answer = _cachedSumTrItem.GetComponentTypePriceChanged("L");
				break;
			case ABID.MAT_COMP_CHANGED:
				_answer = _cachedSumTrItem.GetComponentTypePriceChanged("M");
				break;
			case ABID.EQU_COMP_CHANGED:
				_answer = _cachedSumTrItem.GetComponentTypePriceChanged("E");
				break;

			case ABID.DESC_CHANGED:
				_answer = _cachedSumTrItem.DescModified;
				break;

			case ABID.UNIT_CHANGED:
				_answer = _cachedSumTrItem.UnitModified;
				break;

			case ABID.PROJ_ITEM_FLAGS_STRING:
				_answer = _cachedSumTrItem.GetItemAttribString(_estData.Prm.LaborCostModel);

				// TX uses TWO different tax codes
				if (_estData.SalesTaxes.ContainsMultTaxJobTypes)
				{
					// Attach whichever letter is correct.
					if (_cachedSumTrItem.TaxJobType == 0)
					{
						_answer = _answer + _estData.SalesTaxes.TaxCode1;
					}
					else if (_cachedSumTrItem.TaxJobType == 1)
					{
						_answer = _answer + _estData.SalesTaxes.TaxCode2;
					}
				}
				break;

			case ABID.BSC_FLAGS_STRING:
				_answer = _cachedSumTrItem.GetBSCFlagString(_estData.Prm.LaborCostModel);
				break;

			case ABID.IS_USED_IN_SETTLEMENT:
				// A paid-if-incurred item on a job where IsNonSFPWI holds is never reported as
				// paid. Otherwise it is paid unless the whole summary item is settlement type.
				if (_cachedSumTrItem.PaidIfIncurred && _estData.IsNonSFPWI())
				{
					_answer = false;
				}
				else
				{
					_answer = !LaborMinimumVirtualizor.IsSummaryItemCompletelySettlementType(_cachedSumID, false);
				}
				break;

			case ABID.PROJ_ITEM_OVERHEAD_PROFIT_PLACE:
				// Only the LCM3142 labor cost model can report this. Every other model gives
				// false.
				_answer = (_estData.Prm.LaborCostModel == LCMChoice.LCM3142 && _cachedSumTrItem.ContainsBSCFactoredIn());
				break;

			case ABID.PROJ_ITEM_OVERHEAD_PROFIT_REMOVE:
				_answer = (_estData.Prm.LaborCostModel == LCMChoice.LCM3142 && _cachedSumTrItem.ContainsBSCDontApply());
				break;

			case ABID.NON_CMP_NCS_MAT:
				SummaryItemInfo baseSItem2;
				if (!_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out baseSItem2))
				{
					return ABStatus.NotFound;
				}
				// Extended cost of the non-component material rounded to 2 decimals, for example
				// 3.125 per unit × 4 units gives 12.50.
				_answer = Calculate.ExtendedCost(_cachedSumTrItem.NonComponentNonContractorSuppliedMaterial, baseSItem2.Qty, 2);

				break;

			case ABID.ACV_TOTAL:
				// These totals are keyed by summary number and the item's own activity, not the
				// activity from the label.
				_answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.ACV ?? 0.0;
				break;
			case ABID.NON_REC_DEPREC:
				_answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.NonRecDepreciation ?? 0.0;
				break;
			case ABID.ADDONS:
				_answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.Addons ?? 0.0;
				break;
			case ABID.RCV_TOTAL:
				_answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.RCV ?? 0.0;
				break;
			case ABID.ADDL_AMT:
				_answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.MaxAddlAmt ?? 0.0;
				break;

			default:
				return ABStatus.NotHandled;
			}
		}
		return ABStatus.OK;
	}

	private ABStatus GetValueFromSummaryUnit([NotNull]ABPair filter)
	{
		Boolean allUnitAnswers = false;
		String activity = null;
		// An all-answers request prices every activity. This is stored as a null activity at 438.
		if (filter.Answer.AllAnswers)
		{
			allUnitAnswers = true;
		}
		else if (filter.Answer.Answer is String)
		{
			activity = (String)((Object)filter.Answer.Answer);

			// Watch for Coverage as the activity
			if (String.Compare(activity, "C", true) == 0)
			{
				activity = _cachedSumTrItem.Act;
			}
		}
		else
		{
			return ABStatus.Error;
		}

		// Check the helper transit item
		if( _cachedSumUnitExtPrice != null)
		{
			// If looking for extprices for all activities, and there was something else there before, clear the cache item
			if (allUnitAnswers)
			{
				// If the last activity was not the accum activity, clear the item
				if( !String.IsNullOrEmpty(_cachedSumLastUnitAct) )
				{
					_cachedSumUnitExtPrice = null;
				}
			}
			// Otherwise only keep going if the helper 
			else if( _cachedSumLastUnitAct != activity )
			{
				_cachedSumUnitExtPrice = null;
			}
		}

		// If this is the first call to the item reset the unit ext price
		_cachedSumLastUnitAct = activity;
		String defaultActivity = null;
		// Nothing is built when no item is cached. GetValueFromExtPrice then receives whatever the
		// cache holds, which may be null.
		if (_cachedSumUnitExtPrice == null && _cachedSumTrItem != null)
		{
			// Price the item as a single unit: the quantity is forced to 1 while the extended
			// price is built, then put back at 458. Code in between that reads Qty sees 1, not the
			// summary quantity.
			Double sumItemExt = _cachedSumTrItem.Qty;
			_cachedSumTrItem.Qty = 1.0F;
			_cachedSumUnitExtPrice = new ExtendedPriceData();

			// If they are looking at a particular activity, server that one up
			String displayAct;
			if (allUnitAnswers)
			{
				displayAct = null;
			}
			else
			{
				displayAct = activity;
			}
			_cachedSumUnitExtPrice.GetFromTransferItem(_projAmounts.Settings.ExtPriceCalc, _cachedSumTrItem, _estData.Prm.UsingTaxableDefaultsPricelist, displayAct, true, true, true, true, _estData.LaborEfficienciesType
				, out defaultActivity);
			// Restores the summary quantity saved at 442, so later queries on the cached item see
			// the real quantity again.
			_cachedSumTrItem.Qty = sumItemExt;
		}
		return GetValueFromExtPrice(_cachedSumUnitExtPrice, filter);
	}

	private ABStatus GetValueFromSummaryDepreciation()
	{
		// Grab the activity breakdown
		SummaryItemInfo baseSItem;
		if (!_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out baseSItem))
		{
			return ABStatus.NotFound;
		}
		ActivityBreakdown actBD = baseSItem.SumTotals;

		// Check for the Recoverable Depreciation Value
		ActBDCalcSumValues values = new ActBDCalcSumValues();
		// Net recoverable depreciation summed over the summary's activity breakdown.
		values.vType = Ixrerio.Busi.ProjAccum.ValueType.RecoverableDepreciation;
		values.epType = ExtPriceType.Net;
		_answer = actBD.CalculateSum(values);
		
		return ABStatus.OK;
	}

	private ABStatus GetValueFromSummaryPrice()
	{
		// Watch for price based on '&'
		String activity = _cachedSumTrItem.Act;
		// An "&" item's price is read from its "+" portion.
		String getAct = activity == "&" ? "+" : activity;
		Int32 itemCount;
		Double qty, extPrice;
		LaborMinimumVirtualizor.GetExtendedSummaryInfo(_cachedSumID, getAct, out itemCount, out qty, out extPrice);
		_answer = extPrice;
		return ABStatus.OK;
	}

	private ABStatus GetValueFromRemoveSummaryPrice()
	{
		String activity = _cachedSumTrItem.Act;
		// Only "&" and "-" items have a removal part, read from the "-" summary. Any other
		// activity answers 0.
		if( activity == "&" || activity == "-" )
		{
			Int32 itemCount;
			Double qty, extPrice;
			_estData.GetExtendedSummaryInfo(_cachedSumID, "-", (GroupMarks)null, out itemCount, out qty, out extPrice);
			_answer = extPrice;
		}
		else
		{
			_answer = 0.0;
		}
		return ABStatus.OK;
	}

	private ABStatus GetValueFromSummaryAct([NotNull]ABPair filter, Int32 sumID)
	{
		if (filter.Answer.AllAnswers)
		{
			return ABStatus.WildcardNotSupported;
		}
		if (!(filter.Answer.Answer is String))
		{
			return ABStatus.Error;
		}
		String activity = (String)((Object)filter.Answer.Answer);
		// If the activity is to be based off of the cached trItem
		if (activity == "C")
		{
			activity = _cachedSumTrItem.Act;

		}
		// Grab the activities for that item
		TransferItemActivitiesDoc trItemActs = _cachedSumTrItem.ItemActivities;
		// Activity doc
		TransferItemActivityDoc trItemAct;
		// A missing entry and a null entry are treated alike, as no data for that activity.
		if (!trItemActs.Get(activity, out trItemAct) || trItemAct == null)
		{
			return ABStatus.NotFound;
		}

		// Store off the sub-node for the next question
		ABPair next = filter.Next;
		if (next != null)
		{
			// Under an activity only assembly sub-queries are accepted. Anything else fails.
			ABID byID = (ABID)next.Question.QuestionID;
			switch (byID)
			{

			case ABID.PROJ_SUMMARY_ASSEMBLY:
				return GetValueFromSummaryAsm(trItemAct.ItemAssemblies, next);
			default:
				return ABStatus.NotHandled;
			}
		}

		// Look for what values do not have an Assembly item to measure them with
		ABID queryID = QuestionID;
		switch (queryID)
		{
			
		case ABID.PROJ_SUMMARY_TAX:
		case ABID.ADDONS:
			// Tax and add-ons come from the distributed amounts for this summary and activity, not
			// from the activity document.
			ItemDistributed itemDist = _projAmounts.ItemDistributedAmounts.GetSumInfo(sumID, activity);
			_answer = GetTaxOrAddonFromItemDistributed(itemDist);
			break;

		case ABID.LABOR_UNIT_PRICE:
			// If there is no next, this is medium.....
			_answer = trItemAct.GetLabTotal(_cachedSumTrItem.Homeowner);
			break;

		default:
			// Return the rest of the query was a successful call to the component base.
			return GetValueFromItemAct(trItemAct);
		}
		return ABStatus.OK;
	}


	private Double GetTaxOrAddonFromItemDistributed(ItemDistributed itemDist)
	{
		// A missing distribution, or any question other than tax or add-on, gives 0.
		Double ans = 0;
		if (itemDist != null)
		{
			switch ((ABID)QuestionID)
			{
				case ABID.PROJ_SUMMARY_TAX:
					ans += itemDist.Tax;
					break;

				case ABID.ADDONS:
					ans += itemDist.Addons;
					break;
			}
		}
		return ans;
	}

	private ABStatus GetValueFromSummaryAsm(TransferItemAssembliesDoc itemAsms, [NotNull]ABPair filter)
	{
		if (filter.Answer.AllAnswers)
		{
			return ABStatus.WildcardNotSupported;
		}
		Int32 asmID;
		if (!filter.GetInt(out asmID))
		{
			return ABStatus.Error;
		}

		// Make sure the next filter is null
		ABPair next = filter.Next;
		// An assembly is always a leaf. A further pair below it fails.
		if (next != null)
		{
			return ABStatus.Error;
		}

		// If there is no next filter, look for what has value directly from the Assembly doc.
		if (itemAsms == null)
		{
			return ABStatus.NotFound;
		}
		// The assembly is looked up by the number given in the answer. A null result counts as no
		// data.
		TransferItemAssemblyDoc itemAsm = itemAsms[asmID];
		if (itemAsm == null)
		{
			return ABStatus.NotFound;
		}
		return GetValueFromItemAsm(itemAsm, _cachedSumTrItem.Homeowner);
	}

	// Overload of GetValueFromComponent
	private ABStatus GetValueFromComponent([NotNull]ABPair filter)
	{
		switch ((ABID)filter.Question.QuestionID)
		{
		// A manual component has been queried directly with no filter.
		case ABID.PROJ_COMPONENT:
			ABPair next = filter.Next;
			if (next != null)
			{
				return GetValueFromCmp(next);
			}
			// With no following pair, the component answer is read as a division letter and the
			// count of that division is returned.
			return GetValueFromCmpDivision(filter);

		case ABID.BSC:
			return GetValueFromBsc(filter);

		// Recursive component call
		case ABID.COMPONENT:
			return GetValueFromCmp(filter);
		default:
			return ABStatus.NotHandled;
		}
	}

	// Helper for getting the kind of component.  Note: This should be phased out eventually
	private ABStatus GetValueFromCmpDivision([NotNull]ABPair filter)
	{
		if (QuestionID != ABID.COMPONENTITERATION_DIVISION)
		{
			return ABStatus.Error;
		}
		String division = filter.Answer.GetString();
		// L, H, M and E are the only letters handled. Anything else, including a different letter
		// case, fails.
		switch (division)
		{
		case "L":
			_answer = _estData.Components.ContractorLabComponents.Count;
			return ABStatus.OK;
		case "H":
			_answer = _estData.Components.HomeownerLabComponents.Count;
			return ABStatus.OK;
		case "M":
			_answer = _estData.Components.MatComponents.Count;
			return ABStatus.OK;
		case "E":
			_answer = _estData.Components.EquComponents.Count;
			return ABStatus.OK;
		}
		return ABStatus.Error;
	}

	private ABStatus GetValueFromBsc([NotNull]ABPair filter)
	{
		// If all helps are requested, return the answered with allAnswersNeeded
		if (filter.Answer.AllAnswers)
		{
			return ABStatus.WildcardNotSupported;
		}

		Boolean isFakeBscCredit;
		// The iteration answer decides both the component number and whether it is a fake BSC
		// credit. That choice picks the list searched at 717.
		Int32 cmpID = GetCmpIdFromBscIteration(filter.Answer.Answer, out isFakeBscCredit);
		return GetValueFromComponent(filter.Next, cmpID, isFakeBscCredit);
	}

	private ABStatus GetValueFromBSCTotals([NotNull]ABPair filter)
	{
		ABID byID = (ABID)filter.Question.QuestionID;
		switch (byID)
		{
		case ABID.ACT_ACCUM:
			// BSC totals are read from the project-wide BSC breakdown, not from any single
			// component.
			return GetValueFromActivityBreakdown(ProjAmounts.BSC, filter);
		}
		return ABStatus.Error;
	}

	// Helper function which determines what type of component request has been submitted to use
	private ABStatus GetValueFromCmp([NotNull]ABPair filter)
	{
		if (filter.Answer.AllAnswers)
		{
			return ABStatus.WildcardNotSupported;
		}

		// Return the properties required by the filter
		return GetValueFromComponent(filter.Next, filter.Answer.GetInt(), false);
	}

	private ABStatus GetValueFromComponent(ABPair filter, Int32 cmpID, Boolean isFakeCreditBsc)
	{
		ComponentInfo cmpInfo;
		// Fake BSC credits live in their own list, separate from ordinary components. Looking in
		// the wrong list finds nothing.
		Boolean hasCmpInfo = !isFakeCreditBsc
			? _projAmounts.ComponentList.TryGetValue(cmpID, out cmpInfo)
			: _projAmounts.FakeCreditBscList.TryGetValue(cmpID, out cmpInfo);
		return GetValueFromComponent(filter, cmpInfo, hasCmpInfo, isFakeCreditBsc);
	}

	private ABStatus GetValueFromComponent(ABPair filter, ComponentInfo cmpInfo, Boolean wasAccumed, Boolean isFakeCreditBsc)
	{
		// Only Continue if the component was accumulated
		if (cmpInfo == null)
		{
			return ABStatus.NotFound;
		}
		// If there is a filter to grind with, then use that
		if (filter != null)
		{
			if (!wasAccumed)
			{
				return ABStatus.NotHandled;
			}

			switch ((ABID)filter.Question.QuestionID)
			{

			case ABID.LAB_BRD_TAX:
				// VENDORS RELY ON THIS VALUE!!!
				return GetValueFromLabBrdTax(cmpInfo.CmpID, filter);

			case ABID.COV:
				return GetValueFromComponentCov(cmpInfo, filter, isFakeCreditBsc);

			case ABID.PROJ_COMPONENTITERATION_AMOUNTS:
				return GetValueFromComponentAmounts(cmpInfo, filter, isFakeCreditBsc);

			case ABID.ACT_ACCUM:
				ActivityBreakdown actBD;
				// The summary block for a component is its own BSC breakdown, keyed by component
				// number.
				if (!_projAmounts.BSCList.TryGetValue(cmpInfo.CmpID, out actBD))
				{
					return ABStatus.NotFound;
				}
				return GetValueFromActivityBreakdown(actBD, filter);
			}
			// Wtf, who put this here.
			return ABStatus.Error;
		}

		// Otherwise, display the answer.
		else
		{
			// With no further pair, the answer comes straight from the component.
			return GetValueFromComponent(cmpInfo, isFakeCreditBsc);
		}
	}
	#endregion
}
}
