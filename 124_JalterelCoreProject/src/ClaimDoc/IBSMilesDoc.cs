namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The miles line of the billing sheet.
    /// </summary>
    public interface IBSMilesDoc : IBSExpensesDoc
    {
    }
}
