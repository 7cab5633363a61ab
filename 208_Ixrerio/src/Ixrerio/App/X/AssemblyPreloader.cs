/*
 * Loads a fixed list of assemblies from the application's base directory ahead of use, so that
 * later references find them already loaded instead of reading the files at that point. The single
 * public method walks the static list in parallel, turns each file name into a full path, reads
 * the assembly identity from the file and loads it by that identity. Entries that are missing or
 * can't be loaded are skipped one by one without stopping the rest, so the call gives no sign of
 * which entries failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Ixrerio.App.X
{
    /// <summary>
    /// Holds no instance state; the only shared state is the read-only name list, which the shown
    /// code only reads, so the concurrent reads from the parallel loop need no locking.
    /// </summary>
    public static class AssemblyPreloader
    {
        /// <summary>
        /// File names only, relative to the base directory; each entry must carry the .dll
        /// extension because it is joined to the path as given. Order here does not fix load order,
        /// since entries are processed concurrently, and an entry that isn't present in the
        /// directory costs one failed lookup and nothing more.
        /// </summary>
        private static readonly List<string> PreloadTheseDlls = new List<string>
        {
            "MaterialDesignThemes.Wpf.dll",
            "Core.UI.Extended.dll",
            "Sketch.UI.Controls.dll",

            "Ixrerio.MP.Global.dll",
            "Gibraltar.Agent.dll",
            "Core.Sys.dll",
            "Ixrerio.Busi.ThirdParty.dll",
            "Core.Sys.PCL.dll",
            "Ixrerio.App.FieldApp.dll",
            "Ixrerio.Interface.ITables.dll",
            "Core.Sys.Drawing.dll",
            "Core.Sys.Windows.dll",
            "Core.Interface.ITables.dll",
            "Jalterel.Core.Pricelist.dll",
            "Ixrerio.MP.Proj.dll",
            "Jalterel.Core.Project.dll",
            "Core.Interface.IDatabase.dll",
            "Core.MP.dll",
            "Jalterel.Core.Collections.dll",
            "Jalterel.Core.ResourceStrings.dll",
            "Core.Data.Res.dll",
            "Telerik.Windows.Documents.Flow.dll",
            "Ixrerio.Busi.Windows.dll",
            "Ixrerio.App.Helper.dll",
            "Ixrerio.Busi.DataTransfer.dll",
            "Core.App.Database.dll",
            "Core.Sys.XactDocs.dll",
            "Core.Sys.Zip.dll",
            "Core.Sys.ScaledXML.dll",
            "Ixrerio.Data.Res.dll",
            "Shared.dll",
            "Ixrerio.Data.NetworkingModels.dll",
            "Xm8Operations.dll",
            "Ixrerio.Busi.EstimateData.dll",
            "Ixrerio.Busi.dll",
            "Core.Db.Database.dll",
            "Shared.IoC.dll",
            "Shared.Project.dll",
            "Core.Analytics.Windows.dll",
            "Ixrerio.Db.Tables.dll",
            "CSharpAnalytics.Net45.dll",
            "Core.Db.Tables.dll",
            "Core.Win32.dll",
            "Core.Sys.Rtf.dll",
            "Core.UI.Converters.dll",
            "Ixrerio.MP.ControlCenter.dll",
            "Shared.Networking.dll",
            "TinyIoC.dll",
            "Fendanex.Services.dll",
            "System.Data.SQLite.dll",
            "DevExpress.dll",
            "System.Windows.Interactivity.dll",
            "Telerik.Windows.Controls.ImageEditor.dll",
            "Telerik.Windows.Documents.FormatProviders.Rtf.dll",
            "Ixrerio.Data.ProjDoc.dll",
            "Ixrerio.Data.ClaimDoc.dll",
            "Telerik.Windows.Controls.Expressions.dll",
            "Telerik.Windows.Controls.RichTextBoxUI.dll",
            "Core.UI.WPF.dll",
            "Xceed.Grid.dll",
            "Xceed.Editors.dll",
            "Xceed.UI.dll",
            "Ixrerio.Data.PLDoc.dll",
            "Ixrerio.Data.SystemDoc.dll",
            "Telerik.Windows.Documents.FormatProviders.Html.dll",
            "Core.UI.Reporting.dll",
            "Telerik.Windows.Documents.FormatProviders.MsRichTextBoxXaml.dll",
            "Telerik.Windows.Documents.FormatProviders.OpenXml.dll",
            "Sketch.MP.dll",
            "Telerik.Windows.Documents.FormatProviders.Pdf.dll",
            "Sketch.Interface.dll",
            "Sketch.Busi.Data.dll",
            "Telerik.Windows.Documents.FormatProviders.Xaml.dll",
            "Ixrerio.Data.dll",
            "Telerik.Windows.Documents.Proofing.DataGrid.dll",
            "CefSharp.dll",
            "IdentityModel.OidcClient.dll",
            "Telerik.Windows.Documents.Proofing.Dictionaries.En-US.dll",
            "Telerik.Windows.Documents.Proofing.dll",
            "Telerik.Windows.Documents.Proofing.RadGridView.dll",
            "Ixrerio.Busi.PL.dll",
            "Core.Sys.Zip.PCL.dll",
            "FenraTor.dll",
            "Lucene.Net.dll",
            "Core.Data.ThirdPartyApps.dll",
            "Fendanex.Services.Xid.dll",
            "Fendanex.Services.Xid.Models.dll",
            "Telerik.Windows.Controls.ScheduleView.dll",
            "Core.Busi.XCMil.dll",
            "Ixrerio.Busi.EDPL.dll",
            "Ixrerio.Db.Windows.dll",
            "EntityFramework.dll",
            "Ixrerio.IDb.Windows.dll",
            "System.Data.SQLite.EF6.dll",
            "Sketch.CoreEnumerations.dll",
            "Sketch.Sys.dll",
            "Shared.ItemSearch.dll",
            "Ixrerio.Busi.Transfer.dll",
            "Sketch.CoreInterface.dll",
            "Shared.Logging.dll",
            "System.IO.Abstractions.dll",
            "Ixrerio.UI.ClaimManager.dll",
            "Newtonsoft.Json.dll",
            "Ixrerio.UI.EW.dll",
            "Ixrerio.Data.Contact.dll",
            "Ixrerio.UI.EWD.dll",
            "Ixrerio.UI.GlobalChanges.dll",
            "Core.Sys.AB.dll",
            "Sketch.Busi.dll",
            "Ixrerio.UI.PrintLib.dll",
            "Core.Sys.NoRes.PCL.dll",
            "Ixrerio.UI.Low.dll",
            "Ixrerio.MP.Low.dll",
            "Ixrerio.MP.ClaimManager.dll",
            "Shared.Caching.dll",
            "ModernHttpClient.dll",
            "Refit.dll",
            "Ixrerio.MP.EWD.dll",
            "Ixrerio.Rpt.DataParse.dll",
            "Shared.SyncQueue.dll",
            "Shared.SyncQueue.Interfaces.dll",
            "Ixrerio.KeyCode.dll",
            "Ixrerio.UI.Writer.dll",
            "CefSharp.Core.dll",
            "Ixrerio.MP.DataTransfer.dll",
            "Jalterel.Core.Calculations.dll",
            "Jalterel.Core.ResourceStrings.Data.dll",
            "Ixrerio.UI.dll",
            "Ixrerio.UI.Converters.dll",
            "Ixrerio.UI.DataTransfer.dll",
            "Ixrerio.UI.ControlCenter.dll",
            "Ixrerio.Busi.XssCache.dll",
            "Xss.Busi.net451.dll",
            "Ixrerio.MP.Print.dll",
            "Ixrerio.Data.ProjPLShared.dll",
            "Shared.Res.dll",
            "Ixrerio.MP.XactNet.dll",
            "Ixrerio.MP.GlobalChanges.dll",
            "Google.Maps.dll",
            "NodaTime.dll",
            "Ixrerio.Data.CustomForms.dll",
            "Core.Trail.dll",
            "Core.Data.SollaTro.dll",
            "Ixrerio.Busi.Search.dll",
            "Ixrerio.MP.EW.dll",
            "GalaSoft.MvvmLight.WPF4.dll",
            "Core.Data.XCMil.dll",
            "Ixrerio.MP.Contact.dll",
            "Sketch.Data.Res.dll",
            "Ixrerio.UI.Proj.dll",
            "Ixrerio.UI.Contact.dll",
            "Telerik.Windows.Controls.Chart.dll",
            "TimeZoneNames.dll",
            "protobuf-net.dll",
            "Ixrerio.MP.CovLoss.dll",
            "Ixrerio.Data.InspRes.dll",
            "Sketch.Utils.dll",
            "Ixrerio.MP.WorkOrder.dll",
            "Ixrerio.MP.QualityReviewWizard.dll",
            "Ixrerio.UI.CovLoss.dll",
            "Ixrerio.UI.PaymentTracker.dll",
            "Ixrerio.MP.ProjPLShared.dll",
            "Ixrerio.UI.ProjPLShared.dll",
            "GalaSoft.MvvmLight.Extras.WPF4.dll",
            "Ixrerio.UI.DataGrid.dll",
            "Sketch.UI.dll",
            "Sketch.UI.Logic.dll",
            "Sketch.Busi.Render2D.dll",
            "Ixrerio.Busi.EstimateFilter.dll",
            "Sketch.UI.Settings.dll",
            "Ixrerio.UI.Global.dll",
            "Ixrerio.MP.ProjCalcFormula.dll",
            "Ixrerio.Data.ProjCalcFormula.dll",
            "Ixrerio.Busi.PaymentTracker.dll",
            "CefSharp.Wpf.dll",
            "Ixrerio.UI.Print.dll",
            "Jalterel.Core.Report.dll",
            "Jalterel.Core.ResourceStrings.Report.dll",
            "Microsoft.Expression.Interactions.dll",
        };

        /// <summary>
        /// Blocks the calling thread until every entry has been attempted, because Parallel.ForEach
        /// returns only after all iterations finish; it only pays off when called before the listed
        /// assemblies are first touched. A second call loads nothing new, since loading an identity
        /// that is already loaded returns the existing assembly.
        /// </summary>
        public static void PreloadAssemblies()
        {
            // The application's base folder rather than the current working directory, so the
            // result doesn't depend on where the process was started from; for example, the entry
            // Shared.dll becomes this folder joined with Shared.dll.
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            // Work is spread over thread-pool threads, so with this long list several files are
            // read and loaded at the same time, which is where the time saving comes from.
            Parallel.ForEach(PreloadTheseDlls, dllName =>
            {
                // Each iteration has its own try, so one bad entry can't cancel the loop:
                // AssemblyName.GetAssemblyName throws when the file is absent or isn't a managed
                // assembly, Assembly.Load can throw when the identity can't be bound, and either
                // exception is discarded here.
                try
                {
                    // Loading by the file's assembly name goes through normal probing, so a later
                    // load by name returns this same assembly from the default load context.
                    Assembly.Load(AssemblyName.GetAssemblyName(Path.Combine(basePath, dllName)));
                }
                catch (Exception) { }
            });
        }
    }
}
