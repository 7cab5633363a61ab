/*
 * Date-time field holding an XWDateTime, with its date value type and whether a time is required.
 */
using Core.Sys;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class DateTimeFieldState : BaseFieldState<XWDateTime>
	{
		public DateTimeFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.DateTime, requiredField)
		{
		}

		public DateValueType DateValueType { get; set; }
		public bool IsTimeRequired { get; set; }
	}
}
