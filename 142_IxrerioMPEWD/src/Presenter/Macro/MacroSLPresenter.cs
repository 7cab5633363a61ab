/*
 * Presents a macro spreadsheet list backed by a MacroSLModel. It exposes the model's dialog hook,
 * run event, refresh, read-only flag and row selection, mostly by delegating straight to the
 * model. A SmartListPresenter built over the same model supplies the ReadOnly value behind
 * IsEnabled. SetReadOnly edits the model's flags and then raises a change notice for IsEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.MP.Presenter;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.EWD.Model.Macro;
using Core.Data;
using Core.MP.Model;

namespace Ixrerio.MP.EWD.Presenter.Macro {
  public class MacroSLPresenter : Presenter<MacroSLModel>, IMacroSLPresenter, IDataSelectionProvider {

    public MacroSLModel.MacroDialogDelegate ShowMacroDialog {
      get {
        return _model.ShowMacroDialog;
      }
      set {
        _model.ShowMacroDialog = value;
      }
    }

    /// <summary>
    /// Handlers are added to and removed from the model's own event, so this presenter keeps no
    /// subscriber list of its own.
    /// </summary>
    public event MacroSLModel.RunMacrosDelegate RunMacros {
      add {
        _model.RunMacros += value;
      }
      remove {
        _model.RunMacros -= value;
      }
    }
    
    /// <summary>
    /// True when the spreadsheet is writable
    /// </summary>
    public bool IsEnabled {
      get {
        // IsEnabled is the inverse of flag ReadOnly
        return !SLPresenter.ReadOnly;
      }
    }
    public SmartListPresenter SLPresenter { get; set; }

    public MacroSLPresenter(MacroSLModel model)
      : base(model) {
      SLPresenter = new SmartListPresenter(_model, false);
    }
    public override void Initialized() {
    }
    public void CleanUp() {
    }
    public SmartListPresenter GetSLPresenter() {
      return SLPresenter;
    }
    public void RefreshMacro() {
      _model.RefreshMacro();
      OnChange(string.Empty);
    }

    /// <param name="isReadOnly">Deactive the editing when true</param>
    public void SetReadOnly(bool isReadOnly) {
      if (isReadOnly) {
        _model.Flags = _model.Flags | SmartListModel.SLFlags.SL_READ_ONLY;
      } else {
        _model.Flags = _model.Flags & ~SmartListModel.SLFlags.SL_READ_ONLY;
      }
      // IsEnabled has no backing field, so its change has to be announced explicitly after the
      // flag is flipped.
      OnChange(nameof(IsEnabled));
    }
    /// <returns>Selected rows in the Macro</returns>
    public List<SmartListRow> GetSelectedRows() {
      return _model.GetSelectedRows();
    }
    /// <returns>Selected items in the Macro</returns>
    public IEnumerable<object> GetSelectedItems() {
      List<object> itemList = new List<object>();
      // The model's GetSelectedRows is a delegate that may be unset; in that case an empty array
      // is returned.
      if (_model.GetSelectedRows != null) {
        itemList.AddRange(_model.GetSelectedRows());
      }
      return itemList.ToArray();
    }
    private void OnDataTransfer() {
      _model.OnDataTransfer();
    }
  }
}
