/*
 * Holds the wall construction options of a sketch: foundation wall block and rebar, foundation
 * sill, framed wall studs, headers, sheathing, plates and trimmers, masonry cavity layers, metal
 * stud tracks and masonry finish. The parameterless constructor only blanks the cavity values; the
 * other constructor also runs SetDefaults, which fills every option. SketchOpts.GetAll saves each
 * readable PersistAs property under its key, with enums as ints, and SetAll restores them.
 * Write-only properties ending in Depr take values stored under older keys, turn them into the
 * current string codes and hand them on.
 */
using System.Xml.Serialization;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;

namespace Sketch.Interface
{
	public class WallConstrOpts : SketchOpts, IWallConstrOpts
	{
		string _foundationWallCMUBlockSize;
		double _foundationWallHorizontalSpacing;
		string _foundationWallRebarSize;
		double _foundationWallVerticleSpacing;
		string _framingFoundationSill;
		FoundationSillID _framingFoundationSillState;
		FramingCenterID _framingWallCenter;
		string _framingWallHeaderMaterial;
		string _framingWallMaterial;
		string _framingWallSheathing;
		TopPlateID _framingWallTopPlates;
		FrameWallTrimmerStyleID _framingWallTrimmerStyle;
		WallConstructionID _wallConst;
		string _metalStudMaterial;
		FramingCenterID _metalStudCenter;
		string _headTrack;                           // code of component to use for head track of MET stud walls
		string _floorTrack;
		string _masonryFinish;
		#region variables that don't correspond to a KD property

		/// <summary>
		/// Private auto-properties rather than fields, not persisted themselves; the public Cavity
		/// properties below read and write them.
		/// </summary>
		string _cavityLWBlock { get; set; }
		string _cavityInsulation { get; set; }
		string _cavityBrickFacing { get; set; }

		#endregion

		#region Constructors, etc

