/*
 * Runs a two-page merge dialog: a navigation tree and Previous/Next buttons switch between an
 * instructions page and an estimates page, and Finish merges the chosen estimates into one. Finish
 * can come from its button or from the projects control's AutoMergeHandler. It saves the estimates
 * page, checks the target name, loads each estimate in turn and checks that their currencies are
 * compatible, which fills Info.SourceProject and Info.Estimates. ProjMerge then builds the merged
 * data, which is either added as a new estimate or updated under its own profile and project code.
 * Async callbacks go back through the captured UI dispatcher before they touch dialog state.
 */
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model.MergeWizard;
using System;
using System.Linq;
using Ixrerio.Busi.ProjMerge;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Threading;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.DataTransfer;
using Core.Data;

namespace Ixrerio.MP.Global.Presenter.MergeWizard
{
    public class MergeWizardPresenter : PresenterDialog<MergeWizardModel>
    {
        /// <summary>
        /// Kept as fields so SetPage can disable Previous on the first page and Next on the last.
        /// </summary>
        ButtonController _prevButton, _nextButton;
        /// <summary>
        /// Records which page is showing, so SaveCurrentPresenter knows whether the estimates page
        /// must be saved when it is left or when Finish runs.
        /// </summary>
        MergeTask _curControlPresenter;
        bool _isBusy;

        #region private properites

        /// <summary>
        /// Shortcuts to the model's merge settings and application state, used by validation and
        /// merging.
        /// </summary>
        internal MergeInfo Info { get { return _model.Info; } }
        internal IXm8State Xm8State { get { return _model.Xm8State; } }

        #endregion

        #region public properties

        public ProjectsControlPresenter ProjCtrlPresenter { get; set; }

