/*
 * Builds the precomputed underlay regions for a roof wire frame and stores them as a RoofUnderlay
 * on that frame. The constructor runs a fixed pipeline. It copies the frame's points, lines and
 * faces into builder lists indexed by their own IDs, then adds a reversed copy of each ridge or
 * valley line held by only one face onto the other face the wire frame connects it to. Next it
 * computes slopes and eave/rake categories. Finally, for every eave, rake, valley and flashing
 * line it derives a strip polygon, clips it to each face outline and records it in that face's
 * PrecomputedFaceInfo. Each face works on its own copies of its lines, which point back to the
 * builder line through SrcID, so winding fixes on one face leave other faces untouched.
 * UpdateUnderlayOptions rebuilds only when the options differ and then replays saved per-face
 * settings.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class RoofUnderlayBuilder
	{
		/// <summary>
		/// Size limits that bound every underlay strip. Values read from DimDefs follow the
		/// isMetric choice, while the literal defaults are the same for either unit system.
		/// </summary>
		public class UnderlayOptions
		{
			/// <summary>
			/// Cached half of _maxRollWidth, used as the width of valley strips. It stays in step
			/// only because the MaxRollWidth setter is the one place that writes it.
			/// </summary>
			private double _maxRollWidth;
			private double _maxRollHalfWidth;

			public double MaxEaveInteriorCoverage
			{
				get;
				set;
			}

			public double MaxRollWidth
			{
				get
				{
					return _maxRollWidth;
				}
				// Setting the width also refreshes the half width, e.g. 6096.0 gives 3048.0.
				set
				{
					_maxRollWidth = value;
					_maxRollHalfWidth = _maxRollWidth / 2.0;
				}
			}

			public double MaxRollHalfWidth
			{
				get
				{
					return _maxRollHalfWidth;
				}
			}

			/// <summary>
			/// Read-only, set once in the constructor. ProjectEaveWallAndMaxUnderlayPoints uses it
			/// as the extra distance from the minimum-coverage corner to the underlay corner.
			/// </summary>
			public double MaxWasteLen
			{
				get;
			}

			public double MaxValleyTopMaterial
			{
				get;
				set;
			}

			public double MaxValleyBottomMaterial
			{
				get;
				set;
			}

			public double MaxRakeTopMaterial
			{
				get;
				set;
			}

			public double MaxRakeBottomMaterial
			{
				get;
				set;
			}

			public double MaxFlashEndMaterial
			{
				get;
				set;
			}

			public double MaxFlashVerticalMaterial
			{
				get;
				set;
			}

			/// <summary>
			/// Course lap: the default cap on how far a valley strip may run past each end.
			/// </summary>
			public double MaterialOverlap
			{
				get;
			}

			public double MaterialEndlap
			{
				get;
			}

			/// <summary>
			/// MaxRollWidth goes through its setter first, so MaxRollHalfWidth is ready and
			/// MaxFlashEndMaterial copies the new width rather than zero.
			/// </summary>
			public UnderlayOptions(bool isMetric)
			{
				DimDefs dimDef = DimDefs.GetDimDef(isMetric);
				MaxRollWidth = 6096.0;
				MaxWasteLen = 9144.0;
				MaxValleyTopMaterial = 2286.0;
				MaxValleyBottomMaterial = dimDef.IWSDefaultEndLap;
				MaxRakeTopMaterial = dimDef.IWSDefaultEndLap;
				MaxRakeBottomMaterial = dimDef.IWSDefaultEndLap;
				MaxFlashEndMaterial = MaxRollWidth;
				MaxFlashVerticalMaterial = dimDef.IWSDefaultFlashVerticalCoverage * 2.0;
				MaxEaveInteriorCoverage = 6096.0;
				MaterialOverlap = dimDef.IWSDefaultCourseLap;
				MaterialEndlap = dimDef.IWSDefaultEndLap;
			}

			/// <summary>
			/// Compares nine of the limits using EQ rather than ==. UpdateUnderlayOptions treats a
			/// true result as "nothing to rebuild"; a null argument gives false.
			/// </summary>
			public bool Equals(UnderlayOptions other)
			{
				if (other == null)
				{
					return false;
				}
				if (MaxRollWidth.EQ(other.MaxRollWidth) && MaxWasteLen.EQ(other.MaxWasteLen) && MaxValleyTopMaterial.EQ(other.MaxValleyTopMaterial) && MaxValleyBottomMaterial.EQ(other.MaxValleyBottomMaterial) && MaxEaveInteriorCoverage.EQ(other.MaxEaveInteriorCoverage) && MaxRakeTopMaterial.EQ(other.MaxRakeTopMaterial) && MaxRakeBottomMaterial.EQ(other.MaxRakeBottomMaterial) && MaterialOverlap.EQ(other.MaterialOverlap))
				{
					return MaterialEndlap.EQ(other.MaterialEndlap);
				}
				return false;
			}
		}

		public class Results
		{
			public double EaveSF
			{
				get;
				set;
			}

			public double EaveLF
			{
				get;
				set;
			}

			public Results()
			{
			}
		}

		/// <summary>
		/// A point in the builder's network. ID is its index in the builder's vertex list and SrcID
		/// the wire-frame point it came from. Face region vertices reuse the type with IDs local to
		/// that face.
		/// </summary>
		public class Vertex
		{
			/// <summary>
			/// A public writable field: PrecomputeEaveFaceInfo writes computed wall points straight
			/// into it through out arguments.
			/// </summary>
			public PointD _pos;

			public uint ID
			{
				get;
			}

			public long SrcID
			{
				get;
			}

			public Vertex(uint newId, long srcPtId, PointD pos)
			{
				ID = newId;
				SrcID = srcPtId;
				_pos = pos;
			}
		}

		/// <summary>
		/// A roof edge that plays one of two roles. A builder line sits in the builder's list, with
		/// ID equal to its index and SrcID holding the wire-frame line ID. A face copy has ID
		/// uint.MaxValue and SrcID holding the builder line's ID. GetValidID gives the builder ID
		/// for either kind.
		/// </summary>
		public class Line
		{
			/// <summary>
			/// One bit per member so sets of types can be tested with masks; ALL is the OR of all
			/// nine bits (511).
			/// </summary>
			[Flags]
			public enum LineTypeEnum
			{
				None = 0,
				Eave = 1,
				Rake = 2,
				Valley = 4,
				TransitionValley = 8,
				Ridge = 0x10,
				HipRidge = 0x20,
				TransitionRidge = 0x40,
				Flash = 0x80,
				StepFlash = 0x100,
				ALL = 0x1FF
			}

			/// <summary>
			/// Builder vertex IDs of the two ends. FixPolygonAndLineWinding swaps them on face
			/// copies so each face's lines run head to tail.
			/// </summary>
			public uint _vertId0;

			public uint _vertId1;

			/// <summary>
			/// IDs of the faces sharing this line, kept free of repeats by AddFace.
			/// </summary>
			public List<uint> _faceIds;

			public uint ID
			{
				get;
			}

			public long SrcID
			{
				get;
			}

			public LineTypeEnum LineType
			{
				get;
				set;
			}

			/// <summary>
			/// Copied from the wire line. Eave processing uses it as the distance the wall point is
			/// pushed out from the eave and passes it on in the eave's LineInfo.
			/// </summary>
			public double Overhang
			{
				get;
				set;
			}

			/// <summary>
			/// Set by Face.AddOrphanLine on the copies FixupData places on a neighbouring face.
			/// Orphans change how CalcEndpointOffset chooses the adjacent direction.
			/// </summary>
			public bool IsOrphan
			{
				get;
				set;
			}

			/// <summary>
			/// Set on builder hole lines by BuildFaceNetwork and on hole copies by
			/// Face.AddHoleLine. Hole lines look for neighbours among hole copies instead of orphan
			/// copies.
			/// </summary>
			public bool IsHole
			{
				get;
				set;
			}

			/// <summary>
			/// Classifies the wire line using both vertex positions, so the vertices must already
			/// exist.
			/// </summary>
			public Line(uint lineId, RoofWireLine wireLine, Vertex v0, Vertex v1)
				: this(lineId, (long)wireLine.ID, v0.ID, v1.ID, ConvertLineType(wireLine, v0, v1), wireLine.Overhang)
			{
			}

			public Line(uint lineId, long srcId, uint vert0Id, uint vert1Id)
				: this(lineId, srcId, vert0Id, vert1Id, LineTypeEnum.None, 0.0)
			{
			}

			public Line(uint lineId, long srcId, uint vert0Id, uint vert1Id, LineTypeEnum lineType, double overhang)
			{
				ID = lineId;
				SrcID = srcId;
				_vertId0 = vert0Id;
				_vertId1 = vert1Id;
				_faceIds = new List<uint>(2);
				LineType = lineType;
				Overhang = overhang;
			}

			/// <summary>
			/// A builder line returns its own ID. A face copy, whose ID is uint.MaxValue, returns
			/// SrcID, which holds the builder line's ID.
			/// </summary>
			public long GetValidID()
			{
				if (ID != uint.MaxValue)
				{
					return ID;
				}
				return SrcID;
			}

			/// <summary>
			/// The edge counts as level when its end heights agree within a tolerance of 6.0.
			/// </summary>
			public static bool IsFlatEdge(Vertex v0, Vertex v1)
			{
				return v0._pos.Z.EQ(v1._pos.Z, 6.0);
			}

			/// <summary>
			/// Maps the wire type one to one. The exception is an edge whose edge type is neither
			/// Eave nor Rake: it becomes Eave when level and Rake otherwise. Wire types not listed
			/// give None.
			/// </summary>
			public static LineTypeEnum ConvertLineType(RoofWireLine rwLine, Vertex v0, Vertex v1)
			{
				LineTypeEnum result = LineTypeEnum.None;
				switch (rwLine.LineType)
				{
				case RoofWireLineType.Edge:
					switch (rwLine.EdgeType)
					{
					case RoofWireLineEdgeType.Eave:
						result = LineTypeEnum.Eave;
						break;
					case RoofWireLineEdgeType.Rake:
						result = LineTypeEnum.Rake;
						break;
					default:
						result = (IsFlatEdge(v0, v1) ? LineTypeEnum.Eave : LineTypeEnum.Rake);
						break;
					}
					break;
				case RoofWireLineType.Flash:
					result = LineTypeEnum.Flash;
					break;
				case RoofWireLineType.StepFlash:
					result = LineTypeEnum.StepFlash;
					break;
				case RoofWireLineType.Ridge:
					result = LineTypeEnum.Ridge;
					break;
				case RoofWireLineType.HipRidge:
					result = LineTypeEnum.HipRidge;
					break;
				case RoofWireLineType.TransitionRidge:
					result = LineTypeEnum.TransitionRidge;
					break;
				case RoofWireLineType.Valley:
					result = LineTypeEnum.Valley;
					break;
				case RoofWireLineType.TransitionValley:
					result = LineTypeEnum.TransitionValley;
					break;
				case RoofWireLineType.None:
					result = LineTypeEnum.None;
					break;
				}
				return result;
			}

			/// <summary>
			/// The linear Contains check keeps the list free of repeats.
			/// </summary>
			public void AddFace(uint faceId)
			{
				if (!_faceIds.Contains(faceId))
				{
					_faceIds.Add(faceId);
				}
			}

			public void AddFaces(List<uint> faceIds)
			{
				foreach (uint faceId in faceIds)
				{
					AddFace(faceId);
				}
			}

			/// <summary>
			/// Returns true when vertexId is either end and writes the opposite end into
			/// otherVertexId. On false, otherVertexId is left as it was.
			/// </summary>
			public bool ContainsVertex(uint vertexId, ref uint otherVertexId)
			{
				if (_vertId0 == vertexId)
				{
					otherVertexId = _vertId1;
					return true;
				}
				if (_vertId1 == vertexId)
				{
					otherVertexId = _vertId0;
					return true;
				}
				return false;
			}

			/// <summary>
			/// Valley strip builder for build numbers below 1000; it works in plan (XY) instead of
			/// in the face plane. For each face holding a copy of this line, it takes the XY line
			/// direction and a perpendicular from the cross product with the face normal, then
			/// sizes the strip from half the roll width. Each end is extended by
			/// CalcEndpointOffset_V1, capped by limits scaled to plan length. The quadrilateral
			/// goes to the face, which clips it to its outline.
			/// </summary>
			public void PrecomputeLineInfo_Valleys_V1(RoofUnderlayBuilder roofUnderlayBuilder)
			{
				for (int i = 0; i < _faceIds.Count; i++)
				{
					// A face listed on a builder line may have no copy of it, for example when its
					// outline failed to close. Both lookups can therefore fail, and the face is
					// then skipped.
					Face face = roofUnderlayBuilder.GetFace(_faceIds[i]);
					if (face == null)
					{
						continue;
					}
					// Uses this face's copy because its vertex order follows the face's winding,
					// which fixes which side the perpendicular falls on.
					Line line = face.FindMatchingLine(ID);
					if (line == null)
					{
						continue;
					}
					Vertex vertex = roofUnderlayBuilder.GetVertex(line._vertId0);
					Vertex vertex2 = roofUnderlayBuilder.GetVertex(line._vertId1);
					PointD pointD = PointD.NormalizedVector(vertex._pos, vertex2._pos);
					PointD pointD2 = pointD.NormalizeXY();
					PointD pointD3 = PointD.CrossProduct(pointD2, -face._planeEq.GetNormal());
					pointD3 = pointD3.ProjectXY();
					PointD pointD4 = pointD3.NormalizeXY();
					// Strip width in plan: the XY length of the unnormalized perpendicular times
					// the half roll width.
					double perpVecMagnitude = pointD3.MagnitudeXY * roofUnderlayBuilder._options.MaxRollHalfWidth;
					RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None;
					RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags2 = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None;
					// XY length of the unit line vector, i.e. the plan share of any length
					// measured along the line. Limits are multiplied by it so they compare with
					// plan offsets; a lap of 100 on a line whose unit vector has XY length 0.8
					// caps the offset at 80.
					double val = pointD.MagnitudeXY;
					double maxOffset0 = roofUnderlayBuilder.Options.MaterialOverlap * val;
					double maxOffset1 = roofUnderlayBuilder.Options.MaterialOverlap * val;
					// The higher end is the valley top and gets the larger top limit. With equal
					// heights no flag is set and both caps stay at the course lap.
					if (vertex._pos.Z.GT(vertex2._pos.Z))
					{
						vertexFlags |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop;
						vertexFlags2 |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom;
						maxOffset0 = roofUnderlayBuilder.Options.MaxValleyTopMaterial * val;
					}
					else if (vertex._pos.Z.LT(vertex2._pos.Z))
					{
						vertexFlags |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom;
						vertexFlags2 |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop;
						maxOffset1 = roofUnderlayBuilder.Options.MaxValleyTopMaterial * val;
					}
					// Directions are negated at v0 so the computed offset always points outward
					// past the end being handled.
					PointD constrainVector = -pointD2;
					PointD lineVec3D = -pointD;
					LineTypeEnum adjLineType;
					double adjCosine2D;
					double adjCosine3D;
					long adjLineID;
					double offset0 = line.CalcEndpointOffset_V1(roofUnderlayBuilder, face, vertex, constrainVector, lineVec3D, pointD4, perpVecMagnitude, out adjLineType, out adjCosine2D, out adjCosine3D, out adjLineID);
					// A valley top meeting another valley that points outward along this line
					// drops back to the course-lap cap.
					if ((vertexFlags & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop) != 0 && (adjLineType & (LineTypeEnum.Valley | LineTypeEnum.TransitionValley)) != 0 && adjCosine2D.GT0())
					{
						maxOffset0 = roofUnderlayBuilder._options.MaterialOverlap * val;
					}
					// A valley bottom meeting an eave takes the valley-bottom limit instead.
					if ((vertexFlags & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom) != 0 && (adjLineType & LineTypeEnum.Eave) != 0)
					{
						maxOffset0 = roofUnderlayBuilder._options.MaxValleyBottomMaterial * val;
					}
					offset0 = Math.Min(offset0, maxOffset0);
					PointD constrainVector2 = pointD2;
					PointD lineVec3D2 = pointD;
					LineTypeEnum adjLineType2;
					double adjCosine3D2;
					long adjLineID2;
					// Same calculation at the far end; only the top/bottom caps differ.
					double offset1 = line.CalcEndpointOffset_V1(roofUnderlayBuilder, face, vertex2, constrainVector2, lineVec3D2, pointD4, perpVecMagnitude, out adjLineType2, out _, out adjCosine3D2, out adjLineID2);
					if ((vertexFlags2 & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom) != 0 && (adjLineType2 & LineTypeEnum.Eave) != 0)
					{
						maxOffset1 = roofUnderlayBuilder._options.MaxValleyBottomMaterial * val;
					}
					offset1 = Math.Min(offset1, maxOffset1);
					// Quad corners in order: far edge at v0, line side at v0, line side at v1, far
					// edge at v1.
					PointD overhang = constrainVector * offset0;
					PointD overhang2 = constrainVector2 * offset1;
					PointD v = pointD3 * roofUnderlayBuilder._options.MaxRollHalfWidth;
					PointD v2 = vertex._pos + overhang + v;
					PointD pointD5 = vertex._pos + overhang;
					PointD pointD6 = vertex2._pos + overhang2;
					PointD v3 = vertex2._pos + overhang2 + v;
					Polygon polygon = new Polygon(v2, pointD5, pointD6, v3);
					// Clipping keeps what lies right of each region edge, which is the inside only
					// for clockwise XY order, so the winding is fixed before the region is stored.
					FixWinding(polygon);
					PointD pointD7 = vertex._pos + overhang;
					PointD pointD8 = vertex2._pos + overhang2;
					// Extended ends are the line ends moved by their offsets, then projected onto
					// the face plane.
					PointD v0Extend = face._planeEq.ProjectPointToPlane(pointD7);
					PointD v1Extend = face._planeEq.ProjectPointToPlane(pointD8);
					// AddPrecomputeLine stores a clipped copy of this record, not this instance.
					RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo = new RoofUnderlay.PrecomputedFaceInfo.LineInfo(GetValidID(), LineType, vertex._pos, vertex2._pos, pointD3)
					{
						Overhang = 0.0,
						_v0Extend = v0Extend,
						_v1Extend = v1Extend,
						V0Adjacency = adjLineType,
						V1Adjacency = adjLineType2,
						V0AdjacentCosine3D = adjCosine3D,
						V1AdjacentCosine3D = adjCosine3D2,
						V0Flags = vertexFlags,
						V1Flags = vertexFlags2,
						V0AdjacentLineID = adjLineID,
						V1AdjacentLineID = adjLineID2
					};
					lineInfo._maxClipRegions.Add(polygon);
					face.AddPrecomputeLine(lineInfo);
				}
			}

			/// <summary>
			/// Plan-view twin of CalcEndpointOffset. The cases are the same, but directions are
			/// flattened to XY and the width is perpVecMagnitude, so the result is an XY distance
			/// along lineVec2D.
			/// </summary>
			private double CalcEndpointOffset_V1(RoofUnderlayBuilder roofUnderlayBuilder, Face face, Vertex endPt, PointD lineVec2D, PointD lineVec3D, PointD perpVec2D, double perpVecMagnitude, out LineTypeEnum adjLineType, out double adjCosine2D, out double adjCosine3D, out long adjLineID)
			{
				adjLineID = long.MaxValue;
				adjLineType = LineTypeEnum.None;
				PointD pointD = PointD.Origin;
				PointD pointD2 = PointD.Origin;
				uint adjacentVertexId = uint.MaxValue;
				Line line = face.FindAdjacentLineToVertex(roofUnderlayBuilder, GetValidID(), endPt.ID, ref adjacentVertexId, true, false);
				if (line != null)
				{
					adjLineID = line.GetValidID();
					Vertex vertex = roofUnderlayBuilder.GetVertex(adjacentVertexId);
					// Direction from the shared end toward the far end of the adjacent line, once
					// flattened and once in 3D.
					pointD = PointD.NormalizedVectorXY(endPt._pos, vertex._pos);
					pointD2 = PointD.NormalizedVector(endPt._pos, vertex._pos);
					adjLineType = line.LineType;
				}
				// Orphan copy with no neighbour: the full width is used as the offset and both
				// cosines are 1. With a regular neighbour, a second neighbour at the same end is
				// also found and the direction closer to lineVec2D wins.
				if (IsOrphan)
				{
					if (line == null)
					{
						adjCosine2D = 1.0;
						adjCosine3D = 1.0;
						return perpVecMagnitude;
					}
					if (!line.IsOrphan)
					{
						uint adjVertId = uint.MaxValue;
						Line line2 = face.FindAdjacentLineToVertex(roofUnderlayBuilder, line.ID, endPt.ID, ref adjVertId, false, false);
						if (line2 != null)
						{
							adjLineType |= line2.LineType;
						}
						Vertex vertex2 = roofUnderlayBuilder.GetVertex(adjacentVertexId);
						PointD pointD3 = PointD.NormalizedVector(endPt._pos, vertex2._pos);
						PointD vec = pointD3.NormalizeXY();
						double num = PointD.DotProductXY(lineVec2D, vec);
						Vertex vertex3 = roofUnderlayBuilder.GetVertex(adjVertId);
						PointD pointD4 = PointD.NormalizedVector(endPt._pos, vertex3._pos);
						PointD vec2 = pointD4.NormalizeXY();
						double val = PointD.DotProductXY(lineVec2D, vec2);
						if (num.GE(val))
						{
							pointD = vec;
							pointD2 = pointD3;
						}
						else
						{
							pointD = vec2;
							pointD2 = pointD4;
						}
					}
				}
				// Cosines are taken after any orphan choice. With no neighbour they are zero,
				// which also makes perpDot zero and the offset 0.
				adjCosine2D = PointD.DotProductXY(lineVec2D, pointD);
				adjCosine3D = lineVec3D.DotProduct(pointD2);
				double perpDot = PointD.DotProductXY(perpVec2D, pointD);
				if (perpDot.EQ0(0.01))
				{
					return 0.0;
				}
				if (perpDot.GE0(0.01))
				{
					if (PointD.DotProductXY(lineVec2D, pointD).GT0())
					{
						double distance = perpVecMagnitude;
						PointD point = endPt._pos;
						roofUnderlayBuilder.ProjectPointConstrained(ref point, pointD, perpVec2D, distance);
						PointD vec3 = PointD.VectorXY(endPt._pos, point);
						return PointD.DotProductXY(lineVec2D, vec3);
					}
					return 0.0;
				}
				// Neighbour turning away from the strip: the worked example at CalcEndpointOffset
				// applies here in plan.
				PointD val2 = (lineVec2D - pointD) * 0.5;
				val2 = val2.NormalizeXY();
				double bisectorCos = PointD.DotProductXY(perpVec2D, val2);
				double bisectorSin = Math.Sqrt(1.0 - bisectorCos * bisectorCos);
				double widthOverCos = perpVecMagnitude / bisectorCos;
				return bisectorSin * widthOverCos;
			}

			/// <summary>
			/// Valley strip builder for build numbers 1000 and above. It works in the face plane,
			/// half a roll wide on the perpVec3D side. Each end is pushed out by CalcEndpointOffset
			/// and capped by MaterialOverlap, MaxValleyTopMaterial or MaxValleyBottomMaterial,
			/// depending on which end is higher and what line meets it.
			/// </summary>
			public void PrecomputeLineInfo_Valleys(RoofUnderlayBuilder roofUnderlayBuilder)
			{
				for (int i = 0; i < _faceIds.Count; i++)
				{
					Face face = roofUnderlayBuilder.GetFace(_faceIds[i]);
					if (face == null)
					{
						continue;
					}
					Line line = face.FindMatchingLine(ID);
					if (line == null)
					{
						continue;
					}
					Vertex vertex = roofUnderlayBuilder.GetVertex(line._vertId0);
					Vertex vertex2 = roofUnderlayBuilder.GetVertex(line._vertId1);
					// lineVec3D runs from v0 to v1. perpVec3D is the cross product of the face
					// normal with it, so it is at right angles to both and lies along the face.
					face.CalcLineVectors(vertex._pos, vertex2._pos, out var lineVec3D, out var perpVec3D);
					double perpCoverage = roofUnderlayBuilder._options.MaxRollHalfWidth;
					RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None;
					RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags2 = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None;
					// Caps start at the course lap. Only a valley top meeting a valley or a valley
					// bottom meeting an eave changes them.
					double maxOffset0 = roofUnderlayBuilder.Options.MaterialOverlap;
					double maxOffset1 = roofUnderlayBuilder.Options.MaterialOverlap;
					if (vertex._pos.Z.GT(vertex2._pos.Z))
					{
						vertexFlags |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop;
						vertexFlags2 |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom;
					}
					else if (vertex._pos.Z.LT(vertex2._pos.Z))
					{
						vertexFlags |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom;
						vertexFlags2 |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop;
					}
					PointD constrainVector = -lineVec3D;
					LineTypeEnum adjLineType;
					double adjCosine3D;
					long adjLineID;
					double offset0 = line.CalcEndpointOffset(roofUnderlayBuilder, face, vertex, constrainVector, perpVec3D, perpCoverage, out adjLineType, out adjCosine3D, out adjLineID);
					// At a valley top meeting another valley, a neighbour whose cosine with the
					// outward direction is not above zero allows the larger top limit.
					if ((vertexFlags & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop) != 0 && (adjLineType & (LineTypeEnum.Valley | LineTypeEnum.TransitionValley)) != 0)
					{
						if (adjCosine3D.GT0())
						{
							maxOffset0 = roofUnderlayBuilder.Options.MaterialOverlap;
						}
						else
						{
							maxOffset0 = roofUnderlayBuilder.Options.MaxValleyTopMaterial;
						}
					}
					// A valley bottom meeting an eave takes the bottom limit in place of the
					// course lap.
					if ((vertexFlags & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom) != 0 && (adjLineType & LineTypeEnum.Eave) != 0)
					{
						maxOffset0 = roofUnderlayBuilder.Options.MaxValleyBottomMaterial;
					}
					offset0 = Math.Min(offset0, maxOffset0);
					PointD constrainVector2 = lineVec3D;
					LineTypeEnum adjLineType2;
					double adjCosine3D2;
					long adjLineID2;
					double offset1 = line.CalcEndpointOffset(roofUnderlayBuilder, face, vertex2, constrainVector2, perpVec3D, perpCoverage, out adjLineType2, out adjCosine3D2, out adjLineID2);
					if ((vertexFlags2 & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop) != 0 && (adjLineType2 & (LineTypeEnum.Valley | LineTypeEnum.TransitionValley)) != 0)
					{
						if (adjCosine3D2.GT0())
						{
							// An adjoining valley that leans forward needs only the course lap at
							// the top, as at the first end.
							maxOffset1 = roofUnderlayBuilder.Options.MaterialOverlap;
						}
						else
						{
							maxOffset1 = roofUnderlayBuilder.Options.MaxValleyTopMaterial;
						}
					}
					if ((vertexFlags2 & RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyBottom) != 0 && (adjLineType2 & LineTypeEnum.Eave) != 0)
					{
						maxOffset1 = roofUnderlayBuilder.Options.MaxValleyBottomMaterial;
					}
					offset1 = Math.Min(offset1, maxOffset1);
					// Offsets become vectors along the outward directions; a zero offset leaves
					// the corner on the vertex.
					PointD overhang = constrainVector * offset0;
					PointD overhang2 = constrainVector2 * offset1;
					PointD v = perpVec3D * perpCoverage;
					PointD v2 = vertex._pos + overhang + v;
					PointD pointD = vertex._pos + overhang;
					PointD pointD2 = vertex2._pos + overhang2;
					PointD v3 = vertex2._pos + overhang2 + v;
					Polygon polygon = new Polygon(v2, pointD, pointD2, v3);
					FixWinding(polygon);
					PointD pointD3 = vertex._pos + overhang;
					PointD pointD4 = vertex2._pos + overhang2;
					PointD v0Extend = face._planeEq.ProjectPointToPlane(pointD3);
					PointD v1Extend = face._planeEq.ProjectPointToPlane(pointD4);
					RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo = new RoofUnderlay.PrecomputedFaceInfo.LineInfo(GetValidID(), LineType, vertex._pos, vertex2._pos, perpVec3D)
					{
						Overhang = 0.0,
						_v0Extend = v0Extend,
						_v1Extend = v1Extend,
						V0Adjacency = adjLineType,
						V1Adjacency = adjLineType2,
						V0AdjacentCosine3D = adjCosine3D,
						V1AdjacentCosine3D = adjCosine3D2,
						V0Flags = vertexFlags,
						V1Flags = vertexFlags2,
						V0AdjacentLineID = adjLineID,
						V1AdjacentLineID = adjLineID2
					};
					lineInfo._maxClipRegions.Add(polygon);
					face.AddPrecomputeLine(lineInfo);
				}
			}

			/// <summary>
			/// Rake strips are a full roll wide on the face side of the line. End extensions from
			/// CalcEndpointOffset are capped at the rake-top limit for the higher end and the
			/// rake-bottom limit otherwise. Unlike valleys, the type of the adjoining line never
			/// changes the caps.
			/// </summary>
			public void PrecomputeLineInfo_Rakes(RoofUnderlayBuilder roofUnderlayBuilder)
			{
				for (int i = 0; i < _faceIds.Count; i++)
				{
					Face face = roofUnderlayBuilder.GetFace(_faceIds[i]);
					if (face == null)
					{
						continue;
					}
					Line line = face.FindMatchingLine(ID);
					if (line == null)
					{
						continue;
					}
					Vertex vertex = roofUnderlayBuilder.GetVertex(line._vertId0);
					Vertex vertex2 = roofUnderlayBuilder.GetVertex(line._vertId1);
					face.CalcLineVectors(vertex._pos, vertex2._pos, out var lineVec3D, out var perpVec3D);
					double perpCoverage = roofUnderlayBuilder._options.MaxRollWidth;
					RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None;
					RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags2 = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None;
					// Both ends start with the bottom limit, so with level ends neither end is
					// treated as top.
					double maxOffset0 = roofUnderlayBuilder.Options.MaxRakeBottomMaterial;
					double maxOffset1 = roofUnderlayBuilder.Options.MaxRakeBottomMaterial;
					if (vertex._pos.Z.GT(vertex2._pos.Z))
					{
						vertexFlags |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.RakeTop;
						vertexFlags2 |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.RakeBottom;
						maxOffset0 = roofUnderlayBuilder.Options.MaxRakeTopMaterial;
					}
					else if (vertex._pos.Z.LT(vertex2._pos.Z))
					{
						vertexFlags |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.RakeBottom;
						vertexFlags2 |= RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.RakeTop;
						maxOffset1 = roofUnderlayBuilder.Options.MaxRakeTopMaterial;
					}
					PointD constrainVector = -lineVec3D;
					LineTypeEnum adjLineType;
					double adjCosine3D;
					long adjLineID;
					double offset0 = line.CalcEndpointOffset(roofUnderlayBuilder, face, vertex, constrainVector, perpVec3D, perpCoverage, out adjLineType, out adjCosine3D, out adjLineID);
					offset0 = Math.Min(offset0, maxOffset0);
					PointD constrainVector2 = lineVec3D;
					LineTypeEnum adjLineType2;
					double adjCosine3D2;
					long adjLineID2;
					double offset1 = line.CalcEndpointOffset(roofUnderlayBuilder, face, vertex2, constrainVector2, perpVec3D, perpCoverage, out adjLineType2, out adjCosine3D2, out adjLineID2);
					offset1 = Math.Min(offset1, maxOffset1);
					PointD overhang = constrainVector * offset0;
					PointD overhang2 = constrainVector2 * offset1;
					PointD v = perpVec3D * perpCoverage;
					PointD v2 = vertex._pos + overhang + v;
					PointD pointD = vertex._pos + overhang;
					PointD pointD2 = vertex2._pos + overhang2;
					PointD v3 = vertex2._pos + overhang2 + v;
					Polygon polygon = new Polygon(v2, pointD, pointD2, v3);
					FixWinding(polygon);
					PointD pointD3 = vertex._pos + overhang;
					PointD pointD4 = vertex2._pos + overhang2;
					PointD v0Extend = face._planeEq.ProjectPointToPlane(pointD3);
					PointD v1Extend = face._planeEq.ProjectPointToPlane(pointD4);
					RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo = new RoofUnderlay.PrecomputedFaceInfo.LineInfo(GetValidID(), LineType, vertex._pos, vertex2._pos, perpVec3D)
					{
						Overhang = 0.0,
						_v0Extend = v0Extend,
						_v1Extend = v1Extend,
						V0Adjacency = adjLineType,
						V1Adjacency = adjLineType2,
						V0AdjacentCosine3D = adjCosine3D,
						V1AdjacentCosine3D = adjCosine3D2,
						V0Flags = vertexFlags,
						V1Flags = vertexFlags2,
						V0AdjacentLineID = adjLineID,
						V1AdjacentLineID = adjLineID2
					};
					lineInfo._maxClipRegions.Add(polygon);
					face.AddPrecomputeLine(lineInfo);
				}
			}

			/// <summary>
			/// Flashing strips cover a full roll width on the face side of the line plus
			/// MaxFlashVerticalMaterial on the other side. Ends extend up to MaxFlashEndMaterial
			/// scaled by the plan share of the line direction. Ends carry no top/bottom flags.
			/// </summary>
			public void PrecomputeLineInfo_Flashing(RoofUnderlayBuilder roofUnderlayBuilder)
			{
				for (int i = 0; i < _faceIds.Count; i++)
				{
					Face face = roofUnderlayBuilder.GetFace(_faceIds[i]);
					if (face == null)
					{
						continue;
					}
					Line line = face.FindMatchingLine(ID);
					if (line == null)
					{
						continue;
					}
					Vertex vertex = roofUnderlayBuilder.GetVertex(line._vertId0);
					Vertex vertex2 = roofUnderlayBuilder.GetVertex(line._vertId1);
					face.CalcLineVectors(vertex._pos, vertex2._pos, out var lineVec3D, out var perpVec3D);
					double perpCoverage = roofUnderlayBuilder._options.MaxRollWidth;
					// The end limit is multiplied by the XY length of the unit line vector; 0.8
					// turns a limit of 1000 into 800.
					double val = lineVec3D.MagnitudeXY;
					double maxOffset0 = roofUnderlayBuilder.Options.MaxFlashEndMaterial * val;
					double maxOffset1 = roofUnderlayBuilder.Options.MaxFlashEndMaterial * val;
					PointD constrainVector = -lineVec3D;
					LineTypeEnum adjLineType;
					double adjCosine3D;
					long adjLineID;
					double offset0 = line.CalcEndpointOffset(roofUnderlayBuilder, face, vertex, constrainVector, perpVec3D, perpCoverage, out adjLineType, out adjCosine3D, out adjLineID);
					offset0 = Math.Min(offset0, maxOffset0);
					PointD constrainVector2 = lineVec3D;
					LineTypeEnum adjLineType2;
					double adjCosine3D2;
					long adjLineID2;
					double offset1 = line.CalcEndpointOffset(roofUnderlayBuilder, face, vertex2, constrainVector2, perpVec3D, perpCoverage, out adjLineType2, out adjCosine3D2, out adjLineID2);
					offset1 = Math.Min(offset1, maxOffset1);
					// Pointing against perpVec3D, this edge of the quad lies across the line from
					// the covered side, so the strip straddles the flashing line.
					PointD pointD = -perpVec3D * roofUnderlayBuilder._options.MaxFlashVerticalMaterial;
					PointD overhang = constrainVector * offset0;
					PointD overhang2 = constrainVector2 * offset1;
					PointD v = perpVec3D * perpCoverage;
					PointD v2 = vertex._pos + overhang + v;
					PointD pointD2 = vertex._pos + overhang + pointD;
					PointD pointD3 = vertex2._pos + overhang2 + pointD;
					PointD v3 = vertex2._pos + overhang2 + v;
					Polygon polygon = new Polygon(v2, pointD2, pointD3, v3);
					FixWinding(polygon);
					PointD pointD4 = vertex._pos + overhang;
					PointD pointD5 = vertex2._pos + overhang2;
					// Flashing uses ProjectZToPlane for its extended ends, where the valley and
					// rake builders use ProjectPointToPlane.
					PointD v0Extend = pointD4.ProjectZToPlane(ref face._planeEq);
					PointD v1Extend = pointD5.ProjectZToPlane(ref face._planeEq);
					RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo = new RoofUnderlay.PrecomputedFaceInfo.LineInfo(GetValidID(), LineType, vertex._pos, vertex2._pos, perpVec3D)
					{
						Overhang = 0.0,
						_v0Extend = v0Extend,
						_v1Extend = v1Extend,
						V0Adjacency = adjLineType,
						V1Adjacency = adjLineType2,
						V0AdjacentCosine3D = adjCosine3D,
						V1AdjacentCosine3D = adjCosine3D2,
						V0Flags = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None,
						V1Flags = RoofUnderlay.PrecomputedFaceInfo.LineInfo.VertexFlags.None,
						V0AdjacentLineID = adjLineID,
						V1AdjacentLineID = adjLineID2
					};
					lineInfo._maxClipRegions.Add(polygon);
					face.AddPrecomputeLine(lineInfo);
				}
			}

			/// <summary>
			/// Returns how far a strip perpCoverage wide on the perpVec3D side must run past endPt,
			/// along lineVec3D (outward at that end), to meet the adjacent boundary line. It also
			/// reports that line's type and ID and its cosine with lineVec3D. With no adjacent line
			/// the direction stays at the origin, so the cosine is 0 and the offset is 0.
			/// </summary>
			private double CalcEndpointOffset(RoofUnderlayBuilder roofUnderlayBuilder, Face face, Vertex endPt, PointD lineVec3D, PointD perpVec3D, double perpCoverage, out LineTypeEnum adjLineType, out double adjCosine3D, out long adjLineID)
			{
				adjLineID = long.MaxValue;
				adjLineType = LineTypeEnum.None;
				PointD pointD = PointD.Origin;
				uint adjVertId = uint.MaxValue;
				// Hole lines search hole copies and other lines search orphan copies; both then
				// fall back to the face's builder line IDs.
				Line line = face.FindAdjacentLineToVertex(roofUnderlayBuilder, GetValidID(), endPt.ID, ref adjVertId, !IsHole, IsHole);
				if (line != null)
				{
					adjLineID = line.GetValidID();
					Vertex vertex = roofUnderlayBuilder.GetVertex(adjVertId);
					pointD = PointD.NormalizedVector(endPt._pos, vertex._pos);
					adjLineType = line.LineType;
				}
				// Orphan rules: with no neighbour at all, the full width is returned with cosine
				// 1. With a regular neighbour, a second line at the same end is found, its type is
				// ORed in, and whichever direction has the larger dot with lineVec3D is used.
				if (IsOrphan)
				{
					if (line == null)
					{
						adjCosine3D = 1.0;
						return perpCoverage;
					}
					if (!line.IsOrphan)
					{
						uint adjVertId2 = uint.MaxValue;
						Line line2 = face.FindAdjacentLineToVertex(roofUnderlayBuilder, line.ID, endPt.ID, ref adjVertId2, false, false);
						if (line2 != null)
						{
							adjLineType |= line2.LineType;
						}
						Vertex vertex2 = roofUnderlayBuilder.GetVertex(adjVertId);
						PointD pointD2 = PointD.NormalizedVector(endPt._pos, vertex2._pos);
						double num = lineVec3D.DotProduct(pointD2);
						Vertex vertex3 = roofUnderlayBuilder.GetVertex(adjVertId2);
						PointD pointD3 = PointD.NormalizedVector(endPt._pos, vertex3._pos);
						double val = lineVec3D.DotProduct(pointD3);
						if (num.GE(val))
						{
							pointD = pointD2;
						}
						else
						{
							pointD = pointD3;
						}
					}
				}
				// The cosine is reported even when the offset below is zero.
				adjCosine3D = lineVec3D.DotProduct(pointD);
				double perpDot = perpVec3D.DotProduct(pointD);
				// A neighbour nearly at right angles to perpVec3D (dot within 0.01 of zero) gives
				// no extension.
				if (perpDot.EQ0(0.01))
				{
					return 0.0;
				}
				// The neighbour leans toward the covered side. If it also points outward, the end
				// slides along it until the strip's far edge is reached, and the outward part of
				// that slide is returned. With lineVec (1,0,0), perp (0,1,0), neighbour
				// (0.6,0.8,0) and width 100, the slide is (75,100,0), giving 75. A neighbour
				// pointing back gives 0.
				if (perpDot.GE0(0.01))
				{
					if (lineVec3D.DotProduct(pointD).GT0())
					{
						PointD point = endPt._pos;
						roofUnderlayBuilder.ProjectPointConstrained(ref point, pointD, perpVec3D, perpCoverage);
						PointD v = PointD.Vector(endPt._pos, point);
						return lineVec3D.DotProduct(v);
					}
					return 0.0;
				}
				// The neighbour leans away from the strip: the offset comes from the bisector of
				// the outward direction and the reversed neighbour. With lineVec (1,0,0), perp
				// (0,1,0), neighbour (0,-1,0) and width 100, the bisector is (0.707,0.707,0); the
				// cosine and sine are both 0.707, giving 0.707 × 100 / 0.707 = 100, a square
				// corner.
				PointD obj = (lineVec3D - pointD) * 0.5;
				obj = obj.Normalize();
				double bisectorCos = perpVec3D.DotProduct(obj);
				double bisectorSin = Math.Sqrt(1.0 - bisectorCos * bisectorCos);
				return bisectorSin * (perpCoverage / bisectorCos);
			}
		}

		/// <summary>
		/// Follows the same lookup-or-create steps as the builder's AddLine(RoofWireLine,
		/// RoofWireFace), using the builder's public methods.
		/// </summary>
		protected class LineNetwork
		{
			public LineNetwork()
			{
			}

			/// <summary>
			/// Returns the existing line for a wire line seen before. Returns null when the face's
			/// parent is not a RoofWireFrame or an endpoint cannot be read.
			/// </summary>
			public Line AddLine(RoofUnderlayBuilder roofUnderlayBuilder, RoofWireLine rwLine, RoofWireFace rwFace)
			{
				Line line = roofUnderlayBuilder.FindLineBySrcId((long)rwLine.ID);
				if (line != null)
				{
					return line;
				}
				if (rwFace.Parent is RoofWireFrame roofWireFrame)
				{
					List<SktID> pointIds = new List<SktID>(2) { rwLine.Pt0Id, rwLine.Pt1Id };
					List<Vertex> vertices = new List<Vertex>(2);
					for (int i = 0; i < 2; i++)
					{
						SktID pointId = pointIds[i];
						if (!roofWireFrame.GetPoint(pointId, rwFace, out var pt))
						{
							return null;
						}
						Vertex vertex = roofUnderlayBuilder.FindVertexBySrcId((long)pointId, pt);
						if (vertex == null)
						{
							vertex = roofUnderlayBuilder.AddVertex((long)pointId, pt);
						}
						vertices.Add(vertex);
					}
					line = roofUnderlayBuilder.AddLine(rwLine, vertices[0], vertices[1]);
				}
				return line;
			}
		}

		/// <summary>
		/// One roof face holding its own line copies. _orderedLines walks the outline head to tail,
		/// clockwise in XY. _holeLines walks the hole loop reached from the first hole line, in the
		/// opposite winding. _orphanLines holds lines added by FixupData. _lineIds keeps builder
		/// IDs of outline and hole lines for neighbour searches, and _faceInfo gathers the clipped
		/// regions.
		/// </summary>
		public class Face
		{
			[Flags]
			public enum CategoryEnum : uint
			{
				None = 0u,
				Eave = 1u,
				Rake = 2u,
				ExteriorWall = 4u
			}

			/// <summary>
			/// Always stored with a C coefficient that is not positive; see the constructor.
			/// </summary>
			public PlaneEq _planeEq;

			public List<uint> _lineIds;

			public List<Line> _orderedLines;

			public List<Line> _holeLines;

			public List<Line> _orphanLines;

			/// <summary>
			/// Filled by CategorizeFaces and null before it, so eave processing must come after
			/// PrecomputeData.
			/// </summary>
			public List<Line> _lineEaves;

			public List<Line> _lineRakes;

			public List<Line> _lineExteriorWalls;

			/// <summary>
			/// Created by PrecomputeEaveFaceInfo, so AddRegionVertex only works once that method
			/// has started.
			/// </summary>
			public List<Vertex> _regionVertices;

			public Polygon _origPolygon;

			/// <summary>
			/// Set by PrecomputeSlopes. _slope2D is the plane's XY vector, and _slope is the
			/// normalized 3D direction reached by stepping along it on the plane.
			/// </summary>
			public PointD _slope;

			public PointD _slope2D;

			public RoofUnderlay.PrecomputedFaceInfo _faceInfo;

			public uint ID
			{
				get;
			}

			public SktID SrcID
			{
				get;
			}

			public CategoryEnum Category
			{
				get;
				set;
			}

			/// <summary>
			/// Counts copies of all three kinds, treating a null list as zero.
			/// </summary>
			public int TotalLines => (_orderedLines?.Count ?? 0) + (_holeLines?.Count ?? 0) + (_orphanLines?.Count ?? 0);

			/// <summary>
			/// Builds the face's line copies and outline polygon from builder lines, which must
			/// already hold their vertices. The face ID is also added to each builder line walked.
			/// </summary>
			public Face(RoofUnderlayBuilder roofUnderlayBuilder, uint faceId, SktID srcId, PlaneEq planeEq, List<uint> lineIds, List<Line> origHoleLines)
			{
				ID = faceId;
				SrcID = srcId;
				// Negating all four coefficients describes the same plane, so a plane whose C is
				// not negative is flipped; (0, 0, 1, -5) becomes (0, 0, -1, 5).
				_planeEq = (planeEq.C.LT0() ? planeEq : new PlaneEq(0.0 - planeEq.A, 0.0 - planeEq.B, 0.0 - planeEq.C, 0.0 - planeEq.D));
				_orderedLines = new List<Line>(lineIds.Count);
				_holeLines = new List<Line>((origHoleLines != null) ? Math.Max(4, origHoleLines.Count) : 4);
				_orphanLines = new List<Line>(2);
				_lineIds = lineIds;
				// Hole walk: each step records the start point, copies the line, then finds the
				// next hole line touching the current end, until the walk returns to the first
				// vertex.
				if (origHoleLines != null && origHoleLines.Count > 0)
				{
					Polygon poly = new Polygon(origHoleLines.Count);
					Line line = origHoleLines[0];
					uint vertId = line._vertId0;
					uint srcVert0Id = vertId;
					uint srcVert1Id = line._vertId1;
					do
					{
						line.AddFace(faceId);
						Line orphan = new Line(uint.MaxValue, line.ID, srcVert0Id, srcVert1Id, line.LineType, line.Overhang);
						orphan.AddFaces(line._faceIds);
						AddHoleLine(orphan);
						Vertex vertex = roofUnderlayBuilder.GetVertex(srcVert0Id);
						poly.AddPoint(vertex._pos);
						srcVert0Id = srcVert1Id;
						// The end just reached becomes the new start, and the search writes the
						// next line's far end into srcVert1Id.
						line = FindAdjacentLineToVertex(origHoleLines, line.SrcID, srcVert0Id, ref srcVert1Id);
					}
					while (line != null && srcVert0Id != vertId);
					// A walk that dead-ends gives no closed loop, so all hole copies are dropped.
					if (line == null)
					{
						_holeLines.Clear();
					}
					else
					{
						// Holes are given the winding opposite to the outline.
						FixPolygonAndLineWinding(poly, _holeLines, wantNormalWinding: false);
					}
				}
				// Outline walk from the first listed line, following neighbours through _lineIds
				// until it returns to the start vertex.
				_origPolygon = new Polygon();
				Line line2 = roofUnderlayBuilder.GetLine(lineIds[0]);
				uint vertId2 = line2._vertId0;
				uint srcVert0Id2 = vertId2;
				uint srcVert1Id2 = line2._vertId1;
				do
				{
					line2.AddFace(faceId);
					Line line3 = new Line(uint.MaxValue, line2.ID, srcVert0Id2, srcVert1Id2, line2.LineType, line2.Overhang);
					line3.AddFace(faceId);
					_orderedLines.Add(line3);
					Vertex vertex2 = roofUnderlayBuilder.GetVertex(srcVert0Id2);
					_origPolygon.AddPoint(vertex2._pos);
					srcVert0Id2 = srcVert1Id2;
					// The search skips the current line by ID and looks for a line touching the
					// end just reached, writing that line's far end into srcVert1Id2.
					line2 = FindAdjacentLineToVertex(roofUnderlayBuilder, line2.ID, srcVert1Id2, ref srcVert1Id2, false, false);
				}
				while (line2 != null && srcVert0Id2 != vertId2);
				// An outline that does not close leaves the face with no lines and no polygon, and
				// returns before _faceInfo is created.
				if (line2 == null)
				{
					_origPolygon.Clear();
					_orderedLines.Clear();
					return;
				}
				// The outline is made clockwise in XY, matching the clipping code, and then its
				// heights are moved onto the plane.
				FixPolygonAndLineWinding(_origPolygon, _orderedLines, wantNormalWinding: true);
				_origPolygon.ProjectZToPlane(_planeEq);
				_faceInfo = new RoofUnderlay.PrecomputedFaceInfo(this);
			}

			/// <summary>
			/// Matches by reference, so curLine must be one of this face's outline copies. The
			/// index wraps, so the last line is followed by the first; an unknown line gives null.
			/// </summary>
			public Line NextLineInWindingOrder(Line curLine)
			{
				bool flag = false;
				int i;
				for (i = 0; i < _orderedLines.Count; i++)
				{
					if (_orderedLines[i] == curLine)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					return null;
				}
				int index = (i + 1) % _orderedLines.Count;
				return _orderedLines[index];
			}

			/// <summary>
			/// Skips lines whose SrcID equals srcLineId and returns the first other line touching
			/// sharedVertexId, writing its far end into adjacentVertexId.
			/// </summary>
			public Line FindAdjacentLineToVertex(List<Line> lineList, long srcLineId, uint sharedVertexId, ref uint adjacentVertexId)
			{
				foreach (Line line in lineList)
				{
					if (line.SrcID != srcLineId && line.ContainsVertex(sharedVertexId, ref adjacentVertexId))
					{
						return line;
					}
				}
				return null;
			}

			/// <summary>
			/// Checks orphan and hole copies first when asked, then the builder lines in _lineIds.
			/// Copies are compared by SrcID and builder lines by ID, and both hold the builder ID
			/// callers pass from GetValidID, so the line itself is skipped in every list.
			/// </summary>
			public Line FindAdjacentLineToVertex(RoofUnderlayBuilder roofUnderlayBuilder, long srcLineId, uint sharedVertexId, ref uint adjacentVertexId, bool searchOrphans, bool searchHoles)
			{
				if (searchOrphans)
				{
					Line line = FindAdjacentLineToVertex(_orphanLines, srcLineId, sharedVertexId, ref adjacentVertexId);
					if (line != null)
					{
						return line;
					}
				}
				if (searchHoles)
				{
					Line line2 = FindAdjacentLineToVertex(_holeLines, srcLineId, sharedVertexId, ref adjacentVertexId);
					if (line2 != null)
					{
						return line2;
					}
				}
				foreach (uint lineId in _lineIds)
				{
					if (lineId != srcLineId)
					{
						Line line3 = roofUnderlayBuilder.GetLine(lineId);
						if (line3.ContainsVertex(sharedVertexId, ref adjacentVertexId))
						{
							return line3;
						}
					}
				}
				return null;
			}

			/// <summary>
			/// When reversal is needed, point order and line order are both reversed and each
			/// line's ends swapped, so lines still run head to tail in the new direction.
			/// </summary>
			public void FixPolygonAndLineWinding(Polygon poly, List<Line> lines, bool wantNormalWinding)
			{
				if (RoofUnderlayBuilder.IsWindingCorrect(poly) != wantNormalWinding)
				{
					lines.Reverse();
					foreach (Line line in lines)
					{
						uint vertId = line._vertId0;
						line._vertId0 = line._vertId1;
						line._vertId1 = vertId;
					}
					poly.Reverse();
				}
			}

			/// <summary>
			/// Takes a builder line ID (which copies hold in SrcID) and returns this face's copy,
			/// checking outline, hole and orphan copies in that order.
			/// </summary>
			public Line FindMatchingLine(long srcLineId)
			{
				foreach (Line orderedLine in _orderedLines)
				{
					if (orderedLine.SrcID == srcLineId)
					{
						return orderedLine;
					}
				}
				foreach (Line holeLine in _holeLines)
				{
					if (holeLine.SrcID == srcLineId)
					{
						return holeLine;
					}
				}
				foreach (Line orphanLine in _orphanLines)
				{
					if (orphanLine.SrcID == srcLineId)
					{
						return orphanLine;
					}
				}
				return null;
			}

			/// <summary>
			/// The ID is the position in _regionVertices. srcId is the builder vertex ID, or
			/// uint.MaxValue for computed points.
			/// </summary>
			public Vertex AddRegionVertex(uint srcId, PointD pos)
			{
				Vertex vertex = new Vertex((uint)_regionVertices.Count, srcId, pos);
				_regionVertices.Add(vertex);
				return vertex;
			}

			/// <summary>
			/// The flag makes CalcEndpointOffset apply its orphan rules to this copy.
			/// </summary>
			public void AddOrphanLine(Line orphan)
			{
				orphan.IsOrphan = true;
				_orphanLines.Add(orphan);
			}

			public void AddHoleLine(Line hole)
			{
				hole.IsHole = true;
				_holeLines.Add(hole);
			}

			public void CalcLineVectors(PointD pt0, PointD pt1, out PointD lineVec3D, out PointD perpVec3D)
			{
				lineVec3D = PointD.NormalizedVector(pt0, pt1);
				perpVec3D = PointD.CrossProduct(_planeEq.GetNormal(), lineVec3D);
			}

			/// <summary>
			/// For each eave copy, builds two regions. One is a minimum-coverage region reaching
			/// MaxEaveInteriorCoverage into the face; the other is a larger underlay region
			/// reaching MaxWasteLen beyond it. Both start at the eave line and are shaped at each
			/// end by ProjectEaveWallAndMaxUnderlayPoints. Returns null for faces without eaves;
			/// the caller passes the list to AddPrecomputeLines, which clips it.
			/// </summary>
			public List<RoofUnderlay.PrecomputedFaceInfo.LineInfo> PrecomputeEaveFaceInfo(RoofUnderlayBuilder roofUnderlayBuilder)
			{
				if (_lineEaves.Count <= 0)
				{
					return null;
				}
				List<RoofUnderlay.PrecomputedFaceInfo.LineInfo> list = new List<RoofUnderlay.PrecomputedFaceInfo.LineInfo>(_lineEaves.Count);
				// Rebuilt on every call, so region vertex IDs restart at zero.
				_regionVertices = new List<Vertex>();
				foreach (Line lineEave in _lineEaves)
				{
					Vertex vertex = roofUnderlayBuilder.GetVertex(lineEave._vertId0);
					Vertex vertex2 = roofUnderlayBuilder.GetVertex(lineEave._vertId1);
					Vertex vertex3 = AddRegionVertex(vertex.ID, vertex._pos);
					Vertex vertex4 = AddRegionVertex(vertex2.ID, vertex2._pos);
					CalcLineVectors(vertex._pos, vertex2._pos, out var lineVec3D, out var perpVec3D);
					PointD lineVec4D = lineVec3D.NormalizeXY();
					// Each end's computed wall point is written into the region vertex just added
					// for that end.
					ProjectEaveWallAndMaxUnderlayPoints(roofUnderlayBuilder, lineEave, lineVec4D, lineVec3D, vertex, out vertex3._pos, out var minCoveragePts, out var underlayPts, out var adjLineType, out var adjLineCosine2D, out var adjLineCosine3D, out var adjLineID);
					ProjectEaveWallAndMaxUnderlayPoints(roofUnderlayBuilder, lineEave, lineVec4D, lineVec3D, vertex2, out vertex4._pos, out var minCoveragePts2, out var underlayPts2, out var adjLineType2, out var adjLineCosine2D2, out var adjLineCosine3D2, out var adjLineID2);
					Polygon polygon = new Polygon();
					Vertex vertex5 = AddRegionVertex(vertex.ID, vertex._pos);
					Vertex vertex6 = AddRegionVertex(vertex2.ID, vertex2._pos);
					PointD pointD = vertex5._pos.ProjectZToPlane(ref _planeEq);
					PointD pointD2 = vertex6._pos.ProjectZToPlane(ref _planeEq);
					// Ring order: the two eave ends, then v1's points outward, then v0's points in
					// reverse. FixSelfIntersecting depends on this layout.
					polygon.AddPoint(pointD);
					polygon.AddPoint(pointD2);
					for (int i = 0; i < minCoveragePts2.Count; i++)
					{
						PointD ptD = minCoveragePts2[i];
						Vertex vertex7 = AddRegionVertex(uint.MaxValue, ptD);
						polygon.AddPoint(vertex7._pos);
					}
					for (int num = minCoveragePts.Count - 1; num >= 0; num--)
					{
						PointD ptD2 = minCoveragePts[num];
						Vertex vertex8 = AddRegionVertex(uint.MaxValue, ptD2);
						polygon.AddPoint(vertex8._pos);
					}
					// The counts tell FixSelfIntersecting whether each end supplied one or two
					// points.
					polygon = RoofUnderlayBuilder.FixSelfIntersecting(polygon, minCoveragePts.Count, minCoveragePts2.Count);
					RoofUnderlayBuilder.FixWinding(polygon);
					polygon.ProjectZToPlane(_planeEq);
					Polygon polygon2 = new Polygon();
					polygon2.AddPoint(pointD);
					polygon2.AddPoint(pointD2);
					for (int j = 0; j < underlayPts2.Count; j++)
					{
						PointD ptD3 = underlayPts2[j];
						Vertex vertex9 = AddRegionVertex(uint.MaxValue, ptD3);
						polygon2.AddPoint(vertex9._pos);
					}
					for (int reverseIndex = underlayPts.Count - 1; reverseIndex >= 0; reverseIndex--)
					{
						PointD ptD4 = underlayPts[reverseIndex];
						Vertex vertex10 = AddRegionVertex(uint.MaxValue, ptD4);
						polygon2.AddPoint(vertex10._pos);
					}
					polygon2 = RoofUnderlayBuilder.FixSelfIntersecting(polygon2, underlayPts.Count, underlayPts2.Count);
					RoofUnderlayBuilder.FixWinding(polygon2);
					polygon2.ProjectZToPlane(_planeEq);
					// RoofUnderlay.ComputeSpan2D gives two distances along lineVec4D from pointD.
					// The extended eave ends are placed at those distances along the eave and
					// moved onto the plane.
					RoofUnderlay.ComputeSpan2D(polygon2, pointD, lineVec4D, out var firstComp, out var lastComp);
					PointD val = pointD + lineVec4D * firstComp;
					PointD val2 = pointD + lineVec4D * lastComp;
					val = val.ProjectZToPlane(ref _planeEq);
					val2 = val2.ProjectZToPlane(ref _planeEq);
					RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo = new RoofUnderlay.PrecomputedFaceInfo.LineInfo(lineEave.GetValidID(), lineEave.LineType, pointD, pointD2, perpVec3D)
					{
						Overhang = lineEave.Overhang,
						_v0Extend = val,
						_v1Extend = val2,
						V0Adjacency = adjLineType,
						V1Adjacency = adjLineType2,
						V0AdjacentCosine3D = adjLineCosine3D,
						V1AdjacentCosine3D = adjLineCosine3D2,
						V0AdjacentLineID = adjLineID,
						V1AdjacentLineID = adjLineID2
					};
					lineInfo._maxClipRegions.Add(polygon2);
					lineInfo._minCoverageRegions.Add(polygon);
					list.Add(lineInfo);
				}
				return list;
			}

			/// <summary>
			/// Works out, for one end of an eave, the wall point and the corner points bounding the
			/// minimum-coverage and underlay regions. It also reports the adjacent line's type, ID
			/// and cosines with the eave. Corners that would reach past the adjacent line are cut
			/// back where that line stops.
			/// </summary>
			public void ProjectEaveWallAndMaxUnderlayPoints(RoofUnderlayBuilder roofUnderlayBuilder, Line eaveLine2D, PointD eaveLineVec2D, PointD eaveLineVec3D, Vertex startVert, out PointD wallPt, out PointDs minCoveragePts, out PointDs underlayPts, out Line.LineTypeEnum adjLineType, out double adjLineCosine2D, out double adjLineCosine3D, out long adjLineID)
			{
				PointD perpenticularVec = eaveLineVec2D.RotateXYMinus90();
				wallPt = startVert._pos;
				minCoveragePts = new PointDs(2);
				underlayPts = new PointDs(2);
				// vec points outward along the eave, past startVert.
				PointD vec = ((startVert.ID == eaveLine2D._vertId0) ? (-eaveLineVec2D) : eaveLineVec2D);
				roofUnderlayBuilder.FindEaveProjectVector(this, eaveLine2D, perpenticularVec, startVert, out var projectionVec, out var adjacentLineLen, out adjLineType, out var adjLineVec2D, out var adjLineVec3D, out adjLineID);
				// The wall point slides along projectionVec until it is Overhang away from the
				// eave, measured across it.
				roofUnderlayBuilder.ProjectPointConstrained(ref wallPt, projectionVec, perpenticularVec, eaveLine2D.Overhang);
				adjLineCosine2D = PointD.DotProductXY(eaveLineVec2D, adjLineVec2D);
				adjLineCosine3D = eaveLineVec3D.DotProduct(adjLineVec3D);
				// A level face gives no slope direction, so the eave perpendicular is used in its
				// place.
				PointD ptD = (_planeEq.A.EQ0() && _planeEq.B.EQ0()) ? perpenticularVec : _slope2D;
				PointD ptD2 = wallPt;
				double maxEaveInteriorCoverage = roofUnderlayBuilder.Options.MaxEaveInteriorCoverage;
				// Minimum-coverage corner: the wall point slid along projectionVec until it has
				// gone MaxEaveInteriorCoverage along ptD.
				roofUnderlayBuilder.ProjectPointConstrained(ref ptD2, projectionVec, ptD, maxEaveInteriorCoverage);
				PointD ptD3 = PointD.VectorXY(startVert._pos, ptD2);
				PointD ptD4 = ptD2;
				// Underlay corner: slides on from there by MaxWasteLen measured across the eave.
				roofUnderlayBuilder.ProjectPointConstrained(ref ptD4, projectionVec, perpenticularVec, roofUnderlayBuilder._options.MaxWasteLen);
				// How far the adjacent line reaches outward along the eave, never negative. With
				// projectionVec·vec of 0.6 and an adjacent length of 500, len is 300.
				double len = System.Math.Max(0.0, PointD.DotProductXY(projectionVec * adjacentLineLen, vec));
				PointD ptD5 = PointD.VectorXY(startVert._pos, ptD4);
				double val = PointD.DotProductXY(ptD5, vec);
				// Corners within that reach are kept as single points.
				if (val.LE(len))
				{
					underlayPts.Add(ptD4);
					minCoveragePts.Add(ptD2);
					return;
				}
				// Otherwise the ray from startVert to the corner is cut where it reaches len. With
				// len 300 and the corner 450 outward, num is 2/3 and ptD6 lies two thirds of the
				// way along.
				double num = len / val;
				PointD ptD6 = startVert._pos + ptD5 * num;
				// val2 is at right angles to ptD. Removing a corner's val2 component measured from
				// ptD6 pulls it onto the line through ptD6 along ptD, so the region's side turns
				// at ptD6.
				PointD val2 = ptD.RotateXYMinus90();
				double val3 = PointD.DotProductXY(PointD.VectorXY(ptD6, ptD4), val2);
				ptD4 -= val2 * val3;
				underlayPts.Add(ptD6);
				underlayPts.Add(ptD4);
				if (PointD.DotProductXY(ptD3, vec).LE(len))
				{
					minCoveragePts.Add(ptD2);
				}
				else
				{
					double val4 = PointD.DotProductXY(PointD.VectorXY(ptD6, ptD2), val2);
					ptD2 -= val2 * val4;
					minCoveragePts.Add(ptD6);
					minCoveragePts.Add(ptD2);
				}
				// The wall point is pulled back the same way when it lies beyond the adjacent
				// line's reach.
				if (PointD.DotProductXY(PointD.VectorXY(startVert._pos, wallPt), vec).GT(len))
				{
					double val5 = PointD.DotProductXY(PointD.VectorXY(ptD6, wallPt), val2);
					wallPt -= val2 * val5;
				}
			}

			/// <summary>
			/// Adds each other face sharing the line, skipping this face and faces already listed.
			/// </summary>
			public void AddNeighborFaceToAffectedList(Line line, List<uint> affectedFaces)
			{
				foreach (uint faceId in line._faceIds)
				{
					if (faceId != ID && !affectedFaces.Contains(faceId))
					{
						affectedFaces.Add(faceId);
					}
				}
			}

			public void AddPrecomputeLines(List<RoofUnderlay.PrecomputedFaceInfo.LineInfo> lineInfoList)
			{
				foreach (RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo in lineInfoList)
				{
					AddPrecomputeLine(lineInfo);
				}
			}

			/// <summary>
			/// Stores a copy of lineInfo whose regions are replaced by their pieces clipped to this
			/// face. A region that clips to nothing adds nothing, and _faceInfo is created on first
			/// use.
			/// </summary>
			public void AddPrecomputeLine(RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo)
			{
				if (_faceInfo == null)
				{
					_faceInfo = new RoofUnderlay.PrecomputedFaceInfo(this);
				}
				RoofUnderlay.PrecomputedFaceInfo.LineInfo lineInfo2 = new RoofUnderlay.PrecomputedFaceInfo.LineInfo(lineInfo.LineID, lineInfo.LineType, lineInfo._v0Orig, lineInfo._v1Orig, lineInfo._perpVec3D)
				{
					Overhang = lineInfo.Overhang,
					_v0Extend = lineInfo._v0Extend,
					_v1Extend = lineInfo._v1Extend,
					V0Adjacency = lineInfo.V0Adjacency,
					V1Adjacency = lineInfo.V1Adjacency,
					V0AdjacentCosine3D = lineInfo.V0AdjacentCosine3D,
					V1AdjacentCosine3D = lineInfo.V1AdjacentCosine3D,
					V0Flags = lineInfo.V0Flags,
					V1Flags = lineInfo.V1Flags,
					V0AdjacentLineID = lineInfo.V0AdjacentLineID,
					V1AdjacentLineID = lineInfo.V1AdjacentLineID
				};
				foreach (Polygon minCoverageRegion in lineInfo._minCoverageRegions)
				{
					Polygons polygons = ClipRegionToFace(minCoverageRegion);
					if (polygons != null)
					{
						lineInfo2._minCoverageRegions.AddRange(polygons);
					}
				}
				foreach (Polygon maxClipRegion in lineInfo._maxClipRegions)
				{
					Polygons polygons2 = ClipRegionToFace(maxClipRegion);
					if (polygons2 != null)
					{
						lineInfo2._maxClipRegions.AddRange(polygons2);
					}
				}
				_faceInfo._lines.Add(lineInfo2);
			}

			/// <summary>
			/// Returns null for a null or empty region. Otherwise returns the pieces of the region
			/// inside _origPolygon, each given heights on this face's plane.
			/// </summary>
			public Polygons ClipRegionToFace(Polygon region)
			{
				if (Polygon.NullOrEmpty(region))
				{
					return null;
				}
				Polygons polygons = RoofUnderlayBuilder.ClipConvexRegionToPolygon(region, _origPolygon);
				foreach (Polygon item in polygons)
				{
					item.ProjectZToPlane(_planeEq);
				}
				return polygons;
			}
		}

		/// <summary>
		/// Maps each key to a set of values. Add creates the set on demand and Remove drops a key
		/// once its set empties, so through these methods a stored key always has at least one
		/// value.
		/// </summary>
		public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
		{
			public void Add(TKey key, TValue value)
			{
				if (!TryGetValue(key, out HashSet<TValue> value2))
				{
					value2 = new HashSet<TValue>();
					base.Add(key, value2);
				}
				value2.Add(value);
			}

			public bool ContainsValue(TKey key, TValue value)
			{
				bool result = false;
				if (TryGetValue(key, out HashSet<TValue> value2))
				{
					result = value2.Contains(value);
				}
				return result;
			}

			public void Remove(TKey key, TValue value)
			{
				if (TryGetValue(key, out HashSet<TValue> value2))
				{
					value2.Remove(value);
					if (value2.Count <= 0)
					{
						base.Remove(key);
					}
				}
			}

			public void Merge(MultiValueDictionary<TKey, TValue> toMergeWith)
			{
				if (toMergeWith == null)
				{
					return;
				}
				foreach (KeyValuePair<TKey, HashSet<TValue>> item in toMergeWith)
				{
					foreach (TValue item2 in item.Value)
					{
						Add(item.Key, item2);
					}
				}
			}

			/// <summary>
			/// A missing key gives null unless returnEmptySet is true; in that case a new empty set
			/// is returned without being stored.
			/// </summary>
			public HashSet<TValue> GetValues(TKey key, bool returnEmptySet)
			{
				if (!TryGetValue(key, out HashSet<TValue> value) && returnEmptySet)
				{
					value = new HashSet<TValue>();
				}
				return value;
			}
		}

		/// <summary>
		/// Source point ID to builder vertex IDs. More than one entry appears when the same source
		/// point is met at positions more than 1.0 apart.
		/// </summary>
		public class DuplicateVertexDictionary : MultiValueDictionary<long, uint>
		{
		}

		/// <summary>
		/// Builder vertex ID to the IDs of builder lines ending there; filled by
		/// InitVertexLineConnections.
		/// </summary>
		public class VertexLineConnections : MultiValueDictionary<long, uint>
		{
		}

		private UnderlayOptions _options;

		private List<Vertex> _vertices;

		private List<Line> _lines;

		private List<Face> _faces;

		private DuplicateVertexDictionary _duplicateVertexDictionary;

		/// <summary>
		/// Wire-frame line ID to builder line ID, so each wire line gets one builder line even when
		/// several faces list it.
		/// </summary>
		private Dictionary<long, uint> _lineIdMap;

		private VertexLineConnections _vertexLineConnections;

		public UnderlayOptions Options => _options;

		public SketchBuildNumberEnum BuildNum
		{
			get;
			private set;
		}

		/// <summary>
		/// Runs the whole pipeline once, and the order matters. FixupData needs the faces and each
		/// line's face list, PrecomputeData copies face lists that FixupData extended, and region
		/// building needs the slopes and eave/rake lists from PrecomputeData.
		/// </summary>
		public RoofUnderlayBuilder(UnderlayOptions options, RoofWireFrame srcRWF)
		{
			BuildNum = srcRWF.BuildNumber;
			Initialize(options);
			BuildFaceNetwork(srcRWF);
			FixupData(srcRWF);
			PrecomputeData();
			PrecomputeUnderlayRegions();
			// The new underlay replaces any already on the frame.
			srcRWF._roofUnderlay = CreateUnderlayObject(srcRWF.ID, srcRWF.GetIsMetric(), BuildNum);
		}

		/// <summary>
		/// Builds when the frame has no underlay and does nothing when the options match. Otherwise
		/// it captures per-face settings from the old underlay, rebuilds (replacing
		/// srcRWF._roofUnderlay), and applies the saved settings to the new underlay by source face
		/// ID.
		/// </summary>
		public static void UpdateUnderlayOptions(UnderlayOptions newOptions, RoofWireFrame srcRWF)
		{
			if (srcRWF._roofUnderlay == null)
			{
				new RoofUnderlayBuilder(newOptions, srcRWF);
				return;
			}
			if (srcRWF._roofUnderlay._builderOptions.Equals(newOptions))
			{
				return;
			}
			RoofUnderlay.LoadCache loadCache = srcRWF._roofUnderlay.CreateLoadCache();
			new RoofUnderlayBuilder(newOptions, srcRWF);
			if (loadCache != null)
			{
				RoofUnderlay roofUnderlay = srcRWF._roofUnderlay;
				for (int i = 0; i < loadCache._faceCount; i++)
				{
					RoofUnderlay.FaceParams faceParams = new RoofUnderlay.FaceParams((Line.LineTypeEnum)loadCache._regionTypes[i], loadCache._eavesSingleRoll[i] != 0, loadCache._eavesCoverExact[i] != 0, loadCache._eaveCoverage[i]);
					roofUnderlay.SetFaceParams(srcRWF, loadCache._srcFaceIDs[i], faceParams, loadCache._rollWidthA[i], loadCache._rollWidthB[i], loadCache._courseLap[i], loadCache._flashCoverage[i], loadCache._flashVerticalCoverage[i], loadCache._rakeCoverage[i]);
				}
			}
		}

		/// <summary>
		/// Resets every builder list. _vertexLineConnections is created later by
		/// InitVertexLineConnections.
		/// </summary>
		private void Initialize(UnderlayOptions options)
		{
			_options = options;
			_vertices = new List<Vertex>();
			_lines = new List<Line>();
			_faces = new List<Face>();
			_duplicateVertexDictionary = new DuplicateVertexDictionary();
			_lineIdMap = new Dictionary<long, uint>();
		}

		/// <summary>
		/// For each wire face, converts outline lines and then hole lines into builder lines,
		/// reusing any already made, and marks the hole lines. It then builds the Face. Lines that
		/// fail to convert are left out of lineIds.
		/// </summary>
		private void BuildFaceNetwork(RoofWireFrame rwFrame)
		{
			foreach (RoofWireFace face in rwFrame.GetFaces())
			{
				RoofWireLines polygonAsRoofWireLines = face.PolygonAsRoofWireLines;
				List<uint> lineIds = new List<uint>(polygonAsRoofWireLines.Count);
				foreach (RoofWireLine item in polygonAsRoofWireLines)
				{
					Line line = AddLine(item, face);
					if (line != null)
					{
						lineIds.Add(line.ID);
					}
				}
				List<RoofWireLines> holesAsRoofWireLines = face.GetHolesAsRoofWireLines(null);
				List<Line> holeLines = null;
				if (holesAsRoofWireLines != null && holesAsRoofWireLines.Count > 0)
				{
					holeLines = new List<Line>();
					foreach (RoofWireLines item2 in holesAsRoofWireLines)
					{
						foreach (RoofWireLine item3 in item2)
						{
							Line line2 = AddLine(item3, face);
							if (line2 != null)
							{
								line2.IsHole = true;
								holeLines.Add(line2);
								lineIds.Add(line2.ID);
							}
						}
					}
				}
				// NextFaceId equals the index AddFace gives the face, so GetFace(id) finds it only
				// if nothing is added in between.
				Face newFace = new Face(this, NextFaceId, face.ID, face.FacePlaneEq, lineIds, holeLines);
				AddFace(newFace);
			}
		}

		/// <summary>
		/// IDs are list positions, so each Next…Id holds only until the next add.
		/// </summary>
		public uint NextVertexId => (uint)_vertices.Count;

		public uint NextLineId => (uint)_lines.Count;

		public uint NextFaceId => (uint)_faces.Count;

		/// <summary>
		/// Out-of-range IDs, including the uint.MaxValue on copies, return null.
		/// </summary>
		public Vertex GetVertex(uint vertId)
		{
			if (vertId >= _vertices.Count)
			{
				return null;
			}
			return _vertices[(int)vertId];
		}

		/// <summary>
		/// Registers the vertex under its source point so FindVertexBySrcId can reuse it.
		/// </summary>
		public Vertex AddVertex(long srcPtId, PointD pos)
		{
			Vertex vertex = new Vertex(NextVertexId, srcPtId, pos);
			_vertices.Add(vertex);
			_duplicateVertexDictionary.Add(vertex.SrcID, vertex.ID);
			return vertex;
		}

		/// <summary>
		/// Returns a vertex for the same source point lying within 1.0 of pos, or null. A point met
		/// far from its earlier position gets a new vertex.
		/// </summary>
		public Vertex FindVertexBySrcId(long srcPtId, PointD pos)
		{
			HashSet<uint> values = _duplicateVertexDictionary.GetValues(srcPtId, returnEmptySet: false);
			if (values != null)
			{
				foreach (uint item in values)
				{
					Vertex vertex = _vertices[(int)item];
					if (vertex._pos.IsEqual(pos, 1.0))
					{
						return vertex;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Takes a long so callers can pass a copy's SrcID directly; out-of-range IDs return null.
		/// </summary>
		public Line GetLine(long lineId)
		{
			if (lineId >= _lines.Count)
			{
				return null;
			}
			return _lines[(int)lineId];
		}

		/// <summary>
		/// Returns the existing line for a known wire line. Otherwise it reads both endpoints as
		/// seen from rwFace, reusing or adding vertices, and adds the line. Returns null when the
		/// face's parent is not a RoofWireFrame or a point is missing.
		/// </summary>
		public Line AddLine(RoofWireLine rwLine, RoofWireFace rwFace)
		{
			Line line = FindLineBySrcId((long)rwLine.ID);
			if (line != null)
			{
				return line;
			}
			if (!(rwFace.Parent is RoofWireFrame rwFrame))
			{
				return null;
			}
			List<SktID> pointIds = new List<SktID>(2) { rwLine.Pt0Id, rwLine.Pt1Id };
			List<Vertex> vertices = new List<Vertex>(2);
			for (int i = 0; i < 2; i++)
			{
				SktID srcPtId = pointIds[i];
				if (!rwFrame.GetPoint(srcPtId, rwFace, out var pt))
				{
					return null;
				}
				Vertex vertex = FindVertexBySrcId((long)srcPtId, pt);
				if (vertex == null)
				{
					vertex = AddVertex((long)srcPtId, pt);
				}
				vertices.Add(vertex);
			}
			return AddLine(rwLine, vertices[0], vertices[1]);
		}

		/// <summary>
		/// Dictionary.Add throws on a repeated source ID, so this overload suits only wire lines
		/// not yet added; the other overload checks first.
		/// </summary>
		public Line AddLine(RoofWireLine rwLine, Vertex v0, Vertex v1)
		{
			Line line = new Line(NextLineId, rwLine, v0, v1);
			_lines.Add(line);
			_lineIdMap.Add(line.SrcID, line.ID);
			return line;
		}

		public Line FindLineBySrcId(long srcLineId)
		{
			if (!_lineIdMap.TryGetValue(srcLineId, out uint value))
			{
				return null;
			}
			return GetLine(value);
		}

		public Face GetFace(uint faceId)
		{
			if (faceId >= _faces.Count)
			{
				return null;
			}
			return _faces[(int)faceId];
		}

		/// <summary>
		/// Linear search by source face ID; returns the first match.
		/// </summary>
		public Face FindFaceBySrcId(SktID srcFaceId)
		{
			foreach (Face face in _faces)
			{
				if (face.SrcID == srcFaceId)
				{
					return face;
				}
			}
			return null;
		}

		public uint AddFace(Face newFace)
		{
			_faces.Add(newFace);
			return newFace.ID;
		}

		/// <summary>
		/// Records, for both ends of every builder line, that the line meets that vertex.
		/// </summary>
		private void InitVertexLineConnections()
		{
			_vertexLineConnections = new VertexLineConnections();
			foreach (Line line in _lines)
			{
				_vertexLineConnections.Add(line._vertId0, line.ID);
				_vertexLineConnections.Add(line._vertId1, line.ID);
			}
		}

		/// <summary>
		/// The step along _slope2D is moved onto the plane and normalized, so only the direction
		/// from the face's first vertex remains.
		/// </summary>
		private void PrecomputeSlopes()
		{
			foreach (Face face in _faces)
			{
				Line line = _lines[(int)face._lineIds[0]];
				Vertex vertex = _vertices[(int)line._vertId0];
				face._slope2D = face._planeEq.GetVectorXY();
				PointD other = vertex._pos + face._slope2D * 1524.0;
				other = other.ProjectZToPlane(ref face._planeEq);
				face._slope = other - vertex._pos;
				face._slope = face._slope.Normalize();
			}
		}

		/// <summary>
		/// Sorts each face's outline copies into eave and rake lists and sets Category from them.
		/// It also copies the builder line's face list onto each copy, so copies see faces added by
		/// FixupData.
		/// </summary>
		private void CategorizeFaces()
		{
			foreach (Face face in _faces)
			{
				face._lineEaves = new List<Line>();
				face._lineRakes = new List<Line>();
				Face.CategoryEnum categoryEnum = Face.CategoryEnum.None;
				foreach (Line orderedLine in face._orderedLines)
				{
					switch (orderedLine.LineType)
					{
					case Line.LineTypeEnum.Eave:
						categoryEnum |= Face.CategoryEnum.Eave;
						face._lineEaves.Add(orderedLine);
						break;
					case Line.LineTypeEnum.Rake:
						categoryEnum |= Face.CategoryEnum.Rake;
						face._lineRakes.Add(orderedLine);
						break;
					}
					Line line = GetLine(orderedLine.SrcID);
					orderedLine.AddFaces(line._faceIds);
				}
				face.Category = categoryEnum;
			}
		}

		/// <summary>
		/// For each valley or ridge line held by exactly one face, asks the wire frame for the
		/// other face it connects and adds a reversed copy of the line to that face as an orphan.
		/// The builder line then lists both faces.
		/// </summary>
		private void FixupData(RoofWireFrame rwFrame)
		{
			Line.LineTypeEnum lineTypeEnum = Line.LineTypeEnum.Valley | Line.LineTypeEnum.TransitionValley | Line.LineTypeEnum.Ridge | Line.LineTypeEnum.HipRidge | Line.LineTypeEnum.TransitionRidge;
			foreach (Line line4 in _lines)
			{
				if ((line4.LineType & lineTypeEnum) == 0 || line4._faceIds.Count != 1)
				{
					continue;
				}
				Face face = GetFace(line4._faceIds[0]);
				if (face == null)
				{
					continue;
				}
				RoofWireFace face2 = rwFrame.GetFace(face.SrcID);
				// The wire frame is looked up by the builder line's SrcID, which holds the wire
				// line ID; an unknown ID ends in null and the line is skipped.
				RoofWireFace otherConnectedFace = rwFrame.GetRoofWireLine((SktID)line4.SrcID)?.GetOtherConnectedFace(face2, false, true);
				if (otherConnectedFace == null)
				{
					continue;
				}
				Face face3 = FindFaceBySrcId(otherConnectedFace.ID);
				if (face3 != null)
				{
					Line line = face.FindMatchingLine(line4.ID);
					if (line != null)
					{
						// The copy runs opposite to the first face's copy, since two faces wound
						// the same way traverse a shared edge in opposite directions.
						Line line2 = new Line(uint.MaxValue, line4.ID, line._vertId1, line._vertId0, line4.LineType, line4.Overhang);
						face3.AddOrphanLine(line2);
						line4.AddFace(face3.ID);
					}
				}
			}
		}

		private void PrecomputeData()
		{
			InitVertexLineConnections();
			PrecomputeSlopes();
			CategorizeFaces();
		}

		/// <summary>
		/// Chooses the direction along which an eave end's wall and coverage points slide, and
		/// reports the adjacent line at that end. It falls back to perpendicularVec, with no
		/// adjacent reach, when the vertex is not on the eave, no adjacent line exists, or the
		/// adjacent line does not lean to the perpendicular side.
		/// </summary>
		public void FindEaveProjectVector(Face face, Line eaveLine, PointD perpendicularVec, Vertex vert, out PointD projectionVec, out double adjacentLineLen, out Line.LineTypeEnum adjLineType, out PointD adjLineVec2D, out PointD adjLineVec3D, out long adjLineID)
		{
			adjacentLineLen = 0.0;
			adjLineType = Line.LineTypeEnum.None;
			adjLineVec2D = PointD.Origin;
			adjLineVec3D = PointD.Origin;
			Vertex vertex;
			if (vert.ID == eaveLine._vertId0)
			{
				vertex = GetVertex(eaveLine._vertId1);
			}
			else
			{
				if (vert.ID != eaveLine._vertId1)
				{
					projectionVec = perpendicularVec;
					adjLineID = long.MaxValue;
					return;
				}
				vertex = GetVertex(eaveLine._vertId0);
			}
			uint adjacentVertexId = uint.MaxValue;
			Line line = face.FindAdjacentLineToVertex(this, eaveLine.SrcID, vert.ID, ref adjacentVertexId, false, false);
			if (line == null)
			{
				projectionVec = perpendicularVec;
				adjLineID = long.MaxValue;
				return;
			}
			adjLineType = line.LineType;
			adjLineID = line.GetValidID();
			Vertex vertex2 = GetVertex(adjacentVertexId);
			adjLineVec3D = PointD.NormalizedVector(vert._pos, vertex2._pos);
			PointD pointD = PointD.VectorXY(vert._pos, vertex2._pos);
			adjacentLineLen = pointD.MagnitudeXY;
			pointD *= 1.0 / adjacentLineLen;
			adjLineVec2D = pointD;
			// An adjacent line not leaning toward the perpendicular side gives the plain
			// perpendicular and zero reach.
			if (SktMathExt.LE0(PointD.DotProductXY(pointD, perpendicularVec)))
			{
				projectionVec = perpendicularVec;
				adjacentLineLen = 0.0;
				return;
			}
			PointD pointD2 = PointD.NormalizedVectorXY(vert._pos, vertex._pos);
			if (line.LineType == Line.LineTypeEnum.Eave)
			{
				double angle = pointD2.Angle360;
				double angle2 = pointD.Angle360;
				// num is the counter-clockwise turn from the eave direction to the adjacent
				// direction, in [0, 360); angles 350 and 170 give 180.
				double num = ((!(angle < angle2)) ? (angle2 + (360.0 - angle)) : (angle2 - angle));
				// Near 180 degrees the two vectors almost cancel, so their sum cannot be
				// normalized reliably and the mean angle is used instead; 0 and 175 give 87.5
				// degrees.
				if (Math.Abs(num - 180.0) < 10.0)
				{
					double bisectorAngle = (angle + angle2) * 0.5;
					bisectorAngle = Angle.DegToRad(bisectorAngle);
					projectionVec = new PointD(Math.Cos(bisectorAngle), Math.Sin(bisectorAngle), 0.0);
				}
				else
				{
					projectionVec = (pointD + pointD2) * 0.5;
					projectionVec = projectionVec.NormalizeXY();
					// For turns above 180 the vector sum bisects the clockwise side, so it is
					// flipped to bisect the counter-clockwise turn.
					if (num > 180.0)
					{
						projectionVec = -projectionVec;
					}
				}
			}
			else if (SktMathExt.GT0(pointD.DotProduct(pointD2)))
			{
				// Non-eave neighbour heading the same general way as the eave's other end: slide
				// across the eave; otherwise slide along the neighbour.
				projectionVec = perpendicularVec;
			}
			else
			{
				projectionVec = pointD;
			}
		}

		/// <summary>
		/// Moves point along constrainVector by projectDist / (constrainVector · projectionVector),
		/// so its component along projectionVector grows by projectDist. With constrain (0.6, 0.8,
		/// 0), projection (0, 1, 0) and distance 100, the dot is 0.8, the step 125 and the move
		/// (75, 100, 0).
		/// </summary>
		public void ProjectPointConstrained(ref PointD point, PointD constrainVector, PointD projectionVector, double projectDist)
		{
			double num = constrainVector.DotProduct(projectionVector);
			num = 1.0 / num;
			point += constrainVector * (num * projectDist);
		}

		/// <summary>
		/// Normal winding is clockwise in XY.
		/// </summary>
		public static bool IsWindingCorrect(Polygon poly)
		{
			return poly.IsCWXY();
		}

		public static void FixWinding(Polygon poly)
		{
			if (!IsWindingCorrect(poly))
			{
				((GeomD)poly).Reverse();
			}
		}

		/// <summary>
		/// Expects the ring from PrecomputeEaveFaceInfo: P0 and P1 are the eave ends, P2 onward the
		/// numV1Pts points of the v1 end, then the v0 end's points, ending with its first one. It
		/// checks the side edges and, where an end has two points, that end's second edge. On the
		/// first crossing it returns a smaller ring of the eave ends, the corners before the
		/// crossing and the crossing point; with no crossing the input comes back unchanged.
		/// </summary>
		public static Polygon FixSelfIntersecting(Polygon poly, int numV0Pts, int numV1Pts)
		{
			PointD vec = ((GeomD)poly).P0;
			PointD p = ((GeomD)poly).LastPoint;
			LineSeg lineSeg = new LineSeg(vec, p);
			PointD p2 = ((GeomD)poly).P1;
			PointD p3 = ((GeomD)poly).P2;
			LineSeg lineSeg2 = new LineSeg(p2, p3);
			Polygon polygon = new Polygon();
			((GeomD)polygon).AddPoint(vec);
			((GeomD)polygon).AddPoint(p2);
			// The two side edges cross: the region closes as a triangle at the crossing.
			if (lineSeg.IntersectsXY(lineSeg2, out var ixPt))
			{
				((GeomD)polygon).AddPoint(ixPt);
				return polygon;
			}
			bool closingCrossesV1 = false;
			bool firstCrossesV0 = false;
			bool v0CrossesV1 = false;
			LineSeg lineSeg3 = null;
			if (numV1Pts > 1)
			{
				PointD pointD = ((GeomD)poly).GetPoint(3);
				lineSeg3 = new LineSeg(p3, pointD);
			}
			LineSeg lineSeg4 = null;
			if (numV0Pts > 1)
			{
				PointD pointD2 = ((GeomD)poly).GetPoint(((GeomD)poly).Count - 2);
				lineSeg4 = new LineSeg(p, pointD2);
			}
			PointD ixPt2 = PointD.Origin;
			PointD ixPt3 = PointD.Origin;
			PointD ixPt4 = PointD.Origin;
			if (lineSeg3 != null)
			{
				closingCrossesV1 = lineSeg.IntersectsXY(lineSeg3, out ixPt2);
				if (lineSeg4 != null)
				{
					v0CrossesV1 = lineSeg4.IntersectsXY(lineSeg3, out ixPt4);
				}
			}
			if (lineSeg4 != null)
			{
				firstCrossesV0 = lineSeg2.IntersectsXY(lineSeg4, out ixPt3);
			}
			if (numV1Pts > 1)
			{
				// The second edges of both ends cross: keep the v1 corner, the crossing and the v0
				// corner.
				if (numV0Pts > 1 && lineSeg3.IntersectsXY(lineSeg4, out ixPt))
				{
					((GeomD)polygon).AddPoint(p3);
					((GeomD)polygon).AddPoint(ixPt);
					((GeomD)polygon).AddPoint(p);
					return polygon;
				}
				if (lineSeg3.IntersectsXY(lineSeg, out ixPt))
				{
					((GeomD)polygon).AddPoint(p3);
					((GeomD)polygon).AddPoint(ixPt);
					return polygon;
				}
			}
			if (v0CrossesV1)
			{
				((GeomD)polygon).AddPoint(p3);
				((GeomD)polygon).AddPoint(ixPt4);
				((GeomD)polygon).AddPoint(p);
				return polygon;
			}
			if (closingCrossesV1)
			{
				((GeomD)polygon).AddPoint(p3);
				((GeomD)polygon).AddPoint(ixPt2);
				return polygon;
			}
			if (firstCrossesV0)
			{
				((GeomD)polygon).AddPoint(ixPt3);
				((GeomD)polygon).AddPoint(p);
				return polygon;
			}
			return poly;
		}

		/// <summary>
		/// Cuts clipPoly by the line of each edge of the convex region in turn. Pieces lying right
		/// of the edge (negative XY cross product) are kept, which is the inside for the clockwise
		/// regions FixWinding produces. When LineIntersectXY reports a cut, only the pieces in its
		/// second output list survive. An uncut piece survives if any of its points lies right of
		/// the edge.
		/// </summary>
		public static Polygons ClipConvexRegionToPolygon(Polygon region, Polygon clipPoly)
		{
			Polygons polygons = new Polygons();
			Polygon item = new Polygon(clipPoly);
			polygons.Add(item);
			for (int i = 0; i < ((GeomD)region).Count; i++)
			{
				PointD sideVectorXY = ((GeomD)region).GetSideVectorXY(i);
				PointD pointD = ((GeomD)region)[i];
				Polygons polygons2 = new Polygons();
				foreach (Polygon item2 in polygons)
				{
					Polygons poly = new Polygons();
					Polygons coplanarSubPolys = new Polygons();
					if (item2.LineIntersectXY(pointD, sideVectorXY, poly, coplanarSubPolys))
					{
						polygons2.AddRange(coplanarSubPolys);
						continue;
					}
					bool flag = true;
					foreach (PointD item3 in (GeomD)item2)
					{
						PointD other = PointD.VectorXY(pointD, item3);
						if (SktMathExt.LT0(PointD.CrossProductXY(sideVectorXY, other)))
						{
							flag = false;
							break;
						}
					}
					if (!flag)
					{
						polygons2.Add(item2);
					}
				}
				polygons = polygons2;
			}
			return polygons;
		}

		/// <summary>
		/// Collects, in one list, what lineSeg.IntersectsXY adds for each clip polygon.
		/// </summary>
		public static LineSegs ClipLineSegToPolygons(LineSeg lineSeg, Polygons clipPolys)
		{
			LineSegs lineSegs = new LineSegs(clipPolys.Count);
			foreach (Polygon clipPoly in clipPolys)
			{
				lineSeg.IntersectsXY(clipPoly, lineSegs, false, false);
			}
			return lineSegs;
		}

		/// <summary>
		/// Same as above, then each piece takes its heights from planeEq.
		/// </summary>
		public static LineSegs ClipLineSegToPolygons(LineSeg lineSeg, Polygons clipPolys, PlaneEq planeEq)
		{
			LineSegs lineSegs = ClipLineSegToPolygons(lineSeg, clipPolys);
			for (int i = 0; i < lineSegs.Count; i++)
			{
				LineSeg lineSeg2 = lineSegs[i];
				lineSeg2 = lineSeg2.ProjectZToPlane(planeEq);
				lineSegs[i] = lineSeg2;
			}
			return lineSegs;
		}

		/// <summary>
		/// Eave regions for every face; faces without eaves give null and are skipped.
		/// </summary>
		public void PrecomputeEaves()
		{
			foreach (Face face in _faces)
			{
				List<RoofUnderlay.PrecomputedFaceInfo.LineInfo> list = face.PrecomputeEaveFaceInfo(this);
				if (list != null)
				{
					face.AddPrecomputeLines(list);
				}
			}
		}

		/// <summary>
		/// Filters by the mask, then dispatches on the exact type, so types in the mask without a
		/// case here are skipped. Valleys use the plan-view V1 builder for build numbers below
		/// 1000.
		/// </summary>
		public void PrecomputeLines(Line.LineTypeEnum lineTypes)
		{
			foreach (Line line in _lines)
			{
				if ((line.LineType & lineTypes) == 0)
				{
					continue;
				}
				switch (line.LineType)
				{
				case Line.LineTypeEnum.Valley:
				case Line.LineTypeEnum.TransitionValley:
					if ((int)BuildNum < 1000)
					{
						line.PrecomputeLineInfo_Valleys_V1(this);
					}
					else
					{
						line.PrecomputeLineInfo_Valleys(this);
					}
					break;
				case Line.LineTypeEnum.Rake:
					line.PrecomputeLineInfo_Rakes(this);
					break;
				case Line.LineTypeEnum.Flash:
				case Line.LineTypeEnum.StepFlash:
					line.PrecomputeLineInfo_Flashing(this);
					break;
				}
			}
		}

		/// <summary>
		/// Eaves first, then the lines in this mask: rakes, valleys, flashing and step flashing.
		/// </summary>
		public void PrecomputeUnderlayRegions()
		{
			PrecomputeEaves();
			Line.LineTypeEnum lineTypeEnum = Line.LineTypeEnum.Rake | Line.LineTypeEnum.Valley | Line.LineTypeEnum.Flash | Line.LineTypeEnum.StepFlash;
			PrecomputeLines(lineTypeEnum);
		}

		/// <summary>
		/// Bundles each face's info, in face-list order, with the options and frame ID.
		/// </summary>
		public RoofUnderlay CreateUnderlayObject(SktID rwfID, bool isMetric, SketchBuildNumberEnum buildNumber)
		{
			RoofUnderlay roofUnderlay = new RoofUnderlay(buildNumber, _options, rwfID, isMetric, _faces.Count);
			foreach (Face face in _faces)
			{
				roofUnderlay.AddPrecomputedFaceInfo(face._faceInfo);
			}
			return roofUnderlay;
		}
	}
}
