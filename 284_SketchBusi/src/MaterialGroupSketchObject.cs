/*
 * Wraps a MaterialGroup as a sketch object whose children are covering cut sketch objects, and
 * caches a roll polygon derived from the group. Initialize sorts the child cuts into Roll, Fill,
 * Scrap and Hole lists, hands them to the group, and regenerates the roll polygon, which is empty
 * when initialization fails. Reading from a stream or assigning a new Group marks the object
 * uninitialized. The roll polygon feeds PlanDisplay and, through Poly, the containment check in
 * CoveringCutPolyOnRollDoodad.Validate. ValidateCutsOnRoll runs that check over each Roll and Fill
 * cut.
 */
namespace Sketch.Busi
{
    using System;
    using System.Collections.Generic;

    using Sys;
    using CoreEnumerations;
    using CoreInterface;

    [Serializable]
    public class MaterialGroupSketchObject : Dimensioned
    {
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.MaterialGroupSketchObject);
        }

        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs ids = new TypeIDs();
            AddToTypeIDs(ids);
            return ids;
        }

        public MaterialGroupSketchObject(ObjectsContainer container, SktID objID)
            : base(container, TypeID.MaterialGroupSketchObject, objID, _typeIDs)
        {
            _matGroup = new MaterialGroup();
            _isInitialized = false;
            _rollPoly = new Polygon();
            _display = false;
        }
        /// <summary>
        /// Reads the display flag and then the group's own data. The roll polygon is not stored, so
        /// _isInitialized is cleared and Initialize must run before the polygon reflects the loaded
        /// group.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream)) return false;
            _isInitialized = false;
            _matGroup = new MaterialGroup();
            _matGroup.IsSketchObject = true;

            bool b = false;
            stream.ReadBool(SketchTag.ATTR_SKT_FN_MATGROUP_SO_DISPLAY_ROLL, ref b);
            _display = b;

            return _matGroup.Read(stream);
        }
        /// <summary>
        /// Mirrors Read: base data, then the display flag, then the group.
        /// </summary>
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_MATGROUP_SO_DISPLAY_ROLL, _display);
            _matGroup.Write(stream);
        }
        /// <summary>
        /// Copies both flags, a new roll polygon and a fresh copy of the group. When pFixup is
        /// given, the IDs held by the group are remapped through it, as FixupIDs does.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, pFixup, pPath)) return false;
            if (!srcObj.IsA(TypeID.MaterialGroupSketchObject)) return false;

            _matGroup = new MaterialGroup();

            MaterialGroupSketchObject matSO = (MaterialGroupSketchObject)srcObj;
            _isInitialized = matSO._isInitialized;
            _display = matSO._display;
            _rollPoly = new Polygon(matSO._rollPoly);
            _matGroup.CopyFrom(matSO._matGroup);
            if (pFixup != null) _matGroup.FixupIDs(pFixup);

            return true;
        }

        public override void FixupIDs(Fixup<SktID> fixup)
        {
            base.FixupIDs(fixup);
            _matGroup.FixupIDs(fixup);
        }

        /// <summary>
        /// When Display is set, outlines the roll polygon at Z order 0. It then outlines a gray
        /// rectangle that starts at the roll box's right edge and extends a fixed 1.524e6 further
        /// in X over the same Y range. The caller's fill alpha is restored afterward.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            base.PlanDisplay(dp);

            if (_display)
            {
                int prevFillAlpha = dp.engine.GetFillAlpha();

                dp.engine.SetZOrder(0);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);

                dp.engine.SetFillColor(SysCore.STDCOLOR_GREEN);
                dp.engine.SetFillStyle(RenderFillStyle.RFS_DIAGCROSS);
                dp.engine.SetFillAlpha(150);
                PointD normal = _rollPoly.GetSurfaceNormal();
                dp.engine.Polygon(_rollPoly, normal, RenderFillType.RFT_OUTLINE);
                BoundingCube bc = _rollPoly.GetBoundingCube();
                double offsetX = bc.Hi.X + 1.524e6;
                Polygon offsetRectRoll = new Polygon(bc.TopRightXY, bc.BottomRightXY, new PointD(offsetX, bc.Lo.Y), new PointD(offsetX, bc.Hi.Y));
                dp.engine.SetFillColor(SysCore.STDCOLOR_GRAY);
                dp.engine.Polygon(offsetRectRoll, normal, RenderFillType.RFT_OUTLINE);

                dp.engine.SetFillAlpha(prevFillAlpha);
            }
        }

        #region Class Properties
        public MaterialGroup Group
        {
            get { return _matGroup; }
            // Stores a copy of the caller's group, marks the object uninitialized and empties the
            // roll polygon. It then deletes every child cut together with that cut's own children,
            // so Initialize has to run again before anything is rebuilt.
            set
            {
                _isInitialized = false;
                _matGroup = new MaterialGroup();
                _matGroup.CopyFrom(value);
                _matGroup.IsSketchObject = true;
                _rollPoly.Clear();

                foreach (CoveringCutSketchObject cc in ChildrenOfType<CoveringCutSketchObject>())
                    cc.DeleteAllChildren();
                DeleteChildrenByType(TypeID.CoveringCutSketchObject);
            }
        }
        public bool Display
        {
            get { return _display; }
            set { _display = value; }
        }
        #endregion

        /// <summary>
        /// Both directions copy, so callers cannot change the cached roll polygon through this
        /// property; the setter leaves _isInitialized unchanged.
        /// </summary>
        public Polygon Poly
        {
            get { return new Polygon(_rollPoly); }
            set { _rollPoly = new Polygon(value); }
        }

        /// <summary>
        /// Returns false without doing anything when already initialized and force is false;
        /// numGroupsChanged is false in that case. Cuts of any type other than the four listed are
        /// left out. The result of InitializeFromSketchObject becomes the initialized flag, and the
        /// roll polygon is regenerated either way.
        /// </summary>
        public bool Initialize(bool force, bool bTempDoc, out bool numGroupsChanged)
        {
            numGroupsChanged = false;
            if (_isInitialized && !force) return false;

            CoveringCuts rollCuts = new CoveringCuts();
            CoveringCuts fillCuts = new CoveringCuts();
            CoveringCuts scrapCuts = new CoveringCuts();
            CoveringCuts holeCuts = new CoveringCuts();
            foreach (CoveringCutSketchObject cc in ChildrenOfType<CoveringCutSketchObject>())
            {
                CoveringCut c = cc.Cut;
                switch (c.Type)
                {
                    case CoveringCut.CutType.Roll:
                        rollCuts.Add(c);
                        break;
                    case CoveringCut.CutType.Fill:
                        fillCuts.Add(c);
                        break;
                    case CoveringCut.CutType.Scrap:
                        scrapCuts.Add(c);
                        break;
                    case CoveringCut.CutType.Hole:
                        holeCuts.Add(c);
                        break;
                }
            }
            _isInitialized = _matGroup.InitializeFromSketchObject(Document, rollCuts, fillCuts, scrapCuts, holeCuts, bTempDoc, out numGroupsChanged);
            GenerateRollPoly();

            return _isInitialized;
        }
        public void GenerateRollPoly()
        {
            if (_isInitialized) _rollPoly = _matGroup.GenerateRollPoly();
            else _rollPoly = new Polygon();
        }
        /// <summary>
        /// Returns true when some Roll or Fill cut's on-roll doodad fails Validate, so true means a
        /// problem was found. It stops at the first failure. Validate also updates the Invalid flag
        /// of each doodad it checks. Cuts with a null Cut or without such a doodad are skipped.
        /// </summary>
        public bool ValidateCutsOnRoll()
        {
            foreach (CoveringCutSketchObject childCut in ChildrenOfType<CoveringCutSketchObject>())
            {
                CoveringCut cut = childCut.Cut;
                if (cut != null)
                {
                    if (cut.Type == CoveringCut.CutType.Roll || cut.Type == CoveringCut.CutType.Fill)
                    {
                        CoveringCutPolyOnRollDoodad doodad = childCut.GetFirstChildOfType<CoveringCutPolyOnRollDoodad>();
                        if (doodad != null)
                        {
                            if (doodad.Validate().Code != ResultCodes.RC_OK)
                                return true;
                        }
                    }
                }
            }
            return false;
        }
        public IEnumerable<CoveringCutSketchObject> GetCoveringCutSketchObjects()
        {
            return ChildrenOfType<CoveringCutSketchObject>();
        }

        /// <summary>
        /// Ignores null items, items whose Calc string lacks FLR_RPL, and items that do not match
        /// the group's persisted info. For a matching item, the object detaches from its parent
        /// once the group reports no remaining line item.
        /// </summary>
        public void OnLineItemDeleted(ISketchTransferItemDoc item)
        {
            //check to see if this item deletion had anything to do with a matgroup
            if (item == null) return;
            if (!item.Calc.Contains("FLR_RPL")) return;
            if (!_matGroup.IsItemSameAsPersitedInfo(item)) return;

            if (!CheckForLineItem())
                DisconnectFromParent();
        }
        /// <summary>
        /// Checks the group for line item associations, this should occur if a mat group is part of a group that also had the user selected to have line items
        /// associated.
        /// </summary>
        bool CheckForLineItem()
        {
            return _matGroup.CheckForLineItem();
        }

        #region Data Members

        MaterialGroup _matGroup;
        bool _display;
        /// <summary>
        /// True only after a successful Initialize or a copy from an initialized source; Read and
        /// the Group setter clear it.
        /// </summary>
        bool _isInitialized;
        /// <summary>
        /// Derived from _matGroup by GenerateRollPoly and not written to the stream; CopyFrom
        /// copies it directly.
        /// </summary>
        Polygon _rollPoly;
        #endregion
    };
}
