/*
 * Draws a standard roof in plan and camera views, reports invalid configurations as hover
 * tooltips, and builds, places and edits the roof's linear measurements. Both display methods
 * regenerate the roof surfaces through UpdateRoofSurfaces while Dirty, then hand off to the base
 * class. GetMeasurements creates LinearMeasurement objects whose IDs combine MEASURE_TYPE flags,
 * and for some types an index in the low bits. GetLinearMeasurement decodes the same IDs to
 * compute endpoints, and MeasurementEdit decodes them again to turn an edited value into a
 * property set. Any change to the ID encoding must therefore be made in all three methods.
 */
using System;
using System.Collections.Generic;

using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi {

/// <summary>
/// Represents any standard roof style (hip, flat, etc).
/// </summary>
public partial class StdRoof2 : Roof2
{
/// <summary>
/// Display bits of a roof measurement (LinearMeasurement's display flags), which no version of
/// the tree declares. LinearMeasurement reads 0x1 and 0x2 as the arrows at its two ends, so
/// ARROW_BOTH is both and ARROW_EITHER the first; the others are assigned here as bits that
/// LinearMeasurement does not otherwise use.
/// </summary>
[Flags]
private enum MsrDispFlag : uint
	{
	ARROW_EITHER		= 0x1,
	/// <summary>
	/// ARROW_BOTH contains the ARROW_EITHER bit, so setting ARROW_BOTH also sets ARROW_EITHER.
	/// </summary>
	ARROW_BOTH			= 0x1 | 0x2,
	/// <summary>
	/// TABBED, INVERT_DIRECTION, DASHED and OVERALL are single bits above the two arrow bits, so
	/// they can be ORed with either arrow value, as GetLinearMeasurement does for the hip
	/// measurement.
	/// </summary>
	TABBED				= 0x10,
	INVERT_DIRECTION	= 0x20,
	DASHED				= 0x40,
	OVERALL				= 0x80
	}
																			 

/// <summary />
public override void PlanDisplay(DisplayParams dp)
	{
	// HIDE skips all drawing; OUTLINE still draws the base element but suppresses the face labels
	// further down.
	SelectiveViewMode mode = GetSelectiveViewMode(_piElementType,_piElementClass,dp,false);
	if (mode==SelectiveViewMode.HIDE) // Hide it for selctive view
		return;

	// Returning here also skips the surface update, so in inspection mode the faces are not
	// regenerated.
	if (dp.view.ImageInspectionModeIsOn())	// Not permitted
		return;

	// Forge must be called AFTER inspection check above but BEFORE the render '
	// stage to avoid infinite loop on init.
	// For performance, only generate faces as needed (dirty), and only ones that
	// are not brand new.
	if (Dirty)
		{
		// When the FPNoSecElems display flag is on, forgeFaces is false, and that value is passed
		// for both face-generation arguments of UpdateRoofSurfaces.
		bool forgeFaces		= !SktMath.IsFlagOn(dp.dispFlags,
			(uint)ComponentDisplayFlags.FPNoSecElems);
		UpdateRoofSurfaces(GetLevel(),true,
			forgeFaces, forgeFaces, false);
		}

	// The base element is drawn first; labels and arrows below are drawn after the engine's Z
	// order is set to 8.
	base.PlanDisplay(dp);
	dp.engine.SetZOrder(8);

//			   Draw, label FP Face Polygons
	RenderFillType fillType;

	// line
	if (!SktMath.IsFlagOn(dp.dispFlags,(uint)ComponentDisplayFlags.InvisibleLines) &&
		!dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.IdOnly) &&
		mode!=SelectiveViewMode.OUTLINE)
		{
		// If StandardSetDrawProps returns false, no face labels or arrows are drawn at all.
		if (StandardSetDrawProps(dp, (int)DrawingProps.ROOF_FACE, out fillType))
			{
			Face face;					// For each face
			string str;
			RoofType roofType = RoofType;
			// One bold text setup at normal font size is applied to the engine once and shared by
			// every label drawn below.
			TextDrawProps tdp = new TextDrawProps(dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false));
			tdp.style = RenderFontStyle.BOLD;
			tdp.SetProps(dp.engine);

			// For Crackerbox Hip Roof, Union the Face //0~5 into one Text
			if (roofType == RoofType.Crackerbox)
			{
				// Starting from Int32.MaxValue, the loop keeps the smallest shared face ID; for
				// face IDs 3, 1 and 5 the label uses 1.
				SktFaceID tempID = (SktFaceID)Int32.MaxValue;

				foreach (Face faceItem in _faces)
				{
					SktFaceID id = faceItem.GetFaceSharedID();

					if (id < tempID)
						tempID = id;
				}

				str = IDMethods.ToFaceName(tempID);
				// The single label is drawn at the seventh face's label position, and only when
				// there are more than six faces; the return skips the per-face loop entirely.
				if (_faces.Count > 6)
					dp.engine.Text(str, _faces[6].labelPos, out _, out _,
						SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
				return;
			}

			bool isHalfHip	= IsHalfHip;
			bool hasOppRoof = false;
			// hasOppRoof is passed by ref to GetFaceLabelText, so its value carries from one face
			// to the next within this loop.
			for (int i=0; i<_faces.Count; i++)
			{
				face = _faces[i];

				// Faces with no shared subfaces get neither labels nor arrows.
				if (face.GetSharedSubfaces().Count == 0)
					continue;		// Face has been split

				// Because && binds tighter than ||, the face is labelled when both FPNoFaceLabels
				// and FPNoAnno are off, or when dp.attachRef.var differs from this face's name,
				// whatever the flags are.
				if (!SktMath.IsFlagOn(dp.dispFlags,
						(uint)ComponentDisplayFlags.FPNoFaceLabels) &&
					!SktMath.IsFlagOn(dp.dispFlags,
						(uint)ComponentDisplayFlags.FPNoAnno) ||
					dp.attachRef.var!=IDMethods.ToFaceName(face.GetFaceSharedID()))
					{
					bool isOverhanging = false;
					string text;
					// str receives the face name label and text receives the extra label text; an
					// empty text skips the extra label.
					GetFaceLabelText(face, i, isHalfHip, ref hasOppRoof, roofType, out str, out text);

					List<Face.SharedFaceInfo> sharedRoofInfo	= face.GetSharedRoofInfo();

					// The extra text is drawn when the face has no shared roof info. Otherwise it
					// is drawn only when this roof is selected and none of the shared roofs is
					// selected: the flag below becomes true as soon as one shared roof is
					// selected.
					if (!String.IsNullOrEmpty(text))
						{
						// Optimization - the numbers and overhangs in plan will overlap
						// whenver they are both being displayed on a selected roof,
						// so we display the info only once
						if (sharedRoofInfo.Count == 0)
							isOverhanging = true;
						else if (dp.view.IsObjSelected(ID)) // Only display measurements for shared roofs if 1 is selected
							{
							bool allSharedRoofsSelected = false;
							foreach (Face.SharedFaceInfo sharedRoofItem in sharedRoofInfo)
								{
								if (dp.view.IsObjSelected(sharedRoofItem._roofID))
									{
									allSharedRoofsSelected = true;
									break;
									}
								}
							isOverhanging = !allSharedRoofsSelected;
							}
						if (isOverhanging)
							{
							dp.engine.Text(text, face.labelPos, out _, out _,
								SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
							}
						}

					SK_TEXT_JUSTIFY tj	;
					// A hip roof whose extra text was not drawn gets a left-justified name; every
					// other case is centered.
					if (roofType==RoofType.Hip && !isOverhanging)
						tj = SK_TEXT_JUSTIFY.SK_TEXT_LEFT;
					else
						tj = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;

					// The face name is suppressed only when FPNoSecElems is on and the roof is
					// Flat.
					if (!SktMath.IsFlagOn(dp.dispFlags,
							(uint)ComponentDisplayFlags.FPNoSecElems) ||
						roofType!=RoofType.Flat)
						{
						dp.engine.Text(str, face.labelPos, out _, out _, tj);
						}

					if (roofType==RoofType.ShedBlind || roofType==RoofType.ShedDensifier)
						{
						if (face.FPPolys.Count>0)
							{
							// draw an arrow
							StandardSetDrawProps(dp,(int)DrawingProps.ROOF, out _);
							// The arrow direction is the orientation rotated 90 degrees, reversed
							// in metric, and scaled by ARROW_LENGTH. It is drawn from the base
							// point of the face's first footprint polygon, with a filled head at
							// that base point.
							PointD v		= _orientation.RotateXY90();
							if (GetIsMetric())
								v			= -v;

							PointD pt		= FindObjArrowBasePt(face.FPPolys[0]);

							v				*= ARROW_LENGTH;
							PointD endPt	= pt + v;
							dp.engine.Line(pt, endPt);

							Polygon poly	= new Polygon();
							CalcArrowHead(poly, pt);
							dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
							}
						}
					}
				}
			}
		}
	}



/// <summary>
/// Runtime display of object
/// </summary>
public override void CameraDisplay(DisplayParams dp)
	{
	SelectiveViewMode mode = GetSelectiveViewMode(_piElementType,_piElementClass,dp,false);
	if (mode==SelectiveViewMode.HIDE) // Hide it for selctive view
		return;

	// Unlike PlanDisplay, there is no inspection-mode check here, and Dirty is cleared after
	// regeneration so later calls skip it until the roof changes again.
	if (Dirty)
		{
		bool forgeFaces		= !SktMath.IsFlagOn(dp.dispFlags,
			(uint)ComponentDisplayFlags.FPNoSecElems);
		UpdateRoofSurfaces(GetLevel(), true, forgeFaces, forgeFaces, false);
		Dirty	= false;
		}
	base.CameraDisplay(dp);
	}



/// <summary>
/// Returns tooltips to display and any flags.  
/// </summary>
/// <param name="toolTipTest">Returned tool tip text.</param>
/// <param name="duration">Number of milliseconds to display
/// the tool tip, or 0 for do not change.</param>
public override bool ShowToolTipOnHover(
	ref string toolTipTest, ref int duration)
	{
	// The checks run in order and the first match wins. Each match sets a 5000 ms duration and
	// returns true; returning false leaves both ref parameters unchanged.
	if (IsInvalidHip())
		{
		// Both hip ends flagged means the hip ends overlap; any other invalid hip is reported as a
		// half-hip problem.
		if (IsHipEnd(0)&&IsHipEnd(1))
			toolTipTest = RC.GetStr("INVALID_ROOF_CONFIG_OVERLAPPING_HIP_ENDS");
		else
			toolTipTest = RC.GetStr("INVALID_ROOF_CONFIG_HALF_HIP");

		duration	= 5000;
		return true;
		}
	else if (USPolySelfIntersect || !USPolyUsable)
		{
		toolTipTest = RC.GetStr("INVALID_ROOF_OVERHANGS");
		duration	= 5000;
		return true;
		}
	else if (HasInvalidRoofWallFace())
		{
		toolTipTest = RC.GetStr("INVALID_ROOF_WALL_FACE");
		duration = 5000;
		return true;
		}
	return false;
	}

/// <summary />
public string GetMeasureTypeUIName(MEASURE_TYPE type)
	{
	// Only these four measure types have UI names; every other type yields an empty string.
	switch(type)
		{
		case MEASURE_TYPE.RAFTER_LENGTH_LEFT_SIDE:
			return(RS.MEASURE_TYPE_UI_NAMES_0);
		case MEASURE_TYPE.RAFTER_LENGTH_RIGHT_SIDE:
			return(RS.MEASURE_TYPE_UI_NAMES_1);
		case MEASURE_TYPE.HIP_WIDTH:
			return(RS.MEASURE_TYPE_UI_NAMES_2);
		case MEASURE_TYPE.RIDGE_TO_RIDGE:
			return(RS.MEASURE_TYPE_UI_NAMES_3);
		default:
			return("");
		}
	}

/// <summary />
public Result MeasurementEdit(LinearMeasurement pLinMsr, double value, bool is3D)
	{
	// The measurement ID is a set of MEASURE_TYPE flags tested one branch at a time. The first
	// matching branch decides which roof property the edited value is written to.
	bool isMetric				= GetIsMetric();
	UpdateType updateType		= UpdateType.NONE;
	uint id						= pLinMsr.GetID();
	Document doc				= Document;

	// Ridge length and ridge height are handled before the non-positive check below, so zero or
	// negative values still reach SetRidgeLength and the ridge-height calculation.
	if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.RIDGE_LENGTH))
		{
		Result r				= SetRidgeLength(false,value,ref updateType);
		if (r!=null && !r.IsError())
			Property.UpdateAfterSetProperty(doc,GetLevel(),updateType);
		return r;
		}
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.RIDGE_HEIGHT))
		{
		// Calc ridge height for other roof
		double ridgeHeight = CalcRidgeHeightFromOtherRoofRidge(value,pLinMsr.RelatedObjID);
		Property p		= new Property(PropID.RidgeHeight,ridgeHeight,isMetric);
		Result r		= SetProperty(p, ref updateType, null);
		if (!r.IsError())
			Property.UpdateAfterSetProperty(doc,GetLevel(),updateType);
		return r;
		}
	else if (SktMathExt.LE0(value))
		return new Result(ResultCodes.RC_VALIDATION_FAILED,
			RS.ROOF_DIM_INVALID);


	if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER) ||
		SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER) ||
		SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_BOTTOM_MEMBER) ||
		SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER))
		{
		PropID prop	= PropID.NONE;

		// For non-hip roofs, the flag and the 3D/2D view choose the property: in 3D a rafter
		// length, in 2D a ridge distance or position.
		if (RoofType!=RoofType.Hip)
			{
			if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_BOTTOM_MEMBER))
				{
				if (is3D)
					prop = PropID.RafterLengthUpper;
				else
					{
					// In 2D, the left lower member edits a distance measured from the centre line.
					// For example, with CalcWidth() 6000 and value 1000, LowerRidgeDistance is set
					// to 2000.
					value = CalcWidth()/2 - value;
					prop = PropID.LowerRidgeDistance;
					}
				}
			else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER))
				prop = is3D ? PropID.RafterLengthLower : PropID.LowerRidgeDistance;
			else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER))
				{
				if (_roofType == RoofType.ShedBlind || _roofType == RoofType.ShedDensifier)
					prop = is3D ? PropID.RafterLength : PropID.RidgeLeft;
				else
					prop = is3D ? PropID.RafterLeft : PropID.RidgeLeft;
				}
			else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER))
				prop = is3D ? PropID.RafterRight : PropID.RidgeRight;
			}
		else
			{ // HIP ROOF!!!
			if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER))
				prop = is3D ? PropID.RafterLength : PropID.HipRafterRun;
			else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER))
				{
				if (is3D)
					prop = PropID.HipLength;
				else
					{
					// convert radius to hip length
					if (_segmCount>0)
						{
						// The value is scaled by the cosine of half a segment angle. With
						// _segmCount 8, segArc is pi/4 and cos(pi/8) is about 0.924, so an entry
						// of 1000 sets Radius to about 924; with no segments the value is
						// unchanged.
						double segArc		= (2 * Math.PI)/_segmCount;
						value *= Math.Cos(segArc/2);
						}

					prop = PropID.Radius;
					}
				}
			}

		// A flag combination with no property mapping is accepted as a no-op.
		if (prop==PropID.NONE)
			return new Result(ResultCodes.RC_OK, "");

		// GetLockState(!is3D) reads the lock for the view being edited. None leaves the property
		// lock untouched, Locked locks it, and any other state unlocks it.
		if (pLinMsr.GetLockState(!is3D)!=LockOptions.None)
			SetPropertyLocked(prop,pLinMsr.GetLockState(!is3D)==LockOptions.Locked);

		Property pColinear	= new Property(prop, isMetric);
		bool setProp	= true;
		// When the stored value is a double that SktMathExt.EQ treats as equal to the new one
		// (called here with 127.0 as a third argument, unlike the roof span check), nothing is set
		// and the method falls through to RC_OK.
		if (GetProperty(prop,pColinear) &&
				pColinear.ValueType==typeof(double) &&
				SktMathExt.EQ((double)pColinear.Value,value,127.0))
			setProp		= false;

		if (setProp)
			{
			Property p	= new Property(prop, value, isMetric);
			Result r	= SetProperty(p, ref updateType, null);

			if (!r.IsError())
				Property.UpdateAfterSetProperty(doc,GetLevel(),updateType);

			return r;
			}
		}
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.ROOF_SPAN))
		{
		if (pLinMsr.GetLockState(!is3D)!=LockOptions.None)
			SetPropertyLocked(PropID.RoofSpan,pLinMsr.GetLockState(!is3D)==LockOptions.Locked);

		Property pColinear	= new Property(PropID.RoofSpan,isMetric);
		bool setProp	= true;
		if (GetProperty(PropID.RoofSpan,pColinear) &&
				pColinear.ValueType==typeof(double) &&
				SktMathExt.EQ((double)pColinear.Value,value))
			setProp		= false;

		if (setProp)
			{
			Property p	= new Property(PropID.RoofSpan, value, isMetric);
			Result r	= SetProperty(p, ref updateType, null);
			if (!r.IsError())
				Property.UpdateAfterSetProperty(doc,GetLevel(),updateType);

			return r;
			}
		}
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.PARTIAL_HIP))
		{
		// Hip Width is not a Colinear measurement
		if (SktMathExt.EQ(value,_hipWidth)) ;
		else
			{
			Property p	= new Property(PropID.HipWidth, value, isMetric);
			Result r	= SetProperty(p, ref updateType, null);
			if (!r.IsError())
				Property.UpdateAfterSetProperty(doc,GetLevel(),updateType);

			return r;
			}
		}

	return new Result(ResultCodes.RC_OK, "");
	}

