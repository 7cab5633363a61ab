/*
 * One burden tax line: a type label and its percentage.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	public interface IBurdenTaxDoc
	{
		string Type { get; set; }
		double Percent { get; set; }
	}
}
