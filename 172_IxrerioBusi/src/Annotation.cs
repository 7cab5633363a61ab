/*
 * Holds the settings of one drawn annotation, namely shape type, end points, fill and stroke
 * colours, opacity, stroke thickness, text and font, for data binding. The setters of the notified
 * properties go through OnChange, which raises PropertyChanged and then the AnnotationChanged
 * callback. DrawType, StartPoint and EndPoint are plain auto-properties and raise nothing.
 * Settings can be copied from another instance or loaded from and written to an AnnotationDoc,
 * where colours are packed as 24-bit RGB.
 */
namespace Ixrerio.Busi
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;
	using Core.Data;

	public class Annotation : INotifyPropertyChanged
	{
		#region Private fields

	    private string _text = string.Empty;
		private double _strokeThickness;
		private Color _fill;
		private Color _stroke;
		private double _opacity;
		private int _fontSize;
	    private string _fontName;
	    private Color _fontColor;
	    /// <summary>
	    /// Static and shared by every instance; FontName accepts only names in it, and
	    /// FontCollection exposes this same collection.
	    /// </summary>
	    static ICollection<string> _fonts = new Collection<string> {"Arial","Times New Roman","Courier"};
		#endregion

		public Annotation()
		{
			// No handlers are attached yet during construction, so the setters' notifications
			// reach no one here.
			DrawType = AnnotationDrawType.Line;
			StrokeThickness = 1;
			Opacity = 0.75;
			Fill = Colors.Gray;
			Stroke = Colors.Black;
			StartPoint = EndPoint = new Point(0, 0);
            Text = string.Empty;
            FontSize = 11;
            // Takes the first name in the collection, Arial.
            FontName = FontCollection.First();
            // Black, as 041's annotation editor reads stored settings that have no font colour.
            FontColor = Colors.Black;
		}

		/// <summary>
		/// Copies the settings only; the copy has no PropertyChanged subscribers and no
		/// AnnotationChanged callback.
		/// </summary>
		public Annotation(Annotation annotation)
		{
			DrawType = annotation.DrawType;
			Stroke = annotation.Stroke;
			StrokeThickness = annotation.StrokeThickness;
			Opacity = annotation.Opacity;
			Fill = annotation.Fill;

			StartPoint = annotation.StartPoint;
			EndPoint = annotation.EndPoint;
            FontSize = annotation.FontSize;
            FontName = annotation.FontName;

            Text = annotation.Text;
            FontColor = annotation.FontColor;
		}
		/// <summary>
		/// Reads the settings stored in the user's last-used annotation settings (written for 041's annotation editor:
		/// the tree lacks it). Colours are stored as RGB in the low 24 bits, read back opaque (as the photo annotations
		/// of 041's ImageViewerControlModel); the font colour only when one is stored.
		/// </summary>
		public Annotation(AnnotationDoc doc) : this()
		{
			// this() has already run, so a stored font name outside FontCollection leaves the
			// default Arial in place.
			DrawType = (AnnotationDrawType)doc.DrawType;
			StartPoint = new Point(doc.StartX, doc.StartY);
			EndPoint = new Point(doc.EndX, doc.EndY);
			Opacity = doc.Opacity;
			Fill = ColorFromUInt(doc.FillColor);
			Stroke = ColorFromUInt(doc.StrokeColor);
			StrokeThickness = doc.StrokeThickness;
			FontSize = doc.FontSize;
			FontName = doc.FontName;
			Text = doc.Text;
			if (doc.HasFontColor)
				FontColor = ColorFromUInt(doc.FontColor.Value);
		}

		/// <summary>Writes these settings into the document and returns it.</summary>
		public AnnotationDoc FillAnnotationDoc(AnnotationDoc doc)
		{
			doc.DrawType = (int)DrawType;
			doc.StartX = StartPoint.X;
			doc.StartY = StartPoint.Y;
			doc.EndX = EndPoint.X;
			doc.EndY = EndPoint.Y;
			doc.Opacity = Opacity;
			doc.FillColor = UIntFromColor(Fill);
			doc.StrokeColor = UIntFromColor(Stroke);
			doc.StrokeThickness = StrokeThickness;
			doc.FontSize = FontSize;
			doc.FontName = FontName;
			doc.Text = Text;
			// The font colour is written on every save, unlike the conditional read in the
			// AnnotationDoc constructor.
			doc.FontColor = UIntFromColor(FontColor);
			return doc;
		}

		private static Color ColorFromUInt(uint color)
		{
			// Bits 16 to 23 give red, 8 to 15 green and 0 to 7 blue, and the top byte is ignored;
			// for example 0x336699 becomes opaque R 0x33, G 0x66, B 0x99.
			return Color.FromArgb(255, (byte)((color >> 16) & 0xFF), (byte)((color >> 8) & 0xFF), (byte)(color & 0xFF));
		}

		private static uint UIntFromColor(Color color)
		{
			// The alpha channel is dropped, so a colour read back through ColorFromUInt is opaque.
			return (uint)(color.R << 16) | (uint)(color.G << 8) | color.B;
		}

		public AnnotationDrawType DrawType { get; set; }

		public double StrokeThickness
		{
			get { return _strokeThickness; }
			set
			{
				_strokeThickness = value;
				OnChange("StrokeThickness");
			}
		}

		public Color Fill
		{
			get { return _fill; }
			set
			{
				_fill = value;
				OnChange("Fill");
			}
		}

		public Color Stroke
		{
			get { return _stroke; }
			set
			{
				_stroke = value;
				OnChange("Stroke");
			}
		}

		public double Opacity
		{
			get { return _opacity; }
			set
			{
				_opacity = value;
				OnChange("Opacity");
			}
		}

		public Point StartPoint { get; set; }

		public Point EndPoint { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnChange("Text");
            }
        }

	    public int FontSize
	    {
	        get { return _fontSize; }
	        set
	        {
	            _fontSize = value; 
                OnChange("FontSize");
	        }
	    }

	    public string FontName
	    {
	        get { return _fontName; }
	        set
	        {
                // A name not in FontCollection, including null, is ignored, but the change event
                // still fires and the old name stays.
                if (FontCollection.Contains(value))
                    _fontName = value;
	            OnChange("FontName");
	        }
	    }

	    public Color FontColor
	    {
	        get { return _fontColor; }
	        set
	        {
	            _fontColor = value;
	            OnChange("FontColor");
	        }
	    }

	    /// <summary>Called after any change of a setting (041's annotation editor marks the image changed).</summary>
	    public System.Action AnnotationChanged { get; set; }

	    public static ICollection<string> FontCollection
	    {
            get { return _fonts; }
	    }
        
        public bool IsText
        {
            get { return (AnnotationDrawType.Text == DrawType); }
        }

	    #region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnChange(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
			// Runs after the PropertyChanged handlers for every notified setter, even when the
			// value is unchanged.
			AnnotationChanged?.Invoke();
		}

		#endregion
	}
}
