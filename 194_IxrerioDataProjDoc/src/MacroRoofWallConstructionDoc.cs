/*
 * Stores roof wall construction options as attributes of a ROOFWALL_CONSTRUCTION XML element,
 * exposed through IRoofWallConstrOpts properties that each read or write one attribute through
 * XactDoc. Enum choices are stored as integers and materials as text. DoConversion upgrades older
 * saved values in place. A sheathing number from before version 2 becomes a sheathing code, and a
 * stud size number from before version 3 becomes the value returned by GetWallStudSize.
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
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MacroRoofWallConstructionDoc : XactDoc, IRoofWallConstrOpts
    {
        #region XML tag strings

        /// <summary>
        /// These strings are the attribute names in saved XML, so changing one hides values already
        /// saved under the old name.
        /// </summary>
        internal static readonly XMLTag ATTR_ROOF_FRAME_USE_PLATES = XMLTagStrings.GetTag("roofFrameUsePlates");
        internal static readonly XMLTag ATTR_ROOF_FRAME_WALL_CENTER = XMLTagStrings.GetTag("roofFrameWallCenter");
        internal static readonly XMLTag ATTR_ROOF_FRAME_WALL_SHEATHING = XMLTagStrings.GetTag("roofFrameWallSheathing");
        internal static readonly XMLTag ATTR_ROOF_FRAME_WALL_TRIM_STYLE = XMLTagStrings.GetTag("roofFrameWallTrimStyle");
        internal static readonly XMLTag ATTR_ROOF_FRAME_WALL_CONST = XMLTagStrings.GetTag("roofFrameWallConst");
        internal static readonly XMLTag ATTR_ROOF_FRAME_WALL_MAT = XMLTagStrings.GetTag("roofFrameWallMat");
        // The metal stud fields of IRoofWallConstrOpts, named as the wall's with the roof prefix.
        internal static readonly XMLTag ATTR_ROOF_METAL_STUD_SIZE = XMLTagStrings.GetTag("roofMetalStudSize");
        internal static readonly XMLTag ATTR_ROOF_METAL_STUD_CENTER = XMLTagStrings.GetTag("roofMetalStudCenter");
        internal static readonly XMLTag ATTR_ROOF_HEAD_TRACK = XMLTagStrings.GetTag("roofHeadTrack");
        internal static readonly XMLTag ATTR_ROOF_FLOOR_TRACK = XMLTagStrings.GetTag("roofFloorTrack");

        #endregion

        /// <summary>
        /// Element name shared by EleTag and by the constructors that take a tag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOFWALL_CONSTRUCTION");

        public MacroRoofWallConstructionDoc() : base(TAG_NAME) { }
        public MacroRoofWallConstructionDoc(MacroRoofWallConstructionDoc peer) : base(peer) { }
        public MacroRoofWallConstructionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        //--------------------------------------------------------------------

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        //--------------------------------------------------------------------

        #region IRoofWallConstrOpts interface methods

        public Boolean RoofFramingUsePlates
        {
            get { return (ReadBool(ATTR_ROOF_FRAME_USE_PLATES)); }
            set { Write(ATTR_ROOF_FRAME_USE_PLATES, value); }
        }
        /// <summary>
        /// The metal stud material is kept as text under the roofMetalStudSize attribute.
        /// </summary>
        public string RoofMetalStudMaterial
        {
            get { return ReadString(ATTR_ROOF_METAL_STUD_SIZE); }
            set { Write(ATTR_ROOF_METAL_STUD_SIZE, value); }
        }

        public FramingCenterID RoofMetalStudCenter
        {
            // Stored as the enum's integer value, which is written by the setter.
            get { return (FramingCenterID)ReadInt(ATTR_ROOF_METAL_STUD_CENTER); }
            set { Write(ATTR_ROOF_METAL_STUD_CENTER, (int)value); }
        }

        public string RoofHeadTrack
        {
            get { return ReadString(ATTR_ROOF_HEAD_TRACK); }
            set { Write(ATTR_ROOF_HEAD_TRACK, value); }
        }

        public string RoofFloorTrack
        {
            get { return ReadString(ATTR_ROOF_FLOOR_TRACK); }
            set { Write(ATTR_ROOF_FLOOR_TRACK, value); }
        }

        public FramingCenterID RoofFramingWallCenter
        {
            get { return (FramingCenterID)(int)ReadInt(ATTR_ROOF_FRAME_WALL_CENTER); }
            set { Write(ATTR_ROOF_FRAME_WALL_CENTER, (int)value); }
        }
        public String RoofFramingWallSheathing
        {
            get { return (ReadString(ATTR_ROOF_FRAME_WALL_SHEATHING)); }
            set { Write(ATTR_ROOF_FRAME_WALL_SHEATHING, value); }
        }
        public FrameWallTrimmerStyleID RoofFramingWallTrimmerStyle
        {
            // The trimmer style and the wall construction are both stored as enum integers, so
            // reordering either enum would change how saved documents read back.
            get { return (FrameWallTrimmerStyleID)(int)ReadInt(ATTR_ROOF_FRAME_WALL_TRIM_STYLE); }
            set { Write(ATTR_ROOF_FRAME_WALL_TRIM_STYLE, (int)value); }
        }
        public WallConstructionID RoofWallConst
        {
            get { return (WallConstructionID)ReadInt(ATTR_ROOF_FRAME_WALL_CONST); }
            set { Write(ATTR_ROOF_FRAME_WALL_CONST, (int)value); }
        }
        public String RoofWallFrameMat
        {
            get { return (ReadString(ATTR_ROOF_FRAME_WALL_MAT)); }
            set { Write(ATTR_ROOF_FRAME_WALL_MAT, value); }
        }

        #endregion

        //--------------------------------------------------------------------

        public void DoConversion(int dataVersion)
        {
            // The steps are cumulative: version 1 runs both conversions, version 2 only the stud
            // size one, and version 3 or later neither.
            if (dataVersion < 2)
            {
                int sheathing;
                if (MacroDoc.GetOldAttributeInt(RoofFramingWallSheathing, out sheathing))
                    RoofFramingWallSheathing = SheathingMaterial.GetCode((SheathingMaterialID)sheathing) ?? "";

                // Raising the local copy lets the stud size step below run in this same call.
                dataVersion = 2;
            }

            int studSize;
            // The && short-circuits, so GetOldAttributeInt is called only for data older than
            // version 3. When it yields an integer, that integer is cast to FrameWallStudSizeID
            // and the attribute is replaced by whatever GetWallStudSize returns.
            if (dataVersion < 3 && MacroDoc.GetOldAttributeInt(RoofWallFrameMat, out studSize))
                RoofWallFrameMat = DataDrivenMethods.GetWallStudSize((FrameWallStudSizeID)studSize);
        }
    }
}
