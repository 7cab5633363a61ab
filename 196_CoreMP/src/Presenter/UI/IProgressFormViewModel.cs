/*
 * Progress form view model that adds a cancel command and a should-close flag for the view.
 */
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.MVVM;


namespace Core.MP.Presenter.UI
{
    public interface IProgressFormViewModel : IViewModel<ViewModelBaseEventArgs>, INotifyPropertyChangedHandler
    {
        ICommand CancelCommand { get; }
        bool ShouldBeClosed { get; }
    }
}
