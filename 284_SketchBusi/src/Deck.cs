/*
 * Models a deck as a kind of room: it holds the deck's construction settings, saves and loads
 * them, shows them as editable properties, and draws the deck in plan and 3D views. Property
 * setters and SetProperty change the settings and mark the object dirty, which drops the cached 3D
 * triangles in _framingRenderTris. UpdateFraming then reruns the deck framer, and the rail framer
 * when railings need it. The next CameraDisplay rebuilds the triangle batch from the framer's
 * output, or from flat flooring polygons when there is no framing. Materials are kept as persisted
 * item names, with "NONE_OPTION" or an empty string meaning the member is absent, and lengths are
 * in internal units where 1524 make a foot and 5000 a meter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Utils;
using R = Sketch.Data.Res.RS;
using RC = Sketch.Data.Res.RC;

namespace Sketch.Busi
{
	[Serializable]
	public class Deck : Room
	{
		/// <summary>
		/// Built once per process: Room's type ids followed by TypeID.Deck, so IsA checks against a
		/// Deck match both Deck and everything Room matches.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		/// <summary>
		/// Used below as the minimum and step for depth, spacing and diameter properties and for
		/// floor height, and as the length of the probe vector in Transform.
		/// </summary>
		public const double MIN_3D_FLOOR_OFFSET = 127;
		public const double DIST_FROM_WALL = 76.2;

		/// <summary>
		/// Pairs one category of framing members with whether they are planks; CacheFraming clips
		/// only plank boxes to the deck outline and keeps their width and depth unswapped.
		/// </summary>
		public class CacheFramingDataum
		{
			public FramingItems Items;
			public bool Planks;

			public CacheFramingDataum(FramingItems i, bool p)
			{
				Items = i;
				Planks = p;
			}
		};

		/// <summary>
		/// Bit values kept in _flags; a set DECK_INVALID bit means the deck is invalid, and a set
		/// REPLACE_STDITEM bit means ReplaceStdItem returns true.
		/// </summary>
		enum DeckFlags
		{
			DECK_INVALID = 0x01,
			REPLACE_STDITEM = 0x02
		}

		/// <summary>
		/// Derived classes call this to build their own type list, so Room's ids always come before
		/// Deck's.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			Room.AddToTypeIDs(typeIDs);

			typeIDs.Add(TypeID.Deck);
		}

		private static TypeIDs InitTypeIDs()
		{
			var pTypeIDs = new TypeIDs();

			AddToTypeIDs(pTypeIDs);

			return pTypeIDs;
		}

		public Deck(ObjectsContainer container, SktID objID)
			: base(container, TypeID.Deck, objID, _typeIDs)
		{
			Construct();
		}

		/// <summary>
		/// Shared setup for the constructor: it resets the deck state and creates the deck and rail
		/// framers for this object's ID and host. The framers are cast to their interfaces, so the
		/// factory must return matching types or the cast throws. The orientation starts as the
		/// unit Y vector, and the empty render cache forces a rebuild on the first camera draw.
		/// </summary>
		void Construct()
		{
			_floorHeight = 0;
			_height = 0;
			_flags = 0;
			_orientation = new PointD(0.0, 1.0, 0.0);
			_deckColor = DrawProps.GetDrawProp(DrawingProps.DECK)._fillColor;
			_deckTextureID = 0;
			_reflectSymbolX = false;
			_reflectSymbolY = false;

			DeckFramer = (IDeckFramer)AlgorithmFactory.NewFramer(FramerType.Deck, ID, Host, GetIsMetric());
			DeckRailFramer = (IDeckRailFramer)AlgorithmFactory.NewFramer(FramerType.Rail, ID, Host, GetIsMetric());
			_framingRenderTris = null;

			GroupType = SktGroupingType.Deck;
		}

		// Called when copying the elements of a room sector into a new room sector (e.g. Merge Sectors).
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			// The base copy must succeed first; a non-deck source fails only after the base part
			// has already been copied.
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;

			if (!srcObj.IsA(TypeID.Deck))
				return false;

			var src = (Deck)srcObj;

			// Only the reflection flags are copied here; the construction settings are copied by
			// BasicCopyFrom.
			_reflectSymbolX = src._reflectSymbolX;
			_reflectSymbolY = src._reflectSymbolY;

			return true;
		}

		//
		// Base virtual:
		//
		public override void BasicCopyFrom(Base srcObj)
		{
			// A non-deck source is rejected before anything is copied, base state included.
			if (!srcObj.IsA(TypeID.Deck))
				return;

			base.BasicCopyFrom(srcObj);

			var src = (Deck)srcObj;

			// Every construction setting is copied field by field, bypassing the property setters,
			// so no update flags are raised; the reflection flags and the framer instances are not
			// copied.
			_isDeckObject = src._isDeckObject;
			_floorHeight = src._floorHeight;
			_height = src._height;
			_orientation = src._orientation;
			_flags = src._flags;
			_deckColor = src._deckColor;
			_deckTextureID = src._deckTextureID;

			_deckConstruction = src._deckConstruction;
			_deckFootingConstruction = src._deckFootingConstruction;
			_joistType = src._joistType;
			_beamType = src._beamType;
			_beamSpacing = src._beamSpacing;
			_beamFraming = src._beamFraming;
			_ledgerBoltSpacing = src._ledgerBoltSpacing;
			_footingType = src._footingType;
			_plankingType = src._plankingType;
			_plankingAngle = src._plankingAngle;
			_numBeamMembers = src._numBeamMembers;
			_plankingSpacingDist = src._plankingSpacingDist;
			_facingBoardType = src._facingBoardType;
			_postType = src._postType;
			_postDepth = src._postDepth;
			_footingDepth = src._footingDepth;
			_footingPostSpacing = src._footingPostSpacing;
			_footingDiameter = src._footingDiameter;
			_footingCountingMethod = src._footingCountingMethod;
			_numPosts = src._numPosts;
			_numFootings = src._numFootings;
			_holeFraming = src._holeFraming;
		}

		#region property accessor functions
		/// <summary>
		/// Each framing setter below stores its value and sets UpdateFlag to Image | Structure so
		/// the image and the framing are recomputed.
		/// </summary>
		public string JoistType
		{
			get { return _joistType; }
			set
			{
				_joistType = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public string BeamType
		{
			get { return _beamType; }
			set
			{
				_beamType = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public FramingCenterBeamID DeckBeamSpacing
		{
			get { return _beamSpacing; }
			set
			{
				_beamSpacing = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public int NumBeamMembers
		{
			get { return _numBeamMembers; }
			set
			{
				_numBeamMembers = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
	
		public string PlankingType
		{
			get { return _plankingType; }
			set
			{
				_plankingType = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public double PlankingSpacingDist
		{
			get { return _plankingSpacingDist; }
			set
			{
				_plankingSpacingDist = value; 
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public int PlankingAngle
		{
			get { return _plankingAngle; }
			set
			{
				_plankingAngle = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure; 
			}
		}

		public string FacingBoardType
		{
			get { return _facingBoardType; }
			set
			{
				_facingBoardType = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public DeckHoleFraming HoleFraming
		{
			get { return _holeFraming; }
			set
			{
				_holeFraming = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public DeckBeamFraming BeamFraming
		{
			get { return _beamFraming; }
			set
			{
				_beamFraming = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}

		public double LedgerBoltSpacing
		{
			get { return _ledgerBoltSpacing; }
			set
			{
				_ledgerBoltSpacing = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public string PostType
		{
			get { return _postType; }
			set
            {
                _postType = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
            }
		}

		public double PostDepth
		{
			get { return _postDepth; }
			set
			{
				_postDepth = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public double FootingDepth
		{
			get { return _footingDepth; }
			set
			{
				_footingDepth = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public double FootingDiameter
		{
			get { return _footingDiameter; }
			set
			{
				_footingDiameter = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public FootingMaterialID FootingType
		{
			get { return _footingType; }
			set
			{
				_footingType = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public bool FootingCountMethod
		{
			get { return _footingCountingMethod; }
			set
			{
				_footingCountingMethod = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
    
		public int FootingNumPosts
		{
			get { return _numPosts; }
			set
			{
				_numPosts = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
		public int FootingNum
		{
			get { return _numFootings; }
			set
			{
				_numFootings = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
		public double FootingPostSpacing
		{
			get { return _footingPostSpacing; }
			set
			{
				_footingPostSpacing = value;
				UpdateFlag = UpdateType.Image | UpdateType.Structure;
			}
		}
		/// <summary>
		/// Clearing the render list forces selection geometry and display to be rebuilt with the
		/// new state.
		/// </summary>
		public bool IsDeckObject
		{
			get { return _isDeckObject; }
			set
			{
				_isDeckObject = value;
				RenderListClear();
			}
		}

		public double Height
		{
			get { return _height; }
			set
			{
				_height = value;
				RenderListClear(); 
			}
		}
    
		public PointD Orientation
		{
			get { return _orientation; }
			set { _orientation = value; }
		}

		/// <summary>
		/// Any construction other than FLC_FRAMED also resets the footing construction to FC_NONE,
		/// because footings only apply to a framed deck.
		/// </summary>
		public FloorConstructionID DeckConstruction
		{
			get { return _deckConstruction; }
			set 
			{ 
				_deckConstruction = value;
				if (_deckConstruction != FloorConstructionID.FLC_FRAMED)
					DeckFootingConstruction = FootingConstructionID.FC_NONE;

			}
		}

		public FootingConstructionID DeckFootingConstruction
		{
			get { return _deckFootingConstruction; }
			set { _deckFootingConstruction = value; }
		}

		public int DeckColor
		{
			get { return _deckColor; }
			set { _deckColor = value; }
		}

		/// <summary>
		/// Returns 0 when there is no view; otherwise the view resolves the stored id, with
		/// DrawingProps.DECK as the category.
		/// </summary>
		public int GetDeckTextureID(View view)
		{
			if(view == null)
				return 0;
			return view.GetTexture(_deckTextureID, DrawingProps.DECK);
		}

		public IDeckFramer DeckFramer { get; private set; }
		public IDeckRailFramer DeckRailFramer { get; private set; }

		/// <summary>
		/// Unboxes as FloorConstructionID, so a boxed value of any other type throws
		/// InvalidCastException. Only FLC_NONE and FLC_FRAMED are accepted.
		/// </summary>
		public bool IsValidDeckConstruction(object boxedEnum)
		{
			bool retVal = false;
			var constr = (FloorConstructionID)boxedEnum;

			switch (constr)
			{
				case FloorConstructionID.FLC_NONE:
				case FloorConstructionID.FLC_FRAMED:
					retVal = true;
					break;
				default:
					break;
			}

			return retVal;
		}
		#endregion

		//
		// Base virtual:
		//
		public override void Transform(Transform transform, Base pSource)
		{
			// When a source deck is given, its orientation is the starting point, so the result
			// does not depend on this deck's previous orientation.
			if (pSource != null)
				_orientation = ((Deck)pSource)._orientation;
			// The orientation is a direction, so it is transformed as two points, the origin and
			// the tip of a 127-unit vector, and their normalized difference is taken; any
			// translation in the matrix cancels. For example, a pure translation by (500, 0, 0)
			// moves both points equally and leaves (0, 1, 0) unchanged.
			var origin = PointD.Origin;
			var p = _orientation * MIN_3D_FLOOR_OFFSET;
			origin = transform.Matrix.Transform(origin);
			p = transform.Matrix.Transform(p);
			_orientation = PointD.NormalizedVector(origin, p);
			// Each reflection toggles the flag, so reflecting twice on the same axis restores it.
			if (transform.DoesReflectX())
				_reflectSymbolX = !_reflectSymbolX;
			if (transform.DoesReflectY())
				_reflectSymbolY = !_reflectSymbolY;
			base.Transform(transform, pSource);
		}

		//  
		// Base virtual.
		//
		// For backwards compatibility, convert client data to, e.g., resource ids:
		public override bool ConvertClientData()
		{
			if (!base.ConvertClientData())
				return false;

			// Documents converted from a version below 125 may hold a numeric material id in these
			// string fields. Each field that parses as an integer is replaced with the matching
			// static item's persisted name, or with an empty string when no item is found.
			// Non-numeric names are left as they are. The assignments go through the setters, so
			// update flags are raised.
			if (Document.ConvertedVersion < 125)
			{
				int materialID;
				var host = Host;
				var translator = host.Translator;
				if (Int32.TryParse(BeamType, out materialID))
				{
					var item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)materialID, null, false, false, translator);
					BeamType = item != null ? item.PersistName : "";
				}
				if (Int32.TryParse(FacingBoardType, out materialID))
				{
					var item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)materialID, null, false, false, translator);
					FacingBoardType = item != null ? item.PersistName : "";
				}
				if (Int32.TryParse(JoistType, out materialID))
				{
					var item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)materialID, null, false, false, translator);
					JoistType = item != null ? item.PersistName : "";
				}
				if (Int32.TryParse(PlankingType, out materialID))
				{
					var item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)materialID, null, false, false, translator);
					PlankingType = item != null ? item.PersistName : "";
				}
				if (Int32.TryParse(PostType, out materialID))
				{
					var item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)materialID, null, false, false, translator);
					PostType = item != null ? item.PersistName : "";
				}
			}

			return true;
		}

		//
		// Base virtual.
		//
		public override void ConvertFromPrevLoss()
		{
			// After the base conversion, both construction settings are reset to none, so no
			// framing or footings are built for the converted deck.
			base.ConvertFromPrevLoss();

			_deckFootingConstruction = FootingConstructionID.FC_NONE;
			_deckConstruction = FloorConstructionID.FLC_NONE;
		}

		#region Serializing

		//
		// initialize or re-initialize an object after being decoded from the stream
		//
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;			

			// _isDeckObject must be read first, because it decides whether the height fields are
			// present; Write uses the same condition.
			stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_DECK_OBJECT, ref _isDeckObject);

			if (_isDeckObject)
			{
				stream.ReadField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, ref _floorHeight);
				stream.ReadField(SketchTag.ATTR_SKT_FN_HEIGHT, ref _height);
			}

			// ReadField works on a ref int here, so each enum goes through an int that starts as
			// the current value and is cast back after the read.
			int constructionType = (int)_deckConstruction;
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_CONSTRUCTION, ref constructionType);
			_deckConstruction = (FloorConstructionID)constructionType;
    
			constructionType = (int)_deckFootingConstruction;
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_CONST, ref constructionType);
			_deckFootingConstruction = (FootingConstructionID)constructionType;
    
			stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation);
			stream.ReadField(SketchTag.ATTR_SKT_FN_SECTOR_COLOR, ref _deckColor);
			stream.ReadField(SketchTag.ATTR_SKT_FN_SECTOR_TEXTURE_ID, ref _deckTextureID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_JOIST_TYPE, ref _joistType);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BEAM_TYPE, ref _beamType);
    
			constructionType = (int)_beamSpacing;
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BEAM_SPACING, ref constructionType);
			_beamSpacing = (FramingCenterBeamID)constructionType;
    
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_NUM_BEAM_MEMBERS, ref _numBeamMembers);
    
			constructionType = (int)_beamFraming;
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BEAM_FRAMING, ref constructionType);
			_beamFraming = (DeckBeamFraming)constructionType;
    
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_LEDGER_BOLT_SPACING, ref _ledgerBoltSpacing);
    
			constructionType = (int)_footingType;
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_TYPE, ref constructionType);
			_footingType = (FootingMaterialID)constructionType;
    
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_TYPE, ref _plankingType);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_PLANK_ANGLE, ref _plankingAngle);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_SPACER_DIST, ref _plankingSpacingDist);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FACING_BOARD_TYPE, ref _facingBoardType);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_POST_TYPE, ref _postType);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_POST_DEPTH, ref _postDepth);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DEPTH, ref _footingDepth);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_POST_SPACING, ref _footingPostSpacing);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DIAMETER, ref _footingDiameter);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTING_POSTS, ref _numPosts);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTINGS, ref _numFootings);
			stream.ReadBool(SketchTag.ATTR_SKT_FN_DECK_FOOTING_COUNTING_METHOD, ref _footingCountingMethod);
    
			int unframedDeckAreaPref = (int)_holeFraming;
			stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_HOLE_FRAMING, ref unframedDeckAreaPref);
			_holeFraming = (DeckHoleFraming)unframedDeckAreaPref;

			return true;
		}

		//
		// format and send the object to an output stream
		//
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_CONSTRUCTION", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FloorConstructionID")]
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_FOOTING_CONST", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FootingConstructionID")]
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_BEAM_SPACING", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FramingCenterBeamID")]
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_BEAM_FRAMING", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.DeckFramingEnums.BeamFraming")]
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_FOOTING_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FootingMaterialID")]
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_HOLE_FRAMING", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.DeckFramingEnums.HoleFramingType")]
		public override void Write(OutStream stream)
		{
			// Write emits the height fields only when _isDeckObject is set, which matches the gate
			// in Read.
			base.Write(stream);

			stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_DECK_OBJECT, _isDeckObject, false);
			
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_CONSTRUCTION, (int)_deckConstruction, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_CONST, (int)_deckFootingConstruction, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_SECTOR_COLOR, _deckColor, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_SECTOR_TEXTURE_ID, _deckTextureID, false);
			if (_isDeckObject)
			{
				stream.WriteField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, _floorHeight, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_HEIGHT, _height, false);
			}
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_JOIST_TYPE, _joistType, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BEAM_TYPE, _beamType, false);
			
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BEAM_SPACING, (int)_beamSpacing, false);
			
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_NUM_BEAM_MEMBERS, _numBeamMembers, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BEAM_FRAMING, (int)_beamFraming, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_LEDGER_BOLT_SPACING, _ledgerBoltSpacing, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_TYPE, (int)_footingType, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_TYPE, _plankingType, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_PLANK_ANGLE, _plankingAngle, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_SPACER_DIST, _plankingSpacingDist, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FACING_BOARD_TYPE, _facingBoardType, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_POST_TYPE, _postType, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_POST_DEPTH, _postDepth, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DEPTH, _footingDepth, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DIAMETER, _footingDiameter, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_POST_SPACING, _footingPostSpacing, false);
    
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_HOLE_FRAMING, (int)_holeFraming, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTING_POSTS, _numPosts, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTINGS, _numFootings, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_DECK_FOOTING_COUNTING_METHOD, _footingCountingMethod, false);
		}
		#endregion Serializing

		#region Rendering 

		//
		// Base virtual:
		//
		public override void ElevationDisplay(DisplayParams dp)
		{
			// Elevation views draw the deck the same way as the plan view.
			PlanDisplay(dp);
		}

		//
		// Base virtual:
		//
		public override void PlanDisplay(DisplayParams dp)
		{
			// While image inspection mode is on, decks are not drawn, and CanSelect and
			// CameraSelect also refuse them.
			if (dp.view.ImageInspectionModeIsOn())
				return;

			var mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			if (mode == SelectiveViewMode.HIDE)
				return;

			bool outline = SktMath.IsFlagOn(dp.dispFlags, DispFlags.DF_BRIEF)
							|| dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_FORM_OUTLINE)
							|| mode == SelectiveViewMode.OUTLINE;

			// Outline drawing goes to the lowest z-order, so the outline sits under filled items;
			// filled decks use order 2.
			dp.engine.SetZOrder(outline ? 0 : 2); // lowest, or the room fill order (as Room)

			// text/background
			RenderFillType fillType;
			// The fill, the optional wall pass and the framing are drawn only when the mode is not
			// OUTLINE, the draw properties are set, and the resulting fill type is not
			// RFT_OUTLINE. Dimensioned display at the end runs in every mode except HIDE.
			if (mode != SelectiveViewMode.OUTLINE
				&& StandardSetDrawProps(dp, (int)DrawingProps.DECK, out fillType)
				&& fillType != RenderFillType.RFT_OUTLINE)
			{
				dp.view.TextureOrColorPolygon(dp.engine, _interiorPoly, RenderFillType.RFT_FILL, GetDeckTextureID(dp.view));

				// With DF_SKIP_DISPLAY_COMP set, the walls are drawn here with the deck.
				if (SktMath.IsFlagOn(dp.dispFlags, DispFlags.DF_SKIP_DISPLAY_COMP))
				{
					foreach (Wall iter in GetWalls())
						iter.PlanDisplay(dp);
				}

				// Framing lines are drawn only for a deck with construction; FLC_NONE decks show
				// just the fill.
				if (_deckConstruction != FloorConstructionID.FLC_NONE)
					DeckFramingPlanDisplay(dp);
			}

			PlanDisplayDimensioned(dp);
		}

		/// <summary>
		/// Decks use the room hide and outline flags, so selective view settings for rooms also
		/// apply to decks.
		/// </summary>
		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			hide = SelectiveViewFlags.ROOMS_HIDE;
			outline = SelectiveViewFlags.ROOMS_OUTLINE;
			return true;
		}

		/// <summary>
		/// Draws framing lines on top of the deck fill. In brief or form-outline display nothing is
		/// drawn. When IDF_SHOW_FRAMING is off, the pen is set to linen at width 1 and the method
		/// returns without drawing. Otherwise posts, beams, cross beams with joists, facing boards
		/// and planks are drawn in that order, each group only when its material name is neither
		/// empty nor "NONE_OPTION". Planks use a thinner line.
		/// </summary>
		public void DeckFramingPlanDisplay(DisplayParams dp)
		{
			dp.engine.SetZOrder(3); // framing one step above the deck fill

			bool outlineMode = SktMath.IsFlagOn(dp.dispFlags, DispFlags.DF_BRIEF) || dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_FORM_OUTLINE);
			if (! outlineMode)
			{
				if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_SHOW_FRAMING))
				{
					dp.engine.SetPenColor(SysCore.MakeArgb(128, 84, 40));
					dp.engine.SetLineWidth(2.0);
				}
				else
				{
					dp.engine.SetPenColor(SysCore.STDCOLOR_LINEN);
					dp.engine.SetLineWidth(1.0);

					return;
				}

				dp.engine.SetPenColor(SysCore.MakeArgb(128, 84, 40));
				dp.engine.SetLineWidth(2.0);
				var posts = DeckFramer.GetPosts();
				DeckPostPlanDisplay(posts, dp);

				dp.engine.SetPenColor(SysCore.MakeArgb(128, 84, 40));
				dp.engine.SetLineWidth(2.0);

				// Beams are drawn only when a beam material is set.
				if (!String.IsNullOrEmpty(BeamType) && BeamType != "NONE_OPTION")
				{
					var beams = DeckFramer.GetBeams();
					DeckPlanDisplayLineDraw(beams, dp);
				}

				// Cross beams and joists both depend on the joist material, so they are drawn
				// together.
				if (!String.IsNullOrEmpty(JoistType) && JoistType != "NONE_OPTION")
				{
					var crossBeams = DeckFramer.GetCrossBeams();
					DeckPlanDisplayLineDraw(crossBeams, dp);

					var joists = DeckFramer.GetJoists();
					DeckPlanDisplayLineDraw(joists, dp);
				}

				if (!String.IsNullOrEmpty(FacingBoardType) && FacingBoardType != "NONE_OPTION")
				{
					var facingBoards = DeckFramer.GetFacingBoards();
					DeckPlanDisplayLineDraw(facingBoards, dp);
				}

				if (!String.IsNullOrEmpty(PlankingType) && PlankingType != "NONE_OPTION")
				{
					// Planks are drawn at width 1, thinner than the width-2 lines used for the
					// structural members.
					dp.engine.SetLineWidth(1.0);

					var planks = DeckFramer.GetDrawingPlanks();
					DeckPlanDisplayLineDraw(planks, dp);
				}
			}
		}

		//
		// Line draw for plan mode
		//
		public void DeckPlanDisplayLineDraw(FramingItems items, DisplayParams dp)
		{
			// Only each item's center line is drawn, as a single line with no width.
			foreach (FramingItem item in items)
			{
				dp.engine.Line(item.CenterLine);
			}
		}

		//
		// Post rendering for plan mode
		//
		public void DeckPostPlanDisplay(FramingItems items, DisplayParams dp)
		{
		}

		//
		// Base virtual:
		//
		public override void CameraDisplay(DisplayParams dp)
		{
			// The 3D draw has three stages: early exits for inspection mode, HIDE and fast draw;
			// building the cached triangle batch when it is missing or empty; then setting the
			// colors and fill type, rendering the batch, and adding footings and bolts in preview.
			if (dp.view.ImageInspectionModeIsOn())
				return;

			var mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			if (mode == SelectiveViewMode.HIDE)
				return;

			// Fast draw shows only the interior polygon's outline and skips the cache entirely.
			if (SktMath.IsFlagOn(dp.dispFlags, DispFlags.DF_FAST_DRAW))
			{
				dp.engine.Polygon(_interiorPoly, RenderFillType.RFT_OUTLINE);
				return;
			}

			// The batch is rebuilt only when missing or empty. Dirty, UpdateFraming and Construct
			// set it to null, so changes reach here on the next draw.
			if (_framingRenderTris == null || _framingRenderTris.NumPrims == 0)
			{
				var vertices = new List<double>();
				var normals = new List<float>();
				var texCoords = new List<float>();

				// Without construction, or outside render preview, the deck is drawn as flooring
				// polygons with holes under the flooring texture. Otherwise the framing members
				// are tessellated, and the batch is tagged with texture id 1, which equals
				// TextureID.IDT_FLOORING.
				if (DeckConstruction == FloorConstructionID.FLC_NONE
					|| !dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_RENDER_PREVIEW))
				{
					Texture texture = new Texture(TextureID.IDT_FLOORING, Host);
					// The vector of side 1 of the interior polygon is passed as the direction for
					// texture coordinates.
					PointD n = _interiorPoly.GetSideNonNormalizedVector(1);
					RenderPrimitiveBatch.AddPolygonWithHoles(CreateDeckFlooringPolygons(), texture, n, vertices, normals, texCoords);
					_framingRenderTris = new RenderPrimitiveBatch(RenderPrimitiveBatch.PrimType.Triangles, texture.GetID(), vertices, normals, texCoords);
				}
				else
				{
					FillFramingRenderList(dp, vertices, normals, texCoords);
					_framingRenderTris = new RenderPrimitiveBatch(RenderPrimitiveBatch.PrimType.Triangles, 1, vertices, normals, texCoords);
				}
			}

			// OUTLINE mode uses the HIDDEN draw properties and the outline fill. Normal or preview
			// render uses the deck's own color. Unshaded views use the default deck fill color.
			// Shaded views use the outline.
			var fillType = mode == SelectiveViewMode.OUTLINE ? RenderFillType.RFT_OUTLINE : RenderFillType.RFT_FILL;
			DrawProps.GetDrawProp(mode == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.DECK).SetProps(dp.engine);

			if (mode == SelectiveViewMode.OUTLINE)
			{
				fillType = RenderFillType.RFT_OUTLINE;
			}
			else if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_RENDER_NORMAL) || dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_RENDER_PREVIEW))
			{
				dp.engine.SetFillColor(_deckColor);
			}
			else if (!dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_SHADED))
			{
				dp.engine.SetFillColor(DrawProps.GetDrawProp(DrawingProps.DECK)._fillColor);
			}
			else if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_SHADED))
			{
				// IDF_SHADED and IDF_SHADED_FUZZY have same value, so cannot do else-if branch again
				// See DrawingConstants.cs
				fillType = RenderFillType.RFT_OUTLINE;
			}

			// force camera tesselator to draw triangle lines since deck framing are clipped triangles
			bool camera_show_tri_lines = !(fillType == RenderFillType.RFT_OUTLINE);

			_framingRenderTris.Render(dp.engine, fillType, camera_show_tri_lines);

			// Footings and ledger bolts are drawn directly rather than from the cached batch, and
			// only in render preview of a deck with construction.
			if (DeckConstruction != FloorConstructionID.FLC_NONE && dp.view.IsDisplayFlagOn(ViewDisplayFlags.IDF_RENDER_PREVIEW))
			{
				DrawFootings(dp);
				DrawLedgerBolts(dp);
			}

			CamerasDisplayChildren(dp);
		}

		#endregion Rendering 

		#region Measurements

		//
		// Base pure virtual.
		//
		public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
		{
			// UnformatVarName strips any long-name formatting from the name. Its result code says
			// whether the name was given unformatted, and the area names passed to the base are
			// then formatted the same way.
			string pVariableName = variable;
			Result result = UnformatVarName(ref pVariableName);
			var metric = GetIsMetric();
			value = 0;

			string stdVarName = pVariableName.ToUpper();
			// PF is the total wall length: 1524 units per foot, or 5000 per meter when metric. For
			// example, walls totaling 15240 units give 10 feet.
			if (stdVarName.Equals("PF"))
			{
				foreach (Wall iter in GetWalls())
					value += iter.GetLength();
				value /= (metric ? 5000.0 : 1524.0); // convert to meters/feet
				return true;
			}
			// SF and M2 both go to the base area variable F; the base does the unit conversion.
			if (stdVarName.Equals("SF") || stdVarName.Equals("M2"))
			{
				// We'll just pass it on to the generic area calc function
				string areaVarName = "F";
				if (result.Code == ResultCodes.BUSINESS_VARIABLE_UNFORMATTED)
					areaVarName = FormatLongVarName(areaVarName);
				return base.GetVariable(areaVarName, out value, item, includeNonLineItemVariables);
			}
			if (stdVarName.Equals("SY"))
			{
				// We'll just pass it on to the generic area calc function
				string areaVarName = "SY";
				if (result.Code == ResultCodes.BUSINESS_VARIABLE_UNFORMATTED)
					areaVarName = FormatLongVarName(areaVarName);
				return base.GetVariable(areaVarName, out value, item, includeNonLineItemVariables);
			}
			// The area from F is multiplied by height in feet, or by height in meters only when
			// the name is V on a metric deck; every other case, CF on metric included, divides by
			// 1524. For example, a height of 3048 doubles the area.
			if (stdVarName.Equals("CF") || stdVarName.Equals("V"))
			{
				string areaVarName = "F";
				if (result.Code == ResultCodes.BUSINESS_VARIABLE_UNFORMATTED)
					areaVarName = FormatLongVarName(areaVarName);
				if (base.GetVariable(areaVarName, out value, item, includeNonLineItemVariables))
				{
					if (metric && stdVarName.Equals("V")) // convert height to meters or feet
						value *= (Height / 5000.0);
					else
						value *= (Height / 1524.0);
					return true;
				}

				return false;
			}
			// CY is the SY area times height in yards, at 4572 units per yard.
			if (stdVarName.Equals("CY"))
			{
				// We'll just pass it on to the generic area calc function
				string areaVarName = "SY";
				if (result.Code == ResultCodes.BUSINESS_VARIABLE_UNFORMATTED)
					areaVarName = FormatLongVarName(areaVarName);
				if (base.GetVariable(areaVarName, out value, item, includeNonLineItemVariables))
				{
					value *= (Height / 4572.0); // convert height to yards
					return true;
				}

				return false;
			}
			// These names are refused explicitly so they never reach the dimension-line check
			// below.
			if (stdVarName.Equals("W") || stdVarName.Equals("WC") || stdVarName.Equals("C") || stdVarName.Equals("PC"))
				return false;

			// Check if it is a dimension line variable
			if (CheckDimensionedVariable(variable, out value, item, includeNonLineItemVariables))
				return true;

			// We don't understand this
			return false;
		}

		//
		// Base pure virtual.
		//
		public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
		{
			// Metric decks list LM and M2, imperial decks PF and SF. GetVariableCandidates offers
			// more names, such as F, CF, CY, V and EA.
			bool metric = GetIsMetric();
			var defs = new VariableDefs();
			if (metric)
			{
				defs.Add(new VariableDef("LM", SKT_DIM_UNIT.SKT_DIM_METER, 1, R.PERIMETER_LOWERCASE));
				defs.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, R.AREA_LOWERCASE));
			}
			else
			{
				defs.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, R.PERIMETER_LOWERCASE));
				defs.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, R.AREA_LOWERCASE));
			}

			return defs;
		}

		#endregion Measurements

		//
		// Base virtual:
		//
		public override PointD GetAutoLabelPosition()
		{
			// Finally: Place the label in the largest portion of the polygon:
			return new FindLabelPosition().Find(_interiorPoly, 0.5);
		}

		/// <summary>
		/// Goes through the IsDeckObject setter, so the render list is cleared too.
		/// </summary>
		public void SetDeckDefaults()
		{
			IsDeckObject = true;
		}

		public override bool CanSelect(DisplayParams dp)
		{
			// Decks are completely locked down during image placement mode
			if (dp.view.ImageInspectionModeIsOn())
				return false;

			return base.CanSelect(dp);
		}

		public override bool CanSelect(DisplayParams dp, bool lblDisplay)
		{
			if (dp.view.ImageInspectionModeIsOn())
				return false;

			return base.CanSelect(dp, lblDisplay);
		}

		/// <summary>
		/// Returns 0 with a zeroed hit while image inspection is on.
		/// </summary>
		public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			// Decks are completely locked down during image placement mode
			if (dp.view.ImageInspectionModeIsOn())
			{
				intersectPt = PointD.Origin;
				t = 0;
				return 0;
			}

			// When nothing has been rendered yet, the interior polygon is put in the render list,
			// so the base hit test has geometry to test against.
			if (RenderListIsEmpty())
			{
				RenderList.Polygon(_interiorPoly, 0);
				RenderList.SetWasRendered(true);
			}

			return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
		}

		/// <summary>
		/// Every wall is cast to RailingWall, so any other wall type throws InvalidCastException.
		/// Walls and vertices are transformed before the deck itself, and the label is repositioned
		/// last from the new geometry.
		/// </summary>
		public void TransformDeck(Transform trans)
		{
			foreach (RailingWall wall in GetWalls())
			{
				wall.Transform(trans);
			}

			foreach (LevelVertex vert in GetVerts())
			{
				vert.Transform(trans);
			}
			Transform(trans);

			UpdateLabelPosition();
		}

		/// <summary>
		/// Framing properties are valid only when the host lacks the design-center feature and the
		/// deck is FLC_FRAMED. Post and footing properties also need FC_CONCRETE footings. The
		/// counts and the spacing are mutually exclusive, chosen by _footingCountingMethod: true
		/// enables the post and footing counts, false enables the post spacing.
		/// </summary>
		public override bool IsValidProperty(Property prop)
		{
			if (prop == null)
				return false;

			switch (prop.ID)
			{
				case PropID.COLOR:
				case PropID.TEXTUREID:
				case PropID.RAILING_CONSTRUCTION:
					return true;
				case PropID.FloorHeight:
				case PropID.FloorAbove:
					// Floor height and relation apply only to a deck object.
					return IsDeckObject;
				case PropID.DECK_FRAMED:
				case PropID.DECK_FOOTING_FRAMED:
					return !Host.HasFeature(ClientFeature.IDCF_DESIGN_CENTER)
						   && !(prop.ID == PropID.DECK_FOOTING_FRAMED && DeckConstruction != FloorConstructionID.FLC_FRAMED);
				case PropID.FloorFramingJoistSpacing:
				case PropID.EndBoardFraming:
				case PropID.FACING_BOARD:
				case PropID.PLANKING:
				case PropID.PLANK_ANGLE:
				case PropID.PLANK_SPACING_DIST:
				case PropID.JOISTS:
				case PropID.BEAM:
				case PropID.BEAM_FRAMING:
				case PropID.LEDGER_BOLT_SPACING:
				case PropID.BEAM_SPACING:
				case PropID.NUM_BEAM_MEMBERS:
				case PropID.DECK_HOLE_FRAMING:
					return !(Host.HasFeature(ClientFeature.IDCF_DESIGN_CENTER) || DeckConstruction != FloorConstructionID.FLC_FRAMED);
				case PropID.POST_FOOTING:
				case PropID.POST:
				case PropID.POST_DEPTH:
				case PropID.FOOTING_DEPTH:
				case PropID.FOOTING_DIAMETER:
				case PropID.DECK_USE_FOOTING_COUNT:
					return !(Host.HasFeature(ClientFeature.IDCF_DESIGN_CENTER) || DeckConstruction != FloorConstructionID.FLC_FRAMED || DeckFootingConstruction != FootingConstructionID.FC_CONCRETE);
				case PropID.DECK_NUM_FOOTING_POSTS:
				case PropID.DECK_NUM_FOOTINGS:
					return !(Host.HasFeature(ClientFeature.IDCF_DESIGN_CENTER) || DeckConstruction != FloorConstructionID.FLC_FRAMED || DeckFootingConstruction != FootingConstructionID.FC_CONCRETE || !_footingCountingMethod);
				case PropID.FOOTING_POST_SPACING:
					return !(Host.HasFeature(ClientFeature.IDCF_DESIGN_CENTER) || DeckConstruction != FloorConstructionID.FLC_FRAMED || DeckFootingConstruction != FootingConstructionID.FC_CONCRETE || _footingCountingMethod);
				default:
					return IsValidPropertyDimensioned(prop);
			}
		}

		//
		// Base virtual:
		//
		public override void GetProperties(Properties props)
		{
			GetPropertiesDimensioned(props);
			AddProperty(PropID.FloorHeight, props);
			AddProperty(PropID.FloorAbove, props);

			// Every framing and railing property is listed only for imperial decks, so metric
			// decks get just the dimensioned and floor properties.
			var metric = GetIsMetric();
			if (!metric)
			{
				AddProperty(PropID.DECK_FRAMED, props);
				AddProperty(PropID.DECK_FOOTING_FRAMED, props);
				AddProperty(PropID.FloorFramingJoistSpacing, props);
				AddProperty(PropID.JOISTS, props);
				AddProperty(PropID.BEAM, props);
				AddProperty(PropID.BEAM_SPACING, props);
				AddProperty(PropID.NUM_BEAM_MEMBERS, props);
				AddProperty(PropID.PLANKING, props);
				AddProperty(PropID.PLANK_SPACING_DIST, props);
				AddProperty(PropID.PLANK_ANGLE, props);
				AddProperty(PropID.FACING_BOARD, props);
				AddProperty(PropID.DECK_HOLE_FRAMING, props);
				AddProperty(PropID.BEAM_FRAMING, props);
				AddProperty(PropID.LEDGER_BOLT_SPACING, props);
				AddProperty(PropID.POST, props);
				AddProperty(PropID.POST_DEPTH, props);
				AddProperty(PropID.FOOTING_DEPTH, props);
				AddProperty(PropID.FOOTING_DIAMETER, props);
				AddProperty(PropID.POST_FOOTING, props);
				AddProperty(PropID.DECK_USE_FOOTING_COUNT, props);
				AddProperty(PropID.DECK_NUM_FOOTINGS, props);
				AddProperty(PropID.DECK_NUM_FOOTING_POSTS, props);
				AddProperty(PropID.FOOTING_POST_SPACING, props);
				AddProperty(PropID.RAILING_CONSTRUCTION, props);
				AddProperty(PropID.EndBoardFraming, props);
			}
		}

		//
		// Base virtual:
		//
		public override bool GetProperty(PropID id, Property prop)
		{
			switch (id)
			{
				case PropID.COLOR:
					prop.Value = _deckColor;
					break;
				case PropID.TEXTUREID:
					prop.Value = _deckTextureID;
					break;
				case PropID.Type:
					{
						var temp = SysCore.StringToTitle(R.DECK);
						prop.Value = temp;
						prop.ReadOnly = true;
					}
					break;
				case PropID.FloorHeight:
					prop.Value = FloorHeight;
					// Floor height ranges from 0 to DimDefs.MaxFloorHeight, in steps of
					// MIN_3D_FLOOR_OFFSET.
					prop.SetRange(0.0, DimDefs.MaxFloorHeight, Deck.MIN_3D_FLOOR_OFFSET);
					break;
				case PropID.FloorAbove:
					prop.Value = (FloorAbove ? RELATION_TO_LEVEL.ABOVE : RELATION_TO_LEVEL.BELOW);
					prop.AddOption(RELATION_TO_LEVEL.ABOVE, R.SKPROPDEF_RELATION_ABOVE);
					prop.AddOption(RELATION_TO_LEVEL.BELOW, R.SKPROPDEF_RELATION_BELOW);
					break;
				case PropID.DECK_FRAMED:
					prop.Value = _deckConstruction;
					prop.AddOption(FloorConstructionID.FLC_NONE, RC.GetStr(FloorConstructionID.FLC_NONE.GetSketchResID()));
					prop.AddOption(FloorConstructionID.FLC_FRAMED, RC.GetStr(FloorConstructionID.FLC_FRAMED.GetSketchResID()));
					break;
				case PropID.DECK_FOOTING_FRAMED:
					prop.Value = _deckFootingConstruction;
					prop.AddOption(FootingConstructionID.FC_NONE, RC.GetStr(FootingConstructionID.FC_NONE.GetSketchResID()));
					prop.AddOption(FootingConstructionID.FC_CONCRETE, RC.GetStr(FootingConstructionID.FC_CONCRETE.GetSketchResID()));
					break;
				case PropID.FloorFramingJoistSpacing:
					{
						var metric = GetIsMetric();
						var itemCount = FramingItem.FRMC_GetCount();
						for (var i = 0; i < itemCount; i++)
						{
							// Imperial options show the string looked up from the resource id,
							// while metric options get the raw value from FRMC_GetSketchResID.
							var id1 = FramingItem.FRMC_GetID(i, metric);
							if (!metric)
								prop.AddOption(id1, RC.GetStr(FramingItem.FRMC_GetSketchResID(id1, metric)));
							else
								prop.AddOption(id1, FramingItem.FRMC_GetSketchResID(id1, metric));
						}
						prop.Value = _floorCenters;
					}
					break;
				case PropID.BEAM:
					prop.LoadFromSKDDItems(Host, "SKDDDB", _beamType, (long)ID, Name, GetLevel());
					break;
				case PropID.BEAM_SPACING:
					{
						var metric = GetIsMetric();
						var itemCount = FramingItem.FRMBC_GetCount();
						for (var i = 0; i < itemCount; i++)
						{
							var id1 = FramingItem.FRMBC_GetID(i, metric);
							if (!metric)
							{
								// On imperial decks, a spacing with no resource id is left out of
								// the options.
								var resID = FramingItem.FRMBC_GetClientResID(id1, metric);
								if (resID != null) prop.AddOption(id1, RC.GetStr(resID));

							}
							else
								prop.AddOption(id1, FramingItem.FRMBC_GetClientResID(id1, metric));
						}
						prop.Value = _beamSpacing;
					}
					break;
				case PropID.BEAM_FRAMING:
					foreach (DeckBeamFraming framingType in DeckFramingEnums.BeamFramingTypes)
					{
						prop.AddOption(framingType, RC.GetStr(framingType.GetSketchResID()));
					}
					prop.Value = _beamFraming;
					break;
				case PropID.JOISTS:
					prop.LoadFromSKDDItems(Host, "SKDDDJ", _joistType, (long)ID, Name, GetLevel());
					break;
				case PropID.POST_FOOTING:
					// The array index is cast straight to FootingMaterialID, so the enum values
					// must run 0..Length-1 in the same order as gblDECK_FOOTINGS.
					for (var i = 0; i < DeckFootingEnums.gblDECK_FOOTINGS.Length; i++)
						prop.AddOption((FootingMaterialID)i, RC.GetStr(FootingMaterial.GetClientResStrID((FootingMaterialID)i)));
					prop.Value = _footingType;
					break;
				case PropID.POST:
					prop.LoadFromSKDDItems(Host, "SKDDDFP", _postType, (long)ID, Name, GetLevel());
					break;
				case PropID.PLANKING:
					prop.LoadFromSKDDItems(Host, "SKDDDP", _plankingType, (long)ID, Name, GetLevel());
					break;
				case PropID.PLANK_ANGLE:
					prop.Value = _plankingAngle;
					// The plank angle is limited to ±75 in whole-degree steps.
					prop.SetRange(-75, 75, 1.0);
					break;
				case PropID.NUM_BEAM_MEMBERS:
					prop.Value = _numBeamMembers;
					prop.SetRange(1, 5, 1.0);
					break;
				case PropID.LEDGER_BOLT_SPACING:
					prop.Value = _ledgerBoltSpacing;
					prop.SetRange(MIN_3D_FLOOR_OFFSET, 15240.0, MIN_3D_FLOOR_OFFSET);
					break;
				case PropID.PLANK_SPACING_DIST:
					prop.Value = _plankingSpacingDist;
					// Plank spacing ranges from 0 to MIN_3D_FLOOR_OFFSET in steps of 7.9375, which
					// is one sixteenth of that maximum.
					prop.SetRange(0.0, MIN_3D_FLOOR_OFFSET, 7.9375);
					prop.SetDefaultUnits(SktDimensionUnit.Foot, GetIsMetric());
					break;
				case PropID.POST_DEPTH:
					prop.Value = _postDepth;
					prop.SetRange(MIN_3D_FLOOR_OFFSET, 15240.0, MIN_3D_FLOOR_OFFSET);
					break;
				case PropID.FOOTING_DEPTH:
					prop.Value = _footingDepth;
					prop.SetRange(MIN_3D_FLOOR_OFFSET, 15240.0, MIN_3D_FLOOR_OFFSET);
					break;
				case PropID.FOOTING_POST_SPACING:
					prop.Value = _footingPostSpacing;
					prop.SetRange(MIN_3D_FLOOR_OFFSET, 45720.0, MIN_3D_FLOOR_OFFSET);
					break;
				case PropID.FOOTING_DIAMETER:
					prop.Value = _footingDiameter;
					prop.SetRange(MIN_3D_FLOOR_OFFSET, 15240.0, MIN_3D_FLOOR_OFFSET);
					break;
				case PropID.DECK_NUM_FOOTING_POSTS:
					prop.Value = _numPosts;
					prop.SetRange(0, 99, 1.0);
					break;
				case PropID.DECK_NUM_FOOTINGS:
					prop.Value = _numFootings;
					prop.SetRange(0, 99, 1.0);
					break;
				case PropID.DECK_USE_FOOTING_COUNT:
					prop.Value = FootingCountMethod;
					break;
				case PropID.FACING_BOARD:
					prop.LoadFromSKDDItems(Host, "SKDDFB", _facingBoardType, (long)ID, Name, GetLevel());
					break;
				case PropID.RAILING_CONSTRUCTION:
					prop.Value = GetWallConstruction();
					prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr(WallConstructionID.WC_NONE.GetSketchResID()));
					prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(WallConstructionID.WC_FRAMED.GetSketchResID()));
					// Railings with mixed constructions report WC_IRREGULAR, which is shown as a
					// multiple value rather than as an option.
					if (GetWallConstruction() == WallConstructionID.WC_IRREGULAR)
						prop.IsMultipleValue = true;
					break;
				case PropID.DECK_HOLE_FRAMING:
					foreach (DeckHoleFraming holeFraming in DeckFramingEnums.HoleFramingTypes)
					{
						prop.AddOption(holeFraming, RC.GetStr(holeFraming.GetSketchResID()));
					}
					prop.Value = _holeFraming;
					break;
				case PropID.EndBoardFraming:
					{
						foreach (DeckEndBoardFraming endFrame in DeckFramingEnums.EndBoardFramingTypes)
						{
							var name = RC.GetStr(endFrame.GetSketchResID());
							prop.AddOption(endFrame, name);
						}

						bool isMulti;
						// The value is the first wall's setting, and the isMulti flag marks walls
						// that disagree.
						prop.Value = GetDeckEndBoardFraming(out isMulti);
						if (isMulti)
							prop.IsMultipleValue = true;
						break;
					}
				case PropID.RenderMaterial:
				case PropID.RenderMaterialFloor:
					prop.Value = _renderMaterialFloor;
					prop.UIName = R.SKPROPDEF_RENDER_MATERIAL_FLOOR;
					prop.Category = PROP_GROUP_ID.CONSTRUCTION;
					break;
				default:
					return GetPropertyDimensioned(id, prop);
			}

			return true;
		}

		//
		// Base virtual:
		//
		public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			var result = new Result();
			var id = prop.ID;
			switch (id)
			{
				case PropID.COLOR:
					// Color, texture and the numeric framing fields are written straight to the
					// fields, bypassing the setters. The update flags added at the end of this
					// method cover them.
					_deckColor = (int)prop.Value;
					break;
				case PropID.TEXTUREID:
					_deckTextureID = (int)prop.Value;
					// A texture change also resets the color to the default fill for that texture
					// id.
					_deckColor = Base.DefaultFillColorIfNoTexture(DrawingProps.DECK, _deckTextureID);
					break;
				case PropID.FloorHeight:
					{
						var floorHeight = (double)prop.Value;
						// Heights below 0 or above DimDefs.MaxFloorHeight are refused with a
						// validation result before anything changes; this is one of the early
						// returns that skip the flags at the end.
						if (floorHeight < 0 || floorHeight > DimDefs.MaxFloorHeight)
							return new Result(ResultCodes.RC_VALIDATION_FAILED, R.SKT_RESULT_BAD_FLOOR_HEIGHT);
						SetFloorProps(floorHeight, _above);
					}
					break;
				case PropID.FloorAbove:
					// The current floor height is kept, and only the above/below relation changes.
					var floorAbove = false;
					if ((RELATION_TO_LEVEL)prop.Value == RELATION_TO_LEVEL.ABOVE)
						floorAbove = true;
					SetFloorProps(FloorHeight, floorAbove);
					break;
				case PropID.DECK_FRAMED:
					// This goes through the DeckConstruction setter, so a non-framed choice also
					// resets the footing construction.
					DeckConstruction = (FloorConstructionID)prop.Value;
					break;
				case PropID.DECK_FOOTING_FRAMED:
					DeckFootingConstruction = (FootingConstructionID)prop.Value;
					break;
				case PropID.FloorFramingJoistSpacing:
					SetFloorCenters((FramingCenterID)prop.Value);
					break;
				case PropID.JOISTS:
					JoistType = ((SKDDItem)prop.Value).PersistName;
					break;
				case PropID.POST_FOOTING:
					FootingType = (FootingMaterialID)prop.Value;
					break;
				case PropID.POST:
					PostType = ((SKDDItem)prop.Value).PersistName;
					break;
				case PropID.POST_DEPTH:
					PostDepth = (double)prop.Value;
					break;
				case PropID.PLANKING:
					PlankingType = ((SKDDItem)prop.Value).PersistName;
					break;
				case PropID.PLANK_ANGLE:
					// Whole-number properties may arrive boxed as int or as double; a double is
					// truncated, so 12.9 becomes 12.
					_plankingAngle = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
					break;
				case PropID.NUM_BEAM_MEMBERS:
					_numBeamMembers = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
					break;
				case PropID.LEDGER_BOLT_SPACING:
					_ledgerBoltSpacing = (double)prop.Value;
					break;
				case PropID.PLANK_SPACING_DIST:
					_plankingSpacingDist = (double)prop.Value;
					break;
				case PropID.FOOTING_DEPTH:
					_footingDepth = (double)prop.Value;
					break;
				case PropID.FOOTING_POST_SPACING:
					_footingPostSpacing = (double)prop.Value;
					break;
				case PropID.DECK_NUM_FOOTING_POSTS:
					_numPosts = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
					break;
				case PropID.DECK_NUM_FOOTINGS:
					_numFootings = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
					break;
				case PropID.DECK_USE_FOOTING_COUNT:
					_footingCountingMethod = (bool)prop.Value;
					break;
				case PropID.FOOTING_DIAMETER:
					_footingDiameter = (double)prop.Value;
					break;
				case PropID.FACING_BOARD:
					FacingBoardType = ((SKDDItem)prop.Value).PersistName;
					break;
				case PropID.BEAM:
					BeamType = ((SKDDItem)prop.Value).PersistName;
					break;
				case PropID.BEAM_SPACING:
					DeckBeamSpacing = (FramingCenterBeamID)prop.Value;
					break;
				case PropID.BEAM_FRAMING:
					BeamFraming = (DeckBeamFraming)prop.Value;
					break;
				case PropID.DECK_HOLE_FRAMING:
					HoleFraming = (DeckHoleFraming)prop.Value;
					break;
				case PropID.RAILING_CONSTRUCTION:
					var rwc = (WallConstructionID)prop.Value;
					SetWallConstruction(rwc);
					break;
				case PropID.EndBoardFraming:
					SetDeckEndBoardFraming((DeckEndBoardFraming)prop.Value);
					break;
				case PropID.RenderMaterial:
				case PropID.RenderMaterialFloor:
					_renderMaterialFloor = (SktMaterialInfo)prop.Value;
					RenderListClear();
					break;
				default:
					result = SetPropertyDimensioned(prop, ref updateFlags, dependentProps);
					break;
			}

			// Structure, image and dependents flags are added, and Dirty is set, whenever the
			// method gets here, even when the dimensioned branch returned a failing result.
			// Setting Dirty also drops the cached 3D framing.
			updateFlags |= UpdateType.Structure;
			updateFlags |= UpdateType.Image;
			updateFlags |= UpdateType.Dependents;
			Dirty = true;

			return result;
		}

		/// <summary>
		/// Walls are looked up by id from _walls, skipping ids that resolve to nothing. The first
		/// wall found gives the value. A wall that disagrees sets isMultiple and stops the scan.
		/// With no walls, None and false are returned.
		/// </summary>
		private DeckEndBoardFraming GetDeckEndBoardFraming(out bool isMultiple)
		{
			var eF = DeckEndBoardFraming.None;
			isMultiple = false;

			var first = true;
			foreach (SktID id in _walls)
			{
				Wall iter = GetByID<Wall>(id);
				if (iter != null)
				{
					if (first)
					{
						eF = iter.EndBoardFraming;
						first = false;
					}
					else if (iter.EndBoardFraming != eF)
					{
						isMultiple = true;
						break;
					}
				}
			}

			return eF;
		}

		/// <summary>
		/// Sets every wall, not only railing walls, and marks each one dirty.
		/// </summary>
		private void SetDeckEndBoardFraming(DeckEndBoardFraming endFrame)
		{
			foreach (Wall iter in GetWalls())
			{
				iter.EndBoardFraming = endFrame;
				iter.Dirty = true;
			}
		}

		//
		// Base virtual.
		//
		public override void SetWallConstruction(WallConstructionID constr)
		{
			if (constr == WallConstructionID.WC_NONE)
			{
				// handle setting railing construction of deck to none. Number of posts and number of walls don't match THIS will be problematic.
				WallConstructionID currentRailingConstruction = GetWallConstruction();
				// The flag is set only when railings go from some construction to none.
				// UpdateFraming reads it once, because after the change GetWallConstruction alone
				// would report WC_NONE and skip the rail framer.
				_changingRailingFramingPropertyToNone = currentRailingConstruction != WallConstructionID.WC_NONE;
			}
			else
			{
				_changingRailingFramingPropertyToNone = false;
			}

			// Only railing walls get the new construction; any other walls keep theirs.
			foreach (var iter in GetRailingWalls())
			{
				iter.DeckRailingConstruction = constr;
				iter.Dirty = true;
			}
		}

		//
		// Base virtual.
		//
		public override WallConstructionID GetWallConstruction()
		{
			// With no railing walls the result is WC_NONE. A null first wall also returns WC_NONE
			// at once, while later nulls are skipped. The first difference from wall 0 returns
			// WC_IRREGULAR.
			RailingWall wall;
			var constr = WallConstructionID.WC_NONE;
			var walls = GetRailingWalls();
			var wallCount = walls.Count;
			if (wallCount > 0)
			{
				wall = walls[0];
				if (wall == null)
					return WallConstructionID.WC_NONE;
				constr = wall.DeckRailingConstruction;
			}
			for (var i = 1; i < wallCount; i++)
			{
				wall = walls[i];
				if (wall == null)
					continue;
				if (wall.DeckRailingConstruction != constr)
					return WallConstructionID.WC_IRREGULAR;
			}

			return constr;
		}

		// Lookup variables in this room given a point.
		//
		// Returns true if any subsets of variables are 'defaults' (parts of the
		// current unit) when defaultsOnly is true.
		//
		// buddy refers to whether Level is a .buddy() of another variables subset
		//
		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			// || skips PlanSelect when defaultsOnly is true. The bitwise | still evaluates buddy,
			// and buddy alone is enough to add the variables.
			if ((defaultsOnly || PlanSelect(dp, pt, null) != 0) | buddy)
			{
				var metric = GetIsMetric();
				string prefix = "";
				if (!defaultsOnly)
				{
					// A point on the label, or a subgroup, gets the long-name prefix, so the
					// variables refer to this deck specifically.
					if (GetLabel().IsPointIn(pt, dp) || IsSubGroup())
						prefix = FormatLongVarName(prefix);
				}

				// Metric decks get M2 and V, imperial decks SF, CF and CY. F, PF and EA are added
				// for both.
				if (!metric)
					variables.Add(CreateVariableRef(prefix + "SF"));
				else
					variables.Add(CreateVariableRef(prefix + "M2"));
				variables.Add(CreateVariableRef(prefix + "F"));
				variables.Add(CreateVariableRef(prefix + "PF"));
				if (!metric)
				{
					variables.Add(CreateVariableRef(prefix + "CF"));
					variables.Add(CreateVariableRef(prefix + "CY"));
				}
				else
					variables.Add(CreateVariableRef(prefix + "V"));
				variables.Add(CreateVariableRef(prefix + "EA"));
				return true;                    // Label has variables that use current unit
			}

			return false;
		}

		// Initialize an object after being created by the itemDef handler.
		// (This is usually triggered by a mouse up or keyboard command from the user.)
		//
		// NOTE: This may be a reinit (e.g. resizing a symbol), so be sure to initialize everything!
		public void ReInit(IItemDef2 itemDef)
		{
			ReInit(itemDef, false, PointD.Origin);
		}

		public void ReInit(IItemDef2 itemDef, bool isRefObj)
		{
			ReInit(itemDef, isRefObj, PointD.Origin);
		}

		public void ReInit(IItemDef2 itemDef, bool isRefObj, PointD pAnchorPt)
		{
			// A symbol id other than 0 hides the deck's own label.
			if (itemDef.SymbolID != 0)
				ShowLabel = false; // Symbol has its own label

			//
			// Set the bounding rect of the symbol:
			//
			PointD symbolDims;
			double depth;
			symbolDims = new PointD(itemDef.GetDefDimensions(out depth));

			// -1 on both axes means there are no default dimensions, so the deck is left unscaled;
			// an axis given as -1 alone is kept at its size by GetTransform.
			if (symbolDims.X != -1.0 || symbolDims.Y != -1.0)
			{
				// Scale the interior and exterior points of the symbol.
				Transform trans = GetTransform(symbolDims, pAnchorPt);
				TransformDeck(trans);
			}
		}

		/// <summary>
		/// Scales the deck in XY about the anchor so that its extent becomes dim; an axis given as
		/// -1, or with no extent yet, keeps its size. Named by ReInit; no version held it; written
		/// as Sector's GetTransform, which does the same for a sector's ReInit.
		/// </summary>
		private Transform GetTransform(PointD dim, PointD anchor)
		{
			BoundingCube bc = GetBoundingCube(null);
			// For example, a deck 2000 wide asked to be 3000 scales by 1.5. The anchor is moved to
			// the origin, scaled, and moved back, so it stays fixed; Z is never scaled.
			double sx = (dim.X != -1 && bc.DeltaX > 0) ? dim.X / bc.DeltaX : 1.0;
			double sy = (dim.Y != -1 && bc.DeltaY > 0) ? dim.Y / bc.DeltaY : 1.0;
			var t = new Transform();
			t.Translate(-anchor);
			t.Scale(new PointD(sx, sy, 1.0));
			t.Translate(anchor);
			return t;
		}

		/// <summary>
		/// Returns a new list holding only the walls whose SketchType is RailingWall.
		/// </summary>
		public RailingWalls GetRailingWalls()
		{
			var walls = new RailingWalls();
			foreach (var iter in GetWalls())
			{
				if (iter.SketchType == TypeID.RailingWall)
					walls.Add((RailingWall)iter);
			}
			return walls;
		}

		public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false)
		{
			// Marks the deck as a deck object before the defaults are applied.
			SetDeckDefaults();

			// (Default) this is a half-wall.
			// NOTE: we always use a half-wall to support the RoomPloppingWindow, which loads
			// the room symbol.
			SetWallThickness(0.0, false);

			// The host's deck construction defaults are applied through the property setters; see
			// InitializeFromOpts.
			InitializeFromOpts(pDoc.Host.GetDeckConstructionDefaults());

			DocumentPreferences docPrefs = pDoc.DocPrefs;
			FloorMinFillCut = docPrefs.MinFillCut;
			FloorSeamOvercut = docPrefs.SeamAllowanceOvercut;
			FloorRoomOvercut = docPrefs.RollLengthOverCut;
			FloorMaxFillPieces = docPrefs.MaxFillPieces;

			// Each wall is cast to RailingWall, so any other wall type throws
			// InvalidCastException.
			foreach (var iter in GetWalls())
				((RailingWall)iter).InitializeFromUserPrefs(pDoc);
		}

		public void InitializeFromOpts(IDeckConstrOpts opts)
		{
			// A null opts leaves every setting as it is.
			if (opts != null)
			{
				SetFloorCenters(opts.JoistSpacing);
				CeilingHeight = opts.RailingHeight;
				DeckConstruction = opts.DeckConstruction;
				JoistType = opts.JoistType;
				BeamType = opts.BeamType;
				FootingType = (FootingMaterialID)opts.FootingType;
				PlankingType = opts.PlankingType;
				PlankingSpacingDist = opts.PlankingSpacingDist;
				FacingBoardType = opts.FacingBoardType;
				DeckBeamSpacing = opts.BeamSpacing;
				PlankingAngle = opts.PlankingAngle;
				NumBeamMembers = opts.NumBeamMembers;
				BeamFraming = opts.BeamFraming;
				LedgerBoltSpacing = opts.LedgerBoltSpacing;
				PostType = opts.PostType;
				PostDepth = opts.PostDepth;
				FootingDepth = opts.FootingDepth;
				FootingPostSpacing = opts.DeckPostSpacing;
				FootingDiameter = opts.FootingDiameter;
				FootingCountMethod = opts.UseFootingCountingMethod;
				FootingNumPosts = opts.NumberOfPosts;
				FootingNum = opts.NumberOfFootings;
				HoleFraming = opts.DeckHoleFraming;
				// Footing construction is assigned after DeckConstruction, so the opts value
				// stands even when the DeckConstruction setter had reset it to FC_NONE.
				DeckFootingConstruction = opts.DeckFootingConstruction;
				SetDeckEndBoardFraming(opts.DeckEndBoardFraming);
			}
		}

		//
		// Return a polygon that represents the union of the polys that represents
		// the flooring.  The normal of these polys will be oriented opposite
		// _interiorPoly (they look up from the deck, not down into the deck).
		private Polygons CreateDeckFlooringPolygons()
		{
			// The list holds the hole sectors, raised to the deck's height and merged where they
			// overlap, followed by the deck polygon. CameraDisplay passes it as a polygon with
			// holes.
			var polys = new Polygons();
			var normal = _interiorPoly.GetSurfaceNormal();

			// Create a list of slightly modified polygons from the sectors.  These
			// are in different Z elevations, and so we need to add these polys to the
			// deck polygon *and* make sure that there aren't any slivers left between
			// the edge of the deck and the flooring polys.
			var sectors = new Sectors();
			GetSectorsForDisplay(sectors);
			// The Z of the interior polygon's center point is the height every hole polygon is
			// moved to.
			double flooringElevation = _interiorPoly.GetCenterPoint().Z;
			foreach (var sector in sectors)
			{
				if (sector.Hole)
				{
					var holePoly = sector.InteriorPolygon;

					// Elevate the flooring poly so that it connects with the deck.
					var translate = new PointD(0.0, 0.0, flooringElevation - holePoly.GetCenterPoint().Z);
					holePoly.Translate(translate);

					// Make sure the new, elevated flooring piece is oriented the same way
					// as others' normal.
					PointD slidNormal = holePoly.GetSurfaceNormal();
					if (normal.IsOpposite(slidNormal))
						holePoly.Reverse();

					polys.Add(holePoly);
				}
			}

			// Now that we have all the sectors we want to use, see if any of them
			// form unions with others, and if so, use them for the flooring.  We
			// really *need* this union to form, because otherwise we'll have slivers
			// rendered between _interiorPolys and the actual flooring piece.
			for (var i = 0; i < polys.Count; i++)
			{
				// When i merges into j, i is cleared and the inner loop stops. The merged shape
				// sits at j, which the outer loop reaches later, so chains of overlaps collapse
				// into the last polygon in the chain. Cleared polygons stay in the list as empty
				// entries.
				for (var j = i + 1; j < polys.Count; j++)
				{
					var unionPoly = new Polygon();
					if (polys[i].UnionXY(polys[j], unionPoly))
					{
						// Save the union poly in place of the second poly, then destroy
						// the first one (since it no longer exists independantly).
						polys[j].Set(unionPoly);
						polys[i].Clear();
						break;
					}
					else if (polys[i].IsPolyInsidePoly(polys[j]))
					{
						// This wasn't the outer poly.  No need to include it, since it
						// already lies with in [j].
						polys[j].Set(polys[i]);
						polys[i].Clear();
						break;
					}
					else if (polys[j].IsPolyInsidePoly(polys[i]))
					{
						// This wasn't the outer poly.  No need to include it, since it
						// already lies with in [j].
						polys[i].Clear();
						break;
					}
				}
			}

			// Add the deck's interior poly last so that it doesn't clip any of the
			// other polys when doing XOR unions.  Then, flip the poly around so it's
			// facing the right way.
			var deckPoly = new Polygon(_interiorPoly);
			// The deck polygon is made counterclockwise in XY before it is added.
			if (!deckPoly.IsCCWXY())
				deckPoly.Reverse();
			polys.Add(deckPoly);

			return polys;
		}

		//
		// Fill the render lists with the 3D deck framing.
		//
		public void FillFramingRenderList(DisplayParams dp, List<Double> vertices, List<Single> normals, List<Single> texCoords)
		{
			// Nothing is added while a non-empty batch is cached. The six categories are built in
			// a fixed order, and only the planks are marked for clipping.
			if (_framingRenderTris == null || _framingRenderTris.NumPrims == 0)
			{
				IDeckFramer dFramer = DeckFramer;
				var framingData = new List<CacheFramingDataum>(6)
				{
					new CacheFramingDataum(dFramer.GetJoists(), false),
					new CacheFramingDataum(dFramer.GetCrossBeams(), false),
					new CacheFramingDataum(dFramer.GetFacingBoards(), false),
					new CacheFramingDataum(dFramer.GetBeams(), false),
					new CacheFramingDataum(dFramer.GetPosts(), false),
					new CacheFramingDataum(dFramer.GetPlanks(), true)
				};
				CacheFraming(dp, framingData, vertices, normals, texCoords);
			}
		}

		//
		// Cached Framing Data TO 3D
		//
		protected void CacheFraming(DisplayParams dp, List<CacheFramingDataum> data, List<Double> vertices, List<Single> normals, List<Single> texCoords)
		{
			// Builds one box per framing member owned by this deck and appends its faces as
			// textured triangles. Items whose ObjectID is another object's are skipped. For
			// non-plank members, width and depth are swapped before the box is built. Plank boxes
			// are then intersected with the room's CSG brush, so planks are cut to the deck
			// outline; other members are not clipped.
			if (GetSelectiveViewMode(_piElementType, _piElementClass, dp) == SelectiveViewMode.HIDE)
				return;

			var texture = new Texture(TextureID.IDT_CONCRETE, Host);
			var csg = new CSG();
			Polygon p = GetRoomPolygon(true, false);

			// The brush is built once, from the room polygon, and shared by every plank
			// intersection.
			var b = csg.GetRoomBrush(this, p); //need brush to intersect

			foreach (CacheFramingDataum i in data)
			{
				foreach (FramingItem j in i.Items)
				{
					if (j.ObjectID == ID)
					{
						double width = j.GetActualWidth();
						double depth = j.GetActualDepth();
						if (!i.Planks)
						{
							double d = depth;
							depth = width;
							width = d;
						}
						double size = j.CenterLine.GetLength();

						PointD upVect, leftVect;
						PointD centerPnt = j.CenterLine.GetMidPoint();
						PointD lookVect = j.CenterLine.GetVector();
						// The member's direction sets the box's long axis, and GetLocalAxis
						// supplies the other two axes at right angles to it.
						Polygon.GetLocalAxis(lookVect, out upVect, out leftVect);

						var polys = new Polygons();


						dp.engine.Cube(centerPnt, lookVect, leftVect, upVect, size, width, depth, polys);

						if (i.Planks)
						{
							INTERSECT_POLYGONS intPolyList = new INTERSECT_POLYGONS();
							foreach (Polygon l in polys)
							{
								PlaneEq plane = l.CalcPlaneEquation();
								intPolyList.Add(CSG.CreateIntersectPolygon(l, plane));
							}

							// The plank faces are replaced by what remains after the intersection
							// with the brush.
							csg.Intersect(b, intPolyList, true, true); //brush gets cut to size in here
							polys.Clear(); //clear out polys
							foreach (INTERSECT_POLYGON k in intPolyList)
							{
								polys.Add(k.poly);
							}
						}

						foreach (Polygon n in polys)
						{
							Polygon o = n;
							// Every face is added with the member's center-line direction as the
							// texture-mapping vector.
							RenderPrimitiveBatch.AddPolygon(o, texture, lookVect, vertices, normals, texCoords);
						}
					}
				}
			}
		}

		/// <summary>
		/// Each footing is drawn as a straight cylinder whose top is at _TopPoint. The base is
		/// placed height below the top, and the radius is half the diameter. With no footings, or
		/// in HIDE mode, nothing is drawn.
		/// </summary>
		void DrawFootings(DisplayParams dp)
		{
			var mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			var footings = DeckFramer.GetFootings();
			if (mode == SelectiveViewMode.HIDE || !footings.Any())
				return;

			if (mode != SelectiveViewMode.OUTLINE)
			{
				dp.engine.SetPenColor(SysCore.STDCOLOR_CONCRETE);
				dp.engine.SetFillColor(SysCore.STDCOLOR_CONCRETE);
			}

			foreach (var footing in footings)
			{
				var diameter = footing._diameter;
				var height = footing._height;
				var pos = footing._TopPoint.AddZ(-height);
				dp.engine.Cylinder(pos, diameter / 2, diameter / 2, height);
			}
		}

		/// <summary>
		/// Each bolt is drawn as a cylinder along its center line. Its width, truncated to an
		/// unsigned integer, is passed as the first argument.
		/// </summary>
		void DrawLedgerBolts(DisplayParams dp)
		{
			var mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			var ledgerBolts = DeckFramer.GetLedgerBolts();
			if (mode == SelectiveViewMode.HIDE || !ledgerBolts.Any())
				return;

			if (mode != SelectiveViewMode.OUTLINE)
			{
				dp.engine.SetPenColor(SysCore.STDCOLOR_STEEL);
				dp.engine.SetFillColor(SysCore.STDCOLOR_STEEL);
			}

			foreach (var bolt in ledgerBolts)
			{
				var startPos = bolt.CenterLine.P0;
				var endPos = bolt.CenterLine.P1;
				dp.engine.Cylinder((uint)bolt.GetActualWidth(), startPos, endPos);
			}
		}

		/// <summary>
		/// Runs the deck framer when the deck has construction, then the rail framer when railing
		/// work is due, and finally drops the cached triangles so the next camera draw rebuilds
		/// them.
		/// </summary>
		public void UpdateFraming()
		{
			IDeckFramer framer = DeckFramer;
			IDeckRailFramer railFramer = DeckRailFramer;
			Level level = GetLevel();

			if (DeckConstruction != FloorConstructionID.FLC_NONE)
			{
				// Update floor framing.
				framer.AddFloorSection(this);
				framer.Execute(level, true);
			}

			// The deck flag is read and reset at once, so it causes exactly one rail update.
			bool needToDoWalls = _changingRailingFramingPropertyToNone;
			_changingRailingFramingPropertyToNone = false;
			var railingWalls = GetRailingWalls();

			// Per-wall flags are checked and cleared only when the deck flag was not set.
			if (!needToDoWalls)
			{
				foreach (RailingWall wall in railingWalls)
				{
					if (wall.IsChangingRailingFramingPropertyToNone)
					{
						needToDoWalls = true;
						wall.IsChangingRailingFramingPropertyToNone = false;
					}
				}
			}

			// Only walls with framed railing construction are added. In the change-to-none case
			// none may qualify, and the rail framer still runs with no walls.
			if (needToDoWalls || GetWallConstruction() != WallConstructionID.WC_NONE)
			{
				// Update walls.
				foreach (RailingWall wall in railingWalls)
				{
					if (wall.GetRailingConstruction() == WallConstructionID.WC_FRAMED)
					{
						railFramer.AddWall(wall);
					}
				}

				railFramer.Execute(level, true);
			}

			// Clear out the 3D cached framing triangles.
			_framingRenderTris = null;
		}

		/// <summary>
		/// Setting Dirty to true also drops the cached 3D triangles, because it checks the base
		/// value after assignment.
		/// </summary>
		public override bool Dirty
		{
			set
			{
				base.Dirty = value;
				if (Dirty)
				{
					// Clear out the 3D frame pieces as well as the planks
					_framingRenderTris = null;
				}
			}
		}
		public override bool IsValid
		{
			// The deck is valid unless the DECK_INVALID bit is set in _flags.
			get { return (_flags & (UInt32)DeckFlags.DECK_INVALID) != (UInt32)DeckFlags.DECK_INVALID; }
		}

		public void SetIsValid(bool valid)
		{
			SktMath.AssignFlag(ref _flags, (UInt32)DeckFlags.DECK_INVALID, !valid);
		}

		public bool ReplaceStdItem()
		{
			return (_flags & (UInt32)DeckFlags.REPLACE_STDITEM) == (UInt32)DeckFlags.REPLACE_STDITEM;
		}

		public void SetReplaceStdItem(bool replace)
		{
			SktMath.AssignFlag(ref _flags, (UInt32)DeckFlags.REPLACE_STDITEM, replace);
		}

		#region Member Variables
		/// <summary>
		/// _isDeckObject decides whether floor height and height are saved and loaded, and whether
		/// floor properties are valid.
		/// </summary>
		bool _isDeckObject;
		double _height;
		/// <summary>
		/// A unit direction vector, (0, 1, 0) by default, rotated and reflected by Transform but
		/// never translated.
		/// </summary>
		PointD _orientation;
		int _deckColor;
		int _deckTextureID;
		/// <summary>
		/// Toggled by each X or Y reflection in Transform, and copied by CopyFrom.
		/// </summary>
		bool _reflectSymbolX;
		bool _reflectSymbolY;
		FloorConstructionID _deckConstruction;
		string _joistType;
		string _beamType;
		FramingCenterBeamID _beamSpacing;
		int _numBeamMembers;
		DeckBeamFraming _beamFraming;
		double _ledgerBoltSpacing;
		FootingMaterialID _footingType;
		string _plankingType;
		int _plankingAngle;
		double _plankingSpacingDist;
		string _facingBoardType;
		FootingConstructionID _deckFootingConstruction;
		double _footingPostSpacing;
		string _postType;
		double _postDepth;
		double _footingDepth;
		double _footingDiameter;
		/// <summary>
		/// True enables the post and footing counts, false enables footing post spacing; see
		/// IsValidProperty.
		/// </summary>
		bool _footingCountingMethod;
		int _numPosts;
		int _numFootings;
		RenderPrimitiveBatch _framingRenderTris; // cached deck 3d framing pieces
		DeckHoleFraming _holeFraming;
		/// <summary>
		/// Set by SetWallConstruction when railings change to none, and cleared by UpdateFraming
		/// after one use.
		/// </summary>
		bool _changingRailingFramingPropertyToNone;
		#endregion
	}
	// The built-in texture ids Deck (flooring, concrete footings) and SharedHandrailProps (rails)
	// draw with. No version holds these names or their numbers, and the texture library's ids are
	// not in the tree: the values are assigned here, distinct from the slots the code names
	// elsewhere (5 framing, 709 soffit, 720 fascia).
	internal static class TextureID
	{
		/// <summary>
		/// CameraDisplay builds the flat flooring batch with this texture.
		/// </summary>
		public const int IDT_FLOORING = 1;
		/// <summary>
		/// CacheFraming textures every framing member, planks included, with this id.
		/// </summary>
		public const int IDT_CONCRETE = 2;
		public const int SIDING1 = 3;
	}
}
