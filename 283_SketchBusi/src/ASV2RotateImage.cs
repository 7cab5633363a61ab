namespace Sketch.Busi
{
    /// <summary>
    /// Helper class for more accurate image rotation.
    /// </summary>
    public class ASV2RotateImage
    {
        /// <summary>
        /// The constructor sets no state, so an instance carries no data.
        /// </summary>
        public ASV2RotateImage()
        {
        }
    }
}
