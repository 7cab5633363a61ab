using Sketch.CoreEnumerations;
using Sketch.Utils;
namespace Sketch.Interface
{
    /// <summary>
    /// Values run from 0 without gaps, so Count 7 equals the number of door types and can size
    /// arrays indexed by this enum.
    /// </summary>
    public enum DoorTypeID
    {
        /// <summary>
        /// Unlike the other members, the UiName key here is STANDARD rather than the member name.
        /// </summary>
        [UiName("STANDARD")]
        SKT_DT_STANDARD = 0,
        [UiName("SKT_DT_BIFOLD")]
        SKT_DT_BIFOLD = 1,
        [UiName("SKT_DT_SLIDING")]
        SKT_DT_SLIDING = 2,
        [UiName("SKT_DT_DUTCH")]
        SKT_DT_DUTCH = 3,
        [UiName("SKT_DT_POCKET")]
        SKT_DT_POCKET = 4,
        [UiName("SKT_DT_OVERHEAD")]
        SKT_DT_OVERHEAD = 5,
        [UiName("SKT_DT_GATE")]
        SKT_DT_GATE = 6,
        [System.ComponentModel.Browsable(false)]
        Count = 7,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [System.ComponentModel.Browsable(false)]
        SHED,
        [System.ComponentModel.Browsable(false)]
        SINGLEHUNG,
        [System.ComponentModel.Browsable(false)]
        Curtain,
        [System.ComponentModel.Browsable(false)]
        LOUVERED,
        [System.ComponentModel.Browsable(false)]
        Double,
        // A door drawn from a 3D model (PlaceOpen3D skips the model door's placement checks).
        [System.ComponentModel.Browsable(false)]
        dis_DOORTYPE_MODEL,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        [System.ComponentModel.Browsable(false)]
        HOLLOW
    };

    /// <summary>
    /// Values run from 0 without gaps, so Count 5 equals the number of styles.
    /// </summary>
    public enum DoorStyleID
    {
        [UiName("SKT_DS_FLAT")]
        SKT_DS_FLAT = 0,
        [UiName("SKT_DS_PANEL")]
        SKT_DS_PANEL = 1,
        [UiName("SKT_DS_FRENCH")]
        SKT_DS_FRENCH = 2,
        [UiName("SKT_DS_LOUVER")]
        SKT_DS_LOUVER = 3,
        [UiName("SKT_DS_HALF_LOUVER")]
        SKT_DS_HALF_LOUVER = 4,
        [System.ComponentModel.Browsable(false)]
        Count = 5,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [System.ComponentModel.Browsable(false)]
        STANDARD,
        [System.ComponentModel.Browsable(false)]
        COTTAGE,
        [System.ComponentModel.Browsable(false)]
        QUEEN_ANNE,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [System.ComponentModel.Browsable(false)]
        BiPass,
        [System.ComponentModel.Browsable(false)]
        Dutch,
        [System.ComponentModel.Browsable(false)]
        BiFold,
        [System.ComponentModel.Browsable(false)]
        Pivot,
        [System.ComponentModel.Browsable(false)]
        MILANO,
        [System.ComponentModel.Browsable(false)]
        SLANT_BARN,
        [System.ComponentModel.Browsable(false)]
        BARN,
        [System.ComponentModel.Browsable(false)]
        UNIFORMPANE,
        [System.ComponentModel.Browsable(false)]
        Right
    };

    /// <summary>
    /// Each member's value equals its block size, so values go up in steps of 2 from 4.
    /// </summary>
    public enum BlockSizeID
    {
        [SketchResID("BS_4")]
        BS_4 = 4,
        [SketchResID("BS_6")]
        BS_6 = 6,
        [SketchResID("BS_8")]
        BS_8 = 8,
        [SketchResID("BS_10")]
        BS_10 = 10,
        [SketchResID("BS_12")]
        BS_12 = 12,
        /// <summary>
        /// Count 13 is one past the largest size of 12, not the number of sizes, so it bounds an
        /// array indexed by size.
        /// </summary>
        [System.ComponentModel.Browsable(false)]    
        Count = 13
    };

}
