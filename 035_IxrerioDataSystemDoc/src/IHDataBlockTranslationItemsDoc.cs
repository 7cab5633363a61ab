/*
 * Keeps the translation entries as child elements ordered by English description. GetFirst,
 * GetNext and GetPrev read children straight into IHDataBlockTranslationItemDoc objects without
 * checking tags. AddOrUpdate walks the children with these methods, then inserts a new entry at
 * its sorted place or updates the matching one.
 */
namespace Ixrerio.Data.SystemDoc
{
    using Core.Sys;

    //=========================================
    [ClassCertified(NoMonetaryCalculations = true)]
    public class IHDataBlockTranslationItemsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHDATABLOCKTRANSLATIONITEMS");

        //==============================
        public IHDataBlockTranslationItemsDoc() { }

        public IHDataBlockTranslationItemsDoc(XMLTag tag) : base(tag) { }

        //==============================
        public IHDataBlockTranslationItemsDoc(IHDataBlockTranslationItemsDoc peer) : base(peer) { }

        public IHDataBlockTranslationItemsDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }

        public bool GetFirst(out IHDataBlockTranslationItemDoc firstDoc)
        {
            // A fresh wrapper is made for each step, and on failure the out value is null.
            var tempDoc = new IHDataBlockTranslationItemDoc();
            var goodRead = GetFirstChild(tempDoc);
            firstDoc = goodRead ? tempDoc : null;
            return goodRead;
        }

        public bool GetNext(IHDataBlockTranslationItemDoc curDoc, out IHDataBlockTranslationItemDoc nextDoc)
        {
            var tempDoc = new IHDataBlockTranslationItemDoc();
            var goodRead = GetNextChild(curDoc, tempDoc);
            nextDoc = goodRead ? tempDoc : null;
            return goodRead;
        }
        /// <summary>
        /// Replaces the caller's variable with the next entry, or with null at the end, which
        /// drives the do/while walk in AddOrUpdate.
        /// </summary>
        public bool GetNext(ref IHDataBlockTranslationItemDoc doc)
        {
            return GetNext(doc, out doc);
        }
        /// <summary>
        /// Steps backward the same way GetNext steps forward.
        /// </summary>
        public bool GetPrev(IHDataBlockTranslationItemDoc curDoc, out IHDataBlockTranslationItemDoc prevDoc)
        {
            var tempDoc = new IHDataBlockTranslationItemDoc();
            var goodRead = GetPrevChild(curDoc, tempDoc);
            prevDoc = goodRead ? tempDoc : null;
            return goodRead;
        }
        public bool GetPrev(ref IHDataBlockTranslationItemDoc doc)
        {
            return GetPrev(doc, out doc);
        }


        //==============================
        #region PROPERTIES

        //==============================
        public int Count
        {
            get
            {
                return GetChildCount();
            }
        }

        // ==================================== HELPERS ================================================
        #region ==================================== HELPERS ================================================

        protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

        #endregion

        #endregion // PROPERTIES

        #region ==================================== PUBLIC METHODS =============================

        //==============================
        public void Assign(IHDataBlockTranslationItemsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Add to our list, or update existing
        /// </summary>
        /// <param name="doc">doc to add</param>
        /// <param name="overwriteExisting">true to overwrite existing translation items</param>
        public void AddOrUpdate(IHDataBlockTranslationItemDoc doc, bool overwriteExisting)
        {
            IHDataBlockTranslationItemDoc translation;
            if (GetFirst(out translation))
            {
                do
                {
                    // Ordinal comparison keeps the order case-sensitive and culture-independent.
                    // Example: with Door and Window present, Roof compares after Door and before
                    // Window, so it is inserted ahead of Window.
                    int r = string.CompareOrdinal(translation.EnglishDescription, doc.EnglishDescription);
                    if (r == 0)
                    {
                        // An equal description never produces a second entry; without
                        // overwriteExisting the stored translations stay unchanged.
                        if (overwriteExisting)
                        {
                            translation.Translations = doc.Translations;
                        }
                        return;
                    }
                    if (r > 0)
                    {
                        AddChildBefore(translation, doc);
                        return;
                    }
                }
                while (GetNext(ref translation));
                // Every existing entry sorts before the new one, so it goes last.
                AppendChild(doc);
                return;
            }
            // There are no children yet, so the entry becomes the first.
            AppendChild(doc);
        }
        //==============================
        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        //==============================
        public void Remove(IHDataBlockTranslationItemDoc doc)
        {
            RemoveChild(doc);
        }

        #endregion // PUBLIC METHODS

        //==============================

    }
}
