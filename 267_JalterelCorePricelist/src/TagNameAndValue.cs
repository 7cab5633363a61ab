/*
 * Name/value pair with a compact list text form, where pairs are separated by ',' and a name is
 * separated from its value by '|'. ListFromString parses that form and ListToString writes it,
 * with no escaping, so a ',' or '|' inside a name or value splits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Pricelist
{
    public class TagNameAndValue
    {
        public TagNameAndValue() {}

        /// <summary>
        /// The name of the tag
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The value of the tag.  It is a string, just keep that in mind.
        /// </summary>
        public string Value { get; set; }

        public static List<TagNameAndValue> ListFromString(string raw)
        {
            // Empty parts are dropped at both splits. So "A|1,,B" gives A with value 1 and B with
            // a null value, "|x" gives a pair named "x", and parts after the second are ignored.
            IEnumerable<string[]> dividedList = raw.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries));

            List<TagNameAndValue> returnList = new List<TagNameAndValue>();
            foreach (string[] pair in dividedList)
            {
                if (pair.Length == 1)
                {
                    returnList.Add(new TagNameAndValue() {Name = pair[0]});
                }
                else
                {
                    // An entry that is only "|" splits into no parts and is skipped.
                    if (pair.Length > 1)
                    {
                        returnList.Add(new TagNameAndValue() { Name = pair[0], Value = pair[1] });
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Writes each Name and adds "|Value" only for a non-empty value, then trims the trailing
        /// commas. For example, A=1 and B with no value give "A|1,B". An empty Value therefore
        /// reads back as null.
        /// </summary>
        public static string ListToString(List<TagNameAndValue> raw)
        {
            string returnString = "";
            foreach (TagNameAndValue tagNameAndValue in raw)
            {
                returnString += tagNameAndValue.Name;
                if (!string.IsNullOrEmpty(tagNameAndValue.Value))
                {
                    returnString += "|" + tagNameAndValue.Value;
                }
                returnString += ",";
            }

            return returnString.TrimEnd(new char[1] {','});
        }
    }
}
