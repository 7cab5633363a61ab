using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Sys.Extras;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using GroupID = System.Int32;
using FootingConstructionID = Sketch.CoreEnumerations.FootingConstructionID;
using FloorConstructionID = Sketch.CoreEnumerations.FloorConstructionID;

namespace Sketch.Busi
{
	public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
	{
		// The measurement ID bit of a room's ground-area measurement, as GetMeasurements sets it and
		// GetLinearMeasurement tests it. The value is assigned here: the tree holds it nowhere; it
		// keeps clear of the MSR_TYPE kinds a room measures.
		static class Flags
		{
			internal const uint MSR_AREA_GROUND = 0x10000;
		}

		// this gets the polygons from the wall openings that are close in size to this room that cut into the floor.
		// its to aid with mesh operations so that we can cut the mesh properly for issues such as pocket doors.
		protected void GetFloorOpeningPolygonsArcedWall(Wall wall, Polygons floorOpeningPolys)
		{
			IEnumerable<WallOpening> wallOpenings = wall.GetAllOverlappingWallOpenings();
			if (!wallOpenings.Any()) return;
			int side = wall.GetSide(ID);
			int sideOfOpp = 1 - side;
			SktID oppRoom = wall.GetRoomID(sideOfOpp);
			foreach (WallOpening wallOp in wallOpenings)
			{
				// An opening counts as cutting the floor when its base is within 1.0 of zero or it
				// covers the whole wall.
				if (wallOp.BaseHeight.EQ(0.0, 1.0) || wallOp.IsCompletelyCoveringWall(wall))
				{
					wallOp.GetFloorFramePolygonsArcedWall(wall, side, floorOpeningPolys);

					// With no room on the far side, nothing else adds that side's floor-frame
					// polygons, so this room adds both.
					if (oppRoom == (SktID)0)
					{
						wallOp.GetFloorFramePolygonsArcedWall(wall, sideOfOpp, floorOpeningPolys);
					}
				}
			}
		}

		public TessInfo GetFloorTessellation()
		{
			// Only the first polygon set from GetFloorPolygons is tessellated. The normals list
			// holds three values per polygon, in the same order as the polygons.
			Polygons outerPolys = GetFloorPolygons()[0];

			List<double> normals = new List<double>();
			foreach (Polygon poly in outerPolys)
			{
				PointD polyNorm = poly.GetSurfaceNormal();
				normals.Add(polyNorm.X);
				normals.Add(polyNorm.Y);
				normals.Add(polyNorm.Z);
			}

			TessInfo info = new TessInfo();
			info.Tesselate(outerPolys, normals);
			return info;
		}

		private void UpdateWallOpeningHeight()
		{
			IEnumerable<Wall> walls = GetWalls();
			foreach (Wall wall in walls)
			{
				IEnumerable<WallOpening> openings = wall.GetAllOverlappingWallOpenings();
				foreach (WallOpening opening in openings)
				{
					opening.UpdateHeight();
				}
			}
		}

		/**
		 * isTray Ceiling Experimental calculated using inverse shape and subtracting it
		 * @returns the tray ceiling area
		 */
		private double GetTrayCeilingArea()
		{
			double area = 0;
			Polygon tray_poly = new Polygon(), recess_poly = new Polygon();
			Polygons other_polys = new Polygons();

			if (!GetTrayCeilingPolys(tray_poly, recess_poly, other_polys))
				return area;

			double interiorPolyArea = _interiorPoly.Area();

			// The tray area is the interior area minus the tray opening, plus the recess, plus any
			// other polygons. For example, 200 - 120 + 30 = 110 before the others are added.
			area += interiorPolyArea - tray_poly.Area();          // edges inverse
			area += recess_poly.Area();

			foreach (Polygon poly in other_polys)               // recess have no opening, have more
				area += poly.Area();                // edges inverse

			return area;
		}

		// calculates the volume under a set of polygons
		protected static double Volume(Polygons polygons)
		{
			double vol = 0.0;
			foreach (Polygon poly in polygons)
			{
				// Null or empty polygons are skipped so they add no volume.
				if (!Polygon.NullOrEmpty(poly))
				{
					PointD P0 = poly.P0;
					PointD norm = poly.VectorArea();
					vol += norm.DotProduct(P0);
				}
			}
			return System.Math.Abs(vol / 3.0);
		}

		/**
		 * Slank Staircase are 5 sides and ceiling rooms, hence
		 * have no wall to interface with for default ceiling height.
		 * @param type	seeds default height
		 */

		private void SetStaircaseCeilingHeight(CeilingTypeID type)
		{
			var selfStaircase = (Staircase)this;
			// && binds tighter than ||, so FLAT always reseeds the height and STAIR_SLANTED
			// reseeds it only when CeilingStepLength is 0.
			if (type == CeilingTypeID.FLAT_CEILING || type == CeilingTypeID.STAIR_SLANTED && selfStaircase.CeilingStepLength == 0)
			{
				// If no risers, TotalRise=0 so we need to use the riser base height
				double totalRise = selfStaircase.RiserCount > 0 ? selfStaircase.TotalRise : selfStaircase.TreadBaseHeight;
				// The stored base ceiling height is measured from the staircase floor, so it is
				// the top ceiling height plus the rise, e.g. 96 + 112 = 208.
				_baseCeilingHeight = selfStaircase.TopCeilingHeight + totalRise;
			}
		}

		// derived attributes
		public double FloorLevelOffset => _above ? _floorHeight : -_floorHeight;

		public double FloorHeight
		{
			get => _floorHeight;
			set => SetFloorProps(value, _above);
		}

		/* Latitude and Longitude in Decimal degrees */

		public double Latitude
		{
			get => _latitude;
			set { _latitude = value; }
		}

		public double Longitude
		{
			get => _longitude;
			set => _longitude = value;
		}

		public bool FloorAbove
		{
			get => _above;
			set => SetFloorProps(_floorHeight, value);
		}

		/**
		 * Sets/Gets the thickness of the walls for the room.  If the walls of a
		 * room differ in thickness, this function will return -1.0 (an invalid value)
		 * because the walls cannot accurately be represented by one thickness.
		 * 
		 * @param thick
		 */
		public double WallThickness
		{
			get
			{
				// we know the wall thickess is invalid if mixed IBU, let's find out.
				double thickness = GetWallThickness(out bool mixedIBU);
				// The value -1.0 is not a real thickness; it is returned whenever the walls mix
				// IBU.
				return mixedIBU ? -1.0 : thickness;
			}
			set => SetWallThickness(value);
		}

		public int CeilingColor
		{
			get => _ceilingColor;
			set => _ceilingColor = value;
		}


		/** gets the cached texture for the current view.  We need to properly display textures
		 *  and so we can cache them, so we don't have to reload the texture from the view every
		 *  time.
		 * @return returns the OpenGl texture ID for the current view, because textures are assigned per view.
		 */
		public int GetCeilingTextureID(View view) => view?.GetTexture(_ceilingTextureID, DrawingProps.CEILING_SURFACE) ?? 0;

		public SktMaterialInfo GetRenderMaterialCeiling() => _renderMaterialCeiling;

		public int FloorColor
		{
			get => _floorColor;
			set => _floorColor = value;
		}

		/** gets the cached texture for the current view.  We need to properly display textures
		 *  and so we can cache them, so we don't have to reload the texture from the view every
		 *  time.
		 * @return returns the OpenGl texture ID for the current view, because textures are assigned per view.
		 */
		public int GetFloorTextureID(View view) => view?.GetTexture(_floorTextureID, DrawingProps.FLOOR_SURFACE) ?? 0;

		public SktMaterialInfo GetRenderMaterialFloor() => _renderMaterialFloor;

		public CeilingTypeID CeilingType
		{
			get => _ceilingType;
			set
			{
				// Returning early on an unchanged value keeps the existing sloped, peaked or attic
				// child, and its settings, from being deleted and recreated.
				if (_ceilingType == value) return;

				// We need to set up default ceiling height in case of Staircases
				if (IsA(TypeID.Staircase))
				{
					SetStaircaseCeilingHeight(value);
				}
				_ceilingType = value;


				UpdateLabelBitmap();

				// We don't allow custom ceiling for staircases
				if (IsA(TypeID.Staircase)) return;

				// Any earlier custom ceiling child is removed before the child for the new type is
				// added, so at most one of these children exists at a time.
				SlopedCeiling sc = GetSlopedCeiling();
				if (sc != null) // if there's a slopped ceiling, remove it.
					DeleteByID(sc.ID);

				PeakedCeiling pc = GetPeakedCeiling();
				if (pc != null)
					DeleteByID(pc.ID);

				AtticCeiling ac = GetAtticCeiling();
				if (ac != null)
					DeleteByID(ac.ID);

				switch (_ceilingType)
				{
					case CeilingTypeID.FLAT_CEILING:
					default:
						break; // default, do nothing.
					case CeilingTypeID.SLOPED_CEILING:
						sc = this.AddChildObject<SlopedCeiling>();
						break;
					case CeilingTypeID.PEAKED_CEILING:
						pc = this.AddChildObject<PeakedCeiling>();
						break;
					case CeilingTypeID.ATTIC_CEILING:
						ac = this.AddChildObject<AtticCeiling>();
						break;
				}
			}
		}

		/* 
		 * Accessors to the room flooring group information
		 */
		public bool FloorUserLayDirection
		{
			get => _useFlooringRollFromHere;
			set => _useFlooringRollFromHere = value;
		}
		public bool FloorGroupLayDirection
		{
			get => _useGroupLayDirection;
			set => _useGroupLayDirection = value;
		}
		public PointD GroupLayDirection
		{
			get => _layDirectionVec;
			set => _layDirectionVec = value;
		}
		public SktID GroupLayID
		{
			get => _layGroupID;
			set => _layGroupID = value;
		}

		/* 
		 * Accessor to the floor custom plate
		 */
		public SktID CustomRoofAttached
		{
			get => _attachedRoof;
			set => _attachedRoof = value;
		}

		/* 
		 * Accessors for automatic run settings
		 */
		public bool FloorUseScrap
		{
			get => _useFloorScrap;
			set => _useFloorScrap = value;
		}

		public int FloorMaxFillPieces
		{
			get => _maxNumFillPieces;
			set => _maxNumFillPieces = value;
		}

		public double FloorMinFillCut
		{
			get => _flooringMinFillCut;
			set => _flooringMinFillCut = value;
		}
		public double FloorMinFillCutWidth
		{
			get => _flooringMinFillCutWidth;
			set => _flooringMinFillCutWidth = value;
		}

		public double FloorSeamOvercut
		{
			get => _seamOverCut;
			set => _seamOverCut = value;
		}

		public double FloorRoomOvercut
		{
			get => _roomOverCut;
			set => _roomOverCut = value;
		}

		/** 
		 * When this value is set, it tells any walls bounding this room to update
		 * their surface heights.
		 */
		public double CeilingHeight
		{
			get => _baseCeilingHeight;
			set
			{
				_baseCeilingHeight = value;
				double stepHeight = 0.0;
				bool isStaircase = IsA(TypeID.Staircase);
				if (isStaircase && _ceilingType == CeilingTypeID.FLAT_CEILING) // If the ceiling type is flat, then the build region must already be _baseCeilingHeight.
				{
					var selfStaircase = (Staircase)this;
					// Update the top ceiling height of the staircase.
					selfStaircase.TopCeilingHeight = _baseCeilingHeight - selfStaircase.TotalRise;
					// Walls of a flat-ceiling staircase get an extra TreadBaseHeight on their
					// surface height; for any other room stepHeight stays 0.
					stepHeight = selfStaircase.TreadBaseHeight;
				}

				IEnumerable<Wall> walls = GetWalls();
				foreach (Wall wall in walls)
				{
					// A deck wall shared with a room that is not a deck takes that room's ceiling
					// height, so the deck never lowers the shared wall.
					double offset = _baseCeilingHeight;
					if (IsA(TypeID.Deck))
					{
						SktID id = wall.Room0;
						if (id == ID)
						{
							id = wall.Room1;
						}
						// For an exterior wall the other side's ID may name no room, and GetByID
						// can return null, so the check below is needed.
						Room neighborRoom = this.GetByID<Room>(id);
						if (neighborRoom != null && !neighborRoom.IsA(TypeID.Deck))
						{
							offset = neighborRoom.CeilingHeight;
						}
					}
					wall.SetSurfaceHeightByID(ID, offset + stepHeight);
				}
			}
		}

		public virtual double AbsoluteCeilingHeight => _baseCeilingHeight;

		/**
		 * Accessors to sloped ceiling short wall heights and tall wall rise
		 */
		public double ShortWall
		{
			get => _baseCeilingHeight;
			set
			{
				// shortWall is the change from the current base height, e.g. 96 to 100 gives +4.
				// The rises are cut by the same amount so the tall wall and peak keep their
				// absolute heights.
				double shortWall = value - CeilingHeight;
				if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
				{
					var sc = GetSlopedCeiling();
					// GetSlopedCeiling is not null-checked here or in the other height accessors,
					// so the ceiling type must match a child ceiling object that exists.
					sc.Rise = sc.Rise - shortWall;
				}
				else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
				{
					var pc = GetPeakedCeiling();
					pc.TallWallRise = pc.TallWallRise - shortWall;
					pc.PeakRise = pc.PeakRise - shortWall;
				}
				else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
				{
					var ac = GetAtticCeiling();
					ac.TallWallRise = ac.TallWallRise - shortWall;
					ac.AtticRise = ac.AtticRise - shortWall;
				}
				// This must run last, because the change above is measured against the old
				// CeilingHeight and this setter also pushes the new height to the walls.
				CeilingHeight = value; // updated short wall using new code.
			}
		}

		public double TallWall
		{
			get
			{
				double tallWall = CeilingHeight;
				if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
				{
					tallWall += GetSlopedCeiling().Rise;
				}
				else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
				{
					tallWall += GetPeakedCeiling().TallWallRise;
				}
				else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
				{
					tallWall += GetAtticCeiling().TallWallRise;
				}
				return tallWall;
			}
			set
			{
				double ch = CeilingHeight;
				double twh = value - ch;   // tallwall height
				if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
				{
					var sc = GetSlopedCeiling();
					sc.Rise = twh;
				}
				else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
				{
					var pc = GetPeakedCeiling();
					double peak = pc.PeakRise;
					pc.TallWallRise = twh;
				}
				else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
				{
					var ac = GetAtticCeiling();
					double peak = ac.AtticRise;
					ac.TallWallRise = twh;
				}
			}
		}

		public double PeakHeight
		{
			get
			{
				var pc = GetPeakedCeiling();
				return CeilingHeight + pc.PeakRise;
			}
			set
			{
				var pc = GetPeakedCeiling();
				double ch = CeilingHeight;
				double tw = pc.TallWallRise;
				double r = value - ch; // peak rise
				pc.PeakRise = r;
			}
		}
		public double AtticHeight
		{
			get
			{
				var ac = GetAtticCeiling();
				return CeilingHeight + ac.AtticRise;
			}
			set
			{
				var ac = GetAtticCeiling();
				double ch = CeilingHeight;
				double tw = ac.TallWallRise;
				double r = value - ch; // attic rise
				ac.AtticRise = r;
			}
		}

		public double DistToPeak
		{
			get => GetPeakedCeiling().PeakDistance;
			set => GetPeakedCeiling().PeakDistance = value;
		}

		public double DistToAttic
		{
			get => GetAtticCeiling().AtticDistance;
			set => GetAtticCeiling().AtticDistance = value;
		}

		/**
		 * Accessors to tray ceiling height and distance heights and for recessed tray
		 */
		public double TrayHeight { get => _tray.height; set => _tray.height = value; }
		public double TrayDistance { get => _tray.openingDistance; set => _tray.openingDistance = value; }
		public double TrayRecessDistance { get => _tray.recessedDistance; set => _tray.recessedDistance = value; } // tray opening's distance from wall

		public FloorConstructionID FloorConstruction
		{
			get => _floorConstruction;
			set
			{
				_floorConstruction = value;
				// Switching to a slab clears the render list. Every bounding wall is marked dirty
				// because its construction depends on the floor type.
				if (value == FloorConstructionID.FLC_CONCRETE) { RenderListClear(); }
				IEnumerable<Wall> walls = GetWalls();
				foreach (Wall wall in walls)
				{
					wall.Dirty = true;
				}
			}
		}

		/* Accessors to joists */
		public FramingCenterID FloorJoistCenters { get => _floorCenters; set => _floorCenters = value; }
		public string FloorJoists { get => _floorJoists; set => _floorJoists = value; }
		public string FloorRimBoard { get => _rimBoard; set => _rimBoard = value; }
		public string FloorSheathing { get => _floorSheathing; set => _floorSheathing = value; }

		public string FloorBeams { get => _floorBeams; set => _floorBeams = value; }
		public bool FloorDoBeams { get => _floorDoBeams; set => _floorDoBeams = value; }

		/* Accessors to slab */
		public double SlabThickness { get => _slabThickness; set => _slabThickness = value; }
		public bool SlabIsReinforced { get => _slabIsReinforced; set => _slabIsReinforced = value; }
		public string SlabRebarSize { get => _slabRebarSize; set => _slabRebarSize = value; }
		public double SlabVertSpacing { get => _slabVertSpacing; set => _slabVertSpacing = value; }
		public double SlabHorzSpacing { get => _slabHorzSpacing; set => _slabHorzSpacing = value; }

		public PointD FloorFrameOrientation { get => _floorFrameOrient; set => _floorFrameOrient = value; }
		public CoveringStartPoint FlooringRollFromHere { get => _flooringRollFromHere; set => _flooringRollFromHere = value; }

		public WallConstructionID WallConstruction
		{
			get => GetWallConstruction();
			set => SetWallConstruction(value);
		}

		public FootingConstructionID FootingConstruction
		{
			get => GetFootingConstruction();
			set => SetFootingConstruction(value);
		}

		public bool AutoELEDone { get => _autoELEDone; set => _autoELEDone = value; }
		public bool AutoPLMDone { get => _autoPLMDone; set => _autoPLMDone = value; }

		/* Accessors to rimboard*/

		public string RimBoard { get => _rimBoard; set => _rimBoard = value; }

		public int CarpetStartingWall { get => _carpetStartingWallID; set => _carpetStartingWallID = value; }

		public SktID WaterMitigationZoneId { get => _waterMitigationZoneId; set => _waterMitigationZoneId = value; }

		protected virtual bool IsValidGroupType(object boxedEnum)
		{
			return IsValidGrpType((int)boxedEnum);
		}

		protected virtual bool IsValidCeilingType(object boxedEnum)
		{
			bool isValid = true;
			CeilingTypeID ceilingType = (CeilingTypeID)boxedEnum;
			switch (ceilingType)
			{
				case CeilingTypeID.TRAY_RECESSED:
					{
						if (!Document.GetFeatureFlag((uint)FeatureFlags.ADD_RECESS))
							isValid = false;
						break;
					}
				case CeilingTypeID.STAIR_SLANTED:
				case CeilingTypeID.STAIR_CUSTOM:
					{
						isValid = false;
						break;
					}
			}
			return isValid;
		}

		public virtual void BasicCopyFrom(Base srcObj)
		{
			var srcRoom = (Room)srcObj;
			_floorHeight = srcRoom._floorHeight;
			_ceilingType = srcRoom._ceilingType;
			// The field already matches, so the CeilingType setter returns at once; the ceiling
			// child objects are not copied here.
			CeilingType = _ceilingType;
			// This is copied after CeilingType so that a staircase reseed cannot overwrite the
			// source height.
			_baseCeilingHeight = srcRoom._baseCeilingHeight;

			_ceilingColor = srcRoom._ceilingColor;
			_floorColor = srcRoom._floorColor;
			_ceilingTextureID = srcRoom._ceilingTextureID;
			_floorTextureID = srcRoom._floorTextureID;

			_renderMaterialCeiling = srcRoom._renderMaterialCeiling;
			_renderMaterialFloor = srcRoom._renderMaterialFloor;

			_above = srcRoom._above;
			_tray = srcRoom._tray;

			_floorFrameOrient = srcRoom._floorFrameOrient;

			_floorConstruction = srcRoom._floorConstruction;
			_floorCenters = srcRoom._floorCenters;
			_floorJoists = srcRoom._floorJoists;
			_rimBoard = srcRoom._rimBoard;
			_floorSheathing = srcRoom._floorSheathing;
			_floorBeams = srcRoom._floorBeams;
			_floorDoBeams = srcRoom._floorDoBeams;

			_slabThickness = srcRoom._slabThickness;
			_slabIsReinforced = srcRoom._slabIsReinforced;
			_slabRebarSize = srcRoom._slabRebarSize;
			_slabVertSpacing = srcRoom._slabVertSpacing;
			_slabHorzSpacing = srcRoom._slabHorzSpacing;

			_flooringMinFillCut = srcRoom._flooringMinFillCut;
			_flooringMinFillCutWidth = srcRoom._flooringMinFillCutWidth;
			_seamOverCut = srcRoom._seamOverCut;
			_roomOverCut = srcRoom._roomOverCut;
			_useFloorScrap = srcRoom._useFloorScrap;
			_maxNumFillPieces = srcRoom._maxNumFillPieces;
			_castBeamBeamBlock = srcRoom._castBeamBeamBlock;
			_castBeamInsulation = srcRoom._castBeamInsulation;
			_castBeamSlab = srcRoom._castBeamSlab;
			_castBeamReinforce = srcRoom._castBeamReinforce;
			_castBeamReinforceMesh = srcRoom._castBeamReinforceMesh;
			_castBeamFloorScreed = srcRoom._castBeamFloorScreed;
			_latitude = srcRoom._latitude;
			_longitude = srcRoom._longitude;
		}

		public virtual bool CanMoveVertices()
		{
			return true;
		}


		/**
		 * Returns the type of wall construction standard for all walls.  If the walls
		 * are not standard, it returns sktWallConstrMIXED.
		 */
		public virtual WallConstructionID GetWallConstruction()
		{
			var constr = WallConstructionID.WC_NONE;
			// With no walls the result is NONE. A null first wall returns 0 and not MIXED, while
			// later null walls are skipped.
			if (_walls.Count > 0)
			{
				Wall wallBase = this.GetByID<Wall>(_walls[0]);
				if (wallBase == null)
					return 0;
				constr = wallBase.WallConstruction;
			}

			for (int i = 1; i < _walls.Count; ++i)
			{
				Wall wall = this.GetByID<Wall>(_walls[i]);
				if (wall == null)
					continue;
				if (wall.WallConstruction != constr)
					return WallConstructionID.WC_IRREGULAR;
			}

			return constr;
		}

		/**
		 * Sets wall construction for all bounding walls to the given parameter.
		 * @param constr one of sktWALL_CONSTR_WOOD_STUD, ..._CONCRETE_BLOCK, ..._CONCRETE
		 */
		public virtual void SetWallConstruction(WallConstructionID constr)
		{
			var walls = GetWalls();
			foreach (Wall wall in walls)
			{
				wall.WallConstruction = constr;
				wall.Dirty = true;
			}
		}
		/**
		 * Update the ceiling polygons if there are any, for the room.
		 */
		public virtual void UpdateCeiling()
		{
			// Staircases and sectors have no custom ceiling to regenerate, and opening heights are
			// not updated for them either.
			if (IsA(TypeID.Staircase) || IsA(TypeID.Sector)) return;

			Room.GEOMETRY geom = new Room.GEOMETRY();
			GetGeometry(geom);
			if (geom.fp.Count == 0) return;

			// The absolute ceiling elevation is the level elevation plus the floor offset plus the
			// base ceiling height, e.g. 100 + 6 + 96 = 202.
			double ceilingHeight = GetLevel().FloorElev + FloorLevelOffset + _baseCeilingHeight;

			switch (_ceilingType)
			{
				case CeilingTypeID.SLOPED_CEILING:
					GetSlopedCeiling().Regenerate(geom.fp, ceilingHeight);
					AlgorithmFactory.GrowWalls(WallGrowAlgorithmType.Sloped, this);
					break;
				case CeilingTypeID.PEAKED_CEILING:
					GetPeakedCeiling().Regenerate(geom.fp, ceilingHeight);
					AlgorithmFactory.GrowWalls(WallGrowAlgorithmType.Peaked, this);
					break;
				case CeilingTypeID.ATTIC_CEILING:
					GetAtticCeiling().Regenerate(geom.fp, ceilingHeight);
					AlgorithmFactory.GrowWalls(WallGrowAlgorithmType.Attic, this);
					break;
			}

			// Opening heights are refreshed after the walls grow to the new ceiling.
			UpdateWallOpeningHeight();
		}

		public virtual double GetDefaultRoofElevation()
		{
			return GetLevel().FloorElev + FloorLevelOffset + _baseCeilingHeight;
		}

		public virtual void SetFloorCenters(FramingCenterID centers)
		{
			_floorCenters = centers;
		}
		public virtual FramingCenterID GetFloorCenters()
		{
			return _floorCenters;
		}
		public virtual void SetFloorJoists(string joists)
		{
			_floorJoists = joists;
		}
		public virtual string GetFloorJoists()
		{
			return _floorJoists;
		}
		public virtual void SetRimBoard(string rimBoard)
		{
			_rimBoard = rimBoard;
		}
		public virtual string GetRimBoard()
		{
			return _rimBoard;
		}

		public virtual void SetFloorBeams(string beams)
		{
			_floorBeams = beams;
		}
		public virtual string GetFloorBeams()
		{
			return _floorBeams;
		}
		public virtual bool GetFloorDoBeams()
		{
			return _floorDoBeams;
		}
		public virtual void SetFloorDoBeams(bool doBeams)
		{
			_floorDoBeams = doBeams;
		}
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			Document doc = Document;
			if (!Measurable.AllowMeasurements(doc, this))
				return false;

			View view = doc.GetView("--Internal Working View--");

			if (is3D)
			{
				const uint areaSet = (uint)Flags.MSR_AREA_GROUND;
				mmts.Add(new LinearMeasurement(this, (MSR_TYPE)areaSet, true, doc));

				var measurement = new LinearMeasurement(this, MSR_TYPE.MSR_HEIGHT_OFFSET, true, doc);
				mmts.Add(measurement);
			}

			// if the room area is not shown, then let's get the measurements of the attached walls so that we can
			// get the area of the walls for non-continuous measurements

			if (view != null && !view.IsDisplayFlagOn(DisplayFlags.SHOW_AREA))
			{
				IEnumerable<Wall> walls = GetWalls();
				foreach (Wall wall in walls)
				{
					uint whichSide;
					if (wall.IsExterior() && wall.SketchType != TypeID.SectorWall)
						whichSide = uint.MaxValue;  // want all of an exterior wall!
					else if (wall.SketchType == TypeID.SectorWall)
					{
						wall.InitRawSurfaces();
						whichSide = 1;
					}
					else
					{
						whichSide = (wall.GetSide(ID) == 0 ? (uint)1 : (uint)2);
					}

					wall.GetMeasurements(mmts, whichSide, is3D);
				}
			}
			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt1 = pt0 = PointD.Origin; // default return value
			if (!mmt.Is3D) return false;
			uint mtyp = mmt.GetID();
			if (mtyp == (uint)MSR_TYPE.MSR_HEIGHT_OFFSET)
			{
				Polygon poly = InteriorPolygon;
				PointD centerPt = poly.GetCenterPoint();

				var prt = Parent;
				if (!prt.IsA(TypeID.Level)) return false;

				bool mixedIBU;
				if (IsA(TypeID.Sector))
				{
					Sector sector = (Sector)this;
					if (!sector.IsRefObject || sector.BaseHeight.EQ0())
						return false;

					if (!sector.GetMostTruthfullProjectionData(out _, out PlaneEq planeEq, out double zoffset))
						return false;

					PointD xlate = new PointD(0, 0, sector.BaseHeight + zoffset);
					planeEq = planeEq.Translate2(xlate);

					Polygon roomPoly = new Polygon(poly);
					roomPoly.ProjectZToPlane(planeEq);

					PointD Normal = planeEq.GetNormal();
					// On a sloped reference plane the height is drawn at the lowest projected
					// point. On a level plane it is drawn at the polygon centre.
					if (!Normal.IsEqualByDistance(new PointD(0, 0, 1)))
					{
						PointD pt = roomPoly.GetMinZPoint();
						if (sector.FloorAbove)
						{
							// For a floor above, the segment runs down by BaseHeight to the plane
							// point; otherwise it runs up from it. Abs keeps the direction fixed
							// by FloorAbove and not by the sign of BaseHeight.
							pt0 = pt.AddZ(-Math.Abs(sector.BaseHeight));
							pt1 = pt;
						}
						else
						{
							pt0 = pt;
							pt1 = pt.AddZ(Math.Abs(sector.BaseHeight));
						}
						return true;
					}
					double minz = roomPoly.GetMinZ();
					if (sector.FloorAbove)
					{
						pt0 = centerPt.SetZ(minz - Math.Abs(sector.BaseHeight));
						pt1 = centerPt.SetZ(minz);
					}
					else
					{
						pt0 = centerPt.SetZ(minz);
						pt1 = centerPt.SetZ(minz + Math.Abs(sector.BaseHeight));
					}
				}
				else
				{
					double roomBase = GetRoomBaseHeightInSketchUnits();
					double floorElev = 0;
					floorElev = GetLevel().FloorElev;
					pt0 = centerPt.SetZ(floorElev);
					pt1 = centerPt.SetZ(roomBase);
				}

				double nomWallThickness_SU;
				nomWallThickness_SU = GetWallThickness(out mixedIBU);
				mmt.Container3D.Add(new LMC_OffsetOnPolygonExtentsPerpSeg(new Polygon(InteriorPolygon), nomWallThickness_SU, 1.0, CameraConstraint.TowardCamera));
				return true;
			}

			if (!Sketch.Interface.Extras.SktMath.IsFlagOn(mtyp, (uint)Flags.MSR_AREA_GROUND))
				return false;

			if (IsA(TypeID.Sector))
			{
				Sector sec = (Sector)this;
				if (!sec.IsRefObject) return false;

				BoundingCube secBound = GetBoundingCube(null);
				PointD secCentre = secBound.CenterPoint;
				// The offset is half the XY diagonal of the bounding cube, which places the
				// measurement outside the sector footprint.
				double lm_offset_distance = secBound.DiagonalLengthXY * 0.5;

				pt0 = secCentre;
				pt1 = secCentre;
				if (!sec.ProjectToCorrectHeight(ref pt0, 0, ref pt1, 1, 0, out _))
					return false;

				var lmc = new LMC_OffsetAlongCameraPerpSeg(lm_offset_distance, 1.0, CameraConstraint.TowardCameraLookRay);
				mmt.Container3D.Add(lmc);
				mmt.Container3D.useguidelines = true;
			}
			else
			{
				PointD textPt = GetAutoLabelPosition();
				double roomBaseElevation = GetRoomBaseHeightInSketchUnits();
				pt0 = textPt.SetZ(roomBaseElevation);
				// The area measurement is drawn as a vertical segment from the room base up by
				// CeilingHeight at the label position.
				pt1 = pt0.AddZ(CeilingHeight);
				mmt.Container3D.Add(new LMC_OffsetAlongCameraPerpSeg(0, 3.0, CameraConstraint.AwayCamera));
			}

			return true;
		}

