/*
 * Save format, IMAGE or ZIP; IMAGE is the zero default.
 */
namespace Ixrerio.MP.Proj.Presenter.UI
{
    public enum SaveType
    {
        IMAGE,
        ZIP
    }
}
