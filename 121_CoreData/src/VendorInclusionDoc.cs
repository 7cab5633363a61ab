/*
 * Holds a standalone VENDOR_INCLUSION document built from a byte array. It exposes a last-modified
 * timestamp and the set of included vendor IDs, which is stored as one comma-separated attribute
 * and parsed into integers on every read.
 */
using System;
using System.Linq;
using Core.Data.Res;
using Core.Sys;
using System.Text.RegularExpressions;

namespace Core.Data
{
    public class VendorInclusionDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VENDOR_INCLUSION");
        internal static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");
        internal static readonly XMLTag ATTR_INCLUDED = XMLTagStrings.GetTag("vendorIDs");

        public XWDateTime LastModified
        {
            get { return ReadDateTime(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }

        public int[] Included
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                // A missing or empty attribute skips parsing and falls through to the empty array.
                if (!String.IsNullOrEmpty(ReadString(ATTR_INCLUDED)))
                {
                    // Splits on commas and keeps only pieces made entirely of digits. For example
                    // "3,x,12, 7" gives [3, 12]: "x" fails the pattern, and " 7" fails because of
                    // its leading space.
                    return ReadString(ATTR_INCLUDED).Split(',').Where((id) => Regex.IsMatch(id, @"^\d+$")).Select(id => int.Parse(id)).ToArray();
                }
                // Returns an empty array rather than null, so callers can iterate without a null
                // check.
                return new int[] {};
            }
        }

        /// <summary>
        /// Loads the element straight from the bytes; the data is treated as compressed unless the
        /// caller passes false.
        /// </summary>
        public VendorInclusionDoc(byte[] bytes, bool compressed = true)
            : base(TAG_NAME)
        {
            Load(bytes, compressed);
        }
    }
}
