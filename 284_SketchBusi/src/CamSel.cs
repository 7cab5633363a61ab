/*
 * Picks the document objects that a camera ray hits between a near point and a far point, and
 * ranks them so the first candidate is the one to select. Select stores the ray and an optional
 * type filter. It then picks one search root: the whole document when the view's VIEW_UNSET flag
 * is on, otherwise the view's level. InternalSelect clears the old results, gathers hits under
 * that root with FindCandidates, and adds snapped exterior wall openings when no exterior level
 * was searched. It then sorts the results, which the Get methods read.
 */
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;
using Sketch.Sys.Extras;

namespace Sketch.Busi
{
  public class CamSel : SelBase
  {
    #region Constructor

    public CamSel(Document document) : base(document)
    {
      _candidates = new List<SelectionItemNew>();
      _multipleCands = new HashSet<SktID>();
      _nearPt = PointD.Origin;
      _farPt = PointD.Origin;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Each call replaces the ray, the type filter and all earlier candidates. The scopeActive
    /// argument is not read.
    /// </summary>
    public override bool Select(DisplayParams dp, in UnProjectData ptData, TypeIDs types, bool scopeActive)
    {
      _nearPt = ptData.NearPt;
      _farPt = ptData.FarPt;
      InitSelTypes(types);

      SktIDs selections = new SktIDs();

      if (dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET))
      {
        selections.Add(_doc.ID);
      }
      else
      {
        selections.Add(dp.view.LevelID);
      }

      return InternalSelect(dp, selections);
    }

    /// <summary>
    /// Rectangle picking is not supported here: it reports no selection and leaves the candidate
    /// list unchanged.
    /// </summary>
    public override bool Select(DisplayParams dp, Rect rect, TypeIDs types, bool scopeActive)
    {
      return false;
    }

    public override Base GetFirstCandidate()
    {
      if (_candidates == null || _candidates.Count == 0)
      {
        return null;
      }

      return _candidates[0].Obj;
    }

    /// <summary>
    /// Returns the same object as GetFirstCandidate, relying on the order SortCandidates leaves in
    /// the list.
    /// </summary>
    public override Base GetNearestCanidate()
    {
      return GetFirstCandidate();
    }
    /// <summary>
    /// True when the first candidate's CameraSelect counted more than one crossing. False when
    /// there is no candidate.
    /// </summary>
    public override bool IsFirstCandidateMulti()
    {
      bool rval = false;

      Base pB = GetFirstCandidate();
      if (pB != null)
      {
        rval = _multipleCands.Contains(pB.ID);
      }

      return rval;
    }

    /// <summary>
    /// Returns PointD.Origin when the list is empty. Otherwise returns the point where the ray met
    /// the first candidate.
    /// </summary>
    public PointD GetFirstCandidateIntersectPt()
    {
      if (_candidates.Count == 0)
      {
        return PointD.Origin;
      }
      return _candidates[0].IntersectPt;
    }

