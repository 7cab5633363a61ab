using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using InfDateTime = System.DateTime;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
  /// <summary>
  /// Schedule selection list built from supplied items, with a given schedule selected at start.
  /// </summary>
  public class SchedulesSmartListModel : SmartListModel
  {
    IXm8State _xm8State;

    HiddenScheduleDoc _hiddenSchedules;

    List<InstanceDataSelectionItem> _items;

    #region Instance properties, indexers, etc.

    /// <summary>
    /// The main app state.
    /// </summary>
    [NotNull]
    internal IXm8State Xm8State
    {
      get { return _xm8State; }
      [NotNull]
      set { _xm8State = value; }
    }

    /// <summary>
    /// The list of hidden schedules.
    /// </summary>
    [NotNull]
    internal HiddenScheduleDoc HiddenSchedules
    {
      get { return _hiddenSchedules; }
      [NotNull]
      set { _hiddenSchedules = value; }
    }

    /// <summary>
    /// The list of items to be selected.
    /// </summary>
    [NotNull]
    internal List<InstanceDataSelectionItem> Items
    {
      get { return _items; }
      [NotNull]
      set { _items = value; }
    }

    /// <summary>
    /// Allow the user to filter the list by selected profile.
    /// </summary>
    /// <value><c>true</c> if this instance allow filter; otherwise, <c>false</c>.</value>
    internal bool AllowFilter { get; set; }
    #endregion Instance properties, indexers, etc.

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulesSmartListModel"/> class.
    /// </summary>
    /// <param name="xm8State">The main app state tables and such.</param>
    /// <param name="items">The items.</param>
    /// <param name="hiddenSchedules">The hidden schedules.</param>
    /// <param name="defPos">The Default schedule to be selected.</param>
    /// <param name="flags">The flags.</param>
    /// <param name="showOkCancel">Show the Ok and Cancel buttons instead of OPEN VIEW Etc...</param>
    /// <param name="allowFilter">Allow the user to filter the list by selected profile.</param>
    public SchedulesSmartListModel([NotNull]IXm8State xm8State, [NotNull]List<InstanceDataSelectionItem> items, [NotNull]HiddenScheduleDoc hiddenSchedules, [NotNull]string defPos, SmartListModel.SLFlags flags, bool showOkCancel, bool allowFilter)
    {
      Xm8State = xm8State;
      Items = items;
      HiddenSchedules = hiddenSchedules;
      // The default schedule key is added before any user choice, so the list opens with it
      // selected.
      SelectedKeys.Add(new object[] { defPos });
      // Flags are taken as passed; unlike the other lists, multiple selection is not forced on.
      Flags = flags;
      AllowFilter = allowFilter;

      // Edit is always removed; OK and Cancel stay only when the list is shown as a dialog.
      if (showOkCancel)
        RemoveButtons(new ButtonController[] { EditButton });
      else
        RemoveButtons(new ButtonController[] { EditButton, OkButton, CancelButton });

      RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
    }

    #endregion Construction
  }
}
