/*
 * Field state whose value is an array of address JSON. It also keeps the address types offered and
 * whether roof or property measurement providers exist.
 */
using System.Collections.Generic;
using Shared;
using Shared.Models;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class AddressFieldState : BaseFieldState<AddressJSON[]>
	{
		private List<string> _addressTypes;

		public AddressFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Address, requiredField)
		{
			_addressTypes = new List<string>();
		}

		public List<string> AddressTypes
		{
			get => _addressTypes;
			// Copies into the list this state owns; null or empty clears it, and the getter always
			// returns that same list instance.
			set
			{
				_addressTypes.Clear();
				if (value != null && value.Count > 0)
				{
					_addressTypes.AddRange(value);
				}
			}
		}

		public bool HasRoofProviders { get; set; }
		public bool HasPropertyProviders { get; set; }
	}
}
