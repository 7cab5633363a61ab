/*
 * Gives templates three slicing properties on sequences, matched case-insensitively against the
 * property name. SubArrayIndexN returns the items from position N on. SubArrayCountN returns the
 * first N items. SubArraysN splits the items into lists of N. When a name matches but gives no
 * usable result, the method returns null and skips the base lookup. Objects that are not
 * IEnumerable<object>, and names that match none of the patterns, go to the default lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Jalterel.Core.Report.PDFMapping
{
    public class IEnumerableAdaptor : Antlr4.StringTemplate.Misc.ObjectModelAdaptor
    {
        /// <summary>
        /// The patterns are not anchored, so they match anywhere in the property name. Group 2
        /// holds the number. In this pattern the digit group is optional, so a bare "SubArrays"
        /// leaves it empty and TryParse fails.
        /// </summary>
        string subArrays = "(SubArrays)([0-9]+)*";
        string subArrayIndex = "(SubArrayIndex)([0-9]+)";
        string subArrayCount = "(SubArrayCount)([0-9]+)";
        public IEnumerableAdaptor()
            : base()
        {

        }
        public override object GetProperty(Antlr4.StringTemplate.Interpreter interpreter, Antlr4.StringTemplate.TemplateFrame frame, object o, object property, string propertyName)
        {
            IEnumerable<object> Enumerable;
            // Because of covariance, this test passes for sequences of reference types but not for
            // sequences of value types such as int, which fall through to the base lookup.
            if ((Enumerable = o as IEnumerable<object>) != null) {
                if (Regex.IsMatch(propertyName, subArrayIndex, RegexOptions.IgnoreCase)) {
                    int index;

                    if (Int32.TryParse(Regex.Match(propertyName, subArrayIndex, RegexOptions.IgnoreCase).Groups[2].Value, out index)) {
                        // An index at or past the end returns null instead of an empty list.
                        if (index < Enumerable.Count()) {

                            return Enumerable.SubArray(index).ToList();
                        }

                    }
                    return null;
                } else if (Regex.IsMatch(propertyName, subArrayCount, RegexOptions.IgnoreCase)) {
                    var m = Regex.Match(propertyName, subArrayCount, RegexOptions.IgnoreCase);
                    int count;
                    if (Enumerable.Count() > 0 && Int32.TryParse(m.Groups[2].Value, out count)) {
                        // The request is capped at the item count. For example, SubArrayCount9 on
                        // 4 items returns all 4. An empty sequence returns null.
                        count = count <= Enumerable.Count() ? count : Enumerable.Count();
                        return Enumerable.SubArray(0, count).ToList();
                    }
                    return null;
                } else if (Regex.IsMatch(propertyName, subArrays, RegexOptions.IgnoreCase)) {
                    var m = Regex.Match(propertyName, subArrays, RegexOptions.IgnoreCase);
                    uint count;
                    if (UInt32.TryParse(m.Groups[2].Value, out count)) {
                        // Chunks of equal size with a shorter last chunk. For example, SubArrays2
                        // on 5 items gives lists of 2, 2 and 1.
                        return Enumerable.SubLists(count);
                    }
                    return null;
                }

            }
            return base.GetProperty(interpreter, frame, o, property, propertyName);
        }
    }
}
