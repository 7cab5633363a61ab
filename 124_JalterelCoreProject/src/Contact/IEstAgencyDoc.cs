namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// The agency company of the estimate's contacts.
    /// </summary>
    public interface IEstAgencyDoc : ICompanyDoc
    {
    }
}
