using System;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>
    /// A custom status label with a colour; equality and hashing are based on the colour bytes
    /// only, not the label.
    /// </summary>
    public class CustomStatusDoc : XactDocContained, ICustomStatusDoc
    {        
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CustomStatus");
        internal static readonly XMLTag ATTR_COLOR = XMLTagStrings.GetTag("color");
        internal static readonly XMLTag ATTR_LABEL = XMLTagStrings.GetTag("label");
        
        public CustomStatusDoc() : base(TAG_NAME)
        {

        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string StatusLabel
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadString(ATTR_LABEL); }
            set { Write(ATTR_LABEL, value); }
        }

        /// <summary>
        /// Color in byte array form to store in project
        /// </summary>
        public byte[] StatusColorBytes
        {
            // Colour is kept as a hex string in the project and converted to bytes on each read
            // and write.
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.StringBase16, Use = SchemaUsage.Required, RequiresReview = true)]
            get
            {
                return ReadByteArrayFromHex(ATTR_COLOR);
            }
            set
            {
                WriteByteArrayToHex(ATTR_COLOR,value);
            }
        }

        /// <summary>
        /// Hash is the first four colour bytes as an int, or zero when the colour is absent or
        /// shorter than four bytes; labels do not affect it.
        /// </summary>
        public override int GetHashCode()
        {
            var bytes = StatusColorBytes;
            return bytes == null || bytes.Length < 4 ? 0 : BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Two statuses with the same colour bytes are equal even when their labels differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CustomStatusDoc;

            return other != null && other.StatusColorBytes.SequenceEqual(StatusColorBytes);
        }
    }
}
