/*
 * Provides the text box of GridCompletionComboBox and turns its keystrokes into completion
 * behaviour. After a text change with completion on, it records where the typed text ends, lets
 * the combo box complete the text, and puts the caret back. On the next key press or timer tick,
 * it selects everything after the caret, so the completed part is highlighted and further typing
 * overwrites it. It also toggles the drop-down with Space, filters space and minus characters, and
 * forwards key-ups and validation to the combo box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Editors;
using Xceed.Grid.Editors;

namespace Core.UI.Extended
{
    public class GridCompletionTextBoxArea : ComboBoxTextBoxArea
    {
        //--------------------------------------------------------------------------
        // Private Members
        //--------------------------------------------------------------------------

        private System.Windows.Forms.Timer _selectionTimer;
        /// <summary>
        /// Caret position that still needs the rest of the text selected; -1 means no adjustment is
        /// pending.
        /// </summary>
        private int _selectionStart = -1;

        //--------------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------------

        public GridCompletionTextBoxArea()
        {
            // Create the timer, that helps to adjust the text change.
            _selectionTimer = new System.Windows.Forms.Timer();
            _selectionTimer.Interval = 5;
            _selectionTimer.Tick += new EventHandler(_selectionTimer_Tick);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _selectionTimer != null)
            {
                _selectionTimer.Tick -= new EventHandler(_selectionTimer_Tick);
                _selectionTimer.Dispose();
                _selectionTimer = null;
            }

            base.Dispose(disposing);
        }

        //--------------------------------------------------------------------------
        // Private Props
        //--------------------------------------------------------------------------

        private GridCompletionComboBox ParentComboBox
        {
            // The cast throws if the area sits in any other parent; CreateTextBoxArea is what
            // places it in a GridCompletionComboBox.
            get { return (GridCompletionComboBox)Parent; }
        }

        //--------------------------------------------------------------------------
        // Private Methods
        //--------------------------------------------------------------------------

        private void AdjustSelection()
        {
            if (_selectionStart != -1)
            {
                _selectionStart = -1;
                _selectionTimer.Stop();
                // E.g. "oa" typed and completed to "oak" leaves the caret at 2, so the length
                // becomes 3 - 2 = 1 and "k" is selected.
                SelectionLength = TextLength - SelectionStart;
            }
        }

        //--------------------------------------------------------------------------
        // Event Overrides
        //--------------------------------------------------------------------------

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Only a bare Space toggles the drop-down; Shift+Space falls through to the switch
            // below and turns completion on.
            if (e.KeyData == Keys.Space && e.Modifiers == 0)
            {
                if (!ParentComboBox.DroppedDown)
                {
                    ParentComboBox.OpenDropDown();
                    e.Handled = true;
                }
                else
                {
                    ParentComboBox.CloseDropDown();
                    e.Handled = true;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Back:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Delete:
                        // Backspace on "oak" leaves "oa", which would at once complete back to
                        // "oak" if matching stayed on.
                        ParentComboBox.AutoComplete = false;
                        break;
                    default:
                        ParentComboBox.AutoComplete = true;
                        break;
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Marking the key handled suppresses the character, and AdjustSelection still runs
            // below.
            if ((e.KeyChar == ' ') && (!ParentComboBox.AllowSpace))
            {
                e.Handled = true;
            } else if ((e.KeyChar == '-') && (!ParentComboBox.AllowNegative))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);

            // Applies any pending selection at once instead of waiting for the timer.
            AdjustSelection();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (ParentComboBox.AutoComplete)
            {
                // Text here still holds only what the user typed, before the combo box completes
                // it.
                _selectionStart = Text.Length;

                ParentComboBox.OnTextChanged(e);

                // Adjust the selection.
                SelectionStart = _selectionStart;
                // If no key press comes first, the selection is completed on the timer's next tick
                // (5 ms interval).
                _selectionTimer.Start();
            }

            base.OnTextChanged(e);
        }

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
            ParentComboBox.CheckKey(e);

			base.OnKeyUp(e);
		}

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // The combo box checks LimitToList again, so this test only skips the call.
            if (ParentComboBox.LimitToList)
            {
                ParentComboBox.OnValidating(e);
            }

            base.OnValidating(e);
        }

        //--------------------------------------------------------------------------
        // Event Handlers
        //--------------------------------------------------------------------------

        private void _selectionTimer_Tick(object sender, System.EventArgs e)
        {
            _selectionTimer.Stop();
            AdjustSelection();
        }
    }
}
