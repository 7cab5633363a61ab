/*
 * Holds one aerial image and its metadata: the raw image bytes, scale factors, heading, zoom level
 * ID, a date string, a Lat/Lon pair, and the UL and LR coordinate pairs. The constructor sets the
 * identifying and scale fields. The caller assigns SearchAddress and Heading directly. Coordinates
 * arrive later as strings through LoadLatLon, which is how AerialImageDownloader.LoadAerialImage
 * fills them.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi
{
    public class AerialImageData
    {
        #region Public Properties

        public string Name { get; set; }
        public byte[] Image { get; set; }
        public int ThumbNailIdx { get; set; }
        public double XScale { get; set; }
        public double YScale { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public string Id { get; set; }
        public string SearchAddress { get; set; }
        /// <summary>
        /// ULLat/ULLon and LRLat/LRLon, like Lat and Lon, stay 0 until LoadLatLon parses a value
        /// for them.
        /// </summary>
        public double ULLat { get; set; }
        public double ULLon { get; set; }

        public double LRLat { get; set; }

        public double LRLon { get; set; }

        public double Heading { get; set; }
        public string ZoomLevelID { get; set; }
        public string DateTime{ get; set; }    
        #endregion
        
        #region Constructors

        public AerialImageData(
            string name, 
            byte[] image, 
            double xScale, 
            double yScale, 
            string id,
            string zoomLevelID,
            string dt)
        {
            Name = name;
            Image = image;
            XScale = xScale;
            YScale = yScale;
            Id = id;
            ZoomLevelID = zoomLevelID;
            DateTime = dt;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Parses each string on its own. A string that fails to parse leaves its property
        /// unchanged, so one bad coordinate does not block the others. The single out variable can
        /// be reused because each result is copied before the next parse.
        /// </summary>
        public void LoadLatLon([NotNull]string centerLat, [NotNull]string centerLon,  [NotNull]string ulLat,
            [NotNull]string ulLon, [NotNull]string lrLat, [NotNull]string lrLon)
        {
            double value;

            if (SysConvert.StringToDouble(centerLat, out value))
            {
                Lat = value;
            }

            if (SysConvert.StringToDouble(centerLon, out value))
            {
                Lon = value;
            }

            if (SysConvert.StringToDouble(ulLat, out value))
            {
                ULLat = value;
            }

            if (SysConvert.StringToDouble(ulLon, out value))
            {
                ULLon = value;
            }

            if (SysConvert.StringToDouble(lrLat, out value))
            {
                LRLat = value;
            }

            if (SysConvert.StringToDouble(lrLon, out value))
            {
                LRLon = value;
            }
        }
        #endregion
    }
} // namespace Ixrerio.Busi
