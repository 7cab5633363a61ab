/*
 * Holds one level of a sketch: its settings, a set of framing algorithms and the code that pastes
 * copied objects into it. Construct gives the fields their defaults and makes each framer through
 * AlgorithmFactory, and Read later overwrites the stored settings from a stream. Paste is the
 * entry point for every kind of paste. Groups go through PasteGroups, which orders them by
 * grouping index, clones them and registers new groups with InsertGroupingElement. Single objects
 * are cloned one by one, with reference lines and points placed by PasteRefLine and PasteRefPt.
 * Each source object is mapped to its clone by AddSrcDestPasteInfo, and line-item data is then
 * pasted against that map.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    [System.Serializable]
    public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
    {
        // --- Level Fields ---
        private const uint                 ZLWD_V0_NO_MOVE_HORZ    = 0x0001;
        private const uint                 ZLWD_V0_NO_MOVE_VERT    = 0x0002;

        /// <summary>
        /// With the two constants above, the four values 1, 2, 4 and 8 each take a different bit,
        /// so any mix of them fits in one uint mask and can be tested with a bitwise AND.
        /// </summary>
        private const uint                 ZLWD_V1_NO_MOVE_HORZ    = 0x0004;
        private const uint                 ZLWD_V1_NO_MOVE_VERT    = 0x0008;

        /// <summary>
        /// Static, so one value is shared by every Level in the process and not kept per level.
        /// </summary>
        private static  bool               _lastVarDefRequestWasNonLineItem = false;

        private const uint                 MF_SKIP_SAME_ROOM_TEST   = 1;

        public const SktID                  R_IN_BREAK_MARKER       = SktID.None;

        private int                                         _levNum;
        private double                                      _floorElev;
        /// <summary>
        /// Set to 1 by Construct, and set back to 1 by PasteGroups at the start of every group
        /// paste.
        /// </summary>
        private int                                         _nextRoomBegin;

        private bool                                        _isExteriorLevel;
        private bool                                        _isWireFaceGroupMode;
        private bool                                        _hideLevelMeasurements;
        private bool                                        _copyExisting;
        private int                                         _framingType;
        private SktID                                       _underlayImgIDDepr;
        private double                                      _underlayImgSkuPerPixelDepr;
        private Sketch.Sys.PointD                           _underlayImgPosDepr;
        private bool _aerialRoofsCreated;
        private bool _PIImported;
        private bool _RIImported;

        private int                                         _importID;

        /// <summary>
        /// Made along with the level and filled at the very end of Read, after all of the level's
        /// own tagged fields.
        /// </summary>
        private ImageInspectionCurrentData _imgInspCurrData = new ImageInspectionCurrentData();
        /// <summary>
        /// This is a non persisted cache which is updated occasionally. It conatins the 3d info needed
        /// to render the image inspection windows. It contains 
        /// all of the qudas for the floor and roof, polys for holes, projected line
        /// quas for holes, all of the framing quads for floor and roof and the actual vertices
        /// of the image inspection line itself.
        /// </summary>
        public readonly ImageInspectionDrawingCache InspectionDrawingCache = new ImageInspectionDrawingCache();

        /// <summary>
        /// PasteGroups sets this to true only for one AddSrcDestPasteInfo call and clears it in a
        /// finally block, so an exception thrown during that call cannot leave it set for later
        /// pastes.
        /// </summary>
        private bool _preventUniquifyingRoomNames = false;     // uniquifying room names before Paste(...)

        /// <summary>
        /// Construct makes this framer and the ones below through AlgorithmFactory, passing this
        /// level's ID, its Host and the document's metric setting.
        /// </summary>
        private IWallFramer                     _pWallFramer;
        private IFloorFramer                    _pFloorFramer;
        private IStaircaseFramer                _pStaircaseFramer;
        private IRailingFramer                  _pRailingFramer;
        private IFoundationMason                _pFoundationMason;
        private IStickFramer                    _pStickFramer;
        /// <summary>
        /// Made with the same FramerType.StickRoof as _pStickFramer, but it is a separate instance.
        /// </summary>
        private IStickFramer                    _pStickFramer_RoofWireframe2;
        private ITrussFramer                    _pTrussFramer;
        private IFenceFramer                    _pFenceFramer;

        /// <summary>
        /// This field and the two below are made only when the document is metric. Otherwise they
        /// stay null, so any code that uses them must allow for null.
        /// </summary>
        private IBeamBlockFramer                _pFrameBeamBlock;
        private ICavityWallFramer               _pFrameCavityWall;
        private IWallLinging                    _pWallLiningFramer;

        private byte[]                          _obliqueImageBytes;
        private double                          _obliqueImageHeight = 0;
        private double                          _obliqueImageWidth = 0;
        private double                          _obliqueImageHeading = 0;

        // transform prim cache data
        private System.Collections.Generic.List<Sketch.Sys.PointD>                  _floorCubePts;
        /// <summary>
        /// Construct starts the floor and roof point lists empty and the two framing-quad batches
        /// as null.
        /// </summary>
        private System.Collections.Generic.List<Sketch.Sys.PointD>                   _roofCubePts;
        private Sketch.Sys.RenderPrimitiveBatch                    _roofFramingQuads;
        private Sketch.Sys.RenderPrimitiveBatch                    _floorFramingQuads;

        /// <summary>
        /// Public and mutable. Construct sets it to an empty Staircases.
        /// </summary>
        public Staircases _stairsForRoomUnder;

        // roof WF data
        private  bool               _thirdPartyRoof;

        // Elevation/GeoSketchMap variables
        /// <summary>
        /// Do Not reference this directly. Should only be set after retreiving data from a database
        /// </summary>
        private GraphExteriorSurface _gesCashe;
        private GeoSketchMap _geoSketchMap;

        private System.Collections.Generic.List<System.Tuple<Sketch.Sys.TessInfo, Sketch.Sys.GeomD, string>> _texturedGround;
        private System.Collections.Generic.List<System.Tuple<Sketch.Sys.TessInfo, Sketch.Sys.GeomD, string>> _texturedFloatingCameraRects;
        private ImageGeometryProjection _projectedImageBigMap;

        private Sketch.Sys.SktIDs _allObjsMarkedForReplace;

        #region Group Overrides

        /// <summary>
        /// A level acts as its own local group, so any call that asks a level for its local group
        /// gets the level back.
        /// </summary>
        public Group GetLocalGroup()
        {
            return this;
        }

        /// <summary>
        /// Like GetLocalGroup, this returns the level itself as the contained group.
        /// </summary>
        public Group GetContainedGroup()
        {
            return this;
        }

        #endregion

        #region Type IDs

        /// <summary>
        /// Adds Group's type IDs first and then Level, so the list holds every type Group registers
        /// plus Level.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Group.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Level);
        }

        /// <summary>
        /// Builds a new TypeIDs and fills it through AddToTypeIDs.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Hands TypeID.Level and the shared type list to the Group base, then fills in the
        /// level-specific defaults in Construct.
        /// </summary>
        public Level(ObjectsContainer container, SktID objID) :
            base(container, TypeID.Level, objID, false, _typeIDs)
        {
            this.Construct();
        }

        private void Construct()
        {
            // Room numbering starts at 1 and copying existing data is on by default. Read may
            // overwrite _copyExisting later.
            _nextRoomBegin = 1;
            _copyExisting = true;

            _thirdPartyRoof = false;
            this._floorCubePts = new System.Collections.Generic.List<Sketch.Sys.PointD>();
            this._roofCubePts = new System.Collections.Generic.List<Sketch.Sys.PointD>();
            this._roofFramingQuads = null;
            this._floorFramingQuads = null;

            // Read sets this again after the base read, so a level always reports the Level
            // grouping type.
            GroupType = SktGroupingType.Level;

            // Read once here and passed to every framer below, so all the framers of one level use
            // the same unit setting.
            bool isMetric = this.GetIsMetric();
            _levNum = 1;
            // Set through the FloorElev property rather than the _floorElev field, so anything the
            // setter does also runs for the default.
            FloorElev = DimDefs.DefaultFloorElevation;
            _pWallFramer = (IWallFramer)AlgorithmFactory.NewFramer(FramerType.Wall, ID, Host, isMetric);

            _pFoundationMason = (IFoundationMason)AlgorithmFactory.NewFramer(FramerType.FoundationMason, ID, Host, isMetric);

            _pFloorFramer = (IFloorFramer)AlgorithmFactory.NewFramer(FramerType.Floor,
                                                                    ID, Host, isMetric);

            _pStaircaseFramer = (IStaircaseFramer)AlgorithmFactory.NewFramer(FramerType.Staircase,
                                                                            ID, Host, isMetric);
            _pRailingFramer = (IRailingFramer)AlgorithmFactory.NewFramer(FramerType.Railing,
                                                                        ID, Host, isMetric);

            _pStickFramer = (IStickFramer)AlgorithmFactory.NewFramer(FramerType.StickRoof,
                                                                     ID, Host, isMetric);

            _pStickFramer_RoofWireframe2 = (IStickFramer)AlgorithmFactory.NewFramer(FramerType.StickRoof,
                                                                                    ID, Host, isMetric);

            _pTrussFramer = (ITrussFramer)AlgorithmFactory.NewFramer(FramerType.TrussRoof,
                                                                    ID, Host, isMetric);

            _pFenceFramer = (IFenceFramer)AlgorithmFactory.NewFramer(FramerType.Fence,
                                                                    ID, Host, isMetric);

            // The metric-only framers. The wall-lining framer gets a literal true, which matches
            // isMetric inside this branch.
            if (isMetric)
            {
                _pFrameBeamBlock = (IBeamBlockFramer)AlgorithmFactory.NewFramer(FramerType.BeamBlock, ID, Host, isMetric);
                _pFrameCavityWall = (ICavityWallFramer)AlgorithmFactory.NewFramer(FramerType.CavityWall, ID, Host, isMetric);
                _pWallLiningFramer = (IWallLinging)AlgorithmFactory.NewFramer(FramerType.WallLining, ID, Host, true);
            }



            // Both lists of ID pairs start empty for every new level.
            ZeroLenWallVerts =
                new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SktID, SktID>>();
             MultiOpWallVertexIds =
                new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SktID, SktID>>();

            // Neutral starting values: no ID, zero scale and the origin. Read replaces them with
            // whatever the stream holds.
            _underlayImgIDDepr      = SktID.None;
            _underlayImgSkuPerPixelDepr = 0;
            _underlayImgPosDepr     = Sketch.Sys.PointD.Origin;
            _stairsForRoomUnder = new Staircases();
        }

        #endregion
        #region Process
        public Sketch.Sys.Result Paste(Paste pastePrim, View view)
        {
            // Same as the full overload with no focus point and isFromToolbarButtonPress false.
            return Paste(pastePrim, view, default(Sketch.Sys.PointD?), false);
        }
        /// <summary>
        /// Checks line items first when the feature flag is on, and returns that error before
        /// anything is cloned. It then fills name and code namespaces from the level's existing
        /// objects and pastes either whole groups or the children of one container. Next it remaps
        /// IDs through the paste fixup and finally pastes line items against the source-to-clone
        /// map. Returns OK on every path that does not exit early.
        /// </summary>
        public Sketch.Sys.Result Paste(Paste pastePrim, View view, Sketch.Sys.PointD? pFocusPt, bool isFromToolbarButtonPress)
        {
            // This function is called for all forms of paste (Paste, PasteMenu and
            // PasteAs).  We don't paste back paste'd primitives, since we already
            // know what they are (and don't need to know what they're mimicking).
            // The Paste member functions don't provide PasteMove's Restore function.

            if (this.Document.GetFeatureFlag(Sketch.CoreEnumerations.FeatureFlags.LineItemPaste))
            {
                // TestItemsForPaste fills this through its out parameter, and it is returned
                // unchanged when the test fails, so the level is left untouched.
                Sketch.Sys.Result error = new Sketch.Sys.Result();
                // Null when the paste document holds no LineItemPasteInfo. In that case the
                // line-item check is skipped.
                var li = pastePrim.PasteDoc.GetFirstChildOfType<LineItemPasteInfo>();

                if (li != null)
                {
                    if (!li.TestItemsForPaste(this.Document, out error))
                        return error;
                }
            }

            Namespace names = new Namespace();  // Keep new names from conflicting with old ones
            names.SetValidation(false);
            Namespace codes = new Namespace();
            GetDimensionedNamesAndCodes(names, codes);  // ... but do keep new names

            // Maps each source Dimensioned in the paste document to its clone in this level.
            // AddSrcDestPasteInfo fills it, and PasteItems uses it at the end so that line items
            // follow their objects.
            System.Collections.Generic.Dictionary<Dimensioned, Dimensioned> srcDest = new System.Collections.Generic.Dictionary<Dimensioned, Dimensioned>();


            // Any paste type derived from Group, including paste-all, goes through PasteGroups. A
            // type that is neither a group nor pasteable clones nothing and goes straight to
            // FixupIDs.
            if (Base.IsTypeDerivedFrom(pastePrim.GetPasteObjType(), TypeID.Group)) // paste type is a group or "paste-all"
            {
                Sketch.Sys.Result groupPastResult = PasteGroups(names, codes, srcDest, pastePrim, pFocusPt, isFromToolbarButtonPress);
                if (groupPastResult.IsError())
                    return groupPastResult;
            }
            else if (Validate.IsPasteable(pastePrim.GetPasteObjType()))
            {

                // Single-object paste: every child of the source container in the paste document
                // is handled according to its own type.
                Document doc = pastePrim.PasteDoc;
                Fixup<SktID> fixup = pastePrim.Fixup;
                SktID containerID = pastePrim.GetContainerID();
                Base containerObj = doc.GetByID<Base>(containerID);

                Base baseToPaste = containerObj;
                // wall openings are copied from within the first wall in the level
                if (pastePrim.GetPasteObjType() == TypeID.WallOpening
                    && pastePrim.GetPasteObjType() == TypeID.WallOpening
                    && containerObj.IsA(TypeID.Level))
                {
                    // When wall openings are copied out of a level, the openings live inside the
                    // level's first Wall, so that wall's children are walked instead of the
                    // level's.
                    baseToPaste = containerObj.GetFirstChildOfType<Wall>();
                }

                // The clone for each child is chosen by the child's type. Clones that stay null
                // (skipped children) are not recorded.
                foreach (Base sibling in baseToPaste.AllChildren())
                {
                    Base clonedPast = null;
                    switch (sibling.SketchType)
                    {
                        case TypeID.WallOpening: // in elevation view only?
                            // The opening is added to the wall currently shown in the elevation
                            // view, so this case depends on view.ElevationWallID naming a wall in
                            // this level.
                            clonedPast = GetByID<WallBase>(view.ElevationWallID).AddOpening((WallOpening)sibling, fixup);
                            break;
                        case TypeID.RefLine:
                            // Reference lines are placed by PasteRefLine, which picks the roof
                            // face, wall surface, room or level that contains them.
                            clonedPast = PasteRefLine(pastePrim, (RefLine)sibling, fixup, view);
                            break;
                        case TypeID.RefPoint:
                            {
                                // The source point's Z is changed before it is cloned, so the
                                // clone takes the focus Z. For example, a point at Z 0 pasted with
                                // a focus point at Z 8 is moved to Z 8 first and then cloned.
                                RefPoint refPt = sibling as RefPoint;
                                if (pFocusPt.HasValue)
                                {
                                    if (!pFocusPt.Value.Z.EQ(refPt.Position.Z))
                                        refPt.Position = refPt.Position.SetZ(pFocusPt.Value.Z);
                                }
                                clonedPast = PasteRefPt(pastePrim, sibling, fixup);
                            }
                            break;
                        default:
                            // When wall openings are pasted, the other children of the wall are
                            // skipped, so only openings come across.
                            if (pastePrim.GetPasteObjType() != TypeID.WallOpening)
                            {
                                clonedPast = sibling.CloneWithNewIDs<Base>(fixup);
                                clonedPast.MoveUnder(this);
                            }
                            break;
                    }
                    // Only Dimensioned clones get names and a source-to-clone entry.
                    if (clonedPast != null && clonedPast.IsA(TypeID.Dimensioned))
                    {
                        AddSrcDestPasteInfo(names, codes, (Dimensioned)sibling, (Dimensioned)clonedPast, srcDest, fixup);
                    }
                }
            }

            // Runs once after every clone has been made, so the fixup already holds the new ID of
            // each pasted object when references are remapped.
            FixupIDs(pastePrim.Fixup);

            // Line items are pasted last, after IDs are fixed and srcDest is complete.
            if (this.Document.GetFeatureFlag(Sketch.CoreEnumerations.FeatureFlags.LineItemPaste))
            {
                var li = pastePrim.PasteDoc.GetFirstChildOfType<LineItemPasteInfo>();

                if (li != null)
                {
                    li.PasteItems(this.Document, srcDest);
                }
            }

            return new Sketch.Sys.Result(Sketch.Sys.ResultCodes.RC_OK, "");
        }

        /// <summary>
        /// Clones each child of the source level under this level, with groups in grouping-index
        /// order followed by all non-group children. Sectors of the paste type also get their
        /// reference fields and shape set. Every Dimensioned clone is named and mapped, and a
        /// top-level group is registered in the grouping unless the paste is a move or involves
        /// sectors.
        /// </summary>
        private Sketch.Sys.Result PasteGroups(Namespace names, Namespace codes,
                                             System.Collections.Generic.Dictionary<Dimensioned, Dimensioned> srcDest,
                                             Paste pastePrim,
                                             Sketch.Sys.PointD? pFocusPt, bool isFromToolbarButtonPress)
        {
            Document doc = pastePrim.PasteDoc;
            Fixup<SktID> fixup = pastePrim.Fixup;
            SktID containerID = pastePrim.GetContainerID();
            Level containerObj = doc.GetByID<Level>(containerID);
            bool isMove = pastePrim.IsMove;

            TypeID pasteType = pastePrim.GetPasteObjType();

            // Room numbering starts again from 1 for each group paste.
            _nextRoomBegin = 1;

            // Groups are kept sorted by their Host grouping index with an insertion sort.
            // Non-group children are gathered separately and added at the end, so pasted rooms are
            // cloned before walls and other loose objects.
            System.Collections.Generic.List<System.Tuple<int, Base>> LConlyAllChildrenList = new System.Collections.Generic.List<System.Tuple<int, Base>>();
            System.Collections.Generic.List<System.Tuple<int, Base>> LCNULLIndexAllChildrenList = new System.Collections.Generic.List<System.Tuple<int, Base>>();

            // inserted walls and auto-created rooms and sub-sectors get moved on top of rooms,
            // new rooms should not inherit style of old rooms, which they can only pick up
            // if old rooms are at the begining of supposed to be inserted children
            foreach (Base child in containerObj.AllChildren())
            {
                if (child.IsA(TypeID.Group))
                {
                    bool isInserted = false;
                    Group childG = (Group)child;
                    // A strict < comparison means a group whose index equals an earlier one is
                    // placed after it. Indices seen as 5, 2, 7 end up as 2, 5, 7. A group with a
                    // negative index skips the search and is appended, and since no non-negative
                    // index is less than it, it stays ahead of any group added after it.
                    int index = Host.GetGroupingIndex(childG.GrpID);
                    if (index >= 0)
                    {
                        for (int i = 0; i < LConlyAllChildrenList.Count; i++)
                        {
                            System.Tuple<int, Base> value = LConlyAllChildrenList[i];
                            if (index < value.Item1)
                            {
                                LConlyAllChildrenList.Insert(i, new System.Tuple<int, Base>(index, child));
                                isInserted = true;
                                break;
                            }
                        }
                    }
                    if (!isInserted)
                    {
                        LConlyAllChildrenList.Add(new System.Tuple<int, Base>(index, child));
                    }
                }
                else
                {
                    LCNULLIndexAllChildrenList.Add(new System.Tuple<int, Base>(int.MaxValue, child));
                }
            }

            // Every non-group child comes after every group, in the order the children were found.
            LConlyAllChildrenList.AddRange(LCNULLIndexAllChildrenList);

            foreach (var pair in LConlyAllChildrenList)
            {
                var child = pair.Item2;

                // When only a shape is being updated, children that fail IsA(paste type, false)
                // are not cloned at all.
                if (pastePrim.UpdateShapeFlag && !child.IsA(pastePrim.GetPasteObjType(), false))
                {
                    continue;
                }
                Base clonedPast = child.CloneWithNewIDs<Base>(fixup);
                clonedPast.MoveUnder(this);

                // Only sectors of the paste type get their containing wall, group, code and shape
                // set through PasteRefObj.
                if (clonedPast.IsA(pasteType, false) && clonedPast.IsA(TypeID.Sector))
                {
                    PasteRefObj(pastePrim, child, (Sector)clonedPast, pFocusPt);
                }
                if (clonedPast.IsA(TypeID.Dimensioned))
                {
                    // A room pasted some other way than the toolbar button keeps its name, because
                    // uniquifying is switched off for this one call.
                    if (!isFromToolbarButtonPress && clonedPast.IsA(TypeID.Room) && !clonedPast.IsA(TypeID.Sector))
                    {
                        _preventUniquifyingRoomNames = true;
                    }
                    try
                    {
                        AddSrcDestPasteInfo(names, codes, (Dimensioned)child, (Dimensioned)clonedPast, srcDest, fixup);
                    }
                    finally
                    {
                        _preventUniquifyingRoomNames = false;
                    }
                }
                // Moves skip this step, as do sector pastes, sectors and subgroups. Only new
                // top-level groups get their own grouping element.
                if (!isMove && 
                    pasteType != TypeID.Sector && 
                    clonedPast.IsA(TypeID.Group) && 
                    !clonedPast.IsA(TypeID.Sector) && 
                    !((Group)clonedPast).IsSubGroup())
                {
                    InsertGroupingElement((Group)clonedPast);
                }
            }
            return new Sketch.Sys.Result(Sketch.Sys.ResultCodes.RC_OK, "");
        }
        /// <summary>
        /// Names destObj uniquely against the shared namespaces and records srcObj → destObj,
        /// keeping the first entry when a source is already mapped. With a fixup, it pairs each
        /// source child with its clone by passing the child's ID through the fixup and looking that
        /// ID up under destObj. Children not found there are skipped. Children that have children
        /// of their own recurse. Leaves are mapped directly without renaming. Roof wire-frame
        /// groups and faces walk all descendants, not just direct children.
        /// </summary>
        public void AddSrcDestPasteInfo(Namespace names, Namespace codes,
                                Dimensioned srcObj,
                                Dimensioned destObj,
                                System.Collections.Generic.Dictionary<Dimensioned, Dimensioned> srcDest,
                                Fixup<SktID> fixup)
        {
            // This function adds new rooms and groups with new names
            // Should not add new codes for surfaces and openings
            // In RIs we rename wall surfaces with non-unique codes
            MakeNamesUnique(names, codes, destObj,
                            false, // dont make codes unique
                            true,   // dont discard unnamed codes
                            _preventUniquifyingRoomNames);
            if (!srcDest.ContainsKey(srcObj))
            {
                srcDest.Add(srcObj, destObj);
            }
            // Without a fixup, clone IDs cannot be traced, so only the top-level pair is recorded.
            if (fixup == null)
                return;

            System.Collections.Generic.IEnumerable<Dimensioned> children;
            if (srcObj.IsA(TypeID.RoofWireFrameGroup)
                || srcObj.IsA(TypeID.RoofWireFace))
            {
                children = srcObj.AllRecursive<Dimensioned>();
            }
            else
            {
                children = srcObj.ChildrenOfType<Dimensioned>();
            }

            foreach (Dimensioned src in children)
            {
                SktID srcID = src.ID;
                // Turns the source child's ID into its clone's ID, which is then looked up under
                // destObj.
                fixup.FixupID(ref srcID);
                Dimensioned clonedChild = destObj.GetByID<Dimensioned>(srcID);
                if (clonedChild != null)
                {
                    if (destObj.IsA(TypeID.RoofWireFrameGroup)
                        || srcObj.IsA(TypeID.RoofWireFace))
                    {
                        AddSrcDestPasteInfo(names, codes, src, clonedChild, srcDest, fixup);
                    }
                    else
                    {
                        if (src.HasChildren())
                        {
                            AddSrcDestPasteInfo(names, codes, src, clonedChild, srcDest, fixup);
                        }
                        else
                        {
                            if (!srcDest.ContainsKey(src))
                            {
                                srcDest.Add(src, clonedChild);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a group as a new grouping element with the Host and copies back the ID, code
        /// and description that the Host assigns. Returns false when the name cannot be made unique
        /// or the Host insertion fails. In wire-face group mode, a roof wire-frame group registers
        /// each face that is not a subgroup instead of the group itself.
        /// </summary>
        public bool InsertGroupingElement(Group group)
        {
            if (IsWireFaceGroupMode && group.IsA(TypeID.RoofWireFrameGroup))
            {
                bool result = true;

                var rwfFaces = ((RoofWireFrameGroup)group).GetFaces();

                foreach (var face in rwfFaces)
                {
                    if (!face.IsSubGroup())
                    {
                        result |= InsertGroupingElement(face);
                    }
                }
                return result;
            }
            // The group's code is preferred. Its name is used only when the code is empty.
            string name = group.GetGroup().Code;
            if (name.Length == 0)
            {
                name = group.GetGroup().Name;
            }

            string savedName = name;

            // Cleared before registering and set again only on success, so a failed insertion
            // leaves GrpID at 0.
            group.GrpID = 0;
            var groupingElement = new GroupingElement();
            group.InitializeGrpElem(groupingElement);
            // GetNextGroupingName may change both strings. savedName becomes the element's code
            // and, when the description is empty, its description too.
            GetNextGroupingName(group, ref name, ref savedName);
            groupingElement.Code = savedName;
            // True for anything that is not a Level, and for a Document even when it also counts
            // as a Level.
            groupingElement.IsRoom = !group.IsA(TypeID.Level) || group.IsA(TypeID.Document);
            // Runs before this.GrpID is read on the next two lines, so the parent IDs come from
            // the level after it has been put into the grouping.
            InsertLevelIntoGrouping();
            group.GroupParentID = this.GrpID;
            groupingElement.ParentID = this.GrpID;

            if (!group.MakeGroupNameUnique(groupingElement))
            {
                return false;
            }
            if (String.IsNullOrEmpty(groupingElement.Description))
            {
                groupingElement.Description = savedName;
            }

            // On OK the new element becomes the Host's current selection, and the group adopts the
            // Host's ID, code and description for both Name and GroupDesc.
            Status codeSuccessCode = Host.InsertGroupingElement(ref groupingElement);

            if (codeSuccessCode == Status.OK)
            {
                GroupingElementCollection lgeCollection
                = new GroupingElementCollection();
                lgeCollection.Add(groupingElement);
                GroupingElementCollection lge = lgeCollection;
                Host.SetCurrentlySelected(lge);
                group.GrpID = groupingElement.ID;
                group.Code = groupingElement.Code;
                group.Name = groupingElement.Description;
                group.GroupDesc = groupingElement.Description;
            }
            return codeSuccessCode == Status.OK;
        }

        /// <summary>
        /// Does nothing on a paste-back. Otherwise it copies reference fields from the source
        /// object onto the cloned sector and resolves the containing group. A roof subgroup with no
        /// wall is replaced by its main group. It sets the wall code and abbreviation, and when
        /// only a shape is being updated it morphs the sector against its wall if that ID is valid,
        /// or against its group if not.
        /// </summary>
        private void PasteRefObj(Paste pastePrim,
                                Base pSrcObj,
                                Sector pSector,
                                Sketch.Sys.PointD? pFocusPt)
        {
            if (!pastePrim.PasteBackFlag)
            {
                pSector.SetFieldsFromObject(pSrcObj, pastePrim, this);

                SktID wallID = pSector.ContainWallID;
                Group contGroup = GetByID<Group>(pSector.ContainGroupID);

                if (contGroup.IsA(TypeID.Roof2) && wallID.IsNone() && contGroup.IsSubGroup())
                {
                    contGroup = contGroup.GetMainGroup();
                }

                if (contGroup.IsA(TypeID.StdRoof2))
                {
                    // Sectors inside a standard roof do not stretch automatically.
                    pSector.AutoStretch = false;
                }

                pSector.SetWallCodeAndAbbrev(TypeID.Sector, wallID, contGroup, this);

                if (pastePrim.UpdateShapeFlag)
                {
                    SectorMorph(wallID.IsValid() ? wallID : pSector.ContainGroupID, // sector's container calculations need to be performed with roofs
                                pSector.ContainRoofFace,     // RFID for Rooms, invalid wfID for multi-level RoofWireFrames (in an RI)
                                pSector, pFocusPt);
                }
            }
        }
        /// <summary>
        /// Reshapes a sector to an area fitted around the focus point on its roof wire face. Hole
        /// polygons with fewer than three points are ignored, and the fit works in the face plane
        /// using its up-slope and across vectors. The sector is left unchanged when there is no
        /// focus point, the face cannot be found or no area can be fitted.
        /// </summary>
        public void AdjustSectorForImageInspection(Sector sector, Sketch.Sys.PointD? focusPt)
        {
            if (!focusPt.HasValue)
                return;

            var rwfg = GetByID<RoofWireFrameGroup>(sector.ContainGroupID);
            var thisFace = rwfg?.RWF2.GetFaceByFaceID(sector.ContainWireFace);

            if (thisFace == null)
                return;

            Sketch.Sys.Polygons polys = new Sketch.Sys.Polygons();

            foreach (var hole in thisFace.ChildrenOfType<RoofWireHole>())
            {
                var holeP = rwfg.RWF2.GetPolygon(hole.PointIDs);
                if (holeP.Count > 2)
                {
                    polys.Add(holeP);
                }
            }

            Sketch.Sys.PointD up, across;
            thisFace.FacePlaneEq.GetVectorUpSlopeBasis(out up, out across);

            var sectorPolyOrNull = Sketch.Sys.Polygon.TryFitAreaBegin(focusPt.Value, thisFace.Polygon2D,
                polys, thisFace.FacePlaneEq, up, across, 2.322576e+08);

            if (sectorPolyOrNull != null)
                sector.SetSectorShapeAndUpdate(sectorPolyOrNull);
        }

        /// <summary>
        /// Clones a reference line and picks its parent from where the source line's points lie.
        /// The checks run in a fixed order, and the first match wins: regular roof faces, then roof
        /// wire faces, then the wall surface shown in an elevation view, then a room, and finally
        /// the level itself. On roof and wire faces the clone's Z values are projected onto the
        /// face plane.
        /// </summary>
        private Base PasteRefLine(Paste pastePrim, RefLine pRefLine,
                                         Fixup<SktID> pFixUp, View view)
        {
            // NOTE: This assumes that the home for the ref_pt IS the existing level. 
            // We could use the buildingID to search for the level, but we don't

            RefLine clonedRefLine = pRefLine.CloneWithNewIDs<RefLine>(pFixUp);

            var line = pRefLine.GetControlPoints();

            var roofIds = new SktIDs();                         // ids are for multiple levels, only one level now, but we want to get the IDs
            var wfIds = new SktIDs();                           // ids are for multiple levels, only one level now, but we want to get the IDs
            var roofFaceIDs = new System.Collections.Generic.List<SktFaceID>();
            var wfFaceIDs = new System.Collections.Generic.List<SktFaceID>();

            // All three containment tests run on the source line's control points before any
            // result is used. Index i of each ID list lines up with index i of its result list.
            var allPointsInRoofFace = PtInPoly.AllPointsInRoofFace(this, line, roofIds, roofFaceIDs);
            var allPointsInRWFace = PtInPoly.AllPointsInRoofWireFace(this, line, wfIds, wfFaceIDs, false);
            SktID containedRoomID;
            var allPointsInRoom = PtInPoly.AllPointsInRoom(this, line, out containedRoomID, false);


            bool foundInPoly = false;
            System.Collections.Generic.HashSet<int> roofFaceIndices = new System.Collections.Generic.HashSet<int>();

            // Every regular roof face that fully contains the line is collected, not just the
            // first one.
            for (int i = 0; i < allPointsInRoofFace.Count; i++)
            {
                if (allPointsInRoofFace[i] == PointsInPoly.ALL_IN_POLY)
                {
                    roofFaceIndices.Add(i);
                    foundInPoly = true;
                }
            }

            bool foundInRoofFace = false;
            int roofWireFaceIndex = -1;

            // Wire faces are checked only when no regular roof face contains the line, and the
            // first full match is used.
            if (!foundInPoly)
            {
                // We dont need a separate thing for all polys in face because the level
                // is flat (besides slopes)
                for (int i = 0; i < allPointsInRWFace.Count; i++)
                {
                    if (allPointsInRWFace[i] == PointsInPoly.ALL_IN_POLY)
                    {
                        roofWireFaceIndex = i;
                        foundInRoofFace = true;
                        break;
                    }
                }
            }

            if (foundInPoly)
            {
                // Each matching face projects the clone and moves it again, so the clone ends up
                // under the roof of the last face visited.
                foreach (int i in roofFaceIndices)
                {
                    if (roofIds[i].IsValid())
                    {
                        Roof2 pRoof = GetByID<Roof2>(roofIds[i]);
                        if (pRoof != null)
                        {
                            Roof2.Face pRoofFace = pRoof.GetFace(roofFaceIDs[i]);
                            if (pRoofFace != null)
                            {
                                Sketch.Sys.PlaneEq peq = pRoofFace.eq;
                                // The projection is applied to the clone, clonedRefLine, and not
                                // to the source line.
                                clonedRefLine.GetLine().ProjectZToPlane(peq);
                                clonedRefLine.MoveUnder(pRoof);
                            }
                        }
                    }
                }
            }
            else if (foundInRoofFace)
            {
                if (wfIds[roofWireFaceIndex].IsValid())
                {
                    RoofWireFrameGroup pRWF = GetByID<RoofWireFrameGroup>(wfIds[roofWireFaceIndex]);
                    if (pRWF != null)
                    {
                        RoofWireFace pRFace = pRWF.RWF2.GetFaceByFaceID(wfFaceIDs[roofWireFaceIndex]);
                        if (pRFace != null)
                        {
                            Sketch.Sys.PlaneEq peq = pRFace.FacePlaneEq;
                            clonedRefLine.GetLine().ProjectZToPlane(peq);
                            clonedRefLine.MoveUnder(pRWF);
                        }
                    }
                    else if (IsWireFaceGroupMode)
                    {
                        RoofWireFace pRFace = GetByID<RoofWireFace>(wfIds[roofWireFaceIndex]);
                        Sketch.Sys.PlaneEq peq = pRFace.FacePlaneEq;
                        clonedRefLine.GetLine().ProjectZToPlane(peq);
                        clonedRefLine.MoveUnder(pRFace);
                    }
                }
            }
            else if (view.Type == View.ViewType.Elevation)
            {

                Sketch.Sys.Polygons polys = new Sketch.Sys.Polygons();
                int side;
                // The polygons come back in elevation coordinates, so they can be compared
                // directly with the line's points.
                var pWallBase = GetWallSurfacePolys(view, polys, out side);

                if (pWallBase != null)
                {
                    var p1 = line.P0;
                    var p2 = line.P1;
                    for (int i = 0; i < polys.Count; i++)
                    {
                        var pPoly = polys[i];

                        // Both end points must lie inside the same surface polygon, and the first
                        // such polygon wins.
                        if (pPoly.IsPtInside(p1) && pPoly.IsPtInside(p2))
                        {
                            WallSurface pSurface = pWallBase.GetSurface(side);

                            clonedRefLine.MoveUnder(pSurface);
                            pRefLine.SetWall(0, pWallBase.ID);
                            pRefLine.SetWall(1, pWallBase.ID);
                            break;
                        }
                    }
                }
            }
            else if (allPointsInRoom)
            {
                Room containedRoom = GetByID<Room>(containedRoomID);
                clonedRefLine.MoveUnder(containedRoom);
            }
            else
            {
                // Fallback: the line stays on the level. The source line's geometry gets Z =
                // FloorElev + BaseHeight, so a floor at 100 with a base height of 8 gives Z 108.
                clonedRefLine.MoveUnder(this);

                RefLineGeom geom = pRefLine.GetLine();
                geom.SetZs(this.FloorElev + pRefLine.BaseHeight);

                geom.ShapeChanged();
            }

            var containGroupID = pastePrim.GetContainGroup(pRefLine.ID);
            var pContainGroup = GetByID<Group>(containGroupID);
            // When the paste record names no containing group in this level, the level is put into
            // the grouping so the line still has a grouping parent.
            if (pContainGroup == null)
            {
                //sometimes may be able to paste line into walls, etc. and containGroupID is not set
                InsertLevelIntoGrouping();
            }

            return clonedRefLine;
        }

        /// <summary>
        /// Collects the polygons of one surface of the wall shown in elevation and turns them into
        /// elevation coordinates. A missing or arced wall is looked up again as a RoofWall, which
        /// can give several polygons. Otherwise the single surface polygon is copied in. side is
        /// always taken from the view. Returns null, with polys left unchanged, when neither lookup
        /// finds a wall.
        /// </summary>
        private WallBase GetWallSurfacePolys(View view, Sketch.Sys.Polygons polys, out int side)
        {
            SktID wallID = view.ElevationWallID;
            side = view.ElevationWallSurface;
            WallBase pWallBase = GetByID<WallBase>(wallID);

            if (pWallBase == null || pWallBase.IsArcedWall)
            {
                pWallBase = GetByID<RoofWall>(wallID);
                if (pWallBase != null)
                {
                    polys.AddRange(pWallBase.GetSurfacePolys(side));
                }

            }
            else
            {
                var surfacePoly = pWallBase.GetSurfacePoly(side);

                Sketch.Sys.Polygon newPolyImIdontknow = new Sketch.Sys.Polygon();
                newPolyImIdontknow.Set(surfacePoly);
                polys.Add(newPolyImIdontknow);
            }
            if (pWallBase != null)
            {


                var elevTransform = new Sketch.Sys.Transform();
                pWallBase.GetElevationTransforms(elevTransform, null, side);
                polys.Transform(elevTransform);
            }
            return pWallBase;
        }

        /// <summary>
        /// Clones a reference point, remaps its IDs and places it in this level. Unless this is a
        /// paste-back, it goes under a wall surface when it has a containing wall and no MIL item,
        /// and otherwise under its group or the level. Its code is made unique within that group,
        /// and its base height is worked out again from the roof, the elevation surface or the
        /// value it already has.
        /// </summary>
        private Base PasteRefPt(Paste pastePrim,
                              Base pSrcObj, Fixup<SktID> pFixUp)
        {
            Base pasteObj = pSrcObj.CloneWithNewIDs<Base>(pFixUp);
            RefPoint pasteRefPt = (RefPoint)pasteObj;
            pasteRefPt.FixupIDs(pFixUp);

            SktID groupID = pasteRefPt.ContainGroupID;
            Base objectOrNull = pastePrim.PasteDoc.GetByID<Base>(groupID);
            // A point that was moved into a different group, and whose containing group in the
            // paste document is not a level, has its base height reset to 0.
            if (objectOrNull == null || !objectOrNull.IsA(TypeID.Level))
            {
                if (pastePrim.IsMove &&
                    groupID != pastePrim.GetContainGroup(pSrcObj.ID))   // Paste'd ref pt was moved to different group
                {
                    pasteRefPt.BaseHeight = 0;
                }
            }

            if (!pastePrim.PasteBackFlag)
            {
                SktID contGroupID = pastePrim.GetContainGroup(pSrcObj.ID);
                SktID contWallID = pastePrim.GetContainWall(pSrcObj.ID);
                var contWallSurface = (uint)pastePrim.GetContainWallSurface(pSrcObj.ID);
                var pContainGroup = this.GetByID<Group>(contGroupID);

                // When the recorded group is not in this level, GetGroup() is used instead, and
                // the level is added to the grouping.
                if (pContainGroup == null)
                {
                    // We will paste it to the first group instead.
                    pContainGroup = GetGroup();
                    contGroupID = pContainGroup.ID;
                    InsertLevelIntoGrouping();
                }

                WallBase pContainWall = this.GetByID<WallBase>(contWallID);
                bool hasMILItem = pasteRefPt.HasMILItem;

                if (pContainWall != null && (!hasMILItem))    // REM WallSurfaces don't have codes
                {
                    // Also Paste'd ref pt might have ended up in a different group that
                    // its old one (in an RI paste, for example) so we call MakeCodeUnique.
                    WallSurface pSurface = pContainWall.GetSurface((int)contWallSurface);
                    pasteRefPt.MoveUnder((Base)pSurface);
                }
                else
                {
                    // Ref pt in a level (non RI plan) so move it under group
                    if (!pContainGroup.IsA(TypeID.Document))
                    {
                        pasteRefPt.MoveUnder(pContainGroup);
                    }
                    else
                    {
                        pasteRefPt.MoveUnder(this);
                    }
                    // Cleared so that the elevation step below only applies when the point really
                    // went under a wall surface.
                    pContainWall = null;
                }

                // Points on roofs are projected onto the new roof surface, and the base height is
                // kept relative to the level floor. A projected Z of 112 on a floor at 100 gives a
                // base height of 12.
                if (pContainGroup.IsA(TypeID.StdRoof2) || 
                    pContainGroup.IsA(TypeID.RoofWireFrameGroup) || 
                    pContainGroup.IsA(TypeID.RoofWireFace))
                {
                    // reproject to new face and keep relative baseheight
                    var oldPos = pasteRefPt.Position;
                    pasteRefPt.Position = pasteRefPt.ProjectPointToRoof(pContainGroup, oldPos);
                    var lvlElev = pContainGroup.GetLevel().FloorElev;
                    pasteRefPt.BaseHeight = pasteRefPt.Position.Z - lvlElev;
                }
                pasteRefPt.ContainGroupID = contGroupID;

                string code = pasteRefPt.Code;
                pasteRefPt.MakeCodeUnique(ref code, pContainGroup);
                pasteRefPt.Code = code;

                // For a wall seen in elevation, the base height is the point's Y minus the Y of
                // the surface polygon's first point, both in elevation coordinates. A point at Y 5
                // over a polygon starting at Y 1 gets a base height of 4.
                if (pContainWall != null && pContainWall.ViewedInElevation)
                {
                    var elevTransform = new Sketch.Sys.Transform();
                    int surfaceIndex = pContainWall.ViewedSurface;
                    var thisSurfPoly = pContainWall.GetSurfacePoly(surfaceIndex);

                    pContainWall.GetElevationTransforms(elevTransform, null, surfaceIndex);
                    thisSurfPoly.Transform(elevTransform);

                    var pos = pasteRefPt.Position;

                    if (pContainWall.IsA(TypeID.RoofWall))
                    {
                        // GetSurfacePolys on a roof wall yields triangles; the point's own
                        // triangle replaces the whole surface polygon, so the base height is
                        // measured from the bottom of the piece that holds it.
                        var surfaces = pContainWall.GetSurfacePolys(surfaceIndex);     // triangles
                        foreach (var triPoly in surfaces)
                        {
                            triPoly.Transform(elevTransform);
                            if (triPoly.IsPtInside(pos, false))
                            {
                                thisSurfPoly = triPoly;
                                break;
                            }
                        }
                    }

                    Sketch.Sys.PointD shapeP0 = thisSurfPoly.P0;
                    var newBaseHeight = pos.Y - shapeP0.Y;

                    pasteRefPt.SetBaseHeight(newBaseHeight, false);
                }
                else
                {
                    // Applies the base height the point already has.
                    pasteRefPt.SetBaseHeight(pasteRefPt.BaseHeight, false);

                    if (hasMILItem && pContainGroup.IsA(TypeID.Room))
                    {
                        ((Room)pContainGroup).UpdateLabelBitmap();
                    }
                }
            }
            return pasteObj;
        }

        #endregion

        #region Utility
        /// <summary>
        /// Restores the level's stored settings after the Group base has read its own. Returns
        /// false only when the base read fails. Each ReadField and ReadBool result is discarded.
        /// </summary>
        public override bool Read(InStream stream)
        {
            // Defaults are set before reading, so they stay in place wherever a read does not
            // assign the field. A simple-format stream starts the floor at 0 instead of the
            // default elevation.
            _levNum = 1;
            _floorElev = stream.SimpleFormat ? 0 : DimDefs.DefaultFloorElevation;

            if (!base.Read(stream))
                return false;

            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_LEV_NUM, ref _levNum);

            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_ELEV, ref _floorElev);
            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_EXTERIOR_LEVEL, ref _isExteriorLevel);
            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_HIDE_LEVEL_MEASUREMENTS, ref _hideLevelMeasurements);
            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_GROUP_MODE, ref _isWireFaceGroupMode);

            // Forced to Level whatever base.Read set.
            GroupType = SktGroupingType.Level;                                      // Depreciation kluge
            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, ref _framingType);
            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_COPY_EXISTING, ref _copyExisting);


            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID, ref _underlayImgIDDepr);
            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_SCALE, ref _underlayImgSkuPerPixelDepr);
            // The reads go into locals that start from the current position, and the Z of the old
            // position is kept when the point is rebuilt.
            double x = _underlayImgPosDepr.X;
            double y = _underlayImgPosDepr.Y;
            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSX, ref x);
            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_POSY, ref y);
            _underlayImgPosDepr = new Sketch.Sys.PointD(x, y, _underlayImgPosDepr.Z);

            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_AERIAL_ROOFS_CREATED, ref _aerialRoofsCreated);

            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_PI_IMPORTED, ref _PIImported);
            _ = stream.ReadBool(SketchTag.ATTR_SKT_FN_RI_IMPORTED, ref _RIImported);

            _ = stream.ReadField(SketchTag.ATTR_SKT_FN_IMPORT_ID, ref _importID);
            // Inspection data follows the level's own tagged fields in the stream, so it must be
            // read after them.
            _imgInspCurrData.Read(stream);

            return true;
        }
        #endregion
    }
}
