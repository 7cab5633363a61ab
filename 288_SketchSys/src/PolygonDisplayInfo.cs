/*
 * Carries what is needed to draw one textured polygon: the polygon, its normal, texture origin and
 * up vector, texture ID and set ID.
 */
namespace Sketch.Sys {
  public class PolygonDisplayInfo  {
    public Polygon _poly;
    public PointD _normal;
    public PointD _texOrigin;
    public PointD _texUp;
    public int _textureID;
    public long _setID;

    public PolygonDisplayInfo(Polygon poly, PointD normal, PointD texOrigin, PointD texUp, int textureID, long setID) {
      _poly = poly;
      _normal = normal;
      _texOrigin = texOrigin;
      _texUp = texUp;
      _textureID = textureID;
      _setID = setID;
    }

  }
}
