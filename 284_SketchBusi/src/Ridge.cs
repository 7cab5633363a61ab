using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
  [Serializable]
  class Ridge : Base
  {
    public RidgeInfo _r;
    static readonly TypeIDs _typeIDs = InitTypeIDs();
    protected static void AddToTypeIDs(TypeIDs typeIDs) {}
    static TypeIDs InitTypeIDs()
    {
      TypeIDs typeIDs = new TypeIDs();
      AddToTypeIDs(typeIDs);
      return typeIDs;
    }
#if false
    // Written against a Base constructor (type, id, type ids, isMetric) that no version holds;
    // nothing creates a Ridge (ObjectsContainer makes TypeID.RoofRidge a RoofRidge).
    public Ridge(bool isMetric) : base(TypeID.RoofRidge, 0, _typeIDs, isMetric)
    {
      // SetDefaults takes RidgeInfo by value. Whether this initializes _r depends on RidgeInfo
      // being a reference type.
      SetDefaults(_r, DimDefs.DefaultRidgeHeight);
    }
    public Ridge(SktID objID, bool isMetric) : base(TypeID.RoofRidge, objID, _typeIDs, isMetric)
    {
      SetDefaults(_r, DimDefs.DefaultRidgeHeight);
    }
#endif
    public static void SetDefaults(RidgeInfo r, double defRidgeHeight)
    {
      // The default ridge sits at 0.5, apparently the midpoint.
      r.position = 0.5;
      r.height = defRidgeHeight;
    }
    public override bool Read(InStream stream)
    {
      bool ok = base.Read(stream);
      if (!ok) return false;
      // Fields are read in the same order Write emits them, and only after the base fields.
      // Changing the order on one side requires changing the other.
      stream.ReadField(SketchTag.ATTR_SKT_FN_POSITION, ref _r.position);
      stream.ReadField(SketchTag.ATTR_SKT_FN_HEIGHT, ref _r.height);
      return true;
    }
    public override void Write(OutStream stream)
    {
      base.Write(stream);
      stream.WriteField(SketchTag.ATTR_SKT_FN_POSITION, _r.position, false);
      stream.WriteField(SketchTag.ATTR_SKT_FN_HEIGHT, _r.height, false);
    }
  }
}
