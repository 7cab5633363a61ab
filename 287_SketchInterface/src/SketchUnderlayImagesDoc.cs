using Core.Sys;
using System.Collections;

namespace Sketch.Interface {
  /// <summary>
  /// Sketch Document container element for a list of Sketch Underlay Images.
  /// Enumeration using the IEnumerable interface.
  /// </summary>
  public class SketchUnderlayImagesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<SketchUnderlayImageDoc> {

    /// <summary>
    /// Element TagName.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_UNDERLAY_IMAGES");

    /// <summary>
    /// Default constructor.
    /// </summary>
    public SketchUnderlayImagesDoc() : base(TAG_NAME) {
    }

    /// <summary>
    /// Copy constructor. Used when moving interlocking documents.
    /// </summary>
    /// <param name="peer"></param>
    public SketchUnderlayImagesDoc(SketchUnderlayImagesDoc peer) : base(peer) {
    }

    /// <summary>
    /// Constructor with parent.
    /// </summary>
    /// <param name="parent"></param>
    public SketchUnderlayImagesDoc(XactDoc parent) : base(parent, TAG_NAME) {
    }

    /// <value>EleTag variable container property.</value>
    protected override XMLTag EleTag {
      get {
        return (TAG_NAME);
      }
    }

    /// <summary>
    /// Assign routine equals the underlying document tree to peer.
    /// </summary>
    /// <param name="peer"></param>
    public void Assign(SketchUnderlayImagesDoc peer) {
      base.Assign(peer);
    }

    /// <summary>
    /// Adds a new SketchUnderlayImageDoc to the end of the list.
    /// </summary>
    /// <param name="imageDoc"></param>
    public void Add(SketchUnderlayImageDoc imageDoc) {
      base.AppendChild(imageDoc);
    }

    /// <summary>
    /// Insert image.
    /// </summary>
    /// <param name="imageDoc">   </param>
    /// <param name="id">         </param>
    /// <param name="insertBefore"></param>
    public void Insert( SketchUnderlayImageDoc imageDoc, long id, bool insertBefore ) {
      SketchUnderlayImageDoc underlayImage;
      // With an ID match, the new image goes before the match, or before the image after it. When
      // the match is the last image, it falls through and is appended.
      if ( GetFromID( id, out underlayImage ) ) {
        if ( insertBefore ) {
          AddChildBefore( underlayImage, imageDoc );
          return;
        }
        // underlayImage is passed as both the current and the output child, so it moves to the
        // following image in place.
        if ( GetNextChild( underlayImage, underlayImage ) ) { // if active change to next.
          AddChildBefore( underlayImage, imageDoc );
          return;
        }
      } else if ( insertBefore ) {
        underlayImage = new SketchUnderlayImageDoc();
        if ( GetFirstChild( underlayImage ) ) {
          AddChildBefore( underlayImage, imageDoc );
          return;
        }
      }
      Add(imageDoc);
    }

    /// <summary>
    /// Removes an underlay image with the matching ID.
    /// </summary>
    /// <param name="id"></param>
    public void Remove( long id ) {
      SketchUnderlayImageDoc underlayImage;
      if ( GetFromID( id, out underlayImage ) ) {
        Remove( underlayImage );
      }
    }

    /// <summary>
    /// remove a sketch underlay image doc.
    /// </summary>
    /// <param name="doc"></param>
    public void Remove ( SketchUnderlayImageDoc doc ) {
      base.RemoveChild ( doc, null );
    }

    /// <summary>
    /// Removes all the underlayImages.
    /// </summary>
    public void RemoveAll() {
      base.RemoveAllChildren();
    }

    /// <summary>
    /// Read a Sketch Underlay Image document and return it into 'doc' so that it can be edited.
    /// </summary>
    /// <param name="id">   underlay image ID. </param>
    /// <param name="doc"></param>
    /// <returns> bool indicating if id was found. </returns>
    public bool GetFromID( long id, out SketchUnderlayImageDoc doc ) {
      // A linear scan by UnderlayID that stops at the first match. When nothing matches, doc ends
      // up null.
      if ( GetFirst( out doc ) ) {
        do {
          if ( doc.UnderlayID == id ) {
            return ( true );
          }
        } while ( GetNext( ref doc ) );
      }
      return ( false );
    }

