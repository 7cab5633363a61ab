using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    ///<summary>
    ///Enumeration for lining constuction
    ///</summary>
    public enum LiningConstructionID
    {
        /// <summary>
        /// Irregular is hidden from browsers and shown with a multiple-values text, for selections
        /// whose members have differing linings.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [SketchResID("XC_CM_MULT")]
        Irregular = -1,

        /// <summary>
        /// No lining required
        /// </summary>
        [SketchResID("NONE")]
        None = 0,

        /// <summary>
        /// Boths lining on one layer each side
        /// </summary>
        [SketchResID("BOTH_SIDES")]
        Both = 1,

        /// <summary>
        /// Side 0 lining (assumes lining for a complete framing member is on one side)
        /// </summary>
        [SketchResID("LINING_SIDE")]
        Side0 = 2,

        /// <summary>
        /// Side 1 lining (assumes lining for a complete framing member is on one side)
        /// </summary>
        [SketchResID("LINING_SIDE")]
        Side1 = 3,

        //WARNING: SUPPORTS DISPLAY ONLY: No additional functionality added
        // for this lining construction type at this time.
        /// <summary>
        /// Lining is required with no information on location
        /// </summary>
        [SketchResID("YES")]
        Yes = 4,

        //Magic count number -- not some type availabled to user
        [System.ComponentModel.Browsable(false)]
        Count = 5,
    }
}
