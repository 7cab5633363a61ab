/*
 * Stores a floor construction's options as attributes of an XML element tagged FLOOR_CONSTRUCTION,
 * exposed through IFloorConstrOpts properties whose getters and setters each read or write one
 * attribute through the XactDoc base. Enumerated options are kept as integers and cast back on
 * read, while material choices are kept as text codes. DoConversion upgrades values saved by older
 * data versions in place, running its version steps in order so that version 1 data passes through
 * both steps. Attribute tags are static fields resolved once through XMLTagStrings.GetTag.
 */
using System;
using Core.Sys;
using Core.Interface.ITables;
using Core.Data;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;


namespace Ixrerio.Data.ProjDoc

{

    /// <summary>
    /// The class adds no instance fields of its own: every option lives in the base document's
    /// attributes, so the properties below are views onto that element.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MacroFloorConstructionDoc : XactDoc, IFloorConstrOpts
    {

        /// <summary>
        /// Creates a detached element named by TAG_NAME. Static readonly fields are initialized
        /// before the first instance constructor runs, so TAG_NAME already holds its tag here even
        /// though it is declared at the end of the class.
        /// </summary>
        public MacroFloorConstructionDoc() : base(TAG_NAME) { }
        /// <summary>
        /// Builds from an existing floor construction document through the base peer constructor.
        /// </summary>
        public MacroFloorConstructionDoc(MacroFloorConstructionDoc peer) : base(peer) { }
        /// <summary>
        /// Creates the element under a parent document, with the same TAG_NAME tag.
        /// </summary>
        public MacroFloorConstructionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        //--------------------------------------------------------------------

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        //--------------------------------------------------------------------

        #region  IFloorConstrOpts interface methods

        public FloorConstructionID FloorConst
        {
            // The attribute holds the enum's integer value because the setter writes (int)value,
            // so renumbering FloorConstructionID members would change what already saved documents
            // read back as.
            get { return (FloorConstructionID)(int)ReadInt(ATTR_FLOOR_CONST); }
            set { Write(ATTR_FLOOR_CONST, (int)value); }
        }

        /// <summary>
        /// A framing material code held as text; DoConversion rewrites older integer values of this
        /// attribute into codes.
        /// </summary>
        public string FramingFloorBeams
        {
            get { return ReadString(ATTR_FRAME_FLOOR_BEAMS); }
            set { Write(ATTR_FRAME_FLOOR_BEAMS, value); }
        }
        public FramingCenterID FramingFloorCenter
        {
            get { return (FramingCenterID)(int)ReadInt(ATTR_FRAME_FLOOR_CENTER); }
            set { Write(ATTR_FRAME_FLOOR_CENTER, (int)value); }
        }
        public bool FramingFloorDoBeams
        {
            get { return ReadBool(ATTR_FRAME_FLOOR_DO_BEAMS); }
            set { Write(ATTR_FRAME_FLOOR_DO_BEAMS, value); }
        }
        public string FramingFloorJoists
        {
            get { return ReadString(ATTR_FRAME_FLOOR_JOISTS); }
            set { Write(ATTR_FRAME_FLOOR_JOISTS, value); }
        }
        /// <summary>
        /// Sheathing material code; before data version 2 this attribute held a SheathingMaterialID
        /// number instead.
        /// </summary>
        public string FramingFloorSheathing
        {
            get { return ReadString(ATTR_FRAME_FLOOR_SHEATHING); }
            set { Write(ATTR_FRAME_FLOOR_SHEATHING, value); }
        }
        public string RimBoard
        {
            get { return ReadString(ATTR_RIM_BOARD); }
            set { Write(ATTR_RIM_BOARD, value); }
        }
        public double SlabFloorHorzSpacing
        {
            get { return ReadDouble(ATTR_SLAB_FLOOR_HORIZ_SPACING); }
            set { Write(ATTR_SLAB_FLOOR_HORIZ_SPACING, value); }
        }
        public bool SlabFloorIsReinforced
        {
            get { return ReadBool(ATTR_SLAB_FLOOR_IS_REINFORCED); }
            set { Write(ATTR_SLAB_FLOOR_IS_REINFORCED, value); }
        }
        /// <summary>
        /// Rebar size as text. Data from before version 2 held only a number, which DoConversion
        /// turns into a CNCRB-prefixed code.
        /// </summary>
        public string SlabFloorRebarSize
        {
            get { return ReadString(ATTR_SLAB_FLOOR_REBAR_SIZE); }
            set { Write(ATTR_SLAB_FLOOR_REBAR_SIZE, value); }
        }
        public double SlabFloorThickness
        {
            get { return ReadDouble(ATTR_SLAB_FLOOR_THICKNESS); }
            set { Write(ATTR_SLAB_FLOOR_THICKNESS, value); }
        }
        public double SlabFloorVertSpacing
        {
            get { return ReadDouble(ATTR_SLAB_FLOOR_VERT_SPACING); }
            set { Write(ATTR_SLAB_FLOOR_VERT_SPACING, value); }
        }

        // castBeam support.

        public String CastBeamBeamBlock
        {
            // The cast beam values are material codes; before data version 3 these attributes held
            // SquareFootMaterialID numbers, which DoConversion converts.
            get { return (ReadString(ATTR_CAST_BEAM_BEAM_BLOCK)); }
            set { Write(ATTR_CAST_BEAM_BEAM_BLOCK, value); }
        }
        public String CastBeamFloorScreed
        {
            get { return (ReadString(ATTR_CAST_BEAM_FLOOR_SCREED)); }
            set { Write(ATTR_CAST_BEAM_FLOOR_SCREED, value); }
        }
        public String CastBeamInsulation
        {
            get { return (ReadString(ATTR_CAST_BEAM_INSULATION)); }
            set { Write(ATTR_CAST_BEAM_INSULATION, value); }
        }
        public String CastBeamReinforce
        {
            get { return (ReadString(ATTR_CAST_BEAM_REINFORCE)); }
            set { Write(ATTR_CAST_BEAM_REINFORCE, value); }
        }
        public String CastBeamReinforceMesh
        {
            get { return (ReadString(ATTR_CAST_BEAM_REINFORCE_MESH)); }
            set { Write(ATTR_CAST_BEAM_REINFORCE_MESH, value); }
        }
        public String CastBeamSlab
        {
            get { return (ReadString(ATTR_CAST_BEAM_SLAB)); }
            set { Write(ATTR_CAST_BEAM_SLAB, value); }
        }

        #endregion

        //--------------------------------------------------------------------

        public void DoConversion(int dataVersion)
        {
            // Version steps are cumulative, and each block assumes the earlier ones already ran.
            // With dataVersion 1 both blocks run, with 2 only the second runs, and with 3 or more
            // nothing changes.
            if (dataVersion < 2)
            {
                int rebarSize;
                // GetOldAttributeInt receives the current attribute text and returns true only
                // when it yields an old integer, so text for which it returns false is left alone.
                // For example, a stored 5 becomes CNCRB5, because Replace swaps the {0}
                // placeholder for the number's digits.
                if (MacroDoc.GetOldAttributeInt(SlabFloorRebarSize, out rebarSize))
                    SlabFloorRebarSize = "CNCRB{0}".Replace("{0}", rebarSize.ToString());

                int joists;
                // Joists, rim board and beams all map through the same MacroDoc.GetNewFramingCode
                // table.
                if (MacroDoc.GetOldAttributeInt(FramingFloorJoists, out joists))
                    FramingFloorJoists = MacroDoc.GetNewFramingCode(joists);

                int rimBoard;
                if (MacroDoc.GetOldAttributeInt(RimBoard, out rimBoard))
                    RimBoard = MacroDoc.GetNewFramingCode(rimBoard);

                int beams;
                if (MacroDoc.GetOldAttributeInt(FramingFloorBeams, out beams))
                    FramingFloorBeams = MacroDoc.GetNewFramingCode(beams);

                int sheathing;
                // The ?? "" stores empty text instead of null when the number has no sheathing
                // code.
                if (MacroDoc.GetOldAttributeInt(FramingFloorSheathing, out sheathing))
                    FramingFloorSheathing = SheathingMaterial.GetCode((SheathingMaterialID)sheathing) ?? "";

                // Raising the local version lets the next block run in this same call. Only the
                // local copy changes; the caller's argument is not updated.
                dataVersion = 2;
            }

            if (dataVersion < 3)
            {
                int beamBlock;
                // Each cast beam value maps through SquareFootMaterial.GetCode with no ??
                // fallback, so whatever GetCode returns is written back.
                if (MacroDoc.GetOldAttributeInt(CastBeamBeamBlock, out beamBlock))
                    CastBeamBeamBlock = SquareFootMaterial.GetCode((SquareFootMaterialID)beamBlock);

                int insulation;
                if (MacroDoc.GetOldAttributeInt(CastBeamInsulation, out insulation))
                    CastBeamInsulation = SquareFootMaterial.GetCode((SquareFootMaterialID)insulation);

                int slab;
                if (MacroDoc.GetOldAttributeInt(CastBeamSlab, out slab))
                    CastBeamSlab = SquareFootMaterial.GetCode((SquareFootMaterialID)slab);

                int reinforce;
                if (MacroDoc.GetOldAttributeInt(CastBeamReinforce, out reinforce))
                    CastBeamReinforce = SquareFootMaterial.GetCode((SquareFootMaterialID)reinforce);

                int reinforceMesh;
                if (MacroDoc.GetOldAttributeInt(CastBeamReinforceMesh, out reinforceMesh))
                    CastBeamReinforceMesh = SquareFootMaterial.GetCode((SquareFootMaterialID)reinforceMesh);

                int floorScreed;
                if (MacroDoc.GetOldAttributeInt(CastBeamFloorScreed, out floorScreed))
                    CastBeamFloorScreed = SquareFootMaterial.GetCode((SquareFootMaterialID)floorScreed);
            }
        }

        //--------------------------------------------------------------------

        // even though the attributes used are not unique we keep the strings here for clarity and future changes.

        #region XML tag support things

        internal static readonly XMLTag ATTR_FLOOR_CONST = XMLTagStrings.GetTag("floorConst");
        /// <summary>
        /// These strings are the attribute names in the saved XML. Renaming one stops values
        /// already saved under the old name from being found.
        /// </summary>
        internal static readonly XMLTag ATTR_FRAME_FLOOR_BEAMS = XMLTagStrings.GetTag("frameFloorBeams");
        internal static readonly XMLTag ATTR_FRAME_FLOOR_CENTER = XMLTagStrings.GetTag("frameFloorCenter");
        internal static readonly XMLTag ATTR_FRAME_FLOOR_DO_BEAMS = XMLTagStrings.GetTag("frameFloorDoBeams");
        internal static readonly XMLTag ATTR_FRAME_FLOOR_JOISTS = XMLTagStrings.GetTag("frameFloorJoists");
        internal static readonly XMLTag ATTR_FRAME_FLOOR_SHEATHING = XMLTagStrings.GetTag("frameFloorSheathing");
        internal static readonly XMLTag ATTR_RIM_BOARD = XMLTagStrings.GetTag("rimBoard");
        internal static readonly XMLTag ATTR_SLAB_FLOOR_HORIZ_SPACING = XMLTagStrings.GetTag("slabFloorHorizSpacing");
        internal static readonly XMLTag ATTR_SLAB_FLOOR_IS_REINFORCED = XMLTagStrings.GetTag("slabFloorIsReinforced");
        internal static readonly XMLTag ATTR_SLAB_FLOOR_REBAR_SIZE = XMLTagStrings.GetTag("slabFloorRebarSize");
        internal static readonly XMLTag ATTR_SLAB_FLOOR_THICKNESS = XMLTagStrings.GetTag("slabFloorThickness");
        internal static readonly XMLTag ATTR_SLAB_FLOOR_VERT_SPACING = XMLTagStrings.GetTag("slabFloorVertSpacing");

        // castBeam support.

        internal static readonly XMLTag ATTR_CAST_BEAM_BEAM_BLOCK = XMLTagStrings.GetTag("castBeamBeamBlock");
        internal static readonly XMLTag ATTR_CAST_BEAM_FLOOR_SCREED = XMLTagStrings.GetTag("castBeamFloorScreed");
        internal static readonly XMLTag ATTR_CAST_BEAM_INSULATION = XMLTagStrings.GetTag("castBeamInsulation");
        internal static readonly XMLTag ATTR_CAST_BEAM_REINFORCE = XMLTagStrings.GetTag("castBeamReinforceMesh");
        internal static readonly XMLTag ATTR_CAST_BEAM_REINFORCE_MESH = XMLTagStrings.GetTag("castBeamReinforce");
        internal static readonly XMLTag ATTR_CAST_BEAM_SLAB = XMLTagStrings.GetTag("castBeamSlab");

        /// <summary>
        /// Element name used by EleTag and by the two constructors that take a tag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FLOOR_CONSTRUCTION");

        #endregion
    }
}
