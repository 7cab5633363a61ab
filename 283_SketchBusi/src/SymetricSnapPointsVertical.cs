/*
 * Snaps an edited polygon vertex against heights and plan positions taken from its two neighbors,
 * and supplies the measurements and slope labels shown while that vertex is edited. The
 * constructor, and Update after each edit, capture the neighbor and vertex points.
 * FindSnapsByRiseOverRun or FindSnapsByDegrees then fill the candidate height arrays that
 * SnapBasedOnOp searches. SnapBasedOnOp also classifies the vertex and sets the feedback flags,
 * and GetMeasurements and CameraDisplay both read that class and those flags, so they follow the
 * last snap call. Slope strings are cached between redraws until Update clears
 * SlopeStringsAreCurrent.
 */
using System;
using System.Linq;
using Sketch.Sys;
using Sketch.Interface.Extras;
using System.Numerics;
using Sketch.Busi.Data;

namespace Sketch.Busi
{
	/// <summary>
	/// Measurable built around one polygon vertex and its previous and next vertices; while
	/// _isValid is false every public instance method returns before touching the point data.
	/// </summary>
	[Serializable]
	public class SymetricSnapPointsVertical : Measurable
	{
		#region Properties
		/// <summary>
		/// Enum used to store the vertex category
		/// </summary>
		public enum VertexCaseEnum
		{
			/// <summary>
			/// Set by CategorizeVertex when the deciding neighbor's Z is at or above the vertex Z;
			/// it is also the enum default, so VertexCase reads Peek until CategorizeVertex first
			/// runs.
			/// </summary>
			Peek = 0,
			Valley = 1,
			/// <summary>
			/// Vertical line means that both prev and post points form a vertical line with the targeted point
			/// </summary>
			VerticalLine = 2,
			/// <summary>
			/// Left when neither edge is vertical and the two plan directions differ;
			/// GetMeasurements and CameraDisplay then add or draw nothing beyond the basics.
			/// </summary>
			Unknown = 3,
		}
		#endregion
		#region Members_Data
		/// <summary>
		/// is the Polygon able to produce reliable OP snapping and measurements.
		/// may be used to gurantee safety down the line
		/// </summary>
		private bool _isValid;

		/// <summary>
		/// The midPoint betwen the pre and post vertexes
		/// </summary>
		public PointD MidPoint;
		/// <summary>
		/// Height of the Pre vertex based ona comparison
		/// </summary>
		public double[] Pt0Heights;
		/// <summary>
		/// Height of the PostPt based on a comparison
		/// </summary>
		public double[] HeightsPt1;
		/// <summary>
		/// Is there no difference between Pre and Post 
		/// </summary>
		public bool SameZFlag;

		/// <summary>
		/// Z chosen by the last SnapToPointsByZ call; CameraDisplay centers the mid-line guide on
		/// it.
		/// </summary>
		public double SnappedToHeight;

		/// <summary>
		/// PreID of the vertex
		/// </summary>
		public int PreID;
		/// <summary>
		/// Vertex Index used to get the pre and post
		/// </summary>
		public int VertexID;
		/// <summary>
		/// PostID of the vertex
		/// </summary>
		public int PostID;

		public PointD PrePt;
		public PointD VertexPt;
		public PointD PostPt;

		/// <summary>
		/// Copy of the edited polygon
		/// </summary>
		private Polygon _editedPoly;
		/// <summary>
		/// Recomputed in the constructor and Update; every measurement and slope label is pushed
		/// along this vector toward the camera.
		/// </summary>
		private PointD _editedPolyNormal;

		/// <summary>
		/// Text height the engine measured for the last rebuilt slope string; reused as the camera
		/// offset on cached redraws.
		/// </summary>
		private double _textHeight;

		/// <summary>
		/// Rewritten by CategorizeVertex on each SnapBasedOnOp call.
		/// </summary>
		public VertexCaseEnum VertexCase;

		/**********FEEDBACK**************/
		public PointD FeedBackLastSnappedPt;
		/// <summary>
		/// These flags are cleared together by DisableFeedback at the start of every SnapBasedOnOp
		/// and then set by whichever snap test matched; FeedbackAllowed becomes true only when a
		/// snap succeeds.
		/// </summary>
		public bool FeedbackAllowed;
		public bool FeedbackMidLine;
		public bool FeedbackMidLineHeight;
		public bool FeedbackHeight;
		public bool FeedbackHeightIsPre;
		public bool FeedbackPrePost2D;
		public bool FeedbackPrePost2DIsPre;
		public bool FeedbackAngles;
		public int FeedbackAnglesIndex;
		/// <summary>
		/// Created in the constructor, with feet-and-inch format when the document is not metric;
		/// its Rounding is refreshed from the view each time slope strings are rebuilt.
		/// </summary>
		public SktUnitConvert Converter;

