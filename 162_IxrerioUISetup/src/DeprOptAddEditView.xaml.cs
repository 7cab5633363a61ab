/*
 * Dialog window for adding or editing a state's depreciation option. It sizes itself to its
 * content, cannot be resized and passes its labels through LanguageReplacer. It forwards input
 * events to the presenter, hosts a depreciation control built from the presenter's
 * DepOptionsModel, and closes when the presenter raises EventCloseView.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.UI.Converters;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.UI.Setup
{
  /// <summary>
  /// Interaction logic for DeprOptAddEditView.xaml
  /// </summary>
  public partial class DeprOptAddEditView
  {
    public DeprOptAddEditView()
    {
      InitializeComponent();

      SizeToContent = SizeToContent.WidthAndHeight;
      ResizeMode    = ResizeMode.NoResize;

      LanguageReplacer.Replace(this);
    }

    protected override void OnInitialize(DeprOptAddEditPresenter presenter)
    {
      _presenter.EventCloseView += CloseView;

      DataContext = _presenter;

      base.OnInitialize(presenter);
      
      // Runs after DataContext and base initialization; the nested control gets its own presenter
      // over the same DepOptionsModel.
      _depOptions.Initialize(new MP.Global.Presenter.DepreciationControlPresenter(_presenter.DepOptionsModel));
    }

    public void InputStateLeave(object sender, EventArgs e)
    {
      _presenter.InputStateLeave(sender , e);
    }

    private void CountryChanged(object sender, SelectionChangedEventArgs e)
    { 
      // ReSharper disable once RedundantArgumentName
      _presenter.CountryChanged(sender: sender, e: e);
    }

    private void OkButtonClick(object sender , RoutedEventArgs e)
    {
      // OK is refused with a warning while no state text is entered, and the presenter is not
      // called.
      if(string.IsNullOrEmpty(_presenter.StateText))
      {
        MessageBoxNew.Warning(this, RS.SELECT_STATE);
        return;
      }

      _presenter.OkClick();
    }

    private void CancelButtonClick(object sender , RoutedEventArgs e)
    {
      _presenter.CancelClick();
    }

    private void CloseView(bool dialogResult)
    {
      Close();
    }

    protected override void OnClosed(EventArgs e)
    {
      // Closing by any route other than an accepted dialog is handled as a Cancel.
      if(!_presenter.DialogAccepted)
        _presenter.CancelClick();
      OnClosedKeepDataContext(e);
    }
  }
}
