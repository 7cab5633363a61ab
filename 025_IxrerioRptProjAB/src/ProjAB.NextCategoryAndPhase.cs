/*
 * Walks report answer lists one value per call, picking what comes next from the chain of parent
 * question/answer pairs linked through Next, the question being asked (QuestionID) and the
 * enumerator state in _abEnum. The top-level router for each parent kind checks the chain and the
 * asked question, then hands the pair it needs to a more specific method, which returns OK with
 * the value in _answer, or EndOfList, NotHandled or Error. When ItemNum is 0 an enumeration starts
 * from the beginning; otherwise it resumes from _abEnum.LastAnswer, or from ItemNum used as a
 * plain index, depending on the method. Some summary-item paths temporarily force
 * _settings.SplitR_R on, and some keep cached lists or transfer items in fields across calls.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using CategoryInfo = Ixrerio.Busi.ProjAccum.CategoryInfo;
using ActivityInfo = Core.Data.ActivityInfo;
using Phase = Ixrerio.Data.ProjPLShared.Phase;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        // Question #203 -- Next coverage type
        private ABStatus GetNextValueFromCoverageType(ABPair filter)
        {
            // A non-null filter means a parent question exists; only a coverage-type parent is
            // routed on, to list the coverage IDs that belong to the chosen base type.
            if (filter != null)
            {
                if (QuestionID == ABID.COVERAGE_TYPE)
                {
                    return GetNextValueFromCoverageTypeCov(filter);
                }
                // We can't handle ANY other parents and actually the parent of this
                // particular question should always be null
                return ABStatus.NotHandled;
            }
            // With no parent, the base types themselves are listed: the first call asks for the
            // first one, and later calls resume from the one stored in LastAnswer.
            CovBaseType covBaseType = default(CovBaseType);
            if (_abEnum.ItemNum == 0)
            {
                if (_projAmounts.ReportTots.TotalsByCoverageBaseType.GetFirstCovBaseType(out covBaseType))
                {
                    // The enum is stored as an int in both the cursor and the answer, so the cast
                    // below can turn LastAnswer back into the base type on the next call.
                    _abEnum.LastAnswer = _answer = (int)covBaseType;
                    return ABStatus.OK;
                }
                return ABStatus.EndOfList;
            }
            // we know answer is not null here
            covBaseType = (CovBaseType)_abEnum.LastAnswer;
            // GetNextCovBaseType moves covBaseType forward in place; false means the previous
            // value was the last one.
            if (_projAmounts.ReportTots.TotalsByCoverageBaseType.GetNextCovBaseType(ref covBaseType))
            {
                _abEnum.LastAnswer = _answer = (int)covBaseType;
                return ABStatus.OK;
            }
            return ABStatus.EndOfList;
        }

        /// <summary>
        /// Lists coverage IDs under the base type that the parent answered, and only when that
        /// parent is the last pair in the chain.
        /// </summary>
        private ABStatus GetNextValueFromCoverageTypeCov([NotNull] ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            // The parent's answer is the base type written as an int by
            // GetNextValueFromCoverageType.
            CovBaseType cbt = (CovBaseType)filter.Answer.GetInt();
            int covID;
            if (_abEnum.ItemNum == 0)
            {
                if (_projAmounts.ReportTots.TotalsByCoverageBaseType.GetFirstCoverageID(cbt, out covID))
                {
                    _abEnum.LastAnswer = covID;
                    _answer = covID;
                    return ABStatus.OK;
                }
                return ABStatus.EndOfList;
            }
            // The previous coverage ID is passed by ref so the totals can move it forward to the
            // next ID in the same base type.
            int lastCovID = (int)_abEnum.LastAnswer;
            if (_projAmounts.ReportTots.TotalsByCoverageBaseType.GetNextCoverageID(cbt, ref lastCovID))
            {
                _abEnum.LastAnswer = lastCovID;
                _answer = lastCovID;
                return ABStatus.OK;
            }
            return ABStatus.EndOfList;
        }

        /// <summary>
        /// Get the next value from an activity that was not set by parent
        /// </summary>
        private ABStatus GetNextValueFromActivity([NotNull]ABPair filter)
        {
            // Activities are indexed straight by ItemNum rather than resumed from LastAnswer, so
            // no cursor is stored.
            ABPair next = filter.Next;
            // currently activity cannot be a child
            if (next != null || QuestionID != ABID.ACTIVITY)
            {
                return ABStatus.NotHandled;
            }
            ActivityInfo[] acts = Act.LegalActivityList;
            // With three legal activities, ItemNum 0, 1 and 2 return their Act codes and ItemNum 3
            // gives EndOfList.
            if (_abEnum.ItemNum >= acts.Length)
            {
                return ABStatus.EndOfList;
            }
            _answer = acts[_abEnum.ItemNum].Act;
            return ABStatus.OK;
        }

        // Question #62, can be used for all the Tag info
        private ABStatus GetNextValueFromTag([NotNull] ABPair filter)
        {
            // The expected chain is this parent pair, then a TAG pair with a string answer, then
            // optionally a grandchild pair that selects a deeper list.
            ABPair next = filter.Next;
            if (next == null)
            {
                // a tag question must have a child element
                return ABStatus.NotHandled;
            }

            // Make sure the child question is a Tag element
            if (next.Question.QuestionID != (int)ABID.TAG)
            {
                return ABStatus.NotHandled;
            }
            // Make sure the answer is a string
            if (!(next.Answer.Answer is string))
            {
                return ABStatus.NotHandled;
            }

            // With no grandchild, the answers are indexes into TagItems; with one, the TAG pair is
            // passed on to the item or component handlers below.
            ABPair grandChild = next.Next;
            if (grandChild == null)
            {
                next.Answer.GetString();
            }

            if (grandChild == null)
            {
                // return the tag questions!
                // first see if there's a name filter..we're going to search for any tags that
                // filter includes this string
                string tagFilter = _estData.Setting.PrintFilters.SortByTagName;
                // -1 means we don't want to skip any case
                int loopStart = -1;
                // LastAnswer holds the TagItems index returned last time; the cursor starts at -1
                // so that the increment below makes the first scan begin at 0, and a stored 4
                // makes the next scan begin at 5.
                if (_abEnum.LastAnswer != null)
                {
                    loopStart = (int)_abEnum.LastAnswer;
                }
                // now move to the next one
                loopStart++;                

                // i holds the list count and loop is the index being tested.
                for (int i = _projAmounts.ComponentList.Tags.TagItems.Count, loop = loopStart; loop < i; loop++)
                {
                    TagItems tagItems = _projAmounts
                        .ComponentList.Tags.TagItems[loop];
                    // Null entries are skipped but not removed, so a returned index still points
                    // at the right slot in TagItems.
                    if (tagItems == null || tagItems.Tag == null)
                    {
                        continue;
                    }
                    Tag tempTag = new Tag(tagItems.Tag);
                    // An empty SortByTagName means no name filter; otherwise only tags whose Name
                    // exactly equals it are returned.
                    if (tagFilter.Length != 0 && tempTag.Name != tagFilter)
                    {
                        continue;
                    }
                    // The answer is the position in TagItems, which the item and component
                    // handlers read back with GetInt to index the same list.
                    _abEnum.LastAnswer = loop;
                    _answer = loop;
                    return ABStatus.OK;
                }
                return ABStatus.EndOfList;
            }
            // Now grandchild should be the start of an abenum chain..see if it's one of the following
            switch (QuestionID)
            {
                // Both handlers take the TAG pair, whose Next holds the tag item index chosen
                // earlier.
                case ABID.COMPONENT:
                    return GetNextValueFromTagItemsComponent(next);
                case ABID.ITEM:
                    return GetNextValueFromTagItemsItem(next);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Lists positions in a tag item's ItemComponentInfos; filter is the TAG pair whose string
        /// answer filters by fee, and filter.Next holds the TagItems index already chosen.
        /// </summary>
        private ABStatus GetNextValueFromTagItemsItem([NotNull] ABPair filter)
        {
            // store a filter for the Line Type
            string filterStr = "*";
            // Any filter other than "F", including this "*" default, selects non-fee items in the
            // check below.
            if (filter.Question.QuestionID == (int)ABID.TAG)
            {
                filterStr = filter.Answer.GetString();
            }
            ABPair next = filter.Next;
            // Get the answer that was already retrieved
            int ilastTagItems = next.Answer.GetInt();
            // The earlier answer is a TagItems position, so it indexes that list directly.
            TagItems tempTagItems = _projAmounts.ComponentList.Tags.TagItems[ilastTagItems];
            ABPair grandChild = next.Next;
            if (grandChild == null)
            {
                // get the next item component
                // set up a holder position based on how many tags we had previous times we
                // we're here..plus we start w/the first component
                int nextItemCompNum = -1;
                // The same cursor scheme as the tag list is used: -1 plus the increment gives 0 on
                // the first call, otherwise the scan starts after the last returned position.
                if (_abEnum.LastAnswer != null)
                {
                    nextItemCompNum = (int)_abEnum.LastAnswer;
                }
                // for the first time through last answer will be null so
                // a zero here will work

                // we always move to the next item so increment the answer and see if we
                // have enough left...even the first time through!
                nextItemCompNum++;

                for (int loop = nextItemCompNum; loop < tempTagItems.ItemComponentInfos.Count; loop++)
                {
                    ItemComponentInfo itemComp = tempTagItems.ItemComponentInfos[loop];
                    if (itemComp == null)
                    {
                        continue;
                    }
                    ItemDoc temp;
                    // Components whose item cannot be fetched from the estimate data are skipped
                    // without ending the list.
                    if (_estData.Get(itemComp.ItemID, out temp) && temp != null)
                    {
                        // make sure we have the item
                        if (!IsItemInFilter(temp, itemComp.ItemID, "*", false))
                        {
                            continue;
                        }
                        // The LT only filters fees or not fees
                        TransferItemDoc transferItem = TransferItemDoc.Create();
                        transferItem.GetFromLinObj(_estData, temp);
                        // "F" keeps only items whose category is "FEE"; any other filter keeps
                        // only the rest, so with filter "*" an item with category "FEE" is
                        // skipped.
                        if ((transferItem.Cat == "FEE" && filterStr == "F") ||
                            (transferItem.Cat != "FEE" && filterStr != "F"))
                        {
                            // The answer is a position in ItemComponentInfos, which
                            // GetNextValueFromTagItemsComponent later reads back from the chain.
                            _abEnum.LastAnswer = loop;
                            _answer = loop;
                            return ABStatus.OK;
                        }
                    }
                }
                return ABStatus.EndOfList;
            }

            // A grandchild means a deeper list was asked for; only the component list is supported
            // below the item position.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.COMPONENT:
                    return GetNextValueFromTagItemsComponent(grandChild);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Lists positions in an item component's ComponentInfos; the chain must carry the TagItems
        /// position in filter.Next and the ItemComponentInfos position in the pair after it, or the
        /// list is empty.
        /// </summary>
        private ABStatus GetNextValueFromTagItemsComponent([NotNull] ABPair filter)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                return ABStatus.EndOfList;
            }
            // Get the answer that was already retrieved
            string divFilter = "*";
            if (filter.Question.QuestionID == (int)ABID.TAG)
            {
                divFilter = filter.Answer.GetString();
            }
            // "F" is the fee selector used at item level, so at component level it places no limit
            // on Div.
            if (divFilter == "F")
            {
                divFilter = "*";
            }
            // Answer is already retrieved
            int ilastTagItems = next.Answer.GetInt();
            ABPair grandChild = next.Next;
            if (grandChild == null)
            {
                return ABStatus.EndOfList;
            }
            // we already have the answer
            int ilastItemComp = grandChild.Answer.GetInt();
            // Both earlier answers are positions, so they find the item component directly without
            // searching.
            ItemComponentInfo itemComp = _projAmounts.ComponentList.Tags.TagItems[ilastTagItems].ItemComponentInfos[ilastItemComp];

            // The cursor works as in the other tag lists: start at -1, always add one, and resume
            // after the last position returned.
            int nextCompNum = -1;
            if (_abEnum.LastAnswer != null)
            {
                nextCompNum = (int)_abEnum.LastAnswer;
            }
            // for the first time through last answer will be null so
            // a zero here will work

            // we always move to the next comp so increment the answer and see if we
            // have enough left...even the first time through!
            nextCompNum++;

            for (int loop = nextCompNum; loop < itemComp.ComponentInfos.Count; loop++)
            {
                ComponentInfo tempData = itemComp.ComponentInfos[loop];
                if (tempData == null)
                {
                    continue;
                }
                // With divFilter "*" every non-null component is returned; with any other value
                // only components whose Div equals it exactly are returned.
                if (tempData.Div == divFilter || divFilter == "*")
                {
                    // it's ok to provde this record
                    _abEnum.LastAnswer = loop;
                    _answer = loop;
                    return ABStatus.OK;
                }
            }
            return ABStatus.EndOfList;
        } // end GetNextValueFromTagItemsComponent

        private ABStatus GetNextValueFromCategory([NotNull]ABPair filter)
        {
            // Move to the next position
            ABPair next = filter.Next;

            // With no child pair, the category question itself is being asked; only the report
            // category question can be answered this way.
            if (next == null)
            {
                if (QuestionID == ABID.CategoryInfoForReport)
                {
                    // We need to loop
                    string lastAnswerStr;
                    // A null code tells GetNextValueFromCategory2 to start from the first
                    // category; otherwise it resumes after the code stored last time.
                    if (_abEnum.ItemNum == 0)
                    {
                        lastAnswerStr = null;
                    }
                    else
                    {
                        lastAnswerStr = (string)_abEnum.LastAnswer;
                    }

                    CategoryInfo catInfo;
                    ABStatus last;
                    // Codes from the category source that have no entry in the project's
                    // CategoryList are skipped by fetching again; a non-OK status from the walk
                    // ends the loop at once.
                    do
                    {
                        last = GetNextValueFromCategory2(ref lastAnswerStr);
                        if (last != ABStatus.OK)
                        {
                            return last;
                        }
                    } while (!_projAmounts.CategoryList.TryGetValue(lastAnswerStr, out catInfo));
                    // The cursor and the answer are both the category code, which the next call
                    // passes back as the starting point.
                    _abEnum.LastAnswer = lastAnswerStr;
                    _answer = lastAnswerStr;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;

            }
            // The category pair's answer is the category code that every handler below filters on.
            string catCode = next.Answer.GetString();
            // If the category pair ends the chain, the question being asked chooses the handler;
            // otherwise the question of the pair after it does.
            if (next.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextValueFromSummaryItem(next, catCode, null);
                    case ABID.COV:
                        return GetNextValueFromCatCoverage(next, catCode);
                    case ABID.CategorySelector:
                        return GetNextValueFromCatSel(next, catCode);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // we need some grandchild actions
            switch ((ABID)next.Next.Question.QuestionID)
            {
                case ABID.SUMMARY_ITEM:
                    return GetNextValueFromSummaryItem(next, catCode, null);
                // The coverage handler is given the category pair, so its child is the coverage
                // pair.
                case ABID.COV:
                    // The coverage handler is given the category pair, so its child is the coverage
                    // pair.
                    return GetNextValueFromCatCoverage(next, catCode);
                case ABID.OP:
                case ABID.NON_OP:
                case ABID.BOTH:
                    {
                        // Add-on type lists need the category's entry in CategoryList; a missing
                        // or null entry ends the list instead of reporting it as not handled.
                        CategoryInfo catInfo;
                        if (_projAmounts.CategoryList.TryGetValue(catCode, out catInfo) && catInfo != null)
                        {
                            // The add-on pair is passed so the handler can read which add-on type
                            // was chosen and the TAG pair below it.
                            return GetNextValueFromCatAddonType(next.Next, catInfo);
                        }
                        return ABStatus.EndOfList;
                    }
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Moves catCode to the next category code in the order given by LaborMinimumVirtualizor,
        /// and also returns "DMO" in its sorted place when CategoryList has a "DMO" entry, even if
        /// the category source does not yield it at that point.
        /// </summary>
        private ABStatus GetNextValueFromCategory2(ref string catCode)
        {
            CategoryDoc catDoc;
            string originalCat = "";
            // A null code means start; an empty originalCat is kept so the "DMO" check below can
            // still put "DMO" first.
            if (catCode == null)
            {
                if (!LaborMinimumVirtualizor.GetFirstCategory(out catDoc))
                {
                    return ABStatus.EndOfList;
                }
            }
            else
            {
                // A code the source cannot find is only expected for "DMO", which may have been
                // returned from CategoryList alone; any other missing code is an Error.
                if (!LaborMinimumVirtualizor.Get(catCode, out catDoc))
                {
                    /*
                     * Additional Check for new DMO issue.  The catCode could be DMO, and we may not have one, while
                     * DMC may exist.  We should still get this!
                     */
                    if (catCode == "DMO")
                    {
                        // To resume after "DMO", the scan goes from the first category to the
                        // first code that sorts after "DMO"; with codes "ACC", "ELE" and "PLM" it
                        // stops on "ELE", which is then returned.
                        bool foundMore = false;
                        if (LaborMinimumVirtualizor.GetFirstCategory(out catDoc) && catDoc != null)
                        {
                            do
                            {
                                if (catDoc.Code.CompareTo("DMO") > 0)
                                {
                                    foundMore = true;
                                    break;
                                    // There should still be more categories we can retrieve
                                }
                            } while (LaborMinimumVirtualizor.GetNextCategory(ref catDoc) && catDoc != null);
                        }
                        // No code sorts after "DMO", so nothing is left to return.
                        if (!foundMore)
                        {
                            return ABStatus.EndOfList;
                        }
                    }
                    else
                    {
                        // unexpected problem
                        return ABStatus.Error;
                    }
                }
                else
                {
                    bool foundNext = false;
                    // The walk skips null documents and documents that repeat the current code, so
                    // the list moves on to a different code.
                    while (LaborMinimumVirtualizor.GetNextCategory(ref catDoc))
                    {
                        if (catDoc != null && catDoc.Code != catCode)
                        {
                            foundNext = true;
                            break;
                        }
                    }
                    // if no more castegories backup and see if there's a DMO..
                    if (!foundNext)
                    {
                        CategoryInfo cache;
                        // When the source runs out, "DMO" is still owed if it sorts after the
                        // current code and CategoryList has it; after the last source code "CON"
                        // the answer is "DMO", and the next call ends through the missing-code
                        // branch.
                        if (catCode.CompareTo("DMO") < 0
                            && _projAmounts.CategoryList.TryGetValue("DMO", out cache))
                        {
                            catCode = "DMO";
                            return ABStatus.OK;
                        }
                        return ABStatus.EndOfList;
                    }
                }
                // originalCat is what the next code is compared with to decide whether "DMO" falls
                // between them.
                originalCat = catCode;
            }
            // With originalCat "CON", a next source code "ELE" and "DMO" in CategoryList, "DMO" is
            // returned instead; the following call resumes from "DMO" and reaches "ELE" through
            // the scan above.
            string newCatCode = catDoc.Code;
            CategoryInfo temp;
            // should we insert the DMO?
            if (
                originalCat.CompareTo("DMO") < 0 // DMO would be after the original cat
                && newCatCode.CompareTo("DMO") > 0 // DMO would be less than the new cat
                && _projAmounts.CategoryList.TryGetValue("DMO", out temp)
                )
            {
                newCatCode = "DMO";
            }
            catCode = newCatCode;
            return ABStatus.OK;
        }

        /// <summary>
        /// filter is the category pair; with no child the coverage IDs themselves are listed, and a
        /// coverage child limits summary items to that category and coverage ID.
        /// </summary>
        private ABStatus GetNextValueFromCatCoverage([NotNull] ABPair filter, string catCode)
        {
            ABPair child = filter.Next;
            if (child == null)
            {
                if (QuestionID != ABID.COV)
                {
                    return ABStatus.NotHandled;
                }
                // The coverage IDs are listed without any category filter.
                return GetNextCoverageID();
            }

            if (child.Question.QuestionID == (int)ABID.COV)
            {
                // only supports SummaryItem child questions
                return GetNextValueFromSummaryItem(child, catCode, child.Answer.GetInt());
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Lists category selectors for one category code; the selector question takes no child
        /// pair.
        /// </summary>
        private ABStatus GetNextValueFromCatSel([NotNull] ABPair filter, string catCode)
        {
            ABPair child = filter.Next;
            if (child != null)
            {
                return ABStatus.NotHandled;
            }
            // Question can have no child, just one property but there could be multiple selectors
            CategorySelectorInfo selectInfo;
            if (_abEnum.ItemNum == 0)
            {
                if (!CatSelList.GetFirst(catCode, out selectInfo))
                {
                    return ABStatus.EndOfList;
                }
            }
            else
            {
                // The previous Selector is turned into a string so CatSelList.GetNext can resume
                // after it inside the same category.
                string lastAnswer = _abEnum.LastAnswer.ToString();
                if (!CatSelList.GetNext(catCode, lastAnswer, out selectInfo))
                {
                    return ABStatus.EndOfList;
                }
            }
            _abEnum.LastAnswer = selectInfo.Selector;
            _answer = selectInfo.Selector;
            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromCatAddonType([NotNull] ABPair filter, [NotNull] CategoryInfo catInfo)
        {
            // The add-on pair's question chooses which set of totals the lists below are drawn
            // from.
            InfoByAddonType infoByAddonType;
            switch (filter.Question.QuestionID)
            {
                case (int)ABID.OP:
                    infoByAddonType = catInfo.CategoryTandMInfo.OandP;
                    break;
                case (int)ABID.NON_OP:
                    infoByAddonType = catInfo.CategoryTandMInfo.NonOandP;
                    break;
                case (int)ABID.BOTH:
                    infoByAddonType = catInfo.CategoryTandMInfo.Both;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            ABPair next = filter.Next;
            // this one has a child
            if (next == null || next.Question.QuestionID != (int)ABID.TAG || next.Next != null)
            {
                return ABStatus.NotHandled;
            }
            string divFilter = next.Answer.GetString();
            switch (QuestionID)
            {
                case ABID.COMPONENT:
                    // The count below is read from _cachedCompsByCatByDiv after
                    // CheckCompsByCatByDiv is called with this category, Div filter and component
                    // list, so the call must come first; the answer is the ItemNum position
                    // itself.
                    CheckCompsByCatByDiv(catInfo.CatCode, divFilter, infoByAddonType.CompList);
                    if (_abEnum.ItemNum < _cachedCompsByCatByDiv.Count)
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                    break;
                case ABID.NON_COMPONENT:
                    // The non-component list is fetched on every call and ItemNum indexes it, so
                    // the answer is a position in that list.
                    var nextNonComp = infoByAddonType.GetNonCompInfoListByDiv(divFilter);
                    if (_abEnum.ItemNum < nextNonComp.Count)
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.EndOfList;
        }

        /// <summary>
        /// Forces the split setting on for one summary-item fetch and puts the old value back
        /// afterwards, so later enumerations see the setting unchanged.
        /// </summary>
        private ABStatus GetNextSumIDSplitRR(string catCode, int? covID)
        {
            bool oldSplitRR = _settings.SplitR_R;
            _settings.SplitR_R = true;
            ABStatus ret = GetNextSumID(catCode, covID);
            _settings.SplitR_R = oldSplitRR;
            return ret;
        }

        /// <summary>
        /// MinusAccumsWithCat chooses a step-by-step walk of the sum items; otherwise a prebuilt
        /// ordered list that places the "DMO" items in sorted position is used.
        /// </summary>
        private ABStatus GetNextSumID(string catCode, int? covID)
        {
            if (_projAmounts.Settings.MinusAccumsWithCat)
            {
                return GetNextSumIDSimple(catCode, covID);
            }
            return GetNextSumIDConsiderDMO(catCode, covID);
        }

        private ABStatus GetNextSumIDSimple(string catCode, int? covID)
        {
            // A null cursor tells GetNextSumIDSimple2 to start from the first sum item of the
            // category and coverage.
            object answer = _abEnum.ItemNum == 0 ? null : _abEnum.LastAnswer;

            SumItemDoc sumItem;
            ABStatus last;
            SummaryItemInfo cache;
            // Sum items with no entry in SummaryItemList are skipped by fetching again from the
            // advanced cursor.
            do
            {
                last = GetNextSumIDSimple2(catCode, covID, ref answer, out sumItem);
                if (last != ABStatus.OK)
                {
                    return last;
                }
                // note: this is a "while" so that we can skip and fetch again
            } while (!_projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out cache));

            _answer = answer;
            _abEnum.LastAnswer = answer;
            return ABStatus.OK;
        }

        /// <summary>
        /// The answer is the plain int sum ID, except with SplitR_R on and Act "&amp;", where it is
        /// a string of the ID plus "-" or "+"; such an item is returned twice, for example "12-"
        /// and then "12+", before the walk moves on.
        /// </summary>
        private ABStatus GetNextSumIDSimple2(string catCode, int? covID, ref object ans, out SumItemDoc sumItem)
        {
            sumItem = null;
            string foundActual = null;
            if (ans == null)
            {
                if (!LaborMinimumVirtualizor.GetFirstSum(catCode, null, null, covID, SumType.All, out sumItem))
                {
                    return ABStatus.EndOfList;
                }
            }
            else
            {
                int useID;
                if (ans is string)
                {
                    string answer = (string)ans;
                    // The last character is the split marker and the rest is the numeric ID, so
                    // "12-" gives ID 12 and marker "-".
                    foundActual = answer.Substring(answer.Length - 1, 1);
                    useID = Convert.ToInt32(answer.Substring(0, answer.Length - 1));
                }
                else
                {
                    useID = (int)ans;
                }
                SumItemDoc current;
                if (!LaborMinimumVirtualizor.Get(useID, out current) || current == null)
                {
                    return ABStatus.Error;
                }

                // A "-" marker means the "+" half of the same item is still owed, so the walk
                // stays on the current item instead of advancing.
                if (foundActual == "-" && _settings.SplitR_R)
                {
                    sumItem = current;
                }
                else
                {
                    if (!LaborMinimumVirtualizor.GetNextSum(catCode, null, null, covID, SumType.All, current, out sumItem))
                    {
                        return ABStatus.EndOfList;
                    }
                    // Clearing the marker after advancing makes a new "&" item start with its "-"
                    // half.
                    foundActual = null;
                }
            }
            string insPos = null;
            if (_settings.SplitR_R && sumItem.Act == "&")
            {
                // For "12-" the second pass gives "12+"; for an item just reached the first pass
                // gives "-".
                insPos = foundActual == null ? "-" : "+";
            }

            if (insPos == null)
            {
                ans = sumItem.ID;
            }
            else
            {
                ans = sumItem.ID + insPos;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Builds the full ordered list of answer strings, each a sum ID plus an act marker, that
        /// GetNextSumIDConsiderDMO indexes by ItemNum.
        /// </summary>
        private List<string> GenerateSumActOrderList(string catCode, int? covID)
        {
            List<string> retList = new List<string>();

            SumItemDoc sumItem;
            bool isDMOCat = catCode == "DMO";
            SummaryItemInfo cache;
            bool onlyZeroQty = false, checkMinQty = false, onlyNotAllowed = false;
            // For "DMO", sum items from every category are scanned, and an item is kept only if
            // its Act is "-" or "&", it is in SummaryItemList, a "-" transfer item can be built
            // from it, and that transfer item passes the project filter; each is added as the ID
            // plus "-".
            if (isDMOCat)
            {
                // If we only get the "DMO Category" sum items we won't find ones with BOTH.
                // We want to find sum items in EVERY category that don't have a specific category
                // plus ones that "share" with the DMO category
                if (LaborMinimumVirtualizor.GetFirstSum(null, null, null, covID, SumType.All, out sumItem))
                {
                    do
                    {
                        TransferItemDoc tempTrItem;
                        if ((sumItem.Act == "-" || sumItem.Act == "&")
                            && _projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out cache)
                            && (tempTrItem = TransferItemDoc.Create()).GetFromSum(_estData, sumItem, "-") == ErrorStatus.Success
                            && ProjAmounts.IsItemInFilter(tempTrItem, ProjAmounts.Settings,
                            out onlyZeroQty, out checkMinQty, out onlyNotAllowed))
                        {
                            retList.Add(sumItem.ID + "-");
                        }
                    } while (LaborMinimumVirtualizor.GetNextSum(null, null, null, covID, SumType.All, sumItem, out sumItem));
                }
            }
            else if (catCode != null)
            {
                // For a named category, each of its sum items is passed to
                // AddSumItemIDAndActToList, which applies the list's own skip rules.
                if (LaborMinimumVirtualizor.GetFirstSum(catCode, null, null, covID, SumType.All, out sumItem)
                    && sumItem != null)
                {
                    do
                    {
                        AddSumItemIDAndActToList(retList, sumItem);
                        if (!LaborMinimumVirtualizor.GetNextSum(catCode, null, null, covID, SumType.All, sumItem, out sumItem))
                        {
                            break;
                        }
                    } while (sumItem != null);
                }
            }
            else
            {
                // With no category, all sum items are listed and the "DMO" list is spliced in
                // before the first item whose Cat sorts ordinally after "DMO"; with categories
                // "ACC" and "ELE" the order is the ACC items, then the DMO list, then the ELE
                // items.
                bool foundDMO = false;
                if (LaborMinimumVirtualizor.GetFirstSum(null, null, null, covID, SumType.All, out sumItem) && sumItem != null)
                {
                    do
                    {
                        // foundDMO makes sure the "DMO" list is inserted at most once during the
                        // walk.
                        if (!foundDMO && string.CompareOrdinal(sumItem.Cat, "DMO") > 0)
                        {
                            var DMOList = GenerateSumActOrderList("DMO", covID);
                            if (DMOList != null)
                            {
                                retList.AddRange(DMOList);
                            }
                            foundDMO = true;
                        }
                        AddSumItemIDAndActToList(retList, sumItem);
                    } while (LaborMinimumVirtualizor.GetNextSum(null, null, null, covID, SumType.All, sumItem, out sumItem) && sumItem != null);
                }
                // The normal sum item filter would've skipped the DMO Category because it's handled another way,
                // so we need to add the DMO category to the end!
                if (!foundDMO)
                {
                    var DMOList = GenerateSumActOrderList("DMO", covID);
                    if (DMOList != null)
                    {
                        retList.AddRange(DMOList);
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Items missing from SummaryItemList are left out; an "&amp;" item adds only its "+" half
        /// here, since its "-" half comes from the "DMO" list, and "-" items add nothing here.
        /// </summary>
        private void AddSumItemIDAndActToList([NotNull] List<string> retList, [NotNull] SumItemDoc sumItem)
        {
            SummaryItemInfo cache;
            if (!_projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out cache))
            {
                return;
            }
            if (sumItem.Act == "&")
            {
                string give = sumItem.ID + "+";
                retList.Add(give);
            }
            else if (sumItem.Act != "-")
            {
                // Any other act is appended as is, so ID 7 with act "X" becomes "7X".
                string what = sumItem.ID + sumItem.Act;
                retList.Add(what);
            }
        }

        /// <summary>
        /// Coverage ID that the cached list was built for; it is compared with the current one,
        /// together with the cached category, before the list is reused.
        /// </summary>
        private int? _sumIDsConsiderDMOCovID;

        private ABStatus GetNextSumIDConsiderDMO(string catCode, int? covID)
        {
            // The list is rebuilt only when the category or the coverage changes.
            if (catCode != _sumIDsConsiderDMOCat || covID != _sumIDsConsiderDMOCovID || _sumIDsConsiderDMOList == null)
            {
                _sumIDsConsiderDMOList = GenerateSumActOrderList(catCode, covID);
                _sumIDsConsiderDMOCat = catCode;
                _sumIDsConsiderDMOCovID = covID;
            }
            // ItemNum indexes the cached list directly, so no cursor is written to LastAnswer on
            // this path.
            int next = _abEnum.ItemNum;
            if (next >= _sumIDsConsiderDMOList.Count)
            {
                return ABStatus.EndOfList;
            }
            _answer = _sumIDsConsiderDMOList[next];
            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromPhase([NotNull] ABPair filter)
        {
            ABPair next = filter.Next;
            // With no child pair the phases themselves are listed, and only for the phase
            // question.
            if (next == null)
            {
                if (QuestionID != ABID.PhaseInfo)
                {
                    return ABStatus.NotHandled;
                }
                // The cursor is a position in the phase list ordered by description, not a phase
                // ID: the stored value is the position after the phase returned, and the answer is
                // the phase ID.
                int lastAnswer;
                if (_abEnum.ItemNum == 0)
                {
                    lastAnswer = 0;
                }
                else
                {
                    lastAnswer = (int)_abEnum.LastAnswer;
                }
                int phaseID;
                ABStatus last;
                PhaseInfo phaseInfo;
                // Phases without an entry in PhaseList are skipped by stepping to the next
                // position; for example, position 0 giving phase ID 17 stores position 1 and
                // answers 17.
                do
                {
                    last = GetNextValueFromPhase2(ref lastAnswer, out phaseID);
                    if (last != ABStatus.OK)
                    {
                        return last;
                    }
                } while (!_projAmounts.PhaseList.TryGetValue(phaseID, out phaseInfo));

                _abEnum.LastAnswer = lastAnswer;
                _answer = phaseID;
                return ABStatus.OK;

            }
            // make sure the child question is valid
            ABPair child = next.Next;
            // With no grandchild the question being asked chooses the handler; otherwise the
            // question of the pair after the phase pair does.
            if (child == null)
            {
                // in this case no need to pass another answer
                switch (QuestionID)
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextValueFromPhaseSummaryItem(next, next.Answer.GetInt(), null);
                    case ABID.COV:
                        return GetNextValueFromPhaseCoverage(next, next.Answer.GetInt());
                    default:
                        return ABStatus.NotHandled;
                }

            }

            switch ((ABID)child.Question.QuestionID)
            {
                case ABID.SUMMARY_ITEM:
                    return GetNextValueFromPhaseSummaryItem(next, next.Answer.GetInt(), null);
                case ABID.COV:
                    return GetNextValueFromPhaseCoverage(next, next.Answer.GetInt());
                case ABID.SPLIT_R_R:
                    // The split pair is passed instead of the phase pair, so the split handler
                    // looks at what follows it.
                    return GetNextValueFromPhaseSplitRRSumItem(child, next.Answer.GetInt(), null);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// A phase ID of 0 from the ordered lookup ends the list; on success pos is moved forward
        /// so the caller can store it as the next cursor.
        /// </summary>
        private static ABStatus GetNextValueFromPhase2(ref int pos, out int phaseID)
        {
            phaseID = Phase.GetNthPhaseCodeOrderedByDescription(pos);
            if (phaseID == 0)
            {
                return ABStatus.EndOfList;
            }
            pos++;
            return ABStatus.OK;
        }

        /// <summary>
        /// filter is the split pair; with no child the question being asked decides, and the split
        /// pair itself is passed on so the summary-item handler sees no grandchild and lists
        /// summary item IDs.
        /// </summary>
        private ABStatus GetNextValueFromPhaseSplitRRSumItem([NotNull] ABPair filter, int phaseID, int? covID)
        {
            ABPair grandChild = filter.Next;
            ABID nextID;
            if (grandChild == null)
            {
                nextID = QuestionID;
                grandChild = filter;
            }
            else
            {
                nextID = ((ABID)grandChild.Question.QuestionID);
            }
            switch (nextID)
            {
                case ABID.SUMMARY_ITEM:
                    // The split setting is forced on for this one call and then put back to the
                    // value it had before.
                    bool oldSplitR_R = _settings.SplitR_R;
                    _settings.SplitR_R = true;
                    var ret = GetNextValueFromPhaseSummaryItem(grandChild, phaseID, covID);
                    _settings.SplitR_R = oldSplitR_R;
                    return ret;
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }

        private ABStatus GetNextValueFromPhaseSummaryItem([NotNull] ABPair filter, int phaseID, int? covID)
        {
            ABPair grandChild = filter.Next;
            if (grandChild == null)
            {
                // we only support the ID child of a summary item
                if ((int)QuestionID == (int)ABID.SUMMARY_ITEM)
                {
                    // With no grandchild, the sum activities of the phase and coverage are walked,
                    // and each answer is the sum item ID followed by the activity's Act.
                    SumActivityDoc sumActDoc;
                    if (_abEnum.ItemNum == 0)
                    {
                        if (!LaborMinimumVirtualizor.GetFirstSumActUsingPhase(phaseID, covID, out sumActDoc))
                        {
                            return ABStatus.EndOfList;
                        }
                    }
                    else
                    {
                        // The stored answer is split like the split answers, so "45-" gives ID 45
                        // and act "-"; the sum item and its activity for that act are fetched and
                        // the walk moves on from them.
                        string lastAnswer = (string)_abEnum.LastAnswer;
                        int length = lastAnswer.Length;
                        string act = lastAnswer.Substring(length - 1, 1);
                        var useID = Convert.ToInt32(lastAnswer.Substring(0, length - 1));

                        SumItemDoc sum;
                        if (!LaborMinimumVirtualizor.Get(useID, out sum) || sum == null)
                        {
                            return ABStatus.Error;
                        }
                        if (!sum.SumActivities.Get(act, out sumActDoc) || sumActDoc == null)
                        {
                            return ABStatus.Error;
                        }
                        if (!LaborMinimumVirtualizor.GetNextSumActUsingPhase(phaseID, covID, sumActDoc, out sumActDoc))
                        {
                            return ABStatus.EndOfList;
                        }
                    }
                    SumItemDoc newSumItem;
                    sumActDoc.GetSumItem(out newSumItem);

                    var newAnswer = newSumItem.ID + sumActDoc.Act;
                    _answer = newAnswer;
                    _abEnum.LastAnswer = newAnswer;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }
            int intAns;
            string insPos;
            // A grandchild answer must be the string form of ID plus act; an int answer gives
            // Error.
            if (grandChild.Answer.Answer is string)
            {
                string ans = grandChild.Answer.GetString();
                insPos = ans.Substring(ans.Length - 1, 1);
                intAns = Convert.ToInt32(ans.Substring(0, ans.Length - 1));
            }
            else
            {
                return ABStatus.Error;
            }

            // The transfer item is rebuilt only when the sum ID or act changes, so repeated calls
            // for the same summary item reuse it; a new one is adjusted by the accumulation
            // settings and _cachedSumUnitExtPrice is cleared with it.
            if (_cachedSumTrItem == null || _cachedSumID != intAns || _cachedSumAct != insPos)
            {
                TransferItemDoc tempTrItem;
                if (!LaborMinimumVirtualizor.GetTransferItemFromSum(intAns, insPos, ItemFlags.SumFill, out tempTrItem))
                {
                    return ABStatus.EndOfList;
                }

                _cachedSumID = intAns;
                _cachedSumAct = insPos;
                _cachedSumTrItem = tempTrItem;

                _projAmounts.AdjustBasedOnAccumSettings(_cachedSumTrItem);

                _cachedSumUnitExtPrice = null;
            }

            // Only item IDs can be listed below a summary item, and they are drawn from the cached
            // sum ID.
            if (grandChild.Next == null && QuestionID == ABID.ITEM)
            {
                // we only support the Item ID child of a summary item
                return GetNextItemIDFromSum(_cachedSumID);
            }
            return ABStatus.NotHandled;
        }

        private ABStatus GetNextValueFromPhaseCoverage([NotNull] ABPair filter, int phaseID)
        {
            ABPair child = filter.Next;
            // With no child pair the coverage IDs themselves are listed, and only when the
            // coverage question is asked.
            if (child == null)
            {
                // we only support the ID child of a summary item
                if (QuestionID != ABID.COV)
                {
                    return ABStatus.NotHandled;
                }
                return GetNextCoverageID();
            }
            if (child.Question.QuestionID != (int)ABID.COV)
            {
                return ABStatus.NotHandled;
            }

            // The pair after the coverage pair decides the handler, or the question being asked if
            // the coverage pair ends the chain.
            ABID type = child.Next == null ? QuestionID : (ABID)child.Next.Question.QuestionID;
            switch (type)
            {
                case ABID.SUMMARY_ITEM:
                    return GetNextValueFromPhaseSummaryItem(child, phaseID, child.Answer.GetInt());
                case ABID.SPLIT_R_R:
                    // A split summary-item list needs the split pair after the coverage pair,
                    // since that pair is what the split handler inspects.
                    if (child.Next == null)
                    {
                        return ABStatus.NotHandled;
                    }
                    return GetNextValueFromPhaseSplitRRSumItem(child.Next, phaseID, child.Answer.GetInt());
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
    }
}
