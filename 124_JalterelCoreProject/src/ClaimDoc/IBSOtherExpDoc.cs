/*
 * A free-text billing expense line with a description, a total, and checked and taxable flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IBSOtherExpDoc
	{
        string Desc { get; set; }
        bool IsChecked { get; set; }
        bool IsTaxable { get; set; }
        double Total { get; set; }
    }
}
