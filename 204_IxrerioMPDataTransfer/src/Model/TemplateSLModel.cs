/*
 * Sets up a schedule-template list. The constructor stores the state, makes startSel the only
 * selected key, applies the caller's flags unchanged and removes the clipboard and duplicate menu
 * options. It then removes one of two button sets depending on isProjMan. The class also declares
 * a delegate type for template-modify handlers, whose scheduleDocName is passed by ref, along with
 * a completion callback.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using InfDateTime = System.DateTime;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
  public class TemplateSLModel : SmartListModel
  {
    #region Events

    /// <summary>
    /// The new modifier hides an inherited member that has the same name.
    /// </summary>
    public new delegate void TemplateModifyEventHandler(IXm8State xm8State, bool readOnly, ref string scheduleDocName, System.Action<bool> OnComplete);

    #endregion Events

    #region Instance properties, indexers, etc.

    #region Instance getters/setters
    internal IXm8State Xm8State { get; private set; }

    // We must store these directly because we cannot determine a template's type from its
    // filename, which is all that is currently available via events.
    ObservableCollection<InstanceDataSelectionItem> _items;
    internal ObservableCollection<InstanceDataSelectionItem> Items
    {
      get { return _items; }
      [NotNull]
      set { _items = value; }
    }
    #endregion Instance getters/setters

    #endregion Instance properties, indexers, etc.

    #region Construction
    public TemplateSLModel([NotNull]IXm8State xm8State, [NotNull]string startSel, SmartListModel.SLFlags flags, bool isProjMan)
      : base(SmartListIDEnum.ScheduleTemplates)
    {
      Xm8State = xm8State;
      SelectedKeys.Clear();
      // The key is wrapped in an object array that holds a single element, the start selection.
      SelectedKeys.Add(new object[] { startSel });                
      Flags = flags;

      RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });

      // When isProjMan is true, OK, Open, Cancel and View are removed and Edit stays. When it is
      // false, OK, Edit and Cancel are removed and Open and View stay. OK and Cancel are removed
      // in both cases.
      RemoveButtons(isProjMan
        ? new ButtonController[] { OkButton, OpenButton, CancelButton, ViewButton }
        : new ButtonController[] { OkButton, EditButton, CancelButton });
    }

    #endregion Construction
  }
}
