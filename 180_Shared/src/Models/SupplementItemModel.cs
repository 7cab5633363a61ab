using System;
using Shared.Tablet.Res;

namespace Shared.Models
{
	/// <summary>
	/// Simple model holding a name (used in a checkbox) and a checked state
	/// for each certification printed on the report
	/// </summary>
	public class SupplementItemModel
	{
		public SupplementItemModel(SupplementItemModelType type, string desc, bool checkedState)
		{
			Description = desc;
			CheckedState = checkedState;
			Type = type;
		}

		public SupplementItemModelType Type { get; set; }
		public string Description { get; set; }
		public bool CheckedState { get; set; }
	}
}
