/*
 * Holds an ordered list of measurements collected from sketch objects and runs the steps that turn
 * raw measurements into drawable ones. StandardInit drives the order: refresh values, merge
 * coalesceable pairs, drop duplicates, assign stacking offsets to linear measurements, then freeze
 * them as static. Display filters by view type and either hands the whole collection to a renderer
 * or draws those that CanDisplay accepts, and Select gathers hits under a point. A cached offset
 * list is shared state: Clear, and so Coalesce, resets it to null, which makes the next SetOffsets
 * recompute every linear offset index.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    [Serializable]
    public class Measurements
    {
        #region Members

        /// <summary>
        /// Null means offsets have not been computed since the last Clear; SetOffsets uses that to
        /// decide whether to reset and restack linear measurements.
        /// </summary>
        private List<int> _offsetAmts;
        private readonly List<Measurement> _list = new List<Measurement>();

        #endregion

        public Measurements()
        {
        }

        public Measurements(Measurement[] list)
        {
            foreach (var msr in list)
            {
                _list.Add(msr);
            }
        }

        public override string ToString()
        {
            return string.Format("Measurements Count: {0}, offset counts: {1}", _list.Count, _offsetAmts != null ? _offsetAmts.Count : 0);
        }

        /// <summary>
        /// Deep copy: each measurement is duplicated through CreateCopy. The offset list is copied
        /// by value when non-empty, and otherwise left null so a later SetOffsets recomputes.
        /// </summary>
        public void CopyFrom(Measurements source)
        {
            _list.Clear();
            for (int i = 0; i < source._list.Count; i++)
            {
                _list.Add(source._list[i].CreateCopy());
            }
            if (source._offsetAmts != null && source._offsetAmts.Count > 0)
            {
                if (_offsetAmts == null)
                {
                    _offsetAmts = new List<int>();
                }
                _offsetAmts.Clear();
                _offsetAmts.AddRange(source._offsetAmts);
            }
            else
            {
                _offsetAmts = null;
            }
        }

        #region Accessors

        public Measurement this[int i]
        {
            get
            {
                return _list[i];
            }

            set
            {
                _list[i] = value;
            }
        }

        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        #endregion

        #region Container

        public void Add(Measurement itm)
        {
            _list.Add(itm);
        }

        /// <summary>
        /// Membership uses List.Contains, so adding the same item twice leaves a single entry.
        /// </summary>
        public void AddUnique(Measurement itm)
        {
            if (!_list.Contains(itm))
            {
                _list.Add(itm);
            }
        }

        public void Clear()
        {
            // Dropping the offset cache here means anything that clears and refills, such as
            // Coalesce, forces fresh offsets.
            _offsetAmts = null;
            _list.Clear();
        }

        public bool Contains(Measurement itm)
        {
            return _list.Contains(itm);
        }

        public void AddRange(Measurements list)
        {
            // Adds the other collection's references, not copies; both collections then share the
            // same measurement objects.
            _list.AddRange(list._list);
        }

        public void Insert(int ind, Measurement itm)
        {
            _list.Insert(ind, itm);
        }

        public void RemoveAt(int ind)
        {
            _list.RemoveAt(ind);
        }

        public void Remove( Measurement itm)
        {
            _list.Remove(itm);
        }

        #endregion

        #region Utility

        public void SetStatic(bool flag)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].SetStatic(flag);
            }
        }

        public void SetTextOnly(bool flag)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].SetTextOnly(flag);
            }
        }

        public void SetEditable(bool flag)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].SetEditable(flag);
            }
        }
        public void SetCoalescable(bool flag)
        {
            _list.ForEach(msr => msr.SetCoalesceable(flag));
        }

        public void SetHighlighted(bool flag)
        {
            _list.ForEach(msr => msr.SetHighlighted(flag));
        }
        
        #endregion

        #region Process

        public void StandardInit()
        {
            StandardInit(true);
        }

        public void StandardInit(bool setStatic)
        {
            StandardInit(setStatic, true);
        }

        /// <summary>
        /// Order matters: values are refreshed before merging, duplicates are found only among
        /// survivors of coalescing, and offsets are assigned last so overlaps are judged on the
        /// final set.
        /// </summary>
        public void StandardInit(bool setStatic, bool setOffsets)
        {
            Update();
            Coalesce();
            RemoveDuplicates();
            if (setOffsets)
            {
                SetOffsets();
            }
            if (setStatic)
            {
                SetStatic(true);
            }
        }

        public void Update()
        {
            for (int i = 0; i < Count; i++)
            {
                // The result is discarded; each measurement is asked for its 2D value before the
                // merge and duplicate tests run.
                this[i].GetValue(false);
            }
        }

        public void Transform(Transform transform)
        {
            Transform(transform, null);
        }

        public void Transform(Transform transform, Measurements pSrc)
        {
            for (int i = 0; i < Count; i++)
            {
                Measurement msr = this[i];
                // Pairs items by index with the source list; when there is no source or it is
                // shorter, the remaining items use the plain transform.
                if (pSrc == null || pSrc.Count <= i)
                {
                    msr.Transform(transform);
                }
                else
                {
                    msr.Transform(transform, pSrc[i]);
                }
            }
        }

        #endregion

        /// <summary>
        /// Merges coalesceable measurements pairwise. orderList[i] starts as the candidates after
        /// i, e.g. three items give [[1,2],[2],[]]. When item loc absorbs item i, orderList[i]
        /// becomes [-1, loc] and the scan restarts from 0. Merged entries are then skipped, and any
        /// later reference to them is redirected to the absorbing item. Only measurements left in
        /// mmts survive.
        /// </summary>
        public void Coalesce()
        {
            int i, j;
            List<List<int>> orderList = new List<List<int>>();
            Measurements coalesceMmts = new Measurements();
            Measurements mmts = new Measurements();
            Measurements removedMmts = new Measurements();
            // Copy any measurement that could coalesce
            for (i = 0; i < Count; i++)
            {
                Measurement msr = this[i];
                if (msr.IsCoalesceable())
                {
                    coalesceMmts.Add(msr);
                }
            }
            // Init the orderList by getting a list that contains a descending list of all measurements that could possibly coalesce.
            for (i = 0; i < coalesceMmts.Count; i++)
            {
                List<int> list = new List<int>();
                for (j = i + 1; j < coalesceMmts.Count; j++)
                {
                    list.Add(j);
                }
                orderList.Add(list);
            }
            // Copy the measurements into two places.  One will be destructively manipulated
            mmts.AddRange(this);
            for (i = 0; i < coalesceMmts.Count; i++)
            {
                List<int> plist = orderList[i];
                if (plist.Count > 0 && plist[0] != -1)		// If this item has already been removed don't even do it.
                {
                    for (j = 0; j < plist.Count; j++)
                    {
                        int loc = plist[j];
                        List<int> ref_list = orderList[loc];
                        // Each marker points to a higher index than the merged entry, so following
                        // them always ends.
                        while (ref_list.Count > 0 && ref_list[0] == -1)
                        {	// Find the real measurement we will try and coalesce with - which is no longer than the item in the list.
                            loc = ref_list[1];	// 0 means removed item, through normal runs the 1 * * item will be the good one.
                            plist[j] = loc;
                            ref_list = orderList[loc];
                        }
                        Measurement msr0 = coalesceMmts[i];
                        Measurement msr1 = coalesceMmts[loc];
                        bool deleteFirst;
                        // A false result with deleteFirst set keeps loc in plist, so the pair is
                        // retried after a later merge restarts the scan.
                        if (msr1.Coalesce(msr0, out deleteFirst))
                        {
                            // Move the removed item to the coaleasced list.
                            mmts.Remove(msr0);
                            removedMmts.Add(msr0);
                            // We modified a linear measurement, make sure we remove it from the 
                            // other inter-dependant measurements.
                            if (msr1.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR)
                            {
                                ((LinearMeasurement)msr0).RemoveFromAllSharedMsrs();
                            }
                            // Set the orderList so this one will never see another operation and will be skipped over.
                            plist.Clear();
                            plist.Add(-1);
                            plist.Add(loc);
                            // Setting i to -1 makes the loop increment restart at 0, so earlier
                            // items are tried again against the changed msr1.
                            i = -1;
                            break;
                        }
                        if (!deleteFirst)
                        {    // Remove the item from the order list, and continue with the loop.  
                            plist.RemoveAt(j--);
                        }
                    }
                }
            }
            // Clear also nulls the offset cache before the survivors are put back.
            Clear();
            AddRange(mmts);
        }

        /// <summary>
        /// Pairwise scan: deleteMe true drops the earlier item and false drops the later one. After
        /// removing the earlier item, i is stepped back and the inner loop restarts. After removing
        /// the later one, j is stepped back so the item that slid into that slot is tested too.
        /// </summary>
        public void RemoveDuplicates()
        {
            for (int i = 0; i < Count; i++)
            {
                for (int j = i + 1; j < Count; j++)
                {
                    bool deleteMe;
                    if (this[i].IsDuplicate(this[j], out deleteMe))
                    {
                        Measurement m_old = this[deleteMe ? i : j];
                        Measurement m_keep = this[deleteMe ? j : i];
                        RemoveAt(deleteMe ? i : j);

                        // We just removed a linear measurement, make sure we adjust the 
                        // other inter-dependant measurements.
                        if (m_keep.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR)
                        {
                            ((LinearMeasurement)m_keep).MergeDuplicateMsrSharedOffsets((LinearMeasurement)m_old);
                        }

                        // Do not delete the old measurement because it is part of the shared offsets list we just copied.
                        if (deleteMe)
                        {
                            i--;
                            break;
                        }
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Collects one linear measurement per shared-offset group and resets its OffsetIndex to 0,
        /// but only when no offsets are cached. With a cache present the collected list stays empty
        /// and nothing is restacked.
        /// </summary>
        public void SetOffsets()
        {
            Measurements remove_mmts = new Measurements();

            if (_offsetAmts == null)
            {
                _offsetAmts = new List<int>(3);

                for (int i = 0; i < Count; i++)
                {
                    if (this[i].GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR)
                    {
                        LinearMeasurement ml = (LinearMeasurement)this[i];
                        bool alreadyUsedIt = false;

                        // A measurement whose shared partner is already collected is skipped, so
                        // each group is stacked once.
                        if (ml.HasSharedOffsetMsrs)
                        {
                            foreach (LinearMeasurement msr in ml.SharedOffsetMsrs)
                            {
                                if (remove_mmts.Contains(msr))
                                {
                                    alreadyUsedIt = true;
                                    break;
                                }
                            }
                        }
                        if (!alreadyUsedIt)
                        {
                            ml.OffsetIndex = 0;
                            remove_mmts.Add(ml);
                        }
                    }
                };
            }
            remove_mmts.SetOffsets(_offsetAmts);
        }

        /// <summary>
        /// Assumes every item is a LinearMeasurement and removes items from this collection as it
        /// goes. For each overlapping pair found by GetOffset, the one do_top selects moves up one
        /// offset level into reMmts, and reMmts is stacked again recursively. E.g. with A, B and C
        /// all overlapping and the second of each pair bumped, B and C reach level 1, then B
        /// against C lifts C to 2.
        /// </summary>
        public void SetOffsets(List<int> offsetAmts)
        {
            int i, j;
            Measurements reMmts = new Measurements();

            for (i = 0; i < Count; i++)
            {
                LinearMeasurement ma = (LinearMeasurement)this[i];
                for (j = i + 1; j < Count; j++)
                {
                    LinearMeasurement mb = (LinearMeasurement)this[j];
                    bool do_top = false;
                    if (ma.GetOffset(mb, ref do_top))
                    {
                        if (do_top)
                        {
                            mb.OffsetIndex += 1;
                            reMmts.Add(mb);
                            this.RemoveAt(j--);
                        }
                        else
                        {
                            ma.OffsetIndex += 1;
                            reMmts.Add(ma);
                            // Removing ma shifts the list, so i is stepped back and the inner loop
                            // abandoned; the next item is then tested from ma's old index.
                            this.RemoveAt(i--);
                            break;
                        }
                    }
                }
            }
            // Recursion stops when at most one measurement was bumped, since a single item has
            // nothing left to overlap.
            if (reMmts.Count > 1)
            {
                reMmts.SetOffsets(offsetAmts);
            }
        }

        /// <summary>
        /// Returns the measurements to draw, in order. Both local lists hold the same objects as
        /// this collection, so only the local lists shrink, not this one.
        /// </summary>
        public List<Measurement> CanDisplay(DisplayParams dp)
        {
            // Copy the list (back it up) in case we need to delete while iterating.
            List<Measurement> mmts = new List<Measurement>();
	        List<Measurement> bckMmts = new List<Measurement>();
            // Copy the list references, we are not copying the actual measurements.
            mmts.AddRange(this._list);
            bckMmts.AddRange(this._list);

            // First remove every measurement that can't possibly draw.
            for (int i = mmts.Count - 1; i >= 0; i--)
            {
                // Walking backwards keeps RemoveAt from skipping the next entry.
                if (!mmts[i].PrepareForDraw(dp))
                {
                    mmts.RemoveAt(i);
                }
            }

            List<Measurement> display = new List<Measurement>();
            while (mmts.Count > 0)
            {
                // Each candidate is taken off the front and prepared against the ones still
                // waiting, plus the full backup, which still includes those already taken.
                Measurement mm = mmts[0];
                mmts.RemoveAt(0);
                if (mm.PrepareForDraw(dp, mmts, bckMmts))
                {
                    display.Add(mm);
                }
            }
            return display;
        }

        public void Display(DisplayParams dp)
        {
            // Only view type 0, Section, Elevation, Camera and Elevation3D show measurements;
            // other views return without drawing.
            if ((int)dp.view.Type != 0 && dp.view.Type != View.ViewType.Section && 
                dp.view.Type != View.ViewType.Elevation && dp.view.Type != View.ViewType.Camera && 
                dp.view.Type != View.ViewType.Elevation3D)
            {
                return;
            }
            // A renderer takes the whole collection, and the CanDisplay filtering is skipped.
            if (dp.renderer != null)
            {
                dp.renderer.Submit(this, dp);
                return;
            }
            List<Measurement> display = CanDisplay(dp);
            foreach (Measurement ms in display)
            {
                ms.Display(dp);
            }
        }
        
        // the selected3D returns all the measurements whose normal lies along
        // the z direction -- these will be checked with the unprojected 3D point
        // instead of the screen point.
        public bool Select(DisplayParams dp, PointD point, Measurements mmts, out List<bool> selected3d)
        {
            // selected3d gets one entry per hit, in the same order as the hits appended to mmts,
            // which must already exist.
            selected3d = new List<bool>();
            
            bool sel = false;
            for (int i = 0; i < Count; i++)
            {
                Measurement m = this[i];
                bool selected;
                if (m.Select(dp, point, out selected))
                {	// Object has been dynamically made, must make sure we delete in the parent function.
                    selected3d.Add(selected);		// Keep track of 3D ones...we have to check for them later.
                    mmts.Add(m);
                    sel = true;
                }
            }
            return sel;
        }
    }
}
