/*
 * Base for input filters that also move the cursor or selection in their EditText. Subclasses
 * implement FilterFormatted and call SetSelection, MoveCursor or SetCursor, which clamp every
 * position into the current text length.
 */
using Android.Text;
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.InputFilters
{
    /// <summary>
    /// Base class that supports moving the cursor around the EditText.
    /// </summary>
    public abstract class CursorInputFilter : Object, IInputFilter
    {
        public abstract ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);

        protected void SetSelection(int start, int stop)
        {
            // EditText must be assigned through the property first; until then the cursor helpers
            // do nothing.
            if (EditText == null)
            {
                return;
            }

            start = SanitizeCursorPosition(start);
            stop = SanitizeCursorPosition(stop);
            EditText.SetSelection(start, stop);
        }

        protected void MoveCursor(int offset)
        {
            if (EditText == null)
            {
                return;
            }

            // The offset is relative to the current selection start, so a negative value moves the
            // cursor left.
            int pos = SanitizeCursorPosition(EditText.SelectionStart + offset);
            EditText.SetSelection(pos);
        }

        protected void SetCursor(int pos)
        {
            if (EditText == null)
            {
                return;
            }

            int destination = SanitizeCursorPosition(pos);
            EditText.SetSelection(destination);
        }

        /// <summary>
        /// Clamps into 0..length: with text length 5, -2 gives 0, 7 gives 5 and 3 stays 3. Callers
        /// check EditText for null first, because the length read needs it.
        /// </summary>
        private int SanitizeCursorPosition(int pos)
        {
            if (pos <= 0)
            {
                return 0;
            }

            int length = EditText.Length();
            if (pos < length)
            {
                return pos;
            }

            return length;
        }

        public EditText EditText { get; set; }
    }
}
