namespace Sketch.Sys
{
    /// <summary>
    /// Self Intersection Event Potential Types
    /// </summary>
    public enum SelfIntersectionEventType
    {
        /// <summary>
        /// Explicit values keep Start below End, so sorting events by this value puts starts ahead
        /// of ends.
        /// </summary>
        Start = 0,
        End = 1
    }
}
