/*
 * Extends List<SktID> with helpers for ordered ids: unique appends, wrap-around indexing, and
 * insertion, replacement and removal keyed by an existing id or by a position. Lookups by id use
 * IndexOf, so when an id repeats they act on its first occurrence. Methods that find nothing
 * return (SktID)0, false or -1. The insert-by-id helpers instead append at the end.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
    [Serializable]
    public class SktIDs : List<SktID>
    {
        /// <summary>
        /// CopyFrom clears the list and then adds every id of the source. A null source leaves the
        /// list empty.
        /// </summary>
        public SktIDs(SktIDs copyFrom) : this()
        {
            CopyFrom(copyFrom);
        }

        public SktIDs(params SktID[] ids)
        {
            foreach (SktID id in ids)
            {
                Add(id);
            }
        }

        public SktIDs(IEnumerable<SktID> ids):this()
        {
            foreach (SktID id in ids)
            {
                Add(id);
            }
        }

        public void AppendSetUnique(SktIDs ids)
        {
            foreach (SktID id in ids)
            {
                AppendUnique(id);
            }
        }

        /// <summary>
        /// Adds the id only when it is absent. The result is true whether or not anything was
        /// added.
        /// </summary>
        public bool AppendUnique(SktID id)
        {
            if (!Contains(id))
            {
                Add(id);
            }

            return true;
        }

        /// <summary>
        /// Wraps position into range through CircIndex. An empty list returns (SktID)0.
        /// </summary>
        public SktID CircGetID(int position)
        {
            _ = Count;
            int circIndex = CircIndex(position);
            if (circIndex == -1)
            {
                return (SktID) 0;
            }

            return this[circIndex];
        }

        /// <summary>
        /// Maps any integer onto 0..Count-1. With Count 4, position 5 gives 1. Position -1 gives -1
        /// % 4 = -1, and adding 4 gives 3. Returns -1 when the list is empty.
        /// </summary>
        public int CircIndex(int position)
        {
            if (Count == 0)
            {
                return -1;
            }

            int circIndex = position % Count;
            if (circIndex < 0)
            {
                circIndex += Count;
            }

            return circIndex;
        }

        public void CopyFrom(SktIDs ids)
        {
            Clear();
            if (ids != null)
            {
                AddRange(ids);
            }
        }

        public SktID GetLast()
        {
            if (!IsEmpty())
            {
                return this[Count - 1];
            }

            return (SktID) 0;
        }

        /// <summary>
        /// Returns the id after the first occurrence of current. The last element, or an id not in
        /// the list, gives (SktID)0.
        /// </summary>
        public SktID GetNext(SktID current)
        {
            int currentIndex = IndexOf(current);
            if (currentIndex >= 0 && currentIndex < Count - 1)
            {
                return this[currentIndex + 1];
            }

            return (SktID) 0;
        }

        public bool Replace(SktID oldID, SktID newID)
        {
            int index = IndexOf(oldID);
            if (index >= 0)
            {
                this[index] = newID;
                return true;
            }

            return false;
        }

        /// <summary>
        /// When existingID is absent, newID is appended at the end instead.
        /// </summary>
        public void InsertBefore(SktID newID, SktID existingID)
        {
            int index = IndexOf(existingID);
            if (index >= 0)
            {
                Insert(index, newID);
            }
            else
            {
                Add(newID);
            }
        }

        public void InsertAfter(SktID newID, SktID existingID)
        {
            int index = IndexOf(existingID);
            if (index >= 0)
            {
                Insert(index + 1, newID);
            }
            else
            {
                Add(newID);
            }
        }

        /// <summary>
        /// Negative positions append at the end. Any other position goes straight to List.Insert,
        /// which accepts only 0..Count.
        /// </summary>
        public void InsertBeforePos(SktID newID, int position)
        {
            if (position >= 0)
            {
                Insert(position, newID);
            }
            else
            {
                Add(newID);
            }
        }

        public bool IsEmpty()
        {
            return Count == 0;
        }

        /// <summary>
        /// Order-sensitive: the counts must match and the ids must be equal at each index.
        /// </summary>
        public bool IsEqual(SktIDs srcObj)
        {
            if (Count != srcObj.Count)
            {
                return false;
            }

            for (int i = 0; i < Count; i++)
            {
                if (this[i] != srcObj[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that the counts match and that each id here appears somewhere in peer. Repeats
        /// are not counted, so {1,1,2} and {1,2,2} compare equal.
        /// </summary>
        public bool IsEqualIgnoreSequence(SktIDs peer)
        {
            if (Count != peer.Count)
            {
                return false;
            }

            foreach (SktID id in this)
            {
                bool found=false;
                foreach (SktID peerID in peer)
                {
                    if (id == peerID)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes only the first occurrence of id.
        /// </summary>
        public void RemoveID(SktID id)
        {
            Remove(id);
        }

        public void RemoveLast()
        {
            if (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }

        public bool RemovePos(int position)
        {
            if (position >= 0 && position < Count)
            {
                RemoveAt(position);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces oldID with the whole newIDs sequence at the same index: replacing 7 in {5,7,9}
        /// with {1,2} gives {5,1,2,9}.
        /// </summary>
        public bool ReplaceID(SktID oldID, SktIDs newIDs)
        {
            int index = IndexOf(oldID);
            if (index == -1)
            {
                return false;
            }

            RemoveAt(index);
            InsertRange(index, newIDs);
            return true;
        }

        public bool ReplaceID(SktID oldID, SktID newID)
        {
            int index = IndexOf(oldID);
            if (index == -1)
            {
                return false;
            }

            this[index] = newID;
            return true;
        }

        /// <summary>
        /// Pads with (SktID)0 until the position exists, then overwrites it: on {4}, SetID(2, 8)
        /// gives {4,0,8}.
        /// </summary>
        public bool SetID(int position, SktID ID)
        {
            while (position >= Count)
            {
                Add(0);
            }
            
            this[position] = ID;
            return true;
        }
        
    }
}
