/*
 * Holds a list of addition nodes as children of one element. Each lookup (Get, GetFirst, GetNext,
 * GetPrev) creates a new, empty XVAdditionDoc and lets the base child lookup fill it from the
 * matching child. On success the lookup returns true with that wrapper; when no such child exists
 * it returns false and sets the out value to null. TotalSF uses the GetFirst/GetNext walk to add
 * up the SF of every addition.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAdditionsDoc : XactDoc {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ADDITIONS");
        public XVAdditionsDoc() : base(TAG_NAME) {
        }
        public XVAdditionsDoc(XVAdditionsDoc peer) : base(peer) {
        }
        public XVAdditionsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag => TAG_NAME;

        public void Assign(XVAdditionsDoc peer) {
            base.Assign(peer);
        }
        /// <summary>
        /// The caller builds and fills the addition; it is placed after any existing children.
        /// </summary>
        public void Add(XVAdditionDoc xvAdditionDoc) {
            AppendChild(xvAdditionDoc);
        }
        public void Remove(XVAdditionDoc doc) {
            RemoveChild(doc, null);
        }
        public void RemoveAllChildren() {
            base.RemoveAllChildren();
        }
        /// <summary>
        /// n is handed unchanged to GetNthChild, so that method's indexing and range checks decide
        /// which child is returned or whether the lookup fails.
        /// </summary>
        public bool Get(int n,out XVAdditionDoc doc) {
            // A new wrapper is made on every call, so two calls for the same child return
            // different objects.
            XVAdditionDoc xvAdditionDoc = new XVAdditionDoc();
            if(GetNthChild(n,xvAdditionDoc)) {
                doc = xvAdditionDoc;
                return true;
            }
            doc = null;
            return false;
        }
        public bool GetFirst(out XVAdditionDoc doc) {
            XVAdditionDoc xvAdditionDoc = new XVAdditionDoc();
            if(GetFirstChild(xvAdditionDoc)) {
                doc = xvAdditionDoc;
                return true;
            }
            doc = null;
            return false;
        }
        public bool GetNext(XVAdditionDoc doc,out XVAdditionDoc nextDoc) {
            XVAdditionDoc xvAdditionDoc = new XVAdditionDoc();
            if(GetNextChild(doc,xvAdditionDoc)) {
                nextDoc = xvAdditionDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }
        /// <summary>
        /// Advances in place. The first argument is a copy of the current reference, so the lookup
        /// still sees the current child before doc is overwritten with the next one, or with null
        /// after the last.
        /// </summary>
        public bool GetNext(ref XVAdditionDoc doc) => GetNext(doc,out doc);
        public bool GetPrev(XVAdditionDoc doc,out XVAdditionDoc prevDoc) {
            XVAdditionDoc xvAdditionDoc = new XVAdditionDoc();
            if(GetPrevChild(doc,xvAdditionDoc)) {
                prevDoc = xvAdditionDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }
        public bool GetPrev(ref XVAdditionDoc doc) => GetPrev(doc,out doc);
        /// <summary>
        /// Starts at 0 and stays 0 when there are no children. For example, additions with SF 3 and
        /// 5 give 8.
        /// </summary>
        public int TotalSF {
            get {
                XVAdditionDoc xvAdditionDoc;
                var n = 0;
                if(GetFirst(out xvAdditionDoc)) {
                    do {
                        // checked makes a sum past int.MaxValue throw OverflowException instead of
                        // wrapping to a negative total.
                        n = checked(n + xvAdditionDoc.SF);
                    } while(GetNext(ref xvAdditionDoc));
                }

                return n;
            }
        }
        /// <summary>
        /// Returns the base child count for this node.
        /// </summary>
        public int Count => base.GetChildCount();
    }
}
