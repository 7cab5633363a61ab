#region

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Telerik.Windows.Controls.Docking;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.Busi.ProjMan;
using Ixrerio.UI.Global;

#endregion

namespace Ixrerio.UI.ProjMan
{
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class GanttChartSummaryView : IViewControl<GanttChartSummaryPresenter, GanttChartModel>, IGanttChartView
    {
        private GanttChartSummaryPresenter _presenter;

        private GanttChartViewHelper _helper;

        public GanttChartSummaryView()
        {
            InitializeComponent();
            _helper = new GanttChartViewHelper(this);
        }

        public void Initialize([NotNull] GanttChartSummaryPresenter presenter)
        {
            _presenter = presenter;
            DataContext = _presenter;
            _presenter.DrawElements += _presenter_DrawElements;
            _presenter.ShowChooseSchedules += ShowChooseSchedules;
            _presenter.ShowUploadToXAView += PresenterShowUploadToXAView;
            _presenter.ShowPdfPrintPreview += PresenterShowPdfPrintPreview;
            _presenter.ShowScheduleTaskEditor += PresenterShowScheduleTaskEditor;

            ddEndDate.DisplayDateEnd = DateTime.MaxValue;
            ddStartDate.DisplayDateEnd = DateTime.MaxValue;
            rbDays.IsChecked = true;
        }

        private void PresenterShowUploadToXAView([NotNull] UploadToXAPresenter presenter)
        {
            var view = new UploadToXAView();
            view.ShowDialog(presenter);
        }

        private void PresenterShowScheduleTaskEditor([NotNull] ScheduleTaskEditorPresenter presenter)
        {
            var view = new ScheduleTaskEditorView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        private void ShowChooseSchedules([NotNull] ScheduleSLManagerPresenter slPresenter)
        {
            var view = new ScheduleSLView();
            view.Initialize(slPresenter);
            view.ShowDialog();
        }

        private void _presenter_DrawElements([NotNull] List<DrawingElement> elements)
        {
            GanttChartHeader.Children.Clear();
            GanttChartCenter.Children.Clear();
            GanttChartLeft.Children.Clear();

            _helper.ResetDrawingSurface();

            foreach (var element in elements)
            {
                _helper.DrawHeaderRectangleAndText(element);
            }
        }

        public void AddFrameworkElementToView([NotNull] DrawingElement element, [NotNull] FrameworkElement frameworkElement)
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
            }
        }

        private void rbDays_Checked(object sender, RoutedEventArgs e)
        {
            _presenter.TopHeaderDisplayChanged(TopHeaderDisplay.Days);
        }

        private void rbWeeks_Checked(object sender, RoutedEventArgs e)
        {
            _presenter.TopHeaderDisplayChanged(TopHeaderDisplay.Weeks);
        }

        private void rbMonths_Checked(object sender, RoutedEventArgs e)
        {
            _presenter.TopHeaderDisplayChanged(TopHeaderDisplay.Months);
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Width != e.PreviousSize.Width)
            {
                _presenter.TopHeaderSizeChanged(e.NewSize.Width);
            }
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

        private static void PresenterShowPdfPrintPreview([NotNull] string pdfPath)
        {
            var preview = new FrmPreview();
            preview.Init(null, new List<string>{pdfPath}, new List<string>(new []
                {
                    "Gantt Chart"
                }), true);

            preview.ShowDialog();
        }

        private void btnExportImageFilesClicked(object sender, RoutedEventArgs e)
        {
            GanttChartRenderTargetBitmaps bitmaps = CreateBitmapImages();

            if (_helper.ExportImageFiles(bitmaps))
            {
                _presenter.ExportImageFilesCommand.Execute(bitmaps);
            }
        }

        private void btnExportSingleImageClicked(object sender, RoutedEventArgs e)
        {
            GanttChartRenderTargetBitmaps bitmaps = CreateBitmapImages();

            if (_helper.ExportSingleImage(bitmaps))
            {
                _presenter.ExportSingleImageCommand.Execute(bitmaps);
            }

        }

        private void btnUploadToLordeVexClicked(object sender, RoutedEventArgs e)
        {
            ((GanttChartPresenter)_presenter).UploadToLordeVexCommand.Execute(null);
        }

        private GanttChartRenderTargetBitmaps CreateBitmapImages()
        {
            return new GanttChartRenderTargetBitmaps
            {
                Header = GanttChartViewHelper.RenderImage(GanttChartHeader),
                Body = GanttChartViewHelper.RenderImage(GanttChartCenter),
                Left = GanttChartViewHelper.RenderImage(GanttChartLeft)
            };

        }
        private void OnPrintExportClicked(object sender, RoutedEventArgs e)
        {
            _presenter.PrintPreviewCommand.Execute(new GanttChartRenderTargetBitmaps());
        }
    }
}
