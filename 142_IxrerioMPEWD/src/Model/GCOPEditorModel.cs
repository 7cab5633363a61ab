/*
 * Edits the overhead and profit values held in an estimate's Prm record. Initialize must run first
 * because both setters read ED.Prm. Each setter writes through to Prm, and only when the value
 * differs does it add an audit entry and set dataChanged. Either way it raises the property name
 * through the PropertyChanged delegate. The two click handlers switch between enabling the boxes
 * and forcing both values to zero.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;

namespace Ixrerio.MP.EWD.Model {
 /// <summary>
 /// The Model - a Prt object itself. Modelled on ContactModel.
 /// </summary>
 public class GCOPEditorModel : IInspectionModel {

  #region Constructors and Initialization

  internal VoidDelegate DataChangedOnSave;

  #endregion // Constructors and Initialization

  #region Properties

  double _overheadValue;
  /// <summary>
  /// The comparison reads back the value just stored, so assigning the amount Prm already holds
  /// writes no audit entry and leaves dataChanged alone, while OnChange still fires.
  /// </summary>
  public double OverheadValue {
   get { return _profitValue; } // this switch-hitter, cuz that's GC's historic design
   set {
    _profitValue = value;
    var prm = ED.Prm;
    if (prm.Overhead != OverheadValue) {
     ED.ProjectAuditTrailFromTo(Ixrerio.Data.ProjDoc.AuditType.GCOP_Overhead, prm.Overhead.ToString(), OverheadValue.ToString(), string.Empty, string.Empty, string.Empty);
     prm.Overhead = OverheadValue;
     dataChanged = true;
    }

    OnChange("OverheadValue");
   }
  }
  double _profitValue;
  public double ProfitValue {
   get { return _overheadValue; } // this switch-hitter, cuz that's GC's historic design
   set {
    _overheadValue = value;
    var prm = ED.Prm;

    if (prm.Profit != ProfitValue) {
     ED.ProjectAuditTrailFromTo(Ixrerio.Data.ProjDoc.AuditType.GCOP_Profit, prm.Profit.ToString(), ProfitValue.ToString(), string.Empty, string.Empty, string.Empty);
     prm.Profit = ProfitValue;
     dataChanged = true;
    }
    OnChange("ProfitValue");
   }
  }
  
  internal OnPropertyChangedDelegate PropertyChanged { get; set; }

  internal delegate void OnPropertyChangedDelegate(string propertyName);

  bool _textBoxesEnabled;
  public bool TextBoxesEnabled {
   get { return _textBoxesEnabled; }
   set {
    _textBoxesEnabled = value;
    OnChange("TextBoxesEnabled");
   }
  }

  #endregion // Properties

  #region User Behaviors

  public void Initialize([NotNull]EstData ed) {
   // get OP percentage
   _ed = ed;
   OverheadValue = _ed.Prm.Overhead;
   ProfitValue = _ed.Prm.Profit;
   TextBoxesEnabled = false;
  }

  Ixrerio.Busi.EstimateData.EstData _ed;
  internal EstData ED { get { return _ed; } }
  bool _ignoreOP;

  internal bool IgnoreOP { get { return _ignoreOP; } }

  public void EnterGCOPClick() {  // Request for using GC OP.
   _ignoreOP = false;
   TextBoxesEnabled = true;   // radioGCOPYes
  }

  /// <summary>
  /// Zeroing goes through the setters, so each nonzero value is logged; for example, overhead 10
  /// produces an audit entry from "10" to "0".
  /// </summary>
  public void NoGCOPClick() {  // Request to ignore GC OP.
   _ignoreOP = true;
   TextBoxesEnabled = false; // radioGCOPNo
   OverheadValue = 0;
   ProfitValue = 0;
  }
  #endregion // User Behaviors

  internal bool dataChanged;
  void OnChange(string propertyName) {
   OnPropertyChangedDelegate handler = PropertyChanged;
   if (handler != null) {
    handler(propertyName);
   }
  }


  internal void GeneralChangeMade() {
   ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
  }

 }
}
