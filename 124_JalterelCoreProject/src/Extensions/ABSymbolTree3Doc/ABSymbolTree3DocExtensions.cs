/*
 * Extension methods that read, write, delete and enumerate answers in a tree of question/answer
 * docs, where a chain of ABPair steps linked by Next selects a path of nodes below the root. Plain
 * nodes (XpertVarItems) hold one value and may have children, while iterated nodes
 * (IteratedXpertVarItems) hold a list of value items for indexed answers. The Find and Compare
 * helpers walk the path for single answers. The FindIndexed family walks it for indexed answers
 * and turns a plain node that matches the asked question into an iterated node with one item. When
 * a path ends early, the deepest matched node and pair go to CreatePath or CreateIndexPath, and
 * enumeration caches its iterated node in ABEnum.ABHandlerParent, re-finding it after a delete
 * sets DeleteIndexedAnswerCalled.
 */
namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
    using System.Linq;
    using Jalterel.Core.Project.ABSymbolTree3Doc;

    public static class ABSymbolTree3DocExtensions
    {
        #region CopyTo

        /// <summary>
        /// Replaces dest's contents with copies of source's. Both lists are cleared first and
        /// rebuilt from new items made by dest's own factories, each filled by that item's CopyTo.
        /// The delete flag is copied as well, so a pending enumeration re-lookup carries over to
        /// dest.
        /// </summary>
        public static void CopyTo(this IABSymbolTree3Doc source, IABSymbolTree3Doc dest)
        {
            dest.DeleteIndexedAnswerCalled = source.DeleteIndexedAnswerCalled;

            dest.XpertVarItems.Clear();

            foreach (var item in source.XpertVarItems)
            {
                var newItem = dest.CreateXpertVarItem();
                item.CopyTo(newItem);
                dest.XpertVarItems.Add(newItem);
            }

            dest.IteratedXpertVarItems.Clear();

            foreach (var item in source.IteratedXpertVarItems)
            {
                var newItem = dest.CreateIteratedXpertVarItem();
                item.CopyTo(newItem);
                dest.IteratedXpertVarItems.Add(newItem);
            }
        }

        #endregion

        #region Empty and IsEmpty

        /// <summary>
        /// Clears both child lists. DeleteIndexedAnswerCalled is left as it was.
        /// </summary>
        public static void Empty(this IABSymbolTree3Doc doc)
        {
            doc.XpertVarItems.Clear();
            doc.IteratedXpertVarItems.Clear();
        }

        /// <summary>
        /// True only when both lists have no items. The delete flag is not looked at.
        /// </summary>
        public static bool IsEmpty(this IABSymbolTree3Doc doc)
        {
            return doc.XpertVarItems.Count == 0 && doc.IteratedXpertVarItems.Count == 0;
        }       

        #endregion

        #region Add, Save, Delete Answer

        #region Add

        /// <summary>
        /// Appends pair's answer as a new item of the iterated node for pair.Question under the
        /// filter path, building any missing part of the path. The search runs with item number
        /// int.MaxValue and its return value is ignored. It only serves to leave in parentDoc and
        /// lastFoundPair the deepest node and pair it matched.
        /// </summary>
        public static bool AddIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPair filter, ABPair pair)
        {
            IIXV_ValueDoc firstMatch = null;
            IXpertBaseDoc parentDoc = null;
            ABPair lastFoundPair = null;
            FindIndexed(symbolDoc, int.MaxValue, filter, pair.Question, ref firstMatch, out parentDoc, ref lastFoundPair);

            IIteratedXpertVarDoc parentOfNewParent = null;
            // Building resumes at the pair after the last matched one. Example: filter A→B→C where
            // A and B match, so lastFoundPair is B and building starts at C. When no pair matched,
            // the whole filter is built from the root, and when all matched, next is null and an
            // existing iterated node is reused. When an iterated node matches a step's question
            // but no item matches its answer, lastFoundPair stays at the step before, so that
            // answer is added there as a new item.
            var next = lastFoundPair != null ? lastFoundPair.Next : filter;

            if (symbolDoc.CreateIndexPath(parentDoc, next, out parentOfNewParent, pair.Question))
            {
                // CreateIndexPath always yields an iterated node, so the answer becomes one more
                // entry in its Items list. No check is made for an item with an equal value.
                var newAnswerDoc = parentOfNewParent.CreateItem();
                newAnswerDoc.Value = pair.Answer.Answer;
                parentOfNewParent.Items.Add(newAnswerDoc);
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// The set overloads throughout this class only pass the set's StartPair on as the chain.
        /// </summary>
        public static bool AddIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPairSet filter, ABPair pair)
        {
            return symbolDoc.AddIndexedAnswer(filter.StartPair, pair);
        }       
        
        #endregion
               
        #region Get

        /// <summary>
        /// Takes the chain from the enumeration's own filter, so the caller passes only the
        /// enumeration state.
        /// </summary>
        public static bool GetNextIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABEnum enumInfo, ABPair pair)
        {
            return symbolDoc.GetNextIndexedAnswer(enumInfo.GetFilter().StartPair, enumInfo, pair);
        }

        /// <summary>
        /// Writes the answer at enumInfo.ItemNum for pair.Question into pair.Answer. Item 0 does a
        /// full path search and stores the iterated node found in enumInfo.ABHandlerParent. Later
        /// items are read from that node by position without searching the path again, unless a
        /// delete happened since.
        /// </summary>
        public static bool GetNextIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABEnum enumInfo, ABPair pair)
        {
            var itemNum = enumInfo.ItemNum;

            if (itemNum == 0)
            {
                IIXV_ValueDoc parentItemDoc = null;
                IXpertBaseDoc lastFoundDoc;
                ABPair lastFoundPair = null;

                if (symbolDoc.FindIndexed(0, startPair, pair.Question, ref parentItemDoc, out lastFoundDoc, ref lastFoundPair))
                {
                    pair.Answer.Answer = parentItemDoc.Value;
                    // Every successful FindIndexed leaves an iterated node in parentDoc, so this
                    // cast holds. That node is the one later item numbers index into.
                    enumInfo.ABHandlerParent = (IIteratedXpertVarDoc)lastFoundDoc;
                    
                    return true;
                }
            }
            else
            {
                // A delete sets this flag, and it is cleared here so the node is looked up once
                // per delete. The node found replaces the cached parent. If the question can no
                // longer be found, the enumeration ends with false.
                if (symbolDoc.DeleteIndexedAnswerCalled)
                {
                    symbolDoc.DeleteIndexedAnswerCalled = false;

                    IIXV_ValueDoc parentItemDoc = null;
                    IXpertBaseDoc lastFoundDoc;
                    ABPair lastFoundPair = null;

                    if (!symbolDoc.FindIndexed(0, startPair, pair.Question, ref parentItemDoc, out lastFoundDoc, ref lastFoundPair))
                    {
                        return false;
                    }

                    enumInfo.ABHandlerParent = (IIteratedXpertVarDoc)lastFoundDoc;
                }
                // This requires that item 0 was fetched first, because ABHandlerParent is set there
                // or by the re-lookup after a delete. ElementAtOrDefault yields null past the end,
                // and the enumeration then reports no more items.
                var itemDoc = enumInfo.ABHandlerParent.Items.ElementAtOrDefault(itemNum);

                if (itemDoc != null)
                {
                    pair.Answer.Answer = itemDoc.Value;
                    
                    return true;
                }
            }

            return false;
        }

        public static bool GetIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPairSet filter, int itemNum, ABPair pair)
        {
            return symbolDoc.GetIndexedAnswer(filter.StartPair, itemNum, pair);
        }

        /// <summary>
        /// Fetches the itemNum-th indexed answer for pair.Question under the path. On a miss at
        /// item 0 it falls back to a plain answer at the same path. If one exists, it is written
        /// into pair and then added as an indexed answer, and the result is the outcome of that
        /// add. For any other item number a miss just returns false.
        /// </summary>
        public static bool GetIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPair startPair, int itemNum, ABPair pair)
        {
            IIXV_ValueDoc firstMatch = null;
            IXpertBaseDoc parentDoc = null;
            ABPair lastFoundPair = null;

            if (symbolDoc.FindIndexed(itemNum, startPair, pair.Question, ref firstMatch, out parentDoc, ref lastFoundPair))
            {
                pair.Answer.Answer = firstMatch.Value;                
                
                return true;
            }

            if (itemNum == 0)
            {
                if (symbolDoc.GetAnswer(startPair, pair))
                {
                    return symbolDoc.AddIndexedAnswer(startPair, pair);
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Looks up a single non-indexed answer. Find runs with pathIsOK false, so a plain node
        /// matching the question counts only if it has no children, since a node with children is a
        /// path step.
        /// </summary>
        public static bool GetAnswer(this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABPair pair)
        {
            IXpertValueBaseDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;
            ABPair lastFoundPair;

            if (symbolDoc.Find(startPair, pair.Question, ref answerDoc, ref parentDoc, out lastFoundPair))
            {
                pair.Answer.Answer = answerDoc.Value;
                
                return true;
            }

            return false;
        }

        public static bool GetAnswer(this IABSymbolTree3Doc symbolDoc, ABPairSet set, ABPair pair)
        {
            return symbolDoc.GetAnswer(set.StartPair, pair);
        }

        /// <summary>
        /// A null start pair searches only the root's plain nodes. Iterated nodes at the root are
        /// not looked at.
        /// </summary>
        public static bool GetAnswer(this IABSymbolTree3Doc symbolDoc, ABPair pair)
        {
            return symbolDoc.GetAnswer((ABPair)null, pair);
        }
        #endregion

        #region Save
        
        /// <summary>
        /// Overwrites the value of the existing answer for pair.Question under startPair. Otherwise
        /// it builds the missing rest of the path and adds the answer at its end. Example: path A→B
        /// where only A matches, so lastFoundPair is A. CreatePath then adds B below A's node, and
        /// the answer goes below B.
        /// </summary>
        public static bool SaveAnswer(this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABPair pair)
        {
            IXpertValueBaseDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;
            ABPair lastFoundPair;

            if (symbolDoc.Find(startPair, pair.Question, ref answerDoc, ref parentDoc, out lastFoundPair))
            {
                answerDoc.Value = pair.Answer.Answer;
                
                return true;
            }

            IXpertBaseDoc newParentDoc;
            // When no pair matched, building starts at the root, which Find left as parentDoc,
            // with the whole startPair chain.
            var next = lastFoundPair != null ? lastFoundPair.Next : startPair;

            if (symbolDoc.CreatePath(parentDoc, next, out newParentDoc))
            {
                symbolDoc.AddAnswer(newParentDoc, pair);
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds pair's answer as a child of parentDoc and returns the new node, which CreatePath
        /// hangs the next step under. An iterated parent gets a new item holding only the answer
        /// value. Any other parent must implement IHasXpertVarChildren, or the cast throws, and
        /// gets a plain node filled from the whole pair by PutABPair.
        /// </summary>
        private static IXpertBaseDoc AddAnswer(this IABSymbolTree3Doc symbolDoc, IXpertBaseDoc parentDoc, ABPair pair)
        {
            var container = parentDoc as IIteratedXpertVarDoc;

            if (container != null)
            {
                var iteratedDoc = container;
                var iv = iteratedDoc.CreateItem();
                iv.Value = pair.Answer.Answer;
                iteratedDoc.Items.Add(iv);
                
                return iv;
            }
            
            var container2 = (IHasXpertVarChildren)parentDoc;
            var xvDoc = container2.CreateXpertVarItem();
            xvDoc.PutABPair(pair);
            container2.XpertVarItems.Add(xvDoc);
            
            return xvDoc;
        }

        public static bool SaveAnswer(this IABSymbolTree3Doc symbolDoc, ABPairSet filter, ABPair pair)
        {
            return symbolDoc.SaveAnswer(filter.StartPair, pair);
        }

        /// <summary>
        /// A null start pair overwrites an existing childless root node for the question. If there
        /// is none, it adds a new plain node to the root.
        /// </summary>
        public static bool SaveAnswer(this IABSymbolTree3Doc symbolDoc, ABPair pair)
        {
            return symbolDoc.SaveAnswer((ABPair)null, pair);
        }
        #endregion

        #region Delete
        
        /// <summary>
        /// Removes the answer node Find locates for question from the node Find left in parentDoc.
        /// Because pathIsOK is false, that is a childless plain node. Only the first match is
        /// removed, and the enumeration's delete flag is not set here.
        /// </summary>
        public static bool DeleteAnswer(this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABQuestion question)
        {
            IXpertValueBaseDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;
            ABPair lastFoundPair;

            if (symbolDoc.Find(startPair, question, ref answerDoc, ref parentDoc, out lastFoundPair))
            {
                symbolDoc.RemoveValueFromParentDoc(parentDoc, answerDoc);
                
                return true;
            }

            return false;
        }

        public static bool DeleteAnswer(this IABSymbolTree3Doc symbolDoc, ABPairSet set, ABQuestion question)
        {
            return symbolDoc.DeleteAnswer(set.StartPair, question);
        }

        /// <summary>
        /// A null start pair deletes only among the root's plain nodes.
        /// </summary>
        public static bool DeleteAnswer(this IABSymbolTree3Doc symbolDoc, ABQuestion question)
        {
            return symbolDoc.DeleteAnswer((ABPair)null, question);
        }

        /// <summary>
        /// Removes from the iterated node for pair.Question the first item whose value equals
        /// pair's answer. It then sets DeleteIndexedAnswerCalled, so a running enumeration looks
        /// its node up again before reading the next item.
        /// </summary>
        public static bool DeleteIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPair filter, ABPair pair)
        {
            IIXV_ValueDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;

            if (symbolDoc.FindIndexed(filter, pair, ref answerDoc, out parentDoc))
            {
                symbolDoc.RemoveValueFromParentDoc(parentDoc, answerDoc);
                symbolDoc.DeleteIndexedAnswerCalled = true;                
                
                return true;
            }

            return false;
        }

        public static bool DeleteIndexedAnswer(
            this IABSymbolTree3Doc symbolDoc,
            ABPairSet filter,
            ABPair pair)
        {
            return symbolDoc.DeleteIndexedAnswer(filter.StartPair, pair);
        }
        #endregion

        /// <summary>
        /// Not an extension method. It drops the cached iterated node so the enumeration no longer
        /// holds it, and always returns true.
        /// </summary>
        public static bool EndEnumeration(ABEnum enumInfo)
        {
            enumInfo.ABHandlerParent = null;

            return true;
        }

        #endregion

        #region ChangeIndexedAnswer

        /// <summary>
        /// Replaces the value of the first item equal to old's answer in the iterated node for
        /// old.Question. Old's answer is only the search key, and changed supplies the new value.
        /// Returns false when no item has that value.
        /// </summary>
        public static bool ChangeIndexedAnswer(this IABSymbolTree3Doc symbolDoc, ABPair filter, ABPair old, ABAnswer changed)
        {
            IIXV_ValueDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;

            if (symbolDoc.FindIndexed(filter, old, ref answerDoc, out parentDoc))
            {
				answerDoc.Value = changed.Answer;

				return true;	
            }
            
            return false;
        }

        public static bool ChangeIndexedAnswer(this IABSymbolTree3Doc doc, ABPairSet filter, ABPair old, ABAnswer changed)
        {
            return doc.ChangeIndexedAnswer(filter.StartPair, old, changed);
        }

        #endregion

        #region DoesIndexedAnswerExist

        /// <summary>
        /// True when qa's answer is one of the indexed items for qa.Question, or else when a plain
        /// answer for the question exists under the filter and matches by CompareCoerced. The
        /// indexed search can turn a matching plain node into an iterated one, so this check can
        /// change the tree.
        /// </summary>
        public static bool DoesIndexedAnswerExist(this IABSymbolTree3Doc symbolDoc, ABPair filter, ABPair qa)
        {
            // answer to indexed question?

            IIXV_ValueDoc answerDoc = null;
            IXpertBaseDoc parentDoc = null;

            if (symbolDoc.FindIndexed(filter, qa, ref answerDoc, out parentDoc))
            {
                return true;
            }

            // answer to non-indexed question?

            IXpertValueBaseDoc valueDoc = null;
            IXpertBaseDoc parentDoc2 = null;
            ABPair lastFoundPair = null;

            // pathIsOK true lets a plain node that has children count as the answer here.
            if (symbolDoc.Find(filter, qa.Question, ref valueDoc, ref parentDoc2, out lastFoundPair, true))
            {
                if (XpertVarDocExtensions.CompareCoerced(null, valueDoc.Value, qa.Answer.Answer))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool DoesIndexedAnswerExist(this IABSymbolTree3Doc symbolDoc, ABPairSet set, ABPair qa)
        {
            return symbolDoc.DoesIndexedAnswerExist(set.StartPair, qa);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds an indexed answer by value. The item-0 search locates the iterated node for
        /// pair.Question, and the answer returned is the first item in it whose Value equals pair's
        /// answer, not item 0. parentDoc stays the iterated node, so callers can remove or change
        /// the item in it.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc, ABPair startPair, ABPair pair, ref IIXV_ValueDoc answerDoc, out IXpertBaseDoc parentDoc)
        {
            ABPair lastFoundPair = null;
            
            if (symbolDoc.FindIndexed(0, startPair, pair.Question, ref answerDoc, out parentDoc, ref lastFoundPair))
            {
                var iteratedValueDoc = (IIteratedXpertVarDoc)parentDoc;
                answerDoc = iteratedValueDoc.Items.FirstOrDefault(c => c.Value.Equals(pair.Answer.Answer));
                
                return answerDoc != null;
            }
           
            return false;
        }

        /// <summary>
        /// Starts the indexed search at the root. With no start pair, root nodes are matched
        /// directly on the question; otherwise each root node is tried as the first path step. The
        /// search stops at the first root node that matched a step, even when the deeper search
        /// under it fails, so later siblings are not tried. On return parentDoc and lastFoundPair
        /// show how far the path got.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc,
            int itemNum,
            ABPair startPair,
            ABQuestion quest,
            ref IIXV_ValueDoc answerDoc,
            out IXpertBaseDoc parentDoc,
            ref ABPair lastFoundPair)
        {
            // Starting from the root means a caller that finds nothing builds from there.
            parentDoc = symbolDoc;
            lastFoundPair = null;

            foreach (var doc in symbolDoc.XpertVarItems)
            {
                if (startPair == null)
                {
                    // A plain root node answering the question becomes an iterated node with the
                    // same name. Its value becomes the only item, its plain and iterated children
                    // are copied under that item, and the plain node is replaced. The new item is
                    // returned whatever itemNum asked for.
                    if (symbolDoc.Compare(doc, quest))
                    {
                        var iteratedValueDoc = symbolDoc.CreateIteratedXpertVarItem();
                        var valueDoc = iteratedValueDoc.CreateItem();
                        valueDoc.Value = doc.Value;

                        foreach (var xvDoc in doc.XpertVarItems)
                        {
                            var childValueDoc = valueDoc.CreateXpertVarItem();
                            xvDoc.CopyTo(childValueDoc);
                            valueDoc.XpertVarItems.Add(childValueDoc);
                        }

                        foreach (var ivDoc in doc.IteratedXpertVarItems)
                        {
                            var childIteratedValueDoc = valueDoc.CreateIteratedXpertVarItem();
                            ivDoc.CopyTo(childIteratedValueDoc);
                            valueDoc.IteratedXpertVarItems.Add(childIteratedValueDoc);
                        }

                        ((IXpertNameBaseDoc)iteratedValueDoc).Name = doc.Name;
                        iteratedValueDoc.Items.Add(valueDoc);

                        // Returning right after Remove ends the loop over XpertVarItems once that
                        // list has changed.
                        symbolDoc.XpertVarItems.Remove(doc);
                        symbolDoc.IteratedXpertVarItems.Add(iteratedValueDoc);

                        valueDoc = iteratedValueDoc.Items.First();

                        parentDoc = iteratedValueDoc;
                        answerDoc = valueDoc;

                        return true;
                    }
                }
                else
                {
                    bool partialFound;

                    if (symbolDoc.FindIndexed(itemNum, doc, startPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out partialFound))
                    {
                        return true;
                    }

                    if (partialFound)
                    {
                        return false;
                    }
                }
            }

            // Iterated root nodes are searched after plain ones. With a null start pair each one
            // is matched on the question and indexed by itemNum.
            foreach (var doc in symbolDoc.IteratedXpertVarItems)
            {
                bool foundPartial;

                if (symbolDoc.FindIndexed(itemNum, doc, startPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out foundPartial))
                {
                    return true;
                }

                if (foundPartial)
                {
                    return false;
                }            
            }

            return false;
        }

        /// <summary>
        /// Handles one path step at an iterated node, which must match the step's question and have
        /// HasChildren true. Each of its items is then tried against the same step's answer. Once
        /// the question matches, foundPartial is true and parentDoc is this node, while
        /// lastFoundPair is unchanged. With no step left, the node is matched on the asked question
        /// and indexed directly.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc,
            int itemNum, 
            IIteratedXpertVarDoc doc, 
            ABPair abPair, 
            ABQuestion quest, 
            ref IIXV_ValueDoc answerDoc, 
            ref IXpertBaseDoc parentDoc, 
            ref ABPair lastFoundPair, 
            out bool foundPartial)
        {
            foundPartial = false;

            if (abPair == null)
            {
                return symbolDoc.FindIndexed(itemNum, doc, quest, ref answerDoc, ref parentDoc);
            }

            if (!doc.Compare(abPair.Question) || !doc.HasChildren())
            {
                return false;
            }

            parentDoc = doc;
            foundPartial = true;

            foreach (var valueDoc in doc.Items)
            {
                bool partialFound;

                if (symbolDoc.FindIndexed(itemNum, valueDoc, abPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out partialFound))
                {
                    return true;
                }

                if (partialFound)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles one path step at an item, whose value must match the step's answer and which
        /// must have HasChildren true. On a match it becomes parentDoc and the step becomes
        /// lastFoundPair. On the last step, a plain child matching the asked question is first
        /// turned into a one-item iterated node and returned, as at the root. Otherwise each child
        /// is tried with the next step.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc,
            int itemNum, 
            IIXV_ValueDoc doc, 
            ABPair abPair, 
            ABQuestion quest, 
            ref IIXV_ValueDoc answerDoc, 
            ref IXpertBaseDoc parentDoc, 
            ref ABPair lastFoundPair, 
            out bool foundPartial)
        {
            foundPartial = false;

            if (abPair == null)
            {
                // No step left, so only this item's iterated children are searched for the
                // question.
                return symbolDoc.FindIndexed(itemNum, (IHasXpertVarChildren)doc, quest, ref answerDoc, ref parentDoc);
            }

            if (!doc.Compare(abPair.Answer) || !doc.HasChildren())
            {
                return false;
            }
            
            parentDoc = doc;
            lastFoundPair = abPair;
            foundPartial = true;

            foreach (var xvDoc in doc.XpertVarItems)
            {
                bool partialFound;

                // Only on the last step can a plain child be the asked question rather than a
                // further path step.
                if (abPair.Next == null && xvDoc.Compare(quest))
                {
                    var valueDoc = xvDoc.CreateIteratedXpertVarItem().CreateItem();
                    valueDoc.Value = xvDoc.Value;

                    foreach (var xvDoc2 in xvDoc.XpertVarItems)
                    {
                        var childValueDoc = valueDoc.CreateXpertVarItem();
                        xvDoc2.CopyTo(childValueDoc);
                        valueDoc.XpertVarItems.Add(childValueDoc);
                    }

                    foreach (var ivDoc in xvDoc.IteratedXpertVarItems)
                    {
                        var childIteratedValueDoc = valueDoc.CreateIteratedXpertVarItem();
                        ivDoc.CopyTo(childIteratedValueDoc);
                        valueDoc.IteratedXpertVarItems.Add(childIteratedValueDoc);
                    }

                    var iteratedValueDoc = doc.CreateIteratedXpertVarItem();
                    ((IXpertNameBaseDoc)iteratedValueDoc).Name = xvDoc.Name;
                    iteratedValueDoc.Items.Add(valueDoc);

                    // The plain child is replaced in this item by an iterated node with the same
                    // name. The return below ends the loop right after the list changed.
                    doc.XpertVarItems.Remove(xvDoc);
                    doc.IteratedXpertVarItems.Add(iteratedValueDoc);

                    valueDoc = iteratedValueDoc.Items.First();

                    parentDoc = iteratedValueDoc;
                    answerDoc = valueDoc;

                    return true;
                }

                // When abPair.Next is null, this call looks for the question among the iterated
                // children of the plain child xvDoc.
                if (symbolDoc.FindIndexed(itemNum, xvDoc, abPair.Next, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out partialFound))
                {
                    return true;
                }

                if (partialFound)
                {
                    return false;
                }
            }

            // Iterated children are tried with the next step. When it is null, each is matched on
            // the question and indexed by itemNum.
            foreach (var ivDoc in doc.IteratedXpertVarItems)
            {
                bool partialFound;

                if (symbolDoc.FindIndexed(itemNum, ivDoc, abPair.Next, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out partialFound))
                {
                    return true;
                }

                if (partialFound)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles one path step at a plain node, which must match the step pair by Compare and
        /// have HasChildren true. The rest mirrors the item overload, including turning a matching
        /// plain child into an iterated node on the last step.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc,
            int itemNum, IXpertVarDoc doc, 
            ABPair abPair, 
            ABQuestion quest, 
            ref IIXV_ValueDoc answerDoc, 
            ref IXpertBaseDoc parentDoc, 
            ref ABPair lastFoundPair, 
            out bool foundPartial)
        {
            foundPartial = false;

            if (abPair == null)
            {
                return symbolDoc.FindIndexed(itemNum, (IHasXpertVarChildren)doc, quest, ref answerDoc, ref parentDoc);
            }
            
            if (!doc.Compare(abPair) || !doc.HasChildren())
            {
                return false;
            }

            parentDoc = doc;
            lastFoundPair = abPair;
            foundPartial = true;

            foreach (var xvDoc in doc.XpertVarItems)
            {
                bool partialFound;

                if (abPair.Next == null && xvDoc.Compare(quest))
                {
                    var valueDoc = xvDoc.CreateIteratedXpertVarItem().CreateItem();
                    valueDoc.Value = xvDoc.Value;

                    foreach (var xvDoc2 in xvDoc.XpertVarItems)
                    {
                        var childValueDoc = valueDoc.CreateXpertVarItem();
                        xvDoc2.CopyTo(childValueDoc);
                        valueDoc.XpertVarItems.Add(childValueDoc);
                    }

                    foreach (var ivDoc in xvDoc.IteratedXpertVarItems)
                    {
                        var childIteratedValueDoc = valueDoc.CreateIteratedXpertVarItem();
                        ivDoc.CopyTo(childIteratedValueDoc);
                        valueDoc.IteratedXpertVarItems.Add(childIteratedValueDoc);
                    }

                    var iteratedValueDoc = doc.CreateIteratedXpertVarItem();
                    ((IXpertNameBaseDoc)iteratedValueDoc).Name = xvDoc.Name;
                    iteratedValueDoc.Items.Add(valueDoc);

                    doc.XpertVarItems.Remove(xvDoc);
                    doc.IteratedXpertVarItems.Add(iteratedValueDoc);

                    valueDoc = iteratedValueDoc.Items.First();

                    parentDoc = iteratedValueDoc;
                    answerDoc = valueDoc;

                    return true;
                }

                if (symbolDoc.FindIndexed(itemNum, xvDoc, abPair.Next, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out partialFound))
                {
                    return true;
                }

                if (partialFound)
                {
                    return false;
                }
            }

            foreach (var ivDoc in doc.IteratedXpertVarItems)
            {
                bool partialFound;

                if (symbolDoc.FindIndexed(itemNum, ivDoc, abPair.Next, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, out partialFound))
                {
                    return true;
                }

                if (partialFound)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Only iterated children are searched for the question here; plain children are not.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc,
            int itemNum, IHasXpertVarChildren doc, ABQuestion quest, ref IIXV_ValueDoc answerDoc, ref IXpertBaseDoc parentDoc)
        {
            foreach (var ivDoc in doc.IteratedXpertVarItems)
            {
                if (symbolDoc.FindIndexed(itemNum, ivDoc, quest, ref answerDoc, ref parentDoc))
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Matches an iterated node by question and takes its itemNum-th item via Get. parentDoc is
        /// set before Get, so when Get yields null this node is still left in parentDoc unless a
        /// later match replaces it. AddIndexedAnswer relies on that to append to the node.
        /// </summary>
        private static bool FindIndexed(
            this IABSymbolTree3Doc symbolDoc,
            int itemNum, IIteratedXpertVarDoc doc, ABQuestion quest, ref IIXV_ValueDoc answerDoc, ref IXpertBaseDoc parentDoc)
        {
            if (!doc.Compare(quest))
            {
                return false;
            }

            parentDoc = doc;
            var valueDoc = doc.Get(itemNum);

            if (valueDoc != null)
            {
                answerDoc = valueDoc;

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Final step of Find. It returns the first plain child matching the question that is
        /// childless or allowed as a path by pathIsOK. parentDoc is not changed, so it stays the
        /// node whose children were searched.
        /// </summary>
        private static bool Find(
            this IABSymbolTree3Doc symbolDoc, IHasXpertVarChildren doc, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, bool pathIsOK)
        {
            foreach (var xvDoc in doc.XpertVarItems)
            {
                if (symbolDoc.Compare(xvDoc, quest))
                {
                    if (pathIsOK || !xvDoc.HasChildren())
                    {
                        answerDoc = xvDoc;

                        return true;
                    }
                }
            }
           
            return false;
        }

        /// <summary>
        /// Tries each plain child, then each iterated child, as the next path step, and the first
        /// full match wins. Unlike FindIndexed, a child that matched a step but failed deeper does
        /// not stop the search of its siblings.
        /// </summary>
        private static bool Find(
            this IABSymbolTree3Doc symbolDoc,
            IHasXpertVarChildren doc, ABPair pair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            foreach (var xvDoc in doc.XpertVarItems)
            {
                if (symbolDoc.Compare(xvDoc, pair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                {
                    return true;
                }
            }

            foreach (var ivDoc in doc.IteratedXpertVarItems)
            {
                if (symbolDoc.Compare(ivDoc, pair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts Find at the root. Without a start pair, only root plain nodes are compared with
        /// the question; with one, every root node is tried as the first step. The Compare helpers
        /// move parentDoc and lastFoundPair down as steps match, so on failure they show where
        /// SaveAnswer resumes building.
        /// </summary>
        private static bool Find(
            this IABSymbolTree3Doc symbolDoc,
            ABPair startPair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, out ABPair lastFoundPair, bool pathIsOK = false)
        {
            parentDoc = symbolDoc;
            lastFoundPair = null;

            foreach (var xvDoc in symbolDoc.XpertVarItems)
            {
                if (startPair != null)
                {
                    if (symbolDoc.Compare(xvDoc, startPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                    {
                        return true;
                    }
                }
                else
                {
                    if (symbolDoc.Compare(xvDoc, quest))
                    {
                        if (pathIsOK || !xvDoc.HasChildren())
                        {
                            answerDoc = xvDoc;

                            return true;
                        }
                    }
                }
            }

            // Root iterated nodes are only path steps, so with no start pair there is nothing more
            // to search.
            if (startPair == null)
            {
                return false;
            }

            foreach (var ivDoc in symbolDoc.IteratedXpertVarItems)
            {
                if (symbolDoc.Compare(ivDoc, startPair, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A plain node is a path step only when it has children and matches the pair. It is
        /// recorded in parentDoc and lastFoundPair before descending, so both stay set even if the
        /// deeper search fails. The last step ends with a direct question search among its plain
        /// children.
        /// </summary>
        private static bool Compare(
            this IABSymbolTree3Doc symbolDoc,
            IXpertVarDoc doc, ABPair pair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            if (doc.HasChildren() && doc.Compare(pair))
            {
                lastFoundPair = pair;
                parentDoc = doc;
                var next = pair.Next;
                
                return next != null ?
                    symbolDoc.Find(doc, next, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK) :
                    symbolDoc.Find(doc, quest, ref answerDoc, ref parentDoc, pathIsOK);
            }

            return false;
        }

        /// <summary>
        /// An iterated node is a step when it matches the pair's question and one of its items
        /// matches the pair's answer, and only the first such item is followed. On the last step
        /// the search below that item uses pathIsOK false, whatever the caller passed.
        /// </summary>
        private static bool Compare(
            this IABSymbolTree3Doc symbolDoc,
            IIteratedXpertVarDoc doc, ABPair pair, ABQuestion quest, ref IXpertValueBaseDoc answerDoc, ref IXpertBaseDoc parentDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            var next = pair.Next;

            if (doc.Compare(pair.Question))
            {
                // parentDoc is the iterated node while items are scanned. It moves to the matching
                // item only on the last step.
                parentDoc = doc;

                foreach (var valueDoc in doc.Items)
                {
                    if (valueDoc.Compare(pair.Answer))
                    {
                        lastFoundPair = pair;

                        if (next == null)
                        {
                            parentDoc = valueDoc;

                            return symbolDoc.Find(valueDoc, quest, ref answerDoc, ref parentDoc, false);
                        }
                            
                        return symbolDoc.Find(valueDoc, next, quest, ref answerDoc, ref parentDoc, ref lastFoundPair, pathIsOK);
                    }
                }
            }

            return false;
        }

        private static bool Compare(
            this IABSymbolTree3Doc symbolDoc, IXpertVarDoc doc, ABQuestion question)
        {
            return doc.Compare(question);
        }

        /// <summary>
        /// Builds the remaining pairs as a line of nodes, each below the last, starting under
        /// parentDoc, and returns the deepest in newParentDoc. Each step goes through AddAnswer, so
        /// under an iterated node a step becomes an item with the pair's answer value. A null pair
        /// builds nothing and hands back parentDoc.
        /// </summary>
        private static bool CreatePath(
            this IABSymbolTree3Doc symbolDoc, IXpertBaseDoc parentDoc, ABPair pair, out IXpertBaseDoc newParentDoc)
        {
            if (pair == null)
            {
                newParentDoc = parentDoc;

                return true;
            }

            return symbolDoc.CreatePath(symbolDoc.AddAnswer(parentDoc, pair), pair.Next, out newParentDoc);
        }

        /// <summary>
        /// Works like CreatePath, but the chain ends in an iterated node for quest. An existing
        /// iterated parent at the end is reused; otherwise a new iterated child named
        /// quest.Question is added, marked IsEnum when QuestionID is not 0. Example: root with pair
        /// A and no Next adds a plain node for A under the root, then an iterated node for quest
        /// under it.
        /// </summary>
        private static bool CreateIndexPath(
            this IABSymbolTree3Doc symbolDoc, IXpertBaseDoc parentDoc, ABPair pair, out IIteratedXpertVarDoc newParentDoc, ABQuestion quest)
        {
            if (pair == null)
            {
                var iteratedValueDoc = parentDoc as IIteratedXpertVarDoc;
                
                if (iteratedValueDoc != null)
                {
                    newParentDoc = iteratedValueDoc;
                }
                else
                {
                    var valueDoc = ((IHasXpertVarChildren)parentDoc).CreateIteratedXpertVarItem();
                    ((IXpertNameBaseDoc)valueDoc).Name = quest.Question;
                    ((IXpertNameBaseDoc)valueDoc).IsEnum = quest.QuestionID != 0;
                    ((IHasXpertVarChildren)parentDoc).IteratedXpertVarItems.Add(valueDoc);
                    
                    newParentDoc = valueDoc;
                }

                return true;
            }

            // Under an iterated node each step becomes an item holding the step's answer, and the
            // path continues below that item.
            var parentItemDoc = parentDoc as IIteratedXpertVarDoc;

            if (parentItemDoc != null)
            {
                var itemDoc = parentItemDoc.CreateItem();
                itemDoc.Value = pair.Answer.Answer;
                parentItemDoc.Items.Add(itemDoc);
                
                return symbolDoc.CreateIndexPath(itemDoc, pair.Next, out newParentDoc, quest);
            }

            var xvDoc = ((IHasXpertVarChildren)parentDoc).CreateXpertVarItem();
            xvDoc.PutABPair(pair);
            ((IHasXpertVarChildren)parentDoc).XpertVarItems.Add(xvDoc);
            
            return symbolDoc.CreateIndexPath(xvDoc, pair.Next, out newParentDoc, quest);
        }

        /// <summary>
        /// Removes answerDoc from whichever list of parentDoc holds it: the Items of an iterated
        /// parent, or else the plain children. The casts need answerDoc to be an item in the first
        /// case and a plain node in the second, which is what the find methods return for each kind
        /// of parent.
        /// </summary>
        private static void RemoveValueFromParentDoc(
            this IABSymbolTree3Doc symbolDoc, IXpertBaseDoc parentDoc, IXpertValueBaseDoc answerDoc)
        {
            var iteratedValueDoc = parentDoc as IIteratedXpertVarDoc;

            if (iteratedValueDoc != null)
            {
                iteratedValueDoc.Items.Remove((IIXV_ValueDoc)answerDoc);
            }
            else
            {
                ((IHasXpertVarChildren)parentDoc).XpertVarItems.Remove((IXpertVarDoc)answerDoc);
            }
        }

        #endregion
    }
}
