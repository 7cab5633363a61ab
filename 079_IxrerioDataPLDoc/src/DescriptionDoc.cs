/*
 * Models a DESCRIPTION element holding translation entries, exposed through a list view that is
 * built lazily over this container and dropped when sub-elements are destroyed.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.PLDoc {
    /// <summary>
    /// Represents a parent type for a translation collection.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DescriptionDoc : XactDocContainer<TranslationDoc>, IDescriptionDoc, ICollectionDoc<ITranslationDoc> {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DESCRIPTION");

        XactDocList<ITranslationDoc, TranslationDoc> _translationsDoc;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DescriptionDoc() : base(TAG_NAME) {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DescriptionDoc([NotNull] DescriptionDoc peer) : base(peer) {
        }

        /// <summary>
        /// Constructor for automatically initializing.
        /// </summary>
        /// <param name="parent">Parent XDoc.</param>
        public DescriptionDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {
        }

        /// <summary>
        /// Uses the parameterless constructor, so no parent is passed to the new item.
        /// </summary>
        public ITranslationDoc CreateItem() {
            return new TranslationDoc();
        }

        public IList<ITranslationDoc> Items {
            get {
                // Created on first read and reused afterwards, so later calls return the same list
                // until DestroySubElements resets it.
                if (_translationsDoc == null) {
                    _translationsDoc = new XactDocList<ITranslationDoc, TranslationDoc>(this);
                }
                return _translationsDoc;
            }
        }

        /// <summary>
        /// Clearing the cached list makes the next Items read build a new one over this container.
        /// </summary>
        protected override void DestroySubElements() {
            _translationsDoc = null;
        }
    }
}
