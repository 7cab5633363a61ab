/*
 * Text held for each culture code and rendered for a requested culture through ToString.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface ITranslatableText
	{
		Dictionary<string, string> Translations { get; set; }
		string ToString(string cultureCode);
	}
}
