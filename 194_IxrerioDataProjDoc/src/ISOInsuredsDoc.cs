using System;

using Core.Interface;
using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ISO data storage.
    /// </summary>
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.ISOInsuredDoc")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ISOInsuredsDoc : XactDoc
    {
        #region Data Members

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSUREDS");

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the object when the Doc is not a child of another Doc.
        /// </summary>
        public ISOInsuredsDoc() 
            : base(TAG_NAME)
        {   
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given Document.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public ISOInsuredsDoc(ISOInsuredsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructs the object when there is a parent Doc
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public ISOInsuredsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {  
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// XML tag of this object to be used when saving to an XML file.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return ISOInsuredsDoc.TAG_NAME;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of objects.
        /// </summary>
        public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return GetChildCount();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keyed by Name with case ignored: an existing insured with the same upper-cased name is
        /// removed, and the new one always goes at the end.
        /// </summary>
        public void Add(ISOInsuredDoc insuredDoc)
        {
            ISOInsuredDoc doc = new ISOInsuredDoc();
            // Throws if the incoming insured has a null Name, because ToUpper is called on it.
            string toFind = insuredDoc.Name.ToUpper();

            // Search for a match.
            if (GetFirstChild(doc))
            {
                do
                {
                    string current = doc.Name.ToUpper();
                    if (current == toFind)
                    {
                        // Match, remove it.
                        RemoveChild(doc, null);
                        // Only the first match is removed, so earlier duplicates that did not come
                        // in through Add can remain.
                        break;
                    }
                }
                while (GetNextChild(doc, doc));
            }

            // Then add.
            AppendChild(insuredDoc);
        }

        // NOTE: XactDoc has a name called "Remove" and 
        // the compiler deems it proper give an warning error.
        public new void Remove(string name)
        {
            ISOInsuredDoc doc;
            // Unknown names are ignored without error.
            if (Get(name, out doc))
                Remove(doc);
        }

        public void Remove(ISOInsuredDoc doc)
        {
            RemoveChild(doc, null);
        }

        public void RemoveAll()
        {
            // The Count check skips the removal call when the list is already empty.
            if (Count > 0)
                RemoveAllChildren();
        }

        /// <summary>
        /// Case-insensitive lookup by Name; returns the first match, with doc set to null when
        /// nothing matches.
        /// </summary>
        public bool Get(string name, out ISOInsuredDoc doc)
        {
            string toFind = name.ToUpper();

            // Search for a match.
            if (GetFirst(out doc))
            {
                do
                {
                    string current = doc.Name.ToUpper();
                    if (current == toFind)
                    { // Match
                        return true;
                    }
                }
                while (GetNext(ref doc));
            }

            return false;
        }

        public bool GetFirst(out ISOInsuredDoc doc)
        {
            // A fresh wrapper is filled in by GetFirstChild; on failure it is discarded so callers
            // see null.
            doc = new ISOInsuredDoc();
            if (GetFirstChild(doc))
            {   // Found, do nothing.
                return true;
            }
            else
            {   // Not Found
                doc = null;
                return false;
            }
        }
        public bool GetNext(ISOInsuredDoc doc, out ISOInsuredDoc nextDoc)
        {
            nextDoc = new ISOInsuredDoc();
            if (GetNextChild(doc, nextDoc))
            {   // Found, do nothing.
                return true;
            }
            else
            {   // Not Found
                nextDoc = null;
                return false;
            }
        }
        /// <summary>
        /// Move to the next object in the collection
        /// </summary>
        /// <param name="doc">
        /// When called, the current object working with
        /// When returned, the next object in the collection
        /// </param>
        /// <returns>true - success, false - no more objects</returns>
        public bool GetNext(ref ISOInsuredDoc doc)
        {
            // Passing doc both in and out works because the by-value argument is read before the
            // out parameter is assigned.
            return GetNext(doc, out doc);
        }

        public bool GetPrev(ISOInsuredDoc doc, out ISOInsuredDoc prevDoc)
        {
            prevDoc = new ISOInsuredDoc();
            if (GetPrevChild(doc, prevDoc))
            {   // Found, do nothing.
                return true;
            }
            else
            {   // Not Found
                prevDoc = null;
                return false;
            }
        }
        /// <summary>
        /// Move to the previous object in the collection
        /// </summary>
        /// <param name="doc">
        /// When called, the current object working with
        /// When returned, the previous object in the collection
        /// </param>
        /// <returns>true - success, false - no more objects</returns>
        public bool GetPrev(ref ISOInsuredDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion
    }
}
