/*
 * Declares a placed symbol's identity, position, size, overall and per-axis scale, flags for
 * symbol or point, and whether its measurement is hidden.
 */
namespace Sketch.Interface {
	public interface ISymbolBase {
		int Id { get; set; }
		string Name { get; set; }
		double X { get; set; }
		double Y { get; set; }
		double Width { get; set; }
		double Height { get; set; }
		double Scale { get; set; }
		double ScaleX { get; set; }
		double ScaleY { get; set; }
		bool IsSymbol { get; set; }
		bool IsPoint { get; set; }
		bool HideMeasure { get; set; }
	}
}
