/*
 * Presents a filter dialog whose bindable properties are stored in FilterDlgModel and announced
 * through OnChange. A TagFilterEditorPanePresenter edits the tag filters, and its validity sets
 * whether Save and Apply Now are enabled. Activities, categories and coverages each keep one "all"
 * flag in the model; the matching "selected" flag is its negation, and the selection text is
 * disabled while "all" is on. Sort options are converted between stored tag type descriptions and
 * display text through State.Translator. Apply Now stores the editor's filters for the caller.
 * Save and Open build child presenters and pass them to the ShowSaveWindow and ShowOpenWindow
 * callbacks, whose closing handlers update this dialog.
 */
namespace Ixrerio.MP.Print.Presenter
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using Core.Sys;
    using Core.Data;
    using Core.Interface.ITables;
    using Interface.ITables;
    using Model;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Global.Model;

    public class FilterDlgPresenter : PresenterDialog<FilterDlgModel>
    {
        #region Private methods and Event handlers
        public void CoveragesSelected(string value)
        {
            CovsText = value;
        }

        public void CategoriesSelected(string value)
        {
            CatsText = value;
        }

        /// <summary>
        /// A true argument hides the filter, so the visibility flag is set to its negation.
        /// </summary>
        public void HideCats(bool value)
        {
            //hide the category filter
            CatsVisible = !value;
        }
        public void HideActivityFilter(bool value)
        {
            //hide the activity filer
            ActsVisible = !value;
        }

        public void ActivitiesSelected(string value)
        {
            ActsText = value;
        }

        /// <summary>
        /// The activity selection text can be edited only while "all activities" is off;
        /// ActsAllChecked's setter calls this after raising its event.
        /// </summary>
        private void SetActivitySFEnabled()
        {
            ActsTextEnabled = !ActsAllChecked;
        }

        private void SetCoverageSFEnabled()
        {
            CovsTextEnabled = !CovsAllChecked;
        }

        private void SetCategorySFEnabled()
        {
            CatsTextEnabled = !CatsAllChecked;
        }

        /// <summary>
        /// Runs on the editor pane's ValidityChanged event and after TagFilters is set. Apply needs
        /// only a valid editor, but Save also needs at least one tag, so a valid filter with
        /// NumTags of 0 can be applied but not saved.
        /// </summary>
        void EditorPaneValidityChanged()
        {
            SaveEnabled = EditorPanePresenter.IsValid && EditorPanePresenter.TagFilters.NumTags > 0;
            ApplyNowEnabled = EditorPanePresenter.IsValid;
        }
        /// <summary>
        /// DialogResult is set before closing. With a valid editor, the editor's collection becomes
        /// the result read through TagFilters. With an invalid editor, any earlier result is
        /// emptied in place, so the caller gets an empty collection rather than a stale one. If
        /// nothing was applied before, the result stays null.
        /// </summary>
        private void ApplyNowClickHandler()
        {
            DialogResult = true;
            if (EditorPanePresenter.IsValid)
                _filters = EditorPanePresenter.TagFilters;
            else if (_filters != null)
                _filters.RemoveAll(); // to make it Empty
            CloseWindow();
        }
        private void CancelClickHandler()
        {
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// The SLClicked events are raised only by the smart-list commands. The FilterChanged
        /// events are raised on every write to the matching "all" flag, even when the value does
        /// not change.
        /// </summary>
        public event VoidDelegate ActivitySLClicked, ActivityFilterChanged, CategorySLClicked, CategoryFilterChanged, CoverageSLClicked, CoverageFilterChanged;

        public ICommand ApplyNowClick { get; set; }
        public ICommand CancelClick { get; set; }
        public ICommand HelpClick { get; set; }
        public ICommand ActSLClick { get; set; }
        public ICommand CatSLClick { get; set; }
        public ICommand CovSLClick { get; set; }
        public ICommand OpenClick { get; set; }
        public ICommand SaveClick { get; set; }

        #endregion

        #region Interface
        public TagFilterEditorPanePresenter EditorPanePresenter { get; set; }
        /// <summary>
        /// Assigned only by ApplyNowClickHandler; the TagFilters setter does not write it, so it
        /// stays null until a valid apply.
        /// </summary>
        TagFilterCollection _filters;

        public System.Action<FilterNamePresenter> ShowSaveWindow { get; set; }
        public System.Action<TagFilterSLPresenter> ShowOpenWindow { get; set; }
        public IXm8State State { get { return _model.State; } }
        /// <summary>
        /// Asymmetric: setting loads the editor pane and refreshes Save/Apply enablement, while
        /// getting returns the last applied result, not what was set.
        /// </summary>
        public TagFilterCollection TagFilters
        {
            get { return _filters; }
            set
            {
                EditorPanePresenter.SetTagFilters(value);
                EditorPaneValidityChanged();
            }
        }
        /// <summary>
        /// Write-only; the tag lists go straight to the editor pane.
        /// </summary>
        public List<TagCollection> ListAvailableTags { set { EditorPanePresenter.SetTags(value); } }
        /// <summary>
        /// Refills SortByTagItems in place with display text. Because it does not call that
        /// property's setter, no SortByTagItems change notification is raised here, and the model's
        /// list must already exist.
        /// </summary>
        public List<string> SortTags
        {
            set
            {
                SortByTagItems.Clear();

                var t = State.Translator;
                foreach (string tagdesc in value)
                {
                    SortByTagItems.Add(t.TagTypeDescToDisplay(tagdesc));
                }
            }
        }

        // Activities
        public bool ActivitiesFiltered
        {
            // Alias for ActsSelChecked, so setting it goes through ActsAllChecked's setter with
            // its notifications and event.
            get { return ActsSelChecked; }
            set { ActsSelChecked = value; }
        }

        // Coverages
        public bool CoveragesFiltered
        {
            get { return CovsSelChecked; }
            set { CovsSelChecked = value; }
        }

        // Category
        public bool CategoriesFiltered
        {
            get { return CatsSelChecked; }
            set { CatsSelChecked = value; }
        }

        /// <summary>
        /// Reads and writes the sort tag as a stored description, while the combo box holds display
        /// text.
        /// </summary>
        public string SortByTag
        {
            get
            {
                // With "none" selected, the result is empty whatever item is still selected in the
                // combo box.
                if (SortBySelectChecked)
                {
                    string register = SortByTagSelectedItem; 
                    register = State.Translator.TagTypeDescFromDisplay(register);
                    return register;
                }
                else return string.Empty;
            }
            set
            {
                // A null or empty value is ignored, so it does not switch the dialog back to
                // "none".
                if (string.IsNullOrEmpty(value)) return;
                var magister = value;
                // Turning on select mode also enables the tag combo box through
                // SortBySelectChecked's setter.
                SortBySelectChecked = true;
                SortByTagSelectedItem = State.Translator.TagTypeDescToDisplay(magister);
            }
        }

        public bool OpenEnabled
        {
            get { return _model.OpenEnabled; }
            set
            {
                _model.OpenEnabled = value;
                OnChange("OpenEnabled");
            }
        }

        public bool SaveEnabled
        {
            get { return _model.SaveEnabled; }
            set
            {
                _model.SaveEnabled = value;
                OnChange("SaveEnabled");
            }
        }

        public bool ApplyNowEnabled
        {
            get { return _model.ApplyNowEnabled; }
            set
            {
                _model.ApplyNowEnabled = value;
                OnChange("ApplyNowEnabled");
            }
        }

        // Activities
        #region Activities

        public bool ActsAllChecked
        {
            // Notifies both radio properties because ActsSelChecked is derived from this one. The
            // event runs before ActsTextEnabled is updated, so handlers still see the old enabled
            // state.
            get { return _model.ActsAllChecked; }
            set
            {
                _model.ActsAllChecked = value;
                OnChange("ActsAllChecked");
                OnChange("ActsSelChecked");
                if (ActivityFilterChanged != null) ActivityFilterChanged();
                SetActivitySFEnabled();
            }
        }

        public bool ActsVisible
        {
            get { return _model.ActsVisible; }
            set
            {
                _model.ActsVisible = value;
                OnChange("ActsVisible");
            }
        }

        public bool ActsTextEnabled
        {
            get { return _model.ActsTextEnabled; }
            set
            {
                _model.ActsTextEnabled = value;
                OnChange("ActsTextEnabled");
            }

        }

        public string ActsText
        {
            get { return _model.ActsText; }
            set
            {
                _model.ActsText = value;
                OnChange("ActsText");
            }
        }
        /// <summary>
        /// Has no storage of its own; it negates ActsAllChecked in both directions.
        /// </summary>
        public bool ActsSelChecked
        {
            get { return !ActsAllChecked; }
            set { ActsAllChecked = !value; }
        }
        #endregion
        // Categories
        #region Categories

        public bool CatsAllChecked
        {
            // Same sequence as ActsAllChecked: both radio notifications, then
            // CategoryFilterChanged, then the text enabled state.
            get { return _model.CatsAllChecked; }
            set
            {
                _model.CatsAllChecked = value;
                OnChange("CatsAllChecked");
                OnChange("CatsSelChecked");

                if (CategoryFilterChanged != null) CategoryFilterChanged();

                SetCategorySFEnabled();
            }
        }

        public bool CatsVisible
        {
            get { return _model.CatsVisible; }
            set
            {
                _model.CatsVisible = value;
                OnChange("CatsVisible");
            }
        }

        public bool CatsTextEnabled
        {
            get { return _model.CatsTextEnabled; }
            set
            {
                _model.CatsTextEnabled = value;
                OnChange("CatsTextEnabled");
            }

        }

        public string CatsText
        {
            get { return _model.CatsText; }
            set
            {
                _model.CatsText = value;
                OnChange("CatsText");
            }
        }
        public bool CatsSelChecked
        {
            get { return !CatsAllChecked; }
            set { CatsAllChecked = !value; }
        }

        #endregion

        /// <summary>
        /// The constructor sets this from feature availability.
        /// </summary>
        public bool CovsVisible
        {
            get { return _model.CovsVisible; }
            set
            {
                _model.CovsVisible = value;
                OnChange("CovsVisible");
            }
        }
        //Coverages
        #region Coverages

        public bool CovsAllChecked
        {
            // Same sequence as ActsAllChecked, using CoverageFilterChanged.
            get { return _model.CovsAllChecked; }
            set
            {
                _model.CovsAllChecked = value;
                OnChange("CovsAllChecked");
                OnChange("CovsSelChecked");

                if (CoverageFilterChanged != null) CoverageFilterChanged();

                SetCoverageSFEnabled();
            }
        }

        public bool CovsTextEnabled
        {
            get { return _model.CovsTextEnabled; }
            set
            {
                _model.CovsTextEnabled = value;
                OnChange("CovsTextEnabled");
            }
        }

        public string CovsText
        {
            get { return _model.CovsText; }
            set
            {
                _model.CovsText = value;
                OnChange("CovsText");
            }
        }

        public bool CovsSelChecked
        {
            get { return !CovsAllChecked; }
            set { CovsAllChecked = !value; }
        }
        #endregion

        //Sorting
        #region Sorting

        public List<string> SortByTagItems
        {
            get { return _model.SortByTagItems; }
            set
            {
                _model.SortByTagItems = value;
                OnChange("SortByTagItems");

            }
        }

        public string SortByTagSelectedItem
        {
            get { return _model.SortByTagSelectedItem; }
            set
            {
                _model.SortByTagSelectedItem = value;
                OnChange("SortByTagSelectedItem");
            }
        }

        /// <summary>
        /// The setter writes the model field directly. Unlike SortBySelectChecked, it raises no
        /// change notification and leaves SortByTagEnabled unchanged.
        /// </summary>
        public bool SortByNoneChecked
        {
            get { return !_model.SortBySelectChecked; }
            set { _model.SortBySelectChecked = !value; }
        }

        public bool SortBySelectChecked
        {
            get { return _model.SortBySelectChecked; }
            set
            {
                // The tag combo box is enabled exactly when select mode is on, and both radio
                // properties are notified.
                _model.SortBySelectChecked = value;
                SortByTagEnabled = value;
                OnChange("SortBySelectChecked");
                OnChange("SortByNoneChecked");
            }
        }

        public bool SortByTagEnabled
        {
            get { return _model.SortByTagEnabled; }
            set
            {
                _model.SortByTagEnabled = value;
                OnChange("SortByTagEnabled");
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// State comes from the model given to the base constructor, so the editor pane can be
        /// built only after base(model). Coverages stay visible only when Coverage_Eval_Pro is
        /// available and QnA is not.
        /// </summary>
        public FilterDlgPresenter(FilterDlgModel model)
            : base(model)
        {
            // Initialize filters. 
            EditorPanePresenter = new TagFilterEditorPanePresenter(new TagFilterEditorPaneModel(State));
            // Removed again in CleanUpMemory.
            EditorPanePresenter.ValidityChanged += EditorPaneValidityChanged;
            CovsVisible = true;
            if (!State.IsAvailable(AvailableEnum.Coverage_Eval_Pro)) CovsVisible = false;
            if (State.IsAvailable(AvailableEnum.QnA)) CovsVisible = false;
        }

        /// <summary>
        /// The commands are null until this runs, so bindings created before then find no command.
        /// </summary>
        public override void Initialized()
        {
            ApplyNowClick = new RelayCommand(ApplyNowClickHandler);
            CancelClick = new RelayCommand(CancelClickHandler);
            HelpClick = new RelayCommand(ShowHelp);
            ActSLClick = new RelayCommand(ActsSmartListClick);
            CatSLClick = new RelayCommand(CatsSmartListClick);
            CovSLClick = new RelayCommand(CovsSmartListClick);
            OpenClick = new RelayCommand(OpenClickHandler);
            SaveClick = new RelayCommand(SaveClickHandler);
        }

        public override void CleanUpMemory()
        {
            // Unsubscribes before base cleanup so the editor pane no longer calls into this
            // presenter.
            EditorPanePresenter.ValidityChanged -= EditorPaneValidityChanged;
            base.CleanUpMemory();
        }
        #region SmartListHandlers
        /// <summary>
        /// These handlers only raise the events. With no subscriber, a click does nothing.
        /// </summary>
        private void ActsSmartListClick()
        {
            if (ActivitySLClicked != null)
                ActivitySLClicked();
        }
        private void CatsSmartListClick()
        {
            if (CategorySLClicked != null)
                CategorySLClicked();
        }

        private void CovsSmartListClick()
        {
            if (CoverageSLClicked != null)
                CoverageSLClicked();

        }
        #endregion

        /// <summary>
        /// The name dialog receives the editor pane's current filters, not the last applied ones.
        /// If ShowSaveWindow is null, the child presenter is created but never shown.
        /// </summary>
        private void SaveClickHandler()
        {
            var filterNameModel = new FilterNameModel(State);
            FilterNamePresenter fnPresenter = new FilterNamePresenter(filterNameModel, EditorPanePresenter.TagFilters);
            fnPresenter.WindowClosedEvent += model => {
            var dre = fnPresenter.DialogResult;
                
                // Open can only be turned on here: an accepted save enables it, and a cancelled or
                // unset result leaves it as it was.
                OpenEnabled |= (dre.HasValue && dre.Value);
            };

            if (ShowSaveWindow != null) ShowSaveWindow(fnPresenter);
        }

        /// <summary>
        /// Opens the saved-filter list. The selected filters go into the editor through TagFilters,
        /// which does not change the applied result.
        /// </summary>
        private void OpenClickHandler()
        {
            var slModel = new TagFilterSLModel(State);
            TagFilterSLPresenter slPresenter = new TagFilterSLPresenter(slModel);
            slPresenter.WindowClosedEvent += model => {
                // Filters are loaded only when the dialog was accepted and a row is selected.
                if (model.DialogAccepted)
                {
                    var row = model.SelectedRow;
                    if (row != null)
                    {
                        TagFilters = slPresenter.Filters;
                    }
                }
                // Runs whether or not the dialog was accepted. A null or empty saved list turns
                // Open off.
                var data = slModel.ListData;
                OpenEnabled = data != null && data.Count > 0;
            };
            if (ShowOpenWindow != null) ShowOpenWindow(slPresenter);
        }

    }
}
