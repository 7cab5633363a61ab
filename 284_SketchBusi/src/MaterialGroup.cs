using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;

using Sketch.Data.Res;

namespace Sketch.Busi
{
#region class MaterialGroup

[System.Serializable]
public partial class MaterialGroup
{
	private int _matID;
    private string _itemCode;
	private double _materialWidth;
	private bool _isPatterned;
	private double _patternDimensionWidth;
	private double _patternDimensionLength;
    private string _sku;
	private CoveringStartPoint _startPoint;
	private Document _pDoc;
	private int _itemID;
	private bool _sortLargest;
    private bool _manualFlooringCutsMode;
    private double _rollX;
	private bool _isSketchObject;
	private double _displayedTotal;
	private double _roomAreaTotal;
    private FlooringType _flooringType;
    private bool _isNonSheetMaterial;
    private string _stepStyle;
    private bool _checkedForMaterialItem;
    private ISketchTransferItemDoc _materialItem;

    public bool ManualFlooringCutsMode { get =>  _manualFlooringCutsMode; set =>  _manualFlooringCutsMode = value; }
    public bool SortLargest { get =>  _sortLargest; set =>  _sortLargest = value; }

    public SktIDs FLR_RPL = new SktIDs();
	public SktIDs FLR_RPL_BS = new SktIDs();
	private SktIDs _groupIDs = new SktIDs();
	private AdjacentGroups _adjacentGroups = new AdjacentGroups();
	private CoveringCuts _neededRollCuts = new CoveringCuts();
	private CoveringCuts _neededFillCuts = new CoveringCuts();
	private CoveringCuts _rollCuts = new CoveringCuts();
	private CoveringCuts _fillCuts = new CoveringCuts();
	private CoveringCuts _scraps = new CoveringCuts();
	private CoveringCuts _holes = new CoveringCuts();

	public MaterialGroup()
	{
	}

	// The ISketchTransferItemDoc is a type, so that when saved, only a serialized record of the item is kept.
	// When reopened, if the same Item is found, i.e. not out of date, that item is used as the MaterialItem.
	public ISketchTransferItemDoc MaterialItem
    {
        get
        {
            if(_materialItem == null && !_checkedForMaterialItem)
            {
                CheckForLineItem();
            }
            return _materialItem;
        }
        private set => _materialItem = value;
    }

	/// <summary>
	/// Defaults apply unless the item has a sketch option that is not empty and parses. isPatterned
	/// counts as true for any integer other than 0.
	/// </summary>
	public MaterialGroup(Document pDoc, ISketchTransferItemDoc pItem)
	{
		_pDoc = pDoc;
		_materialWidth = 18288;
		_patternDimensionLength = 0;
		_patternDimensionWidth = 0;
		_isPatterned = false;
        _sortLargest = true;
        _manualFlooringCutsMode = false;
        MaterialItem = pItem;
		_itemID = pItem.RefItemID;
        _itemCode = pItem.Code;
        string style = pItem.GetSketchOption("materialWidth");
		double dMaterialWidth;
		if(style.Length > 0 && SktConvert.StringToDouble(style, out dMaterialWidth))
			_materialWidth = dMaterialWidth;

		style = pItem.GetSketchOption("isPatterned");
		int nMaterialWidth;
		if(style.Length > 0 && SktConvert.StringToInt(style, out nMaterialWidth))
			_isPatterned = nMaterialWidth == 0 ? false : true;

		style = pItem.GetSketchOption("patternDimensionWidth");
		double dPatternDimensionWidth;
		if(style.Length > 0 && SktConvert.StringToDouble(style, out dPatternDimensionWidth))
			_patternDimensionWidth = dPatternDimensionWidth;

		style = pItem.GetSketchOption("patternDimensionLength");
		double dPatternDimensionLength;
		if(style.Length > 0 && SktConvert.StringToDouble(style, out dPatternDimensionLength))
			_patternDimensionLength = dPatternDimensionLength;

		_sku = pItem.SKU;
        // An item without a definition counts as NotAFlooring and as sheet material.
        _flooringType = pItem.ItemDef?.FlooringType ?? FlooringType.None;
        _isNonSheetMaterial = pItem.ItemDef?.IsNonSheetMaterial() ?? false;
        _stepStyle = pItem.GetSketchOption("StepStyle");
    }

    /// <summary>
    /// The cut lists are new collections that hold the same cut objects, so a cut changed through
    /// either group changes for both. _pDoc is shared as well.
    /// </summary>
    public void CopyFrom(MaterialGroup matGroup)
	{
		FLR_RPL = new SktIDs(matGroup.FLR_RPL);
		FLR_RPL_BS = new SktIDs(matGroup.FLR_RPL_BS);
		_pDoc = matGroup._pDoc;
        _materialWidth = matGroup._materialWidth;
		_patternDimensionLength = matGroup._patternDimensionLength;
		_patternDimensionWidth = matGroup._patternDimensionWidth;
		_isPatterned = matGroup._isPatterned;
        _sortLargest = matGroup._sortLargest;
        _manualFlooringCutsMode = matGroup._manualFlooringCutsMode;
        MaterialItem = matGroup.MaterialItem;
		_itemID = matGroup._itemID;
		_matID = matGroup._matID;
        _itemCode = matGroup._itemCode;
		_materialWidth = matGroup._materialWidth;
		_isPatterned = matGroup._isPatterned;
		_patternDimensionWidth = matGroup._patternDimensionWidth;
		_patternDimensionLength = matGroup._patternDimensionLength;
		_sku = matGroup._sku;
		_groupIDs = new SktIDs(matGroup._groupIDs);
		_startPoint = matGroup._startPoint;
		_adjacentGroups = new AdjacentGroups();
		_adjacentGroups.AddRange(matGroup._adjacentGroups);
		_neededFillCuts = new CoveringCuts();
		_neededFillCuts.AddRange(matGroup._neededFillCuts);
		_neededRollCuts = new CoveringCuts();
		_neededRollCuts.AddRange(matGroup._neededRollCuts);
		_rollX = matGroup._rollX;
		_rollCuts = new CoveringCuts();
		_rollCuts.AddRange(matGroup._rollCuts);
		_fillCuts = new CoveringCuts();
		_fillCuts.AddRange(matGroup._fillCuts);
		_scraps = new CoveringCuts();
		_scraps.AddRange(matGroup._scraps);
		_holes = new CoveringCuts();
		_holes.AddRange(matGroup._holes);
		_isSketchObject = matGroup.IsSketchObject;
		_displayedTotal = matGroup._displayedTotal;
		_roomAreaTotal = matGroup._roomAreaTotal;
        _flooringType = matGroup._flooringType;
        _isNonSheetMaterial = matGroup._isNonSheetMaterial;
        _stepStyle = matGroup._stepStyle;
    }

	/// <summary>
	/// Remaps every stored ID, including those inside the adjacency group structs, after IDs are
	/// reassigned. A null fixup leaves everything as it is.
	/// </summary>
	public void FixupIDs(Fixup<SktID> fixup)
	{
		if(fixup == null)
			return;

		fixup.FixupIDs(FLR_RPL);
		fixup.FixupIDs(FLR_RPL_BS);
		fixup.FixupIDs(_groupIDs);

		for(int i = 0; i < _adjacentGroups.Count; ++i)
		{
			GroupStructs groups = _adjacentGroups[i].Groups();
			for(int j = 0; j < groups.Count; ++j)
			{
				groups[j]._id = fixup.FixupID(groups[j]._id);
			}
		}
	}

	/// <summary>
	/// Only the needed fill cuts and the roll, fill and scrap cuts are cleared. The needed roll
	/// cuts and the holes are kept.
	/// </summary>
	public void Clear()
	{
		_neededFillCuts.Clear();
		_rollCuts.Clear();
		_fillCuts.Clear();
		_scraps.Clear();
	}

	public void SetGroupIDs(SktIDs ids)
	{
		_groupIDs.Clear();
		_groupIDs.AddRange(ids);
		ProcessGroupIDs();
	}

    /// <summary>
    /// Removing at i and then decreasing i re-checks the entry that moved into that index. In
    /// manual cut mode, the cuts of a room that no longer exists are dropped too.
    /// </summary>
    private void ProcessGroupIDs()
    {
        for (int i = 0; i < _groupIDs.Count; ++i)
        {
            SktID id = _groupIDs[i];
            if (_pDoc.GetByID<Base>(id) == null)
            {
                if (_manualFlooringCutsMode)
                {
                    RemoveCutsFromDeletedRoom(id);
                }
                _groupIDs.RemoveAt(i);
                --i;
            }
        }
    }

    public T GetFromID<T>(SktID id) where T : Base
    {
		return _pDoc.GetByID<T>(id);
    }

	/// <summary>
	/// This comparer orders walls by their centerline midpoints. When both X and Y differ, the
	/// direction of Y decides the result. For example, (0,5) against (1,2) gives 1.
	/// </summary>
	public int SortXY(Wall pWall1, Wall pWall2)
	{
		LineSeg l1 = pWall1.GetCenterLine();
		LineSeg l2 = pWall2.GetCenterLine();
		PointD midPt1 = l1.GetMidPoint();
		PointD midPt2 = l2.GetMidPoint();
		if(midPt1.X < midPt2.X)
		{
			if(midPt1.Y < midPt2.Y)
				return -1;

			return 1;
		}
		
		if(midPt1.X > midPt2.X)
		{
			if(midPt1.Y > midPt2.Y)
				return 1;

			return -1;
		}
			
		if(midPt1.Y < midPt2.Y)
			return -1;

		if(midPt1.Y > midPt2.Y)
			return 1;

		return 0;
	}

	// This function does not calculate the layout direction, but only the layout vector.
	private struct TagWallDirectionLen
	{
		public readonly PointD Vector;
		public readonly double WallLength;
		// Walls that have openings usually should not be used for calculating the layout dir.
		public readonly bool HasWallOpening;

		public TagWallDirectionLen(PointD vector, double wallLen, bool hasWallOpening)
		{
			Vector = vector;
			WallLength = wallLen;
			HasWallOpening = hasWallOpening;
		}

		public TagWallDirectionLen SetWallLength(double wallLen)
		{
			return new TagWallDirectionLen(Vector, wallLen, HasWallOpening);
		}

		public TagWallDirectionLen SetHasWallOpening(bool hasWallOpening)
		{
			return new TagWallDirectionLen(Vector, WallLength, hasWallOpening);
		}
	};

