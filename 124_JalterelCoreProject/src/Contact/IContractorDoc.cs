namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// A contractor company of the project's contacts.
    /// </summary>
    public interface IContractorDoc : ICompanyDoc
    {
    }
}
