namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// A single email address string.
    /// </summary>
    public interface IEmailDoc
    {
        /// <summary>
        /// Retrieve the string representation of the user's email address.
        /// </summary>
        string Address { get; set; }
    }
}
