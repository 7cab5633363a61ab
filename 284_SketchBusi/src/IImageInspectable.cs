/*
 * Object inspected against images: its ID, its image IDs, a per-image viewed map, an overall
 * viewed flag, a 3D polygon and floating-rectangle text.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IImageInspectable
    {
        SktID ID { get; }
        Dictionary<string, bool> ImagesViewed { get; }
        List<string> ImageIDs { get; }
        bool Viewed { get; set; }
        Polygon Polygon3D();
        string ImageFloatingRectangle { get; set; }
    }
}
