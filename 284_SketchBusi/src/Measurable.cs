using System;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
/// <summary>
/// This was a mistake in the way I collapsed measurements, they were added for you on measurable, but not all things measurable.
/// This is my central point for making sure measuremnts are or aren't allowed.
/// </summary>

    [Serializable]
    public abstract class Measurable : IMeasurable
    {
        protected Measurable()
        {
        }

        #region virtual IMeasurable Members

        /// <summary>
        /// Default for objects that supply nothing: adds no measurements and reports false so
        /// callers can skip them.
        /// </summary>
        public virtual bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            return false;
        }

        /// <summary>
        /// Both points are set to the origin because out parameters must be assigned even when
        /// there is no measurement.
        /// </summary>
        public virtual bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            return false;
        }

        public virtual bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
        {
            pt = vec = PointD.Origin;
            return false;
        }

        public virtual bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
        {
            return false;
        }

        public virtual bool IsHideMeasurements()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Right now only the roof is hiding measurements.
        /// </summary>
        public static bool AllowMeasurements(Document doc, Base obj)
        {
            if (obj != null)
            {
                // Roof objects and their wireframe parts are always allowed, whatever the working
                // view's flags say.
                if (obj.IsA(TypeID.Roof2) || obj.IsA(TypeID.Roof2FP) || obj.IsA(TypeID.RoofWireFrameGroup) || 
                    obj.IsA(TypeID.RoofWireFrame2) || obj.IsA(TypeID.RoofWireLine) || obj.IsA(TypeID.RoofWireFace))
                {
                    return true;
                }
            }

            // The working view is fetched by name on every call, so renaming that view silently
            // changes this result.
            View pView = doc.GetView("--Internal Working View--");
            // Everything else is allowed only when the working view exists and its external
            // display flag 4 is off; with no such view, measuring is refused.
            if (pView != null && !pView.IsExtDisplayFlagOn(4))
            {
                return true;
            }

            return false;
        }
    }
}
