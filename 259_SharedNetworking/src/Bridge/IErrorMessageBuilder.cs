/*
 * Takes any object describing an error and builds a message from it, returning nothing.
 */
namespace Shared.Networking.Bridge
{
    public interface IErrorMessageBuilder
    {
        void BuildErrorMessage(object value);
    }
}
