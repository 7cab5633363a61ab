/*
 * Holds the drawing settings for an annotation: line, fill, font and text background. The
 * constructor gives every setting a default, so a new instance can be used without further setup.
 */
using System.Drawing;

namespace Ixrerio.UI.Global
{
    internal class AnnotationParams
    {
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public Color FillColor { get; set; }
        public string FontName { get; set; }
        public int FontSize { get; set; }
        public string TextBackground { get; set; }

        public AnnotationParams()
        {
            LineColor = Color.Red;
            LineWidth = 1;
            FillColor = Color.White;
            FontName = "Arial";
            FontSize = 12;
            TextBackground = "Transparent";
        }
    }
}
