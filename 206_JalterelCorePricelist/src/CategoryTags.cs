/*
 * Decides whether a category belongs to a tag group, using explicit tag data first and built-in
 * code lists as a fallback. HasTag reads two static tables: _tagsToTagString turns a CategoryTag
 * into the tag name to look for in the tag list, and _tagsToHardcodedCats gives the category codes
 * that count as members when no tags are supplied. Both tables are filled once at type
 * initialization and are only read after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist
{
  public static class CategoryTags
  {
    /// <summary>
    /// Three cases, checked in order. A non-empty tag list decides on its own and ignores the
    /// category code. With no tags, an English base checks the built-in code list. A non-English
    /// base with no tags always returns false. Example: tags is null, isNonEnglishBase is false,
    /// the target is APP_APM and cat is "APM"; the list {"APP","APM"} contains the code, so the
    /// result is true.
    /// </summary>
    public static bool HasTag(string cat, List<TagNameAndValue> tags, bool isNonEnglishBase, CategoryTag targetTag)
    {
      if (tags != null && tags.Count != 0)
      {
        string tagString;
        // Only tag names are matched, by exact case-sensitive comparison, and tag values are
        // ignored. A CategoryTag that is missing from the table yields false.
        return
            _tagsToTagString.TryGetValue(targetTag, out tagString)
            &&
            tags.Any(t => t.Name == tagString);
      }
      else if (!isNonEnglishBase)
      {
        string[] hardcodedCats;
        // Membership uses default string equality, so cat must match a listed code exactly,
        // including case. A null cat matches nothing.
        return
            _tagsToHardcodedCats.TryGetValue(targetTag, out hardcodedCats)
            &&
            hardcodedCats.Contains(cat);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Maps each enum member to a tag name. Most names equal the enum identifier, but
    /// _360_value_total_loss_trades maps to a name that starts with a digit, which a C# identifier
    /// cannot do.
    /// </summary>
    private static Dictionary<CategoryTag, string> _tagsToTagString = new Dictionary<CategoryTag, string>() {
      {CategoryTag.APM, "APM"},
      {CategoryTag.APP, "APP"},
      {CategoryTag.APP_APM, "APP_APM"},
      {CategoryTag.CGN, "CGN"},
      {CategoryTag.CLN, "CLN"},
      {CategoryTag.CONT_CLEAN, "CONT_CLEAN"},
      {CategoryTag.CONT_CLEAN_AND_FEES, "CONT_CLEAN_AND_FEES"},
      {CategoryTag.DMO, "DMO"},
      {CategoryTag.DOOR_HDWR, "DOOR_HDWR"},
      {CategoryTag.ELE, "ELE"},
      {CategoryTag.EQU, "EQU"},
      {CategoryTag.FCC, "FCC"},
      {CategoryTag.FCV, "FCV"},
      {CategoryTag.FCW, "FCW"},
      {CategoryTag.FEE, "FEE"},
      {CategoryTag.FNH, "FNH"},
      {CategoryTag.HVC, "HVC"},
      {CategoryTag.LAB, "LAB"},
      {CategoryTag.PNT, "PNT"},
      {CategoryTag.RFG, "RFG"},
      {CategoryTag.SDG, "SDG"},
      {CategoryTag.WALL_WINDOW, "WALL_WINDOW"},
      {CategoryTag.FLOORING, "FLOORING"},
      {CategoryTag.FCR, "FCR"},
      {CategoryTag.FCS, "FCS"},
      {CategoryTag.FCT, "FCT"},
      {CategoryTag.WTR, "WTR"},
      {CategoryTag.MEC, "MEC"},
      {CategoryTag.finish_carpentry, "finish_carpentry"},
      {CategoryTag.rough_framing, "rough_framing"},
      {CategoryTag.CLD, "CLD"},
      {CategoryTag.PLA, "PLA"},
      {CategoryTag.DRY, "DRY"},
      {CategoryTag._360_value_total_loss_trades, "360_value_total_loss_trades"},
      {CategoryTag.LND, "LND"},
      {CategoryTag.FEN, "FEN"},
      {CategoryTag.WDT, "WDT"},
      {CategoryTag.XST, "XST"},
      {CategoryTag.CNC, "CNC"},
      {CategoryTag.CON, "CON"},
      {CategoryTag.EXC, "EXC"}
    };

    /// <summary>
    /// Maps each enum member to the category codes treated as carrying that tag. Group entries such
    /// as FLOORING list several codes. One code can appear under several tags; for example, "FNH"
    /// appears under FNH, DOOR_HDWR, finish_carpentry and _360_value_total_loss_trades.
    /// </summary>
    private static Dictionary<CategoryTag, string[]> _tagsToHardcodedCats = new Dictionary<CategoryTag, string[]>() {
      {CategoryTag.APM, new string[]{"APM"}},
      {CategoryTag.APP, new string[]{"APP"}},
      {CategoryTag.APP_APM, new string[]{"APP", "APM"}},
      {CategoryTag.CGN, new string[]{"CGN"}},
      {CategoryTag.CLN, new string[]{"CLN"}},
      {CategoryTag.CONT_CLEAN, new string[]{"CAP", "CEL", "CGN", "CHF", "CLM", "CPS", "CUP", "CWH","ARC", "CDC"}},
      {CategoryTag.CONT_CLEAN_AND_FEES, new string[]{"CAP", "CEL", "CGN", "CHF", "CLM", "CPS", "CUP", "CWH","ARC", "CDC", "FEC"}},
      {CategoryTag.DMO, new string[]{"DMO"}},
      {CategoryTag.DOOR_HDWR, new string[]{"FNH", "IRM"}},
      {CategoryTag.ELE, new string[]{"ELE"}},
      {CategoryTag.EQU, new string[]{"EQU"}},
      {CategoryTag.FCC, new string[]{"FCC"}},
      {CategoryTag.FCV, new string[]{"FCV"}},
      {CategoryTag.FCW, new string[]{"FCW"}},
      {CategoryTag.FEE, new string[]{"FEE"}},
      {CategoryTag.FNH, new string[]{"FNH"}},
      {CategoryTag.HVC, new string[]{"HVC"}},
      {CategoryTag.LAB, new string[]{"LAB"}},
      {CategoryTag.PNT, new string[]{"PNT"}},
      {CategoryTag.RFG, new string[]{"RFG"}},
      {CategoryTag.SDG, new string[]{"SDG"}},
      {CategoryTag.WALL_WINDOW, new string[]{"WDA", "WDV", "WDW"}},
      {CategoryTag.FLOORING, new string[]{"FCC", "FCR", "FCS", "FCT", "FCW", "FCV"}},
      {CategoryTag.FCR, new string[]{"FCR"}},
      {CategoryTag.FCS, new string[]{"FCS"}},
      {CategoryTag.FCT, new string[]{"FCT"}},
      {CategoryTag.WTR, new string[]{"WTR"}},
      {CategoryTag.MEC, new string[]{"MEC"}},
      {CategoryTag.finish_carpentry, new string[]{"FNC", "FNH", "TBA", "JNS"}},
      {CategoryTag.rough_framing, new string[]{"JNS", "FRM"}},
      {CategoryTag.CLD, new string[]{"CLD"}},
      {CategoryTag.PLA, new string[]{"PLA"}},
      {CategoryTag.DRY, new string[]{"DRY"}},
      {CategoryTag._360_value_total_loss_trades, new string[]{"CAB", "CNC", "DOR", "ELE", "FNC", "FNH", "FRM", "LIT", "PLM", "PNT", "RFG"}},
      {CategoryTag.LND, new string[]{"LND"}},
      {CategoryTag.FEN, new string[]{"FEN"}},
      {CategoryTag.WDT, new string[]{"WDT"}},
      {CategoryTag.XST, new string[]{"XST"}},
      {CategoryTag.CNC, new string[]{"CNC"}},
      {CategoryTag.CON, new string[]{"CON"}},
      {CategoryTag.EXC, new string[]{"EXC"}}
    };
  }
}
