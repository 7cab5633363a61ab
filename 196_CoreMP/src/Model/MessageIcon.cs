/*
 * Icons a message can carry, with None as the zero value.
 */
namespace Core.MP.Model
{
    public enum MessageIcon
    {
        None = 0,
        Error,
        Exclamation,
        Information,
        Question,
        Warning
    }
}
