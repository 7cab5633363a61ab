namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Message that tells the ItemGridView to open for verification that the price has been changed,
    /// and that a note should be added
    /// </summary>
    public class VerifyPriceNoteMessage
    {
        /// <summary>
        /// The default note message to be displayed to the user
        /// </summary>
        public string Note { get; private set; }

        /// <summary>
        /// The note is a default text the user can edit before it is saved.
        /// </summary>
        public VerifyPriceNoteMessage(string note)
        {
            Note = note;
        }
    }
}
