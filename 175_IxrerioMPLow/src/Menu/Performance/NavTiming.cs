using Core.Sys.Windows.Performance;
using Core.Sys.Windows.Performance.Data;
using System.Windows.Threading;

namespace Ixrerio.MP.Low.Menu.Performance
{
    /// <summary>
    /// Times navigation to each menu section for performance tests. Both methods do nothing unless
    /// test logging is on.
    /// </summary>
    public static class NavTiming
    {
        /// <summary>
        /// Menu types without a case start no timer. Any new type that needs timing must be added
        /// here and in StopNavTimer, using the same TestType.
        /// </summary>
        public static void StartNavTimer(MenuItemType menuItemType)
        {
            if (!Core.Sys.Windows.Performance.Logger.Testing) { return; }

            switch (menuItemType)
            {
                // Some TestType names differ from the menu type. InsuredInfo maps to
                // PropertyInfoNav, SketchTools to SketchInteriorNav, AerialSketch to
                // SketchExteriorNav and CopyFromProject to EstimatePiecemealNav.
                case MenuItemType.ClaimInfo:
                    StopWatch.Start(TestType.ClaimInfoNav);
                    break;
                case MenuItemType.InsuredInfo:
                    StopWatch.Start(TestType.PropertyInfoNav);
                    break;
                case MenuItemType.CovLoss:
                    StopWatch.Start(TestType.CovLossNav);
                    break;
                case MenuItemType.Documents:
                    StopWatch.Start(TestType.DocumentsNav);
                    break;
                case MenuItemType.Tools:
                    StopWatch.Start(TestType.ToolsNav);
                    break;
                case MenuItemType.Parameters:
                    StopWatch.Start(TestType.ParametersNav);
                    break;
                case MenuItemType.Sketch:
                    StopWatch.Start(TestType.SketchNav);
                    break;
                case MenuItemType.SketchTools:
                    StopWatch.Start(TestType.SketchInteriorNav);
                    break;
                case MenuItemType.SketchOptions:
                    StopWatch.Start(TestType.SketchOptionsNav);
                    break;
                case MenuItemType.AerialSketch:
                    StopWatch.Start(TestType.SketchExteriorNav);
                    break;
                case MenuItemType.SketchAnnotation:
                    StopWatch.Start(TestType.SketchAnnotationNav);
                    break;
                case MenuItemType.Estimate:
                    StopWatch.Start(TestType.EstimateNav);
                    break;
                // Both estimate-item entries share one timer.
                case MenuItemType.EstimateItems:
                case MenuItemType.EstItemsSub:
                    StopWatch.Start(TestType.EstimateItemsNav);
                    break;
                case MenuItemType.XactContents:
                    StopWatch.Start(TestType.XactContentsNav);
                    break;
                case MenuItemType.Photos:
                    StopWatch.Start(TestType.PhotosNav);
                    break;
                case MenuItemType.Reports:
                    StopWatch.Start(TestType.ReportsNav);
                    break;
                case MenuItemType.ReportManagement:
                    StopWatch.Start(TestType.ReportManagementNav);
                    break;
                case MenuItemType.Forms:
                    StopWatch.Start(TestType.FormsNav);
                    break;
                case MenuItemType.Required:
                    StopWatch.Start(TestType.RequiredNav);
                    break;
                case MenuItemType.VendorExchange:
                    StopWatch.Start(TestType.VendorExchangeNav);
                    break;
                case MenuItemType.PaymentTracker:
                    StopWatch.Start(TestType.PaymentTrackerNav);
                    break;
                case MenuItemType.CopyFromProject:
                    StopWatch.Start(TestType.EstimatePiecemealNav);
                    break;
            }
        }

        /// <summary>
        /// With no dispatcher the timer is left running.
        /// </summary>
        public static void StopNavTimer(MenuItemType menuItemType, Dispatcher dispatcher)
        {
            if (!Core.Sys.Windows.Performance.Logger.Testing || dispatcher == null) { return; }

            // The stop is queued at ApplicationIdle, so it runs after the dispatcher finishes the
            // higher-priority layout and render work from the navigation. The measured time
            // therefore covers the screen being built.
            dispatcher.BeginInvoke((System.Action)(() =>
            {
                switch (menuItemType)
                {
                    case MenuItemType.ClaimInfo:
                        StopWatch.Stop(TestType.ClaimInfoNav);
                        break;
                    case MenuItemType.InsuredInfo:
                        StopWatch.Stop(TestType.PropertyInfoNav);
                        break;
                    case MenuItemType.CovLoss:
                        StopWatch.Stop(TestType.CovLossNav);
                        break;
                    case MenuItemType.Documents:
                        StopWatch.Stop(TestType.DocumentsNav);
                        break;
                    case MenuItemType.Tools:
                        StopWatch.Stop(TestType.ToolsNav);
                        break;
                    case MenuItemType.Parameters:
                        StopWatch.Stop(TestType.ParametersNav);
                        break;
                    case MenuItemType.Sketch:
                        StopWatch.Stop(TestType.SketchNav);
                        break;
                    case MenuItemType.SketchTools:
                        StopWatch.Stop(TestType.SketchInteriorNav);
                        break;
                    case MenuItemType.SketchOptions:
                        StopWatch.Stop(TestType.SketchOptionsNav);
                        break;
                    case MenuItemType.AerialSketch:
                        StopWatch.Stop(TestType.SketchExteriorNav);
                        break;
                    case MenuItemType.SketchAnnotation:
                        StopWatch.Stop(TestType.SketchAnnotationNav);
                        break;
                    case MenuItemType.Estimate:
                        StopWatch.Stop(TestType.EstimateNav);
                        break;
                    case MenuItemType.EstimateItems:
                    case MenuItemType.EstItemsSub:
                        StopWatch.Stop(TestType.EstimateItemsNav);
                        break;
                    case MenuItemType.XactContents:
                        StopWatch.Stop(TestType.XactContentsNav);
                        break;
                    case MenuItemType.Photos:
                        StopWatch.Stop(TestType.PhotosNav);
                        break;
                    case MenuItemType.Reports:
                        StopWatch.Stop(TestType.ReportsNav);
                        break;
                    case MenuItemType.ReportManagement:
                        StopWatch.Stop(TestType.ReportManagementNav);
                        break;
                    case MenuItemType.Forms:
                        StopWatch.Stop(TestType.FormsNav);
                        break;
                    case MenuItemType.Required:
                        StopWatch.Stop(TestType.RequiredNav);
                        break;
                    case MenuItemType.VendorExchange:
                        StopWatch.Stop(TestType.VendorExchangeNav);
                        break;
                    case MenuItemType.PaymentTracker:
                        StopWatch.Stop(TestType.PaymentTrackerNav);
                        break;
                    case MenuItemType.CopyFromProject:
                        StopWatch.Stop(TestType.EstimatePiecemealNav);
                        break;
                }

            }),
                DispatcherPriority.ApplicationIdle);
        }

    }
}
