/*
 * Answers questions about the documents attached to a claim by reading an IDocumentsDoc. GetValue
 * maps each supported question ID to a property, and the properties turn the document's counts and
 * text fields into yes/no flags, raw counts and description strings. Requests flagged for all
 * answers, and any unlisted ID, return NotHandled with a null answer.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public class DocumentsAB : IAnswerBase
    {
        #region Data

        /// <summary>
        /// Source document supplied by the caller; every property reads it on each call, so answers
        /// reflect its current values.
        /// </summary>
        private IDocumentsDoc _documentsDoc = null;

        #endregion

        #region Constructor

        public DocumentsAB(IDocumentsDoc documentsDoc)
        {
            _documentsDoc = documentsDoc;
        }

        #endregion

        #region IAnswerBase Members

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // Set before any early return so the out parameter is always assigned, including on
            // the NotHandled paths.
            answer = null;

            // An all-answers request is declined outright, before the question ID is examined.
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            // Most document kinds come as a pair: a flag ID plus either a count ID or a
            // description ID, both read from the same underlying field.
            switch ((ABID)question.QuestionID)
            {
                case ABID.BUILDING_WKS:
                    answer = BuildingWorksheets;
                    return ABStatus.OK;

                case ABID.BUILDING_WKS_COUNT:
                    answer = BuildingWorksheetsCount;
                    return ABStatus.OK;

                case ABID.CONTENTS_WKS:
                    answer = ContentsWorksheets;
                    return ABStatus.OK;

                case ABID.CONTENTS_WKS_COUNT:
                    answer = ContentsWorksheetsCount;
                    return ABStatus.OK;

                case ABID.NARRATIVE:
                    answer = Narrative;
                    return ABStatus.OK;

                case ABID.NARRATIVE_COUNT:
                    answer = NarrativeCount;
                    return ABStatus.OK;

                case ABID.OTHER1:
                    answer = Other1;
                    return ABStatus.OK;

                case ABID.OTHER_DESC1:
                    answer = OtherDescription1;
                    return ABStatus.OK;

                case ABID.OTHER2:
                    answer = Other2;
                    return ABStatus.OK;

                case ABID.OTHER_DESC2:
                    answer = OtherDescription2;
                    return ABStatus.OK;

                case ABID.PHOTO:
                    answer = Photo;
                    return ABStatus.OK;

                case ABID.PHOTO_COUNT:
                    answer = PhotoCount;
                    return ABStatus.OK;

                case ABID.PROOF_LOSS:
                    answer = ProofLoss;
                    return ABStatus.OK;

                case ABID.RC_PROOF:
                    answer = RCProof;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        #endregion

        #region IDocumentsDoc Members

        /// <summary>
        /// The flag is true when at least one building worksheet is recorded; e.g. 0 gives false,
        /// while 3 gives true and the count answer is 3.
        /// </summary>
        public bool BuildingWorksheets
        {
            get { return _documentsDoc.BuildingWorksheets > 0; }
        }
        public int BuildingWorksheetsCount
        {
            get { return _documentsDoc.BuildingWorksheets; }
        }
        public bool ContentsWorksheets
        {
            get { return _documentsDoc.ContentsWorksheets > 0; }
        }
        public int ContentsWorksheetsCount
        {
            get { return _documentsDoc.ContentsWorksheets; }
        }
        public bool Narrative
        {
            get { return _documentsDoc.Narratives > 0; }
        }
        public int NarrativeCount
        {
            get { return _documentsDoc.Narratives; }
        }
        /// <summary>
        /// Other1 and Other2 are free-text fields: the flag is true when the text is non-empty, and
        /// the description answer is the text itself.
        /// </summary>
        public bool Other1
        {
            get { return _documentsDoc.Other1.Length > 0; }
        }
        public string OtherDescription1
        {
            get
            {
                return _documentsDoc.Other1;
            }
        }
        public bool Other2
        {
            get { return _documentsDoc.Other2.Length > 0; }
        }
        public string OtherDescription2
        {
            get
            {
                return _documentsDoc.Other2;
            }
        }
        public bool Photo
        {
            get { return _documentsDoc.Photographs > 0; }
        }
        public int PhotoCount
        {
            get { return _documentsDoc.Photographs; }
        }
        /// <summary>
        /// These two are stored as booleans in the document and are passed through unchanged, with
        /// no count.
        /// </summary>
        public bool ProofLoss
        {
            get { return _documentsDoc.ProofOfLoss; }
        }
        public bool RCProof
        {
            get { return _documentsDoc.RCProof; }
        }

        #endregion
    }
}
