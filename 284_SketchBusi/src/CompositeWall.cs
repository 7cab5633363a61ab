/*
 * Groups several walls into one measurable run and tracks its two open ends and the vertices
 * shared inside it. Walls are held by ID together with their document and looked up on each use,
 * so queries see the current wall or skip it when the lookup finds none. Adding or removing a
 * segment reruns UpdateVertexIDs. That method counts how often each vertex appears: vertices met
 * once become the ends, and vertices met twice go to the shared list. Overloads that take a
 * Document resolve walls in that document, and use the stored lookup when it is null.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
  [Serializable]
  public class CompositeWall : Measurable
  {
    private readonly List<COMP_SEGMENT> wallSegs;
    /// <summary>
    /// Wall and end index of the run's first open end, then of its second, both set by
    /// UpdateVertexIDs.
    /// </summary>
    private Wall pWall0;
    private Wall pWall1;
    private int vertIndex0;
    private int vertIndex1;
    /// <summary>
    /// Vertices that two segments share, in the order they were found.
    /// </summary>
    private readonly SktIDs otherVs;

    public CompositeWall()
    {
      otherVs = new SktIDs();
      wallSegs = new List<COMP_SEGMENT>();
    }
    public CompositeWall(Wall pWall) : this()
    {
      AddWallSegRef(pWall);
    }

    public int WallCount => wallSegs.Count;
    public int OtherVertexCount => otherVs.Count;

    /// <summary>
    /// Each added wall immediately recomputes the ends and the shared vertices.
    /// </summary>
    public void AddWallSegRef(Wall pWall)
    {
      COMP_SEGMENT cs = new COMP_SEGMENT(pWall);
      wallSegs.Add(cs);
      UpdateVertexIDs();
    }
    /// <summary>
    /// Removes only the first segment with this wall's ID. The recompute is skipped once the list
    /// is empty, because UpdateVertexIDs reads the first two open-end vertices; the previous end
    /// walls and indices then stay stored.
    /// </summary>
    public void RemoveWallSegRef(Wall pWall)
    {
      SktID id = pWall.ID;
      for (int i = 0; i < wallSegs.Count; ++i)
      {
        COMP_SEGMENT cs = wallSegs[i];
        if (id == cs.WallID)
        {
          wallSegs.RemoveAt(i);
          if (wallSegs.Count > 0)
          {
            UpdateVertexIDs();
          }
          break;
        }
      }
    }
    /// <summary>
    /// Null for an index outside the list, or when the lookup returns no wall.
    /// </summary>
    public Wall GetWallSeg(int wallSegIndex)
    {
      Wall pWall = null;

      if (wallSegIndex >= 0 && wallSegIndex < wallSegs.Count)
      {
        pWall = wallSegs[wallSegIndex].GetWall();
      }

      return pWall;
    }
    /// <summary>
    /// Returns 0 for an index outside the list.
    /// </summary>
    public SktID GetWallSegID(int wallSegIndex)
    {
      if (wallSegIndex >= 0 && wallSegIndex < wallSegs.Count)
      {
        return wallSegs[wallSegIndex].WallID;
      }

      return 0;
    }

    public bool ContainsWall(SktID wallID)
    {
      for (int i = 0; i < wallSegs.Count; ++i)
      {
        if (wallSegs[i].WallID == wallID)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Index 0 gives the first open end; any other value gives the second.
    /// </summary>
    public SktID GetVertexID(int index)
    {
      return
        index == 0
        ? pWall0.GetVertexID(vertIndex0)
        : pWall1.GetVertexID(vertIndex1);
    }
    /// <summary>
    /// Looks the end wall up again in doc by its ID and reads the same end index there. Uses the
    /// stored wall when doc holds no wall with that ID.
    /// </summary>
    public SktID GetVertexID(int index, Document doc)
    {
      if (doc == null)
      {
        return GetVertexID(index);
      }
      if (index == 0)
      {
        Wall wall = doc.GetByID<Wall>(pWall0.ID);
        if (wall != null)
        {
          return wall.GetVertexID(vertIndex0);
        }

        return pWall0.GetVertexID(vertIndex0);
      }

      Wall wall2 = doc.GetByID<Wall>(pWall1.ID);
      if (wall2 != null)
      {
        return wall2.GetVertexID(vertIndex1);
      }
      return pWall1.GetVertexID(vertIndex1);
    }
    /// <summary>
    /// Returns the first segment wall that uses the vertex, or null when none does.
    /// </summary>
    public Wall GetAttachedWallSegRef(SktID vertexID)
    {
      for (int i = 0; i < wallSegs.Count; ++i)
      {
        Wall wall;
        wall = wallSegs[i].GetWall();
        if (wall != null && wall.HasVertexID(vertexID))
        {
          return wall;
        }
      }

      return null;
    }
    public Wall GetAttachedWallSegRef(SktID vertexID, Document doc)
    {
      if (doc == null)
      {
        return GetAttachedWallSegRef(vertexID);
      }

      foreach (COMP_SEGMENT seg in wallSegs)
      {
        Wall wall;
        wall = doc.GetByID<Wall>(seg.WallID);
        if (wall?.HasVertexID(vertexID) == true)
        {
          return wall;
        }
      }

      return null;
    }

    public bool ContainsVertex(SktID vertexID)
    {
      for (int i = 0; i < wallSegs.Count; ++i)
      {
        if (wallSegs[i].GetWall()?.HasVertexID(vertexID) == true)
        {
          return true;
        }
      }

      return false;
    }

    public bool ContainsVertex(SktID vertexID, Document doc)
    {
      if (doc == null)
      {
        return ContainsVertex(vertexID);
      }

      foreach (COMP_SEGMENT seg in wallSegs)
      {
        Wall pWall = doc.GetByID<Wall>(seg.WallID);
        if (pWall != null && pWall.HasVertexID(vertexID))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// True when some endpoint of a segment wall is paired with vertexID in wallIdPairs, in either
    /// key/value direction; vertexID itself need not belong to a wall. Walls are resolved first
    /// from their own documents, then from doc when it is given.
    /// </summary>
    public bool ContainsVertex(SktID vertexID, List<KeyValuePair<SktID, SktID>> wallIdPairs, Document doc)
    {
      if (wallIdPairs == null || wallIdPairs.Count == 0)
      {
        return false;
      }

      foreach (COMP_SEGMENT seg in wallSegs)
      {
        Wall pWall = seg.GetWall();
        if (pWall == null)
        {
          continue;
        }

        for (int i = 0; i < 2; ++i)
        {
          SktID otherVid = pWall.GetVertexID(i);

          foreach (KeyValuePair<SktID, SktID> pair in wallIdPairs)
          {
            if ((pair.Value == otherVid && pair.Key == vertexID) ||
                (pair.Value == vertexID && pair.Key == otherVid))
            {
              return true;
            }
          }
        }
      }

      if (doc != null)
      {
        foreach (COMP_SEGMENT seg in wallSegs)
        {
          Wall wall = doc.GetByID<Wall>(seg.WallID);
          if (wall != null)
          {
            for (int i = 0; i < 2; ++i)
            {
              SktID otherVid = wall.GetVertexID(i);
              foreach (KeyValuePair<SktID, SktID> pair in wallIdPairs)
              {
                if ((pair.Value == otherVid && pair.Key == vertexID) ||
                    (pair.Value == vertexID && pair.Key == otherVid))
                {
                  return true;
                }
              }
            }
          }
        }
      }

      return false;
    }

    public void Highlight(DisplayParams dp)
    {
      Highlight(dp, true);
    }
    /// <summary>
    /// Draws every segment wall with the highlight or unhighlight flag set. It then restores the
    /// caller's display flags so the change does not outlast this call.
    /// </summary>
    public void Highlight(DisplayParams dp, bool hilite)
    {
      uint oldFlags = dp.dispFlags;
      SktMath.SetFlag(ref dp.dispFlags, (uint)(hilite ? DisplayFlags.HILITE : DisplayFlags.UNHILITE));
      foreach (COMP_SEGMENT seg in wallSegs)
      {
        Wall pWall = seg.GetWall();
        pWall?.PlanDisplay(dp);
      }
      dp.dispFlags = oldFlags;
    }

    /// <summary>
    /// Example: walls A(v1,v2) and B(v2,v3) give open ends v1 and v3 and shared vertex v2. The ends
    /// resolve to A and B, and GetEnd finds which end index of each wall holds them. A vertex seen
    /// a second time moves from the open list to otherVs.
    /// </summary>
    private void UpdateVertexIDs()
    {
      otherVs.Clear();

      SktIDs allVs = new SktIDs();

      foreach (COMP_SEGMENT seg in wallSegs)
      {
        Wall pWall = seg.GetWall();
        for (int i = 0; i < 2; ++i)
        {
          SktID vid = pWall.GetVertexID(i);
          if (allVs.Contains(vid))
          {
            allVs.RemoveID(vid);
            otherVs.Add(vid);
          }
          else
          {
            allVs.Add(vid);
          }
        }
      }

      pWall0 = GetAttachedWallSegRef(allVs[0]);
      pWall1 = GetAttachedWallSegRef(allVs[1]);
      // A single wall is both ends, so its own indices 0 and 1 are used.
      if (pWall0 == pWall1)
      {
        vertIndex0 = 0;
        vertIndex1 = 1;
        return;
      }

      if (pWall0 != null && pWall1 != null)
      {
        vertIndex0 = pWall0.GetEnd(allVs[0]);
        vertIndex1 = pWall1.GetEnd(allVs[1]);
      }
    }

    /// <summary>
    /// position runs from 0 to OtherVertexCount - 1.
    /// </summary>
    public SktID GetOtherVertexID(int position)
    {
      return otherVs[position];
    }

    /// <summary>
    /// Stores the wall's ID and document rather than the wall itself, so GetWall returns whatever
    /// the document currently holds under that ID.
    /// </summary>
    private class COMP_SEGMENT
    {
      public readonly SktID WallID;
      public readonly Document Document;
      public COMP_SEGMENT(Wall _pWall)
      {
        WallID = _pWall.ID;
        Document = _pWall.Document;
      }

      public Wall GetWall()
      {
        return Document.GetByID<Wall>(WallID);
      }
    }
  }
}
