/*
 * Holds the floor construction options of a sketch: framed-floor materials and spacing,
 * concrete-slab thickness and rebar, and cast-beam layers. SetDefaults fills every field, and
 * list-backed fields get their values through GetDefaultPersistName. SketchOpts.GetAll saves each
 * readable PersistAs property under its key, with enums as ints, and SetAll reads them back, so
 * the keys in the attributes are the stored format. Properties ending in Depr are write-only: they
 * accept values saved under an older key, convert them to the newer string code and pass it to the
 * current property.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;

namespace Sketch.Interface
{
	public class FloorConstrOpts : SketchOpts, IFloorConstrOpts
	{
		FloorConstructionID _floorConstruction;
		string _framingFloorBeams;
		FramingCenterID _framingFloorCenter;
		bool _framingFloorDoBeams;
		string _framingFloorJoists;
		string _framingFloorSheathing;
		string _rimBoard;
		double _slabFloorHorzSpacing;
		bool _slabFloorIsReinforced;
		string _slabFloorRebarSize;
		double _slabFloorThickness;
		double _slabFloorVertSpacing;

		/// <summary>
		/// Cast-beam floor layer codes, each defaulted from its own SKDD list and persisted under
		/// its own key.
		/// </summary>
		string _castBeamBeamBlock;
		string _castBeamInsulation;
		string _castBeamSlab;
		string _castBeamReinforce;
		string _castBeamReinforceMesh;
		string _castBeamFloorScreed;

		/// <summary>
		/// Sets every field, so an instance loaded with SetAll keeps these values for any key the
		/// stored set lacks. Each list code, such as SKDDJST, goes to GetDefaultPersistName, which
		/// asks the price list when one is given and otherwise yields a none or auto marker or an
		/// empty string.
		/// </summary>
		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			_floorConstruction = FloorConstructionID.FLC_FRAMED;
			_framingFloorCenter = FramingCenterID.FRMC_SIXTEEN;
			_framingFloorJoists = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDJST");
			_rimBoard = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDRB");
			_framingFloorSheathing = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDFSG");
			_framingFloorBeams = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDFAH");
			_framingFloorDoBeams = false;
			// Lengths are held as doubles converted by SktUnits.FromInches: a 4 inch slab and 12
			// inch rebar spacing each way.
			_slabFloorThickness = SktUnits.FromInches(4);
			_slabFloorIsReinforced = false;
			_slabFloorRebarSize = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDFLRS");
			_slabFloorVertSpacing = SktUnits.FromInches(12);
			_slabFloorHorzSpacing = SktUnits.FromInches(12);

			_castBeamBeamBlock = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBBB");
			_castBeamInsulation = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBI");
			_castBeamSlab = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBS");
			_castBeamReinforce = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBR");
			_castBeamReinforceMesh = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBRM");
			_castBeamFloorScreed = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBFS");
		}

		/// <summary>
		/// Stored as an int by GetAll; when the stored value is an int, SetAll turns it back into
		/// the enum with Enum.ToObject.
		/// </summary>
		[PersistAs("FloorConst")]
		public FloorConstructionID FloorConst
		{
			get
			{
				return _floorConstruction;
			}
			set
			{
				_floorConstruction = value;
			}
		}

		/// <summary>
		/// Has no getter, so GetAll never writes the FramingFloorBeams key; only SetAll uses it,
		/// when an older set holds the enum as an int, which it converts with Enum.ToObject before
		/// this setter runs.
		/// </summary>
		[PersistAs("FramingFloorBeams")]
		public FRAME_MATERIAL_ID FramingFloorBeamsDepr
		{
			set
			{
				// If a set holds both FramingFloorBeams and FramingFloorBeamsNew, both end in
				// _framingFloorBeams and the one SetAll handles last wins.
				this.FramingFloorBeams = FramingMaterial.GetFullCode(value);
			}
		}

		[PersistAs("FramingFloorBeamsNew")]
		public string FramingFloorBeams
		{
			get
			{
				return _framingFloorBeams;
			}
			set
			{
				_framingFloorBeams = value;
			}
		}

		[PersistAs("FramingFloorCenter")]
		public FramingCenterID FramingFloorCenter
		{
			get
			{
				return _framingFloorCenter;
			}
			set
			{
				_framingFloorCenter = value;
			}
		}

		[PersistAs("FramingFloorDoBeams")]
		public bool FramingFloorDoBeams
		{
			get
			{
				return _framingFloorDoBeams;
			}
			set
			{
				_framingFloorDoBeams = value;
			}
		}

		[PersistAs("FramingFloorJoists")]
		public FRAME_MATERIAL_ID FramingFloorJoistsDepr
		{
			set
			{
				this.FramingFloorJoists = FramingMaterial.GetFullCode(value);
			}
		}

		[PersistAs("FramingFloorJoistsNew")]
		public string FramingFloorJoists
		{
			get
			{
				return _framingFloorJoists;
			}
			set
			{
				_framingFloorJoists = value;
			}
		}

		[PersistAs("FramingFloorSheathing")]
		public SheathingMaterialID FramingFloorSheathingDepr
		{
			set
			{
				// A sheathing ID with no code becomes an empty string rather than null.
				string code = SheathingMaterial.GetCode(value) ?? "";
				this.FramingFloorSheathing = code;
			}
		}

		[PersistAs("FramingFloorSheathingNew")]
		public string FramingFloorSheathing
		{
			get
			{
				return _framingFloorSheathing;
			}
			set
			{
				_framingFloorSheathing = value;
			}
		}

		[PersistAs("RimBoard")]
		public FRAME_MATERIAL_ID RimBoardDepr
		{
			set 
			{ 
				this.RimBoard = FramingMaterial.GetFullCode(value); 
			}
		}
		
		[PersistAs("RimBoardNew")]
		public string RimBoard
		{
			get
			{
				return _rimBoard;
			}
			set
			{
				_rimBoard = value;
			}
		}

		/// <summary>
		/// Horizontal and vertical slab rebar spacings are separate values, both defaulting to 12
		/// inches.
		/// </summary>
		[PersistAs("SlabFloorHorzSpacing")]
		public double SlabFloorHorzSpacing
		{
			get
			{
				return _slabFloorHorzSpacing;
			}
			set
			{
				_slabFloorHorzSpacing = value;
			}
		}

		[PersistAs("SlabFloorIsReinforced")]
		public bool SlabFloorIsReinforced
		{
			get
			{
				return _slabFloorIsReinforced;
			}
			set
			{
				_slabFloorIsReinforced = value;
			}
		}

		[PersistAs("SlabFloorRebarSize")]
		public int SlabFloorRebarSizeDepr
		{
			set
			{
				// An int stored under the old key becomes a code by replacing the placeholder: 5
				// gives CNCRB5.
				this.SlabFloorRebarSize = "CNCRB{0}".Replace("{0}", value.ToString());
			}
		}
		
		[PersistAs("SlabFloorRebarSizeNew")]
		public string SlabFloorRebarSize
		{
			get
			{
				return _slabFloorRebarSize;
			}
			set
			{
				_slabFloorRebarSize = value;
			}
		}

		[PersistAs("SlabFloorThickness")]
		public double SlabFloorThickness
		{
			get
			{
				return _slabFloorThickness;
			}
			set
			{
				_slabFloorThickness = value;
			}
		}

		[PersistAs("SlabFloorVertSpacing")]
		public double SlabFloorVertSpacing
		{
			get
			{
				return _slabFloorVertSpacing;
			}
			set
			{
				_slabFloorVertSpacing = value;
			}
		}
		#region Concrete Beam

		[PersistAs("CastBeamBeamBlock")]
		public string CastBeamBeamBlock
		{
			get
			{
				return _castBeamBeamBlock;
			}
			set
			{
				_castBeamBeamBlock = value;
			}
		}

		[PersistAs("CastBeamInsulation")]
		public string CastBeamInsulation
		{
			get
			{
				return _castBeamInsulation;
			}
			set
			{
				_castBeamInsulation = value;
			}
		}

		[PersistAs("CastBeamSlab")]
		public string CastBeamSlab
		{
			get
			{
				return _castBeamSlab;
			}
			set
			{
				_castBeamSlab = value;
			}
		}

		[PersistAs("CastBeamReinforce")]
		public string CastBeamReinforce
		{
			get
			{
				return _castBeamReinforce;
			}
			set
			{
				_castBeamReinforce = value;
			}
		}

		[PersistAs("CastBeamReinforceMesh")]
		public string CastBeamReinforceMesh
		{
			get
			{
				return _castBeamReinforceMesh;
			}
			set
			{
				_castBeamReinforceMesh = value;
			}
		}

		[PersistAs("CastBeamFloorScreed")]
		public string CastBeamFloorScreed
		{
			get
			{
				return _castBeamFloorScreed;
			}
			set
			{
				_castBeamFloorScreed = value;
			}
		}

		#endregion Concrete Beam
	}
}
