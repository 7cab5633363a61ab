/*
 * Queues fences through AddFenceSection, then on Execute turns each queued fence into framing
 * items laid along its centerline and converts them into collated take-off materials. Execute
 * resolves each fence's material, builds its sections (split around openings marked for
 * deduction), produces take-offs, optionally adds them to the estimate and empties the queue. The
 * queue and the per-run item list are instance state, so a fence is framed only by the first
 * successful Execute after it was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    [Serializable()]
    public class FrameFence : FrameBase, IFenceFramer
    {
        /// <summary>
        /// Fences waiting for the next Execute; filled by AddFenceSection and cleared at the end of
        /// Execute.
        /// </summary>
        private Fences _fences = new Fences();
        /// <summary>
        /// Framing items gathered during one Execute run; cleared at its start and fed to the
        /// cutter in ProduceTakeOffItems.
        /// </summary>
        private FramingItems _fencematerials = new FramingItems();

        public FrameFence(IHost host, bool isMetric) : base(host, isMetric) { }

        public override bool Execute(Level pLevel, bool generateItems)
        {
            // A null level returns false before touching any state, so queued fences stay queued
            // for a later call.
            if (pLevel == null)
            {
                return false;
            }
            this._pLevel = pLevel;
            _fencematerials.Clear();
            if (_fences.Count > 0)
            {
                // The price list comes from the first fence's host; if it is null, no fence is
                // framed, but take-offs are still rebuilt (empty) and the queue is still cleared.
                IPriceList pl = this._fences[0].Document.Host.GetIPriceList(false);
                if (pl != null)
                {
                    foreach (Fence f in this._fences)
                    {
                        f.ClearFramingDrawingCache();
                        string fenceMat = f.FenceMaterial;
                        // A fence without a chosen material falls back to the price list's default
                        // fence item for this profile.
                        if (fenceMat == "NONE_OPTION")
                        {
                            fenceMat = pl.GetDefaultPersistName("SKDDFNC", this.ProfileCode, Translator);
                        }

                        SKDDItem fenceitem = this._iHost.LoadDDItemFromPersistName("SKDDFNC", fenceMat, (long)f.ID, f.Name);
                        this.FrameSection(f, fenceitem);
                    }
                }
            }
            this.ProduceTakeOffItems();
            if (generateItems)
                AddItemsToEstimate(AlgorithmType.FenceFraming, this._pLevel.GrpID);

            // Clearing here makes each Execute consume only the fences added since the previous
            // run.
            _fences.Clear();

            return true;

        }

        private void FrameSection(Fence fence, SKDDItem fenceItem)
        {
            LineSegs pStandardSections = new LineSegs();

            Transform trans = new Transform();
            Transform revtrans = new Transform();

            IEnumerable<WallOpening> current_openings = fence.GetWallOpenings();
            fence.GetElevationTransforms(trans, revtrans, 0);

            Polygon surfPoly = fence.GetSurfacePoly(0);
            //transform surfPoly from wall-local to level
            surfPoly.Transform(trans);
            
            //split up members according to openings
            this.CalculateSections(fence, surfPoly, pStandardSections, current_openings, trans, revtrans, fenceItem);

        }

        private void CalculateSections(Fence fence, Polygon pWallPoly, LineSegs pPossibleSections, IEnumerable<WallOpening> pOpenings, Transform trans, Transform revtrans, SKDDItem fenceItem)
        {
            LineSeg pCenterline = fence.GetCenterLine();
            //split up members according to openings
            bool has_deductions = false;
            LineSegs pOpeningLines = new LineSegs();
            // Only openings with DeductOpening set break the fence; other openings leave the
            // centerline whole.
            foreach (WallOpening wo in pOpenings)
            {
                if (wo.DeductOpening)
                {
                    LineSeg pL = wo.GetCenterLine();
                    pOpeningLines.Add(pL);
                    has_deductions = true;
                }
            }

            if (has_deductions)
            {
                LineSegs insetsections = new LineSegs();
                // The centerline is compared against the deducted openings' centerlines, and each
                // resulting segment becomes its own section.
                pCenterline.InverseSegsOnLineXY(pOpeningLines, insetsections);
                foreach (LineSeg pL in insetsections)
                {
                    AddSection(fence, pL, fenceItem);
                }
            }
            else
            {
                AddSection(fence, pCenterline, fenceItem);
            }
        }

        private int AddSection(Fence fence, LineSeg pStick, SKDDItem fenceitem)
        {
            FramingItem pItem = new FramingItem();
            pItem.ObjectID = fence.ID;
            pItem.Material = fenceitem as SKDDItem;
            if (pItem.Material != null)
            {
                pItem.CenterLine = pStick;
                // Sections of fences whose own material is "NONE_OPTION" are not kept, so only
                // fences with an explicitly chosen material contribute items.
                if (fence.FenceMaterial != "NONE_OPTION")
                {
                    this._fencematerials.Add(pItem);
                }
            }
            // Returns the running item count across all fences in this run, not the count for this
            // fence.
            return this._fencematerials.Count;
        }

        private void ProduceTakeOffItems()
        {
            this._materials.Clear();
            if (_fencematerials.Count > 0)
            {
                FramingItemCutter cutter = new FramingItemCutter();
                TakeOffItemCollection cuts = cutter.GetTakeOffItems(_fencematerials, this._iHost, false);
                this._materials.AddRange(cuts);
            }
            // Collate runs even when no items were cut, leaving the material list empty but
            // collated.
            _materials.Collate();
        }

        #region IFenceFramer Members
        /// <summary>
        /// Returns the queue length after adding; duplicates are not checked, so adding the same
        /// fence twice frames it twice.
        /// </summary>
        public int AddFenceSection(Fence pFence)
        {
            this._fences.Add(pFence);

            return this._fences.Count;
        }

        #endregion
    }
}