		/// <summary>
		/// While true, the render methods reuse the cached strings and anchor points instead of
		/// rebuilding them.
		/// </summary>
		public bool SlopeStringsAreCurrent;

		public string PreSlopeString;
		/// <summary>
		/// Pt0 sits above the midpoint of the Pre edge and Pt1 half the text width further along
		/// that edge; the text is drawn at Pt1.
		/// </summary>
		public PointD PreSlopeStringPt0;
		public PointD PreSlopeStringPt1;

		public string PostSlopeString;
		public PointD PostSlopeStringPt0;
		public PointD PostSlopeStringPt1;

		public Document Doc { get; }



		#endregion Members_data
		#region Methods
		/// <summary>
		/// Constructor. Takes a Vertex ID that represents the vertex being edited.
		/// </summary>
		public SymetricSnapPointsVertical(int vertexId, Polygon editedPoly, Document doc)
		{
			Doc = doc;
			_editedPoly = editedPoly;
			// A null polygon, or one NullOrEmpty rejects for the count 3, leaves the object
			// invalid and stops here, so the point fields keep their defaults.
			_isValid = !Polygon.NullOrEmpty(_editedPoly, 3);
			if (!_isValid)
			{
				return;
			}

			_editedPolyNormal = _editedPoly.GetSurfaceNormal();

			// figure out the adjacent points to the vertex
			// being edited.
			PreID = vertexId.Prev(_editedPoly.Count);
			VertexID = vertexId;
			PostID = vertexId.Next(_editedPoly.Count);

			// store the vertex corresponding to the id passed
			// in as well as its previous and post values.
			PrePt = _editedPoly[PreID];
			VertexPt = _editedPoly[VertexID];
			PostPt = _editedPoly[PostID];

			// Plan snap target for the vertex, halfway between its neighbors; SnapToMidLine
			// measures against it.
			MidPoint = PointD.GetMidPoint(PrePt, PostPt);

			SlopeStringsAreCurrent = false;

			//Converter Initialization
			var useMetric = doc.GetIsMetric();
			this.Converter = new SktUnitConvert();
			this.Converter.SetDefaults(useMetric);
			if (!useMetric)
			{
				this.Converter.Format = SktConvertFormat.FtInch;
			}
		}

		/// <summary>
		/// Classifies the vertex from its two edges. Both edges vertical gives VerticalLine. If
		/// only the Pre edge is vertical, Post's Z decides: Post at or above the vertex gives Peek,
		/// otherwise Valley; the Post-vertical case mirrors this with Pre's Z.
		/// </summary>
		private void CategorizeVertex(double samePointEpilon)
		{
			VertexCase = VertexCaseEnum.Unknown;

			bool triPt0PreIsVert = PointD.IsVertical(PrePt, VertexPt, samePointEpilon);
			bool triPt0PostIsVert = PointD.IsVertical(VertexPt, PostPt, samePointEpilon);
			if (triPt0PreIsVert && triPt0PostIsVert)
			{
				VertexCase = VertexCaseEnum.VerticalLine;
			}
			else if (triPt0PreIsVert)
			{
				VertexCase = PostPt.Z.GE(VertexPt.Z, samePointEpilon) ? VertexCaseEnum.Peek : VertexCaseEnum.Valley;
			}
			else if (triPt0PostIsVert)
			{
				VertexCase = PrePt.Z.GE(VertexPt.Z, samePointEpilon) ? VertexCaseEnum.Peek : VertexCaseEnum.Valley;
			}
			else
			{
				// Neither edge is vertical: the vertex is classified only when both unit plan
				// directions match within 1e-6, so the neighbors lie on one straight plan line;
				// any bend in plan leaves Unknown.
				PointD vecN1 = PointD.NormalizedVectorXY(PrePt, VertexPt);
				PointD vecN2 = PointD.NormalizedVectorXY(VertexPt, PostPt);
				if ((vecN1.DistanceSquared2D(vecN2)).EQ0(1.0E-6))
				{
					// Either neighbor at or above the vertex is enough for Peek.
					if (PrePt.Z.GE(VertexPt.Z, samePointEpilon) || PostPt.Z.GE(VertexPt.Z, samePointEpilon))
					{
						VertexCase = VertexCaseEnum.Peek;
					}
					else
					{
						VertexCase = VertexCaseEnum.Valley;
					}
				}
			}
		}

