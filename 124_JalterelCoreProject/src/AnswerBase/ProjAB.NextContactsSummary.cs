/*
 * Advances ProjAB's answer enumeration over estimate data by one answer per call. Each method
 * checks the shape of the ABPair filter chain (question/answer pairs linked through Next) and the
 * current QuestionID, then either hands off to a narrower method or finds the successor of the
 * previous answer. State carried between calls lives in _abEnum: ItemNum counts the answers
 * produced so far, and LastAnswer is the cursor, which may be an index, an ID, a category code or
 * a suffixed summary-item string. The result goes to _answer. OK means an answer was produced,
 * NotFound ends the enumeration, NotHandled rejects an unsupported chain, and CantFindPrevious
 * means the cursor no longer resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Busi;
using ActivityInfo = Jalterel.Core.Pricelist.Busi.ActivityInfo;
using CategoryInfo = Jalterel.Core.Project.Accumulation.CategoryInfo;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region GetNextValueFromEst stuff

        /// <summary>
        /// Enumerates positions in the statement-of-loss list of the coverage named by the filter.
        /// The answer is the position itself, not the entry. With three entries, ItemNum 0, 1 and 2
        /// give answers 0, 1 and 2, and ItemNum 3 gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromStatementOfLoss(ABSymbolTree3Doc.ABPair filter)
        {
            // The filter answer is mapped through GetOfficialCoverageID before the lookup, so an
            // answer whose coverage is missing ends the enumeration instead of throwing.
            var covID = GetOfficialCoverageID(filter.Answer.GetInt());
            var cov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);

            if ( cov == null ) {
                return ABStatus.NotFound;
            }

            // ItemNum is used directly as the index, so this relies on ItemNum rising by one per
            // successful call. LastAnswer is written only as a mirror of it.
            var num = _abEnum.ItemNum;
            var sol = cov.SOLData.Items.ElementAtOrDefault(num);

            if ( sol != null ) {
                _answer = num;
                _abEnum.LastAnswer = num;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Handles a sublimit filter only when grouping comes next, either as the next filter pair
        /// or as the question being enumerated. Any other chain is returned as NotHandled so
        /// another handler can try it.
        /// </summary>
        private ABStatus GetNextValueFromSublimit(ABSymbolTree3Doc.ABPair filter, int covID)
        {
            // Read before the branch because both grouping calls need the sublimit ID alongside
            // the coverage ID.
            var subID = filter.Answer.GetInt(); // SubLimit MTM

            // A deeper filter is accepted only when its question ID matches. The grouping
            // enumeration then runs with this pair as its filter.
            if ( filter.Next != null ) {
                if ( filter.Next.Question.QuestionID != 106 ) // GROUPING
                {
                    return ABStatus.NotHandled;
                }

                return GetNextValueFromGrouping(filter, covID, subID);
            }

            // With no deeper filter, the grouping must be the question itself.
            if ( QuestionID != ABID.GROUPING ) // GROUPING
            {
                return ABStatus.NotHandled;
            }

            return GetNextValueFromGrouping(filter, covID, subID);
        }

        /// <summary>
        /// Walks the sublimits of the filtered coverage in list order and answers with each
        /// sublimit's ID. The previous ID is kept in LastAnswer so the next call can find its
        /// position again.
        /// </summary>
        private ABStatus GetNextSublimit(ABSymbolTree3Doc.ABPair filter)
        {
            var covID = GetOfficialCoverageID(filter.Answer.GetInt());
            var cov   = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);

            if ( cov == null ) {
                return ABStatus.NotFound;
            }

            // ItemNum also caps the walk. Once as many answers as sublimits have been produced,
            // the enumeration stops even before the successor lookup.
            if ( _abEnum.ItemNum >= cov.SubLimits.Items.Count ) {
                return ABStatus.NotFound;
            }

            int id = 0;

            // On the first call the first sublimit is taken. Later calls resume from the stored
            // ID, not from ItemNum.
            if ( _abEnum.ItemNum == 0 ) {
                var subLimit = cov.SubLimits.Items.FirstOrDefault();
                if ( subLimit == null ) {
                    return ABStatus.NotFound;
                }
                id = subLimit.ID;
            } else {

                // LastAnswer must hold a boxed int here, because it is always written from a
                // sublimit ID below.
                var lastSublimitID = (int) _abEnum.LastAnswer;

                var subLimits = cov.SubLimits;
                var last      = subLimits.Items.FirstOrDefault(x => x.ID == lastSublimitID);
                if ( last == null ) {
                    return ABStatus.NotFound;
                }
                // The successor is found by list position. For IDs [4, 9, 2] with last answer 9,
                // IndexOf gives 1 and element 2 has ID 2. If the previous sublimit was removed
                // from the list, the lookup above returns NotFound instead of CantFindPrevious.
                var subLimit = subLimits.Items.ElementAtOrDefault(subLimits.Items.IndexOf(last) + 1);
                if (subLimit != null) {
                    id = subLimit.ID;
                } else {
                    return ABStatus.NotFound;
                }

                // A successor whose ID is zero is reported as CantFindPrevious and not used as an
                // answer.
                if ( id == 0 ) {
                    return ABStatus.CantFindPrevious;
                }
            }

            // Both fields take the ID so the next call can locate this sublimit again by ID.
            _answer               = id;
            _abEnum.LastAnswer = id;


            return ABStatus.OK;
        }

        /// <summary>
        /// Enumerates the additional coverages attached to the filtered coverage's base coverage.
        /// Coverages that CoverageIsInFilter rejects are skipped inside a single call.
        /// </summary>
        private ABStatus GetNextValueFromAdditionalCov(ABSymbolTree3Doc.ABPair filter)
        {
            var            MTMCovID    = filter.Answer.GetInt();
            var            covID       = GetOfficialCoverageID(MTMCovID);
            var            coverages   = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
            ICoverageDoc   nextCov     = coverages.GetByID(covID);

            if ( nextCov == null ) {
                return ABStatus.NotFound;
            }

            // The first flag is cleared after the first lookup, so later loop iterations move
            // forward from LastAnswer like a later call would.
            bool first = _abEnum.ItemNum == 0;
            do {
                if ( first ) {
                    if ( nextCov.IsAdditionalCoverage() ) {
                        covID = nextCov.AssociatedCoverageID;
                    }
                    // If the filter names an additional coverage, its associated coverage becomes
                    // the base. Every additional coverage sharing that base is then enumerated,
                    // not only those after the filtered one.
                    nextCov = coverages.GetList(true).FirstOrDefault(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == covID);
                    if ( nextCov == null ) {
                        return ABStatus.NotFound;
                    }
                    _abEnum.LastAnswer = nextCov.ID;
                    first = false;
                } else {
                    // LastAnswer is updated on every step, including skipped coverages. For base 5
                    // with additional coverages 7 and 9, where 7 fails the filter: LastAnswer
                    // becomes 7, then 9, and the answer is 9.
                    var lastCovID = (int) _abEnum.LastAnswer;

                    var cov = coverages.GetByID(lastCovID);
                    if ( cov != null ) {
                        // The successor is searched under the previous coverage's own associated
                        // ID, which keeps the walk within one base coverage.
                        nextCov = coverages.GetNextAdditionalCoverageDoc(cov, cov.AssociatedCoverageID);
                        if ( nextCov == null ) {
                            return ABStatus.NotFound;
                        }
                        _abEnum.LastAnswer = nextCov.ID;
                    } else {
                        return ABStatus.CantFindPrevious;
                    }
                }
            } while ( !CoverageIsInFilter(nextCov) );


            // Only a coverage that passed the filter becomes the answer. LastAnswer already holds
            // the same ID from the loop.
            _answer = nextCov.ID;

            return ABStatus.OK;
        }

        /// <summary>
        /// Enumerates report images. LastAnswer holds the list index, while _answer holds the image
        /// ID. Images that are null, excluded from reports or outside the accumulation image filter
        /// are skipped.
        /// </summary>
        private ABStatus GetNextValueFromEstImage()
        {
            int total = _reportImages.ProjImages.Items.Count;
            // The next call resumes at the index after the last match. If image 0 is excluded and
            // image 1 passes, the answer is image 1's ID and LastAnswer is 1, so the next search
            // starts at 2.
            int i = _abEnum.ItemNum == 0 ? 0 : (int) _abEnum.LastAnswer + 1;
            for ( ; i < total; ++i ) {
                var pi = _reportImages.ProjImages.Items.ElementAtOrDefault(i);
                if ( pi == null || pi.ExcludeFromReports ) {
                    continue;
                }

                // When AllImages is set, the filter-ID list is ignored and every non-excluded
                // image qualifies.
                if ( AccumSettings.AllImages || AccumSettings.ImageFilterIDs.Contains(pi.FilterID) ) {
                    _answer            = pi.ID;
                    _abEnum.LastAnswer = i;

                    return ABStatus.OK;
                }
            }

            return ABStatus.NotFound;
        }

        #endregion

        #region GetNextValueFromContactX
        

        /// <summary>
        /// Each contact method below passes one contact from the estimate, together with the
        /// filter, question and enumerator state, to ContactAB. It then returns that status, with
        /// the value written into _answer through the out parameter.
        /// </summary>
        private ABStatus GetNextValueFromClient(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromContact(_estData.Estimate.Contacts.Client, filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromClaimRep(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromContact(_estData.Estimate.Contacts.ClaimRep, filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromSalesRep(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromContact(_estData.Estimate.Contacts.SalesRep, filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromEstimator(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromContact(_estData.Estimate.Contacts.Estimator, filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromPropertyContact(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromContact(_estData.Estimate.Contacts.PropertyContact, filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromReference(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromReference(_estData.Estimate.Contacts.Reference, filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromContractor(ABSymbolTree3Doc.ABPair filter)
        {
            return ContactAB.ContactAB.GetNextValueFromContractor(_estData.Estimate.Contacts.Contractor, filter, _question, _abEnum, out _answer);
        }

        #endregion

        #region GetNextValueFromEst stuff

        /// <summary>
        /// Without a filter, enumerates the coverage base types found in the report totals by
        /// coverage base type. With a filter, only a coverage-info question is handled, and it
        /// enumerates coverages within one base type.
        /// </summary>
        private ABStatus GetNextValueFromCoverageType(ABSymbolTree3Doc.ABPair filter)
        {
            if ( filter != null ) {
                if ( QuestionID == ABID.COV_INFO ) {
                    return GetNextValueFromCoverageTypeCov(filter);
                }
                return ABStatus.NotHandled;
            }

            // The first call asks for the first base type. Later calls convert the stored int back
            // to CovBaseType and ask for its successor.
            if ( _abEnum.ItemNum == 0 ) {
                CovBaseType covBaseType;
                if ( _projAmounts.ReportTots.TotalsByCoverageBaseType.GetFirstCovBaseType(out covBaseType) ) {
                    _abEnum.LastAnswer = _answer = (int) covBaseType;
                    return ABStatus.OK;
                }
                return ABStatus.NotFound;
            }

            // The successor is written back through the ref argument. On success it becomes both
            // the cursor and the answer, stored as the enum's int value.
            var lastCbt = (CovBaseType) _abEnum.LastAnswer;
            if ( _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNextCovBaseType(ref lastCbt) ) {
                _abEnum.LastAnswer = _answer = (int) lastCbt;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Enumerates coverage IDs that the report totals group under the base type given by the
        /// filter answer. Only a single-pair filter is accepted.
        /// </summary>
        private ABStatus GetNextValueFromCoverageTypeCov(ABSymbolTree3Doc.ABPair filter)
        {
            if ( filter.Next != null ) {
                return ABStatus.NotHandled;
            }

            // The filter answer is an int that is read as a CovBaseType, matching the int values
            // this class produces for base types above.
            var covBaseType = (CovBaseType) filter.Answer.GetInt();

            if ( _abEnum.ItemNum == 0 ) {
                int covID;
                if ( _projAmounts.ReportTots.TotalsByCoverageBaseType.GetFirstCoverageID(covBaseType, out covID) ) {
                    _abEnum.LastAnswer = covID;
                    _answer            = covID;
                    return ABStatus.OK;
                }
                return ABStatus.NotFound;
            }

            var lastCovID = (int)_abEnum.LastAnswer;
            if ( _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNextCoverageID(covBaseType, ref lastCovID) ) {
                _abEnum.LastAnswer = lastCovID;
                _answer = lastCovID;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Enumerates the legal activities by position, answering with each entry's Act. ItemNum is
        /// the only cursor, and LastAnswer is left untouched.
        /// </summary>
        private ABStatus GetNextValueFromActivity(ABSymbolTree3Doc.ABPair filter)
        {
            if ( filter.Next != null || QuestionID != ABID.ACTIVITY ) {
                return ABStatus.NotHandled;
            }

            // The list length bounds the enumeration. ItemNum equal to the length gives NotFound.
            var acts = ActivityInfo.LegalActivityList;
            if ( _abEnum.ItemNum >= acts.Length ) {
                return ABStatus.NotFound;
            }

            _answer = acts[_abEnum.ItemNum].Act;

            return ABStatus.OK;
        }
        
        /// <summary>
        /// Needs a second pair with question 62 and a string answer. With nothing after that pair,
        /// it enumerates tag-item indexes. With more after it, it hands off to item or component
        /// enumeration within a tag.
        /// </summary>
        private ABStatus GetNextValueFromTag(ABSymbolTree3Doc.ABPair filter)
        {
            var nextFilter = filter.Next;
            if ( nextFilter == null ) {
                return ABStatus.NotHandled;
            }

            // Any other second question, or a non-string answer, falls through to another handler.
            if ( nextFilter.Question.QuestionID != 62 ) {
                return ABStatus.NotHandled;
            }

            if ( !(nextFilter.Answer.Answer is string) ) {
                return ABStatus.NotHandled;
            }

            if ( nextFilter.Next == null ) {
                nextFilter.Answer.GetString();
            }

            // Tag-level enumeration. The cursor is the index into TagItems, and the answer is the
            // same index.
            if ( nextFilter.Next == null ) {
                var tagName = _estData.Estimate.Setting.PrintFilters.SortByTagName;
                // This method tests LastAnswer for null instead of using ItemNum, so a null cursor
                // starts at index 0 (−1 plus one).
                int tagItemNum = -1;
                if ( _abEnum.LastAnswer != null ) {
                    tagItemNum = (Int32) _abEnum.LastAnswer;
                }

                tagItemNum++;

                var tagCount = ProjAmounts.ComponentList.Tags.TagItems.Count;
                for ( int i = tagItemNum; i < tagCount; i++ ) {
                    var tagItems = ProjAmounts.ComponentList.Tags.TagItems[i];
                    if (tagItems != null && tagItems.Tag != null)
                    {
                        var tag = TagCollection.DeserializeTag(tagItems.Tag);

                        // A tag matches when no sort tag name is set (zero length) or when its
                        // deserialized name equals that name. Entries with no tag data are skipped
                        // without being deserialized.
                        if (tagName.Length == 0 || tag.Name == tagName)
                        {
                            _abEnum.LastAnswer = i;
                            _answer = i;
                            return ABStatus.OK;
                        }
                    }
                }

                return ABStatus.NotFound;
            }
            //the question is in the tag tag items book, so we need to get items within the tags
            else if ( QuestionID == ABID.COMPONENT ) {
                // The pair with question 62 is passed along, because both helpers read the
                // division from it and the tag index from the pair after it.
                return GetNextValueFromTagItemsComponent(nextFilter);
            } else if ( QuestionID == ABID.ITEM ) {
                return GetNextValueFromTagItemsItem(nextFilter);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates the item entries stored under one tag. Each entry must resolve to a project
        /// item that passes IsItemInFilter and whose category fee tagging matches the division
        /// filter. The answer and cursor are the entry's index.
        /// </summary>
        private ABStatus GetNextValueFromTagItemsItem(ABSymbolTree3Doc.ABPair filter)
        {
            //start with cat and div filter
            string divFilter = "*";
            // The division defaults to "*" unless the given pair is question 62. It is used only
            // for the fee-category check below.
            if ( filter.Question.QuestionID == 62 ) {
                divFilter = filter.Answer.GetString();
            }

            var tagFilter = filter.Next;

            // The answer is read as an index into TagItems, the same kind of index
            // GetNextValueFromTag produces.
            var tagItemNum = tagFilter.Answer.GetInt();

            var tagItems = ProjAmounts.ComponentList.Tags.TagItems[tagItemNum];

            var nextFilter = tagFilter.Next;

            if ( nextFilter == null ) {
                // Resumes after the previous entry index, or starts at 0 when LastAnswer is null.
                int itemTagNum = -1;
                if ( _abEnum.LastAnswer != null ) {
                    itemTagNum = (Int32) _abEnum.LastAnswer;
                }
                itemTagNum++;

                for ( int i = itemTagNum ; i < tagItems.ItemComponentInfos.Count ; i++ ) {
                    var itemComponents = tagItems.ItemComponentInfos[i];

                    if ( itemComponents == null ) {
                        continue;
                    }

                    IItemDoc item;
                    IGroupingDoc group;
                    // Entries whose item ID the project cannot resolve, or that resolve to no
                    // item, are skipped instead of ending the walk.
                    if ( !((IProjectDoc) _estData.Estimate).Get(itemComponents.ItemID, out item, out group) ) {
                        continue;
                    }
                    if ( item == null ) {
                        continue;
                    }

                    if ( !IsItemInFilter(item, group, itemComponents.ItemID, "*", false) ) {
                        continue;
                    }

                    // A transfer container is filled from the line item so the item's category can
                    // be read for the fee-tag test. This happens for each candidate that reaches
                    // this point.
                    var transCont2 = _estData.CreateNewTransferContainerWithItem();
                    transCont2.Item.GetFromLinObj(transCont2.Container, _estData.GetGeneralDataProvider().GetTranslator(), (IProjectDoc) _estData.Estimate,
                                                                               item, group, null, ItemFlags.LinFill);

                    // A division filter of "F" selects only items whose category has the FEE
                    // tag. Any other division value, including "*", selects only items whose
                    // category lacks it. Parts-fee items therefore never appear under a non-"F"
                    // filter.
                    if (EstData.Estimate.CategoryHasTag(transCont2.Item.Cat, CategoryTag.FEE) && divFilter == "F" ||
                        !EstData.Estimate.CategoryHasTag(transCont2.Item.Cat, CategoryTag.FEE) && divFilter != "F")
                    {
                        _abEnum.LastAnswer = i;
                        _answer = i;
                        return ABStatus.OK;
                    }
                }

                return ABStatus.NotFound;

            } else if ( tagFilter.Question.QuestionID == (int) ABID.COMPONENT ) {
                return GetNextValueFromTagItemsComponent(nextFilter);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates the component entries of one item within one tag. The division comes from the
        /// given pair, the tag index from the next pair and the item index from the pair after
        /// that. Either missing pair gives NotFound instead of NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromTagItemsComponent(ABSymbolTree3Doc.ABPair filter)
        {
            
            var nextFilter = filter.Next;
            if (nextFilter == null)
            {
                return ABStatus.NotFound;
            }

            //start with div filter
            string divFilter = "*";
            if ( filter.Question.QuestionID == 62 ) {
                divFilter = filter.Answer.GetString();
            }
            // At component level a division of "F" is widened to "*", so every component of the
            // item is listed.
            if ( divFilter == "F" ) {
                divFilter = "*";
            }

            var tagFilter = nextFilter;

            var tagItemNum = tagFilter.Answer.GetInt();

            var itemFilter = tagFilter.Next;
            if ( itemFilter == null ) {
                return ABStatus.NotFound;
            }

            // The item index selects an entry in that tag's ItemComponentInfos, the same index
            // GetNextValueFromTagItemsItem answers with.
            var itemNum = itemFilter.Answer.GetInt();
            var itemComponents = ProjAmounts.ComponentList.Tags.TagItems[tagItemNum].ItemComponentInfos[itemNum];

            var lastComponentIndex = -1;
            if (_abEnum.LastAnswer != null)
            {
                lastComponentIndex = (int)_abEnum.LastAnswer;
            }
            lastComponentIndex++;

            // Resumes after the previous component index. With division "A", component divisions
            // [null, "A", "B", "A"] and LastAnswer 1, the search starts at 2, skips "B" and
            // answers 3.
            for (var i = lastComponentIndex; i < itemComponents.ComponentInfos.Count; i++)
            {
                var ci = itemComponents.ComponentInfos[i];
                if (ci == null)
                {
                    continue;
                }

                // A component is kept when its division equals the filter or when the filter is
                // "*".
                if ( ci.Div != divFilter && divFilter != "*" ) {
                    continue;
                }
                _abEnum.LastAnswer = i;
                _answer = i;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;

        }

        /// <summary>
        /// With no deeper filter, enumerates category codes in the order set by
        /// GetNextValueFromCategory2, keeping only codes present in the project's category list.
        /// Otherwise the category code comes from the second pair, and the work goes to summary
        /// item, coverage, selector or add-on-type enumeration.
        /// </summary>
        private ABStatus GetNextValueFromCategory(ABSymbolTree3Doc.ABPair filter)
        {
            var next = filter.Next;

            if ( next == null ) {
                if ( QuestionID != ABID.CATEGORY ) {
                    return ABStatus.NotHandled;
                }

                string lastCat;
                if ( _abEnum.ItemNum == 0 ) {
                    lastCat = null;
                } else {
                    lastCat = (string) _abEnum.LastAnswer;
                }

                CategoryInfo catInfo;
                ABStatus status;
                // The walk can return codes that have no entry in CategoryList. They are stepped
                // over here within the same call, and any non-OK status from the walk ends the
                // enumeration at once.
                do {
                    status = GetNextValueFromCategory2(ref lastCat);
                    if ( status != ABStatus.OK ) {
                        return status;
                    }
                } while ( !_projAmounts.CategoryList.TryGetValue(lastCat, out catInfo) );

                _abEnum.LastAnswer = lastCat;
                _answer = lastCat;

                return ABStatus.OK;
            } else {
                // The code is read from the second pair, not from the filter pair itself.
                var catCode = next.Answer.GetString();

                var nextNext = next.Next;
                // With exactly two pairs, the question being enumerated picks the handler. With
                // three or more, the third pair's question picks it.
                if ( nextNext == null ) {
                    switch ( (ABID) QuestionID ) {
                        case ABID.SUMMARY_ITEM:
                            return GetNextValueFromSummaryItem(next, catCode, null);
                        case ABID.COV:
                            return GetNextValueFromCatCoverage(next, catCode);
                        case ABID.SEL:
                            return GetNextValueFromCatSel(next, catCode);
                    }
                    return ABStatus.NotHandled;
                }

                // The OP, NON_OP and BOTH branches need accumulated info for the category. A
                // category that is absent or null gives NotFound.
                switch ( (ABID) nextNext.Question.QuestionID ) {
                    case ABID.SUMMARY_ITEM:
                        return GetNextValueFromSummaryItem(next, catCode, null);
                    case ABID.COV:
                        return GetNextValueFromCatCoverage(next, catCode);
                    case ABID.OP:
                    case ABID.NON_OP:
                    case ABID.BOTH: {
                            CategoryInfo catInfo;
                            // The third pair is passed on because its question selects the add-on
                            // grouping and its Next must carry the division.
                            if ( _projAmounts.CategoryList.TryGetValue(catCode, out catInfo) && catInfo != null ) {
                                return GetNextValueFromCatAddonType(nextNext, catInfo);
                            }
                            return ABStatus.NotFound;
                        }
                    default:
                        return ABStatus.NotHandled;
                }
            }
        }

        /// <summary>
        /// Moves catCode to the category after it in virtualizor order and splices in
        /// EmbeddedPL.CategoryForRemove. The spliced code is returned between its neighbours when
        /// it is in CategoryList, or after the last category when every category sorts before it.
        /// For categories "A" and "C" with the spliced code "B": "A" is followed by "B", and "B" by
        /// "C".
        /// </summary>
        private ABStatus GetNextValueFromCategory2(ref string catCode)
        {
            ICategoryDoc cat;
            var currentCatCode = "";
            // A null code starts the walk from the first category.
            if ( catCode == null ) {
                if ( !LaborMinimumVirtualizor.GetFirstCategory(out cat) ) {
                    return ABStatus.NotFound;
                }
                currentCatCode = "";
            } else {
                // If the virtualizor doesn't resolve the previous code, the walk can only continue
                // when that code is the spliced one. It then resumes at the first category whose
                // code sorts after it. Any other unknown code gives CantFindPrevious.
                if ( !LaborMinimumVirtualizor.Get(catCode, out cat) ) {
                    if ( catCode != _estData.Estimate.EmbeddedPL.CategoryForRemove ) {
                        return ABStatus.CantFindPrevious;
                    }

                    // The do/while uses continue to move to the next category, so codes that sort
                    // at or before the spliced code are passed over.
                    var canGetNextCat = false;

                    if ( LaborMinimumVirtualizor.GetFirstCategory(out cat) && cat != null ) {
                        do {
                            if ( cat.Code.CompareTo(_estData.Estimate.EmbeddedPL.CategoryForRemove) <= 0 ) {
                                continue;
                            }
                            canGetNextCat = true;
                            break;
                        } while ( (LaborMinimumVirtualizor.GetNextCategory(ref cat) && cat != null) );
                    }

                    if ( !canGetNextCat ) {
                        return ABStatus.NotFound;
                    }
                } else {
                    var canGetNextCat = false;
       
                    // Entries that are null or repeat the current code are skipped while looking
                    // for the successor.
                    while ( LaborMinimumVirtualizor.GetNextCategory(ref cat) ) {
                        if ( cat == null || cat.Code == catCode ) {
                            continue;
                        }
                        canGetNextCat = true;
                        break;
                    }

                    // Past the last category, the spliced code is still returned once if it sorts
                    // after the previous code and has accumulated info. Otherwise the walk ends.
                    if ( !canGetNextCat ) {
                        CategoryInfo catInfo;
                        if ( catCode.CompareTo(_estData.Estimate.EmbeddedPL.CategoryForRemove) < 0 && _projAmounts.CategoryList.TryGetValue(_estData.Estimate.EmbeddedPL.CategoryForRemove, out catInfo) ) {
                            catCode = _estData.Estimate.EmbeddedPL.CategoryForRemove;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }
                }
                currentCatCode = catCode;
            }

            // Even with a successor found, the spliced code is returned first when it falls
            // strictly between the previous code and the successor and is in CategoryList. The
            // next call then resumes through the unresolved-code branch above.
            var nextCatCode = cat.Code;
            CategoryInfo catInfo2;
            if ( currentCatCode.CompareTo(_estData.Estimate.EmbeddedPL.CategoryForRemove) < 0 && nextCatCode.CompareTo(_estData.Estimate.EmbeddedPL.CategoryForRemove) > 0 &&
             _projAmounts.CategoryList.TryGetValue(_estData.Estimate.EmbeddedPL.CategoryForRemove, out catInfo2) ) {
                nextCatCode = _estData.Estimate.EmbeddedPL.CategoryForRemove;
            }

            catCode = nextCatCode;
            return ABStatus.OK;
        }

        /// <summary>
        /// Within a category, either enumerates coverage IDs directly or, when the next pair has
        /// question 202, enumerates summary items limited to the coverage ID in that pair's answer.
        /// </summary>
        private ABStatus GetNextValueFromCatCoverage(ABSymbolTree3Doc.ABPair filter, string catCode)
        {
            var nextNext = filter.Next;

            if ( nextNext == null ) {
                if ( QuestionID != ABID.COV ) {
                    return ABStatus.NotHandled;
                }

                return GetNextCoverageID();
            }

            // The pair with question 202 is handed on with its int answer as the coverage ID. Any
            // other question is NotHandled.
            if ( nextNext.Question.QuestionID == 202 ) {
                return GetNextValueFromSummaryItem(nextNext, catCode, nextNext.Answer.GetInt());
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates the category selectors of one category through CatSelList. The selector
        /// string serves as both answer and cursor.
        /// </summary>
        private ABStatus GetNextValueFromCatSel(ABSymbolTree3Doc.ABPair filter, string catCode)
        {
            if ( filter.Next != null ) {
                return ABStatus.NotHandled;
            }

            CategorySelectorInfo categorySelector;
            if ( _abEnum.ItemNum == 0 ) {
                if ( !CatSelList.GetFirst(catCode, out categorySelector) ) {
                    return ABStatus.NotFound;
                }
            } else {
                // The cursor is passed to CatSelList.GetNext as a string, so later calls depend on
                // the selector stored by the previous call.
                var lastSel      = _abEnum.LastAnswer.ToString();
                if ( !CatSelList.GetNext(catCode, lastSel, out categorySelector) ) {
                    return ABStatus.NotFound;
                }
            }

            _abEnum.LastAnswer = categorySelector.Selector;
            _answer             = categorySelector.Selector;

            return ABStatus.OK;
        }

        /// <summary>
        /// Selects the category's O&amp;P, non-O&amp;P or combined add-on info from the filter's
        /// question. It then enumerates, by index, components or non-components in the division
        /// given by the one following pair.
        /// </summary>
        private ABStatus GetNextValueFromCatAddonType(ABSymbolTree3Doc.ABPair filter, CategoryInfo catInfo)
        {
            InfoByAddonType infoByAddonType;

            // Only the three add-on questions pick a block. Any other question is rejected before
            // the rest of the chain is looked at.
            switch ( (ABID) filter.Question.QuestionID ) {
                case ABID.OP: {
                        infoByAddonType = catInfo.CategoryTandMInfo.OandP;
                        break;
                    }
                case ABID.NON_OP: {
                        infoByAddonType = catInfo.CategoryTandMInfo.NonOandP;
                        break;
                    }
                case ABID.BOTH: {
                        infoByAddonType = catInfo.CategoryTandMInfo.Both;
                        break;
                    }
                default:
                    return ABStatus.NotHandled;
            }

            var nextNext = filter.Next;
            // The division pair must be question 62 and the last pair in the chain.
            if ( nextNext == null || nextNext.Question.QuestionID != 62 || nextNext.Next != null ) {
                return ABStatus.NotHandled;
            }

            var div = nextNext.Answer.GetString();

            switch ( (ABID) QuestionID ) {
                case ABID.COMPONENT: {
                        // CheckCompsByCatByDiv is called with this category, division and
                        // component list before _cachedCompsByCatByDiv.Count is read as the bound.
                        // The answer is ItemNum itself, and LastAnswer is not set.
                        CheckCompsByCatByDiv(catInfo.CatCode, div, infoByAddonType.CompList);

                        if ( _abEnum.ItemNum < _cachedCompsByCatByDiv.Count ) {
                            _answer = _abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        break;
                    }
                case ABID.NON_COMPONENT: {
                        var nonCompInfoList = infoByAddonType.GetNonCompInfoListByDiv(div);
                        // The non-component list for the division bounds the enumeration the same
                        // way, with ItemNum as the answer.
                        if ( _abEnum.ItemNum < nonCompInfoList.Count ) {
                            _answer = _abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        break;
                    }
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.NotFound;
        }

        #region summary item stuff

        /// <summary>
        /// Runs the summary-item walk with R&amp;R splitting forced on. The previous SplitR_R value
        /// is put back after the walk returns.
        /// </summary>
        private ABStatus GetNextSumIDSplitRR(string catCode, int? covID)
        {
            var alt = _settings.SplitR_R;
            // GetNextSumIDSimple2 reads _settings.SplitR_R during the walk, so the flag must be
            // set before the call.
            _settings.SplitR_R = true;
            var status = GetNextSumID(catCode, covID);
            _settings.SplitR_R = alt;

            return status;
        }

        /// <summary>
        /// The MinusAccumsWithCat setting chooses between the simple summary-item walk and
        /// GetNextSumIDConsiderDMO.
        /// </summary>
        private ABStatus GetNextSumID(string catCode, int? covID)
        {
            if ( _projAmounts.Settings.MinusAccumsWithCat ) {
                return GetNextSumIDSimple(catCode, covID);
            }
            return GetNextSumIDConsiderDMO(catCode, covID);
        }

        //list of summary item (by id) for category accums, then covID if >0 (coverage summary)
        private ABStatus GetNextSumIDSimple(string catCode, int? covID)
        {
            // ItemNum 0 clears the cursor. Summary items missing from the project's summary item
            // list are stepped over inside the loop, and the answer is the cursor value, an int ID
            // or an ID string with a suffix.
            var ans = _abEnum.ItemNum == 0 ? null : _abEnum.LastAnswer;
            ISumItemDoc sumItem;
            ABStatus status;
            SummaryItemInfo summaryItemInfo;
            do {
                status = GetNextSumIDSimple2(catCode, covID, ref ans, out sumItem);
                if ( status != ABStatus.OK ) {
                    return status;
                }
            } while ( !_projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out summaryItemInfo) );
            _answer = ans;
            _abEnum.LastAnswer = ans;

            return ABStatus.OK;
        }

        /// <summary>
        /// Moves the cursor ans to the next summary item. When SplitR_R is on, an item whose Act is
        /// "&amp;" yields two answers, its ID with "-" and then with "+". For item 12 with Act
        /// "&amp;": "12-", then "12+", then the next item's answer.
        /// </summary>
        private ABStatus GetNextSumIDSimple2(string catCode, int? covID, ref object ans, out ISumItemDoc sumItem)
        {
            sumItem = null;

            string last = null;
            if ( ans == null ) {
                if ( !LaborMinimumVirtualizor.GetFirstSum(catCode, null, null, covID, SumType.All, out sumItem) ) {
                    return ABStatus.NotFound;
                }
            } else {
                int lastID;
                // A string cursor has a one-character suffix after the numeric ID. For "12-", last
                // is "-" and lastID is 12.
                if ( ans is string ) {
                    var s = (string) ans;
                    last   = s.Substring(s.Length - 1, 1);
                    lastID = Convert.ToInt32(s.Substring(0, s.Length - 1));
                } else {
                    lastID = (int) ans;
                }

                ISumItemDoc lastSum;
                if ( !LaborMinimumVirtualizor.Get(lastID, out lastSum) || lastSum == null ) {
                    return ABStatus.CantFindPrevious;
                }

                // After the "-" half of a split item, the same item is kept so the "+" half is
                // produced next. A "+" suffix, or splitting turned off, moves on to the next item
                // and clears the suffix.
                if ( last == "-" && _settings.SplitR_R ) {
                    sumItem = lastSum;
                } else {
                    if ( !LaborMinimumVirtualizor.GetNextSum(catCode, null, null, covID, SumType.All, lastSum, out sumItem) ) {
                        return ABStatus.NotFound;
                    }
                    last = null;
                }
            }

            string act = null;
            // Splitting applies only to Act "&". The suffix is "-" on first reaching the item and
            // "+" when it is repeated. Every other item answers with its plain int ID.
            if ( _settings.SplitR_R && sumItem.Act == "&" ) {
                act = last == null ? "-" : "+";
            }
            if ( act == null ) {
                ans = sumItem.ID;
            } else {
                ans = sumItem.ID + act;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Builds the ordered list of summary-item answers as ID-plus-suffix strings, with an
        /// optional coverage filter. For the CategoryForRemove code it collects the "-" entries
        /// across all categories. For another code it lists that category's items. For null it
        /// lists all items, with the CategoryForRemove block spliced in.
        /// </summary>
        private List<string> GenerateSumActOrderList(string catCode, int? covID)
        {
            var ret = new List<string>();
            ISumItemDoc sumItem;
            // Items with Act "-" or "&" are listed with "-" only when they are in the summary item
            // list, fill from the sum with "-" and pass ProjAmounts.IsItemInFilter.
            if ( catCode == _estData.Estimate.EmbeddedPL.CategoryForRemove ) {
                if ( LaborMinimumVirtualizor.GetFirstSum(null, null, null, covID, SumType.All, out sumItem) ) {
                    do {
                        if ( sumItem.Act == "-" || sumItem.Act == "&" ) {
                            SummaryItemInfo sumItemInfo;
                            if ( _projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out sumItemInfo) ) {
                                var transCont = _estData.CreateNewTransferContainerWithItem();

                                if ( transCont.Item.GetFromSum(transCont.Container, _estData.GetGeneralDataProvider().GetTranslator(), (IProjectDoc) _estData.Estimate,
                                                               sumItem.ID, "-", ItemFlags.SumFill) == ErrorStatus.Success ) {
                                    bool noDivItem;
                                    bool dmo;
                                    bool passesDollarFilter;
                                    // A failed fill or a failed filter check leaves the item out
                                    // of the list instead of ending the walk.
                                    if ( ProjAmounts.IsItemInFilter(transCont, ProjAmounts.Settings, out noDivItem, out dmo, out passesDollarFilter ) ) {
                                        ret.Add(sumItem.ID + "-");
                                    }
                                }
                            }
                        }
                    } while ( LaborMinimumVirtualizor.GetNextSum(null, null, null, covID, SumType.All, sumItem, out sumItem) );
                }
            } else if ( catCode != null ) {
                if ( LaborMinimumVirtualizor.GetFirstSum(catCode, null, null, covID, SumType.All, out sumItem) && sumItem != null ) {
                    do {
                        AddSumItemIDAndActToList(ret, sumItem);
                        if ( !LaborMinimumVirtualizor.GetNextSum(catCode, null, null, covID, SumType.All, sumItem, out sumItem) ) {
                            break;
                        }
                    } while ( sumItem != null );
                }
            } else {
                // Tracks whether the CategoryForRemove block has been placed, so it is added
                // exactly once in this branch.
                var added4Rem = false;
                if ( LaborMinimumVirtualizor.GetFirstSum(null, null, null, covID, SumType.All, out sumItem) && sumItem != null ) {
                    do {
                        // The CategoryForRemove block is inserted once, just before the first item
                        // whose category sorts ordinally after it. This keeps the same position as
                        // in the category walk. When no category sorts after it, it goes at the end.
                        if ( !added4Rem && string.CompareOrdinal(sumItem.Cat, _estData.Estimate.EmbeddedPL.CategoryForRemove) > 0 ) {
                            var see = GenerateSumActOrderList(_estData.Estimate.EmbeddedPL.CategoryForRemove, covID);
                            if ( see != null ) {
                                ret.AddRange(see);
                            }
                            added4Rem = true;
                        }
                        AddSumItemIDAndActToList(ret, sumItem);
                    } while ( LaborMinimumVirtualizor.GetNextSum(null, null, null, covID, SumType.All, sumItem, out sumItem) && sumItem != null );
                }
                // If every item's category sorted at or before CategoryForRemove, or there were no
                // items, the block is appended at the end.
                if ( !added4Rem ) {
                    ret.AddRange(GenerateSumActOrderList(_estData.Estimate.EmbeddedPL.CategoryForRemove, covID));
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds an item's "+" side only when the item is in the summary item list. Act "&amp;"
        /// becomes ID plus "+", Act "-" is left out because those entries come from the
        /// CategoryForRemove block, and any other Act is appended to the ID, so item 7 with Act "+"
        /// gives "7+".
        /// </summary>
        private void AddSumItemIDAndActToList(List<string> retList, ISumItemDoc sumItem)
        {
            SummaryItemInfo sumItemInfoPlus;
            if ( _projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out sumItemInfoPlus) ) {
                // The "-" half of an "&" item is not added here. It is listed with the
                // CategoryForRemove block instead.
                if ( sumItem.Act == "&" ) {
                    var newSumItemID = sumItem.ID + "+";
                    retList.Add(newSumItemID);
                } else if ( sumItem.Act != "-" ) {
                    var newSumItemID = sumItem.ID + sumItem.Act;
                    retList.Add(newSumItemID);
                }
            }
        }

        #endregion

        #endregion
    }
}
