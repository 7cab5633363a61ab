/*
 * Answers report questions about a repricing project by reading values from a RepriceProjDoc and
 * turning code fields into display text through a Translator. GetValue picks its source from the
 * filter: with no filter it answers project-wide totals, with an item-number filter it answers for
 * one priced item, and with a BSC filter it answers for one BSC entry. GetNextValue walks the
 * items or BSC entries one per call, keeping the current document in the shared _abEnum.LastAnswer
 * so the next call can continue from it. An unknown question gives NotHandled, and a failed lookup
 * or the end of a walk gives EndOfList.
 */
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.Rpt.ProjRepriceAB
{
    public class ProjRepriceAB : AnswerBase
    {
        #region Declarations

        private readonly RepriceProjDoc _repriceProj;
        private readonly Translator _translator;

        #endregion
        #region Construct

        /// <summary>
        /// Stores both references as given, without checks; every question reads the project
        /// document, and the code-to-text questions also use the translator.
        /// </summary>
        public ProjRepriceAB(RepriceProjDoc repriceProj, Translator translator)
        {
            _repriceProj = repriceProj;
            _translator = translator;
        }
        #endregion
        #region AnswerBase overrides

        /// <summary>
        /// GetValue treats a null filter as a request for the project-level answers, so null
        /// filters are allowed here.
        /// </summary>
        protected override bool AllowNullFilter { get { return true; } }
        /// <summary>
        /// Each handled case writes its result into _answer, and OK is returned only after a case
        /// has set it; the filter's question decides which of the three switch tables applies.
        /// </summary>
        protected override ABStatus GetValue(ABPair filter)
        {
            // 
            // Filter is null.
            //
            if (filter == null)
            {
                switch ((ABID)base.QuestionID)
                {
                    case ABID.EST_CODE:

                        _answer = _repriceProj.ProjCode;
                        break;

                    case ABID.PL_BEFORE:

                        _answer = _repriceProj.PlBefore;
                        break;

                    case ABID.PL_AFTER:

                        _answer = _repriceProj.PlAfter;
                        break;

                    case ABID.TOT_BEFORE:

                        _answer = _repriceProj.TotalBefore;
                        break;

                    case ABID.TOT_AFTER:

                        _answer = _repriceProj.TotalAfter;
                        break;

                    case ABID.TOTAL_NET_CHANGE:

                        // Net change is after minus before, so TotalBefore 1200 and TotalAfter
                        // 1350 give 150, and a price drop gives a negative value.
                        _answer = _repriceProj.TotalAfter - _repriceProj.TotalBefore;
                        break;
                    //
                    // B.S.C. Properties 
                    // 
                    case ABID.BSC_HOURS_BEFORE:

                        _answer = _repriceProj.BscHoursBefore;
                        break;

                    case ABID.BSC_HOURS_AFTER:

                        _answer = _repriceProj.BscHoursAfter;
                        break;

                    case ABID.BSC_TOTAL_BEFORE:

                        _answer = _repriceProj.BscTotalBefore;
                        break;

                    case ABID.BSC_TOTAL_AFTER:

                        _answer = _repriceProj.BscTotalAfter;
                        break;

                    case ABID.BSC_DIFF:

                        // This difference is in hours, not money: 40 hours before and 36 after
                        // give -4.
                        _answer = _repriceProj.BscHoursAfter - _repriceProj.BscHoursBefore;
                        break;

                    case ABID.BSC_QTY_CHANGED:

                        // True only when there were hours before and at least one BSC entry
                        // exists; zero hours before gives false even if entries are present.
                        _answer = _repriceProj.BscHoursBefore > 0 && _repriceProj.Bscs.Count > 0;
                        break;

                    default:

                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            // 
            // Filter is item number.
            //
            if (filter.Question.QuestionID == (int)ABID.ITEM)
            {
                // The filter's answer is read as an item number; if no item has it, the status is
                // EndOfList rather than NotHandled, which ends the item list.
                int itemNum = filter.Answer.GetInt();
                RepriceItemDoc item = null; 
                if (_repriceProj.Items.Get(itemNum, out item) == false)
                    return ABStatus.EndOfList;

                switch ((ABID)base.QuestionID)
                {
                    case ABID.CAT:

                        _answer = _translator.CatCodeToDisplay(item.CatCode);
                        break;

                    case ABID.SEL:

                        // The selection code is translated together with the item's category code,
                        // unlike the other codes, which are translated alone.
                        _answer = _translator.SelCodeToDisplay(item.CatCode, item.SelCode);
                        break;
                   
                    case ABID.ACT:

                        _answer = _translator.ActCodeToDisplay(item.ActCode);
                        break;

                    case ABID.UNIT:

                        _answer = _translator.UnitCodeToDisplay(item.Unit);
                        break;

                    case ABID.UNIT_PRICE_BEFORE:

                        _answer = item.UnitPriceBefore;
                        break;

                    case ABID.UNIT_PRICE_AFTER:

                        _answer = item.UnitPriceAfter;
                        break;

                    case ABID.EXT_PRICE_BEFORE:

                        _answer = item.ExtendedPriceBefore;
                        break;

                    case ABID.EXT_PRICE_AFTER:

                        _answer = item.ExtendedPriceAfter;
                        break;

                    case ABID.QTY:

                        _answer = item.Qty;
                        break;

                    case ABID.NET_CHANGE:

                        _answer = item.GetNetChange();
                        break;

                    case ABID.DIFF:

                        _answer = item.GetDifference();
                        break;

                    default:

                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            //
            // B.S.C. item
            //
            if (filter.Question.QuestionID == (int)ABID.BSC)
            {
                // Same lookup pattern as for items, keyed by the BSC filter's integer answer.
                int bscIndex = filter.Answer.GetInt();
                RepriceBscDoc bscDoc = null;

                if (_repriceProj.Bscs.Get(bscIndex, out bscDoc) == false)
                    return ABStatus.EndOfList;

                switch ((ABID)base.QuestionID)
                {
                    case ABID.DESC:

                        _answer = _translator.CmpDescToDisplay(bscDoc.ComponentDiv, bscDoc.ComponentCode, bscDoc.Description);
                        break;

                    // TOT_BEFORE and TOT_AFTER are also answered at project level; under a BSC
                    // filter they come from the entry's own total methods instead of the project
                    // totals.
                    case ABID.TOT_BEFORE:

                        _answer = bscDoc.GetTotalBefore();
                        break;

                    case ABID.TOT_AFTER:

                        _answer = bscDoc.GetTotalAfter();
                        break;

                    case ABID.RATE_BEFORE:

                        _answer = bscDoc.RateBefore;
                        break;

                    case ABID.RATE_AFTER:

                        _answer = bscDoc.RateAfter;
                        break;

                    // The before and after amounts for a BSC entry are its hours, not money
                    // values.
                    case ABID.BEFORE_AMOUNT:

                        _answer = bscDoc.HoursBefore;
                        break;

                    case ABID.AFTER_AMOUNT:

                        _answer = bscDoc.HoursAfter;
                        break;

                    default:

                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }

            // A filter on any question other than ITEM or BSC is not answered here.
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// On the first call of a walk ItemNum is 0 and the list is started with GetFirst; on later
        /// calls the stored document is advanced in place with GetNext. Items answer with SumRef
        /// and BSC entries with CompID.
        /// </summary>
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {

            RepriceItemDoc doc = null;
            if ((ABID)base.QuestionID == ABID.ITEM)
            {
                if (_abEnum.ItemNum == 0)
                {
                    if (_repriceProj.Items.GetFirst(out doc) == false)
                        return ABStatus.EndOfList;
                }
                else
                {
                    // This cast relies on LastAnswer holding the item stored by the previous call
                    // of this same branch.
                    doc = (RepriceItemDoc)_abEnum.LastAnswer;
                    if (_repriceProj.Items.GetNext(ref doc) == false)
                        return ABStatus.EndOfList;
                }
                _abEnum.LastAnswer = doc;
                _answer = doc.SumRef;
                return ABStatus.OK;
            }
            RepriceBscDoc bscDoc = null;
            if ((ABID)base.QuestionID == ABID.BSC)
            {
                if (_abEnum.ItemNum == 0)
                {
                    if (_repriceProj.Bscs.GetFirst(out bscDoc) == false)
                        return ABStatus.EndOfList;
                }
                else
                {
                    // As with items, LastAnswer must hold the BSC document stored by the previous
                    // call for GetNext to advance from it.
                    bscDoc = (RepriceBscDoc)_abEnum.LastAnswer;

                    if (_repriceProj.Bscs.GetNext(ref bscDoc) == false)
                        return ABStatus.EndOfList;
                }
                _abEnum.LastAnswer = bscDoc;
                _answer = bscDoc.CompID;
                return ABStatus.OK;
            }
            // Only ITEM and BSC questions can be walked; any other question is reported as not
            // handled.
            return ABStatus.NotHandled;
        }
        #endregion
    }
}