		/// <summary>
		/// Fills both arrays with the base Z at index 0 followed by +adj, -adj pairs, adj growing
		/// linearly per step. Example: stepMaxRange 3, stepSize 1 gives stepCount 3 and 7 entries:
		/// Z, Z±a, Z±2a, Z±3a, with a = stepSize / 1524 * halfPlaneDis. A range smaller than one
		/// step yields only the base entry.
		/// </summary>
		public void FindSnapsByRiseOverRun(double stepSize, double stepMaxRange)
		{
			if (!_isValid)
			{
				return;
			}
			SameZFlag = PrePt.Z.EQ(PostPt.Z);

			// each step to be taken will actually be symetric
			// therefore this number of steps are one dimention
			int stepCount = (int)(stepMaxRange / stepSize);
			int symSide = 2 * stepCount + 1;
			Pt0Heights = new double[symSide];
			HeightsPt1 = new double[symSide];
			// Half the plan distance from Pre to Post; each rise is scaled by this run, so
			// candidates follow rise over run measured at the midpoint.
			double halfPlaneDis = PrePt.Distance2D(MidPoint);

			//Adding the first one without symetry
			int i = 0;
			Pt0Heights[i + 0] = PrePt.Z;
			// With equal neighbor heights the Post array stays all zero; SnapToPointsByZ skips it
			// when SameZFlag is set.
			if (!SameZFlag)
			{
				HeightsPt1[i + 0] = PostPt.Z;
			}
			++i;
			for (int h = 1; h <= stepCount; ++h)
			{
				double adj = h * stepSize / 1524.0 * halfPlaneDis;
				Pt0Heights[i + 0] = PrePt.Z + adj;
				Pt0Heights[i + 1] = PrePt.Z - adj;
				if (!SameZFlag)
				{
					HeightsPt1[i + 0] = PostPt.Z + adj;
					HeightsPt1[i + 1] = PostPt.Z - adj;
				}
				i += 2;
			}
		}

		public void FindSnapsByDegrees(double stepSizeDegrees, double stepMaxRange)
		{
			if (!_isValid)
			{
				return;
			}
			SameZFlag = PrePt.Z.EQ(PostPt.Z);
			// Example: range 10, step 5 gives stepCount 3, tangents of 0, 5 and 10 degrees, and 5
			// entries: Z, Z±run·tan5°, Z±run·tan10°.
			int stepCount = (int)(stepMaxRange / stepSizeDegrees) + 1;
			int symSide = 2 * stepCount - 1;
			double halfPlaneDis = 0.5 * PrePt.Distance2D(PostPt);

			// The tangent list computes its own count; if rounding makes it differ from stepCount
			// the method returns before allocating, leaving the arrays from any earlier call.
			var tangents = BuildListTangentsDeg(0, stepMaxRange, stepSizeDegrees);
			var hypCount = tangents.Count();
			if (hypCount != stepCount)
			{
				return;
			}

			Pt0Heights = new double[symSide];
			HeightsPt1 = new double[symSide];

			//Adding the first one without symetry
			int i = 0;
			Pt0Heights[i+0] = PrePt.Z;
			if (!SameZFlag)
			{
				HeightsPt1[i+0] = PostPt.Z;
			}
			++i;
			// h starts at 1 because tan(0) is the base height already stored at index 0.
			for (int h = 1; h < hypCount; ++h)
			{
				var adj = halfPlaneDis * tangents[h];
				Pt0Heights[i + 0] = PrePt.Z + adj;
				Pt0Heights[i + 1] = PrePt.Z - adj;
				if (!SameZFlag)
				{
					HeightsPt1[i + 0] = PostPt.Z + adj;
					HeightsPt1[i + 1] = PostPt.Z - adj;
				}
				i += 2;
			}
		}

