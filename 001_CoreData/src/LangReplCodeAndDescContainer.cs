/*
 * Base for containers whose children carry an original code and description plus a replacement
 * code and description. Each BuildHashTables variant walks the children in container order with
 * GetFirst and GetNext and copies their fields into a fresh translation table. The table is handed
 * back through the out parameter, so it reflects the children at the time of the call.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Translation;

namespace Core.Data
{
    //  should not be creating objects of this type
    public abstract class LangReplCodeAndDescContainer<CurrentType, T>
    :  LangReplContainer<CurrentType, T>
    where CurrentType : LangReplCodeAndDescContainer <CurrentType, T>
    where T : LangReplCodeAndDescDoc, new()
    {
        protected LangReplCodeAndDescContainer ([NotNull] XactDoc parent, XMLTag tag)
        : base (parent, tag) {}

        /// <summary>
        /// Passes all four fields of each child, plus bothDir, to Add. With no children the table
        /// comes back new and empty.
        /// </summary>
        public void BuildHashTables (out TranslationCodeAndDescPair codeAndDescPair, bool bothDir)
        {
            codeAndDescPair = new TranslationCodeAndDescPair();

            T next;
            if (GetFirst (out next))
                do
                    codeAndDescPair.Add (next.OrigCode, next.OrigDesc, next.Code, next.Desc, bothDir);
                while (GetNext (ref next));
        }

        /// <summary>
        /// Uses only the codes: OrigCode maps to Code, and the descriptions are not read.
        /// </summary>
        public void BuildHashTables (out TranslationStringPair stringPair, bool ignoreCase)
        {
            stringPair  = new TranslationStringPair (ignoreCase);

            T next;
            if (GetFirst (out next))
                do
                    stringPair.Add (next.OrigCode, next.Code);
                while (GetNext (ref next));
        }

        public void BuildHashTablesUniqueCode(out TranslationCodeAndDescUniquePair codeAndDescPair, bool bothDir)
        {
            codeAndDescPair = new TranslationCodeAndDescUniquePair();

            T next;
            if (GetFirst(out next))
                do
                    codeAndDescPair.Add(next.OrigCode, next.OrigDesc, next.Code, next.Desc, bothDir);
                while (GetNext(ref next));
        }
    }
}
