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
      PopupCalculatorPresenter  = 6
  }
}