/// <summary />
public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
	{
	Document doc		= Document;
	// When measurements are not allowed, nothing is added, not even the base class measurements.
	if (!Measurable.AllowMeasurements(doc, this))
		return false;

	// Base class measurements are added first. A flat roof returns right after them, so the
	// SetIsRoof loop at the end does not run for flat roofs.
	bool result			= base.GetMeasurements(mmts,sets,is3D);

	// MEASUREMENT OF FLAT ROOF ARE IN BASE CLASS
	if (_roofType == RoofType.Flat)
		return result;

	if (SktMath.IsFlagOn(sets, uint.MaxValue))
		{
		bool allowMeasurements	= true;		// Init
		uint id					= 0;

		// A roof without subfaces gets only the base measurements.
		if (allowMeasurements && GetSubFaceCount()>0)
			{
			RoofType roofType		= RoofType;

			if (roofType != RoofType.Hip)
				{
				// Left rafter-top measurement, ID RAFTER_LENGTH plus LOCAL_LEFT_RAFTER_TOP_MEMBER.
				// It is created for single-ridge non-hip roofs and for both shed types.
				if (_ridgeCount == 1 ||
						roofType == RoofType.ShedBlind ||
						roofType == RoofType.ShedDensifier)
					{
					SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.RAFTER_LENGTH);
					SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER);
					LinearMeasurement lMmt	= new LinearMeasurement(this,(MSR_TYPE)id, doc);
					lMmt.SetEditable(true);
					bool plumbSide			= IsShedType(_roofType);
					PropID prop				= plumbSide ? PropID.RidgeLeft : PropID.RidgeLeft;
					PropID locked			= plumbSide ? PropID.RafterLength : PropID.RafterLeft;
					// The false argument sets the lock shown in 3D and true sets the 2D lock,
					// matching GetLockState(!is3D) in MeasurementEdit. Shed types take the 3D lock
					// from RafterLength, other types from RafterLeft.
					lMmt.SetLockState(GetLockedSetting(locked),false);
					lMmt.SetLockState(GetLockedSetting(prop),true);	// Do last, has primacy
					mmts.Add(lMmt);
					if (roofType != RoofType.ShedBlind && roofType!=RoofType.ShedDensifier)
						{
						// The same ID is reused with the left flag swapped for the right one,
						// keeping RAFTER_LENGTH. The right measurement is then shared with the
						// left.
						SktMath.ClearFlag(ref id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER);
						SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER);

						LinearMeasurement rMmt	= new LinearMeasurement(this,(MSR_TYPE)id, this.Document);
						rMmt.SetEditable(true);
						rMmt.SetLockState(GetLockedSetting(PropID.RafterRight),false);
						rMmt.SetLockState(GetLockedSetting(PropID.RidgeRight),true);
						mmts.Add(rMmt);

						rMmt.AddSharedMsrToAll(lMmt);
						}
					}
				}

			if (roofType == RoofType.Shed ||
				roofType == RoofType.Gable ||
				roofType == RoofType.Mansard ||
				roofType == RoofType.ShedDensifier)
				{
				LineSeg rLine;
				if (_ridgeCount>0 && GetRidgeLine(out rLine,0,true) ||
					roofType == RoofType.ShedDensifier)
					{
					uint rId		= 0;
					SktMath.SetFlag(ref rId,(uint)MEASURE_TYPE.RIDGE_LENGTH);
					LinearMeasurement rre	= new LinearMeasurement(this,(MSR_TYPE)rId,this.Document);
					rre.SetEditable(true);
					mmts.Add(rre);
					}

				if (roofType == RoofType.Gable)
					{
					uint ohId		= 0;
					SktMath.SetFlag(ref ohId,(uint)MEASURE_TYPE.PARTIAL_HIP);
					LinearMeasurement ohMmt	= new LinearMeasurement(this,(MSR_TYPE)ohId,
						this.Document);
					ohMmt.SetEditable(true);
					mmts.Add(ohMmt);	 // Hip Width Msrmnt.
					}
				}

			// Roof span, decoded by the ROOF_SPAN branches of MeasurementEdit and
			// GetLinearMeasurement, is added for every type not listed here.
			if (roofType != RoofType.Hip && roofType != RoofType.ShedBlind &&
				roofType != RoofType.ShedDensifier && roofType != RoofType.Crackerbox &&
				roofType!=RoofType.MultiRoof)
				{
				uint rsId		= 0;
				SktMath.SetFlag(ref rsId,(uint)MEASURE_TYPE.ROOF_SPAN);
				LinearMeasurement rsMmt	= new LinearMeasurement(this,(MSR_TYPE)rsId,this.Document);
				rsMmt.SetEditable(true);
				// Locking of this measurement only has an effect when it is drawn, which is not
				// possible for gable ends, so always lock it, even if it means just removing it
				// from the layout
				rsMmt.SetLockState(GetLockedSetting(PropID.RoofSpan),true);
				mmts.Add(rsMmt);
				}

			switch (roofType)
				{
				case RoofType.Saltbox:
				case RoofType.Shed:
				case RoofType.Mansard:
				case RoofType.Gable:
					SktID sharedID = SktID.None;
					// The ID of the other roof found here is stored as RelatedObjID.
					// GetLinearMeasurement uses it to draw this measurement and MeasurementEdit
					// uses it to compute the new ridge height.
					if (FindRidgeToRidgeMeasurement(out PointD pt0, out PointD pt1, ref sharedID, true))
						{
						uint rrId		= 0;
						SktMath.SetFlag(ref rrId,(uint)MEASURE_TYPE.RAFTER_LENGTH);
						SktMath.SetFlag(ref rrId,(uint)MEASURE_TYPE.RIDGE_HEIGHT);
						LinearMeasurement rrMmt	= new LinearMeasurement(this,(MSR_TYPE)rrId,
							this.Document);
						rrMmt.RelatedObjID	= sharedID;
						rrMmt.SetEditable(true);
						mmts.Add(rrMmt);
						}
					break;
				}// end normal roofs msrmnts

			switch(roofType)
				{
				case RoofType.Saltbox:
				case RoofType.Shed:
				case RoofType.Mansard:
				case RoofType.Gable:
				case RoofType.ShedDensifier:
					GetHipRidgeMeasurements(mmts);
					break;
				}	// end normal roof msrmnts

			if (roofType == RoofType.DoubleSloped)
				{
				LinearMeasurement prev	= null;

				// Each pass puts i in the low bits of the ID, and GetLinearMeasurement treats a
				// zero low part as the left side. Pass 0 therefore yields the left pair and pass 1
				// the right pair: four measurements in all, each shared with the first one.
				for (int i = 0;i < 2;i++)
					{
					id	= (uint)i;
					SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.RAFTER_LENGTH);
					// LOCAL_LEFT_RAFTER_BOTTOM_MEMBER marks the upper gambrel segment and
					// LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER the lower one. The side comes from the
					// index, not from these flags.
					SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_BOTTOM_MEMBER);
					LinearMeasurement tMmt	= new LinearMeasurement(this,
						(MSR_TYPE)id,this.Document);
					tMmt.SetEditable(true);
					tMmt.SetLockState(GetLockedSetting(PropID.LowerRidgeDistance),true);
					tMmt.SetLockState(GetLockedSetting(PropID.RafterLengthUpper),false);
					mmts.Add(tMmt);
					if (i == 0) {prev = tMmt;}
					else if (prev!=null) {prev.AddSharedMsrToAll(tMmt);}

					SktMath.ClearFlag(ref id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_BOTTOM_MEMBER);
					SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER);
					tMmt			= new LinearMeasurement(this,(MSR_TYPE)id,this.Document);
					tMmt.SetEditable(true);
					tMmt.SetLockState(GetLockedSetting(PropID.LowerRidgeDistance),true);
					tMmt.SetLockState(GetLockedSetting(PropID.RafterLengthLower),false);
					mmts.Add(tMmt);
					if (prev!=null) {prev.AddSharedMsrToAll(tMmt);}
					}
				}

			if (roofType == RoofType.Hip)
				{
				// For hip roofs, the left top member (index 0) is the radius line and the right
				// top member (index 1) is the rafter run. Their locks follow the properties
				// MeasurementEdit writes for each.
				id			= 0;
				SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.RAFTER_LENGTH);
				SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER);
				LinearMeasurement tmmt	= new LinearMeasurement(this,(MSR_TYPE)id, this.Document);
				tmmt.SetEditable(true);
				tmmt.SetLockState(GetLockedSetting(PropID.HipLength),false);
				mmts.Add(tmmt);

				id			= 1;
				SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.RAFTER_LENGTH);
				SktMath.SetFlag(ref id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER);
				tmmt		= new LinearMeasurement(this,(MSR_TYPE)id, this.Document);
				tmmt.SetLockState(GetLockedSetting(PropID.RafterLength),false);
				tmmt.SetLockState(GetLockedSetting(PropID.Radius),true);
				tmmt.SetEditable(true);
				mmts.Add(tmmt);
				} // End hip roofs msrmnts!!!
			}// end Measuremnents that count shared roofs
		}

	int count					= mmts.Count;
	// Every measurement in the collection is marked as a roof measurement, including those added
	// by the base class.
	for (int i=0; i<count; i++)
		mmts[i].SetIsRoof(true);

	return result;
	}

