/*
 * Window code-behind for comparing items feature by feature. When a view model arrives, it hooks
 * the view model's add-or-replace notification and OK/Cancel prompt, and sizes the window from the
 * item count. The attach and print buttons both build a fresh comparison grid off-screen, force
 * its layout and render it to JPEG bytes. The attach path gives those bytes to the view model, and
 * the print path wraps them in a PDF for print preview. Closing through either button detaches the
 * data-context handler first, and Escape closes when CloseOnEscape is set, which the constructor
 * does.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static Core.MP.Model.MessageBoxModel;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using Telerik.Windows.Documents.FormatProviders.Pdf;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;
using Point = System.Windows.Point;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison
{
    public partial class ItemFeatureComparison : ItemFeatureComparisonWrapper
    {
        #region events
        /// <summary>
        /// Raised with this window and the chosen item when the view model reports an add or
        /// replace. The handler unsubscribes itself, so only the first report after a data-context
        /// hookup is forwarded.
        /// </summary>
        public event Action<ItemFeatureComparison, CompareItem> AddOrReplaceItem;
        #endregion

        #region Constructor

        public ItemFeatureComparison()
        {
            //set up UI
            InitializeComponent();
            CloseOnEscape = true;

            //logic for data context / view model change
            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region Data Context

        /// <summary>
        /// Runs on every data-context change. When _viewModel is set, it subscribes to it, supplies
        /// the dialog callback and resizes the window; with no view model nothing happens and the
        /// width stays as it was.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.AddOrReplaceItem += ViewModelOnAddOrReplaceItem;
                _viewModel.AskOkCancelQuestion = AskOkCancelQuestion;

                var width = CalcWidth();
                Width = width;
            }
        }

        /// <summary>
        /// One column per compared item, plus a fixed 260 (80 + 180), plus one more column and a
        /// gap of 5 when an original item exists. Example: a column width of 120 and 3 items give
        /// 360 + 260 = 620, or 745 with an original item.
        /// </summary>
        private double CalcWidth()
        {
            var groupBoxWidth = _comparisonGrid.ColumnWidth.Value;
            var w = groupBoxWidth*(_viewModel.Items.Count) + 80 + 180;
            if (_viewModel.OriginalItem != null)
            {
                w += groupBoxWidth + 5;
            }
            return w;
        }
        #endregion
        #region viewmodel
        private void ViewModelOnAddOrReplaceItem(CompareItem compareItem)
        {
            //there is an issue where the close button still records the on close with the final compare item not being added.
            _viewModel.AddOrReplaceItem -= ViewModelOnAddOrReplaceItem;

            // Because the handler was removed just above, later reports from the same view model
            // reach nobody until a new data-context change subscribes again.
            if (AddOrReplaceItem != null)
                AddOrReplaceItem.RunAction(this, compareItem);
        }
        #endregion
        
        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            DataContextChanged -= OnDataContextChanged;
            Close();
        }

        #region keyboard interaction
        [DefaultValue(true), Browsable(true)]
        public bool CloseOnEscape { get; set; }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape && CloseOnEscape)
            {
                Close();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }
        #endregion

        /// <summary>
        /// Renders the comparison, gives the JPEG bytes to the view model for the selected item,
        /// then closes; the data-context handler is removed first, as in the close button.
        /// </summary>
        private void AttachToItemClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement grid;
            byte[] byteArray = GetComparisonGridBytes(out grid);
            _viewModel.AttachImageToSelectedItem(byteArray);

            DataContextChanged -= OnDataContextChanged;
            Close();
        }
        
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement grid;
            byte[] byteArray = GetComparisonGridBytes(out grid);
            var stream = new MemoryStream(byteArray);

            // The JPEG is placed in a one-section document with a top margin of 100 and a centred
            // paragraph, sized to the rendered grid. The document is exported as PDF to a
            // temporary file, which is opened in print preview owned by this window's handle.
            var doc = new RadDocument();
            var section = new Section { PageMargin = new Padding(0, 100, 0, 0) };
            var paragraph = new Paragraph { TextAlignment = RadTextAlignment.Center };
            var image = new ImageInline(stream, grid.RenderSize, "jpg");
            paragraph.Inlines.Add(image);
            section.Children.Add(paragraph);
            doc.Sections.Add(section);
            string filename = Path.GetTempFileName();
            using (var fsDestination = File.OpenWrite(filename))
            {
                var provider = new PdfFormatProvider();
                provider.Export(doc, fsDestination);
            }

            var window = new WrapperIWin32Window(new WindowInteropHelper(this).Handle);
            var options = new PrintLibOptions(_viewModel.CultureCode)
            {
                PrintFile = filename,
                WindowOwner = window
            };
            PrintLibUI.PrintPreview(options);
        }

        /// <summary>
        /// Builds a new, unattached comparison grid from the view model's items, features and
        /// original item, using this window's templates and a fixed column width of 80 rather than
        /// the on-screen grid's. It sits in the star column of a root grid on the base background,
        /// and a transparent cover 102 wide with a top margin of 100 fills the auto column,
        /// widening the rendered image on the right.
        /// </summary>
        private FrameworkElement CreateComparisonGrid()
        {
            var grid = new ItemFeatureComparisonGrid
            {
                ColumnWidth = new GridLength(80),
                CompareItems = _viewModel.Items,
                Features = _viewModel.Features,
                OriginalItem = _viewModel.OriginalItem,
                BaselineRowVisible = _viewModel.BaselineRowVisible,
                Margin = new Thickness(0, 0, 0, 2),
                ItemHeaderTemplate = FindResource("ItemHeaderTemplate") as DataTemplate,
                ItemImageTemplate = FindResource("ItemImageTemplate") as DataTemplate,
                ImageRowFeatureNameColumnFillerTemplate =
                    FindResource("ImageRowFeatureNameColumnFillerTemplate") as DataTemplate,
                FeatureNameTemplate = FindResource("FeatureNameTemplate") as DataTemplate,
                FeatureValueTemplate = FindResource("FeatureValueTemplate") as DataTemplate,
                BaselineRowTemplate = FindResource("BaselineRowTemplate") as DataTemplate
            };

            //add this to a grid we can snag a rendering from
            var rootGrid = new Grid { Background = FindResource("BaseBackgroundColor") as Brush };
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

            rootGrid.Children.Add(grid);

            var cover = new Grid
            {
                Width = 102,
                VerticalAlignment = VerticalAlignment.Stretch,
                Background = new SolidColorBrush(Colors.Transparent),
                Margin = new Thickness(0, 100, 0, 2)
            };
            rootGrid.Children.Add(cover);
            Grid.SetColumn(cover, 1);

            return rootGrid;
        }

        /// <summary>
        /// The grid is handed back through the out parameter alongside the bytes so callers can use
        /// its RenderSize, as the print path does.
        /// </summary>
        private byte[] GetComparisonGridBytes(out FrameworkElement grid)
        {
            grid = CreateComparisonGrid();
            //have to do this so that the main grid actually lays out
            grid.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            grid.Arrange(new Rect());
            grid.InvalidateArrange();
            grid.InvalidateMeasure();
            grid.UpdateLayout();

            byte[] byteArray = GetImageBytes(grid);
            return byteArray;
        }

        
        private void AskOkCancelQuestion(string text, MessageBoxDialogClosed closedEvent)
        {
            MessageBoxNew.OKCancelQuestion(this, text, closedEvent);
        }

        /// <summary>
        /// Renders at 96 DPI so one pixel matches one layout unit. The checked casts drop fractions
        /// (640.7 becomes 640) and throw OverflowException for sizes outside the int range instead
        /// of wrapping.
        /// </summary>
        private static byte[] GetImageBytes(FrameworkElement element)
        {
            var width = checked((int)element.ActualWidth);
            var height = checked((int)element.ActualHeight);
            var rtb = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);

            rtb.Render(element);

            return XImage.GetJpegByteArrayFromWritableBitmap(rtb);
        }

    }
}
