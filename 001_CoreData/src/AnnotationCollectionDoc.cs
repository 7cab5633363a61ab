/*
 * Models a collection of image annotations as an XML-backed container element that also carries
 * the layer's rotation angle, width and height. The scalar values live as tagged double attributes
 * on this element, read and written through the base class. The annotations themselves are child
 * AnnotationDoc elements reached through Items, and CreateItem makes new ones that callers then
 * add there.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Core.Data {
  public class AnnotationCollectionDoc : XactDocContainer<AnnotationDoc>, IAnnotationCollectionDoc {
    public AnnotationCollectionDoc([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { }

    private XactDocList<IAnnotationDoc, AnnotationDoc> _items;
    public IList<IAnnotationDoc> Items {
      // The list is built from this container on first access and cached in _items, so every later
      // read returns the same list object.
      get { return _items ?? (_items = new XactDocList<IAnnotationDoc, AnnotationDoc>(this)); }
    }

    private static XMLTag TAG_NAME = XMLTagStrings.GetTag("AnnotationColllection");
    private static XMLTag TAG_ANGLE_OF_ROTATION = XMLTagStrings.GetTag("AngleOfRotation");
    private static XMLTag TAG_LAYER_WIDTH = XMLTagStrings.GetTag("LayerWidth");
    private static XMLTag TAG_LAYER_HEIGHT = XMLTagStrings.GetTag("LayerHeight");
    private static XMLTag TAG_ZOOM = XMLTagStrings.GetTag("Zoom");
    private static XMLTag OFFSET_X = XMLTagStrings.GetTag("OffsetX");
    private static XMLTag OFFSET_Y = XMLTagStrings.GetTag("OffsetY");

    /// <summary>
    /// Each of these properties maps to one attribute tag: the getter parses it with ReadDouble and
    /// the setter writes it back at once, so there is no separate field to keep in sync.
    /// </summary>
    public double AngleOfRotation {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_ANGLE_OF_ROTATION); }
      set { Write(TAG_ANGLE_OF_ROTATION, value); }
    }

    public double LayerWidth {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_LAYER_WIDTH); }
      set { Write(TAG_LAYER_WIDTH, value); }
    }

    public double LayerHeight {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_LAYER_HEIGHT); }
      set { Write(TAG_LAYER_HEIGHT, value); }
    }

    #region CreateItem

    /// <summary>
    /// Returns a new, detached AnnotationDoc; it is not added to Items here, so the caller must
    /// insert it for it to become part of this collection.
    /// </summary>
    public IAnnotationDoc CreateItem() {
      return new AnnotationDoc();
    }

    #endregion
  }
}
