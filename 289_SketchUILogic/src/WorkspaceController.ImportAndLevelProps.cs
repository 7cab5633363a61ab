using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Sketch.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.UI.Logic {
  /// <summary>
  /// Operation and UI state logic 
  /// 
  /// This class defines the logic that sits between the interface class and the document class. 
  /// On the interface side are UI calls (keydowns, dragdrops, onpaints and such) which constitute 
  /// messages sent to the active EditOp. On the Document side are calls that actually do the 
  /// various data actions (erase, add, etc.).  
  /// 
  /// Between the two sits the various "EditOp" classes which process logic based on the feedback from 
  /// the UI system. 
  /// 
  /// For example, when the user clicks the right mouse button on a wall segment, the UI calls
  /// SelectObject(...) which calls the current operation (probably EditSelect) to process the click. 
  /// In response, the select operation (gee, named after itself) will test to see if a line
  /// was clicked on and if so, call the DataTable to select the line (that is, set the IsSelected flag
  /// and/or do other various bookkeeping to keep everything in order) and then do other operation
  /// related items (Invalidates and whatnot).  
  /// 
  /// This class is meant to hold calls and operations that sit in the middle between UI and data such 
  /// that they remain independent of both, allowing multiple UIs (3D/2D/Web) to control the same data 
  /// and multiple data systems to live behind the UI (GDI/OpenGL) as the application grows. 
  /// 
  /// 
  /// THREADING NOTE: UI Logic must only be called from the UI thread unless explicitly described as thread safe.
  /// </summary>
  public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter {

    #region Import

    public void ExportRoofAndReImport(bool asLines) {
      // Get data
      ISketchXMLDocument data = RoofImport.GetRoofDocument(GetCurrentLevel());
      if (data == null) return;

      // Export
      const string name = "ExportImported";
      if (asLines) {
        WrapDoc.ImportRoofAsLines(data, name);
      }
      else {
        List<object> parameters = new List<object>();
        parameters.Add(data);
        parameters.Add("InternalTest");
        parameters.Add(true);
        SendUINotification(UINotification.LOAD_IMPORTED_XML, parameters);
      }
      // Refreshed on both paths because either one can add a level.
      DoUpdateUnderlayCombo();
      SendUINotification(UINotification.UPDATE_LEVELS_TAB);
    }


    bool GetThirdPartyRoofFromSketchXMLDoc(ISketchXMLDocument data, bool asLines, bool asWireFrame, string name, out List<string> badVars, 
                                           bool testMode, out List<object> results, out SktID newLevID, out bool setLevel) {
      results = null;
      badVars = null;

      bool returnVal = true;
      // If the floor-plan or wireframe branch does not run, newLevID stays the current level and
      // setLevel stays false, so the caller keeps the active level.
      newLevID = GetCurrentLevel().ID;
      setLevel = false;
      bool asFloorPlan = false;

      // A null document counts as success and imports nothing.
      if (data == null) {
        return returnVal;
      }

      // A property (PIF) document becomes a floor-plan import only when neither lines nor
      // wireframe is asked for; otherwise it is converted to roof form first.
      if (data.DocumentElement.LocalName == RoofImport.TAG_PROPERTY) {
        if (!asLines && !asWireFrame) {
          asFloorPlan = true;
        }
        else {
          // PIF doc contains pseudo RIF info - make it real so that other parts of the system can read it 
          RoofImport.ConvertPIFToRIF(data, out ISketchXMLDocument doc, false, SysCore.IsPortalMode, false);
          data = doc;
        }
      }

      if (asLines) {
        WrapDoc.ImportRoofAsLines(data, name + " - 3rdParty Roof");
      }
      else if (asWireFrame) {
        newLevID = WrapDoc.ImportRoofAsWireframe(data, name + " - Wire");
        setLevel = true;
      }
      else if (asFloorPlan) {
        newLevID = PiDataImport.ImportPiData(SktDoc, data, 0, false);
        setLevel = true;
      }
      else {
        // Only this branch can report failure, and only badVars and results are filled here; they
        // stay null for the other branches.
        if (!ImportXML(data, name + " - 3rdParty Roof", 0, false, out badVars, testMode, out results, false)) {
          returnVal = false;
        }
      }
      return returnVal;
    }


    public bool ImportXML(ISketchXMLDocument doc, string providerName, int importID, bool useDefaultLevel,
                          out List<string> badVars, bool testMode, out List<object> allTotals,
                          bool alignToGrid = true) {
      badVars = null;
      allTotals = null; // adds up all values from PIF docs... as a debug/test check

      // To allow PlayBack regardless of import source we don't want to change what ever is being requested, but just load a
      // property doc and tell the system the source of that doc is 'twisted' into PlaybackPropertyDoc
      if ((IHost is SketchClientNoOp) && (PlaybackPropertyDoc != null) && (PlaybackProviderName != null)) { // NoOp client is only the Playback controller
        doc = PlaybackPropertyDoc;
        providerName = PlaybackProviderName;
      }

      bool result = true;
      SktID id ;
      if (doc.DocumentElement.LocalName == RoofImport.TAG_PROPERTY) {
        id = PiDataImport.ImportPiData(SktDoc, doc, importID, alignToGrid);
      }
      else if (IsFloorPlanDoc(doc)) {

        // Import each Sketch doc found - but only transgress one minor ID so we only update one level at a time
        int minorId = FIFIdSquasher.UnSquashMinor(importID);
        int g = 0;
        foreach (SketchXMLDocument xDoc in WrapDocument.Get3rdPartyImportDocs(doc)) {
          // Only the document whose position matches the minor part of importID is imported, so
          // one call touches a single level; every other document is skipped.
          if (g++ == minorId) {
            int majorId = FIFIdSquasher.UnSquashMajor(importID);
            WrapDoc.Import(xDoc, providerName, majorId, true,
                           out SketchAuditType audit, out Dictionary<string, long> allBaseTypesContained, out List<string> badVarsWarn, out List<string> missingVars);
            badVars = badVarsWarn;

            // Missing variables are added after the import's warnings, so the caller gets one
            // list; duplicates are not removed on this path.
            if (missingVars != null) {
              if (badVars == null) {
                badVars = missingVars;
              }
              else {
                badVars.AddRange(missingVars);
              }
            }
          }
        }
        id = GetCurrentLevel().ID;
        RefreshView();
      }
      else if (!WrapDoc.ImportRoof(doc, importID, providerName, useDefaultLevel, out id, out List<string> missingVars, testMode, 
                                   out List<object> iAuditsOrTotals)) {
        allTotals = iAuditsOrTotals;

        // Duplicates are skipped here, unlike the floor-plan path. A new list is created only when
        // there is something to add.
        AddBadVars(ref badVars, missingVars); // the missingVars are not all bad
        result = false;
      }
      else {
        allTotals = iAuditsOrTotals;
      }
      // The level is always switched to the import's result, even when the roof import fails,
      // using whatever id it returned.
      SetCurrentLevel((long)id, false, false);
      return result;
    }

    public static bool IsFloorPlanDoc(ISketchXMLDocument doc) {
      // Only direct children of the root are searched, and only one level inside the files
      // element; a sketch doc nested deeper is not detected.
      for (ISketchXMLElement iElement = doc.DocumentElement.FirstChild; iElement != null; iElement = iElement.NextSibling) {
        if (iElement.LocalName == VendorExchangeSchema.TAG_FILES) {
          for (ISketchXMLElement fileElem = iElement.FirstChild; fileElem != null; fileElem = fileElem.NextSibling) {
            if (fileElem.LocalName == VendorExchangeSchema.TAG_SKETCH_DOC) {
              return true;
            }
          }
        }
      }
      return false;
    }


    void AddBadVars(ref List<string> allBadVars, List<string> newBadVars) {
      if (newBadVars != null) {
        if (allBadVars == null) allBadVars = new List<string>();
        foreach (string var in newBadVars) {
          if (!allBadVars.Contains(var)) {
            allBadVars.Add(var);
          }
        }
      }
    }


    public List<LevelPropData> GetLevelPropData() {
      List<LevelPropData> list = new List<LevelPropData>();
      foreach (Level l in GetDoc().GetAllLevels()) {
        list.Add(new LevelPropData{
          ID = (long)l.ID,
          Name = SktDoc.Host.TranslateGroupNameToDisplay(l.Name),
          Code = l.Code,
          Elevation = l.FloorElev,
          UseMetric = SktDoc.GetIsMetric(),
          IsExteriorLevel = l.IsExteriorLevel,
          HideLevelMeasurements = l.HideLevelMeasurements,
        });
      }
      return list;
    }

    public void UpdateLevelsWithLevelPropData(List<LevelPropData> levelData) {
      Document doc = this.SktDoc;
      foreach (LevelPropData levelProp in levelData) {
        // Entries whose ID no longer matches a level are ignored without any notice.
        Level level = doc.GetByID<Level>((SktID)levelProp.ID);
        if (level != null) {
          level.Code = levelProp.Code;
          // Names are translated back from display form, the reverse of GetLevelPropData, so what
          // is stored keeps its internal form.
          level.Name = doc.Host.TranslateGroupNameFromDisplay(levelProp.Name);
          level.Move(levelProp.Elevation);
          level.TempOrderData = levelProp.TempOrderData;
          level.HideLevelMeasurements = levelProp.HideLevelMeasurements;
        }
      }
      // These run once, after all levels are updated, because changing elevation affects wall
      // surfaces, algorithms and grouping across the whole document.
      new UpdateWallSurfacesProcessor(true).Process(doc);
      new UpdateAlgorithmProcessor().Process(doc);  
      new UpdateGroupingProcessor(null).Process(doc);
      SendUINotification(UINotification.INVALIDATE);
    }

    public Base GetLastSelectedObject() {
      return _pSelections.LastOrDefault()?.SktObject;
    }

    public PointD GetPropertiesDisplayPoint() {
      RenderEngine e = Engine;
      PointD winPoint = PointD.Origin;

      // The hotspot comes from the active op only for selection or 3D navigation; otherwise it is
      // the projected centre of the last selection, or the origin when nothing is selected.
      if ((_currEditOp != null) && ((_currEditOp == _currSelOp) || (_currEditOp == _nav3DOp))) {

        if (_currEditOp == _currSelOp) {
          _currSelOp.GetSelectionPropertyHotspot(out winPoint);
        }
        else {
          winPoint = _nav3DOp.GetSelectionPropertyHotspot();
        }
      }
      else {
        if (_pSelections.Any()) {
          BoundingCube cube = _pSelections.Last().SktObject.GetBoundingCube(null);
          PointD p = cube.CenterPoint;
          winPoint = e.Project(p);
        }
      }
      return winPoint;
    }

    public void ResetEditOp() {
      ResetEditOp(null, 0);
    }

    public void ResetEditOp(EditOp pNextOp) {
      ResetEditOp(pNextOp, 0);
    }

    public void ResetEditOp(EditOp pNextOp, int idCursor) {
      ResetEditOp(pNextOp, idCursor, true);
    }

    public void ResetEditOp(EditOp pNextOp, int idCursor, bool finishPrev) {
      if (pNextOp == null) {
        // With no next op given, the default is chosen by view type: 3D and cube views go to
        // navigation, all other views go to selection. Returning when it is already current avoids
        // finishing and reactivating the same op.
        pNextOp = ((_pView.Type == View.ViewType.Camera) || (_pView.Type == View.ViewType.Camera)) ? (EditOp)_nav3DOp : (EditOp)_currSelOp;
        if (pNextOp == _currEditOp) return;
      }

      // The outgoing op is made non-current before it finishes, and the incoming one is made
      // current before Activate, so only one op is marked current at a time.
      _currEditOp.MakeCurrent(false);

      if (finishPrev) {
        // The choice is taken before BaseFinish runs, and pNextOp is set back to _currSelOp
        // afterwards, so the caller's request to go to selection still holds after the previous op
        // finishes.
        bool toSelect = (pNextOp == _currSelOp);
        _currEditOp.BaseFinish();
        if (toSelect) pNextOp = _currSelOp;
      }

      _currEditOp = pNextOp;

      _currEditOp.MakeCurrent(true);
      _currEditOp.Activate();
      // A cursor ID of 0 means no cursor is set, and the op keeps whatever cursor Activate gave
      // it.
      if (idCursor != 0) _currEditOp.SetCursorID(idCursor);

      _currEditOp.SetPointer(new UIInfo());
      SendUINotification(UINotification.UPDATE_TIP_BOX);
      SendUINotification(UINotification.FOCUS);
    }

    public bool IsModeOn(MESSAGE_ID id) {
      return IsModeOn(id, (List<object>)null);
    }

    #endregion

  }

}