/// <summary />
public override bool GetLinearMeasurement(LinearMeasurement mmt,
	out PointD pt0, out PointD pt1)
	{
	// Both points start at the origin, so every early false return still leaves them assigned.
	pt0 = pt1			= PointD.Origin;

	// This way the end caps and dim lines do not appear to go in the wall
	// Overlaps
	mmt.Pt1HeightOffset3D	= 1524;
	mmt.Pt0HeightOffset3D	= 1524;

	MSR_TYPE enumVal	= (MSR_TYPE)mmt.GetID();
	uint id				= (uint)enumVal;

	// Rafter top members:
	if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.RAFTER_LENGTH))
		{
		if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER) ||
			SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER))
			{
			if (_roofType != RoofType.Hip)
				{
				// Non-hip top members are drawn along the rafter. When GetRafterMeasurement does
				// not report the opposite end, the measurement's direction is inverted so its tabs
				// sit on the correct side.
				bool oppEnd, isLeftSide	= SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER);
				GetRafterMeasurement(isLeftSide,false,false,out pt0,out pt1, out oppEnd);
				mmt.SetDisplayFlag((uint)MsrDispFlag.TABBED, true);
				if (!oppEnd)
					mmt.SetDisplayFlag((uint)MsrDispFlag.INVERT_DIRECTION, true);
				if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
					return false;
				return true;
				}
			}
		}

	// Gambrel rafters:
	if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.RAFTER_LENGTH))
		{
		if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_BOTTOM_MEMBER) ||
			SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER))
			{
			// The side comes from the low 16 bits of the ID (zero means left), which holds the
			// pass index GetMeasurements stored. The RIGHT_BOTTOM flag selects the lower segment.
			bool isLeftSide	= (id&0xffff)==0;
			GetRafterMeasurement(isLeftSide,true,
				SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER),
				out pt0,out pt1, out bool oppEnd);
			mmt.SetDisplayFlag((uint)MsrDispFlag.TABBED, true);
			if (!oppEnd)
				mmt.SetDisplayFlag((uint)MsrDispFlag.INVERT_DIRECTION, true);
			if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
				return false;
			return true;
			}
		}

	// Hip
	if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_RIGHT_RAFTER_TOP_MEMBER) &&
		_roofType == RoofType.Hip)
		{
		Polygon fpPoly = GetFPPoly();
		// The run goes from the footprint centre at ridge height to the midpoint of the
		// footprint's P1 and P2 at side A eave height. For example, P1 (0,0) and P2 (4000,0) place
		// pt1 at (2000,0).
		pt0	= fpPoly.GetCenterPoint();
		pt0 = pt0.SetZ(_ridges[0].height + BaseElev);

		PointD pt2	= fpPoly.P1;
		PointD pt3	= fpPoly.P2;
		pt1	= new PointD((pt2.X+pt3.X)/2, (pt2.Y+pt3.Y)/2,
			GetEaveHeight(Side.A)+BaseElev);
		mmt.SetDisplayFlag((uint)(MsrDispFlag.ARROW_EITHER|
			MsrDispFlag.TABBED), true);
		if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
			return false;
		return true;
		}
	// Hip Radius
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.LOCAL_LEFT_RAFTER_TOP_MEMBER) &&
		_roofType == RoofType.Hip)
		{
		Polygon fpPoly	= GetFPPoly();
		pt0				= fpPoly.GetCenterPoint();
		pt0				= pt0.SetZ(_ridges[0].height + BaseElev);
		// The radius goes from the footprint centre at ridge height to P0 at side A eave height.
		pt1				= fpPoly.P0;	// P0 is point at plumb side eave.
		pt1				= pt1.SetZ(GetEaveHeight(Side.A) + BaseElev);

		mmt.SetDisplayFlag((uint)(MsrDispFlag.INVERT_DIRECTION|MsrDispFlag.TABBED),true);
		if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
			return false;
		return true;
		}
	// Roof Span
	// Complicated when there is an overhang!!!
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.ROOF_SPAN))
		{
		uint dispFlags	= mmt.GetDisplayFlags();
		// GetRoofSpanMeasurement may add INVERT_DIRECTION to the flags, and OVERALL is always
		// added on top.
		GetRoofSpanMeasurement(out pt0, out pt1,ref dispFlags);
		dispFlags		|= (uint)MsrDispFlag.OVERALL;
		mmt.SetDisplayFlags(dispFlags);

		if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
			return false;
		return true;
		}
	// Ridge, or Two ridges for ShedDensifier
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.RIDGE_LENGTH))
		{
		if (_roofType == RoofType.ShedDensifier)
			{	// ShedDensifier needs 2 measurements
			if (!GetRidgePt(1, out pt0, -1, true) || !GetRidgePt(3, out pt1, -1, true))
				return false;
			}
		else
			{
			LineSeg val;
			if (!GetRidgeLine(out val, 0, true))
				return false;
			pt0	= val.P0;
			pt1	= val.P1;
			mmt.SetDisplayFlag((uint)MsrDispFlag.ARROW_BOTH, true);
			}
		if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
			return false;
		return true;
		}
	// hipwidth
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.PARTIAL_HIP))
		{
		uint dispFlags	= mmt.GetDisplayFlags();
		GetPartialHipMeasurement(out pt0,out pt1,ref dispFlags);
		mmt.SetDisplayFlags(dispFlags);
		if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
			return false;
		return true;
		}
	// Ridge To Ridge
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.RIDGE_HEIGHT))
		{
		SktID roofID		= mmt.RelatedObjID;
		// The return value is ignored; an invalid point from the search makes this branch return
		// false.
		FindRidgeToRidgeMeasurement(out pt0, out pt1, ref roofID, false);
		mmt.SetDisplayFlag((uint)MsrDispFlag.ARROW_BOTH, true);
		mmt.SetDisplayFlag((uint)MsrDispFlag.DASHED, true);
		if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
			return false;
		return true;
		}
	else if (SktMath.IsFlagOn(id,(uint)MEASURE_TYPE.HIP_RIDGE_OFFSET))
		{
		// The cached hip segments are rebuilt when flagged; passing null rebuilds them without
		// adding new measurements.
		if (_resetCachedMsrmnts)
			GetHipRidgeMeasurements(null);

		// The low 16 bits index _hipMeasurements. An index at or past the end returns false.
		id	&= 0x0000ffff;
		if (id<_hipMeasurements.Count)
			{
			LineSeg val		= _hipMeasurements[(int)id];
			pt0				= val.P0;
			pt1				= val.P1;
			mmt.SetDisplayFlag((uint)MsrDispFlag.DASHED, true);
			if (SysCore.PointIsInvalid(pt0) || SysCore.PointIsInvalid(pt1))
				return false;
			return true;
			}
		else
			return false;
		}

	// IDs that no branch above handles, including non-hip top members on a hip roof, fall back to
	// the base class.
	return base.GetLinearMeasurement(mmt, out pt0, out pt1);
	}

