namespace Sketch.CoreEnumerations
  {
  public enum SKT_ATTACH_TYPE
    {
      /// <summary>
      /// Values are implicit from 0, so reordering the members changes them.
      /// </summary>
      APTYPE_NONE = 0,
      APTYPE_COUNT,
      APTYPE_POINT,
      APTYPE_LINE,
      APTYPE_AREA,
      APTYPE_BLOCK,
      APTYPE_SHAPE,
      APTYPE_SQUARES,
      // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
      // AutoPlacementBase places items of these kinds as sectors on the ceiling, a wall surface or the floor.
      SKT_CEILINGATTCH,
      SKT_WALLSURFATTCH,
      SKT_FLOORATTCH,
      // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
      ATTACH_ELEVATION,
      ATTACH_IMAGE,
      ATTACH_GUIDE_MARK,
      ATTACH_REF_POINT,
      ATTACH_EAVEPT,
    };
  }
