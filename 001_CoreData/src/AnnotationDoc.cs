/*
 * Represents one drawn image annotation as an XML element whose values are all tagged attributes:
 * shape kind, start and end points, opacity, fill and stroke styling, and text with its font. Each
 * property reads its attribute through the typed base-class readers and writes straight back, so
 * the element itself is the only state and nothing is cached here. Instances are created detached
 * and are placed into an AnnotationCollectionDoc, which produces them through its CreateItem
 * method.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Core.Data {
  public class AnnotationDoc : XactDocContained, IAnnotationDoc {
    /// <summary>
    /// Element name for every annotation; the constructor passes it to the base class, so each
    /// AnnotationDoc serializes under this tag.
    /// </summary>
    private static XMLTag TAG_NAME = XMLTagStrings.GetTag("ImageAnnotation");
    /// <summary>
    /// Attribute tags, one per property below; changing a tag string changes the stored format, so
    /// annotations saved earlier would no longer be read into that property.
    /// </summary>
    private static XMLTag TAG_DRAW_TYPE = XMLTagStrings.GetTag("DrawType");
    private static XMLTag TAG_START_X = XMLTagStrings.GetTag("StartX");
    private static XMLTag TAG_START_Y = XMLTagStrings.GetTag("StartY");
    private static XMLTag TAG_END_X = XMLTagStrings.GetTag("EndX");
    private static XMLTag TAG_END_Y = XMLTagStrings.GetTag("EndY");
    private static XMLTag TAG_OPACITY = XMLTagStrings.GetTag("Opacity");
    private static XMLTag TAG_FILL_COLOR = XMLTagStrings.GetTag("FillColor");
    private static XMLTag TAG_FONT_COLOR = XMLTagStrings.GetTag("FontColor");
    private static XMLTag TAG_STROKE_COLOR = XMLTagStrings.GetTag("StrokeColor");
    private static XMLTag TAG_STROKE_THICKNESS = XMLTagStrings.GetTag("StrokeThickness");
    private static XMLTag TAG_FONT_SIZE = XMLTagStrings.GetTag("FontSize");
    private static XMLTag TAG_FONT_NAME = XMLTagStrings.GetTag("FontName");
    private static readonly XMLTag TAG_TEXT = XMLTagStrings.GetTag("Text");

    /// <summary>
    /// Parameterless so a container can create annotations before they have a parent; the element
    /// is identified only by TAG_NAME.
    /// </summary>
    public AnnotationDoc() : base(TAG_NAME) { }

    /// <summary>
    /// Stored as a plain int; this class attaches no range or meaning to the value and writes
    /// whatever int it is given.
    /// </summary>
    public int DrawType {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Int,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadInt(TAG_DRAW_TYPE); }
      set { Write(TAG_DRAW_TYPE, value); }
    }

    /// <summary>
    /// The two points are four independent doubles; nothing here orders them, so an end point
    /// smaller than the start point is stored as given.
    /// </summary>
    public double StartX {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_START_X); }
      set { Write(TAG_START_X, value); }
    }

    public double StartY {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_START_Y); }
      set { Write(TAG_START_Y, value); }
    }

    public double EndX {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_END_X); }
      set { Write(TAG_END_X, value); }
    }

    public double EndY {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_END_Y); }
      set { Write(TAG_END_Y, value); }
    }

    /// <summary>
    /// Written without a range check, so whatever double the caller passes is stored as is.
    /// </summary>
    public double Opacity {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_OPACITY); }
      set { Write(TAG_OPACITY, value); }
    }

    /// <summary>
    /// Colors are held as unsigned 32-bit values and passed through unchanged; this class does not
    /// split them into channels.
    /// </summary>
    public uint FillColor {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.UInt,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadUInt(TAG_FILL_COLOR); }
      set { Write(TAG_FILL_COLOR, value); }
    }

    /// <summary>
    /// Declared nullable, yet the getter gives back whatever ReadUInt returns; assigning null
    /// removes the stored color.
    /// </summary>
    public uint? FontColor {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.UInt,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadUInt(TAG_FONT_COLOR); }
      set { if (value.HasValue) Write(TAG_FONT_COLOR, value.Value); else RemoveAttribute(TAG_FONT_COLOR); }
    }

    /// <summary>
    /// Unlike FontColor, the fill and stroke color setters always write a value, so neither color
    /// can be cleared through its property.
    /// </summary>
    public uint StrokeColor {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.UInt,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadUInt(TAG_STROKE_COLOR); }
      set { Write(TAG_STROKE_COLOR, value); }
    }

    public double StrokeThickness {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Double,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadDouble(TAG_STROKE_THICKNESS); }
      set { Write(TAG_STROKE_THICKNESS, value); }
    }

    /// <summary>
    /// Font size is an int while stroke thickness above is a double, so fractional font sizes
    /// cannot be stored.
    /// </summary>
    public int FontSize {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.Int,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadInt(TAG_FONT_SIZE); }
      set { Write(TAG_FONT_SIZE, value); }
    }

    /// <summary>
    /// The font name is stored as plain text and is not checked against available fonts here.
    /// </summary>
    public string FontName {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.String,
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadString(TAG_FONT_NAME); }
      set { Write(TAG_FONT_NAME, value); }
    }

    /// <summary>
    /// The annotation's text content, stored under its own tag apart from the font settings above.
    /// </summary>
    public string Text {
      [SchemaMethod(SchemaType = SchemaType.Revision,
                    TypeOfData = TypeOfData.String,
                    Documentation = "ADDED:2-1-13 asmith 106856! -- Fix text annotations in the image viewer.",
                    Use = SchemaUsage.Standard,
                    RequiresReview = true)]
      get { return ReadString(TAG_TEXT); }
      set { Write(TAG_TEXT, value); }
    }
  }
}
