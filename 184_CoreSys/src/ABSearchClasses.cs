using System;

namespace Core.Sys
{
    public class ABLargeObject
    {
        private ABLargeObjectType _type;
        private object _data;

        public ABLargeObject()
        {
        }

        public ABLargeObject(ABLargeObjectType type, object data)
        {
            _type = type;
            _data = data;
        }

        public ABLargeObjectType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }

    /// <summary>
    /// ABEnum - used to help enumerate through PairSets.
    /// </summary>
    public class ABEnum
    {
        // ItemNum
        //
        // The _itemNum field is used by the search provider to determine the next answer in a list.
        // It has no meaning to ABQueries.

        private int _itemNum;

        // LastAnswer
        //
        // The last answer found during enumeration; it can be set and later read back.

        private object _lastAnswer;

        // This is the Filter to use during enumeration
        private ABPairSet _psWorking;

        // Handler-specific data used between invocations of ABPairSetHandlerProc
        private object _pABHandlerData;

        public ABEnum()
        {
        }

        /// <summary>
        /// The set is kept by reference, not copied, so later changes to it are seen during the
        /// walk.
        /// </summary>
        public ABEnum(ABPairSet pairSet)
        {
            _psWorking = pairSet;
        }

        public int ItemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }

        public object LastAnswer
        {
            get { return _lastAnswer; }
            set { _lastAnswer = value; }
        }

        public ABPairSet GetFilter()
        {
            return _psWorking;
        }

