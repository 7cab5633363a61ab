/*
 * Holds one spreadsheet cell as a tagged document element whose settings are stored as attributes.
 * The Value setter picks the stored Format from the runtime type of the value, and the Value
 * getter uses Format to decide how to read the attribute back. Because of this, the order in which
 * Value, Format and DecimalPlaces are set decides what a later read returns. DynamicProgressStep
 * is a separate holder that pairs a name with an arbitrary object.
 */
using System;
using Core.Sys;

namespace Core.Data {
	/// <summary>
	/// Immutable pair that is fixed at construction. Nothing in this class reads either field.
	/// </summary>
	public class DynamicProgressStep {
		public readonly String Name;
		public readonly object Other;

		public DynamicProgressStep(String name, object other) { this.Name = name; this.Other = other; }
	}

	public class ExcelCellDoc : XactDocContained {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CELL");

		private static readonly XMLTag ATTR_COLUMN = XMLTagStrings.GetTag("column");
		private static readonly XMLTag ATTR_HIDE_VALUE = XMLTagStrings.GetTag("hideValue");
		private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
		private static readonly XMLTag ATTR_FORMAT = XMLTagStrings.GetTag("format");
		private static readonly XMLTag ATTR_ALIGNMENT = XMLTagStrings.GetTag("alignment");
		private static readonly XMLTag ATTR_DEC_PLACES = XMLTagStrings.GetTag("decimalPlaces");
		private static readonly XMLTag ATTR_DIV100 = XMLTagStrings.GetTag("div100");
		private static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetTag("extFile_image");
		private static readonly XMLTag ATTR_TEXT_STYLE = XMLTagStrings.GetTag("textStyle");
		private static readonly XMLTag ATTR_HIDDEN = XMLTagStrings.GetTag("hidden");
		private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width");
		private static readonly XMLTag ATTR_WRAP_TEXT = XMLTagStrings.GetTag("wrapText");
		private static readonly XMLTag ATTR_IS_LOCKED = XMLTagStrings.GetTag("isLocked");
		private static readonly XMLTag ATTR_VALIDATION_TYPE = XMLTagStrings.GetTag("validationType");
		private static readonly XMLTag ATTR_VALIDATION_ERROR_MESSAGE = XMLTagStrings.GetTag("validationErrorMessage");
		
		/// <summary>
		/// A new cell starts as General, so its Value reads back as a string until a typed value or
		/// an explicit Format is set. The copy constructor leaves this to the peer.
		/// </summary>
		public ExcelCellDoc() : base(TAG_NAME) { Format = CellFormatType.General; }
		public ExcelCellDoc([NotNull] ExcelCellDoc peer) : base(peer) { }
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public int Column {
			get { return ReadInt(ATTR_COLUMN); }
			set { Write(ATTR_COLUMN, value); }
		}

		public bool HideValue {
			get { return ReadBool(ATTR_HIDE_VALUE); }
			set { Write(ATTR_HIDE_VALUE, value); }
		}

		public ExcelCellTextStyle TextStyle {
			get { return (ExcelCellTextStyle)ReadInt(ATTR_TEXT_STYLE); }
			set { Write(ATTR_TEXT_STYLE, (int) value); }
		}

		/// <summary>
		/// Reads back through Format. Number depends on DecimalPlaces, for example Format Number
		/// with DecimalPlaces 0 returns an int and with 2 returns a double. Image reads from its
		/// own attribute, not the value attribute.
		/// </summary>
		[CanBeNull] public object Value {
			get {
				switch (Format) {
					case CellFormatType.General:
					case CellFormatType.String:		return ReadString(ATTR_VALUE);
					case CellFormatType.Currency:
					case CellFormatType.Percentage: return ReadDouble(ATTR_VALUE);
					case CellFormatType.Number:		return DecimalPlaces == 0 ? (object)ReadInt(ATTR_VALUE) : ReadDouble(ATTR_VALUE);
					case CellFormatType.Date:		return ReadDate(ATTR_VALUE);
					case CellFormatType.Image:		return ReadByteArray(ATTR_IMAGE);
					default:						return ReadString(ATTR_VALUE);
				}
			}
			set {
				// A null assignment does nothing, so the previous value and format stay in place.
				if (value == null) return;

				if (value is double) {
					Write(ATTR_VALUE, ((double) value));
					// A double keeps a Currency or Percentage format the caller already chose. Any
					// other format becomes Number.
					if (Format != CellFormatType.Currency && Format != CellFormatType.Percentage) Format = CellFormatType.Number;
				} else if (value is int) {
					Write(ATTR_VALUE, ((int) value));
					// Forcing DecimalPlaces to 0 makes the getter read the value back as an int.
					// If DecimalPlaces is later set above 0, the same value reads back as a
					// double.
					Format = CellFormatType.Number;
					DecimalPlaces = 0;
				} else if (value is XWDateTime) {
					Write(ATTR_VALUE, (XWDateTime)value);
					Format = CellFormatType.Date;
				} else if (value is byte[]) {
					WriteGraphic(ATTR_IMAGE, (byte[]) value);
					Format = CellFormatType.Image;
				} else {
					// Any other type, including string, is stored as its ToString text and marked
					// String.
					Write(ATTR_VALUE, value.ToString());
					Format = CellFormatType.String;
				}
			}
		}

		public CellFormatType Format {
			get { return (CellFormatType)ReadInt(ATTR_FORMAT); }
			set { Write(ATTR_FORMAT, (int)value); }
		}
		public ColumnAlignment Alignment {
			get { return (ColumnAlignment)ReadInt(ATTR_ALIGNMENT); }
			set { Write(ATTR_ALIGNMENT, (int)value); }
		}
		public int DecimalPlaces {
			get { return ReadInt(ATTR_DEC_PLACES); }
			set { Write(ATTR_DEC_PLACES, value); }
		}
		public bool Div100 {
			get { return ReadBool(ATTR_DIV100); }
			set { Write(ATTR_DIV100, value); }
		}

		public bool Hidden {
			get { return ReadBool(ATTR_HIDDEN); }
			set { Write(ATTR_HIDDEN, value); }
		}

		public int Width {
			get { return ReadInt(ATTR_WIDTH); }
			set { Write(ATTR_WIDTH, value); }
		}

		public bool WrapText {
			get { return ReadBool(ATTR_WRAP_TEXT); }
			set { Write(ATTR_WRAP_TEXT, value); }
		}

		public bool IsLocked {
			get { return ReadBool(ATTR_IS_LOCKED); }
			set { Write(ATTR_IS_LOCKED, value); }
		}

		public DataValidationType ValidationType {
			get { return (DataValidationType)ReadInt(ATTR_VALIDATION_TYPE); }
			set { Write(ATTR_VALIDATION_TYPE, (int)value); }
		}

		public string ValidationErrorMessage {
			get { return ReadString(ATTR_VALIDATION_ERROR_MESSAGE); }
			set { Write(ATTR_VALIDATION_ERROR_MESSAGE, value); }
		}
	}
}
