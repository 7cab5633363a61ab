/*
 * Parses and writes a comma-separated list of codes, where each code can be followed by a pipe and
 * a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist
{
  public class ItemCodeAndValue
  {
    public string Code { get; set; }
    public string Value { get; set; }

    /// <summary>
    /// Empty pieces are dropped at both split levels. So "X|1,,Y" gives X with value 1 and Y with
    /// no value, "|B" gives code B, and anything after a second pipe is ignored. A null raw throws.
    /// </summary>
    public static List<ItemCodeAndValue> ListFromString(string raw)
    {
      // ratingFactorAndCode = code [| value] (, code [| value])* and so on
      IEnumerable<string[]> codesAndValues = (from s in raw.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) select s.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));

      List<ItemCodeAndValue> iCAVList = new List<ItemCodeAndValue>();

      foreach (string[] rfacSet in codesAndValues)
      {
        if (rfacSet.Length == 1)
        {
          iCAVList.Add(new ItemCodeAndValue { Code = rfacSet[0] });
        }
        else if (rfacSet.Length > 1)
        {
          iCAVList.Add(new ItemCodeAndValue { Code = rfacSet[0], Value = rfacSet[1] });
        }
      }

      return iCAVList;
    }

    /// <summary>
    /// Example: X with value 1 and Y with no value give "X|1,Y". A null or empty Value writes the
    /// code alone.
    /// </summary>
    public static string ListToString(List<ItemCodeAndValue> raw)
    {
      string codesAndValues = "";

      foreach(ItemCodeAndValue iCAV in raw)
      {
        codesAndValues += iCAV.Code;

        if (!string.IsNullOrEmpty(iCAV.Value))
        {
          codesAndValues += "|" + iCAV.Value;
        }

        codesAndValues += ",";
      }
      // clean off the trailing comma
      return codesAndValues.TrimEnd(',');
    }
  }
}
