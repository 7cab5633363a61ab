/*
 * Exposes the agreed appraisal report for editing. The constructor takes the AgreedAppReport
 * document from the claim info, and most properties read and write one field of that document, so
 * an edit through the model lands on AgreedAppDoc at once. ClaimantText is read from the claimant
 * contact, Xm8State passes through from the estimate data, and IsPhotosTextEnabled is a plain flag
 * kept only on the model. Template returns the fixed key AGREED_APPRAISAL.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AgreedAppraisalModel : ClaimManagerModel
    {
        public AgreedAppraisalModel([NotNull] EstData estData)
            : base(estData)
        {
            // Captured once here; if the claim info later holds a different report document, this
            // model keeps editing the one it captured until AgreedAppDoc is set.
            AgreedAppDoc = EstData.ClaimInfo.AgreedAppReport;
        }

        public override string Template
        {
            get { return "AGREED_APPRAISAL"; }
        }

        /// <summary>
        /// Settable, so a caller can point every document-backed property below at another report
        /// document.
        /// </summary>
        public AgreedAppReportDoc AgreedAppDoc { get; set; }

        public IXm8State Xm8State
        {
            get { return EstData.Xm8State; }
        }

        public string ReportNumberText
        {
            get { return AgreedAppDoc.ReportNumber; }
            set { AgreedAppDoc.ReportNumber = value; }
        }

        public string ClaimantText
        {
            // Has no setter, so the claimant's name is read-only through this model.
            get { return EstData.Contacts.Claimant.Name; }
        }

        public bool DetailedEstimateChecked
        {
            get { return AgreedAppDoc.EnclosedEstimate; }
            set { AgreedAppDoc.EnclosedEstimate = value; }
        }

        public bool PhotographsChecked
        {
            get { return AgreedAppDoc.EnclosedPhoto; }
            set { AgreedAppDoc.EnclosedPhoto = value; }
        }

        /// <summary>
        /// The photo count is held as text in NoPhotos, not as a number.
        /// </summary>
        public string PhotosNoText
        {
            get { return AgreedAppDoc.NoPhotos; }
            set { AgreedAppDoc.NoPhotos = value; }
        }

        public bool Other1Checked
        {
            get { return AgreedAppDoc.EnclosedOther1; }
            set { AgreedAppDoc.EnclosedOther1 = value; }
        }

        public string Other1Desc
        {
            get { return AgreedAppDoc.EnclosedOther1Desc; }
            set { AgreedAppDoc.EnclosedOther1Desc = value; }
        }

        public bool Other2Checked
        {
            get { return AgreedAppDoc.EnclosedOther2; }
            set { AgreedAppDoc.EnclosedOther2 = value; }
        }
        /// <summary>
        /// Not stored in AgreedAppDoc; its value exists only on this model instance.
        /// </summary>
        public bool IsPhotosTextEnabled { get; set; }

        public string Other2Desc
        {
            get { return AgreedAppDoc.EnclosedOther2Desc; }
            set { AgreedAppDoc.EnclosedOther2Desc = value; }
        }

        public bool Other3Checked
        {
            get { return AgreedAppDoc.EnclosedOther3; }
            set { AgreedAppDoc.EnclosedOther3 = value; }
        }

        public string Other3Desc
        {
            get { return AgreedAppDoc.EnclosedOther3Desc; }
            set { AgreedAppDoc.EnclosedOther3Desc = value; }
        }

        public string CauseOfLossText
        {
            get { return AgreedAppDoc.CauseOfLoss; }
            set { AgreedAppDoc.CauseOfLoss = value; }
        }

        public bool PerWksheetChecked
        {
            get { return AgreedAppDoc.AppraisalPerWkshtAttached; }
            set { AgreedAppDoc.AppraisalPerWkshtAttached = value; }
        }

        public bool AppraisalOtherChecked
        {
            get { return AgreedAppDoc.AppraisalOther; }
            set { AgreedAppDoc.AppraisalOther = value; }
        }

        public string AppraisalText
        {
            get { return AgreedAppDoc.AppraisalNote; }
            set { AgreedAppDoc.AppraisalNote = value; }
        }

        public string ToBeDoneText
        {
            get { return AgreedAppDoc.ToBeDone; }
            set { AgreedAppDoc.ToBeDone = value; }
        }

        public XWDateTime ReportDueByDate
        {
            get { return AgreedAppDoc.NextReportDue; }
            set { AgreedAppDoc.NextReportDue = value; }
        }

        public string RtfCommentsContent
        {
            get { return AgreedAppDoc.AdditionalComments; }
            set { AgreedAppDoc.AdditionalComments = value; }
        }
    }
}   // End of namespace Ixrerio.MP.ClaimManager.Model