private void GetRoofSpanMeasurement(out PointD pt0, out PointD pt1, ref uint dispFlags)
	{
	bool oppEnd;
	// The span runs from the left rafter's start to the right rafter's end. oppEnd keeps the value
	// from the second call.
	GetRafterMeasurement(true,false,false,out pt0,out _, out oppEnd);
	GetRafterMeasurement(false,false,false,out _,out pt1, out oppEnd);

	// Check for overlap or overhang
	bool isOverlapping = false, isOverhanging = false;
	GetAdjRoofOverlapInfo(ref isOverlapping, ref isOverhanging,
		out LineSeg roofEdge, out LineSeg leftOverCenterLine, out LineSeg rightOverLine);

	// With an overlap, an overhang or a Crackerbox roof, the endpoints stay as found and only the
	// direction may be inverted.
	if (isOverlapping || isOverhanging || _roofType == RoofType.Crackerbox)
		{
		if (!oppEnd)
			dispFlags	|= (uint)MsrDispFlag.INVERT_DIRECTION;
		}
	else
		{
		PointD roofEdgeVector	= roofEdge.GetVectorXY();
		double overhang			= roofEdge.GetLengthXY();

		// Otherwise both points move back by the roof edge's XY length along its XY vector. If
		// that vector were (1,0) and the length 500, a pt0 at (2000,0) would move to (1500,0).
		pt0	= new PointD(pt0.X - overhang*roofEdgeVector.X,
			pt0.Y - overhang*roofEdgeVector.Y, pt0.Z);
		pt1	= new PointD(pt1.X - overhang*roofEdgeVector.X,
			pt1.Y - overhang*roofEdgeVector.Y, pt1.Z);
		}
	}

