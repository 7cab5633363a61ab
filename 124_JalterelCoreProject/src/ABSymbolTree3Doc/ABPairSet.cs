using System.Linq;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// A collection of question/answer pairs.
    /// </summary>
    public class ABPairSet
    {
        /// <summary>
        /// Points to the head of the pair list.
        /// </summary>
        public ABPair Head { get; private set; }

        /// <summary>
        /// points to the tail of the pair list.
        /// </summary>
        public ABPair Tail { get; private set; }

        private ABPair _handlerPair = null;

        /// <summary>
        /// When a handler requests a prompt from this set, the working answer pair assigned to it is returned.
        /// When that handler tries again, the next ABPair in the ABPairSet will be returned as the answer.
        /// Handlers this answer pair assigned to work with the answers identified here. The handler pair is then
        /// scanned for matching the current working answer pair. That working pair is advanced and current working
        /// pair is harvested for its answer token.
        /// </summary>
        public ABPair HandlerPair
        {
            get { return _handlerPair; }
            set { _handlerPair = value; }
        }

        /// <summary>
        /// Points to the default, "all other questions" answer pair. This will be the pair following the head.
        /// </summary>
        public ABPair Base
        {
            get
            {
                if (Head != null)
                {
                    // Base is the second pair. With zero or one pair it is null.
                    return Head.Next;
                }
                return null;
            }
        }

        private ABPair _workingPair = null;

        public ABPairSet()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public ABPairSet(ABPairSet peer)
        {
            // Pairs are copied one by one. If the source's HandlerPair is in its list, the copy's
            // HandlerPair is the matching new pair.
            AppendPairSet(peer);
        }

        /// <summary>
        /// As it says.
        /// </summary>
        public void RemoveAll()
        {
            Head = null;
            Tail = null;
            // Handler and working references are cleared with the list, so neither points at a
            // dropped pair.
            _handlerPair = null;
            _workingPair = null;
        }

        /// <summary>
        /// As it says.
        /// </summary>
        public void Set(ABPairSet set)
        {
            // The set is cleared first, so Set replaces the contents rather than appending.
            RemoveAll();
            AppendPairSet(set);
        }

        /// <summary>
        /// Adds the pair to the tail of the question/answer log.
        /// </summary>
        /// <param name="pair">The new pair which will be the tail of the list.</param>
        /// <returns>The created ABPair with links</returns>
        public ABPair AddPairToTail(ABPair pair)
        {
            // A copy is linked rather than the argument, so the caller's pair and its links are
            // never changed.
            ABPair newPair = new ABPair(pair);
            if (Head == null)	// empty list
            {
                newPair.Prev = null;
                Head = newPair;
            }
            else
            {
                newPair.Prev = Tail;
                // With a non-null Head, Tail should also be set. The check keeps a half-filled
                // state from throwing.
                if (Tail != null)
                {
                    Tail.Next = newPair;
                }
            }
            // The new tail must end the list even if the copied pair carried a Next.
            newPair.Next = null;
            Tail = newPair;
            return newPair;
        }

        /// <summary>
        /// Adds the pair to the head of the question/answer log.
        /// </summary>
        /// <param name="pair">The new pair which will be the head of the list.</param>
        /// <returns>The created ABPair with links</returns>
        public ABPair AddPairToHead(ABPair pair)
        {
            // As with the tail add, a copy is linked, not the caller's pair.
            ABPair newPair = new ABPair(pair);
            if (Tail == null)	// empty list
            {
                newPair.Next = null;
                Tail = newPair;
            }
            else
            {
                newPair.Next = Head;
                if (Head != null)
                {
                    Head.Prev = newPair;
                }
            }
            // The new head must start the list even if the copied pair carried a Prev.
            newPair.Prev = null;
            Head = newPair;
            return newPair;
        }

        /// <summary>
        /// Removes the pair identified by "pair." 
        /// </summary>
        /// <param name="pair">the pair to remove</param>
        /// <returns>True if the pair was removed.</returns>
        public bool RemovePair(ABPair pair)
        {
            // An empty list has nothing to unlink, so false is returned without touching the pair.
            if (Tail == null || Head == null)
            {
                return false;
            }

            // Clear references to the removed pair before unlinking, so StartPair and HandlerPair
            // never reach a pair outside the list.
            if (_handlerPair == pair)
            {
                _handlerPair = null;
            }
            if (_workingPair == pair)
            {
                _workingPair = null;
            }

            // The pair must belong to this list, because only its own links are used to find the
            // neighbours. A pair from another list would relink that list and could reset Head or
            // Tail here.
            ABPair pairPrev = pair.Prev;
            ABPair pairNext = pair.Next;

            if (pairPrev != null)
            {
                pairPrev.Next = pairNext;
            }
            else
            {
                // With no previous pair, the removed pair was the head. Its successor becomes the
                // head, or null if the list is now empty.
                Head = pairNext;
            }
            if (pairNext != null)
            {
                pairNext.Prev = pairPrev;
            }
            else
            {
                // The removed pair keeps its own Prev and Next values.
                Tail = pairPrev;
            }

            return true;
        }

        /// <summary>
        /// remove the last pair.
        /// </summary>
        public bool RemovePairFromTail()
        {
            if (Tail == null)
            {
                return false;
            }
            return RemovePair(Tail);
        }

        /// <summary>
        /// remove the first pair.
        /// </summary>
        public bool RemovePairFromHead()
        {
            if (Head == null)
            {
                return false;
            }
            return RemovePair(Head);
        }

        /// <summary>
        /// Returns the pair after the working pair, or the head when there is no working pair.
        /// </summary>
        public ABPair StartPair
        {
            get
            {
                // With no working pair, the scan starts at Head. Otherwise it starts after the
                // working pair, and that is null when the working pair is the tail.
                if (_workingPair != null)
                {
                    return _workingPair.Next;
                }
                return Head;
            }
        }

        /// <summary>
        /// Appends the pair set
        /// </summary>
        private void AppendPairSet(ABPairSet set)
        {
            for (ABPair pair = set.Head; pair != null; pair = pair.Next)
            {
                ABPair workPair = AddPairToTail(pair);
                // The handler is mapped only once, and only when this set has none yet, so an
                // existing HandlerPair is kept.
                if (pair == set.HandlerPair && HandlerPair == null)
                {
                    HandlerPair = workPair;
                }
            }
        }

        /// <summary>
        /// Assigns the working handler to the default pair.
        /// </summary>
        public void ResetWorkingHandler()
        {
            // After a reset, StartPair returns the pair after HandlerPair. With no handler, it
            // returns Head.
            _workingPair = _handlerPair;
        }
    }
}
