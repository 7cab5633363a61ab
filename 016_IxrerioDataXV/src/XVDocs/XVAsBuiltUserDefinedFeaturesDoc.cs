/*
 * Holds a list of user-defined feature nodes as children of one element. Each lookup creates a
 * new, empty XVAsBuiltUserDefinedFeatureDoc and lets the base child lookup fill it. On success it
 * returns true; otherwise it returns false and sets the out value to null. To walk the list, call
 * GetFirst, then call GetNext with each returned doc until it returns false.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAsBuiltUserDefinedFeaturesDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_USER_DEFINED_FEATURES");

        public XVAsBuiltUserDefinedFeaturesDoc() : base(TAG_NAME)
        {

        }

        /// <summary>
        /// This constructor and the two-argument one take an explicit tag in place of TAG_NAME when
        /// building the element.
        /// </summary>
        public XVAsBuiltUserDefinedFeaturesDoc(XMLTag tag) : base(tag) { }

        public XVAsBuiltUserDefinedFeaturesDoc(XVAsBuiltUserDefinedFeaturesDoc peer) : base(peer) { }
        public XVAsBuiltUserDefinedFeaturesDoc(XactDoc parent) : base(parent, TAG_NAME) { }
        public XVAsBuiltUserDefinedFeaturesDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// Appends the given feature after any existing children.
        /// </summary>
        public void Add(XVAsBuiltUserDefinedFeatureDoc doc)
        {
            base.AppendChild(doc);
        }

        /// <summary>
        /// Returns the base child count for this node.
        /// </summary>
        public int GetCount()
        {
            return GetChildCount();
        }

        public bool GetFirst(out XVAsBuiltUserDefinedFeatureDoc doc)
        {
            XVAsBuiltUserDefinedFeatureDoc xvAsBuiltUserDefinedFeatureDoc = new XVAsBuiltUserDefinedFeatureDoc();

            if (GetFirstChild(xvAsBuiltUserDefinedFeatureDoc))
            {
                doc = xvAsBuiltUserDefinedFeatureDoc;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// There is no ref overload here, so the caller must feed each returned nextDoc back in as
        /// doc to keep walking.
        /// </summary>
        public bool GetNext(XVAsBuiltUserDefinedFeatureDoc doc, out XVAsBuiltUserDefinedFeatureDoc nextDoc)
        {
            XVAsBuiltUserDefinedFeatureDoc xvAsBuiltUserDefinedFeatureDoc = new XVAsBuiltUserDefinedFeatureDoc();

            if (GetNextChild(doc, xvAsBuiltUserDefinedFeatureDoc))
            {
                nextDoc = xvAsBuiltUserDefinedFeatureDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// n is passed unchanged to GetNthChild, so that method decides the index base and what
        /// counts as out of range.
        /// </summary>
        public bool GetNth(int n, out XVAsBuiltUserDefinedFeatureDoc doc)
        {
            XVAsBuiltUserDefinedFeatureDoc xvAsBuiltUserDefinedFeatureDoc = new XVAsBuiltUserDefinedFeatureDoc();

            if (GetNthChild(n, xvAsBuiltUserDefinedFeatureDoc))
            {
                doc = xvAsBuiltUserDefinedFeatureDoc;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Mirrors GetNext in the other direction and returns false with null before the first
        /// child.
        /// </summary>
        public bool GetPrev(XVAsBuiltUserDefinedFeatureDoc doc,out XVAsBuiltUserDefinedFeatureDoc prevDoc)
        {
            XVAsBuiltUserDefinedFeatureDoc xvAsBuiltUserDefinedFeatureDoc = new XVAsBuiltUserDefinedFeatureDoc();
            if (GetPrevChild(doc, xvAsBuiltUserDefinedFeatureDoc))
            {
                prevDoc = xvAsBuiltUserDefinedFeatureDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Passes null as the second RemoveChild argument, the same way XVAdditionsDoc.Remove does.
        /// </summary>
        public void Remove(XVAsBuiltUserDefinedFeatureDoc doc)
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Clears every child of this node through the base RemoveAllChildren.
        /// </summary>
        public void RemoveAll()
        {
            RemoveAllChildren();
        }
        protected override XMLTag EleTag => TAG_NAME;
    }
}
