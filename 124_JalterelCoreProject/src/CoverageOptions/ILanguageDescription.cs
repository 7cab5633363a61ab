/*
 * One translation: a culture name paired with its description text.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public interface ILanguageDescription
    {
        string Culture { get; set; }
        string Desc { get; set; }
    }
}