		public virtual double GetRoomBaseHeightInSketchUnits()
		{
			Room room = this;
			double floorElev = GetLevel().FloorElev;
			return floorElev + room.FloorLevelOffset;
		}

		public virtual double GetRoomCeilingHeightInSketchUnits(bool topMost)
		{
			double result = GetRoomBaseHeightInSketchUnits();
			double heightOffest = 0;
			if (IsA(TypeID.Sector))
			{
				Sector secNotOnBase = (Sector)this;
				if (secNotOnBase.IsRefObject)
				{
					// Reference sectors use a fixed default height. A sector that is not a
					// reference object adds nothing to its base height.
					heightOffest = DimDefs.DefaultRefObjHeight;
				}
			}
			else
			{
				// With topMost set, the tall-wall rise of a sloped, peaked or attic ceiling is
				// added to the base ceiling height.
				heightOffest = topMost ? GetTotalCeilingHeight() : CeilingHeight;
			}
			return result + heightOffest;
		}

		private double GetTotalCeilingHeight()
		{
			double heightOffest = CeilingHeight;
			if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
			{
				//"Slanted ceiling: Sloped"
				heightOffest += GetSlopedCeiling().Rise;
			}
			else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
			{
				//"Peaked ceiling: Peak ceiling"
				heightOffest += GetPeakedCeiling().TallWallRise;
			}
			else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
			{
				//"Attic ceiling: Attic"
				heightOffest += GetAtticCeiling().TallWallRise;
			}
			return heightOffest;
		}

		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			hide = SelectiveViewFlags.ROOMS_HIDE;
			outline = SelectiveViewFlags.ROOMS_OUTLINE;
			return true;
		}

		protected override FilteredState DetermineFilteredState()
		{
			if (GetGroup()?.IsFiltered == true)
			{
				return FilteredState.FS_FILTERED;
			}
			return FilteredState.FS_NOT_FILTERED;
		}
	}
}
