using System;
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Maps between images and their geocoordinate transforms
    /// </summary>
    [Serializable]
    public class GeoSketchMap
    {
        public GeoSketchMap()
        {
        }

        /// <summary>
        /// Adds a map entry for a level Geo-Location containing the GeoCode and orientation of that reference point from our sketch.
        /// </summary>
        /// <param name="image">The image name that the level geo tag map will be for</param>
        /// <param name="metaData">JSON string of the metaData from the Geo Location of the camera</param>
        /// <param name="geoLocation">The location from which the image was captured</param>
        /// <param name="degreesFromNorth">The bearing from north at the time of imaging.</param>
        /// <param name="levelElevation">The elevation of the level which the image is attached.</param>
        /// <param name="utmZone">Zone in the Universal Transverse Mercator grid</param>
        public bool Add(string image, string metaData, PointD geoLocation,
            double degreesFromNorth, double levelElevation, int utmZone)
        {
            // Entries whose transform is not valid are refused and false is returned.
            GeoSketchTransform transform = new GeoSketchTransform(new ImageMetadata(metaData), geoLocation, degreesFromNorth, levelElevation, utmZone);
            if (transform.Valid)
            {
                // Dictionary.Add throws if an entry already exists for this image name.
                _map.Add(image, transform);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a map entry for a level Geo-Location containing the GeoCode and orientation of 
        /// that reference point from our sketch.
        /// The Map key is the image name taken from the transform.
        /// </summary>
        /// <param name="metaData">JSON string of the metaData from the Geo Location of the camera</param>
        /// <param name="geoLocation">The location from which the image was captured</param>
        /// <param name="degreesFromNorth">The bearing from north at the time of imaging.</param>
        /// <param name="levelElevation">The elevation of the level which the image is attached.</param>
        /// <param name="utmZone">Zone in the Universal Transverse Mercator grid</param>
        public bool Add(string metaData, PointD geoLocation,
           double degreesFromNorth, double levelElevation, int utmZone)
        {
            GeoSketchTransform transform = new GeoSketchTransform(new ImageMetadata(metaData),geoLocation, degreesFromNorth, levelElevation, utmZone);
            // The key comes from the metadata, so two images that carry the same name collide.
            string image = transform.ImageName;
            if (transform.Valid)
            {
                _map.Add(image, transform);
            }
            else
            {
                return false;
            }
            return true;
        }

        public bool TryGetTransform(string image, out GeoSketchTransform transform)
        {
           return _map.TryGetValue(image, out transform);
        }

        public IEnumerable<KeyValuePair<string, GeoSketchTransform>> EnumerateAllTransforms()
        {
            foreach (KeyValuePair<string, GeoSketchTransform> p in _map)
                yield return p;
        }

        /// <summary>
        /// Keeps only entries whose image name passes the test; removal is done after the loop
        /// because a dictionary cannot change while it is enumerated.
        /// </summary>
        public void FilterOutIfNoImage(Func<string, bool> test)
        {
            List<string> removers = new List<string>();
            foreach (KeyValuePair<string, GeoSketchTransform> p in _map)
            {
                if (!test(p.Key))
                {
                    removers.Add(p.Key);
                }
            }
            foreach (var r in removers)
            {
                _map.Remove(r);
            }
        }

        private Dictionary<string, GeoSketchTransform> _map = new Dictionary<string, GeoSketchTransform>();
    }
}
