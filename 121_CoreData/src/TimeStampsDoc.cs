/*
 * Defines a timestamp element holding a date and an old device ID as attributes, and a container
 * of such elements that can be created on its own or as a child of a parent document.
 */
using Core.Sys;

namespace Core.Data
{
    public class TimeStampDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TIMESTAMPDOC");
        private static readonly XMLTag ATTR_TIME_STAMP = XMLTagStrings.GetTag("time_stamp");
        private static readonly XMLTag ATTR_OLD_DEVICE_ID = XMLTagStrings.GetTag("old_device_id");
        
        public TimeStampDoc() : base(TAG_ID)
        {
        }

        public XWDateTime TimeStamp
        {
            [NotNull]
            get
            {
                return ReadDateTime(ATTR_TIME_STAMP);
            }
            [NotNull]
            set
            {
                Write(ATTR_TIME_STAMP, value);
            }
        }
        public string OldDeviceId
        {
            get
            {
                return ReadString(ATTR_OLD_DEVICE_ID);
            }
            set
            {
                Write(ATTR_OLD_DEVICE_ID, value);
            }
        }
    }

    public class TimeStampsDoc : XactDocContainer<TimeStampDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TIMESTAMPSDOC");

        public TimeStampsDoc()
            : base(TAG_ID)
        {
        }
        /// <summary>
        /// AltaBexUserDataDoc passes itself here, so the container becomes its child.
        /// </summary>
        public TimeStampsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
    }
}