	/// <summary>
	/// This works out the lay vector for one set of connected rooms. Each wall direction, with
	/// opposite directions folded together, gets one entry holding a length and a flag for whether
	/// that direction has a door-like opening. A zero vector means no direction was found.
	/// </summary>
	public PointD CalculateLayDirection(SktIDs adjacentGroup)
	{
		double maxWallLength = 0;
		var foundVectors = new List<TagWallDirectionLen>();
		int count = adjacentGroup.Count;
		for (int b = 0; b < count; b++)
		{
			SktID id = adjacentGroup[b];
			Room pRoom = GetFromID<Room>(id);
			if (pRoom == null)
				continue;

			Walls wallStack = new Walls();
			wallStack.AddRange(pRoom.GetWalls());
			// Walls are visited in SortXY order. Ties in length later go to entries that were
			// added first or later depending on this order, so changing the sort changes which
			// direction wins.
			wallStack.Sort(SortXY);
			foreach (Wall pWall in wallStack)
			{
				if (pWall == null)
					continue;

				// Free-standing walls never set a direction.
				if (pWall.IsFreeStanding())
					continue;

				int nSide = pWall.GetSide(pRoom.ID);
				WallSurface pSurface = pWall.GetSurface(nSide);
				LineSeg wallSurfaceLine = pSurface.GetSurfaceLine();
				Walls wallCollection = new Walls();
                PointD direction = pWall.GetVector();

                // Find wall with longest adjacent connection in direction
                wallCollection.Add(pWall);
				// The collection starts with this wall and grows through shared vertices. It picks
				// up collinear walls of rooms in this set, so a run of walls split by vertices
				// counts as one length.
				FindLongestWallGroup(pWall, direction, adjacentGroup, wallCollection);

				double totalWallLen = 0.0;
				for (int nIndex = 0; nIndex < wallCollection.Count; ++nIndex)
				{
					Wall wall = wallCollection[nIndex];
					totalWallLen += wall.GetLength();
				}

				// maxWallLength is the longest single wall surface in the set, not the summed run.
				// The choice below compares it with the material width.
				var wallLength = wallSurfaceLine.GetLength();
				if(wallLength > maxWallLength)
					maxWallLength = wallLength;
                
                bool hasBeenAdded = false;
				for (int findCnt = 0; findCnt < foundVectors.Count; ++findCnt)
				{
					if (foundVectors[findCnt].Vector.IsEqualOrOpposite(direction))
					{
						hasBeenAdded = true;
						// Documents created at version 117 or later keep the longest collinear run
						// per direction. Older documents sum single wall lengths, so saved older
						// sketches keep their lay.
						if (_pDoc.CreatedVersion >= 117) // issue 62743
						{
							if (totalWallLen > foundVectors[findCnt].WallLength)
								foundVectors[findCnt] = foundVectors[findCnt].SetWallLength(totalWallLen);
						}
						else
						{
							var foundVector = foundVectors[findCnt];
							foundVectors[findCnt] = foundVector.SetWallLength(foundVector.WallLength + pWall.GetLength());
						}
						// Once a direction has been flagged as having an opening, the flag stays
						// set.
						if (HasWallOpeningDoorOrStandard(pWall))
						{
							foundVectors[findCnt] = foundVectors[findCnt].SetHasWallOpening(true);
						}
						break;
					}
				}
				if (!hasBeenAdded)
				{
					double wallDimensionForAddedEntry;
					if(_pDoc.CreatedVersion >= 117) // issue 62743
					{
						wallDimensionForAddedEntry = totalWallLen;
					}
					else
					{
						wallDimensionForAddedEntry = pWall.GetLength();
					}
					var tagWallDirectionLen = new TagWallDirectionLen(direction, wallDimensionForAddedEntry, HasWallOpeningDoorOrStandard(pWall));
					foundVectors.Add(tagWallDirectionLen);
				}
			}
		}

		double maxStoredLen = 0;
		int maxStoredIndex = -1;
		int wallOpeningIndex = -1;
		for (int cnt = 0; cnt < foundVectors.Count; cnt++)
		{
			TagWallDirectionLen tag = foundVectors[cnt];
			// The longest entry wins. On an equal length, an entry with an opening is kept in
			// preference to one without. wallOpeningIndex ends at -1 unless such a tie involved an
			// opening.
			if (tag.WallLength >= maxStoredLen)
			{
				if (maxStoredLen == 0)
				{
					maxStoredLen = tag.WallLength;
					maxStoredIndex = cnt;
				}
				else if (tag.WallLength > maxStoredLen)
				{
					maxStoredLen = tag.WallLength;
					maxStoredIndex = cnt;
				}
				else if(tag.WallLength == maxStoredLen)
				{
					// maxStoredIndex cannot be -1 here. An equal length that is not zero is only
					// reached after an earlier entry has set it.
					if(!foundVectors[maxStoredIndex].HasWallOpening)
					{
						maxStoredLen = tag.WallLength;
						maxStoredIndex = cnt;
						if(tag.HasWallOpening)
						{
							wallOpeningIndex = cnt;
						}
					}
					else
					{
						wallOpeningIndex = maxStoredIndex;
					}
				}
			}
		}

		// Long connection walls preferred.
		// Second choice is shorter wall preferred.

		var ptLayVec = PointD.Origin;
        double matWidth = GetMaterialWidth();
        // When the longest surface equals the material width and a tied entry with an opening
        // exists, the material runs across that direction, using the vector rotated by 90 degrees.
        if (wallOpeningIndex != -1 && SktMathExt.EQ(maxWallLength, matWidth))
        {
			var vec = foundVectors[wallOpeningIndex].Vector;
			vec = vec.RotateXY90();
			// Switch the lay direction to a wall with the opening if it is the not the larger wall
			ptLayVec = vec;
		}
		else if (maxWallLength <= matWidth && maxWallLength >= matWidth / 2)
		{
			var vec = foundVectors[maxStoredIndex].Vector;
			vec = vec.RotateXY90();
			ptLayVec = vec;
		}
		else if (wallOpeningIndex != -1)
		{
			var vec = foundVectors[maxStoredIndex].Vector;
			vec = vec.RotateXY90();
			ptLayVec = vec;
		}
		else if (maxStoredIndex != -1)
		{
			var vec = foundVectors[maxStoredIndex].Vector;
			ptLayVec = vec;
		}

		return ptLayVec;
	}

