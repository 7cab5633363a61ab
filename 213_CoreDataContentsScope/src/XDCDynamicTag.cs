using Core.Sys;

namespace Core.Data.ContentsScope
{
	/// <summary>
	/// The type of object for an XDCDynamicTag is only known at run-time. It may or may not be of the right type.
	/// Contrast with XDCTypedTag, whose object type is fixed at compile time.
	/// </summary>
	public class XDCDynamicTag<T> : XactDocContainer<T> where T : XactDocContained, new()
	{
		private readonly XMLTag TAG_NAME; //set by constructor; the tag for the XDC on this instance

		public XDCDynamicTag(XMLTag tag): base(tag) { TAG_NAME = tag; }
		/// <summary>
		/// A null peer leaves the tag unset (default).
		/// </summary>
		public XDCDynamicTag([NotNull] XDCDynamicTag<T> peer): base(peer) { TAG_NAME = peer != null ? peer.TAG_NAME : default(XMLTag); }
		public XDCDynamicTag([NotNull] XactDoc parent, XMLTag tag): base(parent, tag) { TAG_NAME = tag; }
		/// <summary>
		/// Each instance reports its constructor-supplied tag.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		/// <summary>
		/// Only base contents are copied; the readonly tag stays as constructed, so this instance
		/// keeps its own element name.
		/// </summary>
		public void Assign([NotNull] XDCDynamicTag<T> peer) { base.Assign(peer); }
	}
}
