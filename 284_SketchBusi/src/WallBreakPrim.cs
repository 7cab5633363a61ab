namespace Sketch.Busi
{
	using System;
    using Sketch.CoreEnumerations;
    using Sketch.Sys;
    using Sketch.Interface.Extras;

    // A WallBreakPrim is a primitive for breaks…and the one that does all the work.
    // A user action is broken into primitive steps.
    public class WallBreakPrim
    {
        private Walls			            _walls;
		private LevelVerts		            _vertices;
		private TypeID			            _wallType;
        private int					        _brkID;
		private Walls			            _newWalls;

		// Constructor
		public WallBreakPrim()
        {
   			// Until SetOrigWallType is called, GetOrigWallType reports TypeID.None.
   			_wallType = TypeID.None;
			_brkID = -1;
			// Pre-fill five null slots so SetWall and GetWall can index 0..4 directly; the list
			// only holds what the level writes back during a break.
			_walls = new Walls(5);
			for (int i = 0; i < 5; ++i)
            {
				_walls.Add((Wall)null);
            }
			// Two null vertex slots, filled through SetVertex during a single break.
			_vertices = new  LevelVerts(2);
			for (int i = 0; i < 2; ++i)
            {
				_vertices.Add( (LevelVertex)null);
            }

		}		// WallBreakPrim constructor
		
		// Main break entry point of WallBreakPrim class.
		public void DoBreakNormal(Level level, CompositeWall compWall, PointD vec, out ConstraintInfo cInfo1,
                                    out ConstraintInfo cInfoW, out ConstraintInfo cInfo2, Document doc)
        {
			// A normal break has no break ID, so GetBreakID reports -1 for it.
			_brkID = -1;
			level.BreakWallNormal(this, out _newWalls, compWall, vec, out cInfo1, out cInfoW, out cInfo2, doc);

		} // WallBreakPrim.DoBreakNormal

		// Main do break implementation function.
		public Base DoBreak(Level level, Break brk, int brkID, PointD vec)
        {
    		Wall pWall = (Wall)brk.GetObj();
    		LineSeg centerLine = pWall.GetCenterLine();
    		// Start and end are ordered by parameter, so startPoint always lies before endPoint
    		// along the center line whatever order the break stored them in.
    		PointD startPoint = centerLine.GetPointByT(Math.Min(brk.GetStartT(), brk.GetEndT()));
    		PointD endPoint = centerLine.GetPointByT(Math.Max(brk.GetStartT(), brk.GetEndT()));
			_brkID = brkID;

			// Each ID picks which piece is returned: 3 returns wall slot 2, 1 returns slot 0, 4
			// returns slot 4, 2 returns vertex slot 0, and 0 and 5 return the wall's existing end
			// vertices. Any other ID returns null.
			switch (brkID)
            {
			case 3:
				level.BreakWallDouble(this, pWall.ID, startPoint, endPoint, vec);
				return _walls[2];

			case 1:
				if (!level.BreakWall(this, pWall.ID, startPoint, true))
                {
					return null;
                }
				return _walls[0];

			case 4:
				if (!level.BreakWall(this, pWall.ID, endPoint, true))
                {
					return null;
                }
				return _walls[4];
				
			case 2:
				if (!level.BreakWall(this, pWall.ID, startPoint, false))
                {
					return null;
                }
				return _vertices[0];

			case 0:
				// The end vertex is looked up before splitting, so a missing vertex returns null
				// without changing the wall.
				LevelVertex v0 = level.GetByID<LevelVertex>(pWall.V0);
				if (v0 == null)
                {
				    return null;
				}

				if (!level.BreakWall(this, pWall.ID, startPoint, false))
                {
					return null;
                }
				return v0;

			case 5:
				LevelVertex v1 = level.GetByID<LevelVertex>(pWall.V1);
				if (v1 == null)
                {
				    return null;
				}

				// This case also splits at startPoint, not endPoint.
				if (!level.BreakWall(this, pWall.ID, startPoint, false))
                {
					return null;
                }
				return v1;
            }
			// An unknown break ID leaves the level untouched but still records brkID.
			return null;
		}		// WallBreakPrim.DoBreak

     	// Set vertex at index.
		public void SetVertex(int index, LevelVertex vert)
        {
			_vertices[index] = vert;

		}		// WallBreakPrim.SetVertex

		// Set wall at index.
		public void SetWall(int index, Wall pWall)
        {
			_walls[index] = pWall;

		}		// WallBreakPrim.SetWall

		// Get wall at index.
		public Wall GetWall(int index)
        {
			return _walls[index];

		}		// WallBreakPrim.GetWall
		
		// Get new walls.
		public Walls GetNewWalls()
		{
			return _newWalls;

		}		// WallBreakPrim.GetNewWalls
		
		// Get vertex at index.
		public LevelVertex GetVertex(int index)
        {
			return _vertices[index];

		}		// WallBreakPrim.GetVertex

		// Get orig wall type.
		public TypeID GetOrigWallType()
        {
			return _wallType;

		}		// WallBreakPrim.GetOrigWallType

		// Set orig wall type.
		public void SetOrigWallType(TypeID wallType)
        {
			_wallType = wallType;

		}		// WallBreakPrim.SetOrigWallType

		// Get break ID.
		public int GetBreakID()
        {
			return _brkID;

		}		// WallBreakPrim.GetBreakID

	}	// WallBreakPrim
}		// namespace Sketch.Busi
