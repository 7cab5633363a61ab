/*
 * Base for containers of original and display string pairs. BuildHashTables walks the children
 * with GetFirst and GetNext and maps each Original to its Display in a new TranslationStringPair.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Translation;

namespace Core.Data
{
    //  should not be creating objects of this type
    public abstract class LangReplOrigDispContainer<CurrentType, T>
    :  LangReplContainer<CurrentType, T>
    where CurrentType : LangReplOrigDispContainer <CurrentType, T>
    where T : LangReplOrigDispDoc, new()
    {
        protected LangReplOrigDispContainer ([NotNull] XactDoc parent, XMLTag tag)
        : base (parent, tag) {}

        public void BuildHashTables (out TranslationStringPair stringPair, bool ignoreCase)
        {
            // The table is created before the walk, so an empty container still yields a new,
            // empty table.
            stringPair  = new TranslationStringPair (ignoreCase);

            T next;
            if (GetFirst (out next))
                do
                    stringPair.Add (next.Original, next.Display);
                while (GetNext (ref next));
        }
    }
}
