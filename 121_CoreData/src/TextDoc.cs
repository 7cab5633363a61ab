using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Used for generic text data.
    /// </summary>
    [Serializable]
    public class TextDoc : LastModifiedDoc, ISerializable
    {
        /// <summary>
        /// Both tags are resolved once per type and shared by every TextDoc.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TEXT_DATA");
        private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("TEXT");
        public TextDoc()
            : base(TAG_ID)
        {
        }


        #region SerializableObject Constructors
        /// <summary>
        /// Restores an instance from serialized data.
        /// </summary>
        protected TextDoc(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Adds nothing beyond the base data, because Text lives in the base document's attributes.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion

        /// <summary>
        /// Copies this instance.
        /// </summary>
        public TextDoc(TextDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates a new instance with the supplied parent.
        /// </summary>
        public TextDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Gets or sets the textual data.
        /// </summary>
        public string Text
        {
            // The text is stored as the TEXT attribute of the element rather than as a field, so
            // copying and serializing follow the base document.
            get { return ReadString(ATTR_TEXT); }
            set { Write(ATTR_TEXT, value); }
        }

        /// <summary>
        /// Copies the supplied object into this instance.
        /// </summary>
        public void Assign(TextDoc peer)
        {
            // The cast selects the base Assign overload that takes an XactDoc, so this method does
            // not call itself.
            base.Assign((XactDoc)peer);
        }
    }
}
