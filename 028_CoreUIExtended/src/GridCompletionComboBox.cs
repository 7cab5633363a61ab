/*
 * Extends the Xceed WinComboBox with type-ahead completion and an optional limit-to-list check,
 * matching against the first value of each item without regard to case. It supplies
 * GridCompletionTextBoxArea as its text box. That area forwards text changes, key-ups and
 * validation here, and it reads AutoComplete, AllowSpace, AllowNegative and LimitToList. The
 * shared _autoComplete flag is turned off by delete and arrow keys, and it is cleared while this
 * class sets SelectedIndex itself, so the text change caused by that selection is not matched
 * again.
 */
using System;
using System.Windows.Forms;
using Xceed.Editors;
using Core.UI;

namespace Core.UI.Extended
{
	public class GridCompletionComboBox : WinComboBox
	{

        //--------------------------------------------------------------------------
        // PrivateMembers
        //--------------------------------------------------------------------------

        public event EventHandler FullTextEntered;
        /// <summary>
        /// Raised with no arguments after completion selects a matching item.
        /// </summary>
        public event SelectionEvent SelectionChanged;

		private bool _autoComplete = true;
        /// <summary>
        /// When true, validation rejects non-empty text that matches no item exactly.
        /// </summary>
        private bool _limitToList = true;
        private bool _allowSpace  = true;
        private bool _allowNegative  = true;

        //--------------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------------

        public GridCompletionComboBox()
		{
		}

		public GridCompletionComboBox(WinComboBox template) : base(template)
		{
		}

        //--------------------------------------------------------------------------
        // Public Props
        //--------------------------------------------------------------------------

        [System.ComponentModel.Category("Behavior")]
		public bool LimitToList
		{
			get { return _limitToList; }
			set { _limitToList = value; }
		}

        public bool AutoComplete
		{
			get { return _autoComplete; }
			set { _autoComplete = value; }
		}

        
        public bool AllowSpace
        {
            get { return _allowSpace; }
            set { _allowSpace = value; }
        }

        
        public bool AllowNegative
        {
            get { return _allowNegative; }
            set { _allowNegative = value; }
        }

        //--------------------------------------------------------------------------
        // Private Methods
        //--------------------------------------------------------------------------

		public int FindString(string text)
		{
			if (Items.Count == 0)
				return -1;

			if (text.Length < 0)
				return -1;
			
			return FindStringInternal(text);

		}

        /// <summary>
        /// Returns the first item whose first value starts with text, lowering both sides; e.g.
        /// items "Oak","oat" and text "OA" give "oa", which "oak" starts with, so the result is 0.
        /// Empty text matches only an item whose first value is empty.
        /// </summary>
        private int FindStringInternal(string text)
		{
			text = text.ToLower();

			int count = Items.Count;
			for (int i = 0; i < count; i++)
			{
				string itemText = ((object[])Items[i].Values)[0].ToString().ToLower();

				if (text.Length == 0)
				{
					if (itemText.Length == 0)
						return i;
				}
				else if (itemText.StartsWith(text))
				{
					return i;
				}

			}
			
			return -1;
		}

		public int FindStringExact(string text)
		{
			if (Items.Count == 0)
				return -1;

			return FindStringExactInternal(text);
		}

        /// <summary>
        /// Compares whole strings with case ignored (string.Compare with ignoreCase true); the
        /// first match wins and -1 means none.
        /// </summary>
        private int FindStringExactInternal(string text)
		{
			int count = Items.Count;
			for (int i = 0; i < count; i++)
			{
				if (string.Compare(((object[])Items[i].Values)[0].ToString(), text, true) == 0)
					return i;
			}
			return -1;
		}

        /// <summary>
        /// True only for the letter keys A to Z pressed without Ctrl or Alt; digits and all other
        /// keys give false.
        /// </summary>
        private static bool IsAlphaNum(KeyEventArgs e)
        {
            if (e.Control || e.Alt) return false;

            switch (e.KeyCode)
            {
                case Keys.A:
                case Keys.B:
                case Keys.C:
                case Keys.D:
                case Keys.E:
                case Keys.F:
                case Keys.G:
                case Keys.H:
                case Keys.I:
                case Keys.J:
                case Keys.K:
                case Keys.L:
                case Keys.M:
                case Keys.N:
                case Keys.O:
                case Keys.P:
                case Keys.Q:
                case Keys.R:
                case Keys.S:
                case Keys.T:
                case Keys.U:
                case Keys.V:
                case Keys.W:
                case Keys.X:
                case Keys.Y:
                case Keys.Z:
                    return true;
                default:
                    return false;
            }
        }

        protected override TextBoxArea CreateTextBoxArea()
        {
            // Use the customized implementation.
            return new GridCompletionTextBoxArea();
        }

        /// <summary>
        /// Raises FullTextEntered when a letter key is released with the caret at the end and the
        /// text as long as the selected item's first value; e.g. with item "Oak" and "Oak" typed, 3
        /// equals 3.
        /// </summary>
        internal void CheckKey(System.Windows.Forms.KeyEventArgs e)
        {
            if (IsAlphaNum(e) && Text.Length > 0
                    && this.TextBoxArea.SelectionStart == Text.Length
                    && this.SelectedItem != null
                    && Text.Length == ((object[])this.SelectedItem.Values)[0].ToString().Length)
            {
                if (FullTextEntered != null)
                {
                    FullTextEntered(this, new EventArgs());
                }
            }
        }

        //--------------------------------------------------------------------------
        // Event Overrides
        //--------------------------------------------------------------------------
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes modifiers, so only the bare keys turn completion off; Shift+Delete,
            // for example, leaves it on.
            _autoComplete = ((keyData != Keys.Delete) &&
                        (keyData != Keys.Back) &&
            			(keyData != Keys.Down) &&
            			(keyData != Keys.Up));

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// GridCompletionTextBoxArea.OnTextChanged calls this only while AutoComplete is on; the
        /// method hides the base member rather than overriding it.
        /// </summary>
        public void OnTextChanged(EventArgs e)
		{

			if (_autoComplete)
			{
				// Only auto find if auto complete is on.
				string searchText = Text;

				// Try to auto match if needed.
				int index = FindString(searchText);

				if (index >= 0)
				{
					// Suspends completion so the text change caused by selecting the item does not
					// trigger another match.
					_autoComplete = false;

					// Going through -1 makes the assignment a real change even when the match is
					// already selected.
					SelectedIndex = -1;
					SelectedIndex = index;
                    if (SelectionChanged != null)
                    {
                        SelectionChanged();
                    }

					_autoComplete = true;
				}
			}

            base.OnTextChanged(e);

		}

        /// <summary>
        /// The text area calls this only when LimitToList is on, and empty text always passes.
        /// </summary>
        public void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			if (_limitToList && Text.Length > 0)
			{
				// Check that the value of the text box is in the list. If it is not cancel the edit operation.
				int idx = FindStringExact(Text);
				// Cancelling validation keeps the user in the editor until the text matches an
				// item.
				if (idx == -1)
					e.Cancel = true;
				else
				{
					// The exact match is selected with completion off, so the resulting text
					// change is not matched again.
					_autoComplete = false;
					this.SelectedIndex = idx;
					_autoComplete = true;
				}
			}

            base.OnValidating(e);
		}
	}
}
