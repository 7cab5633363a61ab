/*
 * Drives the dialog that previews a blank work order. The constructor reads the project code and
 * wraps the model's work-order data in an estimate-attributes presenter with the blank option
 * checked. It then requests the work-order report templates; when they arrive, their descriptions
 * are localized and the first one is selected. Print preview applies the chosen filters to the
 * work-order data, runs the selected template against it and passes the result to the view through
 * ShowPrintPreview.
 */
using Ixrerio.MP.WorkOrder.Model;
using Core.Sys;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class BlankWorkOrderPresenter : PresenterDialog<BlankWorkOrderModel>
    {
        private bool _isBusy;
        private ReportTemplateSelectionItem _selectedTemplate;

        public EstimateAttributesPresenter EstAttributesPresenter { get; private set; }

        public string ProjCode { get; private set; }

        public System.Action<ParseTemplate, IXm8State> ShowPrintPreview { get; set; }

        public RelayCommandBase PrintPreviewCommand { get; private set; }

        public RelayCommandBase CloseCommand { get; private set; }

        public ObservableCollection<ReportTemplateSelectionItem> ReportTemplates { get; set; }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        public ReportTemplateSelectionItem SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }
            set
            {
                _selectedTemplate = value;
                OnChange("SelectedTemplate");
            }
        }

        public BlankWorkOrderPresenter(BlankWorkOrderModel model) : base(model)
        {
            ProjCode = model.EstData.Info.ProjCode;
            EstimateAttributesModel estAttributesModel = new EstimateAttributesModel(model.WorkOrderData);
            EstAttributesPresenter = new EstimateAttributesPresenter(estAttributesModel)
            {
                CreateBlankWordOrderChecked = true
            };
            // The template list is filled in a callback, so ReportTemplates and SelectedTemplate
            // stay null until it runs, and PrintPreview does nothing in the meantime.
            LoadReportTemplates();

            PrintPreviewCommand = new RelayCommand(PrintPreview);
            CloseCommand = new RelayCommand(CloseView);
        }

        public override void Initialized() { }

        private void PrintPreview()
        {
            if (_selectedTemplate != null)
            {
                // Filters are applied to the work-order data before the data source is built, so
                // the report reflects the current filter choices.
                _model.WorkOrderData.ApplySelectedFilters();
                string selectedTemplateName = _selectedTemplate.Name;
                string culture = _model.WorkOrderData.ConnectedEDPL.Translator.Culture;
                Core.Rpt.Data.ReportDocExt reportDoc = new Core.Rpt.Data.ReportDocExt(_model.EstData.Xm8Tables.Core.ReportTemplate.GetReportDoc(selectedTemplateName));
                ParseTemplate template = new ParseTemplate(new Rpt.ProjAB.WorkOrderAB(_model.WorkOrderData), reportDoc , culture, null);
                template.Run();
                SysAction.RunAction(ShowPrintPreview, template, _model.EstData.Xm8State);
                // Usage is counted once for each preview that is actually produced.
                Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.WorkOrder);
            }
        }

        private void LoadReportTemplates()
        {
            // Templates are looked up by company type, profile code and the Workorder template
            // type.
            _model.EstData.Xm8State.CoreTables.ReportTemplate.GetSelecitonItemsAsync(_model.EstData.Xm8State.CompanyType, _model.EstData.Info.ProfileCode, new[] { Core.Data.TemplateTypeEnum.Workorder },
                (List<ReportTemplateSelectionItem> items) =>
                {
                    items.ForEach((ReportTemplateSelectionItem item) =>
                    {
                        // Each description is replaced by its form for the report culture before
                        // the items are bound.
                        item.Desc = Core.Rpt.Data.Report.GetReportDescription(Core.Rpt.Data.Report.GetReportCultureName(), item.Desc);
                    });
                    ReportTemplates = new ObservableCollection<ReportTemplateSelectionItem>(items);
                    OnChange("ReportTemplates");

                    // An empty result leaves no template selected.
                    SelectedTemplate = ReportTemplates.Count > 0 ? ReportTemplates[0] : null;
                }
            );
        }

        private void CloseView()
        {
            CloseWindow();
        }
    }
}
