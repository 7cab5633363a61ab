/*
 * Shows a modal confirmation with up to five buttons and returns which one was pressed. Each Ask
 * overload puts the question in the label and sets bits in _excludeFlags. It then calls
 * ResizeForm, which sizes the label and form and places the visible buttons from right to left. It
 * resets _answer to Cancel, shows the form modally, and returns whatever _answer holds after the
 * click handlers have run. Bits set by an earlier Ask stay set on the same instance, and hidden
 * buttons are never shown again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI {
	public class ConfirmDialog : FormBase {
		/// <summary>
		/// The order gives the bit index and the placement: index 0 (Cancel) goes rightmost and Yes
		/// leftmost. count is the bit array length, not a button.
		/// </summary>
		public enum ConfirmExcludeFlags {
			Cancel,
			NoToAll,
			No,
			YesToAll,
			Yes,
			count
		}
		/// <summary>
		/// The order differs from ConfirmExcludeFlags, so casting one enum to the other does not
		/// map buttons.
		/// </summary>
		public enum AnswerEnum {
			Yes,
			YesToAll,
			No,
			NoToAll,
			Cancel
		}

		private System.Windows.Forms.Button _buttonYes;
		private System.Windows.Forms.Button _buttonYesToAll;
		private System.Windows.Forms.Button _buttonNo;
		private System.Windows.Forms.Button _buttonNoToAll;
		private System.Windows.Forms.Button _buttonCancel;
		private System.Windows.Forms.Label _labelQuestion;

		/// <summary>
		/// The Cancel button has no click handler and closes through DialogResult. Escape and the
		/// title-bar close also leave this default, so all three return Cancel.
		/// </summary>
		private AnswerEnum _answer = AnswerEnum.Cancel;
		/// <summary>
		/// Holds one bit per ConfirmExcludeFlags value, and a set bit hides that button.
		/// </summary>
		private BitArray _excludeFlags;

		public ConfirmDialog() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//default flags (show all buttons)
			_excludeFlags = new BitArray((int)ConfirmExcludeFlags.count);

			ReplaceLanguage();
		}

		private void InitializeComponent() {
			this._buttonYes = new System.Windows.Forms.Button();
			this._buttonNo = new System.Windows.Forms.Button();
			this._buttonYesToAll = new System.Windows.Forms.Button();
			this._labelQuestion = new System.Windows.Forms.Label();
			this._buttonCancel = new System.Windows.Forms.Button();
			this._buttonNoToAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _buttonYes
			// 
			this._buttonYes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonYes.Location = new System.Drawing.Point(8,44);
			this._buttonYes.Name = "_buttonYes";
			this._buttonYes.Size = new System.Drawing.Size(75,23);
			this._buttonYes.TabIndex = 1;
			this._buttonYes.Text = "Yes";
			this._buttonYes.Click += new System.EventHandler(this._buttonYes_Click);
			// 
			// _buttonNo
			// 
			this._buttonNo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonNo.Location = new System.Drawing.Point(184,44);
			this._buttonNo.Name = "_buttonNo";
			this._buttonNo.Size = new System.Drawing.Size(75,23);
			this._buttonNo.TabIndex = 3;
			this._buttonNo.Text = "No";
			this._buttonNo.Click += new System.EventHandler(this._buttonNo_Click);
			// 
			// _buttonYesToAll
			// 
			this._buttonYesToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonYesToAll.Location = new System.Drawing.Point(96,44);
			this._buttonYesToAll.Name = "_buttonYesToAll";
			this._buttonYesToAll.Size = new System.Drawing.Size(75,23);
			this._buttonYesToAll.TabIndex = 2;
			this._buttonYesToAll.Text = "Yes to All";
			this._buttonYesToAll.Click += new System.EventHandler(this._buttonYesToAll_Click);
			// 
			// _labelQuestion
			// 
			this._labelQuestion.AutoSize = true;
			this._labelQuestion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelQuestion.Location = new System.Drawing.Point(16,16);
			this._labelQuestion.MinimumSize = new System.Drawing.Size(15,15);
			this._labelQuestion.Name = "_labelQuestion";
			this._labelQuestion.Size = new System.Drawing.Size(49,15);
			this._labelQuestion.TabIndex = 0;
			this._labelQuestion.Text = "Question";
			this._labelQuestion.UseMnemonic = false;
			// 
			// _buttonCancel
			// 
			this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonCancel.Location = new System.Drawing.Point(360,44);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new System.Drawing.Size(75,23);
			this._buttonCancel.TabIndex = 4;
			this._buttonCancel.Text = "Cancel";
			// 
			// _buttonNoToAll
			// 
			this._buttonNoToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonNoToAll.Location = new System.Drawing.Point(272,44);
			this._buttonNoToAll.Name = "_buttonNoToAll";
			this._buttonNoToAll.Size = new System.Drawing.Size(75,23);
			this._buttonNoToAll.TabIndex = 5;
			this._buttonNoToAll.Text = "No To All";
			this._buttonNoToAll.Click += new System.EventHandler(this._buttonNoToAll_Click);
			// 
			// ConfirmDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5,13);
			this.CancelButton = this._buttonCancel;
			this.ClientSize = new System.Drawing.Size(442,77);
			this.Controls.Add(this._buttonNoToAll);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this._labelQuestion);
			this.Controls.Add(this._buttonYesToAll);
			this.Controls.Add(this._buttonNo);
			this.Controls.Add(this._buttonYes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Confirmation Dialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public AnswerEnum Ask(IWin32Window owner, string question, bool hasYesToAll) {
			//set the question
			_labelQuestion.AutoSize = true;
			_labelQuestion.Text = question;

			//set exlude flags for buttons based on this simplified input
			if (!hasYesToAll) {
				// This only sets bits: passing true leaves any bits that are already set.
				_excludeFlags.Set((int)ConfirmExcludeFlags.YesToAll,true);
				_excludeFlags.Set((int)ConfirmExcludeFlags.NoToAll,true);
			}

			ResizeForm();


			//set initial value and show the form
			_answer = AnswerEnum.Cancel;
			ShowDialog(owner);

			return _answer;
		}
		public AnswerEnum Ask(IWin32Window owner, string question, BitArray excludeFlags) {
			//set the question
			_labelQuestion.AutoSize = true;
			_labelQuestion.Text = question;

			//set exlude flags for buttons
			for (int i = 0; i < excludeFlags.Count; i++) {
				// Copies only the caller's Count bits, so any bits beyond that keep their previous
				// values. An array longer than count makes Set throw ArgumentOutOfRangeException.
				_excludeFlags.Set(i,excludeFlags.Get(i));
			}

			ResizeForm();

			//set initial value and show the form
			_answer = AnswerEnum.Cancel;
			ShowDialog(owner);

			return _answer;
		}

		private void ResizeForm() {
			//find how many newlines
			int newlineCount = 1; // must have one line
			// Starts at one line and adds one for each '\n' except one that ends the text, so
			// "A\nB\n" counts 2.
			for (int pos = _labelQuestion.Text.IndexOf('\n'); pos >= 0 && pos < _labelQuestion.Text.Length - 1; pos = _labelQuestion.Text.IndexOf('\n',pos+1)) {
				newlineCount++;
			}


			//find button width and height
			int buttonWidth = _buttonNo.Width;
			int buttonHeight = _buttonNo.Height;

			//find number of visible buttons
			int visibleButtonCount = (int)ConfirmExcludeFlags.count;
			for (int i = 0; i < (int)ConfirmExcludeFlags.count; i++) {
				if (_excludeFlags.Get(i)) {
					visibleButtonCount--;
				}
			}

			//set button sizes
			_buttonNo.Size = new Size(buttonWidth,buttonHeight);
			_buttonYes.Size = new Size(buttonWidth,buttonHeight);
			_buttonYesToAll.Size = new Size(buttonWidth,buttonHeight);

			//calculate label width and set it's size and position
			int labelWidth = Math.Max((visibleButtonCount * buttonWidth) + ((visibleButtonCount - 1) * 8),this._labelQuestion.Width);
			// Scales the auto-sized height by the line count times 0.82 in integer math; for
			// example, 15*2*82/100 = 24.
			int labelHeight = (_labelQuestion.Height * newlineCount * 82) / 100;
			_labelQuestion.AutoSize = false;
			_labelQuestion.Location = new Point(16,20);
			_labelQuestion.Size = new Size(labelWidth,labelHeight);

			//resize the form
			ClientSize = new Size(labelWidth + 32,labelHeight + 40 + 12 + buttonHeight + 6);
			// Stops the user from shrinking the dialog below the computed layout.
			this.MinimumSize = this.Size;

			//position the buttons
			int buttonsY = (this.ClientSize.Height) - buttonHeight - 12;
			// Each slot steps left by buttonWidth+8, starting from a 16px right margin.
			Point lastButtonPos = new Point(this.ClientSize.Width - 16 - buttonWidth,buttonsY);
			Point buttonPos1 = new Point(lastButtonPos.X - 8 - buttonWidth,buttonsY);
			Point buttonPos2 = new Point(buttonPos1.X - 8 - buttonWidth,buttonsY);
			Point buttonPos3 = new Point(buttonPos2.X - 8 - buttonWidth,buttonsY);
			Point buttonPos4 = new Point(buttonPos3.X - 8 - buttonWidth,buttonsY);


			//enable buttons based on flags
			if (visibleButtonCount != (int)ConfirmExcludeFlags.count) {
				int pos = 0;
				Point thisPos = lastButtonPos;
				for (int i = 0; i < (int)ConfirmExcludeFlags.count; i++) {
					if (!_excludeFlags.Get(i)) {
						// pos counts visible buttons in index order, so with YesToAll and NoToAll
						// excluded, Cancel, No and Yes take the three rightmost slots.
						pos++;
						switch (pos) {
							case 1:
								thisPos = lastButtonPos;
								break;
							case 2:
								thisPos = buttonPos1;
								break;
							case 3:
								thisPos = buttonPos2;
								break;
							case 4:
								thisPos = buttonPos3;
								break;
							case 5:
								thisPos = buttonPos4;
								break;
						}
						switch (i) {
							case  (int)ConfirmExcludeFlags.Cancel:
								this._buttonCancel.Location = thisPos;
								break;
							case (int)ConfirmExcludeFlags.NoToAll:
								this._buttonNoToAll.Location = thisPos;
								break;
							case (int)ConfirmExcludeFlags.No:
								this._buttonNo.Location = thisPos;
								break;
							case (int)ConfirmExcludeFlags.YesToAll:
								this._buttonYesToAll.Location = thisPos;
								break;
							case (int)ConfirmExcludeFlags.Yes:
								this._buttonYes.Location = thisPos;
								break;
						}
					} else {
						switch (i) {
							case (int)ConfirmExcludeFlags.Cancel:
								this._buttonCancel.Hide();
								break;
							case (int)ConfirmExcludeFlags.NoToAll:
								this._buttonNoToAll.Hide();
								break;
							case (int)ConfirmExcludeFlags.No:
								this._buttonNo.Hide();
								break;
							case (int)ConfirmExcludeFlags.YesToAll:
								this._buttonYesToAll.Hide();
								break;
							case (int)ConfirmExcludeFlags.Yes:
								this._buttonYes.Hide();
								break;
						}
					}
				}
			} else {
				this._buttonYes.Location = buttonPos4;
				this._buttonYesToAll.Location = buttonPos3;
				this._buttonNo.Location = buttonPos2;
				this._buttonNoToAll.Location = buttonPos1;
				this._buttonCancel.Location = lastButtonPos;

			}
		}

		#region Button Event Handlers

		/// <summary>
		/// The answer is stored before Close so that Ask reads it once ShowDialog returns.
		/// </summary>
		private void _buttonYes_Click(object sender,System.EventArgs e) {
			_answer = AnswerEnum.Yes;
			Close();
		}

		private void _buttonYesToAll_Click(object sender,System.EventArgs e) {
			_answer = AnswerEnum.YesToAll;
			Close();
		}

		private void _buttonNo_Click(object sender,System.EventArgs e) {
			_answer = AnswerEnum.No;
			Close();
		}

		private void _buttonNoToAll_Click(object sender,System.EventArgs e) {
			_answer = AnswerEnum.NoToAll;
			Close();
		}

		#endregion
	}
}
