/*
 * Wraps a note template element as an XactDoc, keeping its code, RTF note and plain text as
 * attributes that are read and written through the base class helpers. An instance can start empty
 * under the NOTE_TEMPLATE tag, copy a peer, or be built from a parent document.
 */
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// XmL Wrapper for Note_Files/NT/&lt;CompanyId&gt;/code.fvf file.
	/// </summary>
	public class NoteTemplateDoc : XactDoc
	{
		#region ctor
		public NoteTemplateDoc()
			: base(TAG_NAME)
		{ }

		public NoteTemplateDoc(NoteTemplateDoc peer)
			: base(peer)
		{ }

		public NoteTemplateDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{ }
		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Typed overload, so only another note template can be handed on to the XactDoc Assign.
		/// </summary>
		public void Assign(NoteTemplateDoc peer)
		{
			base.Assign(peer);
		}

		#region Field Properties
		public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}
		
		public string NoteRtf
		{
			get { return ReadString(ATTR_NOTE); }
			set { Write(ATTR_NOTE, value); }
		}

		public string Text
		{
			get { return ReadString(ATTR_TEXT); }
			set { Write(ATTR_TEXT, value); }
		}
		#endregion

		#region Statics
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NOTE_TEMPLATE");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
		private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("text");
		#endregion
	}
}
