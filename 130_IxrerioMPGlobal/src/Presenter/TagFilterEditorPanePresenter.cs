/*
 * Holds a list of tag filter editors and combines their filters into one TagFilterCollection,
 * joined by AND or OR. Each editor made by AddTagFilterEditor has its TagChanged,
 * FilterTypeChanged and CriteriaChanged events wired to CheckValidity and its RemoveClicked wired
 * to RemoveTagFilterEditor. The AddRemoveTagFilterToView callback tells the view to show or drop
 * each editor. CheckValidity tracks whether every editor is valid, enables the add link and raises
 * ValidityChanged when that result changes. SetTags pushes the tag collections to every editor,
 * and SetTagFilters replaces all editors with one per stored filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ixrerio.MP.Global.Model;
using Core.Data;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.Global.Presenter
{
    public class TagFilterEditorPanePresenter : Presenter<TagFilterEditorPaneModel>
    {
        #region Events
        public event VoidDelegate ValidityChanged;
        #endregion
        #region Vars
        /// <summary>
        /// Called with true after an editor is created and with false before it is dropped, so the
        /// view can add or remove its control.
        /// </summary>
        public Action<TagFilterEditorBasePresenter, bool> AddRemoveTagFilterToView;
        /// <summary>
        /// Stops RemoveTagFilterEditor from re-entering itself, for instance through the view
        /// callback.
        /// </summary>
        private bool _removing;
        private bool _isValid;
        /// <summary>
        /// Stops CheckValidity from re-entering itself when a ValidityChanged handler reads
        /// IsValid.
        /// </summary>
        private bool _checkingValidity;
        #endregion
        #region Properties
        public List<TagFilterEditorBasePresenter> TagEditorPresenters { get; set; }
        public IXm8State State
        {
            get { return _model.State; }
            set { _model.State = value; }
        }
        private List<TagCollection> AllTags
        {
            get { return _model.AllTags; }
            set { _model.AllTags = value; }
        }
        public bool IsValid
        {
            get
            {
                // Reading IsValid recomputes validity, so it can raise ValidityChanged as a side
                // effect.
                CheckValidity();
                return _isValid;
            }
        }
        public TagFilterCollection TagFilters
        {
            get
            {
                TagFilterCollection filters = new TagFilterCollection();
                // AllChecked true joins the filters with AND; otherwise FilterAnd is false.
                filters.FilterAnd = AllChecked;
                foreach (TagFilterEditorBasePresenter tfe in TagEditorPresenters)
                {
                    // Editors whose filter renders as an empty string are left out. Each TagFilter
                    // read builds a new object, so the filter added is a second build.
                    if (tfe != null && tfe.TagFilter.ToString().Length > 0)
                    {
                        filters.Add(tfe.TagFilter);
                    }
                }
                return filters;
            }
        }

        public ICommand AddClick { get; set; }
        public bool AddLinkEnabled
        {
            get { return _model.AddLinkEnabled; }
            set 
            { 
                _model.AddLinkEnabled = value;
                OnChange("AddLinkEnabled");
            }
        }
        public bool AllChecked
        {
            get { return _model.AllChecked; }
            set 
            { 
                _model.AllChecked = value;
                OnChange("AllChecked");
            }
        }
        public bool AnyChecked
        {
            get { return _model.AnyChecked; }
            set 
            { 
                _model.AnyChecked = value;
                OnChange("AnyChecked");
            }
        }
        #endregion
        #region Construct
        public TagFilterEditorPanePresenter([NotNull] TagFilterEditorPaneModel model)
            : base(model)
        {
            AddClick = new RelayCommand(AddClickHandler);
            TagEditorPresenters = new List<TagFilterEditorBasePresenter>();
            // The list is empty, so validity comes out true, which differs from the false default;
            // the add link is therefore enabled from the start.
            CheckValidity();
        }

        #endregion
        #region Procedures and Functions

        #region Tools
        public override void Initialized()
        {
        }
        public void CleanUp()
        {
        }
        private void CheckValidity()
        {
            if (!_checkingValidity)
            {
                _checkingValidity = true;
                bool valid = true;
                if (TagEditorPresenters.Count > 0)
                {
                    foreach (TagFilterEditorBasePresenter _tgEditor in TagEditorPresenters)
                    {
                        if (!_tgEditor.IsValid())
                            valid = false;
                    }
                }
                // AddLinkEnabled and ValidityChanged change only when the result flips, so
                // repeated checks with the same result raise nothing.
                if (valid != _isValid)
                {
                    _isValid = valid;
                    if (valid || TagEditorPresenters.Count == 0)
                        AddLinkEnabled = true;
                    else
                        AddLinkEnabled = false;
                    if (ValidityChanged != null)
                        ValidityChanged();
                }
                _checkingValidity = false;
            }
        }

        #region Incomplete
        private TagFilterEditorBasePresenter AddTagFilterEditor()
        {
            // Each editor gets its own model built on the shared State.
            TagFilterEditorBasePresenter tagBasePres = new TagFilterEditorBasePresenter(new TagFilterEditorBaseModel(State));
            tagBasePres.TagChanged += new VoidDelegate(CheckValidity);
            tagBasePres.FilterTypeChanged += new VoidDelegate(CheckValidity);
            tagBasePres.RemoveClicked += new Action<TagFilterEditorBasePresenter>(RemoveTagFilterEditor);
            tagBasePres.CriteriaChanged += new VoidDelegate(CheckValidity);
            // Handing over the tags fills the editor's list of selectable names.
            tagBasePres.AllTags = AllTags;
            TagEditorPresenters.Add(tagBasePres);

            if (AddRemoveTagFilterToView != null)
                AddRemoveTagFilterToView(tagBasePres, true);
            return tagBasePres;
        }

        public void SetTagFilters(TagFilterCollection tfc)
        {
            // Only one of the two flags is set here; the other keeps its value.
            if (tfc.FilterAnd)
                AllChecked = true;
            else
                AnyChecked = true;
            // Walks backwards because RemoveTagFilterEditor removes each item from this same list.
            for (int i = TagEditorPresenters.Count - 1; i >= 0; i--)
            {
                RemoveTagFilterEditor(TagEditorPresenters[i]);
            }
            TagEditorPresenters.Clear();
            TagFilterEditorBasePresenter tagBasePres;
            foreach (TagFilter tf in tfc)
            {
                tagBasePres = AddTagFilterEditor();
                // Loading through the TagFilter setter sets the tag, comparison, criteria and
                // negate flag in the order that setter needs.
                tagBasePres.TagFilter = tf;
            }
            CheckValidity();
        }

        public void SetTags(List<TagCollection> tags)
        {
            AllTags = tags;
            // Every existing editor gets the same list and rebuilds its names.
            foreach (TagFilterEditorBasePresenter tgEditor in TagEditorPresenters)
            {
                tgEditor.AllTags = AllTags;
            }
        }

        #endregion

        #endregion

        #region Events
        private void AddClickHandler()
        {
            AddTagFilterEditor();
            CheckValidity();
        }
        private void RemoveTagFilterEditor(TagFilterEditorBasePresenter tagBasePres)
        {
            if (!_removing)
            {
                _removing = true;
                if (tagBasePres == null)
                {
                    _removing = false;
                    return;
                }
                if (AddRemoveTagFilterToView != null)
                    AddRemoveTagFilterToView(tagBasePres, false);
                TagEditorPresenters.Remove(tagBasePres);
                // A new delegate over the same target and method equals the one added, so these
                // lines detach the handlers.
                tagBasePres.TagChanged -= new VoidDelegate(CheckValidity);
                tagBasePres.FilterTypeChanged -= new VoidDelegate(CheckValidity);
                tagBasePres.RemoveClicked -= new Action<TagFilterEditorBasePresenter>(RemoveTagFilterEditor);
                tagBasePres.CriteriaChanged -= new VoidDelegate(CheckValidity);
                tagBasePres.CleanUp();
                _removing = false;
            }
            // Runs even when the guard skipped the removal, so validity always reflects the
            // current list.
            CheckValidity();
        }
        #endregion
        #endregion
    }
}
