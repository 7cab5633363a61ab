using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Sys.MVVM;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    /// <summary>
    /// View model for the print step: loads the quality review report templates, builds one
    /// checkbox per top-level report section, and raises view, print, export or email events
    /// carrying the estimate data.
    /// </summary>
    public class QRPrintViewModel : QualityReviewViewModelBase 
    {
               
        public QRPrintViewModel(EstData estData)
            : base(estData)
        {      
            CloseCommand = new RelayCommand(OnCloseClicked);
            PrintButtons = new ButtonListModel();
            SelectionButtons = new ButtonListModel();
            PrintSelectionItems = new ObservableCollection<CheckBoxController>();
            Reports = new ObservableCollection<ReportTemplateSelectionItem>();
            SetupButtons();

            // Set up report templates
            IsLoading = true;
            // Templates load asynchronously, so IsLoading stays true until the callback selects a
            // report; the saved report name is preferred and the first sorted template is the
            // fallback when that name is no longer available.
            SetupReports(() =>
            {
                IsLoading = false;
                SelectedReport = Reports.FirstOrDefault(item => item.Name == ((ProjectDoc)EstData).Setting.PrintOpts.ReportName)
                    ?? Reports.FirstOrDefault();
                
            });
        }
        #region Commands

        /// <summary>
        /// Close view command
        /// </summary>
        public ICommand CloseCommand { get; private set; }
        #endregion

        #region Members

        private ReportTemplateSelectionItem _selectedRpt;

        private ButtonController PrintButton { get; set; }

        /// <summary>
        /// Gets button view model containing button controllers that are used in the view.
        /// </summary>
        [NotNull]
        public ButtonListModel PrintButtons { get; private set; }

        /// <summary>
        /// Gets the button view model for select/deselect all buttons
        /// </summary>
        [NotNull]
        public ButtonListModel SelectionButtons { get; private set; }
             
        /// <summary>
        /// Available print selections generated from the report doc's body
        /// </summary>
        [NotNull]
        public ObservableCollection<CheckBoxController> PrintSelectionItems { get; private set; }

        /// <summary>
        /// Reports available for selection
        /// </summary>
        [NotNull]
        public ObservableCollection<ReportTemplateSelectionItem> Reports { get; private set; }


        /// <summary>
        /// the report doc extension
        /// </summary>
        [NotNull]
        private ReportDocExt ReportDocExt { get; set; }
        #endregion

        #region Events

        /// <summary>
        /// Specifies whether the print view is printing
        /// </summary>
        private bool _isPrinting;
        public bool IsPrinting
        {
            get { return _isPrinting; }

            set
            {
                if (value != _isPrinting)
                {
                    _isPrinting = value;
                    OnChange(() => IsPrinting);
                }
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }

            set
            {
                if (value != _isLoading)
                {
                    _isLoading = value;
                    OnChange(() => IsLoading);
                }
            }
        }

     
        private ButtonController ExportButton { get; set; }

        private ButtonController ViewButton { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the selected report template
        /// </summary>
        public ReportTemplateSelectionItem SelectedReport
        {
            get
            {
                return _selectedRpt;
            }
            // Setting the same item again returns early, so no report document is reloaded and no
            // selections are saved twice.
            set
            {
                if (_selectedRpt == value)
                {
                    return;
                }
               
                _selectedRpt = value;
                // A null value is not guarded and throws here, so callers must always pass a
                // template item.
                string rptName = _selectedRpt.Name;

                //Load the report document
                IsLoading = true;
                // The report document arrives asynchronously, so SelectedReport already holds the
                // new item before the sections are rebuilt; OnChange fires before the load
                // completes.
                LoadReportDoc(rptName, rptdoc =>
                {
                    //save the restricted selections for the previous report document
                    SaveRestrictedSelections();

                    ReportDocExt = new ReportDocExt(rptdoc);
                    //setup print selections for the new report
                    SetupPrintSelections();

                    //set the report name
                    ((ProjectDoc)EstData).Setting.PrintOpts.ReportName = rptName;
                    IsLoading = false;
                });

                OnChange("SelectedReport");
            }
        }

        #endregion

        #region Events

        public event Action<EstData> ViewReport;
        public event Action<EstData> PrintReport;
        public event Action<EstData> ExportReport;
        public event Action<EstData> EmailReport;

        #endregion
      
        #region Setup

        /// <summary>
        /// Sets up the report templates
        /// </summary>
        /// <param name="onComplete"></param>
        private void SetupReports(Action onComplete)
        {
            // The comparer sorts the list in place before it is copied, so Reports is always shown
            // in comparer order and the first entry is the default choice.
            GetReportTemplateData(reports =>
            {
                Reports.Clear();
                reports.Sort(new ReportTemplateComparer());

                foreach (var r in reports)
                {
                    Reports.Add(r);
                }
                SysAction.RunAction(onComplete);
            });
        }

        /// <summary>
        /// Set up the UI buttons
        /// </summary>
        private void SetupButtons()
        {
            SelectionButtons.CreateButton(new ButtonController(true, RS.SELECT_ALL, () => SelectDeselectAll(true)));
            SelectionButtons.CreateButton(
                new ButtonController(true, RS.DESELECT_ALL, () => SelectDeselectAll(false)));

            PrintButtons.ListOrientation = Orientation.Horizontal;
            ViewButton = new ButtonController(true, RS.VIEW, OnViewClicked);
            PrintButtons.CreateButton(ViewButton);
            PrintButton = new ButtonController(true, RS.PRINT, OnPrintClicked);
            PrintButtons.CreateButton(PrintButton);
            // The drop-down's own click does nothing; export and email run only from its menu
            // items.
            ExportButton = new ButtonDropDownController(true, RS.EXPORT, () => {}, CreateExportContentMenu())
            {
                Width = 150
            };
            PrintButtons.CreateButton(ExportButton);
        }
        #endregion

        #region Methods


        #region Data related

        /// <summary>
        /// Gets the report template selection items
        /// </summary>
        /// <param name="onComplete"></param>
        private void GetReportTemplateData(Action<System.Collections.Generic.List<ReportTemplateSelectionItem>> onComplete)
        {
            IReportTemplate tmplData = EstData.Xm8State.CoreTables.ReportTemplate;
            //clear query parameters
            tmplData.Types = null;           
            //get the report dictionary
            tmplData.GetSelecitonItemsAsync(EstData.Xm8State.CompanyType, EstData.Xm8State.Xm8Tables.Profile, new[] { TemplateTypeEnum.QualityReview }, onComplete);
        }

        /// <summary>
        /// Loads a report document from the server
        /// </summary>
        private void LoadReportDoc(String reportName, Action<ReportDoc> onComplete)
        {
            EstData.Xm8State.CoreTables.ReportTemplate.GetReportDocAsync(reportName, onComplete);
        }
        #endregion

        #region Report Selection Related       

        /// <summary>
        /// Gets the restricted selections based on the current selections
        /// </summary>
        public List<String> GetRestrictedSelections()
        {
            List<String> restSelections = new List<string>();
            foreach (CheckBoxController vm in PrintSelectionItems.Where(item=>item.IsChecked))
            {
                if (vm.Tag != null)
                {
                    Element section = ReportDocExt.Doc.GetTopLevelSection(SelectedReport.Name, vm.Tag.ToString());
                    if (section != null)
                    {
                        restSelections.Add(ReportDocExt.GetNodePath(section));
                    }                                        
                }
            }
            return restSelections;

        }
        
        /// <summary>
        /// Save the restricted report selections
        /// </summary>
        private void SaveRestrictedSelections()
        {
            for (int i = 0, n = PrintSelectionItems.Count; i < n; i++)
            {
                bool found = false;
                CheckBoxController vm = PrintSelectionItems[i];
                //the section tag id is the description tag in the report doc's body
                String sectionDesc = Report.GetDisplayString(new MultiLangString(vm.Tag.ToString()), String.Empty);
                
                PrintOptionSettings settings = ((ProjectDoc)EstData).Setting.PrintOpts;
                PrintOptionSelection selection;
                if(settings.GetFirst(out selection))
                {
                    do
                    {
                        if (string.Compare(selection.Desc, sectionDesc,StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            found = true;
                            // Only a checked item removes the entry; an unchecked item that is
                            // already listed leaves the settings unchanged.
                            if (PrintSelectionItems[i].IsChecked)
                            {
                                settings.Remove(selection);
                                break;
                            }
                        }
                    }while(settings.GetNext(ref selection));
                }
                
                if (!found && !PrintSelectionItems[i].IsChecked)
                {
                    PrintOptionSelection printOption = new PrintOptionSelection { Desc = sectionDesc };
                    settings.Add(printOption);
                }
            }
        }
                       
        /// <summary>
        /// Select or deselect all checkbox
        /// </summary>
        /// <param name="select"></param>
        private void SelectDeselectAll(bool select)
        {
            foreach (CheckBoxController vm in PrintSelectionItems)
            {
                vm.IsChecked = select;
            }
            UpdatePrintButtons();
        }

        /// <summary>
        /// Setup the report bodies and their sections available to print.
        /// </summary>
        private void SetupPrintSelections()
        {
            Element body;
            if (ReportDocExt.GetReportBodyElement(out body))
            {
                if (body != null && body.FirstChild != null)
                {
                    String culture = EstData.Translator.Culture;

                    Thickness itemMargin = new Thickness(5, 5, 5, 0);
                    // With no saved restrictions every section starts checked; otherwise a section
                    // starts unchecked only when its English description is in the list.
                    List<String> restrictedPrintList = Jalterel.Core.Project.Extensions.PrintOptionSettingsExtensions.GetUncheckedRptSections(((ProjectDoc)EstData).Setting.PrintOpts).ToList();
                    Element section = body.FirstChild;
                    //Clear print selections
                    PrintSelectionItems.Clear();

                    for (; section != null; section = section.NextSib)
                    {
                        String desc = null;
                        if (section.Tag == ReportDoc.ELE_SECTION && section.GetStringAttribute(ReportDoc.ATTR_DESC, out desc))
                        {
                            MultiLangString multiLang = new MultiLangString(desc);
                            //get the culture string for the description if it is available
                            string cultureDesc = Report.GetDisplayString(multiLang, culture);

                            string engDesc = Report.GetDisplayString(multiLang, string.Empty);
                            //use the engDesc as default if cultureDesc is empty
                            if (cultureDesc.Length == 0)
                            {
                                cultureDesc = engDesc;
                            }
                            if (restrictedPrintList.Count > 0)
                            {
                                //create a checked list of report sections that are available in the report doc not in the restricted list
                                bool containsInRestrictedList =
                                     restrictedPrintList.Any(estSetting => string.Compare(estSetting, engDesc,StringComparison.CurrentCultureIgnoreCase) == 0);
                                // Tag holds the raw multi-language description, which
                                // SaveRestrictedSelections and GetRestrictedSelections parse
                                // again.
                                PrintSelectionItems.Add(new CheckBoxController(cultureDesc, UpdatePrintButtons, null) { Tag = desc, IsChecked = !containsInRestrictedList, Margin = itemMargin });
                            }
                            else
                            {
                                PrintSelectionItems.Add(new CheckBoxController(cultureDesc, UpdatePrintButtons, null) { Tag = desc, IsChecked = true, Margin = itemMargin });
                            }
                        }
                    }

                }
            }
            UpdatePrintButtons();
        }      

        /// <summary>
        /// Updates the Print/Export buttons
        /// </summary>
        private void UpdatePrintButtons()
        {
            //enable print and export if at least one section is selected
            bool selected = PrintSelectionItems.Any(item => item.IsChecked);
            ViewButton.IsEnabled = selected;
            ExportButton.IsEnabled = selected;
            PrintButton.IsEnabled = selected;
        }
     
        #endregion

        /// <summary>
        /// Execute the view event
        /// </summary>
        void OnViewClicked()
        {
            SysAction.RunAction(ViewReport, EstData);
        }

        /// <summary>
        /// Execute the export event
        /// </summary>
        void OnExportClicked()
        {
            SysAction.RunAction(ExportReport, EstData);
        }

        /// <summary>
        /// Close the view.
        /// </summary>
        void OnCloseClicked()
        {
            FinishWithViewModel(null);
        }

        /// <summary>
        /// create the buttons for the export content menu
        /// </summary>
        /// <returns></returns>
        ObservableCollection<ContextMenuController> CreateExportContentMenu()
        {
            ObservableCollection<ContextMenuController> controllers = new ObservableCollection<ContextMenuController>();
            var desc = Ixrerio.Data.Res.RS.EXPORT_PDF;
            controllers.Add(new ContextMenuController(desc, desc, OnExportClicked));

            // The email option is added only when that feature is available, and this is decided
            // once, when the buttons are built.
            if (EstData.Xm8State.IsAvailable(AvailableEnum.ProjectQualityReviewExportEmail))
            {
                desc = Ixrerio.Data.Res.RS.EMAIL_PDF;
                controllers.Add(new ContextMenuController(desc, desc, OnEmailClicked));
            }
            return controllers;
        }

        /// <summary>
        /// Execute the print event.
        /// </summary>
        private void OnPrintClicked()
        {
            SysAction.RunAction(PrintReport, EstData);
        }

        /// <summary>
        /// Execute the email event.
        /// </summary>
        void OnEmailClicked()
        {
            SysAction.RunAction(EmailReport, EstData);
        }

        #endregion
    }
}
