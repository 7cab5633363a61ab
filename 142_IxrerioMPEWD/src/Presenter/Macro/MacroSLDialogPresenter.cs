/*
 * Runs the dialog in which a macro is chosen and applied to an estimate. RetrieveMacro loads the
 * macro's bytes asynchronously by code and parses them. FinishRetrieveMacro records the code in
 * the recent-macro list and expands the macro into a transfer container through MacroManager. It
 * then runs the macro on the sketch and inserts or appends the resulting items with a duplicate
 * check. OnAppendOrInsertComplete writes the closing audit entry, refreshes the line list and
 * warns when nothing was added. Initialize must run before RetrieveMacro, because both later steps
 * read EstData and EstDataPriceList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.MP.EWD.Presenter.Macro
{
    /// <summary>
    /// GetSelectedItems fulfils IDataSelectionProvider by copying the model's selected rows into an
    /// array.
    /// </summary>
    public class MacroSLDialogPresenter : PresenterDialog<MacroSLModel>, IDataSelectionProvider
    {
        /// <summary>
        /// Set by RetrieveMacro and used only in the no-items warning messages, so it names the
        /// macro most recently requested.
        /// </summary>
        private String _macCode;
        public MacroSLPresenter MacroSLPresenter { get; set; }
        /// <summary>
        /// Invoked after the insert or append finishes, just before the caller's completion
        /// callback.
        /// </summary>
        public Action MacrosFinished;

        public Result DialogResult { get { return _model.DialogResult; } }

        private EstData EstData { get; set; }
        public EDPL EstDataPriceList { get; set; }

        public MacroManager MacroManager { get; private set; }

        public event Action<LinDupPresenter> ShowLinDupView;
        public event Action<String> ShowWarningMessage;
        public Action<String, Action> ShowWarningMessageWithCallback { set { _model.ShowWarningMessageWithCallback = value; } }

        public event Action<VariationSLPresenter> ShowVariationSL;

        public MacroSLDialogPresenter(MacroSLModel model)
            : base(model)
        {
            MacroSLPresenter = new MacroSLPresenter(_model);
            // The model asks for the dialog to close through this event, and the base class's
            // CloseWindow does the closing.
            _model.CloseDialog += CloseWindow;
        }

        public void Initialize(EstData estData, EDPL estDataPriceList)
        {
            EstData = estData;
            EstDataPriceList = estDataPriceList;

            // The 0 is passed as given. FinishRetrieveMacro builds the same manager again if none
            // exists yet.
            MacroManager = new MacroManager(EstDataPriceList, 0);
        }

        public void RetrieveMacro([NotNull]String macCode, int preceedingItemID, [NotNull]GroupMarks groupMarks, bool fromSketch, [NotNull]Action OnComplete)
        {
            _macCode = macCode;

            EstData.Xm8Tables.Macro.GetAsync(macCode,
                delegate(Byte[] bytes)
                {
                    MacroDoc macDoc = new MacroDoc();

                    // Missing bytes or a failed Load end the callback here, and OnComplete is not
                    // called in that case.
                    if (bytes == null || !macDoc.Load(bytes, true))
                        return;

                    // The success flag is not inspected. OnComplete runs whenever the finishing
                    // chain reaches its end.
                    FinishRetrieveMacro(macCode, macDoc, groupMarks, fromSketch, preceedingItemID, delegate(bool success)
                    {
                        OnComplete();
                    });
                });
        }

        private void FinishRetrieveMacro([NotNull]String macCode, [NotNull]MacroDoc macDoc, [NotNull]GroupMarks groupMarks, bool fromSketch, int preceedingItemID, Action<Boolean> onComplete)
        {
            AddToRecentMacroList(macCode);

            // The container takes the estimate's labour cost model before any macro items are
            // added to it.
            TransferContainerDoc container = new TransferContainerDoc {LaborCostModel = _model.Edpl.ED.Prm.LaborCostModel};

            if (MacroManager == null)
            {
                MacroManager = new MacroManager(EstDataPriceList, 0);
            }

            MacroManager.ShowVariationSL = null; //reset subscription
            // Replaces whatever delegate the manager held with this dialog's current
            // ShowVariationSL subscribers.
            MacroManager.ShowVariationSL = ShowVariationSL;

            MacroManager.AppendMacroToTransferItemAsync(macDoc.Objects.Items, container, false, delegate
            {
                // The restore point is saved after the macro has expanded into the container and
                // before the sketch or the line list is changed.
                EstDataPriceList.SaveRestorePoint(RS.EWD2_USE_MACRO);
                // Setup duplicate check object
                LinDuplicateCheck lindupCheck = new LinDuplicateCheck(IntPtr.Zero, EstDataPriceList, Options.LIN_DC_LIN_OPTIONS);
                lindupCheck.ShowLinDupView += ShowLinDupView;

                EstData.ProjectAuditTrail(AuditType.MacroItemStart, "", "", "", "");

                bool sketchAddedItems = false;
                // The sketch may add items on its own. The sketchAddedItems flag later suppresses
                // the no-items warnings even when no line items were inserted.
                if (EstData.SketchDocument.RunMacro(macDoc, groupMarks.GetMarkedGrpIDs(), fromSketch))
                {
                    sketchAddedItems = true;
                    if(fromSketch && EstData.SketchHost.Workspace != null)
                    {
                        EstData.SketchHost.Workspace.ClientModifiedSketch();
                    }
                }

                LinUtilInsertData data = new LinUtilInsertData
                                         {
                                             Container = container,
                                             Edpl = EstDataPriceList,
                                             InsertSource = LinInsertSource.Macro,
                                             ParentWin = IntPtr.Zero,
                                             PLinDupChk = lindupCheck,
                                             PreceedingItemID = preceedingItemID,
                                             SetEditPadToLast = true,
                                         };

                // A preceding item ID of 0 or more inserts after that item. A negative ID appends
                // to the end. Both paths finish through OnAppendOrInsertComplete.
                if (preceedingItemID >= 0)
                {
                    LinUtil.InsertTransferableItemsAsync(groupMarks, data, delegate(TransferContainerDoc trContainer, IDRefList newItems)
                    {
                        OnAppendOrInsertComplete(newItems, container, sketchAddedItems, () =>
                                                                                        {
                                                                                            MacrosFinished.RunAction();
                                                                                            onComplete(true);
                                                                                        });
                    });
                }
                else
                {
                    LinUtil.AppendTransferableItemsAsync(groupMarks, data, delegate(TransferContainerDoc trContainer, IDRefList newItems)
                    {
                        OnAppendOrInsertComplete(newItems, container, sketchAddedItems, () =>
                        {
                            MacrosFinished.RunAction();
                            onComplete(true);
                        });
                    });
                }
            });
        }

        private void AddToRecentMacroList([NotNull]String macroCode)
        {
            // Recent macros start from the UI list, or from the project defaults when that list is
            // empty. The code moves to the front and the list is capped at 10. For example, with
            // 10 entries and a new code, it goes to index 0 and the old last entry is dropped. If
            // the code is already at index 4, it is removed and reinserted at 0, and the count
            // stays 10.
            List<String> recentMacros = new List<string>(EstData.UI.GetRecentMacros());
            if (recentMacros.Count == 0)
            {
                recentMacros.AddRange(EstData.Xm8State.ProjDefaults.GetRecentMacroList());
            }
            if (recentMacros.Contains(macroCode))
                recentMacros.Remove(macroCode);
            recentMacros.Insert(0, macroCode);
            const int NUMROWS = 10;
            if (recentMacros.Count > NUMROWS)
                recentMacros.RemoveRange(NUMROWS, recentMacros.Count - NUMROWS);

            EstData.UI.SetRecentMacros(recentMacros.ToArray());
        }

        private void OnAppendOrInsertComplete(IDRefList newItems, TransferContainerDoc container, bool sketchAddedItems, Action onComplete)
        {
            // A null list counts as zero new items. The count goes into the end-of-macro audit
            // record.
            int numNewItems = newItems == null ? 0 : newItems.Count;
            EstData.ProjectAuditTrail(AuditType.MacroItemEnd, numNewItems.ToString(), "", "", "");

            if (numNewItems > 0)
            {
                EstData.UIExchange.Refresh(CommunicateMessage.LinListReordered, newItems.Select(id => (object)id).ToArray());
            }

            // An empty container with no sketch items gives the sketch-macro warning. A container
            // that held items of which none were inserted, again with no sketch items, gives the
            // general warning. The completion callback runs in every case.
            if (container.Items.ItemCount == 0 && !sketchAddedItems)
            {
                ShowWarningMessage.RunAction(RS.MACRO_NO_ITEMS_ADDED_SKETCH_MACRO(_macCode));
            }
            else if (numNewItems == 0 && !sketchAddedItems)
            {
                ShowWarningMessage.RunAction(RS.MACRO_NO_ITEMS_ADDED(_macCode));
            }

            onComplete();
        }

        public override void Initialized()
        { }

        public IEnumerable<Object> GetSelectedItems()
        {
            List<Object> selectedItem = new List<Object>();
            selectedItem.AddRange(_model.GetSelectedRows());
            return selectedItem.ToArray();
        }
    }
}
