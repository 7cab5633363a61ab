/*
 * Tree node that carries an inspection status and maps it to one of three icon resource paths for
 * display.
 */
using Ixrerio.Busi;
using Core.Sys;
using System;

namespace Ixrerio.MP.EWD.Model {
 public class InspectionNodeController : TreeNodeController {
  const string VALID = "/Core.UI;component/items/Valid.png";
  const string INVALID = "/Core.UI;component/items/InValid.png";
  const string WARNING = "/Core.UI;component/items/warning.png";
  ProjMasterInspectDataNew.InspStatus _status;
  public InspectionNodeController(string name, string header) : base(name, header, null) { }

  public InspectionNodeController(string name, string header, Action onCommand) : base(name, header, onCommand, null) { }

  public InspectionNodeController(string name, string header, Action<object> onCommand, object commandParam) : base(name, header, onCommand, commandParam, null) { }

  /// <summary>
  /// Equal values return early, so repeated assignments raise no notifications; StatusIcon is
  /// raised too because it is derived from Status.
  /// </summary>
  public virtual ProjMasterInspectDataNew.InspStatus Status {
   get { return _status; }
   set {
    if (_status == value) {
     return;
    }
    _status = value;
    OnChange("Status");
    OnChange("StatusIcon");
   }
  }

  /// <summary>
  /// Any status other than Invalid or WarningOrByPassed falls through to the valid icon.
  /// </summary>
  public string StatusIcon {
   get {
    switch (Status) {
     case ProjMasterInspectDataNew.InspStatus.NoViolations: {
       return VALID;
      }

     case ProjMasterInspectDataNew.InspStatus.Invalid: {
       return INVALID;
      }

     case ProjMasterInspectDataNew.InspStatus.WarningOrByPassed: {
       return WARNING;
      }
     default: {
       return VALID;
      }
    }

   }
  }

 }
}
