    /*
     * Turns one rule string into two tables, CatSelCodes and TolCodes, each mapping a code to a
     * list of distinct selectors. Text before "||" holds "category selector" entries and text
     * after it holds "code:selector" entries, all separated by "|"; a key with no selector maps to
     * an empty list. Both tables are built once in the constructor and exposed through readonly
     * fields and matching properties.
     */
    using System;
    using System.Collections.Generic;
    using Core.Sys;
    using Core.Busi;
    using System.Windows.Controls;
    using Core.Busi.SollaTro;
    using Core.Busi.SmartObjects;
    using Ixrerio.Data;
    
namespace Ixrerio.Busi
{
    public class ContentsSublimitsCodes
    {
        /// <summary>
        /// Category code to selectors, from the part before "||".
        /// </summary>
        public readonly Dictionary<string, List<string>> _catSelCodes;

        /// <summary>
        /// Loss-type code to selectors, from the part after "||", or from the whole text when no
        /// "||" follows a non-empty prefix.
        /// </summary>
        public readonly Dictionary<string, List<string>> _tolCodes;


        public ContentsSublimitsCodes(string ruleText)
        {
            // For non-null text SplitText assigns both outputs, so neither table is null after
            // construction.
            SplitText(ruleText, out _tolCodes, out _catSelCodes);
        }

        public Dictionary<string, List<string>> CatSelCodes
        {
            get { return _catSelCodes; }
        }

        public Dictionary<string, List<string>> TolCodes
        {
            get { return _tolCodes; }
        }

        private static void SplitText([NotNull] String ruleText, [NotNull] out Dictionary<string, List<string>> tolCodes, [NotNull] out Dictionary<string, List<string>> catsSels)
        {
            tolCodes = new Dictionary<string, List<string>>();
            catsSels = new Dictionary<string, List<string>>();
            var split = new[] { "||" };

            // IndexOf must exceed zero, so text starting with "||" or lacking it is parsed wholly
            // as loss-type rules; "GUN||THEFT|61:6F" splits into ["GUN", "THEFT|61:6F"], giving
            // CatSelCodes {GUN: []} and TolCodes {THEFT: [], 61: [6F]}.
            if (ruleText.IndexOf("||") > 0)
            {
                // Any third "||" section is ignored.
                var data = ruleText.Split(split, StringSplitOptions.RemoveEmptyEntries);

                if (data.Length > 0)
                {
                    var cats = data[0];
                    catsSels = SplitCats(cats);
                }
                if (data.Length > 1)
                {
                    var tols = data[1];
                    tolCodes = SplitTOLS(tols);
                }
            }
            else
            {
                tolCodes = SplitTOLS(ruleText); //not in a valid split, so treat it as a tol only rule.
            }

        }

         [NotNull]
        private static Dictionary<string, List<string>> SplitCats([NotNull] String cats)
        {
            var dict = new Dictionary<string, List<string>>();
            var splitTOL = new[] { "|" };

            var catsTRules = cats.Split(splitTOL, StringSplitOptions.RemoveEmptyEntries);
            foreach (var catrule in catsTRules)
            {
                // The first word becomes the category and the second its selector; later words are
                // dropped, and repeats merge without duplicate selectors.
                if (catrule.Contains(" "))
                {
                    var splitspac = new[] { " " };
                    var cr = catrule.Split(splitspac, StringSplitOptions.RemoveEmptyEntries);
                    if (cr.Length > 0)
                    {
                        var category = cr[0];
                        if (!dict.ContainsKey(category)) dict.Add(category, new List<string>());
                        if (cr.Length > 1)
                        {
                            var selar = cr[1];
                            if (!dict[category].Contains(selar))
                            {
                                dict[category].Add(selar);
                            }
                        }
                    }
                }
                else if (!dict.ContainsKey(catrule))
                {
                    dict.Add(catrule, new List<string>());
                }
            }
            return dict;
        }

        [NotNull]
        private static Dictionary<string, List<string>> SplitTOLS([NotNull] String tolProfileString)
        {
            var dict = new Dictionary<string, List<string>>();
            var splitTOL = new[] { "|" };
            var tolRules = tolProfileString.Split(splitTOL, StringSplitOptions.RemoveEmptyEntries);
            foreach (var tolrule in tolRules)
            {
                // "61:6F" and "61:7F" merge into 61: [6F, 7F]; entries without a colon, spaces
                // included, become whole keys such as "Employee Theft".
                if (tolrule.Contains(":"))
                {
                    var splitColn = new[] { ":" };
                    var tr = tolrule.Split(splitColn, StringSplitOptions.RemoveEmptyEntries);
                    if (tr.Length > 0)
                    {
                        var tl = tr[0];
                        if (!dict.ContainsKey(tl)) dict.Add(tl, new List<string>());
                        if (tr.Length > 1)
                        {
                            var sel = tr[1];
                            if (!dict[tl].Contains(sel))
                            {
                                dict[tl].Add(sel);
                            }
                        }
                    }
                }
                else if (!dict.ContainsKey(tolrule))
                {
                    dict.Add(tolrule, new List<string>());
                }
            }
            return dict;
        }
    }
    
}
