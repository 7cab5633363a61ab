/*
 * Holds three headers, created in the constructor at the indexes named by the constants, and
 * navigates pages across them. A page-state update looks for an item by ID in header 1, then 0,
 * then 2. Previous and next lookups first ask the item's own header. At a group boundary they step
 * to the neighbouring non-empty header, wrapping around the list.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.MP.EWD.Model {
 public class InspectionNavList : ObservableCollection<InspectionNavHeader> {
  public const int InspectionCustomRuleListIdx = 0;
  public const int InspectionJalterelRuleListIdx = 1;
  public const int InspectionRequiredFieldListIdx = 2;

  InspSettingsEnum _launchMode;

  string _profileName;
  public string ProfileName {
   get { return _profileName; }
   set {
    // The profile header is retitled only once headers exist; a null or empty name falls back to
    // the generic profile text from RS.
    _profileName = value; if (this.Count > 0) this[InspectionCustomRuleListIdx].Title = GetProfileViolationText(ProfileName);
   }
  }

  public InspectionNavList(InspSettingsEnum launchMode) {
   _launchMode = launchMode;
   Add(new InspectionNavHeader("ProfileViolationHeader", GetProfileViolationText(ProfileName)) { IsExpanded = true, IsVisible = false });
   Add(new InspectionNavHeader("XactViolationHeader", RS.INSPECTION_NAV_XACT_VIOLATIONS) { IsExpanded = true, IsVisible = false });
   Add(new InspectionNavHeader("ReqFieldsHeader", RS.INSPECTION_NAV_REQUIRED_FIELDS) { IsExpanded = true, IsVisible = false });
  }

  static string GetProfileViolationText(string profileName) {
   return !string.IsNullOrEmpty(profileName) ? RS.INSPECTION_NAV_PROFILE_VIOLATIONS(profileName) : RS.INSPECTION_NAV_PROFILE_VIOLATIONS(RS.IXRERIO_PROFILE);
  }

  /// <summary>
  /// If no header holds the ID, the item stays null, nothing is set, and only header 2 is
  /// refreshed.
  /// </summary>
  internal void SetPageState(string pageID, ProjMasterInspectDataNew.InspStatus status) {
   InspectionNavHeader nav = this[1];
   InspViolationNavItem item = nav.GetItem(pageID);
   if (item == null) {
    nav = this[0];
    item = nav.GetItem(pageID);
   }
   if (item == null) {
    nav = this[2];
    item = nav.GetItem(pageID);
   }

   SetPageState(item, status);
   nav.UpdateStatus();
  }

  internal void SetPageState(InspViolationNavItem item, ProjMasterInspectDataNew.InspStatus status) {
   if (item != null) {
    InspectionNavHeader nav = this[1];
    item.Status = status;
    nav.UpdateStatus();
   }
  }

  [NotNull]
  internal InspectionNavItem GetPreviousPage([NotNull]InspectionNavItem thisItem) {
   for (int i = this.Count - 1; i >= 0; i--) {
    if (this[i].NodeItems.Contains(thisItem)) {
     var previous = this[i].GetPreviousPage(thisItem);
     var search = i - 1;
     if (search < 0) {
      search = this.Count - 1;
     }

     while (search != i && previous == null) {
      previous = this[search].GetPreviousPage(thisItem);
      // Resetting to Count before the decrement wraps the search from index 0 to the last header.
      if (search <= 0) {
       search = Count;
      }
      search -= 1;
     }

     if (previous is InspectionNavItem) {
      return previous;
     }
     if (this[i].NodeItems[this[i].NodeItems.Count - 1] is InspectionNavItem) {
      return (InspectionNavItem)this[i].NodeItems[this[i].NodeItems.Count - 1];
     }
     return thisItem;
    }
   }
   return thisItem;
  }

  [NotNull]
  internal InspectionNavItem GetNextPage([NotNull]InspectionNavItem thisItem) {
   for (int i = 0; i < this.Count; i++) {
    InspectionNavHeader parent = this[i];
    if (parent.NodeItems.Contains(thisItem)) {
     var nextNode = parent.GetNextPage(thisItem);
     // The modulo steps forward through the other headers with wrap-around, stopping at the item's
     // own header or at the first hit.
     for (var search = (i + 1) % Count; search != i && nextNode == null; search = (search + 1) % Count) {
      nextNode = this[search].GetNextPage(thisItem);
     }

     if (nextNode is InspectionNavItem) {
      return nextNode;
     }
     if (parent.NodeItems[0] is InspectionNavItem) {
      return (InspectionNavItem)parent.NodeItems[0];
     }
     return thisItem;
    }
   }
   return thisItem;
  }

  [CanBeNull]
  internal InspectionNavItem GetNextPage([CanBeNull]InspectionNavHeader thisItem) {
   if (Count <= 0) {
    return null;
   }
   if (thisItem == null) {
    thisItem = this[0];
   }
   if (thisItem.NodeItems.Count > 0) {
    return (InspectionNavItem)thisItem.NodeItems[0];
   }
   int headerIdx = this.IndexOf(thisItem);
   for (int i = 0; i < Count; i++) {
    var p = (headerIdx + i) % Count;
    if (this[p].NodeItems.Count > 0) {
     return ((InspectionNavItem)this[p].NodeItems[0]);
    }
   }

   return null;
  }
 }
}
