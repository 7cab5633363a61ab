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

        public ProjRepriceAB(RepriceProjDoc repriceProj, Translator translator)
        {
            _repriceProj = repriceProj;
            _translator = translator;
        }
        #endregion
        #region AnswerBase overrides

        /// <summary>
        /// Null filters are accepted because the project-level questions below take no filter.
        /// </summary>
        protected override bool AllowNullFilter { get { return true; } }
        protected override ABStatus GetValue(ABPair filter)
        {
            // 
            // Filter is null.
            //
            if (filter == null)
            {
                switch ((ABID)base.QuestionID)
                {
                    case ABID.ID277_ProjCode:

                        _answer = _repriceProj.ProjCode;
                        break;

                    case ABID.ID278_PlBefore:

                        _answer = _repriceProj.PlBefore;
                        break;

                    case ABID.ID279_PlAfter:

                        _answer = _repriceProj.PlAfter;
                        break;

                    case ABID.ID280_TotalBefore:

                        _answer = _repriceProj.TotalBefore;
                        break;

                    case ABID.ID281_TotalAfter:

                        _answer = _repriceProj.TotalAfter;
                        break;

                    case ABID.ID1670_Difference:

                        // Positive when repricing raised the total, e.g. 1200 before and 1350
                        // after gives 150.
                        _answer = _repriceProj.TotalAfter - _repriceProj.TotalBefore;
                        break;
                    //
                    // B.S.C. Properties 
                    // 
                    case ABID.ID2455_BscHoursBefore:

                        _answer = _repriceProj.BscHoursBefore;
                        break;

                    case ABID.ID2456_BscHoursAfter:

                        _answer = _repriceProj.BscHoursAfter;
                        break;

                    case ABID.ID2458_BscTotalBefore:

                        _answer = _repriceProj.BscTotalBefore;
                        break;

                    case ABID.ID2459_BscTotalAfter:

                        _answer = _repriceProj.BscTotalAfter;
                        break;

                    case ABID.ID2457_BscHoursDifference:

                        // Positive when hours rose, e.g. 40 before and 36 after gives -4.
                        _answer = _repriceProj.BscHoursAfter - _repriceProj.BscHoursBefore;
                        break;

                    case ABID.ID613_HasBsc:

                        // Reports a labour component only when there are hours before repricing
                        // and at least one component exists; a positive hours figure with an empty
                        // list still answers false.
                        _answer = _repriceProj.BscHoursBefore > 0 && _repriceProj.Bscs.Count > 0;
                        break;

                    default:

                        return ABStatus.ErrInvalidQuestionID;
                }
                return ABStatus.Ok;
            }
            // 
            // Filter is item number.
            //
            if (filter.Question.QuestionID == (int)ABID.ID123_ItemNum)
            {
                int itemNum = filter.Answer.GetInt();
                RepriceItemDoc item = null; 
                // A number that matches no item is treated as the rows ending early rather than as
                // an invalid question.
                if (_repriceProj.Items.Get(itemNum, ref item) == false)
                    return ABStatus.ErrRowsEndedPrematurely;

                switch ((ABID)base.QuestionID)
                {
                    case ABID.ID17_CatCode:

                        _answer = _translator.CatCodeToDisplay(item.CatCode);
                        break;

                    case ABID.ID187_SelCode:

                        // The selection code is translated together with its category code, so
                        // both come from the same item.
                        _answer = _translator.SelCodeToDisplay(item.CatCode, item.SelCode);
                        break;
                   
                    case ABID.ID2_ActCode:

                        _answer = _translator.ActCodeToDisplay(item.ActCode);
                        break;

                    case ABID.ID206_Unit:

                        _answer = _translator.UnitCodeToDisplay(item.Unit);
                        break;

                    case ABID.ID464_UnitPriceBefore:

                        _answer = item.UnitPriceBefore;
                        break;

                    case ABID.ID465_UnitPriceAfter:

                        _answer = item.UnitPriceAfter;
                        break;

                    case ABID.ID466_ExtPriceBefore:

                        _answer = item.ExtendedPriceBefore;
                        break;

                    case ABID.ID467_ExtPriceAfter:

                        _answer = item.ExtendedPriceAfter;
                        break;

                    case ABID.ID165_Qty:

                        _answer = item.Qty;
                        break;

                    case ABID.ID282_NetChange:

                        _answer = item.GetNetChange();
                        break;

                    case ABID.ID379_Difference:

                        _answer = item.GetDifference();
                        break;

                    default:

                        return ABStatus.ErrInvalidQuestionID;
                }
                return ABStatus.Ok;
            }
            //
            // B.S.C. item
            //
            if (filter.Question.QuestionID == (int)ABID.ID618_LaborIndex)
            {
                int bscIndex = filter.Answer.GetInt();
                RepriceBscDoc bscDoc = null;

                // An index that matches no labour component is reported as the rows ending early.
                if (_repriceProj.Bscs.Get(bscIndex, ref bscDoc) == false)
                    return ABStatus.ErrRowsEndedPrematurely;

                switch ((ABID)base.QuestionID)
                {
                    case ABID.ID61_ComponentCode:

                        // Division, code and description are combined into one display value.
                        _answer = _translator.CmpDescToDisplay(bscDoc.ComponentDiv, bscDoc.ComponentCode, bscDoc.Description);
                        break;

                    // The same question IDs as the project totals, but under this filter they
                    // answer for one labour component.
                    case ABID.ID280_TotalBefore:

                        _answer = bscDoc.GetTotalBefore();
                        break;

                    case ABID.ID281_TotalAfter:

                        _answer = bscDoc.GetTotalAfter();
                        break;

                    case ABID.ID2460_BscRateBefore:

                        _answer = bscDoc.RateBefore;
                        break;

                    case ABID.ID2461_BscRateAfter:

                        _answer = bscDoc.RateAfter;
                        break;

                    case ABID.ID1642_BscHoursBefore:

                        _answer = bscDoc.HoursBefore;
                        break;

                    case ABID.ID1671_BscHoursAfter:

                        _answer = bscDoc.HoursAfter;
                        break;

                    default:

                        return ABStatus.ErrInvalidQuestionID;
                }
                return ABStatus.Ok;
            }

            // A filter on any question other than item number or labour index is rejected.
            return ABStatus.ErrInvalidQuestionID;
        }
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {

            RepriceItemDoc doc = null;
            if ((ABID)base.QuestionID == ABID.ID123_ItemNum)
            {
                // ItemNum 0 marks the first call of an enumeration, so stepping starts from the
                // first item; later calls resume from the document stored in LastAnswer.
                if (_abEnum.ItemNum == 0)
                {
                    if (_repriceProj.Items.GetFirst(ref doc) == false)
                        return ABStatus.ErrRowsEndedPrematurely;
                }
                else
                {
                    // Stepping relies on LastAnswer still holding the item document from the
                    // previous call; a different type stored there would make this cast throw.
                    doc = (RepriceItemDoc)_abEnum.LastAnswer;
                    if (_repriceProj.Items.GetNext(ref doc) == false)
                        return ABStatus.ErrRowsEndedPrematurely;
                }
                _abEnum.LastAnswer = doc;
                // The enumerator keeps the document, but the report receives SumRef, which is the
                // value later passed back as the item-number filter.
                _answer = doc.SumRef;
                return ABStatus.Ok;
            }
            RepriceBscDoc bscDoc = null;
            if ((ABID)base.QuestionID == ABID.ID618_LaborIndex)
            {
                // Same first-call rule as for items: ItemNum 0 restarts from the first labour
                // component.
                if (_abEnum.ItemNum == 0)
                {
                    if (_repriceProj.Bscs.GetFirst(ref bscDoc) == false)
                        return ABStatus.ErrRowsEndedPrematurely;
                }
                else
                {
                    bscDoc = (RepriceBscDoc)_abEnum.LastAnswer;

                    if (_repriceProj.Bscs.GetNext(ref bscDoc) == false)
                        return ABStatus.ErrRowsEndedPrematurely;
                }
                _abEnum.LastAnswer = bscDoc;
                // The report receives CompID, while the document itself stays in LastAnswer for
                // the next GetNext.
                _answer = bscDoc.CompID;
                return ABStatus.Ok;
            }
            // Only item numbers and labour indexes can be stepped through.
            return ABStatus.ErrInvalidQuestionID;
        }
        #endregion
    }
}
