/*
 * Picks a Lucene analyzer for a language code, matched case-insensitively. French, German and
 * Dutch analyzers are built for Lucene 2.9 behaviour; other codes get XStandardAnalyzer.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.De;
using Lucene.Net.Analysis.Fr;
using Lucene.Net.Analysis.Nl;
using Core.Sys;
using Lucene.Net.Util;
using System;


namespace Core.Data.XCMil
{
    public class LanguageAnalyzerSelector
    {
        // Factory uses lower case culture
        public const string FRENCH_LANG_CODE_LCASE = "fr";
        public const string GERMAN_LANG_CODE_LCASE = "de";
        public const string DUTCH_LANG_CODE_LCASE = "nl";

        /// <summary>
        /// A region suffix is not stripped, so "fr-BE" falls through to the fallback.
        /// </summary>
        public static Analyzer GetAnalyzer(string langCode, bool defaultToFendanexStandard = true)
        {
            if (!string.IsNullOrEmpty(langCode))
                switch (langCode.ToLower())
                {
                    case FRENCH_LANG_CODE_LCASE:
                        return new FrenchAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
                    case GERMAN_LANG_CODE_LCASE:
                        return new GermanAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
                    case DUTCH_LANG_CODE_LCASE:
                        return new DutchAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
                }
            // With fallback off, an unrecognised code throws here, as well as a null or empty one.
            if (!defaultToFendanexStandard)
                throw new ArgumentNullException("langCode cannot be null if defaultToStandard is false");

            return new XStandardAnalyzer();
        }
    }
}
