/*
 * Drives two macro workflows for an estimate. Saving collects line items, either a whole group or
 * a chosen set of ids, and turns the usable ones into transfer items. It queues them together with
 * one warning per kind of item that cannot be saved. A small queue-based state machine then shows
 * the warnings, asks about duplicates one dialog at a time, fills the container, and calls a
 * completion callback that opens the save dialog through OnMacroSave. Running macros retrieves
 * them one after another through a lazily created macro dialog presenter, and each retrieval's
 * callback starts the next. The UI is reached only through the public delegates and events, which
 * the owner assigns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Core.Busi;
using Core.Data;

namespace Ixrerio.MP.EWD.Presenter.Macro
{
    public class MacroHelper
    {
        /// <summary>
        /// Kept so OnMacroSaveComplete can detach its handler once the save window closes.
        /// </summary>
        private MacroSavePresenter _macroSavePresenter;
        private EDPL _edPl;
        /// <summary>
        /// Created lazily by RunMacros or afresh by RetrieveMacro; MacroDialogClosed clears it.
        /// </summary>
        private MacroSLDialogPresenter _macroDialogPresenter;
        /// <summary>
        /// Shows a message and invokes the given callback when the box closes; RunStateMachine
        /// passes itself as that callback so the queue resumes.
        /// </summary>
        public Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowWarning;
        public Action<MacroSavePresenter> OnMacroSave;
        public Action<PLAskUserPresenter> OnShowPlAskUser;
        public Action<MacroSLDialogPresenter> OnMacroRetrieve;
        public Action<LinDupPresenter> ShowLinDupView;
        public Action<VariationSLPresenter> ShowVariationSL;
        public event Action RefreshMacroList;

        public Action MacrosFinished;

        public event EventHandler<ReplacementDialogRequestedEventArgs> ReplacementDialogRequested;

        /// <summary>
        /// Holds the state of one add-items run between dialog callbacks. A new run clears the
        /// queue and overwrites every field, so only one run can be in progress at a time.
        /// </summary>
        private StateMachine _stateMachine = new StateMachine();

        private class StateMachine
        {
            public Action<bool> OnComplete;
            public bool DisplayErrorMessage;
            public TransferContainerDoc Container;
            /// <summary>
            /// Last all-items answer from a duplicate prompt. IDP_PL_CANCEL stops the run, and
            /// IDP_PL_OK lets later duplicates through without asking.
            /// </summary>
            public EDPL.ReturnValue UserAllResponse;

            /// <summary>
            /// Warnings sit at the front and items at the back, in the order the items were read.
            /// </summary>
            public List<StateMachineObject> Queue = new List<StateMachineObject>();
        }

        /// <summary>
        /// An entry is either a warning (WarningMessage set) or an item to add, flagged when its
        /// key was already seen earlier in the same run.
        /// </summary>
        private class StateMachineObject
        {
            public string WarningMessage;
            public TransferItemDoc TransferItem;
            public bool IsDuplicate;
        }

        #region Public Methods

        public MacroHelper([NotNull]EDPL edpl)
        {
            _edPl = edpl;
        }

        /// <summary>
        /// This will save the line items of the first estimate group as a macro.
        /// </summary>
        public void SaveMacro()
        {
            var container = new TransferContainerDoc();

            // Uses the first group mark as the group id. The callback runs once the queue has
            // drained, which may be after several dialogs have closed.
            AddItemsToTransferItem(container, _edPl.ED.EstItemsGroupMarks[0], (displayErrorMsg) =>
            {
                if (container.Items.ItemCount > 0)
                {
                    if (_edPl.ED.LIN_ContainsUpgradeItems(container))
                    {
                        // The warning does not block the save: whichever button closes it, the
                        // save dialog still opens.
                        SysAction.RunAction(ShowWarning, RS.EWD2_MACRO_CANT_CONTAIN_UPGRADE_ITEMS, (result, model) => FinalizeSaveMacro(container));
                    }
                    else
                    {
                        FinalizeSaveMacro(container);
                    }
                }
                else
                {
                    // displayErrorMsg is true when the group had no items at all or when some
                    // kinds of items were left out; otherwise an empty container ends the save
                    // silently.
                    if (displayErrorMsg)
                    {
                        SysAction.RunAction(ShowWarning, RS.EWD2_MACRO_SAVE_NO_ITEMS, (result, model) => { });
                    }
                    return;
                }
            });
        }

        /// <summary>
        /// Saves the macro.
        /// </summary>
        /// <param name="selectedItemIds">The selected item ids.</param>
        public void SaveLineItemsMacro([NotNull] IList<int> selectedItemIds)
        {
            // An empty selection is reported at once and never reaches the state machine.
            if (selectedItemIds.Count > 0)
            {
                var container = new TransferContainerDoc();
                var lstItems = new IDRefList();

                // Copies the ids in selection order, which is also the order in which the items
                // are queued.
                foreach (int id in selectedItemIds)
                {
                    lstItems.Add(id);
                }

                AddItemsToTransferItem(container, lstItems, (displayErrorMsg) =>
                {
                    if (container.Items.ItemCount > 0)
                    {
                        if (_edPl.ED.LIN_ContainsUpgradeItems(container))
                        {
                            SysAction.RunAction(ShowWarning, RS.EWD2_MACRO_CANT_CONTAIN_UPGRADE_ITEMS, (result, model) => FinalizeSaveMacro(container));
                        }
                        else
                        {
                            FinalizeSaveMacro(container);
                        }
                    }
                    else
                    {
                        if (displayErrorMsg)
                        {
                            SysAction.RunAction(ShowWarning, RS.EWD2_MACRO_SAVE_NO_ITEMS, (result, model) => { });
                        }
                        return;
                    }
                });
            }
            else
            {
                SysAction.RunAction(ShowWarning, RS.NO_ITEMS_IN_SELECTION, (result, model) => { });
            }
        }

        /// <summary>
        /// Runs the macros.
        /// </summary>
        /// <param name="macroNames">The macro names.</param>
        public void RunMacros([NotNull] List<string> macroNames)
        {
            // Recursion ends here. Each retrieval's callback removes the name it handled and calls
            // back in, and an empty list raises MacrosFinished. The caller's list is emptied in
            // the process.
            if (macroNames.Count > 0)
            {
                GroupMarks groupMarks = _edPl.ED.EstItemsGroupMarks;

                int id;
                // The id of the last item in the first group, or 0 when that group has none, is
                // passed to RetrieveMacro.
                if (!_edPl.ED.GetLastItemInGrp(_edPl.ED.EstItemsGroupMarks[0], out id))
                {
                    id = 0;
                }

                string macroName = macroNames[0];

                // An existing presenter is reused across the recursive calls, so the
                // replacement-dialog handler is attached only once per presenter.
                if (_macroDialogPresenter == null)
                {
                    InitializeMacroPresenter();
                    // Inside the class, the event name reads its current delegate. Only handlers
                    // subscribed to ReplacementDialogRequested at this moment are forwarded; later
                    // subscribers are not.
                    _macroDialogPresenter.MacroManager.ReplacementDialogRequested += ReplacementDialogRequested;
                }

                _macroDialogPresenter.RetrieveMacro(macroName, id, groupMarks, false, () =>
                {
                    // Removes the macro just run and recurses, which either starts the next one or
                    // finishes.
                    if (macroNames.Count > 0 )
                    {
                        macroNames.RemoveAt(0);
                        RunMacros(macroNames);
                    }
                });
            }
            else
            {
                SysAction.RunAction(MacrosFinished);
            }
        }

        private void FinalizeSaveMacro([NotNull] TransferContainerDoc container)
        {
            var model = new MacroSaveModel(_edPl);
            model.Initialize(container, LabelFilters.EfActFilter | LabelFilters.EfSelFilter | LabelFilters.EfCatFilter );
            
            _macroSavePresenter = new MacroSavePresenter(model);

            // Detached again in OnMacroSaveComplete once the window closes.
            _macroSavePresenter.WindowClosedEvent += OnMacroSaveComplete;
            SysAction.RunAction(OnMacroSave, _macroSavePresenter);
        }

        private void OnMacroSaveComplete(MacroSaveModel model)
        {
            if (_macroSavePresenter != null)
            {
                _macroSavePresenter.WindowClosedEvent -= OnMacroSaveComplete;
            }

            SysAction.RunAction(RefreshMacroList);
        }

        private void AddItemsToTransferItem([NotNull] TransferContainerDoc container, int grpID, [NotNull] Action<bool> OnComplete )
        {
            GroupingDoc testGroup;
            var itemIDs = new IDRefList();
            // An unknown group id yields an empty list, which ends the save with displayErrorMsg
            // true.
            if (_edPl.ED.Get(grpID, out testGroup))
            {
                ItemsDoc groupsItems = testGroup.Items;
                ItemDoc itemDoc;
                // GetFirst and GetNext walk the group's items; the do-while body only runs after
                // GetFirst has found one.
                if (groupsItems.GetFirst(out itemDoc))
                {
                    do
                    {
                        itemIDs.Add(itemDoc.ID);
                    }
                    while (groupsItems.GetNext(ref itemDoc));
                }
            }

            if (itemIDs.Count == 0)
            {
                OnComplete(true);
                return;
            }
            AddItemsToTransferItem( container, itemIDs, OnComplete);
        }

        private void AddItemsToTransferItem([NotNull] TransferContainerDoc container, [NotNull] IDRefList itemIDs, [NotNull] Action<bool> OnComplete)
        {
            ItemDoc itemDoc;

            bool sketchItems = false;
            bool imageItems = false;
            bool soundClipItems = false;
            bool roomNotesItems = false;
            bool sketchAlgoItems = false;
            bool nonReplaceMilItems = false;

            DuplicateCodes duplicates = new DuplicateCodes();

            // Drops any entries left over from an earlier run that was cancelled before it
            // drained.
            _stateMachine.Queue.Clear();

            int lstItemsCount = itemIDs.Count;
            for (int i = 0; i < lstItemsCount; i++)
            {
                int itemID = itemIDs[i];

                if (_edPl.ED.Get(itemID, out itemDoc))
                {
                    // The checks run in this order, so an item with a sketch algorithm is reported
                    // as such even if it is also an image or a sound.
                    if (itemDoc.SketchAlgorithmType != (int)global::Sketch.Interface.AlgorithmType.None)
                    {
                        if (!sketchAlgoItems)
                        {
                            // Each skipped kind queues its warning only once, at the front, so all
                            // warnings show before any duplicate prompt. With several kinds, the
                            // last one found is shown first.
                            _stateMachine.Queue.Insert(0,new StateMachineObject { WarningMessage = RS.EWD2_CANT_SAVE_SKETCH_ALGO_ITEMS});
                            sketchAlgoItems = true;
                        }
                    }
                    else if (itemDoc.Type == ItemType.Image)
                    {
                        if (!imageItems)
                        {
                            _stateMachine.Queue.Insert(0, new StateMachineObject { WarningMessage = RS.EWD2_CANT_SAVE_IMAGES });
                            imageItems = true;
                        }
                    }
                    else if (itemDoc.Type == ItemType.Sound)
                    {
                        if (!soundClipItems)
                        {
                            _stateMachine.Queue.Insert(0, new StateMachineObject { WarningMessage = RS.EWD2_CANT_SAVE_SOUND_CLIPS });
                            soundClipItems = true;
                        }

                    }
                    else
                    {
                        TransferItemDoc transferItem = TransferItemDoc.Create();
                        transferItem.GetFromLinObj(_edPl.ED, itemDoc);

                        // Room names are stripped from the calculation before the item is stored.
                        transferItem.Calc = EstData.RemoveRoomNamesFromCalc(transferItem.Calc);


                        // Items with IsFromMIL set are kept only when their action is "+"; the
                        // others are skipped with a single warning.
                        if (transferItem.IsFromMIL && !transferItem.Act.Equals("+"))
                        {
                            if (!nonReplaceMilItems)
                            {
                                _stateMachine.Queue.Insert(0, new StateMachineObject { WarningMessage = RS.EWD2_CANT_SAVE_CONTENTS_NON_REPLACE_ITEMS });
                                nonReplaceMilItems = true;
                            }
                        }
                        else
                        {
                            bool isDuplicate = false;
                            // Declarations never count as duplicates. MIL items are keyed by
                            // group, vendor and item id, and other items by category, selection
                            // and action. A false result from Add marks a key already seen, so a
                            // second item with the same cat, sel and act is flagged.
                            if (transferItem.Type != Jalterel.Core.Project.TransferItemType.Declaration)
                            {
                                if (transferItem.IsFromMIL)
                                {
                                    isDuplicate = !duplicates.Add(transferItem.SearchResultItem.GroupID, transferItem.SearchResultItem.VendorID, transferItem.SearchResultItem.ItemID);
                                }
                                else
                                {
                                    isDuplicate = !duplicates.Add(transferItem.Cat, transferItem.Sel, transferItem.Act);
                                }
                            }

                            // Duplicates are still queued; whether they are added is decided when
                            // the queue reaches them.
                            _stateMachine.Queue.Add(new StateMachineObject { TransferItem = transferItem, IsDuplicate = isDuplicate });
                        }
                    }
                }
            }

            _stateMachine.OnComplete = OnComplete;
            _stateMachine.Container = container;
            // Starts in the asking state, so the first duplicate always prompts.
            _stateMachine.UserAllResponse = EDPL.ReturnValue.IDP_PL_ASK_FORM_OKALL;
            // Tells the completion callback that some items were left out.
            _stateMachine.DisplayErrorMessage = sketchItems || imageItems || soundClipItems || roomNotesItems || sketchAlgoItems || nonReplaceMilItems;

            // The Result and MessageBoxModel arguments are not read; the signature lets
            // RunStateMachine double as the message box callback.
            RunStateMachine(Result.OK, null);
        }

        private void RunStateMachine(Result result, [CanBeNull] MessageBoxModel messageBoxModel)
        {
            // Takes one entry per call and recurses. A dialog step returns early, and the dialog's
            // close callback resumes the loop. Once the all-response is IDP_PL_CANCEL, the
            // remaining entries are dropped.
            if (_stateMachine.Queue.Count > 0 && _stateMachine.UserAllResponse != EDPL.ReturnValue.IDP_PL_CANCEL)
            {
                StateMachineObject smo = _stateMachine.Queue[0];
                _stateMachine.Queue.RemoveAt(0);

                if (!string.IsNullOrEmpty(smo.WarningMessage))
                {
                    if (ShowWarning != null)
                    {
                        // With no ShowWarning handler, the warning is skipped and the queue
                        // continues at once.
                        ShowWarning( smo.WarningMessage, RunStateMachine);
                    }
                    else
                    {
                        RunStateMachine(Result.OK, null);
                    }
                    return;
                }

                // Any all-response other than IDP_PL_OK prompts for the duplicate; after
                // IDP_PL_OK, every later duplicate is added without asking.
                if (_stateMachine.UserAllResponse != EDPL.ReturnValue.IDP_PL_OK && smo.TransferItem != null &&  smo.IsDuplicate)
                {

                    HandleDuplicateItem(smo.TransferItem, MacroPLAskUserWindowClosedEvent);
                    return;
                }

                if (smo.TransferItem != null)
                {
                    _stateMachine.Container.AddItem(smo.TransferItem);
                }

                RunStateMachine(Result.OK, null);
                return;
            }


            // Reached when the queue is empty or after a cancel; ZapEmpty is called only in the
            // cancel case.
            if (_stateMachine.UserAllResponse == EDPL.ReturnValue.IDP_PL_CANCEL)
            {
                _stateMachine.Container.ZapEmpty();
            }

            _stateMachine.OnComplete(_stateMachine.DisplayErrorMessage);
        }


        private void HandleDuplicateItem([NotNull] TransferItemDoc trItem, [NotNull] Presenter<PLAskUserModel>.ClosedAction OnClosedEvent)
        {
            string caption = "";
            // The caption names the duplicate by its category and selection code.
            caption = RS.EWD2_ALREADY_EXISTS_IN_MACRO(Item.BuildCode(trItem.Cat, trItem.Sel));

            // Get the Application in a friendly state
            string applicationForDisplay = _edPl != null && _edPl.ED != null && _edPl.ED.Xm8State.IsXactContentsOnline
                ? RS.DATA_TRANS_MACRO
                : ApplicationData.GetApplicationForDisplay();

            var model = new PLAskUserModel
            {
                MessageText = caption,
                WindowTitle = applicationForDisplay,
                DontAskText = string.Empty,
                ShowDontAsk = false,
                ShowToAll = true,
                Item = trItem,
                ShowWindowButtons = false
            };

            var view = new PLAskUserPresenter(model);
            // The dialog's close event resumes the state machine through
            // MacroPLAskUserWindowClosedEvent.
            view.WindowClosedEvent += OnClosedEvent;

            SysAction.RunAction(OnShowPlAskUser, view);
        }

        private void MacroPLAskUserWindowClosedEvent([NotNull] PLAskUserModel model)
        {
            // Only IDP_PL_OK and IDP_PL_ASK_FORM_OKALL add the prompted item; any other button
            // skips it.
            if (model.LastButtonClicked == EDPL.ReturnValue.IDP_PL_OK || model.LastButtonClicked == EDPL.ReturnValue.IDP_PL_ASK_FORM_OKALL)
            {
                _stateMachine.Container.AddItem((TransferItemDoc)model.Item);
            }
            // Cancel, as distinct from IDP_PL_CANCEL, falls back to asking again at the next
            // duplicate. Any other button becomes the new all-response, so IDP_PL_CANCEL ends the
            // run and IDP_PL_OK stops further prompts.
            _stateMachine.UserAllResponse = EDPL.ReturnValue.IDP_PL_ASK_FORM_OKALL;

            if (model.LastButtonClicked != EDPL.ReturnValue.Cancel)
            {
                _stateMachine.UserAllResponse = model.LastButtonClicked;
            }

            RunStateMachine(Result.OK, null);
        }
       
        /// <summary>
        /// This will retrieve the macro when called
        /// </summary>
        public void RetrieveMacro()
        {
            // Builds a new presenter on every call and hands it to OnMacroRetrieve for display.
            InitializeMacroPresenter();

            SysAction.RunAction(OnMacroRetrieve, _macroDialogPresenter);
        }

        private void InitializeMacroPresenter()
        {
            var dlgModel = new MacroSLModel(_edPl.ED.Xm8State, _edPl, string.Empty, Core.MP.Model.SmartListModel.SLFlags.SL_NONE, _edPl.ED.IsReadOnlyStatus(), true);
            _macroDialogPresenter = new MacroSLDialogPresenter(dlgModel);
            // These += lines combine the helper's delegates as they are now, so handlers assigned
            // later are not seen by this presenter.
            _macroDialogPresenter.ShowLinDupView += ShowLinDupView;
            _macroDialogPresenter.ShowVariationSL += ShowVariationSL;

            _macroDialogPresenter.Initialize(_edPl.ED, _edPl);
            // Lets the dialog start macro runs through this helper's RunMacros.
            _macroDialogPresenter.MacroSLPresenter.RunMacros += RunMacros;
        }

        private void MacroDialogClosed([NotNull] MacroSLModel model)
        {
            // Detaches every handler added by RunMacros and InitializeMacroPresenter and drops the
            // presenter, so the next RunMacros builds a fresh one.
            _macroDialogPresenter.MacroManager.ReplacementDialogRequested -= ReplacementDialogRequested;
            _macroDialogPresenter.WindowClosedEvent -= MacroDialogClosed;
            _macroDialogPresenter.MacroSLPresenter.RunMacros -= RunMacros;

            _macroDialogPresenter.ShowLinDupView -= ShowLinDupView;
            _macroDialogPresenter.ShowVariationSL -= ShowVariationSL;
            _macroDialogPresenter = null;
        }

        #endregion
    }
}
