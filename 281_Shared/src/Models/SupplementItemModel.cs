/*
 * Holds a type, a description and a checked state for one supplement item, all set by the
 * constructor and all still writable.
 */
using System;

namespace Shared.Models
{
	public class SupplementItemModel
	{
        public SupplementItemModelType Type { get; set; }
		public string Description { get; set; }
		public bool CheckedState { get; set; }

		public SupplementItemModel(SupplementItemModelType type, string desc, bool checkedState)
		{
			Description = desc;
			CheckedState = checkedState;
			Type = type;
		}
	}
}
