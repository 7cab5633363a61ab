using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Res;
using Sketch.Sys.Transforms;
using Sketch.Sys.Symbols;
using Sketch.Data.Utilities;
using Sketch.Utilities;
using Sketch.CoreInterface;
using Transform = Sketch.CoreInterface.Transform;
using Transform2D = Sketch.CoreInterface.Transform2D;
//
//	eascvw_cls Interface
//
namespace Sketch.Busi
{
    /// <summary>
    /// Image data and source dimensions that aerial sketching exposes to callers.
    /// </summary>
    public interface IAerialSketchInterface
    {
        BoxedImage DarkenedImage { get; }
        int SourceWidth { get; }
        int SourceHeight { get; }
        /// <summary>
        /// Rectangle in integer source-image coordinates.
        /// </summary>
        IntRectangle GrabCutRect { get; }
    };

}
