/*
 * A serializable sketch object that links a parent roof wire point to a correspondence, holding a
 * current and an original XY position, a height, and optional positions for individual faces keyed
 * by face ID. Read and Write persist only the correspondence ID and the two positions before
 * deferring to the base, while CopyFrom and FixupIDs carry the remaining state through copies and
 * ID remapping. PlanSelect hit-tests either each face position, collecting hits in
 * SelectedFaceIDs, or the single point. The logic methods reach the parent RoofWirePoint and a
 * RoofWireFrame to derive heights, position and perimeter status. GetHeights returns whatever the
 * last UpdateHeights call filled in.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
	[Serializable]
	public class RoofWireCorrespondencePoint : Base
	{
		/// <summary>
		/// Persisted under the underlay image ID tag, remapped in FixupIDs, and matched by
		/// GetPointsByCorrespondence.
		/// </summary>
		public SktID CorrespondenceID;
		public PointD PointXY;
		/// <summary>
		/// Reset sets this to the same point as PointXY, so the two differ only after later edits.
		/// </summary>
		public PointD OriginalPointXY;
		public DoubleEps Height;
		public CorrespondenceType CorrespondenceType { get; set; }

		/// <summary>
		/// Holds one face's position for this point; the copy constructor lets CopyFrom give the
		/// copy its own Info objects, so editing one point's face position leaves the source's
		/// unchanged.
		/// </summary>
		public class Info
		{
			public PointD PointXY;
			public bool behind;

			public Info(PointD p)
			{
				PointXY = p;
			}

			public Info(Info other)
			{
				PointXY = other.PointXY;
				behind = other.behind;
			}
		}

		/// <summary>
		/// Refilled by each PlanSelect call, which clears it first; holds the face keys whose
		/// positions were hit.
		/// </summary>
		public SktIDs SelectedFaceIDs = new SktIDs();
		/// <summary>
		/// When this has entries and the type is not Alignment, selection tests these face
		/// positions instead of PointXY.
		/// </summary>
		public Dictionary<SktID, Info> PointXYFace = new Dictionary<SktID, Info>();

		/// <summary>
		/// Copied by CopyFrom but not included in Read or Write.
		/// </summary>
		public double grade = 10.0;

		#region Logic
		/// <summary>
		/// Cache filled by UpdateHeights; it is neither copied nor serialized, so a copy or a
		/// freshly read point starts empty.
		/// </summary>
		private List<double> Heights = new List<double>();
		#endregion

		#region Constructors

		/// <summary>
		/// Registers this object under the RoofWireCorrespondencePoint type ID together with the
		/// static type list built below.
		/// </summary>
		public RoofWireCorrespondencePoint(ObjectsContainer container, SktID objID)
			: base(container, TypeID.RoofWireCorrespondencePoint, objID, _typeIDs)
		{
		}

		#region TypeIDs
		//all classes which can be instantiated (not abstract base clases) will need all these members
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
		#endregion
		#region AddToTypeIDs - For this class and each base class
		/// <summary>
		/// Each instantiable class adds its own type ID here; this class adds only its own.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.RoofWireCorrespondencePoint);
		}
		#endregion
		#endregion

		#region Overrides

		/// <summary>
		/// Fields are read in the same order Write emits them, and base data follows, so both
		/// methods must change together.
		/// </summary>
		public override bool Read(InStream stream)
		{
			stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID, ref CorrespondenceID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_POINT, ref PointXY);
			stream.ReadField(SketchTag.ATTR_SKT_FN_POSITION, ref OriginalPointXY);

			return base.Read(stream);
		}

		public override void Write(OutStream stream)
		{
			stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID, CorrespondenceID);
			stream.WriteField(SketchTag.ATTR_SKT_FN_POINT, PointXY);
			stream.WriteField(SketchTag.ATTR_SKT_FN_POSITION, OriginalPointXY);

			base.Write(stream);
		}

		/// <summary>
		/// Field copying happens only when the source is the same type, but the base copy runs in
		/// every case.
		/// </summary>
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			if (srcObj.IsA(TypeID.RoofWireCorrespondencePoint) && srcObj is RoofWireCorrespondencePoint rwcp)
			{
				CorrespondenceID = rwcp.CorrespondenceID;
				OriginalPointXY = rwcp.OriginalPointXY;
				PointXY = rwcp.PointXY;
				Height = rwcp.Height;
				SelectedFaceIDs.CopyFrom(rwcp.SelectedFaceIDs);

				// A new dictionary with new Info objects is built so the copy and the source never
				// share mutable face entries.
				PointXYFace = new Dictionary<SktID, Info>();
				foreach (KeyValuePair<SktID, Info> kvp in rwcp.PointXYFace)
				{
					if (!PointXYFace.ContainsKey(kvp.Key))
					{
						PointXYFace.Add(kvp.Key, new Info(kvp.Value));
					}
				}

				CorrespondenceType = rwcp.CorrespondenceType;

				grade = rwcp.grade;
			}

			return base.CopyFrom(srcObj, pFixup, pPath);
		}

		/// <summary>
		/// Returns -1 when either required view flag is off, 1 on a hit and 0 on a miss; face
		/// positions are tested with zero tolerance and the single point with 1e-6.
		/// </summary>
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			// Cleared before the flag check, so a -1 result also leaves no stale face selection.
			SelectedFaceIDs.Clear();

			//The user might possibly have correspondence points off in one view and off in
			//the menu.  Therefore, only select if both of these view options are on.
			if (dp != null && (!dp.view.IsExtDisplayFlagOn(8u) ||
					 !dp.view.IsExtDisplayFlagOn(4u))
			)
			{
				return -1;
			}

			BoundingCube bc;
			if (PointXYFace.Count > 0 && CorrespondenceType != CorrespondenceType.Alignment)
			{

				foreach (KeyValuePair<SktID, Info> kvp in PointXYFace)
				{
					bc = RoofWirePoint.GetRoofWirePointBoundingCube(dp, kvp.Value.PointXY);
					if (bc.IsPtInsideXY(pt, 0))
					{
						SelectedFaceIDs.Add(kvp.Key);
					}
				}

				// In face mode the result depends only on whether any face position was hit;
				// PointXY is not tested.
				return SelectedFaceIDs.Count > 0 ? 1 : 0;
			}
			
			bc = RoofWirePoint.GetRoofWirePointBoundingCube(dp, PointXY);
			if (!bc.IsPtInsideXY(pt, 1e-6))
			{
				return 0;
			}
			
			return 1;
		}

		/// <summary>
		/// Same rules as the point version, but a hit means the XY rectangle of a point's bounding
		/// cube overlaps the given rectangle.
		/// </summary>
		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			SelectedFaceIDs.Clear();

			//The user might possibly have correspondence points off in one view and off in
			//the menu.  Therefore, only select if both of these view options are on.
			if (dp != null && (!dp.view.IsExtDisplayFlagOn(8u) ||
					 !dp.view.IsExtDisplayFlagOn(4u))
			)
			{
				return -1;
			}

			BoundingCube bc;
			Rect r;
			if (PointXYFace.Count > 0 && CorrespondenceType != CorrespondenceType.Alignment)
			{
				foreach (KeyValuePair<SktID, Info> kvp in PointXYFace)
				{
					bc = RoofWirePoint.GetRoofWirePointBoundingCube(dp, kvp.Value.PointXY);
					r = bc.GetRectXY();
					if (rect.Overlap(r))
					{
						SelectedFaceIDs.Add(kvp.Key);
					}
				}

				return SelectedFaceIDs.Count > 0 ? 1 : 0;
			}

			bc = RoofWirePoint.GetRoofWirePointBoundingCube(dp, PointXY);
			r = bc.GetRectXY();
			if (!rect.Overlap(r))
			{
				return 0;
			}

			return 1;
		}

		/// <summary>
		/// The face dictionary is rebuilt because keys cannot be changed in place; if two old face
		/// IDs map to the same new ID, the first entry enumerated is kept and the other dropped.
		/// </summary>
		public override void FixupIDs(Fixup<SktID> fixup)
		{
			fixup.FixupID(ref CorrespondenceID);
			fixup.FixupIDs(SelectedFaceIDs);
			Dictionary<SktID, Info> fixedFaces = new Dictionary<SktID, Info>();
			foreach (KeyValuePair<SktID, Info> kvp in PointXYFace)
			{
				SktID faceID = kvp.Key;
				fixup.FixupID(ref faceID);
				if (!fixedFaces.ContainsKey(faceID))
				{
					fixedFaces.Add(faceID, kvp.Value);
				}
			}
			PointXYFace = fixedFaces;
			base.FixupIDs(fixup);
		}

		#endregion

		#region Logic

		/// <summary>
		/// For each face at the parent point that has a slope set, projects the parent's XY onto
		/// that face's plane and records the Z; a point shared by two sloped faces gets two
		/// heights, and a parent that is not a RoofWirePoint leaves the list empty.
		/// </summary>
		public void UpdateHeights(RoofWireFrame frame)
		{
			if (Heights == null)
			{
				Heights = new List<double>();
			}
			else
			{
				Heights.Clear();
			}

			RoofWirePoint parent = Parent.IsA(TypeID.RoofWirePoint) ? Parent as RoofWirePoint : null;
			if (parent == null)
			{
				return;
			}

			RoofWireFaces faces = frame.FindFaces(parent.ID);
			foreach (RoofWireFace face in faces)
			{
				if (face.IsSlopeSet)
				{
					PlaneEq planeEq = face.FacePlaneEq;
					Heights.Add(parent.PointXY.ProjectZToPlane(ref planeEq).Z);
				}
			}
		}

		/// <summary>
		/// Returns the live list, so callers see later UpdateHeights results and any changes they
		/// make stay in the cache.
		/// </summary>
		public List<double> GetHeights()
		{
			if (Heights == null)
			{
				Heights = new List<double>();
			}
			return Heights;
		}

		/// <summary>
		/// Falls back to the origin when the parent is not a RoofWirePoint.
		/// </summary>
		public PointD GetPositionOfWirePoint(RoofWireFrame frame)
		{
			RoofWirePoint parent = Parent.IsA(TypeID.RoofWirePoint) ? Parent as RoofWirePoint : null;
			if (parent == null)
			{
				return PointD.Origin;
			}

			return parent.PointXY;
		}

		/// <summary>
		/// True only when at least one Edge line and no Ridge line touch the parent point.
		/// </summary>
		public bool IsGoodPerimeter(RoofWireFrame frame)
		{
			RoofWirePoint parent = Parent.IsA(TypeID.RoofWirePoint) ? Parent as RoofWirePoint : null;
			if (parent == null)
			{
				return false;
			}

			var lines = frame.GetRoofWireLines(parent.ID);
			return lines.GetLinesByType(RoofWireLineType.Edge).Count > 0 && lines.GetLinesByType(RoofWireLineType.Ridge).Count <= 0;
		}

		/// <summary>
		/// Inserts a new Info for an unknown face, otherwise updates the position in place and
		/// keeps its behind flag.
		/// </summary>
		public void UpdateFacePositions(SktID faceID, PointD pointXY)
		{
			if (PointXYFace.ContainsKey(faceID))
			{
				PointXYFace[faceID].PointXY = pointXY;
			}
			else
			{
				PointXYFace.Add(faceID, new Info(pointXY));
			}
		}

		/// <summary>
		/// Puts the point back to a plain single position with zero height, no face positions or
		/// selection, and type None.
		/// </summary>
		public void Reset(PointD imgWorldPt)
		{
			PointXY = imgWorldPt;
			OriginalPointXY = imgWorldPt;
			Height = (DoubleEps)0;
			PointXYFace.Clear();
			SelectedFaceIDs.Clear();
			CorrespondenceType = CorrespondenceType.None;
		}

		#endregion
	}
	public class RoofWireCorrespondencePoints : List<RoofWireCorrespondencePoint>
	{
		public RoofWireCorrespondencePoints() { }

		public RoofWireCorrespondencePoints(int capacity)
			: base(capacity)
		{ }

		public RoofWireCorrespondencePoints(IEnumerable<RoofWireCorrespondencePoint> collection)
			: base(collection)
		{ }

		/// <summary>
		/// Returns a new list of matching points in their original order, which is empty when none
		/// match.
		/// </summary>
		public RoofWireCorrespondencePoints GetPointsByCorrespondence(SktID cID)
		{
			RoofWireCorrespondencePoints points = new RoofWireCorrespondencePoints();
			foreach (RoofWireCorrespondencePoint rwcp in this)
			{
				if (rwcp.CorrespondenceID == cID)
				{
					points.Add(rwcp);
				}
			}

			return points;
		}
	}
}
