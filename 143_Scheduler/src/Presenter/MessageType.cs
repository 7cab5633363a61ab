/*
 * Message kinds that the shell's DisplayMessage handler maps to unparented message boxes.
 */
namespace Scheduler.Presenter
{
    public enum MessageType
    {
        SeriousErrorNoParent,
        InfoNoParent
    }
}
