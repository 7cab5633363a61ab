/*
 * Lets rooms and roofs that were created by the dimensioning dialog be resized again by entering
 * new dimensions. DimensioningDialogFlag clears the CreatedByDimDialog flag on rooms reached from
 * a room, wall or level vertex, and tests whether a room shares a wall with another room.
 * DimensionedDialogEvaluator reads a room or StdRoof2 once, in its constructor: it classifies the
 * shape, measures wall surface lines or footprint edges, reads ceiling or slope properties into a
 * dictionary, and decides CanBeEdited. AutoAddPrimitiveUpdateExisting copies those values into an
 * editable dictionary, which callers change through SetValue before calling UpdateObject.
 * UpdateObject writes changed properties, builds a new polygon through AutoAddPrimBase and applies
 * it inside an undo step, undoing it if the geometry update fails.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
	public class DimensioningDialogFlag
	{
		/// <summary>
		/// A room has its own flag cleared, a wall clears both rooms it separates, and a vertex
		/// clears the rooms of every wall meeting at it. Null or any other type does nothing.
		/// </summary>
		public static void TurnOffFlag(Base obj)
		{
			if (null == obj)
				return;

			if (obj.IsA(TypeID.Room))
			{
				(obj as Room).CreatedByDimDialog = false;
				return;
			}
			if (obj.IsA(TypeID.Wall))
			{
				TurnOffFlag(obj as Wall);
				return;
			}
			if (obj.IsA(TypeID.LevelVertex))
			{
				TurnOffFlag(obj as LevelVertex);
				return;
			}
		}

		private static void TurnOffFlag(Wall wall)
		{
			// Either side of a wall may have no room, so each side is checked on its own.
			var room0 = wall.GetRoom(0);
			if (null != room0)
				room0.CreatedByDimDialog = false;

			var room1 = wall.GetRoom(1);
			if (null != room1)
				room1.CreatedByDimDialog = false;
		}

		private static void TurnOffFlag(LevelVertex vert)
		{
			var walls = vert.GetWalls();
			foreach (var wall in walls)
				TurnOffFlag(wall);
		}

		/// <summary>
		/// Returns true at the first wall of the room whose room on either side is valid and is not
		/// this room. A wall with Room0 equal to this room and Room1 invalid does not count. A null
		/// room or a room with no walls gives false.
		/// </summary>
		public static bool EvalIfAnySharedWall(Room room)
		{
			if (null == room)
				return false;

			var walls = room.GetWalls();
			foreach (var wall in walls)
			{
				var room0ID = wall.Room0;
				var room1ID = wall.Room1;
				if ((room0ID.IsValid() && room0ID != room.ID) || (room1ID.IsValid() && room1ID != room.ID))
					return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Holds a snapshot taken once in the constructor. Nothing changes the values afterwards, so
	/// AutoAddPrimitiveUpdateExisting uses them as the baseline when it detects edited values.
	/// </summary>
	public class DimensionedDialogEvaluator
	{
		#region Fields
		/// <summary>
		/// Raw result of the constructor checks. The public property also requires a known shape.
		/// </summary>
		private bool _canBeEdited;
		private AutoAddShape _shape;
		private Dimensioned _dimensionedObject;
		/// <summary>
		/// Stays null when the constructor returns before any Initialize runs. Otherwise it holds
		/// only the keys measured for the detected shape.
		/// </summary>
		private Dictionary<AutoAddValue, double> _values;
		#endregion

		#region Properties
		public AutoAddShape Shape
		{
			get { return _shape; }
		}

		public bool CanBeEdited
		{
			get { return (_canBeEdited && _shape != AutoAddShape.Unknown); }
			private set { _canBeEdited = value; }
		}

		public Room CurrentRoom
		{
			get { return _dimensionedObject as Room; }
		}

		public StdRoof2 CurrentRoof2
		{
			get { return _dimensionedObject as StdRoof2; }
		}

		// returns the value of the specified AutoAddValue
		public double GetValue(AutoAddValue autoValue)
		{
			// A null dictionary or a key the shape did not measure both give 0.0, so a caller
			// cannot tell a missing value from a zero.
			double value;
			if (null == _values || false == _values.TryGetValue(autoValue, out value))
				value = 0.0;
			return value;
		}

		public Dimensioned DimensionedObject {
			get { return _dimensionedObject; }
		}
		#endregion

		/// <summary>
		/// Only Dimensioned objects still flagged as dialog-created are considered. A room sharing
		/// any wall with another room is rejected before it is measured. A Dimensioned that is
		/// neither Room nor StdRoof2 stays not editable.
		/// </summary>
		public DimensionedDialogEvaluator(Base baseObj)
		{
			this._canBeEdited = false;
			this._dimensionedObject = baseObj as Dimensioned;
			if (null == _dimensionedObject || false == _dimensionedObject.CreatedByDimDialog)
				return;

			Room room = _dimensionedObject as Room;
			if (null != room)
			{
				if (DimensioningDialogFlag.EvalIfAnySharedWall(room) == true)
					return;
				this._canBeEdited = Initialize(room);
			}
			else
			{
				StdRoof2 roof = _dimensionedObject as StdRoof2;
				if (null != roof)
					this._canBeEdited = Initialize(roof);
			}

			if (true == _canBeEdited)
			{
				// Initialize can return true with an empty dictionary, for example for an Unknown
				// shape or an angled room with no bottom-left vertex. That case is treated as not
				// editable.
				if (null == _values || _values.Count == 0)
				{
					this._canBeEdited = false;
					return;
				}

				// make sure all values are > 0.0
				foreach (var pair in _values)
				{
					// A wall that could not be found measures 0.0, and so does a property that
					// could not be read. Both land here and switch editing off.
					if (pair.Value.LE(0.0))
					{
						this._canBeEdited = false;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Recreates _values and resets _shape on each call. EstimateAutoAddShapeOfRoom reads
		/// CurrentRoom, which is the same room when called from the constructor. An Unknown shape
		/// falls through the switch and still returns true, with nothing added.
		/// </summary>
		private bool Initialize(Room room)
		{
			if (null == room)
				return false;

			// no stored property values in the Sys library.
			// just keep these local for calcs or updates.
			this._values = new Dictionary<AutoAddValue, double>();

			// initialize some fields
			this._shape = AutoAddShape.Unknown;

			// return false if any of these are true
			if (room.IsA(TypeID.CURVED_ROOM) || true == room.IsA(TypeID.Staircase) || true == room.IsA(TypeID.STEPPED_SHELF_INFO))
				return false;

			// figure out what shape the interiorPoly represents
			this._shape = EstimateAutoAddShapeOfRoom();

			LevelVerts verts = room.GetVerts();
			switch (_shape)
			{
			case AutoAddShape.Flat:
			case AutoAddShape.Sloped:
			case AutoAddShape.Peaked:
			case AutoAddShape.Tray:
				{
					// The room's two walls at the bottom-left vertex are sorted by direction. The
					// one with no Y change becomes Length, and the one with no X change becomes
					// Width, each compared with the tolerance passed to EQ.
					var firstVertex = GetVertexAtCorner_BottomLeft(verts);
					var firstVertexWalls = firstVertex.GetWalls();

					Wall foundWall1 = null, foundWall2 = null;
					foreach (var wall in firstVertexWalls)
					{
						if (wall.IsFreeStanding() || false == wall.ContainsRoomID(room.ID))
							continue;
						var vect = wall.Line().GetNonNormalizedVector();
						if (vect.Y.EQ(0.0, 127))
							foundWall1 = wall;
						else if (vect.X.EQ(0.0, 127))
							foundWall2 = wall;
					}
					// A rectangle whose walls are not axis-aligned finds neither wall, so the room
					// is not editable.
					if (null == foundWall1 || null == foundWall2)
						return false;

					// get the surface size of the first wall: Length
					double ln = GetSurfaceLineSize(room, foundWall1);
					_values.Add(AutoAddValue.Length, ln);

					// get the surface size of the second wall: Width
					double wd = GetSurfaceLineSize(room, foundWall2);
					_values.Add(AutoAddValue.Width, wd);

					// Height is read for every rectangular shape. Each ceiling shape then adds its
					// own properties, which AutoAddPrimitiveUpdateExisting later compares one by
					// one.
					AddFromRoomProperty(AutoAddValue.Height);

					switch (_shape)
					{
					case AutoAddShape.Sloped:
						AddFromRoomProperty(AutoAddValue.TallWallHeight);
						break;
					case AutoAddShape.Peaked:
						AddFromRoomProperty(AutoAddValue.PeakHeight);
						AddFromRoomProperty(AutoAddValue.TallWallHeight);
						AddFromRoomProperty(AutoAddValue.DistanceToPeak);
						break;
					case AutoAddShape.Tray:
						AddFromRoomProperty(AutoAddValue.OpeningHeight);
						AddFromRoomProperty(AutoAddValue.DistanceToOpening);
						AddFromRoomProperty(AutoAddValue.DistanceToRecess);
						break;
					case AutoAddShape.Flat:
					default:
						break;
					}
				}
				break;

			case AutoAddShape.LShaped:
				{
					#region Vertex I
					// Starts at the top-right vertex and picks one of the room's walls there to
					// begin a walk around the room.
					LevelVertex vertexI = GetVertexAtCorner_TopRight(verts);
					LevelVertex nextVertex = null;
					Wall firstWall = null;
					foreach (var wall in vertexI.GetWalls())
					{
						if (wall.IsFreeStanding() || false == wall.ContainsRoomID(room.ID))
							continue;
						var otherVertex = GetOtherVertex(wall, vertexI);
						if (null == nextVertex)
						{
							nextVertex = otherVertex;
							firstWall = wall;
						}
						else
						{
							// find the vertex which is: lower and more to the left. 
							var vect = PointD.Vector(nextVertex.Point, otherVertex.Point);
							// The candidate is replaced when the new far vertex lies right of it
							// or below it. From (10,10) with walls to (0,10) and (10,4), the first
							// candidate is (0,10). The vector to (10,4) is (10,-6), and X > 0, so
							// the downward wall wins.
							if (vect.X > 0.0 || vect.Y < 0)
							{
								nextVertex = otherVertex;
								firstWall = wall;
							}
						}
					}

					// no point found. Gotta bail
					if (null == nextVertex)
						return false;

					// save off the first line size
					double ln1 = GetSurfaceLineSize(room, firstWall);
					#endregion

					#region Vertex II
					LevelVertex vertexII;
					Wall nextWall;
					// Each GetNextWall step continues from the far vertex. If no wall is found,
					// nextWall is null, its size is 0.0, and the constructor's positive-value
					// check rejects the room.
					GetNextWall(room, firstWall, nextVertex, out nextWall, out vertexII);

					// save off this line size
					double ln2 = GetSurfaceLineSize(room, nextWall);
					#endregion

					#region Vertex III
					LevelVertex vertexIII;
					GetNextWall(room, nextWall, vertexII, out nextWall, out vertexIII);

					// save off this line size
					double ln3 = GetSurfaceLineSize(room, nextWall);
					#endregion

					#region Vertex IV (vertexIV should be the same as vertex I, so not used)
					LevelVertex vertexIV;
					GetNextWall(room, nextWall, vertexIII, out nextWall, out vertexIV);

					// save off this line size
					double ln4 = GetSurfaceLineSize(room, nextWall);
					#endregion

					#region Add to Room Property Values
					// Only four consecutive sides of the six are stored, as LengthA through
					// LengthD in walk order.
					_values.Add(AutoAddValue.LengthA, ln1);
					_values.Add(AutoAddValue.LengthB, ln2);
					_values.Add(AutoAddValue.LengthC, ln3);
					_values.Add(AutoAddValue.LengthD, ln4);
					#endregion
				}
				break;

			case AutoAddShape.Angled:
				{
					#region Vertex I
					// Starts at the bottom-left vertex. If none is found, nothing is added and the
					// constructor rejects the room.
					LevelVertex vertexI = GetVertexAtCorner_BottomLeft(verts);
					if (null != vertexI)
					{
						LevelVertex nextVertex = null;
						Wall firstWall = null;
						foreach (var wall in vertexI.GetWalls())
						{
							if (wall.IsFreeStanding() || false == wall.ContainsRoomID(room.ID))
								continue;
							var otherVertex = GetOtherVertex(wall, vertexI);
							if (null == nextVertex)
							{
								nextVertex = otherVertex;
								firstWall = wall;
							}
							else
							{
								// find the vertex which is: higher and not more to the left. 
								var vect = PointD.Vector(vertexI.Point, otherVertex.Point);
								// After the first candidate, any later wall whose far end is
								// higher than vertexI replaces it, so the last such wall in
								// GetWalls order wins.
								if (vect.Y > 0.0)
								{
									nextVertex = otherVertex;
									firstWall = wall;
								}
							}
						}

						#region Vertex II

						LevelVertex vertexII = null;
						Wall nextWall = null;
						// Finds the other room wall at the starting corner, excluding firstWall.
						// vertexII is that wall's far end.
						GetNextWall(room, firstWall, vertexI, out nextWall, out vertexII);
						Wall tmpWall = null;
						LevelVertex tmpVertex;
						// Finds the room wall that follows firstWall at its far end, nextVertex.
						GetNextWall(room, firstWall, nextVertex, out tmpWall, out tmpVertex);

						#endregion

						#region Vertex III
						LevelVertex vertexIII;
						// Keeps the second corner wall before nextWall is overwritten by the wall
						// that follows it at vertexII.
						var nextNextWall = nextWall;
						GetNextWall(room, nextWall, vertexII, out nextWall, out vertexIII);
						#endregion

						#region get surface line sizes
						// The four measured walls are the two walls meeting at the bottom-left
						// corner, plus the wall next to each one. That covers four of the five
						// sides.
						double la = GetSurfaceLineSize(room, nextWall);
						double lb = GetSurfaceLineSize(room, nextNextWall);
						double lc = GetSurfaceLineSize(room, firstWall);
						double ld = GetSurfaceLineSize(room, tmpWall);

						#endregion

						#region Add to Room Property Values
						_values.Add(AutoAddValue.LengthA, la);
						_values.Add(AutoAddValue.LengthB, lb);
						_values.Add(AutoAddValue.LengthC, lc);
						_values.Add(AutoAddValue.LengthD, ld);
						#endregion
					}
					#endregion
				}
				break;
			}

			return true;
		}

		/// <summary>
		/// Accepts only gable and hip roofs whose footprint has at least three control points.
		/// Footprint edges 0 and 1 give Length and Width as XY lengths, and Slope comes from the
		/// roof property.
		/// </summary>
		private bool Initialize(StdRoof2 roof)
		{
			if (null == roof)
				return false;

			// no stored property values in the Sys library.
			// just keep these local for calcs or updates.
			this._values = new Dictionary<AutoAddValue, double>();

			// initialize some fields
			this._shape = AutoAddShape.Unknown;

			// make sure this is a roof that we handle
			switch (roof.RoofType)
			{
			case RoofType.Gable:
				_shape = AutoAddShape.Gable;
				break;
			case RoofType.Hip:
				_shape = AutoAddShape.Hip;
				break;
			default:
				return false;
			}

			Roof2FP fp = roof.GetFP();
			if (null == fp || fp.GetNumControlPoints() < 3)
				return false;

			var en = fp.GetEdge(0);
			double ln = en.GetLengthXY();
			_values.Add(AutoAddValue.Length, ln);

			en = fp.GetEdge(1);
			double wd = en.GetLengthXY();
			_values.Add(AutoAddValue.Width, wd);

			AddFromProperty(roof, AutoAddValue.Slope, PropID.Slope);

			return true;
		}

		/// <summary>
		/// Classifies by the interior polygon's Count. A count of 4 needs a flat, sloped, peaked or
		/// BLADE_WALLS_0 ceiling, and any other ceiling gives Unknown. A count of 6 or 5 gives
		/// L-shaped or angled whatever the ceiling is.
		/// </summary>
		private AutoAddShape EstimateAutoAddShapeOfRoom()
		{
			Room room = this.CurrentRoom;
			if (null == room)
				return AutoAddShape.Unknown;

			Polygon interiorPolygon = room.InteriorPolygon;

			CeilingTypeID ceilingType = room.CeilingType;
			switch (interiorPolygon.Count)
			{
			case 4: // flat, sloped, tray or peaked
				switch (ceilingType)
				{
				case CeilingTypeID.FLAT_CEILING:
					return AutoAddShape.Flat;
				case CeilingTypeID.SLOPED_CEILING:
					return AutoAddShape.Sloped;
				case CeilingTypeID.PEAKED_CEILING:
					return AutoAddShape.Peaked;
				case CeilingTypeID.BLADE_WALLS_0:
					return AutoAddShape.Tray;
				default:
					break;
				}
				break;
			case 6: // L-Shaped
				return AutoAddShape.LShaped;
			case 5: // Angled/Triangle
				return AutoAddShape.Angled;
			default:
				break;
			}

			return AutoAddShape.Unknown;
		}

		/// <summary>
		/// Keys with no room property map to PropID.NONE, which adds nothing and returns false.
		/// </summary>
		private bool AddFromRoomProperty(AutoAddValue autoID)
		{
			if (null == this.CurrentRoom)
				return false;

			PropID propID = GetRoomPropID(autoID);
			return AddFromProperty(this.CurrentRoom, autoID, propID);
		}

		/// <summary>
		/// A property that cannot be read, or is not a double, is still stored, as 0.0.
		/// Dictionary.Add throws on a duplicate key, so each key may be added only once per
		/// Initialize.
		/// </summary>
		private bool AddFromProperty(Base baseObj, AutoAddValue autoID, PropID propID)
		{
			if (null == baseObj || PropID.NONE == propID)
				return false;

			double value = 0.0;
			Property prop = new Property();
			if (baseObj.GetProperty(propID, prop) && prop.Value is double)
				value = (double)prop.Value;
			_values.Add(autoID, value);
			return true;
		}

		/// <summary>
		/// Also used by AutoAddPrimitiveUpdateExisting to map an edited value back to a room
		/// property. Length, Width, Slope and the other keys not listed give NONE.
		/// </summary>
		public static PropID GetRoomPropID(AutoAddValue autoID)
		{
			switch (autoID)
			{
			case AutoAddValue.TallWallHeight:
				return PropID.TallWall;
			case AutoAddValue.PeakHeight:
				return PropID.PeakHeight;
			case AutoAddValue.Height:
				return PropID.Height;
			case AutoAddValue.DistanceToPeak:
				return PropID.DistanceToPeak;
			case AutoAddValue.OpeningHeight:
				return PropID.TrayHeight;
			case AutoAddValue.DistanceToOpening:
				return PropID.TrayDistance;
			case AutoAddValue.DistanceToRecess:
				return PropID.TrayRecessDistance;
			case AutoAddValue.AtticHeight:
				return PropID.AtticHeight;
			case AutoAddValue.AtticWidth:
				return PropID.AtticWidth;
			case AutoAddValue.DistanceToAttic:
				return PropID.DistanceToAttic;
			default:
				return PropID.NONE;
			}
		}

		#region Static Helpers
		/// <summary>
		/// Compares by ID. If lvlVtx is not an end of the wall, vertex 0 is returned.
		/// </summary>
		private static LevelVertex GetOtherVertex(Wall w, LevelVertex lvlVtx)
		{
			if (null == w || null == lvlVtx)
				return null;

			var otherLvlVtx = w.GetVertex(0);
			if (otherLvlVtx.ID == lvlVtx.ID)
				otherLvlVtx = w.GetVertex(1);
			return otherLvlVtx;
		}

		private static double GetSurfaceLineSize(Room room, Wall wall)
		{
			if (null == room || null == wall)
				return 0.0;

			// The wall side facing the room selects which surface line is measured.
			var side = wall.GetSide(room.ID);
			var line = wall.GetSurfaceLine(side);
			return line.GetLengthXY();
		}

		/// <summary>
		/// Takes the first wall, in GetWalls order, that is not currentWall, not free-standing, and
		/// has the room in either slot. Both outputs stay null when none matches.
		/// </summary>
		private static void GetNextWall(Room room, Wall currentWall, LevelVertex currentVertex, out Wall nextWall, out LevelVertex otherVertex)
		{
			nextWall = null;
			otherVertex = null;
			if (null == room || null == currentWall || null == currentVertex)
				return;

			var walls = currentVertex.GetWalls();
			foreach (var wall in walls)
			{
				if (wall.ID == currentWall.ID || wall.IsFreeStanding())
					continue;
				if (wall.GetRoomID(0) == room.ID || wall.GetRoomID(1) == room.ID)
				{
					var vtx2 = GetOtherVertex(wall, currentVertex);
					nextWall = wall;
					otherVertex = vtx2;
					return;
				}
			}
		}

		/// <summary>
		/// True when either component is negative, so (3,-1) counts as closer to bottom-left even
		/// though it is further right.
		/// </summary>
		public static bool IsCloserToBottomLeft(PointD vectorXY)
		{
			return (vectorXY.X < 0.0 || vectorXY.Y < 0.0);
		}

		public static bool IsCloserToTopRight(PointD vectorXY)
		{
			return (vectorXY.X > 0.0 || vectorXY.Y > 0.0);
		}

		/// <summary>
		/// A single scan that switches whenever the next vertex is left of or below the current
		/// pick, so the result can depend on order. For (0,0), (5,-1), (-1,5), the pick moves to
		/// (5,-1) (Y&lt;0) and then to (-1,5) (X&lt;0).
		/// </summary>
		private static LevelVertex GetVertexAtCorner_BottomLeft(LevelVerts lvlVerts)
		{
			if (null == lvlVerts || lvlVerts.Count == 0)
				return null;

			LevelVertex foundVert = lvlVerts[0];
			for (int ii = 1; ii < lvlVerts.Count; ii++)
			{
				LevelVertex nextVert = lvlVerts[ii];
				var vect = PointD.Vector(foundVert.Point, nextVert.Point);
				if (DimensionedDialogEvaluator.IsCloserToBottomLeft(vect))
					foundVert = nextVert;
			}
			return foundVert;
		}

		/// <summary>
		/// Mirror of the bottom-left scan, switching when the next vertex is right of or above the
		/// current pick.
		/// </summary>
		private static LevelVertex GetVertexAtCorner_TopRight(LevelVerts lvlVerts)
		{
			if (null == lvlVerts || lvlVerts.Count == 0)
				return null;

			LevelVertex foundVert = lvlVerts[0];
			for (int ii = 1; ii < lvlVerts.Count; ii++)
			{
				LevelVertex nextVert = lvlVerts[ii];
				var vect = PointD.Vector(foundVert.Point, nextVert.Point);
				if (DimensionedDialogEvaluator.IsCloserToTopRight(vect))
					foundVert = nextVert;
			}
			return foundVert;
		}

		#endregion
	}

	/// <summary>
	/// Wraps an evaluator and lets callers edit its values. UpdateObject applies the edits back to
	/// the same room or roof.
	/// </summary>
	public class AutoAddPrimitiveUpdateExisting
	{
		private Document _doc = null;
		private Level _level = null;
		/// <summary>
		/// Stays null when the object is not editable. SetValue assumes it is non-null.
		/// </summary>
		public Dictionary<AutoAddValue, double> Values = null;
		/// <summary>
		/// Set by GetValue when a key is missing. It is reset at the start of each update, and
		/// FinalizeAndUpdate refuses to apply geometry while it is set.
		/// </summary>
		bool anyPropError = false;
		private DimensionedDialogEvaluator _dimObjEval = null;
		private String _dispName;

		/// <summary>
		/// When not editable, _doc, _level and Values stay null. Otherwise every AutoAddValue gets
		/// an entry, 0.0 where the evaluator measured nothing, so the direct indexer lookups in
		/// RoomUpdateProperty find every key.
		/// </summary>
		public AutoAddPrimitiveUpdateExisting(Base baseObj)
		{
			this._dimObjEval = new DimensionedDialogEvaluator(baseObj);
			if (null == this.DimensionedObject || false == _dimObjEval.CanBeEdited)
				return;

			this._dispName = this.DimensionedObject.Name;
			this._doc = this.DimensionedObject.Document;
			this._level = this.DimensionedObject.GetLevel();
			this.Values = new Dictionary<AutoAddValue, double>();
			Array auto_values = Enum.GetValues(typeof(AutoAddValue));
			foreach (AutoAddValue autoVal in auto_values)
			{
				double value = _dimObjEval.GetValue(autoVal);
				this.Values.Add(autoVal, value);				
			}
		}

		public bool CanBeEdited
		{
			get { return _dimObjEval.CanBeEdited; }
		}

		public AutoAddShape Shape
		{
			get
			{
				if (null == _dimObjEval)
					return AutoAddShape.Unknown;
				return _dimObjEval.Shape;
			}
		}

		public bool DispNameWasSet { get; private set; }

		public string DispName
		{
			get
			{
				return this._dispName;
			}
			set
			{
				// Becomes true at the first assignment of a different name and stays true even if
				// the original name is set again.
				if (false == this.DispNameWasSet && this._dispName != value)
					this.DispNameWasSet = true;
				this._dispName = value;
			}
		}

		public Dimensioned DimensionedObject {
			get { return this._dimObjEval.DimensionedObject; }
		}

		/// <summary>
		/// Rectangular, L-shaped and angled shapes go to the room path, and gable and hip go to the
		/// roof path. Unknown gives RC_BAD_ARGUMENT.
		/// </summary>
		public Result UpdateObject()
		{
			switch (this.Shape)
			{
				case AutoAddShape.Flat:
				case AutoAddShape.Sloped:
				case AutoAddShape.Peaked:
				case AutoAddShape.Tray:
				case AutoAddShape.LShaped:
				case AutoAddShape.Angled:
					return UpdateRoom();

				case AutoAddShape.Gable:
				case AutoAddShape.Hip:
					return Update_Roof();

				case AutoAddShape.Unknown:
				default:
					break;
			}
			return new Result(ResultCodes.RC_BAD_ARGUMENT, String.Empty);
		}

		public double GetValue(AutoAddValue autoValue)
		{
			double value = 0.0;
			if (null == this.Values || false == this.Values.TryGetValue(autoValue, out value))
			{
				value = 0.0;
				this.anyPropError = true;
			}
			return value;
		}

		/// <summary>
		/// Inserts a new key or overwrites an existing one.
		/// </summary>
		public void SetValue(AutoAddValue autoValue, double newValue)
		{
			if (false == Values.ContainsKey(autoValue))
			{
				Values.Add(autoValue, newValue);
			}
			else
			{
				Values[autoValue] = newValue;
			}
		}

		
		private void RoomUpdateProperty(AutoAddValue addVal)
		{
			// An edited value is written only when it differs, within EQ, from the evaluator's
			// snapshot taken at construction.
			double currval = GetValue(addVal);
			double prevval = _dimObjEval.GetValue(addVal);
			if (currval.EQ(prevval))
				return;

			bool isMetric = this._dimObjEval.CurrentRoom.GetIsMetric();
			// All ten ceiling values are read from Values and passed to SetProperty with the one
			// changed property, using the room's metric setting. The update type returned through
			// ref is not inspected.
			var props = new Properties(10)
				{
					new Property(PropID.TallWall, Values[AutoAddValue.TallWallHeight], isMetric),
					new Property(PropID.PeakHeight, Values[AutoAddValue.PeakHeight], isMetric),
					new Property(PropID.Height, Values[AutoAddValue.Height], isMetric),
					new Property(PropID.DistanceToPeak, Values[AutoAddValue.DistanceToPeak], isMetric),
					new Property(PropID.TrayHeight, Values[AutoAddValue.OpeningHeight], isMetric),
					new Property(PropID.TrayDistance, Values[AutoAddValue.DistanceToOpening], isMetric),
					new Property(PropID.TrayRecessDistance, Values[AutoAddValue.DistanceToRecess], isMetric),
					new Property(PropID.AtticHeight, Values[AutoAddValue.AtticHeight], isMetric),
					new Property(PropID.AtticWidth, Values[AutoAddValue.AtticWidth], isMetric),
					new Property(PropID.DistanceToAttic, Values[AutoAddValue.DistanceToAttic], isMetric)
				};
			PropID propID = DimensionedDialogEvaluator.GetRoomPropID(addVal);
			UpdateType retUpType = UpdateType.CHANGED;
			this._dimObjEval.CurrentRoom.SetProperty(new Property(propID, currval, isMetric), ref retUpType, props);
		}

		/// <summary>
		/// Room properties are written before FinalizeAndUpdate records its undo step. Rectangular
		/// polygons are built before those writes, and L-shaped and angled ones after them.
		/// </summary>
		private Result UpdateRoom()
		{
			this.anyPropError = false;
			bool okPoly = false;
			var level = this._level;
			var oldRoom = this._dimObjEval.CurrentRoom;
			if (null == oldRoom || null == level)
				return new Result(ResultCodes.RC_BAD_ARGUMENT, String.Empty);

			Polygon newPoly = new Polygon();

			// figure out the roomHeight Elev. This is the polygon's Zs for all pts
			double roomHeightElev = oldRoom.FloorHeight;
			// With FloorElev 100 and FloorHeight 8, a room with FloorAbove false gets Z 92, and
			// one with FloorAbove true gets 108.
			roomHeightElev = level.FloorElev + (oldRoom.FloorAbove ? roomHeightElev : -roomHeightElev);
			switch (Shape)
			{
				case AutoAddShape.Flat:
				case AutoAddShape.Sloped:
				case AutoAddShape.Peaked:
				case AutoAddShape.Tray:
					okPoly = AutoAddPrimBase.SquareRoomPoly(this.Values, roomHeightElev, out newPoly);
					break;

				default:
					break;
			}

			// update the room property values
			RoomUpdateProperty(AutoAddValue.Height);
			switch (Shape)
			{
				case AutoAddShape.Sloped:
					RoomUpdateProperty(AutoAddValue.TallWallHeight);
					break;

				case AutoAddShape.Peaked:
					RoomUpdateProperty(AutoAddValue.PeakHeight);
					RoomUpdateProperty(AutoAddValue.TallWallHeight);
					RoomUpdateProperty(AutoAddValue.DistanceToPeak);
					break;

				case AutoAddShape.Tray:
					RoomUpdateProperty(AutoAddValue.OpeningHeight);
					RoomUpdateProperty(AutoAddValue.DistanceToOpening);
					RoomUpdateProperty(AutoAddValue.DistanceToRecess);
					break;

				default:
					break;
			}


			// set polygon based on the new properties
			switch (Shape)
			{
				case AutoAddShape.LShaped:
					okPoly = AutoAddPrimBase.LRoomPoly(this.Values, roomHeightElev, out newPoly);
					break;

				case AutoAddShape.Angled:
					okPoly = AutoAddPrimBase.AngledRoomPolygon(this.Values, roomHeightElev, out newPoly);
					break;

				default:
					break;
			}

			// Fails if no polygon was built for the shape or if applying the polygon failed.
			if (false == okPoly || false == FinalizeAndUpdate(newPoly))
				return new Result(ResultCodes.RC_BAD_ARGUMENT, String.Empty);

			return new Result();
		}

		private Result Update_Roof()
		{
			this.anyPropError = false;
			bool okPoly = false;
			Polygon newPoly = new Polygon();

			StdRoof2 roof = this._dimObjEval.CurrentRoof2;
			if (null == roof)
				return new Result(ResultCodes.RC_BAD_ARGUMENT, String.Empty);

			double slopeRatio = GetValue(AutoAddValue.Slope);
			// The slope is written only when it changed. A failed ridge update returns its own
			// result unchanged, and hip roofs also get both ends set to the same slope.
			if (false == slopeRatio.EQ(roof.Slope))
			{
				Roof2FP fp = roof.GetFP();
				Result retResult = roof.SetSingleRidge_Slope(slopeRatio, false);
				if (ResultCodes.RC_OK != retResult.Code)
					return retResult;

				if (Shape == AutoAddShape.Hip)
					roof.SetHip_Ends(HIP_TYPE.HIP_BOTH, slopeRatio, slopeRatio);
			}

			switch (this.Shape)
			{
				case AutoAddShape.Gable:
				case AutoAddShape.Hip:
					okPoly = AutoAddPrimBase.CreateRoofFootprintPolygon(this.Values, out newPoly);
					break;

				default:
					break;
			}

			if (false == okPoly || false == FinalizeAndUpdate(newPoly))
				return new Result(ResultCodes.RC_BAD_ARGUMENT, String.Empty);

			return new Result();
		}

		#region helpers
		/// <summary>
		/// Fails when the counts differ. It finds a bottom-left point in each polygon with the same
		/// scan as GetVertexAtCorner_BottomLeft and moves the new points so the new bottom-left
		/// lands on the current one. Opposite windings make sign -1, so the new polygon is read
		/// backwards.
		/// </summary>
		private static bool pvtMakePolygonSameIndexAndDirectionByBottomLeftPt_XY(Polygon polyCurrent, Polygon polyNew, out Polygon polyReturn)
		{
			polyReturn = new Polygon();
			if (null == polyCurrent || null == polyNew || polyCurrent.Count != polyNew.Count)
				return false;

			int count = polyCurrent.Count;
			PointD curr_pt1 = polyCurrent[0];
			int curr_oldBottomLeftPtIndex = 0;
			for (int ii = 0; ii < count; ii++)
			{
				PointD testPt = polyCurrent[ii];
				var vect = PointD.VectorXY(curr_pt1, testPt);
				if (DimensionedDialogEvaluator.IsCloserToBottomLeft(vect))
				{
					curr_pt1 = testPt;
					curr_oldBottomLeftPtIndex = ii;
				}
			}

			PointD new_pt1 = polyNew[0];
			int new_oldBottomLeftPtIndex = 0;
			for (int ii = 0; ii < count; ii++)
			{
				PointD testPt = polyNew[ii];
				var vect = PointD.VectorXY(new_pt1, testPt);
				if (DimensionedDialogEvaluator.IsCloserToBottomLeft(vect))
				{
					new_pt1 = testPt;
					new_oldBottomLeftPtIndex = ii;
				}
			}

			PointD moveVec = PointD.VectorXY(new_pt1, curr_pt1);
			bool clockwiseCurrent = polyCurrent.IsCWXY();
			bool clockwiseNew = polyNew.IsCWXY();
			int sign = (clockwiseCurrent == clockwiseNew) ? 1 : -1;
			for (int ii = 0; ii < count; ii++)
			{
				// The double modulo keeps the index non-negative, because C# % can return a
				// negative result. With count 4, current index 2, new index 1 and sign 1, ii =
				// 0..3 reads polyNew[1], [2], [3], [0].
				var insertIndex = ((curr_oldBottomLeftPtIndex - new_oldBottomLeftPtIndex + (ii * sign)) % count + count) % count;
				var pt = polyNew[insertIndex];
				pt += moveVec;
				polyReturn.AddPoint(pt);
			}
			return true;
		}

		/// <summary>
		/// Requires the roof to still be flagged as dialog-created and the polygon to be non-empty.
		/// Because the helper moves the points onto the current footprint's bottom-left, an
		/// untranslated polygon still lands where the footprint now is. All points take the Z of
		/// the first existing control point.
		/// </summary>
		public static bool UpdateRoof(Roof2 roof, Polygon newPoly)
		{
			if (null == roof || false == roof.CreatedByDimDialog || null == newPoly || newPoly.Count == 0)
				return false;

			Level level = roof.GetLevel();
			Roof2FP fp = roof.GetFP();
			if (null == fp)
				return false;

			Polygon plyXY = fp.GetControlPointsAsPoly();
			Polygon tmpPolyXY;
			if (false == pvtMakePolygonSameIndexAndDirectionByBottomLeftPt_XY(plyXY, newPoly, out tmpPolyXY))
				return false;
			PointD zPt = plyXY[0];
			tmpPolyXY.SetZs(zPt.Z);

			// The control points are replaced as a whole, and the loop and segment lists are
			// rebuilt before the roof is marked dirty and the level surfaces are refreshed.
			fp.ClearControlPoints();
			fp.SetControlPoints(tmpPolyXY);
			fp.IsLoop = true;
			fp.ResetPhysicalSegLists();
			roof.SetDirty();

			if (null != level)
				level.UpdateSurfaces(false, false, false, false, true);
			roof.UpdateLabelPosition();
			return true;
		}

		private bool FinalizeAndUpdate(Polygon newPoly)
		{
			// Rejects any value error from GetValue, a missing document, fewer than three points,
			// or a self-intersecting polygon, all before anything is changed.
			if (this.anyPropError || null == this._doc || null == this.DimensionedObject
				|| null == newPoly || newPoly.Count < 3
				|| true == newPoly.SelfIntersect())
			{
				return false;
			}

			var host = this._doc.Host;

			Room room = this.DimensionedObject as Room;
			Roof2 autoAddRoof = this.DimensionedObject as Roof2;
			if (null == room && null == autoAddRoof)
				return false;

			BoundingCube bcOldPoly = new BoundingCube();
			if (null != room)
			{
				bcOldPoly = room.InteriorPolygon.GetBoundingCube();
			}
			else if (null != autoAddRoof)
			{
				var footprintPoly = autoAddRoof.GetFPPoly();
				if (null != footprintPoly)
					bcOldPoly = footprintPoly.GetBoundingCube();
			}
			// An empty old bounding cube, for example a roof with no footprint polygon, stops the
			// update.
			if (true == bcOldPoly.IsEmpty())
				return false;

			// move the new polygon's bottom left coords to the current one
			Polygon tmpPoly = new Polygon(newPoly);
			var bcNewPoly = newPoly.GetBoundingCube();
			// Old Lo (10,5) and new Lo (0,0) give a move of (10,5), so the resized shape keeps its
			// bottom-left corner.
			PointD moveVec = PointD.VectorXY(bcNewPoly.Lo, bcOldPoly.Lo);
			tmpPoly.Translate(moveVec);

			// get the next open position for the new polygon. Also move old poly to this position.
			Bases autoAddGroup = new Bases() { this.DimensionedObject };
			PointD nextOpenPos;
			bool needsRepositioning;
			bool okPos = AutoPositionObjects.GetNextOpenPosition(tmpPoly, this._level, autoAddGroup, out nextOpenPos, true, out needsRepositioning);
			if (false == okPos)
				return false;
			// The offset from the old bottom-left to the open position is applied only when
			// GetNextOpenPosition reports that repositioning is needed.
			PointD newLocationOldBottomLeft = PointD.VectorXY(bcOldPoly.Lo, nextOpenPos);

			// dialog property updates are good, and we found an open position.
			// time to update the object, set dirty, and update the screen
			host.AddUndo();
			bool okGood = false;
			if (null != room)
			{
				if (true == needsRepositioning)
				{
					FinalRepositioning(room, newLocationOldBottomLeft);
				}
				okGood = room.ManuallyUpdateGeometryOfStandAloneRoom(tmpPoly);
				this._level.Cleanup();
			}
			else if (null != autoAddRoof)
			{
				if (true == needsRepositioning)
				{
					Transform xform = new Transform();
					xform.Translate(newLocationOldBottomLeft);
					foreach (var grpObj in autoAddGroup)
						grpObj.Transform(xform);
				}
				// Receives newPoly rather than tmpPoly. UpdateRoof aligns it to the footprint,
				// which is read after any repositioning transform above.
				okGood = UpdateRoof(autoAddRoof, newPoly);
			}
			// The flag is set again whatever the outcome, before the undo check.
			this.DimensionedObject.CreatedByDimDialog = true;
			if (false == okGood)
			{
				host.Undo();
				return false;
			}

			this._doc.UpdateDocAfterWallMove();
			this._doc.SetModified(true);

			return true;
		}

		/// <summary>
		/// Moves the room, then each of its walls and vertices, by the same translation. The
		/// Contains checks stop a wall or vertex listed twice from being moved twice, and only
		/// walls are marked dirty.
		/// </summary>
		private static void FinalRepositioning(Room room, PointD vectorXY)
		{
			Walls toBeMoved = new Walls();
			LevelVerts toBeMoved2 = new LevelVerts();
			Transform xForm = new Transform();
			xForm.Translate(vectorXY);

			room.Transform(xForm);
			foreach (Wall wall in room.GetWalls())
			{
				if (false == toBeMoved.Contains(wall))
				{
					wall.Transform(xForm);
					toBeMoved.Add(wall);
					wall.Dirty = true;
				}
			}
			foreach (LevelVertex vert in room.GetVerts())
			{
				if (false == toBeMoved2.Contains(vert))
				{
					vert.Transform(xForm);
					toBeMoved2.Add(vert);
				}
			}
		}
		#endregion
	}
}
