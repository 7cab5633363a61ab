/*
 * Room's property visibility and its takeoff variables. IsValidProperty decides which properties a
 * room shows from its ceiling type, floor construction, host features, lining and walls.
 * InitializeFromUserPrefs seeds a new room and its walls from document preferences. GetVariable
 * turns a variable name into a number by walking this room, and also its subgroups when the name
 * asks for a sum. Lengths are divided by 5000 (metric) or 1524 (imperial) per linear dimension,
 * and names it does not know fall through to level, room and subgroup lookups. GetVariableDefs
 * keeps a locked cache of definitions, and GetVariableCandidates lists the names offered at a
 * point.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Data.Res;

namespace Sketch.Busi {
public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject {

  // First property id that is hidden when _numHiddenVars is nonzero.
  private const int FirstHiddenPropID = 337;

  /// <summary>
  /// Returns false for null and for any ID in the hidden range before the switch runs. Each listed
  /// ID then sets valid from the room's state, and IDs the switch does not list return the base
  /// class answer directly.
  /// </summary>
  public override bool IsValidProperty(Property prop) {
    if (prop == null) {
      return false;
    }

    bool valid = false;
    // The hidden range starts at FirstHiddenPropID and has _numHiddenVars entries, so 3 hides IDs
    // 337, 338 and 339, whatever case they would otherwise match.
    if (_numHiddenVars > 0 && (int)prop.ID >= FirstHiddenPropID && 
        (int)prop.ID < FirstHiddenPropID + _numHiddenVars) {
      return false;
    }

    switch (prop.ID) {
      case PropID.GroupType:
      case PropID.FloorHeight:
      case PropID.FloorAbove:
      case PropID.FloorColor:
      case PropID.FloorTextureID:
      case PropID.COLOR:
      case PropID.TEXTUREID:
      case PropID.RenderMaterial:
      case PropID.RenderMaterialFloor:
        valid = true;
        break;

      case PropID.Lining:
        // Lining is shown only when the host reports the WallLining feature.
        valid = Host.HasFeature(ClientFeature.WallLining); 
        break;

      case PropID.WallThickness:
      case PropID.CeilingType:
        valid = true;
        break;

      case PropID.FloorUserLayDirection:
      case PropID.FloorGroupLayDirection:
      case PropID.FloorUseScrap:
      case PropID.FloorMaxFillPieces:
      case PropID.FloorMinimumFillCut:
      case PropID.FloorMinimumFillCutWidth:
      case PropID.FloorSeamOvercut:
      case PropID.FloorRoomOvercut:
        // HasFlooring(true) runs once and its result is reused by all eight flooring properties.
        // Nothing in this file resets _cachedHasFlooring, so later changes keep the cached answer.
        if (_cachedHasFlooring == null) {
          _cachedHasFlooring = HasFlooring(true);
        }
        valid = (bool)_cachedHasFlooring;
        break;

      case PropID.CeilingHeight:
      case PropID.TallWall:
      case PropID.PeakHeight:
      case PropID.DistanceToPeak:
      case PropID.AtticHeight:
      case PropID.AtticWidth:
      case PropID.DistanceToAttic:
      case PropID.TrayHeight:
      case PropID.TrayDistance:
      case PropID.TrayRecessDistance:
        // Only the height properties that belong to the current ceiling shape are valid. For
        // example, SLOPED allows CeilingHeight and TallWall only, and a ceiling type with no case
        // leaves every one of them false.
        switch (_ceilingType) {
          case CeilingTypeID.FLAT_CEILING:
            valid = (prop.ID == PropID.CeilingHeight);
            break;

          case CeilingTypeID.SLOPED_CEILING:
            valid = (prop.ID == PropID.CeilingHeight) || (prop.ID == PropID.TallWall);
            break;

          case CeilingTypeID.PEAKED_CEILING:
            if (prop.ID == PropID.CeilingHeight || 
                prop.ID == PropID.TallWall ||
                prop.ID == PropID.PeakHeight ||
                prop.ID == PropID.DistanceToPeak) {
              valid = true;
            }
            break;

          case CeilingTypeID.TRAY_CEILING:
            if (prop.ID == PropID.CeilingHeight ||
                prop.ID == PropID.TrayHeight ||
                prop.ID == PropID.TrayDistance ||
                prop.ID == PropID.TrayRecessDistance) {
              valid = true;
            }
            break;

          case CeilingTypeID.ATTIC_CEILING:
            if (prop.ID == PropID.CeilingHeight ||
                prop.ID == PropID.TallWall ||
                prop.ID == PropID.AtticHeight ||
                prop.ID == PropID.AtticWidth ||
                prop.ID == PropID.DistanceToAttic) {
              valid = true;
            }
            break;
        }
        break;

      //
      // Floor construction
      // 
      case PropID.FloorConstruction:
      case PropID.FloorFramingJoistSpacing:
      case PropID.FloorFramingJoists:
      case PropID.FloorFramingRimBoard:
      case PropID.FloorFramingSheathing:
      case PropID.FloorFramingBeams:
      case PropID.FloorFramingDoBeams:
      case PropID.SlabThickness:
      case PropID.SlabIsReinforced:
      case PropID.SlabRebarSize:
      case PropID.SlabVertSpacing:
      case PropID.SlabHorzSpacing:
      case PropID.BeamBlock:
      case PropID.InsulationBoard:
      case PropID.Slab:
      case PropID.SlabReinforcementMesh:
      case PropID.SlabReinforcement:
      case PropID.FloorScreed:
        // When the host has the FloorConstructionMethod feature, all of these properties stay
        // false. Otherwise FloorConstruction picks the set, and FLC_NONE shows only the
        // construction selector itself.
        if (!Host.HasFeature(ClientFeature.FloorConstructionMethod)) {  
          switch (FloorConstruction) {
            case FloorConstructionID.FLC_FRAMED:
              switch (prop.ID) {
                case PropID.FloorConstruction:
                case PropID.FloorFramingJoistSpacing:
                case PropID.FloorFramingJoists:
                case PropID.FloorFramingRimBoard:
                case PropID.FloorFramingSheathing:
                case PropID.FloorFramingDoBeams:
                  valid = true;
                  break;
                case PropID.FloorFramingBeams:
                  // Beams appear only while the framed floor has its do-beams flag set.
                  valid = _floorDoBeams;
                  break;
              }    
              break;
            case FloorConstructionID.FLC_CONCRETE:
              switch (prop.ID) {
                case PropID.FloorConstruction:
                case PropID.SlabThickness:
                case PropID.SlabIsReinforced:
                  valid = true;
                  break;
                case PropID.SlabRebarSize:
                case PropID.SlabVertSpacing:
                case PropID.SlabHorzSpacing:
                  // Rebar size and spacing appear only while the slab is marked as reinforced.
                  valid = _slabIsReinforced;
                  break;
              }
              break;
            case FloorConstructionID.FLC_CASTBEAM:
              switch (prop.ID) {
                case PropID.FloorConstruction:
                case PropID.BeamBlock:
                case PropID.InsulationBoard:
                case PropID.Slab:
                case PropID.SlabReinforcementMesh:
                case PropID.SlabReinforcement:
                case PropID.FloorScreed:
                  valid = true;
                  break;
              }
              break;
            case FloorConstructionID.FLC_NONE:
              valid = (PropID.FloorConstruction == prop.ID);
              break;
          }
        }
        break;

      //
      // Footing and wall construction
      // 
      case PropID.FootingConstruction:
        // Footing and wall construction follow the opposite rule to floor construction: they are
        // shown only when the host lacks the FloorConstructionMethod feature.
        valid = !Host.HasFeature(ClientFeature.FloorConstructionMethod);
        break;
      case PropID.WallConstruction:
        valid = !Host.HasFeature(ClientFeature.FloorConstructionMethod);
        break;


      //
      // Wall lining
      // 
      case PropID.WallLiningLayers:
      case PropID.WallLiningBoard:
      case PropID.WallLiningFinish:
        bool ilc;
        // Lining sub-properties need the lining lookup to answer Yes. Its out flag is not used
        // here.
        valid = GetWallLiningID(out ilc) == LiningConstructionID.Yes;
        break;

      // 
      // Common hard wall properties
      // 
      case PropID.FootingHeight:
      case PropID.FootingWidth:
      case PropID.RebarSize:
      case PropID.RebarNumber:
      case PropID.JBarType:
      case PropID.Spacing:
      case PropID.WallFramingCenters:
      case PropID.WallFramingStuds:
      case PropID.WallMetalStuds:
      case PropID.WallMetalHeadTrack:
      case PropID.WallMetalFloorTrack:
      case PropID.WallMetalStudCenters:
      case PropID.WallFramingTopPlates:
      case PropID.WallFramingTrimmers:
      case PropID.WallFramingSheathing:
      case PropID.ConcreteWallRebarSize:
      case PropID.ConcreteWallRebarVert:
      case PropID.ConcreteWallRebarHorz:
      case PropID.BlockWallSize:
      case PropID.CavityBlock:
      case PropID.CavityInsulation:
      case PropID.CavityBrickFacing:
        // The property is valid only if every wall accepts it; the first refusal stops the loop. A
        // room with no walls leaves valid true.
        IEnumerable<Wall> walls = GetWalls();
        valid = true;
        foreach (Wall w in walls) {
          if (!w.IsValidProperty(prop)) {
            valid = false;
            break;
          }
        }
        break;
      default:
        return base.IsValidProperty(prop);
    }

    return valid;
  }

  /// <summary>
  /// Staircases skip wall thickness and ceiling height, and subgroups skip floor construction and
  /// flooring defaults. Every wall of the room is initialized afterwards in both cases.
  /// </summary>
  public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false) {
    DocumentPreferences dp = pDoc.DocPrefs;

    if (!this.IsA(TypeID.Staircase)) {
      SetWallThickness(dp.WallThickness, false);
      CeilingHeight = dp.CeilingHeight;
    }

    if (!IsSubGroup()) {
      InitializeFromOpts(pDoc.Host.GetFloorConstructionDefaults());
      FloorMinFillCut = dp.MinFillCut;
      FloorSeamOvercut = dp.SeamAllowanceOvercut;
      FloorRoomOvercut = dp.RollLengthOverCut;
      FloorMaxFillPieces = dp.MaxFillPieces;
      FloorUseScrap = dp.UseScrap;
      FloorMinFillCutWidth = dp.MinFillCutWidth;
    }   

    foreach (Wall w in GetWalls()) {
      w.InitializeFromUserPrefs(pDoc, false);
    }
  }

  //
  // The dirty flag
  // 
  public override bool Dirty {
    // After base stores the value, the getter is read back. Whenever it reports dirty, the render
    // list is cleared so that drawing rebuilds it.
    set {
      base.Dirty = value;
      if (Dirty) {
        RenderListClear();
      }
    }
  }

  public override IList<TypeID> GetAlternateMultiSelectionTypes() {
    IList<TypeID> l = base.GetAlternateMultiSelectionTypes();
    // Staircase is added to the base list so that staircases can share a multi-selection with
    // rooms.
    l.Add(TypeID.Staircase);
    return l;
  }
  
  // This is for auto text placement for new objects
  public override PointD GetAutoLabelPosition() {
    // The label position is searched inside the interior polygon, not the outer outline.
    FindLabelPosition flp = new FindLabelPosition();
    return flp.Find(_interiorPoly, 0.5);
  }

  /// <summary>
  /// UnformatVarName strips the name's decoration, and a result code of -74 makes the summing
  /// branches add every subgroup to this room. Each recognised name is computed from internal units
  /// and converted to display units. Unrecognised names try level areas, then room dimensions, then
  /// each subgroup.
  /// </summary>
  public override bool GetVariable(string variable, out double value, 
      ISketchTransferItemDoc item, bool includeNonLineItemVariables) {
    string varName = variable;
    Result res = UnformatVarName(ref varName);

    // The value is zeroed first so that every early false return reports 0.
    value = 0.0;

    if (IsDimensionedInClient()) {
      return false;
    }

    bool metric = GetIsMetric();
    string uVar = varName.ToUpper();

    // Ceiling area is taken per room by ceiling type. If no room matches a listed type, fOK stays
    // false and the name falls through to the later lookups instead of returning.
    if (uVar.Equals("C")) {
      bool fOK = false;
      Groups newRooms = new Groups();
      Groups rooms = new Groups();
      rooms.Add(this);

      if ((int)res.Code == -74) { // Sum!
        GetSubGroups(newRooms);
        rooms.AddRange(newRooms);
      }

      int count = rooms.Count;
      for (int i = 0; i < count; i++) {
        Room r = (Room)rooms[i];
        CeilingTypeID iTyp = r.CeilingType;
        if (r.SketchType == TypeID.Staircase) {
          double stair_value;
          r.GetVariable(variable, out stair_value, item, includeNonLineItemVariables);
          // staircase returns display units, convert back to internal area units
          stair_value *= (metric ? 5000.0 * 5000.0 : 1524.0 * 1524.0);
          value += stair_value;
          fOK = true;
        } else if (iTyp == CeilingTypeID.SLOPED_CEILING) {
          value += r.GetSlopedCeiling().Area;
          fOK = true;
        } else if (iTyp == CeilingTypeID.PEAKED_CEILING) {
          value += r.GetPeakedCeiling().Area;
          fOK = true;
        } else if (iTyp == CeilingTypeID.ATTIC_CEILING) {
          value += r.GetAtticCeiling().Area;
          fOK = true;
        } else if (iTyp == CeilingTypeID.TRAY_CEILING) {
          value += r.GetTrayCeilingArea();
          fOK = true;
        } else if (iTyp == CeilingTypeID.FLAT_CEILING) {
          double iArea = r.InteriorPolygon.AreaXY();
          value += iArea;
          // Only flat ceilings subtract their hole area here; the shaped ceiling objects supply
          // their own areas.
          r.SubtractHoleArea(uVar, ref value, false /* area */, true /* for free wall */);
          fOK = true;
        }
      }

      if (fOK) {
        // Free-wall area is subtracted once from the combined total. Pony-wall area is then added,
        // and build numbers below 400 use the older calculation.
        SubtractFreeWallArea(uVar, ref value, true /* ceilings */);

        if ((int)BuildNumber < 400) {
          AddPonyWallArea_pre2016_04(ref value, true);
        } else {
          AddPonyWallArea(ref value, true);
        }

        // Area is divided by the squared linear factor. An internal value of 100 × 1524 × 1524
        // becomes 100 sq ft.
        value /= (metric ? 5000.0 * 5000.0 : 1524.0 * 1524.0);
        return true;
      }
    }
    if (uVar.Equals("F")  || 
        uVar.Equals("SY") ||
        uVar.Equals("FLR_RMV") ||
        uVar.Equals("FLR_RMV_AS") ||
        uVar.Equals("FLR_RMV_BS")) {

      // The three FLR_RMV names share one calculation with a removal flag; F and SY pass false.
      bool fRemove = uVar.Contains("FLR_RMV");
      Groups thisRoom = new Groups();
      Groups rooms = new Groups();
      thisRoom.Add(this);

      if ((int)res.Code == -74) { // Sum!
        GetSubGroups(rooms);
        thisRoom.AddRange(rooms);
      }

      int count = thisRoom.Count;
      for (int i = 0; i < count; i++) {
        Room r = (Room)thisRoom[i];
        value += GetRoomSF(r, variable, uVar, metric, fRemove);
      }

      value /= (metric ? 5000.0 * 5000.0 : 1524.0 * 1524.0);

      // square yard display
      if (uVar.Equals("SY")) {
        // SY is the square-foot total divided by 9, so 90 sq ft reads as 10 SY.
        value /= 9.0;
      }

      return true;
    } else if (uVar.Equals("SH")) { // Lowest Wall Height
      // SH is the stored base ceiling height converted once by the linear factor.
      value = _baseCeilingHeight;
      value /= (metric ? 5000.0 : 1524.0);
      return true;
    } else if (uVar.Equals("HH")) { // Tallest Wall Height
      // HH is the ceiling height plus the rise of a sloped, peaked or attic ceiling. Tray
      // ceilings, other types and a missing ceiling object return false.
      bool fOK = false;
      CeilingTypeID i = _ceilingType;
      switch (i) {
        case CeilingTypeID.FLAT_CEILING:
          value = this.CeilingHeight;
          fOK = true; break;
        case CeilingTypeID.SLOPED_CEILING:
          SlopedCeiling sc = GetSlopedCeiling();
          if (sc != null) {
            value += (sc.Rise + this.CeilingHeight);
            fOK = true;
          }
          break;
        case CeilingTypeID.PEAKED_CEILING:
          PeakedCeiling pc = GetPeakedCeiling();
          if (pc != null) {
            value = pc.PeakRise + CeilingHeight;
            fOK = true;
          }
          break;
        case CeilingTypeID.ATTIC_CEILING:
          AtticCeiling ac = GetAtticCeiling();
          if (ac != null) {
            value = ac.AtticRise + CeilingHeight;
            fOK = true;
          }
          break;
      }

      value /= (metric ? 5000.0 : 1524.0);

      return fOK;

    } else if (uVar.Equals("W")  ||
               uVar.Equals("WC") ||
               uVar.Equals("PC") ||
               uVar.Equals("PF") ||
               uVar.Equals("WOSF") ||
               uVar.Equals("WOSFD") ||
               uVar.Equals("WOLF") ||
               uVar.Equals("WOP")) {

      Groups thisRoom = new Groups();
      Groups rooms = new Groups();
      thisRoom.Add(this);

      if ((int)res.Code == -74) { // Sum!
        GetSubGroups(rooms);
        thisRoom.AddRange(rooms);
      }

      int count = thisRoom.Count;
      for (int i = 0; i < count; i++) {
        Room r = (Room)thisRoom[i];
        // A staircase computes its own wall value. For WC its own ceiling area is subtracted
        // because the room-level C added below already counts staircase ceilings when summing.
        if (r.SketchType == TypeID.Staircase) {
          double stair_value;
          r.GetVariable(variable, out stair_value, item, includeNonLineItemVariables);

          if (uVar.Equals("WC")) {
            double ceilingArea;
            r.GetVariable("C", out ceilingArea, item, includeNonLineItemVariables);
            stair_value -= ceilingArea;
          }

          value += stair_value;
        } else {
          Walls w = new Walls(r.GetWalls());
          foreach (Wall wall in w) {
            double v;
            // Each wall reports its share for this room's ID, and the shares are added without
            // further conversion here.
            wall.GetVariable(uVar, r.ID, out v, includeNonLineItemVariables);
            value += v;
          }
        }
      }

      if (uVar.Equals("WC")) {
        string ourVar = "C";
        // The nested C lookup uses a long name unless this call is summing, so that the nested
        // call's mode matches this one.
        if ((int)res.Code != -74) {
          ourVar = FormatLongVarName(ourVar);
        }

        double c;
        GetVariable(ourVar, out c, item, includeNonLineItemVariables);
        value += c;
      }

      return true;
    } else if (uVar.Equals("V")) {
      Groups thisRoom = new Groups();
      Groups rooms = new Groups();
      thisRoom.Add(this);

      if ((int)res.Code == -74) { // Sum!
        GetSubGroups(rooms);
        thisRoom.AddRange(rooms);
      }

      int count = thisRoom.Count;
      for (int i = 0; i < count; i++) {
        Room r = (Room)thisRoom[i];
        value += r.CalculateRoomVolume();
      }

      // cubic feet or cubic meters, convert from internal units
      value /= (metric ? 5000.0 * 5000.0 * 5000.0 : 1524.0 * 1524.0 * 1524.0); 
      // Volume uses the cubed linear factor.
      return true;
    } else if (uVar.Equals("FLR_RPL") ||
               uVar.Equals("FLR_RPL_AS") ||
               uVar.Equals("FLR_RPL_BS")) {
      Groups thisRoom = new Groups();
      thisRoom.Add(this);

      if ((int)res.Code == -74) { // Sum!
        Groups roomSubgroups = new Groups();
        GetSubGroups(roomSubgroups);
        thisRoom.AddRange(roomSubgroups);
      }

      int count = thisRoom.Count;
      for (int i = 0; i < count; i++) {
        Room r = (Room)thisRoom[i];
        Document doc = this.Document;
        // The flooring estimator is asked for the replace total of each room's flooring group
        // name. No unit division is applied to this total.
        value += doc.GetFlooringEstimator().GetFlooringReplaceTotalsByGroup(BusiCore.GetFlooringGroupName(item, r));
      }

      return true;
    } else if (uVar.Equals("EA")) {
      // EA is a plain count of one per room.
      value = 1;
      return true;
    } else if (uVar.Equals("LL")) { // Longest Wall Length
      double longest = 0;

      // LL is the largest value reported by any interior wall surface; a room without surfaces
      // gives 0.
      foreach (WallSurface wss in GetAllInteriorWallSurfaces()) {
        double v;
        wss.GetVariable(uVar, out v, item, includeNonLineItemVariables);
        if (v > longest) {
          longest = v;
        }
      }

      value = longest;

      return true; 
    } else if (uVar.Equals("F+WC")) {
      double v1;
      double v2;
      // Both parts come from nested calls that already converted their units, with no transfer
      // item passed. Their return flags are not checked.
      GetVariable("F", out v1, null, includeNonLineItemVariables);
      GetVariable("WC", out v2, null, includeNonLineItemVariables);

      value = v1 + v2;
      return true;
    } else if (includeNonLineItemVariables && uVar == "TAA") {
      value = AreaUnits(GetAllAffectedArea(), metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "FAA") {
      value = AreaUnits(GetFloorAffectedArea(), metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "WAA") {
      value = AreaUnits(GetWallAffectedArea(), metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "CAA") {
      value = AreaUnits(GetCeilingAffectedArea(), metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "LAA") {
      value = Convert.ToDouble(LinearUnits(GetLinearAffectedArea(true, null), metric, String.Empty));
      return true;
    } else if (includeNonLineItemVariables && uVar == "TSL") {
      value = LinearUnits(GetTacklessStripLength(), metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "TSG") {
      value = LinearUnits(GetTacklessStripGuardLength(), metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "CBL") {
      value = 0;
      // Containment barrier length needs a water mitigation zone. Without one it returns false
      // with a value of 0, and with one it adds the widths of every barrier opening on every wall.
      if (WaterMitigationZoneId == SktID.None) {
        return false;
      }

      foreach (Wall wall in GetWalls()) {
        foreach (WallOpening opening in wall.GetWallOpenings()) {
          if (opening.IsContainmentBarrier) {
            value += opening.Width;
          }
        }
      }

      value = LinearUnits(value, metric, String.Empty);
      return true;
    } else if (includeNonLineItemVariables && uVar == "CBH") {
      value = 0;
      if (WaterMitigationZoneId == SktID.None) {
        return false;
      }

      foreach (Wall wall in GetWalls()) {
        foreach (WallOpening opening in wall.GetWallOpenings()) {
          if (opening.IsContainmentBarrier) {
            // Barrier height is the tallest barrier opening, not a sum.
            value = Math.Max(value, opening.Height);
          }
        }
      }

      value = LinearUnits(value, metric, String.Empty);
      return true;
    }

    //
    // Try the level variables first. 
    //
    if (!IsA(TypeID.Sector) &&  // Sectors aren't part of level variables for the Q/S variables.
        Dimensioned.CheckDimensionedVariable(GetLevel().GetAreas(this.ID), variable, 
          out value, item, includeNonLineItemVariables)) {
      // A matching level area answers the name before the room's own dimensioned variables are
      // tried.
      return true; 
    }

    //
    // Now the room variables
    // 
    if (CheckDimensionedVariable(variable, out value, item, includeNonLineItemVariables)) {
      return true;
    }

    // 
    // And then the subgroup variables.
    // 
    Groups subgroups = new Groups();
    // Subgroups are tried in order and the first one that answers wins; each failed attempt's
    // value is overwritten by the next.
    GetSubGroups(subgroups);
    int count1 = subgroups.Count;
    for (int i = 0; i < count1; i++) {
      if (subgroups[i].GetVariable(variable, out value, item, includeNonLineItemVariables)) {
        return true;
      }
    }

    return false;
  }

  //
  // Returns a sketch vars of all of the variables and their values
  //
  public override void GetVariables(out SketchVars vars, 
      bool getValues, VariableDefs pVarDefs, bool inclSubgroups) {
    
    // A client-dimensioned room reports an empty set, just as GetVariable returns false for it.
    if (IsDimensionedInClient()) {
      vars = new SketchVars();
      return;
    }

    base.GetVariables(out vars, getValues, pVarDefs, inclSubgroups);
  }

  public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables) {
    // The lock guards both the cached list and the flags that decide when it is rebuilt. The cache
    // is cleared when non-line-item variables are requested now or were requested last time, or
    // when the UI culture or the metric setting has changed. So two line-item requests in a row
    // under the same culture reuse one list.
    lock (_varDefs) {
      if (includeNonLineItemVariables || _lastVarDefRequestWasNonLineItem ||
          Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage || GetIsMetric() != _lastVarDefWasMetric) {
        _varDefs.Clear();
        _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
        _lastVarDefWasMetric = GetIsMetric();
      }

      _lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;

      if (_varDefs.Count == 0) {
        // The imperial list has SY and LL; the metric list has neither.
        if (!GetIsMetric()) {
          _varDefs.Add(new VariableDef("FLR_RPL", SKT_DIM_UNIT.SKT_DIM_FOOT,  2, RC.GetStr("FLOORING_MATERIALS_AREA")));  
          _varDefs.Add(new VariableDef("C", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("CEILING_AREA")));  
          _varDefs.Add(new VariableDef("F", SKT_DIM_UNIT.SKT_DIM_FOOT,  2, RC.GetStr("FLOOR_AREA")));      
          _varDefs.Add(new VariableDef("SY", SKT_DIM_UNIT.SKT_DIM_YARD, 2, RC.GetStr("FLOOR_AREA_SQUARE_YARDS"))); 
          _varDefs.Add(new VariableDef("PC", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_CEILING"))); 
          _varDefs.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_FLOOR"))); 
          _varDefs.Add(new VariableDef("LL", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("LONG_WALL_LENGTH")));
   
          _varDefs.Add(new VariableDef("SH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("SHORT_WALL_HEIGHT_LOWERCASE")));
          _varDefs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("TALL_WALL_HEIGHT_LOWERCASE")));
          _varDefs.Add(new VariableDef("W", SKT_DIM_UNIT.SKT_DIM_FOOT, 2,  RC.GetStr("WALL_AREA")));       
          _varDefs.Add(new VariableDef("WC", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("WALL_AND_CEILING_AREA"))); 
          _varDefs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_FOOT, 3,  RC.GetStr("VOLUME")));
          _varDefs.Add(new VariableDef("EA", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT));
          _varDefs.Add(new VariableDef("FLR_RMV", SKT_DIM_UNIT.SKT_DIM_FOOT,  2, RC.GetStr("FLOORING_MATERIALS_AREA_REMOVED")));   
          _varDefs.Add(new VariableDef("WOSF",  SKT_DIM_UNIT.SKT_DIM_FOOT,  2, RC.GetStr("TOTAL_WOSF")));
          _varDefs.Add(new VariableDef("WOSFD", SKT_DIM_UNIT.SKT_DIM_FOOT,  2, RC.GetStr("TOTAL_WOSFD")));
          _varDefs.Add(new VariableDef("WOLF",  SKT_DIM_UNIT.SKT_DIM_FOOT,  1, RC.GetStr("TOTAL_WOLF")));
          _varDefs.Add(new VariableDef("WOP",   SKT_DIM_UNIT.SKT_DIM_FOOT,  1, RC.GetStr("TOTAL_WOP")));
        } else {
          _varDefs.Add(new VariableDef("FLR_RPL", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("FLOORING_MATERIALS_AREA")));     /* FLR_RPL  2 Sq Meter    */
          _varDefs.Add(new VariableDef("C", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("CEILING_AREA")));     /* C        2 Sq Meter    */
          _varDefs.Add(new VariableDef("F", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("FLOOR_AREA")));     /* F        2 Sq Meter    */
          _varDefs.Add(new VariableDef("PC", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_CEILING")));     /* PC       1 Meter       */
          _varDefs.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_FLOOR")));     /* PF       1 Meter       */
          _varDefs.Add(new VariableDef("SH", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("SHORT_WALL_HEIGHT_LOWERCASE")));     /* SH       1 Meter       */
          _varDefs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("TALL_WALL_HEIGHT_LOWERCASE")));     /* HH       1 Meter       */
          _varDefs.Add(new VariableDef("W", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AREA")));     /* W        2 Sq Meter    */
          _varDefs.Add(new VariableDef("WC", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AND_CEILING_AREA")));     /* WC       2 Sq Meter    */
          _varDefs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_METER, 3, RC.GetStr("VOLUME")));     /* V        3 Cubic Meter */
          _varDefs.Add(new VariableDef("EA", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT));     /* EA       1 Count       */
          _varDefs.Add(new VariableDef("FLR_RMV", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("FLOORING_MATERIALS_AREA_REMOVED")));   /* FLR_RMV  2 Sq Meter    */
          _varDefs.Add(new VariableDef("WOSF",  SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("TOTAL_WOSF")));
          _varDefs.Add(new VariableDef("WOSFD", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("TOTAL_WOSFD")));
          _varDefs.Add(new VariableDef("WOLF",  SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("TOTAL_WOLF")));
          _varDefs.Add(new VariableDef("WOP",   SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("TOTAL_WOP")));
        }

        if (includeNonLineItemVariables) {
          // One unit is chosen from the metric flag and shared by every non-line-item definition
          // below.
          SKT_DIM_UNIT u = (SKT_DIM_UNIT)(GetIsMetric() ? 5 : 2);
          _varDefs.Add(new VariableDef("TAA", u, 2, RS.VAR_TOTAL_AFFECTED_AREA));             // Varies based on metric
          _varDefs.Add(new VariableDef("FAA", u, 2, RS.VAR_FLOOR_AFFECTED_AREA));             // Varies based on metric
          _varDefs.Add(new VariableDef("WAA", u, 2, RS.VAR_WALL_AFFECTED_AREA));              // Varies based on metric
          _varDefs.Add(new VariableDef("CAA", u, 2, RS.VAR_WALL_AFFECTED_AREA));              // Varies based on metric
          _varDefs.Add(new VariableDef("LAA", u, 1, RS.VAR_LINEAR_AFFECTED_AREA));            // Varies based on metric
          _varDefs.Add(new VariableDef("TSL", u, 1, RS.VAR_TACKLESS_STRIP_LEN));              // Varies based on metric
          _varDefs.Add(new VariableDef("TSG", u, 1, RS.VAR_TACKLESS_STRIP_GUARD));            // Varies based on metric
          _varDefs.Add(new VariableDef("CBL", u, 1, RS.VAR_CONTAINMENT_BARRIER_LENGTH));      // Varies based on metric
          _varDefs.Add(new VariableDef("CBH", u, 1, RS.VAR_CONTAINMENT_BARRIER_HEIGHT));      // Varies based on metric
        }
      }

      // A new VariableDefs is built from the cached list while the lock is still held.
      return new VariableDefs(_varDefs);
    }
  }

  /// <summary>
  /// No candidates are offered for a room without a ceiling type, or for a vertical sector in plan
  /// view. Otherwise the names are added when only defaults are wanted, when the point lies inside
  /// the interior polygon, or when buddy is set.
  /// </summary>
  public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy,bool defaultsOnly) {
    
    if (CeilingType == CeilingTypeID.None) {
      return false;
    }

    if (IsA(TypeID.Sector) && dp.view.Type == View.ViewType.Plan && ((Sector)this).IsVertical) {
      return false;
    }

    if (((defaultsOnly || _interiorPoly.IsPtInside(pt)) || buddy)) {
      string longPrefix = "";
      if (!defaultsOnly) { 
        if (GetLabel().IsPointIn(pt, dp) || IsSubGroup()) {
          // The prefix is left empty for defaults. It is formatted as a long variable name only
          // when the point hits the label or this room is a subgroup.
          longPrefix = FormatLongVarName(longPrefix);
        }
      }
     
      variables.Add(CreateVariableRef(longPrefix + "FLR_RPL"));
      variables.Add(CreateVariableRef(longPrefix + "FLR_RMV"));
      variables.Add(CreateVariableRef(longPrefix + "WC"));
      variables.Add(CreateVariableRef(longPrefix + "F+WC"));
      variables.Add(CreateVariableRef(longPrefix + "F"));
      variables.Add(CreateVariableRef(longPrefix + "W"));
      variables.Add(CreateVariableRef(longPrefix + "C"));
      variables.Add(CreateVariableRef(longPrefix + "PF"));
      variables.Add(CreateVariableRef(longPrefix + "PC"));
      variables.Add(CreateVariableRef(longPrefix + "V"));
      if (!GetIsMetric()) {
        // SY is offered only in imperial units, matching the variable definitions.
        variables.Add(CreateVariableRef(longPrefix + "SY"));
      }
      variables.Add(CreateVariableRef(longPrefix + "SH"));
      variables.Add(CreateVariableRef(longPrefix + "HH"));
      variables.Add(CreateVariableRef(longPrefix + "EA"));
      return true;
    }
    return false;
  }
}
}
