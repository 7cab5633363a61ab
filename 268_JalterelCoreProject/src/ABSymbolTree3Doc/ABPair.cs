/*
 * Pairs a question with an answer, cloning both at construction so later changes to the caller's
 * objects do not reach the pair. ToString renders "(questionID,answer)" and appends the text of
 * any following pair.
 */
using System;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    public class ABPair
    {
        private ABQuestion _question;

        private ABAnswer _answer;

        private ABPair _next;

        public ABPair(ABQuestion question, ABAnswer answer)
        {
            // The copy constructors dereference their argument, so passing a null question or
            // answer throws instead of storing null.
            this._question = new ABQuestion(question);
            this._answer = new ABAnswer(answer);
        }

        public ABQuestion Question
        {
            get
            {
                return _question;
            }
        }

        public ABAnswer Answer
        {
            get
            {
                return _answer;
            }
        }

        public ABPair Next
        {
            get
            {
                return _next;
            }
        }

        public override String ToString()
        {
            String s;

            // For example, question ID 0 with answer 5 gives "(0,5)".
            s = "(" + this.Question.QuestionID.ToString() + "," + this.Answer.GetString() + ")";

            if (this.Next != null)
            {
                // Each linked pair renders itself in turn, so a chain prints as "(0,5)(0,7)" with
                // no separator.
                s = s + this.Next.ToString();
            }

            return s;
        }

    }
}
