/*
 * A cap on one component code, given as an amount or a percentage according to its type.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	public interface IComponentMaxDoc
    {
		string Code { get; set; }
		ComponentMaxType Type { get; set; }
		double Amount { get; set; }
		double Percentage { get; set; }
	}
}
