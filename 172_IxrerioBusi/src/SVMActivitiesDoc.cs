using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Represens an array of SVMActivityDoc Objects
    /// </summary>
    public class SVMActivitiesDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Activities");

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SVMActivitiesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMActivitiesDoc(SVMActivitiesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMActivitiesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Property for the element tag name
        /// </summary>
        protected override XMLTag EleTag
        {
            // Every activity collection is written as an Activities element.
            get { return TAG_NAME; }
        }

        /// <summary>
        /// ASSIGN - Assigns another activity collection to this document.
        /// </summary>
        /// <param name="peer">the SVMActivitiesDoc to be assigned</param>
        public void Assign(SVMActivitiesDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }

        /// <summary>
        /// Adds a new item to the collection
        /// </summary>
        /// <param name="item">The doc to add</param>
        public void Add(SVMActivityDoc item)
        {
            // Appends at the end, so activities keep the order in which they were added.
            AppendChild(item);
        }

        /// <summary>
        /// Removes a specific item from the collection
        /// </summary>
        /// <param name="doc">The item to remove</param>
        public void Remove(SVMActivityDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Retrieves the Nth element in the collection
        /// </summary>
        /// <param name="n">The index</param>
        /// <param name="doc">Should receive the item</param>
        /// <returns>TRUE if there is an Nth item, FALSE otherwise</returns>
        public bool GetNth(int n, SVMActivityDoc doc)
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
        public bool GetFirst(out SVMActivityDoc doc)
        {
            // A fresh receiver is created on every call, so each returned activity is a separate
            // object.
            SVMActivityDoc temp = new SVMActivityDoc();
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
        public bool GetNext(SVMActivityDoc doc, out SVMActivityDoc nextDoc)
        {
            // A new receiver leaves the passed-in doc unchanged.
            SVMActivityDoc temp = new SVMActivityDoc();
            if (GetNextChild(doc, temp))
            {
                nextDoc = temp;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Moves the cursor in place; past the last entry doc becomes null and the result is false.
        /// </summary>
        public bool GetNext(ref SVMActivityDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Retrieves the previous item in the collection
        /// </summary>
        /// <param name="doc">The item to increment</param>
        /// <param name="prevDoc">The receiving doc object</param>
        /// <returns>TRUE if there is a previous object, FALSE otherwise</returns>
        public bool GetPrev(SVMActivityDoc doc, out SVMActivityDoc prevDoc)
        {
            SVMActivityDoc temp = new SVMActivityDoc();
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
        public bool GetPrev(ref SVMActivityDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion

        #region Properties
        /// <summary>
        /// The number of activity records in the collection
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
