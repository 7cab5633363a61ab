/*
 * Drives a dialog where the user chooses whether grouping is filtered by room name or by room
 * type, and ticks the individual items to include. FilterType and FilterItems are read through the
 * GroupingFilterOptionsModel. Setting FilterType raises notifications for the type, for the item
 * list and for the two derived radio-button flags. Select All and Deselect All set IsFiltered on
 * every item of the current list. OK and Cancel both go through Close, which sets DialogResult to
 * true or false and then calls CloseWindow.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class GroupingFilterOptionsPresenter : PresenterDialog<GroupingFilterOptionsModel>
    {
        #region Properties

        /// <summary>
        /// These strings are passed to OnChange by name, so each one must match its property name
        /// exactly or the bound view will not refresh.
        /// </summary>
        private const string PROPERTY_NAME_FILTER_TYPE = "FilterType";
        private const string PROPERTY_NAME_FILTER_ITEMS = "FilterItems";
        private const string PROPERTY_NAME_IS_FILTER_BY_ROOM_NAME_SELECTED = "IsFilterByRoomNameSelected";
        private const string PROPERTY_NAME_IS_FILTER_BY_ROOM_TYPE_SELECTED = "IsFilterByRoomTypeSelected";

        #region Model Properties
        public GroupingFilter.GroupingFilterType FilterType
        {
            get
            {
                return _model.FilterType;
            }
            set
            {
                _model.FilterType = value;

                //when the FilterType is changed, we have to update FilterItems collection
                OnChange(PROPERTY_NAME_FILTER_TYPE);
                OnChange(PROPERTY_NAME_FILTER_ITEMS);

                //when FilterItems does not change, these two properties should be changed manually.
                OnChange(PROPERTY_NAME_IS_FILTER_BY_ROOM_NAME_SELECTED);
                OnChange(PROPERTY_NAME_IS_FILTER_BY_ROOM_TYPE_SELECTED);
            }
        }

        public ObservableCollection<GroupingFilterOptionsItem> FilterItems
        {
            get
            {
                return _model.FilterItems;
            }
        }

        public bool IsFilterByRoomNameSelected
        {
            get
            {
                // This value is derived only from FilterType, so it refreshes only when the
                // FilterType setter raises its name. For example, setting RoomType makes this
                // false and IsFilterByRoomTypeSelected true.
                return FilterType == GroupingFilter.GroupingFilterType.RoomName;
            }
        }

        public bool IsFilterByRoomTypeSelected
        {
            get
            {
                return FilterType == GroupingFilter.GroupingFilterType.RoomType;
            }
        }

        [NotNull]
        public GroupingFilter GroupingFilter
        {
            get
            {
                return _model.GroupingFilter;
            }
        }
        #endregion

        #region ResourceProperties
        public string StrFilterName
        {
            get
            {
                return RS.GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_NAME;
            }
        }

        public string StrFilterType
        {
            get
            {
                return RS.GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_TYPE;
            }
        }

        public string StrSelectAll
        {
            get
            {
                return RS.GROUPING_FILTER_OPTIONS_LABEL_SELECT_ALL;
            }
        }

        public string StrDeselectAll
        {
            get
            {
                return RS.GROUPING_FILTER_OPTIONS_LABEL_DESELECT_ALL;
            }
        }

        public string StrOk
        {
            get
            {
                return Core.Data.Res.RS.OK;
            }
        }

        public string StrCancel
        {
            get
            {
                return Core.Data.Res.RS.CANCEL;
            }
        }
        #endregion

        #region Commands
        public ICommand FilterTypeSelectedCommand { get; private set; }
        public ICommand SelectAllCommand { get; private set; }
        public ICommand DeselectAllCommand { get; private set; }
        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        #endregion

        #endregion
        public GroupingFilterOptionsPresenter(GroupingFilterOptionsModel model) : base(model)
        {
            FilterTypeSelectedCommand = new RelayCommand<string>(OnFilterTypeSelectedCommand);
            SelectAllCommand = new RelayCommand(OnSelectAllCommand);
            DeselectAllCommand = new RelayCommand(OnDeselectAllCommand);
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);

            // The handler is attached to the collection instance that FilterItems returns at
            // construction time. Adding items to that instance or removing them from it re-raises
            // FilterItems.
            FilterItems.CollectionChanged += OnFilterItemsChanged;
        }

        private void OnFilterItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnChange(() => FilterItems);
        }

        private void OnFilterTypeSelectedCommand(string commandParameter)
        {
            // Enum.TryParse matches the command parameter against the GroupingFilterType names.
            // For example, "RoomName" selects RoomName, while a parameter that does not parse is
            // ignored and leaves FilterType as it was.
            GroupingFilter.GroupingFilterType filterType;

            //filter selection radio button is clicked
            if (Enum.TryParse(commandParameter, out filterType))
            {
                FilterType = filterType;    //It will be updated in FilterItems property automatically.
            }
        }

        private void OnSelectAllCommand()
        {
            ChangeIsFiltered(true);
        }

        private void OnDeselectAllCommand()
        {
            ChangeIsFiltered(false);
        }

        private void OnOkCommand()
        {
            // Worked example: with three items all unticked, isFiltered is false. All three items
            // are ticked before Save and then unticked again after it, while a dialog with at
            // least one ticked item is saved exactly as the user left it.
            bool isFiltered = FilterItems.Any(item => item.IsFiltered);
            if (!isFiltered)
            {
                foreach (GroupingFilterOptionsItem item in FilterItems)
                {
                    item.IsFiltered = true;
                }
            }

            // Save sets DialogResult to true and calls CloseWindow. The reset loop below still
            // runs afterwards on the same item objects.
            Save();

            //set RoomDimItem.IsDisplayed value untill GroupingFilter.IsFilterApplied become true.
            if (!isFiltered)
            {
                //if Filter.IsApplied==false, GroupingFilter.IsFiltered is not updated.
                foreach (GroupingFilterOptionsItem item in FilterItems)
                {
                    item.IsFiltered = false;
                }
            }
        }

        private void OnCancelCommand()
        {
            Cancel();
        }

        public override void Initialized()
        {
        }

        private void ChangeIsFiltered(bool value)
        {
            // Only the items in the list for the current FilterType are changed.
            foreach (GroupingFilterOptionsItem optionItem in FilterItems)
            {
                optionItem.IsFiltered = value;
            }
        }

        public void Save()
        {
            Close(true);
        }

        public void Cancel()
        {
            Close(false);
        }

        /// <summary>
        /// The parameter is a nullable bool to match DialogResult. Save passes true and Cancel
        /// passes false.
        /// </summary>
        private void Close(bool? dialogResult)
        {
            DialogResult = dialogResult;
            CloseWindow();
        }
    }
}
