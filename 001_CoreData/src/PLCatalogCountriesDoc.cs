using System.Collections;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// This class is a doc wrapper for the countries doc of the PL_CATALOG
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class PLCatalogCountriesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PLCatalogCountryDoc>
    {
        /// <summary>
        /// This tag describes this doc
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.COUNTRIES);

        /// <summary>
        /// Creates a new PLCatalogCountriesDoc
        /// </summary>
        public PLCatalogCountriesDoc(XactDoc parent) : base(parent, TAG_ID) { }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag 
        {
            // Wraps the countries element; the tag must match CxML.COUNTRIES for child lookup to
            // find it.
            get { return PLCatalogCountriesDoc.TAG_ID; }
        }

        /// <summary>
        /// This function gets the first child of this doc type under the current doc.
        /// </summary>
        /// <param name="doc">The first child doc filled in if it exists</param>
        /// <returns>True if the first child doc of the appropriate type exists</returns>
        public bool GetFirst(out PLCatalogCountryDoc doc) 
        {
            // A new wrapper is created on each call, so the doc returned is not shared with
            // earlier results.
            PLCatalogCountryDoc result = new PLCatalogCountryDoc();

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
        public bool GetNext(PLCatalogCountryDoc doc, out PLCatalogCountryDoc nextDoc) 
        {
            PLCatalogCountryDoc result = new PLCatalogCountryDoc();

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
        public bool GetNext(ref PLCatalogCountryDoc doc) 
        {
            // The same variable is passed in and out. At the end of the list it becomes null,
            // which ends a loop written around this method.
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// This function produces an IEnumerator of the PLCatalogCountryDocs for the LinqToXact query 
        /// standard
        /// </summary>
        /// <returns>IEnumerator of the PLCatalogCountryDocs</returns>
        public IEnumerator GetEnumerator() 
        {
            // Enumerates by repeatedly calling GetFirst and GetNext, so the order is the document
            // order of the children.
            return new XactDocGetFirstNextEnumerator<PLCatalogCountryDoc>(this);
        }
    }
}
