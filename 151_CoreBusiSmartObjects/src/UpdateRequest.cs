/*
 * Update request smart object; the constructor sets Operation to "REQ", and each property below
 * reads or writes one named property of the base object.
 */
using Core.Data;
using Core.Interface.ITables;

namespace Core.Busi.SmartObjects
{
	public class UpdateRequest : SmartObject
	{
		public UpdateRequest(ICoreState coreState) : base(SmartObjectTypeEnum.UpdateRequest, coreState)
		{
			AddProperty(PropertyID.Operation, "REQ", true);
		}

		public bool Automatic
		{
			get { return this.Properties[PropertyID.Automatic] != null; }
			// On when the property exists; true adds "Yes" only if absent.
			set
			{
				if (value)
				{
					if (!this.Automatic)
					{
						AddProperty(PropertyID.Automatic, "Yes", true);
					}
				}
				else
				{
					RemoveProperty(PropertyID.Automatic);
				}
			}
		}

		public string Name
		{
			get { return GetPropertyValue(PropertyID.ItemName); }
			set { AddProperty(PropertyID.ItemName, value, true); }
		}

		public string Slot
		{
			get { return GetPropertyValue(PropertyID.Slot); }
			set { AddProperty(PropertyID.Slot, value, true); }
		}
	}
}