        public Object ABHandlerData
        {
            get { return _pABHandlerData; }
            set { _pABHandlerData = value; }
        }
    }

    /*
     ABPairSet
     *
     * ABPairSets are ordered lists of ABPairs.  It is a list of conditions used by ABQueries to conduct
     * searches and retrieve results.
     *
     * Set Operation - Clears this set and appends copies of all the pairs of SOURCE to it.  The handler
     * pair of SOURCE is carried over to its copy.
     *
     * AddPairToTail - Appends a copy of the specified ABPair to the end of the chain and returns the copy.
     *
     * AddPairToHead - Adds a copy of the specified ABPair to the front of the chain and returns the copy.
     *
     * RemovePair - Remove the specified ABPair from the set.  This function does not make copies of anything;
     * it merely removes the link to the ABPair in the set.
     */

    public class ABPairSet
    {
        private ABPair _handlerPair;
        private ABPair _workingPair;

        public ABPairSet()
        {
        }

        public ABPairSet([NotNull] ABPairSet peer)
        {
            // Append all the Pairs from the peer into this collection
            AppendPairSet(peer);
        }

        /// <summary>
        /// Dropping Head and Tail empties the set without unlinking the pairs; anyone still holding
        /// those pairs keeps their old links.
        /// </summary>
        public void RemoveAll()
        {
            Head = null;
            Tail = null;
            _handlerPair = null;
            _workingPair = null;
        }

        public void Set([NotNull] ABPairSet set)
        {
            // Clear the existing values and copy over the values from the specified PairSet
            RemoveAll();
            AppendPairSet(set);
        }

        /// <summary>
        /// The set always links a new copy, never the caller's pair, so the pair passed in can be
        /// reused or changed afterwards without touching the chain.
        /// </summary>
        public ABPair AddPairToTail([NotNull] ABPair pair)
        {
            // Create a copy of the pair we're going to add to the end
            ABPair newPair = new ABPair(pair);

            // If this is the first Pair, we need to setup the Head pointer
            if (Head == null)
            {
                newPair.Prev = null;
                Head = newPair;
            }
            else
            {
                // Just add the new Pair object onto the Tail of the chain
                newPair.Prev = Tail;
                if (Tail != null)
                    Tail.Next = newPair;
            }

            // Make sure the new Pair object is setup correctly, and update the Tail pointer
            newPair.Next = null;
            Tail = newPair;

            // Return a pointer to the Pair that was just added
            return newPair;
        }

        public ABPair AddPairToHead([NotNull] ABPair pair)
        {
            // Create a copy of the Pair we're going to add to the head
            ABPair newPair = new ABPair(pair);

            // If this is the first Pair, we need to setup the Tail pointer also
            if (Tail == null)
            {
                newPair.Next = null;
                Tail = newPair;
            }
            else
            {
                // Just add the new Pair object onto the Head of the chain
                newPair.Next = Head;
                if (Head != null)
                    Head.Prev = newPair;
            }

            // Make sure the new Pair object is setup correctly, and update the Head pointer
            newPair.Prev = null;
            Head = newPair;

            // Return a pointer to the Pair that was just added
            return newPair;
        }

        /// <summary>
        /// The pair is assumed to belong to this set; its own Prev and Next are left unchanged, and
        /// a pair from another set would rewrite Head or Tail here from that set's links.
        /// </summary>
        public bool RemovePair([NotNull] ABPair pair)
        {
            // Make sure there's some items in the list
            if ((Tail == null) || (Head == null))
                return false;

            // If the handlerPair or workingPair are set to be the current pair, then set them to be null
            // as the item is invalid now it is being removed.
            if (_handlerPair == pair)
                _handlerPair = null;
            if (_workingPair == pair)
                _workingPair = null;

            // Update the current Pairs chain
            ABPair prevPair = pair.Prev;
            ABPair nextPair = pair.Next;

            if (prevPair != null)
                prevPair.Next = nextPair;
            else
                Head = nextPair;
            if (nextPair != null)
                nextPair.Prev = prevPair;
            else
                Tail = prevPair;

            // Return success.
            return true;
        }

        public bool RemovePairFromTail()
        {
            if (Tail == null)
                return false;

            // Remove the Tail object from the list
            return RemovePair(Tail);
        }

        public bool RemovePairFromHead()
        {
            if (Head == null)
                return false;

            // Remove the Head object from the list
            return RemovePair(Head);
        }

        public ABPair StartPair
        {
            // Walking restarts after the working pair when there is one, otherwise at Head;
            // RemovePair clears the working pair, which sends the walk back to Head.
            get
            {
                if (_workingPair != null)
                    return _workingPair.Next;
                else
                    return Head;
            }
        }

        /// <summary>
        /// Add/Append all the items from the specified peer to the PairSet.  Set the HandlerPair if the
        /// current (we're adding to) pairSet does not have a HandlerPair set.
        /// </summary>
        /// <param name="set"></param>
        private void AppendPairSet([NotNull] ABPairSet set)
        {
            // A self-append is not supported: with set equal to this, each copy goes onto the tail
            // being walked and the loop never ends.
            ABPair pair = set.Head;
            while (pair != null)
            {
                // Add the specified Pair to the pairSet and set the HandlerPair if required.
                ABPair newPair = AddPairToTail(pair);
                // The first pair that is the source's handler sets the handler only if this set
                // has none yet, so an existing handler is kept.
                if (pair == set.HandlerPair && HandlerPair == null)
                    HandlerPair = newPair;

                pair = pair.Next;
            }
        }

        public ABPair Head { get; private set; }

        public ABPair Tail { get; private set; }

        public ABPair HandlerPair
        {
            get { return _handlerPair; }
            set { _handlerPair = value; }
        }

        /// <summary>
        /// Base skips the first pair in the chain and is null when the set holds fewer than two
        /// pairs.
        /// </summary>
        public ABPair Base
        {
            get
            {
                if (Head != null)
                    return Head.Next;
                else
                    return null;
            }
        }

        /// <summary>
        /// The working pair becomes the handler pair, so StartPair then begins just past the
        /// handler.
        /// </summary>
        public void ResetWorkingHandler()
        {
            _workingPair = _handlerPair;
        }
    }

    /*
     ABPair
     *
     * A question and its answer, linked to its neighbours in an ABPairSet.
     */
    public class ABPair
    {
        private ABQuestion _question;
        private ABAnswer _answer;
        private ABPair _prev;
        private ABPair _next;

        public ABPair([NotNull] string question, object answer)
        {
            _question = new ABQuestion(question);
            _answer = new ABAnswer(answer);
        }

        /// <summary>
        /// This sets the answer through the property, so AllAnswers ends up false even when answer
        /// is null.
        /// </summary>
        public ABPair(int questionID, object answer)
        {
            _question = new ABQuestion(questionID);

            _answer = new ABAnswer();
            _answer.Answer = answer;
        }

        public ABPair([NotNull] ABQuestion question, [NotNull] ABAnswer answer)
        {
            _question = new ABQuestion(question);
            _answer = new ABAnswer(answer);
        }

        public ABPair([NotNull] ABPair peer)
        {
            _question = new ABQuestion(peer.Question);
            _answer = new ABAnswer(peer.Answer);
        }

        /// <summary>
        /// Unlike the copy constructor, Assign also takes the peer's links, so this pair then
        /// points at the peer's neighbours while none of them point back to it.
        /// </summary>
        public void Assign([NotNull] ABPair peer)
        {
            _question = new ABQuestion(peer.Question);
            _answer = new ABAnswer(peer.Answer);
            _prev = peer._prev;
            _next = peer._next;
        }

        public bool IsEqual([NotNull] ABPair peer)
        {
            return _question.IsEqual(peer.Question) && _answer.IsEqual(peer.Answer);
        }

        /// <summary>
        /// Only primitive answers count, so a string "12" or a decimal returns false here even
        /// though ABAnswer.GetInt would convert them.
        /// </summary>
        public bool GetInt(out int num)
        {
            num = 0;
            if (_answer.AllAnswers)
                return false;

            object answer = _answer.Answer;

            if (answer != null && answer.GetType().IsPrimitive)
            {
                // An out-of-range primitive such as a double of 1e12 makes Convert throw an
                // OverflowException here; it is not caught.
                num = Convert.ToInt32(answer);
                return true;
            }

            return false;
        }

        [NotNull]
        public ABQuestion Question
        {
            get { return _question; }
            set { _question = value; }
        }

        [NotNull]
        public ABAnswer Answer
        {
            get { return _answer; }
            set { _answer = value; }
        }

        public int AnswerID
        {
            get { return _answer.AnswerID; }
        }

        public ABPair Prev
        {
            get { return _prev; }
            set { _prev = value; }
        }

        public ABPair Next
        {
            get { return _next; }
            set { _next = value; }
        }

        /// <summary>
        /// The string runs from this pair to the end of the chain, e.g. "(7,abc)(0,)" for an ID
        /// pair followed by an AllAnswers pair; recursion depth grows with the chain length.
        /// </summary>
        public override string ToString()
        {
            String s = "(" + Question.QuestionID + "," + Answer.GetString() + ")";

            if (Next != null)
                s += Next.ToString();

            return s;
        }
    }

    /*
    Abstraction class for answers.  Can hold numbers and state as objects.

    The _allAnswers flag can be set for a specific answer; two answers that both have it set are equal.

    If the answer for a pairset is null, it will do an exact match.
     */
    public class ABAnswer
    {
        private bool _allAnswers;
        private object _answer;

        /// <summary>
        /// Default Constructor - set the value to AllAnswers
        /// </summary>
        public ABAnswer()
        {
            _allAnswers = true;
        }

        public ABAnswer(object answer)
        {
            _answer = answer;
        }

        public ABAnswer([NotNull] ABAnswer peer)
        {
            Assign(peer);
        }

        public void Assign([NotNull] ABAnswer peer)
        {
            _allAnswers = peer._allAnswers;
            _answer = peer._answer;
        }

        public bool IsEqual([NotNull] ABAnswer peer)
        {
            // Two AllAnswers answers are equal whatever values they hold, and an AllAnswers answer
            // never equals a concrete one, even a null one.
            if (_allAnswers && peer._allAnswers)
                return true;

            if (_allAnswers != peer._allAnswers)
                return false;

            if (_answer == null && peer._answer == null)
                return true;

            if (_answer == null || peer._answer == null)
                return false;

            // Comparison uses the stored object's Equals, so an Int32 5 and an Int64 5 are not
            // equal although GetInt returns 5 for both.
            return _answer.Equals(peer._answer);
        }

        /// <summary>
        /// Setting AllAnswers either way always discards the stored answer, so clearing the flag
        /// leaves a null answer that IsEqual matches only against another null.
        /// </summary>
        public bool AllAnswers
        {
            get { return _allAnswers; }
            set
            {
                _allAnswers = value;
                _answer = null;
            }
        }

        public int AnswerID
        {
            get
            {
                // Answers that cannot convert fall back to 0, which is the same value a genuine
                // zero answer gives.
                try
                {
                    return Convert.ToInt32(_answer);
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                _answer = value;
                _allAnswers = false;
            }
        }

        public object Answer
        {
            get { return _answer; }
            // Storing any answer, null included, clears AllAnswers; this is how an ABAnswer built
            // by the default constructor becomes a concrete answer.
            set
            {
                _answer = value;
                _allAnswers = false;
            }
        }

        public int GetInt()
        {
            try
            {
                return Convert.ToInt32(_answer);
            }
            catch
            {
                return 0;
            }
        }

        public long GetLong()
        {
            try
            {
                return Convert.ToInt64(_answer);
            }
            catch
            {
                return 0L;
            }
        }

        public double GetDouble()
        {
            try
            {
                return Convert.ToDouble(_answer);
            }
            catch
            {
                return 0d;
            }
        }

        public string GetString()
        {
            return Convert.ToString(_answer);
        }

        /// <summary>
        /// Any answer that is not an XWDateTime, null included, yields a newly constructed default
        /// XWDateTime.
        /// </summary>
        public XWDateTime GetXWDate()
        {
            if (_answer is XWDateTime)
                return (XWDateTime)_answer;
            return new XWDateTime();
        }
    }

    /*
    Abstraction class for questions, which identify an ABPair.
     */
    public class ABQuestion
    {
        private const int InvalidQuestionID = 0;

        private int _id;
        private string _question;

        public ABQuestion([NotNull] string question)
        {
            Question = question;
        }

        public ABQuestion(int tokenID)
        {
            QuestionID = tokenID;
        }

        public ABQuestion([NotNull] ABQuestion peer)
        {
            Assign(peer);
        }

        public void Assign([NotNull] ABQuestion peer)
        {
            _question = peer.Question;
            _id = peer.QuestionID;
        }

        /// <summary>
        /// Questions match by ID when both carry the same non-zero ID; only when both IDs are 0,
        /// meaning both were given as text, does the case-insensitive text comparison decide.
        /// </summary>
        public bool IsEqual([NotNull] ABQuestion peer)
        {
            // If the QuestionID's don't match, the questions are not equal
            if (_id != peer._id)
                return false;

            // If the question ID is not 0 then we have matched on QuestionID, return true;
            if (_id != InvalidQuestionID)
                return true;

            // Match on text question
            return String.Compare(_question, peer._question, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        public int QuestionID
        {
            // QuestionID is 0 if the question was given as text.
            // Setting it also sets the text question to "#" followed by the ID.
            get { return _id; }
            // The ID and the text stay in step: setting the ID to 42 makes the text "#42", while
            // setting the text resets the ID to 0, so a text question never matches an ID
            // question.
            set
            {
                _id = value;
                _question = "#" + _id;
            }
        }

        [NotNull]
        public string Question
        {
            get { return _question; }
            set
            {
                _question = value;
                _id = InvalidQuestionID;
            }
        }
    }
}
