/*
 * Shows an error message string or hides the error, and hiding takes no arguments.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IErrorView
    {
        void ShowError(string msg);
        void HideError();
    }
}
