/*
 * Drives the project-selection step of a merge wizard. The user picks a source project, builds an
 * ordered list of projects to merge into it, chooses between merging into the source or into a new
 * project, and can limit the merge by category. Save then copies those choices back into the
 * shared MergeInfo. Nearly every property forwards to the ProjectsControlModel and raises OnChange
 * so the bound view refreshes, and several setters also run follow-up logic. Adding projects runs
 * as a chain: AddEstimatesClick opens a project SmartList, its close handler feeds
 * AddEstimatesClickContinued, which loads each chosen project one at a time and switches profiles
 * when needed, and AddEstimatesClickFinish checks each loaded project against the source before
 * listing it.
 */
namespace Ixrerio.MP.Global.Presenter.MergeWizard
{
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjMerge;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Global.Model;
    using Ixrerio.MP.Global.Model.MergeWizard;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Ixrerio.Data.SystemDoc;
    using System.Windows;
    using Core.Data;
    using Presenter;
    using Presenter.Low;

    /// <summary>
    /// Only the add-projects working state lives in this class's own fields; everything the view
    /// binds to is kept in the model and reached through _model.
    /// </summary>
    public class ProjectsControlPresenter : Presenter<ProjectsControlModel>
    {
        /// <summary> The dictionary of projects to add later. </summary>
        private Dictionary<EstNameProfName,ProjectDoc> _estimatesToAdd;
        /// <summary> The profile that needs to be switched back to after merging. </summary>
        private string _origProfile;
        /// <summary>
        /// The profile the state was last switched to while projects are loaded one by one. When
        /// the chain ends it is compared with _origProfile to decide whether to switch back.
        /// </summary>
        private string _currentProfile;

        /// <summary>
        /// Raised by AutoMerge; when there are no subscribers, nothing is raised.
        /// </summary>
        public event VoidDelegate AutoMergeHandler;

        /// <summary>
        /// Restores the page from MergeInfo, and the order of steps matters. The source dropdown is
        /// filled first, and selecting the source there can change ProjOrderItems.
        /// PopulateMergeList then clears that list before refilling it, so the merge list ends up
        /// holding exactly the remaining merge estimates.
        /// </summary>
        public ProjectsControlPresenter([NotNull] ProjectsControlModel model)
            : base(model)
        {
            // tempList is the same list object as Info.MergeEstimates, so the RemoveAt below also
            // shortens it before it is used to fill the merge list.
            List<EstNameProfName> tempList = Info.MergeEstimates;
            int tempListCount = tempList.Count;
            // When no source has been chosen, the last merge estimate is promoted to source.
            // Example: merge estimates [A, B, C] with an empty source name give source C and merge
            // estimates [A, B].
            if ( Info.SourceEstimate.EstName.Length == 0 && tempListCount > 0 )
            {
                Info.SourceEstimate = Info.MergeEstimates[tempListCount - 1];
                Info.MergeEstimates.RemoveAt(tempListCount - 1);
            }

            PopulateSourceList();
            if (Info.MergeEstimates != null)
            {
                PopulateMergeList(tempList);
            }

            // Seeding PreviousSource lets a later dropdown change put this source back into the
            // merge list. SourceEstimateChanged then takes it out of that list and sets the
            // merge-target options.
            PreviousSource = Info.SourceEstimate;
            SourceEstimateChanged();

            // The two category choices are kept opposite. Setting CatSelectChecked also turns
            // CategoriesEnabled on or off.
            CatAllChecked = Info.AllCats;
            CatSelectChecked = !Info.AllCats;
            Categories = Info.CatsToMerge;

            UpdateCatText();
        }

        public override void Initialized()
        {
        }

        public void CleanUp()
        {
        }

        #region Model Properties
        /// <summary>
        /// Shared wizard data: the constructor reads its starting state from here, and Save writes
        /// the results back.
        /// </summary>
        internal MergeInfo Info { get { return this._model.Info; } }

        internal  EstNameProfName PreviousSource
        {
            get { return _model.PreviousSource; }
            set
            {
                _model.PreviousSource = value;
                OnChange("PreviousSource");
            }
        }

        public List<string> Categories
        {
            get { return _model.Categories; }
            set
            {
                _model.Categories = value;
                OnChange("Categories");
            }
        }

