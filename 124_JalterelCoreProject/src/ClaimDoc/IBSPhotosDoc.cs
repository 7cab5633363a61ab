namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The photos line of the billing sheet.
    /// </summary>
    public interface IBSPhotosDoc : IBSExpensesDoc
    {
    }
}
