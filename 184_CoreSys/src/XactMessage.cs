namespace Core.Sys
{
    /// <summary>
    /// Base of the messages that Messenger hands to the handlers registered for their type.
    /// </summary>
    public abstract class XactMessage
    {
    }
}
