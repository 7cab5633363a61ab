/*
 * Decides, one character at a time, what a phone number field accepts, for BaseSimpleInputFilter.
 */
using Android.Widget;
using Shared.Util;

namespace EldeRex.AndroidShared.InputFilters
{
    public class PhoneNumberInputFilter : BaseSimpleInputFilter
    {
        readonly EditText _field;
        public PhoneNumberInputFilter(EditText inputField = null)
        {
            _field = inputField;
        }

        protected override bool IsCharacterValid(char c)
        {
            // While the field is known and still empty, the first character may be a digit or '+'.
            // After that, global regions also allow spaces and hyphens, and other regions allow
            // only digits.
            if (_field != null && _field.Text.Length == 0)
            {
                return char.IsDigit(c) || c == '+';
            }

            if (RegionUtil.IsGlobal)
            {
                return char.IsDigit(c) || c == ' ' || c == '-';
            }

            return char.IsDigit(c);
        }
    }
}
