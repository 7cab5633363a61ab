/*
 * Builds a dropdown that shows a checkable list in a popup and a semicolon-separated summary of
 * the checked values in a combo box. Assigning ItemsList wraps each ISelectable in a
 * SelectableDependencyItem that is two-way bound to the item's ItemIsSelected, and puts a "Select
 * All" entry first in SelectAllList. The check, uncheck and selection handlers toggle entries and
 * keep ComboBoxDisplayText in step. Each text update removes the old summary string from
 * ComboBoxList and adds the new one. The combo box never opens itself; a click on it toggles the
 * popup instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Core.MP;
using Telerik.Windows.Controls;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for MultiSelectComboBox.xaml
    /// </summary>
    public partial class MultiSelectComboBox : UserControl
    {
        #region DependencyProperty
        public static readonly DependencyProperty ComboBoxDisplayTextProperty =
            DependencyProperty.Register(
            "ComboBoxDisplayText",
            typeof(string),
            typeof(MultiSelectComboBox),
            new PropertyMetadata(""));

        /// <summary>
        /// Besides being the empty-state text, this value counts as a placeholder:
        /// AddToComboBoxDisplayText replaces it instead of appending to it.
        /// </summary>
        public static readonly DependencyProperty DefaultDisplayTextProperty =
            DependencyProperty.Register(
            "DefaultDisplayText",
            typeof(string),
            typeof(MultiSelectComboBox),
            new PropertyMetadata("Select an item"));

        /// <summary>
        /// The constructor binds this two-way to SelectAllItem.ItemIsSelected, so a change to
        /// either one runs SelectAllSelectionChanged.
        /// </summary>
        public static readonly DependencyProperty SelectAllIsCheckedProperty =
            DependencyProperty.Register(
            "SelectAllIsChecked",
            typeof(bool),
            typeof(MultiSelectComboBox),
            new PropertyMetadata(false, SelectAllSelectionChanged));

        /// <summary>
        /// The callback runs only when a different collection is assigned. Adding to or removing
        /// from the current collection does not rebuild SelectAllList.
        /// </summary>
        public static readonly DependencyProperty ItemsListProperty =
            DependencyProperty.Register(
            "ItemsList",
            typeof(ObservableCollection<ISelectable>),
            typeof(MultiSelectComboBox),
            new PropertyMetadata(null, ItemsListChanged));

        /// <summary>
        /// Filled by ItemsListChanged: index 0 is SelectAllItem, followed by one wrapper for each
        /// ItemsList item, in the same order.
        /// </summary>
        public static readonly DependencyProperty SelectAllListProperty =
            DependencyProperty.Register(
            "SelectAllList",
            typeof(ObservableCollection<SelectableDependencyItem>),
            typeof(MultiSelectComboBox),
            new PropertyMetadata(null));

        #endregion

        public ObservableCollection<string> ComboBoxList { get; set; }
        public string DefaultDisplayText
        {
            get { return (string)GetValue(DefaultDisplayTextProperty); }
            set { SetValue(DefaultDisplayTextProperty, value); }
        }
        public string ComboBoxDisplayText
        {
            get { return (string)GetValue(ComboBoxDisplayTextProperty); }
            set { SetValue(ComboBoxDisplayTextProperty, value); }
        }
        /// <summary>
        /// Its Value "Select All" is what the handlers compare row text against to recognise the
        /// select-all row.
        /// </summary>
        public SelectableDependencyItem SelectAllItem;
        public bool SelectAllIsChecked
        {
            get { return (bool)GetValue(SelectAllIsCheckedProperty); }
            set { SetValue(SelectAllIsCheckedProperty, value); }
        }
        public ObservableCollection<ISelectable> ItemsList
        {
            get { return (ObservableCollection<ISelectable>)GetValue(ItemsListProperty); }
            set { SetValue(ItemsListProperty, value); }
        }
        public ObservableCollection<SelectableDependencyItem> SelectAllList
        {
            get { return (ObservableCollection<SelectableDependencyItem>)GetValue(SelectAllListProperty); }
            set { SetValue(SelectAllListProperty, value); }
        }

        /// <summary>
        /// The new value is pushed to every entry, SelectAllItem included, only while the
        /// select-all row is among _list1's selected items. In that case the summary becomes "All
        /// Items" or the default text. Otherwise the summary is rebuilt from the entries that are
        /// already checked.
        /// </summary>
        static public void SelectAllSelectionChanged(DependencyObject depobj, DependencyPropertyChangedEventArgs args)
        {
            MultiSelectComboBox obj = depobj as MultiSelectComboBox;
            if (obj == null)
                return;

            if (obj._list1.SelectedItems.Contains(obj.SelectAllItem))
            {
                foreach (SelectableDependencyItem item in obj.SelectAllList)
                    item.ItemIsSelected = (bool)args.NewValue;

                obj.SetAllItemsSelectedText();
            }
            else
            {
                obj.ResetComboBoxDisplayText();
            }
        }

        /// <summary>
        /// A null new value returns early and leaves the previous SelectAllList in place.
        /// </summary>
        static public void ItemsListChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            MultiSelectComboBox obj = depObj as MultiSelectComboBox;
            if (obj == null || args.NewValue == null)
                return;

            obj.SelectAllList = new ObservableCollection<SelectableDependencyItem>();
            obj.SelectAllList.Add(obj.SelectAllItem);

            foreach (ISelectable item in obj.ItemsList)
            {
                SelectableDependencyItem selectableItem = new SelectableDependencyItem();

                Binding binding = new Binding {Path = new PropertyPath("ItemIsSelected"), Source = item, Mode = BindingMode.TwoWay};
                BindingOperations.SetBinding(selectableItem, SelectableDependencyItem.ItemIsSelectedProperty, binding);

                // A OneTime binding, so later changes to the source item's Value do not reach the
                // wrapper.
                binding = new Binding {Path = new PropertyPath("Value"), Source = item, Mode = BindingMode.OneTime};
                BindingOperations.SetBinding(selectableItem, SelectableDependencyItem.ValueProperty, binding);

                obj.SelectAllList.Add(selectableItem);

                if (item.ItemIsSelected)
                {
                    // Example: A checked, B unchecked, C checked, starting from the default text,
                    // gives "A", then "A;C;".
                    obj.AddToComboBoxDisplayText(item.Value);
                }
            }
            obj.HookUpCheckBoxBindings();
        }

        /// <summary>
        /// Both controls take this control as DataContext so their XAML bindings resolve against
        /// its properties.
        /// </summary>
        public MultiSelectComboBox()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
            ComboBoxDisplayText = DefaultDisplayText;
            // Seeded with the initial summary so that the first Remove in a text update finds it.
            ComboBoxList = new ObservableCollection<string> { ComboBoxDisplayText };
            _combo1.DataContext = this;
            _list1.DataContext = this;
            // ItemsListChanged and the text helpers read SelectAllItem, so it has to exist before
            // ItemsList is assigned.
            SelectAllItem = new SelectableDependencyItem { Value = "Select All", ItemIsSelected = false };
            Binding myBinding = new Binding {Path = new PropertyPath("ItemIsSelected"), Source = SelectAllItem, Mode = BindingMode.TwoWay};
            SetBinding(SelectAllIsCheckedProperty, myBinding);
            // NonOpeningComboBox raises this instead of opening its own dropdown, so the checklist
            // popup stands in for it.
            _combo1.PreviewComboBoxOpening += OnMouseDownOnComboBox;
        }

        /// <summary>
        /// Items in _list1.Items that are not ListBoxItem instances are skipped, and First throws
        /// when a ListBoxItem contains no CheckBox.
        /// </summary>
        void HookUpCheckBoxBindings()
        {
            foreach (object listItem in _list1.Items)
            {
                ListBoxItem checkListBoxItem = listItem as ListBoxItem;
                if (checkListBoxItem != null)
                {
                    CheckBox checkbox = checkListBoxItem.ChildrenOfType<CheckBox>().First();
                    Binding isSelectedBinding = new Binding { Path = new PropertyPath("IsSelected"), Source = checkbox.IsChecked, Mode = BindingMode.TwoWay };
                    checkListBoxItem.SetBinding(ListBoxItem.IsSelectedProperty, isSelectedBinding);
                }
            }
        }
        /// <summary>
        /// _list1's visibility serves as the open/closed state, so the popup and the list always
        /// change together.
        /// </summary>
        public void OnMouseDownOnComboBox()
        {
            if (_list1.Visibility == Visibility.Collapsed)
            {
                _popup.IsOpen = true;
                _list1.Visibility = Visibility.Visible;
                _list1.Focus();
            }
            else
            {
                _popup.IsOpen = false;
                _list1.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Rows are told apart only by the text of the first TextBlock in their container, compared
        /// with SelectAllItem.Value.
        /// </summary>
        public void OnItemChecked(object sender, object e)
        {
            CheckBox checkbox = sender as CheckBox;
            if (checkbox == null)
                return;

            ListBoxItem currentListBoxItem = checkbox.ParentOfType<ListBoxItem>();
            TextBlock checkboxTextBlock = currentListBoxItem.ChildrenOfType<TextBlock>().First();

            if (checkboxTextBlock == null)
                return;

            if (checkboxTextBlock.Text != SelectAllItem.Value)
            {
                AddToComboBoxDisplayText(checkboxTextBlock.Text);
            }
            else  
            {
                // The value is flipped and then restored so that two change notifications fire.
                // Only the second comes after SelectAllItem is in SelectedItems, and that one
                // spreads the saved value to every entry.
                bool currentCheckboxSelectAll = SelectAllItem.ItemIsSelected;
                SelectAllIsChecked = !SelectAllIsChecked;
                _list1.SelectedItems.Add(SelectAllItem);
                SelectAllIsChecked = currentCheckboxSelectAll;
            }
        }
        public void OnItemUnChecked(object sender, object e)
        {
            CheckBox checkbox = sender as CheckBox;
            if (checkbox == null)
                return;

            ListBoxItem currentListBoxItem = checkbox.ParentOfType<ListBoxItem>();
            TextBlock checkboxTextBlock = currentListBoxItem.ChildrenOfType<TextBlock>().First();

            if (checkboxTextBlock == null)
                return;

            // Unchecking any ordinary row clears the select-all flag, so "Select All" no longer
            // shows as checked.
            if (checkboxTextBlock.Text != SelectAllItem.Value)
                SelectAllItem.ItemIsSelected = false;

            RemoveFromComboBoxDisplayText(checkboxTextBlock.Text);
        }
        /// <summary>
        /// A selection is treated as a toggle. Removing the entry from SelectedItems right away
        /// lets the next click on the same row count as a new selection.
        /// </summary>
        public void OnItemSelected(object sender, object e)
        {
            SelectableDependencyItem selectionChanged = _list1.SelectedItem as SelectableDependencyItem;
            if (selectionChanged != null)
            {
                selectionChanged.ItemIsSelected = !selectionChanged.ItemIsSelected;
                _list1.SelectedItems.Remove(selectionChanged);

                if (selectionChanged != SelectAllItem) SelectAllIsChecked = false;
                if (selectionChanged.ItemIsSelected)
                    AddToComboBoxDisplayText(selectionChanged.Value);
                else
                    RemoveFromComboBoxDisplayText(selectionChanged.Value);
            }
        }
        public void SetAllItemsSelectedText()
        {
            ComboBoxList.Remove(ComboBoxDisplayText);
            ComboBoxDisplayText = SelectAllIsChecked ? "All Items" : DefaultDisplayText;
            ComboBoxList.Add(ComboBoxDisplayText);
        }
        /// <summary>
        /// The text starts empty so the first checked value replaces it instead of being appended.
        /// SelectAllItem is skipped because AddToComboBoxDisplayText ignores its value.
        /// </summary>
        public void ResetComboBoxDisplayText()
        {
            ComboBoxDisplayText = "";
            foreach (var selectable in SelectAllList.Where(x => x.ItemIsSelected))
            {
                AddToComboBoxDisplayText(selectable.Value);
            }
        }
        /// <summary>
        /// Format trace: "" plus A gives "A", then B gives "A;B;", then C gives "A;B;C;". Contains
        /// is a substring test, so while "AB" is shown, "A" is not added.
        /// </summary>
        void AddToComboBoxDisplayText(string text)
        {
            if (text == SelectAllItem.Value || ComboBoxDisplayText.Contains(text))
                return;

            string data = ComboBoxDisplayText;

            ComboBoxList.Remove(ComboBoxDisplayText);

            if (string.IsNullOrEmpty(data) || data == DefaultDisplayText)
            {
                data = text;
            }
            else
            {
                if (!data.Contains(";")) data += ";";
                data += text + ";";
            }

            ComboBoxDisplayText = data;
            ComboBoxList.Add(ComboBoxDisplayText);
        }
        void RemoveFromComboBoxDisplayText(string text)
        {
            string data = ComboBoxDisplayText;
            
            ComboBoxList.Remove(ComboBoxDisplayText);

            // Escaping makes characters such as '.' or '(' in a value match literally. The
            // optional ';' removes the separator too: "A;B;" minus B gives "A;". Replace removes
            // every match, not only the first.
            Regex reg = new Regex(Regex.Escape(text ?? string.Empty) + ";?");
            data = reg.Replace(data, "");

            // When the last value is removed, the summary falls back to the default text.
            if (data.Length == 0)
            {
                data = DefaultDisplayText;
            }
            
            ComboBoxDisplayText = data;
            ComboBoxList.Add(ComboBoxDisplayText);
        }
    }
}
