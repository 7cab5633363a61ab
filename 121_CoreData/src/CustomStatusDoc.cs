using System;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
	/// <summary>
	/// A node class within the CustomStatusDocContainer node class that
    /// contains attributes encoding a custom status, used for coloring claim
    /// files in Home View.
	/// </summary>
	public class CustomStatusDoc : XactDocContained, ICustomStatusDoc
	{
		internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("CustomStatus");
		internal static readonly XMLTag ATTR_COLOR =
            XMLTagStrings.GetTag("color");
		internal static readonly XMLTag ATTR_LABEL =
            XMLTagStrings.GetTag("label");

		/// <summary>
		/// Default constructor. Creates an empty node.
		/// </summary>
        public CustomStatusDoc() : base(TAG_NAME) { }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer">The CustomStatusDoc object to copy from.</param>
		public CustomStatusDoc([NotNull] CustomStatusDoc peer) : base(peer) { }

		/// <summary>
		/// Gets the XML tag name of this node's XML node.
		/// </summary>
		/// <returns>The XMLTag containing the name.</returns>
		protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
		}

		/// <summary>
		/// Gets or sets the status label assigned to the custom status.
		/// </summary>
		/// <value>The status label.</value>
		public string StatusLabel
		{
			// The attribute sits on the getter and describes the optional string label attribute
			// for schema use.
			[SchemaMethod(SchemaType      = SchemaType.Attribute,
                          TypeOfData      = TypeOfData.type_string,
                          Use             = SchemaUsage.optional,
                          RequiresReview  = true)]
			get { return ReadString(ATTR_LABEL); }
			set { Write(ATTR_LABEL, value); }
		}

        /// <summary>
        /// The RGBA encoding of the color assigned to the custom status.
        /// </summary>
        /// <value>The byte array encoding the color</value>
        public byte[] StatusColorBytes
        {
            [SchemaMethod(SchemaType      = SchemaType.Attribute,
                          TypeOfData      = TypeOfData.type_byteArray,
                          Use             = SchemaUsage.optional,
                          RequiresReview  = true)]
            get { return ReadByteArrayFromHex(ATTR_COLOR); }
            // The bytes are stored as hex text in the color attribute.
            set { WriteByteArrayToHex(ATTR_COLOR, value); }
        }
        
		/// <summary>
		/// Hash is the first four colour bytes as an int, or zero when the colour is absent or
		/// shorter than four bytes; labels do not affect it.
		/// </summary>
		/// <returns>The hash code (as an integer).</returns>
        public override int GetHashCode()
        {
            var bytes = StatusColorBytes;
            return bytes == null || bytes.Length < 4 ? 0 : BitConverter.ToInt32(bytes, 0);
        }

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>
		/// <c>true</c> if the specified object is equal to this instance; otherwise
        /// <c>false</c>.
		/// </returns>
        public override bool Equals(object obj)
        {
            var that = obj as CustomStatusDoc;
            if (that == null)
            {
                return false;
            }
            // Equality is decided by the colour bytes alone and the label is ignored, so two
            // statuses with one colour count as equal. This matches GetHashCode.
            return that.StatusColorBytes.SequenceEqual(StatusColorBytes);
        }
	}
}
