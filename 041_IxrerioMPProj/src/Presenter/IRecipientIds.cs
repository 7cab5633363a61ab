/*
 * Exposes a set of recipient identifiers as a string array.
 */
namespace Ixrerio.MP.Proj.Presenter
{
    public interface IRecipientIds
    {
        string[] AsArray();
    }
}
