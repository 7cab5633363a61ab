/*
 * The root returned by the XML form factory: every form, keyed by integer id.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms
{
	public interface IFormsData
    {
        Dictionary<int, IForm> Forms { get; }
    }
}
