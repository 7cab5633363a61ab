// Stand-in, written for this project: small DevExpress.Utils types (delegates of ViewStyle and
// ViewStyleHashtable, the graphics cache, the tool tip window, the serialization hooks, the frame
// base), written from how the project's code uses them. Not the vendor's code.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Paint;

namespace DevExpress.Utils {
	public delegate void ViewStyleGetDefaultHorzAlignment(object sender, out HorzAlignment align);
	public delegate void CheckIsNeedSerializeStyleEventHandler(object sender, CheckIsNeedSerializeStyleEventArgs e);
	public delegate void CreateViewStyleEventHandler(object sender, CreateViewStyleEventArgs e);
}

namespace DevExpress.Utils.Drawing {
	// Hands out brushes and pens by colour for one Graphics, creating each once; Clear disposes them.
	public class GraphicsCache : IDisposable {
		System.Drawing.Graphics graphics;
		XPaint paint;
		Hashtable brushes = new Hashtable(), pens = new Hashtable();
		public GraphicsCache(System.Drawing.Graphics graphics) : this(graphics, null) { }
		public GraphicsCache(System.Drawing.Graphics graphics, XPaint paint) {
			this.graphics = graphics;
			this.paint = paint;
		}
		public System.Drawing.Graphics Graphics { get { return graphics; } set { graphics = value; } }
		public XPaint Paint { get { return paint == null ? XPaint.Graphics : paint; } set { paint = value; } }
		public Brush GetSolidBrush(Color color) {
			Brush b = brushes[color] as Brush;
			if(b == null) brushes[color] = b = new SolidBrush(color);
			return b;
		}
		public Pen GetPen(Color color) {
			Pen p = pens[color] as Pen;
			if(p == null) pens[color] = p = new Pen(color);
			return p;
		}
		public Brush GetGradientBrush(Rectangle rect, Color color1, Color color2, LinearGradientMode mode) {
			if(rect.Width <= 0 || rect.Height <= 0) return GetSolidBrush(color1);
			return new LinearGradientBrush(rect, color1, color2, mode);
		}
		public void Clear() {
			foreach(Brush b in brushes.Values) b.Dispose();
			foreach(Pen p in pens.Values) p.Dispose();
			brushes.Clear();
			pens.Clear();
		}
		public void Dispose() { Clear(); }
	}
}

namespace DevExpress.Utils.Serializing {
	public interface IXtraSerializable {
		void OnStartSerializing();
		void OnEndSerializing();
		void OnStartDeserializing();
		void OnEndDeserializing();
	}
}
