/*
 * Answers report questions about a single transfer item by walking a chain of ABPair filter links.
 * The top link must name the ITEM question; later links narrow the subject to an activity code,
 * then to an assembly by position, or to an upgrade or original item by position. GetValue puts
 * one value in _answer. GetNextValue lists activity codes, upgrade positions or assembly
 * positions, using _abEnum's ItemNum and LastAnswer to know where it is. The estimate-data
 * constructor makes upgrade information and price-list lookup by code possible; with the
 * price-list constructor, upgrade counts and totals answer zero and upgrade item filters give
 * Error or NotHandled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;

namespace Ixrerio.Rpt.PLAB
{
	/// <summary>
	/// answers report questions for a single transfer item
	/// </summary>
	public class TransferAnswerBase : AnswerBase
	{
		/// <summary>
		/// Null when the price-list constructor is used; every upgrade answer checks it before
		/// touching UpgradeItemInformation.
		/// </summary>
		private readonly EstData _estData;
		/// <summary>
		/// Set by the price-list constructor, or loaded lazily from the estimate's price list code
		/// the first time a custom graphic is asked for.
		/// </summary>
		private PriceList _pl;
		private readonly LaborEfficienciesType _labEff;
		private readonly TransferItemDoc _trItem;
		/// <summary>
		/// Stays empty when the caller passes a null current activity, so CURRENT_ACT and
		/// CAT_SEL_C_ACT always translate a string.
		/// </summary>
		private readonly string _currentAct = "";
	    private readonly IXm8State _xm8State;
		/// <summary>
		/// Cache for UpgradeItemInformation; built and gathered once, on first use.
		/// </summary>
		private UpgradeItemInfo _upgradeItemInfo;
	    /// <summary>
	    /// Decimal places passed to GetUnitPrice; 2 unless estimate data supplies its own value.
	    /// </summary>
	    private int _unitPriceDecPlaces = 2;
		private Translator _translator;


        /// <summary>
        /// Chains to the private constructor first, which sets the shared fields, and then adds the
        /// estimate data and its unit price decimal places.
        /// </summary>
        public TransferAnswerBase([NotNull] EstData estData, TransferItemDoc trItem, string currentAct, [NotNull] IXm8State xm8State)
            : this(estData.LaborEfficienciesType, trItem, currentAct, xm8State)
        {
            _estData = estData;
            _unitPriceDecPlaces = estData.QuickLookup.UnitPriceDecPlaces;
        }

	    /// <summary>
	    /// Used when no estimate data exists; the price list is then also used for assembly unit
	    /// price and price per unit.
	    /// </summary>
	    public TransferAnswerBase(PriceList pl, LaborEfficienciesType labEff, TransferItemDoc trItem, string currentAct, [NotNull] IXm8State xm8State)
            : this(labEff, trItem, currentAct, xm8State)
        {
            _pl = pl;
        }

        // this is private since we shouldn't call it without a price list or estimate data
        private TransferAnswerBase(LaborEfficienciesType labEff, TransferItemDoc trItem, [CanBeNull] string currentAct, [NotNull] IXm8State xm8State)
		{
			// A null current activity leaves _currentAct at its empty default.
			_labEff = labEff;
			_trItem = trItem;
			if (currentAct != null)
			{
				_currentAct = currentAct;
			}
		    _xm8State = xm8State;
            // The translator is taken once from the state and used for every code-to-display
            // conversion below.
            _translator = xm8State.Translator;
		}

        /// <summary>
        /// Returns null when there is no estimate data, so callers test _estData before reading its
        /// lists.
        /// </summary>
        private UpgradeItemInfo UpgradeItemInformation
        {
            get
            {
                if (_upgradeItemInfo == null && _estData != null)
                {
                    _upgradeItemInfo = new UpgradeItemInfo(_estData, _trItem);
                    _upgradeItemInfo.GatherItemData();
                }
                return _upgradeItemInfo;
            }
        }

        /// <summary>
        /// Null when this object was built from a price list.
        /// </summary>
        public EstData ED2
        {
            get { return _estData; }
        }
	    
        /// <summary>
        /// Example chains: ITEM alone gives item-level answers; ITEM then ACT "x" gives answers for
        /// activity x; ITEM, ACT "x", ASM 2 gives answers for the assembly at position 2 of that
        /// activity. A non-OK status from TopLevelFilterCheck is passed back unchanged.
        /// </summary>
        protected override ABStatus GetValue([NotNull] ABPair filter)
		{
			// First, handle the case of our top level question
			ABStatus ret = TopLevelFilterCheck(filter);
			if (ret != ABStatus.OK)
				return(ret);
			if (filter.AnswerID != (int)ABID.ITEM)
				return(ABStatus.NotHandled);
			ABPair next = filter.Next;
			if (next == null)
				return(GetValueFromItem());
			else
				return(GetValueFromItem(next));
		}

		private ABStatus GetValueFromItem() 
		{
			// Get Single-Item Answers
			switch (QuestionID) 
			{
				case ABID.CAT:
					_answer = _translator.CatCodeToDisplay(_trItem.Cat);
                    return(ABStatus.OK);
				case ABID.SEL:
					string selc = _translator.SelCodeToDisplay(_trItem.Cat, _trItem.Sel);
                    _answer = selc;
					return(ABStatus.OK);
				case ABID.ACT:
					string act = _translator.ActCodeToDisplay(_trItem.Act);
                    _answer = act;
					return(ABStatus.OK);
				case ABID.DESC:
					string def = _translator.ItemDescToDisplay(_trItem.Cat, _trItem.Sel, _trItem.Desc);
                    _answer = def;
					return(ABStatus.OK);
				// Category and selection are joined with no gap, then two spaces before the
				// activity; D uses the item's own activity, C uses the current activity given to
				// the constructor.
				case ABID.CAT_SEL_D_ACT:
					string c = _translator.CatCodeToDisplay(_trItem.Cat);
					string d = _translator.SelCodeToDisplay(_trItem.Cat, _trItem.Sel);
					string a = _translator.ActCodeToDisplay(_trItem.Act);
                    _answer = c + d + "  " + a;
					return(ABStatus.OK);
				case ABID.CAT_SEL_C_ACT:
					string c1 = _translator.CatCodeToDisplay(_trItem.Cat);
					string s1 = _translator.SelCodeToDisplay(_trItem.Cat, _trItem.Sel);
					string a1 = _translator.ActCodeToDisplay(_currentAct);
                    _answer = c1 + s1 + "  " + a1;
					return(ABStatus.OK);
				case ABID.CURRENT_ACT:
					string curAct = _translator.ActCodeToDisplay(_currentAct);
					_answer = curAct;
					return(ABStatus.OK);
				case ABID.UNIT:
					string unit = _trItem.Unit;
					unit = _translator.UnitCodeToDisplay(unit);
					_answer = unit;
					return(ABStatus.OK);
				// A custom graphic code takes precedence and is looked up in the price list; only
				// without one is the definition graphic fetched from the graphics table.
				case ABID.IMAGE:
                    string customGraphicCode = _trItem.CustomGraphic;
                    if (!String.IsNullOrEmpty(customGraphicCode))
                    {
                        if (_pl == null)
                            _pl = GetPL(_estData.PLCode);
                        // No price list could be found for the estimate's code, so no custom
                        // graphic can be resolved.
                        if (_pl == null)
                            return ABStatus.Error;
                        CustomGraphic customGraphic = _pl.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(customGraphicCode);
                        _answer = customGraphic.Image;
                        return ABStatus.OK;
                    }

                    string definitionGraphicCode = _trItem.DefinitionGraphic;
				    if (_xm8State != null)
				    {
				        MemoryStream memoryStr;
                        // A definition graphic comes from the graphics table by its legacy code;
                        // when no image is found the answer is Error, not an empty image.
                        if (_xm8State.Xm8Tables.Graphics.SelectGraphic(Ixrerio.Interface.ITables.GraphicsInfo.TypeEnum.PriceListItem, definitionGraphicCode, out memoryStr))
                        {
                            // The bytes are copied out before the stream is closed, so the answer
                            // no longer depends on the stream.
                            byte[] img = memoryStr.ToArray();
                            ((MemoryStream)memoryStr).Close();
                            _answer = img;
                            return ABStatus.OK;
                        }
				    }
				    return ABStatus.Error;
				// Every money question at item level becomes a sum over all activities;
				// GetAmountFromItemActivity picks the amount by QuestionID.
				case ABID.LAB_BASE: // 473
				case ABID.LAB_OVERHEAD: // 475
				case ABID.LAB_BURDEN: //474
				case ABID.LABOR:
				case ABID.LAB_NO_BURDEN:
				case ABID.CONT_SUPPLY:
				case ABID.EQUIPMENT:
				case ABID.MARKET_CONDITIONS:
				case ABID.MATERIAL:
				case ABID.NON_CONT_SUPPLY:
				case ABID.SUBTOTAL:
				case ABID.UNIT_PRICE:
					_answer = GetItemTotal();
					return(ABStatus.OK);
				case ABID.DEFINITION:
					_answer = _trItem.GetItemDefinition(_translator);
					return(ABStatus.OK);
				case ABID.UPGRADE_TOTAL:
					// Without estimate data the upgrade answers are zero instead of Error.
					_answer = _estData != null ? UpgradeItemInformation.TotalDifference : 0d;
					return ABStatus.OK;
				case ABID.UPGRADE_COUNT:
					_answer = _estData != null ? UpgradeItemInformation.UpgradeItems.Count : 0;
					return ABStatus.OK;
                case ABID.UPGRADED_COUNT:
                    _answer = _estData != null ? UpgradeItemInformation.OriginalItems.Count : 0;
                    return ABStatus.OK;
                default:
					return(ABStatus.NotHandled);
			}
		}

		/// <summary>
		/// Handles the second link of the chain, which must name a single value; a wildcard answer
		/// is refused.
		/// </summary>
		private ABStatus GetValueFromItem([NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			switch((ABID)filter.Question.QuestionID)
			{
				case ABID.ACT:
					if (!(filter.Answer.Answer is string))
						return(ABStatus.InvalidAnswerType);
					// The ACT link's answer must be the activity code string; whether a further
					// link follows decides between activity-level and assembly-level answers.
					string act = filter.Answer.GetString();
					ABPair next = filter.Next;
					if (next == null)
						return GetValueFromItemAct(act);
					else
						return GetValueFromItemAct(act, next);
                case ABID.UPGRADE_ITEM:
                    // The upgrade lists exist only with estimate data; without it, or when a list
                    // is null, the answer is Error.
                    List<ItemInfo> up = _estData != null ? UpgradeItemInformation.UpgradeItems : null;
                    if (_estData != null && up != null)
                        return GetValueFromOrigOrUpgradeItem(filter, up);
                    else
                        return ABStatus.Error;
                case ABID.UPGRADED_ITEM:
                    List<ItemInfo> orig = _estData != null ? UpgradeItemInformation.OriginalItems : null;
                    if (_estData != null && orig != null)
                        return GetValueFromOrigOrUpgradeItem(filter, orig);
                    else
                        return ABStatus.Error;
                default:
					return(ABStatus.NotHandled);
			}
		}

		/// <summary>
		/// Answers from one activity only; an activity code not found on the item gives Error, and
		/// questions not listed give NotHandled.
		/// </summary>
		private ABStatus GetValueFromItemAct(string act)
		{
			TransferItemActivityDoc itemAct = _trItem.FindActivity(act);
			if (itemAct == null)
				return(ABStatus.Error);
			switch(QuestionID)
			{
				case ABID.EQUIPMENT:
					_answer = itemAct.Equipment;
                    return(ABStatus.OK);
				case ABID.LAB_NO_BURDEN:
					// Labor totals and the subtotal depend on the item's homeowner flag.
					_answer = itemAct.GetLabNoBurdenTotal(_trItem.Homeowner);
					return ABStatus.OK;
				case ABID.LABOR:
					_answer = itemAct.GetLabTotal(_trItem.Homeowner);
					return ABStatus.OK;
				case ABID.MATERIAL:
					_answer = itemAct.MatTotal;
					return ABStatus.OK;
                case ABID.LAB_BASE:
				    _answer = itemAct.LabBase;
				    return ABStatus.OK;
                case ABID.LAB_BURDEN:
                    _answer = itemAct.LabBurden;
                    return ABStatus.OK;
                case ABID.LAB_OVERHEAD:
                    _answer = itemAct.LabMarkup;
                    return ABStatus.OK;
				case ABID.CONT_SUPPLY:
                    _answer = itemAct.MatNCS;
                    return ABStatus.OK;
                case ABID.NON_CONT_SUPPLY:
					_answer = itemAct.MatNCS;
					return(ABStatus.OK);
				case ABID.MARKET_CONDITIONS:
					_answer = itemAct.MarketConditions;
					return(ABStatus.OK);
				case ABID.SUBTOTAL:
					_answer = itemAct.GetSubtotal(_trItem.Homeowner);
					return(ABStatus.OK);
				case ABID.UNIT_PRICE:
					// Rounded with the same decimal places as the item-level UNIT_PRICE sum.
					_answer = itemAct.GetUnitPrice(true, _trItem.Homeowner, false, _unitPriceDecPlaces);
					return(ABStatus.OK);
				case ABID.DEFINITION:
					// Unlike the item-level DEFINITION, this includes the chosen activity's
					// details.
					_answer = _trItem.GetFullDefinition(itemAct, _translator, true);
					return(ABStatus.OK);
			}
			return(ABStatus.NotHandled);
		}

		/// <summary>
		/// The third link must be ASM and must be the last; any deeper link gives NotHandled.
		/// </summary>
		private ABStatus GetValueFromItemAct(string act, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			if ((ABID)filter.Question.QuestionID != ABID.ASM)
				return(ABStatus.NotHandled);
			// The assembly number is read as an int here; its range is checked in the overload
			// that takes the activity.
			int num = filter.Answer.GetInt();

			ABPair next = filter.Next;
			if (next != null)
				return(ABStatus.NotHandled);
			TransferItemActivityDoc itemAct = _trItem.FindActivity(act);
			if (itemAct == null)
				return(ABStatus.Error);
			return GetValueFromItemAct(itemAct, num);
		}

		private ABStatus GetValueFromItemAct([NotNull] TransferItemActivityDoc itemAct, int asmNum)
		{
			// Assembly numbers are zero-based list positions; one past the end gives Error.
			// Negative numbers are not checked here.
			if (asmNum >= itemAct.ItemAssemblies.Count)
				return(ABStatus.Error);
			// The component's division code picks the translation routines used by several
			// questions below.
			TransferItemAssemblyDoc asm = itemAct.ItemAssemblies[asmNum];
			string div = asm.Component.Div;
			switch(QuestionID)
			{
				case ABID.DIV_STRING_ACT:
					// Division string followed directly by the activity code, with no separator.
					_answer=DivType.GetDivString(div) + itemAct.Act;
					return(ABStatus.OK);
				case ABID.DIV_STRING:
					_answer = DivType.GetDivString(div);
					return(ABStatus.OK);
				case ABID.DIV:
					_answer = div;
					return(ABStatus.OK);
				case ABID.CODE:
					string astr = _translator.CmpCodeToDisplay(div, asm.Component.Code);
					_answer = astr;
					return(ABStatus.OK);
				case ABID.DESC:
					string astr1 = _translator.CmpDescToDisplay(div, asm.Component.Code, asm.Component.Desc);
					_answer = astr1;
					return(ABStatus.OK);
				// With a price list the price-list overload is used; otherwise the overload that
				// takes only the homeowner flag.
				case ABID.UNIT_PRICE:
					if (_pl != null)
						_answer = asm.ComputeUnitPrice(_pl, _trItem.Homeowner);
					else
						_answer = asm.ComputeUnitPrice(_trItem.Homeowner);
					return(ABStatus.OK);
				case ABID.UNIT:
					string ustr = asm.Component.Unit;
					ustr = _translator.UnitCodeToDisplay(ustr);
					_answer = ustr;
					return(ABStatus.OK);
				case ABID.ITEM_UNIT_COMP_UNIT:
					string tUnit = _trItem.Unit;
					string aUnit = asm.Component.Unit;
					tUnit = _translator.UnitCodeToDisplay(tUnit);
					aUnit = _translator.UnitCodeToDisplay(aUnit);
					// Item unit and component unit, both translated, joined by a slash.
					_answer = tUnit + "/" + aUnit;
					return(ABStatus.OK);
				case ABID.YIELD:
					_answer = asm.ComputeYield();
					return(ABStatus.OK);
				case ABID.DIRECT:
					_answer = asm.DirectYield;
					return(ABStatus.OK);
				// An assembly without a support event answers an empty string, not an error.
				case ABID.SPT_EVENT_CODE:
					string sptString;
					if (asm.SuppEvent == null)
						sptString = "";
					else
					{
						sptString = _translator.SptCodeToDisplay(div, asm.SuppEvent.Code);
					}
					_answer = sptString;
					return(ABStatus.OK);
				case ABID.SPT_EVENT_DESC:
					string sptDesc;
					if (asm.SuppEvent == null)
						sptDesc = "";
					else
					{
						// Division "L" uses the labor-specific translation; the description itself
						// depends on the labor efficiency type from the constructor.
						if (div == "L")
						{
							sptDesc = _translator.SptLaborDescToDisplay(asm.SuppEvent.Code, asm.SuppEvent.GetDesc(_labEff));
						}
						else
						{
							sptDesc = _translator.SptDescToDisplay(div, asm.SuppEvent.Code, asm.SuppEvent.GetDesc(_labEff));
						}
					}
					_answer = sptDesc;
					return(ABStatus.OK);
				case ABID.SPT_EVENT_RATE:
					_answer = asm.GetSptRate();
					return(ABStatus.OK);
				case ABID.PRICE_PER_UNIT:
					if (_pl != null)
						_answer = asm.ComputePricePerUnit(_pl, _trItem.Homeowner);
					else
						_answer = asm.ComputePricePerUnit(_trItem.Homeowner);
					return(ABStatus.OK);
			}
			return(ABStatus.NotHandled);
		}
        /// <summary>
        /// Answers for one upgrade or original item chosen by position; the link must be last in
        /// the chain and must name a single position.
        /// </summary>
        private ABStatus GetValueFromOrigOrUpgradeItem([NotNull] ABPair filter, [NotNull] List<ItemInfo> items)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            int num = filter.Answer.GetInt();

            // The number in the filter is a zero-based position in the given list; past the end,
            // or a null entry, gives Error.
            if (num >= items.Count)
                return ABStatus.Error;
            ItemInfo itemInfo = items[num];
            if (itemInfo == null)
                return ABStatus.Error;

            switch (QuestionID)
            {
                case ABID.CAT:
                    // A null category gives a null answer, while a null description gives an empty
                    // string; selection and activity are passed to the translator as they are.
                    _answer = itemInfo.Cat != null ? _translator.CatCodeToDisplay(itemInfo.Cat) : null;
                    return ABStatus.OK;
                case ABID.SEL:
                    _answer = _translator.SelCodeToDisplay(itemInfo.Cat, itemInfo.Sel);
                    return ABStatus.OK;
                case ABID.ACT:
                    _answer = _translator.ActCodeToDisplay(itemInfo.Act);
                    return ABStatus.OK;
                case ABID.DESC:
                    string def = itemInfo.Description;
                    _answer = def != null ? _translator.ItemDescToDisplay(itemInfo.Cat, itemInfo.Sel, def) : string.Empty;
                    return ABStatus.OK;
                case ABID.RCV:
                    // The replacement cost value is answered as a double.
                    _answer = itemInfo.RCVAsDouble;
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }

		/// <summary>
		/// Enumeration entry point: with only ITEM, ACT lists activity codes and UPGRADE_ITEM or
		/// UPGRADED_ITEM list positions; with ITEM then ACT, ASM lists assembly positions of that
		/// activity.
		/// </summary>
		protected override ABStatus GetNextValue([NotNull] ABPair filter)
		{
			// First, handle the case of our top level question
			ABStatus ret = TopLevelFilterCheck(filter);
			if (ret != ABStatus.OK)
				return(ret);
			if (filter.AnswerID != (int)ABID.ITEM)
				return(ABStatus.NotHandled);
			ABPair next = filter.Next;
			if (next != null)
				return GetNextValueFromItem(next);
			switch(QuestionID)
			{
				case ABID.ACT:
					return GetNextItemAct();
                case ABID.UPGRADE_ITEM:
                    return GetNextUpgradeItem();
                case ABID.UPGRADED_ITEM:
                    return GetNextUpgradedItem();

				default:
					return(ABStatus.NotHandled);
			}
		}

		/// <summary>
		/// ItemNum zero starts from the first activity; later calls find the previous answer again
		/// by its code and step to the next one, so LastAnswer must be kept in step with each OK
		/// answer.
		/// </summary>
		private ABStatus GetNextItemAct()
		{
		    TransferItemActivityDoc actDoc;
            if (_abEnum.ItemNum == 0)
			{
                if (!_trItem.ItemActivities.GetFirst(out actDoc))
					return(ABStatus.EndOfList);
			}
			else
			{
				actDoc = _trItem.FindActivity((string)_abEnum.LastAnswer);
				// If the previous activity can no longer be found, enumeration cannot continue and
				// gives Error.
				if (actDoc == null)
					return(ABStatus.Error);
			    if (!_trItem.ItemActivities.GetNext(ref actDoc))
			        return ABStatus.EndOfList;
			}
		    _answer = actDoc.Act;
		    _abEnum.LastAnswer = actDoc.Act;
		    return(ABStatus.OK);
		}

        /// <summary>
        /// Answers positions, not items; each position can then be used as the number in an
        /// UPGRADE_ITEM filter. Example with three upgrade items: ItemNum 0, 1 and 2 give OK with
        /// that number, and 3 gives EndOfList.
        /// </summary>
        private ABStatus GetNextUpgradeItem()
        {
            if (_estData == null)
                return ABStatus.NotHandled;
            int count = UpgradeItemInformation.UpgradeItems.Count;
            int itemNum = _abEnum.ItemNum;
            if (itemNum < count)
            {
                _answer = itemNum;
                return ABStatus.OK;
            }
            else
            {
                return ABStatus.EndOfList;
            }
        }

        /// <summary>
        /// Same pattern as GetNextUpgradeItem, over the original items list.
        /// </summary>
        private ABStatus GetNextUpgradedItem()
        {
            if (_estData == null)
                return ABStatus.NotHandled;
            int count = UpgradeItemInformation.OriginalItems.Count;
            int itemNum = _abEnum.ItemNum;
            if (itemNum < count)
            {
                _answer = itemNum;
                return ABStatus.OK;
            }
            else
            {
                return ABStatus.EndOfList;
            }
        }

        /// <summary>
        /// Only an ACT link with a string answer may follow ITEM when enumerating, and it must be
        /// the last link.
        /// </summary>
        private ABStatus GetNextValueFromItem([NotNull] ABPair filter)
		{
			if ((ABID)filter.Question.QuestionID != ABID.ACT)
				return(ABStatus.NotHandled);
			if (!(filter.Answer.Answer is string))
				return(ABStatus.InvalidAnswerType);
			string act = filter.Answer.GetString();
			ABPair next = filter.Next;
			if (next != null)
				return(ABStatus.NotHandled);
			return GetNextValueFromItemAct(act);
		}

		/// <summary>
		/// Lists assembly positions of the chosen activity; ItemNum at or past the assembly count
		/// gives EndOfList, and a missing activity gives Error.
		/// </summary>
		private ABStatus GetNextValueFromItemAct(string act)
		{
			TransferItemActivityDoc itemAct = _trItem.FindActivity(act);
			if (itemAct == null)
				return(ABStatus.Error);
			switch(QuestionID)
			{
				case ABID.ASM:
					if (_abEnum.ItemNum < itemAct.ItemAssemblies.Count)
					{
						_answer = _abEnum.ItemNum;
						return(ABStatus.OK);
					}
					break;
				default:
					return(ABStatus.NotHandled);
			}
			return(ABStatus.EndOfList);
		}

		/// <summary>
		/// Gives one activity's amount for the current money question; any other question gives 0.
		/// </summary>
		private double GetAmountFromItemActivity([NotNull] TransferItemActivityDoc itemAct)
		{
			switch(QuestionID)
			{
				case ABID.UNIT_PRICE:
					return itemAct.GetUnitPrice(true, _trItem.Homeowner, false, _unitPriceDecPlaces);
				case ABID.LABOR:
					return itemAct.GetLabTotal(_trItem.Homeowner);
				case ABID.CONT_SUPPLY:
				case ABID.NON_CONT_SUPPLY:
					return itemAct.MatNCS;
				case ABID.MATERIAL:
					return itemAct.MatTotal;
				case ABID.EQUIPMENT:
					return itemAct.Equipment;
				case ABID.MARKET_CONDITIONS:
					return itemAct.MarketConditions;
				case ABID.SUBTOTAL:
					return itemAct.GetSubtotal(_trItem.Homeowner);
                case ABID.LAB_BASE:
			        return itemAct.LabBase;
                case ABID.LAB_OVERHEAD:
                    return itemAct.LabMarkup;
                case ABID.LAB_BURDEN:
                    return itemAct.LabBurden;
                case ABID.LAB_NO_BURDEN:
					return itemAct.GetLabNoBurdenTotal(_trItem.Homeowner);
			}
			return(0);
		}

		/// <summary>
		/// Starts with the first activity and adds each following one, skipping null entries.
		/// Example: activities with labor totals 100 and 50 give a LABOR answer of 150; an item
		/// with no activities gives 0.
		/// </summary>
		private double GetItemTotal()
		{
            TransferItemActivityDoc itemAct;
            double ret = 0;
			if (_trItem.ItemActivities.GetFirst(out itemAct) && itemAct != null)
			{
				ret = GetAmountFromItemActivity(itemAct);
                while (_trItem.ItemActivities.GetNext(ref itemAct)) if (itemAct != null)
				{
					ret += GetAmountFromItemActivity(itemAct);
				}
			}
			return(ret);
		}

        /// <summary>
        /// Loads the price list document by code from the price list table; the last-modified value
        /// is read but not used. Returns null when no document is found, which makes the IMAGE
        /// answer Error.
        /// </summary>
        private PriceList GetPL(string name)
        {
			IPriceList tPL = _xm8State.Xm8Tables.PriceList;
			Ixrerio.Data.PLDoc.PLDoc plDoc;
			string lastModified;
			if (!tPL.SelectDoc(name, out plDoc, out lastModified))
				return null;
			return new PriceList(plDoc);
		}

	}
}
