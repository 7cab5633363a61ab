/*
 * Pairs a group ID with a private copy of an ID path; instances order by group ID alone, and
 * GetPath copies the stored path into the caller's list.
 */
using System;
using Sketch.Sys;

namespace Sketch.Busi
{
  [Serializable]
  public class GroupPath : IComparable
  {
    public GroupPath(int grpID, SktIDs path) 
    {
      _grpID = grpID;
      _path = new SktIDs();
      _path.CopyFrom(path);
    }

    public int CompareTo(object pObj)
    {
      GroupPath cg = (GroupPath) pObj;
      int myID = GetGroupID();
      int paramID = cg.GetGroupID();
      return myID - paramID;
    }

    public int GetGroupID() { return _grpID;}

    public void GetPath(SktIDs path) { path.CopyFrom(_path); }

    readonly int _grpID;
    readonly SktIDs _path;
  }
}
