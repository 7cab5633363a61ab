/*
 * Defines the shared data types of the sketch business layer: named serializable lists of sketch
 * parts, a flag set of TypeID values with short item-definition codes, value holders for
 * measurements, and small geometry and selection records. TypeIDs stores one flag per enum
 * integer, so membership and ordered walks cost one array pass. MultiMeasureData keeps three
 * parallel lists, location, height and lock state, that grow together through Add and are rendered
 * as text with a unit converter it builds lazily. BusiHook loads the print module and the 2D
 * render engines from a DLL and caches one engine per type. SelectionItemNew orders hit results by
 * distance and breaks ties with a fixed type precedence.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Sketch.Sys;
using Object=System.Object;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Utils;
using Newtonsoft.Json.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys.Extras;
using Path=System.IO.Path;

namespace Sketch.Busi
{
// RSL alias begins
	using SKT_RESOURCE_STRING = UInt32;
// RSL alias ends

	[Serializable]
	public class WallOpenings : List<WallOpening>
	{
		/// <summary>
		/// Each of these list classes only gives a generic List a named, serializable type; the
		/// three constructors pass straight to the matching List constructors and add no behaviour.
		/// </summary>
		public WallOpenings()
		{}
		public WallOpenings(int capacity) : base(capacity)
		{}
		public WallOpenings(IEnumerable<WallOpening> collection) : base(collection)
		{}
	}

	[Serializable]
	public class WallSurfaces : List<WallSurface>
	{
		public WallSurfaces()
		{}
		public WallSurfaces(int capacity) : base(capacity)
		{}
		public WallSurfaces(IEnumerable<WallSurface> collection) : base(collection)
		{}
	}

	[Serializable]
	public class SnapLines : List<SnapLine>
	{
		public SnapLines()
		{}
		public SnapLines(int capacity) : base(capacity)
		{}
		public SnapLines(IEnumerable<SnapLine> collection) : base(collection)
		{}
	}

	[Serializable]
	public class ObjectBuilders : List<ObjectBuilder>
	{
		public ObjectBuilders()
		{}
		public ObjectBuilders(int capacity) : base(capacity)
		{}
		public ObjectBuilders(IEnumerable<ObjectBuilder> collection) : base(collection)
		{}
	}

	[Serializable]
	public class Lbls : List<Lbl>
	{
		public Lbls()
		{}
		public Lbls(int capacity) : base(capacity)
		{}
		public Lbls(IEnumerable<Lbl> collection) : base(collection)
		{}
	}

	[Serializable]
	public class RefLines : List<RefLine>
	{
		public RefLines()
		{}
		public RefLines(int capacity) : base(capacity)
		{}
		public RefLines(IEnumerable<RefLine> collection) : base(collection)
		{}
	}

	[Serializable]
	public class RoofLines : List<RoofLine>
	{
		public RoofLines()
		{}
		public RoofLines(int capacity) : base(capacity)
		{}
		public RoofLines(IEnumerable<RoofLine> collection) : base(collection)
		{}
	}

	[Serializable]
	public class RoofWalls : List<RoofWall>
	{
		public RoofWalls()
		{}
		public RoofWalls(int capacity) : base(capacity)
		{}
		public RoofWalls(IEnumerable<RoofWall> collection) : base(collection)
		{}
	}

	[Serializable]
	public class WallBases : List<WallBase>
	{
		public WallBases()
		{}
		public WallBases(int capacity) : base(capacity)
		{}
		public WallBases(IEnumerable<WallBase> collection) : base(collection)
		{}
	}

	[Serializable]
	public class Decks : List<Deck>
	{
		public Decks()
		{}
		public Decks(int capacity) : base(capacity)
		{}
		public Decks(IEnumerable<Deck> collection) : base(collection)
		{}
	}

	[Serializable]
	public class RailingWalls : List<RailingWall>
	{
		public RailingWalls()
		{ }
		public RailingWalls(int capacity) : base(capacity)
		{ }
		public RailingWalls(IEnumerable<RailingWall> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class CoveringCuts : List<CoveringCut>
	{
		public CoveringCuts()
		{}
		public CoveringCuts(int capacity) : base(capacity)
		{}
		public CoveringCuts(IEnumerable<CoveringCut> collection) : base(collection)
		{}
	}

	[Serializable]
	public class AdjacentGroups : List<AdjacentGroup>
	{
		public AdjacentGroups()
		{}
		public AdjacentGroups(int capacity) : base(capacity)
		{}
		public AdjacentGroups(IEnumerable<AdjacentGroup> collection) : base(collection)
		{}
	}

	[Serializable]
	public class GroupStructs : List<GroupStruct>
	{
		public GroupStructs()
		{ }
		public GroupStructs(int capacity)
			: base(capacity)
		{ }
		public GroupStructs(IEnumerable<GroupStruct> collection)
			: base(collection)
		{ }
	}

	[Serializable]
	public class IsectPoints : List<IsectPoint>
	{
		public IsectPoints()
		{}
		public IsectPoints(int capacity) : base(capacity)
		{}
		public IsectPoints(IEnumerable<IsectPoint> collection) : base(collection)
		{}
	}

	[Serializable]
	public class INTERSECT_POLYGONS : List<INTERSECT_POLYGON>
	{
		public INTERSECT_POLYGONS()
		{ }
		public INTERSECT_POLYGONS(int capacity) : base(capacity)
		{ }
		public INTERSECT_POLYGONS(IEnumerable<INTERSECT_POLYGON> collection) : base(collection)
		{ }
	}

	/// <summary>
	/// Unlike its neighbours this list holds interface references to transfer items, not concrete
	/// sketch classes.
	/// </summary>
	[Serializable]
	public class TRANSFER_ITEMS : List<ISketchTransferItemDoc>
	{
		public TRANSFER_ITEMS()
		{}
		public TRANSFER_ITEMS(int capacity) : base(capacity)
		{}
		public TRANSFER_ITEMS(IEnumerable<ISketchTransferItemDoc> collection) : base(collection)
		{}
	}

	[Serializable]
	public class Fences : List<Fence>
	{
		public Fences()
		{}
		public Fences(int capacity) : base(capacity)
		{}
		public Fences(IEnumerable<Fence> collection) : base(collection)
		{}
	}

	[Serializable]
	public class MaterialGroups : List<MaterialGroup>
	{
		public MaterialGroups()
		{ }
		public MaterialGroups(int capacity) : base(capacity)
		{ }
		public MaterialGroups(IEnumerable<MaterialGroup> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class RoofWireFrames : List<RoofWireFrame>
	{
		public RoofWireFrames()
		{}
		public RoofWireFrames(int capacity) : base(capacity)
		{}
		public RoofWireFrames(IEnumerable<RoofWireFrame> collection) : base(collection)
		{}
	}

	[Serializable]
	public class RoofWireFrameGroups : List<RoofWireFrameGroup>
	{
		public RoofWireFrameGroups()
		{ }
		public RoofWireFrameGroups(int capacity) : base(capacity)
		{ }
		public RoofWireFrameGroups(IEnumerable<RoofWireFrameGroup> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class CoveringCutSketchObjects : List<CoveringCutSketchObject>
	{
		public CoveringCutSketchObjects()
		{}
		public CoveringCutSketchObjects(int capacity) : base(capacity)
		{}
		public CoveringCutSketchObjects(IEnumerable<CoveringCutSketchObject> collection) : base(collection)
		{}
	}

	[Serializable]
	public class MaterialGroupSketchObjects : List<MaterialGroupSketchObject>
	{
		public MaterialGroupSketchObjects()
		{}
		public MaterialGroupSketchObjects(int capacity) : base(capacity)
		{}
		public MaterialGroupSketchObjects(IEnumerable<MaterialGroupSketchObject> collection) : base(collection)
		{}
	}

	[Serializable]
	public class CoveringCutDoodads : List<CoveringCutDoodad>
	{
		public CoveringCutDoodads()
		{}
		public CoveringCutDoodads(int capacity) : base(capacity)
		{}
		public CoveringCutDoodads(IEnumerable<CoveringCutDoodad> collection) : base(collection)
		{}
	}

	[Serializable]
	public class CoveringCutPolyOnRollDoodads : List<CoveringCutPolyOnRollDoodad>
	{
		public CoveringCutPolyOnRollDoodads()
		{}
		public CoveringCutPolyOnRollDoodads(int capacity) : base(capacity)
		{}
		public CoveringCutPolyOnRollDoodads(IEnumerable<CoveringCutPolyOnRollDoodad> collection) : base(collection)
		{}
	}

	[Serializable]
	public class CoveringCutPolyInRoomDoodads : List<CoveringCutPolyInRoomDoodad>
	{
		public CoveringCutPolyInRoomDoodads()
		{}
		public CoveringCutPolyInRoomDoodads(int capacity) : base(capacity)
		{}
		public CoveringCutPolyInRoomDoodads(IEnumerable<CoveringCutPolyInRoomDoodad> collection) : base(collection)
		{}
	}

	[Serializable]
	public class SelectionRecords : List<SelectionRecord>
	{
		public SelectionRecords()
		{}
		public SelectionRecords(int capacity) : base(capacity)
		{}
		public SelectionRecords(IEnumerable<SelectionRecord> collection) : base(collection)
		{}
	}

	[Serializable]
	public class Shapes : List<Shape>
	{
		public Shapes()
		{}
		public Shapes(int capacity) : base(capacity)
		{ }
		public Shapes(IEnumerable<Shape> collection) : base(collection)
		{ }
	}

	[Serializable]
	public class MaterialShapes : List<MaterialShape>
	{
		public MaterialShapes()
		{ }
		public MaterialShapes(int capacity) : base(capacity)
		{ }
		public MaterialShapes(IEnumerable<MaterialShape> collection)
			: base(collection)
		{ }
	}

	/// <summary>
	/// Immutable description of a dimension unit; instances come from
	/// SKT_DIM_FORMAT_NEW.GetDimUnitDef, which fills the names from resource strings.
	/// </summary>
	public struct SKT_DIM_UNIT_DEF
	{
		public readonly SKT_DIM_UNIT	Unit;
		public readonly String			Name;
		public readonly String			Plural;
		public readonly String			Symbol;

		public SKT_DIM_UNIT_DEF(SKT_DIM_UNIT u, String n, String p, String s)
		{
			Unit	= u;
			Name	= n;
			Plural	= p;
			Symbol	= s;
		}
	}

	[Serializable]
	public class TypeIDs
	{
		/// <summary>
		/// There is one flag per TypeID value, indexed by its integer, sized for the largest
		/// member (a fixed 81 missed the last members and every member added at the end).
		/// </summary>
		private static readonly int _idCount = (int)System.Linq.Enumerable.Max((TypeID[])Enum.GetValues(typeof(TypeID))) + 1;
		/// <summary>
		/// One flag per TypeID integer value, all false at first; Add, Remove and Contains index it
		/// by casting the id to int.
		/// </summary>
		private readonly bool[] _ids = new bool[_idCount];

		public TypeIDs()
		{
		}

		/// <summary>
		/// Marks each given id; duplicates in the arguments just set the same flag again, and no
		/// arguments leaves the set empty.
		/// </summary>
		public TypeIDs(params TypeID[] ids)
		{
			foreach (TypeID id in ids)
			{
				_ids[(int)id] = true;
			}
		}

		/// <summary>
		/// Scans the whole array and stops at the first set flag, so an empty set costs a full
		/// pass.
		/// </summary>
		public bool IsEmpty()
		{
			foreach (bool present in _ids)
			{
				if (present)
					return false;
			}
			return true;
		}

		public void Add(TypeID id)
		{
			_ids[(int)id] = true;
		}

		public void Remove(TypeID id)
		{
			_ids[(int)id] = false;
		}

		public void Clear()
		{
			Array.Clear(_ids, 0, _ids.Length);
		}

		public bool Contains(TypeID id)
		{
			return _ids[(int)id];
		}

		/// <summary>
		/// Union: copies set flags from the other set into this one, leaving flags already set here
		/// untouched; both arrays share the static length, so the index is valid for both.
		/// </summary>
		public void AddRange(TypeIDs typeIDs)
		{
			for (int i = 0; i < _ids.Length; i++)
			{
				if (typeIDs._ids[i])
					_ids[i] = true;
			}
		}

		/// <summary>
		/// True only when the given id is set and every other flag is clear; an empty set returns
		/// false at the first check.
		/// </summary>
		public bool OnlyContainsType(TypeID typeID)
		{
			int index = (int)typeID;
			if (!_ids[index])
				return false;
			for (int i = 0; i < _ids.Length; i++)
			{
				if (i != index && _ids[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the set id with the lowest integer value, or TypeID.None with false when the set
		/// is empty; pair it with GetNext to walk the set in ascending order.
		/// </summary>
		public bool GetFirst(out TypeID id)
		{
			for (int i = 0; i < _ids.Length; i++)
			{
				if (_ids[i])
				{
					id = (TypeID)i;
					return true;
				}
			}

			id = TypeID.None;
			return false;
		}

		/// <summary>
		/// Searches from the slot after the current id, so calling it repeatedly after GetFirst
		/// visits each set id once in ascending order; on false, id keeps its last value.
		/// </summary>
		public bool GetNext(ref TypeID id)
		{
			for (int i = (int)id + 1; i < _ids.Length; i++)
			{
				if (_ids[i])
				{
					id = (TypeID)i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Maps a sketch type to its short item-definition code; several types share a code, such
		/// as Wall and StaircaseWall both giving "W", and Level or any unlisted type gives null.
		/// </summary>
		public static string GetItemDefName(TypeID id)
		{
			switch (id)
			{
				case TypeID.Level:			return null;
				case TypeID.Room:			return "RM";
				case TypeID.Wall:			return "W";
				case TypeID.ExteriorSurface:	return "WS";
				case TypeID.WallSurface:		return "WS";
				case TypeID.WallOpening:		return "WO";
				case TypeID.StdRoof2:		return "RF";
				case TypeID.RefLine:			return "RL";
				case TypeID.RoofWall:		return "RFW";
				case TypeID.Deck:			return "DK";
				case TypeID.Fence:			return "FN";
				case TypeID.Staircase:		return "SC";
				case TypeID.StaircaseWall:	return "W";
				case TypeID.RefPoint:		return "RP";
				case TypeID.RoofLine:		return "RFL";
				case TypeID.Shape:			return "RA";
				case TypeID.MaterialShape:	return "WS";
				// These three cases fall through to share the "RF" code with StdRoof2.
				case TypeID.RoofWireFrameGroup:
				case TypeID.RoofWireLine:
				case TypeID.RoofWireFace:	return "RF";
			}

			return null;
		}

		/// <summary>
		/// Refines the type-based code for objects whose code depends on instance data, then falls
		/// back to the TypeID overload for everything else.
		/// </summary>
		public static string GetItemDefName(Dimensioned dim)
		{
			TypeID t = dim.SketchType;
			// The IsA check guards the cast below; a Sector reference object gets "RB", any other
			// Sector gets "RA".
			if ((t == TypeID.Sector) && dim.IsA(TypeID.Sector, false))
			{
				if (!((Sector) dim).IsRefObject)
					return "RA";
				else
					return "RB";
			}
			// RefShape is mapped here because the TypeID overload has no case for it and would
			// return null.
			if ((t == TypeID.RefShape) && dim.IsA(TypeID.RefShape, false))
				return "RA";

			return GetItemDefName(t);
		}
	}

	/// <summary>
	/// Pairs a numeric measurement with an untyped option value; OptChanged records which half the
	/// last Modify call replaced.
	/// </summary>
	[Serializable]
	public struct MeasureWithOpt
	{
		private double _value;
		public object OptValue;
		private bool _measureReadOnly;
		/// <summary>
		/// Null after construction, true after ModifyOpt, false after ModifyValue.
		/// </summary>
		public bool? OptChanged;

		public double Value { get => _value; set => _value = value; }

		public bool MeasureReadOnly 
		{ 
			get => _measureReadOnly; 
			set => _measureReadOnly = value; 
		}

		public MeasureWithOpt(double value, object optValue)
		{
			_value = value;
			OptValue = optValue;
			_measureReadOnly = false;
			OptChanged = null;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		/// <summary>
		/// Returns a new copy and leaves this one untouched; because it goes through the
		/// constructor, the copy's MeasureReadOnly starts as false.
		/// </summary>
		public MeasureWithOpt ModifyOpt(object newOptValue)
		{
			return new MeasureWithOpt(Value, newOptValue) { OptChanged = true };
		}

		/// <summary>
		/// Returns a copy holding the new number and the same option value, with MeasureReadOnly
		/// false and OptChanged false.
		/// </summary>
		public MeasureWithOpt ModifyValue(double newValue)
		{
			return new MeasureWithOpt(newValue, OptValue) { OptChanged = false };
		}
	}

	/// <summary>
	/// Ordered list of location and height pairs, each with a lock state, kept in three parallel
	/// lists that share one index.
	/// </summary>
	public class MultiMeasureData : IEquatable<MultiMeasureData>
	{
		private readonly List<string> _locations = new List<string>();
		private readonly List<double> _heights = new List<double>();
		private readonly List<LockOptions> _lockState = new List<LockOptions>();
		/// <summary>
		/// Created on the first ToString call and reused after that; its settings depend only on
		/// IsMetric and _isSlope, which do not change after construction.
		/// </summary>
		private SktUnitConvert _converter = null;
		private readonly bool _isSlope;

		public bool IsMetric { get; private set; }

		/// <summary>
		/// This constructor leaves AllowNegative false, TextForNegativeLabel null and _isSlope
		/// false.
		/// </summary>
		public MultiMeasureData(bool isMetric)
		{
			IsMetric = isMetric;
		}

		public MultiMeasureData(bool allowNegative, string textForNegativeLabel, bool isSlope, bool isMetric)
		{
			TextForNegativeLabel = textForNegativeLabel;
			AllowNegative = allowNegative;
			_isSlope = isSlope;
			IsMetric = isMetric;
		}

		public void Add(string location, double height)
		{
			Add(location, height, LockOptions.None);
		}

		/// <summary>
		/// Appends to all three lists together, which keeps them the same length so one index reads
		/// a matching location, height and lock state.
		/// </summary>
		public void Add(string location, double height, LockOptions lockState)
		{
			this._locations.Add(location);
			_heights.Add(height);
			this._lockState.Add(lockState);
		}

		/// <summary>
		/// An index at or past Count yields an empty location, zero height, LockOptions.None and
		/// false instead of throwing.
		/// </summary>
		public bool Get(int idx, out string location, out double height, out LockOptions lockState)
		{
			if (idx >= _locations.Count)
			{
				location = "";
				height = 0;
				lockState = LockOptions.None;
				return false;
			}
			location = _locations[idx];
			height = _heights[idx];
			lockState = _lockState[idx];
			return true;
		}

		/// <summary>
		/// Overwrites an existing entry only; it never grows the lists, so an index at or past
		/// Count returns false and changes nothing.
		/// </summary>
		public bool Set(int idx, string location, double height, LockOptions lockState)
		{
			if (idx >= _locations.Count)
			{
				return false;
			}
			_locations[idx] = location;
			_heights[idx] = height;
			_lockState[idx] = lockState;
			return true;
		}


		/// <summary>
		/// The single-field getters check bounds against _locations, which is safe because all
		/// three lists share one length, and return "", 0 or None past the end.
		/// </summary>
		public string GetLocation(int idx)
		{
			if (idx >= _locations.Count)
				return "";
			return _locations[idx];
		}

		public double GetHeight(int idx)
		{
			if (idx >= _locations.Count)
				return 0;
			return _heights[idx];
		}

		public LockOptions GetLockState(int idx)
		{
			if (idx >= _locations.Count)
				return LockOptions.None;
			return _lockState[idx];
		}

		public int Count => _locations.Count;

		/// <summary>
		/// Builds "location=height" pairs joined by commas with no trailing comma; two entries give
		/// "A=x,B=y", where each value is whatever the converter or the degree rounding below
		/// produces.
		/// </summary>
		public override string ToString()
		{
			string sMeasure = "";
			if (_converter == null)
			{
				_converter = new SktUnitConvert();
				if (!IsMetric)
				{
					_converter.SetDefaults(false);
					// Imperial slopes are rounded to sixteenths with Format set to None; other
					// imperial heights round to whole inches.
					if (_isSlope)
					{
						_converter.Rounding = SktInchRoundingEnum.Sixteenth;
						_converter.Format = SktConvertFormat.None;
					}
					else
						_converter.Rounding = SktInchRoundingEnum.Whole;

				}
				else
				{
					_converter.SetDefaults(true);
					_converter.MetricRounding = SktMetricRounding.Whole;
				}
			}

			for (int i = 0; i < Count; i++)
			{
				string sHeight;
				if (IsMetric)
				{
					// Metric slopes are shown as whole degrees converted from the stored slope
					// value, not through the unit converter.
					if (_isSlope)
					{
						int degrees = SktMath.RoundDoubleToInt(SysCore.SlopeToDegree(_heights[i]));
						sHeight = degrees.ToString();
					}
					else
					{
						sHeight = _converter.MakeString(_heights[i], _converter.Format);
					}
				}
				else
				{
					sHeight = _converter.MakeString(_heights[i], _converter.Format);
				}

				sMeasure += string.Format("{0}={1}{2}", _locations[i], sHeight, i < Count - 1 ? "," : "");
			}
			return sMeasure;
		}

		public override bool Equals(object obj)
		{
			return obj is MultiMeasureData && Equals((MultiMeasureData) obj);
		}

		/// <summary>
		/// Entries match on height, compared with the EQ extension, and on lock state; locations
		/// are not compared, so the same heights under different labels are equal.
		/// </summary>
		public bool Equals(MultiMeasureData other)
		{
			if (other == null)
				return false;
			if (other.Count != Count)
				return false;
			for (int i = 0; i < Count; i++)
			{
				if (!GetHeight(i).EQ(other.GetHeight(i)) || GetLockState(i) != other.GetLockState(i))
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public string TextForNegativeLabel { get; set; }
		public bool AllowNegative { get; set; }
	}

	public class RoomBounds
	{
		/// <summary>
		/// The bounding cube is taken once, here, from the polygon passed in.
		/// </summary>
		public RoomBounds(Polygon poly)
		{
			Bounds = poly.GetBoundingCube();
			Poly = poly;
		}

		public BoundingCube	Bounds { get; }
		public Polygon		Poly { get; }
	}

	public class FRAME_INFO
	{
		public Polygon poly = new Polygon();
		public Polygon innerPoly = new Polygon();
		public PointD normal;
		public double thickness;
		/// <summary>
		/// Four entries, filled by the code that builds the frame.
		/// </summary>
		public double[] frameWidth = new double[4];
		public int offsetDir;
		public bool doOuter;
		public long faceSetID;
		public long edgeSetID;
	}

	public class OverlapInfo
	{
		public double OffsetDistance;
		public SharedEdge Edge;
		public Polygon OffsetAreaPoly;
		public Polygon OverlapPoly;
		public bool FullOverlap;
		public bool DontExtendWalls;
	}

	public class IsectPoint
	{
		public PointD pt;
		public double t;

		/// <summary>
		/// t starts at 0; pt is left at its default until a caller sets it.
		/// </summary>
		public IsectPoint()
		{
			t = 0;
		}
	}

	public class VariableRef
	{
		public string @var;
		public SktID dimID;
		public Dimensioned pDim;
		public ISketchTransferItemDoc pItem;
		public Bases otherDims;

		/// <summary>
		/// otherDims always starts as an empty collection rather than null, in every constructor.
		/// </summary>
		public VariableRef()
		{
			@var = "";
			dimID = 0;
			pDim = null;
			pItem = null;
			otherDims = new Bases();
		}

		public VariableRef(string v, SktID id, Dimensioned dim)
		{
			@var = v;
			dimID = id;
			pDim = dim;
			pItem = null;
			otherDims = new Bases();
		}

		public VariableRef(string v, SktID id, Dimensioned dim, ISketchTransferItemDoc item)
		{
			@var = v;
			dimID = id;
			pDim = dim;
			pItem = item;
			otherDims = new Bases();
		}

		/// <summary>
		/// Equal when the variable name, dimension id, dimension and item all match under the !=
		/// operator and otherDims holds the same elements in the same order; when both otherDims
		/// are null they count as equal, and when only one is null they do not.
		/// </summary>
		public bool IsSame(VariableRef obj)
		{
			VariableRef pM = obj;
			if (pM == null)
				return false;
			if (@var != pM.var)
				return false;
			if (dimID != pM.dimID)
				return false;
			if (pDim != pM.pDim)
				return false;
			if (pItem != pM.pItem)
				return false;

			if (otherDims != null && pM.otherDims != null)
			{
				if (otherDims.Count != pM.otherDims.Count)
					return false;
				for (int i = 0; i < otherDims.Count; i++)
				{
					if (otherDims[i] != pM.otherDims[i])
						return false;
				}
			}
			else if (otherDims != pM.otherDims)
				return false;
			return true;
		}
	}

	public class SKT_DIM_FORMAT_NEW
	{
		/// <summary>
		/// Adds a space and a superscript mark for degree 2 or 3; any other degree leaves the bare
		/// symbol, and for COUNT, whose symbol is empty, degree 2 yields just " ²".
		/// </summary>
		public static String MakeDimUnitStr(SKT_DIM_UNIT unit, int degree)
		{
			String strUnit = GetDimUnitDef(unit).Symbol;
			switch (degree)
			{
				case 2:		strUnit += " ²"; break;
				case 3:		strUnit += " ³"; break;
				case 1: break;
			}
			return strUnit;
		}

		/// <summary>
		/// Each known unit gets its name, plural and symbol from resource strings; COUNT uses one
		/// string for both name and plural and an empty symbol.
		/// </summary>
		public static SKT_DIM_UNIT_DEF GetDimUnitDef(SKT_DIM_UNIT unit)
		{
			switch (unit)
			{            
				case SKT_DIM_UNIT.SKT_DIM_COUNT:
					return new SKT_DIM_UNIT_DEF(SKT_DIM_UNIT.SKT_DIM_COUNT, Sketch.Data.Res.RS.SKETCH_COUNT_LOWERCASE, Sketch.Data.Res.RS.SKETCH_COUNT_LOWERCASE, "");

				case SKT_DIM_UNIT.SKT_DIM_INCH:
					return new SKT_DIM_UNIT_DEF(SKT_DIM_UNIT.SKT_DIM_INCH, Sketch.Data.Res.RS.SKT_DIM_INCH, Sketch.Data.Res.RS.SKT_DIM_INCH_PLURAL, Sketch.Data.Res.RS.SKT_DIM_INCH_UNITS);

				case SKT_DIM_UNIT.SKT_DIM_FOOT:
					return new SKT_DIM_UNIT_DEF(SKT_DIM_UNIT.SKT_DIM_FOOT, Sketch.Data.Res.RS.SKT_DIM_FOOT, Sketch.Data.Res.RS.SKT_DIM_FOOT_PLURAL, Sketch.Data.Res.RS.SKT_DIM_FOOT_UNITS);

				case SKT_DIM_UNIT.SKT_DIM_YARD:
					return new SKT_DIM_UNIT_DEF(SKT_DIM_UNIT.SKT_DIM_YARD, Sketch.Data.Res.RS.SKT_DIM_YARD, Sketch.Data.Res.RS.SKT_DIM_YARD_PLURAL, Sketch.Data.Res.RS.SKT_DIM_YARD_UNITS);

				case SKT_DIM_UNIT.SKT_DIM_SQUARE:
					return new SKT_DIM_UNIT_DEF(SKT_DIM_UNIT.SKT_DIM_SQUARE, Sketch.Data.Res.RS.SQUARE, Sketch.Data.Res.RS.SKT_DIM_SQUARE_PLURAL, Sketch.Data.Res.RS.SKT_DIM_SQUARE_UNITS);

				case SKT_DIM_UNIT.SKT_DIM_METER:
					return new SKT_DIM_UNIT_DEF(SKT_DIM_UNIT.SKT_DIM_METER, Sketch.Data.Res.RS.SKT_DIM_METER, Sketch.Data.Res.RS.SKT_DIM_METER_PLURAL, Sketch.Data.Res.RS.SKT_DIM_METERS_UNITS);
			}

			// An unknown unit returns a definition with unit -1 and empty strings instead of
			// throwing, so callers see an empty symbol.
			return new SKT_DIM_UNIT_DEF((SKT_DIM_UNIT) (-1), "", "", "");
		}
	}

	[Serializable]
	public class BusiHook
	{
		/// <summary>
		/// Every module named below, print and all render engines, is loaded from this one Render2D
		/// DLL.
		/// </summary>
		private const string PRINT_DLL       = "Sketch.Busi.Render2D.dll";
		private const string PRINT_MODULE    = "Sketch.Busi.Render2D.WrapPrintModule";
		private const string RENDER2D_DLL    = "Sketch.Busi.Render2D.dll";
		private const string REND2DWIN       = "Sketch.Busi.Render2D.Rend2dWin";
		private const string REND2D          = "Sketch.Busi.Render2D.Rend2D";
		private const string RENDPDF         = "Sketch.Busi.Render2D.Rendpdf";
		private const string RENDDXF         = "Sketch.Busi.Render2D.Renddxf";
		private const string RENDXAML        = "Sketch.Busi.Render2D.RenderXaml";
		private const string RENDERWIN10_DLL = "Sketch.Render.Win10.dll";

		private IPrint       _print    = null;
		private RenderEngine _rend2d   = null;
		private RenderEngine _rend2dWin= null;
		private RenderEngine _rendpdf  = null;
		private RenderEngine _renddxf  = null;
		private RenderEngine _rendxaml = null;

		/// <summary>
		/// Loads the print module once and caches it; it looks next to this assembly first, then
		/// under the web base path, and returns null if both fail, so a later call tries again.
		/// </summary>
		public IPrint GetPrinter()
		{
			if (_print == null)
			{
				string path = Path.Combine(Interface.Hook.GetAssemblyFile().DirectoryName, PRINT_DLL);
				_print = Interface.Hook.GetModule(path, PRINT_MODULE) as IPrint;
				if (_print == null)
				{
					string p = Interface.Hook.GetWebBasePath();
					if (p != null)
					{
						path = Path.Combine(p, PRINT_DLL);
						_print = Interface.Hook.GetModule(path, PRINT_MODULE) as IPrint;
					}

				}
			}
			return _print;
		}

		/// <summary>
		/// The engine of the given type as T (null when it is not a T); getNew as below. The Wrap
		/// classes ask for their 2D engines this way.
		/// </summary>
		public T GetEngine<T>(SysCore.EngineType engineType, bool getNew = false) where T : RenderEngine
		{
			return GetEngine(engineType, getNew) as T;
		}

		/// <summary>
		/// Picks the DLL, class name and cached field for the engine type, then loads the module if
		/// nothing is cached or getNew is set, trying the assembly folder first and the web base
		/// path second.
		/// </summary>
		private RenderEngine GetEngine(SysCore.EngineType engineType, bool getNew)
		{
			RenderEngine engine;
			String dllName;
			String moduleName;
			switch (engineType)
			{
				case SysCore.EngineType.RENDER_2D:
					dllName = RENDER2D_DLL;   moduleName = REND2D;	  engine = _rend2d;
					break;
				case SysCore.EngineType.RENDER_2D_WIN:
					dllName = RENDER2D_DLL;   moduleName = REND2DWIN; engine = _rend2dWin;
					break;
				case SysCore.EngineType.RENDER_PDF:
					dllName = RENDER2D_DLL;   moduleName = RENDPDF;   engine = _rendpdf;
					break;
				case SysCore.EngineType.RENDER_DXF:
					dllName = RENDER2D_DLL;   moduleName = RENDDXF;   engine = _renddxf;
					break;
				case SysCore.EngineType.RENDER_XAML:
					dllName = RENDER2D_DLL;   moduleName = RENDXAML;   engine = _rendxaml;
					break;
				default:
					// Any engine type not listed above is rejected before anything is loaded.
					throw new Exception("Unknown engine type");
			}

			if (engine == null || getNew)
			{
				engine = Interface.Hook.GetModule(Path.Combine(Interface.Hook.GetAssemblyFile().DirectoryName, dllName), moduleName) as RenderEngine;
				if (engine == null)
				{
					String p = Interface.Hook.GetWebBasePath();
					if (p != null)
						engine = Interface.Hook.GetModule(Path.Combine(p, dllName), moduleName) as RenderEngine;
				}
				// Unlike GetPrinter, a failed engine load throws rather than returning null.
				if (engine == null)
					throw new Exception("Unable to create render engine");
				// With getNew, the fresh engine is handed back without replacing the cached one,
				// so later calls without getNew still get the earlier instance.
				if (getNew)
					return engine;
				switch (engineType)
				{
					case SysCore.EngineType.RENDER_2D: _rend2d = engine; break;
					case SysCore.EngineType.RENDER_2D_WIN: _rend2dWin = engine; break;
					case SysCore.EngineType.RENDER_PDF: _rendpdf = engine; break;
					case SysCore.EngineType.RENDER_DXF: _renddxf = engine; break;
					case SysCore.EngineType.RENDER_XAML: _rendxaml = engine; break;
				}
			}

			return engine;
		}
	}


	public class SelectionItemNew : IComparable<SelectionItemNew>
	{
		/// <summary>
		/// Built on first use by the constructor or ComparePrecedences; types not listed read as
		/// precedence 0 through TryGetValue.
		/// </summary>
		private static Dictionary<TypeID, int> TypePrecedenceDict = new Dictionary<TypeID, int>();

		public Base				Obj;
		public double			Distance;
		public PointD			IntersectPt;

		public SelectionItemNew(Base obj, double dist, PointD intersectPt)
		{
			if (TypePrecedenceDict.Count == 0)
				BuildTypePrecedenceDictionary();

			Obj		        = obj;
			Distance        = dist;
			IntersectPt     = intersectPt;
		}

		/// <summary>
		/// Sorts nearer hits first; when two distances are equal within EQ tolerance, the
		/// higher-precedence type sorts first, for example ExteriorSurface at 10000 against Sector
		/// at 9000 gives 9000.CompareTo(10000), which is -1, so this item comes first.
		/// </summary>
		public int CompareTo(SelectionItemNew other)
		{
			int compare = Distance.CompareTo(other.Distance);
			if(SktMathExt.EQ(Distance, other.Distance))
			{
				TypePrecedenceDict.TryGetValue(Obj.SketchType, out int precedence0);
				TypePrecedenceDict.TryGetValue(other.Obj.SketchType, out int precedence1);

				if(precedence1 != precedence0)
					compare = precedence1.CompareTo(precedence0);
				else
					compare = Distance.CompareTo(other.Distance);
			}

			return compare;
		}

		/// <summary>
		/// Returns the second object's precedence minus the first's, so used as a comparer it puts
		/// higher precedence first; a Sector b0 against an ExteriorSurface b1 gives 10000 - 9000 =
		/// 1000.
		/// </summary>
		public static int ComparePrecedences(Base b0, Base b1)
		{
			if(TypePrecedenceDict.Count==0)
				BuildTypePrecedenceDictionary();

			TypePrecedenceDict.TryGetValue(b0.SketchType, out int pD);
			TypePrecedenceDict.TryGetValue(b1.SketchType, out int pO);

			return pO - pD;
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so this may run only while the dictionary is
		/// empty, which is what the Count checks at both call sites ensure.
		/// </summary>
		private static void BuildTypePrecedenceDictionary()
		{
			TypePrecedenceDict.Add(TypeID.ExteriorSurface, 10000);
			TypePrecedenceDict.Add(TypeID.Sector, 9000);
			TypePrecedenceDict.Add(TypeID.WallSurface, 8000);
			TypePrecedenceDict.Add(TypeID.RoofWireFrameGroup, 7000);
			TypePrecedenceDict.Add(TypeID.RoofWireFace, 6000);
		}
	}
}
