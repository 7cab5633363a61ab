/*
 * Models the GENERAL_LOSS report element. Its recommendation, statement and new enclosures
 * sections are child documents that are created on first access and cached. DestroySubElements
 * clears all of these cached fields, including several that have no getter here. The explicit
 * interface members expose the same cached children typed as interfaces. Whether the report was
 * updated can only be written.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class GeneralLossRptDoc: XactDoc, IGeneralLossRptDoc
    {
        static GeneralLossRptDoc() {
            TAG_NAME = XMLTagStrings.GetTag("GENERAL_LOSS");
            ATTR_UPDATED = XMLTagStrings.GetTag("RptUpdated");
        }

        public GeneralLossRptDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Nulls every cached child and enclosure wrapper, so each getter creates a new one when
        /// next called.
        /// </summary>
        protected override void DestroySubElements() {
            _adminDoc = null;
            _coverageDoc = null;
            _enclosuresDoc = null;
            _notesDoc = null;
            _recommendDoc = null;
            _statementDoc = null;

            _newEnclosures = null;
            _oldEnclosures = null;
        }

        IGLRecommendDoc IGeneralLossRptDoc.Recommend { get { return Recommend; } }
        IGLStatementDoc IGeneralLossRptDoc.Statement { get { return Statement; } }
        /// <summary>
        /// Interface access to NewEnclosures returns the same cached GREnclosuresDoc as the public
        /// property.
        /// </summary>
        IGREnclosuresDoc IGeneralLossRptDoc.NewEnclosures { get { return NewEnclosures; } } 

        public GLRecommendDoc Recommend {
            get {
                if (_recommendDoc == null) {
                    _recommendDoc = new GLRecommendDoc(this);
                }
                return _recommendDoc;
            }
        }

        public GLStatementDoc Statement {
            get {
                if (_statementDoc == null) {
                    _statementDoc = new GLStatementDoc(this);
                }
                return _statementDoc;
            }
        }

        public GREnclosuresDoc NewEnclosures {
            get {
                if (_newEnclosures == null) {
                    _newEnclosures = new GREnclosuresDoc(this);
                }
                return _newEnclosures;
            }
        }

        /// <summary>
        /// Write-only: stores the flag in the RptUpdated attribute.
        /// </summary>
        public bool ReportUpdated { set { Write(ATTR_UPDATED, value); } }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
