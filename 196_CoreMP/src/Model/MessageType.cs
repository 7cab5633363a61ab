/*
 * Kinds of message, from plain Info, Warning and Error to button-choice questions.
 */
namespace Core.MP.Model
{
    public enum MessageType
    {
        Info = 0,
        Warning,
        Error,
        YesNo,
        YesNoCancel,
        OKCancel,
        RetryCancel,
        AbortRetryIgnore
    }
}
