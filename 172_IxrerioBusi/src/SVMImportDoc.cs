/*
 * Exposes an import document's items, notes and activities as three child collections, each built
 * on first read with this document as its parent and cached in a field. Setters copy content into
 * that cached child through Assign rather than replacing it. DestroySubElements clears all three
 * caches, so the next read builds fresh wrappers.
 */
using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// The SVM Import Document
    /// </summary>
    public class SVMImportDoc : Core.Sys.XactDoc
    {
        // Sub Resource Collections
        private SVMItemsDoc _itemsDoc;
        private SVMNotesDoc _notesDoc;
        private SVMActivitiesDoc _activitiesDoc;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SVMImportDoc() : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">A peer object</param>
        public SVMImportDoc(PhaseLevDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Destroys the sub-element objects
        /// </summary>
        protected override void DestroySubElements()
        {
            // Clearing the cached wrappers makes the next read of SVMItems, SVMNotes or
            // SVMActivities construct a new one from this document.
            _itemsDoc = null;
            _notesDoc = null;
            _activitiesDoc = null;
        }

        #endregion

        #region Property

        /// <summary>
        /// Property for the ItemsDoc
        /// </summary>
        public SVMItemsDoc SVMItems
        {
            get
            {
                // Built only on first read; later reads return the same wrapper until
                // DestroySubElements clears it.
                if (_itemsDoc == null)
                {
                    _itemsDoc = new SVMItemsDoc(this);
                }
                return _itemsDoc;
            }
            set
            {
                // Reading through the getter ensures the child exists before value's content is
                // copied into it; the field keeps its own object instead of value's reference.
                SVMItems.Assign(value);
            }
        }

        /// <summary>
        /// Property for the SVMNotesDoc
        /// </summary>
        public SVMNotesDoc SVMNotes
        {
            get
            {
                if (_notesDoc == null)
                {
                    _notesDoc = new SVMNotesDoc(this);
                }
                return _notesDoc;
            }
            set
            {
                // Same copy-in pattern as SVMItems.
                SVMNotes.Assign(value);
            }
        }

        /// <summary>
        /// Property for the SVMActivitiesDoc
        /// </summary>
        public SVMActivitiesDoc SVMActivities
        {
            get
            {
                if (_activitiesDoc == null)
                {
                    _activitiesDoc = new SVMActivitiesDoc(this);
                }
                return _activitiesDoc;
            }
            set
            {
                // Same copy-in pattern as SVMItems.
                SVMActivities.Assign(value);
            }
        }
        #endregion
    }


}
