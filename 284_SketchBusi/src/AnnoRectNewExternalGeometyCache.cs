/*
 * Maps unique ID strings to external geometry objects under a lock on the instance, holding at
 * most one entry per geometry object.
 */
using System.Collections.Generic;
using Sketch.Geometry;

namespace Sketch.Busi
{
	internal class AnnoRectNewExternalGeometyCache
	{
		private Dictionary<string, IExternalGeometry> cache = new Dictionary<string, IExternalGeometry>();

		public void InsertIntoCache(string uniqueID, IExternalGeometry geometry)
		{
			lock (this)
			{
				// Entries holding this same object are dropped first; Add still throws if uniqueID
				// maps to a different geometry.
				RemoveFromCache(geometry);
				cache.Add(uniqueID, geometry);
			}
		}

		public IExternalGeometry LoadFromCache(string uniqueID)
		{
			lock (this)
			{
				IExternalGeometry geometry = null;
				cache.TryGetValue(uniqueID, out geometry);
				return geometry;
			}
		}

		public void RemoveFromCache(IExternalGeometry geometry)
		{
			lock (this)
				foreach (var cacheKey in cache.Keys)
				{
					IExternalGeometry freeformGeometry;
					if (cache.TryGetValue(cacheKey, out freeformGeometry) && geometry == freeformGeometry)
					{
						cache.Remove(cacheKey);
						// Stopping here avoids enumerating Keys after the change.
						break;
					}
				}
		}
	}
}