        public List<string[]> ProjCategories
        {
            get { return _model.ProjCategories; }
            set
            {
                _model.ProjCategories = value;
                OnChange("ProjCategories");
            }
        }

        /// <summary>
        /// GetProjDoc, GetCategories and SourceEstimateChanged skip their loading when this is
        /// null.
        /// </summary>
        public Ixrerio.Interface.ITables.IXm8State Xm8State { get { return _model.Xm8State; } }
        /// <summary>
        /// The merge order list, whose order is the order Save writes into Info.MergeEstimates.
        /// Items are added, moved and removed in place, and several methods also raise OnChange for
        /// it explicitly.
        /// </summary>
        public ObservableCollection<EstNameProfName> ProjOrderItems { get { return _model.ProjOrderItems; } }
        public bool MergeToSourceChecked
        {
            get { return _model.MergeToSourceChecked; }
            set
            {
                _model.MergeToSourceChecked = value;
                OnChange("MergeToSourceChecked");
            }
        }

        public bool MergeToSourceEnabled
        {
            get { return _model.MergeToSourceEnabled; }
            set
            {
                _model.MergeToSourceEnabled = value;
                OnChange("MergeToSourceEnabled");
            }
        }

        public bool MergeToNewChecked
        {
            get { return _model.MergeToNewChecked; }
            set
            {
                _model.MergeToNewChecked = value;
                // Choosing merge-to-new also decides whether the new name can be typed.
                NewNameEnabled = MergeToNewChecked;
                OnChange("MergeToNewChecked");
            }
        }

        public bool OpenEstWhenFinishedChecked
        {
            get { return _model.OpenEstWhenFinishedChecked; }
            set
            {
                _model.OpenEstWhenFinishedChecked = value;
                OnChange("OpenEstWhenFinishedChecked");
            }
        }

        public bool NewNameEnabled
        {
            get { return _model.NewNameEnabled; }
            set
            {
                _model.NewNameEnabled = value;
                OnChange("NewNameEnabled");
            }
        }

        public string NewNameText
        {
            get { return _model.NewNameText; }
            set
            {
                _model.NewNameText = value;
                OnChange("NewNameText");
            }
        }

        /// <summary>
        /// Assigns NewNameText its own value only so that OnChange("NewNameText") fires and the
        /// view re-reads the text; the value itself does not change.
        /// </summary>
        private void SetMask()
        {
            string temp = NewNameText;
            NewNameText = temp;
        }

        public bool MoveUpEnabled
        {
            get { return _model.MoveUpEnabled; }
            set
            {
                _model.MoveUpEnabled = value;
                OnChange("MoveUpEnabled");
            }
        }

        public bool MoveDownEnabled
        {
            get { return _model.MoveDownEnabled; }
            set
            {
                _model.MoveDownEnabled = value;
                OnChange("MoveDownEnabled");
            }
        }

        public bool RemoveEnabled
        {
            get { return _model.RemoveEnabled; }
            set
            {
                _model.RemoveEnabled = value;
                OnChange("RemoveEnabled");
            }
        }

        public bool CatAllChecked
        {
            get { return _model.CatAllChecked; }
            set
            {
                _model.CatAllChecked = value;
                OnChange("CatAllChecked");
            }
        }

        public bool CatSelectChecked
        {
            get { return _model.CatSelectChecked; }
            set
            {
                _model.CatSelectChecked = value;
                // The category picker is usable only while the select option is chosen.
                CategoriesEnabled = CatSelectChecked;
                OnChange("CatSelectChecked");
            }
        }

        public string CategoriesText
        {
            get { return _model.CategoriesText; }
            set
            {
                _model.CategoriesText = value;
                OnChange("CategoriesText");
            }
        }

        public bool CategoriesEnabled
        {
            get { return _model.CategoriesEnabled; }
            set
            {
                _model.CategoriesEnabled = value;
                OnChange("CategoriesEnabled");
            }
        }

        public bool CategoriesVisible
        {
            get { return _model.CategoriesVisible; }
            set
            {
                _model.CategoriesVisible = value;
                OnChange("CategoriesVisible");
            }
        }

