/*
 * Holds an image placed under a sketch as raw bytes. A scale and a center map its pixels onto
 * geometry units, and it also carries geolocation, heading and file naming data.
 */
using System;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public interface ISketchUnderlayImage
    {
        long UnderlayID { get; set; }
        byte[] Image { get; set; }

        /// <summary>
        /// The scale is geometry units per image pixel; for example, 0.5 makes a 200-pixel-wide
        /// image span 100 units.
        /// </summary>
        double GeometryUnitPerImgPixel { get; set; }
        double GeometryUnitCenterX { get; set; }
        double GeometryUnitCenterY { get; set; }
        Int32 GroupID { get; set; }

        double Latitude { get; set; }
        double Longitude { get; set; }
        double Heading { get; set; }
        bool ExcludeFromReports { get; set; }
        string InspectionImageMetaData { get; set; }

        string XssFileName { get; set; }
        UnderlayImageFileType FileType { get; set; }
        string OriginalFileName { get; set; }

        /// <summary>
        /// Because fullCopy defaults to false, a plain call asks for whatever partial copy the
        /// implementer defines.
        /// </summary>
        void CopyFrom(ISketchUnderlayImage src, bool fullCopy = false);
    }
}
