/*
 * Code-behind for a drill-down list view that shows a busy indicator from Initialize until the
 * list has generated as many items as the view model reports, and then sizes its wrap panel to the
 * available space. The view model reports that count through the DrillItemsLoaded callback that
 * Initialize installs, and LayoutUpdated compares it with the list's item count. Size changes
 * recompute columns and rows from the first item's rendered size. Return opens the selected link,
 * and other keys jump among links by a typed letter, digit or punctuation character.
 */
using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD
{
    public partial class SearchListViewDrill : Core.UI.ControlBase
    {
        SearchListViewDrillViewModel _viewModel;
        int _visibleColumnCount;
        int _visibleRowCount;
        /// <summary>
        /// Holds the count reported by the view model. It is -1 until that report arrives, a value
        /// no item count equals, so the busy indicator stays on even for an empty list.
        /// </summary>
        int _itemsLoaded;

        public SearchListViewDrill()
        {
            InitializeComponent();
        }

        public void Initialize(SearchListViewDrillViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;

            //hook up event to get item count
            _viewModel.DrillItemsLoaded = DrillItemsLoaded;

            //show busy indicator
            _busyIndicator.IsBusy = true;

            //reset item count
            _itemsLoaded = -1;
        }

        private void ControlBase_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CalculateWrapPanelSize();
        }

        void _itemList_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires after every layout pass. While the list holds exactly the
            // reported number of items, each pass resizes the panel and clears the busy indicator.
            if (_itemList.Items != null && _itemList.Items.Count == _itemsLoaded)
            {
                CalculateWrapPanelSize();
                _busyIndicator.IsBusy = false;
            }
        }

        void DrillItemsLoaded(int count)
        {
            _itemsLoaded = count;
        }

        void CalculateWrapPanelSize()
        {
            if (_itemList.Items != null && _itemList.Items.Count > 0)
            {
                CalculateVisibleColumnAndRowCounts();

                // Zero counts mean a size could not be measured yet, so the panel limits stay as
                // they are until a later pass.
                if (_visibleColumnCount > 0 && _visibleRowCount > 0)
                {
                    var panel = this.FindChildByType<RadWrapPanel>();
                    Size itemSize = GetIndexedItemRenderSize(0);

                    // Example: 4 visible rows of items 60 high cap the height at 240. With a
                    // single column, the width is capped at one item's width instead.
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
        }

        void CalculateVisibleColumnAndRowCounts()
        {
            Size itemSize = GetIndexedItemRenderSize(0);
            Size gridSize = _itemList.RenderSize;

            // The item or list size is 0 before containers are generated and laid out, and this
            // guard keeps the divisions from running on zeros.
            if (itemSize.Height > 0 && itemSize.Width > 0 && gridSize.Height > 0 && gridSize.Width > 0)
            { 
                _visibleRowCount = (int)Math.Max(1, Math.Floor(gridSize.Height / itemSize.Height));
                _visibleColumnCount = (int)Math.Max(1, Math.Floor(gridSize.Width / itemSize.Width));

                //item count
                var itemCount = _visibleColumnCount * _visibleRowCount;

                // Example: a 500 by 300 list with 100 by 60 items fits 5 columns and 5 rows, or 25
                // slots. With 30 items the rows drop to 4. Only one row is removed.
                if (itemCount < _itemList.Items.Count)
                {
                    //reduce rows by one
                    _visibleRowCount = Math.Max(1, _visibleRowCount - 1);
                }
            }
            else
            {
                // Zero counts tell CalculateWrapPanelSize to skip sizing.
                _visibleColumnCount = 0;
                _visibleRowCount = 0;
            }
        }

        Size GetIndexedItemRenderSize(int index)
        {
            Size size = new Size(0, 0);

            // A null Items collection, an out-of-range index or a container not yet generated,
            // which gives null from ContainerFromIndex, all leave the 0 by 0 default.
            if (_itemList.Items != null && index >= 0 && index < _itemList.Items.Count)
            {
                ItemContainerGenerator generator = _itemList.ItemContainerGenerator;
                ListBoxItem container = generator.ContainerFromIndex(index) as ListBoxItem;

                if (container != null)
                {
                    size = container.RenderSize;
                }
            }

            return size;
        }

        void _itemList_KeyDown(object sender, KeyEventArgs e)
        {
            // Return acts only on a selected Link. Other keys go through TranslateKey so that
            // digits can be used to search too.
            if (e.Key == Key.Return)
            {
                var link = _itemList.SelectedItem as Link;

                if (link != null)
                {
                    _viewModel.Show(link);
                    e.Handled = true;
                }
            }
            else
            {
                var letter = TranslateKey(e);

                if (IsValidLetter(letter))
                {
                    e.Handled = true;
                    ChangeSelectedItemByLetter(letter);
                }
            }
        }

        string TranslateKey(KeyEventArgs args)
        {
            // Key names come from the enum: Key.D7 is "D7" and Key.NumPad3 is "NumPad3", and both
            // become the single digit. Other names pass through unchanged and are filtered by
            // IsValidLetter.
            var letter = Enum.GetName(typeof(Key), args.Key);

            if (!string.IsNullOrEmpty(letter))
            {
                // The length and digit checks keep names such as "D" or "Down" from being
                // stripped. Replace removes every "D", which in a two-character name leaves just
                // the digit.
                if (letter.Length == 2 &&
                    letter.StartsWith("D") &&
                    Char.IsNumber(letter, 1))
                {
                    letter = letter.Replace("D", "");
                }
                else if (letter.Length == 7 &&
                         letter.StartsWith("NumPad") &&
                         Char.IsNumber(letter, 6))
                {
                    letter = letter.Replace("NumPad", "");
                }
            }

            return letter;
        }

        bool IsValidLetter(string letter)
        {
            // Letters, digits and punctuation are all accepted here, but only as a single
            // character.
            return !String.IsNullOrWhiteSpace(letter) &&
                   letter.Length == 1 &&
                   (Char.IsLetter(letter, 0) || Char.IsNumber(letter, 0) || Char.IsPunctuation(letter, 0));
        }

        void ChangeSelectedItemByLetter(string letter)
        {
            if (_itemList.ItemsSource != null)
            {
                var linkCollection = _itemList.ItemsSource.Cast<Link>();

                if (linkCollection != null)
                {
                    Link selectedItem = null;
                    // Case-insensitive prefix match on each link's Text.
                    var links = linkCollection.Where(i => i.Text.StartsWith(letter, StringComparison.OrdinalIgnoreCase)).ToArray();

                    // Example: with the matches 1A and 1B and 1B selected, pressing 1 again keeps
                    // 1B, because the next index is clamped at the last match instead of wrapping
                    // to the first.
                    for (int x = 0; x < links.Length; x++)
                    {
                        if (links[x].Equals(_itemList.SelectedItem))
                        {
                            var index = Math.Min(links.Length - 1, x + 1);
                            selectedItem = links[index];

                            break;
                        }
                    }

                    // If the current selection is not a match, the first match is taken. No
                    // matches at all leave the selection unchanged.
                    if (selectedItem == null && links.Length > 0)
                    {
                        selectedItem = links[0];
                    }

                    if (selectedItem != null)
                    {
                        _itemList.SelectedItem = selectedItem;
                        // Scrolling brings the new selection into view when it lies outside the
                        // visible rows or columns.
                        _itemList.ScrollIntoView(selectedItem);
                    }
                }
            }
        }
    }
}
