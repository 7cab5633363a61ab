/*
 * All responses of one form instance, keyed by group id string.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IResponses
	{
		Dictionary<string, IResponseGroup> Groups { get; set; }
	}
}
