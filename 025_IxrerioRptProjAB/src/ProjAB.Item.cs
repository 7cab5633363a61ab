/*
 * Answers report questions about one estimate line item for the ProjAB answer provider.
 * GetValueFromItem reads the item ID and an optional action from the filter answer, loads the
 * matching transfer item through LaborMinimumVirtualizor, and keeps it in the _cachedLin* fields
 * so that consecutive questions about the same item reuse it. When the filter has a Next pair, the
 * call goes to a sub-handler chosen by that pair's question. Otherwise the target question in
 * _question is answered from the cached item, the estimate data or lookups, and the result is left
 * in _answer. The return status is OK on success and NotHandled for unknown questions; failed
 * lookups and many cases that do not apply to the item's type end as Error.
 */
namespace Ixrerio.Rpt.ProjAB {
	using System;

	using Core.Data;
	using Core.Data.Estimation;
	using Core.Rpt.Data;
	using Core.Sys;

	using Ixrerio.Busi;
	using Ixrerio.Busi.Transfer;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.Res;
	using ItemType = Jalterel.Core.Project.TransferItemType;

	public partial class ProjAB : AnswerBase, IEstDataAB {
		/// <summary>
		/// Turns one filter pair into a status and, on OK, a value in _answer. The coverage ID is
		/// recorded first, so it is set even when the method returns early.
		/// </summary>
		private ABStatus GetValueFromItem([NotNull] ABPair filter, int? covID) {
			int linID;
			int val, grpId;
			string linAct = null;

			_currentCoverageID = covID;

			// A wildcard filter asking for every item is rejected before any parsing or cache
			// change.
			if (filter.Answer.AllAnswers) {
				return ABStatus.WildcardNotSupported;
			}

			//else process the answer(s) for filter.Answer.Answer
			if (filter.Answer.Answer is string) {
				// A string answer carries the item ID followed by a one-character action, so "42+"
				// gives linID 42 and linAct "+". An empty string makes Substring throw, and a
				// non-numeric prefix makes Convert.ToInt32 throw.
				string tmp = filter.Answer.GetString();
				linAct = tmp.Substring(tmp.Length - 1, 1);
				_currentItemID = linID = Convert.ToInt32(tmp.Substring(0, tmp.Length - 1));
			} else {
				// Non-string answers carry only the ID, so linAct stays null and the cache key
				// check below compares against null.
				_currentItemID = linID = Convert.ToInt32(filter.Answer.Answer);
			}

			// The cached item is keyed by both ID and action, so the same ID with a different
			// action reloads it. The first call always loads because the cached item starts out
			// null.
			if (_cachedLinTrItem == null || _cachedLinID != linID || _cachedLinAct != linAct) {
				TransferItemDoc item;
				// A failed lookup returns Error and leaves the previous cache contents, including
				// the cached ID and action, unchanged.
				if (!LaborMinimumVirtualizor.GetTransferItem(linID, linAct, out item)) {
					return ABStatus.Error;
				}
				_cachedLinTrItem = item;

				// The key fields are assigned before the category check below. If that check
				// returns Error, a repeated call for the same ID and action skips this whole block
				// and goes straight to the dispatch.
				_cachedLinID = linID;
				_cachedLinAct = linAct;

				// if not running all cats, check for minus accums making it into +/DMO reports or vice versa.
				// if we do find an issue, cancel this transfer (we still set the cached item).
				if (_cachedLinTrItem.Type == ItemType.Item
						&& (!_accumSettings.AllCategories && _cachedLinTrItem.Act == "&")) {
					// Only Item lines with action "&" are checked, and only when categories are
					// filtered. A marked category is tested with GetFromLinObj and "+" unless DMO
					// is marked or MinusAccumsWithCat is set. An unmarked category is tested with
					// "-" only when DMO is marked and that setting is off. A non-success result
					// returns Error.
					if (_accumSettings.MarkedCats.Contains(_cachedLinTrItem.Cat)) {
						if (!_accumSettings.MarkedCats.Contains("DMO") && !_accumSettings.MinusAccumsWithCat
								 && (_cachedLinTrItem.GetFromLinObj(_estData, linID, "+") != ErrorStatus.Success)) {
							return ABStatus.Error;
						}
					} else if (_accumSettings.MarkedCats.Contains("DMO") && !_accumSettings.MinusAccumsWithCat
								 && (_cachedLinTrItem.GetFromLinObj(_estData, linID, "-") != ErrorStatus.Success)) {
						return ABStatus.Error;
					}
				}

				// if excluding dup +/-
				_projAmounts.AdjustBasedOnAccumSettings(_cachedLinTrItem);

				// zero-out amounts for cached item
				_cachedLinActBD = null;
				// These fields are passed by ref to GetValueFromItemThroughActAccum below. Nulling
				// them means the newly cached item starts without breakdowns held over from the
				// previous item. The amount adjustment above likewise runs once per newly cached
				// item, not once per question.
				_cachedLinUnitExtPrice = null;
				_cachedUpgradeLinActBD = null;
			}

			// if there is a "next", continue to call it; the recursion
			// will eventually call a target question
			ABPair next = filter.Next;

			// A Next pair means the filter chain continues. Its question ID picks the sub-handler,
			// and the target question is answered there instead of in the switch further down.
			if (next != null) {
				switch ((ABID)next.Question.QuestionID) {
				case ABID.ACT_ACCUM:									//linAmt
					// Regular and upgrade accumulations each pass their own cached breakdown field
					// by ref, with the bool argument false and true respectively, so the two never
					// share cached values.
					return this.GetValueFromItemThroughActAccum(covID, next, false, ref _cachedLinActBD);
				case ABID.ACT_ACCUM_UPGRADE:                            //linUpgradeAmt
					return this.GetValueFromItemThroughActAccum(covID, next, true, ref _cachedUpgradeLinActBD);
				case ABID.UNIT_ACCUM: {								//linUnit
						return GetValueFromItemUnit(next);
					}
				case ABID.ACT_INFO:									//linAct
					return GetValueFromItemAct(next, _cachedLinID);
				case ABID.LIN_IMAGE_INFO:						//cnvtImageFileToGIF
					// Image info applies only to Image lines; any other type returns Error.
					if (_cachedLinTrItem.Type != ItemType.Image) {
						return ABStatus.Error;
					}

					return GetValueFromItemImage(next);

				case ABID.LIN_XPERT_VARS: {								//linXpertVar
						// For Item lines, the pair after next selects the variable. Its answer is
						// collected in a fresh pair built on _question and then copied into
						// _answer.
						if (_cachedLinTrItem.Type == ItemType.Item) {
							ABPair nextLinXpertVar = next.Next;
							ABPair linXpertVarResult = new ABPair(_question, new ABAnswer());

							if (_cachedLinTrItem.LinXpertVars.GetAnswer(nextLinXpertVar, linXpertVarResult)) {
								_answer = linXpertVarResult.Answer.Answer;
								return ABStatus.OK;
							}

							return ABStatus.Error;
						}

						break;
					}
				case ABID.GROUPING:                          // Grouping
					return GetValueFromGrouping(next, covID, null);
				case ABID.ITEM_FLAGS_STRING:			            // linAdjFlags
					return GetValueFromItemFlagsString(next, _cachedLinTrItem);
				case ABID.TAG:                          // tagInfo
					return this.GetValueFromTag(next);
				default:
					// Unrecognised Next questions return NotHandled without touching _answer.
					return ABStatus.NotHandled;
				}

				// Reached only when the LIN_XPERT_VARS case breaks for a non-Item line.
				return ABStatus.NotHandled;
			}


			// Without a Next pair, the target question is answered from the cached item. Each case
			// either returns directly or breaks to the end of the method, which clears the current
			// item and coverage IDs and returns Error.
			switch ((ABID)_question.QuestionID) {
				#region Default item settings
				case ABID.ABIDlinItemID: { //linItemID
					// After the cache check, the cached ID always equals the ID just parsed from
					// the filter.
					_answer = _cachedLinID;
					return ABStatus.OK;
				}
				case ABID.IS_BOLD: { //linBold

					_answer = _cachedLinTrItem.Bold;
					return ABStatus.OK;

				}
				case ABID.IS_UNDERLINE: { //linUnderline

					_answer = _cachedLinTrItem.Underline;
					return ABStatus.OK;

				}
				case ABID.IS_EXCLUDED: { //: linExcluded
					// Attached lines are checked against the estimate's own item document and
					// count as not excluded when it cannot be found. Unattached lines are excluded
					// when their referenced item does not accumulate.
					if (_cachedLinTrItem.Attached) {
						ItemDoc linObjAsDoc;
						_answer = _estData.Get(_cachedLinID, out linObjAsDoc)
										  ? _estData.LIN_IsItemExcluded(linObjAsDoc.ID) : false;
					} else {
						_answer = !(LaborMinimumVirtualizor.DoesItemAccumulate(_cachedLinTrItem.RefItemID));
					}

					return ABStatus.OK;
				}
				case ABID.IS_USED_IN_SETTLEMENT: {
					// Attached lines default to true when their document is missing. The
					// paid-if-incurred rule applies only to unattached lines, and it is tested
					// before the general accumulation lookup.
					if (_cachedLinTrItem.Attached) {
						ItemDoc linObjAsDoc;
						_answer = _estData.Get(_cachedLinID, out linObjAsDoc)
										  ? _estData.LIN_DoesItemAccumulateInInitialSettlement(linObjAsDoc.ID) : true;
					} else if (_cachedLinTrItem.PaidIfIncurred && _estData.IsNonSFPWI()) {
						_answer = false;
					} else {
						_answer = LaborMinimumVirtualizor.DoesItemAccumulateInInitialSettlement(_cachedLinTrItem.RefItemID);
					}

					return ABStatus.OK;
				}
				case ABID.IS_ATTACHED: { //linAttached
					_answer = _cachedLinTrItem.Attached;
					return ABStatus.OK;
				}
				case ABID.GROUPING:
				case ABID.GROUP_DESC:
				case ABID.SK_CREATED: {
					ItemDoc linAsDoc;

					// These three questions share one document lookup by the cached ID. A failed
					// or null lookup returns Error before the inner switch picks the field.
					if (!LaborMinimumVirtualizor.Get(_cachedLinID, out linAsDoc)
								|| linAsDoc == null)
						return ABStatus.Error;

					switch ((ABID)_question.QuestionID) {
					case ABID.GROUPING: {
							val = linAsDoc.GrpID;
							_answer = val;
							break;
						}
					case ABID.GROUP_DESC: {
							GroupingDoc grpAsDoc;

							if (!LaborMinimumVirtualizor.Get(linAsDoc.GrpID, out grpAsDoc))
								return ABStatus.Error;

							// Precedence is the group's own description, then the project code for
							// the root group, then the group code.
							if (grpAsDoc.Desc.Length > 0)
								_answer = GetGroupingDesc(grpAsDoc);

							//You have to check this since it's possible that the root group has
							//no group descripition and you want to check and see if the
							//group description is the same as the project code
							else if (grpAsDoc.ID == _estData.RootGroup.ID)
								_answer = _estData.Info.ProjCode;

							else
								_answer = grpAsDoc.Code;

							break;
						}
					case ABID.GROUPING_HIERARCHY_DESC: {
							grpId = linAsDoc.GrpID;
							_answer = LaborMinimumVirtualizor.BuildGroupPath(grpId, true, grpId == _estData.RootGrpID, GROUPING_HIERARCHY_DESC_DELIMITER);
							break;
						}

					case ABID.IS_XPERT: {
							_answer = false; //what is this useful for on a one way trip?
							break;
						}

					case ABID.SK_CREATED: {
							// Any non-zero sketch algorithm type counts as created.
							_answer = !(linAsDoc.SketchAlgorithmType == 0);
							break;
						}

					}


					return ABStatus.OK;
				}

				#endregion

				case ABID.CAT:
				case ABID.CAT_WITH_LINE_NUM: {                                //linCatDesc, lpItemCostReport
						// Like most cases below, a non-Item line breaks out and ends as Error.
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						// CAT_WITH_LINE_NUM also prefixes the line number using ". " and format
						// "n0"; plain CAT returns only the translated category.
						string display = Translator.CatCodeToDisplay(_cachedLinTrItem.Cat);

						//(Needed to print the line number when descriptions are numbered)
						if ((ABID)_question.QuestionID == ABID.CAT_WITH_LINE_NUM)
							display = PrefixWithLineNum(display, ". ", "n0");

						_answer = display;

						return ABStatus.OK;
					}

				case ABID.SEL: {                                 //linSelDesc
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string display = Translator.SelCodeToDisplay(_cachedLinTrItem.Cat, _cachedLinTrItem.Sel);
						_answer = display;

						return ABStatus.OK;
					}

				case ABID.ACT: {                               //linActDesc
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string display = Translator.ActCodeToDisplay(_cachedLinTrItem.Act);
						_answer = display;
						return ABStatus.OK;
					}

				case ABID.RAW_DESC: {                        //linItemNoteAllProds
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string display = Translator.ItemDescToDisplay(_cachedLinTrItem.Cat, _cachedLinTrItem.Sel, _cachedLinTrItem.Desc);
						_answer = display;
						return ABStatus.OK;
					}

				case ABID.DESC:								        //lpAdminClaimSummary
				case ABID.PREFIXED_DESC_NO_LINE_NUM:
				case ABID.PREFIXED_DESC_W_PRC_NOTE:                            //lpItemCostReport
				case ABID.PREFIXED_DESC_W_2_DIGIT_LIN_NUM:							// lpClmItemListSpecific
				case ABID.PREFIXED_DESC_W_LIN_NUM_AND_PRC_NOTE: 			// lpGlassRptData
				case ABID.PREFIXED_DESC_W_LIN_NUM:
				case ABID.DESC_W_LIN_NUM:
				case ABID.PREFIXED_DESC:
				case ABID.PREFIXED_DESC_W_SUBLIMIT:
					{
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						ItemDoc linAsDoc;

						if (!LaborMinimumVirtualizor.Get(_cachedLinID, out linAsDoc)
									|| linAsDoc == null)
							return ABStatus.Error;

						// Any description question records the item's group in _currentGroupID as
						// a side effect.
						int tmpId = linAsDoc.GrpID;
						_currentGroupID = tmpId;

						string display;
						_estData.ExpandDescAndTranslate(_cachedLinTrItem, out display);

						// The question ID selects decorations that are applied in this order.
						// First a bracketed unit price for the two price-note variants, only when
						// the price is non-empty. Then a coverage and sublimit suffix for the
						// sublimit variant. Then PrefixDescription for all but DESC and
						// DESC_W_LIN_NUM. Finally the line number.
						if ((ABID)_question.QuestionID == ABID.PREFIXED_DESC_W_PRC_NOTE
								|| (ABID)_question.QuestionID == ABID.PREFIXED_DESC_W_LIN_NUM_AND_PRC_NOTE) {
							string unitPrice;
							_cachedLinTrItem.GetUnitPrice(_cachedLinTrItem.Act, out unitPrice, _estData.QuickLookup.UnitPriceDecPlaces);
							if (unitPrice.Length > 0) {
								display += " [ " + unitPrice + " ]";
							}
						}

						if ((ABID)_question.QuestionID == ABID.PREFIXED_DESC_W_SUBLIMIT && _cachedLinTrItem.SubLimitCoverageName.Length > 0) {
							// The suffix needs the coverage ID from the item's coverage name and,
							// under that coverage, the sublimit ID.
							int covId = _estData.GetCoverageID(_cachedLinTrItem.CoverageName);
							int subLimitCovId = _estData.GetSubCovID(covId, _cachedLinTrItem.SubLimitCoverageName);
							display += " " + GetCovAndSublimitID(covId, subLimitCovId);
						}

						if (((ABID)_question.QuestionID != ABID.DESC) && (ABID)_question.QuestionID != ABID.DESC_W_LIN_NUM) {
							PrefixDescription(ref display, _cachedLinTrItem);
						}

						// The line number is prepended last, so it comes before any prefix. Every
						// variant except PREFIXED_DESC_NO_LINE_NUM gets it, and the two-digit
						// variant passes format "00" instead of "n0".
						if ((ABID)_question.QuestionID != ABID.PREFIXED_DESC_NO_LINE_NUM)
							display = PrefixWithLineNum(display, ".  ", (ABID)_question.QuestionID == ABID.PREFIXED_DESC_W_2_DIGIT_LIN_NUM ? "00" : "n0");

						_answer = display;
						return ABStatus.OK;
					}

				case ABID.CALC: { //lpAdminClaimSummary
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string tmpCalc = _cachedLinTrItem.Calc;
						tmpCalc = Translator.CalcToDisplay(tmpCalc);
						_answer = tmpCalc;
						return ABStatus.OK;
					}
				case ABID.QTY: { //lpItemCostReport
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = _cachedLinTrItem.Qty;
						return ABStatus.OK;
					}
				case ABID.UNIT: { //lpItemCostReport
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string origUnit = _cachedLinTrItem.Unit;
						origUnit = Translator.UnitCodeToDisplay(origUnit);
						_answer = origUnit;
						return ABStatus.OK;
					}
				case ABID.CONTINUOUS_LINE_ITEM_NUM: { //lpItemCostReport
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.LineNumber);
						return ABStatus.OK;
					}
				case ABID.LINE_ITEM_NUM: { //linLineNumber
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						// This reports the running _grpLineItemCounter field, whereas
						// CONTINUOUS_LINE_ITEM_NUM reports the item's own LineNumber.
						_answer = (_grpLineItemCounter);
						return ABStatus.OK;
					}
				case ABID.DEP_VALUE: { //linDeprec
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						// Age-depreciated items report their age; every other depreciation type
						// reports the Deprec value.
						_answer = (_cachedLinTrItem.DeprecType == DeprecType.Age) ? _cachedLinTrItem.Age : _cachedLinTrItem.Deprec;
						return ABStatus.OK;
					}

				case ABID.DEP_FLAG: { //linDeprecType
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = ((int)_cachedLinTrItem.DeprecType);
						return ABStatus.OK;
					}

				case ABID.MAX: { //linMaxDeprecPercent
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.MaxDeprecPercent);
						return ABStatus.OK;
					}
				case ABID.ANNUAL: { //linAnnualDeprPercent
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.GetAnnualDeprPercentFromLifeExpectancy());
						return ABStatus.OK;
					}
				case ABID.LIFE: { //linLifeExpectancy
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.GetLifeExpectancy());
						return ABStatus.OK;
					}
				case ABID.AGE: { //linAge
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.Age);
						return ABStatus.OK;
					}
				case ABID.AGE_LIFE_Y: { //linAgeLife
						string ageLife;
						// AGE_LIFE_Y and AGE_LIFE differ only in the separators and suffix passed
						// to GetAgeLifeString. If it returns false, the case breaks and ends as
						// Error.
						if (!GetAgeLifeString(" y", " / ", "", out ageLife))
							break;

						_answer = ageLife;
						return ABStatus.OK;
					}
				case ABID.AGE_LIFE: {
						string ageLife;
						if (!GetAgeLifeString("", "/", " " + RS.AGE_LIFE_YEARS, out ageLife))
							break;

						_answer = ageLife;
						return ABStatus.OK;
					}
				case ABID.SALVAGE: { //linSalvageAmount
						// Item lines report their own salvage. Furniture lines must be attached
						// and read it from the attached item's summary document. Any other type,
						// or a missing summary, ends as Error.
						if (_cachedLinTrItem.Type == ItemType.Item) {
							_answer = (_cachedLinTrItem.SalvageAmount);
							return ABStatus.OK;
						} else if (_cachedLinTrItem.Type == ItemType.Furniture) {
							ItemSummaryRefDoc suRef;

							if (!_cachedLinTrItem.Attached
										|| !GetSummaryDocFromAttachedItem(out suRef))
								break;

							_answer = (suRef.SalvageAmount);
							return ABStatus.OK;
						}
						break;
					}
				case ABID.SALVAGE_TYPE: {
						if (_cachedLinTrItem.Type == ItemType.Item) {
							_answer = ((int)_cachedLinTrItem.SalvageType);
							return ABStatus.OK;
						} else if (_cachedLinTrItem.Type == ItemType.Furniture) {
							ItemSummaryRefDoc suRef;

							if (!_cachedLinTrItem.Attached
										|| !GetSummaryDocFromAttachedItem(out suRef))
								break;

							_answer = (suRef.SalvageType);
							return ABStatus.OK;
						}
						break;
					}
				case ABID.IS_NONREC_DEP: { //linNotRecoverable
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (!_cachedLinTrItem.Recoverable);
						return ABStatus.OK;
					}

				case ABID.IS_TAXABLE: { //linTax
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.Taxable);
						return ABStatus.OK;
					}
				case ABID.IS_OP: { //linOP
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.OPable);
						return ABStatus.OK;
					}
				case ABID.IS_HOMEOWNER: { //linHomeowner
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.Homeowner);
						return ABStatus.OK;
					}

				case ABID.IS_CREDIT: { //linCreditItem
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.CreditItem);
						return ABStatus.OK;
					}
				case ABID.ITEM_TYPE: { //linItemType
						// This retired question ID, and IS_CONTENTS below, throw instead of
						// returning a status, so a report still using them fails with an
						// exception.
						throw new Exception(@"ITEM_TYPE replaced with COVERAGE");
					}
				case ABID.LIN_TYPE: {
						_answer = ((int)_cachedLinTrItem.Type);
						return ABStatus.OK;
					}
				case ABID.IS_CONTENTS: //linIsContents
					throw new Exception(@"IS_CONTENTS token removed");


				case ABID.HAS_PRC_NOTE: { //linUnitPriceExists
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string unitPrice;
						// An empty unit price gives false with OK here, whereas PRC_NOTE below
						// treats the same empty price as a break to Error.
						_cachedLinTrItem.GetUnitPrice(_cachedLinTrItem.Act, out unitPrice, _estData.QuickLookup.UnitPriceDecPlaces);

						_answer = (unitPrice.Length > 0);

						return ABStatus.OK;
					}

				case ABID.PRC_NOTE: { //linUnitPrice
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						string unitPrice;
						_cachedLinTrItem.GetUnitPrice(_cachedLinTrItem.Act, out unitPrice, _estData.QuickLookup.UnitPriceDecPlaces);

						if (unitPrice.Length > 0) {
							_answer = unitPrice;
							return ABStatus.OK;
						}

						break;
					}

				case ABID.PRICE_CHANGED: { //linUnitPriceModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.UnitPriceModified);

						return ABStatus.OK;
					}

				case ABID.ITEM_FLAGS_STRING: {								//linAdjFlags
						// There is no type check: the flag string is built for any line type. When
						// there are multiple tax job types, TaxCode1 is appended for job type 0
						// and TaxCode2 for job type 1; other job types get no suffix.
						_answer = _cachedLinTrItem.GetItemAttribString(_estData.Prm.LaborCostModel);

						// tax table selection note
						if (_estData.SalesTaxes.ContainsMultTaxJobTypes) {
							if (_cachedLinTrItem.TaxJobType == 0) {
								_answer = _answer + _estData.SalesTaxes.TaxCode1;
							} else if (_cachedLinTrItem.TaxJobType == 1) {
								_answer = _answer + _estData.SalesTaxes.TaxCode2;
							}
						}

						return ABStatus.OK;
					}
				case ABID.SC_CHANGED: { //linSoftCostsModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.SoftCostsModified);
						return ABStatus.OK;
					}
				case ABID.BSC_FACTORED_IN: {
						// The BSC questions apply to every line type, with no Item check.
						_answer = (_cachedLinTrItem.ContainsBSCFactoredIn());
						return ABStatus.OK;
					}
				case ABID.BSC_DONT_APPLY: {
						_answer = (_cachedLinTrItem.ContainsBSCDontApply());
						return ABStatus.OK;
					}
				case ABID.BSC_FLAGS_STRING: {
						_answer = _cachedLinTrItem.GetBSCFlagString(_estData.Prm.LaborCostModel);
						return ABStatus.OK;
					}
				case ABID.LAB_COMP_CHANGED: { //compLabModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.GetComponentTypePriceChanged("L"));
						return ABStatus.OK;
					}
				case ABID.MAT_COMP_CHANGED: { //compMatModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.GetComponentTypePriceChanged("M"));
						return ABStatus.OK;
					}
				case ABID.EQU_COMP_CHANGED: { //compEquipModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.GetComponentTypePriceChanged("E"));
						return ABStatus.OK;
					}
				case ABID.DESC_CHANGED: { //linDescModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.DescModified);
						return ABStatus.OK;
					}
				case ABID.UNIT_CHANGED: { //linUnitModified
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = (_cachedLinTrItem.UnitModified);
						return ABStatus.OK;
					}
				case ABID.SUMMARY_ITEM: { //iftSumRef
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						ItemDoc linAsDoc;

						// Two lookups must succeed, the item document and then its summary ref;
						// failure of either returns Error.
						if (!LaborMinimumVirtualizor.Get(_cachedLinID, out linAsDoc)
									|| linAsDoc == null)
							return ABStatus.Error;

						ItemSummaryRefDoc sumRef;

						if (!linAsDoc.GetSummaryRef(out sumRef))
							return ABStatus.Error;

						_answer = (sumRef.SumRef);

						return ABStatus.OK;
					}
				case ABID.COVERAGE:
				case ABID.LIMIT:
				case ABID.COVERAGE_DESC:
				case ABID.FACTOR: {
						// Coverage questions apply to Item, Labor, Image and Furniture lines. Any
						// other type breaks out of both switches and ends as Error.
						switch (_cachedLinTrItem.Type) {
						case ItemType.Item:
						case ItemType.Labor:
						case ItemType.Image:
						case ItemType.Furniture:
							int covId, subCovId;
							_estData.ResolveCoverageIDs(_cachedLinTrItem, false, out covId, out subCovId);
							return GetCoverageValueFromItem(covId, subCovId);
						default:
							break;
						}
						break;
					}

				case ABID.CHANGE: {	//linChangeNum
						_answer = GetChangeNum(_cachedLinTrItem);
						return ABStatus.OK;
					}

				case ABID.ITEM_NOTE: { //rbLinCompareIsEnabled

						ItemDoc linObjAsDoc;

						// The answer defaults to false when the item is not found in the estimate.
						_answer = false;

						if (_estData.Get(_cachedLinID, out linObjAsDoc)) {
							_answer = _estData.LIN_DoesItemNoteExist(linObjAsDoc);
						}

						return ABStatus.OK;
					}

				case ABID.ABIDlinReplacedEnabled: {                            //linReplacedEnabled
						IDRefList replBy = null;
						ItemReplacedByType replType = default(ItemReplacedByType);

						// True only when the replacement lookup for the parsed ID succeeds and the
						// item was replaced by another item; a failed lookup gives false.
						_answer = (_estData.QuickLookup.GetReplacedBy(linID, out replBy, out replType) && replType == ItemReplacedByType.ItemReplacedByAnother);

						return ABStatus.OK;
					}

				case ABID.HAS_UPGRADE_ITEMS: {							//linCoverageWsCollIsEnabled
						IDRefList replBy = null;
						ItemReplacedByType replType = default(ItemReplacedByType);

						// The answer is set only when the lookup succeeds and returns a non-null
						// list, and it is true when that list has at least one entry.
						if (_estData.QuickLookup.GetReplacedBy(linID, out replBy, out replType)) {
							if (replBy != null)
								_answer = (replBy.Count > 0);
						}

						return ABStatus.OK;
					}

				case ABID.LIN_NOTE: { //linNoteRef
						// Only Furniture lines carry this note. Its text is expanded against the
						// cached item ID and then passed through SysConvert.MleAndHtmlToRtf.
						if (_cachedLinTrItem.Type != ItemType.Furniture) {
							break;
						}

						//Expand the line item note
						string expandedNote = _estData.ExpandNote(_cachedLinTrItem.ItemNote.Text, _cachedLinID);

						_answer = SysConvert.MleAndHtmlToRtf(expandedNote);

						return ABStatus.OK;
					}

				case ABID.REPLACED_BY_NOTE_CAT_SEL: {

						// The two replaced-by-note questions differ only in the bool argument
						// passed along with the parsed item ID.
						_answer = GetReplacedByNoteForOriginalItem(linID, false);

						return ABStatus.OK;
					}

				case ABID.REPLACED_BY_NOTE_DESC: {

						_answer = GetReplacedByNoteForOriginalItem(linID, true);

						return ABStatus.OK;
					}

				case ABID.USE_CONDITION: { //linAgeUse
						string ageUse;
						if (!GetUseString(out ageUse))
							break;

						_answer = ageUse;

						return ABStatus.OK;
					}

				case ABID.AGE_CONDITION_LIFE: {	// linDepreciationAsFactor

						string deprecNoHTML;
						if (!GetAgeUseLifeString(" y", " / ", out deprecNoHTML))
							break;

						_answer = deprecNoHTML;
						return ABStatus.OK;
					}

				case ABID.REPORTED_COST_DIFF: {	//linExtensionOfHomeLossCost

						_answer = 0;

						// Only a positive reported cost yields a difference: ReportedCost times
						// Qty, minus the extended price for the item's action. For example,
						// ReportedCost 10, Qty 3 and an extended price of 25 give 30 - 25 = 5. A
						// zero or negative reported cost leaves 0.
						if (_cachedLinTrItem.ReportedCost > 0) {
							double originalExt = _cachedLinTrItem.GetExtendedPrice(_cachedLinTrItem.Act, _cachedLinTrItem.Qty, _estData.QuickLookup.UnitPriceDecPlaces);
							double ext = _cachedLinTrItem.ReportedCost * _cachedLinTrItem.Qty;

							_answer = (ext - originalExt);
						}

						return ABStatus.OK;
					}

				case ABID.REPORTED_COST: {

						_answer = _cachedLinTrItem.ReportedCost;

						return ABStatus.OK;
					}

				case ABID.AGE_LIFE_PERCT: {         //linDepreciation

						if (_cachedLinTrItem.Type != ItemType.Item) {
							break;
						}

						// Sec depreciation, and lines with action "-" when IsDepreciateRemoval is
						// off, report "NA" instead of a percentage.
						if (_cachedLinTrItem.DeprecType == DeprecType.Sec ||
						     (_cachedLinTrItem.Act == "-" && !_estData.Prm.IsDepreciateRemoval)) {
							_answer = "NA";
							return ABStatus.OK;
						}

						// The value is passed through SysMath.Round with two places and suffixed
						// with %, so a rounded 12.5 becomes "12.5%".
						if (_cachedLinTrItem.DeprecType == DeprecType.Age) {
							double val2 = GetDepreciationByAgeAsPercent();
							_answer = (SysMath.Round(val2, 2) + "%");
						} else {
							double val3 = GetDepreciationByPercent();
							_answer = (SysMath.Round(val3, 2) + "%");
						}
						return ABStatus.OK;
					}

				case ABID.DEPRECIATION_AS_PERCENT: {
						double deprecVal;
						if (!GetDepreciationAsPercent(out deprecVal))
							break;

						_answer = deprecVal;

						return ABStatus.OK;
					}

				case ABID.AGE_LIFE_NOTATION: //linDepreciationFootnote
					// The answer is cleared before the type check, so a non-Item line still ends
					// as Error but with an empty answer.
					_answer = "";
					if (_cachedLinTrItem.Type != ItemType.Item) {
						break;
					}

					string result = "";
					// Age and Percent depreciation build their notation with "M"; any other
					// depreciation type returns an empty string with OK.
					if (_cachedLinTrItem.DeprecType == DeprecType.Age) {
						#region DeprecType.Age
						result = GetAgeDepreciationNotation("M");

						#endregion
					} else if (_cachedLinTrItem.DeprecType == DeprecType.Percent) {
						result = GetPercentDepreciationNotation("M");
					}
					_answer = result;
					return ABStatus.OK;

				case ABID.DEPRECIATION_NOTATION: {			//linPhysicalDepreciationFootnote

						_answer = string.Empty;

						string notation;
						if (!GetDepreciationNotation(out notation))
							break;

						_answer = notation;
						return ABStatus.OK;
					}

				case ABID.SINGLE:
					// GetItemExceedsSingleItemLimitAmount supplies both the answer and the status.
					return GetItemExceedsSingleItemLimitAmount();

				case ABID.RESET: {
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						// A reset is an Item line whose action is "R".
						_answer = (_cachedLinTrItem.Act == "R");
						return ABStatus.OK;
					}

				case ABID.VENDOR: {
						if (_cachedLinTrItem.Type != ItemType.Item)
							break;

						_answer = _cachedLinTrItem.Vendor;
						return ABStatus.OK;
					}

				case ABID.MAKE_REPLACEMENT: {
						// Item lines use their own replacement flag. Other lines must be attached
						// and have a resolvable parent item, whose flag is reported; any missing
						// link ends as Error.
						if (_cachedLinTrItem.Type == ItemType.Item) {
							_answer = (_cachedLinTrItem.MarkedForReplacement);
							return ABStatus.OK;
						}

						ItemDoc linAsDoc, parentAsDoc;

						if (!_cachedLinTrItem.Attached
									|| !LaborMinimumVirtualizor.Get(_cachedLinID, out linAsDoc)
									|| linAsDoc == null
									|| !_estData.LIN_GetParentItemOfAttachment(linAsDoc, out parentAsDoc))
							break;

						_answer = (parentAsDoc.MarkedForReplacement);
						return ABStatus.OK;
					}

				case ABID.HAS_LIN_IMAGE: {
						// Non-image lines answer false with OK rather than Error. Image lines
						// answer true when GetImageFile(false) returns a non-empty name.
						if (_cachedLinTrItem.Type != ItemType.Image) {
							_answer = false;
							return ABStatus.OK;
						}

						string imageFile = _cachedLinTrItem.ItemImage.GetImageFile(false);
						_answer = !string.IsNullOrEmpty(imageFile);
						return ABStatus.OK;
					}
				default:
					return ABStatus.NotHandled;
			}

			//this means that we didn't response to this question, fall out
			//  indicate such
			_currentItemID = -1;        // not related to any coverage (AOB pages)
			// Reached by every break in the target-question switch. Together with the line above,
			// it leaves no current item or coverage, and the method then reports Error.
			_currentCoverageID = null;
			return ABStatus.Error;
		}
	}
}
