/*
 * Declares a contract exposing one parameterless CleanUp operation with no result.
 */
namespace Ixrerio.MP.ProjMan
{
    public interface ICleanUpPresenter
    {
        void CleanUp();
    }
}
