using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using ResStr = Core.Data.Res.RS;

#region ColorWrap

namespace Core.UI.Extended
{
	/// <summary>
	/// Pairs a color with an optional resource key; equality and hashing use only the color, so two
	/// wraps with the same color but different keys are equal.
	/// </summary>
	internal struct ColorWrap : IEquatable<ColorWrap>
	{
		private System.Drawing.Color _color;
		private readonly string _uiResID;

		internal ColorWrap(System.Drawing.Color color, string uiResID)
		{
			_color = color;
			_uiResID = uiResID;
		}

		internal System.Drawing.Color Color
		{
			get
			{
				return _color;
			}
		}

		public override string ToString()
		{
			//Translate the color name if we are a custom color, otherwise
			//just use the name of the color itself
			string name = "";
			// A named color never uses the translated text even when a key is given; an unknown
			// key yields an empty string.
			if (_uiResID != null && !_color.IsNamedColor)
				name = ColorNameTranslated(_uiResID);
			else
				name = _color.Name;

			return name;
		}

		private string ColorNameTranslated(string colorName)
		{
			switch (colorName)
			{
				case "METAL_ALUMINUM":
					return ResStr.METAL_ALUMINUM;
				case "METAL_BRASS":
					return ResStr.METAL_BRASS;
				case "METAL_BRONZE":
					return ResStr.METAL_BRONZE;
				case "METAL_COPPER":
					return ResStr.METAL_COPPER;
				case "METAL_STEEL":
					return ResStr.METAL_STEEL;
				case "OFF_WHITE":
					return ResStr.OFF_WHITE;
				case "WOOD_CHERRY":
					return ResStr.WOOD_CHERRY;
				case "WOOD_EBONY":
					return ResStr.WOOD_EBONY;
				case "WOOD_MAHOGANY":
					return ResStr.WOOD_MAHOGANY;
				case "WOOD_MAPLE":
					return ResStr.WOOD_MAPLE;
				case "WOOD_NATURAL":
					return ResStr.WOOD_NATURAL;
				case "WOOD_OAK":
					return ResStr.WOOD_OAK;
				case "WOOD_PINE":
					return ResStr.WOOD_PINE;
				case "WOOD_WALNUT":
					return ResStr.WOOD_WALNUT;
			}

			return string.Empty;
		}

		public override bool Equals(object obj)
		{
			if (obj is ColorWrap)
				return _color == ((ColorWrap)obj)._color;

			return base.Equals(obj);
		}

		public bool Equals(ColorWrap obj)
		{
			return _color == obj._color;
		}

		public static Boolean operator ==(ColorWrap a, ColorWrap b)
		{
			return a.Equals(b);
		}

		public static Boolean operator !=(ColorWrap a, ColorWrap b)
		{
			return !(a == b);
		}

		public override int GetHashCode()
		{
			return _color.GetHashCode();
		}
	}

	#endregion ColorWrap

	#region ColorLookup

	public static class ColorLookup
	{
		/// <summary>
		/// Must match the number of AddToColor calls in InitColors, since GetCustomColors takes
		/// this many entries from the end of the list.
		/// </summary>
		const int _numCustomColors = 14;
		static readonly List<ColorWrap> _colors = InitColors();

		static List<ColorWrap> InitColors()
		{
			//Get the named colors
			List<ColorWrap> colors = GetColors(typeof(Color));

			//Add the custom colors
			AddToColor(colors, 240, 230, 208, "WOOD_NATURAL");
			// Custom colors go after the named ones; their order here is the order GetCustomColors
			// returns.
			AddToColor(colors, 236, 222, 188, "WOOD_PINE");
			AddToColor(colors, 230, 205, 147, "WOOD_OAK");
			AddToColor(colors, 210, 171, 121, "WOOD_MAPLE");
			AddToColor(colors, 165, 115, 78, "WOOD_CHERRY");
			AddToColor(colors, 135, 82, 51, "WOOD_MAHOGANY");
			AddToColor(colors, 102, 75, 49, "WOOD_WALNUT");
			AddToColor(colors, 70, 43, 15, "WOOD_EBONY");

			AddToColor(colors, 170, 170, 170, "METAL_STEEL");
			AddToColor(colors, 210, 210, 210, "METAL_ALUMINUM");
			AddToColor(colors, 117, 97, 53, "METAL_BRONZE");
			AddToColor(colors, 216, 192, 61, "METAL_BRASS");
			AddToColor(colors, 183, 126, 57, "METAL_COPPER");

			AddToColor(colors, 254, 252, 243, "OFF_WHITE");

			return colors;
		}

