/*
 * Two addon amounts for one category code, each with its own use-default flag.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	public interface ICategoryAddonDoc
	{
		string CatCode { get; set; }
		double Addon1 { get; set; }
		double Addon2 { get; set; }
		bool UseDefault1 { get; set; }
		bool UseDefault2 { get; set; }
	}
}
