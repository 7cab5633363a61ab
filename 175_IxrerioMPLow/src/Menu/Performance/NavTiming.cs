/*
 * Times navigation to menu pages during performance testing. StartNavTimer starts the stopwatch
 * for the test type matching a menu item type, and StopNavTimer stops that same stopwatch once the
 * UI dispatcher is idle. Both methods do nothing unless the performance logger's Testing flag is
 * set, and menu types without a case, such as Splitter or Unknown, are not timed. The two switches
 * hold the same mapping, so a menu type must be added to both before it can be timed.
 */
using Core.Sys.Windows.Performance;
using static Core.Sys.Windows.Performance.Data;
using System.Windows.Threading;

namespace Ixrerio.MP.Low.Menu.Performance
{
    public static class NavTiming
    {
        /// <summary>
        /// Starts the stopwatch synchronously on the calling thread, so the measured span begins at
        /// the moment navigation is requested.
        /// </summary>
        public static void StartNavTimer(MenuItemType menuItemType)
        {
            // Outside test runs the method returns at once, so normal navigation pays only the
            // cost of this flag check.
            if (!Core.Sys.Windows.Performance.Logger.Testing) { return; }

            // Each case starts the test type named after its menu type. A type with no case falls
            // through without starting anything, so a later stop call for it does nothing either.
            switch (menuItemType)
            {
                case MenuItemType.ClaimInfo:
                    StopWatch.Start(TestType.NavToClaimInfo);
                    break;
                case MenuItemType.InsuredInfo:
                    StopWatch.Start(TestType.NavToInsuredInfo);
                    break;
                case MenuItemType.CovLoss:
                    StopWatch.Start(TestType.NavToCoverageLoss);
                    break;
                case MenuItemType.Documents:
                    StopWatch.Start(TestType.NavToDocuments);
                    break;
                case MenuItemType.Tools:
                    StopWatch.Start(TestType.NavToTools);
                    break;
                case MenuItemType.Parameters:
                    StopWatch.Start(TestType.NavToParameters);
                    break;
                case MenuItemType.Sketch:
                    StopWatch.Start(TestType.NavToSketch);
                    break;
                case MenuItemType.SketchTools:
                    StopWatch.Start(TestType.NavToSketchTools);
                    break;
                case MenuItemType.SketchOptions:
                    StopWatch.Start(TestType.NavToSketchOptions);
                    break;
                case MenuItemType.AerialSketch:
                    StopWatch.Start(TestType.NavToAerialSketch);
                    break;
                case MenuItemType.SketchAnnotation:
                    StopWatch.Start(TestType.NavToSketchAnnotation);
                    break;
                case MenuItemType.Estimate:
                    StopWatch.Start(TestType.NavToEstimate);
                    break;
                // EstimateItems and EstItemsSub share one test type, so timings for the two cannot
                // be told apart. StopNavTimer pairs them the same way.
                case MenuItemType.EstimateItems:
                case MenuItemType.EstItemsSub:
                    StopWatch.Start(TestType.NavToEstimateItems);
                    break;
                // XactContents starts NavToZaldeRix, the one test type whose name does not follow
                // its menu type. The stop switch uses the same pairing, and both must change
                // together.
                case MenuItemType.XactContents:
                    StopWatch.Start(TestType.NavToZaldeRix);
                    break;
                case MenuItemType.Photos:
                    StopWatch.Start(TestType.NavToPhotos);
                    break;
                case MenuItemType.Reports:
                    StopWatch.Start(TestType.NavToReports);
                    break;
                case MenuItemType.ReportManagement:
                    StopWatch.Start(TestType.NavToReportManagement);
                    break;
                case MenuItemType.Forms:
                    StopWatch.Start(TestType.NavToForms);
                    break;
                case MenuItemType.Required:
                    StopWatch.Start(TestType.NavToRequired);
                    break;
                case MenuItemType.VendorExchange:
                    StopWatch.Start(TestType.NavToVendorExchange);
                    break;
                case MenuItemType.PaymentTracker:
                    StopWatch.Start(TestType.NavToPaymentTracker);
                    break;
                case MenuItemType.CopyFromProject:
                    StopWatch.Start(TestType.NavToCopyFromProject);
                    break;
            }
        }