    /// <summary>
    /// Gets the first underlay image.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public bool GetFirst( out SketchUnderlayImageDoc doc ) {
      SketchUnderlayImageDoc underlayImage = new SketchUnderlayImageDoc();
      if ( base.GetFirstChild ( underlayImage ) ) {
        doc = underlayImage;
        return ( true );
      }

      doc = null;
      return ( false );
    }

    /// <summary>
    /// Gets the underlay image following doc.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="nextDoc"></param>
    public bool GetNext( SketchUnderlayImageDoc doc, out SketchUnderlayImageDoc nextDoc ) {
      SketchUnderlayImageDoc underlayImage = new SketchUnderlayImageDoc();
      if ( base.GetNextChild ( doc, underlayImage ) ) {
        nextDoc = underlayImage;
        return ( true );
      }
      nextDoc = null;
      return ( false );
    }

    /// <summary>
    /// Moves doc to the following underlay image.
    /// </summary>
    /// <param name="doc"></param>
    public bool GetNext( ref SketchUnderlayImageDoc doc ) {
      return GetNext( doc, out doc );
    }

    /// <summary>
    /// Gets the underlay image preceding doc.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="prevDoc"></param>
    public bool GetPrev( SketchUnderlayImageDoc doc, out SketchUnderlayImageDoc prevDoc ) {
      SketchUnderlayImageDoc underlayImage = new SketchUnderlayImageDoc();
      if ( base.GetPrevChild ( doc, underlayImage ) ) {
        prevDoc = underlayImage;
        return ( true );
      }

      prevDoc = null;
      return ( false );
    }

    /// <summary>
    /// Moves doc to the preceding underlay image.
    /// </summary>
    /// <param name="doc"></param>
    public bool GetPrev( ref SketchUnderlayImageDoc doc ) {
      return GetPrev( doc, out doc );
    }

    /// <summary>
    /// Gets the position of doc in the list.
    /// </summary>
    /// <param name="doc"></param>
    public int GetPosition( SketchUnderlayImageDoc doc ) {
      return ( base.GetChildPos( doc ) );
    }

    /// <value>Property number of items in the SketchUnderlayImageDoc list.</value>
    public int Count {
      [SchemaMethod( ExcludeFromSchema = true )]
      get {
        return ( base.GetChildCount() );
      }
    }

    /// <value>
    /// ID of the next available SKI prefixed underlay image ID.
    /// </value>
    public long NextAvailID {
      [SchemaMethod( ExcludeFromSchema = true )]
      get {
        // Starting from 0 means an empty list gives 1, and IDs 2 and 5 give 6. Gaps are not
        // reused.
        long maxID = 0;
        SketchUnderlayImageDoc item = new SketchUnderlayImageDoc();

        if( base.GetFirstChild( item ) ) {
          do {
            long thisID = item.UnderlayID;
            if ( thisID > maxID ) {
              maxID = thisID;
            }
          } while( base.GetNextChild( item, item ) );
        }
        return ( maxID + 1 );
      }
    }

    /// <summary>
    /// IEnumerator Interface for iteration of list GetEnumerator.
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetEnumerator() {
      return ( new Core.Sys.XactDocGetFirstNextEnumerator<SketchUnderlayImageDoc>( this ) );
    }

    /// <summary>
    /// Indexer, gets a 'nth' numbered item in the collection. May be "expensive" to do it this way,
    /// thus not encouraged.
    /// </summary>
    /// <param name="n"> </param>
    /// <returns> </returns>
    public SketchUnderlayImageDoc this[int n] {
      [SchemaMethod( ExcludeFromSchema = true )]
      get {
        // Each call walks the children to find position n, and an index out of range gives null.
        SketchUnderlayImageDoc sketchUnderlayImage = new SketchUnderlayImageDoc();
        if ( base.GetNthChild ( n, sketchUnderlayImage ) ) {
          return ( sketchUnderlayImage );
        }
        return ( null );
      }
    }
  }
}
