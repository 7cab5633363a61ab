/*
 * TRANSLATIONS container holding one reason's descriptions for each culture. GetTranslationDoc
 * picks the best entry for a requested culture and falls back to an entry for the bare language.
 * Condense rewrites the children so that each language keeps one language-level entry for its most
 * common description. It adds culture-specific entries only where the text differs, which is the
 * shape the fallback lookup relies on.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using System.Collections.Generic;
using System.Globalization;

namespace Ixrerio.Data
{
    public class ReasonTranslationsDoc : XactDocContainer<ReasonTranslationDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TRANSLATIONS");

        public ReasonTranslationsDoc()
            : base(TAG_NAME)
        {
        }

        public ReasonTranslationsDoc([Core.Sys.NoRes.NotNull] ReasonTranslationsDoc peer)
            : base(peer)
        {
        }

        public ReasonTranslationsDoc([Core.Sys.NoRes.NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign([Core.Sys.NoRes.NotNull] ReasonTranslationsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// An exact culture match, compared case-insensitively, wins and returns at once. Otherwise
        /// the last entry whose culture equals the two-letter language is returned, or null if
        /// there is none. Example: asking for "fr-CA" with entries "fr" and "fr-FR" returns "fr".
        /// An invalid or null culture name makes the CultureInfo constructor throw, and the catch
        /// turns that into null.
        /// </summary>
        public ReasonTranslationDoc GetTranslationDoc(string culture)
        {
            try
            {
                ReasonTranslationDoc docSub;
                ReasonTranslationDoc firsrTwo = null;
                if (GetFirst(out docSub))
                {
                    // Built only after a first child exists, so an empty container returns null
                    // without parsing the culture.
                    string lang = new CultureInfo(culture).TwoLetterISOLanguageName;
                    do
                    {
                        if (string.Compare(culture, docSub.Culture, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            return docSub;
                        }
                        if (string.Compare(lang, docSub.Culture, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            firsrTwo = docSub;
                        }
                    } while (GetNext(ref docSub));
                }
                return firsrTwo;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Groups entries first by two-letter language, then by description, and collects each
        /// entry's normalized culture name. Entries whose culture or description cannot be grouped
        /// throw inside the try and are dropped, because all children are then removed and rebuilt
        /// from the groups. Per language, the description shared by the most cultures becomes one
        /// entry under the bare language code. Every other description keeps one entry per culture.
        /// Example: if fr-FR and fr-BE say "A" and fr-CA says "B", the result is fr "A" and fr-CA
        /// "B".
        /// </summary>
        public void Condense()
        {
            Dictionary<string, Dictionary<string, List<string>>> cultureToDescriptionToCultures = new Dictionary<string, Dictionary<string, List<string>>>();

            foreach (ReasonTranslationDoc doc in this)
            {
                try
                {
                    var cultureInfo = new CultureInfo(doc.Culture);
                    var language = cultureInfo.TwoLetterISOLanguageName;
                    Dictionary<string, List<string>> descriptionToCultures;
                    if (!cultureToDescriptionToCultures.TryGetValue(language, out descriptionToCultures))
                    {
                        descriptionToCultures = new Dictionary<string, List<string>>();
                        cultureToDescriptionToCultures.Add(language, descriptionToCultures);
                    }
                    string description = doc.Description;
                    List<string> cultures;
                    if (!descriptionToCultures.TryGetValue(description, out cultures))
                    {
                        cultures = new List<string>();
                        descriptionToCultures.Add(description, cultures);
                    }
                    // Uses cultureInfo.Name rather than the stored text, so "FR-fr" is recorded as
                    // "fr-FR".
                    cultures.Add(cultureInfo.Name);
                }
                catch
                {
                }
            }

            // Children are removed only after the grouping is finished, since the loop above reads
            // them; if no entry could be grouped, the container ends up empty.
            RemoveAllChildren();
            foreach (var cultureDictionary in cultureToDescriptionToCultures)
            {
                var description = string.Empty;
                int num = 0;
                foreach (var item in cultureDictionary.Value)
                {
                    // Strict greater-than keeps the description enumerated earlier when counts
                    // tie.
                    if (item.Value.Count > num)
                    {
                        num = item.Value.Count;
                        description = item.Key;
                    }
                }
                foreach (var item in cultureDictionary.Value)
                {
                    if (item.Key == description)
                    {
                        Add(new ReasonTranslationDoc
                        {
                            Culture = cultureDictionary.Key,
                            Description = item.Key
                        });
                    }
                    else
                    {
                        foreach (string cult in item.Value)
                        {
                            Add(new ReasonTranslationDoc
                            {
                                Culture = cult,
                                Description = item.Key
                            });
                        }
                    }
                }
            }
        }
    }
}
