using System;
using System.IO;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using ABPair = Core.Sys.ABPair;
using Core.Data;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using ItemTreeDoc = Ixrerio.Data.PLDoc.ItemTreeDoc;

namespace Ixrerio.Rpt.PLAB
{
    /*****************************************************************************
    PLAB:AnswerBase is the derived class for the report Price List Answer Base.
     *****************************************************************************/
    [ClassCertified(NoMonetaryCalculations = false)]
    public class PLAB : AnswerBase
    {
        private readonly PriceList _pl;
        private readonly Settings _settings;

        private List<string> _itemList; // list of item keys in Price List filtered by settings, prepared in getValue alone           
        private List<string> _catItemList; // list of item keys for category selected in filter, prepared in getValue alone           
        private string _catItemListCat; // Code of category for the item key list
        private string[] _catList; // list of category codes in Price List filtered by settings        
        private string[] _labCmpList; // list of labor component codes in Price List filtered by settings        
        private string[] _matCmpList; // list of material component codes in Price List filtered by settings        
        private string[] _equCmpList; // list of equipment component codes in Price List filtered by settings        

        // cache the current item prepared by GetValueFromItemAct, reused by GetValueFromItemActXXX
        // also cache these item activities
        private TransferItemDoc _currentItem;
        private TransferItemActivityDoc _currentItemReplace; // Cached "+" activity for _currentItem
        private TransferItemActivityDoc _currentItemRemove; // Cached "-" activity for _currentItem
        private TransferItemActivityDoc _currentItemReset; // Cached "R" activity for _currentItem
        private Ixrerio.Data.PLDoc.ItemDoc _currentPLItemDoc; // cached item price list data
        private Ixrerio.Data.PLDoc.ComponentDoc _currentCmp; // cache the current component, prepared by GetValueFromComp
        private string _currentCmpKey; // key for the current component 'L000000' = Lab, '000000'= Mat, 'E00000'= Equ, 'I00000'= Inv

        [NotNull] private readonly IXm8State _xm8State;

        /// <summary> Get the Item key list from the price list filtered by the current settings </summary>
        [NotNull]
        private List<string> ItemList
        {
            get
            {
                if (_itemList == null) // if already have list then just return it
                {
                    // A null category setting takes the whole price list; otherwise only the
                    // chosen categories.
                    List<string> itemList = _settings.Categories == null
                                                ? _pl.GetCompleteItemList()
                                                : _pl.GetItemListForCategories(null, _settings.Categories);
                    // sort item list - the default order is db order, so user sort by something other.
                    // adding sorting here that uses resources for translation.
                    _itemList = _xm8State.Translator.GetSortedItemList(itemList);
                }
                return _itemList;
            }
        }

        /// <summary>
        /// A wrapper.
        /// Initializes a new instance of the <see cref="PLAB"/> class.
        /// </summary>
        /// <param name="pl">The Price List doc.</param>
        /// <param name="xm8State">State of the IXRERIO.</param>
        public PLAB(PriceList pl, [NotNull] IXm8State xm8State)
            : this(pl, new Settings(), xm8State)
        {
            // The short constructor defaults the jurisdiction to the price list's primary
            // jurisdiction.
            _settings.Jurisdiction = _pl.PLDoc.Jurisdictions.Primary;
        }

        /// <summary>
        /// The real constructor.
        /// </summary>
        /// <param name="pl">The Price List doc.</param>
        /// <param name="settings">The filter and other settings.</param>
        /// <param name="xm8State">State of the IXRERIO.</param>
        public PLAB(PriceList pl, Settings settings, [NotNull] IXm8State xm8State)
        {
            _pl = pl;
            _settings = settings;
            _xm8State = xm8State;
        }

        /// <summary>Gets the settings.</summary>
        public Settings Settings
        {
            get { return _settings; }
        }

        /// <summary>We override the <see cref="AnswerBase.GetValue"/> base method.</summary>
        protected override ABStatus GetValue([NotNull] ABPair filter)
        {
            ABStatus returnStatus;

            returnStatus = TopLevelFilterCheck(filter);
            if (returnStatus != ABStatus.OK)
                return returnStatus; // bad filter question/answer

            ABID answerId = (ABID)filter.AnswerID;
            if (answerId == ABID.PLAB_PriceList)
                return GetValueFromPriceList(filter);
            
            ABPair nextFilter = filter.Next;
            // Without a second filter pair only counts and settings can be answered; item,
            // category and component details need a key below.
            if (nextFilter == null)
            {
                switch ((ABID)filter.AnswerID)
                {
                    case ABID.PLAB_Settings:
                        return GetValueFromSettings();
                    case ABID.PLAB_Item:
                        return GetValueFromItem(false);
                    case ABID.InvtAB_NegInvtItem:
                        return GetValueFromItem(true);
                    case ABID.PLAB_Category:
                        return GetValueFromCat(); // cat can stand alone as a filter parameter, but we only knows the answer w/o filtering by item
                    case ABID.PLAB_Comp:
                        return GetValueFromComp(nextFilter); // nextFilter is null, only know how many components before filtering
                    default:
                        return ABStatus.NotHandled; // crash if not in Settings or Item or Cat questions
                }
            }

            switch ((ABID)filter.AnswerID) // without any answer now we better get the filtered answers
            {
                case ABID.PLAB_Category:
                    return GetValueFromCat(nextFilter);

                case ABID.PLAB_Comp:
                    return GetValueFromComp(nextFilter);

                case ABID.PLAB_Item:
                    return GetValueFromItem(nextFilter, false);

                case ABID.InvtAB_NegInvtItem:
                    return GetValueFromItem(nextFilter, true);
                
                default:
                    return ABStatus.NotHandled; // crash if not in PriceList or Category or Item or Comp questions
            }
        }

