/*
 * One choice offered by a selection control, with an optional numeric value and an "other" flag.
 */
namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IJsonFormControlOption
	{
		string Id { get; set; }
		ITranslatableText Name { get; set; }
		double? Value { get; set; }
		bool? IsOther { get; set; }
	}
}
