/*
 * A schedule-editing window whose base, ScheduleEditViewWrapper, fixes WindowBase's type arguments
 * to the schedule-edit presenter and model. OnInitialize stores the presenter as data context,
 * forces upper-case schedule names and subscribes to four presenter events. These are a conflict
 * dialog, an upload window during which this window is disabled, a print request, and a
 * data-loaded event that hands a ScheduleListPresenter to the embedded ScheduleListView. Printing
 * lays out an off-screen ScheduleListExportView, turns its grid into a paged portrait document,
 * writes it as a PDF to a temporary file and opens that file in a preview dialog.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.ProjMan {
    
    
    /// <summary>
    /// ScheduleEditViewWrapper
    /// </summary>
    public class ScheduleEditViewWrapper : Core.UI.WindowBase<Ixrerio.MP.ProjMan.Presenter.ScheduleEditPresenter, Ixrerio.MP.ProjMan.Model.ScheduleEditModel> {
    }
    
    /// <summary>
    /// ScheduleEditView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ScheduleEditView : ScheduleEditViewWrapper, System.Windows.Markup.IComponentConnector {
        
        #line hidden
        
        #line 21 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        /// <summary>
        /// Fields for the named markup elements, filled by Connect with connection ids 1 to 16 in
        /// declaration order.
        /// </summary>
        internal Core.UI.Xm8RadBusyIndicator _busyIndicator;
        
        #line default
        #line hidden
        
        
        #line 23 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal System.Windows.Controls.Grid _grdMain;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.Label _lblScheduleName;
        
        #line default
        #line hidden
        
        
        #line 27 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal System.Windows.Controls.TextBox _txtScheduleName;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.Label _lblPreviousEstimates;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.RadComboBox _cboPreviousImports;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.Label LabelTemplateDescription;
        
        #line default
        #line hidden
        
        
        #line 35 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal System.Windows.Controls.TextBox TextBoxTemplateDescription;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        /// <summary>
        /// The embedded schedule list; it gets its presenter only when the presenter raises
        /// OnDataLoaded, not in OnInitialize.
        /// </summary>
        internal ScheduleListView _scheduleListView;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal System.Windows.Controls.Grid _grdButtons;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal System.Windows.Controls.StackPanel _pnlButtonsLeft;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.RadButton _btnUpload;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.RadButton _btnPrint;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal System.Windows.Controls.StackPanel _pnlButtonsRight;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.RadButton _btnOk;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
        internal Telerik.Windows.Controls.RadButton _btnCancel;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Makes InitializeComponent load the markup only once per instance.
        /// </summary>
        private bool _contentLoaded;

        public ScheduleEditView() {
            
            this.InitializeComponent();
        }
        
        protected override void OnInitialize([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ScheduleEditPresenter presenter) {
            
            // Set before the subscriptions below, which go through _presenter.
            _presenter = presenter;
            DataContext = _presenter;

            // Events joined with +=; each OnInitialize call adds one more handler of each, and
            // none is removed here.
            _presenter.ShowConflictAllowView += ShowConflictAllowView;
            
            _presenter.ShowUploadToXAView += ShowUploadToXaView;
            _presenter.PrintScheduleDetails += PrintScheduleDetails;
            _presenter.OnDataLoaded += OnInitializeScheduleList;
            // Applies to text the user types; a value set from code or through a binding keeps its
            // casing.
            _txtScheduleName.CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// Unlike the other dialogs here, the upload view gets its presenter through Initialize and
        /// is shown with no owner set.
        /// </summary>
        private void ShowUploadToXaView(Ixrerio.MP.ProjMan.Presenter.UploadToXAPresenter uploadToXaPresenter) {

            // This window stays disabled until the upload view raises Closed, when view_Closed
            // enables it again.
            IsEnabled = false;
            UploadToXAView view = new UploadToXAView();
            view.Initialize(uploadToXaPresenter);
            // Subscribed before ShowDialog so the close is caught whenever it happens.
            view.Closed += view_Closed;
            view.ShowDialog();
        }

        private void view_Closed(object sender, EventArgs e) {
            // The sender is the upload view from ShowUploadToXaView, the only place this handler
            // is attached.
            var view = sender as UploadToXAView;
            // Unsubscribing drops the closed view's reference to this window's handler.
            view.Closed -= view_Closed;
            IsEnabled = true;
        }

        /// <summary>
        /// Each call writes a PDF of the given presenter's ScheduleDocument and opens it in a
        /// preview dialog.
        /// </summary>
        private void PrintScheduleDetails(Ixrerio.MP.ProjMan.Presenter.ScheduleListPresenter scheduleListPresenter) {

            // Never shown; it is used only to lay out the schedule document for printing.
            var scheduleListExportView = new ScheduleListExportView();
        
            scheduleListExportView.ScheduleDoc = scheduleListPresenter.ScheduleDocument;
            // Measure and Arrange with unbounded size, then UpdateLayout, give the unshown view a
            // full layout before its DataGrid is read below.
            scheduleListExportView.Measure(new Size(double.MaxValue, double.MaxValue));
            scheduleListExportView.Arrange(new Rect(0, 0, double.MaxValue, double.MaxValue));
            scheduleListExportView.UpdateLayout();

            // Converts the laid-out grid into a RadDocument.
            Telerik.Windows.Documents.Model.RadDocument document  = Core.UI.Extended.RadGridViewPrinting.CreateDocument(scheduleListExportView.DataGrid, "");
            document.SectionDefaultPageOrientation = Telerik.Windows.Documents.Model.PageOrientation.Portrait;
            document.LayoutMode =Telerik.Windows.Documents.Model.DocumentLayoutMode.Paged;
            // The paged document is measured against the largest allowed size and then arranged at
            // the size it asked for, so page layout is done before export.
            document.Measure(Telerik.Windows.Documents.Model.RadDocument.MAX_DOCUMENT_SIZE);
            document.Arrange(new Telerik.Windows.Documents.Model.RectangleF(Telerik.Windows.Documents.Model.PointF.Empty, document.DesiredSize));
            
            Telerik.Windows.Documents.FormatProviders.Pdf.PdfFormatProvider pdfExport = new Telerik.Windows.Documents.FormatProviders.Pdf.PdfFormatProvider();

            // A temporary path ending in .pdf; the file stays there for the preview to open.
            string strFilePath = Core.Data.Paths.GetTempFilename(@".pdf");
            // FileMode.Create creates the file, or overwrites it if it already exists.
            System.IO.FileStream stream = new System.IO.FileStream(strFilePath, System.IO.FileMode.Create);

            pdfExport.Export(document, stream);

            // Closing before the preview opens the file flushes and releases it.
            stream.Close();
            

            var frmPreview = new Core.UI.Reporting.FrmPreview();
            // The preview receives one file and one title, paired by position.
            var files = new List<string> { strFilePath };
            var titles = new List<string>();
            titles.Add("Gantt Chart");

            frmPreview.Init(null, files, titles, true);
            frmPreview.ShowDialog();

        }

        /// <summary>
        /// Runs when the presenter raises OnDataLoaded; only then does the embedded list get its
        /// presenter.
        /// </summary>
        private void OnInitializeScheduleList([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ScheduleListPresenter presenter) {
            _scheduleListView.Initialize(presenter);
        }

        
        /// <summary>
        /// Creates a new conflict dialog for each request, owned by this window and shown with the
        /// given presenter.
        /// </summary>
        private void ShowConflictAllowView([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ConflictAllowPresenter presenter) {
            var view = new ConflictAllowView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ProjMan;component/scheduleeditview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Xm8.Dev.UI/ProjMan/ScheduleEditView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this._busyIndicator = ((Core.UI.Xm8RadBusyIndicator)(target));
            return;
            case 2:
            this._grdMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this._lblScheduleName = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 4:
            this._txtScheduleName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 5:
            this._lblPreviousEstimates = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 6:
            this._cboPreviousImports = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 7:
            this.LabelTemplateDescription = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 8:
            this.TextBoxTemplateDescription = ((System.Windows.Controls.TextBox)(target));
            return;
            case 9:
            this._scheduleListView = ((ScheduleListView)(target));
            return;
            case 10:
            this._grdButtons = ((System.Windows.Controls.Grid)(target));
            return;
            case 11:
            this._pnlButtonsLeft = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 12:
            this._btnUpload = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 13:
            this._btnPrint = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 14:
            this._pnlButtonsRight = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 15:
            this._btnOk = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 16:
            this._btnCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            // Reached only for an id that no case matches, since every case returns first.
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
