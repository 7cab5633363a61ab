namespace Sketch.Interface
{
    /// <summary>
    /// Joist type to be created
    /// </summary>
    public enum JoistID
    {
        /// <summary>
        /// No joist.
        /// </summary>
        None = 0,

        /// <summary>
        /// KS Series Joist.
        /// </summary>
        First,
    }
}