    /// <summary>
    /// Appends in ranked order to the caller's collection without clearing it first.
    /// </summary>
    public override void GetAllCandidates(Bases candidates)
    {
      foreach (SelectionItemNew sel in _candidates)
      {
        candidates.Add(sel.Obj);
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// A null or empty filter is stored as null, which makes every type selectable. Otherwise the
    /// types are copied into a new list, so later changes to the caller's list do not affect this
    /// selection.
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

    private bool IsSelectableType(Base pItem)
    {
      return _selTypes == null || pItem.IsOneOf(_selTypes, true);
    }

    private bool InternalSelect(DisplayParams dp, SktIDs selections)
    {
      _candidates.Clear();
      _multipleCands.Clear();

      bool exteriorLevel = false;

      foreach (SktID id in selections)
      {
        Base pObj = _doc.GetByID<Base>(id);
        if (pObj != null)
        {
          // Searching an exterior level directly turns off the extra pass over snapped exterior
          // wall openings below.
          if (pObj.IsA(TypeID.Level) && (pObj as Level).IsExteriorLevel)
          {
            exteriorLevel = true;
          }
          FindCandidates(dp, pObj);
        }
      }

      if (!exteriorLevel)
      {
        FindSnappedExteriorWallOpeningCandidates(dp);
      }

      SortCandidates(dp);

      return (_candidates.Count != 0);
    }

    /// <summary>
    /// Visits only exterior surfaces that have shared snap records. Each of their wall openings
    /// that passes the type filter is ray-tested, and hits are recorded the same way FindCandidates
    /// records them.
    /// </summary>
    private void FindSnappedExteriorWallOpeningCandidates(DisplayParams dp)
    {
      Level pLevel = _doc.GetExteriorLevel();
      if (pLevel == null)
      {
        return;
      }
      List<ExteriorSurface> surfaces = pLevel.GetExteriorSurfaces().ToList();
      foreach (ExteriorSurface pSurf in surfaces)
      {
        if (pSurf.SharedSnapRecordIDs.IsEmpty())
        {
          continue;
        }
        List<WallOpening> wallOpenings = pSurf.GetWallOpenings().ToList();

        foreach (WallOpening wo in wallOpenings)
        {
          if (!IsSelectableType(wo))
          {
            continue;
          }
          int count = wo.CameraSelect(dp, _nearPt, _farPt, out PointD intPt, out double t);
          if (count > 0)
          {
            double d = (_nearPt - intPt).Magnitude;
            SelectionItemNew selThis = new SelectionItemNew(wo, d, intPt);
            _candidates.Add(selThis);
            if (count > 1)
            {
              _multipleCands.Add(wo.ID);
            }
          }
        }
      }
    }

    /// <summary>
    /// With fewer than two candidates there is nothing to reorder. After the list's own sort, a tie
    /// is broken only when the first two distances are equal and ComparePrecedences ranks their
    /// objects the same.
    /// </summary>
    private void SortCandidates(DisplayParams dp)
    {
      if (_candidates == null || _candidates.Count < 2)
      {
        return;
      }

      _candidates.Sort();

      double dist = _candidates[0].Distance;
      if (_candidates[1].Distance.EQ(dist))
      {
        int comp = SelectionItemNew.ComparePrecedences(_candidates[0].Obj, _candidates[1].Obj);
        if (comp == 0)
        {
          int iSector = -1;
          int iBeam = -1;
          Sector sector = null;
          Base beam = null;
          // Scans the leading run of candidates within 0.01 of the first distance, noting the
          // first Sector and the first object of any other type. The scan stops at the first
          // candidate outside that tolerance.
          for (int i = 0; i < _candidates.Count; ++i)
          {
            if (_candidates[i].Distance.EQ(dist, 0.01))
            {
              if (_candidates[i].Obj.IsA(TypeID.Sector))
              {
                if (iSector == -1)
                {
                  iSector = i;
                  sector = _candidates[i].Obj as Sector;
                }
              }
              else if (iBeam == -1)
              {
                iBeam = i;
                beam = _candidates[i].Obj;
              }
            }
            else
            {
              break;
            }
          }
          if (sector != null && beam != null && iSector != -1 && iBeam != -1)
          {
            // The sector goes first when its reversed interior-polygon normal has a positive dot
            // product with the camera vector; otherwise the other object goes first. The chosen
            // item moves to index 0 and the rest keep their order.
            PointD segMid = sector.InteriorPolygon.GetSurfaceNormal();
            segMid = -segMid;
            dp.view.GetCamera(out PointD camPos, out PointD camTgt, out PointD camUp);
            PointD vecOne = PointD.NormalizedVector(camTgt, camPos);

            int iItem = (segMid.DotProduct(vecOne) > 0.0) ? iSector : iBeam;
            SelectionItemNew item = _candidates[iItem];
            _candidates.RemoveAt(iItem);
            _candidates.Insert(0, item);
          }
        }
      }
    }

    /// <summary>
    /// Ray-tests every descendant of pParent, limited to the filter types when a filter is set. A
    /// hit count above zero adds a candidate whose distance is the length from the near point to
    /// the intersection. A count above one also marks the object in _multipleCands.
    /// </summary>
    private void FindCandidates(DisplayParams dp, Base pParent)
    {
      IEnumerable<Base> items =
        (_selTypes == null) ? pParent.AllRecursive<Base>() : pParent.AllRecursiveOfTypes<Base>(_selTypes, true);

      foreach (Base pItem in items)
      {
        int count = pItem.CameraSelect(dp, _nearPt, _farPt, out PointD intPt, out double t);
        if (count > 0)
        {
          double d = (_nearPt - intPt).Magnitude;
          SelectionItemNew selThis = new SelectionItemNew(pItem, d, intPt);
          _candidates.Add(selThis);
        }
        if (count > 1)
        {
          _multipleCands.Add(pItem.ID);
        }
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Hits of the latest Select, ranked so that index 0 is the object to select.
    /// </summary>
    private readonly List<SelectionItemNew> _candidates;
    /// <summary>
    /// Ray end points, used for every CameraSelect call and for candidate distances.
    /// </summary>
    private PointD _nearPt;
    private PointD _farPt;
    /// <summary>
    /// Null means no type filter.
    /// </summary>
    private TypeIDs _selTypes;
    /// <summary>
    /// IDs of objects that the ray crossed more than once.
    /// </summary>
    private readonly HashSet<SktID> _multipleCands;

    #endregion
  }
}
