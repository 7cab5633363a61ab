using System;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Defines the different highest image qualities allowed when the project
    /// has an image.
    /// </summary>
    public class ImageQuality
    {
        /// <value>
        /// An image will be saved only once with the compression.
        /// </value>
        public const string SINGLE_COMPRESSION = "singleCompression";
        
        /// <value>
        /// An image will be saved twice with compression.  One will be a resized
        /// image and the other will be the resized image saved again with compression.
        /// </value>
        public const string DOUBLE_COMPRESSION = "doubleCompression";

        /// <summary>
        /// The comparison ignores case, so "DoubleCompression" also counts. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool CompressForPdf(string imageQuality)
        {
            return imageQuality.Equals(DOUBLE_COMPRESSION, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