		static void AddToColor(List<ColorWrap> colors, int red, int green, int blue, string resStr)
		{
			colors.Add(new ColorWrap(Color.FromArgb(red, green, blue), resStr));
		}

		internal static object[] GetCustomColors()
		{
			object[] colors = new object[_numCustomColors];

			//Get the custom colors
			for (int i = 0; i < colors.Length; i++)
				colors[i] = _colors[_colors.Count - _numCustomColors + i];

			return colors;
		}

		private static List<ColorWrap> GetColors(Type type)
		{
			var properties = type.GetProperties();

			//Hardcoded initial capacity takes into account the number of
			//colors that we're going to add. This will improve performance on
			//adding those colors since the list won't have to be resized.
			var colors = new List<ColorWrap>(200);

			foreach (var prop in properties)
			{
				if (prop.PropertyType != typeof(Color))
					continue;

				var getMethod = prop.GetGetMethod();

				if (getMethod == null)
					continue;

				// Keeps getters whose attributes include all three flags; the public static color
				// properties of Color satisfy this, so each named color is read with a null
				// target.
				if ((getMethod.Attributes & (MethodAttributes.Static | MethodAttributes.Family | MethodAttributes.FamANDAssem)) ==
					(MethodAttributes.Static | MethodAttributes.Family | MethodAttributes.FamANDAssem))
				{
					colors.Add(new ColorWrap((Color)prop.GetValue(null, null), null));
				}
			}

			return colors;
		}

		public static Color GetColorFromString(string colorStr)
		{
			//Always returns the color or Color.Empty if not found or empty string

			//We'll get empty strings when the editor is blank so we really don't want to spit an exception
			//because we can't convert that (and we don't want to use an error message)

			ColorConverter colorConvert = new ColorConverter();

			Color color = Color.Empty;

			try
			{
				// This loop starts at index _numCustomColors of the whole list, which begins with
				// the named colors, so it compares names from that index to the end, custom colors
				// included.
				for (int i = _numCustomColors; i < _colors.Count; i++)
				{
					if (String.Compare(_colors[i].ToString(), colorStr, true) == 0)
					{
						color = _colors[i].Color;
						break;
					}
				}

				if (color.IsEmpty)
				{
					// An unrecognized or empty string throws here and is swallowed, so the result
					// stays Color.Empty.
					color = (Color)colorConvert.ConvertFromString(colorStr);

					// Matches on ARGB so an equal value such as 255,0,0 comes back as the listed
					// entry, named "Red", rather than an unnamed color.
					int index = _colors.FindIndex(cw => cw.Color.ToArgb() == color.ToArgb());

					if (index >= 0)
						color = _colors[index].Color;
				}
			}
			catch
			{
			}

			return color;
		}

		public static string GetStringFromColor(Color color)
		{
			// The first entry with the same ARGB wins, so a color equal to a named one is reported
			// by that name.
			int index = _colors.FindIndex(cw => cw.Color.ToArgb() == color.ToArgb());

			string ret;
			if (index >= 0)
			{
				ret = _colors[index].ToString();
			}
			else
			{
				ColorConverter colorConvert = new ColorConverter();
				ret = colorConvert.ConvertToString(color);
			}

			return ret;
		}
	}

	#endregion ColorLookup
}
