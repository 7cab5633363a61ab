/*
 * Price list field holding a string plus a checkpoint flag.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class PriceListFieldState : BaseFieldState<string>
	{
		public PriceListFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Pricelist, requiredField)
		{
		}

		public bool IsCheckpoint { get; set; }
	}
}
