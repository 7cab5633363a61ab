/*
 * One drawn annotation: an integer draw type, start and end points, opacity, colours packed as
 * unsigned integers, stroke thickness, font and text. FontColor is the only colour that can be
 * unset.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IAnnotationDoc
    {
        int DrawType { get; set; }
        double StartX { get; set; }
        double StartY { get; set; }
        double EndX { get; set; }
        double EndY { get; set; }
        double Opacity { get; set; }
        uint FillColor { get; set; }
        uint? FontColor { get; set; }
        uint StrokeColor { get; set; }
        double StrokeThickness { get; set; }
        int FontSize { get; set; }
        string FontName { get; set; }
        string Text { get; set; }
    }
}
