/*
 * Gathers corruption-check messages: errors go to Log and warnings go to Warnings.
 * Standard(Document) runs the per-level Standard check on each level of the document and folds
 * every result into one combined CorruptionCheck.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System.Collections.Generic;

namespace Sketch.Busi
{
  public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
  {
    #region CorruptionCheck class

    public partial class CorruptionCheck
    {
      void SendError(string msg)
      {
        Log.Add(msg);
      }

      void SendWarning(string msg)
      {
        Warnings.Add(msg);
      }

      /// <summary>
      /// Appends only the other check's Log entries, so its Warnings are not carried into this one.
      /// </summary>
      public void Add(CorruptionCheck skc)
      {
        Log.AddRange(skc.Log);
      }

      public static CorruptionCheck Standard(Document doc)
      {
        var rval = new CorruptionCheck();
        foreach (Level level in doc.GetAllLevels())
        {
          var cc = Standard(level);
          rval.Add(cc);
        }
        return rval;
      }
    }
    #endregion
  }
}
