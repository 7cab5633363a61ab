/*
 * Window bound to MultAdmDLPresenter that hosts the _multAdmDLSL smart list and answers three
 * presenter requests. In OnInitialize it hands the presenter's SmartListPresenter to the list,
 * subscribes to the presenter's events, and only then runs the base initialization. Two of these
 * events open dialogs through OpenDialog, and the third lets the user pick one Excel workbook.
 */
using System.IO;
using Core.Sys;
using Core.UI;
using Microsoft.Win32;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for MultAdmDLView.xaml
    /// </summary>
    public class MultAdmDLViewWrapper : WindowBase<MultAdmDLPresenter, MultAdmDLModel>
    {
    }

    public partial class MultAdmDLView : MultAdmDLViewWrapper
    {
        /// <summary>
        /// The text before the bar is the label that is shown, and the patterns after it match both
        /// .xls and .xlsx files.
        /// </summary>
        private const string EXCEL_FILTER = "ECA Excel file (*.xls; *.xlsx)|*.xls;*.xlsx";

        public MultAdmDLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] MultAdmDLPresenter presenter)
        {
            _multAdmDLSL.Initialize(presenter.SmartListPresenter);
            InitEvents();

            base.OnInitialize(presenter);
        }

        private void InitEvents()
        {
            _presenter.ShowClaimNumberForm += OpenDialog<ClaimNumberModel, ClaimNumberView, ClaimNumberPresenter>;
            _presenter.ShowOpenFileDialog += ShowOpenFileDialog;
            _presenter.ShowLog += OpenDialog<MultAdmDLImportLogModel, MultAdmDLImportLogView, MultAdmDLImportLogPresenter>;
        }

        private FileInfo ShowOpenFileDialog()
        {
            OpenFileDialog ofd = new OpenFileDialog
            {
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = false,
                Filter = EXCEL_FILTER
            };

            // ShowDialog returns a nullable bool, so only an explicit true with a chosen name
            // yields a FileInfo. Cancelling hands null back to the presenter.
            if(ofd.ShowDialog(this) == true && !string.IsNullOrEmpty(ofd.FileName))
            {
                return new FileInfo(ofd.FileName);
            }

            return null;
        }
    }
}
