using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Represens an array of SVMTagDoc Objects
    /// </summary>
    public class SVMTagsDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Tags");

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SVMTagsDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMTagsDoc(SVMTagsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMTagsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Property for the element tag name
        /// </summary>
        protected override XMLTag EleTag
        {
            // Every tag collection is written as a Tags element.
            get { return TAG_NAME; }
        }

        /// <summary>
        /// ASSIGN - Assigns another tag collection to this document.
        /// </summary>
        /// <param name="peer">the SVMTagsDoc to be assigned</param>
        public void Assign(SVMTagsDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }

        /// <summary>
        /// Adds a new item to the collection
        /// </summary>
        /// <param name="item">The doc to add</param>
        public void Add(SVMTagDoc item)
        {
            // Appends at the end, so tags keep the order in which they were added.
            AppendChild(item);
        }

        /// <summary>
        /// Removes a specific item from the collection
        /// </summary>
        /// <param name="doc">The item to remove</param>
        public void Remove(SVMTagDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Retrieves the Nth element in the collection
        /// </summary>
        /// <param name="n">The index</param>
        /// <param name="doc">Should receive the item</param>
        /// <returns>TRUE if there is an Nth item, FALSE otherwise</returns>
        public bool GetNth(int n, SVMTagDoc doc)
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
        public bool GetFirst(out SVMTagDoc doc)
        {
            // A fresh receiver is created on every call, so each returned tag is a separate
            // object.
            SVMTagDoc temp = new SVMTagDoc();
            if (GetFirstChild(temp))
            {
                doc = temp;
                return true;
            }
            // On an empty collection doc is null and the result is false.
            doc = null;
            return false;
        }

        /// <summary>
        /// Retrieves the next item in the collection
        /// </summary>
        /// <param name="doc">The item to increment</param>
        /// <param name="nextDoc">The receiving doc object</param>
        /// <returns>TRUE if there is a next object, FALSE otherwise</returns>
        public bool GetNext(SVMTagDoc doc, out SVMTagDoc nextDoc)
        {
            SVMTagDoc temp = new SVMTagDoc();
            if (GetNextChild(doc, temp))
            {
                nextDoc = temp;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Moves the cursor in place; past the last tag doc becomes null and the result is false.
        /// </summary>
        public bool GetNext(ref SVMTagDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Retrieves the previous item in the collection
        /// </summary>
        /// <param name="doc">The item to increment</param>
        /// <param name="prevDoc">The receiving doc object</param>
        /// <returns>TRUE if there is a previous object, FALSE otherwise</returns>
        public bool GetPrev(SVMTagDoc doc, out SVMTagDoc prevDoc)
        {
            SVMTagDoc temp = new SVMTagDoc();
            if (GetPrevChild(doc, temp))
            {
                prevDoc = temp;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Steps back in place; before the first tag doc becomes null and the result is false.
        /// </summary>
        public bool GetPrev(ref SVMTagDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Provides the number of tag records in the collection
        /// </summary>
        public int Count
        {
            get
            {
                // Counted from the child elements on each read.
                return GetChildCount();
            }
        }
        #endregion
        }
}
