/*
 * A coverage code with fallback text and translations for each culture.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public interface ICoverageCodeDescDoc : Pricelist.ICollectionDoc<ILanguageDescription>
    {
        string Code { get; set; }
        string Desc { get; set; }
    }
}
