/*
 * A catalog entry for a form: id, translatable name and description, and active version id.
 */
namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IJsonFormMetaData
	{
		string Id { get; set; }
		ITranslatableText Name { get; set; }
		ITranslatableText Description { get; set; }
		string ActiveVersionId { get; set; }
	}
}
