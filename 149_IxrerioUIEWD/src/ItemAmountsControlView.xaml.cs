/*
 * Builds a read-only grid of item amounts at run time from an ItemAmounts object, and raises
 * DepreciationClicked when its depreciation link is pressed. Data arrives either through the
 * ItemAmountsData dependency property, whose change callback calls Initialize, or through a direct
 * call to Initialize. Both paths end in ReloadItemData, which clears the grid and then shows
 * either a note panel or the grid. The grid is filled row by row by helpers that share the _curRow
 * counter. Row definitions are added last, once _curRow holds the row count. CleanUpControl
 * empties the grid and drops the event wiring.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for ItemAmountsControlView.xaml
    /// </summary>
    public partial class ItemAmountsControlView : Core.UI.ControlBase
    {
        #region Event Definitions

        /// <summary>
        /// Raised with this control as the sender when the depreciation link is clicked.
        /// </summary>
        public event System.EventHandler DepreciationClicked;

        #endregion
        #region private fields

        /// <summary>
        /// Base margin unit. Label and value cells widen one side to ten times this value, which is
        /// 30.
        /// </summary>
        private const double MARGIN_VERTICAL = 3.0;
        private const double MARGIN_HORIZONTAL = 3.0;

        /// <summary>
        /// Data last accepted by Initialize. It is set to null again by CleanUpControl.
        /// </summary>
        private ItemAmounts _amountsData;
        /// <summary>
        /// Index of the next grid row to fill. Each row-adding step writes into this row and then
        /// increments it, and ClearGrid resets it to 0.
        /// </summary>
        private int _curRow;
        /// <summary>
        /// Created once and re-added to the grid on every reload that shows depreciation.
        /// </summary>
        private readonly LinkLabelView _deprLink;


        /// <summary>
        /// Any change to this property reloads the whole grid. Setting it to null calls
        /// Initialize(null), which returns early and leaves the current display as it is.
        /// </summary>
        private static readonly DependencyProperty ItemAmountsDataProperty =
            DependencyProperty.Register("ItemAmountsData", typeof(ItemAmounts),
                typeof(ItemAmountsControlView), new PropertyMetadata(null, OnItemAmountsChanged));

        private static readonly Thickness _standard_Thickness = new Thickness(MARGIN_HORIZONTAL, MARGIN_VERTICAL,
            MARGIN_HORIZONTAL, MARGIN_VERTICAL);

        /// <summary>
        /// Label cells get a right margin of 30 and a margin of 3 on the other sides.
        /// </summary>
        private static readonly Thickness _label_Thickness = new Thickness(MARGIN_HORIZONTAL, MARGIN_VERTICAL,
            MARGIN_HORIZONTAL*10, MARGIN_VERTICAL);

        /// <summary>
        /// Value cells get a left margin of 30, which keeps totals apart from the base and rate
        /// columns.
        /// </summary>
        private static readonly Thickness _value_Thickness = new Thickness(MARGIN_HORIZONTAL * 10, MARGIN_VERTICAL,
            MARGIN_HORIZONTAL, MARGIN_VERTICAL);

        #endregion
        #region Constructors

        public ItemAmountsControlView()
        {
            InitializeComponent();
            // The link's column is never set, so it defaults to column 0. LoadNonNoteItemData
            // places it in whatever row the depreciation line falls on.
            _deprLink = new LinkLabelView {Text =  RS.EWD2_DEPRECIATION, TextSize = "12", VerticalAlignment = VerticalAlignment.Center, Margin = _standard_Thickness};
            _deprLink.LinkClicked += _depreciationLabel_LinkClicked;
        }

        #endregion
        #region public methods

        /// <summary>
        /// Initializes the 'Amounts' portion of the view with the given amounts data.
        /// A null value leaves the view unchanged.
        /// </summary>
        /// <param name="presenter"></param>
        public void Initialize(ItemAmounts presenter)
        {
            if (presenter == null)
                return;

            _amountsData = presenter;

            // The XAML elements under _layoutRoot bind to this data. The grid cells are filled
            // directly in code rather than bound.
            _layoutRoot.DataContext = _amountsData;

            ReloadItemData();
        }

        #endregion

        #region public properties

        public ItemAmounts ItemAmountsData
        {
            get { return GetValue(ItemAmountsDataProperty) as ItemAmounts; }
            set { SetValue(ItemAmountsDataProperty, value); }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// data getting totally replaced, need to reload row by row.
        /// </summary>
        private static void OnItemAmountsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var view = sender as ItemAmountsControlView;

            if (view != null)
                view.Initialize(e.NewValue as ItemAmounts);
        }
        /// <summary>
        /// Reloads the item amount data.  Clears the grid and recreates the grid as an empty grid is created
        /// and need to add children 
        /// </summary>
        private void ReloadItemData()
        {
            // Clearing first removes the rows from the previous data. It also detaches the reused
            // depreciation link, which could not be added again while it still had a parent.
            ClearGrid();

            if (_amountsData == null)
                return;

            SetVisiblePanel(_amountsData.IsNoteItem);

            // Note items show only their price note, and the grid stays empty and hidden.
            if (_amountsData.IsNoteItem)
            {
                _noteTextBox.Text = _amountsData.PriceNote;
                return;
            }

            // Excluded items get a single row: the extended price label, with the excluded text as
            // its total. The base and rate columns stay empty because both strings are empty.
            if (_amountsData.IsExcludedItem)
            {
                AddGridRow(RS.EWD2_EXTENDED_PRICE, string.Empty, string.Empty,  RS.LIN_LIST_EXCLUDED , true);
                // Row definitions are added here because this branch returns before
                // LoadNonNoteItemData, which would otherwise add them.
                ConfigureGridRowDefinitions();
                return;
            }

            LoadNonNoteItemData();
        }
        /// <summary>
        /// Show either the note panel or the amounts(grid) panel.
        /// </summary>
        /// <param name="isNotePanel"></param>
        private void SetVisiblePanel(bool isNotePanel)
        {
            if (isNotePanel)
            {
                _noteItemPanel.Visibility = Visibility.Visible;
                _parentScrollViewer.Visibility = Visibility.Collapsed;
            }
            else
            {
                _noteItemPanel.Visibility = Visibility.Collapsed;
                _parentScrollViewer.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Load the non-note item amount data
        /// </summary>
        private void LoadNonNoteItemData()
        {
            // Repeats the clear done by ReloadItemData, so this method always starts at row 0 with
            // an empty grid.
            ClearGrid();

            // The base price passes null for base and rate, so only its label and total are
            // written.
            AddGridRow(_amountsData.BasePriceText, null, null, _amountsData.BasePriceValue, _amountsData.BasePriceValueVisible);

            AddGridRow(_amountsData.AddonsOneText, _amountsData.AddonsOneBase,
                _amountsData.AddonsOnePercent, _amountsData.AddonsOneValue, _amountsData.AddonsOneVisible);

            AddGridRow(_amountsData.AddonsTwoText, _amountsData.AddonsTwoBase,
                _amountsData.AddonsTwoPercent, _amountsData.AddonsTwoValue, _amountsData.AddonsTwoVisible);

            // Adds one always-visible row per tax entry. A null list adds no tax rows.
            var taxItemModels = _amountsData.TaxItemModels;

            if (taxItemModels != null)
            {
                for (var i = 0; i < taxItemModels.Count; i++)
                {
                    var currentViewModel = taxItemModels[i];
                    AddGridRow(currentViewModel.TaxTypeText, currentViewModel.TaxBaseText,
                        currentViewModel.TaxPercentText, currentViewModel.TaxValueText, true);
                }
            }

            // Draws a summing line in the total column (4) before the ACV or RCV section, but only
            // when TotalLineAcvVisible is set.
            AddSummingLineToGrid(4, _amountsData.TotalLineAcvVisible);

            // The row order depends on the depreciation flags. If depreciation is recoverable, the
            // rows are ACV and then depreciation. If it is not recoverable, they are RCV,
            // depreciation, a summing line and then ACV. When depreciation is hidden, only the ACV
            // row is added.
            if (_amountsData.DepreciationVisible)
            {

                if (_amountsData.IsDepreciationRecoverable)
                {
                    AddGridRow(RS.EWD2_ACV, String.Empty, String.Empty, _amountsData.AcvValue,
                        _amountsData.AcvVisible);
                }
                else
                {
                    AddGridRow(RS.EWD2_RCV, String.Empty, String.Empty, _amountsData.RcvValue, true);
                }

                _deprLink.IsEnabled = _amountsData.DepreciationLinkEnabled;

                // The link goes in column 0 and the depreciation amount in column 4 of the same
                // row. _curRow is advanced by hand because AddGridRow is not used for this row.
                Grid.SetRow(_deprLink, _curRow);
                AddToGrid(_deprLink);

                AddTextBlock(_amountsData.DepreciationValue, _curRow, 4, _standard_Thickness, true);
                _curRow++;

                if (!_amountsData.IsDepreciationRecoverable)
                {
                    AddSummingLineToGrid(4, true);
                    AddGridRow(RS.EWD2_ACV, String.Empty, String.Empty, _amountsData.AcvValue,
                        _amountsData.AcvVisible);
                }
            }
            else
            {
                AddGridRow(RS.EWD2_ACV, String.Empty, String.Empty, _amountsData.AcvValue,
                    _amountsData.AcvVisible);
            }

            // Adds one Auto-height row for each row index used. For example, base price, two
            // add-ons, one tax, a summing line and ACV give _curRow = 6, so six rows are created.
            ConfigureGridRowDefinitions();
        }
        /// <summary>
        /// create grid row definitions for each row.
        /// </summary>
        private void ConfigureGridRowDefinitions()
        {
            var rows = _grid.RowDefinitions;

            for (var i = 0; i < _curRow; i++)
                rows.Add(new RowDefinition { Height = GridLength.Auto });
        }
        /// <summary>
        /// Writes the label in column 0 and the total in column 4. Columns 1 to 3 get base, "@" and
        /// rate only when both strings are non-empty; for example, "100.00" and "10%" show as
        /// "100.00 @ 10%". When show is false, nothing is added and _curRow stays the same, so
        /// hidden rows leave no gap.
        /// </summary>
        private void AddGridRow(string label, string baseValue, string rate, string total, bool show)
        {
            if (!show)
                return;

            AddTextBlock(label, _curRow, 0, _label_Thickness, false);
            if (!string.IsNullOrEmpty(baseValue) && !string.IsNullOrEmpty(rate))
            {
                AddTextBlock(baseValue, _curRow, 1, _standard_Thickness, true);
                AddTextBlock("@", _curRow, 2, _standard_Thickness, false);
                AddTextBlock(rate, _curRow, 3, _standard_Thickness, false);
            }
            AddTextBlock(total, _curRow, 4, _value_Thickness, true);
            _curRow++;
        }
        /// <summary>
        /// Draws a black rule from X1 = 20 to X2 = 120 in the given column, on a row of its own.
        /// </summary>
        private void AddSummingLineToGrid(int column, bool show)
        {
            if (!show)
                return;

            var line = new System.Windows.Shapes.Line
            {
                StrokeThickness = 1,
                X1 = 20,
                X2 = 120,
                Stroke = new SolidColorBrush(Colors.Black),
                Margin = new Thickness(2)
            };
            Grid.SetColumn(line, column);
            Grid.SetRow(line, _curRow);

            AddToGrid(line);
            _curRow++;
        }
        /// <summary>
        /// True only when column + 1 equals the number of column definitions on the grid.
        /// </summary>
        private bool IsLastColumn(int column)
        {
            return _grid.ColumnDefinitions.Count == column + 1;
        }
        /// <summary>
        /// The ItemAmountTextBlockStyle is applied only when this control's resources contain it.
        /// Otherwise the default TextBlock style applies.
        /// </summary>
        private void AddTextBlock(string text, int row, int column, Thickness margin, bool isRightAligned)
        {

            var itemTextBlock =
                new TextBlock {Text = text};

            Grid.SetColumn(itemTextBlock, column);
            Grid.SetRow(itemTextBlock, row);


            if (Resources.Contains("ItemAmountTextBlockStyle"))
                itemTextBlock.Style = Resources["ItemAmountTextBlockStyle"] as Style;

            itemTextBlock.HorizontalAlignment = isRightAligned ? HorizontalAlignment.Right : HorizontalAlignment.Left;

            itemTextBlock.Margin = margin;

            AddToGrid(itemTextBlock);
        }
        /// <summary>
        /// Forces elements in the last column to right alignment, overriding the caller's choice.
        /// It also merges this control's resources into each element, and ClearGrid removes them
        /// again.
        /// </summary>
        private void AddToGrid(FrameworkElement element)
        {

            var column = Grid.GetColumn(element);

            if (IsLastColumn(column))
                element.HorizontalAlignment = HorizontalAlignment.Right;

            element.Resources.MergedDictionaries.Add(Resources);

            _grid.Children.Add(element);
        }
        /// <summary>
        /// Undoes AddToGrid for each child. It then removes all children and row definitions and
        /// resets row counting to 0.
        /// </summary>
        private void ClearGrid()
        {
            foreach (var o in _grid.Children)
            {
                var element = o as FrameworkElement;
                if (element != null)
                    element.Resources.MergedDictionaries.Remove(Resources);
            }

            _grid.Children.Clear();
            _grid.RowDefinitions.Clear();

            _curRow = 0;
        }
        private void _depreciationLabel_LinkClicked(object sender, RoutedEventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // instance, even if a subscriber detaches in between.
            var handler = DepreciationClicked;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region CleanUpControl

        /// <summary>
        /// Clears the grid, unhooks the link, and drops all DepreciationClicked subscribers and the
        /// data before the base cleanup runs.
        /// </summary>
        public override void CleanUpControl()
        {
            ClearGrid();

            _deprLink.LinkClicked -= _depreciationLabel_LinkClicked;

            DepreciationClicked = null;
            _amountsData = null;

            base.CleanUpControl();
        }

        #endregion
    }
}
