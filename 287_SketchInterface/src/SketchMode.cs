namespace Sketch.Interface
{
    /// <summary>
    /// Modes the sketch component can run in; meaning rests on how callers branch on each value.
    /// </summary>
    public enum SketchMode
    {
        IXRERIO,
        A360,
        StandAlone,
        PIMode,
        SketchOnly,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        OnSiteMode,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        WIRE_AREA_EDITOR,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        Elevation,
        kVideo,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        VIEW_3D,
        SKETCH_MODE_SKYNET,
        // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
        AerialSketch,
        AerialSketchOnly,
        StripFoamAging,
        Roof,
        Locked,
    }
}
