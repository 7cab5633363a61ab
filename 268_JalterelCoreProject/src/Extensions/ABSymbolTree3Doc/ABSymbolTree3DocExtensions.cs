using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ABSymbolTree3Doc;



namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
    /// <summary>
    /// AB Code extensions for Jalterel.Core.Project.ABSymbolTree3Doc namespace
    /// </summary>
    public static class ABSymbolTree3DocExtensions
    {



        /// <summary>
        /// 			Copies (deeply) all properties of an instance of ABSymbolTree3Doc to another.
        ///             <para>
        ///             Store the source object in <paramref name="source" /> parameter and the destination object in
        ///             <paramref name="dest" /> parameter. All properties that are new collections are reset.
        ///             </para>
        /// </summary>
        /// <param name="source">The source object where data is to be copied from</param>
        /// <param name="dest">The destination object where data is to be copied to</param>
        public static void CopyTo(this IABSymbolTree3Doc source, IABSymbolTree3Doc dest)
        {
            // Copies the flag before the collections; the destination's lists are cleared first so
            // repeated copies never accumulate items.
            dest.DeleteIndexedAnswerCalled = source.DeleteIndexedAnswerCalled;

            dest.XpertVarItems.Clear();
            foreach (var item in source.XpertVarItems)
            {
                // Each child is created by the destination itself, so the copy belongs to the
                // destination tree and shares no node with the source.
                var itemCopy = dest.CreateXpertVarItem();
                item.CopyTo(itemCopy);
                dest.XpertVarItems.Add(itemCopy);
            }

            dest.IteratedXpertVarItems.Clear();
            foreach (var item in source.IteratedXpertVarItems)
            {
                var itemCopy = dest.CreateIteratedXpertVarItem();
                item.CopyTo(itemCopy);
                dest.IteratedXpertVarItems.Add(itemCopy);
            }
        }


        /// <summary>
        /// Gets the answer based on the provided pairs (question and answer)
        /// </summary>
        /// <param name="symbolDoc">The symbol document (master symbol string)</param>
        /// <param name="startPair">The start pair. Pass null if the first pair is being compared</param>
        /// <param name="pair">The pair (question and answer) with the answer being a valid variable value</param>
        /// <returns>True if the question is found and the answer updated</returns>
        public static bool GetAnswer(this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABPair pair)
        {
            IXpertValueBaseDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;
            ABPair lastFoundPair = null;

            // pathIsOK is false here, so a matching variable that still has children is skipped
            // and the search moves on to the next sibling.
            bool found = symbolDoc.Find(startPair, pair.Question, ref answerDoc, ref parentDoc, ref lastFoundPair, false);
            // answerDoc is only read when Find returned true, because every true return in the
            // Find overloads assigns it first.
            if (found)
                pair.Answer.Answer = answerDoc.Value;
            return found;
        }

        /// <summary>
        /// Gets the answer based on the provided pairs (question and answer)
        /// </summary>
        /// <param name="symbolDoc">The symbol document (master symbol string)</param>
        /// <param name="pair">The pair (question and answer) with the answer being a valid variable value</param>
        /// <returns>True if the question is found and the answer updated</returns>
        public static bool GetAnswer(this IABSymbolTree3Doc symbolDoc, ABPair pair) => symbolDoc.GetAnswer(null, pair);

        /// <summary>
        /// Does an iterable search if the start pair is not null for the specified doc item
        /// </summary>
        /// <param name="symbolDoc">DOc being searched (Only used to do compares)</param>
        /// <param name="doc">Item being compared</param>
        /// <param name="quest">Question being compared</param>
        /// <param name="answerDoc">Found item matching the question</param>
        /// <param name="parentDoc">Parent of the found item</param>
        /// <param name="pathIsOK">True if path question doesn't have children otherwise false and item won't be considered a match</param>
        /// <returns>True if a match is found otherwise false</returns>
        private static bool Find(this IABSymbolTree3Doc symbolDoc, IHasXpertVarChildren doc, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, bool pathIsOK)
        {
            // Returns the first sibling whose name matches and is a leaf (or any match when
            // pathIsOK); later matches are never seen.
            foreach (var itemDoc in doc.XpertVarItems)
            {
                if (symbolDoc.Compare(itemDoc, quest))
                {
                    // A name match alone is not enough: a node with children is a path step, not
                    // an answer, unless pathIsOK allows it.
                    if (pathIsOK || !itemDoc.HasChildren())
                    {
                        answerDoc = itemDoc;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Does an iterable search if the start pair is not null for the specified doc item
        /// </summary>
        /// <param name="symbolDoc">DOc being searched (Only used to do compares)</param>
        /// <param name="doc">Item being compared</param>
        /// <param name="quest">Question being compared</param>
        /// <param name="answerDoc">Found item matching the question</param>
        /// <param name="parentDoc">Parent of the found item</param>
        /// <param name="pathIsOK">True if path question doesn't have children otherwise false and item won't be considered a match</param>
        /// <returns>True if a match is found otherwise false</returns>
        private static bool Find(this IABSymbolTree3Doc symbolDoc, IHasXpertVarChildren doc, ABPair pair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            // Try variables
            foreach (var itemDoc in doc.XpertVarItems)
            {
                // Plain variables are tried before iterated ones, so a plain match wins when both
                // could lead to an answer.
                if (symbolDoc.Compare(itemDoc, pair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                    return true;
            }

            // Try iterated variables
            foreach (var itemDoc in doc.IteratedXpertVarItems)
            {
                if (symbolDoc.Compare(itemDoc, pair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Finds symbol question, value
        /// </summary>
        /// <param name="symbolDoc">Symbol string to find value from</param>
        /// <param name="startPair">Pair to start search at or null if searching from the beginning</param>
        /// <param name="quest">The question being compared</param>
        /// <param name="answerDoc">Found answer if any</param>
        /// <param name="pathIsOK">True if a path question doesn't have children otherwise false</param>
        /// <returns>True if a match is found otherwise false</returns>
        private static bool Find(this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            // The root is the default parent; the Compare overloads overwrite it as the search
            // descends, so after a failed search it may point at a partly matched branch.
            parentDoc = symbolDoc;  // Can by null if not found
            lastFoundPair = null;

            // Var search mode
            foreach (var itemDoc in symbolDoc.XpertVarItems )
            {
                // With a start pair the pair chain must be walked from the root; without one only
                // the root's direct children are checked.
                if (startPair != null)      // Iterated: search from end pair
                {
                    if (symbolDoc.Compare(itemDoc, startPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                        return true;
                }
                else                        // Non Iterated: search from begining
                {
                    if (symbolDoc.Compare(itemDoc, quest))
                    {
                        if (pathIsOK || !itemDoc.HasChildren())
                        {
                            answerDoc = itemDoc;
                            return true;
                        }
                    }
                }
            }

            // Iterated variables are only reachable through a pair chain, so a search without a
            // start pair never looks at them.
            if (startPair == null)
                return false;

            // Iterated search mode
            foreach (var itemDoc in symbolDoc.IteratedXpertVarItems)
            {
                if (symbolDoc.Compare(itemDoc, startPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Compares an XpertVarDoc item with a pair pointer using child values and the question to determine if it is a match
        /// </summary>
        /// <param name="symbolDoc">The master symbol document that contains the pair</param>
        /// <param name="doc">The XpertVarDoc doc being compared</param>
        /// <param name="pair">The A/B pair being used for the comparison that is used to determine if in this set of pair pointers the question and the answer match</param>
        /// <param name="answerDoc">The answer doc to be used as the new A/B pair answer value to continue to search for</param>
        /// <param name="parentDoc">The parent document where the specified symbolDoc and pair are located in</param>
        /// <param name="lastFoundPair">The most recently found ABPair</param>
        /// <param name="pathIsOK">If the path doesn't have children but it is the last pair in the search</param>
        /// <returns>True if to document match otherwise false and the search continues with the next item</returns>
        private static bool Compare(this IABSymbolTree3Doc symbolDoc, IXpertVarDoc doc, ABPair pair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            // Only a variable with children can be a step in the path, and both its name and its
            // value must match the pair.
            if (doc.HasChildren() && doc.Compare(pair))
            {
                lastFoundPair = pair;
                parentDoc = doc;
                // More pairs continue the chain-walk below this node; at the end of the chain the
                // question is looked up among this node's direct children.
                var nextPair = pair.Next;
                if (nextPair != null)
                    return symbolDoc.Find((IHasXpertVarChildren)doc, nextPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK);
                else
                    return symbolDoc.Find((IHasXpertVarChildren)doc, quest, ref answerDoc, ref parentDoc, pathIsOK);
            }

            return false;
        }

        /// <summary>
        /// Compares an IteratedXpertVarDoc item with a pair pointer using child values and the question to determine if it is a match
        /// </summary>
        /// <param name="symbolDoc">The master symbol document that contains the pair</param>
        /// <param name="doc">The IteratedXpertVarDoc doc being compared</param>
        /// <param name="pair">The A/B pair being used for the comparison that is used to determine if in this set of pair pointers the question and the answer match</param>
        /// <param name="answerDoc">The answer doc to be used as the new A/B pair answer value to continue to search for</param>
        /// <param name="parentDoc">The parent document where the specified symbolDoc and pair are located in</param>
        /// <param name="lastFoundPair">The most recently found ABPair</param>
        /// <param name="pathIsOK">If the path doesn't have children but it is the last pair in the search</param>
        /// <returns>True if to document match otherwise false and the search continues with the next item</returns>
        private static bool Compare(this IABSymbolTree3Doc symbolDoc, IIteratedXpertVarDoc doc, ABPair pair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            var nextPair = pair.Next;
            // The iterated variable matches on name, then the pair's answer picks which item to
            // descend into; only the first item equal to the answer is tried.
            if (doc.Compare(pair.Question))
            {
                lastFoundPair = pair;
                parentDoc = doc;
                foreach (var itemDoc in doc.Items)
                {
                    if(itemDoc.Compare(pair.Answer))
                    {
                        // At the end of the chain the item becomes the parent and the final lookup
                        // runs with pathIsOK false, so only a leaf can be the answer.
                        if (nextPair == null) // if this is the last pair check to see if it has children
                        {
                            parentDoc = itemDoc;
                            return symbolDoc.Find((IHasXpertVarChildren)itemDoc, quest, ref answerDoc, ref parentDoc, false);
                        }
                        return symbolDoc.Find((IHasXpertVarChildren)itemDoc, nextPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares a symbol doc XpertVar item to see if it matches the specified question
        /// </summary>
        /// <param name="symbolDoc">The master symbol document</param>
        /// <param name="doc">The XpertVarDoc item being compared</param>
        /// <param name="question">Question (A from the A/B Code pair) to be compared</param>
        /// <returns>True if the symbol doc item matches the question, false if not</returns>
        private static bool Compare(this IABSymbolTree3Doc symbolDoc, IXpertVarDoc doc, ABQuestion question)
        {
            // The root document plays no part in this comparison; only the item's name and enum
            // flag are checked.
            return doc.Compare(question);
        }
    }

}
