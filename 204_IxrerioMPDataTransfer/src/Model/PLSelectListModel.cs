/*
 * Holds the settings for a price-list selection list: the app state, an optional price-list table,
 * a selection restriction and a profile code. The constructor always adds CanSelect to the
 * caller's flags. It removes OK and Cancel unless they are asked for, and it always removes the
 * clipboard and duplicate menu options. Filling the rows is not done here.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ButtonControllers;
using InfDateTime = System.DateTime;
using System;
using Ixrerio.Interface.ITables;
using Core.MP.Model;

namespace Ixrerio.MP.DataTransfer.Model
{
  public class PLSelectListModel : SmartListModel
  {
    #region Instance properties, indexers, etc.
    IPriceList _plTable;
    [CanBeNull]
    internal IPriceList PlTable
    {
      get { return _plTable; }
      [CanBeNull]
      private set { _plTable = value; }
    }

    internal PLSelectionRestriction Restriction { get; private set; }

    string _profileCodeSpecific;
    [NotNull]
    internal string ProfileCodeSpecific
    {
      get { return _profileCodeSpecific; }
      [NotNull]
      private set { _profileCodeSpecific = value; }
    }

    IXm8State _xm8State;
    [NotNull]
    internal IXm8State Xm8State
    {
      get { return _xm8State; }
      [NotNull]
      private set { _xm8State = value; }
    }
    #endregion Instance properties, indexers, etc.

    #region Construction

    public PLSelectListModel([NotNull]IXm8State xm8State, [CanBeNull]IPriceList plTable, SmartListModel.SLFlags flags, PLSelectionRestriction restriction, [CanBeNull]string profileCode, bool showOKCancel)
      : base(SmartListIDEnum.XM8XfrCachesPriceListID)
    {
      Xm8State = xm8State;
      PlTable = plTable;
      Restriction = restriction;
      // A null profile code is stored as an empty string, so ProfileCodeSpecific keeps its NotNull
      // contract.
      ProfileCodeSpecific = profileCode ?? String.Empty;
      // The bitwise OR keeps every flag the caller passed and adds CanSelect.
      Flags = flags | SLFlags.CanSelect;

      if (!showOKCancel)
        RemoveButtons(new ButtonController[] { OkButton, CancelButton });

      RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });
    }
    #endregion Construction
  }
}
