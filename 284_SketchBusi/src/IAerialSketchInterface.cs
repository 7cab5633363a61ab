/*
 * Read-only view of an aerial image source: a darkened boxed image, the source width and height,
 * and a grab-cut rectangle.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using static Sketch.Sys.Symbols;
using Sketch.CoreInterface;
//
//	eascvw_cls Interface
//
namespace Sketch.Busi
{
    public interface IAerialSketchInterface
    {
        BoxedImage DarkenedImage { get; }
        int SourceWidth { get; }
        int SourceHeight { get; }
        IntRectangle GrabCutRect { get; }
    };

}
