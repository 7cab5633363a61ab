/*
 * Saves a DateTime into a field state when its tick count differs, returning whether it did.
 */
using System;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class DateTimeSaver : IFieldStateSaver<DateTime>
    {
        public bool UpdateVal(IFieldState<DateTime> fieldState, DateTime val)
        {
			// Comparing Ticks ignores DateTimeKind, so equal ticks in UTC and local time count as
			// unchanged.
			if ( fieldState.Val.Ticks != val.Ticks )
			{
				fieldState.Val = val;
				return true;
			}

			return false;
        }

		public bool UpdateVal(IFieldState fieldState, object val)
		{
			return UpdateVal((IFieldState<DateTime>)fieldState, (DateTime)val);
		}
    }
}
