/*
 * Wraps the OCCUPANCY element under a parent document. Its floors attribute is turned into a
 * NumberOfFloorsEnum through a lookup list that each instance builds lazily. Tags for the
 * basement, first, second and split-level attributes are resolved statically alongside it.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
	public class OccupancyDoc : XactDoc
	{
        public OccupancyDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
        /// <summary>
        /// Built on first access and then reused by this instance. default(NumberOfFloorsEnum) is
        /// passed first, followed by three entries that pair each value with a fixed string and a
        /// second string. For One and Two the second string is the digit itself, and for
        /// ThreeOrMore it is the RS resource string.
        /// </summary>
        public EnumDbUIList<NumberOfFloorsEnum> NumberOfFloorsList
        {
            get
            {
                if (_numberOfFloorsList == null)
                {
                    _numberOfFloorsList = new EnumDbUIList<NumberOfFloorsEnum>
                        (
                            default(NumberOfFloorsEnum),

                            new EnumDbUI<NumberOfFloorsEnum>(NumberOfFloorsEnum.One, "1", "1"),
                            new EnumDbUI<NumberOfFloorsEnum>(NumberOfFloorsEnum.Two, "2", "2"),
                            new EnumDbUI<NumberOfFloorsEnum>(NumberOfFloorsEnum.ThreeOrMore, "3 or more", RS.CLMDOC_3_MORE)
                        );
                }
                return _numberOfFloorsList;
            }
        }

        /// <summary>
        /// Reads the floors attribute as a string and asks NumberOfFloorsList for the matching enum
        /// value, so the list is created here if nothing has read it yet.
        /// </summary>
        public NumberOfFloorsEnum Floors
        {
            get
            {
                return NumberOfFloorsList.GetEnumValue(ReadString(ATTR_FLOORS));
            }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Null until NumberOfFloorsList is first read, and after that it holds this instance's
        /// list.
        /// </summary>
        private EnumDbUIList<NumberOfFloorsEnum> _numberOfFloorsList;

        private static XMLTag TAG_NAME;
        private static XMLTag ATTR_BSMT;
        private static XMLTag ATTR_FIRST;
        private static XMLTag ATTR_FLOORS;
        private static XMLTag ATTR_SECOND;
        private static XMLTag ATTR_SPLIT;

        static OccupancyDoc()
        {
            TAG_NAME = XMLTagStrings.GetTag("OCCUPANCY");
            ATTR_BSMT = XMLTagStrings.GetTag("basement");
            ATTR_FIRST = XMLTagStrings.GetTag("first");
            ATTR_FLOORS = XMLTagStrings.GetTag("floors");
            ATTR_SECOND = XMLTagStrings.GetTag("second");
            ATTR_SPLIT = XMLTagStrings.GetTag("splitLevel");
        }
	}
}