        public bool MergeOptionsVisible
        {
            get { return _model.MergeOptionsVisible; }
            set
            {
                _model.MergeOptionsVisible = value;
                OnChange("MergeOptionsVisible");
            }
        }


        /// <summary> Gets or sets the selected item of the  source project dropdown. </summary>
        public EstNameProfName SourceProjSelectedItem
        {
            get { return _model.SourceProjSelectedItem; }
            set
            {
                // The dropdown and merge-list swap runs before the change is announced, so
                // listeners see the merge list already updated.
                _model.SourceProjSelectedItem = value;
                SourceProjSelectionChangeCommitted();
                OnChange("SourceProjSelectedItem");
            }
        }

        public ObservableCollection<EstNameProfName> SourceProjItems
        {
            get { return _model.SourceProjItems; }
            set
            {
                _model.SourceProjItems = value;
                OnChange("SourceProjItems");
            }
        }

        

        /// <summary> Gets or sets the indexes of earliest selected item in the merge order list box. </summary>

        public ObservableCollection<int> ProjOrderSelectedIndices
        {
            get { return _model.ProjOrderSelectedIndices; }
            set
            {
                // Every new set of indexes recomputes the Move Up, Move Down and Remove states.
                // Adding to the existing collection does not go through this setter.
                _model.ProjOrderSelectedIndices = value;
                ProjOrderSelectedIndexChanged();
                OnChange("ProjOrderSelectedIndices");
            }
        }

        #endregion


        /// <summary> Populates the source dropdown with the available estimates. </summary>
        // add if available to source list
        private void PopulateSourceList()
        {
            // Every merge estimate is offered as a possible source. The current source is appended
            // only when the list does not already contain it, judged by EstNameProfName equality.
            foreach (EstNameProfName estNameProfName in Info.MergeEstimates)
            {
                SourceProjItems.Add(estNameProfName);
            }

            if (Info.SourceEstimate.EstName.Length > 0)
            {
                if (!Info.MergeEstimates.Contains(Info.SourceEstimate))
                {
                    SourceProjItems.Add(Info.SourceEstimate);
                }

                // Selecting through the property setter means SourceProjSelectionChangeCommitted
                // runs here too. With an empty source name, nothing is selected.
                SourceProjSelectedItem = Info.SourceEstimate;
            }
        }


        /// <summary>
        /// Replaces the merge list's contents with the given items in order. Clearing first means a
        /// second call never duplicates entries.
        /// </summary>
        private void PopulateMergeList([NotNull] IEnumerable<EstNameProfName> collection)
        {
            ProjOrderItems.Clear();
            foreach (EstNameProfName estNameProfName in collection)
            {
                ProjOrderItems.Add(estNameProfName);
            }
        }

        /// <summary> Handles the event when a new project is selected as the source for the
        /// project merger. </summary>
        private void SourceEstimateChanged()
        {
            // With no selection there is nothing to sync.
            if (SourceProjSelectedItem == null)
            {
                return;
            }
            EstNameProfName profName = SourceProjSelectedItem.Copy();
            if (profName == null)
            {
                return;
            }

            // A project cannot be both the source and a merged project, so it is taken out of the
            // merge list if it is there.
            ProjOrderItems.Remove(profName); //remove if in other list

            if (Xm8State != null)
            {
                EstData doc = new EstData(Xm8State);
                var estimate = doc.Xm8State.Xm8Tables.Estimate;

                // The record is fetched asynchronously. When it arrives, a completed source forces
                // merge-to-new and disables merge-to-source; any other status, or a missing
                // record, enables merge-to-source. The callback can land after SetMask below has
                // run.
                estimate.GetRecordExAsync(Xm8State, doc, profName.ProfCode, profName.EstName, rec =>
                {
                    if (rec != null && rec.ProjectStatus == ProjectStatus.Completed)
                    {
                        MergeToNewChecked = true;
                        MergeToSourceChecked = false;
                        MergeToSourceEnabled = false;
                        return;
                    }

                    MergeToSourceEnabled = true;
                });
            }
            // Refreshes the new-name text whether or not the record lookup ran.
            SetMask();
        }

