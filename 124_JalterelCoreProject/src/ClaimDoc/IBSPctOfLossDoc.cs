/*
 * A billing line that stores a loss amount and a percent, with checked and taxable flags.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IBSPctOfLossDoc
	{
        double Loss { get; set; }
        bool IsChecked { get; set; }
        bool IsTaxable { get; set; }
        double Percent { get; set; }
    }
}
