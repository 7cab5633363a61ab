/*
 * Holds group entries, each an ID with polygons with and without openings, together with a list of
 * covering start points for one adjacency set.
 */
#nullable disable warnings
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
  {
  [Serializable]
  public class GroupStruct
    {
    public SktID _id;
    public Polygon _wOpeningsPoly = new Polygon();
    public Polygon _withoutOpeningsPoly = new Polygon();
    }

  [Serializable]
  public class AdjacentGroup
    {
    /// <summary>
    /// Creates the entry, loads both polygons into its own Polygon objects with Set, appends it and
    /// returns it to the caller.
    /// </summary>
    public GroupStruct AddGroup( SktID groupID, Polygon wOpeningsPoly, Polygon wOOpeningsPoly)
      {
      GroupStruct gs = new GroupStruct();
      gs._id = groupID;
      gs._wOpeningsPoly.Set( wOpeningsPoly );
      gs._withoutOpeningsPoly.Set( wOOpeningsPoly );
      _groups.Add( gs );
      return gs;
      }

    /// <summary>
    /// Returns the live collection, so changes by the caller affect this object.
    /// </summary>
    public GroupStructs Groups()
      {
      return _groups;
      }

    public void AddStartPoint( CoveringStartPoint pt )
      {
      _startPoints.Add( pt );
      }

    /// <summary>
    /// Also hands back the live list that AddStartPoint appends to.
    /// </summary>
    public List<CoveringStartPoint> StartPoints()
      {
      return _startPoints;
      }

    private GroupStructs _groups = new GroupStructs();
    private CoveringStartPoints _startPoints = new CoveringStartPoints();
    }
  }