private void GetRafterMeasurement(bool isLeftSide, bool isGambrel, bool gambrelLower,
	out PointD pt0, out PointD pt1, out bool oppEnd)
	{
	oppEnd		= false;

	bool isOverlapping = false, isOverhanging = false;
	GetAdjRoofOverlapInfo(ref isOverlapping, ref isOverhanging,
		out LineSeg roofEdge, out LineSeg leftOverCenterLine, out LineSeg rightOverLine);

	LineSeg rafter;
	PointD offset	= roofEdge.GetVector();
	// The reversed right-over line, with oppEnd set, is used only when the roofs overlap without
	// an overhang. Every other case uses the left-over centre line shifted opposite the edge
	// vector.
	if (!isOverlapping || isOverhanging)
		{
		rafter		= leftOverCenterLine;
		offset		= -offset;	// Measure to left
		}
	else
		{
		rafter		= rightOverLine.Reverse();
		oppEnd		= true;		// oppostie pt0, pt1 (tabs)
		}
	// With both overlap and overhang, the offset vector is scaled by 1524 plus half the edge's XY
	// length. For an edge 600 long, the factor is 1824.
	if (isOverlapping && isOverhanging)
		offset		*= 1524 + roofEdge.GetLengthXY()/2;

	rafter			= rafter.Translate(offset);

	if (_ridgeCount>0 && _roofType != RoofType.Hip)
		{
		PointD firstPt, secondPt;
		if (isGambrel)
			{
			// For a gambrel, ridge 0 (left) or ridge 2 (right) is the slope break and ridge 1 is
			// the top. The lower segment runs from the eave end to the break, the upper from the
			// break to the top, and the points are ordered by side.
			firstPt	= rafter.GetPointByT(_ridges[isLeftSide ? 0 : 2].position);
			firstPt = firstPt.SetZ(_ridges[isLeftSide ? 0 : 2].height + BaseElev);

			if (gambrelLower)
				secondPt	= rafter.GetPoint(isLeftSide ? 0 : 1);
			else
				{
				secondPt = rafter.GetPointByT(_ridges[1].position);
				secondPt = secondPt.SetZ(_ridges[1].height + BaseElev);
				}
			if (gambrelLower)
				{
				pt0 = isLeftSide ? secondPt : firstPt;
				pt1 = isLeftSide ? firstPt : secondPt;
				}
			else
				{
				pt0 = isLeftSide ? firstPt : secondPt;
				pt1 = isLeftSide ? secondPt : firstPt;
				}
			}
		else
			{
			// A single-slope rafter runs from its eave end to ridge 0 at ridge height. The left
			// side orders the points eave to ridge and the right side ridge to eave.
			secondPt	= rafter.GetPointByT(_ridges[0].position);
			secondPt = secondPt.SetZ(_ridges[0].height + BaseElev);

			firstPt = rafter.GetPoint(isLeftSide ? 0 : 1);
			pt0	= isLeftSide ? firstPt : secondPt;
			pt1 = isLeftSide ? secondPt : firstPt;
			}
		}
	else
		{
		// Without ridges, or on a hip roof, the whole shifted rafter line is used as the
		// measurement.
		pt0	= rafter.P0;
		pt1	= rafter.P1;
		}
	}
}
} // ENDOF NAMESPACE SKETCH