        /// <summary>Shows the project search/select SmartList.</summary>
        /// <param name="selected">The project that is currently selected.</param>
        /// <param name="filter">The filter to apply to the list.</param>
        private void ShowProjectSelectSL(EstNameProfName[] selected, ProjFilterDoc filter)
        {
            // Builds the dialog with the caller's filter and preselects the given projects as
            // rows. The dialog itself is shown by whoever assigned ProjectSelectSLDisplay.
            ProjectSmartListDialogModel slModel = new ProjectSmartListDialogModel(_model.Xm8State);
            slModel.AddFilter(filter, true, true);
            ProjectSmartListDialogPresenter smartListPresenter = new ProjectSmartListDialogPresenter(slModel);
            ObservableCollection<IPagedSmartListRow> selectedRows = new ObservableCollection<IPagedSmartListRow>();
            foreach (EstNameProfName est in selected)
            {
                selectedRows.Add(new ProjectSLRow { Item = new EstimateSelectionItem() { Name = est.EstName, Profile = est.ProfCode } });
            }
            smartListPresenter.ProjectSmartListViewModel.SelectedRows = selectedRows;
            // Runs when the dialog closes. Cancel, or OK with no rows, passes an empty stack on,
            // which still runs the finish step with no projects.
            smartListPresenter.WindowClosedEvent += model =>
                {
                    EstNameProfName[] selectedEsts = new EstNameProfName[0];
                    if (model.DialogResult == Result.OK && model.SelectedRows.Count > 0)
                    {
                        List<EstNameProfName> list = new List<EstNameProfName>();
                        bool canMergeCompleted = Xm8State.IsAvailable(AvailableEnum.MergeCompletedProject);
                        foreach (IPagedSmartListRow row in model.SelectedRows)
                        {
                            var projectRow = row as ProjectSLRow;
                            // A row of any other type ends the handler at once, so none of the
                            // selected projects are added and the add chain never starts.
                            if (projectRow == null)
                            {
                                // something isn't right.
                                // we got a null project row from the list, or one that isn't
                                // of type ProjectSLRow.
                                return;
                            }

                            // Rows whose Status is 3 are dropped with a warning unless the state
                            // allows MergeCompletedProject; all other rows are kept.
                            if (!canMergeCompleted && projectRow.Status == 3)
                            {
                                SendWarning(RS.IXRERIO_PROJ_MERGE_COMPLETED_PROJ_SELECTED);
                            }
                            else
                            {
                                list.Add(new EstNameProfName(projectRow.Name, projectRow.ProfileDisplay, projectRow.ProfileCode));
                            }
                        }

                        selectedEsts = list.ToArray();
                    }

                    // A Stack built from an array pushes the items in array order, so the last
                    // selected project is popped and loaded first. Example: selecting [A, B] loads
                    // B, then A.
                    AddEstimatesClickContinued(new Stack<EstNameProfName>(selectedEsts));
                };

            ProjectSelectSLDisplay(smartListPresenter);
        }

        /// <summary> Adds new projects to "temp" list. For use after project selection SmartList. </summary>
        /// <param name="selected">The stack of projects.</param>
        private void AddEstimatesClickContinued(Stack<EstNameProfName> selected)
        {
            // if profile needs to be changed back at some point, store the original.
            _origProfile = _currentProfile = Xm8State.ProfileCode;

            // Each call handles one project, and the next call starts from the load callback, so
            // loads run strictly one after another. The dictionary is created once and reused
            // across those calls. Both profile fields are reset to the state's current profile at
            // the top of every call, including the recursive ones.
            if (_estimatesToAdd == null)
            {
                _estimatesToAdd = new Dictionary<EstNameProfName, ProjectDoc>();
            }

            if (selected.Count > 0)
            {
                EstNameProfName nameProfName = selected.Pop();
                // The current source is refused with a warning, and the chain moves straight on to
                // the next project.
                if (nameProfName == Info.SourceEstimate)
                {
                    SendWarning(RS.IXRERIO_PROJ_MERGE_PROJ_SELECTED);
                    AddEstimatesClickContinued(selected);
                    return;
                }

                string prof = nameProfName.ProfCode;
                // The state's profile is switched only when this project's profile differs from
                // the one last switched to, so consecutive projects from one profile cause a
                // single switch.
                if (prof != _currentProfile)
                {
                    Ixrerio.Busi.ProfileUtils.SwitchProfile(prof, Xm8State);
                    _currentProfile = prof;
                }

                Xm8State.Xm8Tables.Estimate.SelectDocAsync(nameProfName.EstName, prof, true, (success, projDoc) =>
                {
                    // The document is stored even when success is false, and the finish step skips
                    // entries whose document is null. Selecting the same project twice would make
                    // Dictionary.Add throw on the duplicate key.
                    _estimatesToAdd.Add(nameProfName, projDoc);
                    AddEstimatesClickContinued(selected);
                });
            }
            else
            {
                // switch back to orig profile, if it was changed.
                if (_currentProfile != _origProfile)
                {
                    Ixrerio.Busi.ProfileUtils.SwitchProfile(_origProfile, Xm8State);
                }

                AddEstimatesClickFinish(_estimatesToAdd);
            }
        }

