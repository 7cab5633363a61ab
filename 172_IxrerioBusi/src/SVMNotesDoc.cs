using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Represens an array of SVMNoteDoc Objects
    /// </summary>
    public class SVMNotesDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Notes");

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SVMNotesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMNotesDoc(SVMNotesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMNotesDoc(XactDoc parent)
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
        /// Adds a new item to the collection
        /// </summary>
        /// <param name="item">The doc to add</param>
        public void Add(SVMNoteDoc item)
        {
            // Appends at the end; note order matters because a note can be marked attached to the
            // one before it.
            AppendChild(item);
        }

        /// <summary>
        /// Removes a specific item from the collection
        /// </summary>
        /// <param name="doc">The item to remove</param>
        public void Remove(SVMNoteDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Retrieves the Nth element in the collection
        /// </summary>
        /// <param name="n">The index</param>
        /// <param name="doc">Should receive the item</param>
        /// <returns>TRUE if there is an Nth item, FALSE otherwise</returns>
        public bool GetNth(int n, SVMNoteDoc doc)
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
        public bool GetFirst(out SVMNoteDoc doc)
        {
            // A fresh receiver is created on every call, so each returned note is a separate
            // object.
            SVMNoteDoc temp = new SVMNoteDoc();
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
        public bool GetNext(SVMNoteDoc doc, out SVMNoteDoc nextDoc)
        {
            SVMNoteDoc temp = new SVMNoteDoc();
            if (GetNextChild(doc, temp))
            {
                nextDoc = temp;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Moves the cursor in place; past the last note doc becomes null and the result is false.
        /// </summary>
        public bool GetNext(ref SVMNoteDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Retrieves the previous item in the collection
        /// </summary>
        /// <param name="doc">The item to increment</param>
        /// <param name="prevDoc">The receiving doc object</param>
        /// <returns>TRUE if there is a previous object, FALSE otherwise</returns>
        public bool GetPrev(SVMNoteDoc doc, out SVMNoteDoc prevDoc)
        {
            SVMNoteDoc temp = new SVMNoteDoc();
            if (GetPrevChild(doc, temp))
            {
                prevDoc = temp;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Steps back in place; before the first note doc becomes null and the result is false.
        /// </summary>
        public bool GetPrev(ref SVMNoteDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Provides the number of note records in the collection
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
