/*
 * Answers queries about one transferred estimate item by turning chained filter pairs into display
 * strings, money totals, image bytes or indexes. GetValue and GetNextValue run the top-level
 * filter check, accept only answer ID 123, then follow filter.Next to choose a level: the item
 * itself, one of its activities, an assembly inside an activity, or an entry in the upgrade or
 * original item lists. Each leaf method switches on QuestionID, writes the result into _answer and
 * returns OK, NotFound, NotHandled or a filter error. Enumeration either hands back successive
 * indexes from _abEnum.ItemNum or keeps an activity enumerator in _abEnum.LastAnswer between
 * calls. The price list and upgrade data are loaded lazily and cached, so some answers depend on
 * which lookups ran earlier.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.AnswerBase {
    public class TransferAnswerBase : AnswerBase {
        /// <summary>
        /// Activity code used by CURRENT_ACT and CAT_SEL_C_ACT; it stays the empty string when the
        /// constructor receives null, so those answers never pass null to the translator.
        /// </summary>
        private readonly string _currentAct = "";
        private readonly EstDataBase _estData;
        private readonly LaborEfficienciesType _labEff;
        private readonly ITransferContainerWithItem _trItem;
        /// <summary>
        /// Loaded only by the IMAGE branch of GetValueFromItem. Until then it is null, which makes
        /// GetNonEnglishBasedPL fall back to the embedded price list and makes UNIT_PRICE and
        /// PRICE_PER_UNIT use the assembly overloads that take no price list.
        /// </summary>
        private PriceListBase _pl;
        private ITranslator _translator;
        /// <summary>
        /// The initial 2 is replaced in the constructor by the estimate's own setting; it is passed
        /// to GetUnitPrice as the number of decimal places.
        /// </summary>
        private int _unitPriceDecPlaces = 2;
        /// <summary>
        /// Cache behind UpgradeItemInformation; built at most once per instance.
        /// </summary>
        private UpgradeItemInfo _upgradeItemInfo;

        /// <summary>
        /// Copies the settings it needs from estData up front, so estData must be non-null here
        /// even though later methods still test _estData for null.
        /// </summary>
        public TransferAnswerBase(EstDataBase estData, ITransferContainerWithItem trItem, string currentAct) {
            _estData = estData;
            _unitPriceDecPlaces = estData.GetUnitPriceDecPlaces();
            _labEff = estData.Estimate.Prm.LaborEfficienciesTypeValue;
            _trItem = trItem;
            if (currentAct != null) {
                _currentAct = currentAct;
            }

            _translator = estData.GetGeneralDataProvider().GetTranslator();
        }

        /// <summary>
        /// Lazily builds the upgrade data on first access and runs GatherItemData once, so the
        /// upgrade and original item lists are fixed for the life of this instance. Returns null
        /// when _estData is null.
        /// </summary>
        private UpgradeItemInfo UpgradeItemInformation {
            get {
                if (_upgradeItemInfo == null && _estData != null) {
                    _upgradeItemInfo = new UpgradeItemInfo(_estData, _trItem);
                    _upgradeItemInfo.GatherItemData();
                }

                return _upgradeItemInfo;
            }
        }

        public EstDataBase ED2 {
            get { return _estData; }
        }

        /// <summary>
        /// Entry point for single-value queries. A non-OK result from TopLevelFilterCheck is
        /// returned unchanged; only answer ID 123 is accepted, and the presence of a next filter
        /// decides between item-level and deeper lookups.
        /// </summary>
        protected override ABStatus GetValue(ABPair filter) {
            var result = TopLevelFilterCheck(filter);
            if (result != ABStatus.OK) {
                return result;
            }

            if (filter.AnswerID != 123) {
                return ABStatus.NotHandled;
            }

            // looking at (ABID.ITEM)
            var nextFilter = filter.Next;
            if (nextFilter == null) {
                return GetValueFromItem();
            }

            return GetValueFromItem(nextFilter);
        }

        /// <summary>
        /// Answers a question about the item as a whole. Text answers go through the translator
        /// with the non-English flag; money questions sum over every activity of the item, and the
        /// upgrade questions read the cached upgrade data.
        /// </summary>
        private ABStatus GetValueFromItem() {
            var questionID = QuestionID;
            switch (questionID) {
                case ABID.CAT:
                    _answer = _translator.CatCodeToDisplay(_trItem.Item.Cat, GetNonEnglishBasedPL());
                    return ABStatus.OK;

                case ABID.SEL:
                    string s = _translator.SelCodeToDisplay(_trItem.Item.Cat, _trItem.Item.Sel, GetNonEnglishBasedPL());
                    _answer = s;
                    return ABStatus.OK;

                case ABID.ACT:
                    string a = _translator.ActCodeToDisplay(_trItem.Item.Act);
                    _answer = a;
                    return ABStatus.OK;

                // CAT_SEL_D_ACT uses the item's own activity code, while CAT_SEL_C_ACT below uses
                // _currentAct. Category and selector are joined with no gap and two spaces precede
                // the activity.
                case ABID.CAT_SEL_D_ACT:
                    string c = _translator.CatCodeToDisplay(_trItem.Item.Cat, GetNonEnglishBasedPL());
                    string se = _translator.SelCodeToDisplay(_trItem.Item.Cat, _trItem.Item.Sel, GetNonEnglishBasedPL());
                    string ac = _translator.ActCodeToDisplay(_trItem.Item.Act);
                    _answer = c + se + "  " + ac;
                    return ABStatus.OK;

                case ABID.CAT_SEL_C_ACT:
                    string cr = _translator.CatCodeToDisplay(_trItem.Item.Cat, GetNonEnglishBasedPL());
                    string sr = _translator.SelCodeToDisplay(_trItem.Item.Cat, _trItem.Item.Sel, GetNonEnglishBasedPL());
                    string act = _translator.ActCodeToDisplay(_currentAct);
                    _answer = cr + sr + "  " + act;
                    return ABStatus.OK;

                case ABID.DESC:
                    string d = _translator.ItemDescToDisplay(_trItem.Item.Cat, _trItem.Item.Sel, _trItem.Item.Desc,
                        GetNonEnglishBasedPL());
                    _answer = d;
                    return ABStatus.OK;

                case ABID.UNIT:
                    string u = _trItem.Item.Unit;
                    u = _translator.UnitCodeToDisplay(u, GetNonEnglishBasedPL());
                    _answer = u;
                    return ABStatus.OK;

                case ABID.CURRENT_ACT:
                    string ca = _translator.ActCodeToDisplay(_currentAct);
                    _answer = ca;
                    return ABStatus.OK;

                // A custom graphic comes from the price list and takes priority; otherwise the
                // definition graphic bytes are requested from the data provider.
                case ABID.IMAGE:
                    var custGraphic = _trItem.Item.CustomGraphic;
                    if (!string.IsNullOrEmpty(custGraphic)) {
                        // Load the price list once. If loading fails, _pl stays null and the next
                        // IMAGE query tries again; the second check turns that failure into
                        // NotFound.
                        if (_pl == null) {
                            _pl = GetPL(new PLKey(_estData.Estimate.Prm.PriceList, _estData.Estimate.Prm.PriceListCulture));
                        }
                        if (_pl == null) {
                            return ABStatus.NotFound;
                        }

                        var cg = _pl.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(custGraphic);
                        _answer = cg.Image;
                        return ABStatus.OK;
                    }

                    var graphic = _trItem.Item.DefinitionGraphic;
                    byte[] data;

                    if (_estData != null && _estData.GetGeneralDataProvider().GetPriceListItemGraphic(graphic, out data)) {
                        _answer = data;
                        return ABStatus.OK;
                    }

                    return ABStatus.NotFound;

                case ABID.EQUIPMENT:
                case ABID.LABOR:
                case ABID.MARKET_CONDITIONS:
                case ABID.MATERIAL:
                case ABID.SUBTOTAL:
                case ABID.UNIT_PRICE:
                case ABID.CONT_SUPPLY:
                case ABID.NON_CONT_SUPPLY:
                case ABID.LAB_BASE:
                case ABID.LAB_BURDEN:
                case ABID.LAB_OVERHEAD:
                case ABID.LAB_NO_BURDEN:
                    // All these question IDs share one summing path; GetItemTotal chooses the
                    // per-activity amount from QuestionID. For example, activities with LabBase
                    // 10.0 and 5.5 give 15.5 for LAB_BASE.
                    _answer = GetItemTotal();
                    return ABStatus.OK;

                case ABID.DEFINITION:
                    _answer = _trItem.Item.GetItemDefinition(_translator, GetNonEnglishBasedPL());
                    return ABStatus.OK;

                case ABID.UPGRADE_TOTAL:
                    // With no estimate data the upgrade answers fall back to 0.0 or a count of 0
                    // rather than NotFound.
                    _answer = _estData != null ? UpgradeItemInformation.TotalDifference : 0.0;
                    return ABStatus.OK;

                case ABID.UPGRADE_COUNT:
                    _answer = _estData != null ? UpgradeItemInformation.UpgradeItems.Count : 0;
                    return ABStatus.OK;

                case ABID.UPGRADED_COUNT:
                    _answer = _estData != null ? UpgradeItemInformation.OriginalItems.Count : 0;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Handles a second filter level below the item. Wildcard answers are rejected here, before
        /// the question is inspected.
        /// </summary>
        private ABStatus GetValueFromItem(ABPair filter) {
            if (filter.Answer.AllAnswers) {
                return ABStatus.WildcardNotSupported;
            }

            var questionID = (ABID) filter.Question.QuestionID;
            
            switch (questionID) {
                case ABID.ACT:
                    // The activity code must arrive as a string; any other answer type is reported
                    // as InvalidAnswerType instead of being converted.
                    if (!(filter.Answer.Answer is string)) {
                        return ABStatus.InvalidAnswerType;
                    }

                    // looking at (ABID.ITEM), (ABID.ACT), act
                    var act = filter.Answer.GetString();

                    var nextItemActFilter = filter.Next;
                    if (nextItemActFilter == null) {
                        return GetValueFromItemAct(act);
                    }

                    return GetValueFromItemAct(act, nextItemActFilter);

                // The filter's answer holds an index into the upgrade item list; resolution and
                // all remaining checks happen in GetValueFromOrigOrUpgradeItem.
                case ABID.UPGRADE_ITEM:
                    {
                        // looking at (ABID.UPGRADE_ITEM), itemNum, ...

                        var upgradeItems = UpgradeItemInformation.UpgradeItems;
                        return _estData != null && upgradeItems != null
                            ? GetValueFromOrigOrUpgradeItem(filter, upgradeItems)
                            : ABStatus.NotFound;
                    }
                case ABID.UPGRADED_ITEM:
                    {
                        // looking at (ABID.UPGRADED_ITEM), itemNum, ...

                        var originalItems = UpgradeItemInformation.OriginalItems;
                        return _estData != null && originalItems != null
                            ? GetValueFromOrigOrUpgradeItem(filter, originalItems)
                            : ABStatus.NotFound;
                    }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Looks up the named activity of the item and returns a single amount for it; an unknown
        /// activity code gives NotFound before the question is considered. The amount cases match
        /// GetAmountFromItemActivity, plus DEFINITION.
        /// </summary>
        private ABStatus GetValueFromItemAct(string act) {
            var itemAct = _trItem.Item.ItemActivities.GetByActivity(act);
            if (itemAct == null) {
                return ABStatus.NotFound;
            }

            var questionID = QuestionID;
            switch (questionID) {
                    case ABID.UNIT_PRICE:
                    // Unit price is computed with the item's homeowner flag and rounded to the
                    // estimate's decimal places.
                    _answer = itemAct.GetUnitPrice(true, _trItem.Item.Homeowner, false, _unitPriceDecPlaces);
                    return ABStatus.OK;
                    case ABID.LAB_BASE:
                    _answer = itemAct.LabBase;
                    return ABStatus.OK;
                    case ABID.LAB_OVERHEAD:
                    _answer = itemAct.LabMarkup;
                    return ABStatus.OK;
                    case ABID.LAB_BURDEN:
                    _answer = itemAct.LabBurden;
                    return ABStatus.OK;
                case ABID.LAB_NO_BURDEN:
                    _answer = itemAct.GetLabNoBurdenTotal(_trItem.Item.Homeowner);
                    return ABStatus.OK;
                case ABID.LABOR:
                    _answer = itemAct.GetLabTotal(_trItem.Item.Homeowner);
                    return ABStatus.OK;
                    case ABID.CONT_SUPPLY:
                    _answer = itemAct.MatNCS;
                    return ABStatus.OK;
                    case ABID.NON_CONT_SUPPLY:
                    _answer = itemAct.MatNCS;
                    return ABStatus.OK;
                    case ABID.MATERIAL:
                    _answer = itemAct.GetMaterialTotal();
                    return ABStatus.OK;
                    case ABID.EQUIPMENT:
                    _answer = itemAct.Equipment;
                    return ABStatus.OK;
                    case ABID.MARKET_CONDITIONS:
                    _answer = itemAct.MarketConditions;
                    return ABStatus.OK;
                    case ABID.SUBTOTAL:
                    _answer = itemAct.GetSubtotal(_trItem.Item.Homeowner);
                    return ABStatus.OK;
                    case ABID.DEFINITION:
                    _answer = _trItem.Item.GetFullDefinition(itemAct, _translator, true, GetNonEnglishBasedPL());
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Third level: only ASM is handled, and only when it is the last filter. The answer is
        /// taken as an integer assembly index and the activity lookup happens after the depth
        /// check.
        /// </summary>
        private ABStatus GetValueFromItemAct(string act, ABPair filter) {
            if (filter.Answer.AllAnswers) {
                return ABStatus.WildcardNotSupported;
            }

            var questionID = (ABID) filter.Question.QuestionID;
            switch (questionID) {
                    case ABID.ASM: {
                        // looking at (ABID.ITEM), (ABID.ACT), act, (ABID.ASM), asmNum, ...
                        int asmNum = filter.Answer.GetInt();

                        var nextItemActAsmAssemblyFilter = filter.Next;
                        if (nextItemActAsmAssemblyFilter != null) {
                            return ABStatus.NotHandled;
                        }

                        var itemAct = _trItem.Item.ItemActivities.GetByActivity(act);
                        if (itemAct == null) {
                            return ABStatus.NotFound;
                        }

                        return GetValueFromItemAct(itemAct, asmNum);
                    }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers questions about one assembly, chosen by index within the activity. Only the
        /// upper bound is tested, so an index equal to or above the count gives NotFound. The
        /// division code is read once from the component in the item's container and shared by
        /// several cases.
        /// </summary>
        private ABStatus GetValueFromItemAct(ITransferItemActivityDoc itemAct, int asmNum) {
            if (asmNum >= itemAct.ItemAssemblies.Items.Count) {
                return ABStatus.NotFound;
            }

            var itemAsm = itemAct.ItemAssemblies.Items[asmNum];
            var div = itemAsm.GetComponent(_trItem.Container).GetDiv();
            var questionID = QuestionID;
            switch (questionID) {
                        case ABID.DIV:
                _answer = div;
                return ABStatus.OK;
                        case ABID.DIV_STRING:
                _answer = DivType.GetDivString(div);
                return ABStatus.OK;
                        case ABID.DIV_STRING_ACT:
                // Division string and activity code are joined directly with no separator.
                _answer = DivType.GetDivString(div) + itemAct.Act;
                return ABStatus.OK;
                        case ABID.CODE:
                string cmp = _translator.CmpCodeToDisplay(div, itemAsm.GetComponent(_trItem.Container).Code, GetNonEnglishBasedPL());
                _answer = cmp;
                return ABStatus.OK;
                        case ABID.DESC:
                string desc = _translator.CmpDescToDisplay(div, itemAsm.GetComponent(_trItem.Container).Code, itemAsm.GetComponent(_trItem.Container).Desc, GetNonEnglishBasedPL());
                _answer = desc;
                return ABStatus.OK;
                        case ABID.UNIT:
                string u = itemAsm.GetComponent(_trItem.Container).Unit;
                u = _translator.UnitCodeToDisplay(u, GetNonEnglishBasedPL());
                _answer = u;
                return ABStatus.OK;
                        case ABID.ITEM_UNIT_COMP_UNIT:
                string itemUn = _trItem.Item.Unit;
                string compUn = itemAsm.GetComponent(_trItem.Container).Unit;
                itemUn = _translator.UnitCodeToDisplay(itemUn, GetNonEnglishBasedPL());
                compUn = _translator.UnitCodeToDisplay(compUn, GetNonEnglishBasedPL());
                // Both units are translated separately and joined with a slash, e.g. display units
                // A and B give "A/B".
                _answer = itemUn + "/" + compUn;
                return ABStatus.OK;
                        case ABID.UNIT_PRICE:
                // Whether a price list has been loaded by an earlier IMAGE query decides which
                // pricing overload runs, so the same question can be computed differently
                // depending on query order.
                if (_pl != null) {
                    _answer = itemAsm.ComputeUnitPrice(_trItem.Container, _pl, _trItem.Item.Homeowner);
                } else {
                    _answer = itemAsm.ComputeUnitPrice(_trItem.Container, _trItem.Item.Homeowner);
                }

                return ABStatus.OK;
                        case ABID.DIRECT:
                _answer = itemAsm.DirectYield;
                return ABStatus.OK;
                        case ABID.SPT_EVENT_CODE:
                // An assembly without a support event answers with an empty string rather than
                // NotFound; the same holds for the description below.
                if (itemAsm.GetSuppEvent(_trItem.Container) == null) {
                    _answer = "";
                } else {
                    string sptCode = _translator.SptCodeToDisplay(div, itemAsm.GetSuppEvent(_trItem.Container).Code, GetNonEnglishBasedPL());
                    _answer = sptCode;
                }

                return ABStatus.OK;
                        case ABID.SPT_EVENT_DESC:
                if (itemAsm.GetSuppEvent(_trItem.Container) == null) {
                    _answer = "";
                } else {
                    string sptDesc;
                    // Labor division "L" uses a separate translator method; both paths pick the
                    // description variant for the estimate's labor efficiency type.
                    if (div == "L") {
                        sptDesc = _translator.SptLaborDescToDisplay(itemAsm.GetSuppEvent(_trItem.Container).Code, itemAsm.GetSuppEvent(_trItem.Container).GetDesc(_labEff), GetNonEnglishBasedPL());
                    } else {
                        sptDesc = _translator.SptDescToDisplay(div, itemAsm.GetSuppEvent(_trItem.Container).Code, itemAsm.GetSuppEvent(_trItem.Container).GetDesc(_labEff), GetNonEnglishBasedPL());
                    }

                    _answer = sptDesc;
                }

                return ABStatus.OK;
                        case ABID.SPT_EVENT_RATE:
                _answer = itemAsm.GetSptRate(_trItem.Container);
                return ABStatus.OK;
                        case ABID.YIELD:
                _answer = itemAsm.ComputeYield(_trItem.Container);
                return ABStatus.OK;
                        case ABID.PRICE_PER_UNIT:
                if (_pl != null) {
                    _answer = itemAsm.ComputePricePerUnit(_trItem.Container, _pl, _trItem.Item.Homeowner);
                } else {
                    _answer = itemAsm.ComputePricePerUnit(_trItem.Container, _trItem.Item.Homeowner);
                }

                return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves an entry of the upgrade or original item list by the index in the filter's
        /// answer. A further filter gives NotHandled, a wildcard gives WildcardNotSupported, and an
        /// index past the end or a null entry gives NotFound.
        /// </summary>
        private ABStatus GetValueFromOrigOrUpgradeItem(ABPair filter, System.Collections.Generic.List<ItemInfo> items) {
            // looking at (ABID.UPGRADED_ITEM), itemNum, ...  or (ABID.UPGRADE_ITEM), itemNum, ...

            var extraFilter = filter.Next;
            if (extraFilter != null) {
                return ABStatus.NotHandled;
            }

            if (filter.Answer.AllAnswers) {
                return ABStatus.WildcardNotSupported;
            }

            var itemIndex = filter.Answer.GetInt();
            if (itemIndex >= items.Count) {
                return ABStatus.NotFound;
            }

            var itemInfo = items[itemIndex];

            if (itemInfo == null) {
                return ABStatus.NotFound;
            }

            var questionID = QuestionID;
            switch (questionID) {
                case ABID.CAT:
                    // A missing category answers null, while a missing description answers an
                    // empty string.
                    _answer = itemInfo.Cat != null ? _translator.CatCodeToDisplay(itemInfo.Cat, GetNonEnglishBasedPL()) : null;
                    return ABStatus.OK;
                case ABID.SEL:
                    _answer = _translator.SelCodeToDisplay(itemInfo.Cat, itemInfo.Sel, GetNonEnglishBasedPL());
                    return ABStatus.OK;
                case ABID.ACT:
                    _answer = _translator.ActCodeToDisplay(itemInfo.Act);
                    return ABStatus.OK;
                case ABID.DESC:
                    var desc = itemInfo.Description;
                    _answer = desc != null ? _translator.ItemDescToDisplay(itemInfo.Cat, itemInfo.Sel, desc, GetNonEnglishBasedPL()) : string.Empty;
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = itemInfo.RCVAsDouble;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Entry point for enumeration. With no further filter, QuestionID selects activities,
        /// upgrade items or original items; with one, the request is passed to
        /// GetNextValueFromItem.
        /// </summary>
        protected override ABStatus GetNextValue(ABPair filter) {
            var result = TopLevelFilterCheck(filter);
            if (result != ABStatus.OK) {
                return result;
            }

            if (filter.AnswerID != 123) {
                return ABStatus.NotHandled;
            }

            var nextFilter = filter.Next;
            if (nextFilter != null) {
                return GetNextValueFromItem(nextFilter);
            }

            switch (QuestionID) {
                case ABID.ACT:
                    return GetNextItemAct();
                case ABID.UPGRADE_ITEM:
                    return GetNextUpgradeItem();
                case ABID.UPGRADED_ITEM:
                    return GetNextUpgradedItem();
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetNextItemAct() {
            // On the first step (ItemNum 0) a new enumerator over the item's activities is
            // created; later steps cast the enumerator saved in _abEnum.LastAnswer, so LastAnswer
            // must still hold it from the previous call.
            var itemActIter = _abEnum.ItemNum == 0 ? _trItem.Item.ItemActivities.Items.GetEnumerator() : (System.Collections.Generic.IEnumerator<Busi.Transfer.ITransferItemActivityDoc>) _abEnum.LastAnswer;

            // Saving the enumerator before MoveNext lets the next call continue from the current
            // position. With two activities, calls return the first code, the second code, then
            // NotFound.
            _abEnum.LastAnswer = itemActIter;
            if (!itemActIter.MoveNext()) {
                return ABStatus.NotFound;
            }
            var itemAct = itemActIter.Current;

            _answer = itemAct.Act;
            return ABStatus.OK;
        }

        /// <summary>
        /// Index-based enumeration: the answer is the current ItemNum itself. With three upgrade
        /// items, ItemNum 0, 1 and 2 answer OK and 3 answers NotFound; the index is later fed back
        /// through an UPGRADE_ITEM filter.
        /// </summary>
        private ABStatus GetNextUpgradeItem() {
            if (_estData == null) {
                return ABStatus.NotHandled;
            }

            var count = UpgradeItemInformation.UpgradeItems.Count;
            int itemNum = _abEnum.ItemNum;
            if (itemNum >= count) {
                return ABStatus.NotFound;
            }
            _answer = itemNum;
            return ABStatus.OK;
        }

        /// <summary>
        /// Same index scheme as GetNextUpgradeItem, bounded by the count of original items.
        /// </summary>
        private ABStatus GetNextUpgradedItem() {
            if (_estData == null) {
                return ABStatus.NotHandled;
            }

            var count = UpgradeItemInformation.OriginalItems.Count;
            int itemNum = _abEnum.ItemNum;
            if (itemNum >= count) {
                return ABStatus.NotFound;
            }

            _answer = itemNum;
            return ABStatus.OK;
        }

        /// <summary>
        /// Only an activity filter with no further filter is accepted; its answer must be a string
        /// activity code.
        /// </summary>
        private ABStatus GetNextValueFromItem(ABPair filter) {
            var questionID = (ABID) filter.Question.QuestionID;

            if (questionID == ABID.ACT)
            {
                // looking at (ABID.ITEM), (ABID.ACT), act, ...act...
                if (!(filter.Answer.Answer is string)) {
                    return ABStatus.InvalidAnswerType;
                }

                var act = filter.Answer.GetString();

                var nextFilter = filter.Next;
                if (nextFilter != null) {
                    return ABStatus.NotHandled;
                }

                return GetNextValueFromItemAct(act);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates assemblies of the named activity by index: ASM_INFO answers ItemNum while it
        /// is below the assembly count and NotFound after that.
        /// </summary>
        private ABStatus GetNextValueFromItemAct(string act) {
            var itemAct = _trItem.Item.ItemActivities.GetByActivity(act);
            if (itemAct == null) {
                return ABStatus.NotFound;
            }

            var questionID = QuestionID;
            switch (questionID) {
                    case ABID.ASM_INFO:
                    {
                        int nextAsmIndex = _abEnum.ItemNum;
                        if (nextAsmIndex >= itemAct.ItemAssemblies.Items.Count) {
                            return ABStatus.NotFound;
                        }

                        _answer = nextAsmIndex;
                        return ABStatus.OK;
                    }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The loaded price list's flag wins; otherwise the estimate's embedded price list decides,
        /// and false is returned without estimate data.
        /// </summary>
        private bool GetNonEnglishBasedPL() {
            if (_pl != null) {
                return _pl.NonEnglishBasedPL;
            }

            return _estData != null && _estData.Estimate.EmbeddedPL.NonEnglishBased;
        }

        /// <summary>
        /// Maps the current question to one amount of an activity; unlisted questions contribute
        /// 0.0, so they never change a sum.
        /// </summary>
        private double GetAmountFromItemActivity(ITransferItemActivityDoc itemAct) {
            switch (QuestionID) {
                case ABID.UNIT_PRICE:
                    return itemAct.GetUnitPrice(true, _trItem.Item.Homeowner, false, _unitPriceDecPlaces);
                case ABID.LAB_BASE:
                    return itemAct.LabBase;
                case ABID.LAB_OVERHEAD:
                    return itemAct.LabMarkup;
                case ABID.LAB_BURDEN:
                    return itemAct.LabBurden;
                case ABID.LAB_NO_BURDEN:
                    return itemAct.GetLabNoBurdenTotal(_trItem.Item.Homeowner);
                case ABID.LABOR:
                    return itemAct.GetLabTotal(_trItem.Item.Homeowner);
                case ABID.CONT_SUPPLY:
                    return itemAct.MatNCS;
                case ABID.NON_CONT_SUPPLY:
                    return itemAct.MatNCS;
                case ABID.MATERIAL:
                    return itemAct.GetMaterialTotal();
                case ABID.EQUIPMENT:
                    return itemAct.Equipment;
                case ABID.MARKET_CONDITIONS:
                    return itemAct.MarketConditions;
                case ABID.SUBTOTAL:
                    return itemAct.GetSubtotal(_trItem.Item.Homeowner);
            }

            return 0.0;
        }

        /// <summary>
        /// Adds the per-activity amount for the current question across all of the item's
        /// activities; an item with no activities totals 0.0.
        /// </summary>
        private double GetItemTotal() {
            double t = 0.0;
            foreach (ITransferItemActivityDoc itemAct in _trItem.Item.ItemActivities.Items) {
                t = t + GetAmountFromItemActivity(itemAct);
            }

            return t;
        }

        /// <summary>
        /// Asks the data provider for the price list document and wraps it; on failure the error
        /// message is discarded and null is returned, which callers treat as not found.
        /// </summary>
        private PriceListBase GetPL(PLKey plKey) {
            string errMsg;
            IPLDoc doc;
            if (!_estData.GetGeneralDataProvider().GetPriceListDoc(plKey, out doc, out errMsg)) {
                return null;
            }

            var pl = new PriceListBase(doc);
            return pl;
        }
    }
}
