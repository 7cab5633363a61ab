/*
 * Remembers which note positions in a list are expanded, so the state can travel in a Parcel and
 * stay aligned when notes are removed. Each position maps to a boolean. The parcel holds only the
 * expanded positions, as a count followed by an int array. Of the list update callbacks, only
 * removal changes the stored positions.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Util;
using Android.Util;
using Java.Interop;
using Java.Lang;
using System.Collections.Generic;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class ExpansionModel : Object, IParcelable, IListUpdateCallback
    {
        //Key is position of note, value is true if expanded
        private SparseBooleanArray _expandedNotePosition;

        public ExpansionModel()
        {
            _expandedNotePosition = new SparseBooleanArray();
        }

        public void SetExpanded(int position)
        {
            _expandedNotePosition.Put(position, true);
        }

        public void SetCollapsed(int position)
        {
            _expandedNotePosition.Put(position, false);
        }

        public bool IsExpanded(int position)
        {
            // Positions never set read as false, meaning collapsed.
            return _expandedNotePosition.Get(position);
        }

        /// <summary>
        /// Android looks up a static CREATOR field to rebuild a parcelable; the attribute exposes
        /// this method's result under that name.
        /// </summary>
        [ExportField("CREATOR")]
        public static ExpansionModelCreator InitializeCreator()
        {
            return new ExpansionModelCreator();
        }

        public class ExpansionModelCreator : Object, IParcelableCreator
        {
            public Object CreateFromParcel(Parcel source)
            {
                var value = new ExpansionModel();
                // Reads the count written first and sizes the array to it, so the int array read
                // matches what WriteToParcel wrote.
                var expandedArray = new int[source.ReadInt()];
                source.ReadIntArray(expandedArray);

                foreach (var pos in expandedArray)
                {
                    value.SetExpanded(pos);
                }

                return value;
            }

            public Object[] NewArray(int size)
            {
                return new ExpansionModel[size];
            }
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            var expanded = new List<int>();
            // Collapsed entries are not written. On reading they are simply absent, which
            // IsExpanded treats the same as collapsed.
            for (var i = 0; i < _expandedNotePosition.Size(); i++)
            {
                if (_expandedNotePosition.ValueAt(i))
                {
                    expanded.Add(_expandedNotePosition.KeyAt(i));
                }
            }

            var expandedArray = expanded.ToArray();
            dest.WriteInt(expandedArray.Length);
            dest.WriteIntArray(expandedArray);
        }

        public void OnChanged(int position, int count, Object payload)
        {
        }

        public void OnInserted(int position, int count)
        {
        }

        public void OnMoved(int fromPosition, int toPosition)
        {
        }

        // Drop the removed note and shift the expanded state of all the notes after it.
        public void OnRemoved(int position, int count)
        {
            // The first removed position is deleted here; keys inside a range of more than one
            // removed item are skipped below.
            _expandedNotePosition.Delete(position);

            var shifted = new SparseBooleanArray();
            for (var i = 0; i < _expandedNotePosition.Size(); i++)
            {
                var key = _expandedNotePosition.KeyAt(i);
                if (!_expandedNotePosition.ValueAt(i) || (key >= position && key < position + count))
                {
                    continue;
                }

                // Later keys move down by the removed count. For example, with {0, 3, 4, 6}
                // expanded and 2 notes removed at position 3, keys 3 and 4 are dropped, 0 is kept
                // and 6 becomes 4.
                var newKey = key > position ? key - count : key;
                shifted.Put(newKey, true);
            }

            // Replaces the map with the shifted copy, which keeps only expanded positions.
            _expandedNotePosition = shifted;
        }
    }
}
