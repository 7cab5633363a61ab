/*
 * Copies every drawing and text property of one annotation onto another, one field at a time. The
 * collection-level CopyTo calls this for each item it has just created in the destination
 * collection.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class AnnotationDocExtensions
    {
        public static void CopyTo(this IAnnotationDoc source, IAnnotationDoc dest)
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