        /// <summary>Completes the selected project add action.</summary>
        /// <param name="projects">The list of projects to add.</param>
        private void AddEstimatesClickFinish(Dictionary<EstNameProfName, ProjectDoc> projects)
        {
            
            // The source document is loaded so each candidate can be compared with it; if that
            // load fails, no project is added. A candidate is listed only if its type is Standard
            // or FemaFlood, it matches the source's type, it is neither already listed nor the
            // source, and its labor cost model is compatible. Each failed check sends its own
            // warning.
            Xm8State.Xm8Tables.Estimate.SelectDocAsync(SourceProjSelectedItem.EstName, SourceProjSelectedItem.ProfCode, true, (result,doc) =>
            {
                if (result)
                {
                    foreach (var kvp in projects)
                    {
                        if (kvp.Value != null)
                        {
                            EstNameProfName _temp = kvp.Key;
                            ProjectDoc estDoc = kvp.Value;
                            if (estDoc.Info.ProjType == ProjectType.Standard || estDoc.Info.ProjType == ProjectType.FemaFlood)
                            {
                                if (estDoc.Info.ProjType == doc.Info.ProjType)
                                {
                                    EstNameProfName nameProfName = _temp;
                                    EstNameProfName sourceProj = (SourceProjSelectedItem).Copy();
                                    // if there aren't any in order list and it isn't the first in the source dropdown selection value
                                    if (!ProjOrderItems.Contains(nameProfName) && sourceProj != nameProfName)
                                    {
                                        // IsLaborMinimumValidForPaste compares the source's labor
                                        // cost model with the candidate's; if they don't match,
                                        // the candidate is skipped with a warning.
                                        if (!EstData.IsLaborMinimumValidForPaste(doc.Prm.LaborCostModel, estDoc.Prm.LaborCostModel))
                                        {
                                            SendWarning(RS.LCM_DIFFERENT_CANNOT_MERGE);
                                        }
                                        else
                                        {
                                            ProjOrderItems.Add(nameProfName);
                                            // An accepted project goes into both the merge list
                                            // and the source dropdown, and ProjCategories is reset
                                            // to null.
                                            ProjCategories = null;
                                            SourceProjItems.Add(_temp);
                                        }
                                    }
                                    else
                                    {
                                        SendWarning(RS.IXRERIO_PROJ_MERGE_PROJ_SELECTED);
                                        
                                    }
                                }
                                else
                                {
                                    SendWarning(RS.MERGE_ONLY_ON_PROJECTS_SAME_TYPE(Core.Data.ApplicationData.GetApplicationForDisplay()));
                                }
                            }
                            else
                            {
                                SendWarning(RS.MERGE_ONLY_ESTIMATES_AND_FEMAFLOODS(Core.Data.ApplicationData.GetApplicationForDisplay()));
                                
                            }
                        }
                    }
                }
            });

                // The field is cleared as soon as the load is started. The callback keeps working
                // through its projects parameter, which still refers to the same dictionary, and
                // the next add run starts with a fresh one.
                _estimatesToAdd = null;

                // These notifications run when the load is started, not inside the callback.
                OnChange("ProjOrderItems"); // force update of ui
                OnChange("SourceProjItems"); // force update of ui
        }

