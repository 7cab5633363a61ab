using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	/// <summary>
	/// A JSON form template. The Groups dictionary has no fixed order, so GroupOrder holds it.
	/// </summary>
	public interface IJsonFormTemplate
    {
        Guid IdInEst { get; set; }

        string FormTemplateId { get; set; } // Database reference for what's in the estimate

        string Id { get; set; }
		ITranslatableText Name { get; set; }
		ITranslatableText Description { get; set; }
		string[] Cultures { get; set; }
		/// <summary>
		/// The culture whose texts are used when the form logic is evaluated.
		/// </summary>
		string LogicCultureCode { get; set; }
		Dictionary<string, IJsonFormGroup> Groups { get; set; }

		// This will never be stored but we want to cache the order.
		string[] GroupOrder { get; set; }
	}
}
