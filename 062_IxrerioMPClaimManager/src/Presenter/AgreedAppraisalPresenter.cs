/*
 * Backs the agreed appraisal report form by exposing the fields of the AgreedAppraisalModel held
 * in _model as bindable properties. Most properties read and write the model directly. The
 * constructor sets the report header and a single merge document built from that header and the
 * model's template. The photographs checkbox also controls whether the photo-count text is
 * enabled, and unchecking it clears that text. Merge-list saving and image-count updates are
 * overridden to do nothing for this report.
 */
using System.Collections.ObjectModel;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Busi;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Global;
using Ixrerio.Rpt.XVAB;
using Core.Busi.XactNet;
using Ixrerio.Data.Contact;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Core.MP.Presenter.UI.Extended;
using Core.MP.Model.UI.Extended;
using Ixrerio.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AgreedAppraisalPresenter : ClaimManagerPresenter<AgreedAppraisalModel, ClaimManagerType>
    {
        public AgreedAppraisalPresenter(AgreedAppraisalModel model)
            : base(model)
        {
            this.Header = RS.AGREED_APPRAISAL;
            // Documents holds exactly one merge item: this report's header paired with the model's
            // template, filed under claim reports.
            Documents = new ObservableCollection<MergeDocumentItem> { new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
        }

        #region Properties

        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.AgreedAppraisal; }
        }

        public string ReportNumberText
        {
            get { return _model.ReportNumberText; }
            set { _model.ReportNumberText = value; }
        }

        /// <summary>
        /// Read-only here; the view can display the claimant but cannot change it through this
        /// presenter.
        /// </summary>
        public string ClaimantText
        {
            get { return _model.ClaimantText; }
        }

        public bool DetailedEstimateChecked
        {
            get { return _model.DetailedEstimateChecked; }
            set { _model.DetailedEstimateChecked = value; }
        }

        public bool PhotographsChecked
        {
            // The getter has a side effect: reading it while the box is checked forces
            // IsPhotosTextEnabled to true, so a model loaded as checked enables the text field on
            // first read even if its stored flag was false. It never sets the flag to false.
            get { if (_model.PhotographsChecked) { IsPhotosTextEnabled = true; } return _model.PhotographsChecked; }
            // Unchecking clears PhotosNoText, so setting false leaves IsPhotosTextEnabled false
            // and PhotosNoText "". Change notifications go out only for the two dependent
            // properties, not for PhotographsChecked itself.
            set { _model.PhotographsChecked = value; IsPhotosTextEnabled = _model.PhotographsChecked; if (!_model.PhotographsChecked) { PhotosNoText = ""; } OnChange("IsPhotosTextEnabled"); OnChange("PhotosNoText"); }
        }
        public string PhotosNoText
        {
            get { return _model.PhotosNoText; }
            set { _model.PhotosNoText = value; }
        }
        public bool IsPhotosTextEnabled
        {
            get { return _model.IsPhotosTextEnabled; }
            set { _model.IsPhotosTextEnabled = value; }
        }

        public bool Other1Checked
        {
            get { return _model.Other1Checked; }
            set { _model.Other1Checked = value; }
        }

        public string Other1Desc
        {
            get { return _model.Other1Desc; }
            set { _model.Other1Desc = value; }
        }

        public bool Other2Checked
        {
            get { return _model.Other2Checked; }
            set { _model.Other2Checked = value; }
        }

        public string Other2Desc
        {
            get { return _model.Other2Desc; }
            set { _model.Other2Desc = value; }
        }

        public bool Other3Checked
        {
            get { return _model.Other3Checked; }
            set { _model.Other3Checked = value; }
        }

        public string Other3Desc
        {
            get { return _model.Other3Desc; }
            set { _model.Other3Desc = value; }
        }

        public string CauseOfLossText
        {
            get { return _model.CauseOfLossText; }
            set { _model.CauseOfLossText = value; }
        }

        public bool PerWksheetChecked
        {
            get { return _model.PerWksheetChecked; }
            set { _model.PerWksheetChecked = value; }
        }

        public bool AppraisalOtherChecked
        {
            get { return _model.AppraisalOtherChecked; }
            set { _model.AppraisalOtherChecked = value; }
        }

        public string AppraisalText
        {
            get { return _model.AppraisalText; }
            set { _model.AppraisalText = value; }
        }

        public string ToBeDoneText
        {
            get { return _model.ToBeDoneText; }
            set { _model.ToBeDoneText = value; }
        }

        public XWDateTime ReportDueByDate
        {
            get { return _model.ReportDueByDate; }
            set { _model.ReportDueByDate = value; }
        }
        #endregion

        #region RTF Editors

        //RTF Comments
        public string RtfCommentsContent
        {
            get { return _model.RtfCommentsContent; }
            set { _model.RtfCommentsContent = value; }
        }

        /// <summary>
        /// Each call builds a new editor model and presenter from the model's Xm8State; nothing is
        /// cached between calls.
        /// </summary>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            var mdl = new RtfEditorModel(_model.Xm8State);
            return new RtfEditorPresenter(mdl);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing for this report, so saving the merge-document list has no effect here.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            //intentially left blank
        }
        /// <summary>
        /// Likewise empty; no image count is recalculated for this report.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
            //intentially left blank
        }
        #endregion
    }
}
