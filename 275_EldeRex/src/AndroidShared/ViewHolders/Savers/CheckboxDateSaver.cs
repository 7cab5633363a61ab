/*
 * Replaces a field's checkbox-and-date value when IsChecked or Date differs from the stored one,
 * returning whether it was replaced.
 */
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class CheckboxDateSaver : IFieldStateSaver<CheckboxDateData>
    {
        public bool UpdateVal(IFieldState<CheckboxDateData> fieldState, CheckboxDateData val)
        {
			// No other member of the data is compared.
			if ( fieldState.Val.IsChecked != val.IsChecked ||
				 fieldState.Val.Date != val.Date )
			{
				fieldState.Val = val;
                return true;
			}

			return false;
        }

		public bool UpdateVal(IFieldState fieldState, object val)
		{
			return UpdateVal((IFieldState<CheckboxDateData>)fieldState, (CheckboxDateData)val);
		}
    }
}
