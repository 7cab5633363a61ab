/*
 * Collection of replacement items stored as children of an element whose name comes from the
 * caller or the peer, since no constructor fixes a tag. Unlike the question-section collections,
 * each lookup allocates a fresh XVReplItemDoc and fills it through the matching XactDoc child
 * call. It hands that item out through an out parameter, or gives null with false when the base
 * call finds no such child.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVReplItemsDoc : XactDoc
    {
        public XVReplItemsDoc(XMLTag tag)
            : base(tag)
        {
        }

        public XVReplItemsDoc(XVReplItemsDoc peer)
            : base(peer)
        {
        }

        public XVReplItemsDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        public void Add(XVReplItemDoc doc)
        {
            base.AppendChild(doc);
        }

        public int GetCount()
        {
            return (GetChildCount());
        }

        /// <summary>
        /// A loop is GetFirst(out d) followed by repeated GetNext(d, out d). The object passed in
        /// as doc is never the one being filled, so earlier results are not overwritten by these
        /// calls.
        /// </summary>
        public bool GetFirst(out XVReplItemDoc doc)
        {
            var newDoc = new XVReplItemDoc();
            if (GetFirstChild(newDoc))
            {
                doc = newDoc;
                return (true);
            }
            doc = null;
            return (false);
        }

        public bool GetNext(XVReplItemDoc doc, out XVReplItemDoc nextDoc)
        {
            var newDoc = new XVReplItemDoc();
            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return (true);
            }
            nextDoc = null;
            return (false);
        }

        /// <summary>
        /// n goes straight to GetNthChild without a range check here; when that call reports no
        /// child, doc is null.
        /// </summary>
        public bool GetNth(int n, out XVReplItemDoc doc)
        {
            var newDoc = new XVReplItemDoc();
            if (GetNthChild(n, newDoc))
            {
                doc = newDoc;
                return (true);
            }
            doc = null;
            return (false);
        }

        public bool GetPrev(XVReplItemDoc doc, out XVReplItemDoc prevDoc)
        {
            var newDoc = new XVReplItemDoc();
            if (GetPrevChild(doc, newDoc))
            {
                prevDoc = newDoc;
                return (true);
            }
            prevDoc = null;
            return (false);
        }

        public void Remove(XVReplItemDoc doc)
        {
            RemoveChild(doc);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }
    }
}
