/*
 * Answers report questions about discounted amounts, sales taxes, appraisal form fields, item age
 * groups, salvage on transfer items, permits and fees, activity breakdowns, labor components,
 * activity codes and tag items. Each getter walks a chain of ABPair filters through Next. It picks
 * a branch from the current QuestionID or from the next pair's question ID, writes the result into
 * the shared _answer field and returns an ABStatus. Breakdown amounts are summed only after
 * FillActBDCalcSumValuesFromFilter turns the rest of the chain into ActBDCalcSumValues. Salvage
 * questions share a transfer item cached in _cachedLinID and _cachedLinTrItem.
 */
using System;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;
using ActivityInfo = Core.Data.ActivityInfo;

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		#region Constructors

		#endregion
		#region Interface Impl
		#endregion
		#region Methods
		#region Dependency Test Values

		#endregion Dependency Test Values
		#region Getters

		/// <summary>
		/// Uses the question passed in rather than QuestionID. The item discount is normal minus
		/// discounted, so normal 100 and discounted 85 give 15. Any other question returns Error
		/// and leaves _answer unchanged.
		/// </summary>
		ABStatus GetValueFromDiscountedItemCostBreakdown(ABID question, double normal, double discounted)
		{
			switch (question)
			{
				case ABID.NORMAL:
					_answer = normal;
					return ABStatus.OK;
				case ABID.DISCOUNTED:
					_answer = discounted;
					return ABStatus.OK;
				case ABID.DiscountedCostBreakdown_ItemDiscount:
					_answer = normal - discounted;
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// The filter must be the last pair in the chain. A null normalAndDiscounted is answered as
		/// 0.0 with OK, so a missing total reads as zero rather than failing.
		/// </summary>
		ABStatus GetValueFromNormalAndDiscounted([NotNull] ABPair filter, NormalAndDiscounted normalAndDiscounted, bool roundPiecesBeforeCalcDiscount)
		{
			if (filter.Next != null)
				return ABStatus.Error;

			if (normalAndDiscounted == null)
			{
				_answer = 0.0;
				return ABStatus.OK;
			}

			switch (QuestionID)
			{
				case ABID.NORMAL:
					_answer = normalAndDiscounted.Normal;
					return ABStatus.OK;
				case ABID.DISCOUNTED:
					// Rounding to two decimals is applied only to the discounted figure; Normal
					// and Discount are returned as stored.
					_answer = roundPiecesBeforeCalcDiscount ? SysMath.Round(normalAndDiscounted.Discounted, 2) : normalAndDiscounted.Discounted;
					return ABStatus.OK;
				case ABID.DiscountedCostBreakdown_ItemDiscount:
					_answer = normalAndDiscounted.Discount;
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// The filter answer is a sales tax index. The description is read from the estimate's
		/// sales tax list and turned into display text, and a null entry gives NotFound. All other
		/// questions read the discounted totals for that tax index.
		/// </summary>
		ABStatus GetValueFromDiscountedItemsSalesTax([NotNull] ABPair filter)
		{
			if (filter.Next != null)
				return ABStatus.Error;
			int index = filter.Answer.GetInt();

			if (QuestionID == ABID.SalesTax_Description)
			{
				SalesTaxDoc salesTaxDoc = _estData.SalesTaxes[index];
				if (salesTaxDoc == null)
					return ABStatus.NotFound;
				_answer = Translator.SalesTaxDescToDisplay(salesTaxDoc.Type);
				return ABStatus.OK;
			}

			// Passes true, so the discounted total for a tax is always rounded to two decimals.
			return GetValueFromNormalAndDiscounted(filter, DiscountedAmounts.GetTotalForTax(index), true);
		}

		/// <summary>
		/// The filter must be the last pair. Enum fields of the appraisal form are turned into
		/// display text through the static converters, while Reference, CauseOfDamage and Notes are
		/// returned as stored.
		/// </summary>
		ABStatus GetValueFromAppraisalForm([NotNull] ABPair filter)
		{
			if (filter.Next != null)
				return ABStatus.Error;
			switch (QuestionID)
			{
				case ABID.AppraisalForm_Reference:
					_answer = _estData.AppraisalFormDoc.Reference;
					return ABStatus.OK;
				case ABID.AppraisalForm_TestForAsbestosRequired:
					_answer = AppraisalFormDoc.YesNoEnumToDisplay(_estData.AppraisalFormDoc.TestForAsbestosRequired);
					return ABStatus.OK;
				case ABID.AppraisalForm_InspectionType:
					_answer = AppraisalFormDoc.InspectionTypeEnumToDisplay(_estData.AppraisalFormDoc.InspectionType);
					return ABStatus.OK;
				case ABID.AppraisalForm_CauseOfDamage:
					_answer = _estData.AppraisalFormDoc.CauseOfDamage;
					return ABStatus.OK;
				case ABID.AppraisalForm_Note:
					_answer = _estData.AppraisalFormDoc.Notes;
					return ABStatus.OK;
				case ABID.AppraisalForm_MethodOfSettlement:
					_answer = AppraisalFormDoc.MethodOfSettlementEnumToDisplay(_estData.AppraisalFormDoc.MethodOfSettlement);
					return ABStatus.OK;
				case ABID.AppraisalForm_ClaimValidity:
					_answer = AppraisalFormDoc.ClaimValidityEnumToDisplay(_estData.AppraisalFormDoc.ClaimValidity);
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// With no further pair, the age group index answers group-level description, RCV or ACV
		/// questions. With a further pair, the question goes to the item level unless that pair's
		/// answer is "?", in which case retVal stays Error.
		/// </summary>
		ABStatus GetValueFromItemsByAge([NotNull] ABPair ageGroupPair)
		{
			var retVal = ABStatus.Error;
			ABPair itemForAgeGroup = ageGroupPair.Next;

			if (itemForAgeGroup == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						retVal = GetAgeGroupDescription((int) ageGroupPair.Answer.Answer);
						break;
					case ABID.RCV:
						retVal = GetAgeGroupRCV((int) ageGroupPair.Answer.Answer);
						break;
					case ABID.Item_AgeGroupACV:
						retVal = GetAgeGroupACV((int) ageGroupPair.Answer.Answer);
						break;
				}
			}
			else if(itemForAgeGroup.Answer.GetString() != "?")
				return GetValueFromItem(itemForAgeGroup, (int?)null);
			return retVal;
		}

		/// <summary>
		/// Indexes outside 0..Count-1 give NotFound and leave _answer unchanged; the RCV and ACV
		/// getters below use the same bounds check.
		/// </summary>
		ABStatus GetAgeGroupDescription(int ageGroupIndex)
		{
			var retVal = ABStatus.NotFound;
			if (ageGroupIndex > -1 && ageGroupIndex < _projAmounts.ItemAgeGroups.Count)
			{
				retVal = ABStatus.OK;
				_answer = _projAmounts.ItemAgeGroups[ageGroupIndex].Description;
			}
			return retVal;
		}

		ABStatus GetAgeGroupRCV(int ageGroupIndex)
		{
			var retVal = ABStatus.NotFound;
			if (ageGroupIndex > -1 && ageGroupIndex < _projAmounts.ItemAgeGroups.Count)
			{
				retVal = ABStatus.OK;
				_answer = _projAmounts.ItemAgeGroups[ageGroupIndex].GetRCV();
			}
			return retVal;
		}

		ABStatus GetAgeGroupACV(int ageGroupIndex)
		{
			var retVal = ABStatus.NotFound;
			if (ageGroupIndex > -1 && ageGroupIndex < _projAmounts.ItemAgeGroups.Count)
			{
				retVal = ABStatus.OK;
				_answer = _projAmounts.ItemAgeGroups[ageGroupIndex].GetACV();
			}
			return retVal;
		}

		/// <summary>
		/// Exactly one more pair must follow, and it must be the last one and carry a
		/// ValueReport_LinearIndex. Wildcards and answers that are not a boxed int are rejected
		/// with their own statuses.
		/// </summary>
		ABStatus GetValueFromSalvage([NotNull] ABPair filter)
		{
			ABPair trItemPair = filter.Next;

			if (trItemPair == null || trItemPair.Question.QuestionID != (int) ABID.ValueReport_LinearIndex || trItemPair.Next != null)
				return ABStatus.Error;
			if (trItemPair.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			if (!(trItemPair.Answer.Answer is int))
				return ABStatus.InvalidAnswerType;
			int trItemID = trItemPair.Answer.GetInt();
			// The transfer item is loaded and adjusted once per linear ID. Repeated questions for
			// the same item reuse it, so AdjustBasedOnAccumSettings is not applied twice. The ID
			// and item are cached only after a successful load.
			if (_cachedLinID != trItemID)
			{
				var trItem = TransferItemDoc.Create();
				// A failed load returns before the cache is touched, so the previously cached item
				// and ID stay in place.
				if (trItem.GetFromLinObj(_estData, trItemID) != ErrorStatus.Success)
					return ABStatus.NotFound;
				_cachedLinID = trItemID;
				_cachedLinTrItem = trItem;

				_projAmounts.AdjustBasedOnAccumSettings(_cachedLinTrItem);
			}
			switch (QuestionID)
			{
				case ABID.ACV_BasedOnTransferItemObject:
					var actBD = new ActivityBreakdown();
					actBD.FillFromTransferItem(_accumSettings, _cachedLinTrItem);
					// ACV is the Actual extended-price amount summed from a breakdown built from
					// the cached transfer item. Piece rounding follows the estimate's
					// reset-reprice flag.
					var csv = new ActBDCalcSumValues{vType = ValueType.Amount, epType = ExtPriceType.Actual, roundPiecesInAcvCalculation = _estData.IsDefect28ResetRepriceFlagSet()};
					_answer = actBD.CalculateSum(csv);
					return ABStatus.OK;
				case ABID.Salvage_ExtPrice:
					_answer = _cachedLinTrItem.SalvageAmount;
					return ABStatus.OK;
				case ABID.Salvage_Sel_Cat:
					_answer = _cachedLinTrItem.Cat + _cachedLinTrItem.Sel;
					return ABStatus.OK;
				case ABID.LinearItem_SoldToSalvage:
					// The three salvage flags compare SalvageType with Sold, ReturnToInsured and
					// None, so at most one of them is true for an item.
					_answer = _cachedLinTrItem.SalvageType == SalvageType.Sold;
					return ABStatus.OK;
				case ABID.LinearItem_ReturnedToInsured:
					_answer = _cachedLinTrItem.SalvageType == SalvageType.ReturnToInsured;
					return ABStatus.OK;
				case ABID.LinearItem_NotSalvage:
					_answer = _cachedLinTrItem.SalvageType == SalvageType.None;
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// Wildcards on the root pair are rejected. With no further pair, only the grand total and
		/// the fees note can be answered. Otherwise the next pair selects coverage info, a single
		/// permit or fee with no coverage filter (-1), or a breakdown over all permits and fees.
		/// </summary>
		ABStatus GetValueFromPermitsAndFees([NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			ABPair filterPair = filter.Next;

			if(filterPair == null)
			{
				ABID question = QuestionID;
				switch (question)
				{
					case ABID.PermitsAndFees_Total:
						_answer = _projAmounts.ReportTots.PermitAndFeesTotal;
						return ABStatus.OK;
					case ABID.PermitsAndFees_Note:
						_answer = _estData.Prm.FeesNote;
						return ABStatus.OK;
				}
				return ABStatus.Error;
			}	
			switch ((ABID)filterPair.Question.QuestionID)
			{
				case ABID.COV_INFO:
					return GetValueFromPermitsFeesCovInfo(filterPair);
				case ABID.PERMIT:
					return GetValueFromPermitOrFee(filterPair, -1);
				case ABID.ACT_ACCUM:
					return GetValueFromActivityBreakdown(_projAmounts.PermitsAndFees, filterPair);
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// A further pair is required. The coverage answer is mapped through GetOfficialCoverageID,
		/// and -1 skips SetCoverageType for breakdown questions. The covID is also passed on to
		/// single-fee questions.
		/// </summary>
		ABStatus GetValueFromPermitsFeesCovInfo([NotNull] ABPair filter)
		{
			ABPair filterPair = filter.Next;
			if (filterPair == null)
				return ABStatus.Error;
			int covID = GetOfficialCoverageID(filter.Answer.GetInt());

			switch ((ABID) filterPair.Question.QuestionID)
			{
				case ABID.PERMIT:
					return GetValueFromPermitOrFee(filterPair, covID);
				case ABID.ACT_ACCUM:
					if (covID != -1)
						SetCoverageType(covID, filterPair);
					return GetValueFromActivityBreakdown(_projAmounts.PermitsAndFees, filterPair);
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// The index addresses permits first and PL fees after them. With 3 permits, index 4 finds
		/// no permit and becomes index 1 in PLFees. The lookup key adds 1000 for PL fees, so a
		/// permit with ID 5 uses key 5 and a PL fee with ID 5 uses key 1005 in PermitAndFeeList.
		/// </summary>
		ABStatus GetValueFromPermitOrFee([NotNull] ABPair filter, int covID)
		{
			int index = filter.Answer.GetInt();
			BaseFeeDoc permitOrFee = _estData.Prm.PermitsAndFees[index];

			if (permitOrFee == null)
			{
				index -= _estData.Prm.PermitsAndFees.Count;
				permitOrFee = _estData.Prm.PLFees[index];
				if (permitOrFee == null)
					return ABStatus.NotFound;
			}
			var plFee = permitOrFee as PLFeeDoc;
			var permFee = permitOrFee as PermitFeeDoc;
			bool isPLFee = (plFee != null);
			int key = permitOrFee.ID + (isPLFee ? 1000 : 0); // offset for pl fees

			ABPair filterPair = filter.Next;
			if (filterPair == null)
			{
				switch (QuestionID)
				{
					case ABID.PermitOrFee_Description:
						var desc = permitOrFee.Description;
						_answer = Translator.AdditionalChargesDescToDisplay(desc);
						return ABStatus.OK;
					case ABID.PermitOrFee_Type:
						if (isPLFee)
							_answer = (int) plFee.CalculationType;
						else
							_answer = (int) permFee.CalculationType;
						return ABStatus.OK;
					case ABID.PermitOrFeeAmount:
						// Basic permit fees carry no separate amount, so both amount questions
						// answer EndOfList for them instead of a value.
						if (!isPLFee && permFee.CalculationType == PermitFeeCalcType.Basic)
							return ABStatus.EndOfList;
						if (!_projAmounts.PermitAndFeeList.ContainsKey(key))
							return ABStatus.NotFound;
						_answer = _projAmounts.PermitAndFeeList[key].BaseAmount;
						return ABStatus.OK;
					case ABID.PermitOrFee_Amount:
						if (!isPLFee && permFee.CalculationType == PermitFeeCalcType.Basic)
							return ABStatus.EndOfList;
						_answer = permitOrFee.Amount;
						return ABStatus.OK;
					case ABID.PermitOrFee_ExtPrice:
						if (!_projAmounts.PermitAndFeeList.ContainsKey(key))
							return ABStatus.NotFound;
						// The extended amount is taken for covID, which is -1 when the question
						// did not come through coverage info.
						_answer = _projAmounts.PermitAndFeeList[key].GetExtendedAmountByCoverage(covID);
						return ABStatus.OK;
					case ABID.PermitOrFee_ItemList:
						if (!isPLFee)
						{
							_answer = permFee.ItemList;
						}
						else
						{
							_answer = string.Empty;
						}
						return ABStatus.OK;
					case ABID.PermitsOrFee_AppliesToOffContents:
						if (!isPLFee)
						{
							// For permits this is true when the permit's known coverage is among
							// the factored coverages. PL fees always answer false, just as they
							// answer an empty item list.
							_answer = _projAmounts.FactoredCoverages.Contains(permFee.KnownCoverageID); 
						}
						else
						{
							_answer = false;
						}
						return ABStatus.OK;
					case ABID.PermitOrFee_FeeIsFromPL:
						_answer = isPLFee;
						return ABStatus.OK;
				}
				return ABStatus.Error;
			}
			// Breakdown questions under a single fee sum that fee's ExtendedAmountBD, and need the
			// fee's key to be present in PermitAndFeeList.
			if (filterPair.Question.QuestionID == (int) ABID.ACT_ACCUM)
			{
				if (!_projAmounts.PermitAndFeeList.ContainsKey(key))
					return ABStatus.NotFound;
				if (covID != -1)
					SetCoverageType(covID, filterPair);
				return GetValueFromActivityBreakdown(_projAmounts.PermitAndFeeList[key].ExtendedAmountBD,
				                                     filterPair);
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// Coverage percent and labor component questions have their own paths. Every other
		/// question is answered by summing the breakdown with values filled from the remaining
		/// filter chain, and a fill failure status is returned unchanged.
		/// </summary>
		ABStatus GetValueFromActivityBreakdown([NotNull] ActivityBreakdown actBD, [NotNull] ABPair filter)
		{
			switch (QuestionID)
			{
				case ABID.COV_PER:
					return GetValueFromCoveragePer(actBD, filter);
				case ABID.LaborComponent_Code:
				case ABID.LaborComponent_TransferItemID:
				case ABID.LaborComponent_NumberOfComponents:
				case ABID.LaborComponent_Hours:
				case ABID.LaborComponent_HoursAsCmpLabUnits:
					return GetValueFromLaborComponents(actBD, filter);
			}
			ActBDCalcSumValues csv = new ActBDCalcSumValues { roundPiecesInAcvCalculation = _estData.IsDefect28ResetRepriceFlagSet() };
			ABStatus status = FillActBDCalcSumValuesFromFilter(csv, filter);
			if (status != ABStatus.OK)
				return status; 
			double amt = actBD.CalculateSum(csv);
			_answer = amt;
			return ABStatus.OK;
		}

		ABStatus GetValueFromCoveragePer([NotNull] ActivityBreakdown actBD, [NotNull] ABPair filter)
		{
			ActBDCalcSumValues csv = new ActBDCalcSumValues { roundPiecesInAcvCalculation = _estData.IsDefect28ResetRepriceFlagSet() };
			ABStatus status = FillActBDCalcSumValuesFromFilter(csv, filter);
			if (status != ABStatus.OK)
				return status; 
			// The percent is computed from the same filled values plus the estimate data held by
			// the accumulation settings.
			_answer = actBD.CalculateCoveragePercent(csv, _accumSettings.EstData);
			return ABStatus.OK;
		}
		ABStatus GetValueFromLaborComponents([NotNull] ActivityBreakdown actBD, [NotNull] ABPair filter)
		{
			//take pwi out of account:
			ActBDCalcSumValues csv = new ActBDCalcSumValues { roundPiecesInAcvCalculation = false };
			ABStatus status = FillActBDCalcSumValuesFromFilter(csv, filter);
			if (status != ABStatus.OK)
				return status; 
			// Labor components matching the filled values are gathered from the breakdown into
			// this new list, which is then either indexed or totalled.
			LaborComponentList colllabCompDocPARENTaccToTL = new LaborComponentList();
			actBD.AccumLabCompList(csv, colllabCompDocPARENTaccToTL);
			// A Code value type means one component is selected by labCompNum. An out-of-range
			// number answers 0 hours for the Hours question and NotFound for the others.
			if (csv.vType == ValueType.Code)
			{
				if (csv.labCompNum < 0 || csv.labCompNum >= colllabCompDocPARENTaccToTL.Count)
				{
					if (QuestionID == ABID.LaborComponent_Hours)
					{
						_answer = 0.0;
						return ABStatus.OK;
					}
					return ABStatus.NotFound;
				}
				LaborComponentInfo lStructToGiveToEachComponentOfMainList = colllabCompDocPARENTaccToTL.Values[csv.labCompNum];

				switch (QuestionID)
				{
					case ABID.LaborComponent_Code:
						_answer = Translator.CmpCodeToDisplay("L",
						                                      lStructToGiveToEachComponentOfMainList.Code);
						return ABStatus.OK;

					case ABID.LaborComponent_TransferItemID:
						ComponentDoc cD;
						// The component ID is returned only if it resolves to a ComponentDoc in
						// the estimate; otherwise NotFound.
						if (_estData.Get(lStructToGiveToEachComponentOfMainList.ID, out cD))
						{
							_answer = lStructToGiveToEachComponentOfMainList.ID;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					case ABID.LaborComponent_Hours:
						_answer = lStructToGiveToEachComponentOfMainList.Hours;
						return ABStatus.OK;
					case ABID.LaborComponent_HoursAsCmpLabUnits:
						// Hours are converted to component labor units with the settings' units
						// per hour.
						_answer = Calculate.CmpLabUnits(lStructToGiveToEachComponentOfMainList.Hours, (double)_accumSettings.UnitsPerHour);
						return ABStatus.OK;
				}
				return ABStatus.Error;
			}
			// Without a selected component, the answers cover the whole list: its count, total
			// hours or total labor units.
			switch (QuestionID)
			{
				case ABID.LaborComponent_NumberOfComponents:
					_answer = colllabCompDocPARENTaccToTL.Count;
					return ABStatus.OK;
				case ABID.LaborComponent_Hours:
					_answer = colllabCompDocPARENTaccToTL.CalculateLabCompHrs();
					return ABStatus.OK;
				case ABID.LaborComponent_HoursAsCmpLabUnits:
					_answer = Calculate.CmpLabUnits(
						colllabCompDocPARENTaccToTL.CalculateLabCompHrs(),
						 (double)_accumSettings.UnitsPerHour);
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// The filter answer must be a single activity code string. Any exception from the activity
		/// lookup is reported as NotFound.
		/// </summary>
		ABStatus GetValueFromActivity([NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			if (!(filter.Answer.Answer is string))
				return ABStatus.InvalidAnswerType;
			string actCode = (string) filter.Answer.Answer;
			ActivityInfo actInfo;
			try
			{
				actInfo = Act.GetActivityInfo(actCode);
			}
			catch
			{
				return ABStatus.NotFound;
			}

			switch (QuestionID)
			{
				case ABID.Activity_Code_Desc:
					string desc = Translator.ActDescToDisplay(actCode, actInfo.Desc);
					_answer = desc;
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// The first pair must be a division and is kept for counting item components. The next
		/// pair's answer is used as a tag index into the component list's tag items. A null entry
		/// or a null tag gives NotFound.
		/// </summary>
		ABStatus GetValueFromTagItem([NotNull] ABPair filter)
		{
			if (filter.Question.QuestionID != (int) ABID.ActivityTotals_Division)
				return ABStatus.Error;
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			string div = filter.Answer.GetString();
			ABPair filterPair = filter.Next;
			var ti = (int) filterPair.Answer.Answer;
			if (ti >= _projAmounts.ComponentList.Tags.TagItems.Count)
				return ABStatus.NotFound;
			TagItems tItems = _projAmounts.ComponentList.Tags.TagItems[ti];
			if (tItems == null || tItems.Tag == null)
				return ABStatus.NotFound;
			var tag = new Tag(tItems.Tag);

			// A third pair moves to either a single tagged item or amount splits. Without it, the
			// tag's category totals or its string value are returned.
			ABPair itemsOrAmtsPair = filterPair.Next;
			if (itemsOrAmtsPair != null)
			{
				switch ((ABID) itemsOrAmtsPair.Question.QuestionID)
				{
					case ABID.ITEM:
						return GetValueFromTagItemsItem(itemsOrAmtsPair, tItems, div);
					case ABID.AMOUNT:
						return GetValueFromTagItemAmounts(itemsOrAmtsPair, tItems);
				}
				return ABStatus.Error;
			}
			switch (QuestionID)
			{
				case ABID.LABOR:
					_answer = tItems.LaborTotal.Total;
					return ABStatus.OK;
				case ABID.MATERIAL:
					_answer = tItems.MaterialTotal.Total;
					return ABStatus.OK;
				case ABID.EQUIPMENT:
					_answer = tItems.EquipmentTotal.Total;
					return ABStatus.OK;
				case ABID.FEES:
					_answer = tItems.FeeTotal.Total;
					return ABStatus.OK;
				case ABID.Tag_StringValue:
					_answer = tag.TagStringValue;
					return ABStatus.OK;
			}
			return ABStatus.Error;
		}

		/// <summary>
		/// The amounts pair must be last and of type AmtType_NonPwiPwi. Its answer picks the amount
		/// from the chosen category total.
		/// </summary>
		ABStatus GetValueFromTagItemAmounts([NotNull] ABPair filter, [NotNull] TagItems tagItems)
		{
			if (filter.Next != null || filter.Question.QuestionID != (int) ABID.AmtType_NonPwiPwi)
				return ABStatus.Error;

			switch (QuestionID)
			{
				case ABID.LABOR:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.LaborTotal);
				case ABID.MATERIAL:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.MaterialTotal);
				case ABID.EQUIPMENT:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.EquipmentTotal);
				case ABID.FEES:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.FeeTotal);
			}
			return ABStatus.Error;
		}

		ABStatus GetValueFromTagItemsItem([NotNull] ABPair filter, [NotNull] TagItems tItems, string div)
		{
			// Convert.ToInt32 accepts any convertible answer, not only a boxed int, before the
			// range check.
			var index = Convert.ToInt32(filter.Answer.Answer);
			if (index < 0 || index >= tItems.ItemComponentInfos.Count)
				return ABStatus.NotFound;
			ItemComponentInfo itemCmpInfo = tItems.ItemComponentInfos[index];
			if (itemCmpInfo == null)
				return ABStatus.NotFound;

			ABPair componentDivOrAmountsPair = filter.Next;
			if (componentDivOrAmountsPair != null)
			{
				switch ((ABID) componentDivOrAmountsPair.Question.QuestionID)
				{
					case ABID.COMPONENT:
						return GetValueFromTagItemsComponent(componentDivOrAmountsPair, itemCmpInfo);
					case ABID.ActTotals_Amts:
						return GetValueFromTagItemsItemDivAmounts(componentDivOrAmountsPair, itemCmpInfo);
				}
				// For other question IDs, the pair's answer is swapped to the item ID so the
				// item-level getter sees the item. It is then restored to the tag item index for
				// later reads of the chain.
				filter.Answer.Answer = itemCmpInfo.ItemID;
				ABStatus res = GetValueFromItem(filter, null);
				filter.Answer.Answer = index;
				return res;
			}

			switch (QuestionID)
			{
				// Counts only the item's components whose division equals the division from the
				// first pair. Three components with two in that division give 2.
				case ABID.ActTotals_NumOfItemComponentsInDivision:
					int count = 0;
					foreach (ComponentInfo componentInfo in itemCmpInfo.ComponentInfos)
					{
						if (componentInfo.Div == div)
							count++;
					}
					_answer = count;
					return ABStatus.OK;
			}

			return ABStatus.Error;
		}

		/// <summary>
		/// Works the same as the tag-level amounts, but on a single item's category totals.
		/// </summary>
		ABStatus GetValueFromTagItemsItemDivAmounts([NotNull] ABPair filter, [NotNull] ItemComponentInfo itemCmpInfo)
		{
			if (filter.Next != null || filter.Question.QuestionID != (int) ABID.AmtType_NonPwiPwi)
				return ABStatus.Error;

			switch (QuestionID)
			{
				case ABID.LABOR:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.LaborTotal);
				case ABID.MATERIAL:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.MaterialTotal);
				case ABID.EQUIPMENT:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.EquipmentTotal);
				case ABID.FEES:
					return GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.FeeTotal);
			}
			return ABStatus.Error;
		}
		#endregion Getters
		#region Setters
		#endregion Setters
		#region Private

		#endregion Private
		#endregion
	}
}
