/*
 * Hosts a single shared category picker and a single shared selector picker and moves them into
 * whichever row's category or selector cell is being edited, restoring the cell's original content
 * when editing ends. Dependency properties and AutoSuggest forward templates, items and the
 * suggester to those pickers. Tab, Enter and arrow events raised by a picker are turned into a
 * target row index and column, after which the matching cell border is located inside the row's
 * data template and the picker is swapped into it. Initialize must run before OutOfView, which
 * unregisters the go-to-item message handler that Initialize registers; CleanUp detaches every
 * handler and drops both pickers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Core.Sys;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
    /// <summary>
    /// Both pickers are created once per list box and reused for every row, so only one cell per
    /// column can be in edit mode at a time.
    /// </summary>
    public class CatSelListBox : VirtualizedListBox<CatSelItemRow> {
        // Fields
        private IPlAutoSuggest _plAutoSuggest;
        /// <summary>
        /// Set by Initialize; it captures the messenger instance used there, so OutOfView
        /// unregisters from the same messenger that was registered with.
        /// </summary>
        private Action _unregisterGoToItem;
        /// <summary>
        /// Changed only by mouse clicks in EnterEditModeOfCategoryOrSelector; decides which column
        /// Enter opens on the next row.
        /// </summary>
        private CatSelColumnEnum _workingColumn;
        [NotNull]
        private SelectorPicker _selectorPicker;
        [NotNull]
        private CategoryPicker _categoryPicker;
        /// <summary>
        /// The content the category cell border had before the picker replaced it, put back by
        /// EscapePickers.
        /// </summary>
        private FrameworkElement _categoryComboParentChild;
        private FrameworkElement _selectorComboParentChild;
        /// <summary>
        /// The border currently or most recently hosting the category picker; EscapePickers
        /// restores its saved child.
        /// </summary>
        private Border _categoryComboParent;
        private Border _selectorComboParent;

        // Properties
        public ItemsPanelTemplate BindThisToAVirtualizingStackPanel {
            get { return (ItemsPanelTemplate) GetValue(BindThisToAVirtualizingStackPanelProperty); }
            set { SetValue(BindThisToAVirtualizingStackPanelProperty, value); }
        }

        [NotNull]
        public static readonly DependencyProperty BindThisToAVirtualizingStackPanelProperty = DependencyProperty.Register("BindThisToAVirtualizingStackPanel", typeof(ItemsPanelTemplate), typeof(CatSelListBox), new PropertyMetadata(null, SetCategoryItemsPanelTemplate));

        /// <summary>
        /// Changed-callback that forwards the new panel template to the category picker;
        /// non-list-box owners are ignored.
        /// </summary>
        private static void SetCategoryItemsPanelTemplate(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var catSelListBox = (d as CatSelListBox);
            if (catSelListBox != null) {
                catSelListBox.SetCategoryItemsPanelTemplate();
            }
        }

        public DataTemplate CategoryItemTemplate {
            get { return (DataTemplate) GetValue(CategoryItemTemplateProperty); }
            set { SetValue(CategoryItemTemplateProperty, value); }
        }

        [NotNull]
        public static readonly DependencyProperty CategoryItemTemplateProperty = DependencyProperty.Register("CategoryItemTemplate", typeof(DataTemplate), typeof(CatSelListBox), new PropertyMetadata(null, SetCategoryItemTemplate));

        private static void SetCategoryItemTemplate(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var catSelListBox = (d as CatSelListBox);
            if (catSelListBox != null) {
                catSelListBox.SetCategoryItemTemplate();
            }
        }

        public System.Collections.Generic.IEnumerable<Data.ProjPLShared.CategoryInfo> CategoryCollection {
            get { return (System.Collections.Generic.IEnumerable<Data.ProjPLShared.CategoryInfo>) GetValue(CategoryCollectionProperty); }
            set { SetValue(CategoryCollectionProperty, value); }
        }

        [NotNull]
        public static readonly DependencyProperty CategoryCollectionProperty = DependencyProperty.Register("CategoryCollection", typeof(System.Collections.Generic.IEnumerable<Data.ProjPLShared.CategoryInfo>), typeof(CatSelListBox), new PropertyMetadata(null, SetCategoryCollection));

        private static void SetCategoryCollection(DependencyObject d, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
            var catSelListBox = (d as CatSelListBox);
            if (catSelListBox != null) {
                catSelListBox.SetCategoryCollection();
            }
        }

        public SelectorColumnComboBoxTemplateSelector SelectorDropDownTemplateSelector {
            get { return (SelectorColumnComboBoxTemplateSelector) GetValue(SelectorDropDownTemplateSelectorProperty); }
            set { SetValue(SelectorDropDownTemplateSelectorProperty, value); }
        }

        [NotNull]
        public static readonly DependencyProperty SelectorDropDownTemplateSelectorProperty = DependencyProperty.Register("SelectorDropDownTemplateSelector", typeof(SelectorColumnComboBoxTemplateSelector), typeof(CatSelListBox), new PropertyMetadata(null, SetSelectorDropDownTemplateSelector));

        private static void SetSelectorDropDownTemplateSelector(DependencyObject d, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
            var catSelListBox = (d as CatSelListBox);
            if (catSelListBox != null) {
                catSelListBox.SetSelectorDataTemplateSelector();
            }
        }

        // Methods
        private void SetPlAutoSuggest() {
            if (AutoSuggest != null) {
                _selectorPicker.SelectorSuggestor = AutoSuggest;
            }
        }

        private void SetCategoryCollection() {
            if (CategoryCollection != null) {
                _categoryPicker.ItemsSource = CategoryCollection;
            }
        }

        private void SetSelectorDataTemplateSelector() {
            if (SelectorDropDownTemplateSelector != null) {
                _selectorPicker.ItemTemplateSelector = SelectorDropDownTemplateSelector;
            }
        }

        private void SetCategoryItemTemplate() {
            if (CategoryItemTemplate != null) {
                _categoryPicker.ItemTemplate = CategoryItemTemplate;
            }
        }

        private void SetCategoryItemsPanelTemplate() {
            if (BindThisToAVirtualizingStackPanel != null) {
                _categoryPicker.ItemsPanel = BindThisToAVirtualizingStackPanel;
            }
        }

        /// <summary>
        /// Setting this pushes the suggester straight to the selector picker, unlike the other
        /// inputs, which are dependency properties.
        /// </summary>
        public IPlAutoSuggest AutoSuggest {
            get { return _plAutoSuggest; }
            set {
                _plAutoSuggest = value;
                SetPlAutoSuggest();
            }
        }

        // Constructor
        public CatSelListBox() {
            _selectorPicker = new SelectorPicker();
            _selectorPicker.NavigateForward += TabForwardFromSelectorColumn;
            _selectorPicker.NavigateBack += TabBackFromSelectorColumn;
            _selectorPicker.NavigateDown += EnterFromSelectorColumn;
            _selectorPicker.NavigateUp += EnterBackFromSelectorColumn;
            _selectorPicker.EscapePicker += EscapePickers;
            SetPlAutoSuggest();
            SetSelectorDataTemplateSelector();

            _categoryPicker = new CategoryPicker();
            _categoryPicker.NavigateForward += TabForwardFromCategoryColumn;
            _categoryPicker.NavigateBack += TabBackFromCategoryColumn;
            _categoryPicker.NavigateDown += EnterFromCategoryColumn;
            _categoryPicker.NavigateUp += EnterBackFromCategoryColumn;
            _categoryPicker.EscapePicker += EscapePickers;
            SetCategoryCollection();
            SetCategoryItemTemplate();
            SetCategoryItemsPanelTemplate();
        }

        // Methods
        public override void Initialize([NotNull] CatSelReviewPresenter presenter) {
            base.Initialize(presenter);

            var messenger = EstimateMessenger.GetMessenger(presenter.EdPl.ED);
            messenger.Register<GoToItemMessage>(this, GoToLineItem);
            _unregisterGoToItem = () => messenger.Unregister<GoToItemMessage>(this, GoToLineItem);
        }

        // Methods
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            if (VisualTreeHelper.GetChildrenCount(this) < 1) {
                return;
            }

            var border = GetTemplateChild("Bd") as Border;

            if (border == null) {
                return;
            }

            border.BorderThickness = new Thickness(0);
            border.Padding = new Thickness(0);
            border.Margin = new Thickness(0);

            if (VisualTreeHelper.GetChildrenCount(border) < 1) {
                return;
            }

            var scrollViewer = VisualTreeHelper.GetChild(border, 0) as ScrollViewer;
            if (scrollViewer != null) {
                scrollViewer.MouseLeftButtonUp += Grid_Clicked;
            }
        }

        /// <summary>
        /// Stops receiving go-to-item messages and closes any open picker, putting the edited
        /// cell's original content back.
        /// </summary>
        public void OutOfView() {
            _unregisterGoToItem.RunAction();
            _unregisterGoToItem = null;
            EscapePickers(null, null);
        }


        // Methods
        public override void CleanUp() {
            base.CleanUp();

            if (VisualTreeHelper.GetChildrenCount(this) < 1) {
                return;
            }

            var border = VisualTreeHelper.GetChild(this, 0) as Border;

            if (border == null) {
                return;
            }

            if (VisualTreeHelper.GetChildrenCount(border) < 1) {
                return;
            }

            var scrollViewer = VisualTreeHelper.GetChild(border, 0) as ScrollViewer;
            if (scrollViewer != null) {
                scrollViewer.MouseLeftButtonUp -= Grid_Clicked;
            }

            EscapePickers(null, null);

            _selectorPicker.NavigateForward -= TabForwardFromSelectorColumn;
            _selectorPicker.NavigateBack -= TabBackFromSelectorColumn;
            _selectorPicker.NavigateDown -= EnterFromSelectorColumn;
            _selectorPicker.NavigateUp -= EnterBackFromSelectorColumn;
            _selectorPicker.EscapePicker -= EscapePickers;

            _categoryPicker.NavigateForward -= TabForwardFromCategoryColumn;
            _categoryPicker.NavigateBack -= TabBackFromCategoryColumn;
            _categoryPicker.NavigateDown -= EnterFromCategoryColumn;
            _categoryPicker.NavigateUp -= EnterBackFromCategoryColumn;
            _categoryPicker.EscapePicker -= EscapePickers;

            _selectorPicker = null;
            _categoryPicker = null;
        }

        /// <summary>
        /// A click on a cell's text block is mapped to the text block's parent border, otherwise
        /// the clicked element itself is taken if it is a border.
        /// </summary>
        private void Grid_Clicked(object sender, [NotNull] MouseButtonEventArgs mouseButtonEventArgs) {
            var textBlock = mouseButtonEventArgs.OriginalSource as TextBlock;
            var border = (textBlock != null)
                             ? textBlock.Parent as Border
                             : mouseButtonEventArgs.OriginalSource as Border;
            if (border != null) {
                // Passing true records the clicked column as the working column; any other border
                // still closes open pickers, because EscapePickers runs first.
                EnterEditModeOfCategoryOrSelector(border, true);
            }
        }

        /// <summary>
        /// Puts each saved original child back in its border, closes both drop-downs, clears the
        /// selected-value bindings set during edit mode, and tells both pickers they are out of
        /// view.
        /// </summary>
        private void EscapePickers(object sender, EventArgs args) {
            if (_categoryComboParent != null) {
                _categoryComboParent.Child = _categoryComboParentChild;
            }

            if (_selectorComboParent != null) {
                _selectorComboParent.Child = _selectorComboParentChild;
            }

            _categoryPicker.IsDropDownOpen = false;
            _selectorPicker.IsDropDownOpen = false;
            _categoryPicker.ClearValue(CategoryPicker.SelectedCategoryProperty);
            _selectorPicker.ClearValue(SelectorPicker.SelectedSelectorProperty);
            _categoryPicker.OutOfView();
            _selectorPicker.OutOfView();
        }

        /// <summary>
        /// Enter moves to the next row, wrapping past the last index: if HighestAlternationIndex
        /// were 9, index 9 goes to 0 and 4 goes to 5.
        /// </summary>
        private void EnterFromCategoryColumn(object sender, EventArgs args) {
            var a = _categoryPicker.DataContext as IAlternatable;
            if (a == null) {
                return;
            }

            var index = a.AlternationIndex;
            var newIndex = index == HighestAlternationIndex
                               ? 0
                               : index + 1;

            // The column opened depends on the column last clicked, not on which picker raised
            // Enter.
            if (_workingColumn == CatSelColumnEnum.Selector) {
                MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfSelector);
            }
            else {
                MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfCategory);
            }
        }

        private void EnterFromSelectorColumn(object sender, EventArgs args) {
            var a = _selectorPicker.DataContext as IAlternatable;
            if (a == null) {
                return;
            }

            var index = a.AlternationIndex;
            var newIndex = index == HighestAlternationIndex
                               ? 0
                               : index + 1;

            if (_workingColumn == CatSelColumnEnum.Selector) {
                MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfSelector);
            }
            else {
                MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfCategory);
            }
        }

        /// <summary>
        /// Moving up goes to the previous row in the same column, wrapping index 0 to
        /// HighestAlternationIndex.
        /// </summary>
        private void EnterBackFromCategoryColumn(object sender, EventArgs args) {
            var a = _categoryPicker.DataContext as IAlternatable;
            if (a == null) {
                return;
            }

            var index = a.AlternationIndex;
            var newIndex = (index == 0)
                               ? HighestAlternationIndex
                               : index - 1;

            MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfCategory);
        }

        private void EnterBackFromSelectorColumn(object sender, EventArgs args) {
            var a = _selectorPicker.DataContext as IAlternatable;
            if (a == null) {
                return;
            }

            var index = a.AlternationIndex;
            var newIndex = (index == 0)
                               ? HighestAlternationIndex
                               : index - 1;

            MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfSelector);
        }

        /// <summary>
        /// Tabbing back from the selector stays on the same row and opens its category cell.
        /// </summary>
        private void TabBackFromSelectorColumn(object sender, EventArgs args) {
            var a = (_selectorPicker.DataContext as IAlternatable);
            if (a == null) {
                return;
            }
            MakeVisibleAndRunActionOnListBoxItemAsync(a.AlternationIndex, EnterEditModeOfCategory);
        }

        /// <summary>
        /// Tabbing back from the category goes to the previous row's selector cell, wrapping from
        /// row 0 to the highest index.
        /// </summary>
        private void TabBackFromCategoryColumn(object sender, EventArgs args) {
            var a = (_categoryPicker.DataContext as IAlternatable);
            if (a == null) {
                return;
            }
            var index = a.AlternationIndex;
            var newIndex = index == 0
                               ? HighestAlternationIndex
                               : index - 1;
            MakeVisibleAndRunActionOnListBoxItemAsync(newIndex, EnterEditModeOfSelector);
        }

        /// <summary>
        /// Tabbing forward from the selector opens the next row's category cell, wrapping the last
        /// row to row 0.
        /// </summary>
        private void TabForwardFromSelectorColumn(object sender, EventArgs args) {
            var a = _selectorPicker.DataContext as IAlternatable;
            if (a == null) {
                return;
            }

            var index = a.AlternationIndex;
            var newIndex = index == HighestAlternationIndex
                               ? 0
                               : index + 1;

            MakeVisibleAndRunActionOnListBoxItemAsync(
                newIndex,
                EnterEditModeOfCategory);
        }

        /// <summary>
        /// Tabbing forward from the category stays on the same row and opens its selector cell.
        /// </summary>
        private void TabForwardFromCategoryColumn(object sender, EventArgs args) {
            var a = (_categoryPicker.DataContext as IAlternatable);
            if (a == null) {
                return;
            }
            MakeVisibleAndRunActionOnListBoxItemAsync(a.AlternationIndex, EnterEditModeOfSelector);
        }

        /// <summary>
        /// Finds the row's "_categoryBorder" by name inside the row's data template and enters edit
        /// mode on it; a row with no template root does nothing.
        /// </summary>
        private void EnterEditModeOfCategory([NotNull] ListBoxItem item) {
            GetTopOfDataTemplateVisualTree(item, (topOfDataTemplateTree) => {
                if (topOfDataTemplateTree == null) {
                    return;
                }

                var border = topOfDataTemplateTree.FindName("_categoryBorder") as Border;

                EnterEditModeOfCategoryOrSelector(border);
            });
        }

        private void EnterEditModeOfSelector([NotNull] ListBoxItem item) {
            GetTopOfDataTemplateVisualTree(item, (topOfDataTemplateTree) => {
                if (topOfDataTemplateTree == null) {
                    return;
                }

                var selectorColumn = topOfDataTemplateTree.FindName("_selectorBorder") as Border;

                EnterEditModeOfCategoryOrSelector(selectorColumn);
            });
        }

        /// <summary>
        /// A row container that has no visual children yet cannot be searched, so a one-shot
        /// LayoutUpdated handler retries once layout has run.
        /// </summary>
        private static void GetTopOfDataTemplateVisualTree([NotNull] ListBoxItem item, [NotNull] Action<Border> onComplete) {
            if (VisualTreeHelper.GetChildrenCount(item) < 1) {
                // The reference holder lets the lambda remove itself, since a lambda cannot refer
                // to its own delegate while it is being defined.
                var reference = new EventHandlerReference();
                EventHandler h = (o, e) => {
                    GetTopOfDataTemplateVisualTree(item, onComplete);
                    item.LayoutUpdated -= reference.Handler;
                };
                reference.Handler = h;
                item.LayoutUpdated += reference.Handler;
                return;
            }

            // Walks row container border, then content presenter, then the data template's root
            // border, which is what the callback receives.
            var border = VisualTreeHelper.GetChild(item, 0) as Border;
            var contentPresenter = VisualTreeHelper.GetChild(border, 0) as ContentPresenter;
            
            if (contentPresenter != null) {
                var wantedChild = VisualTreeHelper.GetChild(contentPresenter, 0) as Border;
                onComplete.RunAction(wantedChild);
                return;
            }

            // The callback gets null when the expected content presenter is not there, and callers
            // then stop.
            onComplete.RunAction((Border)null);
        }

        /// <summary>
        /// Runs only for borders named "_categoryBorder" or "_selectorBorder"; any other border
        /// only has the pickers closed.
        /// </summary>
        private void EnterEditModeOfCategoryOrSelector([NotNull] Border border, bool mouseClick = false) {
            EscapePickers(null, null);
            if (border.Name == "_categoryBorder") {
                // Prevents saving the picker itself as the content to restore, which would lose
                // the cell's real content.
                if (_categoryComboParentChild == _categoryPicker) {
                    return;
                }

                // The original content must be saved before the picker replaces it so
                // EscapePickers can restore it.
                _categoryComboParentChild = border.Child as FrameworkElement;
                var item = border.DataContext as CatSelItemRow;
                if (item != null) {
                    _categoryPicker.IntoView();
                    // Two-way binding with PropertyChanged trigger writes each picker choice into
                    // the row's Category at once.
                    var catBinding = new Binding {
                        Path = new PropertyPath("Category"),
                        Source = item,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };

                    _categoryPicker.SetBinding(CategoryPicker.SelectedCategoryProperty, catBinding);
                    _categoryPicker.InitialCategory = item.DisplayCategoryAsCategoryItems;
                }
                _categoryComboParent = border;
                border.Child = _categoryPicker;
                _categoryPicker.TakeFocus();

                if (mouseClick) {
                    _workingColumn = CatSelColumnEnum.Category;
                }
            }
            else if (border.Name == "_selectorBorder") {
                // Same guard as for the category column, applied to the selector picker.
                if (_selectorComboParentChild == _selectorPicker) {
                    return;
                }

                _selectorComboParentChild = border.Child as FrameworkElement;
                var item = border.DataContext as CatSelItemRow;
                if (item != null) {
                    _selectorPicker.IntoView();
                    var binding = new Binding {
                        Path = new PropertyPath("Selector"),
                        Source = item,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay,
                    };

                    _selectorPicker.SetBinding(SelectorPicker.SelectedSelectorProperty, binding);
                    // The selector search is scoped to the row's displayed category, and searches
                    // all categories when the row is not categorized.
                    _selectorPicker.Category = item.DisplayCategory;
                    _selectorPicker.ShouldSearchAllCategories = !item.IsCategorized;
                    _selectorPicker.InitialSelector = item.DisplaySelector;
                }

                _selectorComboParent = border;
                border.Child = _selectorPicker;

                if (item != null) {
                    // Scrolls the following row into view first and then the row itself, so both
                    // the edited row and the one below it are brought on screen.
                    ScrollIndexIntoView(item.AlternationIndex + 1);
                    ScrollIntoView(item);
                }

                if (mouseClick) {
                    _workingColumn = CatSelColumnEnum.Selector;
                }
            }
        }

        /// <summary>
        /// Finds the row whose ItemNumber equals the message's line number, then scrolls to and
        /// selects it; no match leaves the list unchanged.
        /// </summary>
        public void GoToLineItem([NotNull] GoToItemMessage message) {
            var oldItem = GetItem((it) => {
                return it != null && it.ItemNumber == message.LineNumber;
            });

            if (oldItem != null) {
                ScrollIntoView(oldItem);
                SelectedItem = oldItem;
            }
        }
    }
}
