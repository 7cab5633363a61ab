namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Sends a message to the main view that the F keys have been pressed, to trigger the navigation 
    /// for Categories, Activities, and Line Items
    /// </summary>
    public class GoToShortcutMessage
    {
    }
}
