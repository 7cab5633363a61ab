/*
 * Stores wall construction options as attributes of a WALL_CONSTRUCTION element. String and double
 * properties go through ReadString, ReadDouble and Write, and enum properties are stored as their
 * int values. The properties cover foundation wall block and rebar, framing materials, metal stud
 * parts, masonry finish and cavity wall layers. DoConversion brings older documents up in two
 * ordered steps, to version 2 and then to version 3, each replacing old integer values in chosen
 * string properties with codes from a lookup.
 */
namespace Ixrerio.Data.ProjDoc
{
	// system
	using System;

	// core
	using Core.Data;
	using Core.Sys;
	
	// sketch
	using Sketch.Interface;
	using Sketch.CoreInterface;
	using Sketch.CoreEnumerations;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class MacroWallConstructionDoc : XactDoc, IWallConstrOpts
	{
		#region Construction

		/// <summary>
		/// The parameterless and parent overloads both pass TAG_NAME; the peer overload hands only
		/// the source document to the base.
		/// </summary>
		public MacroWallConstructionDoc() : base(TAG_NAME) { }
		public MacroWallConstructionDoc(MacroWallConstructionDoc peer) : base(peer) { }
		public MacroWallConstructionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		protected override XMLTag EleTag
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return MacroWallConstructionDoc.TAG_NAME;
			}

		}

		#endregion

		#region Data Interface - Constants

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("WALL_CONSTRUCTION");
	
		internal static readonly XMLTag ATTR_FW_CMU_BLOCK_SIZE = XMLTagStrings.GetTag("fwCMUBlockSize");
		internal static readonly XMLTag ATTR_FW_HORIZ_SPACING = XMLTagStrings.GetTag("fwHorizSpacing");
		internal static readonly XMLTag ATTR_FW_REBAR_SIZE = XMLTagStrings.GetTag("fwRebarSize");
		internal static readonly XMLTag ATTR_FW_VERT_SPACING = XMLTagStrings.GetTag("fwVertSpacing");
		internal static readonly XMLTag ATTR_FRAME_FOUND_SILL = XMLTagStrings.GetTag("frameFoundSill");
		internal static readonly XMLTag ATTR_FRAME_FOUND_SILL_STATE = XMLTagStrings.GetTag("frameFoundSillState");
		internal static readonly XMLTag ATTR_FRAME_WALL_CENTER = XMLTagStrings.GetTag("frameWallCenter");
		internal static readonly XMLTag ATTR_FRAME_WALL_HEADER_MAT = XMLTagStrings.GetTag("frameWallHeaderMat");
		internal static readonly XMLTag ATTR_FRAME_WALL_MAT = XMLTagStrings.GetTag("frameWallMat");
		internal static readonly XMLTag ATTR_FRAME_WALL_SHEATHING = XMLTagStrings.GetTag("frameWallSheathing");
		internal static readonly XMLTag ATTR_FRAME_WALL_TOP_PLATES = XMLTagStrings.GetTag("frameWallTopPlates");
		internal static readonly XMLTag ATTR_FRAME_WALL_TRIM_STYLE = XMLTagStrings.GetTag("frameWallTrimStyle");
		internal static readonly XMLTag ATTR_WALL_CONSTRUCTION = XMLTagStrings.GetTag("wallConstruction");
		// The metal stud fields of IWallConstrOpts, under the sketch's own attribute names (Sketch.Sys SketchTag).
		internal static readonly XMLTag ATTR_METAL_STUD_SIZE = XMLTagStrings.GetTag("metalStudSize");
		internal static readonly XMLTag ATTR_METAL_STUD_CENTER = XMLTagStrings.GetTag("metalStudCenter");
		internal static readonly XMLTag ATTR_HEAD_TRACK = XMLTagStrings.GetTag("headTrack");
		internal static readonly XMLTag ATTR_FLOOR_TRACK = XMLTagStrings.GetTag("floorTrack");
		internal static readonly XMLTag ATTR_MASONRY_FINISH = XMLTagStrings.GetTag("masonryFinish");
		/// <summary>
		/// The three cavity tags are public while the other tags are internal; CavityLWBlock,
		/// CavityInsulation and CavityBrickFacing read and write them.
		/// </summary>
		public static readonly XMLTag ATTR_FRAME_CAV_BLOCK = XMLTagStrings.GetTag("wallCavBlock");
		public static readonly XMLTag ATTR_FRAME_CAV_FACING = XMLTagStrings.GetTag("wallCavFacing");
		public static readonly XMLTag ATTR_FRAME_CAV_INSUL = XMLTagStrings.GetTag("wallCavInsul");

		#endregion

		#region Protected - Methods

		public string FoundationWallCMUBlockSize
		{
			get
			{
				return ReadString(ATTR_FW_CMU_BLOCK_SIZE);
			}
			set
			{
				Write(ATTR_FW_CMU_BLOCK_SIZE, value);
			}
		}

		public double FoundationWallHorizontalSpacing
		{
			get
			{
				return ReadDouble(ATTR_FW_HORIZ_SPACING);
			}
			set
			{
				Write(ATTR_FW_HORIZ_SPACING, value);
			}
		}

		public string FoundationWallRebarSize
		{
			get
			{
				return ReadString(ATTR_FW_REBAR_SIZE);
			}
			set
			{
				Write(ATTR_FW_REBAR_SIZE, value);
			}
		}

		public double FoundationWallVerticleSpacing
		{
			get
			{
				return ReadDouble(ATTR_FW_VERT_SPACING);
			}
			set
			{
				Write(ATTR_FW_VERT_SPACING, value);
			}
		}

		public string FramingFoundationSill
		{
			get
			{
				return ReadString(ATTR_FRAME_FOUND_SILL);
			}
			set
			{
				Write(ATTR_FRAME_FOUND_SILL, value);
			}
		}

		/// <summary>
		/// Enum properties write (int)value and cast the stored int back on read; the cast accepts
		/// any int, so a number with no named member comes back as is.
		/// </summary>
		public FoundationSillID FramingFoundationSillState
		{
			get
			{
				return (FoundationSillID)ReadInt(ATTR_FRAME_FOUND_SILL_STATE);
			}
			set
			{
				Write(ATTR_FRAME_FOUND_SILL_STATE, (int)value);
			}
		}

		public FramingCenterID FramingWallCenter
		{
			get
			{
				return (FramingCenterID)ReadInt(ATTR_FRAME_WALL_CENTER);
			}
			set
			{
				Write(ATTR_FRAME_WALL_CENTER, (int)value);
			}
		}

		/// <summary>
		/// MetalStudMaterial is stored under the metalStudSize attribute; it and the other metal
		/// stud and masonry strings are not touched by DoConversion.
		/// </summary>
		public string MetalStudMaterial
		{
			get { return ReadString(ATTR_METAL_STUD_SIZE); }
			set { Write(ATTR_METAL_STUD_SIZE, value); }
		}

		public FramingCenterID MetalStudCenter
		{
			get { return (FramingCenterID)ReadInt(ATTR_METAL_STUD_CENTER); }
			set { Write(ATTR_METAL_STUD_CENTER, (int)value); }
		}

		public string HeadTrack
		{
			get { return ReadString(ATTR_HEAD_TRACK); }
			set { Write(ATTR_HEAD_TRACK, value); }
		}

		public string FloorTrack
		{
			get { return ReadString(ATTR_FLOOR_TRACK); }
			set { Write(ATTR_FLOOR_TRACK, value); }
		}

		public string MasonryFinish
		{
			get { return ReadString(ATTR_MASONRY_FINISH); }
			set { Write(ATTR_MASONRY_FINISH, value); }
		}

		public string FramingWallHeaderMaterial
		{
			get
			{
				return ReadString(ATTR_FRAME_WALL_HEADER_MAT);
			}
			set
			{
				Write(ATTR_FRAME_WALL_HEADER_MAT, value);
			}
		}

		public string FramingWallMaterial
		{
			get
			{
				return ReadString(ATTR_FRAME_WALL_MAT);
			}
			set
			{
				Write(ATTR_FRAME_WALL_MAT, value);
			}
		}

		public string FramingWallSheathing
		{
			get
			{
				return ReadString(ATTR_FRAME_WALL_SHEATHING);
			}
			set
			{
				Write(ATTR_FRAME_WALL_SHEATHING, value);
			}
		}

		public TopPlateID FramingWallTopPlates
		{
			get
			{
				return (TopPlateID)ReadInt(ATTR_FRAME_WALL_TOP_PLATES);
			}
			set
			{
				Write(ATTR_FRAME_WALL_TOP_PLATES, (int)value);
			}
		}

		public FrameWallTrimmerStyleID FramingWallTrimmerStyle
		{
			get
			{
				return (FrameWallTrimmerStyleID)ReadInt(ATTR_FRAME_WALL_TRIM_STYLE);
			}
			set
			{
				Write(ATTR_FRAME_WALL_TRIM_STYLE, (int)value);
			}
		}

		public WallConstructionID WallConst
		{
			get
			{
				return (WallConstructionID)ReadInt(ATTR_WALL_CONSTRUCTION);
			}
			set
			{
				Write(ATTR_WALL_CONSTRUCTION, (int)value);
			}
		}

		/// <summary>
		/// CavityLWBlock uses the wallCavBlock attribute; all three cavity strings are converted
		/// through SquareFootMaterial in the version 3 step.
		/// </summary>
		public string CavityLWBlock
		{
			get
			{
				return ReadString(ATTR_FRAME_CAV_BLOCK);
			}
			set
			{
				Write(ATTR_FRAME_CAV_BLOCK, value);
			}
		}

		public string CavityInsulation
		{
			get
			{
				return ReadString(ATTR_FRAME_CAV_INSUL);
			}
			set
			{
				Write(ATTR_FRAME_CAV_INSUL, value);
			}
		}

		public string CavityBrickFacing
		{
			get
			{
				return ReadString(ATTR_FRAME_CAV_FACING);
			}
			set
			{
				Write(ATTR_FRAME_CAV_FACING, value);
			}
		}

		/// <summary>
		/// The steps run in order and add up: dataVersion 1 runs the version 2 block, is set to 2,
		/// then runs the version 3 block; dataVersion 2 runs only the version 3 block; 3 or more
		/// changes nothing. Within each block a field is rewritten only when
		/// MacroDoc.GetOldAttributeInt returns true for its current string.
		/// </summary>
		public void DoConversion(int dataVersion)
		{
			if (dataVersion < 2)
			{
				int oldVal;

				// Builds the code by text substitution, so an old value of 4 becomes CNCRB4.
				if (MacroDoc.GetOldAttributeInt(this.FoundationWallRebarSize, out oldVal))
				{
					this.FoundationWallRebarSize = "CNCRB{0}".Replace("{0}", oldVal.ToString());
				}

				// If SheathingMaterial.GetCode gives null for the id, the field is set to an empty
				// string instead of null.
				if (MacroDoc.GetOldAttributeInt(this.FramingWallSheathing, out oldVal))
				{
					this.FramingWallSheathing = SheathingMaterial.GetCode((SheathingMaterialID) oldVal) ?? String.Empty;
				}

				if (MacroDoc.GetOldAttributeInt(this.FramingFoundationSill, out oldVal))
				{
					// Sill codes come from MacroDoc.GetNewFramingCode, which takes the raw int
					// rather than an enum.
					this.FramingFoundationSill = Ixrerio.Data.ProjDoc.MacroDoc.GetNewFramingCode(oldVal);
				}

				// Records the first step as done before the version 3 check; any value below 2 is
				// also below 3, so the second block runs in either case.
				dataVersion = 2;
			}

			if (dataVersion < 3)
			{
				int oldVal;
				// Stud and CMU sizes go through DataDrivenMethods with the number cast to its
				// enum, while the header size passes the raw int.
				if (MacroDoc.GetOldAttributeInt(this.FramingWallMaterial, out oldVal))
				{
					this.FramingWallMaterial = DataDrivenMethods.GetWallStudSize((FrameWallStudSizeID) oldVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.FramingWallHeaderMaterial, out oldVal))
				{
					this.FramingWallHeaderMaterial = DataDrivenMethods.GetHeaderSize(oldVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.FoundationWallCMUBlockSize, out oldVal))
				{
					this.FoundationWallCMUBlockSize = DataDrivenMethods.GetCMUBlockSize((BlockSizeID) oldVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.CavityLWBlock, out oldVal))
				{
					// The three cavity fields share one lookup, SquareFootMaterial.GetCode with
					// the number cast to SquareFootMaterialID; unlike the sheathing step, whatever
					// it returns, null included, is written as is.
					this.CavityLWBlock = SquareFootMaterial.GetCode((SquareFootMaterialID) oldVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.CavityInsulation, out oldVal))
				{
					this.CavityInsulation = SquareFootMaterial.GetCode((SquareFootMaterialID) oldVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.CavityBrickFacing, out oldVal))
				{
					this.CavityBrickFacing = SquareFootMaterial.GetCode((SquareFootMaterialID) oldVal);
				}
			}
		}

		#endregion

	} // class MacroWallConstructionDoc
} // namespace Ixrerio.Data.ProjDoc
