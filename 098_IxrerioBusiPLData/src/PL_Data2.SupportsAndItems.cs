using System;
using System.Collections.Generic;

using Core.Sys;

using Core.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PLData;
using Core.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.PLData
{
    /// <summary>
    /// Business layer object representing a price list.
    /// </summary>
    public partial class PL_Data2 : IDisposable
    {
        //############################################################################
        //     Material Supporting Event
        //############################################################################

        public ContextResult OpenSptMat(out int contextIndex, BaseContext.ProgressInfo progInfo, string spt)
        {
            contextIndex = -1;
            ContextResult result = null;
            bool getDoc;

            // With a null code the first event in the collection is opened, for stepping through
            // all of them, and progress reports the sibling count. If the collection is empty, the
            // result is null and contextIndex stays -1, so callers must check the index as well as
            // the result.
            MaterialSupportingEventDoc doc;
            if (spt == null)
                getDoc = PL.PLDoc.SupportingEvents.MaterialSupportingEvents.GetFirst(out doc);
            else
            {
                // A named code that is missing yields a NotFound result and no context.
                getDoc = PL.GetMaterialSupportingEvent(spt, out doc);
                if (!getDoc)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, BaseContext.GetDataTypeDisplayText(PLDataType.SptMat, false) + " '" + spt + "' cannot be found.");
            }
            if (getDoc)
            {
                contextIndex = Add(new SptMat_Context(PL, new SptMatDocView(doc), _contextPL, _undoList));
                if (contextIndex != -1 && spt == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }
        /// <summary>
        /// Adds a material Supporting Event.  This Supporting Event is initiallized with other default values.
        /// Alert: This new Material Supporting Event is not officially added to the price list until this context is closed (if closed with save)
        /// </summary>
        /// <param name="contextIndex"></param>
        /// <param name="spt">Key of new the Supporting Event.  BE CAREFUL!!! This is the actual Label of the Supporting Event.</param>
        /// <returns></returns>
        public ContextResult AddSptMat(out int contextIndex, string spt)
        {
            contextIndex = -1;
            ContextResult result = null;
            MaterialSupportingEventDoc doc = new MaterialSupportingEventDoc();
            // Before is recorded with no view because there is nothing to restore for a code that
            // does not yet exist. On a duplicate, Failed discards this pending entry so the undo
            // list is not left half open.
            _undoList.Before(_contextPL.GetDataPath(), null);

            doc.Code = spt;
            SptMatDocView view = new SptMatDocView(doc);

            try
            {
                // The document is added to the price list immediately. The context is created only
                // after the add succeeds, so contextIndex stays -1 on a duplicate code.
                PL.AddMaterialSupportingEvent(view.GetDoc<MaterialSupportingEventDoc>());
                // The undo entry records a separate view built from the context's view, so later
                // edits through the context do not alter the recorded state.
                _undoList.After(new SptMatDocView(view, false));
                contextIndex = Add(new SptMat_Context(PL, view, _contextPL, _undoList));
            }
            catch (DuplicateException exc)
            {
                _undoList.Failed();
                // The DuplicateException is kept in the result. Paste relies on it being a
                // DuplicateException to read AlternativeCode for its rename retry.
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate, RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.SptMat, false), spt), exc);
            }
            return result;
        }

        public ContextResult DuplicateMatSpt(string       spt,
                                             out string   newSpt)
        {
            ContextResult result = null;
            newSpt = String.Empty;
            MaterialSupportingEventDoc srcDoc;

            // The copy is made by the price list, which chooses the new code. newSpt returns that
            // code, and stays empty when the source is not found.
            if (_plDocView._pl.GetMaterialSupportingEvent(spt, out srcDoc))
            {
                // The undo entry brackets only the duplicate call, so undoing it removes just the
                // new event.
                _undoList.Before(_contextPL.GetDataPath(), null);

                MaterialSupportingEventDoc pDoc = _plDocView._pl.DuplicateMaterialSupportingEvent(srcDoc);

                newSpt =  pDoc.Code;
                _undoList.After(new SptMatDocView(pDoc));
            }
            else
            {
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, "Cannot duplicate the specified material supporting event because it could not be found in the price list", new Exception("Cannot duplicate the specified material supporting event because it could not be found in the price list"));
            }
            return result;
        }

        public SptMat_Context GetSptMat(int context)
        {
            // An unknown index returns null. A known index that holds a different context type
            // throws InvalidCastException on this cast.
            if (_contexts.ContainsKey(context))
                return (SptMat_Context)_contexts[context];
            return null;
        }
        
        /// <summary>
        /// This method will always Delete the maerial supporting event and remove any association with the item.
        /// ** NOTE ** This method changes the Item data whether the price list is saved or not!
        /// </summary>
        /// <param name="notifyFunc"></param>
        /// <param name="sptCodes"></param>
        /// <param name="keepItemUnitPrices"> </param>
        /// <returns></returns>
        public bool DeleteSptMat(PriceList.SupportingEventModifyProgressNotify notifyFunc, List<string> sptCodes, bool keepItemUnitPrices)
        {
            // The whole price list view is captured before and after the removal, not just the
            // events, because removal also changes items that used them. Undo therefore restores
            // those item associations and unit prices as well.
            PlDocView undoView = new PlDocView(_plDocView, true);

            // The before and after snapshots bracket the removal. Removing the After call would
            // leave the undo entry without a redo state.
            _undoList.Before(_contextPL.GetDataPath(), undoView);

            _plDocView._pl.RemoveMaterialSupportingEvents(notifyFunc, sptCodes, keepItemUnitPrices);
            PlDocView redoView = new PlDocView(_plDocView, true);
            _undoList.After(redoView);
            return true;
        }

        public ContextResult CloseSptMat(int context, PriceList.SupportingEventModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
        {
            // The context must be open. GetSptMat returns null for an unknown index, and this call
            // then throws. Rate changes are applied with save set to true using the caller's
            // progress callback and keep-prices flag.
            return GetSptMat(context).HandleRateChanges(true, notifyFunc, keepItemUnitPrices);
        }

        public bool CopySptMat(string[] supportingEvents, out TransferContainerDoc containerDoc, bool cut, PriceList.SupportingEventModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
        {
            int found = 0;
            containerDoc = new TransferContainerDoc() {Currency = _plDocView._pl.PLDoc.PLInfo.Currency};
            foreach (string spt in supportingEvents)
            {
                // The letter selects the supporting event kind for the transfer lookup: "M" here,
                // "L" for labor and "E" for equipment. A null result means the code is not in the
                // price list.
                TransferSupportingEventDoc tseDoc = TransferSupportingEventDoc.GetFromPL(_plDocView._pl, "M", spt);
                if (tseDoc == null)
                {
                    // Copying stops at the first missing code. containerDoc keeps the events
                    // gathered before it, but the method returns false and no cut is performed.
                    found++;
                    break;
                }
                containerDoc.SupportingEvents.MaterialSupportingEvents.Add(tseDoc);
            }

            // Cut deletes only after every code was found, and the delete runs inside its own undo
            // group so it undoes as one step. The list passed to the delete is the caller's full
            // array, not only the events copied.
            if (cut && found == 0)
            {
                UndoGroupBegin();
                if (!DeleteSptMat(notifyFunc, new List<string>(supportingEvents), keepItemUnitPrices))
                    found++;
                UndoGroupEnd();
                if (found > 0)
                    _undoList.Undo();
            }

            return (found == 0);
        }

        public bool PasteSptMat(TransferContainerDoc containerDoc, AskPasteQuestionSpt askQuestion)
        {
            int found = 0;

            // The currency check runs before UndoGroupBegin, so returning early here leaves no
            // undo group open.
            if (!CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency))
                return false;

            UndoGroupBegin();

            TransferSupportingEventDoc tse = new TransferSupportingEventDoc();
            if (containerDoc.SupportingEvents.MaterialSupportingEvents.GetFirst(tse))
            {
                bool        askedQuestion = false;
                bool        applyToAll = false;
                bool        keepItemRatesAll = false;
                PriceList.SupportingEventModifyProgressNotify currModifyRateProgNotify = null;

                //  By default, keep the old supporting event (i.e. do not overwrite the old ones).  This is
                //  done so that information isn't lost as a result of user error.
                DuplicateResolutionAnswer answer = DuplicateResolutionAnswer.UseOriginal;

                // A continue inside this do-while jumps to the GetNext condition, so a skipped
                // entry still advances to the next transfer entry rather than repeating the
                // current one.
                do
                {
                    bool recalcRates = false;
                    int newContext = -1;
                    ContextResult openResult = null;
                    MaterialSupportingEventDoc doc = new MaterialSupportingEventDoc();
                    tse.Fill(doc);

                    MaterialSupportingEventDoc currentDoc;
                    // doc is a fresh document filled from the transfer entry. It is never the
                    // stored instance, so comparing and editing it does not touch the price list
                    // until SetFromView applies it through a context.
                    if (_plDocView._pl.GetMaterialSupportingEvent(doc.Code, out currentDoc))
                    {
                        //  We have a duplicate
                        //  Did the duplicate actually change anything in the existing doc (if it didn't, no point of doing anything)
                        if (!doc.IsDifferent(currentDoc))
                            //  The duplicate is actually identical to the current rate, so skip to next duplicate
                            continue;

                        // The callback is asked at most once per duplicate until it returns
                        // applyToAll, after which its last answer, keep-rates flag and progress
                        // callback are reused for every later duplicate. With no callback, answer
                        // stays Keep and keepItemRatesAll stays false.
                        if (!applyToAll && askQuestion != null)
                        {
                            answer = askQuestion(doc, out applyToAll, out keepItemRatesAll, out currModifyRateProgNotify);
                            askedQuestion = true;
                        }

                        if (answer == DuplicateResolutionAnswer.Replace)
                        {
                            //  We are told to open the current supporting event with this spt.  It will be populated with the duplicate
                            openResult = OpenSptMat(out newContext, null, doc.Code);
                        }
                        else if (answer == DuplicateResolutionAnswer.Clone)
                        {
                            //  We are told to rename and paste as a new Spt.  Try a duplicate and if that fails, then
                            //  find a unique name
                            openResult = AddSptMat(out newContext, doc.Code);
                            // The first AddSptMat is expected to fail here because the code
                            // already exists. The DuplicateException it carries supplies AlternativeCode,
                            // and the second attempt uses that code. doc.Code is updated only when
                            // the retry succeeds, so SetFromView below writes the renamed code
                            // into the new event rather than the clashing one.
                            if (openResult != null && openResult._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                //  The Spt already exists, but the exception contains a possibly unique name
                                string newCode = ((DuplicateException)openResult._exception).AlternativeCode;
                                //  Try to add the Spt again, but use the new code
                                openResult = AddSptMat(out newContext, newCode);
                                if (openResult == null)
                                    doc.Code = newCode;
                            }
                        }
                        else if (answer == DuplicateResolutionAnswer.AbortProcess)
                        {
                            //  Case 1.03446
                            //  Cancel the paste operation when the 'Cancel' button is pressed.
                            break;
                        }
                        else if (answer == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // Keep skips only this duplicate, with or without apply-to-all, and
                            // later entries are still pasted. No failure is counted for it.
                            continue;
                        }
                    }
                    else
                    {
                        //  We have a new doc that we have to add to the collection

                        //  We set a flag to recalcuate the new rate because we just added a new one (which will use the same rates as the currency.  There
                        //  is a small chance that they could have copied from another price list with different rates.
                        openResult = AddSptMat(out newContext, doc.Code);
                        recalcRates = true;
                    }

                    // Failure covers any non-null result from Open or Add, because both return
                    // null on success, and also a missing context index. For example, Rename whose
                    // retry also fails leaves openResult set and counts as a failure.
                    bool failure = openResult != null || newContext == -1;
                    if (!failure)
                    {
                        SptMat_Context openCtxt = GetSptMat(newContext);
                        // The pasted data is applied through the context so that the edit goes
                        // through the same undo list and rate-change tracking as a manual edit.
                        ContextResult[] result = openCtxt.SetFromView(new SptMatDocView(doc), true);
                        failure = ContextResult.AnyFailed(result);

                        //  At this point, we have successfully set the data from the transfer doc, so we must process the
                        //  recalc rates.  This is so that all the information from the duplicate changes (for which we don't do anything about except
                        //  record them below) is saved to the new Supporting Event, including the rate information.
                        if (!failure && openCtxt.HasRateChanges())
                        {
                            //  But... because we don't want to recalc if we just added a new Supporting Event since we are using the
                            //  rate drata from the currency, we need to set recalcRate based on what we did above when either adding
                            //  a new Supporting Event, or adding a new Supporting Event to replace the current doc
                            if (recalcRates)
                                openCtxt.HandleRateChanges(true, null, false);
                            else if (askedQuestion)
                                openCtxt.HandleRateChanges(true, currModifyRateProgNotify, keepItemRatesAll);
                            else
                                //  No user input is available and no default rate handling has been set, so we just have to fail.
                                failure = true;
                        }
                        // The context is closed after every entry, whether or not it succeeded, so
                        // no context opened by the paste remains open.
                        Close(ref newContext);
                    }

                    // The first failure stops the loop. found > 0 then makes the undo below roll
                    // back everything done inside the group, including entries pasted before the
                    // failing one.
                    if (failure)
                    {
                        found++;
                        break;
                    }
                } while (containerDoc.SupportingEvents.MaterialSupportingEvents.GetNext(tse));
            }

            // The group is closed before Undo so that the single undo reverses every change made
            // during this paste as one step.
            UndoGroupEnd();
            if (found > 0)
                _undoList.Undo();

            return (found == 0);
        }

        public bool DoAnyItemsUseMatSpt(string spt)
        {
            // The check runs against the complete item list, so the answer covers every item in
            // the price list and not only the ones currently filtered.
            return _plDocView._pl.DoAnyItemsUseMaterialSupportingEvent(spt, _plDocView._pl.GetCompleteItemList());
        }


        //############################################################################
        //     Labor Supporting Event
        //############################################################################
        
        public ContextResult OpenSptLab(out int contextIndex, BaseContext.ProgressInfo progInfo, string spt)
        {
            contextIndex = -1;
            ContextResult result = null;
            bool getDoc;

            LaborSupportingEventDoc doc;
            // A null code opens the first labor event and reports the sibling count. An empty
            // collection returns a null result with contextIndex -1.
            if (spt == null)
                getDoc = PL.PLDoc.SupportingEvents.LaborSupportingEvents.GetFirst(out doc);
            else
            {
                getDoc = PL.GetLaborSupportingEvent(spt, out doc);
                if (!getDoc)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, BaseContext.GetDataTypeDisplayText(PLDataType.SptLab, false) + " '" + spt + "' cannot be found.");
            }
            if (getDoc)
            {
                contextIndex = Add(new SptLab_Context(PL, new SptLabDocView(doc), _contextPL, _undoList));
                if (contextIndex != -1 && spt == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }
        /// <summary>
        /// Adds a labor Supporting Event.  This Supporting Event is initiallized with other default values.
        /// Alert: This new Labor Supporting Event is not officially added to the price list until this context is closed (if closed with save)
        /// </summary>
        /// <param name="contextIndex"></param>
        /// <param name="spt">Key of new the Supporting Event.  BE CAREFUL!!! This is the actual Label of the Supporting Event.</param>
        /// <returns></returns>
        public ContextResult AddSptLab(out int contextIndex, string spt)
        {
            contextIndex = -1;
            ContextResult result = null;
            LaborSupportingEventDoc doc = new LaborSupportingEventDoc();
            // Failed in the catch cancels this pending Before when the code already exists.
            _undoList.Before(_contextPL.GetDataPath(), null);

            doc.Code = spt;
            SptLabDocView view = new SptLabDocView(doc);

            try
            {
                PL.AddLaborSupportingEvent (view.GetDoc<LaborSupportingEventDoc>());
                _undoList.After(new SptLabDocView(view, false));
                contextIndex = Add(new SptLab_Context(PL, view, _contextPL, _undoList));
            }
            catch (DuplicateException exc)
            {
                _undoList.Failed();
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate, RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.SptLab, false), spt), exc);
            }
            return result;
        }

        public ContextResult DuplicateLabSpt(string spt, out string newSpt)
        {
            ContextResult result = null;
            newSpt = "";
            LaborSupportingEventDoc srcDoc;

            if (_plDocView._pl.GetLaborSupportingEvent(spt, out srcDoc))
            {
                _undoList.Before(_contextPL.GetDataPath(), null);

                LaborSupportingEventDoc pDoc = _plDocView._pl.DuplicateLaborSupportingEvent(srcDoc);
                newSpt = pDoc.Code;
                _undoList.After(new SptLabDocView(pDoc));
            }
            else
            {
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, "Cannot duplicate the specified labor supporting event because it could not be found in the price list", new Exception("Cannot duplicate the specified labor supporting event because it could not be found in the price list"));
            }
            return result;
        }
        
        public SptLab_Context GetSptLab(int context)
        {
            if (_contexts.ContainsKey(context))
                return (SptLab_Context)_contexts[context];
            return null;
        }
        /// <summary>
        /// This method will always Delete the labor supporting event and remove any association with the item.
        /// ** NOTE ** This method changes the Item data whether the price list is saved or not!
        /// </summary>
        /// <param name="notifyFunc"></param>
        /// <param name="sptCodes"></param>
        /// <param name="keepItemUnitPrices"> </param>
        /// <returns></returns>
        public bool DeleteSptLab(PriceList.SupportingEventModifyProgressNotify notifyFunc, List<string> sptCodes, bool keepItemUnitPrices)
        {
            // The entire price list view is snapshotted on both sides because removal also edits
            // the items that referenced the labor events.
            PlDocView undoView = new PlDocView(_plDocView, true);
            _undoList.Before(_contextPL.GetDataPath(), undoView);
            _plDocView._pl.RemoveLaborSupportingEvents(notifyFunc, sptCodes, keepItemUnitPrices);
            PlDocView redoView = new PlDocView(_plDocView, true);
            _undoList.After(redoView);
            return true;
        }
        public ContextResult CloseSptLab(int context, PriceList.SupportingEventModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
        {
            // The context index must refer to an open labor context, otherwise GetSptLab returns
            // null and this call throws.
            return GetSptLab(context).HandleRateChanges(true, notifyFunc, keepItemUnitPrices);
        }

        public bool CopySptLab(string[] supportingEvents, out TransferContainerDoc containerDoc, bool cut, PriceList.SupportingEventModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
        {
            int found = 0;
            containerDoc = new TransferContainerDoc() {Currency = _plDocView._pl.PLDoc.PLInfo.Currency};
            foreach (string spt in supportingEvents)
            {
                TransferSupportingEventDoc tseDoc = TransferSupportingEventDoc.GetFromPL(_plDocView._pl, "L", spt);
                if (tseDoc == null)
                {
                    // The first missing labor code stops the copy and prevents any cut.
                    found++;
                    break;
                }
                containerDoc.SupportingEvents.LaborSupportingEvents.Add(tseDoc);
            }

            if (cut && found == 0)
            {
                UndoGroupBegin();
                if (!DeleteSptLab(notifyFunc, new List<string>(supportingEvents), keepItemUnitPrices))
                    found++;
                UndoGroupEnd();
                if (found > 0)
                    _undoList.Undo();
            }

            return (found == 0);
        }

        public bool PasteSptLab(TransferContainerDoc containerDoc, AskPasteQuestionSpt askQuestion)
        {
            int found = 0;

            if (!CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency))
                return false;

            UndoGroupBegin();

            TransferSupportingEventDoc tse = new TransferSupportingEventDoc();
            // A continue here goes to the GetNext condition and moves on to the next labor entry.
            if (containerDoc.SupportingEvents.LaborSupportingEvents.GetFirst(tse))
            {
                bool        askedQuestion = false;
                bool        applyToAll = false;
                bool        keepItemRatesAll = false;
                PriceList.SupportingEventModifyProgressNotify currModifyRateProgNotify = null;

                //  By default, keep the old supporting event (i.e. do not overwrite the old ones).  This is
                //  done so that information isn't lost as a result of user error.
                DuplicateResolutionAnswer answer = DuplicateResolutionAnswer.UseOriginal;

                do
                {
                    bool recalcRates = false;
                    int newContext = -1;
                    ContextResult openResult = null;
                    LaborSupportingEventDoc doc = new LaborSupportingEventDoc();
                    tse.Fill(doc);

                    LaborSupportingEventDoc currentDoc;
                    if (_plDocView._pl.GetLaborSupportingEvent(doc.Code, out currentDoc))
                    {
                        //  We have a duplicate
                        //  Did the duplicate actually change anything in the existing doc (if it didn't, no point of doing anything)
                        if (!doc.IsDifferent(currentDoc))
                            //  The duplicate is actually identical to the current rate, so skip to next duplicate
                            continue;

                        if (!applyToAll && askQuestion != null)
                        {
                            answer = askQuestion(doc, out applyToAll, out keepItemRatesAll, out currModifyRateProgNotify);
                            askedQuestion = true;
                        }

                        if (answer == DuplicateResolutionAnswer.Replace)
                        {
                            //  We are told to open the current supporting event with this spt.  It will be populated with the duplicate
                            openResult = OpenSptLab(out newContext, null, doc.Code);
                        }
                        else if (answer == DuplicateResolutionAnswer.Clone)
                        {
                            //  We are told to rename and paste as a new Spt.  Try a duplicate and if that fails, then
                            //  find a unique name
                            openResult = AddSptLab(out newContext, doc.Code);
                            // The first add fails on the existing code. The retry uses the AlternativeCode
                            // from the DuplicateException, and doc.Code changes only when the
                            // retry succeeds.
                            if (openResult != null && openResult._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                //  The Spt already exists, but the exception contains a possibly unique name
                                string newCode = ((DuplicateException)openResult._exception).AlternativeCode;
                                //  Try to add the Spt again, but use the new code
                                openResult = AddSptLab(out newContext, newCode);
                                if (openResult == null)
                                    doc.Code = newCode;
                            }
                        }
                        else if (answer == DuplicateResolutionAnswer.AbortProcess)
                        {
                            //  Case 1.03446
                            //  Cancel the paste operation when the 'Cancel' button is pressed.
                            break;
                        }
                        else if (answer == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // Keep skips only this labor duplicate without a failure, and
                            // further labor entries are still pasted.
                            continue;
                        }
                    }
                    else
                    {
                        //  We have a new doc that we have to add to the collection

                        //  We set a flag to recalcuate the new rate because we just added a new one (which will use the same rates as the currency.  There
                        //  is a small chance that they could have copied from another price list with different rates.
                        openResult = AddSptLab(out newContext, doc.Code);
                        recalcRates = true;
                    }

                    // Any non-null result from Open or Add, or a missing index, counts as a
                    // failure, and one failure rolls back the whole paste.
                    bool failure = openResult != null || newContext == -1;
                    if (!failure)
                    {
                        SptLab_Context openCtxt = GetSptLab(newContext);
                        ContextResult[] result = openCtxt.SetFromView(new SptLabDocView(doc), true);
                        failure = ContextResult.AnyFailed(result);

                        //  At this point, we have successfully set the data from the transfer doc, so we must process the
                        //  recalc rates.  This is so that all the information from the duplicate changes (for which we don't do anything about except
                        //  record them below) is saved to the new Supporting Event, including the rate information.
                        if (!failure && openCtxt.HasRateChanges())
                        {
                            //  But... because we don't want to recalc if we just added a new Supporting Event since we are using the
                            //  rate drata from the currency, we need to set recalcRate based on what we did above when either adding
                            //  a new Supporting Event, or adding a new Supporting Event to replace the current doc
                            if (recalcRates)
                                openCtxt.HandleRateChanges(true, null, false);
                            else if (askedQuestion)
                                openCtxt.HandleRateChanges(true, currModifyRateProgNotify, keepItemRatesAll);
                            else
                                //  No user input is available and no default rate handling has been set, so we just have to fail.
                                failure = true;
                        }
                        Close(ref newContext);
                    }

                    if (failure)
                    {
                        found++;
                        break;
                    }
                } while (containerDoc.SupportingEvents.LaborSupportingEvents.GetNext(tse));
            }

            // Closing the group first makes the undo reverse every labor change from this paste
            // together.
            UndoGroupEnd();
            if (found > 0)
                _undoList.Undo();

            return (found == 0);
        }

        public bool DoAnyItemsUseLabSpt(string spt)
        {
            return _plDocView._pl.DoAnyItemsUseLaborSupportingEvent(spt, _plDocView._pl.GetCompleteItemList());
        }



        //############################################################################
        //     Equipment Supporting Event
        //############################################################################
        
        public ContextResult OpenSptEqu(out int contextIndex, BaseContext.ProgressInfo progInfo, string spt)
        {
            contextIndex = -1;
            ContextResult result = null;
            bool getDoc;

            EquipmentSupportingEventDoc doc;
            // A null code opens the first equipment event. An empty collection gives a null result
            // and contextIndex -1.
            if (spt == null)
                getDoc = PL.PLDoc.SupportingEvents.EquipmentSupportingEvents.GetFirst(out doc);
            else
            {
                getDoc = PL.GetEquipmentSupportingEvent(spt, out doc);
                if (!getDoc)
                    result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, BaseContext.GetDataTypeDisplayText(PLDataType.SptEqu, false) + " '" + spt + "' cannot be found.");
            }
            if (getDoc)
            {
                contextIndex = Add(new SptEqu_Context(PL, new SptEquDocView(doc), _contextPL, _undoList));
                if (contextIndex != -1 && spt == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }
        /// <summary>
        /// Adds an equipment Supporting Event.  This Supporting Event is initiallized with other default values.
        /// Alert: This new Equipment Supporting Event is not officially added to the price list until this context is closed (if closed with save)
        /// </summary>
        /// <param name="contextIndex"></param>
        /// <param name="spt">Key of new the Supporting Event.  BE CAREFUL!!! This is the actual Label of the Supporting Event.</param>
        /// <returns></returns>
        public ContextResult AddSptEqu(out int contextIndex, string spt)
        {
            contextIndex = -1;
            ContextResult result = null;
            EquipmentSupportingEventDoc doc = new EquipmentSupportingEventDoc();
            _undoList.Before(_contextPL.GetDataPath(), null);

            doc.Code = spt;
            SptEquDocView view = new SptEquDocView(doc);

            try
            {
                PL.AddEquipmentSupportingEvent (view.GetDoc<EquipmentSupportingEventDoc>());
                _undoList.After(new SptEquDocView(view, false));
                contextIndex = Add(new SptEqu_Context(PL, view, _contextPL, _undoList));
            }
            catch (DuplicateException exc)
            {
                // This discards the pending Before when the add fails on a duplicate code.
                _undoList.Failed();
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate, RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.SptEqu, false), spt), exc);
            }
            return result;
        }

        public ContextResult DuplicateEquSpt(string spt, out string newSpt)
        {
            ContextResult result = null;
            newSpt = "";
            EquipmentSupportingEventDoc srcDoc;

            if (_plDocView._pl.GetEquipmentSupportingEvent(spt, out srcDoc))
            {
                _undoList.Before(_contextPL.GetDataPath(), null);

                EquipmentSupportingEventDoc pDoc = _plDocView._pl.DuplicateEquipmentSupportingEvent(srcDoc);
                newSpt = pDoc.Code;
                _undoList.After(new SptEquDocView(pDoc));
            }
            else
            {
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, "Cannot duplicate the specified equipment supporting event because it could not be found in the price list", new Exception("Cannot duplicate the specified equipment supporting event because it could not be found in the price list"));
            }
            return result;
        }

        public SptEqu_Context GetSptEqu(int context)
        {
            if (_contexts.ContainsKey(context))
                return (SptEqu_Context)_contexts[context];
            return null;
        }
        /// <summary>
        /// This method will always Delete the equipment supporting event and remove any association with the item.
        /// ** NOTE ** This method changes the Item data whether the price list is saved or not!
        /// </summary>
        /// <param name="notifyFunc"></param>
        /// <param name="sptCodes"></param>
        /// <param name="keepItemUnitPrices"> </param>
        /// <returns></returns>
        public bool DeleteSptEqu(PriceList.SupportingEventModifyProgressNotify notifyFunc, List<string> sptCodes, bool keepItemUnitPrices)
        {
            // The full view is snapshotted because removing equipment events also changes the
            // items that used them.
            PlDocView undoView = new PlDocView(_plDocView, true);
            _undoList.Before(_contextPL.GetDataPath(), undoView);
            _plDocView._pl.RemoveEquipmentSupportingEvents(notifyFunc, sptCodes, keepItemUnitPrices);
            PlDocView redoView = new PlDocView(_plDocView, true);
            _undoList.After(redoView);
            return true;
        }
        public ContextResult CloseSptEqu(int context, PriceList.SupportingEventModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
        {
            // The context index must refer to an open equipment context, or this call throws.
            return GetSptEqu(context).HandleRateChanges(true, notifyFunc, keepItemUnitPrices);
        }

        public bool CopySptEqu(string[] supportingEvents, out TransferContainerDoc containerDoc, bool cut, PriceList.SupportingEventModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
        {
            int found = 0;
            containerDoc = new TransferContainerDoc() {Currency = _plDocView._pl.PLDoc.PLInfo.Currency};
            foreach (string spt in supportingEvents)
            {
                TransferSupportingEventDoc tseDoc = TransferSupportingEventDoc.GetFromPL(_plDocView._pl, "E", spt);
                if (tseDoc == null)
                {
                    // One missing equipment code stops the copy and blocks the cut.
                    found++;
                    break;
                }
                containerDoc.SupportingEvents.EquipmentSupportingEvents.Add(tseDoc);
            }

            if (cut && found == 0)
            {
                UndoGroupBegin();
                if (!DeleteSptEqu(notifyFunc, new List<string>(supportingEvents), keepItemUnitPrices))
                    found++;
                UndoGroupEnd();
                if (found > 0)
                    _undoList.Undo();
            }

            return (found == 0);
        }

        public bool PasteSptEqu(TransferContainerDoc containerDoc, AskPasteQuestionSpt askQuestion)
        {
            int found = 0;

            if (!CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency))
                return false;

            UndoGroupBegin();

            TransferSupportingEventDoc tse = new TransferSupportingEventDoc();
            // A continue inside the loop advances through GetNext to the next equipment entry.
            if (containerDoc.SupportingEvents.EquipmentSupportingEvents.GetFirst(tse))
            {
                bool        askedQuestion = false;
                bool        applyToAll = false;
                bool        keepItemRatesAll = false;
                PriceList.SupportingEventModifyProgressNotify currModifyRateProgNotify = null;

                //  By default, keep the old supporting event (i.e. do not overwrite the old ones).  This is
                //  done so that information isn't lost as a result of user error.
                DuplicateResolutionAnswer answer = DuplicateResolutionAnswer.UseOriginal;

                do
                {
                    bool recalcRates = false;
                    int newContext = -1;
                    ContextResult openResult = null;
                    EquipmentSupportingEventDoc doc = new EquipmentSupportingEventDoc();
                    tse.Fill(doc);

                    EquipmentSupportingEventDoc currentDoc;
                    if (_plDocView._pl.GetEquipmentSupportingEvent(doc.Code, out currentDoc))
                    {
                        //  We have a duplicate
                        //  Did the duplicate actually change anything in the existing doc (if it didn't, no point of doing anything)
                        if (!doc.IsDifferent(currentDoc))
                            //  The duplicate is actually identical to the current rate, so skip to next duplicate
                            continue;

                        if (!applyToAll && askQuestion != null)
                        {
                            answer = askQuestion(doc, out applyToAll, out keepItemRatesAll, out currModifyRateProgNotify);
                            askedQuestion = true;
                        }

                        if (answer == DuplicateResolutionAnswer.Replace)
                        {
                            //  We are told to open the current supporting event with this spt.  It will be populated with the duplicate
                            openResult = OpenSptEqu(out newContext, null, doc.Code);
                        }
                        else if (answer == DuplicateResolutionAnswer.Clone)
                        {
                            //  We are told to rename and paste as a new Spt.  Try a duplicate and if that fails, then
                            //  find a unique name
                            openResult = AddSptEqu(out newContext, doc.Code);
                            // The retry uses the AlternativeCode supplied by the DuplicateException.
                            // doc.Code is adopted only if that retry succeeds.
                            if (openResult != null && openResult._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                //  The Spt already exists, but the exception contains a possibly unique name
                                string newCode = ((DuplicateException)openResult._exception).AlternativeCode;
                                //  Try to add the Spt again, but use the new code
                                openResult = AddSptEqu(out newContext, newCode);
                                if (openResult == null)
                                    doc.Code = newCode;
                            }
                        }
                        else if (answer == DuplicateResolutionAnswer.AbortProcess)
                        {
                            //  Case 1.03446
                            //  Cancel the paste operation when the 'Cancel' button is pressed.
                            break;
                        }
                        else if (answer == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // Keep skips only this entry without counting a failure, and the
                            // paste goes on with the next one.
                            continue;
                        }
                    }
                    else
                    {
                        //  We have a new doc that we have to add to the collection

                        //  We set a flag to recalcuate the new rate because we just added a new one (which will use the same rates as the currency.  There
                        //  is a small chance that they could have copied from another price list with different rates.
                        openResult = AddSptEqu(out newContext, doc.Code);
                        recalcRates = true;
                    }

                    // Open and Add return null on success. Anything else, or an index of -1,
                    // aborts the paste and triggers the undo.
                    bool failure = openResult != null || newContext == -1;
                    if (!failure)
                    {
                        SptEqu_Context openCtxt = GetSptEqu(newContext);
                        ContextResult[] result = openCtxt.SetFromView(new SptEquDocView(doc), true);
                        failure = ContextResult.AnyFailed(result);

                        //  At this point, we have successfully set the data from the transfer doc, so we must process the
                        //  recalc rates.  This is so that all the information from the duplicate changes (for which we don't do anything about except
                        //  record them below) is saved to the new Supporting Event, including the rate information.
                        if (!failure && openCtxt.HasRateChanges())
                        {
                            //  But... because we don't want to recalc if we just added a new Supporting Event since we are using the
                            //  rate drata from the currency, we need to set recalcRate based on what we did above when either adding
                            //  a new Supporting Event, or adding a new Supporting Event to replace the current doc
                            if (recalcRates)
                                openCtxt.HandleRateChanges(true, null, false);
                            else if (askedQuestion)
                                openCtxt.HandleRateChanges(true, currModifyRateProgNotify, keepItemRatesAll);
                            else
                                //  No user input is available and no default rate handling has been set, so we just have to fail.
                                failure = true;
                        }
                        Close(ref newContext);
                    }

                    if (failure)
                    {
                        found++;
                        break;
                    }
                } while (containerDoc.SupportingEvents.EquipmentSupportingEvents.GetNext(tse));
            }

            // The undo group must end before Undo so the rollback covers the whole equipment
            // paste.
            UndoGroupEnd();
            if (found > 0)
                _undoList.Undo();

            return (found == 0);
        }

        public bool DoAnyItemsUseEquSpt(string spt)
        {
            return _plDocView._pl.DoAnyItemsUseEquipmentSupportingEvent(spt, _plDocView._pl.GetCompleteItemList());
        }

        [CanBeNull]
        private ContextResult OpenFilteredItm(out int contextIndex, Itm_Filter filter)
        {
            contextIndex = -1;
            ContextResult result = null;

            string itemCategory;
            string itemSelector;
            FilterResult filterResult = filter.GetFirst(out itemCategory, out itemSelector);
            // A filter error is reported as UnknownError and no context is opened.
            if (filterResult._error)
            {
                result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.UnknownError, "Unknown error encountered while trying to get first Item in list");
            }
            else
            {
                // When more items remain to be scanned, an Info MoreExist result is set. It is
                // replaced if creating the item context reports a result of its own.
                if (filterResult._more)
                    result = new ContextResult(ContextResult.Severity.Info, ContextResult.ErrorNumber.MoreExist, "No matching Items found during this iteration");
                
                ItemDoc itemDoc;
                // A match the price list cannot resolve leaves contextIndex at -1 with no error
                // result, so callers must check the index.
                if (filterResult._found && PL.GetItem(itemCategory, itemSelector, out itemDoc) == true)
                {
                    ContextResult cr;
                    contextIndex = Add(GetItmContext(PL, _contextPL, _undoList, itemDoc, out cr));
                    if (cr != null) result = cr;
                    // The filter is stored on the item context so that OpenNextItm can continue
                    // the same iteration from it.
                    if (contextIndex != -1)
                        GetItm(contextIndex).SetFilter(filter);
                }
            }
            return result;
        }
        public ContextResult OpenAllItm(out int contextIndex, BaseContext.ProgressInfo progInfo, BaseContext.ProgressInfo progInfo2, out Itm_Filter filter)
        {
            // The filter is returned to the caller, who must pass it back to OpenNextItm to step
            // through the remaining items.
            filter = new Itm_Filter(PL, Itm_Filter.Type.None, null, progInfo, progInfo2);
            return OpenFilteredItm(out contextIndex, filter);
        }
        public ContextResult OpenCatItm(out int contextIndex, BaseContext.ProgressInfo progInfo, BaseContext.ProgressInfo progInfo2, out Itm_Filter filter, string cat)
        {
            filter = new Itm_Filter(PL, Itm_Filter.Type.Category, cat, progInfo, progInfo2);
            return OpenFilteredItm(out contextIndex, filter);
        }

        public ContextResult OpenNextItm(ref int contextIndex, Itm_Filter filter)
        {
            ContextResult result;
            // An index of -1 restarts from the filter's first match instead of stepping from an
            // open context.
            if (contextIndex == -1)
                result = OpenFilteredItm(out contextIndex, filter);
            else
            {
                // The next context is fetched before the current one is closed, because GetNext
                // needs the current index to find its sibling.
                BaseContext prevContext = GetNext(contextIndex, out result, filter._progInfo);
                ContextResult closeResult = Close(ref contextIndex);
                // If closing fails, the fetched context is dropped and the close result is
                // returned. Add is then given null.
                if (closeResult != null)
                {
                    result = closeResult;
                    prevContext = null;
                }
                contextIndex = Add(prevContext);
            }
            return result;
        }
        /// <summary>
        /// Open a context for an ItemAct using data from an itemActivity doc.  Used for drilling down into results in the Items window
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private int GetItmActContext(ItemActivityDoc doc, out ContextResult result)
        {
            result = null;
            int contextIndex = -1;
            ItemDoc itmDoc;
            // When the activity document has no item, no context is opened and -1 is returned with
            // a null result.
            if (doc.GetItem(out itmDoc))
                result = OpenItmAct(out contextIndex, null, itmDoc.Category, itmDoc.Selector, doc.Act);
            return contextIndex;
        }
    }
}
