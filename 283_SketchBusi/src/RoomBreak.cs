using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
	[Serializable]
	public class RoomBreak : EditPrimitive
	{
		public const double MIN_ROOM_WIDTH	= 1524.0;

		readonly SktID	_wallID;	// wall that is moving as we move cursor
		// working data
		Level			_pLevel;		// the current level
		Wall			_pMoveWall;		// the wall that is moving as we move cursor
		Wall			_pNewWall;		// new wall created after breakup
		readonly Wall[]	_pConnectingWalls;	// the other pair of connecting walls
		Room			_pNewRoom;		// new room created after breakup
		PointD			_normMoveVec;	// vector normal to _pMoveWall going into Room (from _pMoveWall to _currWallEnd)
		SktID			_roomInID;		// Room1 ID
		SktID			_roomOutID;		// Room2 ID

		// constraint info
		ConstraintInfo	_wallCInfo;     // constraints for _pMoveWall and _pNewWall
		readonly ConstraintInfo[] _cInfos; // constraints for the 2 connecting walls

		bool			_refPtSnapDisabled;	// true when we want to disable ref pt snap, then enable again at end of single or multi op

		public bool		IsMultiOp;	// true if part of a multi op
		public bool		IsMultiOpPrimaryOp;	// part of a multi op, primary end

		public RoomBreak(Document doc, SktID wallID, bool isMultiOp, bool isMultiOpPrimary) : base(SKT_EP_TYPE.SKT_EPT_BREAK, doc)
		{
			_cInfos = new ConstraintInfo[2];
			_pConnectingWalls = new Wall[2];

			_wallID = wallID;
			IsMultiOp = isMultiOp;
			IsMultiOpPrimaryOp = isMultiOpPrimary;
			_roomInID = 0;
			_roomOutID = 0;
			_refPtSnapDisabled = false;
		}

		public bool TryBreak(PointD vec)
		{
			PointD pt = vec;
			PointD emptyPt = PointD.Origin;

			// Each attempt starts with snapping considered enabled. Only EnableRefPointSnap sets
			// this flag again.
			_refPtSnapDisabled = false;

			// clear out variables to make sure they're fresh each time
			_roomInID = 0;
			_roomOutID = 0;
			_pNewWall = null;
			_pNewRoom = null;
			_pConnectingWalls[0] = null;
			_pConnectingWalls[1] = null;

			// get _pMoveWall
			if (_pLevel == null)
			{
				// The wall and level are looked up only on the first call. Later calls reuse the
				// cached _pMoveWall and _pLevel, so _wallID is not read again.
				if ((_pMoveWall = _doc.GetByID <Wall> (_wallID)) == null)
					return false;

				if ((_pLevel = _pMoveWall.GetLevel()) == null)
					return false;
			}

			// The size gate right after this compares the length of _normMoveVec with
			// MIN_ROOM_WIDTH plus the moving wall's thickness. For example, with a thickness of
			// 152.4 the offset must reach at least 1676.4, or no break happens.
			_pLevel.InitBreak(_pMoveWall, out _wallCInfo, out _roomOutID, out _roomInID, pt, out _normMoveVec);

			// size gate
			if (_normMoveVec.Distance2D(emptyPt) < (MIN_ROOM_WIDTH + _pMoveWall.Thickness))
				return false;

			return true;
		}

		public bool Break(PointD vec, View pView)
		{
			if (TryBreak(vec) == false)
				return false;

		    // get the Room whose normal contains Wall2
		    if (!(_pLevel.GetByID <Room> (IDMethods.IsValid(_roomOutID) ? _roomOutID : _roomInID) is Room pWall2Room))
				return false;

			// create a new wall for the room
			_pNewWall = _pLevel.AddChildObject <Wall> (_pMoveWall.SketchType);
			TypeID rmType = pWall2Room.SketchType;
			// A room of type CLGROOM produces a new room of type CLGBREAKROOM. Every other type is
			// copied as is.
			if (rmType == TypeID.CLGROOM)
				rmType = TypeID.CLGBREAKROOM;
			_pNewRoom = _pLevel.AddChildObject <Room> (rmType);

			_pNewRoom.InitializeFromUserPrefs(_doc, false);

			// This runs for vertex 0 and vertex 1 of the moving wall. _cInfos[i] and
			// _pConnectingWalls[i] stay paired with that vertex index.
			for (int i = 0; i < 2; i++)
			{
				_pLevel.BreakWallNormalVertex(out _cInfos[i], out _pConnectingWalls[i],
					_pMoveWall.GetVertexID(i), _roomOutID, _roomInID, _normMoveVec, _pMoveWall, true);
			}

			if (UpdateObjects() == false)
				return false;

			// In a multi op, only the primary end inserts the new room into the level grouping.
			// This keeps the room from being inserted once per end.
			if (IsMultiOp == false || IsMultiOpPrimaryOp)
				InsertNewRoomIntoLevelGrouping();

			return true;
		}

		public void InsertNewRoomIntoLevelGrouping()
		{
			if (_pLevel == null || _pNewRoom == null)
				return;

			_pLevel.InsertGroupingElement(_pNewRoom);
		}

		bool UpdateObjects()
		{
			// copy all wall fields from original wall
			_pNewWall.CopyFromWithNewIDs(_pMoveWall, null);

			// link up walls to vertexes, one at a time
			for (int i = 0; i < 2; i++)
			{
				LevelVertex lv = _pMoveWall.GetVertex(i);
				if (lv == null) return false;
				SktID lvID = lv.ID;

				Wall conWall = _pConnectingWalls[i];
				if (conWall == null)
					return false;

				int nEnd = conWall.GetOtherEnd(lvID);
				LevelVertex lv2 = conWall.GetVertex(nEnd);
				if (lv2 == null)
					return false;
				SktID vertID = lv2.ID;
				PointD endPt = lv2.Point;

				_pNewWall.SetVertexID(i, vertID);
				_pNewWall.SetEnd(vertID, endPt);
				lv2.AddWallID(_pNewWall.ID);

				conWall.SetEnd(vertID, endPt);
				// When the far vertex holds exactly two walls, SktID.None is replaced instead of
				// _roomOutID. Either way, the connecting wall ends up referring to the new room.
				conWall.ReplaceRoomID(lv2.Count == 2 ? SktID.None : _roomOutID, _pNewRoom.ID);
			}

			// delete openings from old wall if still attached
			if (_pMoveWall.IsMissing() == false)
			{
				_pMoveWall.DeleteOpenings();
			}
			_pMoveWall.DeleteAttachedObjects();

			_pMoveWall.ResetSurfaces();

			_pNewRoom.AddWallID(_pMoveWall.ID);
			_pNewRoom.AddWallID(_pConnectingWalls[0].ID);
			_pNewRoom.AddWallID(_pNewWall.ID);
			_pNewRoom.AddWallID(_pConnectingWalls[1].ID);

			// The moving wall keeps its code only if no clash exists. Each wall, and both of its
			// surfaces, are uniquified together against the level's codes.
			var newWalls = new Walls { _pMoveWall, _pConnectingWalls[0], _pNewWall, _pConnectingWalls[1] };
			UniquifyWallNames(newWalls);

			SktID rmID = _pNewRoom.ID;
			_pMoveWall.ReplaceRoomID(_roomOutID, rmID);
			_pNewWall.ReplaceRoomID(_roomInID, rmID);

			// This uses the same room choice as Break: the out room if its ID is valid, otherwise
			// the in room.
			if (!(_pLevel.GetByID <Room> (IDMethods.IsValid(_roomOutID) ? _roomOutID : _roomInID) is Room pOldRoom))
				return false;

			for (int i = 0; i < 2; i++)
			{
				if (_pConnectingWalls[i].ContainsRoomID(pOldRoom.ID) == false)
					pOldRoom.DeleteWallID(_pConnectingWalls[i].ID);
			}

			// The old room swaps in the new wall only when an out room exists.
			if (IDMethods.IsValid(_roomOutID))
				pOldRoom.ReplaceWallID(_pMoveWall.ID, _pNewWall.ID);

		    _pNewRoom.Name = _pNewRoom.SketchType == TypeID.Deck ? "Deck1" : "Room1";
			_pNewRoom.Code = Dimensioned.GetValidCodeFromName(base.Host, _pNewRoom.Name);
			_pNewRoom.ShowLabel = false;
			_pNewRoom.SetFloorProps(pOldRoom.FloorHeight, pOldRoom.FloorAbove);

			// BasicCopyFrom runs before the ceiling checks that follow, so they act on the copied
			// values. A copied MATCH_ROOM_ABOVE becomes FLAT.
			_pNewRoom.BasicCopyFrom(pOldRoom);
		    if(_pNewRoom.CeilingType == CeilingTypeID.MATCH_ROOM_ABOVE) 
				_pNewRoom.CeilingType = CeilingTypeID.FLAT_CEILING;
			PointD newCeilingOrientation = pOldRoom.GetCeilingOrientation();
			_pNewRoom.SetCeilingOrientation(newCeilingOrientation);

			if (pOldRoom.SketchType == TypeID.CLGROOM)
				_pNewRoom.CeilingHeight = DimDefs.DefaultCeilingHeight;

			// update wall's surfaces
			UpdateSurfaces(pOldRoom);
			UpdateSurfaces(_pNewRoom);

			// disable ref pt snap
			EnableRefPointSnap(_pConnectingWalls[0], false);
			EnableRefPointSnap(_pConnectingWalls[1], false);

			Namespace nameSpace = new Namespace();
		    Namespace nameSpace2 = new Namespace();
			_pLevel.GetDimensionedNamesAndCodes(nameSpace, nameSpace2);
			if (_pNewRoom.IsA(TypeID.Room))
				_pLevel.MakeNamesUnique(nameSpace, nameSpace2, _pNewRoom);

			return true;
		}

		void UpdateSurfaces(Room pRoom)
		{
			if (pRoom == null) return;

			// reset all raw surfaces
			var pWalls = pRoom.GetWalls();
			foreach (Wall pWall in pWalls)
			{
				pWall.Dirty = true;
				pWall.InitRawSurfaces();
			}

			// must update every wall that is connected to any wall in this level
            foreach (LevelVertex pVert in _pLevel.GetVerts())
            {
                var walls = pVert.GetWalls();
                new UpdateWallSurfaces(pVert.ID, walls).UpdateSurfaces();
            }
        }

		public void Finish()
		{
			// Nothing is done unless snapping was disabled, so calling this twice, or before
			// Break, is harmless.
			if (_refPtSnapDisabled)
			{
				EnableRefPointSnap(_pConnectingWalls[0], true);
				EnableRefPointSnap(_pConnectingWalls[1], true);
				_refPtSnapDisabled = false;
			}
		}

		void EnableRefPointSnap(Wall pWall, bool enable)
		{
			var r1 = pWall.GetSurface(0).ChildrenOfType<RefPoint>();
			var r2 = pWall.GetSurface(1).ChildrenOfType<RefPoint>();
			foreach (RefPoint rp in r1.Concat(r2))
			{
				rp.EnableSnap = enable;
				if (!enable)
					_refPtSnapDisabled = true;
			}
		}

		public void ShowRoomLabel()
		{
			if (_pNewRoom != null)
				_pNewRoom.ShowLabel = true;
		}

		public PointD GetNewRoomCenter()
		{
		    // Before a successful Break, this returns the origin.
		    return _pNewRoom?.InteriorPolygon.GetCenterPoint() ?? PointD.Origin;
		}

		public void DisplayTempNewRoom(DisplayParams dp)
		{
			if (_pNewRoom != null)
			{
				var walls = _pNewRoom.GetWalls();
				foreach (Wall pWall in walls)
					pWall.PlanDisplay(dp);
			}
		}

		public void GetMoveWallCInfo(out ConstraintInfo line)
		{
			line = _wallCInfo;
		}

		public void GetConstraintInfo(int which, out ConstraintInfo cInfo)
		{
			// which must be 0 or 1, matching the connecting wall's vertex index.
			cInfo = _cInfos[which];
		}

		// give reasonable names and codes to a set of walls
		public void UniquifyWallNames(IEnumerable<Wall> walls)
		{
			// get the unique codes list
			Namespace nameSpace = new Namespace();
			// The names namespace is skipped here. Only codes are collected.
			_pLevel.GetDimensionedNamesAndCodes(null, nameSpace);

			foreach (Wall wall in walls)
			{
				// uniquify wall code
				string code = wall.Code;
				nameSpace.Uniquify(ref code);
				wall.Code = code;
				// Each new code is added right away, so later walls and surfaces in the same call
				// cannot take it.
				nameSpace.Add(code);

				// uniquify surface codes
				for (int i = 0; i < 2; i++)
				{
					WallSurface ws = wall.GetSurface(i);
					code = ws.Code;
					nameSpace.Uniquify(ref code);
					ws.Code = code;
					nameSpace.Add(code);
				}
			}
		}
	}
}
