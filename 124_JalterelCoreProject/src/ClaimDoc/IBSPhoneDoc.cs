/*
 * A phone charge billing line holding a total and checked and taxable flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IBSPhoneDoc
	{
        bool IsChecked { get; set; }
        bool IsTaxable { get; set; }
        double Total { get; set; }
    }
}
