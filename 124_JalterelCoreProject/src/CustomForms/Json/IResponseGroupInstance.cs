/*
 * One instance of a repeatable group, with its answers keyed by control id string.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IResponseGroupInstance
	{
		string Id { get; set; }
		Dictionary<string, IResponseAnswer> Answers { get; set; }
		bool HasControlShown();
	}
}
