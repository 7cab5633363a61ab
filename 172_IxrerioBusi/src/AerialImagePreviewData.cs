/*
 * Holds one preview response: a package ID, preview image bytes, six image counts (Overhead
 * through West) and four corner coordinates, filled by
 * AerialImageDownloader.LoadAerialImagePreview. Its two static helpers parse attribute strings and
 * fall back to 0.
 */
using Core.Sys;

namespace Ixrerio.Busi
{
    public class AerialImagePreviewData
    {
        #region Public Properties

        [CanBeNull]
        public string PackageID { get; set; }

        [CanBeNull]
        public byte[] PreviewImage { get; set; }

        public int Overhead { get; set; }

        public int ExtOverhead { get; set; }

        public int North { get; set; }

        public int South { get; set; }

        public int East { get; set; }

        public int West { get; set; }

        public double ULLat { get; set; }

        public double ULLon { get; set; }

        public double LRLat { get; set; }

        public double LRLon { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns 0 for null or unparsable input, so a missing bound cannot be told apart from a
        /// real 0.
        /// </summary>
        public static double GetLatLonBound([CanBeNull]string bound)
        {
            if (bound == null)
            {
                return 0;
            }

            double value;
            
            if (SysConvert.StringToDouble(bound, out value))
            {
                return value;
            }

            return 0;
        }

        /// <summary>
        /// Integer counterpart of GetLatLonBound. Null or unparsable input gives 0, so a missing
        /// count reads as zero images.
        /// </summary>
        public static int GetImageTypeCount([CanBeNull]string imgTypeCount)
        {
            if (imgTypeCount == null)
            {
                return 0;
            }

            int val;

            if (SysConvert.StringToInt(imgTypeCount, out val))
            {
                return val;
            }

            return 0;
        }
        #endregion
    }
} // namespace Ixrerio.Busi
