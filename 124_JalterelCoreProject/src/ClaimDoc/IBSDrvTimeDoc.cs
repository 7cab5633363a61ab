namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The drive time line of the billing sheet.
    /// </summary>
    public interface IBSDrvTimeDoc : IBSServicesDoc
    {
    }
}
