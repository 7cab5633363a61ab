/*
 * Stores up to a fixed number of PhaseLevelItem entries in an array kept sorted by phase ID, so
 * that Find can binary-search it. Add refuses entries once the constructor's capacity is reached,
 * ignores IDs already present and re-sorts after each insert. SortByKey first builds every item's
 * key from its predecessors, then reorders the array by key and clears the sorted-by-ID flag. The
 * next Add or Find sees that flag and restores ID order first. Unfilled slots stay null, and both
 * comparers place nulls last.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Busi.EstimateData
{
    public class PhaseLevelData
    {
        PhaseLevelItem[] _phaseLevData;
        int _count;
        int _size;
        /// <summary>
        /// True while the array is in phase-ID order, which Find's binary search requires.
        /// </summary>
        bool _isSortedByPhaseID = true;

        public int Count { get { return _count; } }

        public PhaseLevelData(int size)
        {
            _size = size;
            _phaseLevData = new PhaseLevelItem[_size];
        }
   
        public bool Add(int phaseID, int predID, string szDesc)
        {
            return Add(phaseID, predID, szDesc, 0, 0, 0, false);            
        }


        /// <summary>
        /// Capacity is checked before the duplicate test. A duplicate ID on a full store therefore
        /// returns false, while on a store with room it returns true without changing anything.
        /// </summary>
        public bool Add(int phaseID, int predID, string szDesc, double laborHours, 
                                double totlabHR, int level, bool levelCalc)
        {
            if (_isSortedByPhaseID == false)
            {
                SortByID();
            }           

            if (_count >= _size)
            {
                return false;
            }


            if (this.Find(phaseID) == null)
            {
                PhaseLevelItem p = 
                    new PhaseLevelItem(phaseID, predID, level, levelCalc, laborHours, totlabHR, szDesc);
                _phaseLevData[_count] = p;                
                _count += 1;
                // The new item lands at index _count, after the earlier items, so re-sorting
                // restores ID order for the next binary search.
                SortByID();                
            }                       

            return true;
        }

        public PhaseLevelItem Find(int phaseID)
        {
            if (_isSortedByPhaseID == false)
            {
                SortByID();
            }                         
                       
            PhaseLevelItem dummy = new PhaseLevelItem();
            dummy.PhaseID = phaseID;

            // Searches the whole array, null tail included, which works because CompareSortByID
            // orders nulls after every item. Only the probe's PhaseID is compared.
            int index = Array.BinarySearch(_phaseLevData, dummy, new CompareSortByID());
            PhaseLevelItem p = null;            
            if (index >= 0)
            {
                p = _phaseLevData[index];
            }

            return p;
        }

        /// <summary>
        /// Checked against the array length, not Count, so an index from Count up to size returns a
        /// null slot, and a negative index throws. Which item sits at i depends on the last sort.
        /// </summary>
        public PhaseLevelItem GetItem(int i)
        {
            if (i < _phaseLevData.Length)
            {
                return _phaseLevData[i];
            }

            return null;
        }

        public void SortByID()
        {
            Array.Sort(_phaseLevData, new CompareSortByID());
            _isSortedByPhaseID = true;
        }

        public void SortByKey()
        {
            if (_isSortedByPhaseID == false)
            {
                SortByID();
            }   
            
            //Assign keys
            for (int i = 0; i < _count; i++)
            {
                // Called for its side effect of filling each item's Key. It must run while the
                // array is in ID order, because GetPhaseKey relies on Find.
                string s = GetPhaseKey(_phaseLevData[i].PhaseID);
            }
                
            // Key order places each phase right after the phases whose keys prefix its own.
            Array.Sort(_phaseLevData, new CompareSortByKey());
            _isSortedByPhaseID = false;
        }

        /// <summary>
        /// A phase without a key gets each predecessor's full key followed by its own Desc. An
        /// existing key is returned unchanged, so shared predecessors are built once and ROOT_ID
        /// yields an empty string. Example: phase 1 (root, "Site") gets "Site" padded to 30 plus
        /// the divider. Phase 2, with predecessor 1 and "Frame", gets that key followed by "Frame"
        /// padded to 30 plus the divider.
        /// </summary>
        private string GetPhaseKey(int phaseID)
        {           
            string szKey = "";
            if (phaseID != PhaseLevelItem.ROOT_ID)
            {
                PhaseLevelItem p = this.Find(phaseID);
                if (p.Key == null || p.Key.Trim().Length == 0)
                {
                    foreach (int predID in p.Preds)
                    {
                        p.AppendKey(GetPhaseKey(predID));                        
                    }
                    
                    p.AppendKey(p.Desc);                    
                }

                szKey = p.Key;
            }
            return szKey;
        }
    }

    class CompareSortByID : IComparer<PhaseLevelItem>
    {
        public int Compare(PhaseLevelItem elem1, PhaseLevelItem elem2)
        {
            if (elem1 == null)
            {
                if (elem2 == null)
                {
                    return 0;
                }
                return 1;
            }
            else if (elem2 == null)
            {
                return -1; 
            }

            
            int ret = 0;
            int id = elem1.PhaseID;
            int other_id = elem2.PhaseID;
            if (id < other_id)
            {
                ret = -1;
            }
            else if (id > other_id)
            {
                ret = 1;
            }
            
            return ret;
        }
    }


    public class CompareSortByKey : System.Collections.IComparer
    {
        /// <summary>
        /// Nulls sort last, as in CompareSortByID. If the first element is a PhaseLevelItem, the
        /// second is cast to one too. Two strings compare directly as keys, and any other type
        /// reports greater.
        /// </summary>
        public int Compare(object elem1, object elem2) 
	    {
            if (elem1 == null)
            {
                if (elem2 == null)
                {
                    return 0;
                }
                return 1;
            }
            else if (elem2 == null)
            {
                return -1; 
            }

            if (elem1 is PhaseLevelItem)
            {
                PhaseLevelItem p = (PhaseLevelItem)elem1;
                PhaseLevelItem op = (PhaseLevelItem)elem2;
                return string.Compare(p.Key, op.Key);
            }
            else if (elem1 is string)
            {
                //It is a key
                return string.Compare((string)elem1, (string)elem2);
            }
            return 1;            
	    }
    }
}
