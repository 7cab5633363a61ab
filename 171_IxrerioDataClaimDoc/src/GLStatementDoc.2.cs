/*
 * Wraps the STATEMENT element of a general loss report. Totals such as advances, deductible, net
 * claim and depreciation are written through setters without getters. Only UserSetValues can be
 * both read and written. Four AmountsDoc children (ACV, depreciation, limit, RCV) are created
 * lazily under this element and cached. DestroySubElements clears them, and the explicit interface
 * members return the same instances typed as IAmountsDoc.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class GLStatementDoc: XactDoc, IGLStatementDoc
    {
        /// <summary>
        /// The four uppercase names set last are child element tags passed to the AmountsDoc
        /// children; the others name attributes on this element.
        /// </summary>
        static GLStatementDoc() {
            TAG_NAME = XMLTagStrings.GetTag("STATEMENT");

            ATTR_ADV = XMLTagStrings.GetTag("advances");
            ATTR_DUE = XMLTagStrings.GetTag("due");
            ATTR_NET = XMLTagStrings.GetTag("net");
            ATTR_NRDEP = XMLTagStrings.GetTag("nonrecovDepr");
            ATTR_PAY = XMLTagStrings.GetTag("payable");
            ATTR_RDEP = XMLTagStrings.GetTag("recovDepr");
            ATTR_USER_SET = XMLTagStrings.GetTag("userSet");
            ATTR_DEDUCTIBLE = XMLTagStrings.GetTag("deduct");
            ATTR_USER_SET_EXPL = XMLTagStrings.GetTag("cpExpl");
            ATTR_ACV = XMLTagStrings.GetTag("ACV");
            ATTR_DEPRECIATION = XMLTagStrings.GetTag("DEPRECIATION");
            ATTR_LIMIT = XMLTagStrings.GetTag("LIMIT");
            ATTR_RCV = XMLTagStrings.GetTag("RCV");
        }
        

        public GLStatementDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Clears all four cached AmountsDoc children, so the next getter call builds a new one.
        /// </summary>
        protected override void DestroySubElements() {
            _acvDoc = null;
            _deprDoc = null;
            _limitDoc = null;
            _rcvDoc = null;
        }

        /// <summary>
        /// Each interface member forwards to the matching public lazy getter.
        /// </summary>
        IAmountsDoc IGLStatementDoc.ACV { get { return ACV; } }
        IAmountsDoc IGLStatementDoc.Depreciation { get { return Depreciation; } }
        IAmountsDoc IGLStatementDoc.Limit { get { return Limit; } }
        IAmountsDoc IGLStatementDoc.RCV { get { return RCV; } }

        /// <summary>
        /// The same pattern is used by Depreciation, Limit and RCV: create an AmountsDoc with its
        /// own child tag on first access, then return the cached instance.
        /// </summary>
        public AmountsDoc ACV {
            get { 
                if (_acvDoc == null) {
                    _acvDoc = new AmountsDoc(this, ATTR_ACV);
                }
                return _acvDoc;
            }
        }
        /// <summary>
        /// Advances, ClaimPayable, DueInsured, NetClaim, both depreciation setters and Deductible
        /// each write a double to one attribute and cannot be read back through this class.
        /// </summary>
        public double Advances { set { Write(ATTR_ADV, value); } }
        public double ClaimPayable { set { Write(ATTR_PAY, value); } }
        public AmountsDoc Depreciation {
            get { 
                if (_deprDoc == null) {
                    _deprDoc = new AmountsDoc(this, ATTR_DEPRECIATION);
                }
                return _deprDoc;
            }
        }
        public double DueInsured { set { Write(ATTR_DUE, value); } }
        public AmountsDoc Limit {
            get { 
                if (_limitDoc == null) {
                    _limitDoc = new AmountsDoc(this, ATTR_LIMIT);
                }
                return _limitDoc;
            }
        }
        public double NetClaim { set { Write(ATTR_NET, value); } }
        public double NonrecoverableDepreciation { set { Write(ATTR_NRDEP, value); } }
        public AmountsDoc RCV { 
            get { 
                if (_rcvDoc == null) {
                    _rcvDoc = new AmountsDoc(this, ATTR_RCV);
                }
                return _rcvDoc;
            }
        }
        public double RecoverableDepreciation { set { Write(ATTR_RDEP, value); } }
        public double Deductible { set { Write(ATTR_DEDUCTIBLE, value); } }

        /// <summary>
        /// The one total-related flag with both a getter and a setter; it stores a bool in userSet.
        /// </summary>
        public bool UserSetValues { get { return ReadBool(ATTR_USER_SET); } set { Write(ATTR_USER_SET, value); } }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
