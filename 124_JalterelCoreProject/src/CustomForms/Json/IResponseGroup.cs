using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms.Json
{
	/// <summary>
	/// The answers of one template group. Its instances live in a dictionary, so GroupInstanceOrder
	/// supplies their order.
	/// </summary>
	public interface IResponseGroup
	{
		string Id { get; set; }

		/// <summary>
		/// This gives us a deterministic way to iterate.
		/// This is stored in a json list.
		/// </summary>
		List<string> GroupInstanceOrder { get; set; }
		Dictionary<string, IResponseGroupInstance> GroupInstances { get; set; }
		bool HasInstanceShown();
	}
}