	/// <summary>
	/// This adds to wallCollection, recursively and through both end vertices, every wall parallel
	/// or antiparallel to vec that borders a room in adjacentGroup. The Contains check stops the
	/// walk from cycling back to walls it has already seen.
	/// </summary>
	public void FindLongestWallGroup(Wall pWall, PointD vec, SktIDs adjacentGroup, Walls wallCollection)
	{
	    for(int nIndex = 0; nIndex < 2; ++nIndex)
	    {
	        LevelVertex vertex = pWall.GetVertex(nIndex);

	        if(vertex != null)
	        {
                foreach(var vWall in vertex.GetWalls())
                {
                    PointD vecTemp = vWall.GetVector();
                    if (vWall != pWall && vec.IsEqualOrOpposite(vecTemp))
                    {
                        if (adjacentGroup.Contains(vWall.Room0) ||
                            adjacentGroup.Contains(vWall.Room1))
                        {
                            if (!wallCollection.Contains(vWall))
                            {
                                wallCollection.Add(vWall);
                                FindLongestWallGroup(vWall, vec, adjacentGroup, wallCollection);
                            }
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// This returns the side of poly that is parallel to vec and whose midpoint is nearest the
    /// chosen opening. The search first looks for a door-like opening into a room other than
    /// roomID, then for any door-like opening. With no opening, distances are measured from the
    /// midpoint of an empty segment. If no side is parallel, closestSideIndex stays -1 when GetSide
    /// is called.
    /// </summary>
    public LineSeg FindLineOnPolyClosestToWall(Polygon poly, Wall pWall, PointD vec, SktID roomID)
    {
        int closestSideIndex = -1;

        var wOpenings = pWall.GetAllOverlappingWallOpenings();
        var lineSegFromWallOpening = LineSeg.Empty;

        if (wOpenings.Any())
        {
            WallOpening wo = null;
            // Previously, it just looked for the first normal wall opening, but issue 47445, showed that the lay of flooring
            // could be off if there happened to be a offset stairway opening (one with an attached wall) overlaping the flooring area.
            // Thus, the condition has been modified to first look for a normal door wall opening that has a "to level" destination.
            // If that is not found, then it will search for any wall opening that has a "to level" destination.
            // If that is not found, then it will search for any wall opening that is a normal opening or an attached wall opening and not a bevel stair.
            foreach(WallOpening wallOpening in wOpenings)
            {
                // An opening that leads into roomID itself, or to no room (ID 0), is passed over
                // in this first search.
                Room toRoom = pWall.GetRoom(wallOpening.OpensToSide());
                SktID toID = 0;
                if (toRoom != null)
                    toID = toRoom.ID;
                if (toID != roomID && IsWallOpeningDoorOrStandard(wallOpening, pWall))
                {
                    wo = wallOpening;
                    break;
                }
            }

            if (wo != null)
            {
                PointD baseLineStart = wo.GetBaseLineEndPoint(0);
                PointD baseLineEnd = wo.GetBaseLineEndPoint(1);
                lineSegFromWallOpening = new LineSeg(baseLineStart, baseLineEnd);
            }
            else
            {
                foreach (WallOpening wallOpening in wOpenings)
                {
                    if (IsWallOpeningDoorOrStandard(wallOpening, pWall))
                    {
                        PointD baseLineStart = wallOpening.GetBaseLineEndPoint(0);
                        PointD baseLineEnd = wallOpening.GetBaseLineEndPoint(1);
                        lineSegFromWallOpening = new LineSeg(baseLineStart, baseLineEnd);
                        break;
                    }
                }
            }
        }

        PointD lineSegMidPoint = lineSegFromWallOpening.GetMidPoint();
        double closestDist = Double.MaxValue;
        for (int sideCount = 0; sideCount < poly.Count; ++sideCount)
        {
            LineSeg polyLine = poly.GetSide(sideCount);
            if (polyLine.GetVector().IsEqualOrOpposite(vec))
            {
                PointD polyPt = polyLine.GetMidPoint();
                double dist = lineSegMidPoint.Distance2D(polyPt);
                if (dist < closestDist)
                {
                    closestDist = dist;
                    closestSideIndex = sideCount;
                }
            }
        }

        return poly.GetSide(closestSideIndex);
    }

    /// <summary>
    /// Each vertex is projected onto lineSeg, and distances are measured along it from pointOnLine.
    /// An empty polygon leaves both outputs at the origin.
    /// </summary>
    public void GetSnapPointsClosestFurthest(Polygon poly, LineSeg lineSeg, PointD pointOnLine, out PointD closestPoint, out PointD furthestPoint)
    {
        closestPoint = PointD.Origin;
        furthestPoint = PointD.Origin;

        // Find collinear points.
        double closeDist = Double.MaxValue;
        double furthestDist = 0;
        for(int i = 0; i < poly.Count; ++i)
        {
            // Orient the points along line segment "on" lineSeg, thus project immediately.
            var ptToOrient = poly[i];
            var orientedPt = lineSeg.SnapPointXY(ptToOrient, 1e-06);
            double dist = pointOnLine.Distance(orientedPt);
            if (dist < closeDist)
            {
                closeDist = dist;
                closestPoint = orientedPt;
            }
            if (dist > furthestDist)
            {
                furthestDist = dist;
                furthestPoint = orientedPt;
            }
        }
    }

    /// <summary>
    /// This picks the point where laying starts. It prefers walls parallel to vec that carry a
    /// door-like opening, taking the one whose matching side in the polygon without openings is
    /// longest. Every ID must resolve to a Room, because pRoom is used without a null check.
    /// </summary>
    public CoveringStartPoint ChooseStartPoint(SktIDs ids, PointD vec, GroupStruct group)
    {
        var coveringStart = new CoveringStartPoint();
        coveringStart.Vec= vec;
        
        // Both polygons are rotated first so they start at the vertex nearest their top-left
        // corner. The initialPoint measurements below depend on that start.
        OrientPoints(group);

        // Find the longest wall within the room.
        double longestWallDistance = 0.0;
        bool foundOpening = false;
        for (int i = 0; i < ids.Count; ++i)
        {
            Room pRoom = GetFromID<Room>(ids[i]);

            Walls wallStack = new Walls();
            wallStack.AddRange(pRoom.GetWalls());
            wallStack.Sort(SortXY);
            foreach (Wall pWall in wallStack)
            {
                var dir = pWall.GetVector();
                if (vec.IsEqualOrOpposite(dir))
                {
                    // Only find the start point for walls with this property.
                    if (HasWallOpeningDoorOrStandard(pWall))
					{
                        LineSeg result = FindLineOnPolyClosestToWall(group._withoutOpeningsPoly, pWall, vec, pRoom.ID);
                        double currentDistance = result.GetLength();
                        if (currentDistance > longestWallDistance)
                        {
                            longestWallDistance = currentDistance;
                            var lineSeg = FindLineOnPolyClosestToWall(group._wOpeningsPoly, pWall, vec, pRoom.ID);
                            // The side is extended so every polygon vertex projects onto it. Of
                            // the projections nearest and furthest from the far end, the one
                            // further from the polygon's first point becomes the start.
                            lineSeg = lineSeg.ExtendLarge();
                            PointD closestPt;
                            PointD furthestPt;
                            var initialPoint = group._wOpeningsPoly.P0;
                            var point1 = lineSeg.P0;
                            var point2 = lineSeg.P1;
                            var d1 = initialPoint.Distance2D(point1);
                            var d2 = initialPoint.Distance2D(point2);
                            var pointFurthest = d1 > d2 ? point1 : point2;
                            GetSnapPointsClosestFurthest(group._wOpeningsPoly, lineSeg, pointFurthest, out closestPt, out furthestPt);
                            var d3 = initialPoint.Distance2D(closestPt);
                            var d4 = initialPoint.Distance2D(furthestPt);
                            coveringStart.Pt = d4 > d3 ? furthestPt : closestPt;
                            foundOpening = true;
                        }
                    }
                }
            }
        }

        // Returns the covering start if there is a, wall opening;
        if(foundOpening)
        {
            return coveringStart;
        }

        // Otherwise, the wall start is the longest line available.
        int longestWithoutOpeningEdgeIndex = -1;
        double longestDistance = 0;
        bool noOppositeLaydirectionFound = true;

		// A side parallel to vec is preferred. Once one is found, non-parallel sides no longer
		// replace it, even longer ones. Before that, the longest side of any direction is held.
		for (int i = 0; i < group._withoutOpeningsPoly.Count; ++i)
		{
			LineSeg lineSeg = group._withoutOpeningsPoly.GetSide(i);
			double distance = lineSeg.GetLengthXY();
			if (distance > longestDistance)
			{
				PointD edgeVec = lineSeg.GetVector();
				if (edgeVec.IsEqualOrOpposite(vec))
				{
					longestDistance = distance;
					longestWithoutOpeningEdgeIndex = i;
					noOppositeLaydirectionFound = false;
				}
				else if (noOppositeLaydirectionFound == true)
				{
					longestDistance = distance;
					longestWithoutOpeningEdgeIndex = i;
				}
			}
		}

        // When the polygon has no sides, Pt keeps its default and only Vec is set.
        if(longestWithoutOpeningEdgeIndex == -1)
        {
            return coveringStart;
        }
        
        // The start is the first vertex of the chosen side.
        coveringStart.Pt = group._withoutOpeningsPoly.GetPoint(longestWithoutOpeningEdgeIndex);
        return coveringStart;

	}

	public void OrientPoints(GroupStruct group)
	{
		ShiftPoly(group._withoutOpeningsPoly);
		ShiftPoly(group._wOpeningsPoly);
	}

	/// <summary>
	/// The vertex order is rotated so the vertex nearest the top-left corner of the bounding box
	/// comes first. On a tie, the earlier index is kept.
	/// </summary>
	private static void ShiftPoly(Polygon poly)
	{
		int ptCnt = poly.Count;

		BoundingCube cube = poly.GetBoundingCube();
		PointD pt = cube.TopLeftXY;
							
		int start = 0;
		double minDist = 0.0;

		for (int pt_cnt = 0; pt_cnt < ptCnt; pt_cnt++)
		{
			PointD polyPt = poly[pt_cnt];
			if (pt_cnt == 0)
				minDist = polyPt.Distance2D(pt);
			else
			{
				double dist = polyPt.Distance2D(pt);
				if (dist < minDist)
				{
					minDist = dist;
					start = pt_cnt;
				}
			}
		}

		poly.ShiftStartTo(start);
	}

	/// <summary>
	/// In documents created at version 117 or later, a wall that borders a subgroup room never
	/// counts as having an opening.
	/// </summary>
	public bool HasWallOpeningDoorOrStandard(Wall wall)
	{
        if(_pDoc.CreatedVersion >= 117) // issue 53731
        {
			var room0 = wall.GetRoom(0);
			var room1 = wall.GetRoom(1);
            if ((room0 != null && room0.IsSubGroup()) || (room1 != null && room1.IsSubGroup()))
			{
                return false;
			}
        }
        foreach (WallOpening wo in wall.GetWallOpenings())
		{
            if (IsWallOpeningDoorOrStandard(wo, wall))
			{
				return true;
			}
        }
        return false;
	}

	/// <summary>
	/// This returns the first set that contains id, along with its index. An ID of 0 never matches.
	/// </summary>
	public SktIDs ExistsInAdjGroups(List<SktIDs> adjGroups, SktID id, out int idx)
	{
		idx = -1;
		if (id == 0)
			return null;

		for (int i = 0; i < adjGroups.Count; ++i)
		{
			var group = adjGroups[i];
			if (group.Contains(id))
			{
				idx = i;
				return group;
			}
		}
		return null;
	}

	/// <summary>
	/// This fills adjGroups with sets of group IDs joined by door-like openings that reach the
	/// floor. Any ID without such a link ends up in a set of its own, so every ID in _groupIDs
	/// lands in exactly one set. The list is cleared first.
	/// </summary>
	public void GetAdjGroupIDs(List<SktIDs> adjGroups)
    {
        adjGroups.Clear();

		if (_groupIDs.Count == 0)
			return;

		Base pBase0 = GetFromID<Base>(_groupIDs[0]);
		if (pBase0 == null)
			return;

		// Every wall opening in the document is scanned. Only walls whose two rooms are both
		// members of this group can join sets.
		foreach (WallOpening wop in pBase0.Document.GetAllWallOpenings())
		{
			foreach (Dimensioned dim in wop.GetAllOverlapingWalls())
			{
				if (dim.IsA(TypeID.WallBase))
				{
					var wall = (WallBase)dim;
					if (IsWallOpeningDoorOrStandardOnFloor(wop, wall))
					{
						if (wall.IsFreeStanding())
							continue;

						SktID id0, id1;
						id0 = wall.Room0;
						id1 = wall.Room1;

						Room pRoom0 = GetFromID<Room>(id0);
						Room pRoom1 = GetFromID<Room>(id1);

						if (_groupIDs.Contains(id0) && _groupIDs.Contains(id1))
						{
							// A link through an opening that touches a staircase never joins sets.
							// Stairs are paired with their rooms later in PrepRooms.
							if (pRoom0 != null && pRoom0.IsA(TypeID.Staircase))
								continue;
							if (pRoom1 != null && pRoom1.IsA(TypeID.Staircase))
								continue;

							int idx0;
							int idx1;

							SktIDs ids0 = ExistsInAdjGroups(adjGroups, id0, out idx0);
							SktIDs ids1 = ExistsInAdjGroups(adjGroups, id1, out idx1);

							// If both rooms are already in different sets, the sets are merged and
							// the second is removed. This keeps the sets disjoint.
							if(ids0 != null && ids1 != null)
							{
								if (ids0 != ids1)
								{
									ids0.AppendSetUnique(ids1);
									adjGroups.RemoveAt(idx1);
								}
							}
							else if(ids0 != null)
							{
								ids0.AppendUnique(id1);
							}
							else if(ids1 != null)
							{
								ids1.AppendUnique(id0);
							}
							else if(id0 != 0 && id1 != 0)
							{
								SktIDs newIds = new SktIDs { id0, id1 };
								adjGroups.Add(newIds);
							}
						}
					}
				}
			}
        }

		foreach (SktID id in _groupIDs)
		{
			int idx;
			SktIDs ids = ExistsInAdjGroups(adjGroups, id, out idx);
			if(ids == null)
			{
				SktIDs newIds = new SktIDs { id };
				ids = newIds;
				adjGroups.Add(ids);
			}
		}
    }

    public AdjacentGroups ProduceAdjacentGroups()
    {
        var adjGroups = new List<SktIDs>();
        GetAdjGroupIDs(adjGroups);
        _adjacentGroups.Clear();
        PrepRooms(adjGroups);
        return _adjacentGroups;
    }

    // This routine will create an _adjacentGroup for every seperate non contiguous area.
    public void PrepRooms(List<SktIDs> adjGroups)
    {
        var polyBuilder = new AreaPolygon();
		int nSize = adjGroups.Count;
		for (int i = 0; i < nSize; ++i)
		{
			AdjacentGroup adjGrp = new AdjacentGroup();

			bool arrayWasUsed = false;
			SktIDs ids = adjGroups[i];
			// The vector is computed for the whole set before any room is processed. SetStartPt
			// can still overwrite it for later rooms when a room carries a group lay direction.
			PointD vec = CalculateLayDirection(ids);

			var lstRoomAndStairIds = new List<SktIDs>();
			var roomAndNoStairIds = new SktIDs();
			int idsCount = ids.Count;
			
			for (int j = 0; j < idsCount; ++j)
			{
				SktID id = ids[j];
				Group pGroup = GetFromID<Group>(id);
				if (pGroup == null)
					continue;

				Groups foundStairGroups = new Groups();
				pGroup.GetSubGroups(foundStairGroups);
				int erCount = foundStairGroups.Count;
                
                // No staircases exist in this room.
				if (erCount == 0)
				{
					// It is not a staircase
					roomAndNoStairIds.Add(id);
				}
				else
				{
					// It is a staircase grouping
					// Therefore, we need to find it's one room that
					// is what is coverable, not the staircase itself
					SktIDs erIds = null;
					for (int erIndex = 0; erIndex < erCount; ++erIndex)
					{
						SktID stairID = foundStairGroups[erIndex].ID;
						// A room is paired only with subgroups that are themselves in this set. If
						// it has none, the room is handled as a plain room.
						if (ids.Contains(stairID))
						{
							if (erIds == null)
							{
								erIds = new SktIDs();
								erIds.AppendUnique(id);
							}
							erIds.AppendUnique(stairID);
						}
					}

					if (erIds != null)
						lstRoomAndStairIds.Add(erIds);
					else
						roomAndNoStairIds.Add(id);
				}
			}

            // Get re-usable collection variables, to avoid allocating new collections.
            var reusableFoundHolePolygons = new Polygons(); // Don't merge polygons
            var reusableFoundHolePolygonsMerge = new Polygons(); // Merge polygons

            int lstRoomAndStairSize = lstRoomAndStairIds.Count;
			for (int count = 0; count < lstRoomAndStairSize; ++count)
			{
				SktIDs roomStairIds = lstRoomAndStairIds[count];

				var pStairRoom = GetFromID<Room>(roomStairIds[0]);
                // For documents created at version 119 or later, the lists are cleared before each
                // room and stair pair. In older documents polygons from the previous pair are left
                // in the lists and are seen by this call.
                if(_pDoc.CreatedVersion >= 119) // iss 55544 3.2.3, Only for Staircases
                {
                    reusableFoundHolePolygons.Clear();
                    reusableFoundHolePolygonsMerge.Clear();
                }
                // A failed build, or more than one outer polygon, means the pair cannot be covered
                // as one area. Each member is then processed alone.
                if (!polyBuilder.GetInteriorPolys(pStairRoom.GetLevel(), roomStairIds, reusableFoundHolePolygons, reusableFoundHolePolygonsMerge) || reusableFoundHolePolygons.Count > 1)
				{
					int cnt = roomStairIds.Count;
                    // Push room / stairway pairs on, not the individual roomID, if the room ID is present in a room stairway pair, can cause issue 54150
                    // because the room alone does not know that it is part of a staircase that encompasses both the room and the stair.
                    // Therefore, if a room is part of a stairway and a hole is cut in the area, there is a mathmatical disconnect between the flooring area and the flooring
                    // IDs.
                    bool needToSeparate = reusableFoundHolePolygons.Count > 1;
                    for (int count2 = 0; count2 < cnt; ++count2)
					{
						var roomID = roomStairIds[count2];
						var pBaseRoom = GetFromID<Room>(roomID);
						var room = pBaseRoom;
						SktIDs newRoomStairIds = new SktIDs();
						newRoomStairIds.Add(roomID);

                        reusableFoundHolePolygons.Clear();
                        reusableFoundHolePolygonsMerge.Clear();
                        polyBuilder.GetInteriorPolys(room.GetLevel(), newRoomStairIds, reusableFoundHolePolygons, reusableFoundHolePolygonsMerge);

						// Each separated member gets its own AdjacentGroup, so its start point and
						// cuts are not tied to the other piece.
						if(needToSeparate)
						{
							var adjGroupToAdd = new AdjacentGroup();
                            var groupStruct = adjGroupToAdd.AddGroup(room.ID, reusableFoundHolePolygons[0], reusableFoundHolePolygonsMerge[0]);
							SetStartPt(room, adjGroupToAdd, groupStruct, newRoomStairIds, ref vec);
							_adjacentGroups.Add(adjGroupToAdd);
						}
						else
						{
							var groupStruct = adjGrp.AddGroup(room.ID, reusableFoundHolePolygons[0], reusableFoundHolePolygonsMerge[0]);
							SetStartPt(room, adjGrp, groupStruct, roomStairIds, ref vec);
							arrayWasUsed = true;
						}
					}
				}
				else
				{
					var groupStruct = adjGrp.AddGroup(pStairRoom.ID, reusableFoundHolePolygons[0], reusableFoundHolePolygonsMerge[0]);
					SetStartPt(pStairRoom, adjGrp, groupStruct, roomStairIds, ref vec);
					arrayWasUsed = true;
				}
			}

			int nfoundSize = roomAndNoStairIds.Count;
			for (int found = 0; found < nfoundSize; ++found)
			{
				bool isInExistingList = false;
				SktID foundId = roomAndNoStairIds[found];
				// A room already placed as part of a room and stair pair is not added a second
				// time.
				for (int existing = 0; existing < lstRoomAndStairIds.Count; existing++)
				{
					if (lstRoomAndStairIds[existing].Contains(foundId))
					{
						isInExistingList = true;
						break;
					}
				}
				if(!isInExistingList)
				{
					var pRoom = GetFromID<Room>(foundId);
					if (pRoom != null)
					{
                        var reusableRoomId = new SktIDs{ foundId };
                        reusableFoundHolePolygons.Clear();
                        reusableFoundHolePolygonsMerge.Clear();
                        
                        polyBuilder.GetInteriorPolys(pRoom.GetLevel(), reusableRoomId, reusableFoundHolePolygons, reusableFoundHolePolygonsMerge);
						// Element [0] is read without a count check, so GetInteriorPolys must
						// return at least one polygon for the room.
						var groupStruct = adjGrp.AddGroup(foundId, reusableFoundHolePolygons[0], reusableFoundHolePolygonsMerge[0]);
						SetStartPt(pRoom, adjGrp, groupStruct, reusableRoomId, ref vec);
						arrayWasUsed = true;
                    }
				}
			}

			// An AdjacentGroup is added only when at least one room went into it. A set whose
			// members were all separated adds nothing further here.
			if (arrayWasUsed)
				_adjacentGroups.Add(adjGrp);
		}
	}

    // The start point is determine by a number of factors.
    // 1) If the user has set the start point, then it is the startpoint.
    // 2) If the user set a direction, then the direction is used to find start point.
    // 3) Otherwise find the largest wall with different direction than the other walls
    //      create the start point, the mid point on the wall "furthest" from
    //      the walls that define the direction.
    private void SetStartPt(Room pRoom, AdjacentGroup pAdjGroup, GroupStruct group, SktIDs ids, ref PointD vec)
    {
        if (pRoom.FloorUserLayDirection)
        {
            // The other calculations should have given the lay direction, so
            // simply use it.
            var startPoint = pRoom.FlooringRollFromHere;
            // The user start point is moved half a material width to the left or the right of its
            // direction, depending on NegVec. For example, a width of 100 moves it by 50.
            var modifyVec = startPoint.Vec;

			// rotate start vector so that it is pointing towards the lay direction
            if(startPoint.NegVec)
            {
				modifyVec = modifyVec.RotateXYMinus90();
            }
            else
            {
                modifyVec = modifyVec.RotateXY90();
			}  
                      
            modifyVec = modifyVec * GetHalfMaterialWidth();
            startPoint.Pt = startPoint.Pt + modifyVec;
            pAdjGroup.AddStartPoint(startPoint);

        }
        else if (pRoom.FloorGroupLayDirection)
        {
		    vec = pRoom.GroupLayDirection;
			var startPoint = ChooseStartPoint(ids, vec, group);
            pAdjGroup.AddStartPoint(startPoint);
        }
        else
        {
			var startPoint = ChooseStartPoint(ids, vec, group);
            pAdjGroup.AddStartPoint(startPoint);
        }
    }

    /// <summary>
    /// Each ID becomes its own AdjacentGroup with empty polygons. Hard surfaces group by room
    /// alone, with no adjacency or start point.
    /// </summary>
    public AdjacentGroups ProduceHardSurfaceAdjacentGroups()
    {
        AdjacentGroup adjGrp;
        _adjacentGroups.Clear();
        Polygon emptyPoly = new Polygon();
        // IDs used to be put in a group based on an adjacency check. However with hardsruface flooring the IDs can be put in a seperate group
        // because they can be un connected later on.
        int size = _groupIDs.Count;
        for(int i = 0 ; i < size; ++i)
        {
            // Not of any significance, only the rooms are used.
            SktID id = _groupIDs[i];
            adjGrp = new AdjacentGroup();
            adjGrp.AddGroup(id, emptyPoly, emptyPoly);
            _adjacentGroups.Add(adjGrp);
        }
        return _adjacentGroups;
    }

    /// <summary>
    /// Waste is the fraction of the displayed quantity that is not covered area. For example, a
    /// display of 110 against an area of 100 gives about 0.0909. A result that is not above zero
    /// within 1e-06, or a display area of zero, gives 0. Non-sheet material always gives 0.
    /// </summary>
    public double GetTotalWaste()
    {
        if (MaterialItem?.ItemDef != null && MaterialItem.ItemDef.IsNonSheetMaterial())
        {
            return 0.0;
        }
        double area = 0.0;
		var displayArea = GetDisplayArea();

		int nIDsSize = _groupIDs.Count;

		// Make sure to not count the same ID twice.
		var processedIDs = new HashSet<SktID>();

		bool m = _pDoc.GetIsMetric();
		for (int i = 0; i < nIDsSize; ++i)
		{
			var id = _groupIDs[i];
			Base pObj = GetFromID<Base>(id);
			if (processedIDs.Contains(pObj.ID))
			{
				continue;
			}
			processedIDs.Add(pObj.ID);

			// look for stair case
			if (pObj.IsA(TypeID.Staircase))
			{
				List<string> calcs = new List<string>();
				BreakDownStairCalcs(out var pItem, calcs);
				// A staircase adds its step area when it is in FLR_RPL, and adds its floor as a
				// room when it is in FLR_RPL_BS. It can contribute both.
				if (FLR_RPL.Contains(pObj.ID))
					AddStairWaste(ref area, pItem, pObj);
				if (FLR_RPL_BS.Contains(pObj.ID))
					AddRoomWaste(ref area, pObj);
			}
			else if (pObj.IsA(TypeID.Room))
				AddRoomWaste(ref area, pObj);
			else if (pObj.IsA(TypeID.WallSurface))
			{
				WallSurface pSurface = (WallSurface)pObj;
				var pSurfPoly = pSurface.GetSurfacePolyNoCopy();
				area += pSurfPoly.Area();
			}


		}
		bool isMetric = m;
		// The raw area is divided by a metric or an imperial factor, so it is in the same unit as
		// the display area before the two are compared.
		if (isMetric)
			area /= 25000000;
		else
			area /= 2322576;

        if(displayArea != 0)
		{
			double waste = (displayArea - area) / displayArea;
            if (!SktMathExt.GT0(waste, 1e-06))
            {
                return 0;
            }
			return waste;
		}
		else
			return 0;
	}

	/// <summary>
	/// This adds the room's interior area and subtracts each sector that is a flooring hole. A
	/// sector counts as a hole when its hole flag is set or when it has its own flooring group for
	/// this room's material group.
	/// </summary>
	private void AddRoomWaste(ref double area, Base pObj)
	{
		Room pRoom = (Room)pObj;
		area += pRoom.InteriorPolygon.AreaXY();

		IHost pSkt = _pDoc.Host;
		int nMtlGrp = pRoom.GetGroup().GrpID;
		// calc holes
		foreach(Sector pSect in pRoom.GetSectors())
		{
			//power hole on?
			bool bPowerHole = pSect.FlooringHole;

			var algItems = new List<ISketchTransferItemDoc>();
			bool bHole = false;
			if (pSkt.ContainsAlgorithmItems(nMtlGrp, (int)AlgorithmType.Flooring))
			{
				pSkt.GetAlgorithmItems(nMtlGrp, (int)AlgorithmType.Flooring, algItems);
				Level pLevel = pRoom.GetLevel();
				var flrGroups = pLevel.GetFlooringGroups(algItems);
				foreach (FlooringGroup pFlrGrp in flrGroups)
				{
					if (pFlrGrp.room.IsA(TypeID.Sector) && pFlrGrp.room.ID == pSect.ID)
					{
						bHole = true;
						break;
					}
				}
			}

			if (bPowerHole || bHole)
				area -= pSect.InteriorPolygon.AreaXY();
		}
	}

	/// <summary>
	/// The SKU is appended to the translated code only when it is not empty. A null SKU is treated
	/// as empty.
	/// </summary>
	public string ReportName()
	{
		string sku = GetSKU();
		if (sku == null) sku = "";
		string itemCode = GetItemCode();
		string template = itemCode;
		_pDoc.Host.TranslateItemPiecesToDisplay(itemCode, out template, null, out var _);
		if(sku.Length > 0)
			template = template + " " + sku;
		return template;
	}

	private void AddStairWaste(ref double area, ISketchTransferItemDoc pItem, Base pObj)
	{
		Staircase pStair = (Staircase)pObj;
		bool m = _pDoc.GetIsMetric();
		double metricFAS = pStair.CalcFAS(m, true);
		// The staircase's converted area is multiplied back by the same factor GetTotalWaste
		// divides by, so it adds to the same raw units as room polygons.
		metricFAS *= m ? 25000000 : 2322576;
		area += metricFAS;
	}

	// The NPC calcs the waste by for flooring, this is a manual way to do the calcs. Ideally,
	// A refactor would be to add a function to the HOST to accept a list of sketchidsets.
	// And to the Lots as a VOL virtual function accepting the list.
	private void BreakDownStairCalcs(out ISketchTransferItemDoc pItem, List<string> calcs)
	{
		pItem = null;
		var idGroups = GetGroupIDs();
		var lstStairRoomMtlGroups = new List<int>();
		for (int i = 0; i < idGroups.Count; ++i)
		{
			Room pRoom = GetFromID<Room>(idGroups[i]);
			if (pRoom == null)
				continue;

			lstStairRoomMtlGroups.Add(pRoom.GetGroup().GrpID);
		}

		var itemCol = new List<ISketchTransferItemDoc>();
		_pDoc.Host.GetAlgorithmItemsByGroupCollection(lstStairRoomMtlGroups, itemCol, (int)AlgorithmType.Flooring);
		int itemColSize = itemCol.Count;
		for (int collCnt = 0; collCnt < itemColSize; ++collCnt)
		{
			pItem = itemCol[collCnt];
			if(pItem != null)
			{
				if (pItem.Calc.Contains("FLR_RPL_BS"))
					calcs.Add("FLR_RPL_BS");
				if(pItem.Calc.Equals("FLR_RPL"))
					calcs.Add("FLR_RPL");

			}
		}
	}

    /// <summary>
    /// Non-sheet material reports not available. The result is empty when either size formats to an
    /// empty string.
    /// </summary>
    public string RollDimensionOfMaterial(bool isMetric)
    {
        if (MaterialItem?.ItemDef != null && MaterialItem.ItemDef.IsNonSheetMaterial())
        {
            return RS.NOT_AVAILABLE;
        }
        string strDimension = "";

        var width = GetMaterialWidth();
        var length = GetRollX();

        string strWidth, strLength;
        SktUnitConvert unitConvert = new SktUnitConvert(isMetric);
        if (isMetric)
        {
            unitConvert.MetricRounding = SktMetricRounding.Thousandths;
            unitConvert.Format = SktConvertFormat.FtInch;
            strLength = unitConvert.MakeMetricString(length);
            strWidth = unitConvert.MakeMetricString(width);
        }
        else
        {
            unitConvert.Rounding = SktInchRoundingEnum.Sixteenth;
            strLength = unitConvert.MakeEnglishString(length);
            strWidth = unitConvert.MakeEnglishString(width);
        }

        if (strLength.Length > 0 && strWidth.Length > 0)
        {
            strDimension += strWidth + " X " + strLength;
        }
        return strDimension;
    }

    // Compares the Item by masking out individual Applications.
    // A certain Item of MEP that has 3 Applications, e.g., Vinyl Sheet 12' x 12' can be placed in 3 groups
    // 2 as POLISH_FLOORS and 1 as POLISH_BASE. This needs to be 3 different Material Groups.
    // Comparison will also return false if the groups have different roll widths or if other physical dimensions
    // indicate that the combination of the items will not be able to be placed on the same logical roll.
    public static int CompareItems(ISketchTransferItemDoc pItem1, ISketchTransferItemDoc pItem2, Document pDoc)
    {
        if (pItem1?.ItemDef == null || pItem2?.ItemDef == null || pDoc == null)
        {
            return -1;
        }
        var itemDef1 = pItem1.ItemDef;
        var itemDef2 = pItem2.ItemDef;

        // items not comparable if they are of different FlooringTypes (i.e. Ceilings and Floors) or if they are
        // not the same item with respect to, wall width, SKU, pattern width etc;
        if (itemDef1.FlooringType != itemDef2.FlooringType)
        {
            return (int)itemDef1.FlooringType - (int)itemDef2.FlooringType;
        }

        string code1 = pItem1.Code;
        string code2 = pItem2.Code;
        int nComp = string.Compare(code1, code2); // case sensitive
        if (nComp != 0)
        {
            return nComp;
        }

        nComp = string.Compare(pItem1.SKU, pItem2.SKU); // case sensitive
        if (nComp != 0)
        {
            return nComp;
        }

        // Non-sheet material with the same code and SKU compares equal, whatever its width or
        // pattern.
        if (itemDef2.IsNonSheetMaterial() || itemDef1.IsNonSheetMaterial())
        {
            return 0;
        }

        MaterialGroup pMtlGroup1 = new MaterialGroup(pDoc, pItem1);
        MaterialGroup pMtlGroup2 = new MaterialGroup(pDoc, pItem2);
        double mw1 = pMtlGroup1.GetMaterialWidth();
        double mw2 = pMtlGroup2.GetMaterialWidth();
        if (SktMathExt.EQ(mw1, mw2) == false)
        {
            // The difference is truncated to int. For example, widths of 120.0 and 100.5 give 19.
            return (int)(mw1 - mw2);
        }

        bool isPatterned = pMtlGroup1.GetIsPatterned();
        bool isPatterned2 = pMtlGroup2.GetIsPatterned();
        if (isPatterned != isPatterned2)
        {
            if (!isPatterned)
                return -1;
            return 1;
        }

        double pw1 = pMtlGroup1.GetPatternWidth();
        double pw2 = pMtlGroup2.GetPatternWidth();
        if (SktMathExt.EQ(pw1, pw2) == false)
        {
            return (int)(pw1 - pw2);
        }

        double pl1 = pMtlGroup1.GetPatternLength();
        double pl2 = pMtlGroup2.GetPatternLength();
        if (SktMathExt.EQ(pl1, pl2) == false)
        {
            return (int)(pl1 - pl2);
        }
        string style1 = pMtlGroup1.MaterialItem.GetSketchOption("StepStyle");
        string style2 = pMtlGroup2.MaterialItem.GetSketchOption("StepStyle");
        // A missing or unparsable step style counts as -1. Two such styles are equal, and -1
        // against STEP_STYLE_DEFAULT (1) is also equal. Any other pair is ordered by value.
        if (style1 != style2)
        {
            // Identical items considered same.
            // If one style defaults (-1) and the other is NODEFAULTS (1), then also identical
            int nStyle1;
            if (!int.TryParse(style1, out nStyle1))
                nStyle1 = -1;
            int nStyle2;
            if (!int.TryParse(style2, out nStyle2))
                nStyle2 = -1;

            if (nStyle1 == -1 && nStyle2 == -1)
                return 0; // both use defaults

            // If not both using defaults, then one or both have specified the style and
            // there is a chance to they are identical, i.e. -1 vs 1, and not -1 vs 0 and not -1 vs 2.
            if (nStyle1 == -1 || nStyle2 == -1)
            {
                if (nStyle1 == STEP_STYLE_DEFAULT || nStyle2 == STEP_STYLE_DEFAULT)
                {
                    // Temporarily returning 0, thus if a Staircase uses the same material, but one part
                    // uses old method (steps) and the other uses the newer method (2), the lays will be off.
                    // To correct the lay, i.e. make the lay of 2 independent from the lay of the room and
                    // the staircase, the return value needs to be something other than 0, but that would 
                    // generate different output for staircases that have been saved for RoomXpress (see
                    //  GetRoomXpressFileName() ) because all rooms in that staircase would become treated
                    // separately.
                    return 0;
                }
            }

            if(nStyle1 <= nStyle2)
                return -1;
            return 1;
        }
        return 0;
    }

    // Compares the Item by masking out individual Applications.
    // A certain Item of MEP that has 3 Applications, e.g., Vinyl Sheet 12' x 12' can be placed in 3 groups
    // 2 as POLISH_FLOORS and 1 as POLISH_BASE. This needs to be 3 different Material Groups.
    // Comparison will also return false if the groups have different roll widths or if other physical dimensions
    // indicate that the combination of the items will not be able to be placed on the same logical roll.
    public bool IsItemSameAsPersitedInfo(ISketchTransferItemDoc pItem)
    {
		if (pItem?.ItemDef == null || _pDoc == null)
		{
			return false;
		}

		var itemDef1 = pItem.ItemDef;

        // items not comparable if they are of different FlooringTypes (i.e. Ceilings and Floors) or if they are
        // not the same item with respect to, wall width, SKU, pattern width etc;
        if (itemDef1.FlooringType != _flooringType)
        {
            return false;
        }

        int nComp = string.Compare(pItem.Code, _itemCode); // case sensitive
        if (nComp != 0)
        {
            return false;
        }

        nComp = string.Compare(pItem.SKU, _sku); // case sensitive
        if (nComp != 0)
        {
            return false;
        }

        bool isNonSheetMaterial = itemDef1.IsNonSheetMaterial();
        if (isNonSheetMaterial != _isNonSheetMaterial)
        {
            return false;
        }

        // When the saved group is non-sheet material, the item's sheet options are not checked.
        if (_isNonSheetMaterial)
        {
            return true;
        }
        var pMtlGroup1 = new MaterialGroup(_pDoc, pItem);
        double mw1 = pMtlGroup1.GetMaterialWidth();
        double mw2 = _materialWidth;
		if (SktMathExt.EQ(mw1, mw2) == false)
        {
            return false;
        }

        bool isPatterned = pMtlGroup1.GetIsPatterned();
        bool isPatterned2 = _isPatterned;
        if (isPatterned != isPatterned2)
        {
            return false ;
        }

        double pw1 = pMtlGroup1.GetPatternWidth();
        double pw2 = _patternDimensionWidth;
        if (SktMathExt.EQ(pw1, pw2) == false)
        {
			return false;
        }

        double pl1 = pMtlGroup1.GetPatternLength();
        double pl2 = _patternDimensionLength;
        if (SktMathExt.EQ(pl1, pl2) == false)
        {
			return false;
        }

        string style1 = pMtlGroup1.MaterialItem.GetSketchOption("StepStyle");
        string style2 = _stepStyle;
        if (style1 != style2)
        {
            // Identical items considered same.
            // If one style defaults (-1) and the other is NODEFAULTS (1), then also identical
            int nStyle1;
            if (!int.TryParse(style1, out nStyle1))
                nStyle1 = STEP_STYLE_DEFAULT_NOT_SET;
            int nStyle2;
            if (!int.TryParse(style2, out nStyle2))
                nStyle2 = STEP_STYLE_DEFAULT_NOT_SET;

            if (nStyle1 == STEP_STYLE_DEFAULT_NOT_SET && nStyle2 == STEP_STYLE_DEFAULT_NOT_SET)
                return true; // both use defaults

            // If not both using defaults, then one or both have specified the style and
            // there is a chance to they are identical, i.e. -1 vs 1, and not -1 vs 0 and not -1 vs 2.
            if (nStyle1 == STEP_STYLE_DEFAULT_NOT_SET || nStyle2 == STEP_STYLE_DEFAULT_NOT_SET)
            {
                if (nStyle1 == STEP_STYLE_DEFAULT || nStyle2 == STEP_STYLE_DEFAULT)
                {
                    // Temporarily returning 0, thus if a Staircase uses the same material, but one part
                    // uses old method (steps) and the other uses the newer method (2), the lays will be off.
                    // To correct the lay, i.e. make the lay of 2 independent from the lay of the room and
                    // the staircase, the return value needs to be something other than 0, but that would 
                    // generate different output for staircases that have been saved for RoomXpress (see
                    //  GetRoomXpressFileName() ) because all rooms in that staircase would become treated
                    // separately.
                    return true;
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// -1 marks a step style that is missing or cannot be parsed. 1 is the default style, which is
    /// treated as equal to -1.
    /// </summary>
    private const int STEP_STYLE_DEFAULT_NOT_SET = -1;
    private const int STEP_STYLE_DEFAULT = 1;

	/// <summary>
	/// A Normal opening counts only when neither end is attached to a wall vertex. A Standard
	/// opening always counts.
	/// </summary>
	private static bool IsWallOpeningDoorOrStandard(WallOpening wop, WallBase pWall)
	{
		return (wop.OpeningType == WOPTypeID.SKT_WOP_DOOR && wop.IsEndAttachedToVertex(pWall, 0) == false && wop.IsEndAttachedToVertex(pWall, 1) == false) || wop.OpeningType == WOPTypeID.SKT_WOP_STANDARD;
	}

	private static bool IsWallOpeningDoorOrStandardOnFloor(WallOpening wop, WallBase pWall)
	{
		// Used for floor adjacency: a Normal opening counts only when it reaches the bottom of the
		// wall.
		return wop.OpeningType == WOPTypeID.SKT_WOP_STANDARD || (wop.OpeningType == WOPTypeID.SKT_WOP_DOOR && wop.CalcGoesToBottomOfWall(pWall, true));
	}

	public double GetMaterialWidth()
	{
		return _materialWidth;
	}

	public double GetHalfMaterialWidth()
	{
		return _materialWidth / 2;
	}

	public bool GetIsPatterned()
	{
		return _isPatterned;
	}

	public double GetPatternWidth()
	{
		return _patternDimensionWidth;
	}

	public double GetPatternLength()
	{
		return _patternDimensionLength;
	}

    public string GetSKU()
    {
        return _sku;
    }

    public string GetItemCode()
    {
        return _itemCode;
    }
    public void SetItemCode(string itemCode)
    {
        _itemCode = itemCode;
    }

    public SktIDs GetGroupIDs()
	{
		return _groupIDs;
	}

	public double GetRollX()
	{
		return _rollX;
	}
    /// <summary>
    /// Sets the roll length in use to the furthest X that any roll or fill cut reaches on the
    /// roll (0 with none), after cuts were moved or removed. Named by its callers; no version
    /// held it.
    /// </summary>
    private void RecalculateRollX()
    {
        double rollX = 0;
        foreach (var type in new[] { CoveringCut.CutType.Roll, CoveringCut.CutType.Fill })
        {
            for (int i = 0; i < GetNumCuts(type); i++)
            {
                var poly = GetCut(i, type)._polyOnRoll;
                if (poly != null && poly.Count > 0)
                    rollX = Math.Max(rollX, poly.GetBoundingCube().Hi.X);
            }
        }
        SetRollX(rollX);
    }

    public void SetRollX(double rollX)
    {
        // Values the tolerance test treats as below zero become 0, so the roll length never goes
        // negative.
        _rollX = SktMathExt.LT0(rollX, 1e-06) ? 0 : rollX;
    }

	public void AddNeededCut(CoveringCut cut, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_neededRollCuts.Add(cut);
				break;
			case CoveringCut.CutType.Fill:
				_neededFillCuts.Add(cut);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Any type other than Roll or Fill returns the roll count, not 0.
	/// </summary>
	public int GetNumNeededCuts(CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				return _neededRollCuts.Count;
			case CoveringCut.CutType.Fill:
				return _neededFillCuts.Count;
			default:
				break;
		}
		return _neededRollCuts.Count;
	}

	public CoveringCut GetNeededCut(int index, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				return _neededRollCuts[index];
			case CoveringCut.CutType.Fill:
				return _neededFillCuts[index];
			default:
				break;
		}
		return null;
	}

	public void RemoveNeededCut(int index, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_neededRollCuts.RemoveAt(index);
				break;
			case CoveringCut.CutType.Fill:
				_neededFillCuts.RemoveAt(index);
				break;
			default:
				break;
		}
	}
    public void SortNeededCuts(Comparison<CoveringCut> comp, CoveringCut.CutType type)
    {
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_neededRollCuts.Sort(comp);
				break;
			case CoveringCut.CutType.Fill:
				_neededFillCuts.Sort(comp);
				break;
			default:
				break;

		}
	}

	/// <summary>
	/// Only the four listed types are stored, and a cut of any other type keeps its Type unchanged.
	/// The stored cut is the same object the caller passed in.
	/// </summary>
	public void AddCut(CoveringCut cut, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_rollCuts.Add(cut);
				break;
			case CoveringCut.CutType.Fill:
				_fillCuts.Add(cut);
				break;
			case CoveringCut.CutType.Scrap:
				_scraps.Add(cut);
				break;
			case CoveringCut.CutType.Hole:
				_holes.Add(cut);
				break;
			default:
				return;
		}
		cut.Type = type;
	}

	public int GetNumCuts(CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				return _rollCuts.Count;
			case CoveringCut.CutType.Fill:
				return _fillCuts.Count;
			case CoveringCut.CutType.Scrap:
				return _scraps.Count;
			case CoveringCut.CutType.Hole:
				return _holes.Count;
			default:
				break;
		}
		return 0;
	}

	public CoveringCut GetCut(int index, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				return _rollCuts[index];
			case CoveringCut.CutType.Fill:
				return _fillCuts[index];
			case CoveringCut.CutType.Scrap:
				return _scraps[index];
			case CoveringCut.CutType.Hole:
				return _holes[index];
			default:
				break;
		}
		return null;
	}

	public void RemoveCut(int index, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_rollCuts.RemoveAt(index);
				break;
			case CoveringCut.CutType.Fill:
				_fillCuts.RemoveAt(index);
				break;
			case CoveringCut.CutType.Scrap:
				_scraps.RemoveAt(index);
				break;
			case CoveringCut.CutType.Hole:
				_holes.RemoveAt(index);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// This assigns a new list instead of clearing the old one. Lists handed over earlier, for
	/// example through InitializeFromSketchObject, keep their contents.
	/// </summary>
	public void RemoveAllCuts(CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_rollCuts = new CoveringCuts();
				break;
			case CoveringCut.CutType.Fill:
				_fillCuts = new CoveringCuts();
				break;
			case CoveringCut.CutType.Scrap:
				_scraps = new CoveringCuts();
				break;
			case CoveringCut.CutType.Hole:
				_holes = new CoveringCuts();
				break;
			default:
				break;
		}
	}

	public void RemoveAllNeededCuts(CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_neededRollCuts = new CoveringCuts();
				break;
			case CoveringCut.CutType.Fill:
				_neededFillCuts = new CoveringCuts();
				break;
			default:
				break;
		}
	}

	public void SortCuts(Comparison<CoveringCut> comp, CoveringCut.CutType type)
	{
		switch (type)
		{
			case CoveringCut.CutType.Roll:
				_rollCuts.Sort(comp);
				break;
			case CoveringCut.CutType.Fill:
				_fillCuts.Sort(comp);
				break;
			case CoveringCut.CutType.Scrap:
				_scraps.Sort(comp);
				break;
			case CoveringCut.CutType.Hole:
				_holes.Sort(comp);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The loop stops counting at two, so the fill list is not scanned once the roll cuts already
	/// show more than one.
	/// </summary>
	public bool IsThereOnlyOneNeededCutForRoom(SktID roomId)
	{
		int nCount = 0;
		var sizeRoll = _neededRollCuts.Count;
		for (int roll = 0; roll < sizeRoll; ++roll)
		{
			if (_neededRollCuts[roll].RoomID() == roomId)
			{
				if (++nCount > 1)
					break;
			}
		}

		if (nCount < 2)
		{
			var sizeFill = _neededFillCuts.Count;
			for (int fill = 0; fill < sizeFill; ++fill)
			{
				if (_neededFillCuts[fill].RoomID() == roomId)
				{
					if (++nCount > 1)
						break;
				}
			}
		}
		return nCount == 1;
	}

	public AdjacentGroups GetAdjacentGroups()
	{
		return _adjacentGroups;
	}

	/// <summary>
	/// Flooring items whose calc contains FLR_RPL and which compare equal to this group's item are
	/// summed. Each group ID is visited once, so rooms that share a group are not counted twice.
	/// </summary>
	public double GetDisplayArea()
	{
		var pSkt = _pDoc.Host;
		var pCol = new List<ISketchTransferItemDoc>();
		double displayArea = 0;
		var processedGrpIds = new HashSet<int>();
		for (int i = 0; i < _groupIDs.Count; ++i)
		{
			var dimensioned = GetFromID<Dimensioned>(_groupIDs[i]);
			if (dimensioned == null)
				continue;

			var group = dimensioned.GetGroup();
			if(group != null)
            {
                if(!processedGrpIds.Contains(group.GrpID))
                {
                    processedGrpIds.Add(group.GrpID);
                    pCol.Clear();
                    pSkt.GetAlgorithmItems(group.GrpID, (int)AlgorithmType.Flooring, pCol);
                    for (int j = 0; j < pCol.Count; ++j)
                    {
                        ISketchTransferItemDoc pFloor = pCol[j];
                        if (pFloor.Calc.Contains("FLR_RPL") &&
                            CompareItems(pFloor, MaterialItem, _pDoc) == 0)
                        {
                            displayArea += pCol[j].Qty;
                        }
                    }
                }
            }
        }
        return displayArea;
    }

	public double GetSqFeetOrSqMM(bool isMetric)
	{
		if (!isMetric )
		{
			return GetDisplayArea();
		}
		// The area is scaled by 1000000 in metric. For example, 2.5 becomes 2500000.
		return GetDisplayArea() * 1000000;

	}
    public  double GetSqYardsOrSqM(bool isMetric)
    {
        if(!isMetric)
        {
			// Dividing by 9 converts square feet to square yards. For example, 90 becomes 10.
			return GetDisplayArea() / (3 * 3);
        }

		return GetDisplayArea();
    }

	public void SetDisplayArea(double displayAmount)
	{
		_displayedTotal = displayAmount;
	}

	public double GetTotRoomArea()
	{
		return _roomAreaTotal;
	}

	public void SetTotRoomArea(double roomAreaTotal)
	{
		_roomAreaTotal = roomAreaTotal;
	}

	public int GetItemID()
	{
		return _itemID;
	}

    public FlooringType GetFlooringType()
    {
        return _flooringType;
    }

    public bool GetIsNonSheetMaterial()
    {
        return _isNonSheetMaterial;
    }

    public string GetStepStyle()
    {
        return _stepStyle;
    }

	public bool DisplayCut
	{
		get
		{
			var adjacentGroups = GetAdjacentGroups();
            var defIfValid = MaterialItem.ItemDef;
            if (defIfValid == null)
            {
                return false;
            }
            int adjGroupsCount = adjacentGroups.Count;
            for (int i = 0; i < adjGroupsCount; ++i)
			{
				GroupStructs structs = adjacentGroups[i].Groups();
				int structsCnt = structs.Count;
                for (int j = 0; j < structsCnt; ++j)
				{
					// Each struct ID must resolve to a Group, because GetGroup is called on the
					// result without a null check.
					Group pGroup = GetFromID<Group>(structs[j]._id).GetGroup();
                    List<ISketchTransferItemDoc> algItems = new List<ISketchTransferItemDoc>();
                    pGroup.GetItemsByDefID(algItems, defIfValid.FlooringType);
                    int nCt = algItems.Count;
                    for (int index = 0; index < nCt; ++index)
					{
						var pDoc = algItems[index];
						if (String.Compare(pDoc.Code, _itemCode) == 0)
						{
							var calcStr = pDoc.Calc;
							if (string.IsNullOrEmpty(calcStr) == false && calcStr.Contains("FLR_RPL"))
								return true;
						}
					}
				}
			}

			return false;
		}
	}

	public CoveringStartPoint StartPoint
	{
		get => _startPoint;
		set => _startPoint = value;
	}

	public bool IsSketchObject
	{
		get => _isSketchObject;
		set => _isSketchObject = value;
	}

	/// <summary>
	/// Each field is read by its tag, and a field that is missing keeps its local default of 0,
	/// false or empty. Loading always marks the group as a sketch object.
	/// </summary>
	public bool Read(InStream stream)
	{
		_isSketchObject = true;

		SktIDs rlIds = new SktIDs();
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_FLR_RPL, rlIds);
		FLR_RPL = rlIds;
		SktIDs bsIds = new SktIDs();
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_FLR_RPL_BS, bsIds);
		FLR_RPL_BS = bsIds;

		int nofieldValue = 0;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_MAT_ID, ref nofieldValue);
		_matID = nofieldValue;
        string strfieldValue = "";
        stream.ReadField(SketchTag.ATTR_SKT_FN_ITEM_CODE, ref strfieldValue);
        _itemCode = strfieldValue;
		double dfieldValue = 0;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_MAT_WIDTH, ref dfieldValue);
		_materialWidth = dfieldValue;
		bool boolValue = false;
		stream.ReadBool(SketchTag.ATTR_SKT_FN_MATGROUP_IS_PATTERNED, ref boolValue);
		_isPatterned = boolValue;
		double pwVal = 0;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_PATTERN_WIDTH, ref pwVal);
		_patternDimensionWidth = pwVal;
		double plVal = 0;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_PATTERN_LENGTH, ref plVal);
		string skuValue = "";
		stream.ReadField(SketchTag.ATTR_SKT_FN_SKU, ref skuValue);
		_sku = skuValue;
		_patternDimensionLength = plVal;