        /// <summary>
        /// A null dispatcher returns without stopping, so a timer started for this type keeps
        /// running.
        /// </summary>
        public static void StopNavTimer(MenuItemType menuItemType, Dispatcher dispatcher)
        {
            if (!Core.Sys.Windows.Performance.Logger.Testing || dispatcher == null) { return; }

            // BeginInvoke queues the stop and returns immediately. At ApplicationIdle priority it
            // runs only after pending dispatcher work at higher priorities, including layout and
            // render passes, so the measured time covers drawing the new page.
            dispatcher.BeginInvoke((System.Action)(() =>
            {
                // The lambda captures menuItemType, so the stop uses the type passed in even
                // though it runs later on the dispatcher thread.
                switch (menuItemType)
                {
                    case MenuItemType.ClaimInfo:
                        StopWatch.Stop(TestType.NavToClaimInfo);
                        break;
                    case MenuItemType.InsuredInfo:
                        StopWatch.Stop(TestType.NavToInsuredInfo);
                        break;
                    case MenuItemType.CovLoss:
                        StopWatch.Stop(TestType.NavToCoverageLoss);
                        break;
                    case MenuItemType.Documents:
                        StopWatch.Stop(TestType.NavToDocuments);
                        break;
                    case MenuItemType.Tools:
                        StopWatch.Stop(TestType.NavToTools);
                        break;
                    case MenuItemType.Parameters:
                        StopWatch.Stop(TestType.NavToParameters);
                        break;
                    case MenuItemType.Sketch:
                        StopWatch.Stop(TestType.NavToSketch);
                        break;
                    case MenuItemType.SketchTools:
                        StopWatch.Stop(TestType.NavToSketchTools);
                        break;
                    case MenuItemType.SketchOptions:
                        StopWatch.Stop(TestType.NavToSketchOptions);
                        break;
                    case MenuItemType.AerialSketch:
                        StopWatch.Stop(TestType.NavToAerialSketch);
                        break;
                    case MenuItemType.SketchAnnotation:
                        StopWatch.Stop(TestType.NavToSketchAnnotation);
                        break;
                    case MenuItemType.Estimate:
                        StopWatch.Stop(TestType.NavToEstimate);
                        break;
                    // Stops the shared estimate-items test type, matching the pairing used in
                    // StartNavTimer.
                    case MenuItemType.EstimateItems:
                    case MenuItemType.EstItemsSub:
                        StopWatch.Stop(TestType.NavToEstimateItems);
                        break;
                    // Uses the same NavToZaldeRix pairing as the start switch, so the stop matches
                    // the timer it started.
                    case MenuItemType.XactContents:
                        StopWatch.Stop(TestType.NavToZaldeRix);
                        break;
                    case MenuItemType.Photos:
                        StopWatch.Stop(TestType.NavToPhotos);
                        break;
                    case MenuItemType.Reports:
                        StopWatch.Stop(TestType.NavToReports);
                        break;
                    case MenuItemType.ReportManagement:
                        StopWatch.Stop(TestType.NavToReportManagement);
                        break;
                    case MenuItemType.Forms:
                        StopWatch.Stop(TestType.NavToForms);
                        break;
                    case MenuItemType.Required:
                        StopWatch.Stop(TestType.NavToRequired);
                        break;
                    case MenuItemType.VendorExchange:
                        StopWatch.Stop(TestType.NavToVendorExchange);
                        break;
                    case MenuItemType.PaymentTracker:
                        StopWatch.Stop(TestType.NavToPaymentTracker);
                        break;
                    case MenuItemType.CopyFromProject:
                        StopWatch.Stop(TestType.NavToCopyFromProject);
                        break;
                }

            }),
                DispatcherPriority.ApplicationIdle);
        }

    }
}
