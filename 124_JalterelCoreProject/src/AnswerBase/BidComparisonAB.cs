/*
 * Answers report queries about a bid comparison, in which an estimate's amounts are set against
 * those of a set of work orders. The constructor runs a bid comparison accumulation and a project
 * amounts accumulation up front, so later lookups read accumulated totals instead of recomputing
 * them. GetValue and GetNextValue walk a chain of filter pairs: the bid comparison node first,
 * then a general or category branch, then work order, item, contractor, address or graph nodes.
 * Each handler writes base._answer and returns a status. Any query this class reports as
 * NotHandled or IncompleteFilter is passed to the project answer base, so ordinary estimate
 * questions still resolve. Enumeration position is carried between calls in the base enumerator's
 * ItemNum and LastAnswer.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using CategoryInfo = Jalterel.Core.Project.Accumulation.CategoryInfo;
using ActivityInfo = Jalterel.Core.Pricelist.Busi.ActivityInfo;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Accumulation.WorkOrder;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.ResourceStrings.Data;
using System.IO;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.AnswerBase {
	/// <summary>
	/// Serves both single-value and enumeration queries, and exposes the estimate data through
	/// IEstDataAB.
	/// </summary>
	public class BidComparisonAB : AnswerBase, IEstDataAB {
		/// <summary>
		/// Holds the per-category, per-item and per-work-order comparison amounts; it is filled
		/// once in the constructor and only read afterwards.
		/// </summary>
		private BidComparisonAccum _bidAccum;
		/// <summary>
		/// Project answer base over the same estimate, used for the fallback and for the estimate
		/// bar in both graphs.
		/// </summary>
		private ProjAB _estProjAB;
		/// <summary>
		/// Built on first use by the Contact property; stays null until an address or contractor
		/// query needs it.
		/// </summary>
		private ContactAB.ContactAB _contactAB;
		private ITranslator _translator;
		public EstDataBase EstData { get; private set; }
		EstDataBase IEstDataAB.EstData { get { return EstData; } }

		/// <summary>
		/// Both accumulations run here, before any query, because every handler assumes their
		/// results are already in place.
		/// </summary>
		public BidComparisonAB(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, WorkOrderCore[] woCores, ITranslator translator, CustomForms.IFormsDataFactory formsDataFactory) {
			EstData = estData;
			_translator = translator;
			_bidAccum = new BidComparisonAccum(estData, woCores);
			_bidAccum.AccumulateComparison();
			_estProjAB = new ProjAB(currentCultureInfo, estData, ProjAmountsIgnore.IgnoreNone, formsDataFactory);
			_estProjAB.AccumulateProjAmounts();
		}
		public string TranslatorCulture {
			get { return _translator.Culture; }
		}
		/// <summary>
		/// The translator culture is changed first, and the estimate data culture only once that
		/// finishes; onComplete is handed to the second step, so it fires only after both have run.
		/// </summary>
		public void SetTranslatorCultureAsync(string culture, System.Action onComplete) {
			_translator.SetCulture(culture, () => {
				this.EstData.SetCultureEDAsync(culture, onComplete);
			});
		}
		/// <summary>
		/// Creates the contact answer base at most once per instance, from the general data
		/// provider's translator, its phone-formatting availability flag and its build type.
		/// </summary>
		private ContactAB.ContactAB Contact {
			get {
				return _contactAB ?? (_contactAB = new ContactAB.ContactAB(EstData.GetGeneralDataProvider().GetTranslator(),
					EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports),
					EstData.GetGeneralDataProvider().GetBuildTypeProduct()));
			}
		}
		/// <summary>
		/// Builds a separate accumulator from the given work orders and returns its text form; no
		/// instance state is read or changed.
		/// </summary>
		public static string GetComparisonDump(EstDataBase estData, WorkOrderCore[] compDatas) {
			BidComparisonAccum bidAccum = new BidComparisonAccum(estData, compDatas);
			bidAccum.AccumulateComparison();
			return bidAccum.ToString();
		}
		/// <summary>
		/// Tries the bid comparison branches first; for NotHandled or IncompleteFilter the same
		/// filter goes to the project answer base, which writes into the same _answer.
		/// </summary>
		protected override ABStatus GetValue(ABSymbolTree3Doc.ABPair filter) {
			ABStatus status = GetValue2(filter);
			if (status == ABStatus.NotHandled || status == ABStatus.IncompleteFilter) {
				return _estProjAB.GetValue(filter, base._question, out base._answer);
			}
			return status;
		}
		/// <summary>
		/// The top node must pass the common filter check and carry the bid comparison answer ID,
		/// and at least one node must follow; otherwise the status lets GetValue fall back.
		/// </summary>
		private ABStatus GetValue2(ABSymbolTree3Doc.ABPair filter) {
			ABStatus status = AnswerBase.TopLevelFilterCheck(filter);
			if (status != ABStatus.OK) { return status; }
			var next = filter.Next;
			if (next == null) { return ABStatus.IncompleteFilter; }
			var answerID = (ABID)filter.AnswerID;
			if (answerID == ABID.BID_COMPARISON) {
				return this.GetValueFromBidComparison(next);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// A wildcard answer on this node cannot name one value, so it is rejected before routing
		/// to the category or general branch.
		/// </summary>
		private ABStatus GetValueFromBidComparison(ABSymbolTree3Doc.ABPair filter) {
			if (filter.Answer.AllAnswers) { return ABStatus.WildcardNotSupported; }
			if (filter.Question.QuestionID != (int)ABID.BID_COMPARISON) { return ABStatus.NotHandled; }
			var answerID = (ABID)filter.AnswerID;
			if (answerID == ABID.CATEGORY) {
				return GetValueFromCategory(filter.Next);
			} else if (answerID == ABID.GENERAL) {
				return GetValueFromGeneral(filter.Next);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// With no further node the question is answered from estimate-wide data; with a node, its
		/// question ID picks the address, work order or graph handler. Any other question falls
		/// through to NotHandled.
		/// </summary>
		private ABStatus GetValueFromGeneral(ABSymbolTree3Doc.ABPair filter) {
			if (filter == null) {
				switch (base.QuestionID) {
					case ABID.CLIENT: {
						this._answer = this.EstData.Estimate.Contacts.Client.Name;
						return ABStatus.OK;
					}
					case ABID.EST_NAME: {
						this._answer = this.EstData.Estimate.Info.ProjCode;
						return ABStatus.OK;
					}
					case ABID.MODEL: {
						// The labor cost model is returned as its integer value, not as the enum.
						this._answer = (int)EstData.GetEffectiveLaborCostModel();
						return ABStatus.OK;
					}
					case ABID.GEN_CONTRACTOR_O_AND_P: {
						this._answer = this.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP);
						return ABStatus.OK;
					}
					default: { break; }
				}
			} else {
				switch ((ABID)filter.Question.QuestionID) {
					// Tries the client's "Property" address, then "Home", then the primary
					// address. If none is found the answer is an empty string with status OK, so a
					// report shows a blank instead of failing.
					case ABID.PROPERTY_ADDRESS: {
						IAddressDoc addressDoc;
						bool gotIt = EstData.Estimate.Contacts.Client.Addresses.Get("Property",out addressDoc);
						if (!gotIt) {
							gotIt = EstData.Estimate.Contacts.Client.Addresses.Get("Home", out addressDoc);
						}
						if (!gotIt) {
							gotIt = EstData.Estimate.Contacts.Client.Addresses.GetPrimary(out addressDoc);
						}
						if (gotIt) {
							return this.Contact.GetValueFromAddr(addressDoc, filter, base._question, out base._answer);
						} else {
							_answer = "";
							return ABStatus.OK;
						}
					}
					case ABID.WORK_ORDER: {
						return GetValueFromGeneralWorkOrder(filter);
					}
					case ABID.GRAPH: {
						return GetValueFromTotalGraph(filter);
					}
				}
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// The node's answer is the work order's index in the accumulator. Without a further node
		/// the question picks a total or a setup field; with a node, only a contractor query is
		/// handled.
		/// </summary>
		private ABStatus GetValueFromGeneralWorkOrder(ABSymbolTree3Doc.ABPair filter) {
			int wOIdx = filter.Answer.GetInt();
			WorkOrderCore woData = _bidAccum.GetWorkOrderData(wOIdx);
			var next = filter.Next;
			if (next == null) {
				ABID questionID = base.QuestionID;
				switch (questionID) {
					// All six total questions share one branch; TOTAL itself lands in the final
					// else and returns the work order's grand total.
					case ABID.TOTAL:
					case ABID.ADDON_TOTAL:
					case ABID.NON_ADDON_TOTAL:
					case ABID.ADDON1_TOTAL:
					case ABID.ADDON2_TOTAL:
					case ABID.ITEM_TOTAL: {
						WorkOrderAccum wOAccum = _bidAccum.GetWorkOrderAccum(wOIdx);
						if (QuestionID == ABID.ADDON_TOTAL) {
							this._answer = wOAccum.ItemTotalAddon;
						} else if (QuestionID == ABID.NON_ADDON_TOTAL) {
							this._answer = wOAccum.ItemTotalNonAddon;
						} else if (QuestionID == ABID.ADDON1_TOTAL) {
							this._answer = wOAccum.Addon1Total;
						} else if (QuestionID == ABID.ADDON2_TOTAL) {
							this._answer = wOAccum.Addon2Total;
						} else if (QuestionID == ABID.ITEM_TOTAL) {
							this._answer = wOAccum.ItemTotal;
						} else {
							this._answer = wOAccum.Total;
						}
						return ABStatus.OK;
					}
					case ABID.NAME: {
						this._answer = woData.WorkOrderDoc.WorkOrderInfo.Name;
						return ABStatus.OK;
					}

					// When margin and markup is available and the work order is not set up as
					// margin, the ADDON1 question returns the setup's Addon2 value instead of
					// Addon1.
					case ABID.ADDON1: {
						if (woData.ConnectedED.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup) &&
						!woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.IsMargin) {
							this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon2;
							return ABStatus.OK;
						} else {
							this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon1;
							return ABStatus.OK;
						}
					}
					case ABID.ADDON2: {
						this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon2;
						return ABStatus.OK;
					}
					case ABID.CUM_OP: {
						this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.CumulativeOP;
						return ABStatus.OK;
					}
					case ABID.IS_MARGIN: {
						this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.IsMargin;
						return ABStatus.OK;
					}
					case ABID.SALES_TAX: {
						this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.Taxes;
						return ABStatus.OK;
					}
					case ABID.BSC: {
						this._answer = woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.LaborMinimums;
						return ABStatus.OK;
					}
				}
			} else {
				// The contractor node is handed on with the rest of the chain, so the contact
				// answer base resolves the contractor's own fields.
				ABID questionID = (ABID)next.Question.QuestionID;
				if (questionID == ABID.CONTRACTOR) {
					return Contact.GetValueFromContractor(woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.Contractor, next, base._question, out base._answer);
				}

			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// The category node's answer is the category code string. Code, description and total are
		/// answered at this level; a work order, item or graph node routes deeper with that code.
		/// An unknown code gives NotFound.
		/// </summary>
		private ABStatus GetValueFromCategory(ABSymbolTree3Doc.ABPair filter) {
			int num = (int)filter.Question.QuestionID;
			if (num == (int)ABID.CATEGORY) {
				string str = filter.Answer.GetString();
				var next = filter.Next;
				if (next == null) {
					ABID questionID = base.QuestionID;
					switch (questionID) {
						case ABID.CODE: {
							this._answer = this._translator.CatCodeToDisplay(str, EstData.Estimate.EmbeddedPL.NonEnglishBased);
							return ABStatus.OK;
						}
						case ABID.DESC: {
							BidCompCategory description = (BidCompCategory)this._bidAccum.GetCategory(str);
							if (description == null) {
								return ABStatus.NotFound;
							}
							this._answer = this._translator.CatDescToDisplay(str, description.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
							return ABStatus.OK;
						}
						case ABID.TOTAL: {
							BidCompCategory total = (BidCompCategory)this._bidAccum.GetCategory(str);
							if (total == null) {
								return ABStatus.NotFound;
							}
							this._answer = total.EstimateTotal;
							return ABStatus.OK;
						}
					}
				} else {
					ABID questionID = (ABID)next.Question.QuestionID;
					if (questionID == ABID.WORK_ORDER) {
						return this.GetValueFromCategoryWorkOrder(str, next);
					}
					if (questionID == ABID.ITEM) {
						return this.GetValueFromSumItem(str, next);
					}
					if (questionID == ABID.GRAPH) {
						return this.GetValueFromCategoryGraph(str, next);
					}
				}
				return ABStatus.NotHandled;
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Only a work order node at the end of the chain is handled, and only the TOTAL question;
		/// a missing category or a work order with no total for it gives NotFound.
		/// </summary>
		private ABStatus GetValueFromCategoryWorkOrder(string cat, ABSymbolTree3Doc.ABPair filter) {
			if (filter.Question.QuestionID != (int)ABID.WORK_ORDER) { return ABStatus.NotHandled; }
			var next = filter.Next;
			if (next != null) { return ABStatus.NotHandled; }
			BidCompCategory compCat = (BidCompCategory)this._bidAccum.GetCategory(cat);
			if (compCat == null) { return ABStatus.NotFound; }
			ABID questionID = base.QuestionID;
			if (questionID == ABID.TOTAL) {
				int id = filter.Answer.GetInt();
				double ttl;
				if (!compCat.GetCompTotal(id, out ttl)) {
					return ABStatus.NotFound;
				}
				this._answer = ttl;
				return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// The item node's answer is the item's index in the category. With no further node the
		/// estimate's own item values are answered; a work order node answers that work order's
		/// amounts for the item. A missing item is passed on as null and turned into NotFound
		/// downstream.
		/// </summary>
		private ABStatus GetValueFromSumItem(string cat, ABSymbolTree3Doc.ABPair filter) {
			if (filter.Question.QuestionID != (int)ABID.ITEM) { return ABStatus.NotHandled; }
			int itemID = filter.Answer.GetInt();
			BidCompCategory compCat = (BidCompCategory)this._bidAccum.GetCategory(cat);
			if (compCat == null) { return ABStatus.NotFound; }
			var next = filter.Next;
			if (next == null) {
				return GetItemValue((BidCompItem)compCat.GetItem(itemID));
			}
			ABID questionID = (ABID)next.Question.QuestionID;
			if (questionID == ABID.WORK_ORDER) {
				return GetValueFromItemWorkOrder((BidCompItem)compCat.GetItem(itemID),next);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Reads the amounts one work order priced for this item; if that work order has none for
		/// it, the status is NotFound.
		/// </summary>
		private ABStatus GetValueFromItemWorkOrder(BidCompItem item, ABSymbolTree3Doc.ABPair filter) {
			if (filter.Question.QuestionID != (int)ABID.WORK_ORDER) { return ABStatus.NotHandled; }
			if (item == null) { return ABStatus.NotFound; }
			if (filter.Next != null) { return ABStatus.NotHandled; }
			int wO = filter.Answer.GetInt();
			ItemAmts itemAmts = item.GetCompAmts(wO);
			if (itemAmts == null) { return ABStatus.NotFound; }
			ABID questionID = base.QuestionID;
			switch (questionID) {
				case ABID.QTY: {
					this._answer = itemAmts.Qty;
					return ABStatus.OK;
				}
				case ABID.UNIT: {
					string unit = itemAmts.Unit;
					this._answer = this._translator.UnitCodeToDisplay(unit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					return ABStatus.OK;
				}
				case ABID.UNIT_PRICE: {
					this._answer = itemAmts.UnitPrice;
					return ABStatus.OK;
				}
				case ABID.EXT_PRICE: {
					this._answer = itemAmts.ExtPrice;
					return ABStatus.OK;
				}
				// Gives the work order's extended price as a percent of the estimate's. For
				// example 150 against 200 gives 150 / 200 * 100 = 75. With no estimate amounts, or
				// an extended price that compares equal to zero, the answer is 0 rather than a
				// division by zero.
				case ABID.PERCENT: {
					ItemAmts estimateAmts = item.EstimateAmts;
					double denominator = (estimateAmts == null ? 0.0 : estimateAmts.ExtPrice);
					this._answer = SysMath.CompareDoubles(denominator, 0.0) == 0 ? 0d : itemAmts.ExtPrice / denominator * 100.0;
					return ABStatus.OK;
				}
				case ABID.IS_LUMP_SUM: {
					this._answer = itemAmts.IsLumpSum;
					return ABStatus.OK;
				}
				case ABID.HAS_PRC_NOTE: {
					this._answer = !string.IsNullOrEmpty(itemAmts.PriceNote);
					return ABStatus.OK;
				}
				case ABID.PRC_NOTE: {
					this._answer = itemAmts.PriceNote;
					return ABStatus.OK;
				}
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Answers from the item's estimate amounts. Unlike the per-work-order path, missing
		/// estimate amounts give 0, an empty string or false with status OK, not NotFound.
		/// </summary>
		private ABStatus GetItemValue(BidCompItem item) {
			if (item == null) {
				return ABStatus.NotFound;
			}
			switch (base.QuestionID) {
				case ABID.CAT: {
					this._answer = this._translator.CatCodeToDisplay(item.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					return ABStatus.OK;
				}
				case ABID.SEL: {
					//We should be using the realCat that we saved explicitly on the compItem
					this._answer = this._translator.SelCodeToDisplay(item.RealCat, item.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					return ABStatus.OK;
				}
				case ABID.ACT: {
					this._answer = this._translator.ActCodeToDisplay(item.Act);
					return ABStatus.OK;
				}
				case ABID.DESC: {
					//We should be using the realCat that we saved explicitly on the compItem
					this._answer = this._translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					return ABStatus.OK;
				}
				// Joins the translated activity description and the translated item description
				// with two spaces between them.
				case ABID.DESC_WITH_ACT: {
					//We should be using the realCat that we saved explicitly on the compItem
					this._answer = string.Concat(this._translator.ActDescToDisplay(item.Act, ActivityInfo.GetActivityDescription(item.Act)), "  ", this._translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased));
					return ABStatus.OK;
				}
				case ABID.QTY: {
					if (item.EstimateAmts != null) {
						this._answer = item.EstimateAmts.Qty;
					}
					else {
						this._answer = 0.0;
					}
					return ABStatus.OK;
				}
				case ABID.UNIT: {
					if (item.EstimateAmts != null) {
						string unit = item.EstimateAmts.Unit;
						this._answer = this._translator.UnitCodeToDisplay(unit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
					}
					else {
						this._answer = "";
					}
					return ABStatus.OK;
				}
				case ABID.UNIT_PRICE: {
					if (item.EstimateAmts != null) {
						this._answer = item.EstimateAmts.UnitPrice;
					}
					else {
						this._answer = 0.0;
					}
					return ABStatus.OK;
				}
				case ABID.EXT_PRICE: {
					if (item.EstimateAmts != null) {
						this._answer = item.EstimateAmts.ExtPrice;
					}
					else {
						this._answer = 0.0;
					}
					return ABStatus.OK;
				}
				case ABID.HAS_PRC_NOTE: {
					if (item.EstimateAmts != null) {
						this._answer = !string.IsNullOrEmpty(item.EstimateAmts.PriceNote);
					}
					else {
						this._answer = false;
					}
					return ABStatus.OK;
				}
				case ABID.PRC_NOTE: {
					if (item.EstimateAmts != null) {
						this._answer = item.EstimateAmts.PriceNote;
					}
					else {
						this._answer = "";
					}
					return ABStatus.OK;
				}
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Expects exactly a bar index node and then a picture height node, with the IMAGE question
		/// and nothing after. Any other shape gives NotHandled, so the fallback can try it.
		/// </summary>
		private ABStatus GetValueFromCategoryGraph(string cat, ABSymbolTree3Doc.ABPair filter) {
			if (filter.Question.QuestionID != (int)ABID.GRAPH) {
				return ABStatus.NotHandled;
			}
			var refs = filter.Next;
			if (refs == null) { return ABStatus.NotHandled; }
			if (refs.Question.QuestionID != (int)ABID.BAR_WO_IDX) { return ABStatus.NotHandled; }
			int woIndex = refs.Answer.GetInt();
			refs = refs.Next;
			if (refs == null) { return ABStatus.NotHandled; }
			if (refs.Question.QuestionID != (int)ABID.PIC_HEIGHT) { return ABStatus.NotHandled; }
			int picHeight = refs.Answer.GetInt();
			refs = refs.Next;
			if (refs != null || base.QuestionID != ABID.IMAGE) { return ABStatus.NotHandled; }
			BidCompCategory compCat = (BidCompCategory)this._bidAccum.GetCategory(cat);
			if (compCat == null) { return ABStatus.NotFound; }
			// The estimate bar uses the category's RCV subtotal from the project accumulation; if
			// the project has no such category the bar stays 0.
			double value = 0;
			CategoryInfo catInfo;      //This is to pass into calculate sum
			if (this._estProjAB.ProjAmounts.CategoryList.TryGetValue(cat, out catInfo)) {
				ActBDCalcSumValues values = new ActBDCalcSumValues {
					epType = ExtPriceType.Subtotal,
					vType = ValueType.RCV
				};
				value = catInfo.CatTotals.CalculateSum(values);
			}
			int workorderCount = this._bidAccum.WorkOrderCount;
			// One bar more than there are work orders: bar 0 is the estimate and bar i + 1 is work
			// order i. With three work orders there are four bars.
			IBarGraph barGraph = EstData.CreateBarGraph(workorderCount + 1, null, null);
			barGraph.SetBar(0, RS.ESTIMATE, value);
			for (int i = 0; i < workorderCount; ++i) {
				double ttl;
				compCat.GetCompTotal(i, out ttl);
				barGraph.SetBar(i + 1, _bidAccum.GetWorkOrderData(i).WorkOrderDoc.WorkOrderInfo.Name, ttl);
			}
			// The rendered image is copied to a byte array before the stream is disposed, so the
			// answer stays valid afterwards.
			using (MemoryStream stm = barGraph.GetImage(picHeight, woIndex, true)) {
				base._answer = stm.ToArray();
			}
			return ABStatus.OK;
		}
		/// <summary>
		/// Same chain shape as the category graph, but the bars hold whole-estimate and
		/// whole-work-order totals.
		/// </summary>
		private ABStatus GetValueFromTotalGraph(ABSymbolTree3Doc.ABPair filter) {
			if (filter.Question.QuestionID != (int)ABID.GRAPH) {
				return ABStatus.NotHandled;
			}
			var refs = filter.Next;
			if (refs == null) { return ABStatus.NotHandled; }
			if (refs.Question.QuestionID != (int)ABID.BAR_WO_IDX) { return ABStatus.NotHandled; }
			int woIndex = refs.Answer.GetInt();
			refs = refs.Next;
			if (refs == null) { return ABStatus.NotHandled; }
			if (refs.Question.QuestionID != (int)ABID.PIC_HEIGHT) { return ABStatus.NotHandled; }
			int picHeight = refs.Answer.GetInt();
			refs = refs.Next;
			if (refs != null || base.QuestionID != ABID.IMAGE) { return ABStatus.NotHandled; }
			//We want to see the Estimate total, IE, totals of the first estimate, not the work order embbedded within.
			ActBDCalcSumValues sumvalues = new ActBDCalcSumValues();
			sumvalues.vType = ValueType.RCV;
			sumvalues.epType = ExtPriceType.Total;
			// Uses the RCV total of the estimate's own project amounts, not totals from the work
			// orders' embedded data.
			double value = _estProjAB.ProjAmounts.Totals.CalculateSum(sumvalues);
			int workorderCount = this._bidAccum.WorkOrderCount;
			IBarGraph barGraph = EstData.CreateBarGraph(workorderCount + 1, null, null);
			// Both the estimate value and each work order total are rounded to two decimals before
			// they are plotted; the category graph plots its values unrounded.
			barGraph.SetBar(0, RS.ESTIMATE, SysMath.Round(value, 2));
			for (int i = 0; i < workorderCount; i++) {
				WorkOrderAccum val = _bidAccum.GetWorkOrderAccum(i);
				barGraph.SetBar(i + 1, _bidAccum.GetWorkOrderData(i).WorkOrderDoc.WorkOrderInfo.Name, SysMath.Round(val.Total, 2));
			}
			using (MemoryStream stm = barGraph.GetImage(picHeight, woIndex, true)) {
				base._answer = stm.ToArray();
			}
			return ABStatus.OK;
		}
		/// <summary>
		/// Tries the bid comparison enumerations first, then the project answer base with the same
		/// question and enumerator.
		/// </summary>
		protected override ABStatus GetNextValue(ABSymbolTree3Doc.ABPair filter) {
			ABStatus status = GetNextValue2(filter);
			if (status == ABStatus.NotHandled || status == ABStatus.IncompleteFilter) {
				status = _estProjAB.GetNextValue(filter, base._question, base._abEnum, out base._answer);
				if (status == ABStatus.OK) {
					base._abEnum.ItemNum--; //base._abEnum.ItemNum is incremented by this call. it's wrong, so I need to decrement it.
				}
				return status;
			}
			return status;
		}
		/// <summary>
		/// Only the common top-level check and the bid comparison answer ID are tested here; this
		/// node itself is passed on, not its successor.
		/// </summary>
		private ABStatus GetNextValue2(ABSymbolTree3Doc.ABPair filter) {
			ABStatus status = AnswerBase.TopLevelFilterCheck(filter);
			if (status != ABStatus.OK) { return status; }
			ABID answerID = (ABID)filter.AnswerID;
			if (answerID != ABID.BID_COMPARISON) {
				return ABStatus.NotHandled;
			}
			return GetNextValueFromBidComparison(filter);
		}
		/// <summary>
		/// Here the node after the bid comparison node picks the branch by its answer ID, category
		/// or general.
		/// </summary>
		private ABStatus GetNextValueFromBidComparison(ABSymbolTree3Doc.ABPair filter) {
			if (filter.Question.QuestionID != (int)ABID.BID_COMPARISON) { return ABStatus.NotHandled; }
			var next = filter.Next;
			if (next == null) { return ABStatus.IncompleteFilter; }
			ABID answerID = (ABID)next.AnswerID;
			if (answerID == ABID.CATEGORY) {
				return GetNextValueFromCategory(next);
			}
			if (answerID == ABID.GENERAL) {
				return GetNextValueFromGeneral(next);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// With no further node, WORK_ORDER enumerates indices 0 to WorkOrderCount - 1 straight
		/// from ItemNum; once ItemNum reaches the count, NotFound ends the enumeration. With two
		/// work orders the answers are 0, then 1, then NotFound.
		/// </summary>
		private ABStatus GetNextValueFromGeneral(ABSymbolTree3Doc.ABPair filter) {
			var next = filter.Next;
			if (next == null) {
				if (QuestionID == ABID.WORK_ORDER) {
					int wODataNum = base._abEnum.ItemNum;
					if (wODataNum >= _bidAccum.WorkOrderCount) {
						return ABStatus.NotFound;
					} else {
						base._answer = wODataNum;
						return ABStatus.OK;
					}
				}
				return ABStatus.NotHandled;
			}
			if (next.Question.QuestionID == (int)ABID.WORK_ORDER) {
				return GetNextValueFromWorkOrder(next);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Only the contractor fields of one work order can be enumerated; the work order index
		/// comes from the work order node's answer.
		/// </summary>
		private ABStatus GetNextValueFromWorkOrder(ABSymbolTree3Doc.ABPair filter) {
			var next = filter.Next;
			if (next == null) {
				return ABStatus.NotHandled;
			}
			ABID questionID = (ABID)next.Question.QuestionID;
			if (questionID == ABID.CONTRACTOR) {
				WorkOrderCore woData = _bidAccum.GetWorkOrderData(filter.Answer.GetInt());
				return ContactAB.ContactAB.GetNextValueFromContractor(woData.WorkOrderDoc.WorkOrderInfo.SetupInfo.Contractor, next, base._question, base._abEnum, out base._answer);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Categories are walked by key, not by position: the previous code kept in LastAnswer is
		/// passed to GetNextCategory, and the new code is stored back for the next call.
		/// </summary>
		private ABStatus GetNextValueFromCategory(ABSymbolTree3Doc.ABPair filter) {
			var next = filter.Next;
			if (next == null) {
				if (QuestionID == ABID.CATEGORY) {
					string lastAnswer = (string)base._abEnum.LastAnswer;
					BidCompCategory category = (BidCompCategory)_bidAccum.GetNextCategory(lastAnswer);
					if (category == null) {
						return ABStatus.NotFound;
					}
					base._answer = category.Cat;
					base._abEnum.LastAnswer = base._answer;
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			if (next.Question.QuestionID == (int)ABID.CATEGORY) {
				return GetNextValueFromCategory(next.Answer.GetString(), next);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Under one category, ITEM enumerates item indices from ItemNum until it reaches the
		/// category's item count. An unknown category code gives InvalidAnswer rather than
		/// NotFound.
		/// </summary>
		private ABStatus GetNextValueFromCategory(string cat, ABSymbolTree3Doc.ABPair filter) {
			var next = filter.Next;
			if (next == null) {
				if (QuestionID == ABID.ITEM) {
					BidCompCategory compCat = (BidCompCategory)_bidAccum.GetCategory(cat);
					if (compCat == null) {
						return ABStatus.InvalidAnswer;
					}
					int itemNum = base._abEnum.ItemNum;
					if (itemNum >= compCat.Count) {
						return ABStatus.NotFound;
					}
					base._answer = itemNum;
					return ABStatus.OK;
				}
				if (QuestionID == ABID.WORK_ORDER) {
					BidCompCategory compCat = (BidCompCategory)_bidAccum.GetCategory(cat);
					if (compCat == null) {
						return ABStatus.InvalidAnswer;
					}
					// On the first call (ItemNum 0) the search starts from -1; later calls resume
					// from the work order ID stored in LastAnswer. A negative result from
					// GetNextCompID ends the enumeration.
					int lastItemID2;
					if (base._abEnum.ItemNum == 0) {
						lastItemID2 = -1;
					}
					else {
						lastItemID2 = (int)base._abEnum.LastAnswer;
					}
					int nextItemID = compCat.GetNextCompID(lastItemID2);
					if (nextItemID < 0) {
						return ABStatus.NotFound;
					}
					base._answer = nextItemID;
					base._abEnum.LastAnswer = base._answer;
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			// Only a single item node after the category is supported; deeper chains are left to
			// the fallback.
			if (next.Next != null) {
				return ABStatus.NotHandled;
			}
			if (next.Question.QuestionID == (int)ABID.ITEM) {
				int itemID = next.Answer.GetInt();
				return GetNextValueFromCategoryItem(cat, itemID);
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Enumerates the work orders that priced one item, resuming from the ID kept in LastAnswer
		/// in the same way as the category-level enumeration; a missing item gives NotFound.
		/// </summary>
		private ABStatus GetNextValueFromCategoryItem(string cat, int itemIdx) {
			if (QuestionID == ABID.WORK_ORDER) {
				BidCompCategory compCat = (BidCompCategory)_bidAccum.GetCategory(cat);
				if (compCat == null) {
					return ABStatus.InvalidAnswer;
				}
				BidCompItem item = (BidCompItem)compCat.GetItem(itemIdx);
				if (item == null) {
					return ABStatus.NotFound;
				}
				int lastCompID;
				if (base._abEnum.ItemNum == 0) {
					lastCompID = -1;
				}
				else {
					lastCompID = (int)base._abEnum.LastAnswer;
				}
				int nextCompID = item.GetNextCompID(lastCompID);
				if (nextCompID < 0) {
					return ABStatus.NotFound;
				}
				base._answer = nextCompID;
				base._abEnum.LastAnswer = base._answer;
				return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
	}
}
