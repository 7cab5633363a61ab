/*
 * One control in a JSON form template, with a string id, a component name, a typed kind, a
 * translatable label and description, and its options. Type has only a getter, so it cannot be set
 * through this interface the way Component can. Because the later settings are nullable, a control
 * can leave out the ones it does not use.
 */
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IJsonFormControl
	{
		string Id { get; set; }
		bool? Required { get; set; }
		string Component { get; set; }
		ComponentType Type { get; }
		ITranslatableText Label { get; set; }
		ITranslatableText Description { get; set; }
		IJsonFormControlOption[] Options { get; set; }

		// Class specific properties.
		DateType? DateType { get; set; }
		NumberType? NumberType { get; set; }
		bool? PrintOnlySelectedAnswers { get; set; }
		bool? UseRowLayout { get; set; }
		ITranslatableText ImageSubfolderName { get; set; }
		bool? IsMultiLine { get; set; }
	}
}
