/*
 * A stored JSON form version, as returned by the factory's lookup by version id: its id, raw JSON
 * text, template object and settings.
 */
using Jalterel.Core.Project.CustomForms.Json;

namespace Jalterel.Core.Project.ProjDoc
{
	public interface ICustomFormJsonRecord
	{
		string VersionId { get; set; }
		string JsonDoc { get; set; }
		IJsonFormTemplate Template { get; set; }
		ICustomFormSettings Settings { get; set; }
	}
}
