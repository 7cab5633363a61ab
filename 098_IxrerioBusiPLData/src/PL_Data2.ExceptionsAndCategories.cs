/*
 * Opens, adds, duplicates, copies and pastes several kinds of price-list entries: sales tax item
 * lists, exceptions lists, exception item lists, sales taxes, categories and material components.
 * Each open entry is wrapped in a document view and a context, registered in _contexts and
 * addressed by an integer index. Open and Add methods find or create the document in PL.PLDoc and
 * return a ContextResult that is null on success. Get methods cast a context back from its index,
 * and Close takes the index by ref. Copy methods fill a TransferContainerDoc, and Paste methods
 * walk one, resolving name clashes through a caller-supplied function, with edits recorded in
 * _undoList so a failed batch can be rolled back.
 */
using Ixrerio.Data.PLDoc;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using SalesTaxDoc = Ixrerio.Data.PLDoc.SalesTaxDoc;

namespace Ixrerio.Busi.PLData
{
    public partial class PL_Data2
    {
        #region Sales Tax Item Lists

        /// <summary>
        /// Builds a new TransferContainerDoc from the named sales tax item lists and, when cut is
        /// true, deletes each list after it is copied. A name that fails does not stop the loop, so
        /// the container can hold fewer lists than were asked for. Returns true only when every
        /// name was opened, copied and, for a cut, deleted.
        /// </summary>
        public bool CopyTaxList(string[] sTaxItemLists, out TransferContainerDoc containerDoc, bool cut)
        {
            // A cut deletes entries, so the deletes are wrapped in one undo group that the
            // partial-failure rollback below can reverse as a unit.
            if (cut)
            {
                UndoGroupBegin();
            }

            int numFailed = 0;
            int totalToCopy = 0;
            containerDoc = new TransferContainerDoc();
            foreach (string sTaxItemList in sTaxItemLists)
            {
                totalToCopy++;
                bool copiedSTaxItemList = false;
                int index;
                // Opening reports trouble in two ways, a non-null result or index -1 when no
                // context was added; either one counts this name as failed, and the container is
                // left untouched for it.
                if (OpenSTaxItemList(out index, null, sTaxItemList) != null || index == -1)
                {
                    // Despite its name, this flag marks the name as failed and feeds numFailed
                    // below.
                    copiedSTaxItemList = true;
                }
                else
                {
                    STaxItemList_Context STaxItemListContext =
                        GetSTaxItemList(index);
                    SalesTaxItemListDoc STaxItemListDoc =
                        ((STaxItemListDocView)STaxItemListContext.GetView())._doc;

                    // The list is added to the container by name from PL before any delete, so it
                    // stays in the container even if the delete below then fails.
                    containerDoc.SalesTaxItemLists.AddFromPL(PL, (STaxItemListDoc.Name));

                    // A delete that returns false counts as a failure, but the context is still
                    // closed on the next line.
                    if (cut && !STaxItemListContext.DeleteCurrent())
                    {
                        copiedSTaxItemList = true;
                    }
                    // Each context opened in this pass is closed before the next name is handled;
                    // Close takes the index by ref.
                    Close(ref index);
                }
                if (copiedSTaxItemList)
                {
                    numFailed++;
                }
            }

            if (cut)
            {
                UndoGroupEnd();
            }
            // Rolls back only on partial failure. For example, with 3 names and 1 failure, 3 > 1
            // and 1 > 0, so Undo runs. With 3 names and 3 failures the test is false and no Undo
            // is made. With no failures numFailed > 0 is false.
            if (totalToCopy > numFailed && numFailed > 0)
            {
                _undoList.Undo();
            }
            // True only when no name failed; an empty name array gives true with an empty
            // container.
            return numFailed == 0;
        }

