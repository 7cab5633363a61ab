/*
 * Each member takes a string id: one can-create test, and builders for header and field states.
 */
namespace Ixdalor.Helpers.States.Factories
{
    public interface IStateFactory
    {
        bool CanCreateState(string id);
        IHeaderState CreateHeader(string id);
        IFieldState CreateField(string id);
    }
}
