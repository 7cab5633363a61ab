/*
 * Stores and looks up answers to questions in a tree of variable documents, reached through a
 * filter path of question/answer pairs. A plain answer sits in a leaf XpertVarDoc. Each step of
 * the path matches either a plain XpertVarDoc path node or an IteratedXpertVarDoc name together
 * with one of its IXV_ValueDoc values. Indexed answers are the list of IXV_ValueDoc values under
 * an IteratedXpertVarDoc. The Find and FindIndexed searches report how far a path matched through
 * lastFoundDoc and lastFoundPair, and the save and add methods use that to build only the missing
 * tail with CreatePath or CreateIndexPath. Enumerating indexed answers keeps its cursor in
 * ABEnum.ABHandlerData, and a flag set by DeleteIndexedAnswer changes how the next
 * GetNextIndexedAnswer step repositions that cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Core.Sys;

namespace Core.Sys
{
    //
    // The Variable Lookup documents are in the ABSymbolTree. There is one ABSymbolTree per estimate, and
    //   one that is global for an installation.
    //
    //   The variables look like :
    //
    //    ESTIMATE : XpertVarDoc 1
    //               XpertVarDoc 2
    //    XPERT_VARS : IXV
    //     (enum/static):    IteratedXpertVarDoc 1
    //                          XpertVarDoc 1 .....
    //                       XpertVarDoc 2
    //                       IteratedXpertVarDoc 2 .....
    //     (indexed):        IteratedXpertVarDoc 3
    //                          IXV_ValueDoc 1
    //                             IteratedXpertVarDoc 4 .....
    //                          IXV_ValueDoc 2
    //                             IteratedXpertVarDoc 5 .....
    //                       IteratedXpertVarDoc 6
    //
    // Usage:
    //
    //    ABSymbolTree3Doc doc;
    //    ABPair pair;
    //
    //    while(more statements)
    //    {
    //       doc.GetAnswer(pair)
    //       doc.SaveAnswer(pair)
    //       doc.DeleteAnswer(pair)
    //   } 
    //

    [SchemaElement]
    public partial class ABSymbolTree3Doc : XactDoc
    {
        /// <summary>
        /// Tag given to a tree made with the parameterless constructor; the other constructors take
        /// their tag from the caller.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XPERT_VARS");
        /// <summary>
        /// Set by DeleteIndexedAnswer and cleared by the next GetNextIndexedAnswer call whose
        /// ItemNum is not zero; that call re-finds the cursor from the first value instead of
        /// stepping the stored one. The flag is held on the tree, not on the ABEnum, so a delete
        /// through any filter affects the next such call, and a call with ItemNum 0 leaves it set.
        /// </summary>
        private bool _deleteIndexedAnswerCalled; // this marks the context so GetNext() deals with having been Deleted and such

        //
        // ABPair is a pair such as, question/answer, filename/xxx, etc.
        //
    
        //
        // constructors
        //
        public ABSymbolTree3Doc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds a tree under a caller-chosen tag; EleTag then reports that tag instead of
        /// XPERT_VARS.
        /// </summary>
        public ABSymbolTree3Doc(XMLTag tagID)
            : base(tagID)
        {
        }

        /// <summary>
        /// ToString serialises an instance made with this constructor rather than this tree itself.
        /// </summary>
        public ABSymbolTree3Doc([NotNull]ABSymbolTree3Doc peer)
            : base(peer)
        {
            // empty...
        }

        /// <summary>
        /// Resolves the child's tag name through XMLTagStrings and delegates to the XMLTag
        /// overload.
        /// </summary>
        public ABSymbolTree3Doc([NotNull]XactDoc parent, [NotNull]String tagName) // tagName of a child
            : this(parent, XMLTagStrings.GetTag(tagName))
        {
        }

        public ABSymbolTree3Doc([NotNull]XactDoc parent, XMLTag tagID)
            : base(parent, tagID)
        {
        }

        /// <summary>
        /// Reports the tag given at construction, so a tree built with a custom tag keeps reporting
        /// that tag.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return DocTag; // cached by constructor
            }
        }

        public void Assign([NotNull]ABSymbolTree3Doc peer)
        {
            AssignKeepOrigTag(peer);
        }

        /// <summary>
        /// The code walks plain and iterated children in separate loops through these typed
        /// overloads, and every loop passes the same handle as both current and next, so one object
        /// steps along the siblings in place.
        /// </summary>
        private void Add([NotNull]XpertVarDoc doc)
        {
            AppendChild(doc);
        }

        /// <summary>
        /// Used when a plain root variable is replaced by an iterated one in the root-level
        /// FindIndexed.
        /// </summary>
        private void Remove(XpertVarDoc doc)
        {
            RemoveChild(doc, null);
        }

        private bool GetFirst([NotNull]XpertVarDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        private bool GetNext([NotNull]XpertVarDoc doc, [NotNull]XpertVarDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        private void Add([NotNull]IteratedXpertVarDoc doc)
        {
            AppendChild(doc);
        }

        private bool GetFirst([NotNull]IteratedXpertVarDoc doc)
        {
            return GetFirstChildCheckTag(doc);
        }

        private bool GetNext([NotNull]IteratedXpertVarDoc doc, [NotNull]IteratedXpertVarDoc nextDoc)
        {
            return GetNextChildCheckTag(doc, nextDoc);
        }

        /// <summary>
        /// ToString returns an empty string when this is true.
        /// </summary>
        public bool IsEmpty()
        {
            return base.IsEmpty();
        }

        /// <summary>
        /// Drops every child of the tree, plain and iterated alike.
        /// </summary>
        public void Empty()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Matches one path step against a plain variable. The node must have children, because a
        /// leaf holds an answer rather than a path, and it must match the whole pair. On a match
        /// the step is recorded in lastFoundPair and lastFoundDoc before descending, so the caller
        /// still knows how far the path got even if the rest fails. After the last step, control
        /// passes to the static Find, which searches this node's children for the question.
        /// </summary>
        private bool Compare([NotNull]XpertVarDoc doc, [NotNull]ABPair pair, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            if (doc.HasChildren() && doc.Compare(pair))
            {
                lastFoundPair = pair;
                lastFoundDoc.CloneReferenceFrom(doc);

                ABPair nextPair = pair.Next;

                if (nextPair != null)
                {
                    return Find(doc, nextPair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK);
                }
                else
                {
                    return ABSymbolTree3Doc.Find(doc, quest, lastFoundDoc, pathIsOK);
                }
            }

            return false;
        }

        /// <summary>
        /// Matches one path step against an iterated variable in two parts: first its name against
        /// the pair's question, then each IXV_ValueDoc child against the pair's answer. Only the
        /// first matching value is followed; if the search below it fails, false is returned
        /// without trying later values. After the last step, the question search under the value
        /// always runs with pathIsOK false, whatever the caller passed.
        /// </summary>
        private bool Compare([NotNull]IteratedXpertVarDoc doc, [NotNull]ABPair pair, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            ABPair nextPair = pair.Next;

            if (doc.Compare(pair.Question))
            {
                lastFoundPair = pair;
                lastFoundDoc.CloneReferenceFrom(doc);

                IXV_ValueDoc valueDoc = new IXV_ValueDoc();

                if (doc.GetFirst(valueDoc))
                {
                    do
                    {
                        if (valueDoc.Compare(pair.Answer))
                        {
                            if (nextPair == null)
                            {
                                // lastFoundDoc moves to the value first, so a failed final search
                                // still leaves it on the deepest matched node, which SaveAnswer
                                // then builds under.
                                lastFoundDoc.CloneReferenceFrom(valueDoc);
                                return ABSymbolTree3Doc.Find(valueDoc, quest, lastFoundDoc, false);
                            }
                            else
                            {
                                return Find(valueDoc, nextPair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK);
                            }
                        }
                    } while (doc.GetNext(valueDoc, valueDoc));
                }
            }

            return false;
        }

        /// <summary>
        /// Question-only match, used once the path is exhausted; whole-pair matching is done by the
        /// instance overload.
        /// </summary>
        private static bool Compare([NotNull]XpertVarDoc doc, [NotNull]ABQuestion question)
        {
            return doc.Compare(question);
        }

        /// <summary>
        /// Searches only the direct plain children of a path node for the question. A match counts
        /// only if pathIsOK is set or the child is a leaf; a path node that shares the question's
        /// name is skipped, and the search goes on with the next sibling. Iterated children are not
        /// searched here.
        /// </summary>
        private static bool Find([NotNull]XpertVarDoc doc, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, bool pathIsOK)
        {
            // 'doc' frequently may happen to be the top level, belonging to 'ESTIMATE'. There may be other top level docs, too.
            //    NOTE: it is currently possible to call GetIndexedAnswer() with a child (e.g. XV_VALUE) that is not within
            //          any 'IteratedXpertVarDoc' (e.g. XV_ITERATED). In such a case, this code will not find the indexed answer.

            XpertVarDoc childDoc = new XpertVarDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    if (Compare(childDoc, quest))
                    {
                        if (pathIsOK || !childDoc.HasChildren())
                        {
                            lastFoundDoc.CloneReferenceFrom(childDoc);
                            return true;
                        }
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            return false;
        }

        /// <summary>
        /// The same question search as the XpertVarDoc overload, over the plain children of an
        /// iterated value.
        /// </summary>
        private static bool Find([NotNull]IXV_ValueDoc doc, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, bool pathIsOK)
        {
            XpertVarDoc childDoc = new XpertVarDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    if (Compare(childDoc, quest))
                    {
                        if (pathIsOK || !childDoc.HasChildren())
                        {
                            lastFoundDoc.CloneReferenceFrom(childDoc);
                            return true;
                        }
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            return false;
        }

        /// <summary>
        /// Tries the step in pair against each plain child of doc, then against each iterated
        /// child, and returns on the first full success. Plain children always come first, so when
        /// both kinds could match the same step, the plain branch wins.
        /// </summary>
        private bool Find([NotNull]XpertVarDoc doc, [NotNull]ABPair pair,
            [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            XpertVarDoc childXpertVarDoc = new XpertVarDoc(0);
            if (doc.GetFirst(childXpertVarDoc))
            {
                do
                {
                    if (Compare(childXpertVarDoc, pair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK))
                    {
                        return true;
                    }
                } while (doc.GetNext(childXpertVarDoc, childXpertVarDoc));
            }
            // Reached only after every plain child has failed.
            var iteratedXpertVarDoc = new IteratedXpertVarDoc(0);
            if (doc.GetFirst(iteratedXpertVarDoc))
            {
                do
                {
                    if (Compare(iteratedXpertVarDoc, pair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK))
                    {
                        return true;
                    }
                } while (doc.GetNext(iteratedXpertVarDoc, iteratedXpertVarDoc));
            }
            return false;
        }

        /// <summary>
        /// Mirrors the XpertVarDoc overload for the children of an iterated value, so a path can
        /// continue below an IXV_ValueDoc.
        /// </summary>
        private bool Find([NotNull]IXV_ValueDoc doc, [NotNull]ABPair pair,
            [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            XpertVarDoc childXpertVarDoc = new XpertVarDoc(0);
            if (doc.GetFirst(childXpertVarDoc))
            {
                do
                {
                    if (Compare(childXpertVarDoc, pair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK))
                    {
                        return true;
                    }
                } while (doc.GetNext(childXpertVarDoc, childXpertVarDoc));
            }
            var iteratedXpertVarDoc = new IteratedXpertVarDoc(0);
            if (doc.GetFirst(iteratedXpertVarDoc))
            {
                do
                {
                    if (Compare(iteratedXpertVarDoc, pair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK))
                    {
                        return true;
                    }
                } while (doc.GetNext(iteratedXpertVarDoc, iteratedXpertVarDoc));
            }
            return false;
        }

        //
        // given a pair that matches a tree path, split off the last pair (the answer) and compare the rest to
        //    our current position
        //
        private bool Find(ABPair startPair, [NotNull]ABQuestion quest,
            [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, bool pathIsOK)
        {
            // Because the search starts from the root, lastFoundDoc is the tree itself and
            // lastFoundPair stays null when nothing on the path matches. SaveAnswer reads that
            // state as a request to build the whole path from the root.
            lastFoundDoc.CloneReferenceFrom(this);
            lastFoundPair = null;

            XpertVarDoc childXpertVarDoc = new XpertVarDoc(0);
            if (GetFirst(childXpertVarDoc))
            {
                do
                {
                    // With a filter, each root child is tried as the first path step. Without one,
                    // the question is looked for directly among the root's plain children,
                    // accepting leaves only unless pathIsOK is set.
                    if (startPair != null)
                    {
                        if (Compare(childXpertVarDoc, startPair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (ABSymbolTree3Doc.Compare(childXpertVarDoc, quest))
                        {
                            if (pathIsOK || !childXpertVarDoc.HasChildren())
                            {
                                lastFoundDoc.CloneReferenceFrom(childXpertVarDoc);
                                return true;
                            }
                        }
                    }
                } while (GetNext(childXpertVarDoc, childXpertVarDoc));
            }
            if (startPair == null)
            {
                return false; // 'Compare(childDoc, question)' has already been tried -- not going to work
            }
            // Only filtered searches reach this loop; without a filter, an iterated root variable
            // is never a candidate for a plain answer.
            var iteratedXpertVarDoc = new IteratedXpertVarDoc(0);
            if (GetFirst(iteratedXpertVarDoc))
            {
                do
                {
                    if (Compare(iteratedXpertVarDoc, startPair, quest, lastFoundDoc, ref lastFoundPair, pathIsOK))
                    {
                        return true;
                    }
                } while (GetNext(iteratedXpertVarDoc, iteratedXpertVarDoc));
            }
            return false;
        }

        /// <summary>
        /// Looks up a plain leaf answer along startPair's path; a null startPair searches only the
        /// root's direct children. On success its value is copied into pair.Answer; on failure pair
        /// is left unchanged.
        /// </summary>
        public bool GetAnswer(ABPair startPair, [NotNull]ABPair pair)
        {
            XpertVarDoc doc = new XpertVarDoc();
            ABPair lastFoundPair = null;

            if (Find(startPair, pair.Question, doc, ref lastFoundPair, false))
            {
                // doc refers to the leaf that Find matched, so Value is the stored answer.
                pair.Answer.Answer = doc.Value;
                return true;
            }

            return false;
        }

        public bool GetAnswer([NotNull]ABPairSet set, [NotNull]ABPair pair)
        {
            return GetAnswer(set.StartPair, pair);
        }

        public bool GetAnswer([NotNull]ABPair pair)
        {
            return GetAnswer((ABPair)null, pair);
        }

        //
        // n.b., this function does not save the last pair, which is the question/answer,
        //    nor the 'startPair', which is the last part of the tree path leading to the
        //    question/answer.
        //    ... it leaves 'newParentDoc' pointing to the end of the path just written.
        //
        //    PRECONDITION: -- 'pair' matches 'parentDoc'
        //
        private static bool CreatePath([NotNull]XactDoc parentDoc, ABPair pair, [NotNull]XactDoc newParentDoc)
        {
            // End of the path: the caller's new parent is the node reached so far. Example: with
            // remaining steps A=1 then B=2 under the root, the first call adds A=1 to the root,
            // the second adds B=2 under A=1, and the third leaves newParentDoc on B=2.
            if (pair == null)
            {
                newParentDoc.CloneReferenceFrom(parentDoc);
                return true;
            }

            XpertVarDoc doc = new XpertVarDoc();

            doc.PutABPair(pair);

            // parentDoc can be the tree, a plain variable or an iterated value, depending on where
            // the caller's partial match stopped.
            XMLTag tag = parentDoc.DocTag;

            //
            // n.b., add the child through the document type that matches the parent's tag
            //
            if (tag == XpertVarDoc.TAG_ID)
            {
                XpertVarDoc tmpPtr = new XpertVarDoc();
                tmpPtr.CloneReferenceFrom(parentDoc);
                tmpPtr.Add(doc);
            }
            else if (tag == IXV_ValueDoc.TAG_ID)
            {
                IXV_ValueDoc tmpPtr = new IXV_ValueDoc();
                tmpPtr.CloneReferenceFrom(parentDoc);
                tmpPtr.Add(doc);
            } 
            else
            {
                ABSymbolTree3Doc tmpPtr = new ABSymbolTree3Doc();
                tmpPtr.CloneReferenceFrom(parentDoc);
                tmpPtr.Add(doc);
            }

            return CreatePath(doc, pair.Next, newParentDoc);        // CreatePath, no change to 'newParentDoc'
        }

        /// <summary>
        /// Writes a plain answer. If a leaf for the question already exists on the path, it is
        /// overwritten in place. Otherwise the missing tail of the path is created and a new leaf
        /// is appended under it.
        /// </summary>
        public bool SaveAnswer(ABPair startPair, [NotNull]ABPair pair)
        {
            XpertVarDoc doc = new XpertVarDoc();
            ABPair lastFoundPair = null;

            if (Find(startPair, pair.Question, doc, ref lastFoundPair, false))
            {
                doc.Value = pair.Answer.Answer;         // we found it, so just save the answer
                return true;
            }

            //
            // n.b., no need to start using the 'startPair' until it is clear it might be needed, which is here
            //
            XpertVarDoc newParentDoc = new XpertVarDoc();

            ABPair nextPair;

            // Example: with filter A=1 then B=2, and a tree holding only root/A=1 with some
            // children, Find records A=1 as lastFoundPair and leaves doc on that node, so only B=2
            // is created below it. If nothing matched at all, doc is the root and the whole filter
            // is created.
            if (lastFoundPair != null)
            {
                nextPair = lastFoundPair.Next;                  // we found a partial path, so re-use it
            }
            else
            {
                nextPair = startPair;
            }

            // CreatePath as written always returns true. It leaves newParentDoc on the last path
            // node it created, or on doc itself when no steps remain.
            if (CreatePath(doc, nextPair, newParentDoc))
            {
                XpertVarDoc ptr = new XpertVarDoc();
                ptr.PutABPair(pair);
                newParentDoc.Add(ptr);
                return true;
            }

            return false;
        }

        public bool SaveAnswer([NotNull]ABPairSet filter, [NotNull]ABPair pair)
        {
            return SaveAnswer(filter.StartPair, pair);
        }

        // with no filter
        public bool SaveAnswer([NotNull]ABPair pair)
        {
            return SaveAnswer((ABPair)null, pair);
        }

        /// <summary>
        /// Removes the leaf holding the question's answer under the path. Find runs with pathIsOK
        /// false, so a path node of the same name is never the one removed. Nothing here removes
        /// the path nodes above the leaf.
        /// </summary>
        public bool DeleteAnswer(ABPair startPair, [NotNull]ABQuestion question)
        {
            XpertVarDoc doc = new XpertVarDoc();
            ABPair lastFoundPair = null;

            if (Find(startPair, question, doc, ref lastFoundPair, false))
            {
                doc.RemoveSelf();
                return true;
            }

            return false;
        }

        public bool DeleteAnswer([NotNull]ABPairSet set, [NotNull]ABQuestion question)
        {
            return DeleteAnswer(set.StartPair, question);
        }

        // with no filter
        public bool DeleteAnswer([NotNull]ABQuestion question)
        {
            return DeleteAnswer((ABPair)null, question);
        }

        /// <summary>
        /// Looks for the question among the iterated children of a plain variable and returns on
        /// the first one that yields item itemNum. Each attempt can move lastFoundDoc to the
        /// iterated variable it matched, even when the item is missing.
        /// </summary>
        private static bool FindIndexed(int itemNum, [NotNull]XpertVarDoc doc, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc)
        {
            IteratedXpertVarDoc childDoc = new IteratedXpertVarDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    if (FindIndexed(itemNum, childDoc, quest, lastFoundDoc))
                    {
                        return true;
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            return false;
        }

        /// <summary>
        /// The same search over the iterated children of an iterated value.
        /// </summary>
        private static bool FindIndexed(int itemNum, [NotNull]IXV_ValueDoc doc, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc)
        {
            IteratedXpertVarDoc childDoc = new IteratedXpertVarDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    if (FindIndexed(itemNum, childDoc, quest, lastFoundDoc))
                    {
                        return true;
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            return false;
        }

        /// <summary>
        /// Matches an iterated variable by name, then asks it for the value at position itemNum. If
        /// the name matches but Get finds no such item, lastFoundDoc is left on the iterated
        /// variable. AddIndexedAnswer passes Int32.MaxValue to reach that state and append a new
        /// value there.
        /// </summary>
        private static bool FindIndexed(int itemNum, [NotNull]IteratedXpertVarDoc doc, [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc)
        {
            if (!doc.Compare(quest))
            {
                return false;
            }
            lastFoundDoc.CloneReferenceFrom(doc);

            IXV_ValueDoc valueDoc = new IXV_ValueDoc();

            if (doc.Get(itemNum, valueDoc))     // only return 'valueDoc', do not also make the 'doc' current
            {
                lastFoundDoc.CloneReferenceFrom(valueDoc);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles one filtered step at a plain path node. The node must match abpair and have
        /// children. Once it does, the step is recorded in lastFoundDoc and lastFoundPair, and
        /// foundPartial is set so the caller stops trying siblings. The children are then searched,
        /// either for the question on the last step or with the next step otherwise.
        /// </summary>
        private bool FindIndexed(int itemNum, [NotNull]XpertVarDoc doc, ABPair abpair,
            [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, out bool foundPartial)
        {
            foundPartial = false;

            // Path exhausted: the caller's node is searched for an iterated variable by name and
            // item number.
            if (abpair == null)
            {
                return FindIndexed(itemNum, doc, quest, lastFoundDoc);
            }
            if (!doc.Compare(abpair) || !doc.HasChildren())
            {
                return false;
            }
            lastFoundDoc.CloneReferenceFrom(doc);
            lastFoundPair = abpair;
            foundPartial = true;

            XpertVarDoc childDoc = new XpertVarDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    // On the last step, a plain child with the question's name is turned into an
                    // iterated variable. Its value and new docs built from its plain and iterated
                    // children go into a single IXV_ValueDoc under a new IteratedXpertVarDoc of
                    // the same name, which replaces the child. The result is that first value, and
                    // the tree changes even for lookups such as GetIndexedAnswer and
                    // DoesIndexedAnswerExist.
                    if ((abpair.Next == null) && childDoc.Compare(quest))
                    {
                        IXV_ValueDoc valueDoc = new IXV_ValueDoc();

                        {
                            valueDoc.Value = childDoc.Value;

                            XpertVarDoc grandChildDoc = new XpertVarDoc();

                            if (childDoc.GetFirst(grandChildDoc))
                            {
                                do
                                {
                                    XpertVarDoc clonedChild3 = new XpertVarDoc(grandChildDoc);
                                    valueDoc.Add(clonedChild3);
                                } while (childDoc.GetNext(grandChildDoc, grandChildDoc));
                            }

                            IteratedXpertVarDoc iGrandChildDoc = new IteratedXpertVarDoc();

                            if (childDoc.GetFirst(iGrandChildDoc))
                            {
                                do
                                {
                                    IteratedXpertVarDoc iClonedChild3 = new IteratedXpertVarDoc(iGrandChildDoc);
                                    valueDoc.Add(iClonedChild3);
                                } while (childDoc.GetNext(iGrandChildDoc, iGrandChildDoc));
                            }

                            IteratedXpertVarDoc tmpIteratedDoc = new IteratedXpertVarDoc();

                            tmpIteratedDoc.Name = childDoc.Name;

                            tmpIteratedDoc.Add(valueDoc);

                            doc.Remove(childDoc);
                            doc.Add(tmpIteratedDoc);

                            // valueDoc is fetched again from the iterated variable after it has
                            // been added, and lastFoundDoc takes that handle.
                            tmpIteratedDoc.GetFirst(valueDoc);

                            lastFoundDoc.CloneReferenceFrom(valueDoc);

                            return true;
                        }
                    }

                    // A child that matched the next step but then failed ends the whole search.
                    // Its foundPartial makes this level return false at once instead of trying
                    // other siblings, which leaves lastFoundDoc and lastFoundPair at that deepest
                    // partial match.
                    bool foundPartial2;

                    if (FindIndexed(itemNum, childDoc, abpair.Next, quest, lastFoundDoc, ref lastFoundPair, out foundPartial2))
                    {
                        return true;
                    }

                    if (foundPartial2)
                    {
                        return false;
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            // Iterated children get the next step too; their overload checks the step's question
            // against the iterated name and leaves the answer to the values.
            IteratedXpertVarDoc iChildDoc = new IteratedXpertVarDoc(0);

            if (doc.GetFirst(iChildDoc))
            {
                do
                {
                    bool foundPartial3;
                    if (FindIndexed(itemNum, iChildDoc, abpair.Next, quest, lastFoundDoc, ref lastFoundPair, out foundPartial3))
                    {
                        return true;
                    }

                    if (foundPartial3)
                    {
                        return false;
                    }
                } while (doc.GetNext(iChildDoc, iChildDoc));
            }

            return false;
        }

        /// <summary>
        /// Handles one filtered step at an iterated value. The step's question was already matched
        /// by the parent iterated variable, so only the value is compared with abpair.Answer. The
        /// rest follows the plain-node overload, including turning a plain child into an iterated
        /// one and stopping early on a partial match.
        /// </summary>
        private bool FindIndexed(int itemNum, [NotNull]IXV_ValueDoc doc, ABPair abpair,
            [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, out bool foundPartial)
        {
            foundPartial = false;

            if (abpair == null)
            {
                return FindIndexed(itemNum, doc, quest, lastFoundDoc);
            }
            if (!doc.Compare(abpair.Answer))
            {
                return false;
            }
            lastFoundDoc.CloneReferenceFrom(doc);
            lastFoundPair = abpair;
            foundPartial = true;

            XpertVarDoc childDoc = new XpertVarDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    if ((abpair.Next == null) && childDoc.Compare(quest))
                    {
                        IXV_ValueDoc valueDoc = new IXV_ValueDoc();

                        {
                            valueDoc.Value = childDoc.Value;

                            XpertVarDoc grandChildDoc = new XpertVarDoc();

                            if (childDoc.GetFirst(grandChildDoc))
                            {
                                do
                                {
                                    XpertVarDoc clonedChild3 = new XpertVarDoc(grandChildDoc);
                                    valueDoc.Add(clonedChild3);
                                } while (childDoc.GetNext(grandChildDoc, grandChildDoc));
                            }

                            IteratedXpertVarDoc iGrandChildDoc = new IteratedXpertVarDoc();

                            if (childDoc.GetFirst(iGrandChildDoc))
                            {
                                do
                                {
                                    IteratedXpertVarDoc iClonedChild3 = new IteratedXpertVarDoc(iGrandChildDoc);
                                    valueDoc.Add(iClonedChild3);
                                } while (childDoc.GetNext(iGrandChildDoc, iGrandChildDoc));
                            }

                            IteratedXpertVarDoc tmpIteratedDoc = new IteratedXpertVarDoc();

                            tmpIteratedDoc.Name = childDoc.Name;

                            tmpIteratedDoc.Add(valueDoc);

                            doc.Remove(childDoc);
                            doc.Add(tmpIteratedDoc);
                            tmpIteratedDoc.GetFirst(valueDoc);

                            lastFoundDoc.CloneReferenceFrom(valueDoc);

                            return true;
                        }
                    }

                    bool foundPartial2;

                    if (FindIndexed(itemNum, childDoc, abpair.Next, quest, lastFoundDoc, ref lastFoundPair, out foundPartial2))
                    {
                        return true;
                    }

                    if (foundPartial2)
                    {
                        return false;
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            IteratedXpertVarDoc iChildDoc = new IteratedXpertVarDoc(0);

            if (doc.GetFirst(iChildDoc))
            {
                do
                {
                    bool foundPartial3;

                    if (FindIndexed(itemNum, iChildDoc, abpair.Next, quest, lastFoundDoc, ref lastFoundPair, out foundPartial3))
                    {
                        return true;
                    }

                    if (foundPartial3)
                    {
                        return false;
                    }
                } while (doc.GetNext(iChildDoc, iChildDoc));
            }

            return false;
        }

        /// <summary>
        /// Matches the step's question against the iterated name, then hands the same abpair to
        /// each value so the value overload can compare the answer and record lastFoundPair.
        /// foundPartial is set as soon as the name matches, so a name match with no matching value
        /// also stops the caller's sibling search.
        /// </summary>
        private bool FindIndexed(int itemNum, [NotNull]IteratedXpertVarDoc doc, ABPair abpair,
            [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair, out bool foundPartial)
        {
            foundPartial = false;

            if (abpair == null)
            {
                return FindIndexed(itemNum, doc, quest, lastFoundDoc);
            }
            if (!doc.Compare(abpair.Question) || !doc.HasChildren())
            {
                return false;
            }
            lastFoundDoc.CloneReferenceFrom(doc);
            // need to look deeply into this iterated key
            foundPartial = true;
            IXV_ValueDoc childDoc = new IXV_ValueDoc(0);

            if (doc.GetFirst(childDoc))
            {
                do
                {
                    bool foundPartial2;
                    if (FindIndexed(itemNum, childDoc, abpair, quest, lastFoundDoc, ref lastFoundPair, out foundPartial2))
                    {
                        return true;
                    }
                    if (foundPartial2)
                    {
                        return false;
                    }
                } while (doc.GetNext(childDoc, childDoc));
            }

            return false;
        }

        /// <summary>
        /// Entry point for indexed lookups from the root. lastFoundDoc starts at the tree and
        /// lastFoundPair at null, which AddIndexedAnswer reads as nothing having matched. Without a
        /// filter, a plain root child named like the question is turned into an iterated variable
        /// here, before any iterated root child is checked. With a filter, each root child is tried
        /// as the first step, and a partial match on one stops the search.
        /// </summary>
        private bool FindIndexed(int itemNum, ABPair startPair,
            [NotNull]ABQuestion quest, [NotNull]XactDoc lastFoundDoc, ref ABPair lastFoundPair)
        {
            lastFoundDoc.CloneReferenceFrom(this);
            lastFoundPair = null;

            XpertVarDoc childDoc = new XpertVarDoc(0);
            if (GetFirst(childDoc))
            {
                do
                {
                    if (startPair == null)
                    {
                        if (Compare(childDoc, quest))
                        {
                            IXV_ValueDoc valueDoc = new IXV_ValueDoc();

                            {
                                valueDoc.Value = childDoc.Value;

                                XpertVarDoc grandChildDoc = new XpertVarDoc();

                                if (childDoc.GetFirst(grandChildDoc))
                                {
                                    do
                                    {
                                        XpertVarDoc clonedChild3 = new XpertVarDoc(grandChildDoc);
                                        valueDoc.Add(clonedChild3);
                                    } while (childDoc.GetNext(grandChildDoc, grandChildDoc));
                                }

                                IteratedXpertVarDoc iGrandChildDoc = new IteratedXpertVarDoc();

                                if (childDoc.GetFirst(iGrandChildDoc))
                                {
                                    do
                                    {
                                        IteratedXpertVarDoc iClonedChild3 = new IteratedXpertVarDoc(iGrandChildDoc);
                                        valueDoc.Add(iClonedChild3);
                                    } while (childDoc.GetNext(iGrandChildDoc, iGrandChildDoc));
                                }

                                IteratedXpertVarDoc tmpIteratedDoc = new IteratedXpertVarDoc();

                                tmpIteratedDoc.Name = childDoc.Name;

                                tmpIteratedDoc.Add(valueDoc);

                                // These act on the tree itself, because the converted variable is
                                // a direct child of the root.
                                Remove(childDoc);
                                Add(tmpIteratedDoc);
                                tmpIteratedDoc.GetFirst(valueDoc);

                                lastFoundDoc.CloneReferenceFrom(valueDoc);

                                return true;
                            }
                        }
                    }
                    else
                    {
                        bool foundPartial;
                        if (FindIndexed(itemNum, childDoc, startPair, quest, lastFoundDoc, ref lastFoundPair, out foundPartial))
                        {
                            return true;
                        }
                        if (foundPartial)
                        {
                            return false; // a partial path was found -- not going to work
                        }
                    }
                } while (GetNext(childDoc, childDoc));
            }

            // With a null startPair, these calls reduce to a name and itemNum match on each
            // iterated root child.
            IteratedXpertVarDoc iChildDoc = new IteratedXpertVarDoc(0);

            if (GetFirst(iChildDoc))
            {
                do
                {
                    bool foundPartial;
                    if (FindIndexed(itemNum, iChildDoc, startPair, quest, lastFoundDoc, ref lastFoundPair, out foundPartial))
                    {
                        return true;
                    }

                    if (foundPartial)
                    {
                        return false;
                    }
                } while (GetNext(iChildDoc, iChildDoc));
            }

            return false;
        }

        /// <summary>
        /// Finds the value doc holding pair's answer. It positions doc on item 0 of the question's
        /// iterated variable, then steps doc along its siblings in place, comparing each value with
        /// pair.Answer. Example: with values 3, 5, 7 and answer 5, item 0 gives 3 and one step
        /// gives 5, so the result is true with doc on that value.
        /// </summary>
        private bool FindIndexed(ABPair startPair, [NotNull]ABPair pair, [NotNull]IXV_ValueDoc doc)
        {
            ABPair lastFoundPair = null;

            if (FindIndexed(0, startPair, pair.Question, doc, ref lastFoundPair))
            {
                do
                {
                    if (doc.Compare(pair.Answer))
                    {
                        return true;
                    }
                } while (doc.GetNextSibling(doc));
            }

            return false;
        }

        public bool GetIndexedAnswer(ABPair startPair, int itemNum, [NotNull]ABPair pair)
        {
            // doc receives whichever node FindIndexed lands on; only its Value is read.
            XpertVarDoc doc = new XpertVarDoc();
            ABPair lastFoundPair = null;

            if (FindIndexed(itemNum, startPair, pair.Question, doc, ref lastFoundPair))
            {
                pair.Answer.Answer = doc.Value;
                return true;
            }

            // Only item 0 falls back to a plain answer. The && chain runs in order: GetAnswer
            // fills pair.Answer, and only then is that same answer added as an indexed value. If
            // GetAnswer fails, nothing is added.
            return itemNum == 0 && GetAnswer(startPair, pair) && AddIndexedAnswer(startPair, pair);
        }

        public bool GetIndexedAnswer([NotNull]ABPairSet filter, int itemNum, [NotNull]ABPair pair)
        {
            return GetIndexedAnswer(filter.StartPair, itemNum, pair);
        }

        //
        // Iterates over all the variables in the filter, so the first answer (ItemNum == 0) must be
        //   fetched before fetching the following ones.
        //
        public bool GetNextIndexedAnswer(ABPair startPair, [NotNull]ABEnum enumInfo, [NotNull]ABPair pair)
        {
            //
            // Logic:
            //
            // 1) If ItemNum == 0, go get the first answer
            // 2) Else if DeleteIndexedAnswer called, do not advance doc point
            //    Else advance doc point by one item
            //
            int count = enumInfo.ItemNum;

            // First step: the value doc found for item 0 becomes the enumeration cursor stored in
            // enumInfo.ABHandlerData, which later calls cast back and move.
            if (count == 0)
            {
                IXV_ValueDoc doc = new IXV_ValueDoc();
                ABPair lastFoundPair = null;

                if (FindIndexed(0, startPair, pair.Question, doc, ref lastFoundPair))
                {
                    pair.Answer.Answer = doc.Value;
                    enumInfo.ABHandlerData = doc;

                    return true;
                }
            }
            else
            {
                // After a delete, the stored cursor is not stepped. Instead the same handle is
                // positioned on item 0 again and moved count siblings on; because FindIndexed
                // writes into that handle, ABHandlerData follows it. Example: with count 2, the
                // cursor lands on the third value left after the delete, or false is returned if
                // fewer remain.
                if (_deleteIndexedAnswerCalled)
                {
                    _deleteIndexedAnswerCalled = false; // reset for next call

                    IXV_ValueDoc doc = (IXV_ValueDoc)enumInfo.ABHandlerData;
                    ABPair lastFoundPair = null;

                    if (FindIndexed(0, startPair, pair.Question, doc, ref lastFoundPair))
                    {
                        for (int i = 1; i <= count; i++) // so, its one item ahead (after delete, it does not move forward)
                        {
                            if (!doc.GetNextSibling(doc))
                            {
                                return false;
                            }
                        }

                        pair.Answer.Answer = doc.Value;

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Normal step: the stored handle is advanced one sibling in place, so the next
                    // call continues from there. This requires an earlier call with ItemNum 0 to
                    // have stored a value doc in ABHandlerData.
                    IXV_ValueDoc doc = (IXV_ValueDoc)enumInfo.ABHandlerData;

                    if (doc.GetNextSibling(doc))
                    {
                        pair.Answer.Answer = doc.Value;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Takes the filter path from the enumeration's own filter.
        /// </summary>
        public bool GetNextIndexedAnswer([NotNull]ABEnum enumInfo, [NotNull]ABPair pair)
        {
            return GetNextIndexedAnswer(enumInfo.GetFilter().StartPair, enumInfo, pair);
        }

        /// <summary>
        /// Drops the cursor so the enumeration holds no handle into the tree;
        /// _deleteIndexedAnswerCalled is left as it is.
        /// </summary>
        public static bool EndEnumeration([NotNull]ABEnum enumInfo)
        {
            enumInfo.ABHandlerData = null;
            return true;
        }

        //
        //    n.b., this code does not save the last two pairs, which is the indexed_value/answer
        //
        //    PRECONDITION: -- 'pair' matches 'parentDoc'
        //
        private static bool CreateIndexPath([NotNull]XactDoc parentDoc, ABPair pair, [NotNull]XactDoc newParentDoc, [NotNull]ABQuestion quest)
        {
            // Works like CreatePath but ends on an IteratedXpertVarDoc. When the pairs run out, an
            // existing iterated parent is reused; otherwise a new iterated variable named after
            // quest is created. Either one becomes newParentDoc, which receives the value.
            XMLTag tag = parentDoc.DocTag;

            if (pair == null)
            {
                if (tag == IteratedXpertVarDoc.TAG_NAME)
                {
                    newParentDoc.CloneReferenceFrom(parentDoc);
                    return true;
                }

                IteratedXpertVarDoc doc = new IteratedXpertVarDoc();
                doc.Name = quest.Question;

                // A non-zero QuestionID marks the new variable as an enum; CopyTree checks the
                // same rule when matching.
                doc.IsEnum = quest.QuestionID != 0;

                //
                // n.b., add the child through the document type that matches the parent's tag
                //
                if (tag == XpertVarDoc.TAG_ID)
                {
                    XpertVarDoc tmpPtr = new XpertVarDoc();
                    tmpPtr.CloneReferenceFrom(parentDoc);
                    tmpPtr.Add(doc);
                }
                else if (tag == IXV_ValueDoc.TAG_ID)
                {
                    IXV_ValueDoc tmpPtr = new IXV_ValueDoc();
                    tmpPtr.CloneReferenceFrom(parentDoc);
                    tmpPtr.Add(doc);
                }
                else
                {
                    ABSymbolTree3Doc tmpPtr = new ABSymbolTree3Doc();
                    tmpPtr.CloneReferenceFrom(parentDoc);
                    tmpPtr.Add(doc);
                }

                newParentDoc.CloneReferenceFrom(doc);

                return true;
            }

            // Under an iterated parent, the step's question is already given by the parent's name,
            // so only the answer is stored, as a new IXV_ValueDoc, and the path continues below
            // that value.
            if (tag == IteratedXpertVarDoc.TAG_NAME)
            {
                IXV_ValueDoc ptr = new IXV_ValueDoc();

                ptr.Value = pair.Answer.Answer;

                IteratedXpertVarDoc tmpPtr = new IteratedXpertVarDoc();
                tmpPtr.CloneReferenceFrom(parentDoc);
                tmpPtr.Add(ptr);

                return CreateIndexPath(ptr, pair.Next, newParentDoc, quest);  // CreateIndexPath
            }
            else
            {
                // Under any other parent, the step becomes a plain path node holding the whole
                // pair.
                XpertVarDoc doc = new XpertVarDoc();

                doc.PutABPair(pair);

                //
                // n.b., add the child through the document type that matches the parent's tag
                //
                if (tag == XpertVarDoc.TAG_ID)
                {
                    XpertVarDoc tmpPtr = new XpertVarDoc();
                    tmpPtr.CloneReferenceFrom(parentDoc);
                    tmpPtr.Add(doc);
                }
                else if (tag == IXV_ValueDoc.TAG_ID)
                {
                    IXV_ValueDoc tmpPtr = new IXV_ValueDoc();
                    tmpPtr.CloneReferenceFrom(parentDoc);
                    tmpPtr.Add(doc);
                }
                else
                {
                    ABSymbolTree3Doc tmpPtr = new ABSymbolTree3Doc();
                    tmpPtr.CloneReferenceFrom(parentDoc);
                    tmpPtr.Add(doc);
                }

                return CreateIndexPath(doc, pair.Next, newParentDoc, quest);  // CreateIndexPath
            }
        }

        public bool AddIndexedAnswer(ABPair filter, [NotNull]ABPair pair)
        {
            //
            // 1)   Use same logic for Find() as in SaveAnswer(), but set 'iteration' to a very large number (Int32.MaxValue)
            // 2)   when work is done or job not found in tree, if 'lastFoundPair == null' create the 
            //            new indexed answer below the 'lastFoundDoc'
            //
            XpertVarDoc doc = new XpertVarDoc();
            ABPair lastFoundPair = null;

            // The return value is not used; only where the search stopped matters. Example: filter
            // A=1 with question Q on an empty tree leaves doc on the root with lastFoundPair null,
            // so CreateIndexPath builds root/A=1/Q and the answer becomes Q's first value. A
            // second add with the same filter matches A=1, then Q by name. If Q has no item at
            // Int32.MaxValue, doc stays on Q and the new value is appended to Q.
            FindIndexed(Int32.MaxValue, filter, (pair.Question), doc, ref lastFoundPair);

            IteratedXpertVarDoc newParentDoc = new IteratedXpertVarDoc();

            ABPair nextPair;

            if (lastFoundPair != null)
            {
                nextPair = lastFoundPair.Next; // we found a partial path, so re-use it
            }
            else
            {
                nextPair = filter;
            }

            // CreateIndexPath as written always returns true, leaving newParentDoc on the iterated
            // variable that receives the value.
            if (CreateIndexPath(doc, nextPair, newParentDoc, pair.Question))
            {
                IXV_ValueDoc ptr = new IXV_ValueDoc();
                ptr.Value = pair.Answer.Answer;
                newParentDoc.Add(ptr);

                return true;
            }

            return false;
        }

        public bool AddIndexedAnswer([NotNull]ABPairSet filter, [NotNull]ABPair pair)
        {
            return AddIndexedAnswer(filter.StartPair, pair);
        }

        /// <summary>
        /// Removes the first value equal to pair's answer under the path. It then sets the flag
        /// that makes the next GetNextIndexedAnswer step re-find its cursor instead of stepping
        /// from the removed value.
        /// </summary>
        public bool DeleteIndexedAnswer(ABPair filter, [NotNull]ABPair pair)
        {
            IXV_ValueDoc doc = new IXV_ValueDoc();

            if (FindIndexed(filter, pair, doc))
            {
                doc.RemoveSelf(); // IMPORTANT - 'GetNextIndexedAnswer()' makes an assumption here!!
                _deleteIndexedAnswerCalled = true;
                return true;
            }

            return false;
        }

        public bool DeleteIndexedAnswer([NotNull]ABPairSet filter, [NotNull]ABPair pair)
        {
            return DeleteIndexedAnswer(filter.StartPair, pair);
        }

        /// <summary>
        /// Overwrites in place the first value equal to old's answer. The value keeps its position
        /// in the list, and the enumeration flag is not set.
        /// </summary>
        public bool ChangeIndexedAnswer(ABPair filter, [NotNull]ABPair old, [NotNull]ABAnswer changed)
        {
            IXV_ValueDoc doc = new IXV_ValueDoc();

            if (FindIndexed(filter, old, doc))
            {
                doc.Value = changed.Answer;
                return true;
            }

            return false;
        }

        public bool ChangeIndexedAnswer([NotNull]ABPairSet filter, [NotNull]ABPair old, [NotNull]ABAnswer changed)
        {
            return ChangeIndexedAnswer(filter.StartPair, old, changed);
        }

        /// <summary>
        /// True when the answer is one of the indexed values for the question on the path. The
        /// indexed lookup can turn a plain variable into an iterated one before comparing.
        /// </summary>
        public bool DoesIndexedAnswerExist(ABPair filter, [NotNull]ABPair qa)
        {
            IXV_ValueDoc doc = new IXV_ValueDoc();

            if (FindIndexed(filter, qa, doc))
            {
                return true;
            }

            //  a non-indexed value is also accepted
            //
            XpertVarDoc doc2 = new XpertVarDoc();
            ABPair lastFoundPair = null;

            // The fallback uses pathIsOK true, so a path node named like the question is accepted
            // as well; the whole pair is then compared through doc2.Compare(qa).
            if (Find(filter, qa.Question, doc2, ref lastFoundPair, true) && doc2.Compare(qa))
            {
                return true;
            }

            return false;
        }

        public bool DoesIndexedAnswerExist([NotNull]ABPairSet set, [NotNull]ABPair qa)
        {
            return DoesIndexedAnswerExist(set.StartPair, qa);
        }

        /*
          ********************************
             CopyTree()
             ****************************

            PURPOSE: This function copies the tree at a given qid/answer pair and transforms
                     all the pairs in the tree for which the qid/answer matches the 
                     srcPair corresponding to that qid with the destPair corresponding
                     to that qid. 

            PARAMETERS:
             set     - Abpairset starting at which we have to copy the tree
             srcPair - The source pair corresponding to the qid/answer
             destPair - The destination pair corresponding to the qid/answer

            NOTES:  Currently it only transforms the qid/answer pair corresponding to
                    the QID passed in srcPair. It doesn't transform any qid/answer pair
                    corresponding to the QIDs of the other pairs in the tree.

                    No support of xpert variables as answers as of now.

        */


        public bool CopyTree([NotNull]ABPairSet filter, [NotNull]ABPair srcPair, [NotNull]ABPair destPair)
        {
            // The search path is the filter with srcPair appended. The handler is moved to the
            // set's head before StartPair is read.
            ABPairSet newSet = new ABPairSet(filter);

            newSet.AddPairToTail(srcPair);

            newSet.HandlerPair = newSet.Head;
            newSet.ResetWorkingHandler();

            XpertVarDoc doc = new XpertVarDoc();
            ABPair lastFoundPair = null;

            // Only the position Find leaves in doc is used here, not its return value: the deepest
            // node matched along the path, or the tree itself when nothing matched.
            Find(newSet.StartPair, new ABQuestion("_DUMMY_"), doc, ref lastFoundPair, false);

            XMLTag temp = doc.DocTag;

            // A value doc means the last matched step went through an iterated variable. The
            // owning variable must have srcPair's question as its name, compared ignoring case,
            // and the enum setting implied by srcPair's QuestionID. The value doc is then
            // duplicated with destPair's answer and appended to the same variable. destPair must
            // name the same question, compared exactly, or false is returned.
            if (temp == IXV_ValueDoc.TAG_ID)
            {
                IXV_ValueDoc tmpDoc = new IXV_ValueDoc();
                tmpDoc.CloneReferenceFrom(doc);

                IteratedXpertVarDoc doc2 = new IteratedXpertVarDoc();

                // GetParent fills doc2 with the iterated variable that owns the found value.
                tmpDoc.GetParent(doc2);

                if ((string.Compare(doc2.Name, srcPair.Question.Question, System.StringComparison.CurrentCultureIgnoreCase) == 0) &&
                    (doc2.IsEnum == (srcPair.Question.QuestionID != 0)))
                {
                    // it is possible that we can transform to the new destination pair

                    // destination type tells if enum var or not.

                    if (destPair.Question.Question == srcPair.Question.Question)
                    {
                        IXV_ValueDoc tmpPtr = new IXV_ValueDoc(tmpDoc);
                        tmpPtr.Value = destPair.Answer.Answer;

                        doc2.Add(tmpPtr);

                    }
                    else
                    {
                        return false;
                    }

                    return true;
                }

            }
            else if (temp == XpertVarDoc.TAG_ID)
            {

                // A plain node must match srcPair's question (ignoring case), its enum setting and
                // its answer. A new node built from it takes destPair's question and answer and is
                // appended to the same parent through a handle of the parent's type. The source
                // node stays where it is.
                if ((string.Compare(doc.Name, srcPair.Question.Question, System.StringComparison.CurrentCultureIgnoreCase) == 0) &&
                    (doc.IsEnum == (srcPair.Question.QuestionID != 0)) &&
                    (doc.Value.Equals(srcPair.Answer.Answer)))
                {
                    // it is possible that we can transform to the new destination pair

                    // destination type tells if enum var or not.

                    XpertVarDoc tmpPtr = new XpertVarDoc(doc);
                    tmpPtr.PutABPair(destPair);

                    XactDoc tempDoc = new XactDoc();
                    doc.GetParent(tempDoc);

                    XMLTag parentTag = tempDoc.DocTag;

                    if (parentTag == XpertVarDoc.TAG_ID)
                    {
                        XpertVarDoc tmpParent = new XpertVarDoc();
                        tmpParent.CloneReferenceFrom(tempDoc);
                        tmpParent.Add(tmpPtr);
                    }
                    else if (parentTag == IXV_ValueDoc.TAG_ID)
                    {
                        IXV_ValueDoc tmpParent = new IXV_ValueDoc();
                        tmpParent.CloneReferenceFrom(tempDoc);
                        tmpParent.Add(tmpPtr);
                    }
                    else
                    {
                        ABSymbolTree3Doc tmpParent = new ABSymbolTree3Doc();
                        tmpParent.CloneReferenceFrom(tempDoc);
                        tmpParent.Add(tmpPtr);
                    }

                    return true;
                }

            }




            // Any other tag, or a failed name, enum or answer check, returns false without
            // changing the tree.
            return false;
        }


        /// <summary>
        /// Builds an ABPairSet from startPair and every pair linked after it through Next, with the
        /// handler on startPair, then runs the set-based CopyTree. A null startPair gives an empty
        /// set.
        /// </summary>
        public bool CopyTree(ABPair startPair, [NotNull]ABPair srcPair, [NotNull]ABPair destPair)
        {
            ABPairSet newSet = new ABPairSet();
            for (ABPair pPair = startPair; pPair != null; pPair = pPair.Next)
                newSet.AddPairToTail(pPair);

            newSet.HandlerPair = startPair;
            newSet.ResetWorkingHandler();

            return CopyTree(newSet, srcPair, destPair);
        }


        /// <summary>
        /// Returns an empty string for an empty tree. Otherwise it returns a heading followed by
        /// the tree saved to bytes and decoded as UTF-8 text. Save runs on a separate instance
        /// built from this one, not on the tree itself.
        /// </summary>
        public override string ToString()
        {
            string retStr = string.Empty;
            if (!this.IsEmpty())
            {
                retStr = "Xpert Vars:\n";
                var newCopy = new ABSymbolTree3Doc(this);
                byte[] bArray;
                newCopy.Save(out bArray, false);
                retStr += System.Text.Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            }
            return retStr;
        }
    }
}
