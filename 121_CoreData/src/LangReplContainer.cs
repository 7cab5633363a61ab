using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// This is the base Container for the language replacement tool
	/// This should be derived from
	/// </summary>
	public abstract class LangReplContainer<CurrentType, T> : XactDocContainer<T>
		where CurrentType :	LangReplContainer<CurrentType, T> where T : XactDocContained, new()
	{
		/// <summary>
		/// This is to make the peer constructor work.
		/// Its just for the constructor as the child class needs to implement their own
		/// peer constructor
		/// </summary>
		protected LangReplContainer([NotNull] CurrentType peer) : base(peer) 
		{
			// The peer's element tag is copied so a copy serializes under the same XML tag as its
			// source.
			_tag = peer.EleTag;
		}

		//-----------------------------------------------------------------------

		protected LangReplContainer([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { _tag = tag; }

		//-----------------------------------------------------------------------

		/// <summary>
		/// Assign from a peer
		/// </summary>
		public void Assign([NotNull] CurrentType peer)
		{
			// This keeps the peer's type matched to CurrentType, so only containers of the same
			// kind can be assigned.
			base.Assign(peer);
		}

		//-----------------------------------------------------------------------

		private readonly XMLTag _tag;

		/// <summary>
		/// Get the XML tag for this item
		/// </summary>
		protected override XMLTag EleTag
		{
			// The tag is fixed at construction. Each derived container supplies its own, so one
			// class serves many categories.
			get { return _tag; }
		}
	}
}
