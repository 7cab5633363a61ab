/*
 * Holds the state of the print form: the estimate being printed, whether the form was opened from
 * the report designer, its button lists and controllers, and the selected tab. It also loads the
 * report templates offered on the tabs from the core report template table for the current
 * profile.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Print.Model
{
    public class PrintFormModel : IModel
    {
        public PrintFormModel([NotNull] EstData estData, bool fromReportDesigner)
        {
            EstData = estData;
            FromReportDesigner = fromReportDesigner;
            CloseHelpButtonList = new ButtonListModel();
            PrintButtonList = new ButtonListModel();
        }

        /// <summary>
        /// The button controllers are not set by the constructor; they stay null until they are
        /// assigned from outside.
        /// </summary>
        [NotNull]
        public ButtonController CloseButton { get; set; }

        [NotNull]
        public ButtonListModel CloseHelpButtonList { get; private set; }

        [NotNull]
        public EstData EstData { get; private set; }

        public bool FromReportDesigner { get; private set; }

        [NotNull]
        public ButtonListModel PrintButtonList { get; private set; }

        public bool Printing { get; set; }
        public bool ExtendedTimePrinting { get; set; }

        public int SelectedTab { get; set; }

        [NotNull]
        public string Title { get; set; }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return EstData.Xm8State; }
        }

        /// <summary>
        /// Casts Xm8State to ICoreState, so the state must implement that interface or an
        /// InvalidCastException is thrown. Profile is set on the template table before the request
        /// is made.
        /// </summary>
        public void GetReportItemsForTabs([NotNull] Action<List<ReportTemplateSelectionItem>> onComplete)
        {
            IReportTemplate coreReportTmplm = ((ICoreState)Xm8State).CoreTables.ReportTemplate;
            coreReportTmplm.Profile = Xm8State.ProfileCode;
            // Passing null for the types asks for every template type rather than a filtered
            // set.
            coreReportTmplm.GetSelecitonItemsAsync(((ICoreState)Xm8State).CompanyType, profile: Xm8State.ProfileCode, types: null, onComplete: rpts =>
            {
                // For contents-online states, invoice and contents audit templates are dropped
                // before the list is handed to onComplete, except one named "ACTIVITY_REPORT".
                if (EstData.Xm8State.IsXactContentsOnline)
                {
                    rpts.RemoveAll(item =>
                    {
                        return (item.Type == TemplateTypeEnum.InvoiceReport || item.Type == TemplateTypeEnum.ContentsAuditReport) &&
                               item.Name != "ACTIVITY_REPORT";
                    });
                }
                SysAction.RunAction(onComplete, rpts); 
            });
        }

        [NotNull]
        public ButtonController PrintButton { get; set; }

        [NotNull]
        public ButtonController ViewButton { get; set; }

        public ButtonController EmailButton { get; set; }

        public ButtonController EmailButtonList { get; set; }

        public ButtonController ExportButton { get; set; }

        public ButtonController ExportButtonList { get; set; }

        public ButtonController UploadButton { get; set; }
    }
}
