using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms.Old
{
	/// <summary>
	/// Every XML custom form of a project, keyed by the form's integer ID (the older model's forms data, as
	/// 124's CustomForms.IFormsData over this folder's IForm; Ixrerio.Data.Forms' XmlFormsData implements it).
	/// </summary>
	public interface IFormsData
	{
		Dictionary<int, IForm> Forms { get; }
	}
}
