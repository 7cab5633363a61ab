using System;

using Core.Interface;
using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ISO data storage.
    /// </summary>
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.PrevLossISODoc")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class PrevLossesISODoc : XactDoc
    {
        #region Data Members

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PREV_LOSSES_ISO");

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the object when the Doc is not a child of another Doc.
        /// </summary>
        public PrevLossesISODoc()
            : base(TAG_NAME)
        {   
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given Document.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public PrevLossesISODoc(PrevLossesISODoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructs the object when there is a parent Doc
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public PrevLossesISODoc(XactDoc parent)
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
                return TAG_NAME;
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
        /// Keyed by ClaimNumber with case ignored: a matching loss is removed and the new one is
        /// always appended at the end. Throws if ClaimNumber is null.
        /// </summary>
        public void Add(PrevLossISODoc isoDoc)
        {
            PrevLossISODoc doc = new PrevLossISODoc();
            string toFind = isoDoc.ClaimNumber.ToUpper();

            // Search for a match.
            if (GetFirstChild(doc))
            {
                do
                {
                    string current = doc.ClaimNumber.ToUpper();
                    if (current == toFind)
                    {
                        // Match, remove it.
                        RemoveChild(doc, null);
                        // Stops after the first match, so any other duplicates stay.
                        break;
                    }
                }
                while (GetNextChild(doc, doc));
            }

            // Then add.
            AppendChild(isoDoc);
        }

        // NOTE: XactDoc has a name called "Remove" and 
        // the compiler deems it proper give an warning error.
        public new void Remove(string name)
        {
            // The name argument is compared against ClaimNumber; an unknown claim number does
            // nothing.
            PrevLossISODoc doc;
            if (Get(name, out doc))
                Remove(doc);
        }

        public void Remove(PrevLossISODoc doc)
        {
            RemoveChild(doc, null);
        }

        public void RemoveAll()
        {
            // Guarding on Count skips the removal call for an empty list.
            if (Count > 0)
                RemoveAllChildren();
        }

        public bool Get(string name, out PrevLossISODoc doc)
        {
            // Compared in upper case on both sides, for example "ab12" matches "AB12".
            string toFind = name.ToUpper();

            // Search for a match.
            if (GetFirst(out doc))
            {
                do
                {
                    string current = doc.ClaimNumber.ToUpper();
                    if (current == toFind)
                    { // Match
                        return true;
                    }
                }
                while (GetNext(ref doc));
            }

            return false;
        }

        public bool GetFirst(out PrevLossISODoc doc)
        {
            // The fresh wrapper is filled by GetFirstChild and replaced with null when the list is
            // empty.
            doc = new PrevLossISODoc();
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

        public bool GetNext(PrevLossISODoc doc, out PrevLossISODoc nextDoc)
        {
            nextDoc = new PrevLossISODoc();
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
        public bool GetNext(ref PrevLossISODoc doc)
        {
            // doc is read as the current position before the out parameter overwrites it.
            return GetNext(doc, out doc);
        }

        public bool GetPrev(PrevLossISODoc doc, out PrevLossISODoc prevDoc)
        {
            prevDoc = new PrevLossISODoc();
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
        public bool GetPrev(ref PrevLossISODoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion
    }
}
