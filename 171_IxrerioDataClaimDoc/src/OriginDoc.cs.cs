/*
 * Wraps the ORIGIN element under a parent document and serves it both as typed properties and
 * through IOriginDoc. Three coded attributes (cause, characteristics and flooding) become enum
 * values through per-instance lookup lists built on first use. Numeric attributes come back as
 * doubles, and the entered and receeded attributes come back as XWDateTime, which the IOriginDoc
 * members convert to DateTime. All tags are resolved once in the static constructor, every
 * property is read-only, and each access reads the document again.
 */
using System;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ClaimDoc;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
	public class OriginDoc : XactDoc, IOriginDoc
	{
        public OriginDoc(XactDoc parent)
			: base(parent, TAG_NAME)
        {
        }
        /// <summary>
        /// Explicit interface member: callers holding an IOriginDoc get the DateTime inside the
        /// XWDateTime that Entered reads. Callers holding an OriginDoc see the XWDateTime itself.
        /// </summary>
        DateTime IOriginDoc.Entered
        {
            get
            {
                return Entered.DateTime;
            }
        }
        /// <summary>
        /// Same conversion as for Entered, applied to the value that Receeded reads.
        /// </summary>
        DateTime IOriginDoc.Receeded
        {
            get
            {
                return Receeded.DateTime;
            }
        }
        /// <summary>
        /// Created on first read and cached in _causeList. It starts with default(CauseEnum) and
        /// then lists four causes, each with a fixed string and an RS resource string.
        /// </summary>
        public EnumDbUIList<CauseEnum> CauseList
        {
            get
            {
                if (_causeList == null)
                {
                    _causeList = new EnumDbUIList<CauseEnum>
                        (
                            default(CauseEnum),

                            new EnumDbUI<CauseEnum>(CauseEnum.Accumulation, "Accumulation of rainfall or snowmelt", RS.CLMDOC_RAINFALL),
                            new EnumDbUI<CauseEnum>(CauseEnum.Alluvial, "Alluvial fan overflow", RS.CLMDOC_ALLUVIAL),
                            new EnumDbUI<CauseEnum>(CauseEnum.Stream, "Stream, river, or lake overflow", RS.CLMDOC_STRM_RIVER),
                            new EnumDbUI<CauseEnum>(CauseEnum.TidalWater, "Tidal water overflow", RS.CLMDOC_TIDAL_WATER)
                        );
                }
                return _causeList;
            }
        }

        /// <summary>
        /// Built the same way as CauseList, holding four flow characteristics.
        /// </summary>
        public EnumDbUIList<CharacteristicEnum> CharacteristicList
        {
            get
            {
                if (_characteristicList == null)
                {
                    _characteristicList = new EnumDbUIList<CharacteristicEnum>
                        (
                            default(CharacteristicEnum),

                            new EnumDbUI<CharacteristicEnum>(CharacteristicEnum.Erosion, "Erosion", RS.CLMDOC_EROSION),
                            new EnumDbUI<CharacteristicEnum>(CharacteristicEnum.Ponding, "Low velocity flow or ponding", RS.CLMDOC_PONDING),
                            new EnumDbUI<CharacteristicEnum>(CharacteristicEnum.Velocity, "Velocity flow", RS.CLMDOC_VELOCITY),
                            new EnumDbUI<CharacteristicEnum>(CharacteristicEnum.Wave, "Wave action", RS.CLMDOC_WAVE)
                        );
                }
                return _characteristicList;
            }
        }

        /// <summary>
        /// After default(FloodingEnum), it holds only the Yes and No entries. It is built once per
        /// instance, on first read.
        /// </summary>
        public EnumDbUIList<FloodingEnum> FloodingList
        {
            get
            {
                if (_floodingList == null)
                {
                    _floodingList = new EnumDbUIList<FloodingEnum>
                        (
                            default(FloodingEnum),

                            new EnumDbUI<FloodingEnum>(FloodingEnum.Yes, "Yes, Indicate Cause of Loss.", RS.CLMDOC_YES_CAUSE),
                            new EnumDbUI<FloodingEnum>(FloodingEnum.No, "No", RS.CLMDOC_NO)
                        );
                }
                return _floodingList;
            }
        }

        /// <summary>
        /// The exterior and interior values for appt and main are returned exactly as ReadDouble
        /// gives them, with no further conversion.
        /// </summary>
        public double ApptExterior
        {
            get
            {
                return ReadDouble(ATTR_APPTEXT);
            }
        }

        public double ApptInterior
        {
            get
            {
                return ReadDouble(ATTR_APPTINT);
            }
        }

        /// <summary>
        /// Reads the cause attribute as a string and looks it up in CauseList, which builds that
        /// list if it does not exist yet.
        /// </summary>
        public CauseEnum Cause
        {
            get
            {
                return CauseList.GetEnumValue(ReadString(ATTR_CAUSE));
            }
        }

        /// <summary>
        /// Same lookup as Cause, against CharacteristicList for the characteristics attribute.
        /// </summary>
        public CharacteristicEnum Characteristics
        {
            get
            {
                return CharacteristicList.GetEnumValue(ReadString(ATTR_CHARACT));
            }
        }

        /// <summary>
        /// Returns the XWDateTime from ReadDateTime unchanged. IOriginDoc.Entered provides the
        /// DateTime view of the same value.
        /// </summary>
        public XWDateTime Entered
        {
            get
            {
                return ReadDateTime(ATTR_ENTERED);
            }
        }

        /// <summary>
        /// Same lookup as Cause, against FloodingList for the flooding attribute.
        /// </summary>
        public FloodingEnum Flooding
        {
            get
            {
                return FloodingList.GetEnumValue(ReadString(ATTR_FLOODING));
            }
        }

        public double MainExterior
        {
            get
            {
                return ReadDouble(ATTR_MAINEXT);
            }
        }

        public double MainInterior
        {
            get
            {
                return ReadDouble(ATTR_MAININT);
            }
        }

        public XWDateTime Receeded
        {
            get
            {
                return ReadDateTime(ATTR_RECEEDED);
            }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Each cache stays null until its list property is first read. From then on it holds that
        /// instance's list for the life of the object.
        /// </summary>
        private EnumDbUIList<CauseEnum> _causeList;
        private EnumDbUIList<CharacteristicEnum> _characteristicList;
        private EnumDbUIList<FloodingEnum> _floodingList;

        private static XMLTag TAG_NAME;
        private static XMLTag ATTR_APPTEXT;
        private static XMLTag ATTR_APPTINT;
        private static XMLTag ATTR_CAUSE;
        private static XMLTag ATTR_CHARACT;
        private static XMLTag ATTR_ENTERED;
        private static XMLTag ATTR_FLOODING;
        private static XMLTag ATTR_MAINEXT;
        private static XMLTag ATTR_MAININT;
        private static XMLTag ATTR_RECEEDED;
        private static XMLTag ATTR_UNNATURAL;

        /// <summary>
        /// Runs once, before the first OriginDoc is created or any static member is used, so
        /// TAG_NAME is set when the constructor passes it to the base.
        /// </summary>
        static OriginDoc()
        {
            TAG_NAME = XMLTagStrings.GetTag("ORIGIN");
            ATTR_APPTEXT = XMLTagStrings.GetTag("apptExt");
            ATTR_APPTINT = XMLTagStrings.GetTag("apptInt");
            ATTR_CAUSE = XMLTagStrings.GetTag("cause");
            ATTR_CHARACT = XMLTagStrings.GetTag("characteristics");
            ATTR_ENTERED = XMLTagStrings.GetTag("entered");
            ATTR_FLOODING = XMLTagStrings.GetTag("flooding");
            ATTR_MAINEXT = XMLTagStrings.GetTag("mainExt");
            ATTR_MAININT = XMLTagStrings.GetTag("mainInt");
            ATTR_RECEEDED = XMLTagStrings.GetTag("receeded");
            ATTR_UNNATURAL = XMLTagStrings.GetTag("unnatural");
        }
	}
}
