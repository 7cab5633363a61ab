/*
 * Lists the suspended joist bar types, each tagged with a SketchResID resource key, and ends with
 * a hidden Count member.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// Suspended drawing Joist type to be created
    /// </summary>
    public enum JBarTypeID
    {
        [SketchResID("JBAR426_DESC")]
        JBar42,

        [SketchResID("JBAR436_DESC")]
        JBar43,

        [SketchResID("JBAR446_DESC")]
        JBar44,

        [SketchResID("JBAR476_DESC")]
        JBar47,

        [SketchResID("JBAR526_DESC")]
        JBar52,

        [SketchResID("JBAR536_DESC")]
        JBar53,

        [SketchResID("JBAR546_DESC")]
        JBar54,

        [SketchResID("JBAR576_DESC")]
        JBar57,

        /// <summary>
        /// Count is hidden from browsing and, being last with implicit numbering from zero, equals
        /// the number of bar types, eight here.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Count
    }
}
