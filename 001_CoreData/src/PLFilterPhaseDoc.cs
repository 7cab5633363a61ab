using System.Collections;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data;

namespace Core.Data
{
    //Overwrite the Default Doc Item
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class PLFilterPhaseDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PLFilterItemDoc>
    {
        #region Variables/Constants
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.PHASE);
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag(CxML.id);
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag(CxML.desc);
        private static readonly XMLTag ATTR_SHOW_NONE = XMLTagStrings.GetTag(CxML.showNone);
        #endregion

        public PLFilterPhaseDoc()
            : base(TAG_ID)
        { }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return PLFilterPhaseDoc.TAG_ID;
            }
        }

        /// <summary>
        /// This function adds the given PLFilterItemDoc to the childrens list doc
        /// </summary>
        /// <param name="phaseDoc"></param>
        public void Add(PLFilterItemDoc phaseDoc)
        {
            // Appends at the end without checking for duplicates; callers check with Get first.
            AppendChild(phaseDoc);
        }

        /// <summary>
        /// This function retrieves a doc with the given ID
        /// </summary>
        /// <param name="id">The ID of the doc to retrieve</param>
        /// <param name="doc">The return doc by reference within ID is given ID</param>
        /// <returns>True, if the child doc is found with the given ID</returns>
        public bool Get(string id, out PLFilterItemDoc doc)
        {
            // The out doc is always a new wrapper even on a miss, so use the return value, not
            // null, to tell whether the item was found.
            doc = new PLFilterItemDoc();
            return GetDocFromID(id, doc);
        }

        /// <summary>
        /// This function gets the first child of this doc type under the current doc.
        /// </summary>
        /// <param name="doc">The first child doc filled in if it exists</param>
        /// <returns>True if the first child doc of the appropriate type exists</returns>
        public bool GetFirst(out PLFilterItemDoc doc)
        {
            PLFilterItemDoc result = new PLFilterItemDoc();

            if (GetFirstChild(result))
            {
                doc = result;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// This function gets the next child of the given child for this doc 
        /// under the parental doc.
        /// </summary>
        /// <param name="doc">The initial doc used to discover the next doc doc</param>
        /// <param name="nextDoc">The derived doc off of doc</param>
        /// <returns>True if the next doc of the same type exists</returns>
        public bool GetNext(PLFilterItemDoc doc, out PLFilterItemDoc nextDoc)
        {
            PLFilterItemDoc result = new PLFilterItemDoc();

            if (GetNextChild(doc, result))
            {
                nextDoc = result;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// This function reuses the derived doc to allow for faster enumeration of child docs
        /// This function will overwrite the given reused doc to create the next doc of child doc type.
        /// If the reused doc is the last then the function will return false and the reused doc will
        /// be invalid. If False is not returned then the reused doc will contain the next child doc.
        /// </summary>
        /// <param name="doc">The reused doc.</param>
        /// <returns>True if the next derived doc has a value; if false the reused doc is invalid/empty and the enumeration is completed</returns>
        public bool GetNext(ref PLFilterItemDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// This function produces an IEnumerator of the PLFilterItemDoc for the query 
        /// standard
        /// </summary>
        /// <returns>IEnumerator of the PLFilterItemDoc</returns>
        public IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PLFilterItemDoc>(this);
        }
    }
}
