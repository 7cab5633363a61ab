namespace Ixrerio.Busi
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// A bindable drawing annotation with shape, line, fill, opacity, text and font settings.
	/// </summary>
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
	    /// <summary>
	    /// Shared by all instances. Only these names can be set as FontName.
	    /// </summary>
	    static ICollection<string> _fonts = new Collection<string> {"Arial","Times New Roman","Courier"};
		#endregion

		public Annotation()
		{
			DrawType = AnnotationDrawType.Line;
			StrokeThickness = 1;
			Opacity = 0.75;
			Fill = Colors.Gray;
			Stroke = Colors.Black;
			StartPoint = EndPoint = new Point(0, 0);
            Text = string.Empty;
            FontSize = 11;
            // Defaults to the first listed font, Arial.
            FontName = FontCollection.First();
		}

		/// <summary>
		/// Copies every setting of the source annotation. Points are value types, so the copy does
		/// not share them with the source.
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

		/// <summary>
		/// StartPoint, EndPoint and DrawType raise no change notification, so bindings will not see
		/// updates to them.
		/// </summary>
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
                // A name not in FontCollection is ignored, and the previous font is kept. The
                // change event still fires, so bound controls show the retained value again.
                if (FontCollection.Contains(value))
                    _fontName = value;
	            OnChange("FontName");
	        }
	    }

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
		}

		#endregion
	}
}
