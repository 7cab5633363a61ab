/*
 * Keeps only letters and digits in typed or pasted text. It uses the same loop as
 * BaseSimpleInputFilter but does not derive from it.
 */
using Android.Text;
using Java.Lang;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.InputFilters
{
    class CodeInputFilter : Object, IInputFilter
    {
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var sb = new System.Text.StringBuilder();
            bool errorHappened = false;
            for (int i = start; i < end; i++)
            {
                var c = source.CharAt(i);
                if (Character.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
                else
                {
                    errorHappened = true;
                }
            }

            // Returns null when every character passed, so Android keeps the input. Otherwise the
            // filtered copy replaces it; "A-1" becomes "A1".
            return errorHappened ? new String(sb.ToString()) : null;
        }
    }
}
