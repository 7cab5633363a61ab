using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Represens an array of SVMItemDoc Objects
    /// </summary>
    public class SVMItemsDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Items");

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SVMItemsDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMItemsDoc(SVMItemsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMItemsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Property for the element tag name
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// ASSIGN - Assigns another item collection to this document.
        /// </summary>
        /// <param name="peer">the SVMItemsDoc to be assigned</param>
        public void Assign(SVMItemsDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }

        /// <summary>
        /// Adds a new item to the collection
        /// </summary>
        /// <param name="item">The doc to add</param>
        public void Add(SVMItemDoc item)
        {
            // Appends at the end, so items keep the order in which they were added.
            AppendChild(item);
        }

        /// <summary>
        /// Removes a specific item from the collection
        /// </summary>
        /// <param name="doc">The item to remove</param>
        public void Remove(SVMItemDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Retrieves the Nth element in the collection
        /// </summary>
        /// <param name="n">The index</param>
        /// <param name="doc">Should receive the item</param>
        /// <returns>TRUE if there is an Nth item, FALSE otherwise</returns>
        public bool GetNth(int n, SVMItemDoc doc)
        {
            // The caller supplies the receiving doc; the return value says whether index n
            // existed.
            return GetNthChild(n, doc);
        }

        /// <summary>
        /// Retrieves the first element in the collection
        /// </summary>
        /// <param name="doc">The receiving first document</param>
        /// <returns>TRUE if there is an element, FALSE otherwise</returns>
        public bool GetFirst(out SVMItemDoc doc)
        {
            // A fresh receiver is created on every call, so each returned doc is a separate
            // object.
            SVMItemDoc temp = new SVMItemDoc();
            if (GetFirstChild(temp))
            {
                doc = temp;
                return true;
            }
            // On an empty collection doc is null and the result is false, so check the result
            // before using doc.
            doc = null;
            return false;
        }

        /// <summary>
        /// Retrieves the next item in the collection
        /// </summary>
        /// <param name="doc">The item to increment</param>
        /// <param name="nextDoc">The receiving doc object</param>
        /// <returns>TRUE if there is a next object, FALSE otherwise</returns>
        public bool GetNext(SVMItemDoc doc, out SVMItemDoc nextDoc)
        {
            // A new receiver keeps the passed-in doc untouched, so it can still be used after the
            // call.
            SVMItemDoc temp = new SVMItemDoc();
            if (GetNextChild(doc, temp))
            {
                nextDoc = temp;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Moves the cursor in place; at the end doc becomes null, so a loop on the result stops
        /// without touching it further.
        /// </summary>
        public bool GetNext(ref SVMItemDoc doc)
        {
            // doc is read as input before the out write replaces it, so one variable can serve as
            // both cursor and result.
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Retrieves the previous item in the collection
        /// </summary>
        /// <param name="doc">The item to increment</param>
        /// <param name="prevDoc">The receiving doc object</param>
        /// <returns>TRUE if there is a previous object, FALSE otherwise</returns>
        public bool GetPrev(SVMItemDoc doc, out SVMItemDoc prevDoc)
        {
            SVMItemDoc temp = new SVMItemDoc();
            if (GetPrevChild(doc, temp))
            {
                prevDoc = temp;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Steps back in place; before the first entry doc becomes null and the result is false.
        /// </summary>
        public bool GetPrev(ref SVMItemDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Provides the number of item records in the collection
        /// </summary>
        public int Count
        {
            get
            {
                // Counted from the child elements on each read, so it reflects adds and removes at
                // once.
                return GetChildCount();
            }
        }
        #endregion
        }
}
