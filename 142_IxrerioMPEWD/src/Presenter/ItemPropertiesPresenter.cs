/*
 * Backs an item-properties dialog. It exposes the model's options and SKU, builds a sketch option
 * editor from the model's option data, action and main dictionary, and ends the dialog through the
 * OK or Cancel command. OK writes the editor's hash back into the model before closing with a true
 * result. Cancel closes with false and leaves the model as it was.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
  public class ItemPropertiesPresenter : PresenterDialog<ItemPropertiesModel>
  {
    #region Public Properties

    public IList<string> ItemOptions { get { return _model.ItemOptions; } }
    public string SKU { get { return _model.SKU; } }

    public SketchOptionEditorPresenter OptionEditorPresenter { get; private set; }

    public ICommand OkCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }

    #endregion

    #region Public Methods

    public ItemPropertiesPresenter(ItemPropertiesModel model) : base(model)
    {
      SetUpOptionEditorPresenter();

      OkCommand = new RelayCommand(OnOkCommand);
      CancelCommand = new RelayCommand(OnCancelCommand);
    }

    private void OnOkCommand()
    {
      Save();
    }

    private void OnCancelCommand()
    {
      Cancel();
    }

    public override void Initialized() { }

    private void SetUpOptionEditorPresenter()
    {
      // IsReadOnly is set in the initializer, so it is in place before AssignData and
      // SetFromDictionary run on the editor.
      OptionEditorPresenter = new SketchOptionEditorPresenter(_model.SketchOptionEditorModel)
      {
        IsReadOnly = _model.IsReadOnly
      };
      // OfType keeps only the OptionData entries of the model's option list, so any other entries
      // never reach the editor.
      OptionEditorPresenter.AssignData(_model.ItemOptionsData.OfType<Core.Data.OptionData>(), _model.Act);
      OptionEditorPresenter.SetFromDictionary(_model.MainDictionary);
    }

    private void UpdateData()
    {
      _model.UpdateData(OptionEditorPresenter.GetHash());
    }

    public void Save()
    {
      // The model is updated before Close, so it already holds the edited values when the true
      // dialog result is set.
      UpdateData();
      Close(true);
    }

    public void Cancel()
    {
      Close(false);
    }

    private void Close(bool? dialogResult)
    {
      DialogResult = dialogResult;
      CloseWindow();
    }

    #endregion
  }
}
