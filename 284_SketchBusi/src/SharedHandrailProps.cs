/*
 * Keeps the railing settings of a stair-related sketch object: whether a rail exists, its height,
 * the framing construction type, and the handrail and false-cap-tread material names. It also
 * holds up to two rail geometries, each a straight LineRail or a curved ArcRail. Settings come in
 * through SetPrefOptionsToDefaults, Read, CopyFrom and the property-grid methods, and go out
 * through Write. SetProperty raises geometry and redraw flags and marks the grandparent object
 * dirty. The rail objects are not streamed: CopyFrom and Transform copy them deeply, and the
 * display methods draw them. Each rail stores balusters as base and top point pairs, placed along
 * the stair plane or, for angled treads, at a height set by angle around a center.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
	/// <summary>
	/// Class to describe the attributes and behavior of a shared handrail prop
	/// </summary>
	[Serializable]
	public class SharedHandrailProps : Base
	{
		/// <summary>
		/// Built once, when the type is first used, by InitTypeIDs. Every instance made through the
		/// public constructor passes this list to the base class.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		/// <summary>
		/// Two rail slots, index 0 and 1; the loops in this class hard-code the count 2. Drawing,
		/// transform and length code skip a null slot. Read and Write do not stream the slots; they
		/// are copied only through CopyTransient.
		/// </summary>
		protected Rail[] _rails = new Rail[2];

		#region Prop interface

		public bool HasRail { get; set; } 

		public double HandrailHeight { get; set; }

		public RailFramingConstructionType RailConstruction { get; set; }

		public string Handrail { get; set; }

		public string FalseCapTreads { get; set; }

		#endregion

		#region TypeIDs

		/// <summary>
		/// Appends this class's TypeID to the given list. InitTypeIDs calls it to build _typeIDs.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.SharedHandrailProps);
		}

		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
        
		#endregion

		#region Construction & destruction

		public SharedHandrailProps(ObjectsContainer container, SktID objID)
			: base(container, TypeID.SharedHandrailProps, objID, _typeIDs)
		{
		}

		/// <summary>
		/// Lets a subclass pass its own object type and type list to the base instead of this
		/// class's.
		/// </summary>
		protected SharedHandrailProps(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
			: base(container, objType, objID, typeIDs)
		{
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Matches exactly the five PropIDs that GetProperty, SetProperty and IsValidProperty
		/// handle in this class. Any other id returns false.
		/// </summary>
		public static bool IsHandledProp(PropID id)
		{
			if (id == PropID.Railing
			    || id == PropID.HandrailHeight
			    || id == PropID.RailingConstruction
			    || id == PropID.FrameHandrail
			    || id == PropID.FrameFalseCapTreads)
				return true;

			return false;
		}

		#endregion

		#region Base overrides

		/// <summary>
		/// Init the object data.
		/// </summary>
		public virtual void Init()
		{
			// Only clears both rail slots; the handrail settings keep their current values.
			for(int i = 0; i < 2; i++)
				_rails[i] = null;
		}

		/// <summary>
		/// set preference options to the default.
		/// </summary>
		public virtual void SetPrefOptionsToDefaults()
		{
			IHost host = Host;
			// The argument false is passed as given; when no price list comes back, Handrail and
			// FalseCapTreads keep their previous values.
			IPriceList priceList = host.GetIPriceList(false);

			if (priceList != null)
			{
                // The default handrail uses a different price-list code when IsExteriorStaircase
                // finds an exterior staircase on the owning StaircaseWall. The false cap treads
                // always use the same code.
                string code = (IsExteriorStaircase()) ? "SKDDESH" : "SKDDSH";
				Handrail = priceList.GetDefaultPersistName(code, host.ProfileCode, host.Translator);
				FalseCapTreads = priceList.GetDefaultPersistName("SKDDFCT", host.ProfileCode, host.Translator);
			}

			// These three defaults are set whether or not a price list was found.
			HasRail = false;
			HandrailHeight = DimDefs.DefaultRailingHeight;
            RailConstruction = RailFramingConstructionType.Framed;
        }

		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			// Shares the room view flags, so this object is hidden or outlined together with
			// rooms.
			hide = SelectiveViewFlags.ROOMS_HIDE;
			outline = SelectiveViewFlags.ROOMS_OUTLINE;
			return true;
		}

		public override bool ConvertClientData()
		{
			if (!base.ConvertClientData())
				return false;
			// Documents converted from a version below 125 stored the material as an integer
			// FRAME_MATERIAL_ID. Such values are replaced by FramingMaterial's base code string,
			// and non-numeric strings stay as they are. For example, a Handrail of "12" becomes
			// GetBaseCode((FRAME_MATERIAL_ID)12).
			if (Document.ConvertedVersion < 125)
			{
				int id;
				if (Int32.TryParse(Handrail, out id))
					Handrail = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)id);

				int id2;
				if (Int32.TryParse(FalseCapTreads, out id2))
					FalseCapTreads = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)id2);
			}

			return true;
		}

		public override void ConvertFromPrevLoss()
		{
			base.ConvertFromPrevLoss();
            // After the base conversion, the construction type is always forced to Framed,
            // whatever was stored.
            RailConstruction = RailFramingConstructionType.Framed;
        }

		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;
            
			// Each field is seeded with its current value and passed by ref, so whatever the
			// stream call leaves in the local is written back to the property.
			bool b = HasRail;
			stream.ReadBool(SketchTag.ATTR_SKT_FN_RAIL_HAS_RAIL, ref b);
			HasRail = b;

			double d = HandrailHeight;
			stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_HANDRAIL_HEIGHT, ref d);
			HandrailHeight = d;
            
			// The enum travels as an int and is cast back without a range check.
			int ind = (int)RailConstruction;
			stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_CONSTRUCTION, ref ind);
			RailConstruction = (RailFramingConstructionType)ind;
            
			string str = Handrail;
			stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_HANDRAIL, ref str);
			Handrail = str;

			str = FalseCapTreads;
			stream.ReadField(SketchTag.ATTR_SKT_FN_FALSE_CAP_TREADS, ref str);
			FalseCapTreads = str;
            
			return true;
		}

		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_BEAM_POS", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.RailFramingConstructionType")]
		public override void Write(OutStream stream)
		{
			// The tag order here matches the order Read uses for the same five tags.
			base.Write(stream);
    
			stream.WriteBool(SketchTag.ATTR_SKT_FN_RAIL_HAS_RAIL, HasRail);
			stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_HANDRAIL_HEIGHT, HandrailHeight);
			stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_CONSTRUCTION, (int)RailConstruction);
			stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_HANDRAIL, Handrail);
			stream.WriteField(SketchTag.ATTR_SKT_FN_FALSE_CAP_TREADS, FalseCapTreads);
		}

		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;
            
			// The base copy has already run, so a source of another type leaves the base fields
			// copied but returns false.
			if (!srcObj.IsA(TypeID.SharedHandrailProps))
				return false;

			SharedHandrailProps source = (SharedHandrailProps)srcObj;
			HasRail = source.HasRail;
			HandrailHeight = source.HandrailHeight;
			RailConstruction = source.RailConstruction;
			Handrail = source.Handrail;
			FalseCapTreads = source.FalseCapTreads;

			// Rail geometry is deep-copied as well, so the copy never shares Rail instances with
			// the source.
			CopyTransient(source);

			return true;
		}

		public override void PlanDisplay(DisplayParams dp)
		{
			SelectiveViewMode viewMode = GetSelectiveViewMode((string)null, (string)null, dp);
			if (viewMode == SelectiveViewMode.HIDE)
				return;

			// Any one condition is enough: the outline display flag, the outline selective mode,
			// the 3-axis navigation plan view, or the third display pass.
			bool drawAsOutline = (((dp.dispFlags & (uint)DisplayFlags.AS_OUTLINE) ==
			                       (uint)DisplayFlags.AS_OUTLINE) ||
			                      (viewMode == SelectiveViewMode.OUTLINE) ||
			                      dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.NAVPLAN_3_AXIS) ||
			                      ((dp.dispFlags & (uint)DisplayFlags.PASS3) == (uint)DisplayFlags.PASS3));

			// With no rail or any outline case, nothing is drawn in plan; otherwise each non-null
			// rail draws its own 2D footprint.
			if (!HasRail || drawAsOutline)
				return;

			for (int i = 0; i < 2; i++)
			{
				if (_rails[i] != null)
					_rails[i].Draw2D(dp);
			}
		}

		public override void CameraDisplay(DisplayParams dp)
		{
			SelectiveViewMode viewMode = GetSelectiveViewMode((string)null, (string)null, dp);
			// Hidden or outlined views draw nothing in 3D; unlike plan view, the display flags are
			// not checked here.
			if (!HasRail || viewMode == SelectiveViewMode.HIDE || viewMode == SelectiveViewMode.OUTLINE)
				return;

            View view = dp.view;
            // A rendered view with unframed construction and a real handrail material, anything
            // other than "NONE_OPTION", gets a pine decal colour. Every other case uses the
            // standard stairs drawing properties.
            if (RailConstruction == RailFramingConstructionType.None && Handrail != "NONE_OPTION"
                && view.IsDisplayFlagOn((uint)ViewDisplayFlags.RENDERED))
            {
                //lumber color in rendering
                dp.engine.SetTextureMode(RenderTextureMode.RTM_DECAL);
                dp.engine.SetPenColor(SysCore.STDCOLOR_WOOD_PINE);
                dp.engine.SetFillColor(SysCore.STDCOLOR_WOOD_PINE);
            }
            else
            {
                DrawProps prop = DrawProps.GetDrawProp(DrawingProps.STAIRS);
                prop.SetProps(dp.engine);
            }

			// The texture id stays 0 unless textures are allowed and the view is shaded or
			// rendered, in which case SIDING1 is used. Its size is read either way and passed to
			// each rail cube.
			int texId = 0;
			if (!dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.NO_TEXTURE))
			{
				if ((dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.SHADED) ||
				     (dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.RENDERED))))
				{
					texId = (int)TextureID.SIDING1;
				}
			}

			Texture tex = new Texture(texId, Host);
			double texWidth = tex.GetWidth();
			double texHeight = tex.GetHeight();

			for (int i = 0; i < 2; i++)
			{
				if (_rails[i] != null)
					_rails[i].Draw3D(dp, texId, texWidth, texHeight);
			}
		}

		public override void Transform(Transform transform, Base source)
		{
			// A non-null source must be a SharedHandrailProps, as the cast requires. Its rails are
			// copied first, so the transform below applies to fresh copies.
			if (source != null)
				CopyTransient((SharedHandrailProps)source);

			foreach (Rail rail in _rails)
			{
				if (rail != null)
					rail.Transform(transform);
			}

			// The base transform runs only after the rails have been moved.
			base.Transform(transform, source);
		}

		public override void GetProperties(Properties props)
		{
			// Lists the same five properties that IsHandledProp accepts.
			AddProperty(PropID.Railing, props);
			AddProperty(PropID.HandrailHeight, props);
			AddProperty(PropID.RailingConstruction, props);
			AddProperty(PropID.FrameHandrail, props);
            AddProperty(PropID.FrameFalseCapTreads, props);
		}

		public override bool GetProperty(PropID id, Property prop)
		{
			IHost host = Host;
			// Reads the grandparent's ID and name before the switch, so the grandparent must be
			// non-null and Labeled even for ids passed on to the base.
			SktID pID = Parent.Parent.ID;
			string name = ((Labeled)Parent.Parent).Name;

			switch (id)
			{
				case PropID.Railing:
					prop.Value = HasRail;
					break;

				case PropID.HandrailHeight:
					prop.Value = HandrailHeight;
					// The allowed range comes from DimDefs; the third argument 31.75 is passed as
					// given.
					prop.SetRange(DimDefs.MinRailingHeight, DimDefs.MaxRailingHeight, 31.75);
					break;

				case PropID.RailingConstruction:
					prop.Value = RailConstruction;
					prop.ClearOptions();
					prop.AddOption(RailFramingConstructionType.Framed, RC.GetStr(((RailFramingConstructionType.Framed).GetSketchResID())));
					prop.AddOption(RailFramingConstructionType.None, RC.GetStr(((RailFramingConstructionType.None).GetSketchResID())));
					break;

				case PropID.FrameHandrail:
					// The lookup always uses the non-exterior handrail code, unlike
					// SetPrefOptionsToDefaults, which switches code for exterior stairs.
					prop.LoadFromSKDDItems(host, "SKDDSH", Handrail, (long)pID, name, GetLevel());
					break;

				case PropID.FrameFalseCapTreads:
					prop.LoadFromSKDDItems(host, "SKDDFCT", FalseCapTreads, (long)pID, name, GetLevel());
					break;

				default:
					return base.GetProperty(id, prop);
			}
			return true;
		}

		public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			// A default Result is returned for the five handled ids; only other ids take the base
			// result.
			Result result = new Result();
			bool regen = false;

			switch (prop.ID)
			{
				case PropID.Railing:
					HasRail = (bool)prop.Value;
					regen = true;
					break;

				case PropID.HandrailHeight:
					HandrailHeight = (double)prop.Value;
					regen = true;
					break;

				case PropID.RailingConstruction:
					RailConstruction = (RailFramingConstructionType)prop.Value;
					regen = true;
					break;

				case PropID.FrameHandrail:
					Handrail = ((SKDDItem)prop.Value).PersistName;
					regen = true;
					break;

				case PropID.FrameFalseCapTreads:
					// A null false-cap-tread value is stored as an empty string. A null handrail
					// value, by contrast, would fail the cast above.
					FalseCapTreads = prop.Value != null ? ((SKDDItem)prop.Value).PersistName : "";
					regen = true;
					break;

				default:
					result = base.SetProperty(prop, ref updateFlags, dependentProps);
					break;
			}

			if (regen)
			{
				// Every handled change requests geometry, redraw and plan-view updates. The flags
				// are OR'd in, so flags already set by the caller are kept.
				updateFlags |= UpdateType.Geometry;
				updateFlags |= UpdateType.REDRAW;
				updateFlags |= UpdateType.UpdatePlanView;
				Parent.Parent.Dirty = true;
			}

			return result;
		}

		public override bool IsValidProperty(Property prop)
		{
			if (prop == null)
				return false;

			bool bValid;

			// Railing is always editable, and height only while HasRail is set. The remaining
			// three need HasRail and a host without the RAILINGS_ON_STAIRS feature. On top of
			// that, FrameHandrail needs construction None and a non-exterior stair, and
			// FrameFalseCapTreads needs the same plus a StaircaseWall grandparent.
			switch (prop.ID)
			{
				case PropID.Railing:
					bValid = true;
					break;

				case PropID.HandrailHeight:
					bValid = HasRail;
					break;

				case PropID.RailingConstruction:
				case PropID.FrameHandrail:
				case PropID.FrameFalseCapTreads:
				    bValid = false;
                    if (HasRail && !Host.HasFeature(ClientFeature.RAILINGS_ON_STAIRS))
				    {
				        if (prop.ID == PropID.RailingConstruction)
				            bValid=true;
				        else if (prop.ID == PropID.FrameHandrail)
				            bValid = HasRail && RailConstruction == RailFramingConstructionType.None && !IsExteriorStaircase();
                        else
				        {
				            Base parent = Parent.Parent;
				            if (parent != null && parent.IsA(TypeID.StaircaseWall))
				                bValid = HasRail && RailConstruction == RailFramingConstructionType.None && !IsExteriorStaircase();
				        }
                    }
				    break;

				default:
					bValid = IsValidBaseProperty(prop);
					break;
			}

			return bValid;
		}

		#endregion
		
		#region Public methods

		/// <summary>
		/// The index must be 0 or 1, the bounds of _rails. The result is the summed length of the
		/// rail's 3D segments, or 0 for an empty slot or null segment list. With xyLength true, the
		/// unprojected line or arc chords are measured.
		/// </summary>
		public double GetRailLength(int index, bool xyLength)
		{
			double length = 0;
			if (_rails[index] != null)
			{
				List<LineSeg> lines = _rails[index].Get3DLines(xyLength);
				if (lines != null)
					lines.ForEach(line => length += line.GetLength());
			}

			return length;
		}

		/// <summary>
		/// Each segment adds both endpoints raised by the rail's height, so a point shared by two
		/// joined segments appears twice.
		/// </summary>
		public List<PointD> GetRailsPtsWithAdjustedHeight()
		{
			List<PointD> pts = new List<PointD>();
			foreach (Rail rail in _rails)
			{
				if (rail != null)
				{
					List<LineSeg> lines = rail.Get3DLines(false);
					foreach (LineSeg line in lines)
					{
						pts.Add(line.P0.AddZ(rail.GetRailHeight()));
						pts.Add(line.P1.AddZ(rail.GetRailHeight()));
					}
				}
			}
			return pts;
		}

		#endregion
		
		#region Protected internal methods

		protected bool IsExteriorStaircase()
		{
			// Climbs the parent chain to the first ancestor that IsA Wall. Only if that wall is a
			// StaircaseWall are its staircases at index 0 and 1 checked; any exterior one gives
			// true.
			Base parent = Parent;
            while (parent != null && !parent.IsA(TypeID.Wall))
                parent = parent.Parent;
            if (parent != null && parent.IsA(TypeID.StaircaseWall))
			{
				for (int i = 0; i < 2; i++)
				{
					Staircase stair = ((StaircaseWall)parent).GetStaircase(i, false);
					if (stair != null && stair.IsExterior)
						return true;
				}
			}

		    return false;
		}

		private void CopyTransient(SharedHandrailProps source)
		{
			// Makes a deep copy per slot through the copy constructors. Any non-null rail that is
			// not a LineRail is cast as an ArcRail.
			for (int i = 0; i < source._rails.Length; i++)
			{
				if (source._rails[i] != null)
				{
					if (source._rails[i] is LineRail)
						_rails[i] = new LineRail((LineRail)source._rails[i]);
					else
						_rails[i] = new ArcRail((ArcRail)source._rails[i]);
				}
				else
				{
					_rails[i] = null;
				}
			}
		}

		/// <summary>
		/// Base for one rail run. Setup fixes its height model: stair plane, angled treads, or
		/// flat. AddBalusters then fills _balusterPts, and Get3DLines and Draw3D render it.
		/// </summary>
		[Serializable]
		protected internal abstract class Rail
		{
			public abstract void Draw2D(DisplayParams dp);
			public abstract List<LineSeg> Get3DLines(bool xyLine);
			public abstract void Adjust(PointD adjustVec);

			/// <summary>
			/// Stored in pairs: an even index holds a base point and the next index its top point,
			/// which sits handrail height above the stair. DrawBalusters2D uses only the even
			/// entries; DrawBalusters3D joins each pair with a cylinder.
			/// </summary>
			protected List<PointD> _balusterPts;
            protected bool _onStaircase;
            protected bool _angled;
            protected PlaneEq _eq;
            protected PointD _centerPoint;
            protected double _rise;
            protected PointD _baseVec;
            protected double _totalAngle;
            protected bool _cw;
			protected double _handrailHeight;
			protected double _baseStairHeight;

			protected Rail()
			{
			    _balusterPts = new List<PointD>(50);
			}

			/// <summary>
			/// The baluster list is copied into a new list, so the two rails do not share it.
			/// </summary>
			protected Rail(Rail copy)
			{
                _balusterPts = new List<PointD>(copy._balusterPts.Count);
				_balusterPts.AddRange(copy._balusterPts);
				_onStaircase = copy._onStaircase;
				_angled = copy._angled;
				_eq = copy._eq;
				_centerPoint = copy._centerPoint;
				_rise = copy._rise;
				_baseVec = copy._baseVec;
				_totalAngle = copy._totalAngle;
				_cw = copy._cw;
				_handrailHeight = copy._handrailHeight;
				_baseStairHeight = copy._baseStairHeight;
			}

			public virtual void Transform(Transform trans)
			{
				// Only the baluster points are moved here; subclasses transform their own line or
				// arc before calling this.
				for (int i = 0; i < _balusterPts.Count; i++)
					_balusterPts[i] = trans.Matrix.Transform(_balusterPts[i]);
			}

			public void Draw3D(DisplayParams dp, int texId, double texWidth, double texHeight)
			{
				List<LineSeg> lines = Get3DLines(false);
				if (lines != null)
				{
					foreach (LineSeg line in lines)
						DrawLineAsCube(line, dp, texId, texWidth, texHeight);
				}
			}

			public void DrawBalusters2D(DisplayParams dp)
			{
				// Draws only the base point of each pair, as a filled 127 by 127 ellipse.
				for (int i = 0; i < _balusterPts.Count; i += 2)
				{
					PointD pt = _balusterPts[i];
					dp.engine.Ellipse(pt, 127, 127, RenderFillType.RFT_FILL, 0);
				}
			}

			public void DrawBalusters3D(DisplayParams dp)
			{
				// Count - 1 keeps i + 1 in range when the list holds an odd number of points.
				for (int i = 0; i < _balusterPts.Count - 1; i += 2)
				{
					PointD start = _balusterPts[i];
					PointD end = _balusterPts[i + 1];
					dp.engine.Cylinder(start, 127, 127, (uint)start.Distance(end));
				}
			}

			public void Setup(Staircase stairs, double handrailHeight)
			{
				_handrailHeight = handrailHeight;
				if (stairs != null)
				{
					_onStaircase = true;
					// When there are more adjusted risers than treads, the rail is raised by one
					// extra riser height.
					if ((stairs.AdjRiserCount > stairs.TreadCount))
					{
						_handrailHeight += stairs.RiserHeight;
					}
					_baseStairHeight = stairs.StairStartHeight;
					_angled = stairs.AngledTreads;
					if (_angled)
					{
					    // For angled treads the height model is a center point, a start direction,
					    // the total sweep from start to end in the rotation direction, and the
					    // total rise. GetHeight uses these.
					    _cw = stairs.GetAngledTreadRotateDir();
                        stairs.GetAngledTreadCenterPt(out _centerPoint);
                        PointD sPt;
                        PointD ePt;
                        stairs.GetCalculatedStartAndEndPoints(out sPt, out ePt);
                        _baseVec = PointD.NormalizedVectorXY(_centerPoint, sPt);
                        PointD nVec = PointD.NormalizedVectorXY(_centerPoint, ePt);
                        _totalAngle = _baseVec.AngleBetweenXY(nVec, !_cw);
                        _rise = stairs.TotalRise;
                    }
					else
					{
						// Straight stairs store only the stair plane; points are later projected
						// onto it.
						stairs.GetStairPlaneEq(out _eq);
					}
				}
				else
				{
					_onStaircase = false;
				}
            }

			public bool HasBalusters()
			{
				return (_balusterPts.Count > 0);
			}

			public List<PointD> GetBalustersPoints()
			{
				return _balusterPts;
			}
			
			public double GetRailHeight()
			{
				return _handrailHeight;
			}
			
			#region Protected internal methods

			protected double GetHeight(PointD pt)
			{
				// The height is the rise times the fraction of the total sweep that lies between
				// the start direction and the point. For example, a point at half of a π/2 sweep
				// gets half the rise.
				PointD nVec = PointD.NormalizedVectorXY(_centerPoint, pt);
				double angle = _baseVec.AngleBetweenXY(nVec, !_cw);
				// An angle past the sweep snaps to the nearer end. With a total of π/2 and an
				// angle of 1.9π, the gap back to the start (0.1π) is smaller than the overshoot
				// (1.4π), so the angle becomes 0. An angle of 0.6π clamps to the full rise
				// instead.
				if (angle > _totalAngle)
					angle = ((2 * Math.PI - angle) < (angle - _totalAngle)) ? 0 : _totalAngle;

				return (angle / _totalAngle) * _rise;
			}

			protected void SetLineHeightForAngled(ref LineSeg line)
			{
				PointD startPt = line.P0;
				double h = GetHeight(startPt);
				// Both endpoints get Z equal to the stair start height plus their angular height;
				// the ref line is then replaced.
				startPt = startPt.SetZ(_baseStairHeight + h);

				PointD endPt = line.P1;
				h = GetHeight(endPt);
				endPt = endPt.SetZ(_baseStairHeight + h);

				line = new LineSeg(startPt, endPt);
			}

			protected void DrawLineAsCube(LineSeg line, DisplayParams dp, int texId, double texWidth, double texHeight)
			{
				PointD center = line.GetMidPoint();
				PointD upVector = line.GetVector();
				// Both vectors used in the cross product lie in XY, so the normal is vertical. The
				// cube center is therefore lifted straight up by the rail height.
				PointD rightVector = upVector.RotateXY90().NormalizeXY();
				PointD normVector = PointD.CrossProduct(upVector.NoZ(), rightVector.NoZ()).Normalize();
				center += normVector * _handrailHeight;

				// The cube is the segment's length along the line, with a 254 by 127
				// cross-section.
				dp.engine.Cube(center,
							upVector,
							rightVector,
							normVector,
							line.GetLength(),
							254,
							127,
							texId,
							RenderFillType.RFT_FILL,
							texWidth,
							texHeight);
			}

			protected abstract Polygon GetStairLine(Staircase stairs, double wallThickness);
			protected abstract void GetPoints(out PointD startPt, out PointD endPt);

			protected abstract void AddBalustersToSection(PointD startPt, PointD endPt, 
													bool isPartialMissing, double wallHeight, PlaneEq planeEq);

			public void AddBalusters(Staircase stairs, Wall wall, PointD adjustVec)
			{
				// Wall must be a StaircaseWall, as the cast requires. For a partial wall, its
				// partial height is used to intersect the wall center line with the stairs instead
				// of using the rail's own stair line.
				bool isPartialMissing = (wall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS);
				double h = ((StaircaseWall)wall).PartialMissingWallHeight;

				Polygon stairLine;
				if (!isPartialMissing)
				{
					//use the callers give us the line for railing or line for the guardrail
					stairLine = GetStairLine(stairs, wall.Thickness);
				}
				else //for partials we don't care about where wall ends
				{
					LineSeg line = wall.GetCenterLine();
					stairLine = stairs.IntersectStairs(line, wall.Thickness, false, true, h);
				}

				if (Polygon.NullOrEmpty(stairLine))
					return;

				// Reverses the line so it climbs, with its first point no higher than its last.
				if (stairLine.P0.Z > stairLine.LastPoint.Z)
					stairLine.Reverse();

				// The shift is applied after the stair line is taken, so the line was found from
				// the unshifted rail.
				Adjust(adjustVec);

				for (int i = 0; i < stairLine.Count - 1; i++)
				{
					PointD curPt = stairLine[i];

					int j = i + 1;
					PointD nextPt = curPt;
					PointD prevPt = curPt;
                    // Walks forward over points with the same Z. PrevPt ends as the last point of
                    // the flat run and nextPt as the first point that changes height.
                    while (nextPt.Z.EQ(curPt.Z))
					{
						prevPt = nextPt;

                        if (j >= stairLine.Count)
							break;

						nextPt = stairLine[j];
						j++;
					}

				    // Setting i to j - 2 makes the loop increment resume at nextPt's index. For
				    // A(z0), B(z0), C(z1), the section is A to B and the next iteration starts at
				    // C.
				    i = j - 2;
					
					if (!isPartialMissing)
					{
						// Full walls get balusters along each flat tread run only; partial walls
						// span from the run start to the next rise, using a plane at the partial
						// height.
						if (curPt != prevPt)
							AddBalustersToSection(curPt, prevPt, false, h, new PlaneEq());
					}
					else
					{
                        PlaneEq eq = new PlaneEq();
                        if (_angled)
                            eq = stairs.GetAngledTreadsPlaneEq(h);
                        else
						    stairs.GetStairPlaneEq(out eq, null, new PointD(0, 0, h + stairs.AllStairs[0].Height));

						AddBalustersToSection(curPt, nextPt, true, h, eq);
					}
				}
			}

			/// <summary>
			/// Used when no staircase is involved: one section covers the whole line or arc with no
			/// height plane.
			/// </summary>
			public void AddBalusters()
			{
				PointD startPt;
				PointD endPt;
				GetPoints(out startPt, out endPt);
				AddBalustersToSection(startPt, endPt, false, 0, new PlaneEq());
			}
			
			#endregion
		}

		[Serializable]
		internal class LineRail : Rail
		{
			/// <summary>
			/// Null until SetLine is called; most methods check for that, but Adjust, GetStairLine
			/// and GetPoints use it directly.
			/// </summary>
			private LineSeg _line;

			public LineRail()
			{
			}

			public LineRail(LineRail copy)
				: base(copy)
			{
				if (copy._line != null)
					_line = copy._line;
			}

			public void SetLine(LineSeg line)
			{
				_line = line; ;
			}

			public override void Draw2D(DisplayParams dp)
			{
				if (_line == null)
					return;
				
				// The footprint is a quad offset by 127 times the rotated line vector on each side
				// of the line. The fill colour is restored after drawing.
				PointD vec = _line.GetVector();
				vec = vec.RotateXY90();

				PointD startPt = _line.P0;
				PointD endPt = _line.P1;
				PointD pt1 = startPt + (vec * 127);
				PointD pt2 = startPt + (-vec * 127);
				PointD pt3 = endPt + (-vec * 127);
				PointD pt4 = endPt + (vec * 127);

				Polygon poly = new Polygon(pt1, pt2, pt3, pt4);
				int fillColor = dp.engine.GetFillColor();
				dp.engine.SetFillColor(SysCore.STDCOLOR_GRAY);
				dp.engine.Polygon(poly, vec, RenderFillType.RFT_FILL);
				dp.engine.SetFillColor(fillColor);
			}

			public override List<LineSeg> Get3DLines(bool xyLine)
			{
				if (_line == null)
					return null;

				List<LineSeg> lines = new List<LineSeg>();
				
				//we want to draw them on the line
				if (_onStaircase && !xyLine)
				{
					if (!_angled)
					{
						LineSeg projLine = _line.ProjectZToPlane(_eq);
						lines.Add(projLine);
					}
					else
					{
                        GeomD points = new GeomD();
						_line.GetPointsOnLine(762, points);
						for (int i = 0; i < (points.Count - 1); i++)
						{
							LineSeg line = points.GetSide(i);
							SetLineHeightForAngled(ref line);
							lines.Add(line);
						}
					}
				}
				else
				{
					lines.Add(_line);
				}

				return lines;
			}

			public override void Adjust(PointD adjustVec)
			{
				_line = _line.Translate(adjustVec);
			}

			protected override Polygon GetStairLine(Staircase stairs, double wallThickness)
			{
				return stairs.IntersectStairs(_line, wallThickness, false, false, 0);
			}

			protected override void AddBalustersToSection(PointD startPt, PointD endPt,
												bool isPartialMissing, double wallHeight, PlaneEq planeEq)
			{
				// A section of zero XY length adds no balusters.
				if (startPt.IsEqualXY(endPt))
					return;

				LineSeg partialLine = LineSeg.Empty;
				if (isPartialMissing)
				{
					// A partial wall keeps the true sloped segment to read heights from later. The
					// end point is flattened so the snapped line stays horizontal.
					partialLine = new LineSeg(startPt, endPt);
					//use start height as an approx of height of end point
					endPt = endPt.SetZ(startPt.Z);
				}

				//might not be exactly on the line and we need everything on the line
				PointD sPt = _line.SnapPointXY(startPt);
				PointD ePt = _line.SnapPointXY(endPt);
				LineSeg line = new LineSeg(sPt, ePt);

				// The first baluster sits a quarter of the default spacing in from the start. The
				// interval count is rounded up, and the step is the length divided evenly. For
				// example, a length of 2.5 spacings gives 3 intervals of about 0.83 spacing, with
				// offsets at 0.25, 1.08 and 1.92 spacings.
				double cumulativeDist = Sketch.Interface.DimDefs.GetDimDef(false).DefaultBalusterSpacing / 4;
				double len = line.GetLength();
				int intervals = (int)Math.Ceiling(len / Sketch.Interface.DimDefs.GetDimDef(false).DefaultBalusterSpacing);    //to cover the whole line we need to do it this way
				double incr = len / intervals;

				//also assume both pts are on the line
				PointD vec = line.GetVectorXY();

				PointD curPt = line.P0;
				for (int i = 0; i < intervals; i++)
				{
					//have to do it this way to guarantee appropriate spacing regardless of non-horiz stairs
					PointD bPt = curPt + (vec * cumulativeDist);
				    // Only points whose parameter on the line falls within 0 to 1 are kept.
				    if (line.SnapT(bPt).Range0_1())
				    {
				        if (isPartialMissing)
				        {
				            // The height is read back from the sloped partial line, by Y when the
				            // section runs along Y (equal X) and by X otherwise.
				            if (startPt.X == endPt.X)
				                partialLine.GetPointByY(bPt.Y, out bPt);
				            else
				                partialLine.GetPointByX(bPt.X, out bPt);
				        }

				        _balusterPts.Add(bPt);

				        PointD oPt;
				        // The top point is the stair-plane height, or the angular height, or the
				        // base point's own Z, plus the rail height.
				        if (_onStaircase)
				        {
				            if (!_angled)
				            {
				                oPt = bPt.ProjectZToPlane(ref _eq);
				                oPt = oPt.AddZ(_handrailHeight);
				            }
				            else
				            {
				                double h = GetHeight(bPt);
				                oPt = bPt.SetZ(_baseStairHeight + h + _handrailHeight);
				            }
				        }
				        else
				        {
				            oPt = bPt.AddZ(_handrailHeight);
				        }

				        _balusterPts.Add(oPt);
				    }

				    cumulativeDist += incr;
				}
			}

			public override void Transform(Transform trans)
			{
				if (_line != null)
					_line = _line.Transform(trans);
				
				base.Transform(trans);
			}

			protected override void GetPoints(out PointD startPt, out PointD endPt)
			{
				startPt = _line.P0;
				endPt = _line.P1;
			}
		}

		[Serializable]
		internal class ArcRail : Rail
		{
			/// <summary>
			/// Nullable; drawing, line and stair-line methods return nothing while it is unset.
			/// </summary>
			private Arc? _arc;

			public ArcRail()
			{
			}

			public ArcRail(ArcRail copy)
				: base(copy)
			{
				if (copy._arc.HasValue)
					_arc = copy._arc.Value;
			}

			public void SetArc(Arc arc)
			{
				_arc = arc;
			}

			public override void Draw2D(DisplayParams dp)
			{
				if (_arc == null)
					return;

				Arc arc = _arc.Value;
				PathInfo path = new PathInfo(true);
				path.StartFigure();
				double oldRad = arc.Radius;
				// The band runs between radius - 127 and radius + 127. The outer arc is added
				// reversed so the path closes into a ring.
				Arc sideArc = arc.GetArcWithDiffRadius(oldRad - 127);
				path.AddArc(ref sideArc, false);
				sideArc = arc.GetArcWithDiffRadius(oldRad + 127);
				path.AddArc(ref sideArc, true);

				int fillColor = dp.engine.GetFillColor();
				dp.engine.SetFillColor(SysCore.STDCOLOR_GRAY);
				dp.engine.Path(RenderFillType.RFT_FILL,path);
				dp.engine.SetFillColor(fillColor);
			}

			public override List<LineSeg> Get3DLines(bool xyLine)
			{
				if (_arc == null)
					return null;
				
				List<LineSeg> lines = new List<LineSeg>();
                GeomD points = new GeomD();
				// The arc is split into chords at spacing 762; each chord is projected or
				// height-adjusted the same way as in LineRail.
				_arc.Value.GetPointsOnArc(762, points);
			    int pCount = points.Count;
				{
					for (int i = 0; i < (pCount - 1); i++)
					{
						LineSeg line = points.GetSide(i);
						
						//we want to draw them on the arc
						if (_onStaircase && !xyLine)
						{
							if (!_angled)
							{
								line = line.ProjectZToPlane(_eq);
							}
							else
							{
                                SetLineHeightForAngled(ref line);
							}
						}
						
						lines.Add(line);
					}
				}

				return lines;
			}

			public override void Adjust(PointD adjustVec)
			{
				// The Z component of the vector is used as a radius change, so a Z of 50 widens
				// the arc by 50; X and Y are ignored.
				if (_arc != null)
					_arc = _arc.Value.GetArcWithDiffRadius(_arc.Value.Radius + adjustVec.Z);
			}

			protected override Polygon GetStairLine(Staircase stairs, double wallThickness)
			{
				if (_arc != null)
					return stairs.IntersectStairs(_arc.Value, wallThickness, false);
				return null;
			}

			protected override void AddBalustersToSection(PointD startPt, PointD endPt,
																	bool isPartialMissing, double wallHeight, PlaneEq planeEq)
			{
				// With no arc, a default Arc is used, so snapping and sections are computed on it.
				Arc arc = _arc != null ? _arc.Value : new Arc();
				
				//might not be exactly on the arc and we need everything on the arc
				PointD sPt = arc.SnapPoint(startPt);
				PointD ePt = arc.SnapPoint(endPt);
				Arc sSection = new Arc(arc.Center, sPt, ePt, arc.Flat);
				Arc eSection = new Arc(arc.Center, ePt, sPt, arc.Flat);
				// Of the two sub-arcs between the snapped points, the one whose sweep does not
				// exceed the full arc's sweep (tolerance 0.1) is used. Walking starts from its
				// start point, or from its end with negative offsets.
				bool useSSetion = sSection.SweepAngle.LE(arc.SweepAngle, 0.1);
				Arc section = useSSetion ? sSection : eSection;

				// The offset starts at 127 and grows by length divided by ceil(length / 508). For
				// example, a length of 1200 gives 3 intervals of 400, so offsets 127, 527 and 927.
				double cumulativeDeg = 127;
				double len = section.Length;
				int intervals = (int)Math.Ceiling(len / 508);    //to cover the whole line we need to do it this way
				double incr = len / intervals;

				//also assume both pts are on the arc
				PointD curPt = (useSSetion) ? section.StartPt : section.EndPt;
				
				for (int i = 0; i < intervals; i++)
				{
					//have to do it this way to guarantee appropriate spacing regardless of non-horiz stairs
				    PointD bPt = section.GetPointOnArc(curPt, (useSSetion) ? cumulativeDeg : -cumulativeDeg);
				    if (section.SnapPoint(bPt, out _).Range0_1())
				    {
				        AddBalusterPt(bPt, isPartialMissing, planeEq);
				    }

				    cumulativeDeg += incr;
				}

				//the last pt may not have been added, so check if the point if
				//our end pt is part of this section, if so add the point!
				if (_arc != null)
				{
				    // The stepping may stop short of the end, so a baluster is added at endPt when
				    // it matches the arc's end in XY.
				    PointD curEndPt = _arc.Value.EndPt;
				    if (curEndPt.IsEqualXY(endPt))
				        AddBalusterPt(endPt, isPartialMissing, planeEq);
				}
			}

			private void AddBalusterPt(PointD bPt, bool isPartialMissing, PlaneEq planeEq)
			{
				// On a partial wall, the base point is dropped onto the supplied plane before its
				// top point is computed.
				if (isPartialMissing)
					bPt = bPt.ProjectZToPlane(ref planeEq);

				_balusterPts.Add(bPt);

				PointD oPt;
				if (_onStaircase)
				{
					if (!_angled)
					{
						//for railings we project onto the stairs themselves (because the wall could be vertical!)
						oPt = bPt.ProjectZToPlane(ref _eq);
						oPt = oPt.AddZ(_handrailHeight);
					}
					else
					{
                        double h = GetHeight(bPt);
						oPt = bPt.SetZ(_baseStairHeight + h + _handrailHeight);
					}
				}
				else
				{
					oPt = bPt.AddZ(_handrailHeight);
				}
				_balusterPts.Add(oPt);
			}

			public override void Transform(Transform trans)
			{
				if (_arc != null)
				{
					// The arc is rebuilt from its transformed center, start and end, keeping its
					// Flat setting, rather than transformed as a whole.
					Arc arc = _arc.Value;
					PointD center = trans.Matrix.Transform(arc.Center);
					PointD start = trans.Matrix.Transform(arc.StartPt);
					PointD end = trans.Matrix.Transform(arc.EndPt);
					_arc = new Arc(center, start, end, arc.Flat);
				}
				base.Transform(trans);
			}

			protected override void GetPoints(out PointD startPt, out PointD endPt)
			{
				// Both points default to the origin when no arc is set.
				startPt = PointD.Origin;
				endPt = PointD.Origin;
				if (_arc != null)
				{
					startPt = _arc.Value.StartPt;
					endPt = _arc.Value.EndPt;
				}
			}
		}

		#endregion
	}
}
