/*
 * Hosts the documents tabs of the print screen in a navigation menu bar. A template documents tab
 * is added only when the PRINT_CLAIMDOC_OPTIONS feature is available, and an attached documents
 * tab is always added. Choosing a menu item makes it the SelectedTab, which rebuilds the shared
 * TabButtonList from that tab and raises SelectedTabChanged. Each tab reports its selected row
 * count through SelectedRowsChanged, and SelectedRowCount turns that count into enabled states for
 * the View, Export, Print and Upload controllers, but only after Initialized and while IsSelected
 * is true. Printing goes to the selected tab, uploads go only to the template tab, and mail
 * parameters are built only from the attached documents tab.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Ixrerio.Busi.Email;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Print.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Presenter
{
    public class CustomDocumentsPresenter : Core.Sys.Windows.Presenter<CustomDocumentsModel>, IPrintPresenter, IMailParamsFactory
    {
        #region Constructor***********************************************************

        /// <summary>
        /// Custom documents constructor.
        /// </summary>
        /// <param name="model">The <see cref="CustomDocumentsModel"/> model to initialize the 
        /// presenter with.</param>
        public CustomDocumentsPresenter(CustomDocumentsModel model) : base(model)
        {
            SetUpNavigationMenuBar();
            // This is set after the menu bar is built, so the SelectedRowCount setter leaves the
            // button controllers alone until Initialized clears the flag. Those controllers are
            // public properties assigned by the owner.
            _isInitializing = true;
        }
                
        #endregion Constructor **********************************************************

        #region Events***********************************************************************************************************
        public event Action<ICustomDocumentsTabPresenter> SelectedTabChanged;
        private void OnSelectedTabChanged(ICustomDocumentsTabPresenter selectedTab)
        {
            Action<ICustomDocumentsTabPresenter> selectedTabChanged = SelectedTabChanged;
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            if (selectedTabChanged != null) selectedTabChanged(selectedTab);
        }
        #endregion * Events ************************************************************

        #region Properties********************************************************************
        private ICustomDocumentsTabPresenter _selectedTab;
        private int _selectedRowCount;
        private bool _isInitializing;

        public bool IsSelected { get; set; }

        /// <summary>
        /// This is null when no tab is selected.
        /// </summary>
        public List<PrintFormPresenter.PrintButtons> HiddenPrintButtons => SelectedTab?.HiddenButtons;

        public NavigationMenuBarPresenter NavigationMenuBarPresenter { get; private set; }

        public ICustomDocumentsTabPresenter SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selectedTab == value)
                {
                    return;
                }
                // The row count is read from the incoming tab before the field changes, and
                // SetupButtons below reads it again after that tab's buttons are installed.
                SelectedRowCount = value.SelectedRowCount;

                _selectedTab = value;
                // SetupButtons reads SelectedTab, so it has to run after the field is assigned.
                SetupButtons();
                // The property change is signalled before the SelectedTabChanged subscribers run.
                OnChange(() => SelectedTab);

                OnSelectedTabChanged(value);
            }
        }

        #endregion Properties ******************************************************************************

        #region IMenuBarPresenter Implements***************************************************************************************************

        public string Name
        {
            get { return RS.DOCUMENTS; }
        }

        public ButtonListModel TabButtonList { get; private set; }

        public System.Windows.HorizontalAlignment TabButtonAlignment
        {
            get { return System.Windows.HorizontalAlignment.Left; }
        }

        public PrintControl PrintType
        {
            get { return PrintControl.CustomDoc; }
        }

        #endregion

        public ButtonController ViewButton { get; set; }

        public ButtonController UploadButton { get; set; }

        public ButtonController ExportButton { get; set; }

        public ButtonController PrintButton { get; set; }

        /// <summary>
        /// This re-applies the button states from the selected tab's current count; with no tab
        /// selected, nothing changes.
        /// </summary>
        public void SetPrintButtonsEnabled()
        {
            if (SelectedTab != null)
            {
                SelectedRowCount = SelectedTab.SelectedRowCount;
            }
        }

        public int SelectedRowCount
        {
            get { return _selectedRowCount; }
            private set
            {
                _selectedRowCount = value;
                if (!_isInitializing && IsSelected)
                {
                    // For example, a count of 1 enables all four buttons. A count of 2 disables
                    // View, Export and Print but enables Upload. A count of 0 disables all four.
                    // Upload is optional and is skipped when unassigned.
                    ExportButton.IsEnabled = PrintButton.IsEnabled = ViewButton.IsEnabled = (value == 1);
                    if (UploadButton != null)
                    {
                        UploadButton.IsEnabled = (value >= 1);
                    }
                }
            }
        }

        #region IPresenter Implements *******************************************************************************************************
        /// <summary>
        /// Initialized.  Hook up events to <see cref=" NavigationMenuBarPresenter"/>
        /// </summary>
        public override void Initialized()
        {
            NavigationMenuBarPresenter navBarPresenter = NavigationMenuBarPresenter;
            // If the menu bar raises SelectedItemChanged for this assignment, SelectedTab is set
            // while _isInitializing is still true, so button states are not touched. With no
            // items, the selection becomes null.
            navBarPresenter.SelectedItem = navBarPresenter.Items.Count > 0 ? navBarPresenter.Items[0] : null;
            _isInitializing = false;
        }

        #endregion Initialized Implements ********************************************************************************************************

        public void RefreshAttachedDocs()
        {
            // Only attached documents tabs are refreshed, because OfType skips the template tab.
            foreach (var item in NavigationMenuBarPresenter.Items.OfType<AttachedDocumentsPresenter>())
            {
                item.Refresh();
            }
        }

        #region Private Methods******************************************************************************
        /// <summary>
        /// Sets up the NavigationMenuBar.  Whatever tabs you want,
        /// call their SetUp method here.
        /// </summary>
        private void SetUpNavigationMenuBar()
        {
            NavigationMenuBarPresenter = new NavigationMenuBarPresenter(new NavigationMenuBarModel());
            // A click only sets SelectedItem, so clicks reach SelectedTab through the same
            // SelectedItemChanged path as selection made in code.
            NavigationMenuBarPresenter.ItemClicked += NavigationManuBarItemClicked;
            NavigationMenuBarPresenter.SelectedItemChanged += NavigationManuBarSelectedItemChanged;

            // Adding the template tab first makes it Items[0] when available, so Initialized
            // selects it. Otherwise the attached documents tab is first.
            if (_model.EstData.Xm8State.IsAvailable(AvailableEnum.PRINT_CLAIMDOC_OPTIONS))
            {
                SetUpTemplateDocumentsPresenter();
            }
            SetUpAttachedDocumentsPresenter();
        }

        void NavigationManuBarItemClicked(INavigationMenuBarItem item)
        {
            NavigationMenuBarPresenter.SelectedItem = item;
        }

        void NavigationManuBarSelectedItemChanged(INavigationMenuBarItem item)
        {
            // The as cast gives null for any menu item that is not a documents tab.
            SelectedTab = item as ICustomDocumentsTabPresenter;
        }

        private void SetUpTemplateDocumentsPresenter()
        {
            EstData estData = _model.EstData;
            ICoreTables tables = estData.Xm8State.CoreTables;
            ProjectData projectData = new ProjectData
            {
                ProfileCode = estData.EstimateDoc.Info.ProfileCode,
                ProjectName = estData.EstimateDoc.Info.ProjCode,
                ProfileName = Language.GetTranslatedProfileName(tables.ProfileMethods.GetProfileName(estData.EstimateDoc.Info.ProfileCode))
            };
            //Country + State is Property State
            string propertyState = string.Empty;
            // The property state joins Country and State, so "US" and "TX" give "USTX". It stays
            // empty when the client has no "Property" address.
            if (estData.EstimateDoc.Contacts.Client.Addresses.Get("Property", out var propertyAddress))
            {
                propertyState = propertyAddress.Country + propertyAddress.State;
            }
            var templateModel = new TemplateDocumentsModel(estData.Xm8State, projectData);
            // Opening an office template runs the View button's command, so it behaves like
            // pressing View; nothing happens while ViewButton is unassigned.
            var templatePresenter = new TemplateDocumentsPresenter(propertyState, templateModel, estData)
            {
                OfficeTemplates =
                {
                    OpenTemplateHandler = () => { ViewButton?.ButtonCommand.Execute(null); }
                }
            };
            // Both tabs feed the same handler, so whichever tab raises SelectedRowsChanged sets
            // SelectedRowCount.
            templatePresenter.SelectedRowsChanged += SelectedRowsChanged;
            NavigationMenuBarPresenter.Items.Add(templatePresenter);
        }

        private void SetUpAttachedDocumentsPresenter()
        {
            var attachedDocumentsPresenter = new AttachedDocumentsPresenter(new AttachedDocumentsModel(_model.EstData));
            attachedDocumentsPresenter.SelectedRowsChanged += SelectedRowsChanged;
            NavigationMenuBarPresenter.Items.Add(attachedDocumentsPresenter);
        }

        private void SelectedRowsChanged(int count)
        {
            SelectedRowCount = count;
        }

        #endregion Private Methods ********************************************************************************

        /// <summary>
        /// Sets up the common buttons.  Delegates off to the selected presenter for its buttons
        /// </summary>
        /// <returns></returns>
        public ButtonListModel SetupButtons()
        {
            // One ButtonListModel instance is kept across tab switches, and only its buttons are
            // swapped.
            if (TabButtonList == null)
            {
                TabButtonList = new ButtonListModel {ListOrientation = System.Windows.Controls.Orientation.Horizontal};
            }

            var temp = TabButtonList.ButtonList;
            // ToArray takes a snapshot of the current buttons before they are removed from that
            // same list.
            if (temp != null)
                TabButtonList.RemoveButtons(temp.ToArray());
            if (SelectedTab != null)
                SelectedTab.SetUpButtonList(TabButtonList);

            // The count is read again once the new tab's buttons are in place, so their enabled
            // states match that tab's selection.
            if (SelectedTab != null) SelectedRowCount = SelectedTab.SelectedRowCount;
            return TabButtonList;
        }

        public bool OnPrint(PrintFormat format)
        {
            // This needs a selected tab, and it reports true whatever the tab does.
            SelectedTab.OnPrint(format);
            return true;
        }

        public void OnUpload()
        {
            // Only the template tab handles uploads; for any other tab this does nothing.
            if (SelectedTab is TemplateDocumentsPresenter templatesTab)
            {
                templatesTab.OnUpload();
            }
        }

        private Result<AttachedDocumentsPresenter> GetAttachedDocumentsPresenter()
        {
            var attachedDocuments = SelectedTab as AttachedDocumentsPresenter;
            // This fails when no tab is selected or the selected tab is the template tab.
            return attachedDocuments == null ? Result<AttachedDocumentsPresenter>.Fail("Couldn't get AttachedDocumentsPresenter.") : Result<AttachedDocumentsPresenter>.OK(attachedDocuments);
        }

        private Result<MailParams> MakeMailParams(string rptName, EstData estData)
        {
            // The report name and estimate data go to the attached documents tab, so the Fail
            // result above is the starting point whenever that tab is not selected.
            return GetAttachedDocumentsPresenter().OnSuccess(presenter => presenter.MakeMailParams(rptName, estData));
        }

        public Result<MailParams> MakeMailParams()
        {
            // The general mail call passes no report name.
            return MakeMailParams(null, _model.EstData);
        }

        internal Result<MailParams> MakeInsuredReportMailParams(EstData estData)
        {
            return MakeMailParams("INSURED_REPORT_6F", estData);
        }

        internal Result<MailParams> MakeFinalDraftMailParams()
        {
            // The final draft report name is resolved from the estimate's profile code, and the
            // extra out value is discarded.
            var reportName = Ixrerio.Rpt.DataParse.ReportUtils.GetFinalDraftName(_model.EstData.Xm8State, _model.EstData.Xm8State.ProfileCode, out _);
            return MakeMailParams(reportName, _model.EstData);
        }
        
        internal Result<MailParams> MakeSupplementDetailsMailParams(EstData estData)
        {
            return MakeMailParams("PT_SUPP_PAYMENT_DETAILS_6F", estData);
        }

        internal void CleanUp()
        {
            // Each tab's SelectedRowsChanged handler is detached first, then the two menu bar
            // handlers wired in SetUpNavigationMenuBar.
            foreach (var item in NavigationMenuBarPresenter.Items)
            {
                if (item is TemplateDocumentsPresenter templateDocuments)
                {
                    templateDocuments.SelectedRowsChanged -= SelectedRowsChanged;
                }

                if (item is AttachedDocumentsPresenter attachedDocuments)
                {
                    attachedDocuments.SelectedRowsChanged -= SelectedRowsChanged;
                }
            }
            NavigationMenuBarPresenter.ItemClicked -= NavigationManuBarItemClicked;
            NavigationMenuBarPresenter.SelectedItemChanged -= NavigationManuBarSelectedItemChanged;
        }

        public static bool AcceptExtension(string filename)
        {
            // Lower-casing makes the check case-insensitive, so "Report.PDF" gives ".pdf" and is
            // accepted, while a name without an extension gives "" and falls through to false.
            string extension = System.IO.Path.GetExtension(filename).ToLower();
            switch (extension)
            {
                case ".xls":       // excel files
                case ".xlsx":
                case ".xlsm":
                case ".xlsb":
                case ".xlt":
                case ".xltx":
                case ".xltm":
                case ".doc":       // word files
                case ".docm":
                case ".docx":
                case ".dot":
                case ".dotx":
                case ".dotm":
                case ".pdf":       // pdf
                case ".jpg":       // image files
                case ".jpeg":
                case ".gif":
                case ".tif":
                case ".tiff":
                case ".bmp":
                case ".zip":       // zip
                case ".mht":       // email templates
                case ".msg":       // emails sent from outlook
                case ".wav":       // audio files
                case ".mp3":
                case ".wma":
                case ".rtf":
                case ".png":
                case ".txt":
                    // Every extension listed above is accepted, and any other falls through to
                    // false.
                    return true;

            }
            return false;
        }
    }
}
