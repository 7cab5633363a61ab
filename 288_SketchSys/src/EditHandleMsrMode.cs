namespace Sketch.Sys
{
    /// <summary>
    /// Sub-modes of the PointType.EditHandle.MSR mode
    /// </summary>
    public enum EditHandleMsrMode
    {
        /// <summary>
        /// Sub-modes for measurement edit handles.
        /// </summary>
        SELECT_MSR,
        DRAG_MSR,
        EDIT_MSR,
        EDGE_MSR,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Wall.GetEditHandles sub-modes for walls.
        MOVEABLE_CORNERS,
        CHAINED_WALLS,
        LINEAR_DIAMETER,
        JOINED_WALLS
    };
}
