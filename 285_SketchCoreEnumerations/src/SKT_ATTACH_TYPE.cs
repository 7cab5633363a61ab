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
      APTYPE_SQUARES
    };
  }
