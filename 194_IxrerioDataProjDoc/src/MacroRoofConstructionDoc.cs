/*
 * Stores a roof construction's options as attributes of a ROOF_CONSTRUCTION XML element, exposed
 * through IRoofConstrOpts properties that each read or write one attribute through XactDoc. Enum
 * options and counts are kept as integers, and framing and sheathing choices as text. DoConversion
 * upgrades values from older data versions in place. Sheathing numbers from before version 2
 * become sheathing codes, and framing material numbers from before version 3 become the persisted
 * names of data-driven items.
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
    public class MacroRoofConstructionDoc : XactDoc, IRoofConstrOpts
    {
        #region attribute names

        /// <summary>
        /// Attribute tags are resolved once when the class is first used, and their strings are the
        /// names found in saved XML.
        /// </summary>
        internal static readonly XMLTag ATTR_COLLAR_TIE_POS = XMLTagStrings.GetTag("collarTiePos");
        internal static readonly XMLTag ATTR_COLLAR_TIES = XMLTagStrings.GetTag("collarTies");
        internal static readonly XMLTag ATTR_COMMON_RAFTERS = XMLTagStrings.GetTag("commonRafters");
        internal static readonly XMLTag ATTR_HIP_COUNT = XMLTagStrings.GetTag("hipCount");
        internal static readonly XMLTag ATTR_HIP_RAFTERS = XMLTagStrings.GetTag("hipRafters");
        internal static readonly XMLTag ATTR_RIDGE_BEAM = XMLTagStrings.GetTag("ridgeBeam");
        internal static readonly XMLTag ATTR_RIDGE_COUNT = XMLTagStrings.GetTag("ridgeCount");
        internal static readonly XMLTag ATTR_ROOF_CENTERS = XMLTagStrings.GetTag("roofCenters");
        internal static readonly XMLTag ATTR_ROOF_CENTERS_STICK = XMLTagStrings.GetTag("roofCentersStick");
        internal static readonly XMLTag ATTR_ROOF_CONST = XMLTagStrings.GetTag("roofConst");
        internal static readonly XMLTag ATTR_ROOF_SHEATHING = XMLTagStrings.GetTag("roofSheathing");
        internal static readonly XMLTag ATTR_ROUGH_FASCIA = XMLTagStrings.GetTag("roughFascia");

        #endregion

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOF_CONSTRUCTION");

        /// <summary>
        /// Three ways to create the element: detached, from a peer document, or under a parent
        /// document.
        /// </summary>
        public MacroRoofConstructionDoc() : base(TAG_NAME) { }
        public MacroRoofConstructionDoc(MacroRoofConstructionDoc peer) : base(peer) { }
        public MacroRoofConstructionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        //--------------------------------------------------------------------

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        //--------------------------------------------------------------------

        #region IRoofConstOpts interface methods
        public CollarTiePosition CollarTiePos
        {
            // The value is stored as the enum's integer, so renumbering CollarTiePosition would
            // change how saved values read back.
            get { return (CollarTiePosition)(int)ReadInt(ATTR_COLLAR_TIE_POS); }
            set { Write(ATTR_COLLAR_TIE_POS, (int)value); }
        }
        public String CollarTies
        {
            get { return (ReadString(ATTR_COLLAR_TIES)); }
            set { Write(ATTR_COLLAR_TIES, value); }
        }
        public String CommonRafters
        {
            get { return (ReadString(ATTR_COMMON_RAFTERS)); }
            set { Write(ATTR_COMMON_RAFTERS, value); }
        }
        public Int32 HipCount
        {
            // HipCount and RidgeCount are plain integers, stored without any cast.
            get { return (ReadInt(ATTR_HIP_COUNT)); }
            set { Write(ATTR_HIP_COUNT, value); }
        }
        public String HipRafters
        {
            get { return (ReadString(ATTR_HIP_RAFTERS)); }
            set { Write(ATTR_HIP_RAFTERS, value); }
        }
        public String RidgeBeam
        {
            get { return (ReadString(ATTR_RIDGE_BEAM)); }
            set { Write(ATTR_RIDGE_BEAM, value); }
        }
        public Int32 RidgeCount
        {
            get { return (ReadInt(ATTR_RIDGE_COUNT)); }
            set { Write(ATTR_RIDGE_COUNT, value); }
        }
        public FramingCenterID RoofCenters
        {
            // Both centre spacings are stored as FramingCenterID integers under separate
            // attributes, so one can change without affecting the other.
            get { return (FramingCenterID)(int)ReadInt(ATTR_ROOF_CENTERS); }
            set { Write(ATTR_ROOF_CENTERS, (int)value); }
        }
        public FramingCenterID RoofCentersStick
        {
            get { return (FramingCenterID)(int)ReadInt(ATTR_ROOF_CENTERS_STICK); }
            set { Write(ATTR_ROOF_CENTERS_STICK, (int)value); }
        }
        public RoofConstruction RoofConst
        {
            get { return (RoofConstruction)(int)ReadInt(ATTR_ROOF_CONST); }
            set { Write(ATTR_ROOF_CONST, (int)value); }
        }
        public String RoofSheathing
        {
            get { return (ReadString(ATTR_ROOF_SHEATHING)); }
            set { Write(ATTR_ROOF_SHEATHING, value); }
        }
        public String RoughFascia
        {
            get { return (ReadString(ATTR_ROUGH_FASCIA)); }
            set { Write(ATTR_ROUGH_FASCIA, value); }
        }

        #endregion

        //--------------------------------------------------------------------

        public void DoConversion(int dataVersion)
        {
            // The steps run cumulatively: version 1 input passes through both blocks, version 2
            // input only through the second, and version 3 or later through neither.
            if (dataVersion < 2)
            {
                int sheathing;
                if (MacroDoc.GetOldAttributeInt(RoofSheathing, out sheathing))
                    RoofSheathing = SheathingMaterial.GetCode((SheathingMaterialID)sheathing) ?? "";

                // Only the local copy is raised, which lets the version 3 step run next in this
                // same call.
                dataVersion = 2;
            }

            if (dataVersion < 3)
            {
                // Every item lookup below passes this null translator along with a null price
                // list.
                ISketchTranslator coreState = null;
                int oldValue;

                // Each framing field follows the same pattern. If the stored text yields an old
                // integer, that integer is cast to FRAME_MATERIAL_ID and looked up, and the field
                // is replaced by the item's PersistName, or by empty text when no item is found.
                // When GetOldAttributeInt returns false, the field is left unchanged.
                if (MacroDoc.GetOldAttributeInt(CommonRafters, out oldValue))
                {
                    SKDDItem item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)oldValue, (IPriceList)null, false, false, coreState);
                    // Casting to object makes the null test a reference comparison, which bypasses
                    // any == operator that SKDDItem may define.
                    CommonRafters = (object)item != null ? item.PersistName : "";
                }
                // oldValue is reused for every field; being an out argument, it is assigned by
                // each GetOldAttributeInt call before it is read.
                if (MacroDoc.GetOldAttributeInt(RidgeBeam, out oldValue))
                {
                    SKDDItem item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)oldValue, (IPriceList)null, false, false, coreState);
                    RidgeBeam = (object)item != null ? item.PersistName : "";
                }
                if (MacroDoc.GetOldAttributeInt(HipRafters, out oldValue))
                {
                    SKDDItem item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)oldValue, (IPriceList)null, false, false, coreState);
                    HipRafters = (object)item != null ? item.PersistName : "";
                }
                if (MacroDoc.GetOldAttributeInt(CollarTies, out oldValue))
                {
                    SKDDItem item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)oldValue, (IPriceList)null, false, false, coreState);
                    CollarTies = (object)item != null ? item.PersistName : "";
                }
                if (MacroDoc.GetOldAttributeInt(RoughFascia, out oldValue))
                {
                    SKDDItem item = DataDrivenMethods.GetStaticItem((FRAME_MATERIAL_ID)oldValue, (IPriceList)null, false, false, coreState);
                    RoughFascia = (object)item != null ? item.PersistName : "";
                }
            }
        }
    }
}
