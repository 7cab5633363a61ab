/*
 * Maps a profile name to its translations for two known names; the English entry reuses the
 * matching constant.
 */
using Ixrerio.Search.Models.Helpers;

namespace Ixrerio.Search.Models.Profiles
{
    public class TranslatableProfileNames
    {
        private const string Carrier = "Carrier";
        private const string Contractor = "Contractor";

        public static TranslationSet GetTranslationSet(string profileName)
        {
            // Matching is exact and case-sensitive, so "Carrier" matches but "carrier" does not.
            // Any other name, null included, returns null rather than a set, so callers must
            // handle null.
            switch (profileName)
            {
                case Carrier: return new TranslationSet { Nl = "Verzekeraar", En = Carrier,    Fr = "Assureur",     De = "Versicherer", Pt = "Segurador", Es = "Asegurador", };
                case Contractor: return new TranslationSet { Nl = "Aannemer", En = Contractor, Fr = "Entrepreneur", De = "Bauunternehmer", Pt = "Empreiteiro", Es = "Contratista", };
                default: return null;
            }
        }
    }
}
