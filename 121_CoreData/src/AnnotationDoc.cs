/*
 * Represents one drawn annotation as a set of tagged values: shape kind, start and end points,
 * colors, stroke, font and text. Each property is a thin read or write of one tag through the
 * inherited typed helpers. Most properties store whatever they are given. FontColor is the
 * exception: assigning null removes its tag instead of writing one, and HasFontColor reports
 * whether that tag is present.
 */
using Core.Sys;
using Jalterel.Core.Pricelist;

namespace Core.Data {

	/// <summary>
	/// this class is used to hold descriptive annotation data about the photo of the room sketch
	/// </summary>
	public class AnnotationDoc : XactDocContained, IAnnotationDoc{
		/// <summary>
		/// Element name for every annotation; the parameterless constructor makes a detached
		/// element and the other creates it under the given parent.
		/// </summary>
		private static XMLTag TAG_NAME 					= XMLTagStrings.GetTag("ImageAnnotation");
			
		private static XMLTag TAG_DRAW_TYPE 			= XMLTagStrings.GetTag("DrawType");
		private static XMLTag TAG_START_X 				= XMLTagStrings.GetTag("StartX");
		private static XMLTag TAG_START_Y 				= XMLTagStrings.GetTag("StartY");
		private static XMLTag TAG_END_X					= XMLTagStrings.GetTag("EndX");
		private static XMLTag TAG_END_Y					= XMLTagStrings.GetTag("EndY");
		private static XMLTag TAG_OPACITY 				= XMLTagStrings.GetTag("Opacity");
		private static XMLTag TAG_FILL_COLOR 			= XMLTagStrings.GetTag("FillColor");
        private static XMLTag TAG_FONT_COLOR = XMLTagStrings.GetTag("FontColor");
		private static XMLTag TAG_STROKE_COLOR 			= XMLTagStrings.GetTag("StrokeColor");
		private static XMLTag TAG_STROKE_THICKNESS 		= XMLTagStrings.GetTag("StrokeThickness");
        private static XMLTag TAG_FONT_SIZE = XMLTagStrings.GetTag("FontSize");
        private static XMLTag TAG_FONT_NAME = XMLTagStrings.GetTag("FontName");
		private static readonly XMLTag TAG_TEXT = XMLTagStrings.GetTag("Text");

		public AnnotationDoc() : base(TAG_NAME) {
		}
		public AnnotationDoc(XactDoc parent) : base(parent, TAG_NAME){
		}

        /// <summary>
        /// Stored as a plain int; nothing here limits it to particular values, so readers must
        /// handle any number.
        /// </summary>
        public int DrawType {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadInt(TAG_DRAW_TYPE);
            }
            set {
                Write(TAG_DRAW_TYPE,value);
            }
        }

        /// <summary>
        /// Start and end coordinates are four separate values; nothing here orders them or checks
        /// them against the collection's LayerWidth and LayerHeight.
        /// </summary>
        public double StartX {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_START_X);
            }
            set {
                Write(TAG_START_X, value);
            }
        }

        public double StartY {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_START_Y);
            }
            set {
                Write(TAG_START_Y, value);
            }
        }

        public double EndX {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_END_X);
            }
            set {
                Write(TAG_END_X, value);
            }
        }

        public double EndY {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_END_Y);
            }
            set {
                Write(TAG_END_Y, value);
            }
        }

        /// <summary>
        /// Written exactly as passed, with no clamping to a range.
        /// </summary>
        public double Opacity {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_OPACITY);
            }
            set {
                Write(TAG_OPACITY,value);
            }
        }

        /// <summary>
        /// The whole 32-bit value is kept as given; FillColor and StrokeColor have no absent state,
        /// unlike FontColor.
        /// </summary>
        public uint FillColor {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_unsignedInt, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadUInt(TAG_FILL_COLOR);
            }
            set {
                Write(TAG_FILL_COLOR,value);
            }
        }

        /// <summary>
        /// The getter goes through the same uint read as FillColor, and that uint converts
        /// implicitly to uint?, so it never returns null; test HasFontColor to tell a missing color
        /// from a stored one.
        /// </summary>
        public uint? FontColor {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_unsignedInt, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadUInt(TAG_FONT_COLOR);
            }
            // Assigning null removes the stored color, so HasFontColor reads false.
            set {
                if (value.HasValue) Write(TAG_FONT_COLOR, value.Value); else RemoveAttribute(TAG_FONT_COLOR);
            }
        }

        /// <summary>
        /// Read-only; the tag's presence changes only through the FontColor setter, which writes
        /// the tag for a value and removes it for null.
        /// </summary>
        public bool HasFontColor {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                uint color;
                // Only the bool from this overload is used, and the color it reads into is thrown
                // away.
                return ReadUInt(TAG_FONT_COLOR, out color);
            }
        }

        public uint StrokeColor {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_unsignedInt, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadUInt(TAG_STROKE_COLOR);
            }
            set {
                Write(TAG_STROKE_COLOR,value);
            }
        }

        /// <summary>
        /// Stored as a double with no lower bound here, so zero or negative thicknesses pass
        /// through unchanged.
        /// </summary>
        public double StrokeThickness {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDouble(TAG_STROKE_THICKNESS);
            }
            set {
                Write(TAG_STROKE_THICKNESS,value);
            }
        }

        /// <summary>
        /// Whole-number size only; fractional sizes cannot be stored.
        /// </summary>
        public int FontSize {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadInt(TAG_FONT_SIZE);
            }
            set {
                Write(TAG_FONT_SIZE,value);
            }
        }

		/// <summary>
		/// The name is written as given, with no trimming or check for an empty string.
		/// </summary>
		public string FontName {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get {
				return ReadString(TAG_FONT_NAME);
			}
			set {
				Write(TAG_FONT_NAME,value);
			}
		}

		/// <summary>
		/// The annotation's text; like FontName, it is written through unchanged.
		/// </summary>
		public string Text {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true, Documentation = "ADDED:2-1-13 jdoe 106856! -- Fix text annotations in the image viewer.")]
			get {
				return ReadString(TAG_TEXT);
			}
			set {
				Write(TAG_TEXT,value);
			}
		}
	}
}
