/*
 * Groups inspection nav items under one tree header and derives the header's status from its
 * children. It also supplies in-group previous and next lookups, which InspectionNavList chains
 * across headers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;

namespace Ixrerio.MP.EWD.Model {
 public class InspectionNavHeader : InspectionNodeController {

  public InspectionNavHeader(string name, string header) : base(name, header) { }

  public InspectionNavHeader(string name, string header, System.Action onCommand) : base(name, header, onCommand) { }

  public InspectionNavHeader(string name, string header, System.Action<object> onCommand, object commandParam) : base(name, header, onCommand, commandParam) { }

  public void UpdateVisibility() {
   IsVisible = NodeItems.Count > 0;
  }

  /// <summary>
  /// The list is copied into a new collection, so later edits to the caller's list do not show;
  /// visibility is recomputed before the change is announced.
  /// </summary>
  public void SetNodeItems([NotNull]List<TreeNodeController> items) {
   NodeItems = new ObservableCollection<TreeNodeController>(items);
   UpdateVisibility();
   OnChange("NodeItems");
  }

  /// <summary>
  /// The worst child status wins: Invalid beats WarningOrByPassed, which beats NoViolations, and an
  /// empty header gives NoViolations. Example: children NoViolations, WarningOrByPassed, Invalid
  /// give Invalid, and a later warning cannot lower it.
  /// </summary>
  public override ProjMasterInspectDataNew.InspStatus Status {
   get {
    var status = ProjMasterInspectDataNew.InspStatus.NoViolations;
    foreach (InspectionNodeController node in NodeItems) {

     var nodeStatus = node.Status;
     if (nodeStatus == status) {  // optimization
      continue;
     }

     if (nodeStatus == ProjMasterInspectDataNew.InspStatus.Invalid) {
      status = nodeStatus;
      continue;
     }

     if (nodeStatus == ProjMasterInspectDataNew.InspStatus.WarningOrByPassed && status == ProjMasterInspectDataNew.InspStatus.NoViolations) {
      status = nodeStatus;
      continue;
     }

    }
    return status;
   }
  }

  public bool AlwaysHidden { get; set; }

  string _title;
  public string Title {
   get {
    return _title;
   }
   set {
    _title = value;
    base.Header = _title;
    OnChange("Header");
   }
  }

  /// <summary>
  /// Hides the base Header, so only code typed as this class sees the count suffix. For example,
  /// "Required Fields" with ShowCount and Count "3" becomes "Required Fields (3)".
  /// </summary>
  public new string Header {
   get {
    // We should start showing the counts of the violations even in UI for better Traceablility of the inspection violations based on VPF20Cat-TWN.
    // defect 7602:20
    bool hasItems = (ShowCount && this.Count != "0");
    return base.Header + (hasItems ? $" ({Count})" : string.Empty);
   }
  }

  public int TextHeight {
   get {
    // Example: FontSize 12 and a 20-character Header give 480. With MaximumWidth 200 that is 2.4 +
    // 1, truncated to 3 lines of 15, so the height is 45.
    double tmpFontSize = FontSize * Header.Length * 2;
    int height = 15 * (int)(tmpFontSize / MaximumWidth + 1);
    return height;
   }
  }

  /// <summary>
  /// An item outside this header yields this header's last item, so a caller can step into this
  /// group from another; the first item yields null.
  /// </summary>
  internal InspectionNavItem GetPreviousPage([NotNull]InspectionNavItem thisItem) {
   if (!NodeItems.Contains(thisItem) && NodeItems.Count > 0) {
    return (InspectionNavItem)NodeItems[NodeItems.Count - 1];
   }

   int nodeIdx = NodeItems.IndexOf(thisItem) - 1;
   if (nodeIdx < 0 || nodeIdx >= NodeItems.Count) {
    return null;
   }

   return (InspectionNavItem)NodeItems[nodeIdx];
  }

  internal InspectionNavItem GetNextPage([NotNull]InspectionNavItem thisItem) {
   if (!NodeItems.Contains(thisItem) && NodeItems.Count > 0) {
    return (InspectionNavItem)NodeItems[0];
   }

   int nodeIdx = NodeItems.IndexOf(thisItem) + 1;
   if (nodeIdx < 0 || nodeIdx >= NodeItems.Count) {
    return null;
   }

   return (InspectionNavItem)NodeItems[nodeIdx];
  }



  public InspViolationNavItem GetItem(string pageID) {
   for (int i = 0; i < NodeItems.Count; i++) {
    if ((NodeItems[i] is InspViolationNavItem) && ((InspViolationNavItem)NodeItems[i]).UniqueItemID.Equals(pageID)) {
     return (InspViolationNavItem)NodeItems[i];
    }
   }
   return null;
  }

  /// <summary>
  /// Status is computed from the children and raises no change itself, so call this after a child's
  /// status changes.
  /// </summary>
  public void UpdateStatus() {
   OnChange("Status");
   OnChange("StatusIcon");
   OnChange("Header");
  }
 }
}
