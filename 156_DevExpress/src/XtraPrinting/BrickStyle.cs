/*
 * Describes how a printed brick looks: border sides, width and color, back and fore colors, font
 * and string format. It also provides a converter between graphics units. Font and StringFormat
 * are created on first read, so a new style returns non-null values for both. The full constructor
 * clones the font and format it is given. Equality and hashing cover all seven values, and the
 * hash rotates each field's bits. GraphicsUnitConverter maps each GraphicsUnit to units per inch
 * and scales a value between two units.
 */
namespace DevExpress.XtraPrinting {
	using System;
	using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;

	public class BrickStyle : Accessible, ICloneable {
		protected BorderSide sides;
		protected float borderWidth;
		protected BrickStringFormat sf;
		protected Font font;
        public static Font DefaultFont {
            get {
                // If Arial cannot be created, the control default font is used instead; each read
                // builds a new Font.
                try {
                    return new Font("Arial", 9);
                } catch {
                    return Control.DefaultFont;
                }
            }
        }
		public BorderSide Sides {
			get { return sides; }
			set { sides = value; }
		}
		public float BorderWidth {
			get { return borderWidth; }
			set { borderWidth = value; }
		}
		public Color BorderColor {
			get { return borderColor; }
			set { borderColor = value; }
		}
		public Color BackColor {
			get { return backColor; }
			set { backColor = value; }
		}
		public Color ForeColor {
			get { return foreColor; }
			set { foreColor = value; }
		}
		public Font Font {
            get {
                // A null font, including one set explicitly, is replaced by DefaultFont when read.
                if(font == null)
                    font = DefaultFont;
                return font;
            }
			set { font = value; }
		}
		public BrickStringFormat StringFormat {
			get { 
				if(sf == null) 
					sf = new BrickStringFormat();
				return sf; 
			}
			set { sf = value; }
		}
		protected Color borderColor = Color.Empty;
		protected Color backColor = Color.Empty;
		protected Color foreColor = Color.Empty;

		public BrickStyle() {
		}
        public BrickStyle(BorderSide sides, float borderWidth, Color borderColor,
            Color backColor, Color foreColor, Font font, BrickStringFormat sf) {
        this.sides = sides;
        this.borderWidth = borderWidth;
            this.borderColor = borderColor;
            this.backColor = backColor;
            this.foreColor = foreColor;
            // Both arguments are cloned, so a null font or format throws here.
            this.font = (Font)font.Clone();
            this.sf = (BrickStringFormat)((ICloneable)sf).Clone();
        }
		#region ICloneable Members
        public virtual object Clone() {
            // The font and format are cloned here and again in the constructor, so the copy owns
            // its own objects.
            return new BrickStyle(this.sides, this.borderWidth, this.borderColor,
                this.backColor, this.foreColor, (Font)Font.Clone(), (BrickStringFormat)((ICloneable)StringFormat).Clone());
		}
		#endregion
		protected int GetMyHashCode() {
			// Each field is rotated by a different amount before the XOR, so equal values in
			// different fields do not cancel. For example, borderWidth 1.0f becomes uint 1, which
			// rotated left by 13 gives 8192.
			return (int)sides ^
				((int)((uint)borderWidth << 13) | (int)((uint)borderWidth >> 19)) ^
				(borderColor.ToArgb() << 26 | (int)((uint)borderColor.ToArgb() >>  6)) ^
				(backColor.ToArgb() <<  7 | (int)((uint)backColor.ToArgb() >> 25)) ^
				(foreColor.ToArgb() << 24 | (int)((uint)foreColor.ToArgb() >>  8));
		}

		public override int GetHashCode() {
			// Reads the Font and StringFormat properties, so hashing a style with neither set
			// creates both defaults.
			return GetMyHashCode() ^ Font.GetHashCode() ^ StringFormat.GetHashCode();
		}
		public override bool Equals(object obj) {
			if(obj is BrickStyle) {
				BrickStyle other = (BrickStyle)obj;
				return
					sides.Equals(other.Sides) &&
					borderWidth.Equals(other.BorderWidth) &&
					borderColor.Equals(other.BorderColor) &&
					backColor.Equals(other.BackColor) &&
					foreColor.Equals(other.ForeColor) &&
					Font.Equals(other.Font) &&
					StringFormat.Equals(other.StringFormat);
			} else
				return false;
		}
    }

	public class GraphicsUnitConverter {
		/// <summary>
		/// Returns how many of the unit fit in one inch; World, Pixel and any other unit fall
		/// through to 96.
		/// </summary>
		public static float UnitToDpi(GraphicsUnit unit) {
			switch(unit) {
				case GraphicsUnit.Millimeter:
					return 25.4f;
				case GraphicsUnit.Document:
					return 300;
				case GraphicsUnit.Inch:
					return 1;
				case GraphicsUnit.Display:
					return 75;
				case GraphicsUnit.Point:
					return 72;
			}
			return 96;
		}
		public static float Convert(float value, GraphicsUnit fromUnit, GraphicsUnit toUnit) {
			// Convert(72, Point, Inch) = 72 * 1 / 72 = 1, and Convert(1, Inch, Millimeter) = 1 *
			// 25.4 / 1 = 25.4.
			return value * UnitToDpi(toUnit) / UnitToDpi(fromUnit);
		}
	}
}
