namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Company contact, which extends the base contact directly and not IContactDoc, so it has no
    /// personal fields such as Dear or Position.
    /// </summary>
    public interface ICompanyDoc : IContactBaseDoc
    {
        /// <summary>
        /// Retrieve the string representation of the primary contact of the company. 
        /// </summary>
        string PrimaryContact { get; set; }
        /// <summary>
        /// Retrieve the string representation of the position that the contact actually holds. 
        /// </summary>
        string PrimaryContactPosition { get; set; }
        /// <summary>
        /// Retrieve the string representation of the company's tax id. 
        /// </summary>
        string TaxId { get; set; }
    }
}