        /// <summary>
        /// Raises a change notification on every set, even if the value is unchanged; FinishClick
        /// only sets it through the UI dispatcher.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                _isBusy = value;
                OnChange<bool>(() => IsBusy);
            }
        }

        public ButtonListModel RightButtonList { get { return _model.RightButtonList; } }

        public ButtonListModel LeftButtonList { get { return _model.LeftButtonList; } }

        public bool ShowNavTree { get { return _model.ShowNavTree; } set { _model.ShowNavTree = value; OnChange("ShowNavTree"); } }

        public List<TreeNodeController> NavTreeItems { get { return _model.NavTreeItems; } set { _model.NavTreeItems = value; OnChange("NavTreeItems"); } }

        /// <summary>
        /// The setter runs SetPage before notifying, so button states, page visibility and saving
        /// of the page being left all follow any selection, whether it comes from the tree or from
        /// Previous/Next.
        /// </summary>
        public TreeNodeController SelectedNavItem { get { return _model.SelectedNavItem; } set { _model.SelectedNavItem = value; SetPage(SelectedNavItem); OnChange("SelectedNavItem"); } }

        /// <summary>
        /// InsCtrlVisible and ProjCtrlVisible are kept mutually exclusive: setting one to true sets
        /// the other to false, and because that inner set passes false, it does not call back into
        /// this setter.
        /// </summary>
        public bool InsCtrlVisible { get { return _model.InsCtrlVisible; } set { _model.InsCtrlVisible = value; if (value && ProjCtrlVisible) { ProjCtrlVisible = false; } OnChange("InsCtrlVisible"); } }

        public bool ProjCtrlVisible { get { return _model.ProjCtrlVisible; } set { _model.ProjCtrlVisible = value; if (value && InsCtrlVisible) { InsCtrlVisible = false; } OnChange("ProjCtrlVisible"); } }

        #endregion

        #region Constructor

        public MergeWizardPresenter(MergeWizardModel model)
            : base(model)
        {
            // SetupButtons must run before SetupNavList, because selecting the first page calls
            // SetPage, which reads _prevButton and _nextButton.
            ProjCtrlVisible = false;
            SetupButtons();
            SetupNavList();
            ProjCtrlPresenter = new ProjectsControlPresenter(_model.ProjCtrlModel);
            // Lets the projects control start the merge itself, on the same path as the Finish
            // button.
            ProjCtrlPresenter.AutoMergeHandler += new VoidDelegate(FinishClick);
            ProjCtrlPresenter.Save();
        }

        private void SetupButtons()
        {
            LeftButtonList.ListOrientation = Orientation.Horizontal;
            LeftButtonList.ButtonList.Add(new ButtonController(true, RS.HIDE_SHOW_TREE, HideShowTreeClick) { Width = 150 });
            RightButtonList.ListOrientation = Orientation.Horizontal;
            RightButtonList.ButtonList.Add(_prevButton = new ButtonController(true, "< " + Core.Data.Res.RS.PREVIOUS, PreviousClick));
            RightButtonList.ButtonList.Add(_nextButton = new ButtonController(true, Core.Data.Res.RS.NEXT + " >", NextClick));
            RightButtonList.ButtonList.Add(new ButtonController(true, Core.Data.Res.RS.CANCEL, CancelClick));
			RightButtonList.ButtonList.Add(new ButtonController(true, Core.Data.Res.RS.FINISH, FinishClick));
        }

        private void SetupNavList()
        {
            NavTreeItems.Add(new TreeNodeController(RS.INSTRUCTIONS, RS.INSTRUCTIONS, null) { CommandParameter = MergeTask.Instructions });
            NavTreeItems.Add(new TreeNodeController(RS.GLOBAL_ESTIMATES, RS.GLOBAL_ESTIMATES, null) { CommandParameter = MergeTask.Estimates });
            SelectedNavItem = NavTreeItems[0];
        }

        #endregion

        #region Overrides

        public override void Initialized() { }

        public override void CleanUpMemory()
        {
            base.CleanUpMemory();
            // Removing a newly built delegate works because delegate equality compares target and
            // method. After this, ProjCtrlPresenter is null and must not be used.
            ProjCtrlPresenter.AutoMergeHandler -= new VoidDelegate(FinishClick);
            ProjCtrlPresenter.CleanUp();
            ProjCtrlPresenter = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates button states, saves the page being left, then shows the new page. With two
        /// items, index 0 gives Previous off and Next on, and index 1 gives Previous on and Next
        /// off.
        /// </summary>
        void SetPage(TreeNodeController page)
        {
            int indx = NavTreeItems.IndexOf(page);
            _prevButton.IsEnabled = indx != 0;
            _nextButton.IsEnabled = indx != NavTreeItems.Count - 1;
            SaveCurrentPresenter();
            // A CommandParameter that is not a MergeTask is cast from 0 and takes whichever case
            // matches that value.
            switch ((MergeTask)(page.CommandParameter is MergeTask ? (MergeTask)page.CommandParameter : 0))
            {
                case MergeTask.Instructions:
                    _curControlPresenter = MergeTask.Instructions;
                    // Setting InsCtrlVisible true also hides the projects control through its
                    // setter; case Estimates does the reverse.
                    InsCtrlVisible = true;
                    break;

                case MergeTask.Estimates:
                    _curControlPresenter = MergeTask.Estimates;
                    ProjCtrlVisible = true;
                    break;

                default:
                    break;
            }
        }

        public VoidDelegate ShowProgForm;

        void SaveCurrentPresenter()
        {
            // Only the estimates page has state to save; the instructions page needs nothing.
            if (_curControlPresenter == MergeTask.Estimates) ProjCtrlPresenter.Save();
        }

        void MergeUpdateProgress(object sender, UpdateProgressBarEventArgs e)
        {
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Validates the merge and, on success, calls onComplete after all estimates are loaded.
        /// When merging to a new estimate, an empty name warns and returns without calling
        /// onComplete, so FinishClick does nothing further.
        /// </summary>
        void OkToMerge(Action<bool> onComplete)
        {
            bool retVal = true;
            if (Info.MergeToNew)
            {
                // A non-empty name is checked asynchronously for existence, and the result
                // continues in OkToMergeCont; the return after it stops OkToMergeFinish from also
                // running here.
                if (Info.NewEstimateName.Length == 0) { SendWarning(RS.ESTINFO_PROJ_EMPTY_ERR); retVal = false; }
                else Xm8State.Xm8Tables.Estimate.ExistsAsync(Info.NewEstimateName, false, string.Empty, (bool exists) =>
                    {
                        OkToMergeCont(exists, onComplete);
                        return;
                    });
                return;
            }            
            // Merging into an existing project needs no name check and goes straight to loading.
            OkToMergeFinish(retVal, onComplete);
            return;
        }

        /// <summary>
        /// A name that already exists, or that ValidProjName rejects, gives a warning and a false
        /// result.
        /// </summary>
        void OkToMergeCont(bool exists, Action<bool> onComplete)
        {
            bool retVal = true;
            if (exists) { SendWarning(RS.IDS_ERR_PROJ_CODE_EXISTS(Info.NewEstimateName)); retVal = false; }
            else if (!ValidProjData.IsValidProjName(Info.NewEstimateName, Xm8State)) { SendWarning(RS.IDS_ERR_PROJ_CODE_INVALID(Info.NewEstimateName)); retVal = false; }
            OkToMergeFinish(retVal, onComplete);
            return;
        }

        /// <summary>
        /// Runs only when the checks passed; on false, onComplete is never called, so the merge is
        /// not started.
        /// </summary>
        void OkToMergeFinish(bool retVal, Action<bool> onComplete)
        {
            if (retVal)
            {
                List<int> currencies = new List<int>();
                // The source estimate is appended after the user-ordered merge estimates, so it is
                // loaded last and its data ends up last in projectEstData.
                List<EstNameProfName> estimates = new List<EstNameProfName>(Info.MergeEstimates) { Info.SourceEstimate };//add to end to keep user decided order and merge the source estimate last
                List<EstData> projectEstData = new List<EstData>();
                OkToMergeLoopAsync(0, retVal, estimates, projectEstData, currencies, (bool returnVal) =>
                    {
                        if (returnVal)
                        {
                            // For merge estimates A and B with source S, the loaded list is A, B,
                            // S: SourceProject becomes S and Info.Estimates becomes A, B. Remove
                            // then drops one more entry equal to S if the list still holds one.
                            Info.SourceProject = projectEstData.LastOrDefault();
                            projectEstData.RemoveAt(projectEstData.Count - 1);
                            projectEstData.Remove(Info.SourceProject);
                            Info.Estimates = projectEstData;
                            // Switches to Xm8State.ProfileCode before reporting success.
                            ProfileUtils.SwitchProfile(Xm8State.ProfileCode, Xm8State);
                        }
                        onComplete(returnVal);
                        return;
                    });
            }
        }

        /// <summary>
        /// Loads estimates one at a time in list order, each callback recursing with the next
        /// index. A load failure warns with its reason, reports false and stops. Reaching the end
        /// reports retVal, which is true on every path that reaches here.
        /// </summary>
        void OkToMergeLoopAsync(int estIndx, bool retVal, List<EstNameProfName> estimates, List<EstData> projectEstdata, List<int> currencies, Action<bool> onComplete)
        {
            if (estIndx < estimates.Count)
            {
                EstNameProfName estimate = estimates[estIndx];
                EstData.SelectEstDataAsync(Xm8State, estimate.ProfCode, estimate.EstName, (bool result, EstData estData, string reason) =>
                    {
                        if (!result) { SendWarning(reason); onComplete(false); return; }
                        projectEstdata.Add(estData);
                        int curr = estData.Info.Currency;
                        // A currency already seen is accepted without another check.
                        if (!currencies.Contains(curr))
                        {
                            // A new currency must be valid for paste against every currency seen
                            // so far. For example, with X already seen and a new Y,
                            // IsValidForPaste(X, Y) returning false stops the loop with a currency
                            // warning.
                            if (currencies.Any(currency => !Core.Data.CurrencyDoc.IsValidForPaste(currency, curr))) { SendWarning(RS.CURRENCY_ALL_MATCH); onComplete(false); return; }
                            currencies.Add(curr);
                        }
                        OkToMergeLoopAsync(estIndx + 1, retVal, estimates, projectEstdata, currencies, onComplete);
                    });
            }
            else SysAction.RunAction(onComplete, retVal);
        }

        void HideShowTreeClick()
        {
            ShowNavTree = !ShowNavTree;
        }

        /// <summary>
        /// Wraps around: from index 0 it moves to the last item. With no selection it picks the
        /// last item.
        /// </summary>
        void PreviousClick()
        {
            if (SelectedNavItem != null)
            {
                int indx = NavTreeItems.IndexOf(SelectedNavItem) - 1;
                if (indx < 0) indx = NavTreeItems.Count - 1;
                SelectedNavItem = NavTreeItems[indx] as TreeNodeController;
            }
            else SelectedNavItem = NavTreeItems[NavTreeItems.Count - 1] as TreeNodeController;

        }

        /// <summary>
        /// Wraps around: past the last index it returns to 0. With no selection it picks the first
        /// item.
        /// </summary>
        void NextClick()
        {
            if (SelectedNavItem != null)
            {
                int indx = NavTreeItems.IndexOf(SelectedNavItem) + 1;
                if (indx >= NavTreeItems.Count) indx = 0;
                SelectedNavItem = NavTreeItems[indx] as TreeNodeController;
            }
            else SelectedNavItem = NavTreeItems[0] as TreeNodeController;
        }

        void CancelClick()
        {
            // Marks the dialog as cancelled before closing; FinishClick also uses this on a failed
            // save.
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// Handles both the Finish button and AutoMergeHandler: validation and loading first, then
        /// merging, mapping cache, grand totals and storage, each step in the callback of the one
        /// before.
        /// </summary>
        void FinishClick()
        {
            // Captured before any async work, so later callbacks, which may run on other threads,
            // can marshal dialog changes back to this thread.
            Dispatcher uiDispatcher = Dispatcher.CurrentDispatcher;
            // Saves the estimates page if it is showing, before validation reads Info.
            SaveCurrentPresenter();
            OkToMerge((bool isOk) =>
            {
                if (!isOk) return;
                // Queued on the UI dispatcher because this callback may not run on the UI thread.
                uiDispatcher.BeginInvoke((Action)(() => { IsBusy = true; }));
                using (WaitIndicator busyCursor = new WaitIndicator())
                {
                    ProjMerge merge = new ProjMerge(Xm8State, Info);
                    merge.UpdateProgress += new ProgressBarEventHandler(MergeUpdateProgress);
                    merge.MergeProjects((EstData eData) =>
                        {
                            // The progress handler is detached once the merge has produced its
                            // data.
                            merge.UpdateProgress -= new ProgressBarEventHandler(MergeUpdateProgress);
                            CorrosionMitigationMapping.CacheMappingAsync(eData.Xm8State, () =>
                            {
                                // Grand totals are set on the merged data before it is stored.
                                ProjectUtils.CalculateAndSetGrandTotalAmounts(eData, true);
                                // Merging to a new estimate adds a new record; otherwise the
                                // merged data is written with UpdateDocAsync, and the return below
                                // keeps the two paths apart.
                                if (Info.MergeToNew)
                                {
                                    Xm8State.Xm8Tables.Estimate.AddAsync(Xm8State, eData, (bool success) =>
                                        {
                                            uiDispatcher.BeginInvoke((Action)(() =>
                                                {
                                                    if (success)
                                                    {
                                                        // On success the dialog closes with a true result;
                                                        // on failure the warning is shown and CancelClick
                                                        // closes it with false.
                                                        DialogResult = true;
                                                        CloseWindow();
                                                        // The checkbox is read before CleanUpMemory below
                                                        // sets ProjCtrlPresenter to null, so this order must
                                                        // be kept.
                                                        if (ProjCtrlPresenter.OpenEstWhenFinishedChecked) OpenProjectAsync(eData.Info.ProfileCode, eData.Info.ProjCode, eData.Info.ProjType, eData.Info.ValuationType, eData.Info.ValuationId, eData.Info.User);
                                                    }
                                                    else { SendWarning(RS.MERGE_ERROR); CancelClick(); }

                                                    //Regardless of success or fail
                                                    Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(eData.Info.ProfileCode, eData.Info.ProjCode);
                                                    JalterelMessage.Instance().UpdateProjectSL(eData.Info.ProfileCode, eData.Info.ProjCode, true);
                                                    // Cleanup runs after every add attempt, whether it
                                                    // succeeded or failed.
                                                    CleanUpMemory();
                                                    // Queued as a further dispatcher item, so IsBusy is
                                                    // cleared only after the rest of this block has run.
                                                    uiDispatcher.BeginInvoke((Action)(() => { IsBusy = false; }));
                                                }));
                                        });
                                    return;
                                }
                                // Update path for merging into an existing project; its result
                                // handling matches the add path above.
                                Xm8State.Xm8Tables.Estimate.UpdateDocAsync(eData.Xm8State, eData.Info.ProfileCode, eData.Info.ProjCode, eData, (bool success) =>
                                {
                                    uiDispatcher.BeginInvoke((Action)(() =>
                                        {
                                            if (success)
                                            {
                                                DialogResult = true;
                                                CloseWindow();
                                                if (ProjCtrlPresenter.OpenEstWhenFinishedChecked) OpenProjectAsync(eData.Info.ProfileCode, eData.Info.ProjCode, eData.Info.ProjType, eData.Info.ValuationType, eData.Info.ValuationId, eData.Info.User);
                                            }
                                            else { SendWarning(RS.MERGE_ERROR); CancelClick(); }

                                            //Regardless of success or fail
                                            Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(eData.Info.ProfileCode, eData.Info.ProjCode);
                                            JalterelMessage.Instance().UpdateProjectSL(eData.Info.ProfileCode, eData.Info.ProjCode, true);
                                            CleanUpMemory();
                                            uiDispatcher.BeginInvoke((Action)(() => { IsBusy = false; }));
                                        }));
                                });
                            });
                        });
                }
                return;
            });
        }

        /// <summary>
        /// Asks the estimate manager to open the merged project, passing false, false and
        /// EWDestination.None for the remaining options.
        /// </summary>
        public void OpenProjectAsync(string profileCode, string projCode, Ixrerio.Data.ProjDoc.ProjectType projectType, Ixrerio.Data.ProjDoc.ValuationType valuationType, string valuationId, string user)
        {
            ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync( profileCode
                                                              , projCode
                                                              , projectType
                                                              , valuationType
                                                              , valuationId
                                                              , user
                                                              , false
                                                              , false
                                                              , EWDestination.None
                                                              , (bool wasAdded, string reason) =>
                                                                                                 {
                                                                                                     // Logs and warns only when the project was not added
                                                                                                     // and a reason was given; a failure with an empty
                                                                                                     // reason stays silent.
                                                                                                     if (!wasAdded && !string.IsNullOrEmpty(reason))
                                                                                                     {
                                                                                                         Log.WriteLog("Failed to Open Project:" + reason);
                                                                                                         SendWarning(reason);
                                                                                                     }
                                                                                                 });
        }
        #endregion
    }
}
