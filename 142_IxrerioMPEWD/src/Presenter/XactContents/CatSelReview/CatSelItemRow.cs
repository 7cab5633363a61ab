/*
 * Holds one row of the CatSel review grid: it wraps a review item and its transfer item, tracks
 * how far the search for that item has got, and shows either the top suggestion or the approved
 * selector. Suggestions arrive through SearchCallback, and SearchStarted marks a new search.
 * Approval goes through ApproveSelector, which sets the state to APPROVED, stores the selector and
 * writes the new category and selector codes back to the review item before calling the save
 * callback with the row's key. Changes are announced by posting Refresh, often followed by the
 * suggested-status callback, through the injected dispatch action. CleanUp drops the delegates,
 * brushes and references.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Media;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using Res = Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
    public class CatSelItemRow : INotifyPropertyChangedHandler, IAlternatable
    {
        /// <summary>
        ///     If brushes are used in a binding, requests to the DependencyPropertyChanged
        ///     manager can cause a memory leak unless the brush is stored outside of the
        ///     viewModel. Brushes are passed in via the ctor.
        /// </summary>
        [NotNullAttribute]
        private Brush _blackBrush;

        /// <summary>
        /// Every Refresh and status callback below is posted through this action rather than called
        /// directly; CleanUp sets it to null.
        /// </summary>
        [NotNullAttribute]
        private Action<Action> _dispatch;
        /// <summary>
        /// Called with this row after approval, after a suggested row starts a new search, and
        /// after refreshed search results.
        /// </summary>
        [NotNullAttribute]
        private Action<CatSelItemRow> _itemSuggestedStatusChanged;

        /// <summary>
        /// Taken from edPl.ED in the constructor; it turns display category and selector text into
        /// the codes stored on the review item and supplies the miscellaneous selector display
        /// text.
        /// </summary>
        private Translator _translator;

        [NotNullAttribute]
        private Brush _grayBrush;

        /// <summary>
        /// Used to look up a price-list item for a category and selector when the category changes.
        /// </summary>
        [NotNullAttribute]
        internal EDPL EdPl { get; private set; }

        /// <summary>
        /// The review item this row edits; approval writes NewCat, NewSel and SelChanged to it.
        /// </summary>
        [NotNullAttribute]
        public readonly ManagementInformationReviewItem CatSelItem;

        [NotNullAttribute]
        public ObservableCollection<CategoryInfo> CategoryCollection { get; private set; }

        /// <summary>
        /// Starts as STOPPED, and its value drives the suggestion display, both sort orders, the
        /// brush and the status icon.
        /// </summary>
        [NotNullAttribute]
        private CatSelSearchState _searchState;

        /// <summary>
        /// The last approved selector, which is null until something is approved.
        /// </summary>
        private SelectorInfo _selector;

        [NotNullAttribute]
        public int ItemNumber
        {
            get { return CatSelItem.TrItem.LineNumber; }
        }
        
        [NotNullAttribute]
        public string Room
        {
            get { return CatSelItem.Room ?? string.Empty; }
        }

        [NotNullAttribute]
        public string Description
        {
            get { return CatSelItem.DispDesc ?? string.Empty; }
        }

        [NotNullAttribute]
        public RelayCommand ApproveCommand { get; set; }
        
        [NotNullAttribute]
        public int Key { get; private set; }

        [NotNullAttribute]
        public Action<int, bool> SaveChangesToEstimate { get; set; }

        /// <summary>
        /// The first entry of Suggestions is taken as the best one; an empty list gives null.
        /// </summary>
        [CanBeNullAttribute]
        internal CatSelSuggestion CurrentSuggestion
        {
            get
            {
                if (Suggestions.Count == 0) return null;
                return Suggestions[0];
            }
        }

        /// <summary>
        /// While suggesting, this shows the top suggestion's description; otherwise it shows the
        /// approved selector's description, or an empty string when nothing is approved.
        /// </summary>
        [CanBeNullAttribute]
        public string CatSelDescription
        {
            get
            {
                if(!IsSuggesting || CurrentSuggestion == null)
                    return (_selector != null ? _selector.Description : string.Empty);
                return CurrentSuggestion.Selector.Description;
            }
        }

        /// <summary>
        /// Comes from the constructor and may be null; it is shown only while the row is not
        /// approved.
        /// </summary>
        internal string InitialCategory { get; private set; }

        /// <summary>
        /// The priority order is: the top suggestion while suggesting, then InitialCategory if the
        /// row is not approved, then the approved selector's category. For example, a SEARCHING row
        /// with InitialCategory set shows that category, but once approved it shows the selector's
        /// category even though InitialCategory is still set.
        /// </summary>
        [NotNullAttribute]
        public string DisplayCategory
        {
            get
            {
                if (IsSuggesting && CurrentSuggestion != null)
                {
                    return CurrentSuggestion.Selector.Category ?? string.Empty;
                }

                if (!IsCategorized && InitialCategory != null)
                {
                    return InitialCategory;
                }

                if (_selector != null)
                {
                    return _selector.Category ?? string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Finds the CategoryInfo whose Code equals DisplayCategory, giving null when the category
        /// is empty or is not in CategoryCollection.
        /// </summary>
        public CategoryInfo DisplayCategoryAsCategoryItems
        {
            get 
            { 
                string category = DisplayCategory;
                return string.IsNullOrEmpty(category) ? null : CategoryCollection.FirstOrDefault(cat => cat != null && cat.Code == category);
            }
        }

        /// <summary>
        /// The getter always returns null, so only the setter does work: picking a category builds
        /// a selector and approves it at once.
        /// </summary>
        public CategoryInfo Category
        {
            get { return null; }
            set
            {
                // The setter does nothing when no category is given or the approved selector
                // already has this category, so the same change is not committed again.
                if (value == null || (_selector != null && _selector.Category == value.Code)) return;

                ItemDoc itemDoc;
                SelectorInfo selectorInfo;
                // The transfer item's unit price carries over into the new selector.
                double unitPrice = CatSelItem.TrItem.GetUnitPrice("+",2);

                // The current display selector is kept when the price list has an item for it
                // under the new category, using that item's description. Otherwise the row falls
                // back to the miscellaneous selector with the category's own description. For
                // example, with X approved under category A and the user picking B, the row
                // becomes B/X if B/X exists in the price list.
                if(_selector != null && !string.IsNullOrEmpty(_selector.DisplaySelector) && EdPl.PL.GetItem(value.Code, _selector.DisplaySelector, out itemDoc))
                {
                    selectorInfo = new SelectorInfo(value.Code, _selector.DisplaySelector, itemDoc.Description, unitPrice);
                }
                else
                {
                    selectorInfo = new SelectorInfo(value.Code, _translator.MiscSelCodeToDisplay, value.DisplayDesc,  unitPrice);
                }
                
                ApproveSelector(selectorInfo);
                SysAction.RunAction(_dispatch, Refresh); 
            }
        }

        /// <summary>
        /// Follows the same priority as DisplayCategory but without InitialCategory: the suggestion
        /// while suggesting, then the approved selector, else an empty string.
        /// </summary>
        [NotNullAttribute]
        public string DisplaySelector
        {
            get
            {
                if (IsSuggesting && CurrentSuggestion != null)
                {
                    return CurrentSuggestion.Selector.DisplaySelector ?? string.Empty;
                }

                if (_selector == null || string.IsNullOrEmpty(_selector.DisplaySelector))
                {
                    return string.Empty;
                }

                return _selector.DisplaySelector;
            }
        }

        /// <summary>
        /// Unlike DisplaySelector, this returns the SelectorInfo itself, and it is null when
        /// nothing is suggested or approved.
        /// </summary>
        public SelectorInfo InitialSelector
        {
            get
            {
                if (IsSuggesting && CurrentSuggestion != null)
                {
                    return CurrentSuggestion.Selector;
                }
                return _selector;
            }
        }

        /// <summary>
        /// The getter always returns null; setting the property approves a selector chosen in the
        /// editor.
        /// </summary>
        [CanBeNullAttribute]
        public SelectorInfo Selector
        {
            get { return null; }
            set
            {
                //ignore fake selector info when users have only typed the category
                if (value == null || (value is MessageMasqueradingAsSelectorInfo)) return;

                SelectorInfo selToApprove = null;
                string miscSelDisp = _translator.MiscSelCodeToDisplay;
                string catFromCatSelected = DisplayCategory;

                // A value with its own category is approved as it is. A value without one is
                // paired with the category now shown on the row, at a price of zero. For example,
                // if the row shows A and the user types selector 12 with no category, A/12 is
                // approved.
                if (!string.IsNullOrEmpty(value.Category))
                {
                    selToApprove = value;
                }
                else if (!string.IsNullOrEmpty(catFromCatSelected))
                {
                    selToApprove = new SelectorInfo(catFromCatSelected, value.DisplaySelector, value.Description, 0);
                }
                else if (value.DisplaySelector == miscSelDisp)
                {
                    if (catFromCatSelected == MiscStrings.MILCategoryCode)
                    {
                        selToApprove = new SelectorInfo(catFromCatSelected, miscSelDisp, MiscStrings.MILCategoryDesc, 0);
                    }
                    else if (CategoryCollection.Select(
                        catItem => catItem != null ? catItem.Code : string.Empty).Contains(catFromCatSelected))
                    {
                        selToApprove = new SelectorInfo(catFromCatSelected, miscSelDisp, MiscStrings.MILCategoryDesc, 0);
                    }
                }

                // When no branch chose a selector, nothing is approved or refreshed and the row
                // keeps its state.
                if (selToApprove != null)
                {
                    ApproveSelector(selToApprove);
                    SysAction.RunAction(_dispatch, Refresh);
                }
            }
        }

        internal CatSelSearchState SearchState
        {
            get { return _searchState; }
            set
            {
                if (_searchState == value) return;
                if (_searchState == CatSelSearchState.SUGGESTED ||
                    value == CatSelSearchState.SUGGESTED)
                {
                    _searchState = value;
                }
                else
                {
                    _searchState = value;
                }
            }
        }

        /// <summary>
        /// SearchCallback replaces the whole collection when results arrive; it starts out empty.
        /// </summary>
        public BatchObservableCollection<CatSelSuggestion> Suggestions { get; set; }
        
        public bool IsSuggesting
        {
            get { return SearchState == CatSelSearchState.SUGGESTED; }
        }

        /// <summary>
        /// Only APPROVED counts as categorized, so a row that merely has suggestions does not.
        /// </summary>
        public bool IsCategorized
        {
            get { return SearchState == CatSelSearchState.APPROVED; }
        }

        public bool HasSuggestions
        {
            get
            {
                return Suggestions != null && Suggestions.Count > 0;
            }
        }

        public int AlternationIndex { get; set; }

        /// <summary>
        /// Ranks rows by status: approved first, then suggested, no results, searching and stopped;
        /// any other state sorts last at int.MaxValue.
        /// </summary>
        public int SearchStatusSortOrder
        {
            get
            {
                switch (SearchState)
                {
                    case CatSelSearchState.APPROVED:
                        return 0;
                    case CatSelSearchState.SUGGESTED:
                        return 1;
                    case CatSelSearchState.COMPLETED_NO_RESULTS:
                        return 2;
                    case CatSelSearchState.SEARCHING:
                        return 3;
                    case CatSelSearchState.STOPPED:
                        return 4;
                    default:
                        return int.MaxValue;
                }
            }
        }
        
        // PR-ARS-129
        // Approval Column sort order so rows with suggestions and NOT selected
        // are first. Then rows with suggestions. Then rows with nothing.
        public int ApprovalColumnSortOrder
        {
            get 
            {
                // A row approved after getting suggestions ranks 1, and a row with no suggestions
                // ranks 2 whether or not it is approved.
                if (HasSuggestions && !IsCategorized)
                {
                    return 0;
                }
                else if (HasSuggestions)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }
        
        /// <summary>
        /// The setter raises no notification; UserSelectedSuggestion clears this flag and raises
        /// the change itself.
        /// </summary>
        public bool IsSuggestionDropDownOpen { get; set; }

        /// <summary>
        /// The item's text styles, read from its transfer item as the inventory grid's rows read them;
        /// "highlighted" is the item's skipped-pricing flag.
        /// </summary>
        public bool IsBold => CatSelItem.TrItem.Bold;

        public bool IsUnderline => CatSelItem.TrItem.Underline;

        public bool IsHighlighted => CatSelItem.TrItem.Skipped;

        /// <summary>
        /// Only approved rows draw in black; every other state draws in gray.
        /// </summary>
        [NotNullAttribute]
        public Brush CatAndSelAndCatSelDescriptionBrush
        {
            get { return (IsCategorized ? _blackBrush : _grayBrush); }
        }

        /// <summary>
        /// APPROVED and STOPPED rows, and any other unlisted state, get an empty string.
        /// </summary>
        [NotNullAttribute]
        public string StatusIndicatorImageSource
        {
            get
            {
                switch (SearchState)
                {
                    case CatSelSearchState.SEARCHING:
                        return "/Core.UI;component/Resources/busy_indicator.png";
                    case CatSelSearchState.COMPLETED_NO_RESULTS:
                        return "/Ixrerio.UI.EWD;component/Resources/NoResults.png";
                    case CatSelSearchState.SUGGESTED:
                        return "/Ixrerio.UI.EWD;component/Resources/results_fnd.png";
                    default:
                        return string.Empty;
                }
            }
        }

        [NotNullAttribute]
        public string StatusIndicatorToolTip
        {
            get
            {
                switch (SearchState)
                {
                    case CatSelSearchState.SEARCHING:
                        return Res.RS.PROJ_UI_AERIAL_SEARCHING;
                    case CatSelSearchState.COMPLETED_NO_RESULTS:
                        return Res.RS.EWD2_NO_RES;
                    case CatSelSearchState.SUGGESTED:
                        //PR-ARS-171
                        return Res.RS.COMPLETE_NO_ELIPSIS;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Each row starts STOPPED with an empty suggestion list and no approved selector, so it
        /// shows InitialCategory until a search result or an approval changes that.
        /// </summary>
        public CatSelItemRow(
            int key, 
            [NotNullAttribute] ManagementInformationReviewItem item, 
            [NotNullAttribute] ObservableCollection<CategoryInfo> categoryCollection, 
            [NotNullAttribute] EDPL edPl,
            [NotNullAttribute] Action<int,bool> saveChangesToEstimate,
            [NotNullAttribute] SolidColorBrush grayBrush,
            [NotNullAttribute] SolidColorBrush blackBrush,
            [CanBeNullAttribute] string initialCategory,
            [NotNullAttribute] Action<CatSelItemRow> itemSuggestedStatusChanged,
            [NotNullAttribute] Action<Action> dispatch)
        {
            Key = key;
            EdPl = edPl;
            _translator = edPl?.ED?.Translator;
            CatSelItem = item;
            _dispatch = dispatch;
            _searchState = CatSelSearchState.STOPPED;
            CategoryCollection = categoryCollection;
            SaveChangesToEstimate = saveChangesToEstimate;
            Suggestions = new BatchObservableCollection<CatSelSuggestion>();
            _grayBrush = grayBrush;
            _blackBrush = blackBrush;
            _itemSuggestedStatusChanged = itemSuggestedStatusChanged;
            InitialCategory = initialCategory;
            ApproveCommand = new RelayCommand(ApproveCurrentSuggestionCommand);
        }

        #region synchronous operations

        /// <summary>
        /// IsSuggesting is read before the switch to SEARCHING because afterwards it would be
        /// false; only a row leaving SUGGESTED reports a status change.
        /// </summary>
        internal void SearchStarted()
        {
            bool wasSuggesting = IsSuggesting;
            SearchState = CatSelSearchState.SEARCHING;
            if (wasSuggesting)
            {
                SysAction.RunAction(_itemSuggestedStatusChanged, this);
            }
            SysAction.RunAction(_dispatch, Refresh);
        }

        /// <summary>
        /// An empty property name in PropertyChangedEventArgs tells bindings that every property
        /// changed, so all the derived values are read again.
        /// </summary>
        internal void Refresh()
        {
            //PR-ARS-142 - previously refresh only refreshed a subset of properties
            OnChange(string.Empty);
        }

        /// <summary>
        /// Bound through ApproveCommand, this approves the top suggestion and posts one more
        /// refresh.
        /// </summary>
        private void ApproveCurrentSuggestionCommand()
        {
            ApproveCurrentSuggestion();
            SysAction.RunAction(_dispatch, Refresh);
        }

        /// <summary>
        /// Does nothing when there are no suggestions; supressSaveToEstimate is passed through to
        /// the save callback as its second argument.
        /// </summary>
        internal void ApproveCurrentSuggestion(bool supressSaveToEstimate = false)
        {
            CatSelSuggestion bestSuggestion = (Suggestions.Count > 0) ? Suggestions[0] : null;
            if (bestSuggestion != null)
            {
                ApproveSelector(bestSuggestion.Selector, supressSaveToEstimate);
            }
        }

        /// <summary>
        /// The suggestion is approved and the drop-down flag cleared before the dispatched work
        /// runs, so the refresh and the IsSuggestionDropDownOpen notification see the new values.
        /// </summary>
        internal void UserSelectedSuggestion([NotNullAttribute] CatSelSuggestion suggestion)
        {
            ApproveSelector(suggestion.Selector);
            IsSuggestionDropDownOpen = false;
            SysAction.RunAction(_dispatch, () =>
            {
                Refresh();
                SysAction.RunAction(_itemSuggestedStatusChanged, this);
                OnChange(() => IsSuggestionDropDownOpen);
            });
        }

        /// <summary>
        /// Marks the row approved, queues a refresh and a status callback through dispatch, then
        /// stores the selector and commits it; suppressActualCommit only reaches the save callback.
        /// </summary>
        internal void ApproveSelector([NotNullAttribute] SelectorInfo selector, bool suppressActualCommit = false)
        {
            SearchState = CatSelSearchState.APPROVED;
            SysAction.RunAction(_dispatch, () =>
            {
                Refresh();
                SysAction.RunAction(_itemSuggestedStatusChanged, this);
            });
            _selector = selector;
            CommitChangesToEstimate(selector, suppressActualCommit);
        }
        
        private void CommitChangesToEstimate([NotNullAttribute] SelectorInfo selector, bool suppressActualCommit)
        {
            // A selector without a category is only logged, and nothing is written or saved.
            if (selector.Category != null)
            {
                //PR-ARS-158 
                // NewCat code is only set when a Category is selected from the dropdown in the textbox,
                // but does not change when a new selector is selected if the category hasn't changed
                // since NewSelCode is a pairing of CategoryCode + Selector Display Code. We'll commit
                // the category, selector and selChanged here to keep it simple.
                var newCat = _translator.CatCodeFromDisplay(selector.Category);
                var newSel = _translator.SelCodeFromDisplay(selector.Category, selector.DisplaySelector);

                //PR 197252 / PR-ARS-158
                CatSelItem.SelChanged = (newSel != CatSelItem.NewSel || newCat != CatSelItem.NewCat);

                // NewCat and NewSel are overwritten only after SelChanged is worked out from their
                // old values; swapping the order would make SelChanged always false.
                CatSelItem.NewCat = newCat;
                CatSelItem.NewSel = newSel;
                // Marks the transfer item as reviewed even when the codes did not change.
                CatSelItem.TrItem.ManagementInformationReviewed = true;
                // The save callback receives the row's key and the suppress flag.
                SysAction.RunAction(SaveChangesToEstimate, Key, suppressActualCommit);
            }
            else
            {
                Log.WriteLog(LogLevel.Info, "Cat/Sel Review tried to udpate the transfer item (via a ManagementInformationReviewItem) with a null category");
            }
        }

        #endregion


        #region asynchronous callbacks

        /// <summary>
        /// An empty result leaves the old Suggestions in place and sets COMPLETED_NO_RESULTS, even
        /// on an approved row. A non-empty result replaces the list; an approved row stays
        /// approved, and any other row becomes SUGGESTED. For example, an approved row that
        /// receives three suggestions stays APPROVED, and its ApprovalColumnSortOrder becomes 1.
        /// When refresh is false, nothing is announced.
        /// </summary>
        internal void SearchCallback([NotNullAttribute] BatchObservableCollection<CatSelSuggestion> suggestions, bool refresh = false)
        {
            if (suggestions.Count == 0)
            {
                SearchState = CatSelSearchState.COMPLETED_NO_RESULTS;
            }
            else
            {
                Suggestions = suggestions;
                if (SearchState != CatSelSearchState.APPROVED)
                {
                    SearchState = CatSelSearchState.SUGGESTED;
                }
            }
            
            if (refresh)
            {
                SysAction.RunAction(_dispatch, () =>
                {
                    Refresh();
                    SysAction.RunAction(_itemSuggestedStatusChanged, this);
                });
            }
        }

        #endregion asynchronous callbacks


        #region INotifyPropertyChangedHandler
        public void OnChange(string propertyName)
        {
            // The handler is copied into a local before the null check, so a subscriber removed
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler h = this.PropertyChanged;
            if (h != null)
            {
                h(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This overload takes a property expression instead of a string and passes it to the
        /// extension method that raises the event.
        /// </summary>
        public void OnChange<T>([NotNullAttribute] Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChangedHandler

        /// <summary>
        /// Returns the text for the given column, and any column not listed gives an empty string.
        /// </summary>
        public string GetInfoFromColumnAsString(CatSelColumnName colName)
        {
            
            string s_retVal ="";
            switch(colName)
            {
                case CatSelColumnName.ItemNumber:
                    s_retVal=this.ItemNumber.ToString();
                    break;
                case CatSelColumnName.Room:
                    s_retVal=this.Room;
                    break;
                case CatSelColumnName.Description:
                    s_retVal=this.Description;
                    break;
                case CatSelColumnName.CatSelDescription:
                    s_retVal = this.CatSelDescription;
                    break;
            }
            return s_retVal;
        }

        /// <summary>
        /// Clears the delegates, brushes, translator and EDPL reference, while CatSelItem,
        /// CategoryCollection and Suggestions are left as they are; approving afterwards would use
        /// these null members.
        /// </summary>
        public void CleanUp()
        {
            EdPl = null;
            ApproveCommand = null;
            SaveChangesToEstimate = null;
            _dispatch = null;
            _itemSuggestedStatusChanged = null;
            _translator = null;
            _grayBrush = _blackBrush = null;
        }
    }
}