		PointD ptValue = PointD.Origin;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_START_PT, ref ptValue);
		// The start point is filled one field at a time. _startPoint must already be usable at
		// this stage.
		_startPoint.Pt = ptValue;
		PointD vecValue = PointD.Origin;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_START_VEC, ref vecValue);
		_startPoint.Vec = vecValue;
		bool negVecValue = false;
		stream.ReadBool(SketchTag.ATTR_SKT_FN_MATGROUP_START_NEGVEC, ref negVecValue);
		_startPoint.NegVec = negVecValue;

		SktIDs idsValue = new SktIDs();
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_GROUP_IDS, idsValue);
		_groupIDs = idsValue;

		int dtValue = 0;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_ITEM_ID, ref dtValue);
		_itemID = dtValue;

		bool sortValue = false;
        stream.ReadBool(SketchTag.ATTR_SKT_FN_MATGROUP_SORT_LARGEST, ref sortValue);
        _sortLargest = sortValue;

        bool manualFlooringCutsMode = false;
        stream.ReadBool(SketchTag.ATTR_SKT_FN_MATGROUP_MANUAL_CUTS_MODE, ref manualFlooringCutsMode);
        _manualFlooringCutsMode = manualFlooringCutsMode;

        double xValue = 0;
        stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_ROLL_X, ref xValue);
        _rollX = xValue;

		int totDispValue = 0;
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_DISP_TOT, ref totDispValue);
        _displayedTotal = totDispValue;
        int totalArea = 0;
        stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_ROOM_AREA_TOTAL, ref totalArea);
        _roomAreaTotal = totalArea;

        int flooringType = 0;
        stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_FLOORING_TYPE, ref flooringType);
        _flooringType = (FlooringType)flooringType;

        bool isNonSheetMaterial = false;
        stream.ReadBool(SketchTag.ATTR_SKT_FN_MATGROUP_IS_NON_SHEET_MATERIAL, ref isNonSheetMaterial);
        _isNonSheetMaterial = isNonSheetMaterial;

        string styleValue = "";
		stream.ReadField(SketchTag.ATTR_SKT_FN_MATGROUP_STEP_STYLE, ref styleValue);
		_stepStyle = styleValue;
		return true;
	}

	public void Write(OutStream stream)
	{
		// It would be nice to not write this out everytime, because the rooms that make these up
		// already write this out.  However, we cannot guarantee the order that the rooms are read back in from the file.
		// If a room is read back in, which creates it's flooring group, and then the mtl group had already been read in,
		// we would want to update the mtl group to have the proper membership of room IDs.
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_FLR_RPL, FLR_RPL);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_FLR_RPL_BS, FLR_RPL_BS);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_MAT_ID, _matID);
        stream.WriteField(SketchTag.ATTR_SKT_FN_ITEM_CODE, _itemCode);
        stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_MAT_WIDTH, _materialWidth);
		stream.WriteBool(SketchTag.ATTR_SKT_FN_MATGROUP_IS_PATTERNED, _isPatterned);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_PATTERN_WIDTH, _patternDimensionWidth);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_PATTERN_LENGTH, _patternDimensionLength);
		stream.WriteField(SketchTag.ATTR_SKT_FN_SKU, _sku);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_START_PT, StartPoint.Pt);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_START_VEC, StartPoint.Vec);
		stream.WriteBool(SketchTag.ATTR_SKT_FN_MATGROUP_START_NEGVEC, StartPoint.NegVec);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_GROUP_IDS, _groupIDs);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_ITEM_ID, _itemID);
        stream.WriteBool(SketchTag.ATTR_SKT_FN_MATGROUP_SORT_LARGEST, _sortLargest);
        stream.WriteBool(SketchTag.ATTR_SKT_FN_MATGROUP_MANUAL_CUTS_MODE, _manualFlooringCutsMode);
        stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_ROLL_X, _rollX);
		stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_DISP_TOT, _displayedTotal);
        stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_ROOM_AREA_TOTAL, _roomAreaTotal);
        stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_FLOORING_TYPE, (int)_flooringType);
        stream.WriteBool(SketchTag.ATTR_SKT_FN_MATGROUP_IS_NON_SHEET_MATERIAL, _isNonSheetMaterial); 
		// Step style is written only when it is not null. Read then leaves it as an empty string.
		if(_stepStyle != null)
			stream.WriteField(SketchTag.ATTR_SKT_FN_MATGROUP_STEP_STYLE, _stepStyle);
    }

    // Used for the Sketch file format (SKX), since quantities are not persisted but rather calculated
    // on the fly.
    // For XC (TransferFormat) and SBM (SerializedMaterial) format, which persists the actual result,
    // the parsing (Reading files) is done in the transfer factory classes (e.g. material factory)
    public bool InitializeFromSketchObject(Document doc, CoveringCuts rollCuts, CoveringCuts fillCuts, CoveringCuts scraps, CoveringCuts holes, bool bTempDoc, out bool numGroupsChanged)
    {
        int sizeBeforeProcess = _groupIDs.Count;
        numGroupsChanged = false;
        if (doc == null)
            return false;

        _pDoc = doc;

        _rollCuts = rollCuts;
		_fillCuts = fillCuts;
		_scraps = scraps;
        _holes = holes;

        if (!bTempDoc)
        {
            ProcessGroupIDs();
            // This reports whether pruning removed any IDs, so the caller knows group membership
            // changed.
            numGroupsChanged = !(_groupIDs.Count == sizeBeforeProcess);
            ProduceAdjacentGroups();
        }

        return true;
    }
    /// <summary>
    /// The checked flag is set and the item cleared before searching, so a failed search is not
    /// retried by the MaterialItem getter. It returns true when no cuts exist, even if no item was
    /// found.
    /// </summary>
    public bool CheckForLineItem()
    {
        if (_pDoc == null)
        {
            return false;
        }
        _checkedForMaterialItem = true;
        _materialItem = null;

        var adjGroupsColl = GetAdjacentGroups();

        if (adjGroupsColl != null)
        {
            for (int i = 0; i < adjGroupsColl.Count; ++i)
            {
                GroupStructs vStructs = adjGroupsColl[i].Groups();

                if (vStructs != null)
                {
                    for (int j = 0; j < vStructs.Count; ++j)
                    {
                        var dim = GetFromID<Group>(vStructs[j]._id);
                        if (dim != null)
                        {
                            var pGrp = dim.GetGroup();

                            if (pGrp != null)
                            {
                                var algItems = new List<ISketchTransferItemDoc>();
                                pGrp.GetItemsByDefID(algItems, _flooringType);

                                for (int k = 0; k < algItems.Count; ++k)
                                {
                                    var pDoc = algItems[k];
                                    string calcStr = pDoc.Calc;
                                    // Only items whose calc contains FLR_RPL and which match the
                                    // saved width, pattern and style data are accepted.
                                    if (!string.IsNullOrEmpty(calcStr) && calcStr.Contains("FLR_RPL") && IsItemSameAsPersitedInfo(pDoc))
                                    {
                                        _materialItem = pDoc;
                                        return true;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        // Ideally, there would always be an item accociated (to make future parse operations faster), but it
        // is possible that the flooring material is already around and cannot be found in the future.  Thus, this
        // does not guarantee to find the actual Item ptr (row doc), but if it is found, it is good.
        if (_rollCuts.Count == 0 && _fillCuts.Count == 0 && _scraps.Count == 0)
        {
            return true;
        }
        return false; // Item probably not found, legacy files
    }

	public Polygon GenerateRollPoly()
	{
		// The rectangle is the roll length by the material width, extended along negative Y.
		return Polygon.CreateRect(_rollX, -_materialWidth);
	}

	public MaterialGroupSketchObject CreatbrimeRelObject(Base parent)
	{
		return CreatbrimeRelObject(parent, null);
	}

	/// <summary>
	/// When an existing object is reused, its cut children and their own children are deleted
	/// first, so the cuts are not duplicated. In manual cut mode, scraps are not turned into child
	/// objects.
	/// </summary>
	public MaterialGroupSketchObject CreatbrimeRelObject(Base matGroupParent, MaterialGroupSketchObject matGroup)
    {
        if (matGroupParent != null)
        {
            if (matGroup == null)
            {
                matGroup = matGroupParent.AddChildObject<MaterialGroupSketchObject>();
            }
            else
            {
                var cuts = matGroup.ChildrenOfType<CoveringCutSketchObject>();
                foreach(var cut in cuts)
                {
                    cut.DeleteAllChildren();
                }
                matGroup.DeleteChildrenByType(TypeID.CoveringCutSketchObject);
            }

            if (matGroup != null)
            {
                matGroup.Group = this;
                _pDoc = matGroup.Document;
                for (int i = 0; i < _rollCuts.Count; ++i)
                {
                    CreateCutChild(matGroup, _rollCuts[i]);
                }

                for (int i = 0; i < _fillCuts.Count; ++i)
                {
                    CreateCutChild(matGroup, _fillCuts[i]);
                }

                if(!ManualFlooringCutsMode)
                {
                    for (int i = 0; i < _scraps.Count; ++i)
                    {
                        CreateCutChild(matGroup, _scraps[i]);
                    }
                }

                for (int i = 0; i < _holes.Count; ++i)
                {
                    CreateCutChild(matGroup, _holes[i]);
                }
            }
        }
        return matGroup;
    }

	private void CreateCutChild(MaterialGroupSketchObject parent, CoveringCut src)
	{
		if (parent == null || src == null)
			return;

		// Caution, an empty Polygon for the CoveringCutSketchObject is handled by Base.Write, but
		// any attempt to set the operations of m_poly will generate an error when trying to fit into the 
		// roll.
		var cutObj = parent.AddChildObject<CoveringCutSketchObject>();
		// Both doodads are added before Cut is assigned. That way the cut's roll and room polygons
		// have children to go into.
		var rollDoodad = cutObj.AddChildObject<CoveringCutPolyOnRollDoodad>();
		var roomDoodad = cutObj.AddChildObject<CoveringCutPolyInRoomDoodad>();

		cutObj.Cut = src;
	}

    /// <summary>
    /// This reconciles manually placed cuts with a freshly calculated group, grpCompare. Cuts in
    /// rooms that did not change stay where they are. Cuts in changed rooms are replaced with the
    /// new results and repacked onto the roll. It returns true when any roll, fill or hole cut
    /// differs.
    /// </summary>
    public bool UpdateManuallyPlacedCuts(MaterialGroup grpCompare)
    {
		// Step 1: It is not possible to determine if X and Y need to be translated, as the values of the rolls
		// change as the patterns change during the calculation process.

		// Step 2: It is not possible to look at the first and second group's list of cuts to isolate what was changed.
		// Because, calculating a flooring roll takes in consideration all of the flooring groups at once.
		// However, it is possible to compare the results of of the calculations, then pin point the affects on
		// all of the groups from these changes. For example, a simple way to determine what was changed, would be to 
		// compare new room IDs with old. Changing the direction of the flooring in a room only affects that room.

		// Step 3: Also because of the calculations, you cannot compare each cuts polygon to see if it changed, 
		// as it reside on a different points.

		// Step 4: Results do not garauntee that the same root point always generates the same roll. I.e. if you run multiple times, you can get a different roll.
		// Therefore, we need to recalculate the entire list of cuts, even those that been manually changed.

		// Algorithm
		// 1) Sort each pairwise cut set by room id, thus allowing faster comparison operations later on.
		// 2) Get an out list from Step 1, to use for future comparison working lists.
		// 3) Use this out list with the two roll cuts to derive a list of cuts that are differences.
		// 4) Use this out list with the two fill cuts to derive a list of cuts that are differences.
		// 5) Build a list of IDs from step 3 and step 4, i.e. a list of changed rooms. This will be used
		//    to find the list of cuts that we need to remove (and later replace).
		// 6) Remove the cuts that are associated with the changed rooms.
		// 7) Take the list from step 1 and step 2, find the cuts that correspond with the changed rooms and append
		//    to the roll cuts and fill cuts.
		// 8) Using the pairwise cut sets from step 7, restack both for Rolls and Fills.
		// 9) Take the lists of cuts and match the scraps lists with the cuts removed from step 6. If found, add an
		//    offset that effectively lowers the hole into the scrap to account for the new results from step 8.
		// 10) Find the left and right most points of the roll, i.e. the new content of x for the roll.
		var retVal = false;
		if(grpCompare == null)
			return retVal;

		CoveringCuts oldRolls;
		CoveringCuts oldFills;
		CoveringCuts oldHoles;
		// These are sorted copies. The lists held by the group are not reordered here.
		GetCutsSortedByRoom(out oldRolls, out oldFills, out oldHoles);

		CoveringCuts newRolls;
		CoveringCuts newFills;
		CoveringCuts newHoles;
		grpCompare.GetCutsSortedByRoom(out newRolls, out newFills, out newHoles);

		var newOnlyRolls = GetOnlyNewCutsFromSortedLists(newRolls, oldRolls);
		var newOnlyFills = GetOnlyNewCutsFromSortedLists(newFills, oldFills);
		var newOnlyHoles = GetOnlyNewCutsFromSortedLists(newHoles, oldHoles);

		// The "old only" lists are cuts of this group with no equal cut in grpCompare. The "new
		// only" lists are the reverse. Together their room IDs identify the changed rooms.
		var oldOnlyRolls = GetOnlyNewCutsFromSortedLists(oldRolls, newRolls);
		var oldOnlyFills = GetOnlyNewCutsFromSortedLists(oldFills, newFills);
		var oldOnlyHoles = GetOnlyNewCutsFromSortedLists(oldHoles, newHoles);
		if (oldOnlyRolls.Count > 0 || oldOnlyFills.Count > 0 || oldOnlyHoles.Count > 0 || newOnlyRolls.Count > 0 || newOnlyFills.Count > 0 || newOnlyHoles.Count > 0)
		{
			retVal = true;

			var roomIds = new SktIDs();
			GetAllRoomIDsFromCuts(oldOnlyRolls, roomIds);
			GetAllRoomIDsFromCuts(oldOnlyFills, roomIds);
			GetAllRoomIDsFromCuts(oldOnlyHoles, roomIds);
			GetAllRoomIDsFromCuts(newOnlyRolls, roomIds);
			GetAllRoomIDsFromCuts(newOnlyFills, roomIds);
			GetAllRoomIDsFromCuts(newOnlyHoles, roomIds);

			// This call rewrites the list passed first. It drops that list's own entries in
			// changed rooms, then appends the cuts of grpCompare for those rooms. It also removes
			// those rooms' cuts from this group. After these three calls the oldOnly lists hold
			// the replacement cuts.
			UpdateCutListsForChangedRooms(oldOnlyRolls, newRolls, roomIds, CoveringCut.CutType.Roll);
			UpdateCutListsForChangedRooms(oldOnlyFills, newFills, roomIds, CoveringCut.CutType.Fill);
			UpdateCutListsForChangedRooms(oldOnlyHoles, newHoles, roomIds, CoveringCut.CutType.Hole);
			oldOnlyHoles.Sort(AreaPolygon.CompareRoomID);

			// The solid polygons are collected after the changed-room cuts are removed and before
			// the replacements are added. The packer therefore treats only unchanged cuts as
			// already placed.
			var solidPolys = new Polygons(_rollCuts.Count + _fillCuts.Count);
			var newWOPolys = new Polygons(oldOnlyRolls.Count + oldOnlyFills.Count);

			var solidCuts = new[] { _rollCuts, _fillCuts };
			foreach (var cut in solidCuts)
			{
				for (int i = 0; i < cut.Count; ++i)
				{
					solidPolys.Add(cut[i]._polyOnRoll);
				}
			}

			var solidNewOnlyCuts = new List<CoveringCuts>() { oldOnlyRolls, oldOnlyFills };
			var addedCuts = new List<CoveringCut>(solidNewOnlyCuts.Count);
			var holeInfos = new List<HoleCutOffset>();
			foreach (var cut in solidNewOnlyCuts)
			{
				for (int i = 0; i < cut.Count; ++i)
				{
					var solidCut = cut[i];
					// Copies are added, so the cut objects of grpCompare are not moved by the
					// packing below.
					var newSolidCut = new CoveringCut();
					newSolidCut.CopyFrom(solidCut);
					AddCut(newSolidCut, newSolidCut.Type);

					addedCuts.Add(newSolidCut);
					// A hole's offset from its solid's lower-left corner is recorded before
					// packing moves the solid. Step 9 needs the position the hole had relative to
					// the solid before the move.
					AddHoleCutOffsetIfNecessaryFromSortedList(holeInfos, newSolidCut, oldOnlyHoles);

					// The polygon added here is the copy's own _polyOnRoll, so packing moves the
					// cut that this group now holds.
					newWOPolys.Add(newSolidCut._polyOnRoll);
				}
			}

			// Step 8:
			StripPacking.GreedyFirstFit(_materialWidth, newWOPolys, solidPolys, 0.001, 0.001, 0.001, out var _, out var _);

			// Now, do step 8, but for the stair pieces.
			for(int i = 0; i < addedCuts.Count; ++i)
			{
				var solidCut = addedCuts[i];
				if(solidCut.IsStairPiece())
				{
					// Stair pieces take their room position from their roll position. Their room
					// polygon is shifted by the same lower-left offset so the two stay aligned.
					// For example, roll Lo (100,0) and room Lo (40,-20) shift the room polygon by
					// (60,20).
					var rollCube = solidCut._polyOnRoll.GetBoundingCube();
					var roomCube = solidCut._polyInRoom.GetBoundingCube();
					var translation = rollCube.Lo - roomCube.Lo;
					solidCut._polyInRoom.Translate(translation);
				}
			}

			// Step 9:
			for (int i = 0; i < holeInfos.Count; ++i)
			{
				var holeInfo = holeInfos[i];
				var holeCut = holeInfo.Hole;
				var solidCut = holeInfo.Solid;
				var offset = holeInfo.LowerLeftRelativeOffset;

				var holeCube = holeCut._polyOnRoll.GetBoundingCube();
				var solidCube = solidCut._polyOnRoll.GetBoundingCube();

				// move the lower left most point of the hole cut flush to the solid, and move it by the small offset (likely 0.000001)
				var translate = solidCube.Lo - holeCube.Lo + offset;
				holeCut._polyOnRoll.Translate(translate);

				// A copy of the moved hole is added, so the hole list gains an entry.
				CoveringCut adjustedHoleCut = new CoveringCut();
				adjustedHoleCut.CopyFrom(holeCut);
				AddCut(adjustedHoleCut, adjustedHoleCut.Type);
			}

			// Step 10:
			RecalculateRollX();

			var processedGroupIDs = false;
			// Rooms that appear only in grpCompare are merged into this group's IDs. The adjacency
			// groups are rebuilt only when at least one ID was added.
			var mainIDsCopy = new SktIDs(_groupIDs);
			var otherIDs = grpCompare.GetGroupIDs();
			for (int i = 0; i < otherIDs.Count; ++i)
			{
				SktID id = otherIDs[i];
				if (!_groupIDs.Contains(id))
				{
					mainIDsCopy.Add(id);
					processedGroupIDs = true;
				}
			}
			if (processedGroupIDs)
			{
				SetGroupIDs(mainIDsCopy);
				ProduceAdjacentGroups();
			}
		}
		return retVal;
	}

	/// <summary>
	/// Both lists are walked backwards so RemoveCut does not shift indexes that are still to be
	/// visited. The roll length is recomputed because the removed pieces may have set it.
	/// </summary>
	private void RemoveCutsFromDeletedRoom(SktID roomID)
    {
        var types = new[] { CoveringCut.CutType.Roll, CoveringCut.CutType.Fill };
        for(int i = types.Length - 1; i >= 0; --i)
        {
            var type = types[i];
            for(int j = GetNumCuts(type) - 1; j >= 0; --j)
            {
                var cut = GetCut(j, type);
                if(cut._roomID == roomID)
                {
                    RemoveCut(j, type);
                }
            }
        } 
        RecalculateRollX();
    }

    /// <summary>
    /// Room IDs are appended without duplicates, so a room with several changed cuts is listed
    /// once.
    /// </summary>
    private void GetAllRoomIDsFromCuts(CoveringCuts cuts, SktIDs roomIDs)
	{
		for(int i = 0; i < cuts.Count; ++i)
		{
			var id = cuts[i]._roomID;
            roomIDs.AppendUnique(id);
		}
	}

	/// <summary>
	/// The first list is changed in place. Existing cuts in changed rooms are removed both from it
	/// and from this group before the comparison cuts are appended.
	/// </summary>
	private void UpdateCutListsForChangedRooms(CoveringCuts newCuts, CoveringCuts compareCuts, SktIDs changedRooms, CoveringCut.CutType type)
	{
		if (newCuts == null || compareCuts == null || changedRooms == null)
			return;

		// Remove also from the new cuts all of the cuts from changed rooms.
		for (int i = newCuts.Count - 1; i >= 0; --i)
		{
			if(changedRooms.Contains(newCuts[i]._roomID))
			{
				newCuts.RemoveAt(i);
			}
		}

		// Remove all cuts from changed rooms.
		for (int i = GetNumCuts(type) - 1; i >= 0; --i)
		{
			var cut = GetCut(i, type);
			if(changedRooms.Contains(cut._roomID))
			{
				RemoveCut(i, type);
			}
		}

		// Add all cuts from the comparison group, that are from changed rooms.
		for (int i = 0; i < changedRooms.Count; ++i)
		{
			var roomID = changedRooms[i];
			GetCutsInRoomFromSortedList(compareCuts, newCuts, roomID);
		}
    }

	/// <summary>
	/// Copies sorted by room ID. All the merge-style scans above depend on this order.
	/// </summary>
	private void GetCutsSortedByRoom(out CoveringCuts sortedRollCuts, out CoveringCuts sortedFillCuts, out CoveringCuts sortedHoleCuts)
	{
		sortedFillCuts = new CoveringCuts();
		sortedRollCuts = new CoveringCuts();
		sortedHoleCuts = new CoveringCuts();
		sortedFillCuts.AddRange(_fillCuts);
		sortedRollCuts.AddRange(_rollCuts);
		sortedHoleCuts.AddRange(_holes);

		sortedFillCuts.Sort(AreaPolygon.CompareRoomID);
		sortedRollCuts.Sort(AreaPolygon.CompareRoomID);
		sortedHoleCuts.Sort(AreaPolygon.CompareRoomID);
    }

	/// <summary>
	/// Returns a new collection with a pointer to all of the cut pieces that are stair pieces.
	/// Be mindful that the context of the pointers is shared with the content of param cuts.
	/// If a pointer in the return value is changed, then the pointer in the cuts collection
	/// will have likely have meaningless data, but the pointer will not change.
	/// <param name="cuts">A collection of cut pieces that are to be searched for being a stair piece.</param>
	/// </summary>
	private static CoveringCuts GetStairCutsFromList(CoveringCuts cuts)
	{
		// The result is null, not an empty list, when no stair pieces exist, and callers test for
		// null. The entries are the same objects as in cuts.
		CoveringCuts newColl = null;

		for(int i = 0; i < cuts.Count; ++i)
		{
			var cut = cuts[i];
			if(cut.IsStairPiece())
			{
				if(newColl == null)
					newColl = new CoveringCuts();
				newColl.Add(cut);
			}
		}
		return newColl;
	}

	/// <summary>
	/// Takes all of the cuts provided and produces a new collection of cut pieces that are present in param b and not param a.
	/// </summary>
	/// <param name="a">The list of solid cut pieces that will be the "left" side of a set difference operation.</param>
	/// <param name="b">The list of solid cut pieces that will be the "right" side of a set difference operation.</param>
	private static CoveringCuts GetOnlyNewCutsFromSortedLists(CoveringCuts a, CoveringCuts b)
	{
		// Both lists must be sorted by room ID, as GetCutsSortedByRoom does. startIndex only moves
		// forward, so each non-stair cut in b is compared only with the cuts in a that share its
		// room ID.
		int startIndex = 0;
		CoveringCuts newOnlyCuts = new CoveringCuts();

		// Normal cut pieces will start off by going down the list of b, and finding all of it's content from room a.
		for (int bIndex = 0; bIndex < b.Count; ++bIndex)
		{
			var cutB = b[bIndex];
			// Stair pieces are skipped here and compared in the second pass below, by their shape
			// on the roll.
			if(cutB.IsStairPiece())
			{
				// Stair pieces are found by passing another pass through.
				continue;
			}
			var rID = cutB._roomID;
			var polyB = cutB.PolyInRoom();

			// This advances past every cut in a whose room ID is lower than the current cut of b.
			// It is safe because b is visited in ascending room order.
			while (startIndex < a.Count && a[startIndex]._roomID < rID)
			{
				++startIndex;
			}

			bool matchFound = false;
			for (int i = startIndex; i < a.Count; ++i)
			{
				var cutA = a[i];
				if (rID != cutA._roomID)
					break;

				var polyA = cutA.PolyInRoom();
				// Two cuts match only when both have the same vertex count and are equal in XY
				// within 1e-06. A cut with no match in a is reported as new.
				if (polyA.Count == polyB.Count && polyA.EqualsXY(polyB, 1e-06))
				{
					matchFound = true;
					break;
				}
			}

			if (!matchFound)
			{
				newOnlyCuts.Add(cutB);
			}
		}

		// The stair pieces need to be done in a seperate pass through, because they control their in room position by size on the roll, not by
		// position in the room.
		{
			var stairsInA = GetStairCutsFromList(a);
			var stairsInB = GetStairCutsFromList(b);
			// If a has no stair pieces, every stair piece in b counts as new.
			if (stairsInA == null && stairsInB != null)
			{
				newOnlyCuts.AddRange(stairsInB);
			}
			else if (stairsInA != null && stairsInB != null)
			{
				startIndex = 0;
				for (int i = 0; i < stairsInB.Count; ++i)
				{
					var stairB = stairsInB[i];
					var id = stairB.RoomID();
					var polyB = stairB.PolyOnRoll();

					BoundingCube bbB = polyB.GetBoundingCube();

					bool foundMatch = false;
					while (startIndex < stairsInA.Count && stairsInA[startIndex]._roomID < id)
					{
						++startIndex;
					}

					// Stair pieces are compared by shape alone. Each candidate in a is translated
					// so its lower-left corner sits on that of the piece in b.
					for (int j = startIndex; j < stairsInA.Count && stairsInA[j]._roomID == id; ++j)
					{
						var polyA = stairsInA[j].PolyOnRoll();
						if (polyA.Count == polyB.Count)
						{
							// Translate to match the point of view of the rolls as if they were overlapping on the same origin.
							BoundingCube bbA = polyA.GetBoundingCube();
							PointD translate = bbB.Lo - bbA.Lo;
							Polygon translatedPolyA = new Polygon(polyA);
							translatedPolyA.Translate(translate);
							if (translatedPolyA.EqualsXY(polyB, 1e-06))
							{
								foundMatch = true;
								// A matched stair piece is removed from the local list for a. That
								// way two identical pieces in b need two pieces in a, and one
								// piece in a cannot cover both.
								stairsInA.RemoveAt(j);
								break;
							}
						}
					}
					if (!foundMatch)
						newOnlyCuts.Add(stairB);
				}
			}
		}

		return newOnlyCuts;
	}

    /// <summary>
    /// A hole is counted for a solid when their bounding boxes overlap and the hole is not simply a
    /// larger shape covering the solid. When every hole vertex lies inside the solid, the solid's
    /// area must be the greater. Otherwise the hole must intersect the solid.
    /// </summary>
    public static bool IsHoleOverlappingButNotCoveringCut(CoveringCut solid, CoveringCut hole)
    {
        if (solid == null || hole == null)
            return false;

        var solidPoly = solid._polyOnRoll;
        var holePoly = hole._polyOnRoll;

        var solidCube = solidPoly.GetBoundingCube();
        var holeCube = holePoly.GetBoundingCube();

        if (BoundingCube.OverlapsXY(ref holeCube, ref solidCube, 0.001, false))
        {
            int containedPointCount = 0;
            for (int pt_idx = 0; pt_idx < holePoly.Count; ++pt_idx)
            {
                var samplePoint = holePoly[pt_idx];
                if (solidPoly.IsPtInside(samplePoint, false, out var _, 0.001))
                    ++containedPointCount;
            }

            // Sometimes the hole poly does not extend outside of the solid. However, it may still be a hole.
            // The check uses interior area to find out if it is indeed a hole (a hole has greater interior area
            // than the flooring roll would. Not a hole if there is no area that is greater than the roll.
            if (containedPointCount == holePoly.Count)
            {
                var solidArea = solidPoly.AreaXY();
                var holeArea = holePoly.AreaXY();
                return SktMathExt.GT(solidArea, holeArea);
            }
            else
            {
                var foundHolePolys = new Polygons();
                var foundHolePolys2 = new Polygons();
                var foundHolePolys3 = new Polygons();
                if (solidPoly.IntersectXY(holePoly, foundHolePolys, foundHolePolys2, foundHolePolys3))
                    return foundHolePolys.Count > 0;
            }
        }
        return false;
    }

    /// <summary>
    /// holeCuts must be sorted by room ID. holeStartIndex is advanced past lower room IDs, so the
    /// caller can reuse it for solids in ascending room order. The result is null, not empty, when
    /// nothing is found.
    /// </summary>
    public static CoveringCuts FindHolesFromSortedList(CoveringCut solid, CoveringCuts holeCuts, ref int holeStartIndex)
    {
        CoveringCuts foundHolesInRoom = null;
        SktID roomID = solid._roomID;
        while (holeStartIndex < holeCuts.Count && holeCuts[holeStartIndex]._roomID < roomID)
        {
            ++holeStartIndex;
        }

        for (int holeIndex = holeStartIndex; holeIndex < holeCuts.Count; ++holeIndex)
        {
            var hole = holeCuts[holeIndex];
            if (hole._roomID != roomID)
                break;
            if (IsHoleOverlappingButNotCoveringCut(solid, hole))
            {
                if (foundHolesInRoom == null)
                    foundHolesInRoom = new CoveringCuts();
                foundHolesInRoom.Add(hole);
            }
        }

        return foundHolesInRoom;
    }

    [Serializable]
    private struct HoleCutOffset
    {
        public CoveringCut Hole { get; }
        public CoveringCut Solid { get; }
        public PointD LowerLeftRelativeOffset { get; }
        public HoleCutOffset(CoveringCut hole, CoveringCut solid, PointD lowerLeftRelativeOffset)
        {
            Hole = hole;
            Solid = solid;
            LowerLeftRelativeOffset = lowerLeftRelativeOffset;
        }
    }

    /// <summary>
    /// The scrap list passed here must be sorted by room ID. FindHolesFromSortedList walks it from
    /// index 0 for every solid.
    /// </summary>
    private static void AddHoleCutOffsetIfNecessaryFromSortedList(List<HoleCutOffset> holeInfos, CoveringCut solid, CoveringCuts scrapCuts)
    {
        if (holeInfos == null || solid == null || scrapCuts == null)
            return;

        int holeStartIndex = 0;
        var foundHoles = FindHolesFromSortedList(solid, scrapCuts, ref holeStartIndex);

        if (foundHoles == null)
            return;

        BoundingCube solidCube = solid._polyOnRoll.GetBoundingCube();

        foreach(var foundHole in foundHoles)
        {
            BoundingCube holeCube = foundHole._polyOnRoll.GetBoundingCube();

            // The offset is the hole's lower-left corner minus the solid's lower-left corner,
            // measured at the positions held before packing. For example, hole Lo (130,10) and
            // solid Lo (100,0) give (30,10).
            var holeInfo = new HoleCutOffset(foundHole, solid, holeCube.Lo - solidCube.Lo);
            holeInfos.Add(holeInfo);
        }
    }

	private static void GetCutsInRoomFromSortedList(CoveringCuts search, CoveringCuts results, SktID roomID)
	{
		bool success = false;
		int min = 0;
		int max = search.Count;

		// Binary search collection, to return results from
		// "roomID" as quickly as possible.
		while (max >= min && min < search.Count)
		{
			// This is a binary search over cuts sorted by room ID, and that sort order is a
			// precondition. The midpoint is taken as min plus half the span, rounded down. For
			// example, min 4 and max 9 give mid 6.
			int mid = min + (int)Math.Floor(((double)(max - min) * 0.5));
			CoveringCut cut = search[mid];
			if (cut._roomID == roomID)
			{
				success = true;
				// When the hit lies within 20 entries of min, the walk back is skipped and the
				// forward scan below starts at min. That scan still finds the first matching cut,
				// because it skips non-matching entries until the first match.
				if (mid - min <= 20) // this seems sufficiently small to not be as inefficient as the entire collection.
					break;
				// On a hit, this steps back toward min until the room ID changes, so the forward
				// scan starts at the first cut of this room and not in the middle of its run.
				--mid;
				while (mid > min)
				{
					if (search[mid]._roomID != roomID)
					{
						++mid;
						break;
					}
					--mid;
				}
				// min now marks where the room's run starts, or the nearby start point when the
				// walk stopped at min.
				min = mid;
				break;
			}
			else if (cut._roomID < roomID)
			{
				min = mid + 1;
			}
			else
			{
				max = mid - 1;
			}
		}
		if (success)
		{
			bool found = false;
			// This scan collects every consecutive cut with this room ID. It stops at the first
			// different ID once a match has been seen, so it relies on all of the room's cuts
			// being adjacent.
			for (int i = min; i < search.Count; ++i)
			{
				var cut = search[i];
				if (cut._roomID == roomID)
				{
					found = true;
					results.Add(cut);
				}
				else if (found)
					break;
			}
		}
	}
}
#endregion
}
