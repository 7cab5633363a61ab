/*
 * Tests the print window's estimate-reports tab by building a PrintFormPresenter over a blank
 * estimate whose program state is wrapped in remoting proxies. Templates answers the
 * report-template selection lookup by handing its items straight to the caller's callback, and
 * AnswersAvailability answers availability with false. Both forward every other call to the
 * wrapped object's own real proxy. The tests then read the tab's report list and the print button
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.Windows.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;
using With = Ixrerio.Tests.EstimateReportPdfTests.With;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The print window's estimate-reports tab (199 PrintFormPresenter over EstReportPresenter), as 093's
    /// PrintFormView.InitializeForEstimate makes it for the estimate writer's Print; the window is made as the report
    /// designer opens it, without the macro and uploaded-document tabs, which read stored lists the blank state lacks.
    /// </summary>
    public class EstimateReportTabTests
    {
        /// <summary>The profile's report templates, as the core tables hand them to the asker's callback.</summary>
        sealed class Templates : RealProxy
        {
            /// <summary>
            /// Every call other than the selection lookup is forwarded to this object's real proxy,
            /// so those calls answer as the blank template table does.
            /// </summary>
            readonly IReportTemplate _blank = EstimateBuilder.Blank.Make<IReportTemplate>();
            readonly List<ReportTemplateSelectionItem> _items;

            Templates(List<ReportTemplateSelectionItem> items) : base(typeof(IReportTemplate)) { _items = items; }

            public static IReportTemplate Make(params ReportTemplateSelectionItem[] items) =>
                (IReportTemplate)new Templates(items.ToList()).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The name is matched exactly as the interface spells it. The fourth argument is
                // the callback, and it runs before the call returns, so the caller has the items
                // at once.
                if (call.MethodName == "GetSelecitonItemsAsync")
                {
                    ((Action<List<ReportTemplateSelectionItem>>)call.Args[3])(_items);
                    // The call returns nothing and has no out arguments, so the message carries a
                    // null value and zero out arguments.
                    return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                }
                return RemotingServices.GetRealProxy(_blank).Invoke(msg);
            }
        }

        static PrintFormPresenter PrintWindow(IXm8State state)
        {
            EstData est = EstData.CreateNewEst("XX", "SMITH", null, state);
            return new PrintFormPresenter(new PrintFormModel(est, true), 0, string.Empty);
        }

        [Fact]
        public void TheReportListHoldsTheProfilesTemplates()
        {
            var finalDraft = new ReportTemplateSelectionItem { Name = "FINAL_DRAFT", Desc = "Final draft" };
            var recap = new ReportTemplateSelectionItem { Name = "RECAP", Desc = "Recap" };
            // The state's get_CoreTables answers with core tables whose get_ReportTemplate is the
            // Templates proxy, so the tab lists these two items.
            IXm8State state = With.Make(EstimateBuilder.State(), "get_CoreTables",
                With.Make(EstimateBuilder.Blank.Make<ICoreTables>(), "get_ReportTemplate", Templates.Make(finalDraft, recap)));

            PrintFormPresenter presenter = PrintWindow(state);

            // The keys keep the order the callback delivered: FINAL_DRAFT, then RECAP.
            Assert.Equal(new[] { finalDraft, recap }, presenter.EstReportPresenter.Reports.Select(report => report.Key));
        }

        /// <summary>The program's state answering availability asked with a callback (nothing available), as the desktop state does.</summary>
        sealed class AnswersAvailability : RealProxy
        {
            readonly IXm8State _state;

            AnswersAvailability(IXm8State state) : base(typeof(IXm8State)) { _state = state; }

            public static IXm8State Make(IXm8State state) => (IXm8State)new AnswersAvailability(state).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The second argument is the callback, and it is given false, so every feature
                // asked about counts as unavailable.
                if (call.MethodName == "IsAvailableAsync")
                {
                    ((Action<bool>)call.Args[1])(false);
                    return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                }
                // A copy of the state is this same proxy, so the fakes stay in force on any copy.
                if (call.MethodName == "ConstructICopy")
                    return new ReturnMessage(GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
                return RemotingServices.GetRealProxy(_state).Invoke(msg);
            }
        }

        [Fact]
        public void AReportListSetAfterTheFirstOneIsFilteredToo()
        {
            var recap = new ReportTemplateSelectionItem { Name = "RECAP", Desc = "Recap", Type = TemplateTypeEnum.STANDARD };
            var flood = new ReportTemplateSelectionItem { Name = "FEMA", Desc = "Flood", Type = TemplateTypeEnum.FEMA };
            IXm8State state = AnswersAvailability.Make(With.Make(EstimateBuilder.State(), "get_CoreTables",
                With.Make(EstimateBuilder.Blank.Make<ICoreTables>(), "get_ReportTemplate", Templates.Make(recap))));
            PrintFormPresenter presenter = PrintWindow(state);

            // The list is replaced after construction, so the Reports setter itself must filter.
            // Of recap and flood, only recap should remain.
            presenter.EstReportPresenter.Reports = new ObservableCollection<KeyValuePair<ReportTemplateSelectionItem, string>>
            {
                new KeyValuePair<ReportTemplateSelectionItem, string>(recap, recap.Desc),
                new KeyValuePair<ReportTemplateSelectionItem, string>(flood, flood.Desc)
            };

            // A flood report is listed only for a flood estimate.
            Assert.Equal(new[] { recap }, presenter.EstReportPresenter.Reports.Select(report => report.Key));
        }

        [Fact]
        public void AnAdministratorsCustomerCopyEntryFollowsTheCustomerCopyReport()
        {
            // Only the company type changes; the rest is the builder's state.
            PrintFormPresenter presenter = PrintWindow(With.Make(EstimateBuilder.State(), "get_CompanyType", CompanyTypeEnum.Administrator));
            var saveCopy = presenter.PrintButtonList.ButtonList.OfType<ButtonDropDownController>()
                .SelectMany(list => list.MenuItems).Single(item => item.AutomationID == "_cc_saveCustomerCopy");
            // The save-customer-copy menu entry stays hidden until the print options turn on the
            // customer copy.
            Assert.False(saveCopy.IsVisible);

            presenter.EstReportPresenter.PrintOptionsPresenter.IsCCFD = true;

            Assert.True(saveCopy.IsVisible);
        }
    }
}
