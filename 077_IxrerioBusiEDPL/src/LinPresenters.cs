namespace Ixrerio.Busi.EDPL {
  /// <summary>
  /// Values are fixed integers, so keep them stable and add new editors with new numbers.
  /// </summary>
  public enum LinPresenters {
      UnitPrice                 = 0,    
      SalvageRetention          = 1,
      Depreciation              = 2,
      Age                       = 3,
      NotesEditor               = 4,
      NotesEditorUnattached     = 5,
      PopupCalculatorPresenter  = 6,
      // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
      ChangeOrder,
      DistributedNote,
      PassNotesData,
  }
}
