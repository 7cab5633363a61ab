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
    };
}
