namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Sends a message to the filter fields that the Enter key has been pressed, to trigger an update of the grid
    /// </summary>
    public class GoToEnterPressedMessage
    {
    }
}
