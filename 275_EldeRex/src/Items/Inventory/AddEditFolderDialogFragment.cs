/*
 * Provides the dialogs that add or rename an inventory folder, and a RecyclerView adapter that
 * lists group headers with checkboxes for picking several groups. The dialog base class fills its
 * text field from saved state or the view model, saves the typed text across recreation and logs
 * page entry and exit. On Save it writes the text into the view model and calls AddOrUpdate. The
 * add and edit subclasses differ only in title, and the add one can pack its parent group id into
 * a Bundle. The adapter keeps a flat list of headers, reads and toggles selection through a shared
 * MultiselectSelectionModel, and reports the selected group ids to an optional listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch;
using RS = Shared.Res.RS;

namespace EldeRex.Items.Inventory
{
    public abstract class AbstractAddEditFolderDialogFragment : XactDialogFragment
    {
        const string UniqueTag = nameof(AbstractAddEditFolderDialogFragment);
        /// <summary>
        /// The class name is prefixed so this entry stays apart from other keys written into the
        /// same state Bundle.
        /// </summary>
        const string GroupNameKey = UniqueTag + "." + nameof(GroupName);

        XactEditText _groupName;
        protected AddEditFolderViewModel _viewModel;
        /// <summary>
        /// Reads the view model, not the text field, so typed text shows up here only after
        /// OnPositiveButton has copied it across.
        /// </summary>
        public string GroupName => _viewModel.GroupNameOrSuggestedName;

        /// <summary>
        /// Save and Cancel labels and the dialog layout are fixed here, so subclasses choose only
        /// the title and the view model.
        /// </summary>
        protected AbstractAddEditFolderDialogFragment(string title, AddEditFolderViewModel viewModel)
            : base(Resource.Layout.AddInventoryFolderDialog, title, RS.SAVE, RS.CANCEL, null)
        {
            _viewModel = viewModel;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            AdjustDialogWidth();

            _groupName = view.FindViewById<XactEditText>(Resource.Id.add_edit_folder_name);
            // On first creation savedInstanceState is null, so the ?. yields null and the view
            // model's name is used. After recreation the saved text wins, so unsaved edits
            // survive.
            _groupName.Text = savedInstanceState?.GetString(GroupNameKey) ?? _viewModel.GroupName;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Paired with the read in Initialize, which must already have assigned _groupName.
            outState.PutString(GroupNameKey, _groupName.Text);
        }

        public override void OnStart()
        {
            base.OnStart();
            // Matched by LeftPage in OnStop, so each visible period logs one enter and one leave.
            NavigationLogger.EnteredPage(NavigationPage.GenerateFolder);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.GenerateFolder);
        }

        public override void OnPositiveButton()
        {
            // The name must be in the view model before AddOrUpdate runs; reversing these two
            // lines would save the old name.
            _viewModel.GroupName = _groupName.Text;
            _viewModel.AddOrUpdate();
        }
    }

    /// <summary>
    /// The constructor is private, so Create is the only way to build it, and it always uses the
    /// ADD_FOLDER title.
    /// </summary>
    public class AddFolderDialogFragment : AbstractAddEditFolderDialogFragment, ICanAddAnotherGroup
    {
        public const string FragmentTag = nameof(AddFolderDialogFragment);
        public const string ParentGroupIdKey = nameof(AddEditFolderViewModel.ParentGroupId);

        AddFolderDialogFragment(string title, AddEditFolderViewModel viewModel) : base(title, viewModel) { }

        public static AddFolderDialogFragment Create(AddEditFolderViewModel viewModel) =>
            new AddFolderDialogFragment(RS.ADD_FOLDER, viewModel);

        /// <summary>
        /// Carries only the parent group id, under ParentGroupIdKey, from the view model this
        /// dialog was created with.
        /// </summary>
        public Bundle CreateAddAnotherParams()
        {
            var args = new Bundle();
            args.PutInt(ParentGroupIdKey, _viewModel.ParentGroupId);
            return args;
        }
    }

    public class EditFolderDialogFragment : AbstractAddEditFolderDialogFragment
    {
        public const string FragmentTag = nameof(EditFolderDialogFragment);

        EditFolderDialogFragment(string title, AddEditFolderViewModel viewModel) : base(title, viewModel) { }

        public static EditFolderDialogFragment Create(AddEditFolderViewModel viewModel) =>
            new EditFolderDialogFragment(RS.EDIT_FOLDER, viewModel);
    }

    /// <summary>
    /// Selection lives in _multiSelectModel, not in the rows. Rows are redrawn from it on every
    /// bind, so swapping models or clearing selection needs a notify call to show.
    /// </summary>
    public class GroupMultiSelectAdapter : RecyclerView.Adapter
    {
        const int TypeSectionHeader = 0;
        const int TypeSubSectionHeader = 1;

        /// <summary>
        /// Typed as object, but SetSections only ever adds InventoryGroupHeader, and
        /// GetItemViewType casts every entry to that type.
        /// </summary>
        readonly List<object> _dataList = new List<object>();
        private ItemsEntryListModel _itemsEntryListModel;
        private ItemsEntryGroupingModel _itemsGroupingModel;
        private MultiselectSelectionModel _multiSelectModel;
        private readonly string _currencySymbol;
        private readonly IOnSketchSelectionChangedListener _sketchSelectionChangedListener;

        /// <summary>
        /// A live view of the selection model, not a copy.
        /// </summary>
        public IEnumerable<int> SelectedGroupIds => _multiSelectModel.SelectedItemsGroupIds;

        public GroupMultiSelectAdapter(
            ItemsEntryListModel itemsEntryListModel,
            ItemsEntryGroupingModel itemsGroupingModel,
            MultiselectSelectionModel multiSelectModel,
            IOnSketchSelectionChangedListener sketchSelectionChangedListener,
            string currencySymbol)
        {
            // Shares SetModels with later callers. Neither path notifies, so a model swap shows
            // only after the next rebind.
            SetModels(itemsEntryListModel, itemsGroupingModel, multiSelectModel);
            _sketchSelectionChangedListener = sketchSelectionChangedListener;
            _currencySymbol = currencySymbol;
        }

        public override int ItemCount => _dataList.Count;

        /// <summary>
        /// Section and sub-section rows differ only in the inflated layout; both get the same
        /// HeaderViewHolder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;

            if (viewType == TypeSectionHeader)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SearchViewInventoryGroupHeader, parent, false);
                return CreateHeaderViewHolder(view);
            }

            view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SearchViewInventorySubGroupHeader, parent, false);
            return CreateHeaderViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Every row binds the click callback and then sets its checkbox from the selection
            // model, so recycled holders never keep a stale check.
            if (holder is HeaderViewHolder headerViewHolder)
            {
                if (_dataList[position] is InventoryGroupHeader header)
                {
                    headerViewHolder.LoadViewFromHeader(header, OnHeaderClicked);
                    headerViewHolder.SetGroupHeaderSelected(_multiSelectModel.IsGroupSelected(header.GroupId));
                }
            }
        }

        /// <summary>
        /// Adds a checkbox to the left of the inherited header layout at construction time and
        /// hides the base selection indicators.
        /// </summary>
        class HeaderViewHolder : InventoryHeaderViewHolder
        {
            CheckBox CheckBox { get; set; }

            public HeaderViewHolder(View view, string currencySymbol) : base(view, currencySymbol)
            {
                CheckBox = new CheckBox(view.Context);
                // ConstraintSet connects views by id, so a generated id is needed before the
                // constraints below.
                CheckBox.Id = View.GenerateViewId();
                CheckBox.SetTextSize(ComplexUnitType.Sp, 16);

                var padding = (int)UiDisplayUtil.DpToPx(10);
                CheckBox.SetPadding(0, padding, padding, padding);
                CheckBox.SetOnClickListener(this);
                ((ConstraintLayout.LayoutParams)HeaderTextView.LayoutParameters).LeftMargin = (int)view.Context.Resources.GetDimension(Resource.Dimension.android_spacing_1);

                // Index 0 puts the checkbox first among the container's children.
                _headerContainer.AddView(CheckBox, 0);

                ConstraintSet myConstraintSet = new ConstraintSet();
                // Clone copies the existing constraints, so only the connections set below change.
                myConstraintSet.Clone(_headerContainer);
                myConstraintSet.Connect(CheckBox.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
                myConstraintSet.Connect(CheckBox.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top);
                myConstraintSet.Connect(CheckBox.Id, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom);

                // The header text is re-anchored to the checkbox's right edge, which with the left
                // margin above gives its gap.
                myConstraintSet.Connect(HeaderTextView.Id, ConstraintSet.Left, CheckBox.Id, ConstraintSet.Right);
                myConstraintSet.ApplyTo(_headerContainer);

                padding = (int)UiDisplayUtil.DpToPx(16);
                _headerContainer.SetPadding(padding, 0, padding, 0);
            }

            public override void LoadViewFromHeader(InventoryGroupHeader header, Action<InventoryHeaderViewHolder, View, int> onClick)
            {
                base.LoadViewFromHeader(header, onClick);
                ExpandCollapseImage.Visibility = ViewStates.Gone;
                // GroupTypeImage is null-checked because it may not be found in the inflated
                // header view.
                if (GroupTypeImage != null)
                    GroupTypeImage.Visibility = ViewStates.Gone;
            }

            public override void SetGroupHeaderSelected(bool groupSelected)
            {
                base.SetGroupHeaderSelected(groupSelected);

                // Hidden after the base call so the checkbox is the only selection indicator.
                SelectedHeaderBox.Visibility = ViewStates.Gone;
                CheckBox.Checked = groupSelected;
            }
        }

        public override int GetItemViewType(int position) =>
            !((InventoryGroupHeader)_dataList[position]).IsSubSection ? TypeSectionHeader : TypeSubSectionHeader;

        public void SetSections(List<InventoryGroupHeader> headers)
        {
            // Replaces the whole list and redraws every row; the selection model is left
            // untouched.
            _dataList.Clear();

            foreach (InventoryGroupHeader header in headers)
                _dataList.Add(header);

            NotifyDataSetChanged();
        }

        public void SetModels(ItemsEntryListModel itemsEntryListModel, ItemsEntryGroupingModel itemsGroupingModel, MultiselectSelectionModel multiSelectModel)
        {
            _itemsEntryListModel = itemsEntryListModel;
            _itemsGroupingModel = itemsGroupingModel;
            _multiSelectModel = multiSelectModel;
        }

        public void DeselectAllGroups()
        {
            // The listener is told first, then every row is redrawn to update its checkbox.
            // SelectAllGroups follows the same order.
            _multiSelectModel.Clear();
            NotifyGroupSelectionsChanged();
            NotifyDataSetChanged();
        }

        public void SelectAllGroups()
        {
            _multiSelectModel.SelectAll();
            NotifyGroupSelectionsChanged();
            NotifyDataSetChanged();
        }

        public List<InventoryGroupHeader> GetGroupHeaders() =>
            _dataList.OfType<InventoryGroupHeader>().ToList();

        public List<InventorySubFolderItem> GetSubfolders() =>
            _dataList.OfType<InventorySubFolderItem>().ToList();

        public void NotifyGroupChanged(int groupId)
        {
            var groupIndex = GetGroupIndex(groupId);

            // -1 means the group has no row, so nothing is redrawn.
            if (groupIndex == -1)
                return;

            NotifyItemChanged(groupIndex);
        }

        private int GetGroupIndex(int groupId) =>
            _dataList.FindIndex(group => group is InventoryGroupHeader header && header.GroupId == groupId);

        public ItemsGroup GetItemsGroup(int groupId) =>
            _itemsGroupingModel.Groups.Concat(_itemsGroupingModel.Groups.SelectMany(g => g.SubGroups)).FirstOrDefault(g => g.GroupId == groupId);

        private void NotifyGroupSelectionsChanged()
        {
            // ToList hands the listener a snapshot; a null listener is skipped.
            _sketchSelectionChangedListener?.OnSketchSelectionChanged(_multiSelectModel.SelectedItemsGroupIds.ToList());
        }

        private void ToggleGroupSelection(int groupId)
        {
            // Both the row and the model group must exist; otherwise selection is left unchanged.
            var groupIndex = GetGroupIndex(groupId);

            if (groupIndex == -1)
                return;

            var itemsGroup = GetItemsGroup(groupId);

            if (itemsGroup == null)
                return;

            _multiSelectModel.ToggleGroupSelected(itemsGroup);
            // Only the toggled row is redrawn. OnHeaderClicked notifies the listener afterwards.
            NotifyItemChanged(groupIndex);
        }

        private void OnHeaderClicked(InventoryHeaderViewHolder viewHolder, View viewClicked, int headerPosition)
        {
            // headerPosition is used directly as an index into _dataList.
            var inventoryGroupHeader = _dataList[headerPosition] as InventoryGroupHeader;

            if (inventoryGroupHeader != null)
            {
                ToggleGroupSelection(inventoryGroupHeader.GroupId);
                NotifyGroupSelectionsChanged();
            }
        }

        HeaderViewHolder CreateHeaderViewHolder(View headerView) =>
            new HeaderViewHolder(headerView, _currencySymbol);
    }
}
