/*
 * Single parameterless call that undoes a paste.
 */
namespace EldeRex.Items
{
    public interface ISnackBarUndo
    {
        void UndoPaste();
    }
}
