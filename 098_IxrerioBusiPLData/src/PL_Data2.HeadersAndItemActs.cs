/*
 * Opens, creates, copies and pastes context objects for price-list headers, header activities and
 * the material, labor and equipment assemblies of those activities, and also opens filtered item
 * activities. Each opened context is registered through Add, and the caller gets back an index,
 * with -1 meaning no context. A header is found by walking a chain of header names from the price
 * list's top-level item tree down through nested header item lists (GetHdrContext calls
 * PushHdrContext once per level). Activity and assembly lookups are built on top of that header.
 * Every change is bracketed by _undoList.Before and then either After or Failed, and the paste
 * paths wrap this in UndoGroupBegin/UndoGroupEnd. Problems come back as ContextResult values
 * instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Core.Data;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;

using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.PLData
{
    public partial class PL_Data2 : IDisposable
    {
        #region ItmAct (public)

        /// <summary>
        /// Asks the filter for its first match and turns it into a registered item-activity
        /// context. The match is resolved by category and selection to an item, then by activity
        /// name to the activity on that item. The filter is then attached to the context so that
        /// OpenNextItmAct can carry on from there. contextIndex stays -1 in four cases: the filter
        /// reports an error, nothing is found, the item lookup fails, or the activity lookup fails.
        /// The returned value is an error, an Info "more exist" notice, whatever GetItmActContext
        /// reported, or null.
        /// </summary>
        private ContextResult OpenFilteredItmAct(out int contextIndex, ItmAct_Filter filter)
        {
            // -1 is the "no context" marker that OpenNextItmAct checks to decide whether to start
            // a new search.
            contextIndex = -1;
            ContextResult result = null;
            string itemCat, itemSel, itemActivity;

            FilterResult fResult = filter.GetFirst(out itemCat, out itemSel, out itemActivity);

            // A filter error ends the method here; no lookup is tried and contextIndex stays -1.
            if (fResult._error == true)
            {
                result = new ContextResult(ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.UnknownError,
                    "Unknown error encountered while trying to get first Activity in list", null);
            }
            else
            {
                // _more without an error gives an Info result, not a failure. It is replaced below
                // only when GetItmActContext reports something of its own.
                if (fResult._more == true)
                {
                    result = new ContextResult(ContextResult.Severity.Info,
                        ContextResult.ErrorNumber.MoreExist,
                        "No matching Activities found during this iteration", null);
                }
                ItemDoc item;
                ItemActivityDoc itemAct;

                // Short-circuit order matters: the item is only looked up when the filter found a
                // match, and the activity only when the item exists. item and itemAct are read
                // only inside this block.
                if (fResult._found == true &&
                    _plDocView._pl.GetItem(itemCat, itemSel, out item) &&
                    item.Get(itemActivity, out itemAct))
                {
                    ContextResult tResult;

                    contextIndex = GetItmActContext(itemAct, out tResult);
                    // A null tResult leaves any earlier Info result in place, so a found match can
                    // still return the "more exist" notice.
                    if (tResult != null)
                        result = tResult;

                    // Storing the filter on the context is what lets GetNext advance from this
                    // position on later calls.
                    if (contextIndex != -1)
                        GetItmAct(contextIndex).SetFilter(filter);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a LaborMinGroup item filter for lab and passes it to OpenFilteredItm. The filter
        /// is returned through the out parameter so the caller can keep it for later calls.
        /// </summary>
        [CanBeNull]
        public ContextResult OpenLbrMinItm(out int contextIndex, [CanBeNull]BaseContext.ProgressInfo progInfo,
            [CanBeNull] BaseContext.ProgressInfo progInfo2, [CanBeNull] out Itm_Filter filter, [NotNull]string lab)
        {
            filter = new Itm_Filter(_plDocView._pl, Itm_Filter.Type.LaborMinGroup, lab, progInfo, progInfo2);
            return OpenFilteredItm(out contextIndex, filter);
        }

        #region OpenSptItmAct

        /// <summary>
        /// Builds a SupportingEvent activity filter keyed by div and spt and opens its first match.
        /// The out filter is the one OpenNextItmAct expects on later calls.
        /// </summary>
        public ContextResult OpenSptItmAct(out int contextIndex, BaseContext.ProgressInfo progInfo,
            BaseContext.ProgressInfo progInfo2, out ItmAct_Filter filter, string div, string spt)
        {
            filter = new ItmAct_Filter(_plDocView._pl, ItmAct_Filter.Type.SupportingEvent, div, spt, progInfo, progInfo2);
            return OpenFilteredItmAct(out contextIndex, filter);
        }

        #endregion OpenSptItmAct

        #region OpenCmpItmAct

        /// <summary>
        /// Same as OpenSptItmAct, but the filter is of type Component and is keyed by div and cmp.
        /// </summary>
        public ContextResult OpenCmpItmAct(out int contextIndex, BaseContext.ProgressInfo progInfo,
            BaseContext.ProgressInfo progInfo2, out ItmAct_Filter filter, string div, string cmp)
        {
            filter = new ItmAct_Filter(_plDocView._pl, ItmAct_Filter.Type.Component, div, cmp, progInfo, progInfo2);
            return OpenFilteredItmAct(out contextIndex, filter);
        }

        #endregion OpenCmpItmAct

        /// <summary>
        /// Steps an activity search forward by one match. With contextIndex -1 this acts as the
        /// first call and opens the filter's first match. Otherwise it takes the next context from
        /// the current one, closes the current one, and registers the next one, so contextIndex is
        /// replaced by the new index.
        /// </summary>
        public ContextResult OpenNextItmAct(ref int contextIndex, ItmAct_Filter filter)
        {
            ContextResult result;
            if (contextIndex == -1)
                result = OpenFilteredItmAct(out contextIndex, filter);
            else
            {
                // GetNext runs before Close because it needs the still-open context at
                // contextIndex to advance from.
                BaseContext context = GetNext(contextIndex, out result, filter._progInfo);
                ContextResult cResult = Close(ref contextIndex);
                // When Close reports a problem, its result replaces GetNext's result. The next
                // context is then dropped, and null is what gets passed to Add.
                if (cResult != null)
                {
                    result = cResult;
                    context = null;
                }
                contextIndex = Add(context);
            }
            return result;
        }
        #endregion ItmAct (public)

        #region Hdr (private)
        #region Helper Functions

        /// <summary>
        /// Collects the names of the headers above an item, from the closest parent upward, and
        /// then reverses them so the root comes first. That is the order GetHdrContext consumes.
        /// For example, an item under header B, which sits under header A, is collected as [B, A]
        /// and returned as [A, B]. An item with no parent header gives an empty array.
        /// </summary>
        internal static string[] GetHdrChainFromItemDoc(ItemDoc itemDoc)
        {
            List<string> chain = new List<string>();
            HeaderDoc parentHeaderDoc;
            if (itemDoc.GetParentHeader(out parentHeaderDoc))
            {
                // A do-while is used because the first parent has already been fetched by the if.
                // Each pass records one name and moves parentHeaderDoc one level up, until
                // GetParentHeader returns false.
                do
                    chain.Add(parentHeaderDoc.Name);
                while (parentHeaderDoc.GetParentHeader(out parentHeaderDoc));
            }
            chain.Reverse();    // We drilled down in reverse order, so reverse the order so it goes in the correct order

            int chainCount = chain.Count;
            string[] result = new string[chainCount];
            for (int i = 0; i < chainCount; i++)
                result[i] = chain[i];
            return result;
        }

        /// <summary>
        /// Instance shortcut that feeds this object's price-list context and undo list to the
        /// static overload.
        /// </summary>
        private Hdr_Context PushHdrContext(Hdr_Context parentContext, string name, out ContextResult result)
        {
            return PushHdrContext(_contextPL, _undoList, parentContext, name, out result);
        }

        /// <summary>
        /// Descends one header level. With no parent context, the lookup is in the price list's
        /// top-level item tree, and the new context hangs off contextPL. Otherwise the lookup is in
        /// the parent header's items, and the new context hangs off parentContext. A null name
        /// picks the first header at that level. A named header that is missing sets a NotFound
        /// result and returns null. A null name at an empty level returns null with result still
        /// null.
        /// </summary>
        private static Hdr_Context PushHdrContext(PL_Context contextPL, UndoList undoList, Hdr_Context parentContext, string name,
            out ContextResult result)
        {
            result = null;

            HeaderDoc header;
            Hdr_Context retContext = null;
            // The price list is always taken from contextPL's view, even when descending below a
            // parent header, so every created context refers to the same price list.
            PriceList pl = ((PlDocView)contextPL.GetView())._pl;

            if (parentContext == null)
            {
                if (name == null)
                {
                    if (pl.PLDoc.ItemTree.Items.GetFirst(out header))       // Get first from the object tree of headers
                        retContext = new Hdr_Context(pl, new HdrDocView(header), contextPL, undoList);
                }
                else if (pl.PLDoc.ItemTree.Items.Get(name, out header))
                    retContext = new Hdr_Context(pl, new HdrDocView(header), contextPL, undoList);
                else
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.Hdr, false) + " '" + name + "' cannot be found.", null);
            }
            else
            {
                if (name == null)
                {
                    // The parent context's view is cast to HdrDocView to reach the header's own
                    // items, which hold its child headers.
                    if (((HdrDocView)parentContext.GetView())._doc.Items.GetFirst(out header))
                        retContext = new Hdr_Context(pl, new HdrDocView(header), parentContext, undoList);
                }
                else if (((HdrDocView)parentContext.GetView())._doc.Items.Get(name, out header))
                    retContext = new Hdr_Context(pl, new HdrDocView(header), parentContext, undoList);
                else
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.Hdr, false) + " '" + name + "' cannot be found.", null);
            }
            return retContext;
        }

        /// <summary>
        /// Instance shortcut that feeds this object's price-list context and undo list to the
        /// static overload.
        /// </summary>
        internal Hdr_Context GetHdrContext(string[] hdrChain, out ContextResult result)
        {
            return GetHdrContext(_contextPL, _undoList, hdrChain, out result);
        }

        /// <summary>
        /// Resolves a chain of header names to the context of the deepest header reached. A null
        /// chain or an empty chain returns null with a null result, which callers treat as "top
        /// level". A null first entry picks the first top-level header. A null entry later in the
        /// chain stops the descent there. For example, ["A", null, "C"] resolves only A. For ["A",
        /// "X"], where X is missing under A, the method returns null with X's NotFound result.
        /// </summary>
        internal static Hdr_Context GetHdrContext(PL_Context contextPL, UndoList undoList, string[] hdrChain,
            out ContextResult result)
        {
            result = null;
            if (hdrChain == null)
                return null;

            Hdr_Context curHdrContext = null;
            int hdrCount = hdrChain.Length;
            if (hdrCount > 0)
            {
                int lb = hdrChain.GetLowerBound(0);
                // Resolution of the first name starts with a null parent, so it is searched in the
                // top-level item tree.
                curHdrContext = PushHdrContext(contextPL, undoList, null, hdrChain[lb], out result);
                // The loop also stops as soon as a push returns null, leaving that push's result
                // as the method's result.
                for (int i = 1; i < hdrCount && curHdrContext != null; i++)
                {
                    // If we have specified null as a hdrChain element, this means stop descending and leave curHdrContext as is
                    if (hdrChain[lb + i] == null)
                        break;
                    curHdrContext = PushHdrContext(contextPL, undoList, curHdrContext, hdrChain[lb + i], out result);
                }
            }
            return curHdrContext;
        }
        #endregion

        /// <summary>
        /// Resolves the parent chain and then pushes one more level for name, where a null name
        /// means the first header there. When the chain is null or empty, the push is made at the
        /// top level. When the chain fails, the failed result is returned and null is what reaches
        /// Add. The progress callback gets (0, number of siblings) only when a context was
        /// registered and name was null.
        /// </summary>
        public ContextResult OpenHdr(out int contextIndex, BaseContext.ProgressInfo progInfo, string[] hdrChain, string name)
        {
            ContextResult result;
            Hdr_Context hdrContext = GetHdrContext(hdrChain, out result);
            // The extra push is skipped once an error is recorded, so the chain's NotFound result
            // is not overwritten.
            if (result == null)
                hdrContext = PushHdrContext(hdrContext, name, out result);

            // Use the progress function if all headers were found and we are looking at the end
            // and the name specified was null (meaning user wanted last header).
            contextIndex = Add(hdrContext);
            if (contextIndex != -1 && name == null && progInfo != null)
                progInfo(0, (_contexts[contextIndex]).GetSiblingCount());
            return result;
        }

        #region AddHdr

        /// <summary>
        /// Creates a header named name at the level chosen by hdrChain. That is the top level when
        /// the chain resolves to null without an error, and otherwise the items of the resolved
        /// header. The change is bracketed for undo. A DuplicateException marks the undo record as
        /// failed and returns a Duplicate result. In that case newHdrContext stays null, and that
        /// null is what reaches Add.
        /// </summary>
        public ContextResult AddHdr(out int contextIndex, string[] hdrChain, string name)
        {
            contextIndex = -1;
            ContextResult result;

            Hdr_Context hdrContext = GetHdrContext(hdrChain, out result);
            if (result == null)
            {
                HeaderDoc hdrDoc = new HeaderDoc() { Name = name };
                HdrDocView hdrDocView = new HdrDocView(hdrDoc);
                Hdr_Context newHdrContext = null;
                if (hdrContext == null)
                {
                    // For a top-level header, the price-list context's path is recorded, because
                    // the price list's top-level items are what change.
                    _undoList.Before(_contextPL.GetDataPath(), null);
                    try
                    {
                        PL.AddHeaderToItems(((PlDocView)_contextPL.GetView())._pl.PLDoc.ItemTree.Items, hdrDoc);     // Add to object tree of headers
                        _undoList.After(new HdrDocView(hdrDocView, false));		// NOTE: already called AddHeaderToItems for owner-relationships
                        // The new context's parent is the price-list context, which matches how
                        // PushHdrContext builds top-level header contexts.
                        newHdrContext = new Hdr_Context(this.PL, hdrDocView, _contextPL, _undoList);
                    }
                    catch (DuplicateException e)
                    {
                        // Failed closes the Before call made above, so the undo list does not keep
                        // a pending record for an add that did not happen.
                        _undoList.Failed();
                        result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                            RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.Hdr, false), name), e);
                    }
                }
                else
                {
                    // For a nested header, the parent header's path is recorded, because its item
                    // list is what changes.
                    _undoList.Before(hdrContext.GetDataPath(), null);
                    try
                    {
                        PL.AddHeaderToItems(((HdrDocView)hdrContext.GetView())._doc.Items, hdrDoc);     // Add to object tree of headers
                        _undoList.After(new HdrDocView(hdrDocView, false));
                        // The new context's parent is the resolved header context, as
                        // PushHdrContext does when descending.
                        newHdrContext = new Hdr_Context(this.PL, hdrDocView, hdrContext, _undoList);
                    }
                    catch (DuplicateException e)
                    {
                        _undoList.Failed();
                        result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                            RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.Hdr, false), name), e);
                    }
                }
                contextIndex = Add(newHdrContext);
            }
            return result;
        }

        #endregion

        #region DuplicateHdr

        /// <summary>
        /// Finds the header called name at the level chosen by hdrChain and has PL.DuplicateHeader
        /// put a copy into the same item list. The copy's name, chosen by DuplicateHeader, is
        /// returned through newName, and newName stays empty on any failure. A missing header gives
        /// a NotFound result that carries an exception with the same text. A chain error is
        /// returned without trying the lookup.
        /// </summary>
        public ContextResult DuplicateHdr(string[] hdrChain, string name, out string newName)
        {
            newName = "";
            ContextResult result;

            Hdr_Context hdrContext = GetHdrContext(hdrChain, out result);
            if (result == null)
            {
                HeaderDoc hdrDoc;
                if (hdrContext == null)
                {
                    // A null context without an error means the chain was null or empty, so the
                    // header is looked for among the top-level items.
                    if (_plDocView._pl.PLDoc.ItemTree.Items.Get(name, out hdrDoc))
                    {
                        _undoList.Before(_contextPL.GetDataPath(), null);
                        HeaderDoc newHdrDoc = PL.DuplicateHeader(_plDocView._pl.PLDoc.ItemTree.Items, hdrDoc);      // Add to object tree of headers
                        newName = newHdrDoc.Name;
                        // The undo record's after-state is a view of the newly created header, not
                        // of the original.
                        _undoList.After(new HdrDocView(newHdrDoc));
                    }
                    else
                        result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                            "Cannot duplicate the specified header because it could not be found in the price list",
                            new Exception("Cannot duplicate the specified header because it could not be found in the price list"));
                }
                else
                {
                    // Here the header is looked for inside the resolved parent header's items, and
                    // the copy is added to that same list.
                    if (((HdrDocView)hdrContext.GetView())._doc.Items.Get(name, out hdrDoc))
                    {
                        _undoList.Before(hdrContext.GetDataPath(), null);
                        HeaderDoc newHdrDoc = PL.DuplicateHeader(((HdrDocView)hdrContext.GetView())._doc.Items, hdrDoc);
                        newName = newHdrDoc.Name;
                        _undoList.After(new HdrDocView(newHdrDoc));
                    }
                    else
                        result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                            "Cannot duplicate the specified header because it could not be found in the price list",
                            new Exception("Cannot duplicate the specified header because it could not be found in the price list"));
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Returns the context registered under this index, or null if the index is unknown. If the
        /// index holds a context of another type, the cast throws InvalidCastException.
        /// </summary>
        public Hdr_Context GetHdr(int context)
        {
            if (_contexts.ContainsKey(context))
                return (Hdr_Context)_contexts[context];
            return null;
        }

        /// <summary>
        /// Serializes the header at contextIndex into a transfer container tagged with the price
        /// list's currency. The paste methods check that currency before accepting the container.
        /// The container is created before any check, so the caller gets it even when the method
        /// returns false. With cut set, the header is then deleted, and if DeleteCurrent fails,
        /// _undoList.Undo is called and false is returned.
        /// </summary>
        public bool CopyHdr(int contextIndex, out TransferContainerDoc containerDoc, bool cut)
        {
            containerDoc = new TransferContainerDoc() { Currency = _plDocView._pl.PLDoc.PLInfo.Currency };
            if (contextIndex == -1) return false;
            Hdr_Context hdrContext = GetHdr(contextIndex);
            if (hdrContext == null) return false;

            TransferItemDoc transItemDoc = TransferItemDoc.Create();
            // The header is exported with the PLItem flags and the price list's labor efficiencies
            // type. Only an ErrorStatus.Success result counts as a copy.
            bool bRetVal = transItemDoc.GetFromPriceList(_plDocView._pl, ((HdrDocView)hdrContext.GetView())._doc, null,
                ItemFlags.PLItem, _plDocView._pl.PLDoc.LaborEfficienciesType) == ErrorStatus.Success;

            if (bRetVal == true)
            {
                // The header is added to the container before the cut step, so a failed delete
                // still leaves the copied data in the container.
                containerDoc.Items.AddFromOtherContainer(transItemDoc);

                if (cut == true && hdrContext.DeleteCurrent() == false)
                {
                    bRetVal = false;
                    _undoList.Undo();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Pastes into the header at contextIndex, or at the top level when contextIndex is -1; see
        /// PasteBoth.
        /// </summary>
        public bool PasteHdr(TransferContainerDoc containerDoc, int contextIndex, DuplicateResolution conflictResolutionFunction)
        {
            return PasteBoth(containerDoc, contextIndex, conflictResolutionFunction);
        }

        /// <summary>
        /// Puts every transfer item in the container into the header at contextIndex, or hands off
        /// to PasteTopLevel when contextIndex is -1. The whole paste is one undo record inside an
        /// undo group. Returns true only when at least one entry was put and no abort happened. For
        /// example, with three entries where the third's PutToPL returns false, count is 2 and the
        /// result is true. If the third entry throws PutToPLAbortedException instead, the two
        /// earlier entries are recorded and the result is false.
        /// </summary>
        private bool PasteBoth(TransferContainerDoc containerDoc, int contextIndex, DuplicateResolution conflictResolutionFunction)
        {
            // The currency check runs first, so an incompatible container changes nothing and
            // opens no undo group.
            if (CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency) == false)
                return false;

            // Paste at the top level if index = -1
            if (contextIndex == -1)
                return PasteTopLevel(containerDoc, conflictResolutionFunction);

            Hdr_Context hdrContext = GetHdr(contextIndex);
            if (hdrContext == null) return false;

            // Outer loop:  Loop through each TransferItutem
            int count = 0;
            UndoGroupBegin();
            PlDocView plDocViewClone = new PlDocView(_plDocView, true);
            // The price-list path and a PlDocView built from _plDocView are recorded before any
            // entry is put. Undo then covers everything the loop changes, not just one header.
            _undoList.Before(_contextPL.GetDataPath(), plDocViewClone);

            TransferItemDoc doc;
            if (containerDoc.Items.GetFirstEntry(out doc))
            {
                do
                {
                    try {
                        if (doc.PutToPL(_plDocView._pl, ((HdrDocView)hdrContext.GetView())._doc, conflictResolutionFunction))
                            ++count;
                    }
                    catch (PutToPLAbortedException)
                    {
                        // If nothing was counted before the abort, the pending record is marked
                        // failed. Otherwise the state after the successful entries is recorded.
                        if (count == 0)
                            _undoList.Failed();
                        else {
                            var plDocViewCloneAfter = new PlDocView(_plDocView, true);
                            _undoList.After(plDocViewCloneAfter);
                        }
                        // The group must be closed on this early return too; otherwise
                        // UndoGroupBegin would stay unmatched.
                        UndoGroupEnd();
                        return false;
                    }
                }
                while (containerDoc.Items.GetNextEntry(ref doc));
            }
            // An empty container also ends here with count 0, so the record is marked failed and
            // false is returned.
            if (count == 0)
                _undoList.Failed();
            else
            {
                var plDocViewCloneAfter = new PlDocView(_plDocView, true);
                _undoList.After(plDocViewCloneAfter);
            }
            UndoGroupEnd();
            return count > 0;
        }

        /// <summary>
        /// Public entry point that pastes the container at the price list's top level; see
        /// PasteTopLevel.
        /// </summary>
        public bool PasteHdrTopLevel(TransferContainerDoc containerDoc, DuplicateResolution conflictResolutionFunction)
        {
            return PasteTopLevel(containerDoc, conflictResolutionFunction);
        }

        /// <summary>
        /// Same flow as PasteBoth: a currency check, one grouped undo record, a count of successful
        /// puts, and the same abort handling. The difference is that PutToPL gets null instead of a
        /// header document.
        /// </summary>
        private bool PasteTopLevel(TransferContainerDoc containerDoc, DuplicateResolution conflictResolutionFunction)
        {
            if (CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency) == false)
                return false;

            // Outer loop:  Loop through each TransferItutem
            int count = 0;
            UndoGroupBegin();
            PlDocView plDocViewClone = new PlDocView(_plDocView, true);
            _undoList.Before(_contextPL.GetDataPath(), plDocViewClone);

            TransferItemDoc doc;
            if (containerDoc.Items.GetFirstEntry(out doc))
            {
                do
                {
                    try {
                        if (doc.PutToPL(_plDocView._pl, null, conflictResolutionFunction))
                            ++count;
                    }
                    catch (PutToPLAbortedException)
                    {
                        if (count == 0)
                            _undoList.Failed();
                        else
                        {
                            var plDocViewCloneAfter = new PlDocView(_plDocView, true);
                            _undoList.After(plDocViewCloneAfter);
                        }
                        UndoGroupEnd();
                        return false;
                    }
                }
                while (containerDoc.Items.GetNextEntry(ref doc));
            }
            if (count == 0)
                _undoList.Failed();
            else
            {
                var plDocViewCloneAfter = new PlDocView(_plDocView, true);
                _undoList.After(plDocViewCloneAfter);
            }
            UndoGroupEnd();
            return count > 0;
        }

        #endregion Hdr (private)

        #region HdrAct (private)

        /// <summary>
        /// Resolves the header chain, then an activity on that header. A null activity name takes
        /// the first one from GetNextHdrAct(null), and a missing named activity sets a NotFound
        /// result. An activity always needs a header: when the chain yields no header, this returns
        /// null, with a null result if the chain was null or empty. A null name on a header with no
        /// activities also returns null without an error.
        /// </summary>
        private HdrAct_Context GetHdrActContext(string[] hdrChain, string act, out ContextResult result)
        {
            Hdr_Context hdrContext = GetHdrContext(hdrChain, out result);
            if (hdrContext == null)
                return null;

            HdrActDocView hdrAct;
            if (act == null)
                hdrAct = ((HdrDocView) hdrContext.GetView()).GetNextHdrAct(null);       // Get first from list
            else
            {
                hdrAct = ((HdrDocView) hdrContext.GetView()).GetHdrAct(act);
                if (hdrAct == null)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.HdrAct, false) + " '" + act + "' cannot be found.", null);
            }
            HdrAct_Context actContext = null;
            if (hdrAct != null)
                actContext = new HdrAct_Context(this.PL, hdrAct, hdrContext, _undoList);

            return actContext;
        }

        /// <summary>
        /// Registers the activity context, passing null to Add when lookup failed, and returns the
        /// lookup result. The progress callback gets (0, sibling count) only when a context was
        /// registered and act was null.
        /// </summary>
        public ContextResult OpenHdrAct(out int contextIndex, BaseContext.ProgressInfo progInfo, string[] hdrChain, string act)
        {
            ContextResult result;
            HdrAct_Context hdrActContext = GetHdrActContext(hdrChain, act, out result);
            contextIndex = Add(hdrActContext);
            // Use the progress function if all headers were found and we are looking at the end
            // and the act name specified was null (meaning user wanted last activity).
            if (contextIndex != -1 && act == null && progInfo != null)
                progInfo(0, (_contexts[contextIndex]).GetSiblingCount());
            return result;
        }

        #region AddHdrAct

        /// <summary>
        /// Adds an empty activity named act to the header chosen by hdrChain. Nothing happens, and
        /// any chain result is returned, when no header resolves. That includes a null or empty
        /// chain, which leaves contextIndex -1 and the result null. An existing activity with that
        /// name gives a Duplicate result. A false return from AddHdrAct marks the undo record
        /// failed and passes null to Add.
        /// </summary>
        public ContextResult AddHdrAct(out int contextIndex, string[] hdrChain, string act)
        {
            contextIndex = -1;
            ContextResult result;

            Hdr_Context hdrContext = GetHdrContext(hdrChain, out result);
            if (hdrContext != null)
            {
                ItemActivityDoc hdrActDoc;
                // The header's document is viewed as an ItemDoc to use the same activity lookup by
                // name that OpenFilteredItmAct uses on items.
                if (((ItemDoc)((HdrDocView)hdrContext.GetView())._doc).Get(act, out hdrActDoc))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrAct, false), act), null);
                else
                {
                    // Before is called only after the duplicate check, so a duplicate opens no
                    // undo record.
                    _undoList.Before(hdrContext.GetDataPath(), null);
                    hdrActDoc = new ItemActivityDoc { Act = act };
                    HdrActDocView hdrActDocView = new HdrActDocView(hdrActDoc);

                    HdrAct_Context actContext = null;
                    if (((HdrDocView)hdrContext.GetView()).AddHdrAct(hdrActDocView))
                    {
                        _undoList.After(new HdrActDocView(hdrActDocView, false));
                        actContext = new HdrAct_Context(this.PL, hdrActDocView, hdrContext, _undoList);
                    }
                    else
                        _undoList.Failed();

                    contextIndex = Add(actContext);
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Returns the activity context under this index or null; a context of another type makes
        /// the cast throw.
        /// </summary>
        public HdrAct_Context GetHdrAct(int context)
        {
            if (_contexts.ContainsKey(context))
                return (HdrAct_Context)_contexts[context];
            return null;
        }

        #endregion HdrAct (private)

        #region HdrActMatAsm (private)

        /// <summary>
        /// Opens a material assembly of the activity chosen by hdrChain and act. A null cmp takes
        /// the assembly at position 0, and a named cmp that is missing gives NotFound. The context
        /// wraps the returned AssemblyContents value. The progress callback runs only for the
        /// null-cmp case.
        /// </summary>
        public ContextResult OpenHdrActMatAsm(out int contextIndex, BaseContext.ProgressInfo progInfo,
            string[] hdrChain, string act, string cmp)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            // An unresolved activity returns its lookup result and leaves contextIndex -1.
            if (hdrAct == null) return result;

            int indexAsm = 0;
            AssemblyContents asm = default(AssemblyContents);
            bool bRetVal;
            if (cmp == null)
                bRetVal = _plDocView._pl.GetNthMaterialAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, 0, out asm);
            else
            {
                bRetVal = _plDocView._pl.GetMaterialAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, cmp, out asm, out indexAsm);
                if (bRetVal == false)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.HdrActMatAsm, false) + " '" + cmp + "' cannot be found.", null);
            }
            // Add is called only when an assembly was found, so a failed lookup leaves
            // contextIndex -1.
            if (bRetVal)
            {
                contextIndex = Add(new HdrActMatAsm_Context(_plDocView._pl, new HdrActMatAsmDocView(asm), hdrAct, _undoList));
                // Use the progress function if all headers and activity were found and we are looking at the end
                // and the assembly name specified was null (meaning user wanted last item).
                if (contextIndex != -1 && cmp == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }
        #region AddHdrActMatAsm (two methods)

        /// <summary>
        /// Adds a material assembly for component cmp to the resolved activity, unless one for that
        /// component already exists, which gives a Duplicate result. asm holds whatever the failed
        /// lookup wrote; only its component and directYield are set here before it is added. The
        /// context is registered before After is called with a view of the new assembly.
        /// </summary>
        public ContextResult AddHdrActMatAsm(out int contextIndex, string[] hdrChain, string act, string cmp)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct != null)
            {
                int indexAsm = 0;
                AssemblyContents asm = default(AssemblyContents);
                if (_plDocView._pl.GetMaterialAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, cmp, out asm, out indexAsm))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrActMatAsm, false), cmp), null);
				else
                {
                    // Before is called only after the duplicate check, so a duplicate opens no
                    // undo record.
                    _undoList.Before(hdrAct.GetDataPath(), null);
                    asm.component = cmp;
                    asm.directYield = 1.0;  // Configured to avoid MatYield validation warning
                    _plDocView._pl.AddMaterialAssemblyToItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm);
                    HdrActMatAsmDocView hdrActMatAsmDocView = new HdrActMatAsmDocView(asm);
                    contextIndex = Add(new HdrActMatAsm_Context(_plDocView._pl, hdrActMatAsmDocView, hdrAct, _undoList));
                    _undoList.After(new HdrActMatAsmDocView(hdrActMatAsmDocView, false));
                }
            }
            return result;
        }

        #region For paster component
        /// <summary>
        /// Variant that adds a caller-supplied AssemblyContents as given, checking for duplicates
        /// by asm.component. The Duplicate message uses the component name of the assembly found in
        /// the activity.
        /// </summary>
        public ContextResult AddHdrActMatAsm(out int contextIndex, string[] hdrChain, string act, AssemblyContents asm)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct != null)
            {
                int indexAsm = 0;
                AssemblyContents asm2 = default(AssemblyContents);
                if (_plDocView._pl.GetMaterialAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm.component, out asm2, out indexAsm))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrActMatAsm, false), asm2.component), null);
                else
                {
                    _undoList.Before(hdrAct.GetDataPath(), null);
                    _plDocView._pl.AddMaterialAssemblyToItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm);
                    HdrActMatAsmDocView hdrActMatAsmDocView = new HdrActMatAsmDocView(asm);
                    contextIndex = Add(new HdrActMatAsm_Context(this.PL, hdrActMatAsmDocView, hdrAct, _undoList));
                    _undoList.After(new HdrActMatAsmDocView(hdrActMatAsmDocView, false));
                }
            }
            return result;
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the material assembly context under this index or null; a context of another
        /// type makes the cast throw.
        /// </summary>
        public HdrActMatAsm_Context GetHdrActMatAsm(int context)
        {
            if (_contexts.ContainsKey(context))
                return (HdrActMatAsm_Context)_contexts[context];
            return null;
        }

        #endregion

        #region HdrActLabAsm (private)

        /// <summary>
        /// Labor counterpart of OpenHdrActMatAsm. A null cmp opens the labor assembly at position
        /// 0, and a named cmp that is missing gives NotFound; the progress callback runs only for
        /// null cmp.
        /// </summary>
        public ContextResult OpenHdrActLabAsm(out int contextIndex, BaseContext.ProgressInfo progInfo,
            string[] hdrChain, string act, string cmp)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct == null) return result;

            int indexAsm = 0;
            AssemblyContents asm = default(AssemblyContents);
            bool bRetVal;
            if (cmp == null)
                bRetVal = _plDocView._pl.GetNthLaborAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, 0, out asm);
            else
            {
                bRetVal = _plDocView._pl.GetLaborAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, cmp, out asm, out indexAsm);
                if (bRetVal == false)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.HdrActLabAsm, false) + " '" + cmp + "' cannot be found.", null);
            }
            if (bRetVal)
            {
                contextIndex = Add(new HdrActLabAsm_Context(_plDocView._pl, new HdrActLabAsmDocView(asm), hdrAct, _undoList));
                // Use the progress function if all headers and activity were found and we are looking at the end
                // and the assembly name specified was null (meaning user wanted last item).
                if (contextIndex != -1 && cmp == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }
        #region AddHdrActLabAsm (two methods)

        /// <summary>
        /// Labor counterpart of the material add. A duplicate component gives a Duplicate result.
        /// Otherwise component and directYield 1.0 are set on the lookup's output, the assembly is
        /// added, its context is registered, and After records it.
        /// </summary>
        public ContextResult AddHdrActLabAsm(out int contextIndex, string[] hdrChain, string act, string cmp)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct != null)
            {
                int indexAsm = 0;
                AssemblyContents asm = default(AssemblyContents);
                if (_plDocView._pl.GetLaborAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, cmp, out asm, out indexAsm))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrActLabAsm, false), cmp), null);
				else
                {
                    _undoList.Before(hdrAct.GetDataPath(), null);
                    asm.component = cmp;
                    asm.directYield = 1.0;  // Configured to avoid MatYield validation warning
                    _plDocView._pl.AddLaborAssemblyToItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm);
                    HdrActLabAsmDocView hdrActLabAsmDocView = new HdrActLabAsmDocView(asm);
                    contextIndex = Add(new HdrActLabAsm_Context(_plDocView._pl, hdrActLabAsmDocView, hdrAct, _undoList));
                    _undoList.After(new HdrActLabAsmDocView(hdrActLabAsmDocView, false));
                }
            }
            return result;
        }

        #region For paster component
        /// <summary>
        /// Labor variant that adds a caller-supplied AssemblyContents, rejecting it when an
        /// assembly for asm.component already exists on the activity.
        /// </summary>
        public ContextResult AddHdrActLabAsm(out int contextIndex, string[] hdrChain, string act, AssemblyContents asm)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct != null)
            {
                int indexAsm = 0;
                AssemblyContents asm2 = default(AssemblyContents);
                if (_plDocView._pl.GetLaborAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm.component, out asm2, out indexAsm))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrActLabAsm, false), asm2.component), null);
				else
                {
                    _undoList.Before(hdrAct.GetDataPath(), null);
                    _plDocView._pl.AddLaborAssemblyToItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm);
                    HdrActLabAsmDocView hdrActLabAsmDocView = new HdrActLabAsmDocView(asm);
                    contextIndex = Add(new HdrActLabAsm_Context(this.PL, hdrActLabAsmDocView, hdrAct, _undoList));
                    _undoList.After(new HdrActLabAsmDocView(hdrActLabAsmDocView, false));
                }
            }
            return result;
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the labor assembly context under this index or null; a context of another type
        /// makes the cast throw.
        /// </summary>
        public HdrActLabAsm_Context GetHdrActLabAsm(int context)
        {
            if (_contexts.ContainsKey(context))
                return (HdrActLabAsm_Context)_contexts[context];
            return null;
        }

        #endregion HdrActLabAsm (private)

        #region HdrActEquAsm (private)

        /// <summary>
        /// Equipment counterpart of OpenHdrActMatAsm. A null cmp opens the equipment assembly at
        /// position 0, and a named cmp that is missing gives NotFound; the progress callback runs
        /// only for null cmp.
        /// </summary>
        public ContextResult OpenHdrActEquAsm(out int contextIndex, BaseContext.ProgressInfo progInfo,
            string[] hdrChain, string act, string cmp)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct == null) return result;

            int indexAsm = 0;
            AssemblyContents asm = default(AssemblyContents);
            bool bRetVal;
            if (cmp == null)
                bRetVal = _plDocView._pl.GetNthEquipmentAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, 0, out asm);
            else
            {
                bRetVal = _plDocView._pl.GetEquipmentAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, cmp, out asm, out indexAsm);
                if (bRetVal == false)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.HdrActEquAsm, false) + " '" + cmp + "' cannot be found.", null);
            }
            if (bRetVal)
            {
                contextIndex = Add(new HdrActEquAsm_Context(_plDocView._pl, new HdrActEquAsmDocView(asm), hdrAct, _undoList));
                // Use the progress function if all headers and activity were found and we are looking at the end
                // and the assembly name specified was null (meaning user wanted last item).
                if (contextIndex != -1 && cmp == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }
        #region AddHdrActEquAsm (two methods)

        /// <summary>
        /// Equipment counterpart of the material add. A duplicate component gives a Duplicate
        /// result. Otherwise component and directYield 1.0 are set, the assembly is added to the
        /// activity, its context is registered, and After records it.
        /// </summary>
        public ContextResult AddHdrActEquAsm(out int contextIndex, string[] hdrChain, string act, string cmp)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct != null)
            {
                int indexAsm = 0;
                AssemblyContents asm = default(AssemblyContents);
                if (_plDocView._pl.GetEquipmentAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, cmp, out asm, out indexAsm))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrActEquAsm, false), cmp), null);
				else
                {
                    _undoList.Before(hdrAct.GetDataPath(), null);
                    asm.component = cmp;
                    asm.directYield = 1.0;  // Configured to avoid MatYield validation warning
                    _plDocView._pl.AddEquipmentAssemblyToItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm);
                    HdrActEquAsmDocView hdrActEquAsmDocView = new HdrActEquAsmDocView(asm);
                    contextIndex = Add(new HdrActEquAsm_Context(_plDocView._pl, hdrActEquAsmDocView, hdrAct, _undoList));
                    _undoList.After(new HdrActEquAsmDocView(hdrActEquAsmDocView, false));
                }
            }
            return result;
        }

        #region For paster component
        /// <summary>
        /// Equipment variant that adds a caller-supplied AssemblyContents, rejecting it when an
        /// assembly for asm.component already exists on the activity.
        /// </summary>
        public ContextResult AddHdrActEquAsm(out int contextIndex, string[] hdrChain, string act, AssemblyContents asm)
        {
            contextIndex = -1;
            ContextResult result;

            HdrAct_Context hdrAct = GetHdrActContext(hdrChain, act, out result);
            if (hdrAct != null)
            {
                int indexAsm = 0;
                AssemblyContents asm2 = default(AssemblyContents);
                if (_plDocView._pl.GetEquipmentAssemblyFromItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm.component, out asm2, out indexAsm))
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.HdrActEquAsm, false), asm2.component), null);
				else
                {
                    _undoList.Before(hdrAct.GetDataPath(), null);
                    _plDocView._pl.AddEquipmentAssemblyToItemAct(((HdrActDocView)hdrAct.GetView())._doc, asm);
                    HdrActEquAsmDocView hdrActEquAsmDocView = new HdrActEquAsmDocView(asm);
                    contextIndex = Add(new HdrActEquAsm_Context(this.PL, hdrActEquAsmDocView, hdrAct, _undoList));
                    _undoList.After(new HdrActEquAsmDocView(hdrActEquAsmDocView, false));
                }
            }
            return result;
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the equipment assembly context under this index or null; a context of another
        /// type makes the cast throw.
        /// </summary>
        public HdrActEquAsm_Context GetHdrActEquAsm(int context)
        {
            if (_contexts.ContainsKey(context))
                return (HdrActEquAsm_Context)_contexts[context];
            return null;
        }

        #endregion HdrActEquAsm (private)

        /// <summary>
        /// Looks up an item by category and selection across the price list. It accepts that item
        /// when its parent item equals parent, compared with ==, or when it has no parent item and
        /// parent is null. In every other case, including when the price-list lookup fails, the
        /// result comes from a lookup in items, and doc is overwritten by that lookup.
        /// </summary>
        private bool GetItemAsChildOf(ItemDoc parent, string cat, string sel, out ItemDoc doc, ItemsDoc items)
        {
            if (PL.GetItem(cat, sel, out doc))
            {
                ItemDoc itemParent;
                if (doc.GetParentItem(out itemParent))
                {
                    if (itemParent == parent)
                        return true;
                }
                else if (parent == null)
                    return true;
            }
            return items.Get(cat, sel, out doc);
        }
    }

}
