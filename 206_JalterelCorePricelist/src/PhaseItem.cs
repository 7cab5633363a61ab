/*
 * Holds a phase ID, a description and the IDs of predecessor phases. It is serializable by data
 * contract and also as pipe-delimited text "ID|Desc|Preds", with Preds comma-separated and null
 * written as "<null>". ToString writes that text and FromString parses it back, returning null on
 * any malformed input. IsDifferent compares two items field by field; predecessor lists are
 * compared through their text form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Jalterel.Core.Pricelist
{
    [DataContract()]
    public class PhaseItem
    {
        // contract members
        private int _phaseID;
        private string _desc;
        private int[] _preds;

        // serializing constants
        private const string NULL = "<null>"; // only used for serializing to string

        public PhaseItem()
        {
        }

        public PhaseItem(int phaseID, string desc, string preds)
        {
            _phaseID = phaseID;
            _desc = desc;
            // Null or "<null>" input gives an empty array here rather than null; "12,13," gives
            // [12, 13].
            _preds = StringToIntArray(preds) ?? new int[0];
        }

        public PhaseItem(PhaseItem peer)
        {
            _phaseID = peer._phaseID;
            _desc = peer._desc;
            if (peer._preds != null)
            {
                // The predecessor array is copied, so changing the new item's array does not alter
                // the peer's; a peer with null Preds leaves this copy null.
                _preds = new List<int>(peer._preds).ToArray();
            }
        }

        [DataMember()]
        public int PhaseID
        {
            get { return _phaseID; }
            set { _phaseID = value; }
        }
        [DataMember()]
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }
        [DataMember()]
        public int[] Preds
        {
            get { return _preds; }
            set { _preds = value; }
        }
        /// <summary>
        /// Converts a string like "12,13," to an array of 12, 13
        /// </summary>
        private static int[] StringToIntArray(string text)
        {
            if (text == null || text == PhaseItem.NULL)
            {
                return null;
            }

            List<int> list = new List<int>();

            // Dropping empty entries lets a trailing comma pass. Pieces that int.TryParse rejects
            // are skipped silently, so "1,x,3" yields [1, 3].
            string[] strings = text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var s in strings)
            {
                int value;
                if (!string.IsNullOrEmpty(s) && int.TryParse(s, out value))
                {
                    list.Add(value);
                }
            }

            return list.ToArray();
        }

        private static string IntArrayToString(int[] ints)
        {
            if (ints == null)
            {
                // Null is written as "<null>" while an empty array is written as "", so the two
                // stay distinct after a round trip.
                return PhaseItem.NULL;
            }

            StringBuilder result = new StringBuilder();

            // Commas go only between elements: [12, 13] becomes "12,13" and [7] becomes "7".
            for (int i = 0; i < ints.Length; i++)
            {
                result.Append(ints[i]);
                if (i == ints.Length - 1)
                {
                    break; // there is no need to add a split after the last element
                }
                result.Append(",");
            }

            return result.ToString();
        }

        public static PhaseItem FromString(string text)
        {
            if (text == null || text == PhaseItem.NULL)
            {
                return null;
            }

            string[] strings = text.Split(new char[] { '|' });

            // Exactly three fields are required. Any other number of '|'-separated parts, for
            // example from a description that itself contains '|', makes the result null.
            if (strings.Length != 3)
            {
                return null;
            }

            int phaseID;
            if (!int.TryParse(strings[0], out phaseID))
            {
                return null;
            }

            string desc = strings[1];
            // The null marker in the description field decodes back to a null Desc.
            if (desc == PhaseItem.NULL)
            {
                desc = null;
            }

            return new PhaseItem()
            {
                PhaseID = phaseID,
                Desc = desc,
                Preds = StringToIntArray(strings[2])
            };
        }

        private static string ToString(PhaseItem value)
        {
            if (value == null)
            {
                return NULL;
            }
            // For example, PhaseID 3, Desc "Frame" and Preds [1, 2] give "3|Frame|1,2".
            return string.Format("{0}|{1}|{2}",
                value.PhaseID,
                value.Desc ?? NULL,
                IntArrayToString(value.Preds) ?? NULL);
        }

        public override string ToString()
        {
            return ToString(this) ?? NULL;
        }

        public static bool IsDifferent(PhaseItem a, PhaseItem b)
        {
            // Two null items are not different; exactly one null item is.
            if (a == null)
            {
                return b != null;
            }
            else if (b == null)
            {
                return true;
            }
            else
            {
                if (a.PhaseID != b.PhaseID)
                {
                    return true;
                }

                // String inequality compares by value and case, and treats two null descriptions
                // as equal.
                if (a.Desc != b.Desc)
                {
                    return true;
                }

                // If exactly one side has null Preds the items differ; if both are null, the text
                // comparison below sees "<null>" on each side and reports no difference.
                if (a.Preds == null || b.Preds == null)
                {
                    if (a.Preds != b.Preds)
                    {
                        return true;
                    }
                }

                // The lists are compared through their text, so order matters: [1, 2] and [2, 1]
                // differ, while [1, 2] and [1, 2] do not.
                return IntArrayToString(a.Preds) != IntArrayToString(b.Preds);
            }
        }
    }
}
