/*
 * Base for answer providers. The public GetValue and GetNextValue store the question (and the
 * enumerator), then call the subclass hook, which is expected to leave its result in _answer. A
 * null filter short-circuits to IncompleteFilter unless AllowNullFilter is overridden. On OK the
 * stored answer comes back through retVal; any other status gives null. GetNextValue also advances
 * the enumerator's ItemNum after a success. Subclasses can delegate to another IAnswerBase, whose
 * output lands straight in _answer, and can validate a filter with TopLevelFilterCheck.
 */
using System;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase
{
    public abstract class AnswerBase
    {
        protected ABQuestion _question;
        protected object _answer;
        protected ABEnum _abEnum;

        /// <summary>
        /// Reads _question, so it is only usable after a public GetValue or GetNextValue has stored
        /// the question.
        /// </summary>
        protected ABID QuestionID => (ABID)_question.QuestionID;
        /// <summary>
        /// Typed views of _answer through Convert; for example a stored string "12" gives IntAns
        /// 12.
        /// </summary>
        protected bool BoolAns => Convert.ToBoolean(_answer);
        protected int  IntAns  => Convert.ToInt32(_answer);
        protected double DoubleAns => Convert.ToDouble(_answer);
        protected string StringAns  => Convert.ToString(_answer);

        /// <summary>
        /// Override this to true to accept a null filter; otherwise a null filter returns
        /// IncompleteFilter without calling the subclass.
        /// </summary>
        protected virtual bool AllowNullFilter => false;
        protected abstract ABStatus GetValue(ABPair filter);
        protected abstract ABStatus GetNextValue(ABPair filter);

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object retVal)
        {
            _question = question;
            ABStatus abRetVal = (filter != null || AllowNullFilter)
                ? GetValue(filter)
                : ABStatus.IncompleteFilter;

            if (abRetVal != ABStatus.OK)
            {
                retVal = null;
                return abRetVal;
            }

            retVal = _answer;
            return ABStatus.OK;
        }

        protected ABStatus GetValue(IAnswerBase ab, ABPair filter)
        {
            // The other provider writes its result directly into _answer, which is what the public
            // GetValue then returns on OK.
            return ab.GetValue(filter, _question, out _answer);
        }

        public ABStatus GetNextValue(ABPair filter, ABQuestion question, ABEnum abEnum, out object retVal)
        {
            _question = question;
            _abEnum = abEnum;
            ABStatus abRetVal = (filter != null || AllowNullFilter)
                ? GetNextValue(filter)
                : ABStatus.IncompleteFilter;

            if (abRetVal != ABStatus.OK)
            {
                retVal = null;
                return abRetVal;
            }
            retVal = _answer;
            // Only a successful read moves the position; a failing read leaves ItemNum unchanged.
            abEnum.ItemNum++;
            return ABStatus.OK;
        }

        protected static ABStatus TopLevelFilterCheck(ABPair filter)
        {
            // Checks run in order: a different question ID gives NotHandled, then a wildcard
            // answer is refused, then an answer ID of 0 is invalid.
            if (filter.Question.QuestionID != 112)
                return ABStatus.NotHandled;

            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.AnswerID == 0)
                return ABStatus.InvalidAnswer;

            return ABStatus.OK;
        }
    }
}
