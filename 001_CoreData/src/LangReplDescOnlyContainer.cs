/*
 * Base for containers of description-only entries. BuildHashTables walks the children from
 * GetFirst through GetNext and maps each OrigDesc to its Desc in a new TranslationStringPair.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Translation;

namespace Core.Data
{
    //  should not be creating objects of this type
    public abstract class LangReplDescOnlyContainer<CurrentType, T>
    :  LangReplContainer<CurrentType, T>
    where CurrentType : LangReplDescOnlyContainer <CurrentType, T>
    where T : LangReplDescOnlyDoc, new()
    {
        protected LangReplDescOnlyContainer ([NotNull] XactDoc parent, XMLTag tag)
        : base (parent, tag) {}

        public void BuildHashTables (out TranslationStringPair stringPair, bool ignoreCase)
        {
            // ignoreCase is only passed to the table constructor. The table is created even when
            // there are no children, so the out value is always a new table.
            stringPair  = new TranslationStringPair (ignoreCase);

            T next;
            if (GetFirst (out next))
                do
                    stringPair.Add (next.OrigDesc, next.Desc);
                while (GetNext (ref next));
        }
    }
}
