/*
 * Copies the drawing settings of one annotation onto another by property assignment: draw type,
 * start and end coordinates, opacity, fill, font and stroke colours, stroke thickness, font size
 * and name, and text.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class AnnotationDocExtensions
	{
		public static void CopyTo( this IAnnotationDoc source, IAnnotationDoc dest )
		{
			dest.DrawType = source.DrawType;
			dest.StartX = source.StartX;
			dest.StartY = source.StartY;
			dest.EndX = source.EndX;
			dest.EndY = source.EndY;
			dest.Opacity = source.Opacity;
			dest.FillColor = source.FillColor;
			dest.FontColor = source.FontColor;
			dest.StrokeColor = source.StrokeColor;
			dest.StrokeThickness = source.StrokeThickness;
			dest.FontSize = source.FontSize;
			dest.FontName = source.FontName;
			dest.Text = source.Text;
		}
	}
}
