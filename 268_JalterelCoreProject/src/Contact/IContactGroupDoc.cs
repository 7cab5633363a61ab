namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// A single group membership held as free text.
    /// </summary>
    public interface IContactGroupDoc
    {
        /// <summary>
        /// Retrieve the string representation of the group/type that the user is a part of. 
        /// </summary>
        string Group { get; set; }
    }
}
