/*
 * Answers one report question about a single estimate line for the ProjAB answer base.
 * GetValueFromItem reads the line ID and an optional one-character activity code from the filter's
 * answer. It loads that line's transfer item through LaborMinimumVirtualizor and caches it, keyed
 * by ID and activity, so repeated questions about the same line skip the reload. If the filter
 * chain has a further pair, that pair's question ID picks a helper; otherwise the class's own
 * QuestionID picks which item property goes into _answer. Branches that break out of the switch
 * clear the current item and coverage and return InvalidAnswer.
 */
using System;
using RS = Jalterel.Core.ResourceStrings.Data.RS;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ProjDoc;



namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB: AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Takes the item filter pair and an optional coverage ID, returns a status, and leaves the
        /// resolved value in _answer. The filter's answer names the line, and filter.Next, when
        /// present, carries a follow-up question that is handed to a helper together with the rest
        /// of the chain.
        /// </summary>
        private ABStatus GetValueFromItem(ABPair filter, int? covID)
        {
            // The coverage is recorded before any check, so helpers called below can read it. It
            // is cleared again only on the InvalidAnswer exit at the end.
            _currentCoverageID = covID;

            // A wildcard answer would mean every line, which this lookup cannot resolve to one
            // item.
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            int lineID;
            string linAct = null;
            // A string answer holds the activity as its last character and the line ID before it,
            // e.g. "123+" gives linAct "+" and lineID 123. An empty string makes Substring throw,
            // and a one-character string leaves nothing for Convert.ToInt32 to parse, so it throws
            // a FormatException.
            if (filter.Answer.Answer is string)
            {
                string s = (string)filter.Answer.GetString();
                linAct = s.Substring (s.Length - 1, 1);
                _currentItemID = lineID = Convert.ToInt32 (s.Substring (0, s.Length - 1));
            }
            else
            {
                // A non-string answer holds the bare line ID, and linAct stays null, which is a
                // cache key distinct from any activity string.
                _currentItemID = lineID = Convert.ToInt32 (filter.Answer.Answer);
            }

            // Captured before the cache block; when it is null, the question is answered from this
            // class's own QuestionID further down.
            ABPair nextFilter = filter.Next;
            ITransferContainerWithItem cachedLinTrItemContainerWithItem;
            // The cached transfer item is reused only when both the line ID and the activity match
            // the previous call, e.g. asking about "123+" and then "123-" forces a reload. A
            // failed lookup returns NotFound before any cache field is written, so the previous
            // item stays cached.
            if (_cachedLinTrItemContainerWithItem == null || _cachedLinID != lineID || _cachedLinAct != linAct)
            {
                if (!LaborMinimumVirtualizor.GetTransferItem(lineID, linAct, out cachedLinTrItemContainerWithItem))
                {
                    // No transfer item exists for this ID and activity pair.
                    return ABStatus.NotFound;
                }
                // The key fields are stored together with the container, so the test above always
                // compares against what is actually held.
                _cachedLinTrItemContainerWithItem = cachedLinTrItemContainerWithItem;
                _cachedLinID = lineID;
                _cachedLinAct = linAct;

                // Lines with activity "&" may be reloaded with a narrower activity when category
                // filtering is on, and only while MinusAccumsWithCat is off. A line outside the
                // marked categories is reread as "-" when the removal category is marked. A marked
                // line is reread as "+" when the removal category is not marked. In every other
                // case the item keeps the data it was loaded with.
                if (_cachedLinTrItem.Type == TransferItemType.Item)
                {
                    if (!AccumSettings.AllCategories && _cachedLinTrItem.Act == "&")
                    {
                        if (!AccumSettings.MarkedCats.Contains (_cachedLinTrItem.Cat))
                        {
                            if (AccumSettings.MarkedCats.Contains (EstData.Estimate.EmbeddedPL.CategoryForRemove) &&
                                !AccumSettings.MinusAccumsWithCat)
                            {
                                // Rereads the same line into the cached container with the removal
                                // activity and line-fill flags. Any non-success status aborts with
                                // NotFound.
                                if (_cachedLinTrItem.GetFromLinObj (_cachedLinTrContainer, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, lineID, "-", ItemFlags.LinFill) !=
                                    ErrorStatus.Success)
                                {
                                    // The cache key was already updated above, so this exit leaves
                                    // it pointing at the line just requested.
                                    return ABStatus.NotFound;
                                }
                            }
                        }
                        else
                        {
                            if (!AccumSettings.MarkedCats.Contains (EstData.Estimate.EmbeddedPL.CategoryForRemove) &&
                                !AccumSettings.MinusAccumsWithCat)
                            {
                                // Same reread as above, but with the "+" activity.
                                if (_cachedLinTrItem.GetFromLinObj (_cachedLinTrContainer, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, lineID, "+", ItemFlags.LinFill) !=
                                    ErrorStatus.Success)
                                {
                                    return ABStatus.NotFound;
                                }
                            }
                        }
                    }
                }

                // Runs after any reread, so the project amounts are adjusted against the item data
                // that will actually be reported.
                _projAmounts.AdjustBasedOnAccumSettings(_cachedLinTrItem);

                // These values belong to the previous line. Two of them are passed by ref to the
                // activity-accumulator helpers below, and clearing them here makes those helpers
                // start fresh for the new line.
                _cachedLinActBD = null;
                _cachedLinUnitExtPrice = null;
                _cachedUpgradeLinActBD = null;
            }

            // A follow-up pair selects a helper. Each branch returns directly, so none of them
            // reaches the reset at the end of the method.
            if (nextFilter != null)
            {
                // The follow-up pair's own question ID picks the helper, not this class's
                // QuestionID.
                switch ((ABID) nextFilter.Question.QuestionID)
                {
                    case ABID.ACT_ACCUM:
                        {
                            // The plain and upgrade accumulators differ in both the flag and the
                            // by-ref cache, so the two breakdowns are kept apart.
                            return GetValueFromItemThroughActAccum (covID, nextFilter, false, ref _cachedLinActBD);
                        }
                    case ABID.ACT_ACCUM_UPGRADE:
                        {
                            return GetValueFromItemThroughActAccum (covID, nextFilter, true, ref _cachedUpgradeLinActBD);
                        }
                    case ABID.UNIT_ACCUM:
                        {
                            // Unit accumulators need only the rest of the chain.
                            return GetValueFromItemUnit (nextFilter);
                        }
                    case ABID.ACT_INFO:
                        {
                            // Receives the cached line ID, which equals lineID at this point
                            // because the cache check has just run.
                            return GetValueFromItemAct (nextFilter, _cachedLinID);
                        }
                    case ABID.LIN_IMAGE_INFO:
                        {
                            // Image data is served only for image lines; any other type is
                            // reported as an invalid answer rather than as not handled.
                            if (_cachedLinTrItem.Type != TransferItemType.Image)
                            {
                                return ABStatus.InvalidAnswer;
                            }
                            return GetValueFromItemImage (nextFilter);
                        }
                    case ABID.LIN_XPERT_VARS:
                        {
                            // Only regular items carry these variables; other line types drop out
                            // of the block to NotHandled.
                            if (_cachedLinTrItem.Type == TransferItemType.Item)
                            {
                                // The pair after the follow-up names the variable. A new pair for
                                // the current question, with an empty answer, collects the result,
                                // which is then copied into _answer.
                                ABPair f1 = nextFilter.Next;
                                ABPair otherPair = new ABPair (_question, new ABAnswer ());
                                if (!_cachedLinTrItem.LinXpertVars.GetAnswer (f1, otherPair))
                                {
                                    return ABStatus.NotFound;
                                }
                                _answer = otherPair.Answer.Answer;
                                return ABStatus.OK;
                            }
                        }
                        return ABStatus.NotHandled;
                    case ABID.GROUPING:
                        {
                            // When grouping is chained it is delegated here; when it is the final
                            // question it is answered inline further down.
                            return GetValueFromGrouping (nextFilter, covID);
                        }
                    case ABID.ITEM_FLAGS_STRING:
                        {
                            // Receives the whole cached container-with-item, not just the transfer
                            // item.
                            return GetValueFromItemFlagsString (nextFilter, _cachedLinTrItemContainerWithItem);
                        }
                    case ABID.TAG:
                        {
                            return GetValueFromTag (nextFilter);
                        }
                    default:
                        {
                            return ABStatus.NotHandled;
                        }
                }
            }
            else
            {
                // With no follow-up, this class's QuestionID chooses which property of the cached
                // item becomes the answer. Cases that return OK or NotFound leave _currentItemID
                // set, while cases that break fall through to the reset at the end.
                switch ((ABID) QuestionID)
                {
                    case ABID.ACT_CHANGED:
                        // GetActivityPrefix derives this value from the cached item.
                        _answer = GetActivityPrefix (_cachedLinTrItem);
                        return ABStatus.OK;
                    case ABID.APPLY_FACTOR:
                        // Read without a line-type check, so it answers for every line type.
                        _answer = _cachedLinTrItem.ApplyFactor;
                        return ABStatus.OK;
                    case ABID.IS_ATTACHED_TO_FACTORED_ITEM:
                    {
                        // True only for an attached line whose parent is a summary reference and
                        // whose parent's own transfer item has ApplyFactor set. Every other path
                        // answers false.
                        if (_cachedLinTrItem.Attached)
                        {
                            IItemDoc itemDoc;
                            IGroupingDoc groupdoc;
                            // The item and its grouping are read straight from the estimate using
                            // the decoded lineID, and the item the line is attached to is then
                            // resolved within that grouping.
                            EstData.Estimate.Get (lineID, out itemDoc, out groupdoc);
                            IItemDoc attachedToItem;
                            itemDoc.GetItemAttachedTo (groupdoc, out attachedToItem);
                            if (attachedToItem.Type == ItemDocType.SummaryRef)
                            {
                                // The parent is loaded into a freshly created container with no
                                // activity, so the cached line's container is left untouched. The
                                // status of this load is not checked.
                                ITransferContainerWithItem transTemp = EstData.CreateNewTransferContainerWithItem();
                                transTemp.Item.GetFromLinObj (transTemp.Container, EstData.GetGeneralDataProvider().GetTranslator(), EstData.Estimate, attachedToItem.ID, null, ItemFlags.LinFill);
                                if (transTemp.Item.ApplyFactor)
                                {
                                    _answer = true;
                                    return ABStatus.OK;
                                }
                            }
                        }
                        _answer = false;
                        return ABStatus.OK;
                    }
                    case ABID.SINGLE:
                        // The single-item limit check writes its own answer and chooses its own
                        // status.
                        return GetItemExceedsSingleItemLimitAmount();
                    case ABID.LIN_TYPE:
                        // The enum value is returned as an int.
                        _answer = (int)_cachedLinTrItem.Type;
                        return ABStatus.OK;
                    case ABID.LIN_NOTE:
                        {
                            // Only note lines have note text. The text is expanded for this line
                            // and then converted from MLE/HTML to RTF; other line types break to
                            // InvalidAnswer.
                            if (_cachedLinTrItem.Type == TransferItemType.Note)
                            {
                                string html = EstData.ExpandNote (_cachedLinTrItem.ItemNote.Text, _cachedLinID);
                                _answer = RtfConvert.MleAndHtmlToRtf (html);
                                return ABStatus.OK;
                            }
                        }
                        break;
                    case ABID.IS_BOLD:
                        _answer = _cachedLinTrItem.Bold;
                        return ABStatus.OK;
                    case ABID.IS_UNDERLINE:
                        _answer = _cachedLinTrItem.Underline;
                        return ABStatus.OK;
                    case ABID.IS_EXCLUDED:
                    {
                        // Attached lines are checked through the estimate's own item, and a line
                        // the estimate cannot find counts as not excluded. Other lines count as
                        // excluded when their referenced item does not accumulate.
                        if (_cachedLinTrItem.Attached)
                        {
                            IItemDoc itemDoc;
                            _answer = !EstData.Estimate.Get (_cachedLinID, out itemDoc) ? false : EstData.LIN_IsItemExcluded (itemDoc.ID);
                        }
                        else
                        {
                            _answer = !LaborMinimumVirtualizor.DoesItemAccumulate (_cachedLinTrItem.RefItemID);
                        }
                    }
                        return ABStatus.OK;
                    case ABID.IS_USED_IN_SETTLEMENT:
                    {
                        // An attached line missing from the estimate counts as used. An unattached
                        // paid-if-incurred line is not used when IsNonSFPWI holds. Otherwise the
                        // settlement rule for the line, or for its referenced item, decides.
                        if (_cachedLinTrItem.Attached)
                        {
                            IItemDoc itemDoc;
                            _answer = EstData.Estimate.Get (_cachedLinID, out itemDoc) ? EstData.LIN_DoesItemAccumulateInInitialSettlement (itemDoc.ID) : true;
                        }
                        else
                        {
                            if (_cachedLinTrItem.PaidIfIncurred && EstData.IsNonSFPWI ())
                            {
                                _answer = false;
                            }
                            else
                            {
                                _answer = LaborMinimumVirtualizor.DoesItemAccumulateInInitialSettlement (_cachedLinTrItem.RefItemID);
                            }
                        }
                    }
                    return ABStatus.OK;
                    case ABID.UPGRADED_NOT_USED:
                    {
                        IReadOnlySet<int> upgradedItemIDs;
                        ItemReplacedByType replacedBy;
                        // True only when a replacement record exists and its type marks the
                        // upgrade as not used for settlement; a missing record answers false.
                        if (EstData.GetReplacedBy (lineID, out upgradedItemIDs, out replacedBy) &&
                            replacedBy == ItemReplacedByType.UpgradedDoNotUseForSettlement)
                        {
                            _answer = true;
                        }
                        else
                        {
                            _answer = false;
                        }
                    }
                    return ABStatus.OK;
                    case ABID.HAS_UPGRADE_ITEMS:
                    {
                        IReadOnlySet<int> upgradedItemIDs;
                        // If no upgrade set is returned, the answer is false.
                        _answer = false;
                        // A record with a null set still answers false; otherwise any member at
                        // all gives true.
                        if (EstData.GetReplacedBy (lineID, out upgradedItemIDs, out _) && upgradedItemIDs != null)
                        {
                            _answer = upgradedItemIDs.Count > 0;
                        }
                    }
                    return ABStatus.OK;
                    case ABID.REPLACED_BY_NOTE_CAT_SEL:
                    {
                        // The flag chooses between the category/selection form (false) and the
                        // description form (true) of the replaced-by note.
                        _answer = GetReplacedByNoteForOriginalItem (lineID, false);
                    }
                    return ABStatus.OK;
                    case ABID.REPLACED_BY_NOTE_DESC:
                    {
                        _answer = GetReplacedByNoteForOriginalItem (lineID, true);
                    }
                    return ABStatus.OK;
                    case ABID.IS_ATTACHED:
                        // Read without a line-type check.
                        _answer = _cachedLinTrItem.Attached;
                        return ABStatus.OK;
                    case ABID.ITEM_NOTE:
                    {
                        // Defaults to false when the line or its grouping is missing. Otherwise
                        // the note check receives the grouping's items alongside the item.
                        _answer = false;
                        if (EstData.Estimate.Get (_cachedLinID, out IItemDoc item, out IGroupingDoc grp))
                        {
                            _answer = EstData.LIN_DoesItemNoteExist (item, grp.Items);
                        }
                    }
                    return ABStatus.OK;
                    case ABID.GROUPING:
                    case ABID.SK_CREATED:
                    case ABID.GROUP_DESC:
                    {
                        IItemDoc item;
                        IGroupingDoc grp;
                        // This lookup goes through LaborMinimumVirtualizor rather than the
                        // estimate. A failed lookup or a null item both give NotFound before any
                        // value is chosen.
                        if (
                            !LaborMinimumVirtualizor.Get (_cachedLinID,
                                out item,
                                out grp) || item == null)
                        {
                            return ABStatus.NotFound;
                        }
                        // QuestionID is tested again to choose the value within the grouping.
                        switch ((ABID) QuestionID)
                        {
                            case ABID.GROUPING:
                                _answer = grp.ID;
                                break;
                            case ABID.GROUP_DESC:
                                {
                                    // The grouping is fetched again by its ID; if that fails, the
                                    // answer is NotFound.
                                    if (!LaborMinimumVirtualizor.Get (grp.ID, out IGroupingDoc thisGrp))
                                    {
                                        return ABStatus.NotFound;
                                    }
                                    // A non-empty description wins. Without one, the root grouping
                                    // falls back to the project code and any other grouping to its
                                    // own code.
                                    if (thisGrp.Desc.Length > 0)
                                    {
                                        _answer = GetGroupingDesc (thisGrp);
                                    }
                                    else
                                    {
                                        if (thisGrp.ID == EstData.Estimate.RootGroup.ID)
                                        {
                                            _answer = EstData.Estimate.Info.ProjCode;
                                        }
                                        else
                                        {
                                            _answer = thisGrp.Code;
                                        }
                                    }
                                }
                                break;
                            case ABID.GROUPING_HIERARCHY_DESC:
                                {
                                    int grpId = grp.ID;
                                    _answer = LaborMinimumVirtualizor
                                        .BuildGroupPath (
                                            grpId,
                                            true,
                                            grpId == EstData.Estimate.RootGroup.ID,
                                            GROUPING_HIERARCHY_DESC_DELIMITER);
                                }
                                break;
                            case ABID.IS_XPERT:
                                _answer = false;
                                break;
                            case ABID.SK_CREATED:
                            {
                                // Any non-zero sketch algorithm type counts as sketch-created.
                                _answer = item.SketchAlgorithmType != 0;
                            }
                            break;
                        }
                    }
                    return ABStatus.OK;
                    case ABID.CAT:
                    case ABID.CAT_WITH_LINE_NUM:
                {
                    // Categories are shown in display form, following the price list's
                    // NonEnglishBased setting. The line-number variant puts the number before the
                    // code, with ". " as separator and the "n0" format. Non-item lines break to
                    // InvalidAnswer.
                    if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            string cat = Translator.CatCodeToDisplay (_cachedLinTrItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                            if (QuestionID == ABID.CAT_WITH_LINE_NUM)
                            {
                                cat = PrefixWithLineNum (cat, ". ", "n0");
                            }
                            _answer = cat;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.SEL:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // The selection is translated in the context of its category.
                            string sel = Translator.SelCodeToDisplay (_cachedLinTrItem.Cat, _cachedLinTrItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                            _answer = sel;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.ACT:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            string act = Translator.ActCodeToDisplay (_cachedLinTrItem.Act);
                            _answer = act;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.RESET:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Answers whether the item's activity is "R"; non-item lines break to
                            // InvalidAnswer.
                            _answer = _cachedLinTrItem.Act == "R";
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.RAW_DESC:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Translates the stored description without the expansion used by the
                            // DESC family below.
                            string desc = Translator.ItemDescToDisplay(
                                _cachedLinTrItem.Cat,
                                _cachedLinTrItem.Sel,
                                _cachedLinTrItem.Desc,
                                EstData.Estimate.EmbeddedPL.NonEnglishBased);
                            _answer = desc;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.VENDOR:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Returned as stored, without translation.
                            _answer = _cachedLinTrItem.Vendor;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.DESC:
                    case ABID.PREFIXED_DESC_W_LIN_NUM:
                    case ABID.DESC_W_LIN_NUM:
                    case ABID.PREFIXED_DESC_W_PRC_NOTE:
                    case ABID.PREFIXED_DESC_W_LIN_NUM_AND_PRC_NOTE:
                    case ABID.PREFIXED_DESC:
                    case ABID.PREFIXED_DESC_W_SUBLIMIT:
                    case ABID.PREFIXED_DESC_NO_LINE_NUM:
                    case ABID.PREFIXED_DESC_W_2_DIGIT_LIN_NUM:
                    {
                        // Every description variant starts from the expanded, translated text and
                        // then layers extras in a fixed order: price note, sublimit, prefix, and
                        // line number last. For example, PREFIXED_DESC_W_LIN_NUM_AND_PRC_NOTE with
                        // price note "X" first becomes text + " [ X ]", and PrefixDescription and
                        // PrefixWithLineNum are then applied to that whole string.
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            if (!LaborMinimumVirtualizor.Get (_cachedLinID,
                                out IItemDoc item,
                                out IGroupingDoc grp) || item == null)
                            {
                                // A failed lookup or a null item stops the description before any
                                // expansion.
                                return ABStatus.NotFound;
                            }
                            int grpId = grp.ID;
                            // The item's grouping becomes the current group before the description
                            // is expanded.
                            _currentGroupID = grpId;
                            EstData.ExpandDescAndTranslate (_cachedLinTrItemContainerWithItem, out string desc);
                            if (QuestionID == ABID.PREFIXED_DESC_W_PRC_NOTE ||
                                QuestionID == ABID.PREFIXED_DESC_W_LIN_NUM_AND_PRC_NOTE)
                            {
                                // Only the price-note output of GetUnitPrice is used here; an
                                // empty note adds nothing.
                                _cachedLinTrItem.GetUnitPrice(_cachedLinTrItem.Act, out string prcNote , EstData.GetUnitPriceDecPlaces());
                                if (prcNote.Length > 0)
                                {
                                    desc = desc + " [ " + prcNote + " ]";
                                }
                            }
                            if (QuestionID == ABID.PREFIXED_DESC_W_SUBLIMIT)
                            {
                                // Lines with no sublimit name are left unchanged. Otherwise the
                                // coverage is looked up by name, the sublimit by name within that
                                // coverage, and their IDs are appended after a space.
                                if (_cachedLinTrItem.SubLimitCoverageName.Length > 0)
                                {
                                    int coverageID = EstData.Estimate.GetCoverageID (_cachedLinTrItem.CoverageName);
                                    int subID = EstData.GetSubCovID (coverageID, _cachedLinTrItem.SubLimitCoverageName);
                                    desc = desc + " " + GetCovAndSublimitID (coverageID, subID);
                                }
                            }
                            // Plain DESC and DESC_W_LIN_NUM skip the prefix; every other variant
                            // gets it.
                            if (QuestionID != ABID.DESC && QuestionID != ABID.DESC_W_LIN_NUM)
                            {
                                PrefixDescription(ref desc, _cachedLinTrItemContainerWithItem);
                            }
                            // Every variant except PREFIXED_DESC_NO_LINE_NUM gets the line number,
                            // plain DESC included. The 2-digit variant uses the "00" format and
                            // all others "n0".
                            if (QuestionID != ABID.PREFIXED_DESC_NO_LINE_NUM)
                            {
                                desc = PrefixWithLineNum(desc, ".  ", QuestionID == ABID.PREFIXED_DESC_W_2_DIGIT_LIN_NUM ? "00" : "n0");
                            }
                            _answer = desc;
                            return ABStatus.OK;
                            }
                        }
                        break;
                    case ABID.CALC:
                        {
                            if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // The calc text is passed through the translator for display.
                            string calc = _cachedLinTrItem.Calc;
                            calc = Translator.CalcToDisplay (calc);
                            _answer = calc;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.CAT_SEL:
                    {
                        // Applies to every line type, and the two display codes are joined with no
                        // separator.
                        string cat = Translator.CatCodeToDisplay (_cachedLinTrItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                        string sel = Translator.SelCodeToDisplay (_cachedLinTrItem.Cat, _cachedLinTrItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                        _answer = cat + sel;
                    }
                    return ABStatus.OK;
                    case ABID.QTY:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.Qty;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.UNIT:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            string unit = _cachedLinTrItem.Unit;
                            unit = Translator.UnitCodeToDisplay (unit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                            _answer = unit;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.CONTINUOUS_LINE_ITEM_NUM:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Uses the item's own line number, whereas LINE_ITEM_NUM below answers
                            // with the per-group counter held in _grpLineItemCounter.
                            _answer = _cachedLinTrItem.LineNumber;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.LINE_ITEM_NUM:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _grpLineItemCounter;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.DEP_VALUE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Age-based depreciation reports the age; any other type reports the
                            // stored depreciation value.
                            _answer = _cachedLinTrItem.DeprecType == DeprecType.Age ? _cachedLinTrItem.Age : _cachedLinTrItem.Deprec;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.DEP_FLAG:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // The depreciation type is returned as its int value.
                            _answer = (int)_cachedLinTrItem.DeprecType;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.MAX:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Taken straight from the item, without regard to depreciation type.
                            _answer = _cachedLinTrItem.MaxDeprecPercent;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.ANNUAL:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                                // The annual percentage is computed from the life expectancy
                                // rather than stored.
                                _answer = _cachedLinTrItem.GetAnnualDeprPercentFromLifeExpectancy();
                                return ABStatus.OK;
                            }
                        }
                        break;
                    case ABID.LIFE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.LifeExpectancy;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.MAKE_REPLACEMENT:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Regular items report their own flag. Attached non-item lines report
                            // the flag of the item they are attached to, and anything else breaks
                            // to InvalidAnswer.
                            _answer = _cachedLinTrItem.MarkedForReplacement;
                            return ABStatus.OK;
                        }
                        else if (_cachedLinTrItem.Attached)
                        {
                            if (LaborMinimumVirtualizor.Get(_cachedLinID, out IItemDoc mainItemDoc, out IGroupingDoc mainGroup) &&
                                mainItemDoc != null &&
                                    EstData.LIN_GetParentItemOfAttachment(mainItemDoc, mainGroup, out IItemDoc attachedToItem))
                            {
                                _answer = attachedToItem.MarkedForReplacement;
                                return ABStatus.OK;
                            }
                        }
                    }
                    break;
                    case ABID.USE_CONDITION:
                    {
                        // The condition helper decides whether a value exists; a false return
                        // falls through to InvalidAnswer.
                        if (GetConditionString(out string condition))
                        {
                            _answer = condition;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.AGE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.Age;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.AGE_LIFE_Y:
                    {
                        // Both age/life variants share one formatter. This one uses " y" units and
                        // " / " between values with no suffix; the next uses "/" and a localized
                        // years suffix.
                        if (GetAgeLifeString(" y", " / ", "", out string ageLife))
                        {
                            _answer = ageLife;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.AGE_LIFE:
                    {
                        if (GetAgeLifeString("", "/", " " + RS.AGE_LIFE_YEARS, out string ageLife))
                        {
                            _answer = ageLife;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.AGE_CONDITION_LIFE:
                    {
                        // Same unit and separator as AGE_LIFE_Y, with the condition placed between
                        // age and life by the helper.
                        if (GetAgeConditionLifeString(" y", " / ", out string ageConditionLife))
                        {
                            _answer = ageConditionLife;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.REPORTED_COST_DIFF:
                    {
                        // Starts as the integer 0, so lines without a positive reported cost
                        // answer 0. Otherwise the answer is a double: the reported total minus the
                        // extended price. For example, reported cost 10 and quantity 3 against an
                        // extended price of 25 give 30 - 25 = 5.
                        _answer = 0;
                        if (_cachedLinTrItem.ReportedCost > 0)
                        {
                            double extPrice = _cachedLinTrItem.GetExtendedPrice (_cachedLinTrItem.Act, _cachedLinTrItem.Qty, EstData.GetUnitPriceDecPlaces());
                            double exlReportedCost = _cachedLinTrItem.ReportedCost * _cachedLinTrItem.Qty;
                            _answer = exlReportedCost - extPrice;
                        }
                    }
                    return ABStatus.OK;
                    case ABID.REPORTED_COST:
                    {
                        _answer = _cachedLinTrItem.ReportedCost;
                    }
                    return ABStatus.OK;
                    case ABID.AGE_LIFE_PERCT:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Unknown depreciation, or a removal line ("-") when removal is not
                            // depreciated, shows "NA". Otherwise the age or percent figure is
                            // rounded to two decimals and suffixed with "%", e.g. 12.5 gives 12.5
                            // followed by "%".
                            if (_cachedLinTrItem.DeprecType == DeprecType.Unknown ||
                                (_cachedLinTrItem.Act == "-" && !EstData.Estimate.Prm.IsDepreciateRemoval))
                            {
                                _answer = "NA";
                            }
                            else if (_cachedLinTrItem.DeprecType == DeprecType.Age)
                            {
                                double deprec = GetDepreciationByAgeAsPercent();
                                _answer = SysMath.Round (deprec, 2) + "%";
                            }
                            else
                            {
                                double deprec = GetDepreciationByPercent();
                                _answer = SysMath.Round (deprec, 2) + "%";
                            }
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.DEPRECIATION_AS_PERCENT:
                        {
                            // Returns a number rather than the formatted string of AGE_LIFE_PERCT;
                            // a false result breaks to InvalidAnswer.
                            if (GetDepreciationAsPercent (out double depAsPercent))
                            {
                                _answer = depAsPercent;
                                return ABStatus.OK;
                            }
                        }
                        break;
                    case ABID.AGE_LIFE_NOTATION:
                    {
                        _answer = "";
                        // Item lines always return OK here, with an empty notation for
                        // depreciation types other than Age and Percent. Both helpers receive "M".
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            string notation = "";
                            if (_cachedLinTrItem.DeprecType == DeprecType.Age)
                            {
                                notation = GetAgeDepreciationNotation ("M");
                            }
                            else if (_cachedLinTrItem.DeprecType == DeprecType.Percent)
                            {
                                notation = GetPercentDepreciationNotation ("M");
                            }
                            _answer = notation;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.DEPRECIATION_NOTATION:
                    {
                        // The empty string is only a starting value: a false result still breaks
                        // to InvalidAnswer.
                        _answer = string.Empty;
                        if (GetDepreciationNotation (out string depNotation))
                        {
                            _answer = depNotation;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.SALVAGE_TYPE:
                    {
                        // Items report their own salvage type. Attached notes take it from the
                        // summary reference found for the attachment, and any other line breaks to
                        // InvalidAnswer.
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = (int)_cachedLinTrItem.SalvageType;
                            return ABStatus.OK;
                        }
                        else if (_cachedLinTrItem.Type == TransferItemType.Note && _cachedLinTrItem.Attached)
                        {
                            if (GetSummaryDocFromAttachedItem (out IItemSummaryRefDoc summaryDoc))
                            {
                                _answer = summaryDoc.SalvageType;
                                return ABStatus.OK;
                            }
                        }
                    }
                    break;
                    case ABID.SALVAGE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Same split as SALVAGE_TYPE: the item's own amount, or the summary
                            // reference's amount for attached notes.
                            _answer = _cachedLinTrItem.SalvageAmount;
                            return ABStatus.OK;
                        }
                        else if (_cachedLinTrItem.Type == TransferItemType.Note && _cachedLinTrItem.Attached)
                        {
                            if (GetSummaryDocFromAttachedItem (out IItemSummaryRefDoc summaryDoc))
                            {
                                _answer = summaryDoc.SalvageAmount;
                                return ABStatus.OK;
                            }
                        }
                    }
                    break;
                    case ABID.IS_NONREC_DEP:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // The flag is inverted, so a non-recoverable item answers true.
                            _answer = !_cachedLinTrItem.Recoverable;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.IS_TAXABLE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.Taxable;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.IS_OP:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // Computed by the item's IsOPable check rather than read from a stored
                            // flag.
                            _answer = _cachedLinTrItem.IsOPable();
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.IS_HOMEOWNER:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.Homeowner;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.IS_CREDIT:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.CreditItem;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.ITEM_TYPE:
                        {
                            // These retired tokens throw instead of returning a status.
                            throw new Exception ("ITEM_TYPE replaced with COVERAGE");
                        }
                    case ABID.COVERAGE:
                    case ABID.LIMIT:
                    case ABID.COVERAGE_DESC:
                    case ABID.FACTOR:
                    {
                        // Item, image and note lines resolve their add and adjust coverage IDs and
                        // delegate with them. Every other type breaks to InvalidAnswer.
                        switch (_cachedLinTrItem.Type)
                        {
                            case TransferItemType.Item:
                            case TransferItemType.Image:
                            case TransferItemType.Note:
                            {
                                EstData.ResolveCoverageIDs (_cachedLinTrItem, false, out int addID, out int adjID);
                                return GetCoverageValueFromItem (addID, adjID);
                            }
                        }
                    }
                    break;
                    case ABID.ITEM_FACTOR:
                    {
                        // The coverage factor is used unless roofing factor options are available
                        // and the item does not apply factors; in that case the factor is 100. For
                        // example, cov.Factor 90 with roofing on and ApplyFactor false gives 100.
                        // The status of the coverage lookup is not checked.
                        EstData.Estimate.Get (_cachedLinTrItem.KnownCoverageID, out ICoverageDoc cov);
                        bool isRoofing = EstData.GetGeneralDataProvider().IsAvailable (AvailableEnum.RoofingFactorOptions);
                        int factor = !isRoofing || _cachedLinTrItem.ApplyFactor ? cov.Factor : 100;
                        // When the Defect28Su14ResetReprice code is in effect and any factoring
                        // option is available, an activity-specific factor for the item's activity
                        // replaces that value whenever one exists.
                        if (EstData.Estimate.UseFixedCodeForDefect (DefectFlags.Defect28Su14ResetReprice) &&
                            (EstData.GetGeneralDataProvider().IsAvailable (AvailableEnum.FactorItems) ||
                            EstData.GetGeneralDataProvider().IsAvailable (AvailableEnum.FactorOnlyReplaceItems) || isRoofing))
                        {
                            int? activityFactor = _cachedLinTrItem.GetFactorForActivity (_cachedLinTrItem.Act);
                            _answer = activityFactor.HasValue ? activityFactor.Value : factor;
                        }
                        else
                        {
                            _answer = factor;
                        }
                    }
                    return ABStatus.OK;
                    case ABID.CHANGE:
                    {
                        // The change number is derived from the cached item by GetChangeNum.
                        _answer = GetChangeNum (_cachedLinTrItem);
                    }
                    return ABStatus.OK;
                    case ABID.IS_CONTENTS:
                        {
                            throw new Exception ("IS_CONTENTS token removed");
                        }
                    case ABID.BSC_FACTORED_IN:
                    {
                        // The BSC checks read the cached container, and the flag string below also
                        // depends on the labor cost model.
                        _answer = _cachedLinTrItem.ContainsBSCFactoredIn(_cachedLinTrContainer);
                    }
                    return ABStatus.OK;
                    case ABID.BSC_DONT_APPLY:
                    {
                        _answer = _cachedLinTrItem.ContainsBSCDontApply(_cachedLinTrContainer);
                    }
                    return ABStatus.OK;
                    case ABID.BSC_FLAGS_STRING:
                    {
                        _answer = _cachedLinTrItem.GetBSCFlagString(_cachedLinTrContainer, EstData.Estimate.Prm.LaborCostModel);
                    }
                    return ABStatus.OK;
                    case ABID.HAS_PRC_NOTE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // True when GetUnitPrice yields a non-empty price note for the item's
                            // activity.
                            _cachedLinTrItem.GetUnitPrice(_cachedLinTrItem.Act, out string prcNote , EstData.GetUnitPriceDecPlaces());
                            _answer = prcNote.Length > 0;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.PRC_NOTE:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _cachedLinTrItem.GetUnitPrice(_cachedLinTrItem.Act, out string prcNote , EstData.GetUnitPriceDecPlaces());
                            // An empty note counts as no answer and breaks to InvalidAnswer.
                            if (prcNote.Length > 0)
                            {
                                _answer = prcNote;
                                return ABStatus.OK;
                            }
                        }
                    }
                    break;
                    case ABID.PRICE_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.UnitPriceModified;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.ITEM_FLAGS_STRING:
                    {
                        // When the sales taxes use several tax job types, the item's tax code is
                        // appended: job type 0 adds TaxCode1, 1 adds TaxCode2, and other values
                        // add nothing.
                        _answer = _cachedLinTrItem.GetItemAttribString(_cachedLinTrContainer, EstData.Estimate.Prm.LaborCostModel);
                        if (EstData.Estimate.Prm.SalesTaxes.ContainsMultTaxJobTypes())
                        {
                            if (_cachedLinTrItem.TaxJobType == 0)
                            {
                                _answer += EstData.Estimate.Prm.SalesTaxes.TaxCode1;
                            }
                            else if (_cachedLinTrItem.TaxJobType == 1)
                            {
                                _answer += EstData.Estimate.Prm.SalesTaxes.TaxCode2;
                            }
                        }
                    }
                    return ABStatus.OK;
                    case ABID.SC_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.SoftCostsModified;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.LAB_COMP_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // The labor, material and equipment checks pass their one-letter code
                            // to the same call.
                            _answer = _cachedLinTrItem.GetComponentTypePriceChanged(_cachedLinTrContainer, "L");
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.MAT_COMP_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.GetComponentTypePriceChanged(_cachedLinTrContainer, "M");
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.EQU_COMP_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.GetComponentTypePriceChanged(_cachedLinTrContainer, "E");
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.DESC_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.DescModified;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.UNIT_CHANGED:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            _answer = _cachedLinTrItem.UnitModified;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.SUMMARY_ITEM:
                    {
                        if (_cachedLinTrItem.Type == TransferItemType.Item)
                        {
                            // The summary reference is reached through the line's item document; a
                            // missing item or summary gives NotFound.
                            if (!LaborMinimumVirtualizor.Get (_cachedLinID,
                                out IItemDoc itemDoc) || itemDoc == null)
                            {
                                return ABStatus.NotFound;
                            }
                            if (!itemDoc.GetSummaryRef (out IItemSummaryRefDoc summaryItem))
                            {
                                return ABStatus.NotFound;
                            }
                            _answer = summaryItem.SumRef;
                            return ABStatus.OK;
                        }
                    }
                    break;
                    case ABID.HAS_LIN_IMAGE:
                    {
                        // Non-image lines answer false. Image lines answer true only when the
                        // image reference has a non-empty XssFileName.
                        if (_cachedLinTrItem.Type != TransferItemType.Image)
                        {
                            _answer = false;
                        }
                        else
                        {
                            string imageName = _cachedLinTrItem.ItemImage.ImageReference.XssFileName;
                            _answer = !string.IsNullOrEmpty (imageName);
                        }
                    }
                    return ABStatus.OK;
                    default:
                    {
                        // Unknown questions are reported as not handled and skip the reset below.
                        return ABStatus.NotHandled;
                    }
                }
            }
            // Reached only by cases that break out of the switch. The current item is reset to -1
            // and the coverage to null, and the answer is reported invalid.
            _currentItemID = -1;
            _currentCoverageID = null;
            return ABStatus.InvalidAnswer;
        }
    }
}
