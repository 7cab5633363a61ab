/*
 * Stores a block of text as the TEXT attribute of a TEXT_DATA element and supports binary
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	[Serializable]
	public class TextDoc : LastModifiedDoc, ISerializable
	{
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TEXT_DATA");
		private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("TEXT");

		public TextDoc() : base(TAG_ID) { }

		/// <summary>
		/// Restores an instance from serialized data.
		/// </summary>
		protected TextDoc(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Serialization and restoration both go straight to the base class, since this class keeps
		/// no fields of its own.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => base.GetObjectData(info, context);

		protected override XMLTag EleTag => TAG_ID;

		public string Text
		{
			get => ReadString(ATTR_TEXT);
			set => Write(ATTR_TEXT, value);
		}
	}
}
