/*
 * Implements the turret, N-sided, barrel and lock-handling parts of StdRoof2. Each SaveTurret_*
 * method walks numbered cases in order, starting at the caller's caseNum, and takes the first case
 * whose set of dependent properties has no lock. It writes back the case it took, reports that set
 * as auto-adjusted and hands the new value to a SetTurret_* solver. Each solver derives radius and
 * height with right-triangle geometry and changes _ridges[0].height, _ridgeCount, eave height or
 * the footprint only when trial is false, so a trial call just validates. The presentation part
 * maps properties to lock options, clears locks, and checks edited property sets per roof type,
 * flagging lock-outs.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Newtonsoft.Json;
using Sketch.Data.Res;
using System.Text.RegularExpressions;

namespace Sketch.Busi
{
	public partial class StdRoof2 : Roof2
	{
		#region properties

		#region Turret

		/// <summary>
		/// A larger incoming caseNum skips the earlier cases. Every case here lists EdgeLength, so
		/// a locked edge length always ends in RC_ALL_DEPENDS_LOCKED.
		/// </summary>
		private Result SaveTurret_Radius(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
		{
			autoAdjProps = null;

			// TUR r H00
			PropID[] props = {PropID.EdgeLength, PropID.HipLength, PropID.RafterLength, PropID.SlopeSingle};
			// PropsLocked uses Or mode, so a single locked property in the set rejects the case.
			if (caseNum <= 1 && !PropsLocked(props))
			{
				caseNum = 1;
				autoAdjProps = props;
				return SetTurret_RadiusNoneLocked(p.radius, trial);
			}

			// TUR r S00
			props = new PropID[] {PropID.EdgeLength, PropID.HipLength, PropID.RafterLength, PropID.PeakHeights};
			// Slope may stay fixed here because PeakHeights takes its place in the set of
			// properties allowed to change.
			if (caseNum <= 2 && !PropsLocked(props))
			{
				caseNum = 2;
				autoAdjProps = props;
				return SetTurret_RadiusSlopeLocked(p.radius, trial);
			}

			// TUR r 0L0
			props = new PropID[] {PropID.EdgeLength, PropID.HipLength, PropID.PeakHeights, PropID.SlopeSingle};
			if (caseNum <= 3 && !PropsLocked(props))
			{
				caseNum = 3;
				autoAdjProps = props;
				return SetTurret_RadiusRafterLengthLocked(p.radius, trial);
			}

			// TUR r 00H
			props = new PropID[] {PropID.EdgeLength, PropID.PeakHeights, PropID.RafterLength, PropID.SlopeSingle};
			if (caseNum <= 4 && !PropsLocked(props))
			{
				caseNum = 4;
				autoAdjProps = props;
				return SetTurret_RadiusHipLengthLocked(p.radius, trial);
			}

			return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
		}

		/// <summary>
		/// There is only one case, and it needs RidgeHeight unlocked.
		/// </summary>
		private Result SaveTurret_SegmCount(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
		{
			autoAdjProps = null;

			// TUR H0L
			PropID[] props = new PropID[] {PropID.RidgeHeight};
			if (caseNum <= 1 && !PropsLocked(props))
			{
				caseNum = 1;
				autoAdjProps = props;
				return SetTurret_SegmCount(p.segmCount, trial);
			}

			return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
		}

		/// <summary>
		/// Case 1 lets the peak move with the eave. Case 2 holds the peak and lets rafter, hip and
		/// slope change instead.
		/// </summary>
		private Result SaveTurret_EaveHeight(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
		{
			autoAdjProps = null;

			// TUR e 00S
			PropID[] props = new PropID[] {PropID.PeakHeights};
			if (caseNum <= 1 && !PropsLocked(props))
			{
				caseNum = 1;
				autoAdjProps = props;
				return SetTurret_EaveHeightNoneLocked(p.eaveLeft, trial);
			}

			// TUR e H00
			props = new PropID[] { PropID.RafterLength, PropID.HipLength, PropID.SlopeSingle };
			if (caseNum <= 2 && !PropsLocked(props))
			{
				caseNum = 2;
				autoAdjProps = props;
				return SetTurret_EaveHeightRidgeHeightLocked(p.eaveLeft, trial);
			}


			return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
		}

		/// <summary>
		/// The candidate height is checked through the slope it would produce. Too shallow and too
		/// steep both return RC_NEGATIVE_SLOPE. The height is stored as given, with no eave height
		/// added.
		/// </summary>
		private Result SetTurret_HeightNoneLocked(double height, bool trial)
		{
			double slope = CalcTurretSlope(height);
			if (slope < DimDefs.MinRoofSlope ||
			    slope > DimDefs.MaxRoofSlope)
				return new Result(ResultCodes.RC_NEGATIVE_SLOPE);

			if (!trial)
			{
				_ridges[0].height = height;
				_ridgeCount = 1;
			}
			return new Result(ResultCodes.RC_OK);
		}

		/// <summary>
		/// The stored slope goes through degrees and then radians, and the radius is the adjacent
		/// side: at 45° a height of 3000 gives a radius of 3000.
		/// </summary>
		private Result SetTurret_HeightSlopeLocked(double height, bool trial)
		{
			double slope = CalcTurretSlope(); // slope unchanged
			slope = Angle.DegToRad(SysCore.SlopeToDegree(slope));
			double radius = height/Math.Tan(slope);

			if (!trial)
			{
				_ridges[0].height = height;
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The rafter is the hypotenuse over radius and height, so the height must stay below it.
		/// For example, rafter 5000 and height 3000 give radius 4000.
		/// </summary>
		private Result SetTurret_HeightRafterLengthLocked(double height, bool trial)
		{
			double rafterLen = CalcTurretRafterLength();
			if (height >= rafterLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double radius = Math.Sqrt(rafterLen*rafterLen - height*height);
			if (!trial)
			{
				_ridges[0].height = height;
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The same right triangle is built with the hip as hypotenuse. It passes true to
		/// SetTurretFP, like the edge-length solvers do with the value from
		/// CalcTurretRadiusVertFromEdgeLength.
		/// </summary>
		private Result SetTurret_HeightHipLengthLocked(double height, bool trial)
		{
			double hipLen = CalcTurretHipLength();
			if (height >= hipLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double radius = Math.Sqrt(hipLen*hipLen - height*height);
			if (!trial)
			{
				_ridges[0].height = height;
				_ridgeCount = 1;
				SetTurretFP(radius, true);
			}
			return new Result();
		}

		/// <summary>
		/// The rise uses the same radius*slope/1524 scaling as SetTurret_RadiusSlopeLocked, and the
		/// eave height of side A is added before storing.
		/// </summary>
		private Result SetTurret_SlopeNoneLocked(double slope, bool trial)
		{
			double height = CalcTurretRadius()*slope/1524;
			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
			}
			return new Result();
		}

		/// <summary>
		/// The helper returns the radius and gives the rise through its out parameter. The rise is
		/// then lifted by the side A eave height.
		/// </summary>
		private Result SetTurret_SlopeHipLengthLocked(double slope, bool trial)
		{
			double hipLen = CalcTurretHipLength();
			double height;
			double radius = CalcTurretRadiusFromHipLengthAndSlope(hipLen, slope, out height);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// Despite its name, tanAlpha holds the slope angle in radians. The stored peak height
		/// serves as the rise over the new radius.
		/// </summary>
		private Result SetTurret_SlopePeakHeightLocked(double slope, bool trial)
		{
			double tanAlpha = Angle.DegToRad(SysCore.SlopeToDegree(slope));
			double radius = _ridges[0].height/Math.Tan(tanAlpha);
			if (!trial)
			{
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The fixed rafter is split into run and rise: rafter 5000 at about 36.87° gives radius
		/// 4000 and rise 3000.
		/// </summary>
		private Result SetTurret_SlopeRafterLengthLocked(double slope, bool trial)
		{
			double rl = CalcTurretRafterLength();
			double angle = Angle.DegToRad(SysCore.SlopeToDegree(slope));
			double radius = rl*Math.Cos(angle);
			double rh = rl*Math.Sin(angle);
			if (!trial)
			{
				_ridges[0].height = rh + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The rise comes from Pythagoras, and the side A eave is added before the slope check, so
		/// CalcTurretSlope sees the full height. _ridgeCount is left as it is.
		/// </summary>
		private Result SetTurret_RafterLenNoneLocked(double rafterLen, bool trial)
		{
			double radius = CalcTurretRadius();
			if (rafterLen <= radius)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(rafterLen*rafterLen - radius*radius);
			height += GetEaveHeight(Side.A);
			double slope = CalcTurretSlope(height);
			if (slope < DimDefs.MinRoofSlope ||
			    slope > DimDefs.MaxRoofSlope)
				return new Result(ResultCodes.RC_NEGATIVE_SLOPE);

			if (!trial)
			{
				_ridges[0].height = height;
			}
			return new Result();
		}

		private Result SetTurret_RafterLenSlopeLocked(double rafterLen, bool trial)
		{
			double slope = CalcTurretSlope(); // slope unchanged
			slope = Angle.DegToRad(SysCore.SlopeToDegree(slope));
			double height = rafterLen*Math.Sin(slope);
			double radius = rafterLen*Math.Cos(slope);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The new radius is the remaining leg when the stored peak height is the other leg.
		/// </summary>
		private Result SetTurret_RafterLenPeakHeightLocked(double rafterLen, bool trial)
		{
			if (rafterLen <= _ridges[0].height)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double radius = Math.Sqrt(rafterLen*rafterLen - _ridges[0].height*_ridges[0].height);
			if (!trial)
			{
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// Hip, rafter and half an edge form a right triangle on the face. The radius then follows
		/// from half the centre angle per segment. With 8 segments, hip 5000 and rafter 4800, half
		/// the edge is 1400, the radius is 1400/tan 22.5° ≈ 3380 and the rise ≈ 3408.
		/// </summary>
		private Result SetTurret_RafterLenHipLengthLocked(double rafterLen, bool trial)
		{
			double hipLen = CalcTurretHipLength();
			if (rafterLen >= hipLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double edgeLenHalf = Math.Sqrt(hipLen*hipLen - rafterLen*rafterLen);
			double alpha = (2*Math.PI/_segmCount)/2;
			double radius = edgeLenHalf/Math.Tan(alpha);

			// A radius at or above the rafter length would leave no real rise.
			if (radius >= rafterLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(rafterLen*rafterLen - radius*radius);
			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The value named ridgeLen is the new hip length. It is reduced to a rafter length by
		/// removing half the current edge, then checked and stored through
		/// SetTurret_RafterLenNoneLocked.
		/// </summary>
		private Result SetTurret_HipLengthNoneLocked(double ridgeLen, bool trial)
		{
			double edgeLenHalf = CalcTurretSegmLength()/2;
			if (ridgeLen <= edgeLenHalf)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double rafterLen = Math.Sqrt(ridgeLen*ridgeLen - edgeLenHalf*edgeLenHalf);
			return SetTurret_RafterLenNoneLocked(rafterLen, trial);
		}

		private Result SetTurret_HipLengthSlopeLocked(double ridgeLen, bool trial)
		{
			double height;
			// The helper turns the new hip length and the current slope into a radius and a rise,
			// as in SetTurret_SlopeHipLengthLocked.
			double slope = CalcTurretSlope(); // Slope remains unchanged.
			double radius = CalcTurretRadiusFromHipLengthAndSlope(ridgeLen, slope, out height);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		private Result SetTurret_HipLengthPeakHeightLocked(double ridgeLen, bool trial)
		{
			if (ridgeLen <= _ridges[0].height)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			// This is the tangent of half the centre angle, the ratio of half an edge to the
			// radius.
			double tanAlpha = Math.Tan(2*Math.PI/_segmCount/2);

			// Here hip² = radius² + (radius·tanα)² + height², so radius² = (hip² − height²)/(1 +
			// tan²α).
			double radius = Math.Sqrt((ridgeLen*ridgeLen - _ridges[0].height*_ridges[0].height)/(1 + tanAlpha*tanAlpha));
			if (!trial)
			{
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		private Result SetTurret_HipLengthRafterLengthLocked(double ridgeLen, bool trial)
		{
			// Same derivation as SetTurret_RafterLenHipLengthLocked, with the hip as the changed
			// value and the rafter held.
			double rafterLen = CalcTurretRafterLength(); // Rafter length remains unchanged.
			if (ridgeLen <= rafterLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double edgeLenHalf = Math.Sqrt(ridgeLen*ridgeLen - rafterLen*rafterLen);
			double alpha = (2*Math.PI/_segmCount)/2;
			double radius = edgeLenHalf/Math.Tan(alpha);

			if (radius >= rafterLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(rafterLen*rafterLen - radius*radius);
			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// Only the footprint changes. The radius from the edge length is passed with the true
		/// flag, and the peak height is untouched.
		/// </summary>
		private Result SetTurret_EdgeLengthNoneLocked(double edgeLen, bool trial)
		{
			double radius = CalcTurretRadiusVertFromEdgeLength(edgeLen);

			if (!trial)
			{
				SetTurretFP(radius, true);
			}

			return new Result();
		}

		private Result SetTurret_EdgeLengthSlopeLocked(double edgeLen, bool trial)
		{
			double slope = CalcTurretSlope(); // Slope remains unchanged.
			double radiusVert = CalcTurretRadiusVertFromEdgeLength(edgeLen);
			// The radius from the edge length, half the edge and the horizontal radius form a
			// right triangle. For example, 2500 and an edge of 1400 give sqrt(2500² − 700²) =
			// 2400.
			double radiusHorz =
				Math.Sqrt(radiusVert*radiusVert -
				          edgeLen*0.5*(edgeLen*0.5));

			slope = Angle.DegToRad(SysCore.SlopeToDegree(slope));
			double height = radiusHorz*Math.Tan(slope);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				SetTurretFP(radiusHorz, false);
			}
			return new Result();
		}

		private Result SetTurret_EdgeLengthRafterLengthLocked(double edgeLen, bool trial)
		{
			// The horizontal radius is built as in SetTurret_EdgeLengthSlopeLocked. The held
			// rafter must exceed it for a real rise to exist.
			double rafterLen = CalcTurretRafterLength();
			double radiusVert = CalcTurretRadiusVertFromEdgeLength(edgeLen);
			double radiusHorz =
				Math.Sqrt(radiusVert*radiusVert -
				          edgeLen*0.5*(edgeLen*0.5));

			if (radiusHorz >= rafterLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(rafterLen*rafterLen - radiusHorz*radiusHorz);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				SetTurretFP(radiusHorz, false);
			}
			return new Result();
		}

		/// <summary>
		/// The hip is taken as the hypotenuse over the radius from the edge length and the rise.
		/// This is why the footprint is set with the true flag.
		/// </summary>
		private Result SetTurret_EdgeLengthHipLengthLocked(double edgeLen, bool trial)
		{
			double hipLen = CalcTurretHipLength();
			double radius = CalcTurretRadiusVertFromEdgeLength(edgeLen);

			if (radius >= hipLen)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(hipLen*hipLen - radius*radius);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				SetTurretFP(radius, true);
			}
			return new Result();
		}

		/// <summary>
		/// The stored peak height is kept, and the new radius is accepted only if the resulting
		/// slope stays within the DimDefs limits.
		/// </summary>
		private Result SetTurret_RadiusNoneLocked(double radius, bool trial)
		{
			double height = _ridges[0].height;
			double slope = height/radius*1524;

			if (slope < DimDefs.MinRoofSlope || slope > DimDefs.MaxRoofSlope)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			if (!trial)
				SetTurretFP(radius, false);

			return new Result();
		}

		/// <summary>
		/// The slope is held, so the rise grows in proportion to the radius before the side A eave
		/// is added.
		/// </summary>
		private Result SetTurret_RadiusSlopeLocked(double radius, bool trial)
		{
			double slope = CalcTurretSlope();
			double height = radius*slope/1524;

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The hip is the diagonal of the radius, half an edge and the rise. The check rejects
		/// radii that leave no positive rise under the squared hip.
		/// </summary>
		private Result SetTurret_RadiusHipLengthLocked(double radius, bool trial)
		{
			double hipLen = CalcTurretHipLength();
			double alpha = (2*Math.PI/_segmCount)/2;
			double edgeLenHalf = radius*Math.Tan(alpha);

			if (hipLen*hipLen <= radius*radius + edgeLenHalf*edgeLenHalf)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(
				hipLen*hipLen - radius*radius - edgeLenHalf*edgeLenHalf);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The held rafter is the hypotenuse, so the radius must stay below it.
		/// </summary>
		private Result SetTurret_RadiusRafterLengthLocked(double radius, bool trial)
		{
			double rafterLen = CalcTurretRafterLength();
			if (rafterLen <= radius)
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			double height = Math.Sqrt(rafterLen*rafterLen - radius*radius);

			if (!trial)
			{
				_ridges[0].height = height + GetEaveHeight(Side.A);
				_ridgeCount = 1;
				SetTurretFP(radius, false);
			}
			return new Result();
		}

		/// <summary>
		/// The peak shifts by the same amount as the eave, which keeps the rise constant: eave 2400
		/// to 2700 with peak 5400 moves the peak to 5700.
		/// </summary>
		private Result SetTurret_EaveHeightNoneLocked(double eaveHeight, bool trial)
		{
			double heightDelta = eaveHeight - GetEaveHeight(Side.A);

			if (!trial)
			{
				_ridges[0].height = _ridges[0].height + heightDelta;
				SetEaveHeight(Side.A, eaveHeight);
			}

			return new Result(ResultCodes.RC_OK);
		}

		/// <summary>
		/// The peak stays fixed, so the new eave must stay strictly below the stored peak height.
		/// </summary>
		private Result SetTurret_EaveHeightRidgeHeightLocked(double eaveHeight, bool trial)
		{
			if (eaveHeight >= _ridges[0].height)
			{
				return new Result(ResultCodes.RC_VALIDATION_FAILED);
			}

			if (!trial)
			{
				SetEaveHeight(Side.A, eaveHeight);
			}

			return new Result(ResultCodes.RC_OK);
		}

		/// <summary>
		/// The bounds are inclusive. Wall faces are cleared before the count changes. The radius is
		/// read after the new count is stored, and the footprint width is set to twice that radius.
		/// </summary>
		private Result SetTurret_SegmCount(int segmCount, bool trial)
		{
			if (segmCount >= DimDefs.MinSegmentCount && segmCount <= DimDefs.MaxSegmentCount)
			{
				if (!trial)
				{
					_faces.Clear(); // Clear wall faces since ridge line change means change of wall faces.

					_segmCount = segmCount;
					double radius = CalcTurretRadius();
					SetTurretFPWidth(radius*2, true);
				}
			}
			else
				return new Result(ResultCodes.RC_VALIDATION_FAILED);

			return new Result(ResultCodes.RC_OK);
		}

		/// <summary>
		/// Only walls that carry a roof face receive the slope. A trial call changes nothing.
		/// </summary>
		private Result SaveNSidedSlope(bool trial, double newSlope)
		{
			if (!trial)
			{
				foreach (RoofWall wall in GetWalls())
				{
					if (wall.HasRoofFace)
						wall.RoofFaceSlope = newSlope;
				}
			}

			return new Result();
		}

		/// <summary>
		/// Besides the walls' roof faces, both roof sides A and B get the new eave height.
		/// </summary>
		private Result SaveNSidedEaveHeight(bool trial, double newEaveHeight)
		{
			if (!trial)
			{
				foreach (RoofWall wall in GetWalls())
				{
					if (wall.HasRoofFace)
						wall.RoofFaceEaveHeight = newEaveHeight;
				}
				SetEaveHeight(Side.A, newEaveHeight);
				SetEaveHeight(Side.B, newEaveHeight);
			}

			return new Result();
		}

		#endregion

		#region Barrel

		/// <summary>
		/// A snapshot is taken first because OffsetFPSide changes the footprint before
		/// SetBarrelArch runs. Restoring it on trial or error leaves the roof as it was. For
		/// example, width 6000 and span 7000 move sides 0 and 2 by 500 each.
		/// </summary>
		private Result SaveBarrel(bool trial, double span, double eaveHeight, double barrelHeight)
		{
			StdRoof2 orgRoof = this.CloneKeepIDs<StdRoof2>();
			double width = CalcWidth();

			if (!width.EQ(span))
			{
				double moveEach = (span - width)/2;
				OffsetFPSide(0, moveEach);
				OffsetFPSide(2, moveEach);
			}

			//	Set span, eave height, and barrel height.
			Result result = SetBarrelArch(span, eaveHeight, barrelHeight, trial);

			if (trial || result.IsError())
			{
				// 	Clear barrel face and recover original values.
				CopyFromKeepIDs(orgRoof);
			}
			return result;
		}

		#endregion

		#endregion

		#region Presentation

		/// <summary>
		/// EaveHeightSingle reports a lock state only for gambrel and turret roofs. Left and right
		/// eave heights report one for every type except barrel and gambrel. SegmCount and any
		/// unlisted property report None.
		/// </summary>
		public LockOptions GetLockedSetting(PropID propID)
		{
			switch (propID)
			{
				case PropID.EaveHeightSingle:
					if (_roofType == RoofType.Gambrel || _roofType == RoofType.Turret)
						goto case PropID.SlopeSingle;
					break;

				case PropID.EaveHeightLeft:
				case PropID.EaveHeightRight:
					if (_roofType != RoofType.Barrel &&
					    _roofType != RoofType.Gambrel)
						goto case PropID.SlopeSingle;

					break;

				case PropID.SegmCount:
					return LockOptions.None;

				case PropID.SlopeSingle:
				case PropID.Slope:
				case PropID.SlopeLeft:
				case PropID.SlopeRight:
				case PropID.SlopeUpper:
				case PropID.SlopeLower:
				case PropID.SlopeSame:
				case PropID.RafterLength:
				case PropID.RafterLeft:
				case PropID.RafterRight:
				case PropID.RafterLengthUpper:
				case PropID.RafterLengthLower:
				case PropID.RidgeHeight:
				case PropID.RidgeLeft:
				case PropID.RidgeRight:
				case PropID.HipLength:
				case PropID.EdgeLength:
				case PropID.Radius:
				case PropID.PeakHeights:
				case PropID.RoofSpan:
				case PropID.UpperRidgeHeight:
				case PropID.LowerRidgeHeight:
				case PropID.LowerRidgeDistance:
					if (IsPropertyLocked(propID))
						return LockOptions.Locked;
					else
						return LockOptions.Unlocked;
			}
			return LockOptions.None;
		}

		/// <summary>
		/// Resets every listed lock flag, grouped by roof family, so no earlier lock can veto the
		/// auto-adjust cases.
		/// </summary>
		public void ClearRoofPropLocks()
		{
			SetPropertyLocked(PropID.RidgeHeight, false);
			SetPropertyLocked(PropID.RidgeLeft, false);
			SetPropertyLocked(PropID.RidgeRight, false);
			SetPropertyLocked(PropID.RoofSpan, false);
			SetPropertyLocked(PropID.RafterLeft, false);
			SetPropertyLocked(PropID.RafterRight, false);

			SetPropertyLocked(PropID.SlopeSame, false);
			SetPropertyLocked(PropID.SlopeLeft, false);
			SetPropertyLocked(PropID.SlopeRight, false);
			SetPropertyLocked(PropID.Slope, false);
			SetPropertyLocked(PropID.SlopeSingle, false);
			SetPropertyLocked(PropID.RafterLength, false);
			SetPropertyLocked(PropID.HipWidth, false);

			// Gambrel roof
			SetPropertyLocked(PropID.EaveHeightSingle, false);
			SetPropertyLocked(PropID.EaveHeightLeft, false);
			SetPropertyLocked(PropID.EaveHeightRight, false);

			// Turret roof
			SetPropertyLocked(PropID.Radius, false);
			SetPropertyLocked(PropID.PeakHeights, false);
			SetPropertyLocked(PropID.HipLength, false);
			SetPropertyLocked(PropID.SegmCount, false);
			SetPropertyLocked(PropID.EdgeLength, false);
			
			// Roof locking for gambrel & shed combo.
			SetPropertyLocked(PropID.SlopeUpper, false);
			SetPropertyLocked(PropID.SlopeLower, false);
			SetPropertyLocked(PropID.UpperRidgeHeight, false);
			SetPropertyLocked(PropID.LowerRidgeHeight, false);
			SetPropertyLocked(PropID.LowerRidgeDistance, false);
			SetPropertyLocked(PropID.RafterLengthUpper, false);
			SetPropertyLocked(PropID.RafterLengthLower, false);
		}

		private bool PropsLocked(PropID[] ids)
		{
			return PropsLocked(CmpMode.Or, ids);
		}

		/// <summary>
		/// In Or mode it returns true at the first locked id, and in And mode false at the first
		/// unlocked one. The break only leaves the switch. An empty array gives false for Or and
		/// true for And.
		/// </summary>
		private bool PropsLocked(CmpMode mode, PropID[] ids)
		{
			bool? result = null;
			foreach (PropID id in ids)
			{
				switch (mode)
				{
					case CmpMode.Or:
						result = IsPropertyLocked(id);
						if (result == true)
							return true;
						break;

					case CmpMode.And:
						result = IsPropertyLocked(id);
						if (result == false)
							return false;
						break;
				}
			}

			if (result == null)
				result = (mode == CmpMode.And);

			return (bool) result;
		}

		private static void SetAutoAdjMessage(Properties dependentProps, PropID id1)
		{
			SetAutoAdjMessage(dependentProps, new[] {id1});
		}

		private static void SetAutoAdjMessage(Properties dependentProps, PropID id1, PropID id2)
		{
			SetAutoAdjMessage(dependentProps, new[] {id1, id2});
		}

		/// <summary>
		/// Ids that have no property in dependentProps are skipped. Each one found is marked
		/// AutoAdjust and given the auto-adjusted message.
		/// </summary>
		private static void SetAutoAdjMessage(Properties dependentProps, PropID[] ids)
		{
			if (dependentProps == null || ids == null || ids.Length == 0)
				return;

			foreach (PropID id in ids)
			{
				Property prop = dependentProps.Find(id);
				if (prop != null)
				{
					prop.State = PropState.AutoAdjust;
					prop.ErrorMessage = string.Format(RS.ROOF_PROPS_AUTO_ADJUSTED);
				}
			}
		}

		// Slope and roof span are adjusted according to changes of peak position, eave height, and ridge height. 
		private Result SetSingleRidge_AllSlopeAdjustSpanAndEave(SaveSingleRidgeParams p, bool rightEaveLocked, bool trial)
		{
			// halfWidth is the distance from the current peak to footprint side 2, and
			// oldPeakDistance is the distance from side 0.
			double width = CalcWidth();
			double oldPeakDistance = width*_ridges[0].position;
			double halfWidth = width - oldPeakDistance;

			double newSpan;
			double newPeakDistance;
			double newPeakHeight;

			double leftRidgeDistance;
			double rightRidgeDistance;
			// rightEaveLocked changes which out parameter of the two CalcSpanFromRafterLength
			// calls gets which value, and which rafter sets the eave offset.
			if (!rightEaveLocked)
			{
				newSpan = CalcSpanFromRafterLength(p.slopeLeft, p.rafterLeft, 0, out leftRidgeDistance);
				rightRidgeDistance = CalcSpanFromRafterLength(p.slopeLeft, p.rafterRight, 1, out newPeakHeight);

				newPeakDistance = leftRidgeDistance - CalcHeightFromRafterLenAndSlope(p.rafterRight, p.slopeLeft);
			}
			else
			{
				rightRidgeDistance = CalcSpanFromRafterLength(p.slopeLeft, p.rafterRight, 1, out leftRidgeDistance);
				newSpan = CalcSpanFromRafterLength(p.slopeLeft, p.rafterLeft, 0, out newPeakHeight);

				newPeakDistance = leftRidgeDistance - CalcHeightFromRafterLenAndSlope(p.rafterLeft, p.slopeLeft);
			}

			if (!trial)
			{
				SetRidgeHeight(0, leftRidgeDistance);
				// The position is stored as a fraction of the full span: 4000 and 6000 give 0.4.
				SetRidgePosition(0, newSpan/(newSpan + rightRidgeDistance));
				SetEaveHeight(rightEaveLocked ? Side.A : Side.B, newPeakDistance); // h - (h - v) = v

				LineSeg ridgeLine;
				// The ridge line is read after the ridge is updated, so both footprint sides are
				// offset against the new ridge.
				GetRidgeLine(out ridgeLine, 0, false);

				OffsetFPSide(0, newSpan - oldPeakDistance, ridgeLine);
				OffsetFPSide(2, rightRidgeDistance - halfWidth, ridgeLine);
			}

			return new Result();
		}

		/// <summary>
		/// Shed, barrel and combined roofs need the edited property in props for their checks. For
		/// barrel it is removed again afterwards. For unmatched types the result comes from the
		/// base check.
		/// </summary>
		public override Result ArePropertyValuesValid(Property prop, Properties props)
		{
			Result result = base.ArePropertyValuesValid(props);

			if (_roofType == RoofType.Shed ||
			    _roofType == RoofType.Barrel ||
			    _roofType == RoofType.CombinedRoofs)
			{
				props.Add(prop);
			}
			bool b = false;

			UpdateType updateType = UpdateType.Init;
			switch (_roofType)
			{
				case RoofType.Gable:
					if (SetSingleRidgeProperties(true, prop, props, ref updateType, out result)) break;
					break;

				case RoofType.Shed:
					if (SetShedProperties(true, prop, props, ref updateType, out result)) break;
					break;
				
				case RoofType.CombinedRoofs:
					if (SetShedProperties(true, prop, props, ref updateType, out result) ||
					    SetHipProperties(true, prop, ref updateType, out result))
						break;
					break;

				case RoofType.Hip:
				case RoofType.Valley:
				case RoofType.Shed_Hip:
					// The hip handler runs when the single-ridge handler does not claim the
					// property, and always for EaveHeightAll.
					if (!SetSingleRidgeProperties(true, prop, props, ref updateType, out result) ||
					    prop.ID == PropID.EaveHeightAll)
					{
						SetHipProperties(true, prop, ref updateType, out result);
					}
					break;

				case RoofType.Gambrel:
					b = SetGambrelProperties(prop, props, ref updateType, true, out result);
					break;

				case RoofType.Barrel:
					b = AreBarrelPropsValid(props);
					break;

				case RoofType.Turret:
					SetTurretProperties(true, prop, props, ref updateType, out result);
					break;
			}

			if (_roofType == RoofType.Barrel)
			{
				result.Set(b? ResultCodes.RC_OK : ResultCodes.RC_VALIDATION_FAILED);
				props.Remove(prop);
			}
			else
			{
				// On a lock-out, each locked property in the set is marked invalid with the lock
				// message. Any other property left invalid from an earlier check is reset to OK.
				bool lockOut = (result.Code == ResultCodes.RC_ALL_DEPENDS_LOCKED);
				foreach (Property property in props)
				{
					if (lockOut && property.LockState == LockOptions.Locked)
					{
						property.State = PropState.Invalid;
						property.ErrorMessage =  RS.ROOF_PROPS_ALL_LOCKED_MESSAGE;
					}
					else if (property.State == PropState.Invalid)
					{
						property.State = PropState.OK;
					}
				}
				prop.State = lockOut? 
					PropState.Invalid : PropState.OK;
				prop.ErrorMessage = lockOut? 
					RS.ROOF_PROPS_ALL_LOCKED_MESSAGE : result.Desc;
			}

			return result;
		}

		/// <summary>
		/// The eave height is negated when its option flag is false. b is true when the set is
		/// invalid: eave 3000 against barrel 2500 fails, but with the flag false, −3000 passes.
		/// Every property gets the same state.
		/// </summary>
		private static bool AreBarrelPropsValid(Properties props)
		{
			double barrelHeight = 0;
			double eaveHeight = 0;
			bool b;
			foreach (Property property in props)
			{
				switch (property.ID)
				{
					case PropID.EaveHeightSingle:
						eaveHeight = ((MeasureWithOpt) property.Value).Value;
						if (!(bool) ((MeasureWithOpt) property.Value).OptValue) eaveHeight = -eaveHeight;
						break;
					
					case PropID.BarrelHeight:
						barrelHeight = (double) property.Value;
						break;
				}
			}

			b = eaveHeight.GE(barrelHeight);
			foreach (Property property in props)
			{
				property.State = b ? PropState.Invalid : PropState.OK;
				if (b)
				{
					property.ErrorMessage =  RS.INVALID_BARREL_ROOF;
				}
			}
			return !b;
		}

		/// <summary>
		/// The pattern needs F, at least one digit and at least one more word character.
		/// Backtracking makes "F12" match, while "F1" fails.
		/// </summary>
		public static bool IsFaceVar(string var)
		{
			return Regex.IsMatch(var, @"^F[0-9]+\w+$");
		}

		/// <summary>
		/// Adds five fixed variable names from vars into accumVars through AccumulateVar.
		/// </summary>
		public override void AccumulateVars(SketchVars vars, SketchVars accumVars)
		{
			AccumulateVar("SF", vars, accumVars);
			AccumulateVar("SQ", vars, accumVars);
			AccumulateVar("M2", vars, accumVars);
			AccumulateVar("P", vars, accumVars);
			AccumulateVar("R", vars, accumVars);
		}

		#endregion
	}
}
