/*
 * Answers whether a group id belongs to a room-like, roof or level group. Each method scans a
 * Groups collection for an entry whose GrpID matches and checks that entry's SketchType; the three
 * methods are independent and share no state.
 */
using Sketch.Busi;
using Shared;
using Sketch.CoreEnumerations;
using Shared.Project;
using Sketch.Interface;
using Jalterel.SketchCam.Shared;
using Sketch.Data.Res;
using Android.Content;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Sketch.Utils;
using Ixrerio.Busi.EstimateData;
using Sketch.Busi.Data;
using Shared.Logging;
using Groups = Sketch.Busi.Groups;
using Group = Sketch.Busi.Group;

namespace EldeRex.Sketch
{
  public class CalculatorUtil
  {
    /// <summary>
    /// Porch counts as a room here. The method returns at the first match of the right type; if a
    /// matching id has another type, the loop keeps going, so a later duplicate id of the right
    /// type still yields true.
    /// </summary>
    public bool IsRoom(int groupId, Groups groupTypes)
    {
      foreach (Group type in groupTypes)
      {
        if (type.GrpID == groupId)
        {
          if (type.SketchType == TypeID.Room || type.SketchType == TypeID.Porch)
          {
            return true;
          }
        }
      }
      return false; ;
    }

    public bool IsRoof(int groupId, Groups groupTypes)
    {
      foreach (Group type in groupTypes)
      {
        if (type.GrpID == groupId)
        {
          if (type.SketchType == TypeID.Roof2)
          {
            return true;
          }
        }
      }
      return false;
    }

    public bool IsLevel(int groupId, Groups groupTypes)
    {
      foreach (Group type in groupTypes)
      {
        if (type.GrpID == groupId)
        {
          if (type.SketchType == TypeID.Level)
          {
            return true;
          }
        }
      }
      return false;
    }
  }
}
