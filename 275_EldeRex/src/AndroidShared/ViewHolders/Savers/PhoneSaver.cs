/*
 * Replaces a field's phone array only when the incoming array differs in length or in any element.
 * It returns whether a replacement happened. Elements are compared field by field through
 * PhonesAreEqual, not by reference.
 */
using Shared;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class PhoneSaver : IFieldStateSaver<PhoneJSON[]>
    {
        public bool UpdateVal(IFieldState<PhoneJSON[]> fieldState, PhoneJSON[] val)
        {
            bool valChanged = false;

            // A length mismatch counts as a change without comparing elements. For example, 2
            // stored phones against 3 incoming returns true. Both arrays must be non-null here.
            if (fieldState.Val.Length != val.Length)
            {
                valChanged = true;
            }
            else
            {
                // The loop stops at the first unequal pair. If every index matches, the stored
                // array is kept unchanged.
                for (var i = 0; i < val.Length; i++)
                {
                    if (!PhonesAreEqual(fieldState.Val[i], val[i]))
                    {
                        valChanged = true;
                        break;
                    }
                }
            }

            if (valChanged)
            {
                fieldState.Val = val;
            }

            return valChanged;
        }

        /// <summary>
        /// The non-generic overload casts both arguments, so a field state or value of another type
        /// throws InvalidCastException.
        /// </summary>
        public bool UpdateVal(IFieldState fieldState, object val)
        {
            return UpdateVal((IFieldState<PhoneJSON[]>)fieldState, (PhoneJSON[])val);
        }

        /// <summary>
        /// Two phones are equal when extension, primary flag, number and type all match. Neither
        /// argument may be null.
        /// </summary>
        public static bool PhonesAreEqual(PhoneJSON oldPhone, PhoneJSON newPhone)
        {
            return oldPhone.Extension == newPhone.Extension &&
                oldPhone.IsPrimary == newPhone.IsPrimary &&
                oldPhone.Number == newPhone.Number &&
                oldPhone.PhoneType == newPhone.PhoneType;
        }
    }
}
