/*
 * Takes any object and builds an error message from it, without returning a value.
 */
namespace Shared.Networking.Bridge
{
    public interface IErrorMessageBuilder
    {
        void BuildErrorMessage(object value);
    }
}
