/*
 * Presents the view-filters dialog by passing nearly every call and property straight through to
 * its ViewFiltersModel. Filter options, pick lists, relational items and tag filters all live in
 * the model, and the presenter holds no state of its own. Its one piece of logic is in
 * GetNewTagFilter: for contact tags it attaches a command that raises ShowContactSmartList with
 * the model's state and that tag filter. The dialog ends through Save, which hands the set of
 * active filters to the model, or through Cancel.
 */
using System;
using System.Collections.Generic;
using Ixrerio.MP.EWD.Model;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using System.Collections.ObjectModel;
using Core.MP;
using Ixrerio.Interface.ITables;
using Core.Data;
using TagFilter = Ixrerio.Busi.EstimateData.TagFilter;

namespace Ixrerio.MP.EWD.Presenter
{
    public class ViewFiltersPresenter : PresenterDialog<ViewFiltersModel>
    {
        
        // PR-ARS-129 allows us to implement a particular handler for each tagtype. or just a catch all
        public event Action<IXm8State, TagFilter> ShowContactSmartList;

        /// <summary>
        /// The model goes to the base class, and every member below reads and writes it through
        /// _model.
        /// </summary>
        public ViewFiltersPresenter(ViewFiltersModel model)
            : base(model) 
        { 
        }

        #region Common Methods

        /// <summary>
        /// There is nothing to set up here, because all state comes from the model passed to the
        /// constructor.
        /// </summary>
        public override void Initialized()
        {
        }

        /// <summary>
        /// tagName defaults to null, so callers asking for a filter that is not a tag filter can
        /// leave it out.
        /// </summary>
        public SelectableFilter GetFilterOption(FilterOptions.Filter filter, string tagName = null)
        {
            return _model.GetFilterOption(filter, tagName);
        }

        public void ToggleFilterOptionIsSelectable(SelectableFilter selectableFilter, bool isSelectable)
        {
            _model.ToggleFilterOptionIsSelectable(selectableFilter, isSelectable);
        }

        public TagFilter GetNewTagFilter(string tagName, TagTypeEnum tagType)
        {
            // The model builds the filter, and only contact tags get extra behaviour below.
            TagFilter tagFilter = _model.GetNewTagFilter(tagName, tagType);

            if(tagType == TagTypeEnum.Contact)
            {
                // SecondValue holds a command here rather than a value; invoking it raises
                // ShowContactSmartList with the model's state and this same tagFilter, which the
                // lambda captures.
                tagFilter.SecondValue = new RelayCommand<object>((object p) => 
                { 
                    // With no subscriber the command does nothing instead of throwing.
                    if(ShowContactSmartList != null)
                    {
                      ShowContactSmartList(_model.Xm8State, tagFilter);  
                    }
                });
            }
            
            return tagFilter;
        }

        #endregion // Common Methods
        #region Properties

        /// <summary>
        /// Read-only here, since the list itself comes from the model.
        /// </summary>
        public ObservableCollection<SelectableFilter> FilterOptionsList
        {
            get { return _model.FilterOptionsList; }
        }

        /// <summary>
        /// These collection properties pass through to the model in both directions and keep
        /// nothing in the presenter.
        /// </summary>
        public Dictionary<string, ObservableCollection<ISelectable>> PickListOptions
        {
            get { return _model.PickListOptions; }
            set { _model.PickListOptions = value; }
        }

        public ObservableCollection<ISelectable> Activities
        {
            get { return _model.Activities; }
            set { _model.Activities = value; }
        }

        public ObservableCollection<ISelectable> Statuses
        {
            get { return _model.Statuses; }
            set { _model.Statuses = value; }
        }

        [NotNullAttribute]
        public ObservableCollection<ISelectable> LastModifiedByUsers
        {
            get { return _model.LastModifiedByUsers; }
            set { _model.LastModifiedByUsers = value; }
        }

        public ObservableCollection<ISelectable> UsedCategories
        {
            get { return _model.UsedCategories; }
            set { _model.UsedCategories = value; }
        }

        public ObservableCollection<ISelectable> UsedSelectors
        {
            get { return _model.UsedSelectors; }
            set { _model.UsedSelectors = value; }
        }

        public ObservableCollection<ISelectable> UsedCoverages
        {
            get { return _model.UsedCoverages; }
            set { _model.UsedCoverages = value; }
        }

        public ObservableCollection<ISelectable> PricedByUsers
        {
            get { return _model.PricedByUsers; }
            set { _model.PricedByUsers = value; }
        }

        public ObservableCollection<ISelectable> AddedByUsers
        {
            get { return _model.AddedByUsers; }
            set { _model.AddedByUsers = value; }
        }

        public ObservableCollection<ISelectable> DepreciationChangedByUsers
        {
            get { return _model.DepreciationChangedByUsers; }
            set { _model.DepreciationChangedByUsers = value; }
        }

        #endregion //Properties
        #region Relational Filters

        /// <summary>
        /// Returns a new relational item for the filter.
        /// </summary>
        public RelationalItem GetNewRelationalItem(FilterOptions.Filter filter)
        {
            return _model.GetNewRelationalItem(filter);
        }

        /// <summary>
        /// This overload names the filter the item belongs to; the overload below takes only the
        /// item.
        /// </summary>
        public void RemoveRelationalItem(FilterOptions.Filter filter, RelationalItem item)
        {
            _model.RemoveRelationalItem(filter, item);
        }

        public void RemoveRelationalItem(RelationalItem item)
        {
            _model.RemoveRelationalItem(item);
        }

        public void RemoveTagFilter(TagFilter tagFilter)
        {
            _model.RemoveTagFilter(tagFilter); 
        }

        #endregion // Relational Filters

        /// <summary>
        /// The property shares its name with its type, so FilterOptions.Filter elsewhere in this
        /// class still resolves to the nested type under C#'s name lookup rules.
        /// </summary>
        public FilterOptions FilterOptions
        {
            get { return _model.FilterOptions; }
            set { _model.FilterOptions = value; }
        }

        #region Close Methods with Apply Btn

        /// <summary>
        /// The HashSet means each active filter reaches the model only once, however many times the
        /// view added it.
        /// </summary>
        public void Save(HashSet<FilterOptions.Filter> activeFilters)
        {
            _model.Save(activeFilters);
        }

        public void Cancel()
        {
            _model.Cancel();
        }

        #endregion // Close Methods with Apply Btn


       

    }
}
