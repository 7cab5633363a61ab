/*
 * Single parameterless call that shows or hides the holder's error display.
 */
namespace EldeRex.AndroidShared.ViewHolders
{
    public interface IErrorViewHolder
    {
        void ShowHideError();
    }
}
