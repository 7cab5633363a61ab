/*
 * Button sets a message dialog can offer, numbered from OK as zero.
 */
namespace Core.MP.Model
{
    public enum MessageDialogButtons
    {
        OK = 0,
        OKCancel,
        YesNo,
        YesNoCancel,
        AbortRetryIgnore,
        RetryCancel
    }
}
