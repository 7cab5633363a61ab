/*
 * Hosts a Gantt chart split into header, center, left and button-bar panels, whose scroll viewers
 * are linked so that scrolling the center moves the others. Initialize must be called before the
 * user interacts, since every handler goes through the presenter it stores. Presenter events drive
 * redraws and open dialogs. On a redraw the panels are cleared and each element is handed to the
 * helper. AddFrameworkElementToView places a framework element in the panel matching its element's
 * Location. Clicks, the scale radio buttons and size changes go to the helper or presenter, and
 * the export buttons render panels to bitmaps for presenter commands.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Ixrerio.UI.Low;
using Ixrerio.MP.ProjMan.Model;
using System.CodeDom.Compiler;
using Ixrerio.MP.ProjMan.Presenter;
using Core.UI;
using Ixrerio.Busi.ProjMan;
using Core.Sys;

namespace Ixrerio.UI.ProjMan
{
    public partial class GanttChartDetailView : ControlBase, Core.Sys.IViewControl<Ixrerio.MP.ProjMan.Presenter.GanttChartDetailPresenter, GanttChartModel>, IGanttChartView
    {
        /// <summary>
        /// Null until Initialize runs, so the event handlers below are only usable after it.
        /// </summary>
        GanttChartDetailPresenter _presenter;
        /// <summary>
        /// Created in the constructor with this view, so it exists before Initialize and before any
        /// redraw.
        /// </summary>
        GanttChartViewHelper _helper;
       
        public GanttChartDetailView()
            : base()
        {
            this.InitializeComponent();
           _helper = new GanttChartViewHelper(this);
           SetUpScrollViewers();
        }

        /// <summary>
        /// Every wrapper uses the same group name, so they form one synchronized set in which the
        /// center viewer is the master and the rest are slaves that follow it.
        /// </summary>
        void SetUpScrollViewers()
        {
            SynchronizedScrollViewer masterSV = new SynchronizedScrollViewer()
            {
                Group = "GanttChartDetailView",
                ScrollBehavior = ScrollBehavior.Master,
                ScrollViewer = svCenter
            };

            SynchronizedScrollViewer slaveSVHeader = new SynchronizedScrollViewer()
            {
                Group = "GanttChartDetailView",   // use same group name
                ScrollBehavior = ScrollBehavior.Slave,
                ScrollViewer = svHeader
            };

            SynchronizedScrollViewer slaveSVLeft = new SynchronizedScrollViewer()
            {
                Group = "GanttChartDetailView",   // use same group name
                ScrollBehavior = ScrollBehavior.Slave,
                ScrollViewer = svLeft
            };

           SynchronizedScrollViewer slaveSVButtonLeft = new SynchronizedScrollViewer()
            {
                Group = "GanttChartDetailView",   // use same group name
                ScrollBehavior = ScrollBehavior.Slave,
                ScrollViewer = svLeft
            };
 
            // Set attached properties
            ScrollSynchronizer.SetSynchronizedScrollViewer(svCenter, masterSV);
            ScrollSynchronizer.SetSynchronizedScrollViewer(svHeader, slaveSVHeader);
            ScrollSynchronizer.SetSynchronizedScrollViewer(svLeft, slaveSVLeft);
            ScrollSynchronizer.SetSynchronizedScrollViewer(svLeftButton, slaveSVButtonLeft);
    }

        /// <summary>
        /// Makes the presenter the DataContext and subscribes to its four events, so from here on
        /// it decides when the view redraws and which dialogs appear.
        /// </summary>
        public void Initialize([NotNull]GanttChartDetailPresenter presenter)
        {
            _presenter = presenter;
            DataContext = _presenter;

            _presenter.DrawElements += PresenterDrawElements;

            _presenter.ShowUploadToXAView += PresenterShowUploadToXAView;

            _presenter.ShowScheduleTaskEditor += PresenterShowScheduleTaskEditor;

            _presenter.ShowPdfPrintPreview += PresenterShowPdfPrintPreview;

            // The rb*_Checked handlers call _presenter, so the day scale is selected only after
            // the presenter is assigned.
            rbDays.IsChecked = true;
        }

        /// <summary>
        /// Each DrawElements call empties the panels and resets the helper before drawing, so the
        /// new list replaces the previous chart instead of adding to it.
        /// </summary>
        void PresenterDrawElements([NotNull]List<DrawingElement> elements)
        {
            GanttChartHeader.Children.Clear();
            GanttChartCenter.Children.Clear();
            GanttChartLeft.Children.Clear();
            GanttChartLeftButtonBar.Children.Clear();
            _helper.ResetDrawingSurface();


            foreach (DrawingElement element in elements)
            {
                _helper.DrawHeaderRectangleAndText(element);
            }
        }

        /// <summary>
        /// The editor gets this view as its owner before ShowDialog runs with the presenter it
        /// should edit.
        /// </summary>
        void PresenterShowScheduleTaskEditor([NotNull]Ixrerio.MP.ProjMan.Presenter.ScheduleTaskEditorPresenter presenter)
        {
            ScheduleTaskEditorView view = new ScheduleTaskEditorView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        /// <summary>
        /// Static because it uses no view state. The one PDF path and its title go in as
        /// single-item parallel lists.
        /// </summary>
        static void PresenterShowPdfPrintPreview([NotNull]string pdfPath)
        {
            Core.UI.Reporting.FrmPreview frm = new Core.UI.Reporting.FrmPreview();
            frm.Init(null, new List<string>() { pdfPath }, new List<string>() { "Gantt Chart" }, true);
            frm.ShowDialog();
        }

        void PresenterShowUploadToXAView([NotNull]UploadToXAPresenter presenter)
        {
            UploadToXAView view = new UploadToXAView();
            view.ShowDialog(presenter);
        }

        #region IGanttChartView Members

        /// <summary>
        /// Elements whose Location matches none of the listed cases fall into the empty default, so
        /// they are never added to any panel.
        /// </summary>
        public void AddFrameworkElementToView([NotNull]DrawingElement element, [NotNull]FrameworkElement frameworkElement)
        {
            switch (element.Location)
            {
                case GanttChartElementLocation.Top:
                    GanttChartHeader.Children.Add(frameworkElement);
                    break;

                case GanttChartElementLocation.Center:
                    GanttChartCenter.Children.Add(frameworkElement);
                    break;

                case GanttChartElementLocation.Left:
                    GanttChartLeft.Children.Add(frameworkElement);
                    break;

                case GanttChartElementLocation.LeftAndButton:
                    GanttChartLeftAndButtonBar.Children.Add(frameworkElement);
                    break;

                case GanttChartElementLocation.Button:
                    GanttChartLeftButtonBar.Children.Add(frameworkElement);
                    break;

                default:
                    break;
            }
        }
#endregion

        void rbDays_Checked(object sender, RoutedEventArgs e)
        {
            _presenter.TopHeaderDisplayChanged(TopHeaderDisplay.Days);
        }

        void rbWeeks_Checked(object sender, RoutedEventArgs e)
        {
            _presenter.TopHeaderDisplayChanged(TopHeaderDisplay.Weeks);
        }

        void rbMonths_Checked(object sender, RoutedEventArgs e)
        {
            _presenter.TopHeaderDisplayChanged(TopHeaderDisplay.Months);
        }

        void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Size size = e.NewSize;
            // Only width changes reach the presenter. For example, 800×600 to 800×700 is ignored,
            // while 800 to 1000 calls TopHeaderSizeChanged(1000).
            if (size.Width != e.PreviousSize.Width)
            {
                _presenter.TopHeaderSizeChanged(e.NewSize.Width);
            }
        }

        /// <summary>
        /// Each click handler reads the position relative to the panel that was clicked and passes
        /// that panel's location. The coordinates are therefore in the same frame as the elements
        /// placed in that panel.
        /// </summary>
        private void GanttChartLeftButtonBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _helper.CheckMouseClick(e.GetPosition(GanttChartLeftButtonBar), GanttChartElementLocation.Button);
        }

        private void GanttChartLeftAndButtonBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _helper.CheckMouseClick(e.GetPosition(GanttChartLeftAndButtonBar), GanttChartElementLocation.LeftAndButton);
        }

        private void GanttChartLeft_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _helper.CheckMouseClick(e.GetPosition(GanttChartLeft), GanttChartElementLocation.Left);
        }

        private void GanttChartHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _helper.CheckMouseClick(e.GetPosition(GanttChartHeader), GanttChartElementLocation.Top);
        }

        private void GanttChartCenter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _helper.CheckMouseClick(e.GetPosition(GanttChartCenter), GanttChartElementLocation.Center);
        }

        private void OnPrintExportClicked(object sender, RoutedEventArgs e)
        {
            // Print preview receives a new, unfilled bitmaps object, whereas the export buttons
            // render the panels first.
            _presenter.PrintPreviewCommand.Execute(new GanttChartRenderTargetBitmaps());
        }

        private void btnExportImageFilesClicked(object sender, RoutedEventArgs e)
        {
            GanttChartRenderTargetBitmaps bitmaps = CreateBitmapImages();
            // The export command runs only when the helper's ExportImageFiles returns true. On
            // false, nothing is handed to the presenter.
            if (_helper.ExportImageFiles(bitmaps))
            {
                _presenter.ExportImageFilesCommand.Execute(bitmaps);
            }
        }

        private void svCenter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Forces a layout pass so that ScrollableHeight and ScrollableWidth reflect the new
            // size before they are tested.
            LayoutRoot.UpdateLayout();
            // A spacer of 20 appears only when the center can scroll. For example, content 500
            // high in a 400-high viewport gives ScrollableHeight 100, so borderHeaderSpace becomes
            // 20 wide, and a fit of 400 in 400 gives 0 and a zero-width spacer.
            if (svCenter.ScrollableHeight == 0)
            {
                borderHeaderSpace.Width = 0 ;
            }
            else
            {
                borderHeaderSpace.Width = 20;
            }

            // The same rule applied horizontally sets both left spacers together, so the left
            // column and its button bar stay the same height.
            if (svCenter.ScrollableWidth == 0)
            {
                borderLeftSpace.Height = 0;
                borderLeftButtonSpace.Height = 0;
            }
            else
            {
                borderLeftSpace.Height = 20;
                borderLeftButtonSpace.Height = 20;
            }
        }

        private void btnExportSingleImageClicked(object sender, RoutedEventArgs e)
        {
            GanttChartRenderTargetBitmaps bitmaps = CreateBitmapImages();
            // As with multiple files, the presenter command runs only if the helper reports
            // success for the single image.
            if (_helper.ExportSingleImage(bitmaps))
            {
                _presenter.ExportSingleImageCommand.Execute(bitmaps);
            }
        }

        private void btnUploadToLordeVexClicked(object sender, RoutedEventArgs e)
        {
            // Unlike the two export buttons, the upload runs with freshly rendered bitmaps without
            // any helper check first.
            _presenter.UploadToLordeVexCommand.Execute(CreateBitmapImages());
        }

        GanttChartRenderTargetBitmaps CreateBitmapImages()
        {
            // Only the header, center and left panels are rendered; the button-bar panels are not
            // part of the bitmaps.
            return new GanttChartRenderTargetBitmaps()
            {
                Header = GanttChartViewHelper.RenderImage(GanttChartHeader),
                Body = GanttChartViewHelper.RenderImage(GanttChartCenter),
                Left = GanttChartViewHelper.RenderImage(GanttChartLeft)
            };
        }
    }
}
