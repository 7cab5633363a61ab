namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// All notes are held in one string.
    /// </summary>
    public interface IContactNotesDoc
    {
        /// <summary>
        /// Retrieve the string representation of the user's notes.
        /// </summary>
        string Notes { get; set; }
    }
}
