/*
 * Enumerates the two actions, Show and Hide, numbered zero and one.
 */
namespace Ixrerio.Data.CustomForms.Json.Enums
{
    public enum LogicAction
    {
        Show,
        Hide
    }
}
