/*
 * Saves a table of view styles to an XML file and reads such files back, merging each loaded style
 * into the matching table entry. SaveStyles writes a "ViewStyles" root with one "style" element
 * per entry through WriteStyle. LoadStyles parses the file, and LoadStyle rebuilds each style from
 * its child elements, turning color text back into colors with ColorFromString before copying the
 * result onto the table entry. A failure in one style is swallowed, so the rest still load. The
 * file also holds ControlUtils, which reads mouse button state and places popups inside a screen's
 * working area, and an attribute that carries an ImageList or a name for properties.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils {
	public class StyleLayout {
		static public void SaveStyles(string fileName, ViewStyleHashtable styles, string appName) {
			XmlTextWriter tw = new XmlTextWriter(fileName, Encoding.UTF8);
			tw.Formatting = Formatting.Indented;
			tw.WriteStartElement("ViewStyles");
			tw.WriteAttributeString("version", "1.0");
			tw.WriteAttributeString("application", appName);
			// The hashtable is enumerated directly, so the order of style elements follows
			// hashtable enumeration, not the order the styles were added.
			foreach(System.Collections.DictionaryEntry entry in styles) {
				WriteStyle(tw, entry.Value as ViewStyle);
			}
			tw.WriteEndElement();
			tw.Close();
		}
		static private void WriteStyle(XmlTextWriter tw, ViewStyle vs) {
			tw.WriteStartElement("style");
			tw.WriteAttributeString("name", vs.StyleName);
			// Colors are written with Color.ToString, which gives text such as "Color [Red]" or
			// "Color [A=255, R=10, G=20, B=30]"; ColorFromString parses this text back.
			tw.WriteElementString("BackColor", vs.BackColor.ToString()); 
			// The gradient fields exist only on ViewStyleEx, so plain styles omit them and loading
			// leaves those properties at their defaults.
			if(vs is ViewStyleEx) {
				tw.WriteElementString("BackColor2", ((ViewStyleEx)vs).BackColor2.ToString());
				tw.WriteElementString("GradientMode", ((ViewStyleEx)vs).GradientMode.ToString());
			}
			tw.WriteElementString("ForeColor", vs.ForeColor.ToString());
			// The font is stored as three separate elements, and LoadStyle rebuilds it only when
			// all three are present.
			tw.WriteElementString("FontName", vs.Font.Name);
			tw.WriteElementString("FontSize", vs.Font.Size.ToString());
			tw.WriteElementString("FontStyle", vs.Font.Style.ToString());
			tw.WriteElementString("StyleOptions", vs.Options.ToString());
			tw.WriteElementString("HAlignment", vs.HAlignment.ToString());
			tw.WriteElementString("VAlignment", vs.VAlignment.ToString());
			tw.WriteElementString("DrawEndEllipsis", vs.DrawEndEllipsis.ToString());
			tw.WriteElementString("DrawFocusRect", vs.DrawFocusRect.ToString());
			tw.WriteElementString("WordWrap", vs.WordWrap.ToString());
			// An empty parent name is written as "None" so the element still has a text child,
			// because LoadStyle skips elements without one; loading maps "None" back to an empty
			// name.
			tw.WriteElementString("ParentStyleName", vs.ParentStyleName.Length == 0 ? "None" : vs.ParentStyleName);
			tw.WriteEndElement();
		}
		static public void LoadStyles(string fileName, ViewStyleHashtable styles, bool showMessages) {
			// Defaults newStyles to true, so styles that are not already in the table are added.
			LoadStyles(fileName, styles, showMessages, true);
		}
		static public void LoadStyles(string fileName, ViewStyleHashtable styles, bool showMessages, bool newStyles) {
			XmlDocument doc = new XmlDocument();
			// If loading fails, a message is shown only when asked; the document then has no root
			// element and nothing is loaded.
			try {
				doc.Load(fileName);
			} catch {
				if(showMessages) MessageBox.Show("Wrong file format...", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// Files whose root element is not "ViewStyles" are ignored silently.
			if(doc.DocumentElement != null && doc.DocumentElement.Name == "ViewStyles")
				LoadStyles(doc.DocumentElement.ChildNodes, styles, newStyles);
		}
		static private void LoadStyles(XmlNodeList list, ViewStyleHashtable styles, bool newStyles) {
			for(int i = 0; i < list.Count; i ++) {
				// Children other than "style" are skipped. An exception while reading one style is
				// discarded, and because the style is built detached and copied into the table
				// last, a style that fails while being read leaves the table unchanged.
				if(list.Item(i).Name == "style") 
					try {
						LoadStyle(list.Item(i), styles, newStyles);
					}catch {
					}
			}
		}
		/// <summary>
		/// Recognizes Color.ToString text by its "Color" prefix and a '['; hexadecimal strings fail
		/// this test, so callers read them as ARGB integers instead.
		/// </summary>
		static private bool ValidStringForColor(string s) {
			int n = s.IndexOf("[");
			if(s.Substring(0, 5) != "Color" || n == -1) return false;
			return true;
		}
		/// <summary>
		/// Takes the text between '[' and the final character, then cuts out each number. For
		/// "Color [A=255, R=10, G=20, B=30]" the inner text is "A=255, R=10, G=20, B=30". Alpha
		/// runs from index 2 up to two characters before "R=": Substring(2, 3) gives "255". Each
		/// later value starts 4 characters after the previous end, skipping ", R=", and runs up to
		/// two characters before the next letter. That gives "10", "20", and finally "30", which
		/// runs to the end of the text.
		/// </summary>
		static private Color ColorFromString(string s) {
			if (!ValidStringForColor(s)) return Color.Empty;
			
			int k1 = s.IndexOf("[") + 1;
			string cat1 = s.Substring(k1, s.Length - k1 - 1);
			
			if(cat1.Substring(0, 2) == "A=") {
				
				string cat = cat1;
				int k = 2;			
				int k2 = k;
				int k3 = cat1.IndexOf("R=") - 2;
				
				int a = Convert.ToInt32(cat.Substring(k, k3-k2));
				int k5 = k3;
				int r = Convert.ToInt32(cat1.Substring(k5+4, (k2 = cat1.IndexOf("G=") - 2)-k5-4));
				int k6 = k2;
				int g = Convert.ToInt32(cat1.Substring(k6+4, (k3 = cat1.IndexOf("B=") - 2)-k6-4));
				int k7 = k3;
				int b = Convert.ToInt32(cat1.Substring(k7+4, cat1.Length-k7-4));
				return Color.FromArgb(a, r, g, b);
			} else {
				// Text without "A=" is treated as a known color name, for example "Red" from
				// "Color [Red]".
				return Color.FromName(cat1);
			}
		}
		/// <summary>
		/// Only the first enumerated entry is examined. An empty table gives false, so loaded
		/// styles then become plain ViewStyle objects.
		/// </summary>
		static private bool IsStyleEx(ViewStyleHashtable styles) {
			bool result = false;
			foreach(System.Collections.DictionaryEntry entry in styles) {
				result = entry.Value is ViewStyleEx;
				break;
			}
			return result;
		}

		/// <summary>
		/// Reads the "name" attribute; if it is missing, an exception is thrown, which LoadStyles
		/// discards.
		/// </summary>
		static private void LoadStyle(XmlNode node, ViewStyleHashtable styles, bool newStyles) {
			string fName = "";
			string fSize = "";
			string fStyle = "";
			ViewStyle st;
			if(IsStyleEx(styles)) 
				st = new ViewStyleEx(node.Attributes["name"].Value, "");
			else
				st = new ViewStyle(node.Attributes["name"].Value, "");
			
			for(int i = 0; i < node.ChildNodes.Count; i ++) {
				XmlNode node1 = node.ChildNodes.Item(i);
				// Elements without a text child are skipped, and the property keeps its default.
				if(node1 == null || node1.FirstChild == null) continue;
				XmlNode node2 = node1.FirstChild;
				switch(node1.Name) {
					case "BackColor": 
						if(ValidStringForColor(node2.Value))
							st.BackColor = ColorFromString(node2.Value);
						else st.BackColor = Color.FromArgb(Convert.ToInt32(node2.Value, 16));
						break;
					case "BackColor2":
						// Unlike BackColor, BackColor2 accepts only Color text; it is dropped for
						// plain styles.
						if(st is ViewStyleEx && ValidStringForColor(node2.Value))
							((ViewStyleEx)st).BackColor2 = ColorFromString(node2.Value);
						break;
					case "GradientMode":
						if(st is ViewStyleEx) 
							((ViewStyleEx)st).GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)Enum.Parse(typeof(System.Drawing.Drawing2D.LinearGradientMode), node2.Value);
						break;
					case "ForeColor":
						if(ValidStringForColor(node2.Value))
							st.ForeColor = ColorFromString(node2.Value);
						else st.ForeColor = Color.FromArgb(Convert.ToInt32(node2.Value, 16));
						break;
					case "FontName": fName = node2.Value; break;
					case "FontSize": fSize = node2.Value; break;
					case "FontStyle": fStyle = node2.Value; break;
					case "StyleOptions" :st.Options = (StyleOptions)Enum.Parse(typeof(StyleOptions), node2.Value); break;
					case "HAlignment" :st.HAlignment = (HorzAlignment)Enum.Parse(typeof(HorzAlignment), node2.Value); break;
					case "VAlignment" :st.VAlignment = (VertAlignment)Enum.Parse(typeof(VertAlignment), node2.Value); break;
					case "DrawEndEllipsis" :st.DrawEndEllipsis = Convert.ToBoolean(node2.Value); break;
					case "DrawFocusRect" :st.DrawFocusRect = Convert.ToBoolean(node2.Value); break;
					case "WordWrap" :st.WordWrap = Convert.ToBoolean(node2.Value); break;
					case "ParentStyleName" :st.ParentStyleName = node2.Value == "None" ? "": node2.Value; break;
				}
			}
			// The font is replaced only when all three parts were read. A bad size or style name
			// is swallowed, and the new style keeps its own default font.
			if(fName.Length > 0 && fSize.Length > 0 && fStyle.Length > 0) {
				try {
					Font font = new Font(fName, Convert.ToSingle(fSize), 
						(FontStyle)Enum.Parse(typeof(FontStyle), fStyle));
					st.Font = font;
				}catch {
				}
			}
			// The lookup uses the name from the file. A missing entry is created through
			// styles.Add only when newStyles is true; otherwise the loaded style is discarded.
			ViewStyle orig = styles[st.StyleName];
			if(orig == null) {
				if(!newStyles)
					return;
				orig = styles.Add(st.StyleName, "");
			}
			// The loaded values are copied onto the object already in the table rather than
			// replacing it.
			st.AssignTo(orig);
		}
	}

	public class ControlUtils {
		[System.Runtime.InteropServices.DllImport("USER32.dll")]
		static extern short GetAsyncKeyState(int vKey);

		/// <summary>
		/// Polls virtual keys 1, 2 and 4 (the left, right and middle buttons). Any nonzero result
		/// counts as pressed, including the low bit that reports a press since an earlier call.
		/// </summary>
		public static MouseButtons MouseButtons {
			get {
				MouseButtons mouseButtons = MouseButtons.None;
				if(GetAsyncKeyState(0x01) != 0)
					mouseButtons |= MouseButtons.Left;
				if(GetAsyncKeyState(0x02) != 0)
					mouseButtons |= MouseButtons.Right;
				if(GetAsyncKeyState(0x04) != 0)
					mouseButtons |= MouseButtons.Middle;
				return mouseButtons;
			}
		}
		/// <summary>
		/// Places the popup at bottomLocation, or flips it above topLocation when the bottom
		/// overflow is positive and larger than the top overflow. Example: with a working area from
		/// 0 to 768, bottom Y 700, top Y 680 and height 200, botOverflow is 132 and topOverflow is
		/// -480, so Y becomes 480.
		/// </summary>
		public static Point CalcLocation(Point bottomLocation, Point topLocation, Size popupSize) {
			Point menuLoc = bottomLocation;
			System.Drawing.Rectangle monitorBounds = SystemInformation.WorkingArea;
			// With several monitors, the working area of the monitor under the bottom point is
			// used; when both points are on the same monitor, that shared monitor is used.
			if(SystemInformation.MonitorCount > 1) {
				Screen bottomMonitor = Screen.FromPoint(bottomLocation);
				Screen topMonitor = Screen.FromPoint(topLocation);
				if(bottomMonitor.Equals(topMonitor))
					monitorBounds = topMonitor.WorkingArea;
				else
					monitorBounds = bottomMonitor.WorkingArea;
			}
			int botOverflow = (bottomLocation.Y + popupSize.Height) - monitorBounds.Bottom;
			int topOverflow = monitorBounds.Top - (topLocation.Y - popupSize.Height);
			if((botOverflow > 0) && (botOverflow > topOverflow)) {
				menuLoc = topLocation;
				menuLoc.Y -= popupSize.Height;
			}
			// The right edge is clamped first and the left edge last, so a popup wider than the
			// area ends up aligned to the left edge.
			if(menuLoc.X + popupSize.Width > monitorBounds.Right) {
				menuLoc.X = monitorBounds.Right - popupSize.Width;
			}
			if(menuLoc.X < monitorBounds.Left) {
				menuLoc.X = monitorBounds.Left;
			}
			return menuLoc;
		}
	}

	/// <summary>
	/// Marks a property with either an ImageList instance or a name. Only the name is exposed
	/// publicly; the list is kept in a protected field for subclasses.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Property)]
	public class ImageListAttribute :Attribute {
		protected ImageList imageList;
		protected string name;
		public ImageListAttribute(ImageList imageList) {
			this.imageList = imageList;
		}
		public ImageListAttribute(string name) { this.name = name; }
		public string Name {
			get { return name; }
			set { name = value; }
		}
	}
}
