using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The expense list of the document.
    /// </summary>
    public interface IExpensesDoc : ICollectionDoc<IExpenseDoc>
    {
    }
}
