/*
 * Describes one attachment: a note kept as editor text in a NOTE child element, plus attributes
 * for kind, internal flag, xssPath, name, two timestamps, the person who took it and an origDesc
 * flag. The kind is stored as a single letter and mapped back to XCTransferAttachmentTypeEnum by
 * ConvertStringToAttachmentType, with a missing value read as Text. Dates are round-tripped as
 * strings through XWDateTime.Serialize and Deserialize, not through the ReadDate path that
 * InsuredInfo uses.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Busi
{
    public partial class XCTransferAttachment : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ATTACHMENT");
        private static readonly XMLTag NOTE_ID = XMLTagStrings.GetTag("NOTE");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_INTERNAL = XMLTagStrings.GetTag("isInternal");
        private static readonly XMLTag ATTR_XSS_PATH = XMLTagStrings.GetTag("xssPath");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("dateTaken");
        private static readonly XMLTag ATTR_TAKEN_BY = XMLTagStrings.GetTag("takenBy");
        private static readonly XMLTag ATTR_DATE_RECORDED = XMLTagStrings.GetTag("dateRecorded");
        private static readonly XMLTag ATTR_ORIGINAL_DESCRIPTION = XMLTagStrings.GetTag("origDesc");

        /// <summary>
        /// Single-letter codes stored in the type attribute; each one equals the first letter of
        /// the matching enum member name, which is what the Type setter writes.
        /// </summary>
        private const string VAR_TYPE_IMAGE = "I";
        private const string VAR_TYPE_SOUND = "S";
        private const string VAR_TYPE_TEXT = "T";
        private const string VAR_TYPE_VIDEO = "V";

        public XCTransferAttachment() : base(TAG_ID)
        {
        }

        public XCTransferAttachment([NotNullAttribute]XCTransferAttachment peer) : base(peer)
        {
        }

        [NotNullAttribute]
        public string Note
        {
            get
            {
                // The note lives in a NOTE child element rather than an attribute, so it goes
                // through ReadEditorText and WriteEditorText.
                return this.ReadEditorText(NOTE_ID);
            }
            set
            {
                this.WriteEditorText(NOTE_ID, value);
            }
        }

        public bool IsInternal
        {
            get
            {
                Boolean val;
                // The boolean result of ReadBool is ignored, so the property returns whatever val
                // holds after the call; OriginalDescription reads the same way.
                this.ReadBool(ATTR_INTERNAL, out val);
                return val;
            }
            set
            {
                this.Write(ATTR_INTERNAL, value);
            }
        }

        public string XssPath
        {
            get
            {
                return this.ReadString(ATTR_XSS_PATH);
            }
            set
            {
                this.Write(ATTR_XSS_PATH, value);
            }
        }

        public XCTransferAttachmentTypeEnum Type
        {
            get
            {
                return XCTransferAttachment.ConvertStringToAttachmentType(this.ReadString(ATTR_TYPE));
            }
            set
            {
                this.Write(ATTR_TYPE, value.ToString().Substring(0, 1));
            }
        }

        public string Name
        {
            get
            {
                return this.ReadString(ATTR_NAME);
            }
            set
            {
                this.Write(ATTR_NAME, value);
            }
        }

        public XWDateTime DateTaken
        {
            get
            {
                // The date is kept as a serialized string, so reads and writes go through
                // XWDateTime.Deserialize and Serialize; DateRecorded follows the same path.
                return XWDateTime.Deserialize(this.ReadString(ATTR_DATE));
            }
            set
            {
                this.Write(ATTR_DATE, XWDateTime.Serialize(value));
            }
        }

        public string TakenBy
        {
            get
            {
                return this.ReadString(ATTR_TAKEN_BY);
            }
            set
            {
                this.Write(ATTR_TAKEN_BY, value);
            }
        }

        public XWDateTime DateRecorded
        {
            get
            {
                return XWDateTime.Deserialize(this.ReadString(ATTR_DATE_RECORDED));
            }
            set
            {
                this.Write(ATTR_DATE_RECORDED, XWDateTime.Serialize(value));
            }
        }

        public Boolean OriginalDescription
        {
            get
            {
                bool val;
                this.ReadBool(ATTR_ORIGINAL_DESCRIPTION, out val);
                return val;
            }
            set
            {
                this.Write(ATTR_ORIGINAL_DESCRIPTION, value);
            }
        }

        private static XCTransferAttachmentTypeEnum ConvertStringToAttachmentType(String str)
        {
            // A missing value, an empty value and T all map to Text, so an attachment whose type
            // was never written reads as text. The string comparison is exact, so a lowercase t
            // falls through to Unknown.
            if (str == null || str == String.Empty || str == VAR_TYPE_TEXT)
            {
                return XCTransferAttachmentTypeEnum.Text;
            }
            if (str == VAR_TYPE_IMAGE)
            {
                return XCTransferAttachmentTypeEnum.Image;
            }
            if (str == VAR_TYPE_SOUND)
            {
                return XCTransferAttachmentTypeEnum.Sound;
            }
            if (str == VAR_TYPE_VIDEO)
            {
                return XCTransferAttachmentTypeEnum.Video;
            }
            // Any other stored string, such as the U written for Unknown, gives Unknown.
            return XCTransferAttachmentTypeEnum.Unknown;
        }


    }
}
