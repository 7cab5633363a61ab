namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Represents an individual annotation.
    /// </summary>
    public interface IAnnotationDoc
    {
        /// <summary>
        /// Gets or sets the draw type of the item.
        /// </summary>
        int DrawType { get; set; }

        /// <summary>
        /// Gets or sets the x coordinate of the starting point when annotation is created.
        /// </summary>
        double StartX { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate of the starting point when annotation is created.
        /// </summary>
        double StartY { get; set; }

        /// <summary>
        /// Gets or sets the x coordinate of the ending point when annotation is created.
        /// </summary>
        double EndX { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate of the ending point when annotation is created.
        /// </summary>
        double EndY { get; set; }

        /// <summary>
        /// Gets or sets the opacity value of when the annotation is created.
        /// </summary>
        double Opacity { get; set; }

        /// <summary>
        /// Gets or sets the argb fill color of the annotation.
        /// </summary>
        uint FillColor { get; set; }

        /// <summary>
        /// Gets or sets the argb font color of the annotation.
        /// </summary>
        uint? FontColor { get; set; }

        /// <summary>
        /// Gets or sets the argb stroke color of the annotation.
        /// </summary>
        uint StrokeColor { get; set; }

        /// <summary>
        /// Gets or sets the stroke thickness of the annotation.
        /// </summary>
        double StrokeThickness { get; set; }

        /// <summary>
        /// Gets or sets the font size of the annotation.
        /// </summary>
        int FontSize { get; set; }

        /// <summary>
        /// Gets or sets the font name of the annotation.
        /// </summary>
        string FontName { get; set; }

        /// <summary>
        /// Gets or sets the text value of the annotation.
        /// </summary>
        string Text { get; set; }
    }
}
