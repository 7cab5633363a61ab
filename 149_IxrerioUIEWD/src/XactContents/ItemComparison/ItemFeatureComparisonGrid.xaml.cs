/*
 * Builds a side-by-side comparison of items and their feature values in two grids, HeaderGrid and
 * BodyGrid. A change to CompareItems, Features or OriginalItem runs UpdateGrid on the dispatcher
 * thread. UpdateGrid clears both grids, adds row and column definitions, then fills cells as
 * ContentPresenters whose templates are bound by name to this control's template properties.
 * Column 0 holds feature names, column 1 the original item, column 2 a 5-pixel gap, and columns 3
 * onward the compared items. The header has item, image and baseline rows, and the body has one
 * row per feature. After each arrange pass, spacer elements keep the header and body name columns
 * equally wide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Core.Sys;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.Data.Res;
using Core.UI;
using Telerik.Windows.Controls;


namespace Ixrerio.UI.EWD.XactContents.ItemComparison
{
	public partial class ItemFeatureComparisonGrid
    {
		/// <summary>
		/// Grid in header row 1, column 0, hosting the filler template; its width is set to match
		/// the body spacer or the baseline cell.
		/// </summary>
		private Grid _featureWidthHeaderSpacer;
		/// <summary>
		/// Empty grid in body row 0, column 0, whose actual width shows how wide the body's name
		/// column came out.
		/// </summary>
		private Grid _featureWidthSpacer;
		/// <summary>
		/// Label cell of the baseline row in header row 2, read by SyncFeatureNameColumnWidth for
		/// its width.
		/// </summary>
		private ContentPresenter _baselineCell;

		public ItemFeatureComparisonGrid()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
        }

		public IEnumerable<CompareItem> CompareItems
        {
            get { return (IEnumerable<CompareItem>) GetValue(CompareItemsProperty); }
            set { SetValue(CompareItemsProperty, value);  }
        }

		public static readonly DependencyProperty CompareItemsProperty =
			DependencyProperty.Register("CompareItems",
                typeof(IEnumerable<CompareItem>), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null, OnCompareItemsChanged));

		/// <summary>
		/// Routes the rebuild through BeginInvoke, which runs it at once on the dispatcher thread
		/// and queues it otherwise.
		/// </summary>
		private static void OnCompareItemsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var grid = (ItemFeatureComparisonGrid)obj;
			BeginInvoke(grid.Dispatcher, () => grid.OnCompareItemsChanged((IEnumerable<CompareItem>) e.NewValue));
		}

		/// <summary>
		/// The new value is not used; UpdateGrid reads all three properties afresh, and the same
		/// holds for the Features and OriginalItem handlers.
		/// </summary>
		private void OnCompareItemsChanged(IEnumerable<CompareItem> items)
		{
			UpdateGrid();
		}

		public IEnumerable<FeatureGridEntry> Features
		{
			get { return (IEnumerable<FeatureGridEntry>)GetValue(FeaturesProperty); }
			set { SetValue(FeaturesProperty, value); }
		}

        public static readonly DependencyProperty FeaturesProperty =
			DependencyProperty.Register("Features",
                typeof(IEnumerable<FeatureGridEntry>), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null, OnFeaturesChanged));

		private static void OnFeaturesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var grid = (ItemFeatureComparisonGrid)obj;
			BeginInvoke(grid.Dispatcher, () => grid.OnFeaturesChanged((IEnumerable<FeatureGridEntry>)e.NewValue));
		}

		private void OnFeaturesChanged(IEnumerable<FeatureGridEntry> features)
		{
			UpdateGrid();
		}

		public DataTemplate ItemHeaderTemplate
		{
			get { return (DataTemplate)GetValue(ItemHeaderTemplateProperty); }
			set { SetValue(ItemHeaderTemplateProperty, value); }
		}

		public static readonly DependencyProperty ItemHeaderTemplateProperty =
            DependencyProperty.Register("ItemHeaderTemplate", 
                typeof(DataTemplate), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null));

		public DataTemplate ItemImageTemplate
		{
			get { return (DataTemplate)GetValue(ItemImageTemplateProperty); }
			set { SetValue(ItemImageTemplateProperty, value); }
		}

		public static readonly DependencyProperty ItemImageTemplateProperty =
            DependencyProperty.Register("ItemImageTemplate", 
                typeof(DataTemplate), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null));

		public DataTemplate FeatureNameTemplate
		{
			get { return (DataTemplate)GetValue(FeatureNameTemplateProperty); }
			set { SetValue(FeatureNameTemplateProperty, value); }
		}

		public static readonly DependencyProperty FeatureNameTemplateProperty =
            DependencyProperty.Register("FeatureNameTemplate", 
                typeof(DataTemplate), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null));

		public DataTemplate FeatureValueTemplate
		{
			get { return (DataTemplate)GetValue(FeatureValueTemplateProperty); }
			set { SetValue(FeatureValueTemplateProperty, value); }
		}

		public static readonly DependencyProperty FeatureValueTemplateProperty =
            DependencyProperty.Register("FeatureValueTemplate", 
                typeof(DataTemplate), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null));

		public DataTemplate BaselineRowTemplate
		{
			get { return (DataTemplate)GetValue(BaselineRowTemplateProperty); }
			set { SetValue(BaselineRowTemplateProperty, value); }
		}

		public static readonly DependencyProperty BaselineRowTemplateProperty =
			DependencyProperty.Register("BaselineRowTemplate", typeof(DataTemplate), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null));

        public bool BaselineRowVisible
        {
            get { return (bool) GetValue(BaselineRowVisibleProperty); }
            set { SetValue(BaselineRowVisibleProperty, value); }
        }

        /// <summary>
        /// Bound to the Visibility of each baseline-row cell through _booleanToVisibilityConverter,
        /// so toggling it shows or hides that row without a rebuild.
        /// </summary>
        public static readonly DependencyProperty BaselineRowVisibleProperty =
            DependencyProperty.Register("BaselineRowVisible", typeof (bool), typeof (ItemFeatureComparisonGrid), new PropertyMetadata(false));

		private readonly Telerik.Windows.Controls.BooleanToVisibilityConverter _booleanToVisibilityConverter = new Telerik.Windows.Controls.BooleanToVisibilityConverter();

		public DataTemplate ImageRowFeatureNameColumnFillerTemplate
		{
			get { return (DataTemplate)GetValue(ImageRowFeatureNameColumnFillerTemplateProperty); }
			set { SetValue(ImageRowFeatureNameColumnFillerTemplateProperty, value); }
		}

		public static readonly DependencyProperty ImageRowFeatureNameColumnFillerTemplateProperty =
            DependencyProperty.Register("ImageRowFeatureNameColumnFillerTemplate", 
                typeof(DataTemplate), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null));

		/// <summary>
		/// Read only while columns are built. GridLength is a struct, so later changes do not
		/// resize existing columns until the next rebuild.
		/// </summary>
		public GridLength ColumnWidth
		{
			get { return (GridLength)GetValue(ColumnWidthProperty); }
			set { SetValue(ColumnWidthProperty, value); }
		}

		public static readonly DependencyProperty ColumnWidthProperty =
            DependencyProperty.Register("ColumnWidth", 
                typeof(GridLength), typeof(ItemFeatureComparisonGrid), 
                new PropertyMetadata(default(GridLength)));

		/// <summary>
		/// When set, this item fills column 1 and the baseline row is left out.
		/// </summary>
		public CompareItem OriginalItem
        {
            get { return (CompareItem) GetValue(OriginalItemProperty); }
            set { SetValue(OriginalItemProperty, value);  }
        }

		public static readonly DependencyProperty OriginalItemProperty =
            DependencyProperty.Register("OriginalItem",
                typeof(CompareItem), typeof(ItemFeatureComparisonGrid), new PropertyMetadata(null, OnOriginalItemChanged));

		private static void OnOriginalItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var grid = (ItemFeatureComparisonGrid)obj;
			BeginInvoke(grid.Dispatcher, () => grid.OnOriginalItemChanged((CompareItem)e.NewValue));
		}

		private void OnOriginalItemChanged(CompareItem originalItem)
		{
			UpdateGrid();
		}

		/// <summary>
		/// Does nothing until both CompareItems and Features are set. Clearing first removes the
		/// definitions and cells of the previous build, so each call rebuilds from scratch instead
		/// of appending.
		/// </summary>
		private void UpdateGrid()
		{
			if (CompareItems == null || Features == null) { return; }

			// Copies the sequences into lists for indexed access. FillRowsAndColumns changes
			// RowType on these same entry objects.
			List<FeatureGridEntry> features = Features.ToList();
			List<CompareItem> list = CompareItems.ToList();

			ClearRowAndColumnDefinitions();
			AddRowAndColumnDefinitions(list, features);
			FillRowsAndColumns(list, features);
		}

		/// <summary>
		/// Runs the action immediately when called on the dispatcher's thread, otherwise queues it
		/// without waiting for it.
		/// </summary>
		private static void BeginInvoke([NotNull] Dispatcher dispatcher, [NotNull] Action action)
		{
			if (dispatcher.CheckAccess())
			{
				action();
				return;
			}
			dispatcher.BeginInvoke(action);
		}

		/// <summary>
		/// Example: three compared items and four features give 3 header rows, 4 body rows and 6
		/// columns in each grid, namely name, original, gap, then three item columns.
		/// </summary>
		private void AddRowAndColumnDefinitions(List<CompareItem> list, List<FeatureGridEntry> features)
		{

			HeaderGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            HeaderGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            HeaderGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

			for (int i = 0; i < features.Count; i++)
			{
				this.BodyGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			}

			// Column 0 sizes to its content, so its width comes from the feature names and the
			// spacers.
			HeaderGrid.ColumnDefinitions.Add( new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			BodyGrid.ColumnDefinitions.Add( new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

			AddOriginalItemColumn();

			for (int i = 0; i < list.Count; i++)
			{
				AddItemColumn();
			}
		}

		private void FillRowsAndColumns(List<CompareItem> list, List<FeatureGridEntry> features)
		{
			AddImageRowFeatureNameColumnFiller();

			// The baseline row appears only with no original item and at least two compared items;
			// AddItemColumn checks the same condition for each item's baseline cell.
			if (OriginalItem == null && list.Count > 1)
			{
				var cellContent = new FeatureGridEntry() { Name = RS.USE_AS_BASELINE, RowType = FeatureGridEntry.GridRowType.NormalRow };
				_baselineCell = AddCell(HeaderGrid, row: 2, col: 0, content: cellContent, template: @"FeatureNameTemplate");
                _baselineCell.SetBinding(VisibilityProperty, new System.Windows.Data.Binding("BaselineRowVisible") { Source = this, Converter = _booleanToVisibilityConverter });

				// With a baseline row present, the first feature is marked LastRow when it is the
				// only one, otherwise NormalRow; this changes the FeatureGridEntry objects taken
				// from Features.
				if (features.Count == 1)
				{
					features[0].RowType = FeatureGridEntry.GridRowType.LastRow;
				}
				else if (features.Count > 0)
				{
					features[0].RowType = FeatureGridEntry.GridRowType.NormalRow;
				}
			}

			for (int i = 0; i < features.Count; i++)
			{
				AddCell(this.BodyGrid, row: i, col: 0, content: features[i], template: @"FeatureNameTemplate");
			}

			if (OriginalItem != null)
			{
				// The original item goes to column 1, and compared items start at column 3 because
				// column 2 is the gap.
				AddItemColumn(OriginalItem, 1);
			}

			for (var i = 0; i < list.Count; i++)
			{
				// Example: list index 0 lands in column 3 and index 2 in column 5.
				AddItemColumn(list[i], i + 3);
			}
		}

		/// <summary>
		/// Adds the item's header and image cells, and its baseline cell when that row applies. It
		/// then adds one body cell per entry of item.Features, so row i shows item.Features[i]
		/// beside the name from Features[i].
		/// </summary>
		private void AddItemColumn(CompareItem item, int col)
		{
			AddCell(HeaderGrid, row: 0, col: col, content: item, template: @"ItemHeaderTemplate");
			AddCell(HeaderGrid, row: 1, col: col, content: item, template: @"ItemImageTemplate");

			if (OriginalItem == null && CompareItems.Count() > 1)
			{
				var cell = AddCell(HeaderGrid, row: 2, col: col, content: item, template: @"BaselineRowTemplate");
				cell.SetBinding(VisibilityProperty, new System.Windows.Data.Binding("BaselineRowVisible") { Source = this, Converter = _booleanToVisibilityConverter });
			}

			for (int i = 0; i < item.Features.Count; i++)
			{
				AddCell(BodyGrid, row: i, col: col, content: item.Features[i], template: @"FeatureValueTemplate");
			}
		}

		/// <summary>
		/// Without an original item, both column 1 and the gap become Auto and, holding no cells,
		/// take no width. With one, column 1 gets ColumnWidth and column 2 a fixed 5 pixels.
		/// </summary>
		private void AddOriginalItemColumn()
		{
			bool visible = OriginalItem != null;

			AddItemColumn(visible);
			GridLength headerWidth = visible ? new GridLength(5) : new GridLength(1, GridUnitType.Auto);
			GridLength bodyWidth = visible ? new GridLength(5) : new GridLength(1, GridUnitType.Auto);
			HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = headerWidth });
			BodyGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = bodyWidth });
		}


		private void ClearRowAndColumnDefinitions()
		{
			HeaderGrid.RowDefinitions.Clear();
			HeaderGrid.ColumnDefinitions.Clear();
			HeaderGrid.Children.Clear();

			BodyGrid.RowDefinitions.Clear();
			BodyGrid.ColumnDefinitions.Clear();
			BodyGrid.Children.Clear();
		}

		/// <summary>
		/// Gives header and body the same width so their columns line up; a hidden column uses Auto
		/// instead of ColumnWidth.
		/// </summary>
		private void AddItemColumn(bool visible = true)
		{
			var headerCol = new ColumnDefinition();
			if (visible)
			{
				headerCol.Width = this.ColumnWidth;
			}
			else
			{
				headerCol.Width = new GridLength(1, GridUnitType.Auto);
			}

			HeaderGrid.ColumnDefinitions.Add(headerCol);

			var bodyCol = new ColumnDefinition();
			if (visible)
			{
				bodyCol.Width = this.ColumnWidth;
			}
			else
			{
				bodyCol.Width = new GridLength(1, GridUnitType.Auto);
			}

			BodyGrid.ColumnDefinitions.Add(bodyCol);
		}

		private void AddImageRowFeatureNameColumnFiller()
		{
			// the first column of the body's grid is an invisible spacer,
			// so the column is always as wide as the widest column,
			// even if that is the header column

			_featureWidthSpacer = new Grid();
			BodyGrid.Children.Add(_featureWidthSpacer);
			Grid.SetColumn(_featureWidthSpacer, 0);
			Grid.SetRow(_featureWidthSpacer, 0);

			// we this is because, the header column is the lowest possible cell
			// and we want to get the actual width of the cell, and if we are
			// using that as the spacer, we will be in a changing mess
			// this caused a situation whereby we were using the non-empty
			// cell widths of the headers instead of the baselineCell, which
			// was the cell with the greatest width, thereby the column wouldnt
			// extend how we wanted it to
			_featureWidthHeaderSpacer = new Grid();
			// The filler template comes in through a binding, so changing
			// ImageRowFeatureNameColumnFillerTemplate updates the header spacer without a rebuild.
			var contentPresenter = new ContentPresenter();
			contentPresenter.SetBinding(ContentPresenter.ContentTemplateProperty, new System.Windows.Data.Binding("ImageRowFeatureNameColumnFillerTemplate") { Source = this });
			_featureWidthHeaderSpacer.Children.Add(contentPresenter);

			HeaderGrid.Children.Add(_featureWidthHeaderSpacer);
			Grid.SetColumn(_featureWidthHeaderSpacer, 0);
			Grid.SetRow(_featureWidthHeaderSpacer, 1);
		}

		/// <summary>
		/// Syncs the widths after the base arrange, when this pass's ActualWidth values are known.
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			Size size = base.ArrangeOverride(arrangeBounds);
			SyncFeatureNameColumnWidth();
			return size;
		}

		/// <summary>
		/// Example: with a baseline cell 120 wide and a body spacer 80 wide, both spacers are set
		/// to 120. With no baseline cell (width 0) and a body spacer 90 wide, only the header
		/// spacer is set, to 90.
		/// </summary>
		private void SyncFeatureNameColumnWidth()
		{
			// No spacers exist before the first build.
			if (_featureWidthSpacer == null) { return; }

			double baselineWidth = _baselineCell != null ? _baselineCell.ActualWidth : 0;
			double spacerWidth = _featureWidthSpacer.ActualWidth;

			if (baselineWidth > spacerWidth)
			{
				_featureWidthSpacer.Width = baselineWidth;
				_featureWidthHeaderSpacer.Width = baselineWidth;
				return;
			}

			_featureWidthHeaderSpacer.Width = spacerWidth;
		}

		/// <summary>
		/// The template argument is the name of one of this control's DataTemplate properties, used
		/// as a binding path with this control as source, so a template set later still reaches
		/// existing cells.
		/// </summary>
		private ContentPresenter AddCell(Grid grid, int row, int col, object content, string template = null)
		{
			var contentPresenter = new ContentPresenter { Content = content };
			contentPresenter.SetBinding(ContentPresenter.ContentTemplateProperty, new System.Windows.Data.Binding(template) { Source = this });
			grid.Children.Add(contentPresenter);
			Grid.SetRow(contentPresenter, row);
			Grid.SetColumn(contentPresenter, col);
			return contentPresenter;
		}
    }
}