        /// <summary>Swaps two projects in the merge list.</summary>
        /// <param name="collection">The list.</param>
        /// <param name="a">One project's location.</param>
        /// <param name="b">Another project's location.</param>
        private static void Swap([NotNull] ObservableCollection<EstNameProfName> collection, int a, int b)
        {
            // Both indexes must be valid positions in the collection.
            EstNameProfName tempEst = collection[a];
            collection[a] = collection[b];
            collection[b] = tempEst;
        }

        private ObservableCollection<EstNameProfName> GetMergeEstimates()
        {
            // Copies the merge list into a separate collection so that MoveUpClick and
            // MoveDownClick can swap items away from the bound list and then rebuild it once.
            int itemCount = ProjOrderItems.Count;
            ObservableCollection<EstNameProfName> temp = new ObservableCollection<EstNameProfName>();
            for (int i = 0; i < itemCount; i++)
            {
                temp.Add(ProjOrderItems[i]);
            }

            return temp;
        }

        private void UpdateSelectedIndices()
        {
            // Asks outside code, through its delegate, to reapply ProjOrderSelectedIndices after
            // the list has been rebuilt; nothing happens if no delegate is set.
            VoidDelegate handler = UpdateProjOrderSelectedIndicies;
            if (handler != null)
            {
                handler.Invoke();
            }
        }
  
        #region Event Handlers
        /// <summary>
        /// Callbacks assigned from outside, through which the presenter reaches UI it does not
        /// create itself.
        /// </summary>
        public VoidDelegate UpdateProjOrderSelectedIndicies;
        public Action<CatSLPresenter> ShowCategoriesSmartList;
        public Action<ProjectSmartListDialogPresenter> ProjectSelectSLDisplay;
        private void SourceProjSelectionChangeCommitted()
        {
            EstNameProfName temp = SourceProjSelectedItem.Copy();

            // When the source changes to another project, the old source goes back into the merge
            // list and the new one leaves it. Example: merge list [A, B], source C, and the user
            // picks A: C is appended, giving [A, B, C], then A is removed, giving [B, C]. Nothing
            // moves if the old source is already in the merge list.
            if (PreviousSource != temp && !ProjOrderItems.Contains(PreviousSource))
            {
                if (PreviousSource != null)
                {
                    ProjOrderItems.Add(PreviousSource); // add back into other list
                }

                if (temp != null)
                {
                    ProjOrderItems.Remove(temp); //remove if in other list
                }
            }

            // Records the new source for the next change and refreshes the merge-target options.
            PreviousSource = temp;
            SourceEstimateChanged();
        }

        /// <summary> Handles changes to the index(indices) in the merge order list box. </summary>
        private void ProjOrderSelectedIndexChanged()
        {
            // Example with three items: selecting index 2 disables Move Down, keeps Move Up
            // enabled and enables Remove. Selecting nothing enables both moves and disables
            // Remove.
            MoveDownEnabled = !ProjOrderSelectedIndices.Contains(ProjOrderItems.Count - 1);
            MoveUpEnabled = !ProjOrderSelectedIndices.Contains(0);
            RemoveEnabled = ProjOrderSelectedIndices.Count > 0;
        }


        /// <summary> Checks if the location list contains the specified category Code. </summary>
        /// <param name="catCode"> category Code. </param>
        /// <param name="categories"> locations to check. </param>
        /// <returns> does the location list contain the category Code. </returns>
        private static bool ContainsCatCode(string catCode, [NotNull] IEnumerable<string[]> categories)
        {
            // Only element 0 of each pair, the code, is compared; the description is ignored.
            return categories.Any(s => s[0] == catCode);
        }
        #endregion