        /// <summary> This GetValue method handles the filters and questions dealing with the settings. </summary>
        private ABStatus GetValueFromSettings()
        {
            switch (QuestionID)
            {
                case ABID.PLAB_TopLvl_CatAll:
                    if (_settings.Categories == null || _settings.Categories.Count == 0)
                        _answer = true;
                    else
                        _answer = false;
                    break;
                case ABID.PLAB_TopLvl_NoDefs:
                    _answer = _settings.NoDefinitions;
                    break;
                case ABID.PLAB_TopLvl_DblSpace:
                    _answer = _settings.DoubleSpaced;
                    break;
                case ABID.PLAB_TopLvl_Cat:
                    if (_settings.Categories == null || _settings.Categories.Count == 0)
                        _answer = String.Empty;
                    else if (_settings.Categories.Count == 1)
                        _answer = _settings.Categories[0];
                    else
                        _answer = "<Mult>";
                    break;
                case ABID.PLAB_TopLvl_Taxables:
                    // The setting stores exclusion, so the answer is its negation.
                    _answer = !_settings.ExcludeTaxes;
                    break;
                case ABID.PLAB_TopLvl_Juris:
                    _answer = _settings.Jurisdiction;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        private ABStatus GetValueFromItem(bool negMktCondOnly)
        {
            // only questions deal with item counts
            switch (QuestionID)
            {
                case ABID.ItemAB_Count:
                    int iCount = 0;
                    // Counting tests every item in the list, so it costs a filter check per item.
                    int length = ItemList.Count;
                    for (int i = 0; i < length; i++)
                    {
                        string itemKey = ItemList[i];
                        if (itemKey != null && IsItemInFilter(itemKey, negMktCondOnly))
                            iCount++;
                    }
                    _answer = iCount;
                    break;

                case ABID.PLAB_ItemsFilteredHasData:
                    _answer = ItemListHasData(negMktCondOnly);
                    break;

                default:
                    return ABStatus.NotHandled; // crash if not count
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItem([NotNull] ABPair filter, bool negMktCondOnly)
        {
            // The all-answers choice is not supported for item filters.
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            ABPair next = null;
            string itemKey = "";
            ABStatus status;
            if ((status = GetItemKey(filter, ref itemKey, ref next)) != ABStatus.OK)
                return status;
            // An empty key or an item that fails to load is a filter error, so later questions
            // never see a stale _currentItem from an earlier key.
            if (String.IsNullOrEmpty(itemKey) || !LoadCurrentItem(itemKey))
                return ABStatus.IncompleteFilter;

            if (next != null)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.ItemAB_Act:
                        return GetValueFromItemAct(next);
                    default:
                        return ABStatus.NotHandled; // crash if not in Item level question
                }
            }
            
            switch (QuestionID)
            {
                case ABID.ItemAB_ItemCode:
                    _answer = _xm8State.Translator.CatCodeToDisplay(_currentItem.Cat);
                    break;
                case ABID.ItemAB_SelCode:
                    _answer = _xm8State.Translator.SelCodeToDisplay(_currentItem.Cat, _currentItem.Sel);
                    break;
                case ABID.ItemActAB_Act:
                    _answer = _xm8State.Translator.ActCodeToDisplay(_currentItem.Act);
                    break;
                case ABID.ItemAB_Desc:
                    _answer = _xm8State.Translator.ItemDescToDisplay(_currentItem.Cat, _currentItem.Sel, _currentItem.Desc);
                    break;
                case ABID.ItemAB_Calc:
                    _answer = _xm8State.Translator.CalcToDisplay(_currentItem.Calc);
                    break;
                case ABID.ItemAB_Unit:
                    string code = _currentItem.Unit;
                    _answer = _xm8State.Translator.UnitCodeToDisplay(code);
                    break;
                case ABID.ItemAB_Price:
                    // The price is rounded to 2 decimals.
                    _answer = _currentItem.GetUnitPrice(_currentItem.Act, 2);
                    break;
                case ABID.ItemAB_Taxables:
                    _answer = _currentItem.Taxable;
                    break;
                case ABID.ItemAB_OP:
                    _answer = _currentItem.OPable;
                    break;
                case ABID.PLAB_HasData:
                    _answer = _currentPLItemDoc != null && IsItemInFilter(_currentPLItemDoc, negMktCondOnly);
                    break;
                case ABID.ItemAB_Graphic:
                    MemoryStream stream;
                    if (!_xm8State.Xm8Tables.Graphics.SelectGraphic(Ixrerio.Interface.ITables.GraphicsInfo.TypeEnum.PriceListItem, _currentItem.DefinitionGraphic, out stream))
                        return ABStatus.IncompleteFilter;
                    _answer = stream;
                    break;
                case ABID.ItemAB_Coverage:
                    _answer = _currentItem.CoverageBaseType;
                    break;
                case ABID.ItemAB_Type:
                    throw new Exception("ITEM_TYPE has been replaced with COVERAGE");
                default:
                    return ABStatus.NotHandled; // crash if not in Item level questions
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Gets the value from item act.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        [MethodCertified(Review = MethodReview.Attention)]
        private ABStatus GetValueFromItemAct([NotNull] ABPair filter)
        {
            // now filter what is in the table
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled; // all answers button on one question is not implemented.

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer;

            string act = filter.Answer.GetString();

            TransferItemActivityDoc itemAct;
            TransferItemActivityDoc itemActSubtracted = null;
            // "&" is a combined activity: the "-" activity supplies the added side and the "+"
            // activity the subtracted side, and answers combine the two.
            bool replaced = act == "&";
            if (replaced)
            {
                itemAct = GetActFromCurrentItem("-");
                itemActSubtracted = GetActFromCurrentItem("+");
            }
            else
                itemAct = GetActFromCurrentItem(act);

            if (replaced)
            {
                // For "&" either half may be missing, but not both; later branches rely on this
                // and fall back to 0.0 or an empty set for the missing half.
                if (itemAct == null && itemActSubtracted == null)
                    return ABStatus.IncompleteFilter;
            }
            else if (itemAct == null)
                return ABStatus.IncompleteFilter;

            ABPair nextFilter = filter.Next;

            ABStatus status;

            if (nextFilter != null)
            {
                // ItemActivity doesn't allow for filtering
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.PLAB_JurIndex:
                        // For "&" the tax is computed once per half and the two are merged with
                        // RemAndReplUnitPrice; a missing half counts as 0.0.
                        if (replaced && QuestionID == ABID.PLAB_TaxOfItemAct)
                        {
                            if (itemAct != null)
                            {
                                status = GetValueFromItemActJur(nextFilter, itemAct);
                                if (status != ABStatus.OK) return status;
                            }
                            else
                                _answer = 0.0;
                            // Only a numeric tax answer can be combined; a string answer such as a
                            // jurisdiction name is returned as it stands.
                            if (_answer is double)
                            {
                                double added = (double) _answer;
                                if (itemActSubtracted != null)
                                {
                                    status = GetValueFromItemActJur(nextFilter, itemActSubtracted);
                                    if (status != ABStatus.OK) return status;
                                }
                                else
                                    _answer = 0.0;
                                double subtracted = (double) _answer;
                                _answer = Ixrerio.Busi.Monetary.Calculate.RemAndReplUnitPrice(added, subtracted);
                            }
                            return ABStatus.OK;
                        }
                        return GetValueFromItemActJur(nextFilter, itemAct);

                    case ABID.PLAB_IAAsm:
                        if (replaced)
                        {
                            TransferItemAssembliesDoc itemAssemblies = GetNewItemAssembliesDoc();
                            if (itemAct != null)
                            {
                                itemAssemblies.Assign(itemAct.ItemAssemblies);
                                if (itemActSubtracted != null)
                                    itemAssemblies.Add(itemActSubtracted.ItemAssemblies);
                            }
                            else
                                itemAssemblies.Assign(itemActSubtracted.ItemAssemblies);
                            return GetValueFromItemActAsm(nextFilter, itemAssemblies);
                        }
                        else
                            return GetValueFromItemActAsm(nextFilter, itemAct.ItemAssemblies);

                    case ABID.PLAB_CmpDiv:
                        if (replaced)
                        {
                            // With all divisions selected, the total for "&" comes straight from
                            // the item's unit price instead of adding up the per-division parts.
                            if (nextFilter.Answer.AllAnswers && QuestionID == ABID.PLAB_TotalsEffInst)
                            {
                                _answer = _currentItem.GetUnitPrice("&", 2);
                                return ABStatus.OK;
                            }
                            double addedTotal = 0.0;
                            if (itemAct != null)
                            {
                                status = GetValueFromItemActDiv(nextFilter, itemAct);
                                if (status != ABStatus.OK) return status;
                                addedTotal = (double) _answer;
                            }
                            if (itemActSubtracted != null)
                            {
                                status = GetValueFromItemActDiv(nextFilter, itemActSubtracted);
                                if (status != ABStatus.OK) return status;
                                // The subtracted total is merged only when numeric; otherwise the
                                // added total is returned alone.
                                if (_answer is double)
                                {
                                    double subtractedTotal = (double) _answer;
                                    addedTotal = Ixrerio.Busi.Monetary.Calculate.RemAndReplUnitPrice(addedTotal, subtractedTotal);
                                }
                            }
                            _answer = addedTotal;
                            return ABStatus.OK;
                        }
                        else
                            return GetValueFromItemActDiv(nextFilter, itemAct);

                    default:
                        return ABStatus.NotHandled;
                }
            }

            // we return answers for item/item act or we filter on component/mark cond/ item act details below
            switch (QuestionID)
            {
                case ABID.ItemActAB_Act:
                    _answer = _xm8State.Translator.ActCodeToDisplay(replaced ? "&" : itemAct.Act);
                    break;
                case ABID.ItemAB_ItemCode:
                    _answer = _xm8State.Translator.CatCodeToDisplay(_currentItem.Cat);
                    break;
                case ABID.ItemAB_SelCode:
                    _answer = _xm8State.Translator.SelCodeToDisplay(_currentItem.Cat, _currentItem.Sel);
                    break;
                case ABID.ItemAB_Desc:
                    _answer = _xm8State.Translator.ItemDescToDisplay(_currentItem.Cat, _currentItem.Sel, _currentItem.Desc);
                    break;
                case ABID.ItemAB_Calc:
                    _answer = _xm8State.Translator.CalcToDisplay(_currentItem.Calc);
                    break;
                case ABID.ItemAB_Unit:
                    string code = _currentItem.Unit;
                    _answer = _xm8State.Translator.UnitCodeToDisplay(code);
                    break;
                case ABID.ItemAB_Price:
                case ABID.PLAB_TotalsTaxesIncl:
                    // taxes are only calculated when they are not excluded by the settings
                    double taxes = 0.0;
                    string priceAct = replaced ? "&" : itemAct.Act;
                    Ixrerio.Data.PLDoc.JurisdictionDoc jurisDoc;
                    // Tax is added only when taxes are not excluded, a jurisdiction is set and
                    // found, and it has a sales tax list; otherwise taxes stay 0.0 and the price
                    // is untaxed.
                    if (!_settings.ExcludeTaxes &&
                        !String.IsNullOrEmpty(_settings.Jurisdiction) && _pl.PLDoc.Jurisdictions.Get(_settings.Jurisdiction, out jurisDoc) && jurisDoc.SalesTaxes != null)
                    {
                        ExtendedPriceData extPrice = null;
                        // The tax is computed for the act text from the filter, which is "&" for
                        // the combined activity, while the price uses priceAct.
                        if (GetItemActExtPrice(filter.Answer.GetString(), jurisDoc.SalesTaxes, ref extPrice))
                            taxes = SysMath.Round(extPrice.GetTax(), 2);
                    }
                    if (QuestionID == ABID.PLAB_TotalsTaxesIncl)
                        _answer = taxes;
                    else
                        _answer = _currentItem.GetUnitPrice(priceAct, 2) + taxes;
                    break;
                case ABID.ItemActAB_Asms:
                    if (replaced)
                    {
                        if (itemAct == null)
                            _answer = itemActSubtracted.ItemAssemblies.Count;
                        else
                        {
                            TransferItemAssembliesDoc itemAssemblies = GetNewItemAssembliesDoc();
                            itemAssemblies.Assign(itemAct.ItemAssemblies);
                            if (itemActSubtracted != null)
                                itemAssemblies.Add(itemActSubtracted.ItemAssemblies);
                            _answer = itemAssemblies.Count;
                        }
                    }
                    else
                        _answer = itemAct.ItemAssemblies.Count;
                    break;
                case ABID.PLAB_DefEffInstallation:
                    _answer = replaced
                        ? _currentItem.GetItemDefinition(_xm8State.Translator)
                        : _currentItem.GetFullDefinition(itemAct, _xm8State.Translator, !_settings.NoDefinitions);
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in item activity level questions (or in case finding item act with E/I didn't work
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemActJur([NotNull] ABPair filter, TransferItemActivityDoc itemAct)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled; // all answers button on one question is not implemented.

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer;

            var juris = filter.Answer.GetString();
            Ixrerio.Data.PLDoc.JurisdictionDoc jurisDoc;
            if (!_pl.PLDoc.Jurisdictions.Get(juris, out jurisDoc))
                return ABStatus.IncompleteFilter;

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
                return ABStatus.NotHandled; // no filtering available on these tax questions

            switch (QuestionID)
            {
                case ABID.PLAB_Juris:
                    _answer = juris;
                    break;
                case ABID.PLAB_TaxOfItemAct:
                    if (_settings.ExcludeTaxes || itemAct == null || jurisDoc.SalesTaxes == null)
                    {
                        _answer = 0.0;
                        break;
                    }
                    ExtendedPriceData extPrice = null;
                    if (GetItemActExtPrice(itemAct.Act, jurisDoc.SalesTaxes, ref extPrice))
                        _answer = SysMath.Round(extPrice.GetTax(), 2);
                    else
                        return ABStatus.IncompleteFilter;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in tax questions
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemActAsm([NotNull] ABPair filter, [NotNull] TransferItemAssembliesDoc asms)
        {
            TransferItemAssemblyDoc asm;
            if (filter.Answer.AllAnswers) // all answers button is not really implemented yet.
                return ABStatus.NotHandled;

            int nth = 0;
            string divCode = null;
            if (filter.Answer.Answer is string)
            {
                divCode = filter.Answer.GetString();
            }
            else
            {
                nth = filter.Answer.GetInt();
            }

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
                return ABStatus.NotHandled; // no next filter available at assembly

            // run through list and pick out nth assembly - if invalid then skip it and report error
            bool found = false;
            int i = 0;
            if (asms.GetFirst(out asm))
            {
                do
                {
                    if (divCode == null)
                    {
                        if (i == nth)
                        {
                            found = true;
                            break;  // Found at nth Assembly
                        }
                        i++;
                    }
                    else
                    {
                        // A string answer names the assembly by division letter followed by
                        // component code, for example "L" plus the labor code; otherwise the
                        // answer is a zero-based position.
                        if (divCode[0] == asm.Component.Div[0] && divCode.Substring(1) == asm.Component.Code)
                        {
                            found = true;
                            break;  // Found the specified div/cmp Assembly
                        }
                    }
                } while (asms.GetNext(ref asm));
            }

            // On a miss, asm holds whatever GetNext left, so it must not be read; the early return
            // protects that.
            if (!found)
                return ABStatus.IncompleteFilter;

            TransferComponentDoc xferCmp = asm.Component;
            TransferSupportingEventDoc spt = asm.SuppEvent;

            switch (QuestionID)
            {
                case ABID.PLAB_CmpCode:
                    string cmpCode = _xm8State.Translator.CmpCodeToDisplay(xferCmp.Div, xferCmp.Code);
                    _answer = cmpCode;
                    break;
                case ABID.PLAB_CmpDesc:
                    string cmpDesc = _xm8State.Translator.CmpDescToDisplay(xferCmp.Div, xferCmp.Code, xferCmp.Desc);
                    _answer = cmpDesc;
                    break;
                case ABID.PLAB_CmpUnit:
                    string cmpUnit = xferCmp.Unit;
                    cmpUnit = _xm8State.Translator.UnitCodeToDisplay(cmpUnit);
                    _answer = cmpUnit;
                    break;
                case ABID.Price_CalcUnitPrice:
                    // Validation is not enforced here, so a component error does not block the
                    // price.
                    _answer = asm.ComputeUnitPrice(_pl, false); // no enforcement of validation because an error is not causing this costs
                    break;
                case ABID.Price_PricePerUnit:
                    _answer = asm.ComputePricePerUnit(_pl, false);
                    break;
                case ABID.PLAB_CmpDiv:
                    _answer = xferCmp.Div;
                    break;
                case ABID.PLAB_CmpDivDesc:
                    _answer = Core.Data.DivType.GetDivString(xferCmp.Div);
                    break;
                case ABID.PLAB_AsmSupp: // Supporting Doc
                    if (spt == null)
                        _answer = String.Empty;
                    else
                    {
                        string sptCode = _xm8State.Translator.SptCodeToDisplay(xferCmp.Div, spt.Code);
                        _answer = sptCode;
                    }
                    break;
                case ABID.LaborAB_Desc:
                    if (spt == null)
                        _answer = String.Empty;
                    else
                    {
                        string sptDesc;
                        // Labor support descriptions depend on the price list's labor efficiency
                        // type; other divisions describe from the component itself.
                        if (xferCmp.Div == "L")
                            sptDesc = _xm8State.Translator.SptLaborDescToDisplay(spt.Code, spt.GetDesc(_pl.PLDoc.LaborEfficienciesType));
                        else
                            sptDesc = _xm8State.Translator.SptDescToDisplay(xferCmp.Div, spt.Code, spt.GetDesc(xferCmp));
                        _answer = sptDesc;
                    }
                    break;
                case ABID.PLAB_CmpRate:
                    if (spt == null)
                        _answer = 0.0;
                    else
                        _answer = asm.GetSptRate();
                    break;
                case ABID.PLAB_DirectYield:
                    _answer = asm.DirectYield;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in item assembly level questions
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemActDiv([NotNull] ABPair filter, [NotNull] TransferItemActivityDoc itemAct)
        {
            if (QuestionID == ABID.PLAB_TotalsEffInst)
            {
                if (filter.Answer.AllAnswers)
                {
                    _answer = itemAct.GetUnitPrice(true, false, false, 2);
                    return ABStatus.OK;
                }
                // An AnswerID of 0 means no division was chosen, which is an answer error and not
                // an unknown question.
                if (filter.AnswerID == 0)
                    return ABStatus.InvalidAnswer;

                ABPair nextFilter = filter.Next;
                switch ((ABID)filter.AnswerID)
                {
                    case ABID.PLAB_Lab:
                        if (nextFilter == null || nextFilter.Answer.AllAnswers)
                        {
                            _answer = itemAct.GetLabTotal(false);
                            return ABStatus.OK;
                        }
                        else if ((ABID)nextFilter.Question.QuestionID == ABID.Price_LabPartSheet)
                        {
                            if (nextFilter.AnswerID == 0)
                                return ABStatus.InvalidAnswer;
                            switch ((ABID) nextFilter.AnswerID)
                            {
                                case ABID.LaborAB_Base:
                                    _answer = itemAct.LabBase;
                                    break;
                                case ABID.LaborAB_Bdn:
                                    _answer = itemAct.LabBurden;
                                    break;
                                case ABID.LaborAB_Mrk:
                                    _answer = itemAct.LabMarkup;
                                    break;
                                case ABID.Price_TotLABNoBdn:
                                    _answer = itemAct.GetLabNoBurdenTotal(false);
                                    break;
                                default:
                                    return ABStatus.NotHandled; // crash if not in Price_LabPartSheet filter questions
                            }
                            break;
                        }
                        return ABStatus.NotHandled; // crash if if Price_LM is passed something unexpected

                    case ABID.PLAB_Mat:
                        if (nextFilter == null || nextFilter.Answer.AllAnswers)
                        {
                            _answer = itemAct.MatTotal;
                            return ABStatus.OK;
                        }
                        else
                        {
                            if ((ABID)nextFilter.Question.QuestionID == ABID.PLAB_MatType)
                            {
                                if (nextFilter.AnswerID == 0)
                                    return ABStatus.InvalidAnswer;
                                switch ((ABID) nextFilter.AnswerID)
                                {
                                    case ABID.PLAB_MatCS:
                                        _answer = itemAct.MatCS;
                                        break;
                                    case ABID.PLAB_MatNCS:
                                        _answer = itemAct.MatNCS;
                                        break;
                                    default:
                                        return ABStatus.NotHandled; // crash if not in Price_LM filter questions
                                }
                                break;
                            }
                        }
                        return ABStatus.NotHandled; // crash if Price_LM is passed something unexpected

                    case ABID.PLAB_Equ:
                        _answer = itemAct.Equipment; // we validate at the Mode level
                        break;
                    case ABID.PLAB_MarkCond:
                        _answer = itemAct.MarketConditions;
                        break;
                    default:
                        return ABStatus.NotHandled; // crash if Price_EIM is passed something unexpected
                }

                return ABStatus.OK;
            }

            return ABStatus.NotHandled; // crash if not total effective installation
        }

        /// <summary> This GetValue method handles the filters and questions dealing with categories. </summary>
        private ABStatus GetValueFromCat()
        {
            int iCount;
            switch (QuestionID)
            {
                case ABID.PLAB_CatCount:
                case ABID.PLAB_ItemsFilteredHasData:
                    iCount = 0;
                    var catList = _pl.PLDoc.Categories;
                    Ixrerio.Data.PLDoc.CategoryDoc cat;
                    if (catList.GetFirst(out cat))
                    {
                        do
                        {
                            if (IsCatInFilter(cat.Code))
                            {
                                iCount++;
                                if (QuestionID == ABID.PLAB_ItemsFilteredHasData)
                                {
                                    _answer = true; // no need to loop through all cats and items
                                    return ABStatus.OK;
                                }
                            }
                        } while (catList.GetNext(ref cat));
                    }
                    // The has-data question stops at the first match, so reaching here means
                    // false; the count question gets the full count.
                    _answer = QuestionID == ABID.PLAB_ItemsFilteredHasData ? false : (object) iCount;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not catCount
            }

            return ABStatus.OK;
        }

        /// <summary> This get value method gets the answer for cat level questions. </summary>
        private ABStatus GetValueFromCat([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer;

            if ((ABID)filter.Question.QuestionID != ABID.PLAB_Category)
                return ABStatus.NotHandled; // crash if not top cat question

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
            {
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.PLAB_Item:
                        return GetValueFromItem(nextFilter, false);
                    default:
                        return ABStatus.NotHandled; // crash if not in Cat level questions
                }
            }

            string catCode = filter.Answer.GetString();
            Ixrerio.Data.PLDoc.CategoriesDoc catList;
            Ixrerio.Data.PLDoc.CategoryDoc cat;
            catList = _pl.PLDoc.Categories;
            if (!catList.Get(catCode, out cat))
                return ABStatus.IncompleteFilter; // bad cat

            switch (QuestionID)
            {
                case ABID.PLAB_HasData:
                    _answer = IsCatInFilter(cat.Code);
                    break;
                case ABID.PLAB_CatCode:
                    string catValue = _xm8State.Translator.CatCodeToDisplay(cat.Code);
                    _answer = catValue;
                    break;
                case ABID.PLAB_CatDesc:
                    string catDesc = _xm8State.Translator.CatDescToDisplay(cat.Code, cat.Desc);
                    _answer = catDesc;
                    break;
                case ABID.PLAB_ItemsFilteredHasData:
                    FillCatItemList(cat.Code);
                    _answer = CatItemListHasData();
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in Cat level questions
            }

            return ABStatus.OK;
        }

        /// <summary> This get value method gets the answer for component level questions. </summary>
        private ABStatus GetValueFromComp([CanBeNull] ABPair filter)
        {
            if (filter == null)
            {
                if (QuestionID == ABID.PLAB_CompCount)
                {
                    var cmpList = _pl.PLDoc.Components;
                    // This count covers labor, material and equipment only.
                    _answer = cmpList.LaborComponents.Count + cmpList.MaterialComponents.Count + cmpList.EquipmentComponents.Count;
                }
                else
                    return ABStatus.NotHandled; // crash if not compCount
            }
            else
            {
                switch ((ABID)filter.Question.QuestionID)
                {
                    case ABID.PLAB_Comp:
                        return GetValueFromCompComp(filter);
                    case ABID.PLAB_CmpDiv:
                        return GetValueFromCompDiv(filter);
                    default:
                        return ABStatus.NotHandled; // crash if not a known filter/question
                }
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromCompDiv([NotNull] ABPair filter)
        {
            ABPair nextFilter = filter.Next;
            if (nextFilter == null)
            {
                if (QuestionID == ABID.PLAB_CompCount)
                {
                    var cmpList = _pl.PLDoc.Components;
                    if (filter.Answer.AllAnswers)
                    {
                        _answer = cmpList.LaborComponents.Count + cmpList.MaterialComponents.Count + cmpList.EquipmentComponents.Count;
                    }
                    else
                    {
                        string div = filter.Answer.GetString();
                        switch (div)
                        {
                            case "L":
                                _answer = cmpList.LaborComponents.Count;
                                break;
                            case "M":
                                _answer = cmpList.MaterialComponents.Count;
                                break;
                            case "E":
                                _answer = cmpList.EquipmentComponents.Count;
                                break;
                            default:
                                return ABStatus.NotHandled; // invalid component division
                        }
                    }
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled; // bad component question
            }
            // now filter with Comp filter
            if ((ABID)nextFilter.Question.QuestionID == ABID.PLAB_Comp)
                return GetValueFromCompComp(nextFilter);
            return ABStatus.NotHandled; // crash if not a component question
        }

        private ABStatus GetValueFromCompComp([NotNull] ABPair filter)
        {
            Ixrerio.Data.PLDoc.LaborComponentDoc lc;
            Ixrerio.Data.PLDoc.MaterialComponentDoc mc;
            Ixrerio.Data.PLDoc.EquipmentComponentDoc ec;
            if ((ABID)filter.Question.QuestionID != ABID.PLAB_Comp)
                return ABStatus.NotHandled; // crash not a component question
            if (filter.Answer.AllAnswers)
                // all answers button is not really implemented yet.  what does it give the component answer base?
                return ABStatus.NotHandled;
            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer; // for now component we only set strings

            string key = filter.Answer.GetString();
            // The key is the division letter followed by the component code; any letter other than
            // "L" or "M" is looked up as equipment.
            string div = key.Substring(0, 1);
            string code = key.Substring(1);
            // The component is reloaded only when the key changes, so repeated questions about one
            // component reuse the loaded doc.
            if (_currentCmp == null || key != _currentCmpKey)
            {
                // try to initialize answer base for this component, and if we cant find the code,
                // then report a filter error
                if (div == "L")
                {
                    if (!_pl.GetLaborComponent(code, out lc))
                        return ABStatus.IncompleteFilter;
                    _currentCmp = lc;
                }
                else if (div == "M")
                {
                    if (!_pl.GetMaterialComponent(code, out mc))
                        return ABStatus.IncompleteFilter;
                    _currentCmp = mc;
                }
                else
                {
                    if (!_pl.GetEquipmentComponent(code, out ec))
                        return ABStatus.IncompleteFilter;
                    _currentCmp = ec;
                }
                _currentCmpKey = key;
            }

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
            {
                // only labor filters below
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.PLAB_Labor:
                        return GetValueFromCompLabor(nextFilter);
                    default:
                        return ABStatus.NotHandled; // crash if not component level question
                }
            }

            string cmpCode;
            string cmpUnit;
            string cmpDesc;
            switch (QuestionID)
            {
                case ABID.PLAB_CmpCode:
                    cmpCode = _xm8State.Translator.CmpCodeToDisplay(div, code);
                    _answer = cmpCode;
                    break;
                case ABID.PLAB_CmpDiv:
                    _answer = div;
                    break;
                case ABID.PLAB_CmpDesc:
                    cmpDesc = _xm8State.Translator.CmpDescToDisplay(div, code, _currentCmp.Desc);
                    _answer = cmpDesc;
                    break;
                case ABID.PLAB_CmpUnit:
                    cmpUnit = "";
                    if (div == "L")
                        cmpUnit = ((Ixrerio.Data.PLDoc.LaborComponentDoc)_currentCmp).Unit;
                    else if (div == "M")
                        cmpUnit = ((Ixrerio.Data.PLDoc.MaterialComponentDoc)_currentCmp).Unit;
                    else if (div == "E")
                        cmpUnit = ((Ixrerio.Data.PLDoc.EquipmentComponentDoc)_currentCmp).Unit;
                    cmpUnit = _xm8State.Translator.UnitCodeToDisplay(cmpUnit);
                    _answer = cmpUnit;
                    break;
                case ABID.Price_UnitPrice_CL:
                    if (div == "L")
                    {
                        lc = (Ixrerio.Data.PLDoc.LaborComponentDoc)_currentCmp;
                        _answer = Ixrerio.Busi.Monetary.Calculate.Lab(lc.LabBase, _pl.GetLaborBurden(lc), lc.LabMarkup);
                    }
                    else if (div == "M")
                    {
                        mc = (Ixrerio.Data.PLDoc.MaterialComponentDoc)_currentCmp;
                        _answer = mc.UnitPrice;
                    }
                    else if (div == "E")
                    {
                        ec = (Ixrerio.Data.PLDoc.EquipmentComponentDoc)_currentCmp;
                        _answer = ec.UnitPrice;
                    }
                    break;
                case ABID.Price_UnitPrice_Crew:
                    if (div != "L")
                        return ABStatus.IncompleteFilter;
                    _answer = ((Ixrerio.Data.PLDoc.LaborComponentDoc)_currentCmp).BSCQty;
                    break;
                case ABID.Price_UnitPrice_Pieces:
                    if (div != "L")
                        return ABStatus.IncompleteFilter;
                    cmpDesc = ((Ixrerio.Data.PLDoc.LaborComponentDoc)_currentCmp).BSCDesc;
                    cmpDesc = _xm8State.Translator.CmpBSCDescToDisplay(code, cmpDesc);
                    _answer = cmpDesc;
                    break;

                case ABID.Price_UnitCost_CL:
                    if (div == "L")
                    {
                        lc = (Ixrerio.Data.PLDoc.LaborComponentDoc)_currentCmp;
                        // Unit cost is the crew quantity times the labor unit price, which is base
                        // plus burden plus markup as combined by Calculate.Lab.
                        _answer = lc.BSCQty * Ixrerio.Busi.Monetary.Calculate.Lab(lc.LabBase, _pl.GetLaborBurden(lc), lc.LabMarkup);
                    }
                    else
                    {
                        return ABStatus.IncompleteFilter;
                    }
                    break;

                default:
                    return ABStatus.NotHandled; // crash if not component level question
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromCompLabor([NotNull] ABPair filter)
        {
            // Labor sub-questions apply only when the loaded component is a labor component.
            if (!(_currentCmp is Ixrerio.Data.PLDoc.LaborComponentDoc))
                return ABStatus.NotHandled;
            Ixrerio.Data.PLDoc.LaborComponentDoc lc = (Ixrerio.Data.PLDoc.LaborComponentDoc)_currentCmp;

            if (filter.Answer.AllAnswers)
            {
                // all answers button is not really implemented yet.  what does it give the component answer base?
                _answer = Ixrerio.Busi.Monetary.Calculate.Lab(lc.LabBase, _pl.GetLaborBurden(lc), lc.LabMarkup);
                return ABStatus.OK;
            }

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
                return ABStatus.NotHandled; // no deeper filters for this question.

            if (QuestionID != ABID.PLAB_TotalsEffInst)
                return ABStatus.NotHandled;

            if (filter.AnswerID == 0)
                return ABStatus.InvalidAnswer;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.LaborAB_Base: // LABR
                    _answer = lc.LabBase;
                    break;
                case ABID.LaborAB_Bdn: // BURDEN
                    _answer = _pl.GetLaborBurden(lc);
                    break;
                case ABID.LaborAB_Mrk: // MARKUP
                    _answer = lc.LabMarkup;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if no part sheets that we know of
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// This get value method gets the answer for price list level questions and handle component
        /// and category level technically required for these answers.
        /// </summary>
        private ABStatus GetValueFromPriceList([NotNull] ABPair filter)
        {
            Ixrerio.Data.CompanyHeaderDoc compHeaderDoc; // declare it here because jamming it into wrong scope causes flow analysis to fail below            

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
            {
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.PLAB_JurIndex:
                        return GetValueFromJuris(nextFilter);
                    case ABID.PLAB_LabBrdTax:
                        return GetValueFromLabBrdTax(nextFilter);
                    case ABID.PLAB_WrkCmpTax:
                        return GetValueFromWrkCompTax(nextFilter);
                    case ABID.PLAB_FBTax:
                        return GetValueFromFringeBenTax(nextFilter);
                    case ABID.PLAB_GnrlLbltyTax:
                        return GetValueFromGeneralLiabilityTax(nextFilter);
                    default:
                        return ABStatus.NotHandled; // crash if not in PriceList taxes
                }
            }

            string compHeaderID;
            Ixrerio.Interface.ITables.ICompanyHeader compHeaderTable;
            switch (QuestionID)
            {
                case ABID.PLAB_Name: // price list name
                    _answer = _pl.PLDoc.PLInfo.Name;
                    break;
                case ABID.PLAB_Private:
                    // A price list counts as private when either it is protected from changes or
                    // it uses that pricing flag.
                    _answer = _pl.PLDoc.PLInfo.ProtectModify | _pl.PLDoc.PLInfo.FendanexPricing;
                    break;
                case ABID.DOC_NOTE: // PL_NOTE is the same as DOC_NOTE so both cases cant be here!
                    _answer = _pl.PLDoc.PLInfo.Note;
                    break;
                case ABID.DOC_DESC: // PL_DESC is the same as DOC_DESC so both cases cant be here!
                    _answer = _pl.PLDoc.PLInfo.Desc;
                    break;
                case ABID.DocAB_Modified: // not req but array mode
                    _answer = _pl.PLDoc.PLInfo.Modified;
                    break;
                case ABID.DocAB_Created: // not req but array mode
                    _answer = _pl.PLDoc.PLInfo.Created;
                    break;
                case ABID.PLAB_Comp2: // taken from ProjectDefaults
                case ABID.PLAB_Comp3:
                case ABID.PLAB_CompLogo:
                    compHeaderID = _xm8State.ProjDefaults.CompanyHeader;

                    // look up the company header if still there
                    if (compHeaderID.Length > 0)
                    {
                        compHeaderTable = _xm8State.Xm8Tables.CompanyHeader;
                        if (compHeaderTable.Get(compHeaderTable.Profile, compHeaderID, out compHeaderDoc))
                        {
                            if (QuestionID == ABID.PLAB_Comp2)
                                _answer = compHeaderDoc.Name;
                            else if (QuestionID == ABID.PLAB_Comp3)
                                _answer = compHeaderDoc.Info;
                            else
                                _answer = compHeaderDoc.Image;
                            break;
                        }
                    }
                    return ABStatus.IncompleteFilter;
                case ABID.PLAB_LaborEff: // Labor Efficiency
                    _answer = _pl.PLDoc.PLInfo.Name + ", "
                              + LaborEfficiencies.GetLabelText(_pl.PLDoc.LaborEfficienciesType, true, _xm8State);
                    break;
                case ABID.PLAB_LaborEffName: // Labor Efficiency name
                    _answer = LaborEfficiencies.GetLabelText(_pl.PLDoc.LaborEfficienciesType, false, _xm8State);
                    break;
                case ABID.PLAB_LaborEffNameOnly: // Labor Efficiency full name
                    _answer = LaborEfficiencies.GetLabelText(_pl.PLDoc.LaborEfficienciesType, true, _xm8State);
                    break;
                case ABID.PLAB_CopyrightDate: // copyright text for the year the price list was created
                    _answer = RS.PL_COPYRIGHT(_pl.PLDoc.PLInfo.Created.Year);
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in PriceList answer
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// This get value method gets handles the filters and questions at state sales tax list level.
        /// </summary>
        private ABStatus GetValueFromJuris([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer; // for now we expect juris names from filter to be strings
            var juris = filter.Answer.GetString();

            ABPair nextFilter = filter.Next;
            Ixrerio.Data.PLDoc.JurisdictionDoc jurisDoc;
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.PLAB_Juris:
                        _answer = juris; // is same as filter
                        break;
                    case ABID.PLAB_JurCount:
                        if (!_pl.PLDoc.Jurisdictions.Get(juris, out jurisDoc))
                            return ABStatus.IncompleteFilter; // crash if not in Price List juris count
                        _answer = jurisDoc.SalesTaxes.Count;
                        break;
                    default:
                        return ABStatus.NotHandled; // crash if question not known to juris level
                }
            }
            else
            {
                // length the filter down to tax level questions
                if ((ABID)nextFilter.Question.QuestionID == ABID.PLAB_STaxIndex
                    && _pl.PLDoc.Jurisdictions.Get(juris, out jurisDoc) && jurisDoc != null)
                    return GetValueFromSalesTax(nextFilter, jurisDoc);
                return ABStatus.NotHandled; // crash if filter not known
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromSalesTax([NotNull] ABPair filter, [NotNull] Ixrerio.Data.PLDoc.JurisdictionDoc jurisDoc)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next != null)
                return ABStatus.NotHandled; // no more filters to lengthen

            var index = filter.Answer.GetInt();
            var taxes = jurisDoc.SalesTaxes;
            // The filter answer is a 1-based sales tax index, so index 1 reads SalesTaxes[0];
            // GetNextValueFromJuris hands out ItemNum + 1 to match.
            var tax = taxes[index - 1];

            if (tax == null)
                return ABStatus.IncompleteFilter;

            switch (QuestionID)
            {
                case ABID.PLAB_Juris:
                    string type = _xm8State.Translator.SalesTaxDescToDisplay(tax.Type);
                    _answer = type;
                    break;
                case ABID.IMA_Type:
                    string baseCode = _xm8State.Translator.SalesTaxBaseToDisplay(tax.Base);
                    _answer = baseCode;
                    break;
                case ABID.PLAB_BurdenRate:
                    _answer = tax.Rate;
                    break;
                case ABID.PLAB_TaxDiv:
                    // Each of these two answers is true only for its own tax markup option, so
                    // both can be false.
                    _answer = tax.TaxOP == Ixrerio.Data.ProjPLShared.SalesTaxDoc.TaxOPType.TaxOnOP;
                    break;
                case ABID.PLAB_TaxMarketCond:
                    _answer = tax.TaxOP == Ixrerio.Data.ProjPLShared.SalesTaxDoc.TaxOPType.OPOnTax;
                    break;
                case ABID.PLAB_TaxResult:
                    _answer = tax.Result;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in Sales Taxes questions
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromLabBrdTax([NotNull] ABPair filter)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled; // no more deep filters

            if (filter.Answer.AllAnswers)
            {
                if (QuestionID == ABID.PLAB_BurdenRate)
                {
                    // The sum of all burden taxes answers the all-answers case.
                    _answer = _pl.BurdenTaxAccum; // Note: calculate lazily from sum of burden taxes
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled; // crash if not in Burden Taxes count
            }

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer; // for now we expect burden taxes types from filter to be strings
            var type = filter.Answer.GetString();

            switch (QuestionID)
            {
                case ABID.PLAB_Juris:
                    string taxType = _xm8State.Translator.BurdenTaxDescToDisplay(type);
                    _answer = taxType;
                    break;
                case ABID.PLAB_BurdenRate:
                    Ixrerio.Data.PLDoc.BurdenTaxDoc burdenTax;
                    Ixrerio.Data.PLDoc.BurdenTaxesDoc burdenTaxes = _pl.PLDoc.BurdenTaxes;
                    if (!burdenTaxes.Get(type, out burdenTax))
                        return ABStatus.IncompleteFilter;
                    _answer = burdenTax.Rate;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in Burden Taxes description
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromWrkCompTax([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next != null)
                return ABStatus.NotHandled; // no more deep filters

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer; // for now we expect wc types from filter to be strings
            var type = filter.Answer.GetString();

            switch (QuestionID)
            {
                case ABID.PLAB_Juris:
                    string desc = _xm8State.Translator.CmpCodeToDisplay("L", type);
                    _answer = desc;
                    break;
                case ABID.PLAB_BurdenRate:
                case ABID.PLAB_WCIsPercent:
                case ABID.PLAB_WCIsAmount:
                    Ixrerio.Data.PLDoc.LaborComponentDoc labor;
                    if (!_pl.GetLaborComponent(type, out labor)) // use for custom component types too
                        return ABStatus.IncompleteFilter; // crash if unexpect type
                    if (QuestionID == ABID.PLAB_BurdenRate)
                        _answer = labor.WorkersCompAmount;
                    else if (QuestionID == ABID.PLAB_WCIsAmount)
                        _answer = (int)labor.WorkersCompType;
                    else
                        _answer = labor.WorkersCompType == Ixrerio.Data.WorkersCompType.Percent;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in taxes
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromFringeBenTax([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next != null)
                return ABStatus.NotHandled; // no more deep filters

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer; // for now we expect wc types from filter to be strings
            var type = filter.Answer.GetString();

            switch (QuestionID)
            {
                case ABID.PLAB_Juris:
                    string desc = _xm8State.Translator.CmpCodeToDisplay("L", type);
                    _answer = desc;
                    break;
                case ABID.PLAB_BurdenRate:
                case ABID.PLAB_IsAmount:
                    Ixrerio.Data.PLDoc.LaborComponentDoc lc;
                    if (!_pl.GetLaborComponent(type, out lc)) // use for custom component types too
                        return ABStatus.IncompleteFilter; // crash if unexpect type
                    // The rate question returns the percent and the amount question the fixed
                    // amount.
                    _answer = QuestionID == ABID.PLAB_BurdenRate ? lc.FringeBenefitsPercent : lc.FringeBenefitsAmount;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in taxes
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromGeneralLiabilityTax([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next != null)
                return ABStatus.NotHandled; // no more deep filters

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswer; // for now we expect wc types from filter to be strings
            var type = filter.Answer.GetString();

            switch (QuestionID)
            {
                case ABID.PLAB_Juris:
                    string desc = _xm8State.Translator.CmpCodeToDisplay("L", type);
                    _answer = desc;
                    break;
                case ABID.PLAB_BurdenRate:
                    Ixrerio.Data.PLDoc.LaborComponentDoc lc;
                    if (!_pl.GetLaborComponent(type, out lc)) // use for custom component types too
                        return ABStatus.IncompleteFilter; // crash if unexpect type
                    _answer = lc.GeneralLiabilityPercent;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in taxes
            }

            return ABStatus.OK;
        }

        #region Get Next Value methods

        /// <summary>
        /// We override the <see cref="AnswerBase.GetNextValue"/> base method.
        /// </summary>
        /// <opt>Reviewed</opt>
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {
            ABStatus returnStatus;
            returnStatus = TopLevelFilterCheck(filter);
            if (returnStatus != ABStatus.OK)
                return returnStatus; // bad filter question/answer

            ABPair thisFilter = filter.Next;
            if (thisFilter == null)
            {
                switch ((ABID)filter.AnswerID)
                {
                    case ABID.PLAB_PriceList:
                        return GetNextValueFromPriceList();
                    case ABID.PLAB_Category:
                        return GetNextValueFromCat(filter);
                    case ABID.PLAB_Item:
                        return GetNextValueFromItem(filter, "", false);
                    case ABID.InvtAB_NegInvtItem:
                        return GetNextValueFromItem(filter, "", true);
                    case ABID.PLAB_Comp:
                        return GetNextValueFromComp(filter); // no next filter has all comps over filtered by div
                    default:
                        return ABStatus.NotHandled; // crash if not in PriceList or Category or Item or Comp questions
                }
            }
            
            switch ((ABID)filter.AnswerID)
            {
                case ABID.PLAB_PriceList:
                    return GetNextValueFromJuris(thisFilter);
                case ABID.PLAB_Category:
                    return GetNextValueFromCat(filter);
                case ABID.PLAB_Item:
                    return GetNextValueFromItem(thisFilter, false);
                case ABID.InvtAB_NegInvtItem:
                    return GetNextValueFromItem(thisFilter, true);
                case ABID.PLAB_Comp:
                    return GetNextValueFromComp(filter);
                default:
                    return ABStatus.NotHandled; // crash if not in PriceList or Category or Item or Comp questions
            }
        }

        private ABStatus GetNextValueFromPriceList()
        {
            switch (QuestionID)
            {
                case ABID.PLAB_JurIndex:
                    return GetNextValueFromJuris();
                case ABID.PLAB_LabBrdTax:
                    return GetNextValueFromLabBrdTax();
                case ABID.PLAB_WrkCmpTax:
                case ABID.PLAB_FBTax:
                case ABID.PLAB_GnrlLbltyTax:
                    return GetNextValueFromComponentLaborBurdenTax();
                default:
                    return ABStatus.NotHandled; // crash if not in PriceList child questions
            }
        }

        /// <summary>Gets the name of the juris.</summary>
        private ABStatus GetNextValueFromJuris()
        {
            Ixrerio.Data.PLDoc.JurisdictionDoc juris;
            Ixrerio.Data.PLDoc.JurisdictionsDoc jurisList = _pl.PLDoc.Jurisdictions;
            // Jurisdictions are stepped by name: the first call takes the first entry, later calls
            // find the last name and move past it; a renamed or removed entry gives CantFindPrevious.
            if (_abEnum.ItemNum == 0)
            {
                if (!jurisList.GetFirst(out juris))
                    return ABStatus.EndOfList;
            }
            else
            {
                // LastAnswer holds the previous jurisdiction name.
                var jurisName = (string)_abEnum.LastAnswer;
                if (!jurisList.Get(jurisName, out juris))
                    return ABStatus.CantFindPrevious;
                if (!jurisList.GetNext(ref juris))
                    return ABStatus.EndOfList;
            }
            var newJuris = juris.Name;
            _abEnum.LastAnswer = newJuris;
            _answer = newJuris;

            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromLabBrdTax()
        {
            Ixrerio.Data.PLDoc.BurdenTaxDoc tax;
            Ixrerio.Data.PLDoc.BurdenTaxesDoc taxes = _pl.PLDoc.BurdenTaxes;
            if (_abEnum.ItemNum == 0)
            {
                if (!taxes.GetFirst(out tax))
                    return ABStatus.EndOfList;
            }
            else
            {
                var type = (string)_abEnum.LastAnswer;
                if (!taxes.Get(type, out tax))
                    return ABStatus.CantFindPrevious;
                if (!taxes.GetNext(ref tax))
                    return ABStatus.EndOfList;
            }
            var newTaxType = tax.Type;
            _abEnum.LastAnswer = newTaxType;
            _answer = newTaxType;

            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromComponentLaborBurdenTax()
        {
            Ixrerio.Data.PLDoc.LaborComponentDoc lc;
            Ixrerio.Data.PLDoc.ComponentsDoc comps = _pl.PLDoc.Components;
            if (_abEnum.ItemNum == 0)
            {
                if (!comps.LaborComponents.GetFirst(out lc))
                    return ABStatus.EndOfList;
            }
            else
            {
                var type = (string)_abEnum.LastAnswer;
                // Labor components are stepped by code, looked up again each call so a removed
                // component gives CantFindPrevious.
                if (!_pl.GetLaborComponent(type, out lc))
                    return ABStatus.CantFindPrevious;
                if (!comps.LaborComponents.GetNext(ref lc))
                    return ABStatus.EndOfList;
            }
            var newFBType = lc.Code;
            _abEnum.LastAnswer = newFBType;
            _answer = newFBType;

            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromJuris([NotNull] ABPair filter)
        {
            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
                return ABStatus.NotHandled; // no deeper filters
            if ((ABID)filter.Question.QuestionID != ABID.PLAB_JurIndex || QuestionID != ABID.PLAB_STaxIndex)
                return ABStatus.NotHandled; // top filter question should be PLAB_JurIndex, question the sales tax index
            // Without a jurisdiction name the call returns OK without setting an answer,
            // giving a single pass.
            if (!(filter.Answer.Answer is string))
                return ABStatus.OK; // no filter defaults to one iteration
            Ixrerio.Data.PLDoc.JurisdictionDoc juris;
            if (!_pl.PLDoc.Jurisdictions.Get((string)filter.Answer.GetString(), out juris))
                return ABStatus.IncompleteFilter; // crash if not in Price List juris
            // The answer is the 1-based sales tax index, matching the index read in
            // GetValueFromSalesTax.
            if (_abEnum.ItemNum < juris.SalesTaxes.Count)
            {
                _answer = _abEnum.ItemNum + 1;
                return ABStatus.OK;
            }
            return ABStatus.EndOfList;
        }

        private ABStatus GetNextValueFromCat([NotNull] ABPair filter)
        {
            if (filter.Answer.AnswerID == 0)
                return ABStatus.InvalidAnswer; // should select a cat question

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
            {
                if (!(nextFilter.Answer.Answer is string))
                    return ABStatus.InvalidAnswer; // for now expecting item codes from filter to be strings
                return GetNextValueFromItem(nextFilter, nextFilter.Answer.GetString(), false);
            }
            
            // The sorted category list is built once and kept; later changes to the category
            // setting do not rebuild it.
            if (_catList == null)
                _catList = _pl.GetSortedCatList(_xm8State);
            int index = 0;
            // For categories LastAnswer is the index into the sorted list, not the code, so the
            // next search starts one past it.
            if (_abEnum.ItemNum != 0)
                index = (int) _abEnum.LastAnswer + 1;
            while (index < _catList.Length)
            {
                string cat = _catList[index];
                if (cat != null && IsCatInFilter(cat))
                {
                    _answer = cat;
                    _abEnum.LastAnswer = index;
                    return ABStatus.OK;
                }
                index++;
            }
            return ABStatus.EndOfList;
        }

        /// <summary> This GetNextValue method handles the iterations through items filters. </summary>
        private ABStatus GetNextValueFromItem([NotNull] ABPair filter, [CanBeNull] string cat, bool negMktCondOnly)
        {
            ABPair nextFilter = filter.Next;

            // at this level there are no next filters (act filter added to switch statements when functionality desired)
            if (nextFilter == null)
            {
                if (QuestionID != ABID.PLAB_Item && QuestionID != ABID.InvtAB_NegInvtItem)
                    return ABStatus.NotHandled; // crash if not in itemAB

                // With no category the full filtered and sorted list is walked; otherwise that
                // category's sorted list is built or reused.
                if (String.IsNullOrEmpty(cat)) // all cats
                    return GetNextValidItem(ItemList, negMktCondOnly);

                // get item keys for category
                FillCatItemList(cat);

                return GetNextValidItem(_catItemList, negMktCondOnly);
            }
            return GetNextValueFromItem(nextFilter, negMktCondOnly);
        }

        private ABStatus GetNextValueFromItem([NotNull] ABPair filter, bool negMktCondOnly)
        {
            ABPair next = null;
            string itemKey = "";
            ABStatus status;
            if ((status = GetItemKey(filter, ref itemKey, ref next)) != ABStatus.OK)
                return status;
            if (String.IsNullOrEmpty(itemKey) || !LoadCurrentItem(itemKey))
                return ABStatus.IncompleteFilter;
            if (next == null)
            {
                if (QuestionID == ABID.ItemAB_Act)
                {
                    // user options settings for item activity filters - here filter on the + and - act for replaced/subtracted
                    return GetNextValueFromItemAct(itemKey, negMktCondOnly);
                }
                return ABStatus.NotHandled; // crash if not in Item question
            }
            
            // now get item act deeper filter is only at the top level one
            if ((ABID)next.Question.QuestionID == ABID.ItemAB_Act && next.Next == null)
            {
                // no sub-question needed here for item acts right now
                if (next.Answer.AllAnswers)
                    return ABStatus.NotHandled; // all answers button is not really implemented yet.

                if (!(next.Answer.Answer is string))
                    return ABStatus.InvalidAnswer; // for now expecting item code from filter to be string
                string act = next.Answer.GetString();

                TransferItemActivityDoc itemAct;
                TransferItemActivityDoc itemActSubtracted = null;
                bool replaced = act == "&";
                if (replaced)
                {
                    itemAct = GetActFromCurrentItem("-");
                    itemActSubtracted = GetActFromCurrentItem("+");
                }
                else
                    itemAct = GetActFromCurrentItem(act);

                // Unlike GetValueFromItemAct, iteration over "&" requires both the "-" and "+"
                // activities, and both must pass the activity filter.
                if (itemAct == null || replaced && itemActSubtracted == null)
                    return ABStatus.IncompleteFilter; // crash if this item act not in item

                // see if this act should be in filter so we iterate valid acts
                if (!replaced && !IsItemActInFilter(itemKey, act, negMktCondOnly))
                    return ABStatus.IncompleteFilter; // mismatch with getvalue; return error so report stops processing
                // Each half of "&" is checked on its own; if either fails the filter, iteration
                // stops with an error.
                if (replaced && (!IsItemActInFilter(itemKey, "-", negMktCondOnly)
                    || !IsItemActInFilter(itemKey, "+", negMktCondOnly)))
                    return ABStatus.IncompleteFilter; // mismatch with getvalue; return error so report stops processing

                switch (QuestionID)
                {
                    case ABID.PLAB_JurIndex:
                        // move to next jurisdiction tax
                        return GetNextValueFromJuris();

                    case ABID.PLAB_IAAsm:
                        TransferItemAssembliesDoc itemAssemblies;
                        if (replaced)
                        {
                            // The combined assembly set lives in a new, separate container, so
                            // adding the "+" assemblies does not change either source activity.
                            itemAssemblies = GetNewItemAssembliesDoc();
                            itemAssemblies.Assign(itemAct.ItemAssemblies);
                            itemAssemblies.Add(itemActSubtracted.ItemAssemblies);
                        }
                        else
                        {
                            itemAssemblies = itemAct.ItemAssemblies;
                        }
                        // Assemblies are counted by a zero-based position; the answer is that
                        // position, which GetValueFromItemActAsm later reads back as nth.
                        if (_abEnum.ItemNum < itemAssemblies.Count)
                        {
                            _answer = _abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        return ABStatus.EndOfList;
                    default:
                        return ABStatus.NotHandled; // crash if not in Item Activities question
                }
            }

            return ABStatus.NotHandled; // crash if not in Item Activities question
        }

        private ABStatus GetNextValueFromItemAct([NotNull] string itemCode, bool negMktCondOnly)
        {
            TransferItemActivitiesDoc itemActs = _currentItem.ItemActivities;
            bool firstTime = _abEnum.ItemNum == 0;
            TransferItemActivityDoc itemAct;
            string act;
            // Acts that fail the filter are skipped, but LastAnswer still moves onto them so the
            // next call resumes after them.
            do
            {
                // if this is the first time then start on the first item in the Item, other wise go to next item in Item.
                // Return as if on the first or next act in the item.
                if (firstTime)
                {
                    if (!itemActs.GetFirst(out itemAct))
                        return ABStatus.EndOfList; // crash if item has no item act, this has never happened
                    firstTime = false;
                }
                else
                {
                    // LastAnswer holds the previous act code; if it is no longer in the item the
                    // position is lost and CantFindPrevious is returned.
                    if (!itemActs.Get((string)_abEnum.LastAnswer, out itemAct))
                        return ABStatus.CantFindPrevious; // lost track of this item or activity in list because it changed
                    if (!itemActs.GetNext(ref itemAct))
                        return ABStatus.EndOfList;
                }
                act = itemAct.Act;
                _abEnum.LastAnswer = act;
            } while (!IsItemActInFilter(itemCode, act, negMktCondOnly));

            // return success or eof depending if next act is there
            _answer = act;
            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromComp([NotNull] ABPair filter)
        {
            ABPair nextFilter = filter.Next;
            string div = "";
            bool all = false;

            if (nextFilter != null)
            {
                if ((ABID)nextFilter.Question.QuestionID != ABID.PLAB_CmpDiv)
                    return ABStatus.NotHandled; // crash if not component division question
                if (nextFilter.Answer.AllAnswers)
                    all = true;
                else
                    div = nextFilter.Answer.GetString();
            }
            else
                all = true;

            // Each sorted division list is built once and kept for the life of this object; it is
            // not rebuilt when the price list changes.
            if (div == "L" || all)
                if (_labCmpList == null)
                    _labCmpList = _pl.GetSortedComponentList(_xm8State, "L");
            if (div == "M" || all)
                if (_matCmpList == null)
                    _matCmpList = _pl.GetSortedComponentList(_xm8State, "M");
            if (div == "E" || all)
                if (_equCmpList == null)
                    _equCmpList = _pl.GetSortedComponentList(_xm8State, "E");

            // get code of first answer
            if (_abEnum.ItemNum == 0)
            {
                if (div == "L" || all)
                {
                    if (_labCmpList.Length > 0)
                    {
                        string firstCode = _labCmpList[0];
                        _abEnum.LastAnswer = "L0";
                        _answer = "L" + firstCode;
                        return ABStatus.OK;
                    }
                }
                if (div == "M" || all)
                {
                    if (_matCmpList.Length > 0)
                    {
                        string firstCode = _matCmpList[0];
                        _abEnum.LastAnswer = "M0";
                        _answer = "M" + firstCode;
                        return ABStatus.OK;
                    }
                }
                if (div == "E" || all)
                {
                    if (_equCmpList.Length > 0)
                    {
                        string firstCode = _equCmpList[0];
                        _abEnum.LastAnswer = "E0";
                        _answer = "E" + firstCode;
                        return ABStatus.OK;
                    }
                }
                return ABStatus.EndOfList;
            }
            // LastAnswer holds the division letter plus the index into that division's sorted
            // list, for example "M3" for the fourth material; the next answer is index 4 of the
            // same list, or the first entry of the next division when all divisions are requested.
            string lastItem = (string)_abEnum.LastAnswer;
            div = lastItem.Substring(0, 1);
            int newIndex;
            // The previous answer has already been checked as a valid index, so the parse result
            // is not tested here.
            SysConvert.StringToInt(lastItem.Substring(1), out newIndex);
            newIndex++;
            if (div == "L")
            {
                if (newIndex < _labCmpList.Length)
                {
                    _abEnum.LastAnswer = "L" + SysConvert.IntToString(newIndex);
                    _answer = "L" + _labCmpList[newIndex];
                    return ABStatus.OK;
                }
                // roll over to material if all components
                if (all)
                {
                    if (_matCmpList.Length > 0)
                    {
                        string firstCode = _matCmpList[0];
                        _abEnum.LastAnswer = "M0";
                        _answer = "M" + firstCode;
                        return ABStatus.OK;
                    }
                    if (_equCmpList.Length > 0)
                    {
                        string firstCode = _equCmpList[0];
                        _abEnum.LastAnswer = "E0";
                        _answer = "E" + firstCode;
                        return ABStatus.OK;
                    }
                    return ABStatus.EndOfList;
                }
            }
            else if (div == "M")
            {
                if (newIndex < _matCmpList.Length)
                {
                    _abEnum.LastAnswer = "M" + SysConvert.IntToString(newIndex);
                    _answer = "M" + _matCmpList[newIndex];
                    return ABStatus.OK;
                }
                if (all)
                {
                    if (_equCmpList.Length > 0)
                    {
                        string firstCode = _equCmpList[0];
                        _abEnum.LastAnswer = "E0";
                        _answer = "E" + firstCode;
                        return ABStatus.OK;
                    }
                    return ABStatus.EndOfList;
                }
            }
            else if (div == "E" && newIndex < _equCmpList.Length)
            {
                _abEnum.LastAnswer = "E" + SysConvert.IntToString(newIndex);
                _answer = "E" + _equCmpList[newIndex];
                return ABStatus.OK;
            }
            // end of iteration
            return ABStatus.EndOfList;
        }

        #endregion

        #region Set Value methods

        /// <summary>
        /// Sets the value of question with answer.
        /// </summary>
        /// <param name="filter">The filter to start with.</param>
        /// <param name="question">The question to answer.</param>
        /// <param name="answer">The answer to question.</param>
        /// <returns></returns>
        public ABStatus SetValue([NotNull] ABPair filter, ABQuestion question, object answer)
        {
            _question = question;
            _answer = answer;
            return SetValue(filter);
        }

        private ABStatus SetValue([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (filter.Answer.AnswerID == 0)
                return ABStatus.InvalidAnswer; // should have an answer at this level

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
                return ABStatus.NotHandled; // no deeper filters

            switch ((ABID)filter.AnswerID)
            {
                case ABID.PLAB_TopLvl_Settings:
                    return SetValueToSettings();
                default:
                    return ABStatus.NotHandled; // crash if not in top level question
            }
        }

        private ABStatus SetValueToSettings()
        {
            switch (QuestionID)
            {
                case ABID.PLAB_TopLvl_CatAll:
                    _settings.Categories = null;
                    // Clearing the category filter changes which items belong in the list, so the
                    // cached list is dropped and rebuilt on next use.
                    ResetItemList(); // because the filtering has changed
                    break;
                case ABID.PLAB_TopLvl_NoDefs:
                    _settings.NoDefinitions = BoolAns;
                    break;
                case ABID.PLAB_TopLvl_Juris:
                    // Changing the jurisdiction does not touch the item list, since it affects
                    // only tax amounts.
                    _settings.Jurisdiction = StringAns;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if not in settings
            }
            return ABStatus.OK;
        }
        
        #endregion

        /// <summary> Gets the extended price for the current item and the given activity. </summary>
        /// <returns>true if successful</returns>
        private bool GetItemActExtPrice([CanBeNull] string act, [NotNull] Ixrerio.Data.PLDoc.SalesTaxesDoc salesTaxes, ref ExtendedPriceData extPrice)
        {
            // get item and item activity
            var extPriceCalc = new ExtendedPriceCalculator(true, true, true, true, 2, true);
            extPriceCalc.SetSalesTaxes(salesTaxes);
            extPriceCalc.SetSalesTaxesItemLists(_pl.PLDoc.Jurisdictions.SalesTaxItemLists);
            // Calculator setup runs first, but without a loaded item nothing is priced and the
            // result is false.
            if (_currentItem == null)
                return false;
            // The item quantity is forced to 1 so the extended price and its tax are per unit;
            // this changes the cached current item as well.
            _currentItem.Qty = 1.0;
            extPrice = new ExtendedPriceData();
            string error;
            return extPrice.GetFromTransferItem(extPriceCalc, _currentItem, _pl.PLDoc.IsTaxableDefaultVersion(),
                act, true, true, false, true, _pl.PLDoc.LaborEfficienciesType, out error);
        }

        private static TransferItemAssembliesDoc GetNewItemAssembliesDoc()
        {
            // A throwaway container supplies an empty assemblies collection under a "&" activity,
            // ready to be filled by Assign and Add.
            var xferContainer = new TransferContainerDoc();
            // The activity is created under "&" if the new container lacks it.
            TransferItemActivityDoc itemAct = xferContainer.Item.ItemActivities.FindActivityCreateIfNeeded("&");
            return itemAct.ItemAssemblies;
        }

        /// <summary>Gets the next valid item. Works with items in categories or items in full item list.
        /// Leaving generic so can used for category assembly fixed labors too.</summary>
        private ABStatus GetNextValidItem([NotNull] List<string> items, bool negMktCondOnly)
        {
            // check the change, if item activity id is different (because item deleted, filters changed, etc.) then fail iteration
            bool firstTime = _abEnum.ItemNum == 0;
            int countItems = items.Count;
            while (true)
            {
                int index;
                if (firstTime)
                {
                    if (countItems == 0)
                        return ABStatus.EndOfList; // crash if no items in group, which should never happen
                    firstTime = false;
                    index = 0;
                }
                else
                {
                    // The position is recovered by looking up the last answered key rather than by
                    // keeping an index, so a list rebuilt between calls is noticed: a missing key
                    // returns CantFindPrevious instead of silently skipping or repeating items.
                    index = items.IndexOf(_abEnum.LastAnswer.ToString());
                    if (index == -1)
                        return ABStatus.CantFindPrevious; // item has changed, return error
                    index++;
                    if (index >= countItems)
                        return ABStatus.EndOfList;
                }
                string item = items[index];
                if (item.Length < 1)
                    return ABStatus.EndOfList; // crash if invalid item code, which should never occur
                // LastAnswer moves to every visited key, including ones the filter rejects, so the
                // next call resumes after the rejected item instead of testing it again.
                _abEnum.LastAnswer = item;
                if (IsItemInFilter(item, negMktCondOnly))
                {
                    _answer = item;
                    break;
                }
            }
            return ABStatus.OK;
        }
        
        /// <summary>
        /// Some special logic.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="act">The act to filter.</param>
        /// <param name="negMktCondOnly">Negative market condition only is used to setup inventory report.</param>
        /// <returns>True if should be included in filter.</returns>
        private bool IsItemActInFilter([NotNull] string itemCode, string act, bool negMktCondOnly)
        {
            // get item and item activity
            string cat, sel;
            Core.Data.Item.ExtractCodePieces(itemCode, out cat, out sel);
            Ixrerio.Data.PLDoc.ItemDoc item;
            if (!_pl.GetItem(cat, sel, out item))
                return false;
            Ixrerio.Data.PLDoc.ItemActivityDoc itemAct;
            if (!item.Get(act, out itemAct) || itemAct == null)
                return false;
            return IsItemActInFilter(itemAct, negMktCondOnly);
        }

        /// <summary>
        /// Some special logic.
        /// </summary>
        /// <param name="itemAct">The item act.</param>
        /// <param name="negMktCondOnly">if set to <c>true</c> only query for inventory.</param>
        /// <returns>True if should be included in filter.</returns>
        private bool IsItemActInFilter([NotNull] Ixrerio.Data.PLDoc.ItemActivityDoc itemAct, bool negMktCondOnly)
        {
            // check if activity is in activity filter list, return false if not
            if (Settings.Activities != null && !Settings.Activities.Contains(itemAct.Act))
                return false;
            // return true if ok
            double mktCond = itemAct.MarketConditions;
            // In the inventory mode only negative market conditions count, and the three
            // market-condition exclude settings are ignored.
            if (negMktCondOnly)
            {  // requirements designates negative means < 0 and null and space are excluded
                return SysMath.IsNegative(mktCond);
            }
            // return if negative, positive or zero matches filter settings
            int compareToZero = SysMath.CompareDoubles(mktCond, 0.0);
            if (compareToZero > 0 && Settings.ExcludePositiveMktCond ||
                compareToZero == 0 && Settings.ExcludeZeroMktCond ||
                compareToZero < 0 && Settings.ExcludeNegativeMktCond)
            {
                return false;
            }
            return true;
        }

        private bool IsItemInFilter([NotNull] string itemCode, bool negMktCondOnly)
        {
            // get item
            string cat, sel;
            Core.Data.Item.ExtractCodePieces(itemCode, out cat, out sel);
            Ixrerio.Data.PLDoc.ItemDoc item;
            if (!_pl.GetItem(cat, sel, out item) || item == null)
                return false;
            return IsItemInFilter(item, negMktCondOnly);
        }

        /// <summary>
        /// Taxable/exempt and O&amp;P/non-O&amp;P each exclude one side, so setting both flags of a
        /// pair excludes every item.
        /// </summary>
        private bool IsItemInFilter([NotNull] Ixrerio.Data.PLDoc.ItemDoc item, bool negMktCondOnly)
        {
            if (item.Taxable)
            {
                if (Settings.ExcludeTaxableItems)
                    return false;
            }
            else
            {
                if (Settings.ExcludeExemptItems)
                    return false;
            }
            if (item.OPable)
            {
                if (Settings.ExcludeOPItems)
                    return false;
            }
            else
            {
                if (Settings.ExcludeNonOPItems)
                    return false;
            }
            // filter on coverage types
            if (Settings.Coverages != null && !Settings.Coverages.Contains(item.Coverage))
                return false;

            bool ok = true;
            Ixrerio.Data.PLDoc.ItemActivityDoc itemAct;
            // Items are checked activity by activity only when some activity setting is narrowed
            // or for the inventory mode; otherwise the item passes without scanning its
            // activities.
            if (!Settings.AllItemActSettingsIncluded() || negMktCondOnly)
            {
                // filter on at least one activity included in the filter
                ok = false;
                if (item.GetFirst(out itemAct))
                    do
                    {
                        if (itemAct != null && IsItemActInFilter(itemAct, negMktCondOnly))
                        {
                            ok = true;
                            break;
                        }
                    } while (item.GetNext(ref itemAct));
            }
            if (!ok) 
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether cat is in filter.
        /// </summary>
        private bool IsCatInFilter([NotNull] string catCode)
        {
            // An empty or missing category setting means every category is included, without
            // checking its items.
            if (_settings.Categories == null || _settings.Categories.Count == 0)
                return true;
            if (!_settings.Categories.Contains(catCode))
                return false;

            // check that at least one item in category passes filter.  using in-memory list.
            List<string> items = _pl.GetItemListForCategory(null, catCode);
            int length = items.Count;
            for (int i = 0; i < length; i++)
            {
                string itemKey = items[i];
                if (itemKey != null && IsItemInFilter(itemKey, false))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the Item Key.
        /// </summary>
        private static ABStatus GetItemKey([NotNull] ABPair filter, ref string key, ref ABPair next)
        {
            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.ItemAB_ItemCode:
                    if (!(filter.Answer.Answer is string))
                        return ABStatus.InvalidAnswer;
                    string catCode = filter.Answer.GetString();
                    next = filter.Next;
                    if (next == null)
                        return ABStatus.NotHandled;
                    if ((ABID)next.Question.QuestionID != ABID.ItemAB_SelCode)
                        return ABStatus.NotHandled; // crash if not item filter
                    if (!(next.Answer.Answer is string))
                        return ABStatus.InvalidAnswer;
                    string selCode = next.Answer.GetString();
                    // An item filter can be given as two pairs, category then selection, joined
                    // into one key; the pair after the selection becomes next.
                    key = Core.Data.Item.BuildCode(catCode, selCode);
                    next = next.Next;
                    break;
                case ABID.PLAB_Item:
                    if (!(filter.Answer.Answer is string))
                        return ABStatus.InvalidAnswer;
                    key = filter.Answer.GetString();
                    next = filter.Next;
                    break;
                default:
                    return ABStatus.NotHandled; // crash if question is not a valid entry point
            }
            return ABStatus.OK;
        }

        /// <summary> Does the price list have items to report on </summary>
        /// <param name="negMktCondOnly">if set to <c>true</c> only query for inventory.</param>
        /// <returns>false for none, true for yes</returns>
        public bool HasItemsToPrint(bool negMktCondOnly)
        {
            return ItemListHasData(negMktCondOnly);
        }

        /// <summary>
        /// Determines whether the item list is has valid data.
        /// Uses this in-memory list so it's quicker than trying to process actual report.
        /// </summary>
        /// <returns><c>true</c> if [has data]; otherwise, <c>false</c>.</returns>
        private bool ItemListHasData(bool negMktCondOnly)
        {
            bool hasData = false;
            int length = ItemList.Count;
            for (int i = 0; i < length; i++)
            {
                string itemKey = ItemList[i];
                if (itemKey != null)
                {
                    if (IsItemInFilter(itemKey, negMktCondOnly))
                    {
                        hasData = true;
                        break; // jump out since at least one item found -  no need to validate all
                    }
                }
            }
            return hasData;
        }

        /// <summary>
        /// Determines whether the selection code list has data. note: bit copy and modified for cat item selection
        /// </summary>
        private bool CatItemListHasData()
        {
            bool hasData = false;
            int length = _catItemList.Count;
            for (int i = 0; i < length; i++)
            {
                string itemKey = _catItemList[i];
                if (itemKey != null)
                {
                    if (IsItemInFilter(itemKey, false))
                    {
                        hasData = true;
                        break; // jump out since at least one item found -  no need to validate all
                    }
                }
            }
            return hasData;
        }

        /// <summary> Loads the current item.  Don't unload it, so the question inference error
        ///     check has a chance to check the item pointer without extra (yikes) we should also
        ///     unload it there, but that error occurs at the very end of report process, so not really needed. </summary>
        /// <param name="key">The key.</param> 
        /// <returns>false if error loading item</returns>
        private bool LoadCurrentItem([NotNull] string key)
        {
            // the bug causing infinite loops was because this code was triggered every time the next/At function
            // was called and the item keys did not correspond with the item docs.
            string cat, sel;
            // The item is reloaded only when the key changes; loading on every call with keys that
            // did not match their item docs caused iteration to loop endlessly.
            if (_currentItem == null || Core.Data.Item.BuildCode(_currentItem.Cat, _currentItem.Sel) != key)
            {
                _currentItem = TransferItemDoc.Create();
                // The cached activities belong to the previous item and must be cleared together
                // with it, or GetActFromCurrentItem would return the old item's activities.
                _currentItemReplace = null;
                _currentItemRemove = null;
                _currentItemReset = null;
                Core.Data.Item.ExtractCodePieces(key, out cat, out sel);
                // The price list doc is looked up even when the key is unknown; a failed lookup
                // then shows up as the GetFromPriceList result.
                _pl.GetItem(cat, sel, out _currentPLItemDoc);
                ItemFlags flags = ItemFlags.PLItem; // enable filter by item coverage and type, both put on the item header (total, totalinc)
                // Leaving out definitions when the settings ask for none avoids loading text that
                // will not be printed.
                if (_settings.NoDefinitions)
                    flags &= ~ItemFlags.Definitions;
                if (_currentItem.GetFromPriceList(_pl, _currentPLItemDoc, null, flags, _pl.PLDoc.LaborEfficienciesType) != ErrorStatus.Success)
                    return false;
            }
            return true;
        }

        private TransferItemActivityDoc GetActFromCurrentItem(string act)
        {
            // cache 'R, '+', '-' acts; use the cache values instead of requerying them - also keeping in sync with _currentCmp is crucial because
            // acts are composed of assemblies that have components
            switch (act)
            {
                case "+":
                    if (_currentItemReplace == null)
                        _currentItemReplace = _currentItem.FindActivity(act);
                    return _currentItemReplace;
                case "-":
                    if (_currentItemRemove == null)
                        _currentItemRemove = _currentItem.FindActivity(act);
                    return _currentItemRemove;
                case "R":
                    if (_currentItemReset == null)
                        _currentItemReset = _currentItem.FindActivity(act);
                    return _currentItemReset;
                default:
                    return _currentItem.FindActivity(act);
            }
        }

        /// <summary> Fill the cat item selection list with unfiltered code list for the category  </summary>
        /// <param name="cat">category code</param>
        private void FillCatItemList(string cat)
        {
            // The category item list is rebuilt only when the category changes; a null category
            // gives an empty list.
            if (_catItemList == null || _catItemListCat != cat)
            {
                _catItemList = cat != null ? 
                    _xm8State.Translator.GetSortedItemList(_pl.GetItemListForCategory(null, cat)) : 
                    new List<string>();
                _catItemListCat = cat;
            }
        }

        /// <summary> Reset the complete item list. To be used when changing a filter setting that affects the item list  </summary>
        private void ResetItemList()
        {
            _itemList = null;
        }
    }
}
