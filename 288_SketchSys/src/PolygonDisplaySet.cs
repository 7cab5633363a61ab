/*
 * Groups polygon display entries under their texture ID, so every polygon drawn with one texture
 * is listed together; each set ID supplied yields its own entry.
 */
using System.Collections.Generic;
using Sketch.Utils;

namespace Sketch.Sys {
  public class PolygonDisplaySet : SktMultiValueDictionary<int, PolygonDisplayInfo> {
    public void Add(Polygon poly, PointD normal, PointD texOrigin, PointD texUp, int textureID, long setID) {
      var polyDispInfo = new PolygonDisplayInfo(poly, normal, texOrigin, texUp, textureID, setID);
      Add(textureID, polyDispInfo);
    }

    /// <summary>
    /// An empty setIDs list adds nothing.
    /// </summary>
    public void Add(Polygon poly, PointD normal, PointD texOrigin, PointD texUp, int textureID, List<long> setIDs) {
      foreach (var i in setIDs) {
        Add(poly, normal, texOrigin, texUp, textureID, i);
      }
    }

    public void Add(PointD pt0, PointD pt1, PointD pt2, PointD pt3, 
      PointD texOrigin, PointD texUp, int textureID, List<long> setIDs) {
      var poly = new Polygon(pt0, pt1, pt2, pt3);
      // The normal is computed once from the quad and used for every entry made from it.
      var normal = poly.GetSurfaceNormal(false);
      foreach (var i in setIDs) {
        var polyDispInfo = new PolygonDisplayInfo(poly, normal, poly.P0, texUp, textureID, i);
        Add(textureID, polyDispInfo);
      }
    }
  }
}
