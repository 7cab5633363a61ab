using System;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
  /// <summary>
  /// Summary description for Footing.
  /// </summary>
  [Serializable]
  public class FootingItem
  {
    public FootingMaterialID _Material;
    public PointD _TopPoint;

    public SktID _ObjectID;					// The ID of the object that this piece is associated

    public double _diameter;
    public double _height;

    public FootingItem()
    {
      // Defaults to Concrete with ID 0; diameter and height start at 0.
      _Material = FootingMaterialID.Concrete;
      _ObjectID = (SktID)0;
    }
  }
}
