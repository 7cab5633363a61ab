/*
 * Command set for a view-only list: OK, Cancel and View.
 */
using System.Windows.Input;


namespace Core.MP.ViewModel
{
    public interface IXCViewableListCommandBinding
    {
        ICommand OKCommand { get; }
        ICommand CancelCommand { get; }
        ICommand ViewCommand { get; }
    }
}
