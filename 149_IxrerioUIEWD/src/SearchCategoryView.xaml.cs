/*
 * Code-behind for a category list view that sizes its wrap panel to the available space and adds
 * keyboard navigation. The busy indicator stays on from construction until Loaded. On each size
 * change, the rendered size of the first item's container and of the list give how many columns
 * and rows fit, and the wrap panel's height or width is capped from those numbers. Return opens
 * the selected link through the view model, and a letter key moves the selection among links whose
 * text starts with that letter.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD
{
    public partial class SearchCategoryView: Core.UI.ControlBase
    {
        SearchCategoryViewViewModel _viewModel;
        /// <summary>
        /// Both counts are written by CalculateVisibleColumnAndRowCounts and read straight
        /// afterwards by the size handler.
        /// </summary>
        int _visibleColumnCount;
        int _visibleRowCount;

        public SearchCategoryView()
        {
            InitializeComponent();
            _busyIndicator.IsBusy = true;
        }

        public void Initialize(SearchCategoryViewViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        void ControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            _busyIndicator.IsBusy = false;
        }

        private void ControlBase_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // With no items there is no first container to measure, so the panel keeps its current
            // limits.
            if (_itemList.Items != null && _itemList.Items.Count > 0)
            {
                CalculateVisibleColumnAndRowCounts();

                var panel = this.FindChildByType<RadWrapPanel>();
                Size itemSize = GetIndexedItemRenderSize(0);

                // Example: 4 visible rows of items 60 high cap the height at 240. With a single
                // column, the width is capped at one item's width instead.
                if (_visibleColumnCount > 1)
                {
                    panel.MaxHeight = _visibleRowCount * itemSize.Height;
                    panel.MaxWidth = Double.PositiveInfinity;
                }
                else
                {
                    panel.MaxWidth = itemSize.Width;
                    panel.MaxHeight = Double.PositiveInfinity;
                }
            }
        }

        void CalculateVisibleColumnAndRowCounts()
        {
            // Every item is taken to be the size of the first item's container.
            Size itemSize = GetIndexedItemRenderSize(0);
            Size gridSize = _itemList.RenderSize;

            //try and calculate visible row and column regardless of item width and height
            _visibleColumnCount = (int)Math.Max(1, Math.Floor(gridSize.Width / itemSize.Width));
            _visibleRowCount = (int)Math.Max(1, Math.Floor(gridSize.Height / itemSize.Height));

            //make sure we are showing all items, if not we are going to reduce the number of visible rows

            //item count
            var itemCount = _visibleColumnCount * _visibleRowCount;

            // Example: a 500 by 300 list with 100 by 60 items fits 5 columns and 5 rows, or 25
            // slots. With 30 items the rows drop to 4. Only one row is removed, and the count
            // never falls below 1.
            if (itemCount < _itemList.Items.Count)
            {
                //reduce rows by one
                _visibleRowCount = Math.Max(1, _visibleRowCount - 1);
            }
        }

        Size GetIndexedItemRenderSize(int index)
        {
            // ContainerFromIndex returns null when no container has been generated for that index
            // yet, and a 0 by 0 size is returned then.
            ListBoxItem container = GetIndexedItemListBoxItem(index);

            if (container != null)
            {
                return container.RenderSize;
            }
            else
            {
                return new Size(0, 0);
            }
        }

        ListBoxItem GetIndexedItemListBoxItem(int index)
        {
            if (_itemList.Items != null && index >= 0 && index < _itemList.Items.Count)
            {
                ItemContainerGenerator generator = _itemList.ItemContainerGenerator;

                return generator.ContainerFromIndex(index) as ListBoxItem;
            }

            return null;
        }

        void _itemList_KeyDown(object sender, KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Return:
                    var link = _itemList.SelectedItem as Link;

                    if (link != null)
                    {
                        _viewModel.Show(link);
                        e.Handled = true;
                    }
                    break;

                default:
                    // Enum.GetName turns the key into its name, for example Key.A into "A". Digit
                    // keys give names such as "D1", which the length check in IsValidLetter
                    // rejects.
                    var letter = Enum.GetName(typeof(Key), e.Key);

                    if (IsValidLetter(letter))
                    {
                        e.Handled = true;
                        ChangeSelectedItemByLetter(letter);
                    }
                    break;
            }
        }

        bool IsValidLetter(string letter)
        {
            // Null from Enum.GetName, for an undefined key value, fails the first test.
            return !String.IsNullOrWhiteSpace(letter) &&
                   letter.Length == 1 &&
                   Char.IsLetter(letter, 0);
        }

        void ChangeSelectedItemByLetter(string letter)
        {
            if (_itemList.ItemsSource != null)
            {
                // Cast throws if any source item is not a Link; it runs when ToArray enumerates.
                var linkCollection = _itemList.ItemsSource.Cast<Link>();

                if (linkCollection != null)
                {
                    Link selectedItem = null;
                    // Matching ignores case, and only links whose Text starts with the letter are
                    // kept.
                    var letters = linkCollection.Where(i => i.Text.StartsWith(letter, StringComparison.OrdinalIgnoreCase)).ToArray();

                    // Example: with the matches Apple, Axe and Avocado and Axe selected, the
                    // selection moves to Avocado. Pressing A again keeps Avocado, because the next
                    // index is clamped at the last match instead of wrapping.
                    for (int x = 0; x < letters.Length; x++)
                    {
                        if (letters[x].Equals(_itemList.SelectedItem))
                        {
                            var index = Math.Min(letters.Length - 1, x + 1);
                            selectedItem = letters[index];

                            break;
                        }
                    }

                    // If nothing is selected, or the selection is not among the matches, the first
                    // match is chosen. No match leaves the selection unchanged.
                    if (selectedItem == null && letters.Length > 0)
                    {
                        selectedItem = letters[0];
                    }

                    if (selectedItem != null)
                    {
                        _itemList.SelectedItem = selectedItem;
                        _itemList.ScrollIntoView(selectedItem);
                    }
                }
            }
        }
    }
}
