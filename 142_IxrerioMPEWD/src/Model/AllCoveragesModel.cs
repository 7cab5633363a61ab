using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using System;
using System.Linq;
using Core.MP.XactNet;
using System.Windows;

namespace Ixrerio.MP.EWD.Model {
 /// <summary>
 /// Wrapper for CoverageItem data.
 /// </summary>
 public class CoverageItem : INotifyPropertyChanged {

  #region Fields

  string _type;
  string _description;
  string _coverageOptionsCode;

  #endregion // Fields

  #region Properties

  public string Type {
   get {
    return _type;
   }
   set {
    _type = value;
    OnChange("Type");
   }
  }

  public string Description {
   get {
    return _description;
   }
   set {
    _description = value;
    OnChange("Description");
   }
  }

  string _covNameWidth = "160";
  public string CoverageOptionsCode {
   get { return _coverageOptionsCode; }
   set {
    _coverageOptionsCode = value;
    OnChange("CoverageOptionsCode");
   }
  }

  /// <summary>
  /// The setter raises no PropertyChanged, so a bound view does not see later changes to the width.
  /// </summary>
  public string CovNameWidth {
   get { return _covNameWidth; }
   set {
    _covNameWidth = value;
   }
  }

  #endregion // Properties

  #region INotifyPropertyChanged Members

  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// The handler is copied to a local so that a subscriber removed between the null check and the
  /// call cannot cause a null invocation.
  /// </summary>
  public void OnChange(string name) {
   PropertyChangedEventHandler changeEvent = PropertyChanged;
   if (changeEvent != null) {
    changeEvent(this, new PropertyChangedEventArgs(name));
   }
  }

  #endregion
 }

 /// <summary>
 /// Pairs a display text with the share coverage ID that choosing it selects.
 /// </summary>
 public class PolicyLimitChoice {
  public PolicyLimitChoice(string description, int shareCoverageID) { Description = description; ShareCoverageID = shareCoverageID; }
  public string Description { get; set; }
  public int ShareCoverageID { get; set; }
 }

 /// <summary>
 /// Logic to fetch all of the coverage items for an estimate and display them with an interface that works with the application.
 /// </summary>
 public class AllCoveragesModel : IInspectionModel {

  #region Constructors and Initialization

  /// <summary>
  /// Initialize a new object on an estimate. Just do a refresh.
  /// </summary>
  /// <param name="estData"></param>
  public AllCoveragesModel([NotNull]EstData estData) {
   Refresh(estData);
  }

  /// <summary>
  /// Assign a new estimate to this and refresh the contents.
  /// </summary>
  /// <param name="estData"></param>
  internal void Refresh(EstData estData) {
   // ED has to be assigned first because Coverages and ApplyLimitsChecked both read through it. A
   // null estimate throws here.
   ED = estData; // estimate information
   Coverages = ED.Adm.CoverageLossInfo.Coverages; // coverage information
   Xm8State = estData.Xm8State; // State information
  }

  #endregion

  #region

  public ObservableCollection<CoverageRow> AllCoverages { get; set; }

  public IXm8State Xm8State { get; set; }

  public EstData ED { get; set; }

  public CoveragesDoc Coverages { get; set; }

  /// <summary>
  /// Whether to enable Add Coverage button.
  /// </summary>
  public bool AddCoverageLinkEnabled { get; set; }

  /// <summary>
  /// Reads the flag live from the estimate rather than from a cached copy. The estimate is marked
  /// changed only when the stored value actually differs.
  /// </summary>
  public bool ApplyLimitsChecked {
    get { return ED.Adm.CoverageLossInfo.Coverages.ApplyLimits; }
    set {
      if (SaveApplyLimits(value)) {
        ED.Changed = true;
      }
    }
  }

  #endregion // Properties

  #region User Behaviors

  /// <summary>
  /// Save settings for Apply Limits, from button.
  /// </summary>
  /// <param name="applyLimits"></param>
  /// <returns></returns>
  bool SaveApplyLimits(bool applyLimits) {
   // Returns true only when the stored flag changed. Turning limits off also records a usage
   // count; turning them on does not.
   bool result = false;

   if (ED.Adm.CoverageLossInfo.Coverages.ApplyLimits != applyLimits) {

    ED.Adm.CoverageLossInfo.Coverages.ApplyLimits = applyLimits;

    if (!applyLimits) {
     UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.FalseApplyCoverageLimits);
    }

    result = true;
   }

   return result;
  }

  #endregion // User Behaviors
 }
}
