/*
 * Saves an int into a field state only when it differs from the stored value, returning true on
 * replacement.
 */
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class IntegerSaver : IFieldStateSaver<int>
    {
        public bool UpdateVal(IFieldState<int> fieldState, int val)
        {
			if ( fieldState.Val != val )
			{
				fieldState.Val = val;

                return true;
			}

            return false;
        }

		/// <summary>
		/// The state must be an IFieldState of int and val a boxed int, or the casts throw.
		/// </summary>
		public bool UpdateVal(IFieldState fieldState, object val)
		{
			return UpdateVal((IFieldState<int>)fieldState, (int)val);
		}
    }
}
