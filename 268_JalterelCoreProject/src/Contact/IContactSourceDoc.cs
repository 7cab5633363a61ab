namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The source is held as free text.
    /// </summary>
    public interface IContactSourceDoc
    {
        /// <summary>
        /// Retrieve the string representation of how the user learned about Jalterel.
        /// </summary>
        string Source { get; set; }
    }
}
