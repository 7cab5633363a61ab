using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	/// <summary>
	/// A group of controls in a JSON template; Duplicatable allows the group to have several
	/// instances.
	/// </summary>
	public interface IJsonFormGroup
	{
		string Id { get; set; }
		ITranslatableText Name { get; set; }
		ITranslatableText Description { get; set; }
		bool? Duplicatable { get; set; }
		Dictionary<string, IJsonFormControl> Controls { get; set; }

		// This will never be stored but we want to cache the order.
		string[] ControlOrder { get; set; }
	}
}
