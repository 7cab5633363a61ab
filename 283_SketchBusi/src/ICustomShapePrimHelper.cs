/*
 * Declares conversions between model points and screen points for image inspection, each paired
 * with a roof wire face.
 */
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    public interface ICustomShapePrimHelper
    {
        //for only custom shapes
        PointD ImageInspection_ModelToScreen(PointD pt, RoofWireFace face);
        /// <summary>
        /// Unlike the forward conversion, the face comes back through an out parameter instead of
        /// being passed in.
        /// </summary>
        PointD ImageInspection_ScreenToModel(PointD screenPt, out RoofWireFace face);
    }
}
