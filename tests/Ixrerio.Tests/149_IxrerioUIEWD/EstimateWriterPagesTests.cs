using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using System.Xml.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Pages of the estimate writer (149's WPF views, which do not run under Mono) as their XAML binds them: each
    /// binding of the page is read from its XAML and followed on the presenter the page gets as its DataContext, made
    /// as the window makes it (197's EstimateWriterPresenter over a project of a SQLite product database).
    /// </summary>
    public class EstimateWriterPagesTests : IDisposable
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EstimateWriterPagesTests-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;
        private EstimateWriterPresenter _presenter;

        public void Dispose()
        {
            _presenter?.Dispose();
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private EstimateWriterPresenter NewPresenter(string name)
        {
            string reason;
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out reason));
            Xm8Tables tables = ProductDatabase.Create(_dataPath, "estimatewriterpages").Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            var state = new Xm8State(tables);
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("00", name, state.UserCode, out existed));
            var edpl = new EDPL(EstData.CreateNewEst("00", name, null, state), null);
            return _presenter = new EstimateWriterPresenter(new EstimateWriterModel(edpl, null, false), -1);
        }

        internal static XDocument Page(string part, string file)
        {
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", part, "src", file));
        }

        /// <summary>The member a "{Binding Member...}" attribute names.</summary>
        internal static string BoundMember(XAttribute attribute)
        {
            return attribute.Value.Substring("{Binding ".Length).Split(',', '}')[0].Trim();
        }

        /// <summary>
        /// The page's bindings to its DataContext: each names a public member of the presenter; the commands its links
        /// bind, by name.
        /// </summary>
        internal static Dictionary<string, ICommand> BoundCommands(XDocument page, object dataContext)
        {
            Type type = dataContext.GetType();
            var commands = new Dictionary<string, ICommand>();
            foreach (XElement element in page.Descendants())
            {
                foreach (XAttribute attribute in element.Attributes().Where(a => a.Value.StartsWith("{Binding ") && !a.Value.Contains("ElementName")))
                {
                    PropertyInfo member = type.GetProperty(BoundMember(attribute));
                    Assert.True(member != null, element.Name.LocalName + "." + attribute.Name + " binds " + attribute.Value);
                    if (attribute.Name.LocalName.EndsWith("Command") && !attribute.Name.LocalName.StartsWith("DropDown"))
                    {
                        commands[member.Name] = Assert.IsAssignableFrom<ICommand>(member.GetValue(dataContext));
                    }
                }
            }
            return commands;
        }

        [Fact]
        public void TheCompletePageLinksReachTheirActions()
        {
            EstimateWriterPresenter writer = NewPresenter("SMITH-COMPLETE");
            // As 136's LoadComplete hands the page its presenter (the links' refresh that follows goes through the WPF
            // dispatcher's Invoke(Action), which Mono's WindowsBase lacks; it sets which links show, not what they run).
            ChangeStatusPresenter page = writer.ChangeStatusPresenter;
            // The window's status bar, which 136's Initialize makes before any page.
            Assert.NotNull(writer.StatusBarPresenter);
            Dictionary<string, ICommand> links = BoundCommands(Page("149_IxrerioUIEWD", "ChangeStatusView.xaml"), page);
            Assert.Equal(new[] { "ChangeClaimStatusCommand", "ChangeEstStatusCommand", "ChangePendingStatusCommand", "CreateXactInfoSiteCommand",
                "LoadedCommand", "PaymentTrackerCommand", "PrintCommand", "QualityReviewCommand", "ReferralAssignmentCommand",
                "SubmitReqInfoCommand", "UploadEstimateToLordeVexCommand", "WorkOrderCommand" }, links.Keys.OrderBy(k => k, StringComparer.Ordinal));

            // Referral: the window opens the referral assignment (136's ShowReferralView).
            bool referral = false;
            writer.ShowReferralView += () => referral = true;
            links["ReferralAssignmentCommand"].Execute(null);
            Assert.True(referral);

            // Work order: the window opens the work order list.
            Ixrerio.MP.WorkOrder.Presenter.WorkOrderSLPresenter workOrders = null;
            writer.OpenWorkOrderSmartList += p => workOrders = p;
            links["WorkOrderCommand"].Execute(null);
            Assert.NotNull(workOrders);

            // Claim status: the page's selector dialog.
            ClaimStatusSelectorViewModel selector = null;
            page.ShowClaimStatusSelector += vm => selector = vm;
            links["ChangeClaimStatusCommand"].Execute(null);
            Assert.NotNull(selector);

            // Quality review: the page's wizard.
            Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewShellViewModel review = null;
            page.ShowQualityReview = vm => review = vm;
            links["QualityReviewCommand"].Execute(null);
            Assert.NotNull(review);

            // Required information: the window's inspection writer.
            var inspections = new List<InspectionWriterPresenter>();
            writer.OpenInspectionWriter += inspections.Add;
            links["SubmitReqInfoCommand"].Execute(null);
            Assert.True(SpinWait.SpinUntil(() => inspections.Count == 1, TimeSpan.FromSeconds(30)));
            Assert.Equal(InspSettingsEnum.Required, inspections[0].LaunchMode);

            // Print: the window's print path, which first inspects the estimate for printing (then the print window).
            links["PrintCommand"].Execute(null);
            Assert.True(SpinWait.SpinUntil(() => inspections.Count == 2, TimeSpan.FromSeconds(30)));
            Assert.Equal(InspSettingsEnum.RunOnPrint, inspections[1].LaunchMode);
        }

        [Fact]
        public void TheParametersPricingLinksOpenTheirLists()
        {
            EstimateWriterPresenter writer = NewPresenter("SMITH-PRICING");
            // As 149's ParameterInformationView hands its Pricing part the presenter.
            Ixrerio.MP.EWD.Presenter.ParameterInfo.PricingPresenter pricing = writer.ParameterInformationPresenter.PricingPresenter;
            Dictionary<string, ICommand> links = BoundCommands(Page("149_IxrerioUIEWD", Path.Combine("ParameterInformation", "Pricing.xaml")), pricing);
            Assert.Equal(new[] { "OpenCheckPointPriceListSmartListCommand", "OpenJurisdictionSmartListCommand", "OpenPriceListFilterSmartListCommand",
                "OpenPriceListSmartListCommand" }, links.Keys.OrderBy(k => k, StringComparer.Ordinal));

            // The price-list filter: the part's own filter list.
            Ixrerio.MP.Global.Presenter.PriceListFilterSLPresenter filters = null;
            pricing.OpenPriceListFilterSmartList += p => filters = p;
            links["OpenPriceListFilterSmartListCommand"].Execute(null);
            Assert.NotNull(filters);

            // The checkpoint price list: the part's own price-list list.
            SelectPLViewModel checkpoint = null;
            pricing.OpenPriceListSmartList += vm => checkpoint = vm;
            links["OpenCheckPointPriceListSmartListCommand"].Execute(null);
            Assert.True(SpinWait.SpinUntil(() => checkpoint != null, TimeSpan.FromSeconds(30)));

            // The price list and the jurisdiction: the estimate's dialogs (136's EstimateDialogsView opens them).
            EstimateDialogs dialogs = EstimateDialogs.GetInstance("00", "SMITH-PRICING");
            SelectPLViewModel priceList = null;
            TaxJurisdictionSLPresenter jurisdictions = null;
            dialogs.OpenPLSmartList += vm => priceList = vm;
            dialogs.OpenTaxJuirisdictionSmartList += p => jurisdictions = p;
            links["OpenPriceListSmartListCommand"].Execute(null);
            Assert.True(SpinWait.SpinUntil(() => priceList != null, TimeSpan.FromSeconds(30)));
            links["OpenJurisdictionSmartListCommand"].Execute(null);
            Assert.NotNull(jurisdictions);
        }
    }
}