        #region Handle Control Clicks
        /// <summary> Moves the project(s) up in order for the merge. </summary>
        public void MoveUpClick()
        {
            // if it has the index 0 don't procede
            if (ProjOrderSelectedIndices.Contains(0))
            {
                return;
            }

            // Each selected index is swapped with the one above it, in the order the indexes
            // appear in the selection. Example: list [A, B, C] with selection [1, 2] first swaps 1
            // and 0, giving [B, A, C], then 2 and 1, giving [B, C, A], so B and C move up
            // together. temp keeps the original indexes for reselection.
            ObservableCollection<EstNameProfName> tempList = GetMergeEstimates();

            // for multiple selected projs
            int[] temp = new int[ProjOrderSelectedIndices.Count];
            int count = 0;
            foreach (int e in ProjOrderSelectedIndices)
            {
                if (tempList != null)
                {
                    Swap(tempList, e, e - 1);
                }

                temp[count] = e;
                count++;
            }

            // PopulateMergeList clears the list as well before refilling it.
            ProjOrderItems.Clear();
            if (tempList != null)
            {
                PopulateMergeList(tempList);
            }

            OnChange("ProjOrderItems");

            // readd all the selected
            foreach (int i in temp)
            {
                // Each moved item's new index is added to the selection if it is missing. Adding
                // to the collection directly does not run the ProjOrderSelectedIndices setter, so
                // the button states are not recomputed here.
                if (!ProjOrderSelectedIndices.Contains(i - 1))
                {
                    ProjOrderSelectedIndices.Add(i - 1);
                }
            }

            UpdateSelectedIndices();
        }

        /// <summary> Moves the project(s) down in order for the merge. </summary>
        public void MoveDownClick()
        {
            // if the last one is selected. don't do anything
            if (ProjOrderSelectedIndices.Contains(ProjOrderItems.Count - 1))
            {
                return;
            }
            ObservableCollection<EstNameProfName> tempList = GetMergeEstimates();
            ////for multiple selected projs
            int[] temp = new int[ProjOrderSelectedIndices.Count];
            int count = 0;
            // The selection is walked from its last entry to its first, so with ascending indexes
            // the lowest item moves last. Example: [A, B, C] with selection [0, 1] swaps 1 and 2,
            // giving [A, C, B], then 0 and 1, giving [C, A, B].
            for (int down = ProjOrderSelectedIndices.Count - 1; down > -1; down--)
            {
                int item = ProjOrderSelectedIndices[down];

                if (tempList != null)
                {
                    Swap(tempList, item, item + 1);
                }

                temp[count] = item;
                count++;
            }

            ProjOrderItems.Clear();
            if (tempList != null)
            {
                PopulateMergeList(tempList);
            }

            OnChange("ProjOrderItems");

            // readd all the selected
            foreach (int s in temp)
            {
                // The same reselection as in MoveUpClick, shifted down by one.
                if (!ProjOrderSelectedIndices.Contains(s + 1))
                {
                    ProjOrderSelectedIndices.Add(s + 1);
                }
            }

            UpdateSelectedIndices();
        }

        /// <summary>Shows the SmartList to allow the user to select projects to be merged.</summary>
        public void AddEstimatesClick()
        {
            // No projects are preselected in the dialog.
            EstNameProfName[] existingProjects = new EstNameProfName[0];
            ProjFilterDoc filter = new ProjFilterDoc();
            // The filter starts with everything off. It then shows assignments plus either
            // estimates or FEMA flood projects, depending on Info.MergeFema; valuations stay
            // hidden.
            filter.ShowNone();
            filter.UseFilter = true;
            filter.Valuations = false;
            filter.Assignments = true;
            filter.Estimates = !Info.MergeFema;
            filter.FemaFloods = Info.MergeFema;
            ShowProjectSelectSL(existingProjects, filter);
        }

        /// <summary> Saves the merge actions chosen into the MergeInfo class for later merging. </summary>
        /// <returns> Is everything properly filled in? </returns>
        public bool Save()
        {
            // Copies the page state into MergeInfo; the method returns true in every case.
            Info.MergeToSource = MergeToSourceChecked;
            Info.MergeToNew = MergeToNewChecked;
            Info.OpenEstWhenFinished = OpenEstWhenFinishedChecked;
            // The new name is stored upper-cased and trimmed, so " new est " becomes "NEW EST".
            Info.NewEstimateName = NewNameText.ToUpperInvariant().Trim();
            Info.SourceEstimate = SourceProjSelectedItem.Copy();

            // The list is rebuilt in place from the merge list, so the stored order is the order
            // shown to the user.
            Info.MergeEstimates.Clear();
            foreach (EstNameProfName estNameProfName in ProjOrderItems)
            {
                Info.MergeEstimates.Add(estNameProfName);
            }

            Info.AllCats = CatAllChecked;
            Info.CatsToMerge = Categories;

            return true;
        }

