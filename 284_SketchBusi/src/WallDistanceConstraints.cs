/*
 * For each end vertex of a moving wall, except the skipped corner, finds other walls on that
 * vertex that are listed as disposable and share a room with it, and gives each a distance
 * constraint against the moving wall. The turns flag is set only when the wall beyond the
 * neighbour's far corner tests LT0 on its dot product with the moving wall's vector.
 */
namespace Sketch.Busi
{
	using System.Collections.Generic;
	using Sketch.CoreEnumerations;
    using Sketch.Sys;
	using Sketch.Interface.Extras;

	// Class for traversing walls encountered in various constraint-enforcing methods.
	public class WallDistanceConstraints
	{
		// Corner vertex that is skipped when applying constraints.
		private readonly SktID _cornerId;

		public WallDistanceConstraints()
		{
			_cornerId = 0;
		}

		public WallDistanceConstraints(SktID cornerId)
		{
			_cornerId = cornerId;
		}


		// Apply distance-constraints for wall adjacent to disposedWall
		public void SetDistanceConstraints(DistanceRange distRange, Wall moveWall, SktIDs disposableWalls, bool posMove)
		{
			if (moveWall == null || (object)disposableWalls == null)
			{
				return;
			}
			SktID moveWallID = moveWall.ID;

			// Indexes 0 and 1 select the moving wall's two end vertices.
			for (int ijk = 0; ijk < 2; ijk++)
			{
				bool turns = false;
				LevelVertex v = moveWall.GetByID<LevelVertex>(moveWall.GetVertexID(ijk));
				if (v == null || v.ID == _cornerId) 
				{
					continue;
				}

				foreach(Wall w in v.GetWalls())
				{
					SktID neiborID = w.ID;
					if (neiborID != moveWallID)
					{
						if (((List<SktID>)disposableWalls).Contains(neiborID))
						{
							if (w.SharesRoomWith(moveWall))
							{
								// Takes the end of w that is not v.
								SktID otherCornerId = w.V0;
								if (otherCornerId == v.ID)
								{
									  otherCornerId = w.V1;
								}
								LevelVertex otherCorner = v.GetByID<LevelVertex>(otherCornerId);

								// With both corners at Count 2, the next wall is whichever of
								// otherCorner's two IDs isn't w.
								if (otherCorner != null && v.Count == 2 && otherCorner.Count == 2)
								{
									SktID wallNextToW = otherCorner.GetWallID(0);
									if (wallNextToW== neiborID)
									{
										  wallNextToW = otherCorner.GetWallID(1);
									}
									Wall neiborWall = otherCorner.GetByID<Wall>(wallNextToW);
									if (neiborWall != null)
									{
										PointD vecMoveWall = moveWall.GetVector(ijk == 0);
										PointD vecW = neiborWall.GetVector(neiborWall.V0 == otherCornerId);
                                        if (vecMoveWall.DotProduct(vecW).LT0())
										{
											turns = true;
										}
									}
								}
								// Runs even when turns stays false.
								w.SetDistanceConstraint(moveWall, v.ID, distRange, posMove, turns);
							}
						}
					}
				}
			}
		}

	}	// WallDistanceConstraints
}		// namespace Sketch.Busi
