namespace Sketch.Sys
{
    ///<summary> point type status </summary>

    public enum pointEnum
    {
        /// <summary>
        /// Null is zero, so the default value of a new point means no status has been assigned yet.
        /// </summary>
        Null = 0,
        Left,
        Right,
        On,
        Used,
    };

    ///<summary> type </summary>

    public enum pointEnum2
    {
        /// <summary>
        /// Null is zero, so an unset value never reads as a real classification.
        /// </summary>
        Null = 0,
        PassThrough,
        PassBy,
        Other,
        Error
    };
}
