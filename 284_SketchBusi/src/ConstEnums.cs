using System;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public enum WALL_TYPE
    {
        STANDARD, FENCE, RAILING
    } /* WALL_TYPE */

    /// <summary>
    /// The members from X_WALL_0 to BREAK_NORMAL_MOVE take implicit values from 1 in declared
    /// order.
    /// </summary>
    public enum WALL_BREAK_SEG
    {
        WALL_SEG_NONE = 0,
        /// Two vertices are created on the wall each side of the wall break segment with the break in between
        /// Wall:         X_WALL_0  BREAK_WALL  X_WALL_1
        /// Vertices:    X_VERTEX_0    BREAK    X_VERTEX_1

            X_WALL_0,
            BREAK_WALL,
            X_WALL_1,

            X_VERTEX_0,
            BREAK_VERTEX,
            X_VERTEX_1,

            BREAK_NORMAL_MOVE // Drag the break along an axis normal to the wall
    } /* WALL_BREAK_SEG */

    public enum WALL_ARC_STATUS
    {
        WAS_NOT_STARTED = 0,
        WAS_SETUP,
        WAS_DRAGGING
    } /* WALL_ARC_STATUS */

    public enum WALL_MOVE_STATUS
    {
        WMS_NOT_STARTED = 0,
        WMS_SETUP,
        WMS_DRAGGING
    } /* WALL_MOVE_STATUS */

    public enum RAILING_PART
    {
        BALUSTER = 0,
        CAP,
        RAIL,
        NEWEL_POST,
        SHOE,
    } /* RAILING_PART */

    public enum RILineSubType
    {
        None = 0,
        Eave,
        Rake,
        Flash,
        StepFlash,
        Hip,
        Flat,
        Parapet,
        Shared,
        Cornice,
        Transition,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // No reader of the roof files in the tree gives a line this type.
        OUTSIDE_PURLIN,
        INSIDE_PURLIN,
        FasciaAgate,
        Step,
    } /* RILineSubType */

    public enum RILineType
    {
        None = 0,
        Edge,
        Ridge,
        Valley,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // No reader of the roof files in the tree gives a line this type.
        ROOF_LINE,
        RIGID,
    } /* RILineType */

    public enum ROOF_FACE_EDGE_TYPES
    {
        ET_FP = 0,
        ET_RIDGE,
        ET_REV_RIDGE,
        ET_OVBLD,
        ET_HIP,
        ET_DROP_HIP,
        ET_DUTCH_HIP,
    } /* ROOF_FACE_EDGE_TYPES */

    /// <summary>
    /// Members are in order of increasing pitch; TRUSS_FRAMING_MATERIAL_LABOR repeats this order in
    /// each block of six.
    /// </summary>
    public enum ROOF_SLOPE
    {
        RS_3_12_OR_22d = 0,
        RS_4_12_OR_RS_34d,
        RS_6_12_OR_RS_40d,
        RS_8_12_OR_RS_45d,
        RS_10_12,
        RS_12_12,
    } /* ROOF_SLOPE */

    [Serializable]
    public struct RidgeInfo
    {
        public double position;
        public double height;
    } /* RidgeInfo */

    public enum RoofWireLineEdgeType
    {
        None = 0,
        Eave,
        Rake,
    } /* RoofWireLineEdgeType */

    /// <summary>
    /// Invalid is -1 so that None stays at 0, the default; many members share the UiName "NONE" and
    /// so show the same name to the user.
    /// </summary>
    public enum RoofWireLineType
    {
        [UiName("NONE")]
        Invalid = -1,
        [UiName("NONE")]
        None = 0,
        [UiName("EDGE")]
        Edge,
        [UiName("RIDGE")]
        Ridge,
        [UiName("VALLEY")]
        Valley,
        [UiName("HIP_RIDGE")]
        HipRidge,
        [UiName("NONE")]
        Visor,
        [UiName("NONE")]
        Section,
        [UiName("NONE")]
        DiagonalPerimeter,
        [UiName("NONE")]
        TieIn,
        [UiName("NONE")]
        Flash,
        [UiName("NONE")]
        StepFlash,
        [UiName("NONE")]
        TransitionRidge,
        [UiName("NONE")]
        TransitionValley,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        RakeLine,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        RakeWallLine,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        Hole,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        Wall,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        Fascia,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        Rise,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        RidgeVentFlush,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        ValleyMetal,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        Rake,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        ValleyOrHip,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [UiName("NONE")]
        FromRidgeLine,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // SkyNet edge kinds (NORMAL, HIGH, FORCED, OTHER, NORMAL_LINE, ORTHO_LINE, reference) and the
        // wire area editor path styles (SOLID ... DOUBLE_LINE).
        [UiName("NONE")]
        reference,
        [UiName("NONE")]
        OTHER,
        [UiName("NONE")]
        FORCED,
        [UiName("NONE")]
        HIGH,
        [UiName("NONE")]
        NORMAL,
        [UiName("NONE")]
        NORMAL_LINE,
        [UiName("NONE")]
        ORTHO_LINE,
        [UiName("NONE")]
        SOLID,
        [UiName("NONE")]
        DASHED,
        [UiName("NONE")]
        DOT,
        [UiName("NONE")]
        DOUBLE_DOT,
        [UiName("NONE")]
        DOUBLE_LINE,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // A line drawn as a snap arrow (WorkspaceController draws it yellow in the camera view).
        [UiName("NONE")]
        SNAP_ARROW,
    } /* RoofWireLineType */

    public enum RoofWireLineTypeProperty
    {
        None = 0,
        Edge,
        Eave,
        Rake,
        Ridge,
        Valley,
        HipRidge,
        Flash,
        StepFlash,
        TransitionRidge,
        TransitionValley,
    } /* RoofWireLineTypeProperty */

    /// <summary>
    /// There are four blocks of six slopes each (truss, girder, mono, overbuild), so TFML_COUNT is
    /// 24; every block has to keep the ROOF_SLOPE order.
    /// </summary>
    public enum TRUSS_FRAMING_MATERIAL_LABOR
    {
        TFML_TRUSS_3_12_OR_22d = 0,
        TFML_TRUSS_4_12_OR_34d,
        TFML_TRUSS_6_12_OR_40d,
        TFML_TRUSS_8_12_OR_45d,
        TFML_TRUSS_10_12,
        TFML_TRUSS_12_12,
        TFML_TRUSS_GIRDER_3_12_OR_22d,
        TFML_TRUSS_GIRDER_4_12_OR_34d,
        TFML_TRUSS_GIRDER_6_12_OR_40d,
        TFML_TRUSS_GIRDER_8_12_OR_45d,
        TFML_TRUSS_GIRDER_10_12,
        TFML_TRUSS_GIRDER_12_12,
        TFML_TRUSS_MONO_3_12_OR_22d,
        TFML_TRUSS_MONO_4_12_OR_34d,
        TFML_TRUSS_MONO_6_12_OR_40d,
        TFML_TRUSS_MONO_8_12_OR_45d,
        TFML_TRUSS_MONO_10_12,
        TFML_TRUSS_MONO_12_12,
        TFML_TRUSS_OVERBUILD_3_12_OR_22d,
        TFML_TRUSS_OVERBUILD_4_12_OR_34d,
        TFML_TRUSS_OVERBUILD_6_12_OR_40d,
        TFML_TRUSS_OVERBUILD_8_12_OR_45d,
        TFML_TRUSS_OVERBUILD_10_12,
        TFML_TRUSS_OVERBUILD_12_12,
        TFML_COUNT,
    } /* TRUSS_FRAMING_MATERIAL_LABOR */

    public enum eFlooringDisplay
    {
        FLOORING_ROOM_AND_CUTS = 0,
        FLOORING_ROOM_ONLY,
        FLOORING_CUTS_ONLY,
        CALCULATE_FLOORING_CUTS_ONLY,
    } /* eFlooringDisplay */
}
