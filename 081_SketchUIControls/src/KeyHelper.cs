using System.Windows.Input;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// Tells keys that type a character from the others (written for this build: the tree lacks it; MaskedComboBox
    /// asks it whether a key press added a character to its text).
    /// </summary>
    internal static class KeyHelper
    {
        /// <summary>
        /// Letters, digits (top row and number pad, with the pad's operators), the punctuation keys and Space.
        /// </summary>
        public static bool IsPrintableCharacter(Key key)
        {
            return (key >= Key.A && key <= Key.Z)
                || (key >= Key.D0 && key <= Key.D9)
                || (key >= Key.NumPad0 && key <= Key.Divide)
                || (key >= Key.Oem1 && key <= Key.Oem102)
                || key == Key.Space;
        }
    }
}
