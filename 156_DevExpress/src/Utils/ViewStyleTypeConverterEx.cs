/*
 * Converts a ViewStyleEx into an InstanceDescriptor for designer code. It picks the shortest of
 * four constructor signatures that still carries the style's options and font when they differ
 * from the defaults. Other values and destination types go to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using Drawing2D = System.Drawing.Drawing2D;

namespace DevExpress.Utils {
	public class ViewStyleTypeConverterEx: ViewStyleTypeConverter {
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
			object value, Type destinationType) {
			if (destinationType == null) {
				throw new ArgumentNullException("destinationType");
			}
			if (destinationType == typeof(InstanceDescriptor) && value is ViewStyleEx) {
				return GetInstanceDescriptor((ViewStyleEx)value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Parameter type lists of the four candidate constructors; entry i pairs with
		/// ctorsFlag[i], and the argument arrays built below follow the same order.
		/// </summary>
		static Type[][] ctors = new Type[][] {
											 new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(bool), typeof(HorzAlignment), typeof(VertAlignment), typeof(Image), typeof(Color), typeof(Color), typeof(Color), typeof(Drawing2D.LinearGradientMode) },
											 new Type[] { typeof(string), typeof(string), typeof(string), typeof(StyleOptions), typeof(bool), typeof(bool), typeof(bool), typeof(HorzAlignment), typeof(VertAlignment), typeof(Image), typeof(Color), typeof(Color), typeof(Color), typeof(Drawing2D.LinearGradientMode) },
											 new Type[] { typeof(string), typeof(string), typeof(Font), typeof(string), typeof(bool), typeof(bool), typeof(bool), typeof(HorzAlignment), typeof(VertAlignment), typeof(Image), typeof(Color), typeof(Color), typeof(Color), typeof(Drawing2D.LinearGradientMode) },
											 new Type[] { typeof(string), typeof(string), typeof(Font), typeof(string), typeof(StyleOptions), typeof(bool), typeof(bool), typeof(bool), typeof(HorzAlignment), typeof(VertAlignment), typeof(Image), typeof(Color), typeof(Color), typeof(Color), typeof(Drawing2D.LinearGradientMode) },
											 }; 
		/// <summary>
		/// A set MinusOptions bit means the options are left out of the constructor, and a set
		/// MinusFont bit means the font is left out.
		/// </summary>
		[Flags]
		enum PersistFlags { MinusFontOptions = 3, MinusOptions = 1, MinusFont = 2, All = 7 };
		static PersistFlags [] ctorsFlag = new PersistFlags[] {
																  PersistFlags.MinusFontOptions,
																  PersistFlags.MinusFont,
																  PersistFlags.MinusOptions,
																  PersistFlags.All };

		/// <summary>
		/// Starts with both bits set and clears one for each value that differs. Example: different
		/// options with the default font give 3 &amp; ~1 = MinusFont, index 1, the constructor with
		/// StyleOptions but no Font. A different font alone gives MinusOptions, index 2. Both
		/// differing gives 0, which matches no entry, so it falls back to the last, full
		/// constructor.
		/// </summary>
		private static InstanceDescriptor GetInstanceDescriptor(ViewStyleEx style) {
			ConstructorInfo ctor = null;
			PersistFlags flags = PersistFlags.MinusFontOptions;
			if (style.Options != ViewStyle.DefaultStyleOptions) flags &= ~PersistFlags.MinusOptions;
			if (style.Font != ViewStyle.DefaultFont) flags &= ~PersistFlags.MinusFont;
			int ctorNum = -1;
			for(int i = 0; i < ctorsFlag.Length; i ++) {
				if (ctorsFlag[i] == flags) {
					ctorNum = i;
					break;
				}
			}
			if (ctorNum == -1) ctorNum = ctorsFlag.Length - 1;
			// Looked up on the runtime type, which must declare the exact signature; otherwise
			// null is returned and no descriptor is produced.
			ctor = style.GetType().GetConstructor(ctors[ctorNum]);
			if(ctor == null) {
				return null;
			}
			object[] argsCtor = null;
			// Each argument array must match its ctors entry in count and order; for example, case
			// 1 inserts Options after ParentStyleName.
			switch(ctorNum) {
				case (0):
					argsCtor = new object[] { 
												style.StyleName,
												style.StyleCreator,
												style.ParentStyleName,
												style.DrawEndEllipsis,
												style.WordWrap,
												style.DrawFocusRect,
												style.HAlignment,
												style.VAlignment,
												style.Image,
												style.BackColor,
												style.ForeColor,
												style.BackColor2,
												style.GradientMode
											};
					break;
				case (1):
					argsCtor = new object[] {
												style.StyleName,
												style.StyleCreator,
												style.ParentStyleName,
												style.Options,
												style.DrawEndEllipsis,
												style.WordWrap,
												style.DrawFocusRect,
												style.HAlignment,
												style.VAlignment,
												style.Image,
												style.BackColor,
												style.ForeColor,
												style.BackColor2,
												style.GradientMode
											};
					break;
				case (2):
					argsCtor = new object[] { 
												style.StyleName,
												style.StyleCreator,
												style.Font,
												style.ParentStyleName,
												style.DrawEndEllipsis,
												style.WordWrap,
												style.DrawFocusRect,
												style.HAlignment,
												style.VAlignment,
												style.Image,
												style.BackColor,
												style.ForeColor,
												style.BackColor2,
												style.GradientMode
											};
					break;
				default:
					argsCtor = new object[] {
												style.StyleName,
												style.StyleCreator,
												style.Font,
												style.ParentStyleName,
												style.Options,
												style.DrawEndEllipsis,
												style.WordWrap,
												style.DrawFocusRect,
												style.HAlignment,
												style.VAlignment,
												style.Image,
												style.BackColor,
												style.ForeColor,
												style.BackColor2,
												style.GradientMode
											};
					break;
			}
			return new InstanceDescriptor(ctor, argsCtor);
		}
	}
}
