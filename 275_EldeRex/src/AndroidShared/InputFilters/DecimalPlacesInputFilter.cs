using Android.Text;
using Java.Lang;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.InputFilters
{
    /// <summary>
    /// Most regional currencies recommend decimal places based on the currency.
    /// For example, jpy currency uses 0 decimal places but udk currency uses 2 decimal places.
    /// Initialization example: _editText.SetFilters(new Android.Text.IInputFilter[] { new DecimalPlacesInputFilter(3) });
    /// </summary>
    public class DecimalPlacesInputFilter : Object, IInputFilter
    {
        private readonly int _decimalPlaces;

        public DecimalPlacesInputFilter(int decimalPlaces)
        {
            _decimalPlaces = decimalPlaces;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            // Find the position of the decimal .
            int dotPos = -1;
            int len = dest.Length();
            for (int i = 0; i < len; i++)
            {
                char c = dest.CharAt(i);
                // Both '.' and ',' count as the separator regardless of culture; the first one
                // found is used.
                if (c == '.' || c == ',')
                {
                    dotPos = i;
                    break;
                }
            }
            if (dotPos >= 0)
            {
                // protects against many decimal points
                if (source.ToString() == "." || source.ToString() == ",")
                {
                    // dont allow another
                    return new String("");
                }
                // If the text is entered before the decimal point, don't validate
                if (dend <= dotPos)
                {
                    return null;
                }
                // Checks existing digits after the separator, e.g. "1.23" with 2 places gives 4 -
                // 1 = 3 > 2, so further input after the separator is rejected.
                if (len - dotPos > _decimalPlaces)
                {
                    return new String("");
                }
            }
            return null;
        }
    }
}
