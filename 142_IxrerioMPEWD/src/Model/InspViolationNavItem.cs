/*
 * Navigation item for one violation page; its Name doubles as the page ID that
 * InspectionNavHeader.GetItem matches against.
 */
using System;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;

namespace Ixrerio.MP.EWD.Model {
  public class InspViolationNavItem : InspectionNavItem {
  public InspViolationNavItem(string name, string header) : base(name, header) { }
  public InspViolationNavItem(string name, string header, Action onCommand) : base(name, header, onCommand) { }
  public InspViolationNavItem(string name, string header, Action<object> onCommand, object commandParam) : base(name, header, onCommand, commandParam) { }

  public string UniqueItemID {
   get {
    return Name;
   }
  }
 }
}
