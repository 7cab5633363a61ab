namespace Sketch.Sys
{
    public enum SplitScreen
    {
        /// <summary>
        /// NO_SPLIT is -1, so HORIZONTAL takes 0 and VERTICAL 1; the default value of this type is
        /// therefore HORIZONTAL, not NO_SPLIT.
        /// </summary>
        NO_SPLIT = -1,      //No split
        HORIZONTAL,
        VERTICAL,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        DOUBLE_SCREEN_MODE,
    }
}
