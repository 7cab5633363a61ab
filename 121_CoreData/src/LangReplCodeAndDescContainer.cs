using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// This is the basic Language replacement container for building hash tables
	/// This should be derived from to create each individual container
	/// </summary>
	public abstract class LangReplCodeAndDescContainer<CurrentType, T> : LangReplContainer<CurrentType, T>
		where CurrentType : LangReplCodeAndDescContainer<CurrentType, T> where T : LangReplCodeAndDescDoc, new()
	{
		protected LangReplCodeAndDescContainer([NotNull] XactDoc parent, XMLTag tag) :
			base(parent, tag) { }

		//-----------------------------------------------------------------------

		/// <summary>
		/// Build a code and description translation pair
		/// </summary>
		/// <param name="codeAndDescPair">Where to store the pair</param>
		/// <param name="bothDir">If true it builds in both directions</param>
		public void BuildHashTables(out TranslationCodeAndDescPair codeAndDescPair, bool bothDir)
		{
			// The output table is always new, so entries from an earlier build never carry over.
			// An empty container yields an empty table.
			codeAndDescPair = new TranslationCodeAndDescPair();

			// loop through all the items
			T item;
			// GetFirst reports false when there are no items, so the do/while body never runs on
			// an empty container.
			if (GetFirst(out item))
			{
				do
				{
					// Each item gives its original code and description and their replacements.
					// With bothDir set, the table also maps replacements back to originals.
					codeAndDescPair.Add(item.OrigCode, item.OrigDesc, item.Code,	item.Desc, bothDir);
				}
				while (GetNext(ref item));
			}
		}

		//-----------------------------------------------------------------------

		/// <summary>
		/// Build a code translation pair
		/// </summary>
		public void BuildHashTables(out TranslationStringPair stringPair, bool ignoreCase)
		{
			// Case sensitivity is fixed when the table is created, before any entry is added.
			stringPair = new TranslationStringPair(ignoreCase);

			// loop through all the items
			T item;
			if (GetFirst(out item))
			{
				do
				{
					// Only codes are mapped here. Descriptions are ignored by this overload.
					stringPair.Add(item.OrigCode, item.Code);
				}
				while (GetNext(ref item));
			}
		}

		//-----------------------------------------------------------------------

		/// <summary>
		/// Build a code and description translation pair
		/// </summary>
		/// <param name="codeAndDescPair">Where to store the pair</param>
		/// <param name="bothDir">If true it builds in both directions</param>
		public void BuildHashTablesUniqueCode(out TranslationCodeAndDescUniquePair codeAndDescPair, bool bothDir)
		{
			// This builds the unique-code variant of the code and description table, using the
			// same item walk as BuildHashTables.
			codeAndDescPair = new TranslationCodeAndDescUniquePair();

			// loop through all the items
			T item;
			if (GetFirst(out item))
			{
				do
				{
					// How repeated codes are handled is decided by
					// TranslationCodeAndDescUniquePair, not by this loop.
					codeAndDescPair.Add(
						item.OrigCode, item.OrigDesc, 
						item.Code, item.Desc,
						bothDir);
				}
				while (GetNext(ref item));
			}
		}

		//-----------------------------------------------------------------------
	}
}