        public void AutoMerge()
        {
            // The event is copied to a local before the null check, and the copy is what gets
            // invoked.
            VoidDelegate handler = AutoMergeHandler;
            if (handler != null)
            {
                handler.Invoke();
            }
        }

        #endregion

        /// <summary> Gets the contents of the project file. </summary>
        /// <param name="profile"> Profile the file is in. </param>
        /// <param name="code"> Name of project. </param>
        /// <returns> returns the estimate data. </returns>
        public EstimateDoc GetProjDoc(string profile, string code)
        {
            // A synchronous load that returns null when there is no state. When the load fails, it
            // sends a warning with the load's error text and returns null.
            if (Xm8State != null)
            {
                EstData dataDoc = new EstData(Xm8State);
                string errText;
                if (
                    !Xm8State.Xm8Tables.Estimate.SelectDoc(profile, code, dataDoc, true,
                                                          out errText))
                {
                    string errMsg = RS.EM_CANT_LOAD_PROJ_REASON(errText);
                    SendWarning(errMsg);
                    return null;
                }

                return dataDoc;
            }

            return null;
        }

        public void UpdateCatText()
        {
            // Zero categories leave the existing text untouched, one category shows its own text,
            // and two or more show the "<MULT>" marker.
            if (Categories.Count == 1)
            {
                CategoriesText = Categories[0];
            }
            else if (Categories.Count > 1)
            {
                CategoriesText = "<MULT>";
            }
        }
        
        public void GetCategories([NotNull] EstimateDoc doc, [NotNull]List<string[]> categories)
        {
            // Appends [code, description] pairs to the caller's list and skips codes already
            // present, so a code keeps the description it was first added with.
            CategoriesDoc catDoc = doc.Categories;

            string errorText;
            EstData dataDoc;
            if (Xm8State != null && EstData.LoadFromDoc(doc, Xm8State, out dataDoc, out errorText))
            {
                // A "DMO" entry is added only when the profile code is not "2T", neither the list
                // nor the document already has "DMO", and at least one summary item has Act "-" or
                // "&". The scan stops at the first such item.
                if (dataDoc.Info.ProfileCode != ("2T") &&
                    !ContainsCatCode("DMO", categories) &&
                    !catDoc.Get("DMO", out CategoryDoc _temp))
                {
                    bool anyActiveItem = false;
                    if (dataDoc.EmbeddedPL.SumItems.GetFirst(out SumItemDoc _sumItem))
                    {
                        do
                        {
                            if (_sumItem.Act == "-" ||
                                _sumItem.Act == "&")
                            {
                                anyActiveItem = true;
                                break;
                            }
                        } while (dataDoc.EmbeddedPL.SumItems.GetNext(ref _sumItem));
                    }

                    if (anyActiveItem)
                    {
                        string[] cat = { "DMO", RS.PRINT_UI_CD_GEN_DMO };
                        categories.Add(cat);
                    }
                }
            }

            // Each category in the document is then appended in document order unless its code is
            // already listed. The loop runs until tempItem is null.
            catDoc.GetFirst(out CategoryDoc tempItem);
            while (tempItem != null)
            {
                string[] c = { tempItem.Code, tempItem.Desc };
                if (!ContainsCatCode(tempItem.Code, categories))
                {
                    categories.Add(c);
                }

                catDoc.GetNext(ref tempItem);
            }
        }

        public void RemoveClick()
        {
            // Selected indexes are turned into items first and the items are removed by value,
            // because removing by index would shift the later indexes. Example: [A, B, C] with
            // indexes {0, 2} removes A and C, leaving [B].
            List<EstNameProfName> selectedIndices = new List<EstNameProfName>( ProjOrderSelectedIndices.Count );
            selectedIndices.AddRange( from t in ProjOrderSelectedIndices select ProjOrderItems[t] );

            // for multiple selected projs
            foreach (EstNameProfName est in selectedIndices.Where(est => est != null))
            {
                // Removed projects also leave the source dropdown.
                ProjOrderItems.Remove(est);

                // remove from the dropdown
                SourceProjItems.Remove(est);
            }

            OnChange("ProjOrderItems");
            OnChange("SourceProjItems");
        }
    }
}