		/// <summary>
		/// Tries, in priority order, the mid line, then a neighbor height, then a neighbor plan
		/// position, and moves point by the first that matches. The mid-line branch needs arrays
		/// from a FindSnaps method; without them SnapToPointsByZ fails and the call returns false
		/// without trying the later tests.
		/// </summary>
		public bool SnapBasedOnOp(ref PointD point, double samePointEpsilon, double snappingDist)
		{
			DisableFeedback();
			if (!_isValid)
			{
				return false;
			}

			// Refreshed on every call so GetMeasurements and CameraDisplay follow the latest snap.
			CategorizeVertex(0.001);

			double distance2Dsq;
			if (SnapToMidLine(point, out distance2Dsq))
			{
				double snapZ;
				// A copy is passed because SnapToPointsByZ narrows its distance argument while it
				// searches.
				double tempDist = snappingDist;
				if (!SnapToPointsByZ(point.Z, out snapZ, ref tempDist))
				{
					return false;
				}
				point = MidPoint.SetZ(snapZ);
				EnableFeedback(point);
				return true;
			}
			else if (SnapToHeight(point, out PointD newPt, out distance2Dsq, snappingDist))
			{
				point = newPt;
				EnableFeedback(point);
				return true;
			}
			else if (SnapToPrePostPoints2D(point, out newPt, out distance2Dsq, snappingDist))
			{
				point = newPt;
				EnableFeedback(point);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sanps the point to the MidLine if is within range
		/// </summary>
		/// <param name="pt">Original pt</param>
		/// <param name="distance2Dsq">Returns the 2D distance squared</param>
		/// <returns></returns>
		private bool SnapToMidLine(PointD pt, out double distance2Dsq)
		{
			// True whenever the point lies within 2032 of the mid point in plan, as both bands set
			// the same flag; squared values are compared so no square root is needed.
			distance2Dsq = MidPoint.DistanceSquared2D(pt);
			if (distance2Dsq <= 1016.0 * 1016.0)
			{
				FeedbackMidLine = true;
			}
			else if (distance2Dsq <= 2032.0 * 2032.0)
			{
				FeedbackMidLine = true;
			}
			else
			{
				FeedbackMidLine = false;
			}

			return FeedbackMidLine;
		}

		/// <summary>
		/// Given the OriginalZ and a given distance for snapping, snap by check if pssible snappings.
		/// //snaps to the closes distance, regardless
		/// </summary>
		/// <param name="originalZ"></param>
		/// <param name="snapZ"></param>
		/// <param name="snapZDistance"></param>
		/// <returns></returns>
		private bool SnapToPointsByZ(double originalZ, out double snapZ, ref double snapZDistance)
		{
			snapZ = originalZ;

			FeedbackMidLineHeight = false;

			// Null arrays mean no FindSnaps method has filled them yet.
			if (Pt0Heights is null || HeightsPt1 is null)
			{
				return false;
			}

			double distance;
			int count0 = Pt0Heights.Count();
			// Keeps the candidate whose Z gap is strictly below the current limit and shrinks the
			// limit on each hit, so on ties the earliest index wins. Example: Z 100, limit 30,
			// candidates 90 and 115 pick 90 with gap 10.
			for (int i = 0; i < count0; ++i)
			{
				double ptZ0 = Pt0Heights[i];
				distance = Math.Abs(ptZ0 - originalZ);
				if (distance < snapZDistance)
				{
					snapZDistance = distance;
					snapZ = ptZ0;
					FeedbackMidLineHeight = true;
				}
			}
			if (!SameZFlag)
			{
				int count1 = HeightsPt1.Count();
				for (int i = 0; i < count1; ++i)
				{
					double ptZ0 = HeightsPt1[i];
					distance = Math.Abs(ptZ0 - originalZ);
					if (distance < snapZDistance)
					{
						snapZDistance = distance;
						snapZ = ptZ0;
						FeedbackMidLineHeight = true;
					}
				}
			}

			//To be consistent, we also check if the mid line is a good plcae to snap 
			distance = Math.Abs(MidPoint.Z - originalZ);
			// The mid point's own Z wins only if it is closer than every accepted candidate; the
			// limit is not narrowed here.
			if (distance < snapZDistance)
			{
				snapZ = MidPoint.Z;
				FeedbackMidLineHeight = true;
			}

			// Stored for CameraDisplay even when nothing matched, in which case it equals the
			// original Z.
			SnappedToHeight = snapZ;
			return FeedbackMidLineHeight;
		}

		/// <summary>
		/// Only the neighbor with the nearer Z is tested against epsilon, and ties go to Post. The
		/// point keeps its plan position and takes that neighbor's Z; distance2Dsq carries the
		/// squared Z gap, or double.MaxValue when nothing snaps.
		/// </summary>
		private bool SnapToHeight(PointD pt, out PointD newPt, out double distance2Dsq, double epsilon)
		{
			double preDiffZ = pt.Z - PrePt.Z;
			preDiffZ *= preDiffZ;
			double postDiffZ = pt.Z - PostPt.Z;
			postDiffZ *= postDiffZ;
			double epsilonsq = epsilon * epsilon;

			if (preDiffZ < postDiffZ)
			{
				if (preDiffZ <= epsilonsq)
				{
					distance2Dsq = preDiffZ;
					newPt = pt.SetZ(PrePt.Z);
					FeedbackHeight = true;
					FeedbackHeightIsPre = true;
					return true;
				}
			}
			else
			{
				if (postDiffZ <= epsilonsq)
				{
					distance2Dsq = postDiffZ;
					newPt = pt.SetZ(PostPt.Z);
					FeedbackHeight = true;
					FeedbackHeightIsPre = false;
					return true;
				}
			}

			distance2Dsq = double.MaxValue;
			newPt = pt;
			FeedbackHeight = false;
			return false;
		}

		/// <summary>
		/// Plan counterpart of SnapToHeight: the nearer neighbor in plan, if within epsilon, lends
		/// its X and Y while the point keeps its own Z.
		/// </summary>
		private bool SnapToPrePostPoints2D(PointD pt, out PointD newPt, out double distance2Dsq, double epsilon)
		{
			double preDiffZ = pt.DistanceSquared2D(PrePt);
			double postDiffZ = pt.DistanceSquared2D(PostPt);
			double epsilonsq = epsilon * epsilon;

			if (preDiffZ < postDiffZ)
			{
				if (preDiffZ <= epsilonsq)
				{
					newPt = PrePt.SetZ(pt.Z);
					distance2Dsq = preDiffZ;
					FeedbackPrePost2D = true;
					FeedbackPrePost2DIsPre = true;
					return true;
				}
			}
			else
			{
				if (postDiffZ <= epsilonsq)
				{
					newPt = PostPt.SetZ(pt.Z);
					distance2Dsq = postDiffZ;
					FeedbackPrePost2D = true;
					FeedbackPrePost2DIsPre = false;
					return true;
				}
			}

			newPt = pt;
			distance2Dsq = double.MaxValue;
			FeedbackPrePost2D = false;
			return false;
		}

		/// <summary>
		/// Get the measurements around the edited vertex
		/// </summary>
		/// <param name="mmts">List of measurements to add to</param>
		/// <param name="sets">STarget operation flags</param>
		/// <param name="is3D">is a 3D measuring</param>
		/// <returns>true if some measurements shoukd be made, false otherwise</returns>
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (!_isValid)
			{
				return false;
			}

			// These three measurements are added for every vertex class.
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.PREV_POINT, true, Doc));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.POST_POINT, true, Doc));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.HEIGHT_FROM_FLOOR, true, Doc));
			// Peek and Valley also get either one equal-height measurement or separate Pre and
			// Post heights, plus the two plan runs.
			switch (VertexCase)
			{
				case VertexCaseEnum.Peek:
				case VertexCaseEnum.Valley:
					{
						if (PrePt.Z.EQ(PostPt.Z))
						{
							mmts.Add(new LinearMeasurement(this, MSR_TYPE.EQUAL_HEIGHT, true, Doc));
						}
						else
						{
							mmts.Add(new LinearMeasurement(this, MSR_TYPE.PREV_HEIGHT, true, Doc));
							mmts.Add(new LinearMeasurement(this, MSR_TYPE.POST_HEIGHT, true, Doc));
						}

						mmts.Add(new LinearMeasurement(this, MSR_TYPE.PREV_TO_VERT_POINT_Y, true, Doc));
						mmts.Add(new LinearMeasurement(this, MSR_TYPE.VERT_POINT_TO_POST_Y, true, Doc));
						break;
					}
				case VertexCaseEnum.VerticalLine:
				default:
					break;
			}

			return true;
		}
		/// <summary>
		/// Get the measuring points for the "measurement" given
		/// </summary>
		/// <param name="mmt">measurement</param>
		/// <param name="pt0">returns first measuring point</param>
		/// <param name="pt1">returns second measuring point</param>
		/// <returns>true if successful</returns>
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (!_isValid)
			{
				return false;
			}

			// Each case returns two endpoints and attaches an offset along the polygon normal
			// toward the camera with factor 0.5, so the dimension stands off the surface on the
			// viewer's side.
			switch (mmt.GetID())
			{
				case (uint)MSR_TYPE.PREV_POINT:
					{
						pt0 = PrePt;
						pt1 = VertexPt;
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.POST_POINT:
					{
						pt0 = VertexPt;
						pt1 = PostPt;
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.EQUAL_HEIGHT:
					{
						pt0 = VertexPt;
						// Vertical span from the vertex to the height both neighbors share.
						pt1 = VertexPt.SetZ(PrePt.Z);
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.PREV_HEIGHT:
					{
						// The height line is shifted in plan by the vector ScaledVectorXY builds
						// from VertexPt and PrePt with 762, so it is drawn beside the vertex
						// rather than through it.
						PointD vecXY = PointD.ScaledVectorXY(VertexPt, PrePt, 762.0);
						pt0 = vecXY + VertexPt;
						pt1 = vecXY + VertexPt.SetZ(PrePt.Z);
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.POST_HEIGHT:
					{
						PointD vecXY = PointD.ScaledVectorXY(VertexPt, PostPt, 762.0);
						pt0 = vecXY + VertexPt;
						pt1 = vecXY + VertexPt.SetZ(PostPt.Z);
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.PREV_TO_VERT_POINT_Y:
					{
						pt0 = PrePt;
						// Plan run of the Pre edge, measured level at Pre's height.
						pt1 = VertexPt.SetZ(PrePt.Z);
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.VERT_POINT_TO_POST_Y:
					{
						pt0 = PostPt;
						pt1 = VertexPt.SetZ(PostPt.Z);
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				case (uint)MSR_TYPE.HEIGHT_FROM_FLOOR:
					{
						pt0 = VertexPt;
						// Height is taken down to the polygon's lowest Z, not to a level
						// elevation.
						double minZ = _editedPoly.GetMinZ();
						pt1 = VertexPt.SetZ(minZ);
						mmt.Container3D.Add(new LMC_OffsetAlongVec(_editedPolyNormal, false, 0.5, CameraConstraint.TowardCamera));
						return true;
					}
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// Update the data if the user has change a vertex
		/// </summary>
		/// <param name="editedPoly"></param>
		public void Update(Polygon editedPoly)
		{
			// Re-reads the three points by the indices fixed in the constructor and rebuilds the
			// normal; clearing SlopeStringsAreCurrent makes the next redraw rebuild both labels.
			_editedPoly = editedPoly;
			_isValid = !Polygon.NullOrEmpty(_editedPoly, 3);
			if (!_isValid)
			{
				return;
			}

			// store the vertex corresponding to the id passed
			// in as well as its previous and post values.
			PrePt = _editedPoly.GetPoint(PreID);
			VertexPt = _editedPoly.GetPoint(VertexID);
			PostPt = _editedPoly.GetPoint(PostID);

			SlopeStringsAreCurrent = false;

			_editedPolyNormal = _editedPoly.GetSurfaceNormal();
		}

		/// <summary>
		/// Moves both points by offsetDistance along the normal, flipping direction when
		/// GetMultiplierBasedOnCamera reports a negative result for the segment midpoint.
		/// </summary>
		public static void OffsetPointsTowardsCamera(ref PointD pt0, ref PointD pt1, double offsetDistance, DisplayParams dp, PointD normal)
		{
			int toCameraMultiplier = LMC_OffsetAlongVec.GetMultiplierBasedOnCamera(PointD.GetMidPoint(pt0, pt1), dp, normal, CameraConstraint.TowardCamera);
			PointD vecToCamera = normal * offsetDistance;
			if (toCameraMultiplier < 0)
			{
				vecToCamera = -vecToCamera;
			}

			pt0 = pt0 + vecToCamera;
			pt1 = pt1 + vecToCamera;
		}

		/// <summary>
		/// The label is rise over run scaled by 1524, formatted by Converter and followed by a
		/// fixed suffix. Example: rise 500 over run 1000 gives slope 0.5 and pitch 762 before
		/// formatting; a zero run shows 0.
		/// </summary>
		private void RenderRoofPitch(DisplayParams dp)
		{
			var engine = dp.engine;
			engine.SetFillColor(SysCore.STDCOLOR_BLACK);
			//preslope
			if (!SlopeStringsAreCurrent)//prevent recalculations on every redraw
			{
				double height = Math.Abs(VertexPt.Z - PrePt.Z);
				double distance = VertexPt.Distance2D(PrePt);
				double slope = distance.EQ0() ? 0 : height / distance;
				double pitch = 1524.0 * slope;
				Converter.Rounding = SktUnitConvert.GetRoundingFromSKU(dp.view.MsrRounding);
				var slopeString = Converter.MakeString(pitch, Converter.Format);
				PreSlopeString = slopeString + " / 12\"";
				engine.GetTextSize(PreSlopeString, out double width, out _textHeight);
				var vecXY = PointD.ScaledVectorXY(VertexPt, PrePt, width * 0.5);
				// The anchor is raised above the edge midpoint by the text height plus 381, and
				// Pt1 lies half the text width along the edge, giving the segment the text
				// rotation is constrained to.
				double moveSlopePtZ = _textHeight + 381.0;
				PreSlopeStringPt0 = PointD.GetMidPoint(VertexPt, PrePt);
				PreSlopeStringPt0 = PreSlopeStringPt0.AddZ(moveSlopePtZ);
				PreSlopeStringPt1 = PreSlopeStringPt0 + vecXY;
			}
			var pt0 = PreSlopeStringPt0;
			var pt1 = PreSlopeStringPt1;
			// The camera offset is applied to copies on each draw, outside the cache, because the
			// camera side can change between redraws while the cached points do not.
			OffsetPointsTowardsCamera(ref pt0, ref pt1, _textHeight, dp, _editedPolyNormal);
			var matSlope = MeasurableHelper.GetTextRotationConstrainedToSegment(pt0, pt1, engine);

			engine.Text3D(PreSlopeString, pt1, matSlope, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);

			//pos slope
			if (!SlopeStringsAreCurrent)
			{
				double height = Math.Abs(VertexPt.Z - PostPt.Z);
				double distance = VertexPt.Distance2D(PostPt);
				double slope = distance.EQ0() ? 0 : height / distance;
				double pitch = 1524.0 * slope;
				var slopeStringPost = Converter.MakeString(pitch, Converter.Format);
				PostSlopeString = slopeStringPost + " / 12\"";
				engine.GetTextSize(PostSlopeString, out double width, out _textHeight);
				var vecXY = PointD.ScaledVectorXY(VertexPt, PostPt, width * 0.5);
				double moveSlopePtZ = _textHeight + 381.0;
				PostSlopeStringPt0 = PointD.GetMidPoint(VertexPt, PostPt);
				PostSlopeStringPt0 = PostSlopeStringPt0.AddZ(moveSlopePtZ);
				PostSlopeStringPt1 = PostSlopeStringPt0 + vecXY;
			}
			var pt2 = PostSlopeStringPt0;
			var pt3 = PostSlopeStringPt1;
			OffsetPointsTowardsCamera(ref pt2, ref pt3, _textHeight, dp, _editedPolyNormal);
			var matposSlope = MeasurableHelper.GetTextRotationConstrainedToSegment(pt2, pt3, engine);

			engine.Text3D(PostSlopeString, pt3, matposSlope, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
			// Set only after both labels have been built.
			SlopeStringsAreCurrent = true;
		}

		/// <summary>
		/// Example: rise 1000 over run 1000 gives Atan(1), 45 degrees from vertical, so 45 is
		/// shown.
		/// </summary>
		private void RenderRoofSlopeDegrees(DisplayParams dp)
		{
			var engine = dp.engine;
			//preslope
			if (!SlopeStringsAreCurrent)//prevent recalculations on every redraw
			{
				double height = Math.Abs(VertexPt.Z - PrePt.Z);
				double distance = VertexPt.Distance2D(PrePt);
				// Atan(run/rise) is the angle from vertical; 90 minus it gives the angle from
				// horizontal, and a flat edge takes a right angle so it shows 0.
				var angleRad = height.EQ0() ? Math.PI / 2 : Math.Atan(distance / height);
				double angleDeg = 90 - Angle.RadToDeg(angleRad);

				Converter.Rounding = SktUnitConvert.GetRoundingFromSKU(dp.view.MsrRounding);
				PreSlopeString = Converter.MakeString(angleDeg, Converter.Format);


				engine.GetTextSize(PreSlopeString, out double width, out _textHeight);
				var vecXY = PointD.ScaledVectorXY(VertexPt, PrePt, width * 0.5);
				double moveSlopePtZ = _textHeight + 381.0;
				PreSlopeStringPt0 = PointD.GetMidPoint(VertexPt, PrePt);
				PreSlopeStringPt0 = PreSlopeStringPt0.AddZ(moveSlopePtZ);
				PreSlopeStringPt1 = PreSlopeStringPt0 + vecXY;
			}
			var pt0 = PreSlopeStringPt0;
			var pt1 = PreSlopeStringPt1;
			OffsetPointsTowardsCamera(ref pt0, ref pt1, _textHeight, dp, _editedPolyNormal);
			var matSlope = MeasurableHelper.GetTextRotationConstrainedToSegment(PreSlopeStringPt0, PreSlopeStringPt1, engine);

			engine.Text3D(PreSlopeString, PreSlopeStringPt1, matSlope, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);

			//pos slope
			if (!SlopeStringsAreCurrent)
			{
				double height = Math.Abs(VertexPt.Z - PostPt.Z);
				double distance = VertexPt.Distance2D(PostPt);
				var angleRad = height.EQ0() ? Math.PI / 2 : Math.Atan(distance / height);
				double angleDeg = 90 - Angle.RadToDeg(angleRad);
				PostSlopeString = Converter.MakeString(angleDeg, Converter.Format);

				engine.GetTextSize(PostSlopeString, out double width, out _textHeight);
				var vecXY = PointD.ScaledVectorXY(VertexPt, PostPt, width * 0.5);
				double moveSlopePtZ = _textHeight + 381.0;
				PostSlopeStringPt0 = PointD.GetMidPoint(VertexPt, PostPt);
				PostSlopeStringPt0 = PostSlopeStringPt0.AddZ(moveSlopePtZ);
				PostSlopeStringPt1 = PostSlopeStringPt0 + vecXY;
			}
			var pt2 = PostSlopeStringPt0;
			var pt3 = PostSlopeStringPt1;
			OffsetPointsTowardsCamera(ref pt2, ref pt3, _textHeight, dp, _editedPolyNormal);
			var matposSlope = MeasurableHelper.GetTextRotationConstrainedToSegment(PostSlopeStringPt0, PostSlopeStringPt1, engine);

			engine.Text3D(PostSlopeString, PostSlopeStringPt1, matposSlope, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
			SlopeStringsAreCurrent = true;
		}

		/// <summary>
		/// Records where the last snap landed; CameraDisplay draws its guide lines from this point.
		/// </summary>
		private void EnableFeedback(PointD pt)
		{
			this.FeedBackLastSnappedPt = pt;
			this.FeedbackAllowed = true;
		}

		/// <summary>
		/// The IsPre flags are not reset; they are read only while their matching flag is set.
		/// </summary>
		private void DisableFeedback()
		{
			this.FeedbackAllowed = false;
			this.FeedbackMidLine = false;
			this.FeedbackMidLineHeight = false;
			this.FeedbackHeight = false;
			this.FeedbackPrePost2D = false;
			this.FeedbackAngles = false;
		}

		/// <summary>
		/// Draws slope labels for Peek and Valley vertices, in degrees when the view is metric and
		/// as pitch otherwise, then, after a successful snap, solid black guide lines for each
		/// feedback flag set; VerticalLine and Unknown draw nothing.
		/// </summary>
		public void CameraDisplay(DisplayParams dp)
		{
			if (dp is null || !_isValid)
			{
				return;
			}
			switch (VertexCase)
			{
				case VertexCaseEnum.Peek:
				case VertexCaseEnum.Valley:
				{
					if (dp.view.GetIsMetric())
					{
						RenderRoofSlopeDegrees(dp);
					}
					else
					{
						RenderRoofPitch(dp);
					}
					if (FeedbackAllowed)
					{
						PointD lineDisplacement = PointD.Origin;
						var ptPre = PrePt + lineDisplacement;
						var ptPost = PostPt + lineDisplacement;

						dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);

						dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
						dp.engine.SetLineWidth(1);
						if (FeedbackMidLine)
						{
							// Vertical guide through the mid point, spanning 7620 above and below
							// the snapped height.
							var midPtLow = MidPoint.SetZ(SnappedToHeight - 7620.0);
							var midPtHigh = MidPoint.SetZ(SnappedToHeight + 7620.0);
							dp.engine.Line(midPtLow, midPtHigh);
						}
						if (FeedbackHeight)
						{
							// Line from the matched neighbor to the snapped point, which shares
							// its Z, extended by 7620.
							LineSeg lnSeg = FeedbackHeightIsPre? new LineSeg(ptPre, FeedBackLastSnappedPt) : new LineSeg(ptPost, FeedBackLastSnappedPt);
							lnSeg = lnSeg.Extend(7620.0);
							dp.engine.Line(lnSeg);
						}
						if (FeedbackPrePost2D)
						{
							double stepUp;
							PointD threeDMovement;
							if (FeedbackPrePost2DIsPre)
							{
								// The snapped point shares this neighbor's X and Y, so the line is
								// vertical, reaching 7620 past the snapped point and 7620 beyond
								// the neighbor. Example: neighbor Z 0, snapped Z 1000 draws from
								// -7620 to 8620.
								stepUp = FeedBackLastSnappedPt.Z > ptPre.Z ? 7620.0 : -7620.0;
								threeDMovement = FeedBackLastSnappedPt.AddZ(stepUp);
								ptPre = ptPre.AddZ(-stepUp);
								dp.engine.Line(ptPre, threeDMovement);
							}
							else
							{
								stepUp = FeedBackLastSnappedPt.Z > ptPost.Z ? 7620.0 : -7620.0;
								threeDMovement = FeedBackLastSnappedPt.AddZ(stepUp);
								ptPost = ptPost.AddZ(-stepUp);
								dp.engine.Line(ptPost, threeDMovement);
							}
						}
					}
					break;
				}
				case VertexCaseEnum.VerticalLine:
				default:
					break;
			}
		}

		/// <summary>
		/// Converts the degree arguments to radians and defers to BuildListTangentsRad.
		/// </summary>
		public static double[] BuildListTangentsDeg(double initalAngleDeg, double finalAngleDeg, double stepSizeDeg)
		{
			double iniRad = Angle.DegToRad(initalAngleDeg);
			double finRad = Angle.DegToRad(finalAngleDeg);
			double stepRad = Angle.DegToRad(stepSizeDeg);

			return BuildListTangentsRad(iniRad, finRad, stepRad);
		}

		/// <summary>
		/// Creates a array of tangent values for the range and step size given
		/// </summary>
		/// <param name="initalAngleRad"></param>
		/// <param name="finalAngleRad"></param>
		/// <param name="stepSizeRad"></param>
		/// <returns></returns>
		public static double[] BuildListTangentsRad(double initalAngleRad, double finalAngleRad, double stepSizeRad)
		{
			// the number of steps. 
			int step = (int)((initalAngleRad - finalAngleRad) / stepSizeRad);
			// Example: 0 to 10 degrees by 5 gives (0 - 10) / 5 = -2, magnitude 2 plus 1, so three
			// entries; entry i holds tan(i * stepSizeRad): tan 0, tan 5 and tan 10 degrees.
			step = Math.Abs(step) + 1;
			double[] tangets = new double[step];
			for (int i = 0; i < step; ++i)
			{
				double angle = i * stepSizeRad;
				tangets[i] = Math.Tan(angle);
			}
			return tangets;
		}
		#endregion
	}
}
