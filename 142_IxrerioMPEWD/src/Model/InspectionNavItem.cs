using System;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;

namespace Ixrerio.MP.EWD.Model {
 /// <summary>
 /// The navigation code casts NodeItems entries to this type.
 /// </summary>
 public abstract class InspectionNavItem : InspectionNodeController {
  protected InspectionNavItem(string name, string header) : base(name, header) { }
  protected InspectionNavItem(string name, string header, Action onCommand) : base(name, header, onCommand) { }
  protected InspectionNavItem(string name, string header, Action<object> onCommand, object commandParam) : base(name, header, onCommand, commandParam) { }


  /// <summary>
  /// For maintaining the last selected index of the datagrid combo column
  /// </summary> 
  public int? EditorControlSelectedIndex { get; set; }

 }
}
