/*
 * Decides whether a price-list item, identified by a category code and a selection code, carries a
 * given ItemTag. Each ItemTag maps to a tag string. HasTag passes that string to a caller-supplied
 * getter and matches the joined category+selection code against the rows it returns. Only when the
 * getter returns no rows, and the caller has not marked the data as non-English, does it fall back
 * to the fixed rules in MatchesHardcodedRule. Those rules use exact codes, prefixes, a regex,
 * wildcard pattern arrays and a category-to-selection table. All of this state is static and is
 * only read by the methods shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// This class defines tag values specific to the Pricelist feature.
    /// </summary>    
    public static class ItemTags
    {
        /// <summary>
        /// e.g ItemTag.RFG_2_WASTE -> "RFG_2_WASTE";
        /// </summary>
        private static Dictionary<ItemTag, string> _tagsToTagString = new Dictionary<ItemTag, string>
        {
            { ItemTag.BAS_EXT_DOOR, "BAS_EXT_DOOR" },
            { ItemTag.BAS_EXT_LOCK, "BAS_EXT_LOCK" },
            { ItemTag.BAS_INT_DOOR, "BAS_INT_DOOR" },
            { ItemTag.BAS_INT_KNOB, "BAS_INT_KNOB" },
            { ItemTag.CABplus, "CAB+" },
            { ItemTag.CONT_LG_QTY_EXCP, "CONT_LG_QTY_EXCP" },
            { ItemTag.DRY_LF, "DRY_LF" },
            { ItemTag.DRY_PATCHJ, "DRY_PATCHJ" },            
            { ItemTag.FCW_LAM_ONLY, "FCW_LAM_ONLY" },
            { ItemTag.FCW_LAMSL_ONLY, "FCW_LAMSL_ONLY" },
            { ItemTag.FCW_US_ONLY, "FCW_US_ONLY" },
            { ItemTag.FEE_DEL, "FEE_DEL" },
            { ItemTag.FEE_PLAN, "FEE_PLAN" },
            { ItemTag.FELT, "FELT" },
            { ItemTag.FLR_WASTE, "FLR_WASTE" },
            { ItemTag.FLR_WD_WASTE, "FLR_WD_WASTE" },
            { ItemTag.LANNERA, "LANNERA" },
            { ItemTag.LANNERA_SIDE, "LANNERA_SIDE" },
            { ItemTag.JWL_INDEP_QUOTE, "JWL_INDEP_QUOTE" },
            { ItemTag.MN, "MN" },
            { ItemTag.PNT_2_COATS, "PNT_2_COATS" },
            { ItemTag.PNT_SEAL, "PNT_SEAL" },
            { ItemTag.RFG_SHINGLE, "RFG_SHINGLE" },
            { ItemTag.RFG_STARTER, "RFG_STARTER" },
            { ItemTag.RFG_2_WASTE, "RFG_2_WASTE" },
            { ItemTag.RFG_RIDG_WASTE, "RFG_RIDG_WASTE" },
            { ItemTag.STEEP_HIGH, "STEEP_HIGH" },
            { ItemTag.WATER_EXT, "WATER_EXT" },
            { ItemTag.WTR_DEHUMID, "WTR_DEHUMID" },
            { ItemTag.WTR_DRYER, "WTR_DRYER" },
            { ItemTag.WTR_ESRVD, "WTR_ESRVD" }
        };


        /// <summary>
        /// This defines the rule where some cat+sel values need to have the CONT_LG_QTY_EXCP tag.
        /// </summary>
        private static Dictionary<string, List<string>> _contentsLargeQuantityExceptionList = new Dictionary<string, List<string>>
        {
            { "BGE", new List<string>{} },
            { "BMP", new List<string>{} },
            { "CAP", new List<string>{} },
            { "CAS", new List<string>{ "GC", "MON", "SEC" } },
            { "CCE", new List<string>{ "CFIL", "MEM4", "MEM7", "MEMCD" } },
            { "CDC", new List<string>{} },
            { "CEL", new List<string>{} },
            { "CGN", new List<string>{} },
            { "CHF", new List<string>{} },
            { "CLH", new List<string>{} },
            { "CLM", new List<string>{} },
            { "CMP", new List<string>{ "CABL", "GAME", "INKC", "SFTW", "SOFTWR" } },
            { "CPS", new List<string>{} },
            { "CUP", new List<string>{} },
            { "CWH", new List<string>{} },
            { "DOC", new List<string>{ "VDOC" } },
            { "ELC", new List<string>{ "AVCB", "AVCD", "AVCS", "EACM", "EAHD", "HDPH", "RCBC", "RECM" } },
            { "FCC", new List<string>{} },
            { "FRN", new List<string>{ "CHAR", "CHKITC" } },
            { "GUN", new List<string>{ "AMBP", "AMHG", "AMRF", "AMSG", "FACC", "KNIV" } },
            { "HDF", new List<string>{ "CBWC", "CBWS", "CBWV", "CCS", "CCUP", "CCUS", "CDRI", "CDRS", "CFBA", "CFCS", "CFPD", "CFPDS", "CFPLS", "CFPS", "CFPSL", "CFSPS", "CFTCP", "CMUG", "CPLD", "CPLS", "FFD", "FFS", "FFST", "FFSV", "FKB", "FLSS", "FLTWR", "FPS", "FSB", "FSS", "FST", "FSTE", "SDC", "SPLT", "STRY" } },
            { "HLT", new List<string>{ "MEDS" } },
            { "HOB", new List<string>{} },
            { "HSW", new List<string>{ "ALBM", "ARTP", "BOWLV", "BSKT", "CDOS", "CNDL", "CNDLH", "DECOR", "DECPRDT", "DRAP", "FIGU", "FRME", "HNG", "LSTBN", "ORNA", "PFLO", "PRNT", "SPELIT", "VASE", "WDEC", "WST" } },
            { "JWL", new List<string>{ "BRF", "BRSS", "CHRM", "EAF", "EARRING", "EASS", "MSC", "NECF", "NECS", "PBCP", "RNF", "RNSS", "USER" } },
            { "KCW", new List<string>{ "BAKW", "BWBD", "BWCS", "BWLF", "BWMX", "BWSH", "CKPR", "CNSR", "CWPO", "FSCT", "KLAD", "KNF", "KSMC", "KSMS", "KSPA", "KTON", "KTRV", "MIKW", "PFRK", "UTNS" } },
            { "LGP", new List<string>{ "CHP", "GRGL", "HNDS", "HNDT", "OLNL", "PLTR" } },
            { "LIN", new List<string>{ "BDSE", "BEDDING", "BLKT", "BTHLIN", "CHRP", "CMF", "LNNP", "LNOM", "LNPH", "LNPM", "PIL", "PILC", "QILT", "RUGA", "RUGBR", "SHSF", "SHSK", "SHSQ", "SHST", "TBLL", "TOPPERS", "TOWELS", "TWLB", "TWLC", "TWLH", "TWLK", "TWLW" } },
            { "LUG", new List<string>{ "BAFN", "BAKPK", "BAPUR", "DUFF", "HOBO", "UMBR", "UPRIG", "WLTS" } },
            { "MMM", new List<string>{} },
            { "OFS", new List<string>{ "BNDR", "BOX", "BSTY", "EVLP", "FOLD", "MARK", "PAPR", "PEN", "PNCL", "PPEN", "SCISR", "TAPE" } },
            { "PCB", new List<string>{ "CSMT", "PCLG" } },
            { "PER", new List<string>{} },
            { "PET", new List<string>{ "PTDA", "RSTR" } },
            { "SPG", new List<string>{ "ARCH", "BBAT", "BBGV", "BOCA", "CEFC", "CEWB", "FISHING", "FLSH", "FRCF", "FRD", "FRDC", "FREL", "FTBL", "FTLJ", "GFBL", "LJFV", "LURES", "SLBG" } },
            { "TMP", new List<string>{ "TARP" } },
            { "TOL", new List<string>{ "CHPA", "CIRS", "CMP", "EC", "HMRM", "HNDNOPW", "PAINT", "PLII", "PNTR", "SDSI", "SOCI", "SWTB", "WRC", "WRCS" } },
            { "TOY", new List<string>{ "ACTF", "BLLG", "DLBR", "DLFG", "DOLLS", "GAMES", "GMAC", "GMBD", "GMCG", "GMDV", "MDLKT", "PZLE", "STFD", "VAWI", "VGAM", "VGDS", "VGGA", "VGGC", "VGPP", "VGPS", "VGPT", "VGWI", "VGXB", "VGXT", "VHCT", "VIDGAME" } }
        };


        /// <summary>
        /// This defines all items that should show 'flooring waste' data when queried.
        /// </summary>
        private static readonly string[] FLOORING_WASTE_ITEMS =
        {
            "FCCAV*",
            "FCCCP*",
            "FCCGD*",
            "FCCI/O*",
            "FCCLP*",
            "FCCNFCP",
            "FCCNFCPGD",
            "FCCWOOL*",
            "FCVAV*",
            "FCVNFCP"
        };


        /// <summary>
        /// This defines all items that should show 'flooring wood waste' data when queried.
        /// </summary>
        private static readonly string[] FLOORING_WOOD_WASTE_ITEMS =
        {
            "FCWAV*",
            "FCWBAM*",
            "FCWBIR*",
            "FCWCHE",
            "FCWCK*",
            "FCWFIR*",
            "FCWHIK*",
            "FCWLAM*",
            "FCWM",
            "FCWM+",
            "FCWM++",
            "FCWOPL",
            "FCWPQ*",
            "FCWSOFT*",
            "FCWWPQ*"
        };


        /// <summary>
        /// This defines all items that should show 'dry LF' data when queried.
        /// </summary>
        private static readonly string[] DRY_LF_ITEMS =
        {
            "DRYLF*"
        };


        /// <summary>
        /// Returns the tag string of a given ItemTag.
        /// </summary>        
        public static string GetTagString(ItemTag targetTag)
        {
            string result;

            // An ItemTag with no entry in the map yields an empty string rather than an exception,
            // so callers cannot tell an unmapped tag from one mapped to "".
            if (!_tagsToTagString.TryGetValue(targetTag, out result))
            {
                return "";
            }

            return result;
        }


        /// <summary>
        /// Checks all tags to see if the given item has the given tag ID
        /// </summary>
        public static bool HasTag(string cat, string sel, Func<string, List<ItemCodeAndValue>> tagsGetter, bool isNonEnglishBase, ItemTag targetTag)
        {
            string tag;

            // An unmapped tag is reported as absent before the getter is called, so neither the
            // stored rows nor the hardcoded rules are consulted for it.
            if (!_tagsToTagString.TryGetValue(targetTag, out tag))
            {
                return false;
            }
            
            // The getter receives the mapped string, not the enum name; for example
            // ItemTag.CABplus is looked up as "CAB+".
            var tagRows = tagsGetter(tag);
               
            // Once any row exists for this tag, the stored rows decide the answer alone; an item
            // missing from them is untagged even if a hardcoded rule would match it.
            if (tagRows.Count > 0)
            {
                // Rows hold the joined code, so cat "RFG" with sel "220" is looked up as "RFG220".
                var code = cat + sel;

                // The comparison is an exact, case-sensitive string equality on the whole code; a
                // prefix or a differently cased code does not match.
                return tagRows.Any(t => t.Code == code);
            }

            // Perform the legacy tag check IF
            // *the database is not a non-English one AND
            // *the tags do not exist in the database
            return !(isNonEnglishBase) && MatchesHardcodedRule(cat, sel, targetTag);
        }


        /// <summary>
        /// Implements the historical enhanced rules (defined in C.PriceListItem.UserSetTags).
        /// </summary>
        private static bool MatchesHardcodedRule(string cat, string sel, ItemTag targetTag)
        {
            // Predefine some temp strings as C# is picky about declaring them inside cases
            string catsel;

            // Each case returns directly, so the local catsel is only assigned by the cases that
            // need the joined code. Every tag present in the string map has a case here.
            switch (targetTag)
            {
                case ItemTag.BAS_EXT_DOOR:
                {
                    // CodeEquals joins cat and sel before comparing, so where the split falls does
                    // not matter: cat "DOR" with sel "X", and cat "DORX" with sel "", both match
                    // "DORX".
                    return CodeEquals(cat, sel, "DORX") || CodeEquals(cat, sel, "DORXC");
                }
                case ItemTag.BAS_EXT_LOCK:
                {
                    return CodeEquals(cat, sel, "FNHDORHX") || CodeEquals(cat, sel, "IRMDORHX");
                }
                case ItemTag.BAS_INT_DOOR:
                {
                    return CodeEquals(cat, sel, "DORAV");
                }
                case ItemTag.BAS_INT_KNOB:
                {
                    return CodeEquals(cat, sel, "FNHDORH") || CodeEquals(cat, sel, "IRMDORH");
                }
                case ItemTag.CABplus:
                {
                    // Any '+' anywhere in the selection qualifies, so cat "CAB" with sel "B+" or
                    // sel "+2B" is tagged, while another category with a '+' selection is not.
                    return (cat == "CAB") && sel.Contains('+');
                }
                case ItemTag.CONT_LG_QTY_EXCP:
                {
                    // Uses the non-exact mode. A category whose list is empty (e.g. "BGE") matches
                    // every selection. For listed categories, +, -, < and > are stripped first, so
                    // cat "CAS" with sel "MON+" matches "MON". A category absent from the table
                    // never matches.
                    return CatSelIsInRule(cat, sel, _contentsLargeQuantityExceptionList, false);
                }
                case ItemTag.DRY_LF:
                {
                    // used for initial application of "DryLF" tag, which was applied to all DRYLF*
                    // except DRYLF<. This was handled by at least three different methods.
                    catsel = cat + sel;
                    // Each pattern in DRY_LF_ITEMS is tested against the joined code with
                    // XStrings.WildcardMatch; one match is enough.
                    return DRY_LF_ITEMS.Any(w => XStrings.WildcardMatch(catsel, w));
                }
                case ItemTag.DRY_PATCHJ:
                {
                    return CodeEquals(cat, sel, "DRYPATCHJ");
                }
                case ItemTag.FCW_LAM_ONLY:
                {
                    return CodeEquals(cat, sel, "FCWLAM");
                }
                case ItemTag.FCW_LAMSL_ONLY:
                {
                    return CodeEquals(cat, sel, "FCWLAMSL");
                }
                case ItemTag.FCW_US_ONLY:
                {
                    return CodeEquals(cat, sel, "FCWUS");
                }
                case ItemTag.FEE_DEL:
                {
                    return CodeEquals(cat, sel, "FEEDEL");
                }
                case ItemTag.FEE_PLAN:
                {
                    return CodeEquals(cat, sel, "FEEPLAN");
                }
                case ItemTag.FELT:
                {
                    return cat == "RFG" &&
                        sel.StartsWith("FELT");
                }
                case ItemTag.FLR_WASTE:
                {
                    catsel = cat + sel;
                    // This check runs before the pattern list, so any joined code ending in "RS"
                    // is rejected whatever the patterns would say.
                    if (catsel.EndsWith("RS"))
                        return false;

                    // The item is tagged if any one of the FLOORING_WASTE_ITEMS patterns matches
                    // the joined code under XStrings.WildcardMatch.
                    return FLOORING_WASTE_ITEMS.Any(w => XStrings.WildcardMatch(catsel, w));
                }
                case ItemTag.FLR_WD_WASTE:
                {
                    catsel = cat + sel;
                    // As with FLR_WASTE, a trailing "RS" excludes the code before
                    // FLOORING_WOOD_WASTE_ITEMS is tested.
                    if (catsel.EndsWith("RS"))
                        return false;

                    return FLOORING_WOOD_WASTE_ITEMS.Any(w => XStrings.WildcardMatch(catsel, w));
                }
                case ItemTag.LANNERA:
                {
                    // Only the selection is checked, so an "NFCP…" selection is tagged under any
                    // category.
                    return sel.StartsWith("NFCP");
                }
                case ItemTag.LANNERA_SIDE:
                {
                    return cat == "SDG" &&
                        sel.StartsWith("NSP");
                }
                case ItemTag.JWL_INDEP_QUOTE:
                {
                    return (cat == "JWL") && sel.StartsWith("IQ");
                }
                case ItemTag.MN:
                {
                    // Like LANNERA, this ignores the category and looks only for an "MN" prefix on
                    // the selection.
                    return sel.StartsWith("MN");
                }
                case ItemTag.PNT_2_COATS:
                {
                    // "P" must match exactly, while "P+" and "P2" are prefixes: "P2X" is tagged,
                    // "P1" and "PX" are not.
                    return cat == "PNT" &&
                        (sel == "P" || sel.StartsWith("P+") || sel.StartsWith("P2"));
                }
                case ItemTag.PNT_SEAL:
                {
                    // Only "S-" and "S+" are prefixes here; "S", "S<", "S2" and "S3" must match
                    // exactly, so "S3X" and "S<2" are not tagged.
                    return cat == "PNT" && (
                        sel == "S" ||
                        sel.StartsWith("S-") ||
                        sel.StartsWith("S+") ||
                        sel == "S<" ||
                        sel == "S2" ||
                        sel == "S3"
                        );
                }
                case ItemTag.RFG_SHINGLE:
                {
                    return (cat == "RFG") && sel.StartsWith("ASTR");
                }
                case ItemTag.RFG_STARTER:
                {
                    // The selection only has to begin with three digits. "220S" matches, so
                    // RFG_2_WASTE selections are also starters, and "2205X" matches too.
                    return (cat == "RFG") && Regex.IsMatch(sel, @"^\d{3}");
                }
                case ItemTag.RFG_2_WASTE:
                {
                    // These four selections must match exactly, so "220X" is not tagged.
                    return cat == "RFG" && (
                        sel == "220" ||
                        sel == "220S" ||
                        sel == "240" ||
                        sel == "240S"
                        );
                }
                case ItemTag.RFG_RIDG_WASTE:
                {
                    // Only the exact selection "RIDGCCF" is excluded; "RIDGCCF2" still has the
                    // "RIDGC" prefix and is tagged.
                    return cat == "RFG" && sel.StartsWith("RIDGC") && sel != "RIDGCCF";
                }
                case ItemTag.STEEP_HIGH:
                {
                    // The four selections must match exactly, so "STEEP>>>" and "HIGHX" are not
                    // tagged.
                    return cat == "RFG" && (
                            sel.Equals("STEEP") ||
                            sel.Equals("STEEP>") ||
                            sel.Equals("STEEP>>") ||
                            sel.Equals("HIGH")
                        );
                }
                case ItemTag.WATER_EXT:
                {
                    // actually used to call XStrings.MatchSelExceptCorBC if cat=WTR and
                    // XStrings.LikePlus if it was DEW. Both used the form sel+"EXT". Which
                    // meant DEWEXT was what actually triggered both paths.
                    return (cat == "WTR" && sel.StartsWith("EXT")) ||
                            (cat == "DEW" && sel.StartsWith("EXT"));
                }
                case ItemTag.WTR_DEHUMID:
                {
                    return (cat == "WTR" && sel.StartsWith("DHM"));
                }
                case ItemTag.WTR_DRYER:
                {
                    // "DRY" must match exactly and "DRY+" is a prefix, so "DRY+2" is tagged but
                    // "DRYX" is not.
                    return (cat == "WTR") && (
                        sel == "DRY" || sel.StartsWith("DRY+")
                        );
                }
                case ItemTag.WTR_ESRVD:
                {
                    return CodeEquals(cat, sel, "WTRESRVD");
                }
                default:
                    // Reached for any ItemTag value that has no case above.
                    return false;
            }
        }


        private static bool CodeEquals(string cat, string sel, string targetCode)
        {
            // Because the two parts are joined before comparing, only the whole code has to equal
            // targetCode; a null part joins as an empty string.
            return (cat + sel) == targetCode;
        }


        /// <summary>
        /// Indicates whether the given cat et sel are OK for a rule
        /// </summary>
        /// <param name="matchSelExact">Indicates whether the sel name must perfectly match the given one or if it is compared after removing the +, -, &lt; and &gt; characters</param>
        private static bool CatSelIsInRule(string cat, string sel, Dictionary<string, List<string>> catsels, bool matchSelExact)
        {
            // Test every cat and its sels
            if (catsels.Keys.Count == 0)
            {
                // An empty table accepts every category and selection.
                return true;
            }

            List<string> selsToTest;

            // The category is looked up with the dictionary's default string comparison, which is
            // exact and case-sensitive.
            if (catsels.TryGetValue(cat, out selsToTest))
            {
                // An empty selection list stands for the whole category.
                if (selsToTest.Count == 0)
                {
                    return true;
                }

                if (matchSelExact)
                {
                    if (selsToTest.Contains(sel))
                    {
                        return true;
                    }
                }
                else
                {
                    // Every +, -, < and > is removed wherever it appears, so "MEM-4+" is compared
                    // as "MEM4".
                    string testSel = sel.Replace("+", "").Replace("-", "").Replace("<", "").Replace(">", "");

                    if (selsToTest.Contains(testSel))
                    {
                        return true;
                    }
                }
            }

            // Reached when the category is not in the table, or its list does not contain the
            // selection after any stripping.
            return false;
        }
    }
}
