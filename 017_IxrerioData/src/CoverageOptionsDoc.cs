/*
 * Holds coverage option settings and turns coded coverage options into readable names. It keeps
 * lazily created child collections for coverage codes, default comment and reason code sets, and
 * four description tables. Each description lookup builds, on first use for a culture, a
 * code-to-text dictionary kept in a per-culture cache. For each code it takes the nested
 * description whose culture matches exactly, or else the entry's own desc. Replacing a description
 * table or destroying sub-elements clears that cache so the next lookup rebuilds it. Static
 * helpers pack four codes into a pipe-delimited string, split one apart again, and join parts into
 * a " - " separated name.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data
{
    public class CoverageOptionsDoc : XactDoc
    {
        public CoverageOptionsDoc() : base(TAG_NAME) { }
        public CoverageOptionsDoc (CoverageOptionsDoc peer) : base(peer) { }
        public CoverageOptionsDoc (XactDoc parent) : base(parent, TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageOptionsDoc.TAG_NAME); }
        }
        #endregion
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_OPTIONS");
        #region Members
        /// <summary>
        /// Each child wrapper starts unset and is created, attached under this node, on the first
        /// read of its property; DestroySubElements sets them all back to null.
        /// </summary>
        private CoverageCodesDoc _coverageCodesDoc;
        private DefaultSetOfCommentCodesDoc _defaultSetOfCommentCodesDoc;
        private DefaultSetOfReasonCodesDoc _defaultSetOfReasonCodesDoc;
        private CoverageCodeDescsDoc _coverageCodeDescsDoc;
        private CoverageCauseOfLossDescsDoc _coverageCauseOfLossDescsDoc;
        private CoverageCommentCodeDescsDoc _coverageCommentCodeDescsDoc;
        private CoverageReasonCodeDescsDoc _coverageReasonCodeDescsDoc;
        #endregion
        #region Mutables

        public DefaultSetOfCommentCodesDoc DefaultSetOfCommentCodesDoc
        {
            get
            {
                if (_defaultSetOfCommentCodesDoc == null) { _defaultSetOfCommentCodesDoc = new DefaultSetOfCommentCodesDoc(this); }
                return _defaultSetOfCommentCodesDoc;
            }
            // The setter passes value to Assign on the current child, creating the child first if
            // needed; the field keeps pointing at the same child object.
            set { DefaultSetOfCommentCodesDoc.Assign(value); }
        }

        public DefaultSetOfReasonCodesDoc DefaultSetOfReasonCodesDoc
        {
            get
            {
                if (_defaultSetOfReasonCodesDoc == null) { _defaultSetOfReasonCodesDoc = new DefaultSetOfReasonCodesDoc(this); }
                return _defaultSetOfReasonCodesDoc;
            }
            set { DefaultSetOfReasonCodesDoc.Assign(value); }
        }

        public CoverageCodesDoc CoverageCodesDoc
        {
            get
            {
                if (_coverageCodesDoc == null) { _coverageCodesDoc = new CoverageCodesDoc(this); }
                return _coverageCodesDoc;
            }
            set { CoverageCodesDoc.Assign(value); }
        }

        public CoverageCodeDescsDoc CoverageCodeDescsDoc
        {
            get
            {
                if (_coverageCodeDescsDoc == null)
                {
                    _coverageCodeDescsDoc = new CoverageCodeDescsDoc(this);
                }
                return _coverageCodeDescsDoc;
            }
            // After Assign, every culture's cache is dropped, not just the coverage-code maps, so
            // no lookup can return text from the replaced table.
            set { CoverageCodeDescsDoc.Assign(value); _cultures.Clear(); }
        }

        public CoverageCauseOfLossDescsDoc CoverageCauseOfLossDescsDoc
        {
            get
            {
                if (_coverageCauseOfLossDescsDoc == null)
                {
                    _coverageCauseOfLossDescsDoc = new CoverageCauseOfLossDescsDoc(this);
                }
                return _coverageCauseOfLossDescsDoc;
            }
            set { CoverageCauseOfLossDescsDoc.Assign(value); _cultures.Clear(); }
        }

        public CoverageCommentCodeDescsDoc CoverageCommentCodeDescsDoc
        {
            get
            {
                if (_coverageCommentCodeDescsDoc == null)
                {
                    _coverageCommentCodeDescsDoc = new CoverageCommentCodeDescsDoc(this);
                }
                return _coverageCommentCodeDescsDoc;
            }
            set { CoverageCommentCodeDescsDoc.Assign(value); _cultures.Clear(); }
        }

        public CoverageReasonCodeDescsDoc CoverageReasonCodeDescsDoc
        {
            get
            {
                if (_coverageReasonCodeDescsDoc == null)
                {
                    _coverageReasonCodeDescsDoc = new CoverageReasonCodeDescsDoc(this);
                }
                return _coverageReasonCodeDescsDoc;
            }
            set { CoverageReasonCodeDescsDoc.Assign(value); _cultures.Clear(); }
        }

        /// <summary>
        /// Resets all child wrappers and the culture cache, so the next property read or
        /// description lookup recreates them from the current node.
        /// </summary>
        protected override void DestroySubElements()
        {
            _coverageCodesDoc = null;
            _defaultSetOfCommentCodesDoc = null;
            _defaultSetOfReasonCodesDoc = null;
            _coverageCodeDescsDoc = null;
            _coverageCauseOfLossDescsDoc = null;
            _coverageCommentCodeDescsDoc = null;
            _coverageReasonCodeDescsDoc = null;
            _cultures.Clear();
        }

        #endregion
        /// <summary>
        /// Keyed by culture name; each CoverageOptionsCache holds one dictionary per description
        /// kind, built the first time that kind is looked up while it is null.
        /// </summary>
        private readonly Dictionary<string,CoverageOptionsCache> _cultures = new Dictionary<string, CoverageOptionsCache>(); 
        /// <summary>
        /// Keeps the first value stored for a key and ignores later duplicates; a null dictionary
        /// is skipped.
        /// </summary>
        private void AddToDictionary(Dictionary<string, string> dictionary, string key, string value)
        {
            if (dictionary != null && !dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }
        }
        /// <summary>
        /// Always uses the "en-US" table, whatever the current culture is.
        /// </summary>
        public string GetCoverageCodeDescEnglish([NotNull] string code)
        {
            return GetCoverageCodeDesc(code, "en-US");
        }
        /// <summary>
        /// Uses whatever culture name Cultures.Current returns, so each distinct culture gets its
        /// own cached map.
        /// </summary>
        public string GetCoverageCodeDesc([NotNull] string code)
        {
            return GetCoverageCodeDesc(code, Cultures.Current);
        }
        /// <summary>
        /// Gets or creates the cache for the culture, builds the coverage-code map if it is
        /// missing, then looks up the code. Example: an entry with code "X", desc "Default" and
        /// nested descriptions for "fr-FR" and "en-US". For "en-US" the map stores X -&gt; the
        /// en-US text; for "de-DE" nothing matches, so it stores X -&gt; "Default".
        /// </summary>
        private string GetCoverageCodeDesc([NotNull]string code, string culture)
        {
            CoverageOptionsCache cache;
            if (!_cultures.TryGetValue(culture,out cache))
            {
                cache = new CoverageOptionsCache();
                _cultures.Add(culture,cache);
            }

            // Built once per culture; later edits to the table are only seen after a description
            // setter or DestroySubElements clears the cache.
            if (cache.CoverageCodeDescriptions == null)
            {
                cache.CoverageCodeDescriptions = new Dictionary<string, string>();
                CoverageCodeDescDoc doc;
                // Outer loop over the code entries, inner loop over each entry's nested
                // descriptions; each loop ends when GetNext returns false.
                if (CoverageCodeDescsDoc.GetFirst(out doc))
                {
                    do
                    {
                        bool found = false;
                        LanguageDescription description;
                        if (doc.GetFirst(out description))
                        {
                            do
                            {
                                // Exact, case-sensitive comparison; the first match wins and break
                                // skips the remaining descriptions.
                                if (description.Culture == culture)
                                {
                                    AddToDictionary(cache.CoverageCodeDescriptions, doc.Code, description.Desc);
                                    found = true;
                                    break;
                                }
                            } while (doc.GetNext(ref description));
                        }
                        // No nested description matched, so the entry's own desc attribute is
                        // stored instead.
                        if (!found)
                        {
                            AddToDictionary(cache.CoverageCodeDescriptions, doc.Code, doc.Desc);
                        }
                    } while (CoverageCodeDescsDoc.GetNext(ref doc));
                }
            }
            string codeDesc;
            if (cache.CoverageCodeDescriptions != null && cache.CoverageCodeDescriptions.TryGetValue(code, out codeDesc))
            {
                return codeDesc;
            }
            // An unknown code gives an empty string, not null.
            return string.Empty;
        }

        public string GetCoverageCauseOfLossDescEnglish([NotNull] string code)
        {
            return GetCoverageCauseOfLossDesc(code, "en-US");
        }
        public string GetCoverageCauseOfLossDesc([NotNull]string code)
        {
            return GetCoverageCauseOfLossDesc(code, Cultures.Current);
        }
        /// <summary>
        /// Same build-then-look-up steps as GetCoverageCodeDesc, over the cause-of-loss table and
        /// its own dictionary in the shared per-culture cache.
        /// </summary>
        private string GetCoverageCauseOfLossDesc([NotNull]string code, string culture)
        {
            CoverageOptionsCache cache;
            if (!_cultures.TryGetValue(culture, out cache))
            {
                cache = new CoverageOptionsCache();
                _cultures.Add(culture, cache);
            }

            if (cache.CoverageCauseOfLossDescriptions == null)
            {
                cache.CoverageCauseOfLossDescriptions = new Dictionary<string, string>();
                CoverageCauseOfLossDescDoc doc;
                if (CoverageCauseOfLossDescsDoc.GetFirst(out doc))
                {
                    do
                    {
                        bool found = false;
                        LanguageDescription description;
                        if (doc.GetFirst(out description))
                        {
                            do
                            {
                                if (description.Culture == culture)
                                {
                                    AddToDictionary(cache.CoverageCauseOfLossDescriptions, doc.Code, description.Desc);
                                    found = true;
                                    break;
                                }
                            } while (doc.GetNext(ref description));
                        }
                        if (!found)
                        {
                            AddToDictionary(cache.CoverageCauseOfLossDescriptions, doc.Code, doc.Desc);
                        }
                    } while (CoverageCauseOfLossDescsDoc.GetNext(ref doc));
                }
            }            
            string codeDesc;
            if (cache.CoverageCauseOfLossDescriptions != null && cache.CoverageCauseOfLossDescriptions.TryGetValue(code, out codeDesc))
            {
                return codeDesc;
            }
            return string.Empty;
        }

        public string GetCoverageCommentCodeDescEnglish([NotNull] string code)
        {
            return GetCoverageCommentCodeDesc(code, "en-US");
        }
        public string GetCoverageCommentCodeDesc([NotNull]string code)
        {
            return GetCoverageCommentCodeDesc(code, Cultures.Current);
        }
        /// <summary>
        /// Same steps as GetCoverageCodeDesc, over the comment-code table and its own cached
        /// dictionary.
        /// </summary>
        private string GetCoverageCommentCodeDesc([NotNull]string code, string culture)
        {
            CoverageOptionsCache cache;
            if (!_cultures.TryGetValue(culture, out cache))
            {
                cache = new CoverageOptionsCache();
                _cultures.Add(culture, cache);
            }

            if (cache.CoverageCommentCodeDescriptions == null)
            {
                cache.CoverageCommentCodeDescriptions = new Dictionary<string, string>();
                CoverageCommentCodeDescDoc doc;
                if (CoverageCommentCodeDescsDoc.GetFirst(out doc))
                {
                    do
                    {
                        bool found = false;
                        LanguageDescription description;
                        if (doc.GetFirst(out description))
                        {
                            do
                            {
                                if (description.Culture == culture)
                                {
                                    AddToDictionary(cache.CoverageCommentCodeDescriptions, doc.Code, description.Desc);
                                    found = true;
                                    break;
                                }
                            } while (doc.GetNext(ref description));
                        }
                        if (!found)
                        {
                            AddToDictionary(cache.CoverageCommentCodeDescriptions, doc.Code, doc.Desc);
                        }
                    } while (CoverageCommentCodeDescsDoc.GetNext(ref doc));
                }
            }
            string codeDesc;
            if (cache.CoverageCommentCodeDescriptions != null && cache.CoverageCommentCodeDescriptions.TryGetValue(code, out codeDesc))
            {
                return codeDesc;
            }
            return string.Empty;
        }

        public string GetCoverageReasonCodeDescEnglish(string code)
        {
            return GetCoverageReasonCodeDesc(code, "en-US");
        }
        public string GetCoverageReasonCodeDesc([NotNull]string code)
        {
            return GetCoverageReasonCodeDesc(code, Cultures.Current);
        }
        /// <summary>
        /// Same steps as GetCoverageCodeDesc, over the reason-code table and its own cached
        /// dictionary.
        /// </summary>
        private string GetCoverageReasonCodeDesc([NotNull]string code, string culture)
        {
            CoverageOptionsCache cache;
            if (!_cultures.TryGetValue(culture, out cache))
            {
                cache = new CoverageOptionsCache();
                _cultures.Add(culture, cache);
            }

            if (cache.CoverageReasonCodeDescriptions == null)
            {
                cache.CoverageReasonCodeDescriptions = new Dictionary<string, string>();
                CoverageReasonCodeDescDoc doc;
                if (CoverageReasonCodeDescsDoc.GetFirst(out doc))
                {
                    do
                    {
                        bool found = false;
                        LanguageDescription description;
                        if (doc.GetFirst(out description))
                        {
                            do
                            {
                                if (description.Culture == culture)
                                {
                                    AddToDictionary(cache.CoverageReasonCodeDescriptions, doc.Code, description.Desc);
                                    found = true;
                                    break;
                                }
                            } while (doc.GetNext(ref description));
                        }
                        if (!found)
                        {
                            AddToDictionary(cache.CoverageReasonCodeDescriptions, doc.Code, doc.Desc);
                        }
                    } while (CoverageReasonCodeDescsDoc.GetNext(ref doc));
                }
            }
            string codeDesc;
            if (cache.CoverageReasonCodeDescriptions != null && cache.CoverageReasonCodeDescriptions.TryGetValue(code, out codeDesc))
            {
                return codeDesc;
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits the delimited string. When a doc is given, each of the four out values is
        /// replaced by its en-US description; with no doc each out value is the raw code. The
        /// returned name is built from the coverage and cause-of-loss descriptions plus the raw
        /// comment and reason codes. Example: "C1|L2|M3|R4" with no doc gives "C1 - L2 - M3 - R4".
        /// </summary>
        public static string GetCombinedCoverageNameEnglish([CanBeNull] CoverageOptionsDoc coverageOptionsDoc, string coverageOptionsCode, out string coverageCodeDesc, out string coverageCauseOfLossDesc, out string coverageCommentCodeDesc, out string coverageReasonCodeDesc)
        {
            string code;
            string causeOfLossCode;
            string commentCode;
            string reasonCode;
            GetCoverageOptionPropertyCodes(coverageOptionsCode, out code, out causeOfLossCode, out commentCode, out reasonCode);
            coverageCodeDesc = code;
            coverageCauseOfLossDesc = causeOfLossCode;
            coverageCommentCodeDesc = commentCode;
            coverageReasonCodeDesc = reasonCode;
            if (coverageOptionsDoc != null)
            {
                coverageCodeDesc = coverageOptionsDoc.GetCoverageCodeDescEnglish(code);
                coverageCauseOfLossDesc = coverageOptionsDoc.GetCoverageCauseOfLossDescEnglish(causeOfLossCode);
                coverageCommentCodeDesc = coverageOptionsDoc.GetCoverageCommentCodeDescEnglish(commentCode);
                coverageReasonCodeDesc = coverageOptionsDoc.GetCoverageReasonCodeDescEnglish(reasonCode);
            }
            return GetCombinedCoverageName(coverageCodeDesc, coverageCauseOfLossDesc, commentCode, reasonCode);
        }

        /// <summary>
        /// Only coverage and cause of loss are translated, using the current culture; comment and
        /// reason stay as raw codes. A code missing from a table yields an empty description, which
        /// still passes the joiner's null check.
        /// </summary>
        public static string GetCombinedCoverageName([CanBeNull] CoverageOptionsDoc coverageOptionsDoc, string coverageOptionsCode)
        {
            string code;
            string causeOfLossCode;
            string commentCode;
            string reasonCode;
            GetCoverageOptionPropertyCodes(coverageOptionsCode, out code, out causeOfLossCode, out commentCode, out reasonCode);
            string coverageCodeDesc = code;
            string coverageCauseOfLossDesc = causeOfLossCode;
            if (coverageOptionsDoc != null)
            {
                coverageCodeDesc = coverageOptionsDoc.GetCoverageCodeDesc(code);
                coverageCauseOfLossDesc = coverageOptionsDoc.GetCoverageCauseOfLossDesc(causeOfLossCode);
            }
            return GetCombinedCoverageName(coverageCodeDesc, coverageCauseOfLossDesc, commentCode, reasonCode);
        }

        /// <summary>
        /// Same as the two-argument GetCombinedCoverageName except for the reason segment of the
        /// returned name.
        /// </summary>
        public static string GetCombinedCoverageNameForAdditionalUpgrade([CanBeNull] CoverageOptionsDoc coverageOptionsDoc, string coverageOptionsCode, bool isUpgrade)
        {
            string code;
            string causeOfLossCode;
            string commentCode;
            string reasonCode;
            GetCoverageOptionPropertyCodes(coverageOptionsCode, out code, out causeOfLossCode, out commentCode, out reasonCode);
            string coverageCodeDesc = code;
            string coverageCauseOfLossDesc = causeOfLossCode;
            if (coverageOptionsDoc != null)
            {
                coverageCodeDesc = coverageOptionsDoc.GetCoverageCodeDesc(code);
                coverageCauseOfLossDesc = coverageOptionsDoc.GetCoverageCauseOfLossDesc(causeOfLossCode);
            }
            //Add "BC" reason code if upgrade
            return GetCombinedCoverageName(coverageCodeDesc, coverageCauseOfLossDesc, commentCode, isUpgrade ? "BC" : reasonCode);
        }

        /// <summary>
        /// Returns empty when either of the first two parts is null; an empty comment or reason
        /// part is left out together with its separator. Example: ("Fire", "Wind", "", "R") gives
        /// "Fire - Wind - R".
        /// </summary>
        public static string GetCombinedCoverageName(string coverageCode, string coverageCauseOfLoss, [CanBeNull] string coverageCommentCode, [CanBeNull] string coverageReasonCode)
        {
            if (coverageCode != null && coverageCauseOfLoss != null)
            {
                return coverageCode + " - " + coverageCauseOfLoss + (!String.IsNullOrEmpty(coverageCommentCode) ? " - " + coverageCommentCode : "") + (!String.IsNullOrEmpty(coverageReasonCode) ? " - " + coverageReasonCode : "");
            }
            return String.Empty;
        }

        /// <summary>
        /// Produces the format GetCoverageOptionPropertyCodes reads, as long as no part contains
        /// '|'. A null part concatenates as empty: ("A", "B", null, "D") gives "A|B||D".
        /// </summary>
        public static string GetCoverageOptionsDelimitedString(string coverageCode, string coverageCauseOfLoss, string coverageCommentCode, string coverageReasonCode)
        {
            return coverageCode + "|" + coverageCauseOfLoss + "|" + coverageCommentCode + "|" + coverageReasonCode;
        }

        /// <summary>
        /// Reads one '|'-separated field at a time; every field but the last must be followed by
        /// '|', and any field not reached stays empty. Examples: "A|B|C|D" gives A, B, C, D. "A|B"
        /// gives A and empty for the rest, since no '|' follows B. "A" gives all four empty.
        /// "A|B|C|D|E" gives reason "D|E".
        /// </summary>
        public static void GetCoverageOptionPropertyCodes(string delimitedCode, out string coverageCode, out string coverageCauseOfLoss, out string coverageCommentCode, out string coverageReasonCode)
        {
            coverageCode = coverageCauseOfLoss = coverageCommentCode = coverageReasonCode = string.Empty;
            if (!delimitedCode.Contains("|")) return;
            int index = delimitedCode.IndexOf('|');
            coverageCode = delimitedCode.Substring(0, index);
            // Stops when the '|' is the last character, so "A|" sets only the coverage code.
            if (delimitedCode.Length <= index + 1) return;
            delimitedCode = delimitedCode.Substring(index + 1);
            if (!delimitedCode.Contains("|")) return;
            index = delimitedCode.IndexOf('|');
            coverageCauseOfLoss = delimitedCode.Substring(0, index);
            if (delimitedCode.Length <= index + 1) return;
            delimitedCode = delimitedCode.Substring(index + 1);
            if (!delimitedCode.Contains("|")) return;
            index = delimitedCode.IndexOf('|');
            coverageCommentCode = delimitedCode.Substring(0, index);
            if (delimitedCode.Length <= index + 1) return;
            coverageReasonCode = delimitedCode.Substring(index + 1);
        }
    }
}
