using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
  using HipEndInfo = Roof2.HipEndInfo;
    
  [Serializable]
  class HipEnd : Base
  {
    public int _end;
    public HipEndInfo _h;
    static readonly TypeIDs _typeIDs = InitTypeIDs();
    protected static void AddToTypeIDs(TypeIDs typeIDs) { }
    static TypeIDs InitTypeIDs()
    {
      TypeIDs typeIDs = new TypeIDs();
      AddToTypeIDs(typeIDs);
      return typeIDs;
    }
#if false
    // Written against a Base constructor (type, id, type ids, isMetric) that no version holds;
    // nothing creates a HipEnd (ObjectsContainer makes TypeID.Roof2HipEnd a Roof2HipEnd).
    public HipEnd(bool isMetric) : base(TypeID.Roof2HipEnd, 0, _typeIDs, isMetric)
    {
      // Same by-value caveat as Ridge: this initializes _h only if HipEndInfo is a reference type.
      SetDefaults(_h);
    }
    public HipEnd(SktID objID, bool isMetric) : base(TypeID.Roof2HipEnd, objID, _typeIDs, isMetric)
    {
      SetDefaults(_h);
    }
#endif
    public static void SetDefaults(HipEndInfo h)
    {
      h.slope = 0;
      h.baseHeight = 0;
      h.gableHeight = 0;
    }
    public override bool Read(InStream stream) 
    {
      // Reset before reading so that a stream missing the END field leaves _end at 0 instead of a
      // stale value.
      _end = 0;
      bool ok = base.Read(stream);
      if (!ok) return false;
      // The field order must mirror Write: base fields, then end, slope, base height, gable
      // height.
      stream.ReadField(SketchTag.ATTR_SKT_FN_END, ref _end);
      stream.ReadField(SketchTag.ATTR_SKT_FN_SLOPE, ref _h.slope);
      stream.ReadField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, ref _h.baseHeight);
      stream.ReadField(SketchTag.ATTR_SKT_FN_GABLE_HEIGHT, ref _h.gableHeight);
      return true;
    }
    public override void Write(OutStream stream)
    {
      base.Write(stream);
      stream.WriteField(SketchTag.ATTR_SKT_FN_END, _end, false);
      stream.WriteField(SketchTag.ATTR_SKT_FN_SLOPE, _h.slope, false);
      stream.WriteField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, _h.baseHeight, false);
      stream.WriteField(SketchTag.ATTR_SKT_FN_GABLE_HEIGHT, _h.gableHeight, false);
    }
  }
}
