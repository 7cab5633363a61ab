/*
 * Saves a bool into a field state only when it differs from the stored value, returning true when
 * it replaced it.
 */
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class BoolSaver : IFieldStateSaver<bool>
    {
        public bool UpdateVal(IFieldState<bool> fieldState, bool val)
        {
			if ( fieldState.Val != val )
			{
				fieldState.Val = val;
				return true;
			}

			return false;
        }

		/// <summary>
		/// Unboxing a null val to bool throws.
		/// </summary>
		public bool UpdateVal(IFieldState fieldState, object val)
		{
			return UpdateVal((IFieldState<bool>)fieldState, (bool)val);
		}
    }
}
