/*
 * Supplies the uploaded documents page with two smart-list models over the same estimate
 * attachments, differing only in the flag passed when they are built. LoadData has to be called
 * after construction to fill both lists. DeleteDocuments removes attachments by ID from the
 * estimate itself.
 */
using System.Collections.Generic;
using System.Linq;
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Report;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Model {
    public class UploadedDocumentsModel : PrintFormChildModel {
        public UploadedDocumentsModel([NotNull] EstData estData)
            : base(estData) {
            SetupSmartList();
            }

        /// <summary>
        /// Both lists use the estimate held by the base class. The second argument is false for the
        /// uploaded list and true for the downloaded one.
        /// </summary>
        void SetupSmartList() {
            UploadedDocSlModel = new AttachmentDocumentsSmartListModel(_estData, false);
            DownloadedDocSlModel = new AttachmentDocumentsSmartListModel(_estData, true);
            }

        public AttachmentDocumentsSmartListModel UploadedDocSlModel { get; private set; }
        public AttachmentDocumentsSmartListModel DownloadedDocSlModel { get; private set; }
        public string WaitingForDataMessage { get; set; }
        #region Properties

        public string Name {
            get { return RS.PRINT_UI_FORM_UPLD_RPTS; }
            }
        
        public PrintControl PrintType {
            get { return PrintControl.UploadedDoc; }
            }

        public EstData EstData {
            get { return _estData; }
            }
        #endregion

        public void LoadData() {
            // Both lists receive the same full attachment collection.
            UploadedDocSlModel.LoadFromSelectionItems(_estData.EstimateDoc.Attachments.Items);
            DownloadedDocSlModel.LoadFromSelectionItems(_estData.EstimateDoc.Attachments.Items);
            }
        public void DeleteDocuments(ICollection<int> toDelete) {
            // ToList copies the matches first, so removal does not change the collection while it
            // is being enumerated. Every attachment whose ID is in toDelete is removed, IDs with
            // no match are ignored, and an empty set removes nothing.
            foreach (var itemToRemove in _estData.EstimateDoc.Attachments.Items.Where(item => toDelete.Contains(item.ID)).ToList()) {
                _estData.EstimateDoc.Attachments.Items.Remove(itemToRemove);
                }
            }
        }
    }