		/// <summary>
		/// Only the cavity values get a start value here, as empty strings; every other field keeps
		/// its type default until SetDefaults or SetAll runs.
		/// </summary>
		public WallConstrOpts()
		{
			_cavityLWBlock = string.Empty;
			_cavityInsulation = string.Empty;
			_cavityBrickFacing = string.Empty;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so SetDefaults then overwrites the blank
		/// cavity values with list defaults.
		/// </summary>
		public WallConstrOpts(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
			: this()
		{
			this.SetDefaults(pl, translator, profileCode, isMetric);
		}

		/// <summary>
		/// Defaults are a framed wall at FRMC_SIXTEEN centers, two top plates and single trimmers,
		/// foundation rebar spaced 12 inches each way, metal studs also at FRMC_SIXTEEN, and each
		/// material code taken from its SKDD list by GetDefaultPersistName.
		/// </summary>
		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			_wallConst = WallConstructionID.WC_FRAMED;
			_framingWallCenter = FramingCenterID.FRMC_SIXTEEN;
			_framingWallMaterial = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWS");
			_framingWallHeaderMaterial = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWH");
			_framingWallTopPlates = TopPlateID.TWO;
			_framingWallTrimmerStyle = FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER;
			_framingWallSheathing = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWSG");
			_foundationWallRebarSize = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWRS");
			_foundationWallVerticleSpacing = SktUnits.FromInches(12);
			_foundationWallHorizontalSpacing = SktUnits.FromInches(12);
			_foundationWallCMUBlockSize = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWB");

			_framingFoundationSill = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDFSP");
			
			// Zero is cast to FoundationSillID, so the default is whichever member has the value
			// 0, or an unnamed 0 if none does.
			_framingFoundationSillState = 0;
			_cavityLWBlock = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCB");
			_cavityInsulation = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCI");
			_cavityBrickFacing = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDCBF");
			_metalStudCenter = FramingCenterID.FRMC_SIXTEEN;
			_metalStudMaterial = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDMS");
			_headTrack = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDMSHT");
			_floorTrack = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDMSFT");
		    _masonryFinish = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDMF");
		}

		#endregion Constructors, etc

		#region Foundation Wall related

		/// <summary>
		/// Each wall property is virtual, so a derived class can change how a value is read or
		/// stored.
		/// </summary>
		[PersistAs("FoundationWallCMUBlockSize")]
		public virtual string FoundationWallCMUBlockSize
		{
			get
			{
				return _foundationWallCMUBlockSize;
			}
			set
			{
				_foundationWallCMUBlockSize = value;
			}
		}

		[PersistAs("FoundationWallHorizontalSpacing")]
		public virtual double FoundationWallHorizontalSpacing
		{
			get
			{
				return _foundationWallHorizontalSpacing;
			}
			set
			{
				_foundationWallHorizontalSpacing = value;
			}
		}

		/// <summary>
		/// Write-only: an int saved under FoundationWallRebarSize is turned into a code, 6 giving
		/// CNCRB6, and set through the virtual FoundationWallRebarSize property.
		/// </summary>
		[PersistAs("FoundationWallRebarSize")]
		public virtual int FoundationWallRebarSizeDepr
		{
			set
			{
				this.FoundationWallRebarSize = "CNCRB{0}".Replace("{0}", value.ToString());
			}
		}
		
		[PersistAs("FoundationWallRebarSizeNew")]
		public virtual string FoundationWallRebarSize
		{
			get
			{
				return _foundationWallRebarSize;
			}
			set
			{
				_foundationWallRebarSize = value;
			}
		}

		[PersistAs("FoundationWallVerticleSpacing")]
		public virtual double FoundationWallVerticleSpacing
		{
			get
			{
				return _foundationWallVerticleSpacing;
			}
			set
			{
				_foundationWallVerticleSpacing = value;
			}
		}

		/// <summary>
		/// Stored key FoundationSill maps to the enum form; SetAll converts a stored int with
		/// Enum.ToObject, then GetFullCode gives the string code.
		/// </summary>
		[PersistAs("FoundationSill")]
		public virtual FRAME_MATERIAL_ID FramingFoundationSillDepr
		{
			set
			{
				this.FramingFoundationSill = FramingMaterial.GetFullCode(value);
			}
		}

		[PersistAs("FoundationSillNew")]
		public virtual string FramingFoundationSill
		{
			get
			{
				return _framingFoundationSill;
			}
			set
			{
				_framingFoundationSill = value;
			}
		}

		[PersistAs("FoundationSillState")]
		public virtual FoundationSillID FramingFoundationSillState
		{
			get
			{
				return _framingFoundationSillState;
			}
			set
			{
				_framingFoundationSillState = value;
			}
		}

		#endregion

		#region Wall Framing Related

		[PersistAs("FramingWallCenter")]
		public virtual FramingCenterID FramingWallCenter
		{
			get
			{
				return _framingWallCenter;
			}
			set
			{
				_framingWallCenter = value;
			}
		}

		/// <summary>
		/// An older int header value is mapped to a string code by DataDrivenMethods.GetHeaderSize.
		/// </summary>
		[PersistAs("FramingWallHeaderMaterial")]
		public virtual int FramingWallHeaderMaterialDepr
		{
			set
			{
				this.FramingWallHeaderMaterial = DataDrivenMethods.GetHeaderSize(value);
			}
		}
		
		[PersistAs("FramingWallHeaderMaterialNew")]
		public virtual string FramingWallHeaderMaterial
		{
			get
			{
				return _framingWallHeaderMaterial;
			}
			set
			{
				_framingWallHeaderMaterial = value;
			}
		}

		/// <summary>
		/// Private, and writes the field directly instead of going through the virtual
		/// FramingWallMaterial setter.
		/// </summary>
		[PersistAs("FramingWallMaterial")]
		private FrameWallStudSizeID FramingWallMaterialDepr
		{
			set
			{
				_framingWallMaterial = DataDrivenMethods.GetWallStudSize(value);
			}
		}

		[PersistAs("FramingWallMaterialNew")]
		public virtual string FramingWallMaterial
		{
			get { return _framingWallMaterial; }
			set { _framingWallMaterial = value; }
		}
		
		[PersistAs("FramingWallSheathing")]
		public virtual SheathingMaterialID FramingWallSheathingDepr
		{
			set
			{
				// A sheathing ID with no code is stored as an empty string, not null.
				string code = SheathingMaterial.GetCode(value) ?? "";
				this.FramingWallSheathing = code;
			}
		}

		[PersistAs("FramingWallSheathingNew")]
		public virtual string FramingWallSheathing
		{
			get
			{
				return _framingWallSheathing;
			}
			set
			{
				_framingWallSheathing = value;
			}
		}

		/// <summary>
		/// Enum options such as top plates and trimmer style go out as ints from GetAll and come
		/// back through Enum.ToObject in SetAll.
		/// </summary>
		[PersistAs("FramingWallTopPlates")]
		public virtual TopPlateID FramingWallTopPlates
		{
			get
			{
				return _framingWallTopPlates;
			}
			set
			{
				_framingWallTopPlates = value;
			}
		}

		[PersistAs("FramingWallTrimmerStyle")]
		public virtual FrameWallTrimmerStyleID FramingWallTrimmerStyle
		{
			get
			{
				return _framingWallTrimmerStyle;
			}
			set
			{
				_framingWallTrimmerStyle = value;
			}
		}

		/// <summary>
		/// Defaults to framed; saved as an int like the other enum options.
		/// </summary>
		[PersistAs("WallConst")]
		public virtual WallConstructionID WallConst
		{
			get
			{
				return _wallConst;
			}
			set
			{
				_wallConst = value;
			}
		}

		#endregion Wall Framing Related

		#region Masonry Cavity Wall

		/// <summary>
		/// The cavity properties are persisted here even though their backing values are
		/// auto-properties.
		/// </summary>
		[PersistAs("CavityLWBlock")]
		public string CavityLWBlock
		{
			get
			{
				return _cavityLWBlock;
			}
			set
			{
				_cavityLWBlock = value;
			}
		}

		[PersistAs("CavityInsulation")]
		public string CavityInsulation
		{
			get
			{
				return _cavityInsulation;
			}
			set
			{
				_cavityInsulation = value;
			}
		}

		[PersistAs("CavityBrickFacing")]
		public string CavityBrickFacing
		{
			get
			{
				return _cavityBrickFacing;
			}
			set
			{
				_cavityBrickFacing = value;
			}
		}

		#endregion Masonry Cavity Wall

		#region MetalStud

		[PersistAs("MetalStudMaterial")]
		public string MetalStudMaterial
		{
			get
			{
				return _metalStudMaterial;
			}
			set
			{
				_metalStudMaterial = value;
			}
		}

		/// <summary>
		/// Uses the same FramingCenterID values as wood framing and also defaults to FRMC_SIXTEEN.
		/// </summary>
		[PersistAs("MetalStudCenter")]
		public FramingCenterID MetalStudCenter
		{
			get
			{
				return _metalStudCenter;
			}
			set
			{
				_metalStudCenter = value;
			}
		}

		/// <summary>
		/// Head and floor track codes default from the SKDDMSHT and SKDDMSFT lists.
		/// </summary>
		[PersistAs("HeadTrack")]
		public string HeadTrack
		{
			get
			{
				return _headTrack;
			}
			set
			{
				_headTrack = value;
			}
		}

		[PersistAs("FloorTrack")]
		public string FloorTrack
		{
			get
			{
				return _floorTrack;
			}
			set
			{
				_floorTrack = value;
			}
		}

		[PersistAs("MasonryFinish")]
		public string MasonryFinish
		{
			get
			{
				return _masonryFinish;
			}
			set
			{
				_masonryFinish = value;
			}
		}
		#endregion
	}
}
