/*
 * Finds, ranks and filters the sketch objects under a pick point or inside a rubber-band
 * rectangle, and applies measurement edits to wall openings and roofs. Select stores the point or
 * rectangle and a private copy of the type filter, then InternalSelect runs a fixed pipeline:
 * quad-tree hits, snap lines and snapped exterior wall openings go into _candidates, and
 * ResolveSelection sorts them by precedence and narrows them by type. GetFirstCandidate,
 * GetNearestCanidate, IsFirstCandidateMulti and GetAllCandidates only read what the latest Select
 * left behind, so they must be called after it. Wall-opening width edits can run against a
 * temporary document copy once SetupWallOpeningMsrMode has prepared one.
 */
using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System.Collections.Generic;
using System;
using Sketch.CoreInterface;
using Sketch.Interface;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// Each Select call clears and rebuilds the candidate lists, selection records and type filter,
    /// so results from an earlier call do not carry over into the next one.
    /// </summary>
    public class Sel : SelBase
    {
        public Sel(Document document, DisplayParams dp) : base(document)
        {
            Construct(SktID.None, dp);
        }
        
        public Sel(Document document, DisplayParams dp, SktID selID) : base(document)
        {
            Construct(selID, dp);
        }
        
        /// <summary>
        /// Shared by both constructors; starts in point mode with empty lists and a zero rectangle,
        /// and builds the quad tree that FindCandidates queries.
        /// </summary>
        private void Construct(SktID selID, DisplayParams dp)
        {
            _multi = false;
            _scopeActive = false;
            _candidates = new Bases();
            _multiCandidates = new Bases();
            _rect = new Rect(0.0, 0.0, 0.0, 0.0);
            // A None ID means the caller gave no scope, so the quad tree is built for the current
            // view's level ID instead.
            if (selID.IsNone())
            {
                selID = dp.view.LevelID;
            }
            _quadTree = new QuadTree(_doc, selID, dp);
            _selectionRecords = new SelectionRecords();
        }

        /// <summary>
        /// Point pick: only _pt is updated, so _rect keeps whatever the last rectangle select
        /// stored.
        /// </summary>
        public override bool Select(DisplayParams dp, in UnProjectData ptData, TypeIDs types, bool scopeActive)
        {
            _pt = ptData.Pt;
            _multi = false;
            _scopeActive = scopeActive;
            InitSelTypes(types);

            return InternalSelect(dp);
        }

        /// <summary>
        /// Rubber-band pick: sets _multi, which makes every PlanSelect call below use the rectangle
        /// overload instead of the point overload.
        /// </summary>
        public override bool Select(DisplayParams dp, Rect rect, TypeIDs types, bool scopeActive)
        {
            _rect = rect;
            _multi = true;
            _scopeActive = scopeActive;
            InitSelTypes(types);

            return InternalSelect(dp);
        }
        
        /// <summary>
        /// Returns the head of the sorted list, which is the highest-ranked candidate once
        /// ResolveSelection has run, or null when nothing was hit.
        /// </summary>
        public override Base GetFirstCandidate() 
        {
            if (_candidates.Count == 0)
            {
                return null;
            }
            
            return _candidates[0];
        }

        /// <summary>
        /// Among the leading run of candidates that share the first candidate's type, returns the
        /// one whose selection record has the smallest distance. It falls back to the first
        /// candidate whenever a record is missing or unset, for example after a rectangle select or
        /// for snap lines, which get no records.
        /// </summary>
        public override Base GetNearestCanidate() 
        {
            if (_candidates == null || _candidates.Count == 0)
            {
                return null;
            }

            if (_selectionRecords == null || _selectionRecords.Count == 0)
            {
                return _candidates[0];
            }

            // Any wall-derived first candidate widens the filter to Wall, so differently typed
            // walls at the head of the list are compared together.
            Base canidateFilter = _candidates[0];
            TypeID typeFilter = canidateFilter.SketchType;
            if (canidateFilter.IsA(TypeID.Wall))
            {
                typeFilter = TypeID.Wall;
            }
            // Get all canidates with the same type as the first canidate
            Bases filteredCanidates = new Bases();
            SelectionRecords typeFilteredSelectionRecords = new SelectionRecords();
            SelectionRecords insideFilteredSelectionRecords = new SelectionRecords();
            // Candidates are already in sorted order, so the break keeps only the contiguous run
            // at the head; a matching object further down after a different type is ignored.
            foreach (Base canidate in _candidates)
            {
                if (!canidate.IsA(typeFilter))
                {
                    break;
                }

                filteredCanidates.Add(canidate);

                SelectionRecord record = _selectionRecords.Find(itm => itm.ObjectReference.ID == canidate.ID);
                // One candidate without distance data makes the whole comparison unreliable, so
                // the method gives up and returns the top-ranked candidate.
                if (record == null || !record.HasBeenSet)
                {
                    return _candidates[0];
                }

                typeFilteredSelectionRecords.Add(record);

                if (record.IsWithinObjectArea)
                {
                    insideFilteredSelectionRecords.Add(record);
                }
            }

            // Guards the case where the loop collected no records at all.
            if (typeFilteredSelectionRecords.Count == 0)
            {
                return _candidates[0];
            }

            // If any walls are being clicked directly on an elevation,
            // we will use that over the distance checks
            if (insideFilteredSelectionRecords.Count > 0)
            {
                typeFilteredSelectionRecords = insideFilteredSelectionRecords;
            }

            // Picks the smallest Distance; on a tie the later record wins because the comparison
            // is strict, e.g. distances 3.0, 1.5, 1.5 return the third object.
            return typeFilteredSelectionRecords.Aggregate((arg1, arg2) => (arg1.Distance < arg2.Distance ? arg1 : arg2)).ObjectReference;
        }

        /// <summary>
        /// True when the top candidate reported more than one hit in PlanSelect, or is a roof wire
        /// face in group mode added during sorting.
        /// </summary>
        public override bool IsFirstCandidateMulti() 
        {
            bool ret = false;
            
            Base candidate = GetFirstCandidate();
            if (candidate != null)
            {
                ret = _multiCandidates.Contains(candidate);
            }
            return ret;
        }
        
        /// <summary>
        /// Same as the overload below with the multi-candidate check turned on.
        /// </summary>
        public void GetBuddies(Base pCandidate, Bases buddies, PointD pt, DisplayParams dp) 
        {    
            GetBuddies(pCandidate, buddies, pt, dp, true);
        }
        
        /// <summary>
        /// Appends to the caller's list the objects the candidate reports as its buddies, then
        /// strips hidden ones and the candidate itself. With checkMultiCandidates set, nothing is
        /// added unless the candidate was a multi-hit.
        /// </summary>
        public void GetBuddies(Base pCandidate, Bases buddies, PointD pt, DisplayParams dp, bool checkMultiCandidates) 
        {    
            if (checkMultiCandidates && !_multiCandidates.Contains(pCandidate))
            {
                return;
            }
            
            pCandidate.SelectBuddies(buddies, dp, pt);

            // Removal shifts later items left, so i is stepped back to re-test the item that moved
            // into the freed slot; the filter also applies to anything already in the list.
            for (int i = 0; i < buddies.Count; i++)
            {
                Base p = buddies[i];
                if (p.IsSelectiveViewFlagOn(0u, dp.view))
                {
                    buddies.Remove(p);
                    i--;
                }
            }
            // The candidate may list itself among its buddies; removing it here keeps it out of
            // the result.
            buddies.Remove(pCandidate);
        }
        
        /// <summary>
        /// Appends rather than replaces, so the caller's existing entries stay ahead of the sorted
        /// candidates.
        /// </summary>
        public override void GetAllCandidates(Bases candidates)
        {
            candidates.AddRange(_candidates);
        }

        /// <summary>
        /// Copies the caller's list so that ChooseSelTypes can add to or clear _selTypes without
        /// touching it; null or empty means no type filter.
        /// </summary>
        private void InitSelTypes(TypeIDs types)
        {
            if (types == null || types.IsEmpty())
            {
                _selTypes = null;
                return;
            }

            _selTypes = new TypeIDs();
            _selTypes.AddRange(types);
        }

        /// <summary>
        /// Runs the full selection pipeline and returns true when at least one candidate survives.
        /// </summary>
        private bool InternalSelect(DisplayParams dp)
        {
            _candidates.Clear();
            _multiCandidates.Clear();
            _selectionRecords.Clear();
            FindCandidates(dp);
            // Snap lines and exterior openings are appended after the quad-tree hits; their final
            // position comes from the sort inside ResolveSelection.
            FindSnapLineCandidates(dp);
            FindSnappedExteriorWallOpeningCandidates(dp);
            ResolveSelection(dp);
            // The level fallback is only used when nothing was hit and no filter is in force,
            // which includes a filter ChooseSelTypes set during a rectangle select. It is added
            // after sorting, so the SP_IGNORE rule for unlisted types never drops it.
            if (_candidates.Count == 0 && _selTypes == null)
            {
                SktID id = dp.view.LevelID;
                Level level = _doc.GetByID<Level>(id);
                if(level != null)
                {
                    _candidates.Add(level);
                }
            }
            
            return _candidates.Count != 0;
        }

        /// <summary>
        /// Asks the quad tree for object IDs near the point or inside the rectangle, then keeps
        /// those that resolve in the document, pass the type filter and report at least one hit
        /// from their own PlanSelect.
        /// </summary>
        private void FindCandidates(DisplayParams dp)
        {
            SktIDs IDs = _multi ? _quadTree.FindCandidates(_rect, dp) : _quadTree.FindCandidates(_pt, dp);
            if (IDs == null)
            {
                return;
            }

            foreach (SktID id in IDs)
            {                
                Base pNewCandidate = _doc.GetByID<Base>(id);

                if (pNewCandidate != null)
                {
                    if (_selTypes == null || pNewCandidate.IsOneOf(_selTypes))
                    {
                        SelectionRecord selectionRecord = new SelectionRecord(pNewCandidate);

                        // Only the point overload receives the SelectionRecord, so after a
                        // rectangle select every record keeps HasBeenSet false and Distance at
                        // double.MaxValue.
                        int numCandidates = _multi ?
                            pNewCandidate.PlanSelect(dp, _rect) :
                            pNewCandidate.PlanSelect(dp, _pt, selectionRecord);

                        if (numCandidates > 0)
                        {

                            // A count above one marks the object as a multi-hit for
                            // IsFirstCandidateMulti and GetBuddies.
                            if (numCandidates > 1)
                            {
                                _multiCandidates.Add(pNewCandidate);
                            }

                            _candidates.Add(pNewCandidate);
                            _selectionRecords.Add(selectionRecord);
                        }
                    }
                }

            }
        }

        // Any exterior wall openings that are left unselected should be selectable in all elevations
        private void FindSnappedExteriorWallOpeningCandidates(DisplayParams dp)
        {
            // Openings in exterior surfaces that share snap records are tested against the current
            // pick as well. No type filter is applied here; ResolveSelection narrows the list
            // later.
            Level exteriorLevel = _doc.GetExteriorLevel();
            if (exteriorLevel == null)
            {
                return;
            }

            Level currentLevel = dp.view.GetCurrentLevel();
            Bases exteriorSurfaces = new Bases(exteriorLevel.GetExteriorSurfaces());
            foreach (ExteriorSurface wall in exteriorSurfaces)
            {
                // Surfaces without shared snap records are skipped entirely.
                if (wall.SharedSnapRecordIDs.IsEmpty())
                {
                    continue;
                }

                WallOpenings openings = new WallOpenings(wall.GetWallOpenings());
                foreach (WallOpening opening in openings)
                {
                    SelectionRecord selectionRecord = new SelectionRecord(opening);
                    int numCandidates = _multi ?
                        opening.PlanSelect(dp, _rect) :
                        opening.PlanSelect(dp, _pt, selectionRecord);

                    if (numCandidates > 0)
                    {
                        // Check to make sure the given wall opening overlaps one of the walls being shown on the level
                        Dimensioneds overlaps = opening.GetAllOverlapingWalls();
                        // An opening is only accepted if at least one of its overlapping walls is
                        // on the level the view is showing; break stops it from being added once
                        // per overlapping wall.
                        for (int i = 0; i < overlaps.Count; i++)
                        {
                            if (overlaps[i].GetLevel() == currentLevel)
                            {
                                if (numCandidates > 1)
                                {
                                    _multiCandidates.Add(opening);
                                }

                                // The same opening may already have come from the quad tree;
                                // addToCandiates removes the duplicate when the sorted list is
                                // rebuilt.
                                _candidates.Add(opening);
                                _selectionRecords.Add(selectionRecord);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts first, then fixes the type filter: a rectangle select without a filter picks one
        /// through ChooseSelTypes, and a caller-given filter that no candidate meets empties the
        /// list.
        /// </summary>
        private void ResolveSelection(DisplayParams dp)
        {
            SortCandidates(dp);

            if (_candidates.Count == 0)
            {
                return;
            }
 
            if (_selTypes == null)
            {
                if (_multi)
                {
                    ChooseSelTypes();
                }
            }
            else
            {
                // This check uses IsOneOf with its default arguments, while ReduceByType below
                // passes false; the check only decides whether anything is kept at all.
                Base pObj = null;
                for (int i = 0; i < _candidates.Count; i++)
                {
                    if (_candidates[i].IsOneOf(_selTypes))
                    {
                        pObj = _candidates[i];
                        break;
                    }
                }
                if(pObj == null)
                {
                    _candidates.Clear();
                    return;
                }
            }
            
            // Reached either with the caller's filter or with the one ChooseSelTypes built.
            if (_selTypes != null)
            {
                ReduceByType(_candidates, _selTypes);
            }
        }

        /// <summary>
        /// Decides which single family of types a rubber-band select keeps, working down a fixed
        /// priority ladder and stopping at the first family present among the candidates.
        /// </summary>
        private void ChooseSelTypes()
        {
            // Adds the type and reports true at the first candidate that matches it;
            // checkInheritance is passed straight through to IsA.
            bool AddTypeIfInCanidates(TypeID type, bool checkInheritance)
            {
                for (int i = 0; i < _candidates.Count; i++)
                {
                    if (_candidates[i].IsA(type, checkInheritance))
                    {
                        _selTypes.Add(type);
                        return true;
                    }
                }
                return false;
            }

            _selTypes = new TypeIDs();
            //Start by adding the types that that are preferred to be rubberbanded first
            _selTypes.Add(TypeID.Room);
            _selTypes.Add(TypeID.Staircase);
            _selTypes.Add(TypeID.Deck);
            // If any room, staircase or deck was caught, those three types stay as the filter and
            // everything else is dropped by ReduceByType.
            for (int i = 0; i < _candidates.Count; i++)
            {
                if (_candidates[i].IsOneOf(_selTypes, false))
                {
                    return;
                }
            }
            // Each step only adds its own type, so Room, Staircase and Deck remain in the list
            // too; none of them is present at this point, so the reduction keeps just the matched
            // type.
            if (AddTypeIfInCanidates(TypeID.StdRoof2, true)) return;
            if (AddTypeIfInCanidates(TypeID.Wall, false)) return;
            if (AddTypeIfInCanidates(TypeID.ExteriorSurface, false)) return;
            //The Wall check will pick up all walls not derived from a wall. So next we need to check for walls derived from wall
            if (AddTypeIfInCanidates(TypeID.RoofWall, true)) return;
            if (AddTypeIfInCanidates(TypeID.StaircaseWall, true)) return;
            if (AddTypeIfInCanidates(TypeID.RailingWall, true)) return;
            if (AddTypeIfInCanidates(TypeID.Fence, true)) return;
            if (AddTypeIfInCanidates(TypeID.WallSurface, true)) return;
            if (AddTypeIfInCanidates(TypeID.Sector, true)) return;
            if (AddTypeIfInCanidates(TypeID.RefShape, true)) return;
            if (AddTypeIfInCanidates(TypeID.CoveringCutPolyInRoomDoodad, true)) return;
            if (AddTypeIfInCanidates(TypeID.CoveringCutPolyOnRollDoodad, true)) return;
            if (AddTypeIfInCanidates(TypeID.CoveringCutSketchObject, true)) return;
            if (AddTypeIfInCanidates(TypeID.RefPoint, true)) return;
            if (AddTypeIfInCanidates(TypeID.RefLine, true)) return;
            if (AddTypeIfInCanidates(TypeID.RoofWireFace, true)) return;
            if (AddTypeIfInCanidates(TypeID.RoofWireLine, true)) return;
            if (AddTypeIfInCanidates(TypeID.RoofWirePoint, true)) return;
            if (AddTypeIfInCanidates(TypeID.RoofWireCorrespondencePoint, true)) return;
            if (AddTypeIfInCanidates(TypeID.WireArea, true)) return;
            if (AddTypeIfInCanidates(TypeID.SnapLine, true)) return;
            if (AddTypeIfInCanidates(TypeID.RoofLine, true)) return;
            // The first wall opening decides: if its owner is viewed in elevation, only openings
            // are kept; otherwise the method returns with the Room, Staircase and Deck filter,
            // which leaves no candidate.
            for (int i = 0; i < _candidates.Count; i++)
            {
                if (_candidates[i].IsA(TypeID.WallOpening))
                {
                    if ((WallOpening.HelperViewedInElevation(((WallOpening)_candidates[i]).GetOwner())))
                    {
                        _selTypes.Clear();
                        _selTypes.Add(TypeID.WallOpening);
                    }
                    return;
                }
            }
            // When no earlier type matched, labels, photos and annotation shapes are what a
            // rectangle select keeps.
            _selTypes.Clear();
            _selTypes.Add(TypeID.Lbl);
            _selTypes.Add(TypeID.Photo);
            _selTypes.Add(TypeID.AnnoLineNew);
            _selTypes.Add(TypeID.AnnoArrow);
            _selTypes.Add(TypeID.AnnoRectNew);
            _selTypes.Add(TypeID.AnnoEllipse);
            _selTypes.Add(TypeID.AnnoFreeForm);
        }

        /// <summary>
        /// Filters the list in place, keeping order, by calling IsOneOf with false as its second
        /// argument, the same flag ChooseSelTypes passes for its room check.
        /// </summary>
        private static void ReduceByType(Bases candidates, TypeIDs types) 
        {
            Bases reduced = new Bases();
            
            for (int i = 0; i < candidates.Count; i++)
            {
                if (candidates[i].IsOneOf(types, false))
                {
                    reduced.Add(candidates[i]);
                }
            }
            candidates.Clear();
            candidates.AddRange(reduced);
        }

        /// <summary>
        /// Skips SP_IGNORE entries and anything already present, so repeated objects and swapped-in
        /// label parents appear only once.
        /// </summary>
        private void addToCandiates(SortInfo si)
        {
            if ((si.precedence is not Precedence.SP_IGNORE) && (_candidates.Contains(si.pObj) is false))
            {
                _candidates.Add(si.pObj);
            }
        }

        //sort candidates so that candidates are in order with highest overall
        //precedence first and objects with a higher sort order before objects
        //with a lower sort order
        private void SortCandidates(DisplayParams dp) 
        {
            // Gives each candidate a precedence, an optional area and possibly a replacement
            // object, then clears _candidates and refills it from the sorted list; candidates
            // skipped with continue disappear from the result.
            var sortList = new System.Collections.Generic.List<SortInfo>();
            SortInfo si;
            int count = _candidates.Count;
            if (count <= 0)
            {
                return;
            }

            count = _candidates.Count;
            for (int i = 0; i < count; i++)
            {
                si = new SortInfo();
                si.pObj = _candidates[i];
                switch (si.pObj.SketchType)
                {
                    case TypeID.Lbl:
                    {
                        // An object label stands in for the object it labels, so clicking the
                        // label selects the parent.
                        if (((Lbl)si.pObj).IsObjectLabel())
                        {
                            Base parent = si.pObj.Parent;
                            if (parent == null || !parent.CanSelect(dp))
                            {
                                // A label whose parent is missing or not selectable in this view
                                // is dropped rather than kept as a label.
                                continue;
                            }

                            // The parent is not null here, because the check above skips the
                            // label when it has no parent.
                            si.pObj = parent;
                            // A wire face in group mode is marked as a multi-hit even though it
                            // was found through its label.
                            if (si.pObj.IsA(TypeID.RoofWireFace))
                            {
                                RoofWireFace roofWireFace = (RoofWireFace)si.pObj;
                                if (roofWireFace.IsWireFaceGroupMode)
                                {
                                    _multiCandidates.Add(roofWireFace);
                                }
                            }
                            // When the label belongs to a roof, this also clears dp.attachRef.var
                            // as a side effect of sorting.
                            if (si.pObj.IsA(TypeID.StdRoof2) == true)
                            {
                                dp.attachRef.var = string.Empty;
                            }
                            // A level-slice parent gets SP_IGNORE, and break leaves the switch
                            // before the SP_LABEL assignment below.
                            if (si.pObj.SketchType == TypeID.LevelSlice)
                            {
                                si.precedence = Precedence.SP_IGNORE;
                                break;
                            }
                        }
                        
                        si.precedence = Precedence.SP_LABEL;
                        break;
                    }
                    // No need to change annotation precedence when image is selected since they are tied to these
                    case TypeID.AnnoLineNew:
                    case TypeID.AnnoArrow:
                    case TypeID.AnnoEllipse:
                    case TypeID.AnnoFreeForm:
                    case TypeID.Photo:
                    case TypeID.RefPoint:
                    case TypeID.RefLine:
                        {
                            si.precedence = Precedence.SP_ANNOTATION;
                            break;
                        }
                    case TypeID.AnnoRectNew:
                    {
                            AnnoRectNew annoRect = (AnnoRectNew)si.pObj;
                            // A rectangle annotation carrying an underlay image is ranked apart
                            // from ordinary annotations; the inspection variant below follows the
                            // same rule.
                            si.precedence = (annoRect.HasUnderLayImage) ? Precedence.SP_UNDERLAY_IMAGE : Precedence.SP_ANNOTATION;
                            break;
                        }
                    case TypeID.AnnoRectImageInspection:
                    {
                            AnnoRectImageInspection imageInpection = (AnnoRectImageInspection)si.pObj;
                            si.precedence = (imageInpection.HasUnderLayImage) ? Precedence.SP_UNDERLAY_IMAGE : Precedence.SP_ANNOTATION;
                            break;
                        }
                    case TypeID.RoofWireFrame:
                    {
                        si.precedence = Precedence.SP_ROOF_WIRE_FRAME;
                        break;
                    }
                    case TypeID.RoofWireFrameGroup:
                        {
                            si.precedence = Precedence.SP_ROOF;
                            break;
                        }
                    case TypeID.RoofWirePoint:
                    case TypeID.RoofWireCorrespondencePoint:
                        {
                            si.precedence = Precedence.SP_ROOF_WIRE_POINT;
                            break;
                        }
                    case TypeID.RoofWireLine:
                        {
                            si.precedence = Precedence.SP_ROOF_WIRE_LINE;
                            break;
                        }
                    case TypeID.RoofWireFace:
                    {
                        si.precedence = Precedence.SP_ROOF_WIRE_FACE;
                        break;
                    }
                    case TypeID.WireArea:
                    {
                        si.precedence = Precedence.SP_ROOF_WIRE_FACE;
                        break;
                    }
                    case TypeID.LevelVertex:
                    {
                        si.precedence = Precedence.SP_VERTEX;
                        break;
                    }
                    case TypeID.WallOpening:
                    {
                        WallOpening wOpening = (WallOpening)si.pObj;
                        Dimensioned pDim = wOpening.GetOwner(); 
                        //when wall openings are first created
                        //they could pass through the wall at
                        //both there ends but this is not normally
                        //what is desired.  If the user wants to 
                        //select these openings they can select
                        //the endpoints without worring about
                        //there being to many wall openings there
                        if (!_scopeActive && wOpening.IsEndAttachedToVertex(pDim, 0) && wOpening.IsEndAttachedToVertex(pDim, 1))
                        {
                            // continue skips sortList.Add, so such an opening is removed from the
                            // candidates, not just ranked low.
                            continue;	
                        }
                        // Openings get a separate precedence in elevation views.
                        si.precedence = (dp.view.Type == View.ViewType.Elevation) ? Precedence.SP_WALL_OPENING_IN_ELEV : Precedence.SP_WALL_OPENING;
                        break;
                    }
                    case TypeID.Wall:
                    {
                        si.precedence = Precedence.SP_WALL;
                        break;
                    }
                    case TypeID.SectorWall:
                    {
                        si.precedence = Precedence.SP_SECTOR_WALL;
                        break;
                    }
                    case TypeID.WallSurface:
                    {
                        si.precedence = Precedence.SP_WALL_SURFACE;
                        break;
                    }
                    case TypeID.RoofWall:
                    {
                        si.precedence = Precedence.SP_ROOF_WALL;
                        break;
                    }
                    case TypeID.ExteriorSurface:
                    case TypeID.RailingWall:
                    case TypeID.StaircaseWall:
                    case TypeID.Fence:
                    {
                        si.precedence = Precedence.SP_WALL;
                        break;
                    }
                    case TypeID.Sector:
                    {
                        Sector sec = (Sector)si.pObj;
                        si.precedence = Precedence.SP_REF_AREA;
                        // The polygon area is only used as the final tie-break, so among equal
                        // precedence and sort order the smaller sector comes first.
                        si.size2D = sec.GetPolygon().AreaXY();
                        break;
                    }
                    case TypeID.Room:
                    case TypeID.Staircase:
                    case TypeID.Deck:
                    {
                        si.precedence = Precedence.SP_ROOM;
                        break;
                    }
                    case TypeID.StdRoof2:
                    {
                        // A roof clicked on one of its face labels ranks like a label; anywhere
                        // else it ranks as a roof.
                        si.precedence = ((StdRoof2)si.pObj).IsPtInFaceLabel(dp, _pt, out _) ? Precedence.SP_LABEL : Precedence.SP_ROOF;
                        break;
                    }
                    case TypeID.SnapLine:
                        {
                            si.precedence = Precedence.SP_SNAP_LINE;
                            break;
                        }
                    case TypeID.RoofLine:
                        {
                            si.precedence = Precedence.SP_ROOF_LINE;
                            break;
                        }
                    case TypeID.CoveringCutSketchObject:
                    {
                        si.precedence = Precedence.SP_COVERING_CUT;
                        break;
                    }
                    case TypeID.CustomShape:
                    case TypeID.DamagedAreaShape:
                    {
                        si.precedence = Precedence.SP_CUSTOM_SHAPE;
                        CustomShape cs = si.pObj as CustomShape;
                        if (cs != null)
                        {
                            si.size2D = cs.Poly.AreaXY();
                        }
                        break;
                    }
                    case TypeID.Shape:
                    case TypeID.MaterialShape:
                    case TypeID.RefShape:
                    case TypeID.AffectedArea:
                    {
                        si.precedence = Precedence.SP_CUSTOM_SHAPE;
                        Shape s = si.pObj as Shape;
                        if (s != null)
                        {
                            si.size2D = s.GetPolygon().AreaXY();
                        }
                        break;
                    }
                        default:
                    {
                        // Types not listed here are marked SP_IGNORE and dropped when the list is
                        // rebuilt.
                        si.precedence = Precedence.SP_IGNORE;
                        break;
                    }
                }

                sortList.Add(si);
            }

            // A single entry needs no sort but still goes through addToCandiates, so an ignored
            // object or a dropped label can leave the list empty.
            if (sortList.Count == 1)
            {
                _candidates.Clear();
                addToCandiates(sortList[0]);
                return;
            }
            // Ascending precedence value, then higher SortOrder, then smaller area; List.Sort is
            // not stable, so entries equal on all three may change order.
            sortList.Sort(ComparePrecedenceAndSortOrderAndSize);

            // When a wire face ends up on top, the whole list is re-sorted by WireArea's area
            // comparison, replacing the precedence order for every entry.
            if (sortList.Count > 0 && sortList[0].precedence is Precedence.SP_ROOF_WIRE_FACE)
            {
                sortList.Sort(ComparePrecedenceWireFrames);
            }

            _candidates.Clear();
            foreach (SortInfo sortInfo in sortList)
            {
                addToCandiates(sortInfo);
            }
        }

        /// <summary>
        /// Delegates to WireArea.ComparePrecedenceByArea on the two underlying objects.
        /// </summary>
        private static int ComparePrecedenceWireFrames(SortInfo pObj1, SortInfo pObj2)
        {
            return WireArea.ComparePrecedenceByArea(pObj1.pObj, pObj2.pObj);
        }

        /// <summary>
        /// Orders by precedence value, then by higher SortOrder first; unlike the comparer below it
        /// has no area tie-break.
        /// </summary>
        private static int ComparePrecedenceAndSortOrder(SortInfo pObj1, SortInfo pObj2)
        {
            int ret = ComparePrecedence(pObj1, pObj2);
            //we want this list sorted from highest precedence to
            //lowest precedence
            if (ret != 0) 
            {
                return ret;
            }
            //and from high sort orders to low when precedence is the same
            else 
            {
                return pObj2.pObj.SortOrder - pObj1.pObj.SortOrder;
            }
        }

        //we first check for precedence and will check sort order next
        //if precedence is the same
        // Make roof wire face candidates selectable in any order
        private static int ComparePrecedenceAndSortOrderAndSize(SortInfo pObj1, SortInfo pObj2)
        {

            // A negative result puts pObj1 first, so entries with lower numeric precedence values
            // lead the list.
            int ret = ComparePrecedence(pObj1, pObj2);

            if (ret != 0)
            {
                return ret;
            }

            // Reversed subtraction: SortOrder 5 against 2 gives -3, placing the higher sort order
            // first.
            int sortOrder = pObj2.pObj.SortOrder - pObj1.pObj.SortOrder;
            if (sortOrder != 0)
            {
                return sortOrder; 
            }

            //we finally check size if both precedence and sort order are the same
            return pObj1.size2D.CompareTo(pObj2.size2D);
        }

        /// <summary>
        /// Compares the numeric values of the Precedence enum.
        /// </summary>
        private static int ComparePrecedence(SortInfo pObj1, SortInfo pObj2)
        {
            return (int)pObj1.precedence - (int)pObj2.precedence;
        }
        
        /// <summary>
        /// Applies a typed-in length to the measured object. Wall openings get a new width, with
        /// the old one restored if it is invalid; roofs get MeasurementEdit, and failures are
        /// reported in a tooltip.
        /// </summary>
        public override bool UpdateMeasurement(View view, Measurement pMsr, double value, bool is3D, bool trial)
        {
            // The explicit cast yields null only when pMsr is null.
            LinearMeasurement linearMsr = (LinearMeasurement)pMsr;
            if (linearMsr == null)
            {
                return false;
            }
            
            Base msrElement = (Base)linearMsr.GetObj();
            if (msrElement != null && msrElement.IsA(TypeID.WallOpening))
            {
                // In measurement mode the edit goes to the temporary copy made by
                // SetupWallOpeningMsrMode, not to the document opening.
                if (IsMsrMode)
                {
                    return UpdateWallOpeningMsrMode(value);
                }
                
                WallOpening pOpening = (WallOpening)msrElement;
                //if the opening goes below floor level do not allow a 
                //width that is not valid

                //save old width so that it can be reset if 
                //the updated value is invalid
                double oldWidth = pOpening.Width;

		// Setting Width is what makes IsValid report the result; on an invalid width the old value
		// is put back and the flag is reset so the opening stays usable.
		pOpening.Width = value;
                if (!pOpening.IsValid)
                {
                    pOpening.Width = oldWidth;
                    pOpening.IsValid = true;
                }
                // Refreshes plan, 3D and exterior views for the opening's level before quantities
                // are recalculated.
                Property.UpdateAfterSetProperty(_doc, msrElement.GetLevel(),  
                    UpdateType.UpdatePlanView | UpdateType.Update3D | UpdateType.UT_EXTERIOR);
                
                IHost host = Host;
                Group group = pOpening.GetGroup();
                // Quantities are recalculated for the opening's group through a freshly
                // initialized grouping element.
                GroupingElement grpElem = new();
                group.InitializeGrpElem(grpElem);
                host.RecalculateAllQuantities(grpElem);
                UIExchangeFromSketch();
                return true;
            }
            
            if (msrElement != null && msrElement.IsA(TypeID.StdRoof2))
            {
                Sketch.Sys.Result result = ((StdRoof2)msrElement).MeasurementEdit(linearMsr, value, is3D);
                if (result != null)
                {
                    // A validation failure shows its own message and returns false at once, before
                    // the generic invalid message.
                    if (result.Code == Sketch.Sys.ResultCodes.RC_VALIDATION_FAILED)
                    {
                        ShowToolTip(RC.GetStr("ROOF_DIM_CANNOT_BE_MODIFIED"), 5000);
                        return false;
                    }
                    // RC_S_FALSE counts as success here, the same as RC_OK.
                    if (result.Code == Sketch.Sys.ResultCodes.RC_OK || result.Code == Sketch.Sys.ResultCodes.RC_S_FALSE)
                    {
                        UIExchangeFromSketch();
                        return true;
                    }
                }
                // A null result or any other code ends up here and then returns false.
                ShowToolTip(RC.GetStr("ROOF_DIM_INVALID"), 5000);
            }            
            
            return false;
        }

        /// <summary>
        /// Prepares measurement mode: takes the level from a freshly initialized temporary document
        /// and copies the opening and what it affects into it, storing the copy in _pTempOpening;
        /// if the level cannot be found, nothing is copied.
        /// </summary>
        public void SetupWallOpeningMsrMode(WallOpening opening)
        {
            Arc connectingArc = default(Arc);
            LineSeg lineWithNoOpening;
            SktID tempDocID = InitTempDoc();
            tempLev = _tempDoc.GetByID<Level>(tempDocID);
            if (tempLev == null)
            {
                return;
            }
            tempLev.WOMCopyAffected(opening, out _pTempOpening, out lineWithNoOpening, ref connectingArc);
        }

        /// <summary>
        /// Reads as null outside measurement mode, even if a temporary opening was stored earlier.
        /// </summary>
        public WallOpening TempOpening
        {
            get 
            {
                return IsMsrMode ? _pTempOpening : null;
            }
            set
            {
                _pTempOpening = value;
            }
        }

        /// <summary>
        /// Same width-and-restore rule as the document path in UpdateMeasurement, but updates only
        /// the temporary document and does not recalculate quantities.
        /// </summary>
        private bool UpdateWallOpeningMsrMode(double value)
        {
            double oldWidth = _pTempOpening.Width;

            _pTempOpening.Width = value;
            if (!_pTempOpening.IsValid)
            {
                _pTempOpening.Width = oldWidth;
                _pTempOpening.IsValid = true;
            }
            Property.UpdateAfterSetProperty(_tempDoc, _pTempOpening.GetLevel(), 
                UpdateType.UpdatePlanView | UpdateType.Update3D | UpdateType.UT_EXTERIOR);
            return true;
        }

        /// <summary>
        /// Draws the temporary document only in plan view, while the measurements are drawn in any
        /// view, as long as measurement mode is on and a temporary document exists.
        /// </summary>
        public void DisplayWallOpeningMovement(DisplayParams dp)
        {
            if (_tempDoc != null && IsMsrMode)
            {
                if (dp.view.Type == View.ViewType.Plan)
                {
                    _tempDoc.PlanDisplay(dp);
                }
                _measurements.Display(dp);
            }
        }

        // Append SnapLines found in the queried region
        private void FindSnapLineCandidates(DisplayParams dp)
        {
            // Every snap line in the document is tested, with no type filter and a null selection
            // record, so GetNearestCanidate cannot compare distances for them.
            foreach (SnapLine line in _doc.GetSnapLines())
            {
                int numCandidates = _multi ?
                    line.PlanSelect(dp, _rect) :
                    line.PlanSelect(dp, _pt, null);

                if (numCandidates > 0)
                {
                    if (numCandidates > 1)
                    {
                        _multiCandidates.Add(line);
                    }

                    _candidates.Add(line);
                }
            }
        }

        /// <summary>
        /// Draws the quad tree built in Construct.
        /// </summary>
        public void DisplayQuadTree(DisplayParams dp)
        {
            _quadTree.PlanDisplay(dp);
        }

        /// <summary>
        /// Passes the hover point to the quad tree.
        /// </summary>
        public void HoverSelectQuadTree(DisplayParams dp, in UnProjectData ptData)
        {
            _quadTree.HoverSelect(dp, in ptData);
        }
        
        /// <summary>
        /// Returns BoundingCube.Empty when no quad tree exists.
        /// </summary>
        public BoundingCube GetQuadTreeBounds()
        {
            return _quadTree != null ? _quadTree.QuadTreeBounds : BoundingCube.Empty;
        }

        /// <summary>
        /// Result list, ordered best-first after ResolveSelection; before sorting it may hold
        /// duplicates.
        /// </summary>
        private Bases _candidates;
        /// <summary>
        /// Objects whose PlanSelect reported more than one hit, plus roof wire faces in group mode
        /// found through their labels.
        /// </summary>
        private Bases _multiCandidates;
        private PointD _pt;
        private Rect _rect;
        /// <summary>
        /// Null means no type restriction; otherwise a private list that ChooseSelTypes may
        /// rewrite.
        /// </summary>
        private TypeIDs _selTypes;
        private bool _multi;
        /// <summary>
        /// When set, wall openings attached to vertices at both ends stay selectable.
        /// </summary>
        private bool _scopeActive;
        private QuadTree _quadTree;
        /// <summary>
        /// Distance data kept in insertion order, not in sorted order, and looked up by object ID.
        /// </summary>
        private SelectionRecords _selectionRecords;
        /// <summary>
        /// Temporary opening edited in measurement mode; it belongs to the temporary document, not
        /// to _doc.
        /// </summary>
        WallOpening _pTempOpening;
    }
}
