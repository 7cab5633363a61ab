using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents the Fireplaces collection doc
    /// </summary>
    [ClassCertified(
        NoMonetaryCalculations = true)]
    public class XVFireplacesDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<XVFireplaceDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FIREPLACES");

        /// <summary>
        /// Creates fireplace doc
        /// </summary>
        public XVFireplacesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor - copy peer
        /// </summary>
        public XVFireplacesDoc(XVFireplacesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public XVFireplacesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// A virtual function to return tag name of the object's
        /// element. This value must match the xml spec docs.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Assign internal data from peer
        /// </summary>
        public void Assign(XVFireplacesDoc peer)
        {
            base.Assign(peer);
        }



        /// <summary>
        /// Add a fireplace doc
        /// </summary>
        /// <param name="fireplaceDoc">doc to add</param>
        public void Add(XVFireplaceDoc fireplaceDoc)
        {
            // tmpDoc is a cursor that gets rebound to each existing child in turn.
            XVFireplaceDoc tmpDoc = new XVFireplaceDoc();
            int index = fireplaceDoc.FireplaceIndex;
            // An empty collection or a largest index goes to the end, which keeps the children
            // sorted.
            if (GetFirstChild(tmpDoc))
            {
                do
                {
                    int tmpIndex = tmpDoc.FireplaceIndex;
                    if (tmpIndex == index)
                    {
                        // A doc with the same index replaces the old one. It is inserted first so
                        // it takes the old one's position, and then the old one is removed.
                        AddChildBefore(tmpDoc, fireplaceDoc);
                        RemoveChild(tmpDoc, null);
                        return;
                    }

                    // This is the first larger index, so inserting before it keeps the ascending
                    // order.
                    if (tmpIndex > index)
                    {
                        AddChildBefore(tmpDoc, fireplaceDoc);
                        return;
                    }
                } while (GetNextChild(tmpDoc, tmpDoc));
            }

            AppendChild(fireplaceDoc);
        }


        /// <summary>
        /// Removes a fireplace by index
        /// </summary>
        public void Remove(int fireplaceIndex)
        {
            XVFireplaceDoc fireplaceDoc;
            // Does nothing when no fireplace has this index.
            if (GetByFireplaceIndex(fireplaceIndex, out fireplaceDoc))
            {
                Remove(fireplaceDoc);
            }
        }


        /// <summary>
        /// Removes a fireplace doc 
        /// </summary>
        /// <param name="doc">remove doc</param>
        public void Remove(XVFireplaceDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Get a fireplace doc by index
        /// </summary>
        /// <param name="fireplaceIndex">find index</param>
        /// <param name="doc">recieved doc</param>
        public bool GetByFireplaceIndex(int fireplaceIndex, out XVFireplaceDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    int tmpIndex = doc.FireplaceIndex;
                    if (tmpIndex == fireplaceIndex)
                    {
                        return true;
                    }

                    // The search stops early because the children are sorted. This depends on Add
                    // having been the only way children were inserted.
                    if (tmpIndex > fireplaceIndex)
                    {
                        // The cursor is reset before the false return, so callers must not read
                        // doc after a false result.
                        doc.ResetDoc();
                        return false;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        }

        /// <summary>
        /// Get a fireplace doc by index
        /// </summary>
        /// <param name="n">find index</param>
        /// <param name="doc">recieved doc</param>
        public bool GetByNth(int n, ref XVFireplaceDoc doc)
        {
            // n is a position in the collection, not a FireplaceIndex.
            return GetNthChild(n, doc);
        }

        /// <summary>
        /// Attempts to get the first fireplace doc
        /// </summary>
        public bool GetFirst(out XVFireplaceDoc doc)
        {
            XVFireplaceDoc tmpDoc = new XVFireplaceDoc();
            if (GetFirstChild(tmpDoc))
            {
                doc = tmpDoc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Attempts to get the next fireplace doc
        /// </summary>
        public bool GetNext(XVFireplaceDoc doc, out XVFireplaceDoc nextDoc)
        {
            XVFireplaceDoc tmpDoc = new XVFireplaceDoc();
            if (GetNextChild(doc, tmpDoc))
            {
                nextDoc = tmpDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Attempts to get the next fireplace doc
        /// </summary>
        public bool GetNext(ref XVFireplaceDoc doc)
        {
            // Moves the caller's reference forward. On failure it becomes null.
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Attempts to get the prev fireplace doc
        /// </summary>
        public bool GetPrev(XVFireplaceDoc doc, out XVFireplaceDoc prevDoc)
        {
            XVFireplaceDoc tmpDoc = new XVFireplaceDoc();
            if (GetPrevChild(doc, tmpDoc))
            {
                prevDoc = tmpDoc;
                return true;
            }

            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Attempts to get the prev fireplace doc
        /// </summary>
        public bool GetPrev(ref XVFireplaceDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        /// <summary>
        /// Returns count of current fireplaces
        /// </summary>
        public int Count
        {
            get { return GetChildCount(); }
        }

        /// <summary>
        /// Returns enumerator for the doc
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<XVFireplaceDoc>(this);
        }

        /// <summary>
        /// Index operator accessor
        /// </summary>
        /// <param name="n">index</param>
        public XVFireplaceDoc this[int n]
        {
            get
            {
                // Returns null when n is out of range rather than throwing.
                XVFireplaceDoc doc = new XVFireplaceDoc();
                if (GetNthChild(n, doc))
                {
                    return doc;
                }
                return null;
            }
        }
    }
}
