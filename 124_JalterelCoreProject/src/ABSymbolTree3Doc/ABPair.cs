using System;
using System.Text;
using System.Reflection;
namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// The answer/question structure used for A/B prompting. This is the smallest structure
    /// which pairs a question with an answer.
    /// </summary>
    public class ABPair
    {
        /// <summary>
        /// Returns the question in the pair.
        /// </summary>
        public ABQuestion Question
        {
            get { return _question; }
            set { _question = value; }
        }

        /// <summary>
        /// returns the answer in the pair.
        /// </summary>
        public ABAnswer Answer
        {
            get { return _answer; }
            set { _answer = value; }
        }

        /// <summary>
        /// returns the answer ID in the pair.
        /// </summary>
        public int AnswerID { get { return _answer.AnswerID; } }

        /// <summary>
        /// Points to the prior ABPair.
        /// </summary>
        public ABPair Prev { get; set; }

        /// <summary>
        /// Points to the next ABPair.
        /// </summary>
        public ABPair Next { get; set; }

        private ABQuestion _question;

        private ABAnswer _answer;

        /// <summary>
        /// creates a pair
        /// </summary>
        /// <param name="question">the question</param>
        /// <param name="answer">the answer</param>
        public ABPair(string question, object answer)
        {
            // The string constructor stores the text as the question with ID 0, and the answer is
            // built from the given object.
            _question = new ABQuestion(question);
            _answer = new ABAnswer(answer);
        }

        /// <summary>
        /// creates a pair
        /// </summary>
        /// <param name="questionID">the question ID</param>
        /// <param name="answer">the answer</param>
        public ABPair(int questionID, object answer)
        {
            // Setting an ID also replaces the question text with "#" plus the ID, for example 12
            // gives "#12".
            _question = new ABQuestion(questionID);
            _answer = new ABAnswer();
            // The answer value is assigned after an empty answer is built.
            _answer.Answer = answer;
        }

        /// <summary>
        /// creates a pair
        /// </summary>
        /// <param name="question">the question</param>
        /// <param name="answer">the answer</param>
        public ABPair(ABQuestion question, ABAnswer answer)
        {
            // The question and answer are copied, so later changes to the arguments do not reach
            // this pair.
            _question = new ABQuestion(question);
            _answer = new ABAnswer(answer);
        }

        /// <summary>
        /// Copies only the question and answer. Prev and Next stay null, so the new pair is not
        /// linked to any list.
        /// </summary>
        public ABPair(ABPair peer)
        {
            _question = new ABQuestion(peer.Question);
            _answer = new ABAnswer(peer.Answer);
        }

        /// <summary>
        /// Unlike the copy constructor, this also takes the peer's Prev and Next. This pair then
        /// points at the peer's neighbours, but those neighbours do not point back to it.
        /// </summary>
        public void Assign(ABPair peer)
        {
            _question = new ABQuestion(peer.Question);
            _answer = new ABAnswer(peer.Answer);
            Prev = peer.Prev;
            Next = peer.Next;
        }

        /// <summary>
        /// Links are ignored. Two pairs in different lists are equal when their question and answer
        /// match.
        /// </summary>
        public bool IsEqual(ABPair peer)
        {
            return _question.IsEqual(peer.Question) && _answer.IsEqual(peer.Answer);
        }

        /// <summary>
        /// Returns false if the answer is a say: all answers... or if the answer is not
        /// an integer.
        /// </summary>
        public bool GetInt(out int num)
        {
            // num is 0 on every false return.
            num = 0;
            // An all-answers entry has no single value, so it never yields a number.
            if (_answer.AllAnswers)
            {
                return false;
            }
            Object ansVal = _answer.Answer;
            // Any primitive counts, including bool, char and double. A double is rounded to the
            // nearest integer (2.5 gives 2), true gives 1, a char gives its code, and a long
            // outside the int range throws OverflowException. Strings and decimals return false.
            if (ansVal.GetType().GetTypeInfo().IsPrimitive)
            {
                num = Convert.ToInt32(ansVal);
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            // Prints this pair and then the rest of the chain through Next, for example
            // "(3,a)(5,b)". The cost grows with the length of the chain.
            string pairStr = "(" + Question.QuestionID + "," + Answer.GetString() + ")";
            if (Next != null)
            {
                pairStr += Next.ToString();
            }
            return pairStr;
        }
    }
}
