/*
 * All JSON forms in an estimate, keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IJsonFormsEstData
	{
		Dictionary<Guid, IJsonFormEstData> FormsEstData { get; set; }
    }
}
