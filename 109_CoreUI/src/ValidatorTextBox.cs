/*
 * A WinForms text box that filters typed and pasted text by character class. Letters, digits and
 * all other "special" characters can each be allowed or refused, with an optional whitelist of
 * special characters. OnKeyDown flags Ctrl+V so the clipboard text can be checked when the
 * matching control character reaches OnKeyPress, and WndProc intercepts WM_PASTE messages. The
 * checks live in FieldValidatorUtils so any IValidatorEdit can reuse them. The box also creates,
 * shows and hides its own caret as focus and visibility change.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Core.Sys;
using Core.Win32;

namespace Core.UI
{
    public class ValidatorTextBox : TextBox, IValidatorEdit
    {
        private bool _allowLetters = true;
        private bool _allowNumbers = true;
        private bool _allowAllSpecialChars = true;
        private char[] _allowedSpecialChars = new char[0];
        /// <summary>
        /// Set by OnKeyDown and read by the next OnKeyPress; it keeps its value until the following
        /// key-down.
        /// </summary>
        private bool _paste;

        [Category("Behavior"), DefaultValue(true), Description("Determines whether textbox will accept letters (A-Za-z, but in any language)")]
        public bool AllowLetters
        {
            get { return _allowLetters; }
            set { _allowLetters = value; }
        }


        [Category("Behavior"), DefaultValue(true), Description("Determines whether textbox will accept numbers (0-9)")]
        public bool AllowNumbers
        {
            get { return _allowNumbers; }
            set { _allowNumbers = value; }
        }

        [Category("Behavior"), DefaultValue(true), Description("Determines whether textbox will accept any special character including space.  If false specify which are accepted by setting the AllowedSpecialChars property.  If true it will reset AllowedSpecialChars")]
        public bool AllowAllSpecialChars
        {
            get { return _allowAllSpecialChars; }
            set
            {
                // Turning this on discards any whitelist, so the two settings never disagree; the
                // whitelist only matters while this is false.
                if (value && AllowedSpecialChars.Length > 0)
                    AllowedSpecialChars = new char[0];


                _allowAllSpecialChars = value;
            }
        }

        [Category("Behavior"), DefaultValue(new char[] { }), Description("If AllowAllSpecialChars is false, specifies which special chars are allowed.  If set to a non-empty value it will set AllowAllSpecialChars to false")]
        public char[] AllowedSpecialChars
        {
            get { return _allowedSpecialChars; }
            set
            {
                // Null is stored as an empty array so IsValid's Array.IndexOf always has an array
                // to search. A non-empty list switches AllowAllSpecialChars off, so assigning just
                // '-' means every other special character is refused.
                _allowedSpecialChars = value == null ? new char[] { } : value;
                if (_allowedSpecialChars.Length > 0)
                    AllowAllSpecialChars = false;
            }
        }
        public static void SetFromTextValidator(ValidatorTextBox vtb, TextValidator validator)
        {
            FieldValidatorUtils.SetFromTextValidator(vtb, validator);

            // Any casing other than Lower or Upper maps to the WinForms Normal casing.
            switch (validator.Casing)
            {
                case TextValidator.CharacterCasing.Lower:
                    vtb.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
                    break;
                case TextValidator.CharacterCasing.Upper:
                    vtb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
                    break;
                default:
                    vtb.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
                    break;
            }
        }

        public void SetFromTextValidator(TextValidator validator)
        {
            SetFromTextValidator(this, validator);
        }


        protected override void WndProc(ref Message m)
        {

            // The helper returns true only when the message must be swallowed; then base handling,
            // and with it the paste, is skipped.
            if (!FieldValidatorUtils.WndProc(this, ref m))
                base.WndProc(ref m);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            _paste = FieldValidatorUtils.OnKeyDown(e);

            base.OnKeyDown(e);
        }



        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            FieldValidatorUtils.OnKeyPress(this, _paste, e);
            base.OnKeyPress(e);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Hides the caret created in OnEnter when the box is hidden.
            if(!Visible)
                User32.HideCaret(Handle);
            
            base.OnVisibleChanged(e);
        }



        protected override void OnEnter(EventArgs e)
        {
            // Creates a solid caret 1 pixel wide and 13 pixels high for this window each time
            // focus enters, then shows it; OnLeave and OnVisibleChanged hide it.
            User32.CreateCaret(Handle, IntPtr.Zero, 1, 13);
            User32.ShowCaret(Handle);
            base.OnEnter(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            User32.HideCaret(Handle);
            base.OnLeave(e);
        }
    }

    //Placed in a static so we can call it from ValidatorTextBox AND ValidatorMaskEdit.
    internal static class FieldValidatorUtils
    {
        //Placed in a static so we can call it from ValidatorTextBox AND ValidatorMaskEdit
        internal static void SetFromTextValidator(IValidatorEdit vtb, TextValidator validator)
        {
            vtb.MaxLength = validator.MaxLength;
            vtb.AllowLetters = validator.AllowLetters;
            vtb.AllowNumbers = validator.AllowNumbers;
            vtb.AllowAllSpecialChars = validator.AllowAllSpecialChars;
            // This is assigned after AllowAllSpecialChars, so a non-empty list from the validator
            // leaves AllowAllSpecialChars false, whatever the validator said.
            vtb.AllowedSpecialChars = validator.AllowedSpecialChars;
        }

        //Placed in a static so we can call it from ValidatorTextBox AND ValidatorMaskEdit
        internal static bool IsValid(IValidatorEdit vtb, string keys)
        {
            // Each character is classed by its Unicode category as a letter, a digit or anything
            // else, so letters of any script count as letters, and an empty string passes.
            // Example: with AllowNumbers false, "ab1" fails at '1'. With AllowAllSpecialChars
            // false and a whitelist of '-', "a-b" passes but "a b" fails at the space.
            for (int i = 0; i < keys.Length; i++)
            {
                if (Char.IsLetter(keys[i]))
                {
                    if (!vtb.AllowLetters)
                        return false;
                }
                else if (Char.IsDigit(keys[i]))
                {
                    if (!vtb.AllowNumbers)
                        return false;
                }
                else if (!vtb.AllowAllSpecialChars)
                {
                    if (Array.IndexOf(vtb.AllowedSpecialChars, keys[i]) < 0)
                        return false;
                }
            }

            return true;
        }

        internal static bool WndProc(IValidatorEdit vtb, ref Message m)
        {
            // The paste goes ahead (false) only when the clipboard holds text that passes IsValid.
            // If the clipboard can't be read, or holds no text, the message is swallowed.
            if (m.Msg == Win32Constants.WM_PASTE)
            {
                string pasteText;
                IDataObject dataObj;
                // Get text from clipboard
                try
                {
                    dataObj = Clipboard.GetDataObject();
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    // this exception is caused by clipboard-handling utilities
                    // and cannot be trapped with a try-catch block. The solution
                    // is to trap the exception here and stop it from being passed
                    // on "up the line".
                    return true;
                }

                if (dataObj != null && dataObj.GetDataPresent(DataFormats.Text))
                {
                    pasteText = (string)dataObj.GetData(DataFormats.Text);
                    if (FieldValidatorUtils.IsValid(vtb, pasteText))
                        return false;
                }

                return true;
            }

            return false;
            
            
        }


        //Placed in a static so we can call it from ValidatorTextBox AND ValidatorMaskEdit
        internal static bool OnKeyDown(KeyEventArgs e)
        {
            //we need to do this since paste takes place after keypress, thus
            //it won't get caught in OnKeyPress
            bool paste = false;
            // Modifiers must be exactly Control, so Ctrl+Shift+V is not flagged.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
                paste = true;

            return paste;
        }


        //Placed in a static so we can call it from ValidatorTextBox AND ValidatorMaskEdit
        internal static void OnKeyPress(IValidatorEdit vtb, bool paste, KeyPressEventArgs e)
        {
            // Ctrl+V reaches KeyPress as a control character, so control characters pass unless
            // flagged as a paste whose clipboard text fails IsValid. A clipboard read failure
            // returns without setting Handled, so that keystroke passes.
            if (Char.IsControl(e.KeyChar))
            {
                if (paste)
                {
                    string pasteText;
                    IDataObject dataObj;
                    // Get text from clipboard
                    try
                    {
                        dataObj = Clipboard.GetDataObject();
                    }
                    catch (System.Runtime.InteropServices.ExternalException)
                    {
                        // this exception is caused by clipboard-handling utilities
                        // and cannot be trapped with a try-catch block. The solution
                        // is to trap the exception here and stop it from being passed
                        // on "up the line".
                        return;
                    }

                    if (dataObj != null && dataObj.GetDataPresent(DataFormats.Text))
                    {
                        pasteText = (string)dataObj.GetData(DataFormats.Text);
                        if (!FieldValidatorUtils.IsValid(vtb, pasteText))
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }
            }
            else
            {
                // A printable key is checked on its own; setting Handled drops the character.
                if (!FieldValidatorUtils.IsValid(vtb, e.KeyChar.ToString()))
                {
                    e.Handled = true;
                }
            }
        }
    }




}