        /// <summary>
        /// Pastes every sales tax item list in the container into the price list inside one undo
        /// group. A name clash is settled by the caller's function, or by the answer it last gave
        /// with applyToAll set. The first item that fails stops the paste and the whole group is
        /// undone, so the paste is all or nothing. Returns true when no item failed.
        /// </summary>
        public bool PasteTaxList(TransferContainerDoc containerDoc, ConflictResolutionFunc conflictResolutionFunction)
        {
            int numFailed = 0;


            // Every add, replace and field copy below lands in this one group, so the single Undo
            // at the end reverses all of them.
            UndoGroupBegin();

            SalesTaxItemListDoc taxItemListDoc;
            // An empty container skips the loop; the empty group is still opened and closed, and
            // true is returned.
            if (containerDoc.SalesTaxItemLists.GetFirst(out taxItemListDoc))
            {
                // These two values live across iterations, so an answer given with applyToAll set
                // is reused for every later clash without asking again.
                bool applyToAll = false;
                // AbortProcess is the answer used when no conflict function is given, so each
                // clash is then skipped through the AbortProcess case below.
                DuplicateResolutionAnswer duplicateResolutionAnswer =
                    DuplicateResolutionAnswer.AbortProcess;
                do
                {
                    int newSTaxItemListIndex = -1;
                    ContextResult result = null;

                    SalesTaxItemListDoc dupeCheckTaxItemListDoc;
                    // Looks for an existing list of the same name in the target price list; a hit
                    // means this item clashes.
                    if (_plDocView._pl.PLDoc.Jurisdictions.SalesTaxItemLists.Get(taxItemListDoc.Name,
                        out dupeCheckTaxItemListDoc))
                    {
                        // An existing list equal to the pasted one needs no work; continue in a
                        // do-while jumps to the GetNext test, so the loop moves to the next item.
                        if (taxItemListDoc.Equals(dupeCheckTaxItemListDoc))
                        {
                            continue;
                        }

                        // The function is asked only while applyToAll is false; once it sets
                        // applyToAll, its answer is kept for the rest of the paste.
                        if (!applyToAll && (conflictResolutionFunction != null))
                        {
                            duplicateResolutionAnswer =
                                conflictResolutionFunction(
                                    BaseContext.GetDataTypeDisplayText(PLDataType.STaxItemList, false),
                                    taxItemListDoc.Name,
                                    out applyToAll);
                        }

                        switch (duplicateResolutionAnswer)
                        {
                            case DuplicateResolutionAnswer.UseOriginal:
                                {
                                    break;
                                }
                            // Replace opens the existing list, and SetFromDoc below then
                            // overwrites its contents with the pasted one.
                            case DuplicateResolutionAnswer.Replace:
                                {
                                    result = OpenSTaxItemList(out newSTaxItemListIndex, null, taxItemListDoc.Name);
                                    break;
                                }
                            case DuplicateResolutionAnswer.Clone:
                                {
                                    // KeepBoth first tries the original name. If that name is
                                    // taken, the DuplicateException carries a free name, AlternativeCode,
                                    // which is used for a second try.
                                    result = AddSTaxItemList(out newSTaxItemListIndex, taxItemListDoc.Name);
                                    // A Duplicate result is the expected outcome here, since the
                                    // name was just found in the price list; its exception
                                    // supplies the name for the retry.
                                    if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                                    {
                                        string newCode =
                                            ((DuplicateException)result._exception).AlternativeCode;

                                        result = AddSTaxItemList(out newSTaxItemListIndex, newCode);
                                        if (result == null)
                                        {
                                            // After the retry succeeds, the pasted doc is renamed
                                            // to newCode, so it carries the name the new entry was
                                            // added under when its fields are copied below.
                                            PL.SetSalesTaxItemListName(taxItemListDoc, newCode);
                                        }
                                    }
                                    break;
                                }
                            // Without applyToAll, AbortProcess skips only this item. With
                            // applyToAll it leaves the switch with index -1, which counts as a
                            // failure, ends the loop and undoes the whole paste.
                            case DuplicateResolutionAnswer.AbortProcess:
                                {
                                    if (!applyToAll)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // No clash: a new list is added under the pasted name.
                        result = AddSTaxItemList(out newSTaxItemListIndex, taxItemListDoc.Name);
                    }

                    // An item fails when its add or open returned a result, or when no context
                    // index came back.
                    bool failed = (result != null) || (newSTaxItemListIndex == -1);
                    if (!failed)
                    {
                        STaxItemList_Context newSTaxItemListContext = GetSTaxItemList(newSTaxItemListIndex);
                        // SetFromDoc copies the pasted doc into the open list and returns one
                        // result per step; any failed result marks the item as failed.
                        ContextResult[] results = newSTaxItemListContext.SetFromDoc(new STaxItemListDocView(taxItemListDoc));
                        failed = ContextResult.AnyFailed(results);

                        // The context is closed whether the copy worked or not, before the failure
                        // check.
                        Close(ref newSTaxItemListIndex);
                    }
                    if (failed)
                    {
                        numFailed++;
                        // Break leaves the do-while at the first failure, so later items are not
                        // tried.
                        break;
                    }
                } while (containerDoc.SalesTaxItemLists.GetNext(ref taxItemListDoc));
            }



            // Closes the group opened at the start; with any failure the whole group is undone.
            // For example, if the 3rd of 5 lists fails, the first 2 are removed again.
            UndoGroupEnd();
            if (numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        #endregion

        #region Taxable Defaults

        /// <summary>
        /// Builds an Exception_Context for the named exceptions list, or for the first list when
        /// name is null. Returns null when none is found. A missing name also sets a NotFound
        /// result, but a null name on an empty list leaves result null.
        /// </summary>
        private Exception_Context GetExceptionsContext(
            string name,
            out ContextResult result)
        {

            result = null;

            ExceptionDocView view = null;
            // A null name means open the first list; an empty list leaves view null without an
            // error result.
            if (name == null)
            {
                ExceptionsDoc doc;
                if (PL.PLDoc.Jurisdictions.ExceptionsList.GetFirst(out doc))
                {
                    view = new ExceptionDocView(doc);
                }
            }
            else
            {
                ExceptionsDoc doc;
                if (PL.PLDoc.Jurisdictions.ExceptionsList.Get(name, out doc))
                {
                    view = new ExceptionDocView(doc);
                }
                else
                {
                    // Only a named lookup that misses produces an error; the message uses the
                    // display text for TaxableDefaults.
                    result = new ContextResult(
                        ContextResult.Severity.Error,
                        ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.TaxableDefaults, false) + " '" + name + "' cannot be found.",
                        null);
                }
            }

            // The context is given PL, the view, the price list context and the shared undo list,
            // so its edits record into the same undo history.
            if (view != null)
            {
                return new Exception_Context(PL, view, _contextPL, _undoList);
            }

            return null;
        }

        /// <summary>
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        ///
        /// <param name="name">Specify name of exceptions list to open 
        /// (or <b>null</b> for the first one).</param>
        public ContextResult OpenExceptions(
            out int contextIndex,
            BaseContext.ProgressInfo progInfo,
            string name)
        {
            ContextResult result;
            // The result from the lookup is returned unchanged; a null context is still passed to
            // Add, and callers treat index -1 as no context opened.
            Exception_Context context = GetExceptionsContext(name, out result);
            contextIndex = Add(context);

            // Progress is reported only when opening the first list: position 0 out of the number
            // of sibling lists.
            if ((contextIndex != -1) && (name == null)
                && (progInfo != null))
            {
                progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }

            return result;
        }

        /// <summary>
        /// Adds an empty exceptions list with the given name and opens a context for it. On a
        /// duplicate name, contextIndex stays -1 and a Duplicate result carries the exception,
        /// whose AlternativeCode is used by the paste.
        /// </summary>
        public ContextResult AddExceptions(out int contextIndex,
                                                  string name)
        {
            // Stays -1 unless the add succeeds, which is what the paste methods check.
            contextIndex = -1;
            ContextResult result = null;

            ExceptionsDoc exceptionsDoc = new ExceptionsDoc();

            // Before records the price-list data path; each path below ends the step with either
            // After or Failed.
            _undoList.Before(_contextPL.GetDataPath(), null);


            exceptionsDoc.Name = name;
            ExceptionDocView exceptionsDocView = new ExceptionDocView(exceptionsDoc);
            try
            {
                // Adding to ExceptionsList raises DuplicateException when the name is taken, which
                // skips the After step and the context creation.
                PL.PLDoc.Jurisdictions.ExceptionsList.Add(exceptionsDocView._doc);
                // After receives a new view built from the added one, with false passed to its
                // constructor.
                _undoList.After(new ExceptionDocView(exceptionsDocView, false));

                contextIndex = Add(new Exception_Context(PL, exceptionsDocView, _contextPL, _undoList));
            }
            catch (Ixrerio.Data.PLDoc.DuplicateException exception)
            {
                // Failed closes the undo step opened by Before, so a rejected add leaves no undo
                // entry.
                _undoList.Failed();
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.TaxableDefaults, false), name), exception);
            }


            return result;
        }

