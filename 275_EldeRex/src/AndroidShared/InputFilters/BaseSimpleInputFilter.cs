/*
 * Cuts each typed or pasted chunk down to the characters a subclass accepts through
 * IsCharacterValid, leaving the rest of the field alone.
 */
using Android.Text;
using Java.Lang;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.InputFilters
{
    public abstract class BaseSimpleInputFilter : Object, IInputFilter
    {
        protected abstract bool IsCharacterValid(char c);

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var sb = new System.Text.StringBuilder();
            bool errorHappened = false;
            for (int i = start; i < end; i++)
            {
                var c = source.CharAt(i);
                if (IsCharacterValid(c))
                {
                    sb.Append(c);
                }
                else
                {
                    errorHappened = true;
                }
            }

            // Android keeps the source as typed when the filter returns null, and otherwise uses
            // the returned text. For example, with whitespace rejected, "a b" becomes "ab", while
            // "ab" returns null and stays as typed.
            return errorHappened ? new String(sb.ToString()) : null;
        }
    }
}
