/*
 * Decides whether a component code belongs to a tag group, using the same rules as the category
 * lookup. A non-empty tag list is matched by tag name only. Otherwise, an English base checks a
 * built-in list of component codes, and a non-English base with no tags returns false. Both static
 * tables are only read after type initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist
{
  public static class ComponentTags
  {
    /// <summary>
    /// The cmp argument is used only in the fallback branch. When tags are present, the component
    /// counts as tagged purely when some tag's Name equals the mapped string.
    /// </summary>
    public static bool HasTag(string cmp, List<TagNameAndValue> tags, bool isNonEnglishBase, ComponentTag targetTag)
    {
      if (tags != null && tags.Count != 0)
      {
        string tagString;

        return
            _tagsToTagString.TryGetValue(targetTag, out tagString)
            &&
            tags.Any(t => t.Name == tagString);
      }
      else if (!isNonEnglishBase)
      {
        string[] hardcodedCats;

        return
            _tagsToHardcodedCats.TryGetValue(targetTag, out hardcodedCats)
            &&
            hardcodedCats.Contains(cmp);
      }
      else
      {
        return false;
      }
    }

    private static Dictionary<ComponentTag, string> _tagsToTagString = new Dictionary<ComponentTag, string>() {
      {ComponentTag.ECMP_DMOFEE, "ECMP_DMOFEE"},
      {ComponentTag.LCMP_ELE, "LCMP_ELE"},
      {ComponentTag.LCMP_HVC, "LCMP_HVC"},
      {ComponentTag.LCMP_PLM, "LCMP_PLM"},
      {ComponentTag.CMP_INDEP_PRICE, "CMP_INDEP_PRICE"}
    };

    /// <summary>
    /// Codes are matched whole and case-sensitively, so a cmp that only shares a prefix with a
    /// CMP_INDEP_PRICE entry does not match.
    /// </summary>
    private static Dictionary<ComponentTag, string[]> _tagsToHardcodedCats = new Dictionary<ComponentTag, string[]>() {
      {ComponentTag.ECMP_DMOFEE, new string[]{"DMOFEE"}},
      {ComponentTag.LCMP_ELE, new string[]{"ELE"}},
      {ComponentTag.LCMP_HVC, new string[]{"HVC"}},
      {ComponentTag.LCMP_PLM, new string[]{"PLM"}},
      {ComponentTag.CMP_INDEP_PRICE, new string[]{
          "FCWNFCPENG",
          "FCWNFCPUDRG",
          "RFGNRP220",
          "RFGNRP240",
          "RFGNRP300",
          "RFGNRP400",
          "RFGNRP400I",
          "RFGNRP500",
          "RFGNRP500-",
          "RFGNRP500I",
          "RFGNRP500SL",
          "RFGNRP50SH+",
          "RFGNRP50SL+",
          "RFGNRP90",
          "RFGNRPFLT15",
          "RFGNRPFLT30",
          "RFGNRPSH1/2",
          "RFGNRPSH5/8",
          "RFGNRPSHK",
          "RFGNRPSHK+",
          "RFGNRPSHKR",
          "RFGNRPSHKR+",
          "RFGNRPSHW12",
          "RFGNRPSHW58",
          "SDGNSPFCL<<",
          "SDGNSPFCLAP",
          "SDGNSPFCLP<",
          "SDGNSPHBL",
          "SDGNSPHBL<",
          "SDGNSPHBL>",
          "SDGNSPLOGOC",
          "SDGNSPLOGT",
          "SDGNSPMIC",
          "SDGNSPMJTRM",
          "SDGNSPMOC",
          "SDGNSPMTLC",
          "SDGNSPSHAKE",
          "SDGNSPSTRS",
          "SDGNSPUSILL",
          "SDGNSPVIC",
          "SDGNSPVJTRM",
          "SDGNSPVOC"
      }}
    };
  }
}
