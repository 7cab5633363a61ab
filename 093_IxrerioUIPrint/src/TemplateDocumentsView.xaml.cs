using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Reporting;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.CustomForms;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Presenter;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ThirdParty;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for TemplateDocumentsView.xaml
    /// </summary>
    public partial class TemplateDocumentsView : Core.UI.ControlBase, Core.Sys.Windows.IViewControl<TemplateDocumentsPresenter, MP.Print.Model.TemplateDocumentsModel>
    {
        private TemplateDocumentsPresenter _presenter;
        internal event Action RefreshXactnet;

        public TemplateDocumentsView() : base()
        {
            InitializeComponent();
        }

        public void Initialize(TemplateDocumentsPresenter presenter)
        {
            if (presenter != null)
            {
                _presenter = presenter;
                _presenter.RefreshXactnet += RefreshXN;
                DataContext = presenter;
                _presenter.Initialized();
                // Subscribed after Initialized, so a PrintPdf raised during initialization is not
                // handled here.
                _presenter.PrintPdf += PrintPdf;

            }
        }

        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.PrintPdf -= PrintPdf;
                _presenter.RefreshXactnet -= RefreshXN;
            }
            base.CleanUpControl();
        }

        private void PrintPdf(string fileName)
        {
            using (FrmPreview frmPreview = new FrmPreview())
            {
                // The empty string and the two flags are passed straight to FrmPreview; the
                // preview is disposed even when printing throws.
                frmPreview.Init(_presenter.EstData.Xm8State, fileName, "", true, false);

                try
                {
                    frmPreview.PrintAll(true, false);
                }
                catch (Exception ex)
                {
                    MessageBoxOld.SeriousErrorNoParent(ex.Message);
                }
            }
        }

        private void RefreshXN()
        {
            RefreshXactnet?.Invoke();
        }

        #region Static Helpers
        /// <summary>
        /// Returns false with reason set when the file is missing, a stale temp copy cannot be
        /// deleted, or the file stays locked; otherwise returns the upload result. Word and Excel
        /// files are uploaded from a temp copy with their tokens filled in.
        /// </summary>
        public static bool UploadCustomReport(EstData estData, string customName, string customFullName, out string reason)
        {
            reason = "";

            //Make sure the file exists
            if (!File.Exists(customFullName))
            {
                reason = RS.PRINT_UI_CD_UPLOAD_FILE_NOT_FOUND;
                return false;
            }

            //Replace variables from db 
            var tempDoc = new FileInfo(customFullName);
            var bTempDoc = false;
            // Only Word and Excel files get tokens replaced; all other files are uploaded as they
            // are.
            if (Core.Sys.SysFile.IsWordFileExt(tempDoc.Extension) || Core.Sys.SysFile.IsExcelFileExt(tempDoc.Extension))
            {
                //First copy file to temp folder - allows us to delete from upload folder once it's uploaded
                string name = System.IO.Path.Combine(Core.Data.Paths.TempPath, customName);
                // The return value is not checked, so the copy goes ahead whatever this reports.
                Core.Sys.DirectoryUtilities.IsSafeDirectory(name, Core.Data.Paths.TempPath);
                // File.Copy does not overwrite, so an existing copy must be removed first; if it
                // is locked the upload stops.
                if (System.IO.File.Exists(name))
                {
                    try { System.IO.File.Delete(name); }
                    catch { reason = RS.GLOBAL_CANT_DEL_OPEN_FILE(name); return false; }
                }

                Core.Data.Log.WriteLog("Copying Custom Doc To {0}", name);
                System.IO.File.Copy(customFullName, name);
                Core.Data.Log.WriteLog("Custom Doc Copied To {0}", name);

                // bTempDoc is set only once the copy exists, so the cleanup below only ever
                // deletes the temp copy and never the source file.
                if (System.IO.File.Exists(name))
                {
                    var info = new System.IO.FileInfo(name);
                    bTempDoc = true;
                    customFullName = info.FullName;
                }

                string strReplaceReport = null, Detail = null;
                var nOpFail = false;
                if (Core.Sys.SysFile.IsWordFileExt(tempDoc.Extension))
                {
                    Core.Data.Log.WriteLog("Replacing Tokens From Word");
                    //We need to physically replace a ~DRAFT~ report on the hard drive so that embedded report documents (such as word document maps) get displayed in Xactnet
                    nOpFail = !Ixrerio.Rpt.ProjAB.WordBusi.CreateFinalDraftOfFile(ref customFullName, false, estData, estData.Xm8State, out strReplaceReport, out Detail);
                    customName = System.IO.Path.GetFileName(customFullName);
                }
                else
                {
                    Core.Data.Log.WriteLog("Replacing Tokens From Excel");
                    //We need to physically replace a ~DRAFT~ report on the hard drive so that embedded report documents (such as word document maps) get displayed in Xactnet
                    nOpFail = !Ixrerio.Rpt.ProjAB.ExcelBusi.CreateFinalDraftOfFile(ref customFullName, false, estData, estData.Xm8State, out strReplaceReport, out Detail);
                    customName = System.IO.Path.GetFileName(customFullName);
                }

                //If successful then set to custom name; otherwise, just move on and upload
                if (nOpFail)
                {
                    Core.Data.Log.WriteLog(string.Format("Custom Word/Excel document uploaded, but Word/Excel failed with error: {0}", Detail));
                }
            }

            //read those bytes now - we might've waited a few moments above for whatever reason
            byte[] content = null;
            int nTimeOut = 0;
            // Up to 120 attempts about one second apart, so a locked file delays the upload by
            // roughly two minutes before giving up.
            do
            {
                try { content = System.IO.File.ReadAllBytes(customFullName); }
                catch
                {
                    reason = RS.PRINT_UI_CD_UPLOAD_FILE_IN_USE;
                    nTimeOut++;
                    Thread.Sleep(1000);  //wait 1 second then try, do for 2 minutes max (120)
                    continue;
                }

                break;

            } while (nTimeOut < 120);

            // Content stays null only when every attempt failed, and reason then holds the
            // file-in-use message.
            if (null == content) return false;

            string title = null;
            AttachmentHelper.GetDocumentTitle(customFullName, out title);
            // Do the uploading...
            var successful = estData.UploadDocument(content, customName, title, string.Empty, true, null, "CD", "CD", out reason);

            //Delete the file from the temp folder
            if (bTempDoc)
            {
                try
                {
                    // A failed delete is ignored so that it does not change the upload result.
                    System.IO.File.Delete(customFullName);
                }
                catch { }
            }

            return successful;
        }
        #endregion
    }
}
