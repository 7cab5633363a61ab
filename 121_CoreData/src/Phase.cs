/*
 * Validates phase IDs against a lookup table and defines PhaseItem, a record with an ID, a
 * description and an int array Preds. PhaseItem converts to and from one line of text in the form
 * id|desc|preds, with Preds comma-separated and the marker <null> standing for a null value.
 * IsDifferent compares two items field by field and compares Preds through that same comma text,
 * so element order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Core.Sys;

namespace Core.Data
{
    public class Phase
    {
        /// <summary>
        /// Fallback ID that GetValidPhaseID returns for IDs it does not accept.
        /// </summary>
        public const int MiscPhaseID = 112;

        /// <summary>
        /// Under IsEldaVio the ID is returned unchanged. Otherwise a null table, or an ID the
        /// table lacks, gives MiscPhaseID; for example 999 becomes 112.
        /// </summary>
        public static int GetValidPhaseID(int phaseID, Dictionary<int, PhaseItem> phases)
        {
            if (BuildType.IsEldaVio)
                return phaseID;
            if (phases != null && phases.ContainsKey(phaseID))
                return phaseID;
            return MiscPhaseID;
        }
    }


    [Serializable, DataContract(Name = "PhaseItem"), KnownType(typeof(int[]))]
    public class PhaseItem
    {
        int _phaseID;
        string _desc;
        [NotNull] int[] _preds;

        public PhaseItem() { }
        /// <summary>
        /// A null preds string, or one equal to the marker, leaves an empty array rather than null.
        /// </summary>
        public PhaseItem(int phaseID, string desc, [NotNull] string preds)
        {
            _phaseID = phaseID;
            _desc = desc;
            _preds = StringToIntArray(preds) ?? new int[0];
        }

        public PhaseItem([NotNull] PhaseItem peer)
        {
            _phaseID = peer._phaseID;
            _desc = peer._desc;
            // Copies Preds into a new array so later changes to one item's array do not show in
            // the other. When peer has null Preds, the copy keeps null.
            if (peer._preds != null)
                _preds = new List<int>(peer._preds).ToArray();
        }

        [DataMember]
        public int PhaseID { get { return _phaseID; } set { _phaseID = value; } }

        [DataMember]
        public string Desc { get { return _desc; } set { _desc = value; } }

        [DataMember, NotNull]
        public int[] Preds { get { return _preds; } set { _preds = value; } }


        const string NULL = "<null>";

        /// <summary>
        /// Splits on commas, skips empty pieces, and silently drops pieces that do not parse as
        /// int. For example "3,,x,5" gives [3, 5]. A null string or the marker gives null.
        /// </summary>
        static int[] StringToIntArray(string text)
        {
            if (text == null || text == NULL)
                return null;
            var values = new List<int>();
            var items = text.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in items)
            {
                int v;
                if (!string.IsNullOrEmpty(s) && int.TryParse(s, out v))
                    values.Add(v);
            }
            return values.ToArray();
        }

        /// <summary>
        /// Joins with commas and no trailing separator, so [3, 5] gives "3,5" and an empty array
        /// gives "". A null array gives the marker.
        /// </summary>
        static string IntArrayToString(int[] ints)
        {
            if (ints == null)
                return NULL;
            var result = new StringBuilder();
            for (int i = 0; i < ints.Length; ++i)
            {
                result.Append(ints[i]);
                if (i + 1 == ints.Length)
                    break;
                result.Append(",");
            }
            return result.ToString();
        }

        public static PhaseItem FromString(string text)
        {
            if (text == null || text == NULL)
                return null;
            // Exactly three '|'-separated fields are required. A description that itself contains
            // '|' yields more fields and makes the result null.
            var items = text.Split(new [] {'|'});
            if (items.Length != 3)
                return null;
            int phaseID;
            if (!int.TryParse(items[0], out phaseID))
                return null;
            var desc = items[1];
            if (desc == NULL)
                desc = null;
            return new PhaseItem() {
                PhaseID = phaseID,
                Desc = desc,
                Preds = StringToIntArray(items[2])
            };
        }

        static string ToString(PhaseItem value)
        {
            if (value == null)
                return NULL;
            // A null Desc is written as the marker, so an item with ID 4, no description and Preds
            // [1, 2] becomes "4|<null>|1,2".
            return string.Format("{0}|{1}|{2}", value.PhaseID, value.Desc ?? NULL, IntArrayToString(value.Preds) ?? NULL);
        }

        public override string ToString()
        {
            return ToString(this) ?? NULL;
        }

        /// <summary>
        /// Two nulls count as equal, and a single null counts as different.
        /// </summary>
        public static bool IsDifferent(PhaseItem a, PhaseItem b)
        {
            if (a == null)
                return b != null;
            if (b == null)
                return true;
            if (a.PhaseID != b.PhaseID)
                return true;
            if (a.Desc != b.Desc)
                return true;
            // A null array against a non-null one, even an empty one, counts as different. Two
            // nulls fall through to the text comparison, where both render as the marker and
            // compare equal.
            if (a.Preds == null || b.Preds == null)
            {
                if (a.Preds != b.Preds)
                    return true;
            }
            // [1, 2] and [1, 2] compare equal; [1, 2] and [2, 1] do not.
            return IntArrayToString(a.Preds) != IntArrayToString(b.Preds);
        }
    }

}
