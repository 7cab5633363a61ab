/*
 * Command set for an editable list: OK, Cancel, Add, Edit and Delete, each read-only.
 */
using System.Windows.Input;


namespace Core.MP.ViewModel
{
    public interface IXCEditableListCommandBinding
    {
        ICommand OKCommand { get; }
        ICommand CancelCommand { get; }
        ICommand AddCommand { get; }
        ICommand EditCommand { get; }
        ICommand DeleteCommand { get; }
    }
}
