namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// A reference company of the project's contacts.
    /// </summary>
    public interface IReferenceDoc : ICompanyDoc
    {
    }
}