        /// <summary>
        /// Makes a copy of the named exceptions list through the price list and returns it in
        /// newTD. The result is null on success, with the copy recorded in one undo step. A missing
        /// name leaves newTD null and returns a NotFound result.
        /// </summary>
        public ContextResult DuplicateExceptions(string name,
                                                       out ExceptionsDoc newTD)
        {
            ContextResult result = null;
            newTD = null;

            ExceptionsDoc doc;
            if (_plDocView._pl.PLDoc.Jurisdictions.ExceptionsList.Get(name, out doc))
            {
                _undoList.Before(_contextPL.GetDataPath(), null);

                ExceptionDocView docView = new ExceptionDocView(doc);

                // The copy itself is made by the price list object; the undo step is recorded
                // around it from the price-list data path.
                newTD = _plDocView._pl.DuplicateExceptions(docView._doc);

                _undoList.After(new ExceptionDocView(newTD));
            }
            else
            {
                result = new ContextResult(
                       ContextResult.Severity.Error,
                       ContextResult.ErrorNumber.NotFound,
                       "Cannot duplicate the specified sales tax item list because it could not be " +
                         "found in the price list", new System.Exception("Cannot duplicate the specified sales tax item list " +
                         "because it could not be found in the price list"));
            }

            return result;
        }

        /// <summary>
        /// Returns null for an index not in _contexts. An index that belongs to another context
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public Exception_Context GetExceptions(int context)
        {
            if (_contexts.ContainsKey(context))
            {
                return (Exception_Context)_contexts[context];
            }
            return null;
        }

