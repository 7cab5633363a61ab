/*
 * Presents a ProgressFormModel to a progress view. It forwards the model's property-change
 * notifications through OnChange and exposes the model's state as read-only properties. The form
 * closes either when the model raises progressFormCloseHandler or when the user cancels. Both
 * paths go through CloseForm, which unhooks both subscriptions before finishing.
 */
using System.Windows.Input;
using Core.MP.Model.UI;
using Core.Sys;
using Core.Sys.MVVM;

namespace Core.MP.Presenter.UI
{
  public class ProgressFormPresenter : ViewModelBase<ViewModelBaseEventArgs>, IProgressFormViewModel
  {
    private readonly ProgressFormModel _model;

    public ProgressFormPresenter([NotNull] ProgressFormModel model)
    {
      _model = model;
      _model.PropertyChanged += _model_PropertyChanged;
      _model.progressFormCloseHandler += CloseForm;
      CancelCommand = new RelayCommand(OnCancel);
    }

    [NotNull] public ICommand CancelCommand { get; private set; }

    private void OnCancel()
    {
      // ManualCancel is set before closing, so code watching the model can tell a user cancel
      // apart from a normal finish.
      _model.ManualCancel = true;
      CloseForm();
    }

    public double Width { get; set; }

    public bool ShouldBeClosed
    {
      get
      {
        return _model.ShouldBeClosed;
      }
    }

    public void CloseForm()
    {
      // The unsubscribes come first, so no further model changes or close requests reach a view
      // model that is finishing.
      _model.PropertyChanged -= _model_PropertyChanged;
      _model.progressFormCloseHandler -= CloseForm;
      _model.ShouldBeClosed = true;
      FinishWithViewModel(new ViewModelBaseEventArgs());
    }

    #region ProgressForm presentation-State

    public bool ShowProcessedCount
    {
      get
      {
        return _model.ShowProcessedCount;
      }
    }

    [CanBeNull]
    public string Title
    {
      get
      {
        return _model.Title;
      }
    }

    [CanBeNull]
    public string Content
    {
      get
      {
        return _model.Content;
      }
    }

    public int Maximum
    {
      get
      {
        return _model.Maximum;
      }
    }

    public int Minimum
    {
      get
      {
        return _model.Minimum;
      }
    }

    public int Value
    {
      get
      {
        return _model.Value;
      }
    }

    #endregion ProgressForm presentation-State

    private void _model_PropertyChanged(string propertyName)
    {
      OnChange(propertyName);
    }
  }
}
