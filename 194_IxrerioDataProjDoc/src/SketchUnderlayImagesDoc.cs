/*
 * Holds a sketch's underlay images as children of one element and walks them in document order
 * with first, next and previous calls. Each of those calls fills a fresh SketchUnderlayImageDoc
 * wrapper from the base child helpers. Lookup, removal and relative insertion by ID all go through
 * GetFromID, a linear scan comparing UnderlayID. NextAvailID gives one more than the largest ID
 * present, and Items, the enumerator and the indexer offer other views over the same children.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Sketch;
using static Core.Sys.XactDocs.XactDoc;

namespace Ixrerio.Data.ProjDoc {
    public class SketchUnderlayImagesDoc : XactDoc, VelroFenDocGetFirst<SketchUnderlayImageDoc>, IEnumerable, ISketchUnderlayImagesDoc, ICollectionDoc<ISketchUnderlayImageDoc> {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_UNDERLAY_IMAGES" );

        public SketchUnderlayImagesDoc() : base( TAG_NAME ) { }
        public SketchUnderlayImagesDoc( SketchUnderlayImagesDoc peer ) : base( peer ) { }
        public SketchUnderlayImagesDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }
        protected override XMLTag EleTag => TAG_NAME;

        public void Assign( SketchUnderlayImagesDoc peer ) {
            base.Assign( peer );
        }

        public void Add( SketchUnderlayImageDoc imageDoc ) {
            AppendChild( imageDoc );
        }

        /// <summary>
        /// If the ID is found, imageDoc goes before that image or right after it; after the last
        /// image it is appended. If the ID is missing and insertBefore is true, imageDoc goes
        /// first, or is appended when the list is empty; if insertBefore is false, it is appended.
        /// For example, with images 1, 2, 3, Insert(x, 2, false) gives 1, 2, x, 3.
        /// </summary>
        public void Insert( SketchUnderlayImageDoc imageDoc, long id, bool insertBefore ) {
            SketchUnderlayImageDoc curImageDoc;
            if( GetFromID( id, out curImageDoc ) ) {
                if( insertBefore ) {
                    AddChildBefore( curImageDoc, imageDoc );
                    return;
                }
                // The found wrapper is passed as both current and target, so on success it moves
                // to the next sibling and imageDoc is placed before that sibling.
                if( GetNextChild( curImageDoc, curImageDoc ) ) {
                    AddChildBefore( curImageDoc, imageDoc );
                    return;
                }
            } else if( insertBefore ) // Insert at the beginning of the list.
              {
                curImageDoc = new SketchUnderlayImageDoc();
                if( GetFirstChild( curImageDoc ) ) {
                    AddChildBefore( curImageDoc, imageDoc );
                    return;
                }
            }
            AppendChild( imageDoc );
        }

        /// <summary>
        /// Does nothing when no image has that ID; with duplicate IDs only the first match is
        /// removed.
        /// </summary>
        public void Remove( long id ) {
            SketchUnderlayImageDoc imageDoc;
            if( GetFromID( id, out imageDoc ) ) {
                Remove( imageDoc );
            }
        }

        public void Remove( SketchUnderlayImageDoc doc ) {
            RemoveChild( doc );
        }

        public void RemoveAll() {
            RemoveAllChildren();
        }

        /// <summary>
        /// Scans from the first child; on a miss doc ends as null, because GetFirst or the final
        /// GetNext sets it so.
        /// </summary>
        public bool GetFromID( long id, out SketchUnderlayImageDoc doc ) {
            if( GetFirst( out doc ) ) {
                do {
                    if( doc.UnderlayID == id ) {
                        return true;
                    }
                } while( GetNext( ref doc ) );
            }
            return false;
        }

        public bool GetFirst( out SketchUnderlayImageDoc doc ) {
            var pDoc = new SketchUnderlayImageDoc();
            if( GetFirstChild( pDoc ) ) {
                doc = pDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext( SketchUnderlayImageDoc doc, out SketchUnderlayImageDoc nextDoc ) {
            var pDoc = new SketchUnderlayImageDoc();
            if( GetNextChild( doc, pDoc ) ) {
                nextDoc = pDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Reuses the caller's variable as input and output; when there is no next child it is set
        /// to null.
        /// </summary>
        public bool GetNext( ref SketchUnderlayImageDoc doc ) {
            return GetNext( doc, out doc );
        }

        public bool GetPrev( SketchUnderlayImageDoc doc, out SketchUnderlayImageDoc prevDoc ) {
            var pDoc = new SketchUnderlayImageDoc();
            if( GetPrevChild( doc, pDoc ) ) {
                prevDoc = pDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        public bool GetPrev( ref SketchUnderlayImageDoc doc ) {
            return GetPrev( doc, out doc );
        }

        public int GetPosition( SketchUnderlayImageDoc doc ) {
            return GetChildPos( doc );
        }
        #region Collection Members

        public int Count => GetChildCount();

        /// <summary>
        /// Returns the next available ID number.
        /// </summary>
        public long NextAvailID {
            [SchemaMethod( ExcludeFromSchema = true )]
            [SchemaMethod( ExcludeFromSchema = true )]
            get {
                // Images whose ID is zero or less never raise the result; an empty collection
                // gives 1, and IDs 3, 7 and 5 give 8.
                long maxID = 0;
                var doc = new SketchUnderlayImageDoc();
                if( GetFirstChild( doc ) ) {
                    do {
                        long id = doc.UnderlayID;
                        if( id > maxID ) {
                            maxID = id;
                        }
                    } while( GetNextChild( doc, doc ) );
                }
                // checked makes a largest ID of long.MaxValue throw OverflowException instead of
                // wrapping.
                return checked( maxID + 1 );
            }
        }

        public ISketchUnderlayImageDoc CreateItem() {
            return new SketchUnderlayImageDoc();
        }

        IList<ISketchUnderlayImageDoc> _items;

        public IList<ISketchUnderlayImageDoc> Items {
            // The list view is made once and kept in the field for later calls.
            get {  return _items ?? (_items = new XactDocList<ISketchUnderlayImageDoc, SketchUnderlayImageDoc>( this )); }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator() {
            return new XactDocGetFirstNextEnumerator<SketchUnderlayImageDoc>( this );
        }

        #endregion

        public SketchUnderlayImageDoc this[int n] {
            [SchemaMethod( ExcludeFromSchema = true )]
            get {
                var doc = new SketchUnderlayImageDoc();
                // Returns null instead of throwing when GetNthChild finds no child at position n;
                // each call makes a new wrapper.
                return GetNthChild( n, doc ) ? doc : null;
            }
        }
    }
}