        /// <summary>
        /// Same copy-and-optional-cut flow as CopyTaxList, for exceptions lists: a failed name is
        /// counted but the loop goes on, and a partial failure undoes the cut group.
        /// </summary>
        public bool CopyExceptions(string[] sTaxableDefaults, out TransferContainerDoc containerDoc, bool cut)
        {
            if (cut)
            {
                UndoGroupBegin();
            }

            int numFailed = 0;
            int totalToCopy = 0;
            containerDoc = new TransferContainerDoc();
            foreach (string sTaxableDefaultList in sTaxableDefaults)
            {
                totalToCopy++;
                bool copiedTaxableDefault = false;
                int index;
                // Either a non-null result or index -1 counts this name as failed.
                if (OpenExceptions(out index, null, sTaxableDefaultList) != null || index == -1)
                {
                    copiedTaxableDefault = true;
                }
                else
                {
                    Exception_Context taxableDefaultContext =
                        GetExceptions(index);
                    ExceptionsDoc ExceptionsDocView =
                        ((ExceptionDocView)taxableDefaultContext.GetView())._doc;

                    // The list is added to the container by name from PL; it stays there even if
                    // the delete below then fails.
                    containerDoc.ExceptionsList.AddFromPL(PL, (ExceptionsDocView.Name));

                    if (cut && !taxableDefaultContext.DeleteCurrent())
                    {
                        copiedTaxableDefault = true;
                    }
                    Close(ref index);
                }
                if (copiedTaxableDefault)
                {
                    numFailed++;
                }
            }

            if (cut)
            {
                UndoGroupEnd();
            }
            // For example, 4 names with 2 failures give 4 > 2 and 2 > 0, so Undo runs; 2 names
            // with 2 failures run no Undo.
            if (totalToCopy > numFailed && numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        /// <summary>
        /// Same all-or-nothing paste as PasteTaxList, for exceptions lists: clashes are settled by
        /// the conflict function, and the first failure stops the loop and undoes the whole group.
        /// </summary>
        public bool PasteExceptions(TransferContainerDoc containerDoc, ConflictResolutionFunc conflictResolutionFunction)
        {
            int numFailed = 0;


            UndoGroupBegin();

            ExceptionsDoc exceptionsDoc;
            if (containerDoc.ExceptionsList.GetFirst(out exceptionsDoc))
            {
                bool applyToAll = false;
                DuplicateResolutionAnswer duplicateResolutionAnswer =
                    DuplicateResolutionAnswer.AbortProcess;
                do
                {
                    int newSTaxItemListIndex = -1;
                    ContextResult result = null;

                    ExceptionsDoc dupeCheckExceptionsDoc;
                    // The clash check looks up the pasted name in the target price list's
                    // exceptions lists.
                    if (_plDocView._pl.PLDoc.Jurisdictions.ExceptionsList.Get(exceptionsDoc.Name,
                        out dupeCheckExceptionsDoc))
                    {
                        // An equal existing list is skipped; continue goes to the GetNext test.
                        if (exceptionsDoc.Equals(dupeCheckExceptionsDoc))
                        {
                            continue;
                        }

                        // The conflict function is asked only until it sets applyToAll; after that
                        // its last answer is reused.
                        if (!applyToAll && (conflictResolutionFunction != null))
                        {
                            duplicateResolutionAnswer =
                                conflictResolutionFunction(
                                    BaseContext.GetDataTypeDisplayText(PLDataType.TaxableDefaults, false),
                                    exceptionsDoc.Name,
                                    out applyToAll);
                        }

                        switch (duplicateResolutionAnswer)
                        {
                            case DuplicateResolutionAnswer.UseOriginal:
                                {
                                    break;
                                }
                            case DuplicateResolutionAnswer.Replace:
                                {
                                    // Replace opens the existing list so SetFromDoc below can
                                    // overwrite it.
                                    result = OpenExceptions(out newSTaxItemListIndex, null, exceptionsDoc.Name);
                                    break;
                                }
                            case DuplicateResolutionAnswer.Clone:
                                {
                                    // The first add under the clashing name is expected to fail as
                                    // Duplicate; its exception's AlternativeCode is used for the
                                    // second try.
                                    result = AddExceptions(out newSTaxItemListIndex, exceptionsDoc.Name);
                                    if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                                    {
                                        string newCode =
                                            ((DuplicateException)result._exception).AlternativeCode;

                                        result = AddExceptions(out newSTaxItemListIndex, newCode);
                                        if (result == null)
                                        {
                                            // After a successful retry the pasted doc takes
                                            // newCode, so it carries the name the new entry was
                                            // added under.
                                            PL.SetExceptionsName(exceptionsDoc, newCode);
                                        }
                                    }
                                    break;
                                }
                            // Without applyToAll, only this item is skipped; with it, index -1
                            // turns into a failure that ends the paste and undoes it.
                            case DuplicateResolutionAnswer.AbortProcess:
                                {
                                    if (!applyToAll)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        result = AddExceptions(out newSTaxItemListIndex, exceptionsDoc.Name);
                    }

                    // Failure means an error result or no context index.
                    bool failed = (result != null) || (newSTaxItemListIndex == -1);
                    if (!failed)
                    {
                        Exception_Context newSTaxItemListContext = GetExceptions(newSTaxItemListIndex);
                        // Any failed step of SetFromDoc fails the item; the context is closed on
                        // the next line either way.
                        ContextResult[] results = newSTaxItemListContext.SetFromDoc(new ExceptionDocView(exceptionsDoc));
                        failed = ContextResult.AnyFailed(results);

                        Close(ref newSTaxItemListIndex);
                    }
                    if (failed)
                    {
                        numFailed++;
                        break;
                    }
                } while (containerDoc.ExceptionsList.GetNext(ref exceptionsDoc));
            }



            // Any failure undoes everything pasted in this call, not just the failing item.
            UndoGroupEnd();
            if (numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        #endregion

        #region Exceptions

        /// <summary>
        /// Builds an ExceptionItem_Context for the named exception item list, or for the first one
        /// when name is null. Returns null when none is found. Only a named miss also sets a
        /// NotFound result.
        /// </summary>
        private ExceptionItem_Context GetExceptionItemContext(
           string name,
           out ContextResult result)
        {

            result = null;

            ExceptionItemDocView view = null;
            // With a null name an empty list gives a null view and a null result.
            if (name == null)
            {
                ExceptionItemsDoc doc;
                if (PL.PLDoc.Jurisdictions.ExceptionItemsList.GetFirst(out doc))
                {
                    view = new ExceptionItemDocView(doc);
                }
            }
            else
            {
                ExceptionItemsDoc doc;
                if (PL.PLDoc.Jurisdictions.ExceptionItemsList.Get(name, out doc))
                {
                    view = new ExceptionItemDocView(doc);
                }
                else
                {
                    // The NotFound message uses the display text for PLDataType.Exception.
                    result = new ContextResult(
                        ContextResult.Severity.Error,
                        ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.Exception, false) + " '" + name + "' cannot be found.",
                        null);
                }
            }

            if (view != null)
            {
                return new ExceptionItem_Context(PL, view, _contextPL, _undoList);
            }

            return null;
        }

        /// <summary>
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        ///
        /// <param name="name">Specify name of exception item list to open 
        /// (or <b>null</b> for the first one).</param>
        public ContextResult OpenExceptionItem(
            out int contextIndex,
            BaseContext.ProgressInfo progInfo,
            string name)
        {
            ContextResult result;
            // The lookup result is returned as is; a null context is still handed to Add, and
            // callers read index -1 as no context.
            ExceptionItem_Context context = GetExceptionItemContext(name, out result);
            contextIndex = Add(context);

            // Progress is only reported for the first-entry open: position 0 of the sibling count.
            if ((contextIndex != -1) && (name == null)
                && (progInfo != null))
            {
                progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }

            return result;
        }

        /// <summary>
        /// Adds an empty exception item list with the given name and opens a context for it. On a
        /// duplicate name, contextIndex stays -1 and a Duplicate result carries the
        /// DuplicateException whose AlternativeCode the paste reuses.
        /// </summary>
        public ContextResult AddExceptionItem(out int contextIndex,
                                                  string name)
        {
            contextIndex = -1;
            ContextResult result = null;

            ExceptionItemsDoc exceptionItemsDoc = new ExceptionItemsDoc();

            // Before is paired with After on success or with Failed on a duplicate, so each call
            // leaves one closed undo step.
            _undoList.Before(_contextPL.GetDataPath(), null);


            exceptionItemsDoc.Name = name;
            ExceptionItemDocView exceptionItemsDocView = new ExceptionItemDocView(exceptionItemsDoc);
            try
            {
                // This view exposes its doc through ItemDoc rather than _doc; a taken name throws
                // DuplicateException here.
                PL.PLDoc.Jurisdictions.ExceptionItemsList.Add(exceptionItemsDocView.ItemDoc);
                _undoList.After(new ExceptionItemDocView(exceptionItemsDocView, false));

                contextIndex = Add(new ExceptionItem_Context(PL, exceptionItemsDocView, _contextPL, _undoList));
            }
            catch (Ixrerio.Data.PLDoc.DuplicateException exception)
            {
                // Failed ends the undo step begun above so the rejected add leaves nothing to
                // undo.
                _undoList.Failed();
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.Exception, false), name), exception);
            }


            return result;
        }

        /// <summary>
        /// Copies the named exception item list through the price list and returns the copy in
        /// newTD, with one undo step around it. A missing name gives a NotFound result and a null
        /// newTD.
        /// </summary>
        public ContextResult DuplicateExceptionItem(string name,
                                                       out ExceptionItemsDoc newTD)
        {
            ContextResult result = null;
            newTD = null;

            ExceptionItemsDoc doc;
            if (_plDocView._pl.PLDoc.Jurisdictions.ExceptionItemsList.Get(name, out doc))
            {
                _undoList.Before(_contextPL.GetDataPath(), null);

                ExceptionItemDocView docView = new ExceptionItemDocView(doc);

                // DuplicateExceptionItems on the price list makes the copy; the undo step brackets
                // it from the price-list data path.
                newTD = _plDocView._pl.DuplicateExceptionItems(docView.ItemDoc);

                _undoList.After(new ExceptionItemDocView(newTD));
            }
            else
            {
                result = new ContextResult(
                       ContextResult.Severity.Error,
                       ContextResult.ErrorNumber.NotFound,
                       "Cannot duplicate the specified sales tax item list because it could not be " +
                         "found in the price list", new System.Exception("Cannot duplicate the specified sales tax item list " +
                         "because it could not be found in the price list"));
            }

            return result;
        }

        /// <summary>
        /// Returns null for an unknown index; an index of another context type makes the cast
        /// throw.
        /// </summary>
        public ExceptionItem_Context GetExceptionItem(int context)
        {
            if (_contexts.ContainsKey(context))
            {
                return (ExceptionItem_Context)_contexts[context];
            }
            return null;
        }

        /// <summary>
        /// Same copy-and-optional-cut flow as CopyTaxList, for exception item lists.
        /// </summary>
        public bool CopyExceptionItem(string[] sException, out TransferContainerDoc containerDoc, bool cut)
        {
            if (cut)
            {
                UndoGroupBegin();
            }

            int numFailed = 0;
            int totalToCopy = 0;
            containerDoc = new TransferContainerDoc();
            foreach (string sExceptionItem in sException)
            {
                totalToCopy++;
                bool copiedExceptionItem = false;
                int index;
                if (OpenExceptionItem(out index, null, sExceptionItem) != null || index == -1)
                {
                    copiedExceptionItem = true;
                }
                else
                {
                    ExceptionItem_Context ExceptionItemContext =
                        GetExceptionItem(index);
                    // The doc comes from the view's ItemDoc; only its name is used, to add the
                    // list from PL to the container.
                    ExceptionItemsDoc exceptionItemDoc =
                        ((ExceptionItemDocView)ExceptionItemContext.GetView()).ItemDoc;

                    containerDoc.ExceptionItemsLists.AddFromPL(PL, (exceptionItemDoc.Name));

                    if (cut && !ExceptionItemContext.DeleteCurrent())
                    {
                        copiedExceptionItem = true;
                    }
                    Close(ref index);
                }
                if (copiedExceptionItem)
                {
                    numFailed++;
                }
            }

            if (cut)
            {
                UndoGroupEnd();
            }
            // Only a partial failure undoes the cut group; for example, 5 names with 1 failure
            // give 5 > 1 and 1 > 0.
            if (totalToCopy > numFailed && numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        /// <summary>
        /// Same all-or-nothing paste as PasteTaxList, for exception item lists: the first failing
        /// item stops the loop and the whole undo group is reversed.
        /// </summary>
        public bool PasteExceptionItem(TransferContainerDoc containerDoc, ConflictResolutionFunc conflictResolutionFunction)
        {
            int numFailed = 0;

            UndoGroupBegin();

            ExceptionItemsDoc exceptionItemsDoc;
            if (containerDoc.ExceptionItemsLists.GetFirst(out exceptionItemsDoc))
            {
                bool applyToAll = false;
                DuplicateResolutionAnswer duplicateResolutionAnswer =
                    DuplicateResolutionAnswer.AbortProcess;
                do
                {
                    int newSTaxItemListIndex = -1;
                    ContextResult result = null;

                    ExceptionItemsDoc dupeCheckExceptionItemsDoc;
                    if (_plDocView._pl.PLDoc.Jurisdictions.ExceptionItemsList.Get(exceptionItemsDoc.Name,
                        out dupeCheckExceptionItemsDoc))
                    {
                        // An existing list that Equals the pasted one is skipped; continue moves
                        // on through GetNext.
                        if (exceptionItemsDoc.Equals(dupeCheckExceptionItemsDoc))
                        {
                            continue;
                        }

                        // The stored answer is reused once applyToAll has been set by the conflict
                        // function.
                        if (!applyToAll && (conflictResolutionFunction != null))
                        {
                            duplicateResolutionAnswer =
                                conflictResolutionFunction(
                                    BaseContext.GetDataTypeDisplayText(PLDataType.Exception, false),
                                    exceptionItemsDoc.Name,
                                    out applyToAll);
                        }

                        switch (duplicateResolutionAnswer)
                        {
                            case DuplicateResolutionAnswer.UseOriginal:
                                {
                                    break;
                                }
                            case DuplicateResolutionAnswer.Replace:
                                {
                                    result = OpenExceptionItem(out newSTaxItemListIndex, null, exceptionItemsDoc.Name);
                                    break;
                                }
                            case DuplicateResolutionAnswer.Clone:
                                {
                                    // The first add under the clashing name is expected to fail as
                                    // Duplicate, and its AlternativeCode drives the retry.
                                    result = AddExceptionItem(out newSTaxItemListIndex, exceptionItemsDoc.Name);
                                    if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                                    {
                                        string newCode =
                                            ((DuplicateException)result._exception).AlternativeCode;

                                        result = AddExceptionItem(out newSTaxItemListIndex, newCode);
                                        if (result == null)
                                        {
                                            // The pasted doc is renamed to newCode only after the
                                            // retry succeeded.
                                            PL.SetExceptionItemsName(exceptionItemsDoc, newCode);
                                        }
                                    }
                                    break;
                                }
                            // Without applyToAll this skips the item; with it, the index stays -1,
                            // which fails the item and undoes the paste.
                            case DuplicateResolutionAnswer.AbortProcess:
                                {
                                    if (!applyToAll)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        result = AddExceptionItem(out newSTaxItemListIndex, exceptionItemsDoc.Name);
                    }

                    // An error result or a missing context index counts the item as failed.
                    bool failed = (result != null) || (newSTaxItemListIndex == -1);
                    if (!failed)
                    {
                        ExceptionItem_Context newSTaxItemListContext = GetExceptionItem(newSTaxItemListIndex);
                        // SetFromDoc writes the pasted contents into the new or replaced list; any
                        // failed step fails the item.
                        ContextResult[] results = newSTaxItemListContext.SetFromDoc(new ExceptionItemDocView(exceptionItemsDoc));
                        failed = ContextResult.AnyFailed(results);

                        Close(ref newSTaxItemListIndex);
                    }
                    if (failed)
                    {
                        numFailed++;
                        break;
                    }
                } while (containerDoc.ExceptionItemsLists.GetNext(ref exceptionItemsDoc));
            }


            // Any failure undoes the whole group, so no part of the paste is kept.
            UndoGroupEnd();
            if (numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        #endregion

        #region Sales Tax

        /// <summary>
        /// Opens sales tax context for given data.<br/>
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        /// 
        /// <param name="juris">Specify name of juris to open.</param>
        /// <param name="type">Specify name of sales tax to open
        /// (or <b>null</b> for the first sales tax).</param>
        public ContextResult OpenSTax(out int contextIndex,
                                            BaseContext.ProgressInfo progInfo,
                                            string juris,
                                            string type)
        {
            // Stays -1 when the jurisdiction or the sales tax cannot be found.
            contextIndex = -1;

            ContextResult result;
            // The jurisdiction context is only used as the parent of the sales tax context; it is
            // not added to _contexts. If it is null, its lookup result is returned.
            Juris_Context context = GetJurisContext(juris, out result);
            if (context != null)
            {
                STaxDocView sTaxView = null;
                // A null type opens the first sales tax of the jurisdiction; with none, no context
                // and no error result are produced.
                if (type == null)
                {
                    SalesTaxDoc sTaxDoc;
                    if (((JurisDocView)context.GetView())._doc.SalesTaxes.GetFirst(out sTaxDoc))
                    {
                        sTaxView = new STaxDocView(sTaxDoc);
                    }
                }
                else
                {
                    // A named sales tax is looked up through the jurisdiction view; a miss
                    // replaces the jurisdiction result with NotFound.
                    sTaxView = ((JurisDocView)context.GetView()).GetSTax(type);
                    if (sTaxView == null)
                    {
                        result = new ContextResult(
                            ContextResult.Severity.Error,
                            ContextResult.ErrorNumber.NotFound,
                            BaseContext.GetDataTypeDisplayText(PLDataType.STax, false) + " '" + type + "' cannot be found.",
                            null);
                    }
                }

                STax_Context STaxContext = null;
                if (sTaxView != null)
                {
                    // The sales tax context gets the jurisdiction context as its parent, where
                    // list-level contexts get _contextPL.
                    STaxContext = new STax_Context(PL, sTaxView, context, _undoList);

                }
                // A null context is still passed to Add; the progress check below runs only when
                // an index other than -1 came back.
                contextIndex = Add(STaxContext);

                // Progress is reported only when opening the first sales tax: position 0 of the
                // sibling count.
                if ((contextIndex != -1) && (type == null)
                    && (progInfo != null))
                {
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
                }
            }
            return result;
        }

        /// <summary>
        /// Adds new sales tax.
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        /// 
        /// <param name="juris">Juris to add sales tax item to.</param>
        /// <param name="type">Specify name of sales tax item to add.</param>
        public ContextResult AddSTax(out int contextIndex,
                                            string juris,
                                            string type)
        {
            // Stays -1 on every failure path: a missing jurisdiction, a false AddSTax or a
            // duplicate.
            contextIndex = -1;

            ContextResult result;
            // Without a jurisdiction context nothing is added and its lookup result is returned.
            Juris_Context juris_context = GetJurisContext(juris, out result);
            if (juris_context != null)
            {
                SalesTaxDoc sTaxDoc = new SalesTaxDoc();

                // The undo step is taken at the jurisdiction's data path, since the new sales tax
                // is added to that jurisdiction.
                _undoList.Before(juris_context.GetDataPath(), null);

                sTaxDoc.Type = type;
                STaxDocView sTaxView = new STaxDocView(sTaxDoc);
                try
                {
                    STax_Context sTaxContext = null;
                    // AddSTax can fail in two ways: returning false, which is handled here with
                    // Failed, or throwing DuplicateException, which is caught below.
                    if (((JurisDocView)juris_context.GetView()).AddSTax(sTaxView))
                    {
                        _undoList.After(new STaxDocView(sTaxView, false));

                        sTaxContext =
                            new STax_Context(PL, sTaxView, juris_context, _undoList);
                    }
                    else
                    {
                        // Failed ends the undo step; sTaxContext stays null, so the index stays
                        // -1.
                        _undoList.Failed();
                    }
                    contextIndex = Add(sTaxContext);
                }
                catch (DuplicateException exception)
                {
                    // A duplicate type closes the undo step and reports Duplicate, with the
                    // exception attached.
                    _undoList.Failed();
                    result = new ContextResult(
                        ContextResult.Severity.Error,
                        ContextResult.ErrorNumber.Duplicate,
                        RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.STax, false), type), exception);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null for an unknown index; a context of another type makes the cast throw.
        /// </summary>
        public STax_Context GetSTax(int context)
        {
            if (_contexts.ContainsKey(context))
            {
                return (STax_Context)_contexts[context];
            }
            return null;
        }

        #endregion

        #region Category

        /// <summary>
        /// Opens category context for given data.<br/>
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        /// 
        /// <param name="cat">Specify name of category to open 
        /// (or <b>null</b> for the first category).</param>
        public ContextResult OpenCat(
            out int contextIndex,
            BaseContext.ProgressInfo progInfo,
            string cat)
        {
            // Stays -1 unless a category is found and its context added.
            contextIndex = -1;

            ContextResult result = null;
            bool okay;

            CategoryDoc catDoc;
            // A null code means the first category; an empty list leaves okay false with a null
            // result.
            if (cat == null)
            {
                okay = PL.PLDoc.Categories.GetFirst(out catDoc);
            }
            else
            {
                // Categories are looked up by code; only a named miss produces NotFound.
                okay = PL.PLDoc.Categories.Get(cat, out catDoc);
                if (!okay)
                {
                    result = new ContextResult(
                        ContextResult.Severity.Error,
                        ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.Cat, false) + " '" + cat + "' cannot be found.",
                    null);
                }
            }

            // A context is added only when a category was found, so Add is never given a null
            // context here.
            if (okay)
            {
                contextIndex = Add(new Cat_Context(PL, new CatDocView(catDoc), _contextPL, _undoList));

                // Progress is only reported for the first-category open: position 0 of the sibling
                // count.
                if ((contextIndex != -1) && (cat == null)
                    && (progInfo != null))
                {
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
                }
            }

            return result;
        }

        /// <summary>
        /// Adds category.<br/>
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        /// 
        /// <param name="cat">Specify category to add.</param>
        public ContextResult AddCat(
            out int contextIndex,
            string cat)
        {
            // Stays -1 unless the category is set up and added.
            contextIndex = -1;
            ContextResult result = null;

            CategoryDoc catDoc = new CategoryDoc();

            // One undo step covers the new category; it ends with After on success or with Failed
            // on a duplicate.
            _undoList.Before(_contextPL.GetDataPath(), null);

            try
            {
                // The code is set inside the try, so a DuplicateException from either this setter
                // or the add below is caught.
                PL.SetCategoryCode(catDoc, cat);
                CatDocView catView = new CatDocView(catDoc);
                // The category is added to the price list only after its code is set.
                PL.PLDoc.Categories.Add(catDoc);
                // After receives a new view built from the added one, with false passed to its
                // constructor.
                _undoList.After(new CatDocView(catView, false));

                contextIndex = Add(new Cat_Context(PL, catView, _contextPL, _undoList));
            }
            catch (DuplicateException exception)
            {
                // A duplicate ends the undo step with Failed and returns Duplicate with the
                // exception, whose AlternativeCode PasteCat reuses.
                _undoList.Failed();
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.Cat, false), cat), exception);
            }
            return result;
        }



        /// <summary>
        /// Returns null for an unknown index; a context of another type makes the cast throw.
        /// </summary>
        public Cat_Context GetCat(int context)
        {
            if (_contexts.ContainsKey(context))
            {
                return (Cat_Context)_contexts[context];
            }
            return null;
        }

        /// <summary>
        /// Copies the named categories into a new container and, when cut is true, deletes each one
        /// inside a single undo group. A name that fails is counted without stopping the loop; a
        /// partial failure undoes the group. Returns true only when no name failed.
        /// </summary>
        public bool CopyCat(string[] categories, out TransferContainerDoc containerDoc, bool cut)
        {
            if (cut)
            {
                UndoGroupBegin();
            }

            int numFailed = 0;
            int totalToCopy = 0;
            containerDoc = new TransferContainerDoc();
            // The source price list's currency travels with the container, so PasteCat can refuse
            // a paste into a price list with a currency that does not fit.
            containerDoc.Currency = _plDocView._pl.PLDoc.PLInfo.Currency;
            foreach (string cat in categories)
            {
                totalToCopy++;
                bool copiedCat = false;
                int index;
                // Either a non-null result or index -1 counts this category as failed.
                if (OpenCat(out index, null, cat) != null || index == -1)
                {
                    copiedCat = true;
                }
                else
                {
                    Cat_Context catContext = GetCat(index);
                    CategoryDoc catDoc = ((CatDocView)catContext.GetView())._doc;

                    // Each category gets a transfer doc of its own, filled from it and added.
                    TransferCategoryDoc catContainerDoc = new TransferCategoryDoc();
                    catContainerDoc.FillFromPLCat(catDoc);

                    containerDoc.Categories.Add(catContainerDoc);

                    // A failed delete still leaves the category's transfer doc in the container.
                    if (cut && !catContext.DeleteCurrent())
                    {
                        copiedCat = true;
                    }
                    Close(ref index);
                }

                if (copiedCat)
                {
                    numFailed++;
                }
            }

            if (cut)
            {
                UndoGroupEnd();
            }
            // Undo only on partial failure; for example, 3 categories with 1 failure give 3 > 1
            // and 1 > 0.
            if (totalToCopy > numFailed && numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        /// <summary>
        /// Pastes the container's categories inside one undo group, after checking that the
        /// container's currency fits the target price list. The first failing category stops the
        /// loop and undoes the whole group; returns true when none failed.
        /// </summary>
        public bool PasteCat(TransferContainerDoc containerDoc, ConflictResolutionFunc conflictResolutionFunction)
        {
            // A currency that does not fit returns false before any undo group is opened, so
            // nothing has to be undone.
            if (!Core.Data.CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency))
            {
                return false;
            }



            int numFailed = 0;


            UndoGroupBegin();

            TransferCategoryDoc catDoc;
            if (containerDoc.Categories.GetFirst(out catDoc))
            {
                bool applyToAll = false;
                DuplicateResolutionAnswer duplicateResolutionAnswer =
                    DuplicateResolutionAnswer.AbortProcess;
                do
                {
                    int newCatIndex = -1;
                    ContextResult result = null;
                    // A fresh CategoryDoc is filled for each transfer doc; its code drives the
                    // clash check, and the doc is the source for SetFromView below.
                    CategoryDoc newTransferCategoryDoc = new CategoryDoc();
                    //copy the values over. Do this outside the undo list (and outside the price
                    //list: the new doc is not in it, so its code is set raw and clashes are found below)
                    catDoc.FillPLCat(null, newTransferCategoryDoc);

                    CategoryDoc dupeCheckCatDoc;
                    // The clash is checked by category code against the target price list.
                    if (_plDocView._pl.PLDoc.Categories.Get(newTransferCategoryDoc.Code,
                        out dupeCheckCatDoc))
                    {
                        // When IsDifferent is false, the existing category already holds the
                        // pasted values, so it is skipped; continue goes to the GetNext test.
                        if (!newTransferCategoryDoc.IsDifferent(dupeCheckCatDoc))
                        {
                            continue;
                        }

                        // The conflict function is asked only until it sets applyToAll; after that
                        // its last answer is reused.
                        if (!applyToAll && (conflictResolutionFunction != null))
                        {
                            duplicateResolutionAnswer =
                                conflictResolutionFunction(
                                    BaseContext.GetDataTypeDisplayText(PLDataType.Cat, false),
                                    newTransferCategoryDoc.Code,
                                    out applyToAll);
                        }

                        switch (duplicateResolutionAnswer)
                        {
                            case DuplicateResolutionAnswer.UseOriginal:
                                {
                                    break;
                                }
                            case DuplicateResolutionAnswer.Replace:
                                {
                                    // Replace opens the existing category so SetFromView can
                                    // overwrite it with the pasted values.
                                    result = OpenCat(out newCatIndex, null, newTransferCategoryDoc.Code);
                                    break;
                                }
                            case DuplicateResolutionAnswer.Clone:
                                {
                                    // The first add under the clashing code is expected to fail as
                                    // Duplicate, and its exception's AlternativeCode is used for
                                    // the retry.
                                    result = AddCat(out newCatIndex, newTransferCategoryDoc.Code);
                                    if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                                    {
                                        string newCode =
                                            ((DuplicateException)result._exception).AlternativeCode;

                                        result = AddCat(out newCatIndex, newCode);
                                        if (result == null)
                                        {
                                            // The filled category takes the new code, so
                                            // SetFromView below does not restore the conflicting
                                            // code. It is not in the price list, so its code is set
                                            // raw (SetCategoryCode would find the category just added).
                                            newTransferCategoryDoc.SetCodeRaw(newCode);
                                        }
                                    }
                                    break;
                                }
                            // Without applyToAll only this category is skipped; with it, the index
                            // stays -1, the item fails and the whole paste is undone.
                            case DuplicateResolutionAnswer.AbortProcess:
                                {
                                    if (!applyToAll)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // No clash: a new category is added under the pasted code.
                        result = AddCat(out newCatIndex, newTransferCategoryDoc.Code);
                    }

                    // An error result or a missing context index counts the category as failed.
                    bool failed = (result != null) || (newCatIndex == -1);
                    if (!failed)
                    {
                        Cat_Context newCatContext = GetCat(newCatIndex);
                        // Categories are filled with SetFromView from a view over the filled doc;
                        // any failed step fails the item, and the context is closed next either
                        // way.
                        ContextResult[] results = newCatContext.SetFromView(new CatDocView(newTransferCategoryDoc));
                        failed = ContextResult.AnyFailed(results);

                        Close(ref newCatIndex);
                    }
                    if (failed)
                    {
                        numFailed++;
                        break;
                    }
                } while (containerDoc.Categories.GetNext(ref catDoc));
            }


            // Any failure undoes everything pasted in this call; for example, if the 2nd of 4
            // categories fails, the 1st is removed again.
            UndoGroupEnd();
            if (numFailed > 0)
            {
                _undoList.Undo();
            }
            return numFailed == 0;
        }

        #endregion

        #region Material Component

        /// <summary>
        /// Opens material component item context for given material component item.<br/>
        /// <include file='PL_Data_Doc.doc.xml' path='PL_Data_Docs/NewContext/*'/>
        /// </summary>
        /// 
        /// <param name="cmp">Specify name of component to open 
        /// (or <b>null</b> for the first component).</param>
        public ContextResult OpenCmpMat(
            out int contextIndex,
            BaseContext.ProgressInfo progInfo,
            string cmp)
        {
            // Stays -1 unless a material component is found and its context added.
            contextIndex = -1;

            ContextResult result = null;
            bool okay;

            MaterialComponentDoc cmpMatDoc;
            if (cmp == null)
            {

                // A null name opens the first material component; an empty list leaves okay false
                // with a null result.
                okay = PL.PLDoc.Components.MaterialComponents.GetFirst(out cmpMatDoc);
            }
            else
            {
                // A named lookup goes through PL.GetMaterialComponent rather than the component
                // list, and only a miss here produces NotFound.
                okay = PL.GetMaterialComponent(cmp, out cmpMatDoc);
                if (!okay)
                {
                    result = new ContextResult(
                        ContextResult.Severity.Error,
                        ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.CmpMat, false) + " '" + cmp + "' cannot be found.",
                    null);
                }
            }

            // A context is added only for a found component; progress is then reported as position
            // 0 of the sibling count when the first one was opened.
            if (okay)
            {
                contextIndex = Add(new CmpMat_Context(PL, new CmpMatDocView(cmpMatDoc), _contextPL, _undoList));

                if ((contextIndex != -1) && (cmp == null)
                    && (progInfo != null))
                {
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
                }
            }

            return result;
        }

        #endregion
    }
}
