/*
 * A billing expense line holding Free, Price and a stored Total, plus checked and taxable flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IBSExpensesDoc
	{
        double Free { get; set; }
        bool IsChecked { get; set; }
        double Price { get; set; }
        double Total { get; set; }
        bool IsTaxable { get; set; }
    }
}
