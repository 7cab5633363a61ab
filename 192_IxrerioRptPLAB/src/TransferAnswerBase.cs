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
		private readonly EstData _estData;
		private PriceList _pl;
		private readonly LaborEfficienciesType _labEff;
		private readonly TransferItemDoc _trItem;
		private readonly string _currentAct = "";
	    private readonly IXm8State _xm8State;
		private UpgradeItemInfo _upgradeItemInfo;
	    private int _unitPriceDecPlaces = 2;
		private Translator _translator;


        public TransferAnswerBase([NotNull] EstData estData, TransferItemDoc trItem, string currentAct, [NotNull] IXm8State xm8State)
            : this(estData.LaborEfficienciesType, trItem, currentAct, xm8State)
        {
            _estData = estData;
            // Unit prices are rounded to the estimate's decimal places; with only a price list the
            // default of 2 is used.
            _unitPriceDecPlaces = estData.QuickLookup.UnitPriceDecPlaces;
        }

	    public TransferAnswerBase(PriceList pl, LaborEfficienciesType labEff, TransferItemDoc trItem, string currentAct, [NotNull] IXm8State xm8State)
            : this(labEff, trItem, currentAct, xm8State)
        {
            _pl = pl;
        }

        // this is private since we shouldn't call it without a price list or estimate data
        private TransferAnswerBase(LaborEfficienciesType labEff, TransferItemDoc trItem, [CanBeNull] string currentAct, [NotNull] IXm8State xm8State)
		{
			_labEff = labEff;
			_trItem = trItem;
			// A null current activity is kept as the empty string so the translations below never
			// get null.
			if (currentAct != null)
			{
				_currentAct = currentAct;
			}
		    _xm8State = xm8State;
            _translator = xm8State.Translator;
		}

        private UpgradeItemInfo UpgradeItemInformation
        {
            get
            {
                // Built on first use and only when estimate data exists; with only a price list it
                // stays null, so every caller checks _estData before using it.
                if (_upgradeItemInfo == null && _estData != null)
                {
                    _upgradeItemInfo = new UpgradeItemInfo(_estData, _trItem);
                    _upgradeItemInfo.GatherItemData();
                }
                return _upgradeItemInfo;
            }
        }

        public EstData ED2
        {
            get { return _estData; }
        }
	    
        protected override ABStatus GetValue([NotNull] ABPair filter)
		{
			// First, handle the case of our top level question
			ABStatus ret = TopLevelFilterCheck(filter);
			if (ret != ABStatus.Success)
				return(ret);
			// Only the current report line belongs to this item; any other line is left to other
			// answer sources.
			if (filter.AnswerID != Context.CurrentLine)
				return(ABStatus.NotSupported);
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
				case Questions.CAT_CODE:
					_answer = _translator.CatCodeToDisplay(_trItem.Cat);
                    return(ABStatus.Success);
				case Questions.SEL_CODE:
					string selc = _translator.SelCodeToDisplay(_trItem.Cat, _trItem.Sel);
                    _answer = selc;
					return(ABStatus.Success);
				case Questions.ACT_CODE:
					string act = _translator.ActCodeToDisplay(_trItem.Act);
                    _answer = act;
					return(ABStatus.Success);
				case Questions.ITEM_DESC:
					string def = _translator.ItemDescToDisplay(_trItem.Cat, _trItem.Sel, _trItem.Desc);
                    _answer = def;
					return(ABStatus.Success);
				case Questions.FULL_DEF_TITLE:
					string c = _translator.CatCodeToDisplay(_trItem.Cat);
					string d = _translator.SelCodeToDisplay(_trItem.Cat, _trItem.Sel);
					string a = _translator.ActCodeToDisplay(_trItem.Act);
                    _answer = c + d + "  " + a;
					return(ABStatus.Success);
				case Questions.FULL_DEF_TITLE2:
					string c1 = _translator.CatCodeToDisplay(_trItem.Cat);
					string s1 = _translator.SelCodeToDisplay(_trItem.Cat, _trItem.Sel);
					// Unlike FULL_DEF_TITLE, the activity shown here is the current activity
					// passed to the constructor, not the item's own.
					string a1 = _translator.ActCodeToDisplay(_currentAct);
                    _answer = c1 + s1 + "  " + a1;
					return(ABStatus.Success);
				case Questions.CURRENT_ACT:
					string curAct = _translator.ActCodeToDisplay(_currentAct);
					_answer = curAct;
					return(ABStatus.Success);
				case Questions.ITEM_UNIT:
					string unit = _trItem.Unit;
					unit = _translator.UnitCodeToDisplay(unit);
					_answer = unit;
					return(ABStatus.Success);
				case Questions.GRAPHICS_DEFINITION:
                    string customGraphicCode = _trItem.CustomGraphic;
                    if (!String.IsNullOrEmpty(customGraphicCode))
                    {
                        // The price list is loaded only when a custom graphic is asked for and
                        // none was passed in; this path uses _estData, so it needs the estate-data
                        // constructor or a price list.
                        if (_pl == null)
                            _pl = GetPL(_estData.PLCode);
                        CustomGraphic customGraphic = _pl.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(customGraphicCode);
                        _answer = customGraphic.Image;
                        return ABStatus.Success;
                    }

                    string definitionGraphicCode = _trItem.DefinitionGraphic;
				    if (_xm8State != null)
				    {
				        MemoryStream memoryStr;
                        // A definition graphic comes from the graphics table by its legacy code;
                        // when no image is found the answer is Failure, not an empty image.
                        if (_xm8State.Xm8Tables.Graphics.SelectGraphic(Ixrerio.Interface.ITables.GraphicsInfo.TypeEnum.Legacy, definitionGraphicCode, out memoryStr))
                        {
                            byte[] img = memoryStr.ToArray();
                            ((MemoryStream)memoryStr).Close();
                            _answer = img;
                            return ABStatus.Success;
                        }
				    }
				    return ABStatus.Failure;
				case Questions.ITEM_LAB_BASE: // 473
				case Questions.ITEM_LAB_MARKUP: // 475
				case Questions.ITEM_LAB_BURDEN: //474
				case Questions.ITEM_LAB_TOTAL:
				case Questions.ITEM_LABNBRD_TOT:
				case Questions.ITEM_MAT_UNIT:
				case Questions.ITEM_EQUIP:
				case Questions.ITEM_MCOND:
				case Questions.ITEM_MAT_TOTAL:
				case Questions.ITEM_NCS:
				case Questions.ITEM_SUBTOTAL:
				case Questions.ITEM_UPRC:
					// All these totals are summed over every activity of the item. Per-activity
					// figures need an ACT_CODE filter, which goes through GetValueFromItemAct
					// instead.
					_answer = GetItemTotal();
					return(ABStatus.Success);
				case Questions.ITEM_DEFINITION:
					_answer = _trItem.GetItemDefinition(_translator);
					return(ABStatus.Success);
				case Questions.UPGRADED_ITEM:
					// Without estimate data (the price-list constructor) the upgrade answers fall
					// back to zero instead of failing.
					_answer = _estData != null ? UpgradeItemInformation.TotalDifference : 0d;
					return ABStatus.Success;
				case Questions.UPGRADE_ITEMS_COUNT:
					_answer = _estData != null ? UpgradeItemInformation.UpgradeItems.Count : 0;
					return ABStatus.Success;
                case Questions.UPGRADED_ITEMS_COUNT:
                    _answer = _estData != null ? UpgradeItemInformation.OriginalItems.Count : 0;
                    return ABStatus.Success;
                default:
					return(ABStatus.NotSupported);
			}
		}

		private ABStatus GetValueFromItem([NotNull] ABPair filter)
		{
			// Filters asking for all answers at once are refused; callers must enumerate with
			// GetNextValue instead.
			if (filter.Answer.AllAnswers)
				return ABStatus.AllNotSupported;

			switch(filter.Question.QuestionID)
			{
				case Questions.ACT_CODE:
					if (!(filter.Answer.Answer is string))
						return(ABStatus.TypeMismatch);
					string act = filter.Answer.GetString();
					ABPair next = filter.Next;
					if (next == null)
						return GetValueFromItemAct(act);
					else
						return GetValueFromItemAct(act, next);
                case Questions.UPGRADE_ITEMS:
                    // The upgrade lists exist only with estimate data; without it, or when a list
                    // is null, the answer is Failure.
                    List<ItemInfo> up = _estData != null ? UpgradeItemInformation.UpgradeItems : null;
                    if (_estData != null && up != null)
                        return GetValueFromOrigOrUpgradeItem(filter, up);
                    else
                        return ABStatus.Failure;
                case Questions.UPGRADED_ITEMS:
                    List<ItemInfo> orig = _estData != null ? UpgradeItemInformation.OriginalItems : null;
                    if (_estData != null && orig != null)
                        return GetValueFromOrigOrUpgradeItem(filter, orig);
                    else
                        return ABStatus.Failure;
                default:
					return(ABStatus.NotSupported);
			}
		}

		private ABStatus GetValueFromItemAct(string act)
		{
			TransferItemActivityDoc itemAct = _trItem.FindActivity(act);
			if (itemAct == null)
				return(ABStatus.Failure);
			switch(QuestionID)
			{
				case Questions.ITEM_EQUIP:
					_answer = itemAct.Equipment;
                    return(ABStatus.Success);
				case Questions.ITEM_LABNBRD_TOT:
					_answer = itemAct.GetLabNoBurdenTotal(_trItem.Homeowner);
					return ABStatus.Success;
				case Questions.ITEM_LAB_TOTAL:
					_answer = itemAct.GetLabTotal(_trItem.Homeowner);
					return ABStatus.Success;
				case Questions.ITEM_MAT_TOTAL:
					_answer = itemAct.MatTotal;
					return ABStatus.Success;
                case Questions.ITEM_LAB_BASE:
				    _answer = itemAct.LabBase;
				    return ABStatus.Success;
                case Questions.ITEM_LAB_BURDEN:
                    _answer = itemAct.LabBurden;
                    return ABStatus.Success;
                case Questions.ITEM_LAB_MARKUP:
                    _answer = itemAct.LabMarkup;
                    return ABStatus.Success;
				// ITEM_MAT_UNIT and ITEM_NCS both give MatNCS.
				case Questions.ITEM_MAT_UNIT:
                    _answer = itemAct.MatNCS;
                    return ABStatus.Success;
                case Questions.ITEM_NCS:
					_answer = itemAct.MatNCS;
					return(ABStatus.Success);
				case Questions.ITEM_MCOND:
					_answer = itemAct.MarketConditions;
					return(ABStatus.Success);
				case Questions.ITEM_SUBTOTAL:
					_answer = itemAct.GetSubtotal(_trItem.Homeowner);
					return(ABStatus.Success);
				case Questions.ITEM_UPRC:
					// Rounded with the same decimal places as the summed ITEM_UPRC total.
					_answer = itemAct.GetUnitPrice(true, _trItem.Homeowner, false, _unitPriceDecPlaces);
					return(ABStatus.Success);
				case Questions.ACT_FULL_DEFINITION:
					_answer = _trItem.GetFullDefinition(itemAct, _translator, true);
					return(ABStatus.Success);
			}
			return(ABStatus.NotSupported);
		}

		private ABStatus GetValueFromItemAct(string act, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.AllNotSupported;

			if (filter.Question.QuestionID != Questions.ASSEMBLY)
				return(ABStatus.NotSupported);
			int num = filter.Answer.GetInt();

			ABPair next = filter.Next;
			if (next != null)
				return(ABStatus.NotSupported);
			TransferItemActivityDoc itemAct = _trItem.FindActivity(act);
			if (itemAct == null)
				return(ABStatus.Failure);
			return GetValueFromItemAct(itemAct, num);
		}

		private ABStatus GetValueFromItemAct([NotNull] TransferItemActivityDoc itemAct, int asmNum)
		{
			// Assembly numbers are zero-based list positions; one past the end gives Failure.
			// Negative numbers are not checked here.
			if (asmNum >= itemAct.ItemAssemblies.Count)
				return(ABStatus.Failure);
			TransferItemAssemblyDoc asm = itemAct.ItemAssemblies[asmNum];
			string div = asm.Component.Div;
			switch(QuestionID)
			{
				case Questions.NEW_ASSEMBLY:
					// The division string is followed directly by the activity code with no
					// separator.
					_answer=DivType.GetDivString(div) + itemAct.Act;
					return(ABStatus.Success);
				case Questions.NEW_ASM_DIV:
					_answer = DivType.GetDivString(div);
					return(ABStatus.Success);
				case Questions.ASM_DIV:
					_answer = div;
					return(ABStatus.Success);
				case Questions.ASM_CODE:
					string astr = _translator.CmpCodeToDisplay(div, asm.Component.Code);
					_answer = astr;
					return(ABStatus.Success);
				case Questions.ASM_DESC:
					string astr1 = _translator.CmpDescToDisplay(div, asm.Component.Code, asm.Component.Desc);
					_answer = astr1;
					return(ABStatus.Success);
				case Questions.ASM_RATE:
					// A price list, when there is one, is passed in for the rate; otherwise the
					// assembly computes it without one.
					if (_pl != null)
						_answer = asm.ComputeUnitPrice(_pl, _trItem.Homeowner);
					else
						_answer = asm.ComputeUnitPrice(_trItem.Homeowner);
					return(ABStatus.Success);
				case Questions.ASM_UNIT:
					string ustr = asm.Component.Unit;
					ustr = _translator.UnitCodeToDisplay(ustr);
					_answer = ustr;
					return(ABStatus.Success);
				case Questions.NEW_ASM_RATIO:
					string tUnit = _trItem.Unit;
					string aUnit = asm.Component.Unit;
					tUnit = _translator.UnitCodeToDisplay(tUnit);
					aUnit = _translator.UnitCodeToDisplay(aUnit);
					// The ratio label is the item unit over the assembly unit, e.g. "SF" and "EA"
					// give "SF/EA".
					_answer = tUnit + "/" + aUnit;
					return(ABStatus.Success);
				case Questions.ASM_YIELD:
					_answer = asm.ComputeYield();
					return(ABStatus.Success);
				case Questions.ASM_X_YIELD:
					_answer = asm.DirectYield;
					return(ABStatus.Success);
				case Questions.ASSEMBLY_SPT:
					string sptString;
					// Assemblies without a supplement answer an empty string rather than failing.
					if (asm.SuppEvent == null)
						sptString = "";
					else
					{
						sptString = _translator.SptCodeToDisplay(div, asm.SuppEvent.Code);
					}
					_answer = sptString;
					return(ABStatus.Success);
				case Questions.ASSEMBLY_SPT_DESC:
					string sptDesc;
					if (asm.SuppEvent == null)
						sptDesc = "";
					else
					{
						// Labor supplements ("L" division) use their own description translation;
						// other divisions pass the division through.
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
					return(ABStatus.Success);
				case Questions.ASSEMBLY_SPT_RATE:
					_answer = asm.GetSptRate();
					return(ABStatus.Success);
				case Questions.ASSEMBLY_TOT:
					if (_pl != null)
						_answer = asm.ComputePricePerUnit(_pl, _trItem.Homeowner);
					else
						_answer = asm.ComputePricePerUnit(_trItem.Homeowner);
					return(ABStatus.Success);
			}
			return(ABStatus.NotSupported);
		}
        private ABStatus GetValueFromOrigOrUpgradeItem([NotNull] ABPair filter, [NotNull] List<ItemInfo> items)
        {
            // Upgrade-item questions take exactly one filter level; any deeper filter is not
            // supported.
            if (filter.Next != null)
                return ABStatus.NotSupported;
            if (filter.Answer.AllAnswers)
                return ABStatus.AllNotSupported;
            int num = filter.Answer.GetInt();

            // The number in the filter is a zero-based position in the given list; past the end,
            // or a null entry, gives Failure.
            if (num >= items.Count)
                return ABStatus.Failure;
            ItemInfo itemInfo = items[num];
            if (itemInfo == null)
                return ABStatus.Failure;

            switch (QuestionID)
            {
                case Questions.CAT_CODE:
                    // A null category answers null instead of being translated.
                    _answer = itemInfo.Cat != null ? _translator.CatCodeToDisplay(itemInfo.Cat) : null;
                    return ABStatus.Success;
                case Questions.SEL_CODE:
                    _answer = _translator.SelCodeToDisplay(itemInfo.Cat, itemInfo.Sel);
                    return ABStatus.Success;
                case Questions.ACT_CODE:
                    _answer = _translator.ActCodeToDisplay(itemInfo.Act);
                    return ABStatus.Success;
                case Questions.ITEM_DESC:
                    string def = itemInfo.Description;
                    // A missing description answers an empty string.
                    _answer = def != null ? _translator.ItemDescToDisplay(itemInfo.Cat, itemInfo.Sel, def) : string.Empty;
                    return ABStatus.Success;
                case Questions.UPGRADED_ITEM_AMOUNT:
                    _answer = itemInfo.RCVAsDouble;
                    return ABStatus.Success;

                default:
                    return ABStatus.NotSupported;
            }
        }

		protected override ABStatus GetNextValue([NotNull] ABPair filter)
		{
			// First, handle the case of our top level question
			ABStatus ret = TopLevelFilterCheck(filter);
			if (ret != ABStatus.Success)
				return(ret);
			if (filter.AnswerID != Context.CurrentLine)
				return(ABStatus.NotSupported);
			ABPair next = filter.Next;
			if (next != null)
				return GetNextValueFromItem(next);
			switch(QuestionID)
			{
				case Questions.ACT_CODE:
					return GetNextItemAct();
                case Questions.UPGRADE_ITEMS:
                    return GetNextUpgradeItem();
                case Questions.UPGRADED_ITEMS:
                    return GetNextUpgradedItem();

				default:
					return(ABStatus.NotSupported);
			}
		}

		private ABStatus GetNextItemAct()
		{
		    TransferItemActivityDoc actDoc;
            // ItemNum 0 starts the walk at the first activity; later calls find the last answer
            // first and then step on from there.
            if (_abEnum.ItemNum == 0)
			{
                if (!_trItem.ItemActivities.GetFirst(out actDoc))
					return(ABStatus.End);
			}
			else
			{
				// FindActivity is expected to move the activity collection's cursor to the
				// matching activity, so the GetNext below moves past it. A last answer that no
				// longer matches any activity ends the walk as a bad enumerator, not as an end.
				actDoc = _trItem.FindActivity((string)_abEnum.LastAnswer);
				if (actDoc == null)
					return(ABStatus.BadEnumerator);
			    if (!_trItem.ItemActivities.GetNext(out actDoc))
			        return ABStatus.End;
			}
		    _answer = actDoc.Act;
		    _abEnum.LastAnswer = actDoc.Act;
		    return(ABStatus.Success);
		}

        /// <summary>
        /// Upgrade items are enumerated by position: each answer is the running index 0, 1, 2...
        /// until it reaches the list count.
        /// </summary>
        private ABStatus GetNextUpgradeItem()
        {
            if (_estData == null)
                return ABStatus.NotSupported;
            int count = UpgradeItemInformation.UpgradeItems.Count;
            int itemNum = _abEnum.ItemNum;
            if (itemNum < count)
            {
                _answer = itemNum;
                return ABStatus.Success;
            }
            else
            {
                return ABStatus.End;
            }
        }

        private ABStatus GetNextUpgradedItem()
        {
            if (_estData == null)
                return ABStatus.NotSupported;
            int count = UpgradeItemInformation.OriginalItems.Count;
            int itemNum = _abEnum.ItemNum;
            if (itemNum < count)
            {
                _answer = itemNum;
                return ABStatus.Success;
            }
            else
            {
                return ABStatus.End;
            }
        }

        private ABStatus GetNextValueFromItem([NotNull] ABPair filter)
		{
			if (filter.Question.QuestionID != Questions.ACT_CODE)
				return(ABStatus.NotSupported);
			if (!(filter.Answer.Answer is string))
				return(ABStatus.TypeMismatch);
			string act = filter.Answer.GetString();
			ABPair next = filter.Next;
			if (next != null)
				return(ABStatus.NotSupported);
			return GetNextValueFromItemAct(act);
		}

		private ABStatus GetNextValueFromItemAct(string act)
		{
			TransferItemActivityDoc itemAct = _trItem.FindActivity(act);
			if (itemAct == null)
				return(ABStatus.Failure);
			switch(QuestionID)
			{
				case Questions.ASSEMBLY:
					// Assemblies are enumerated by index in the same way; reaching the count ends
					// the walk.
					if (_abEnum.ItemNum < itemAct.ItemAssemblies.Count)
					{
						_answer = _abEnum.ItemNum;
						return(ABStatus.Success);
					}
					break;
				default:
					return(ABStatus.NotSupported);
			}
			return(ABStatus.End);
		}

		private double GetAmountFromItemActivity([NotNull] TransferItemActivityDoc itemAct)
		{
			switch(QuestionID)
			{
				case Questions.ITEM_UPRC:
					return itemAct.GetUnitPrice(true, _trItem.Homeowner, false, _unitPriceDecPlaces);
				case Questions.ITEM_LAB_TOTAL:
					return itemAct.GetLabTotal(_trItem.Homeowner);
				case Questions.ITEM_MAT_UNIT:
				case Questions.ITEM_NCS:
					return itemAct.MatNCS;
				case Questions.ITEM_MAT_TOTAL:
					return itemAct.MatTotal;
				case Questions.ITEM_EQUIP:
					return itemAct.Equipment;
				case Questions.ITEM_MCOND:
					return itemAct.MarketConditions;
				case Questions.ITEM_SUBTOTAL:
					return itemAct.GetSubtotal(_trItem.Homeowner);
                case Questions.ITEM_LAB_BASE:
			        return itemAct.LabBase;
                case Questions.ITEM_LAB_MARKUP:
                    return itemAct.LabMarkup;
                case Questions.ITEM_LAB_BURDEN:
                    return itemAct.LabBurden;
                case Questions.ITEM_LABNBRD_TOT:
					return itemAct.GetLabNoBurdenTotal(_trItem.Homeowner);
			}
			// Any question without a case here adds 0 to the item total instead of failing.
			return(0);
		}

		private double GetItemTotal()
		{
            TransferItemActivityDoc itemAct;
            double ret = 0;
			// The sum starts from the first activity and adds each later one; null entries are
			// skipped. An item with no activities totals 0.
			if (_trItem.ItemActivities.GetFirst(out itemAct) && itemAct != null)
			{
				ret = GetAmountFromItemActivity(itemAct);
                while (_trItem.ItemActivities.GetNext(out itemAct)) if (itemAct != null)
				{
					ret += GetAmountFromItemActivity(itemAct);
				}
			}
			return(ret);
		}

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
