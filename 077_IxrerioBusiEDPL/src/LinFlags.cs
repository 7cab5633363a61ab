using System;
namespace Ixrerio.Busi.EDPL {
    
  /// <summary>
  /// Flags enum: each member holds one distinct bit, so modes combine with | and are tested with
  /// &amp;, and NONE (0) means no flag is set.
  /// </summary>
  [Flags]
  public enum LinFlags {
      NONE                = 0,
      READONLY            = 0x00000001,
      CHECK_DUPE          = 0x00000002,
      NO_TOOLS            = 0x00000004,
      SKETCH              = 0x00000008,
      MODAL               = 0x00000010,
      LOCKED              = 0x00000020,
      FROM_REF_SEARCH     = 0x00000040,
      EMBEDED_W_BORDER    = 0x00000080,
      SUM                 = 0x00000100,
      SKETCH_NO_SAVE      = 0x00000200,
      // Named by 142 (Ixrerio.MP.EWD: the line item pad opened with more than one group marked), which no version of the enum held; added at the end, no number moved.
      GroupMarks = 0x00000400,

  }

}
