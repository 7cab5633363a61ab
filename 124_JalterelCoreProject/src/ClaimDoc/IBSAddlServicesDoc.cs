namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The additional services line of the billing sheet.
    /// </summary>
    public interface IBSAddlServicesDoc : IBSServicesDoc
    {
    }
}
