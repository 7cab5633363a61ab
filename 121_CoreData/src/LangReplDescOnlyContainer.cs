using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// This is the basic Language replacement container for building hash tables with only the
	/// description and orig description for the lang repl
	/// This should be derived from to create each individual container
	/// </summary>
	public abstract class LangReplDescOnlyContainer<CurrentType, T> : LangReplContainer<CurrentType, T>
		where CurrentType : LangReplDescOnlyContainer<CurrentType, T> where T : LangReplDescOnlyDoc, new()
	{
		/// <summary>
		/// This is to make the peer constructor work.  This doesn't do anything.
		/// Its just for the constructor as the child class needs to implement their own
		/// peer constructor
		/// </summary>
		protected LangReplDescOnlyContainer([NotNull] CurrentType peer) : 
			base(peer) { }

		/// <summary>
		/// The tag passed in becomes this container's element tag through LangReplContainer.
		/// </summary>
		protected LangReplDescOnlyContainer([NotNull] XactDoc parent, XMLTag tag) : 
			base(parent, tag) { }

		//-----------------------------------------------------------------------

		/// <summary>
		/// Build a description translation pair
		/// </summary>
		public void BuildHashTables(out TranslationStringPair stringPair, bool ignoreCase)
		{
			// A fresh table is created on every call, so rebuilding never mixes in stale pairs.
			stringPair = new TranslationStringPair(ignoreCase);

			// loop through all the items
			T item;
			// When there are no items, the result is an empty table.
			if (GetFirst(out item))
			{
				do
				{
					// Descriptions are mapped from the original to the localized text. Codes play
					// no part in this container.
					stringPair.Add(item.OrigDesc, item.Desc);
				}
				while (GetNext(ref item));
			}
		}

		//-----------------------------------------------------------------------
	}
}
