/*
 * A selected option as stored in a response, with separate names for display and for logic.
 */
namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IResponseOption
	{
		// Serialized properties
		string Id { get; set; }
		string Name { get; set; }
		string NameForLogic { get; set; }
		double? Value { get; set; }
		bool IsOther { get; set; }
	}
}
