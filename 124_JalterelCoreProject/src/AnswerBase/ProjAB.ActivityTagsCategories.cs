/*
 * Answers questions about an estimate by walking a chain of ABPair filters. Each method checks the
 * current pair and the one after it, then either passes the rest of the chain to a narrower method
 * or, once the chain ends, uses base.QuestionID to pick a value. It stores that value in
 * base._answer and returns ABStatus.OK; otherwise it returns a status such as NotHandled,
 * NotFound, WildcardNotSupported or InvalidAnswerType. Values come from salvage line items,
 * permits and fees, activity breakdowns, tags, categories, coverages and selectors. Several
 * results are cached on the instance and reused by later calls: the loaded line item (_cachedLinID
 * and its container) and the trade summary (_cachedSFTradeSummary).
 */
using System;
using System.Linq;
using System.Text;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Pricelist.Busi;
using CategoryInfo = Jalterel.Core.Project.Accumulation.CategoryInfo;
using ActivityInfo = Jalterel.Core.Pricelist.Busi.ActivityInfo;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Calculations;
namespace Jalterel.Core.Project.AnswerBase
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		/// <summary>
		/// Handles a salvage filter that selects one line item by an int ID. That item's category
		/// and selector, salvage type, ACV or salvage amount then answers the question.
		/// </summary>
		private ABStatus GetValueFromSalvage(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			ABPair next = filter.Next;
			// The filter must be followed by exactly one more pair, and that pair must have
			// question ID 123. A missing pair, a different question or a longer chain gives
			// NotHandled.
			if (next == null || next.Question.QuestionID != 123 || next.Next != null)
			{
				return ABStatus.NotHandled;
			}
			if (next.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			if (!(next.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}
			int linID = next.Answer.GetInt();
			if (this._cachedLinID != linID)
			{
				ITransferContainerWithItem container = this._estData.CreateNewTransferContainerWithItem();
				// Each new line-item ID rebuilds the cached transfer container and reloads the
				// item, so repeated questions about the same item reuse one load. The ID and
				// container are cached only after a successful load, so a failed load is tried
				// again on the next call with that ID.
				if (container.Item.GetFromLinObj(container.Container, this._estData.GetGeneralDataProvider().GetTranslator(), this._estData.Estimate, linID, null, ItemFlags.LinFill) != ErrorStatus.Success)
				{
					return ABStatus.NotFound;
				}
				this._cachedLinID = linID;
				this._cachedLinTrItemContainerWithItem = container;
				// Accumulation settings are applied only when a new ID has just been loaded. A
				// call with the same ID reuses the adjusted cached item.
				this._projAmounts.AdjustBasedOnAccumSettings(this._cachedLinTrItem);
			}
			ABID qid = base.QuestionID;
			switch (qid)
			{
			case ABID.CAT_SEL:
				// Joins the display category code and the display selector code with no separator
				// between them.
				base._answer = this.Translator.CatCodeToDisplay(this._cachedLinTrItem.Cat, this.EstData.Estimate.EmbeddedPL.NonEnglishBased) + this.Translator.SelCodeToDisplay(this._cachedLinTrItem.Cat, this._cachedLinTrItem.Sel, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
				return ABStatus.OK;
			case ABID.SALVAGE_INSURED:
				// Each of the three salvage questions answers a bool: whether the item's
				// SalvageType equals the named type.
				base._answer = (this._cachedLinTrItem.SalvageType == Jalterel.Core.Project.SalvageType.Insured);
				return ABStatus.OK;
			case ABID.SALVAGE_SALVOR:
				base._answer = (this._cachedLinTrItem.SalvageType == Jalterel.Core.Project.SalvageType.Salvor);
				return ABStatus.OK;
			case ABID.ABANDONED:
				base._answer = (this._cachedLinTrItem.SalvageType == Jalterel.Core.Project.SalvageType.Abandoned);
				return ABStatus.OK;
			case ABID.ACV:
			{
				// Builds a new breakdown from the cached transfer item on every ACV question. It
				// sums ACV at the subtotal price, and the estimate's defect flag decides whether
				// pieces are rounded.
				ActivityBreakdown actBD = new ActivityBreakdown();
				actBD.FillFromTransferItem(this.AccumSettings, this._cachedLinTrItemContainerWithItem);
				ActBDCalcSumValues avs = new ActBDCalcSumValues
				{
					vType = Jalterel.Core.Project.Accumulation.ValueType.ACV,
					epType = ExtPriceType.Subtotal,
					roundPiecesInAcvCalculation = this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice)
				};
				base._answer = actBD.CalculateSum(avs);
				return ABStatus.OK;
			}
			case ABID.SALVAGE:
				base._answer = this._cachedLinTrItem.SalvageAmount;
				return ABStatus.OK;
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Entry point for permits and fees. With no further pair it answers estimate-wide totals.
		/// Otherwise the next pair narrows the query to a coverage, a single permit or fee, or the
		/// permits-and-fees breakdown.
		/// </summary>
		private ABStatus GetValueFromPermitsAndFees(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			ABPair next = filter.Next;
			if (next == null)
			{
				switch (base.QuestionID)
				{
				case ABID.PMT_AMT:
					base._answer = this._projAmounts.ReportTots.PermitAndFeesTotal;
					return ABStatus.OK;
				case ABID.FEES_NOTE:
					base._answer = this._estData.Estimate.Prm.FeesNote;
					return ABStatus.OK;
				case ABID.ADJUSTMENT:
					base._answer = EstimateDocExtensions.GetEstimateAdjustmentFee(this._estData.Estimate);
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
			switch ((ABID)next.Question.QuestionID)
			{
			case ABID.COV_INFO:
				return this.GetValueFromPermitsFeesCovInfo(next);
			case ABID.PERMIT:
				// Passes -1 as the coverage ID, the same value the coverage path uses to skip
				// SetCoverageType.
				return this.GetValueFromPermitOrFee(next, -1);
			case ABID.ACT_ACCUM:
				return this.GetValueFromActivityBreakdown(this._projAmounts.PermitsAndFees, next);
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The filter's int answer is mapped through GetOfficialCoverageID. The following pair must
		/// then be PERMIT, which selects one fee under that coverage, or ACT_ACCUM, which selects
		/// the whole permits-and-fees breakdown.
		/// </summary>
		private ABStatus GetValueFromPermitsFeesCovInfo(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			ABPair next = filter.Next;
			if (next == null)
			{
				return ABStatus.NotHandled;
			}
			int officialCoverageID = GetOfficialCoverageID(filter.Answer.GetInt());
			ABID qid = (ABID)next.Question.QuestionID;
			if (qid == ABID.PERMIT)
			{
				return this.GetValueFromPermitOrFee(next, officialCoverageID);
			}
			if (qid != ABID.ACT_ACCUM)
			{
				return ABStatus.NotHandled;
			}
			// SetCoverageType is skipped when the mapped ID is -1, so the breakdown is summed
			// without a coverage being set on the next pair.
			if (officialCoverageID != -1)
			{
				SetCoverageType(officialCoverageID, next);
			}
			return this.GetValueFromActivityBreakdown(this._projAmounts.PermitsAndFees, next);
		}

		/// <summary>
		/// Looks up a permit or a price-list fee by the int answer. It then answers questions about
		/// that one fee, either from its document or from its accumulated entry in
		/// PermitAndFeeList.
		/// </summary>
		private ABStatus GetValueFromPermitOrFee(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, int covID)
		{
			int feeID = filter.Answer.GetInt();
			IBaseFeeDoc baseFeeDoc;
			if (!GetPermitOrPlFee(feeID, out baseFeeDoc))
			{
				return ABStatus.NotFound;
			}
			IPLFeeDoc plFeeDoc = baseFeeDoc as IPLFeeDoc;
			IPermitFeeDoc permitFeeDoc = baseFeeDoc as IPermitFeeDoc;
			bool isPlFee = plFeeDoc != null;
			// Price-list fees are keyed 1000 higher than permits, so equal document IDs get
			// different keys. For example, a price-list fee with ID 5 uses key 1005, while a
			// permit with ID 5 uses key 5.
			int feeKey = baseFeeDoc.ID + (isPlFee ? 1000 : 0);
			ABPair next = filter.Next;
			if (next == null)
			{
				switch (base.QuestionID)
				{
				case ABID.DESC:
				{
					string description = baseFeeDoc.Description;
					base._answer = this._estData.GetGeneralDataProvider().GetTranslator().AdditionalChargesDescToDisplay(description);
					return ABStatus.OK;
				}
				case ABID.PMT_TYPE:
					// Returns the calculation type as an int, read from whichever of the two
					// document kinds the fee turned out to be.
					if (isPlFee)
					{
						base._answer = (int)plFeeDoc.CalculationType;
					}
					else
					{
						base._answer = (int)permitFeeDoc.CalculationType;
					}
					return ABStatus.OK;
				case ABID.MULTIPLIER:
					// Only permits of the Flat calculation type refuse a multiplier or
					// base. Price-list fees and all other permit types return their stored amount.
					if (!isPlFee && permitFeeDoc.CalculationType == PermitFeeCalcType.Flat)
					{
						return ABStatus.InvalidAnswer;
					}
					base._answer = baseFeeDoc.Amount;
					return ABStatus.OK;
				case ABID.PMT_BASE:
					// Same Flat rule as for the multiplier. After that, the base comes from the
					// accumulated entry, not from the fee document.
					if (!isPlFee && permitFeeDoc.CalculationType == PermitFeeCalcType.Flat)
					{
						return ABStatus.InvalidAnswer;
					}
					// A fee that exists in the estimate but has no accumulated entry under its key
					// gives NotFound.
					if (!this._projAmounts.PermitAndFeeList.ContainsKey(feeKey))
					{
						return ABStatus.NotFound;
					}
					base._answer = this._projAmounts.PermitAndFeeList[feeKey].BaseAmount;
					return ABStatus.OK;
				case ABID.PMT_AMT:
					if (!this._projAmounts.PermitAndFeeList.ContainsKey(feeKey))
					{
						return ABStatus.NotFound;
					}
					base._answer = this._projAmounts.PermitAndFeeList[feeKey].GetExtendedAmountByCoverage(covID);
					return ABStatus.OK;
				case ABID.ADJUSTMENT:
					// True when this fee document equals the estimate's adjustment fee document.
					// object.Equals also handles a null on either side.
					base._answer = object.Equals(baseFeeDoc, this._estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc());
					return ABStatus.OK;
				case ABID.PMT_AND_FEES_W_ADDONS_AND_TAXES:
				{
					if (!this._projAmounts.PermitAndFeeList.ContainsKey(feeKey))
					{
						return ABStatus.NotFound;
					}
					// Restricts the sum to the single coverage covID and totals the fee's RCV
					// breakdown with its add-ons and taxes. The result is rounded to two decimals.
					ActBDCalcSumValues avs = new ActBDCalcSumValues
					{
						vType = Jalterel.Core.Project.Accumulation.ValueType.RCV,
						CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
					};
					avs.CoveragesAndSublimits.ClearThenAdd(covID, null);
					double totalWithConstituentsRounded = ReportTotals.GetTotalWithConstituentsRounded(avs, this._projAmounts.PermitAndFeeList[feeKey].ExtendedAmountBD, this._projAmounts.ReportTots.TaxNumbers);
					base._answer = SysMath.Round(totalWithConstituentsRounded, 2);
					return ABStatus.OK;
				}
				case ABID.FACTORED_PMT_AMT:
				{
					if (!this._projAmounts.PermitAndFeeList.ContainsKey(feeKey))
					{
						return ABStatus.NotFound;
					}
					ICoverageDoc coverageDoc;
					if (!((IProjectDoc)this._estData.Estimate).Get(covID, out coverageDoc))
					{
						return ABStatus.NotFound;
					}
					// Factor is stored as a percentage. For example, Factor 80 on an extended
					// amount of 250.00 gives 0.8 * 250.00 = 200.00.
					double factoredAmount = (double)coverageDoc.Factor / 100.0 * this._projAmounts.PermitAndFeeList[feeKey].GetExtendedAmountByCoverage(covID);
					base._answer = SysMath.Round(factoredAmount, 2);
					return ABStatus.OK;
				}
				case ABID.FACTORED_PMT_AND_FEES_W_ADDONS_AND_TAXES:
				{
					if (!this._projAmounts.PermitAndFeeList.ContainsKey(feeKey))
					{
						return ABStatus.NotFound;
					}
					ICoverageDoc coverageDoc;
					((IProjectDoc)this._estData.Estimate).Get(covID, out coverageDoc);
					// The factor is applied to the total that already includes add-ons and taxes.
					// For example, Factor 50 on a total of 123.40 gives 61.70 after rounding.
					double factor = (double)coverageDoc.Factor / 100.0;
					ActBDCalcSumValues avs2 = new ActBDCalcSumValues
					{
						vType = Jalterel.Core.Project.Accumulation.ValueType.RCV,
						CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
					};
					avs2.CoveragesAndSublimits.ClearThenAdd(covID, null);
					double factoredTotal = factor * ReportTotals.GetTotalWithConstituentsRounded(avs2, this._projAmounts.PermitAndFeeList[feeKey].ExtendedAmountBD, this._projAmounts.ReportTots.TaxNumbers);
					base._answer = SysMath.Round(factoredTotal, 2);
					return ABStatus.OK;
				}
				case ABID.LIST:
					// Only permits carry an item list; a price-list fee answers an empty string.
					if (!isPlFee)
					{
						base._answer = permitFeeDoc.ItemList;
					}
					else
					{
						base._answer = string.Empty;
					}
					return ABStatus.OK;
				case ABID.FACTOR:
					// True only for a permit whose known coverage is one of the factored
					// coverages. A price-list fee always answers false.
					base._answer = (!isPlFee && this._projAmounts.FactoredCoverages.Contains(permitFeeDoc.KnownCoverageID));
					return ABStatus.OK;
				case ABID.PL_FEE:
					base._answer = isPlFee;
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			// The activity breakdown here covers this one fee. A coverage is set on the next pair
			// only when covID is not -1.
			if ((ABID)next.Question.QuestionID == ABID.ACT_ACCUM)
			{
				if (!this._projAmounts.PermitAndFeeList.ContainsKey(feeKey))
				{
					return ABStatus.NotFound;
				}
				if (covID != -1)
				{
					SetCoverageType(covID, next);
				}
				return this.GetValueFromActivityBreakdown(this._projAmounts.PermitAndFeeList[feeKey].ExtendedAmountBD, next);
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Routes by the final question. COV_PER goes to the coverage percent, the five
		/// labor-component questions go to the labor method, and any other question sums the
		/// breakdown. FillActBDCalcSumValuesFromFilter fills the sum options from the filter, and
		/// any non-OK status it returns is passed back unchanged.
		/// </summary>
		private ABStatus GetValueFromActivityBreakdown(Jalterel.Core.Project.Accumulation.ActivityBreakdown actBD, Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			switch (base.QuestionID)
			{
			case ABID.COV_PER:
				return this.GetValueFromCoveragePer(actBD, filter);
			case ABID.CODE:
			case ABID.COMPONENT:
			case ABID.HOURS:
			case ABID.NUM_LAB_COMP:
			case ABID.UNITS_ALLOWED:
				return this.GetValueFromLaborComponents(actBD, filter);
			default:
			{
				ActBDCalcSumValues actBDCalcSumValues = new ActBDCalcSumValues
				{
					roundPiecesInAcvCalculation = this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice)
				};
				ABStatus status = FillActBDCalcSumValuesFromFilter(actBDCalcSumValues, filter);
				if (status != ABStatus.OK)
				{
					return status;
				}
				double sum = actBD.CalculateSum(actBDCalcSumValues);
				base._answer = sum;
				return ABStatus.OK;
			}
			}
		}

		/// <summary>
		/// Fills the sum options from the filter the same way as a plain sum, but answers the
		/// breakdown's coverage percent for the current estimate.
		/// </summary>
		private ABStatus GetValueFromCoveragePer(Jalterel.Core.Project.Accumulation.ActivityBreakdown actBD, Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			ActBDCalcSumValues actBDCalcSumValues = new ActBDCalcSumValues
			{
				roundPiecesInAcvCalculation = this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice)
			};
			ABStatus status = FillActBDCalcSumValuesFromFilter(actBDCalcSumValues, filter);
			if (status != ABStatus.OK)
			{
				return status;
			}
			base._answer = actBD.CalculateCoveragePercent(actBDCalcSumValues, this.AccumSettings.EstData.Estimate);
			return ABStatus.OK;
		}

		private ABStatus GetValueFromLaborComponents(Jalterel.Core.Project.Accumulation.ActivityBreakdown actBD, Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			// Rounding of pieces is always off for labor components, whatever the estimate's
			// defect flag is.
			ActBDCalcSumValues avs = new ActBDCalcSumValues
			{
				roundPiecesInAcvCalculation = false
			};
			ABStatus status = FillActBDCalcSumValuesFromFilter(avs, filter);
			if (status != ABStatus.OK)
			{
				return status;
			}
			LaborComponentList laborComponentList = new LaborComponentList();
			actBD.AccumLabCompList(avs, laborComponentList);
			// For RCV, labCompNum picks one component from the accumulated list. For any other
			// value type, the list is treated as a whole, so CODE and COMPONENT are NotHandled and
			// NUM_LAB_COMP is answered only here.
			if (avs.vType == Jalterel.Core.Project.Accumulation.ValueType.RCV)
			{
				if (avs.labCompNum >= 0 && avs.labCompNum < laborComponentList.Count)
				{
					LaborComponentInfo laborComponentInfo = laborComponentList.Values[avs.labCompNum];
					switch (base.QuestionID)
					{
					case ABID.CODE:
					{
						string code = this.Translator.CmpCodeToDisplay("L", laborComponentInfo.Code, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
						base._answer = code;
						return ABStatus.OK;
					}
					case ABID.COMPONENT:
					{
						IComponentDoc componentDoc;
						// The answer is the component's ID, returned only if the estimate holds a
						// component document with that ID.
						if (((IProjectDoc)this._estData.Estimate).Get(laborComponentInfo.ID, out componentDoc))
						{
							base._answer = laborComponentInfo.ID;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					}
					case ABID.HOURS:
						base._answer = laborComponentInfo.Hours;
						return ABStatus.OK;
					case ABID.UNITS_ALLOWED:
						// Converts the component's hours to units with the settings' UnitsPerHour.
						base._answer = Calculate.CmpLabUnits(laborComponentInfo.Hours, (double)this.AccumSettings.UnitsPerHour);
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
					}
				}
				else
				{
					// An index outside the list still answers HOURS with 0.0. Every other question
					// gives NotFound.
					if (base.QuestionID == ABID.HOURS)
					{
						base._answer = 0.0;
						return ABStatus.OK;
					}
					return ABStatus.NotFound;
				}
			}
			else
			{
				switch (base.QuestionID)
				{
				case ABID.NUM_LAB_COMP:
					base._answer = laborComponentList.Count;
					return ABStatus.OK;
				case ABID.HOURS:
					base._answer = laborComponentList.CalculateLabCompHrs();
					return ABStatus.OK;
				case ABID.UNITS_ALLOWED:
					base._answer = Calculate.CmpLabUnits(laborComponentList.CalculateLabCompHrs(), (double)this.AccumSettings.UnitsPerHour);
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
		}

		/// <summary>
		/// Answers an activity's description from its string code. Any exception thrown by
		/// GetActivityInfo is reported as NotFound.
		/// </summary>
		private ABStatus GetValueFromActivity(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			if (!(filter.Answer.Answer is string))
			{
				return ABStatus.InvalidAnswerType;
			}
			string actCode = (string)filter.Answer.Answer;
			ActivityInfo activityInfo;
			try
			{
				activityInfo = ActivityInfo.GetActivityInfo(actCode);
			}
			catch
			{
				return ABStatus.NotFound;
			}
			ABID qid = base.QuestionID;
			if (qid == ABID.DESC)
			{
				string desc = this.Translator.ActDescToDisplay(actCode, activityInfo.Desc);
				base._answer = desc;
				return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Handles a tag filter. The pair must have question ID 62, and its string answer is the
		/// division that is carried down to item counts. The pair after it is required, and its
		/// answer must be an int index into the component list's tag items.
		/// </summary>
		private ABStatus GetValueFromTagItem(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			if (filter.Question.QuestionID != 62)
			{
				return ABStatus.NotHandled;
			}
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			string div = filter.Answer.GetString();
			ABPair next = filter.Next;
			int tagIndex = (int)next.Answer.Answer;
			if (tagIndex >= this._projAmounts.ComponentList.Tags.TagItems.Count)
			{
				return ABStatus.NotFound;
			}
			TagItems tagItems = this._projAmounts.ComponentList.Tags.TagItems[tagIndex];
			if (tagItems == null || tagItems.Tag == null)
			{
				return ABStatus.NotFound;
			}
			// The tag is stored in serialized form and is deserialized on each call to read its
			// string value.
			Jalterel.Core.Pricelist.Tag tag = Jalterel.Core.Pricelist.TagCollection.DeserializeTag(tagItems.Tag);
			ABPair subFilter = next.Next;
			if (subFilter == null)
			{
				// With no further pair, answers the tag's string value or the total for labor,
				// material, equipment or fees.
				switch (base.QuestionID)
				{
				case ABID.CURRENT:
					base._answer = tag.TagStringValue;
					return ABStatus.OK;
				case ABID.LABOR:
					base._answer = tagItems.LaborTotal.Total;
					return ABStatus.OK;
				case ABID.MATERIAL:
					base._answer = tagItems.MaterialTotal.Total;
					return ABStatus.OK;
				case ABID.EQUIPMENT:
					base._answer = tagItems.EquipmentTotal.Total;
					return ABStatus.OK;
				case ABID.FEES:
					base._answer = tagItems.FeeTotal.Total;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
			switch ((ABID)subFilter.Question.QuestionID)
			{
			case ABID.AMOUNT:
				return this.GetValueFromTagItemAmounts(subFilter, tagItems);
			case ABID.ITEM:
				return this.GetValueFromTagItemsItem(subFilter, tagItems, div);
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Requires the AMOUNT pair to be the last one. Its answer then chooses the non-PWI, PWI or
		/// combined part of the selected total.
		/// </summary>
		private ABStatus GetValueFromTagItemAmounts(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, Jalterel.Core.Project.Accumulation.TagItems tagItems)
		{
			if (filter.Next != null || (ABID)filter.Question.QuestionID != ABID.AMOUNT)
			{
				return ABStatus.NotHandled;
			}
			switch (base.QuestionID)
			{
			case ABID.LABOR:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.LaborTotal);
			case ABID.MATERIAL:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.MaterialTotal);
			case ABID.EQUIPMENT:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.EquipmentTotal);
			case ABID.FEES:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, tagItems.FeeTotal);
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Selects one item of a tag by index; an out-of-range index or a null entry gives
		/// NotFound.
		/// </summary>
		private ABStatus GetValueFromTagItemsItem(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, Jalterel.Core.Project.Accumulation.TagItems tItems, string div)
		{
			int itemIndex = Convert.ToInt32(filter.Answer.Answer);
			if (itemIndex < 0 || itemIndex >= tItems.ItemComponentInfos.Count)
			{
				return ABStatus.NotFound;
			}
			ItemComponentInfo itemComponentInfo = tItems.ItemComponentInfos[itemIndex];
			if (itemComponentInfo == null)
			{
				return ABStatus.NotFound;
			}
			ABPair next = filter.Next;
			if (next != null)
			{
				switch ((ABID)next.Question.QuestionID)
				{
				case ABID.COMPONENT:
					return this.GetValueFromTagItemsComponent(next, itemComponentInfo);
				case ABID.AMOUNT:
					return this.GetValueFromTagItemsItemDivAmounts(next, itemComponentInfo);
				default:
					// Temporarily swaps the index for the item's ID so GetValueFromItem treats the
					// pair as an item filter. The index is put back afterwards, so the caller's
					// filter chain is unchanged once the call returns.
					filter.Answer.Answer = itemComponentInfo.ItemID;
					ABStatus result = this.GetValueFromItem(filter, null);
					filter.Answer.Answer = itemIndex;
					return result;
				}
			}
			else
			{
				// Counts the item's components whose Div equals the division from the 62 pair. For
				// example, components with Div "A", "B", "A" and division "A" give 2.
				if (base.QuestionID == ABID.ITEM_COUNT)
				{
					int count = 0;
					foreach (ComponentInfo componentInfo in itemComponentInfo.ComponentInfos)
					{
						if (componentInfo.Div == div)
						{
							count++;
						}
					}
					base._answer = count;
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Same shape as the tag-level amounts, but it reads the totals of one item.
		/// </summary>
		private ABStatus GetValueFromTagItemsItemDivAmounts(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, Jalterel.Core.Project.Accumulation.ItemComponentInfo itemCmpInfo)
		{
			if (filter.Next != null || (ABID)filter.Question.QuestionID != ABID.AMOUNT)
			{
				return ABStatus.NotHandled;
			}
			switch (base.QuestionID)
			{
			case ABID.LABOR:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.LaborTotal);
			case ABID.MATERIAL:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.MaterialTotal);
			case ABID.EQUIPMENT:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.EquipmentTotal);
			case ABID.FEES:
				return this.GetValueFromNonPwiAndPwiAmts(filter.Answer, itemCmpInfo.FeeTotal);
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// A null total gives NotFound. Otherwise the answer's AnswerID chooses NON_PWI, PWI or
		/// BOTH, where BOTH returns the total.
		/// </summary>
		private ABStatus GetValueFromNonPwiAndPwiAmts(Jalterel.Core.Project.ABSymbolTree3Doc.ABAnswer answer, Jalterel.Core.Project.Accumulation.NonPwiAndPwiAmts amts)
		{
			if (amts == null)
			{
				return ABStatus.NotFound;
			}
			switch ((ABID)answer.AnswerID)
			{
			case ABID.NON_PWI:
				base._answer = amts.NonPwiAmount;
				return ABStatus.OK;
			case ABID.PWI:
				base._answer = amts.PwiAmount;
				return ABStatus.OK;
			case ABID.BOTH:
				base._answer = amts.Total;
				return ABStatus.OK;
			default:
				return ABStatus.NotHandled;
			}
		}

		private ABStatus GetValueFromTagItemsComponent(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, Jalterel.Core.Project.Accumulation.ItemComponentInfo tagComponent)
		{
			// The int answer indexes the item's component list, and the rest of the chain is
			// passed on to GetValueFromComponent.
			int compIndex = filter.Answer.GetInt();
			return this.GetValueFromComponent(filter.Next, tagComponent.ComponentInfos[compIndex], true, false);
		}

		/// <summary>
		/// Looks up a category by string code. If the category exists and a further pair follows,
		/// that pair decides the branch, and an unrecognized question there gives NotHandled. If
		/// the category is missing, or no pair follows, the category-level questions below answer.
		/// </summary>
		private ABStatus GetValueFromCategory(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			if (!(filter.Answer.Answer is string))
			{
				return ABStatus.InvalidAnswerType;
			}
			string catCode = (string)filter.Answer.Answer;
			CategoryInfo categoryInfo;
			if (this._projAmounts.CategoryList.TryGetValue(catCode, out categoryInfo) && categoryInfo != null)
			{
				ABPair next = filter.Next;
				if (next != null)
				{
					switch ((ABID)next.Question.QuestionID)
					{
					case ABID.ACT_ACCUM:
						return this.GetValueFromActivityBreakdown(categoryInfo.CatTotals, next);
					case ABID.SUMMARY_ITEM:
						return this.GetValueFromSummary(next, null);
					case ABID.COV:
						return this.GetValueFromCatOrPhaseCoverage(next, -1);
					case ABID.SEL:
						return this.GetValueFromCatSel(next, catCode);
					case ABID.OP:
						return this.GetValueFromCatAddonType(next, categoryInfo.CategoryTandMInfo.OandP, categoryInfo.CatCode);
					case ABID.NON_OP:
						return this.GetValueFromCatAddonType(next, categoryInfo.CategoryTandMInfo.NonOandP, categoryInfo.CatCode);
					case ABID.BOTH:
						return this.GetValueFromCatAddonType(next, categoryInfo.CategoryTandMInfo.Both, categoryInfo.CatCode);
					default:
						return ABStatus.NotHandled;
					}
				}
			}
			switch (base.QuestionID)
			{
			case ABID.IS_MARKED:
				// When the settings include all categories, every code counts as marked.
				if (this.AccumSettings.AllCategories)
				{
					base._answer = true;
				}
				else
				{
					base._answer = this.AccumSettings.MarkedCats.Contains(catCode);
				}
				return ABStatus.OK;
			case ABID.CODE:
			{
				ICategoryDoc categoryDoc;
				// A code is accepted if LaborMinimumVirtualizor knows the category or the code
				// equals the embedded price list's CategoryForRemove.
				if (!this.LaborMinimumVirtualizor.Get(catCode, out categoryDoc) && catCode != this._estData.Estimate.EmbeddedPL.CategoryForRemove)
				{
					return ABStatus.NotFound;
				}
				base._answer = this.Translator.CatCodeToDisplay(catCode, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
				return ABStatus.OK;
			}
			case ABID.DESC:
			{
				string catDesc;
				if (!this.LaborMinimumVirtualizor.GetCategoryDescription(catCode, out catDesc))
				{
					return ABStatus.NotFound;
				}
				base._answer = this.Translator.CatDescToDisplay(catCode, catDesc, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
				return ABStatus.OK;
			}
			case ABID.ITEM_COUNT:
				// A code missing from the category list answers 0 for the item count and 0.0 for
				// hours rather than NotFound.
				base._answer = ((categoryInfo != null) ? categoryInfo.ItemCount : 0);
				return ABStatus.OK;
			case ABID.HOURS:
				base._answer = ((categoryInfo != null) ? categoryInfo.LaborHours : 0.0);
				return ABStatus.OK;
			case ABID.RCV_TOTAL:
			case ABID.ADDL_AMT:
			case ABID.ACV_TOTAL:
			case ABID.ADDONS:
			case ABID.NON_REC_DEPREC:
			{
				// The trade summary is built once on first need and kept in _cachedSFTradeSummary
				// for later calls.
				if (this._cachedSFTradeSummary == null)
				{
					this._cachedSFTradeSummary = this._projAmounts.GetSFTradeSummary();
				}
				Jalterel.Core.Project.Accumulation.SFTradeSummaryInstance tradeSummary;
				if (!this._cachedSFTradeSummary.TryGetValue(catCode, out tradeSummary))
				{
					return ABStatus.NotFound;
				}
				if (base.QuestionID == ABID.RCV_TOTAL)
				{
					base._answer = tradeSummary.rcv;
				}
				else if (base.QuestionID == ABID.ACV_TOTAL)
				{
					base._answer = tradeSummary.acv;
				}
				else if (base.QuestionID == ABID.ADDL_AMT)
				{
					base._answer = tradeSummary.maxAddlAmt;
				}
				else if (base.QuestionID == ABID.NON_REC_DEPREC)
				{
					base._answer = tradeSummary.nonRecDepr;
				}
				else
				{
					if (base.QuestionID != ABID.ADDONS)
					{
						return ABStatus.NotHandled;
					}
					base._answer = tradeSummary.addons;
				}
				return ABStatus.OK;
			}
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Answers about one coverage within a category or phase; the category path passes -1 as
		/// phaseID. The int answer is mapped to the official coverage ID before use.
		/// </summary>
		private ABStatus GetValueFromCatOrPhaseCoverage(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, int phaseID)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			int officialCoverageID = GetOfficialCoverageID(filter.Answer.GetInt());
			ABPair next = filter.Next;
			if (next == null)
			{
				switch (base.QuestionID)
				{
				case ABID.DESC:
				{
					string covNameFromID = this._estData.GetCovNameFromID(officialCoverageID, false);
					base._answer = this._estData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(covNameFromID);
					return ABStatus.OK;
				}
				case ABID.ITEM_COUNT:
					// Counts summary items for the given phase limited to the mapped coverage.
					base._answer = this.LaborMinimumVirtualizor.GetSummaryItemCountForPhase(phaseID, new int?(officialCoverageID));
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
			else
			{
				switch ((ABID)next.Question.QuestionID)
				{
				case ABID.SUMMARY_ITEM:
					return this.GetValueFromSummary(next, new int?(officialCoverageID));
				case ABID.SPLIT_R_R:
					return this.GetValueFromSumSplitRR(phaseID, next, null, new int?(officialCoverageID));
				default:
					return ABStatus.NotHandled;
				}
			}
		}

		/// <summary>
		/// Looks up a selector within the given category. It answers the selector's description, or
		/// passes its totals on to the activity breakdown.
		/// </summary>
		private ABStatus GetValueFromCatSel(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, string catCode)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			string selCode = filter.Answer.GetString();
			CategorySelectorInfo categorySelectorInfo;
			if (!this.CatSelList.Get(catCode, selCode, out categorySelectorInfo))
			{
				return ABStatus.NotFound;
			}
			ABPair next = filter.Next;
			if (next == null)
			{
				if (base.QuestionID == ABID.DESC)
				{
					base._answer = categorySelectorInfo.Description;
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			else
			{
				if ((ABID)next.Question.QuestionID == ABID.ACT_ACCUM)
				{
					return this.GetValueFromActivityBreakdown(categorySelectorInfo.Totals, next);
				}
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Answers amounts for one add-on group of a category: O&amp;P, non-O&amp;P or both. With
		/// further pairs, the next one must have question ID 62 and supply a division, and at least
		/// one more pair must follow it.
		/// </summary>
		private ABStatus GetValueFromCatAddonType(Jalterel.Core.Project.ABSymbolTree3Doc.ABPair filter, Jalterel.Core.Project.Accumulation.InfoByAddonType info, string cat)
		{
			ABPair next = filter.Next;
			if (next == null)
			{
				switch (base.QuestionID)
				{
				case ABID.SUBTOTAL:
					base._answer = info.Subtotal;
					return ABStatus.OK;
				case ABID.MATERIAL:
					base._answer = info.Material;
					return ABStatus.OK;
				case ABID.NON_CONT_SUPPLY:
					base._answer = info.NonContSuppMaterial;
					return ABStatus.OK;
				case ABID.CONT_SUPPLY:
					base._answer = info.ContSuppMaterial;
					return ABStatus.OK;
				case ABID.LABOR:
					base._answer = info.Labor;
					return ABStatus.OK;
				case ABID.CONTRACTOR:
					base._answer = info.ContractorLabor;
					return ABStatus.OK;
				case ABID.HOMEOWNER:
					base._answer = info.HomeownerLabor;
					return ABStatus.OK;
				case ABID.EQUIPMENT:
					base._answer = info.Equipment;
					return ABStatus.OK;
				case ABID.SOFTCOSTS:
					base._answer = info.SoftCosts;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
			else
			{
				if (next.Question.QuestionID != 62)
				{
					return ABStatus.NotHandled;
				}
				string div = next.Answer.GetString();
				ABPair subFilter = next.Next;
				if (subFilter == null)
				{
					return ABStatus.NotHandled;
				}
				switch ((ABID)subFilter.Question.QuestionID)
				{
				case ABID.COMPONENT:
					return this.GetValueFromCatAddonTypeComponent(subFilter, div, cat, info.CompList);
				case ABID.NON_COMPONENT:
					// Only the group's non-component entries for that division are passed on.
					return this.GetValueFromCatAddonTypeNonComp(subFilter, info.GetNonCompInfoListByDiv(div));
				default:
					return ABStatus.NotHandled;
				}
			}
		}
	}
}
