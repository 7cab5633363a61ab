using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Res;

namespace Core.UI {
	/// <summary>
	/// Stacks the standard dialog buttons by docking them and spacer labels in turn. The dock order
	/// comes from the child index in Controls, so the index order in InitializeComponent sets the
	/// on-screen order.
	/// </summary>
	public class ButtonList : UserControl {
		private int _spacerSize = 6;
		private int _buttonHeight;
		private ButtonDirection _buttonDirection;
		private System.Windows.Forms.Panel _smallButtonPanel;
		private System.Windows.Forms.Label _spacer1;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Label _spacer2;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Label _spacer3;
		private System.Windows.Forms.Button _editButton;
		private System.Windows.Forms.Label _spacer4;
		private System.Windows.Forms.Button _deleteButton;
		private System.Windows.Forms.Label _spacer5;
		private DropDownButton _optionsButton;
		private System.Windows.Forms.Label _spacer6;
		private System.Windows.Forms.Label _spacer7;
		private System.Windows.Forms.Label _spacer8;
		private System.Windows.Forms.Button _upButton;
		private System.Windows.Forms.Label _spacer9;
		private System.Windows.Forms.Button _downButton;
		private ButtonNameEnum[] _renamedButtons;
		private System.Windows.Forms.Button _selectAllButton;
		private System.Windows.Forms.Label _spacer10;
		private System.Windows.Forms.Label[] _spacers;
		private DropDownButton _addButton;

		/// <summary>
		/// InitializeComponent must run first because every field read below is created there.
		/// </summary>
		public ButtonList() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
			// This captures the designer height (23) once. RedoLayout reuses it, so later changes
			// to the OK button's height do not spread to the other buttons.
			_buttonHeight = _okButton.Height;
			// These spacers are listed by name, not by position in Controls, so separators added
			// through AddButton are not included.
			_spacers = new Label[10];
			_spacers[0] = _spacer1;
			_spacers[1] = _spacer2;
			_spacers[2] = _spacer3;
			_spacers[3] = _spacer4;
			_spacers[4] = _spacer5;
			_spacers[5] = _spacer6;
			_spacers[6] = _spacer7;
			_spacers[7] = _spacer8;
			_spacers[8] = _spacer9;
			_spacers[9] = _spacer10;
		}

		/// <summary>
		/// Gets/Sets WHETHER the buttons should stack vertically or horizontally.
		/// </summary>
		public ButtonDirection ButtonLayoutDirection {
			get { return _buttonDirection; }

			set {
				// Setting the same direction again does not redo the layout. A Resize of the
				// control still does.
				if (_buttonDirection != value) {
					_buttonDirection = value;
					RedoLayout();
				}
			}
		}

		/// <summary>
		/// Gets/Sets the Visible property of the OK button.
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleOKButton {
			get { return _okButton.Visible; }
			// Each button is paired with a fixed spacer. The spacer numbers do not follow the
			// button order; for example, Delete uses _spacer6.
			set { _okButton.Visible = value; _spacer2.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Cancel button.
		/// Also hides the spacer below the button when hidden.
		/// </summary>

		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleCancelButton {
			get { return _cancelButton.Visible; }
			set { _cancelButton.Visible = value; _spacer3.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Add button.
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleAddButton {
			get { return _addButton.Visible; }
			set { _addButton.Visible = value; _spacer4.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Edit button. 
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleEditButton {
			get { return _editButton.Visible; }
			set { _editButton.Visible = value; _spacer5.Visible = value; }

		}

		/// <summary>
		/// Gets/Sets the Visible property of the Delete button.
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleDeleteButton {
			get { return _deleteButton.Visible; }
			set { _deleteButton.Visible = value; _spacer6.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Options button. 
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleOptionsButton {
			get { return _optionsButton.Visible; }
			set { _optionsButton.Visible = value; _spacer7.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Up button. 
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleUpButton {
			get { return _upButton.Visible; }
			set { _upButton.Visible = value; _spacer9.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Down button. 
		/// Also hides the spacer below the button when hidden.
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleDownButton {
			get { return _downButton.Visible; }
			set { _downButton.Visible = value; _spacer10.Visible = value; }
		}

		/// <summary>
		/// Gets/Sets the Visible property of the Select All button. 
		/// </summary>
		[System.ComponentModel.Category("ButtonVisibility")]
		public bool IsVisibleSelectAllButton {
			get { return _selectAllButton.Visible; }
			// There is no spacer paired with this button, so hiding it leaves the surrounding
			// spacers as they are.
			set { _selectAllButton.Visible = value; }
		}

		/// <summary>
		/// Locates all the controls based on the direction specified.
		/// If vertical: All buttons = full width. 
		///		All spacers = 'Distance' high.
		///		Small button panel = full width.
		/// If horizontal: All buttons = button Height.
		///		All spacers = 'Distance' wide.
		///		Small button panel = smallest width for all the buttons.
		/// </summary>
		private void RedoLayout() {
			// orientation is the width and otherOrientation is the height given to every Label.
			// Horizontal layout gives a strip _spacerSize wide and as tall as the control.
			// Vertical layout gives a strip as wide as the control and _spacerSize tall, for
			// example 80 x 6.
			DockStyle direction;
			int orientation, otherOrientation;
			if (_buttonDirection == ButtonDirection.Horizontal) {
				direction = DockStyle.Left;
				orientation = _spacerSize;
				otherOrientation = this.Height;
			}
			else {
				direction = DockStyle.Top;
				orientation = this.Width;
				otherOrientation = _spacerSize;
			}
			// Every child is docked the same way, including Separators added later, because
			// Separator derives from Label.
			foreach (Control c in this.Controls) {
				c.Dock = direction;
				if (c is System.Windows.Forms.Label) {
					c.Height = otherOrientation;
					c.Width = orientation;
				}
				else if (c is System.Windows.Forms.Button) {
					// Only the height is set. Widths come from docking when vertical and are left
					// unchanged when horizontal.
					c.Height = _buttonHeight;
				}
				else if (c is System.Windows.Forms.Panel) {
					// When horizontal, the panel is exactly as wide as its visible children added
					// together; an empty panel ends up 0 wide. When vertical, it is one pixel
					// taller than a button, for example 23 + 1 = 24.
					int panelWidth = 0, panelHeight;
					if (_buttonDirection == ButtonDirection.Horizontal) {
						panelHeight = this.Height;
						foreach (Control tempC in c.Controls) {
							if (tempC.Visible) {
								panelWidth += tempC.Width;
							}
						}
					}
					else {
						panelHeight = _buttonHeight + 1;
						panelWidth = this.Width;
					}
					c.Height = panelHeight;
					c.Width = panelWidth;
				}
			}
		}

		/// <summary>
		/// Inserts each button, with a Separator below it, directly after afterButton. The buttons
		/// keep their array order. afterButton must already be a child of this control, or
		/// GetChildIndex throws.
		/// </summary>
		public void AddButton(System.Windows.Forms.Button[] buttons, System.Windows.Forms.Button afterButton) {
			// Controls docked to the top are stacked from the highest child index down. Placing
			// the new pair just below afterButton's index therefore puts it after afterButton on
			// screen.
			int index = Math.Max(Controls.GetChildIndex(afterButton) - 1, 0);
			foreach (Button b in buttons) {
				Separator spacer = new Separator();
				Controls.Add(spacer);
				Controls.Add(b);
				// Setting the button first and then the spacer at the same index pushes the button
				// up by one. The result from top to bottom is afterButton, button, spacer. Each
				// later pass lands under the previous spacer.
				Controls.SetChildIndex(b, index);
				Controls.SetChildIndex(spacer, index);
			}
		}

		/// <summary>
		/// A null list counts as containing nothing, so every button keeps its default text.
		/// </summary>
		public bool RenamedButtonsContains(ButtonNameEnum button) {
			if (_renamedButtons != null) {
				foreach (ButtonNameEnum b in _renamedButtons) {
					if (b == button) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sets/Gets the Text property of the buttons that are renamed.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		public ButtonNameEnum[] RenamedButtons {
			get { return _renamedButtons; }
			// Each button's text is recomputed from the whole list every time. Null or an empty
			// array restores all the default texts.
			set {
				_renamedButtons = value;
				// When several options for the same button are present, the first one checked
				// wins. For example, AddAsInsert beats AddAsImport.
				if (RenamedButtonsContains(ButtonNameEnum.AddAsInsert)) {
					_addButton.Text = RS.INSERT;
				}
				else if (RenamedButtonsContains(ButtonNameEnum.AddAsImport)) {
					_addButton.Text = RS.IMPORT;
				}
				else {
					_addButton.Text = RS.ADD;
				}
				_cancelButton.Text = RenamedButtonsContains(ButtonNameEnum.CancelAsClose) ? RS.CLOSE : RS.CANCEL;
				_deleteButton.Text = RenamedButtonsContains(ButtonNameEnum.DeleteAsRemove) ? RS.REMOVE : RS.DELETE;
				if (RenamedButtonsContains(ButtonNameEnum.EditAsView)) {
					_editButton.Text = RS.VIEW;
				}
				else if (RenamedButtonsContains(ButtonNameEnum.EditAsInfo)) {
					_editButton.Text = RS.INFO;
				}
				else if (RenamedButtonsContains(ButtonNameEnum.EditAsInfoRename)) {
					_editButton.Text = RS.INFO_RENAME;
				}
				else if (RenamedButtonsContains(ButtonNameEnum.EditAsExport)) {
					_editButton.Text = RS.EXPORT;
				}
				else {
					_editButton.Text = RS.EDIT;
				}

				_okButton.Text = RenamedButtonsContains(ButtonNameEnum.OKAsOpen) ? RS.OPEN : RS.OK;
				// OKAsMerge is checked after OKAsOpen, so when both are present the text is MERGE.
				_okButton.Text = RenamedButtonsContains(ButtonNameEnum.OKAsMerge) ? RS.MERGE : _okButton.Text;
			}
		}

		#region Fields for the buttons directly as fields
		/// <summary>
		/// Provides the OK button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the OK button")]
		public System.Windows.Forms.Button GetOKButton { get { return _okButton; } }

		/// <summary>
		/// Provides the cancel button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the cancel button")]
		public System.Windows.Forms.Button GetCancelButton { get { return _cancelButton; } }

		/// <summary>
		/// Provides the add button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the add button")]
		public System.Windows.Forms.Button GetAddButton { get { return _addButton; } }

		/// <summary>
		/// Provides the edit button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the edit button")]
		public System.Windows.Forms.Button GetEditButton { get { return _editButton; } }

		/// <summary>
		/// Provides the delete button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the delete button")]
		public System.Windows.Forms.Button GetDeleteButton { get { return _deleteButton; } }

		/// <summary>
		/// Provides the options button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the options button")]
		public System.Windows.Forms.Button GetOptionsButton { get { return _optionsButton; } }

		/// <summary>
		/// Provides the up button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the up button")]
		public System.Windows.Forms.Button GetUpButton { get { return _upButton; } }

		/// <summary>
		/// Provides the down button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the down button")]
		public System.Windows.Forms.Button GetDownButton { get { return _downButton; } }

		/// <summary>
		/// Provides the select all button as a field.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Get the select all button")]
		public System.Windows.Forms.Button GetSelectAllButton { get { return _selectAllButton; } }

		/// <summary>
		/// Add menu to the button.
		///	Not to be confused with the 'ContextMenu'
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Gets/Sets the menu for the Add Button")]
		public System.Windows.Forms.ContextMenu AddMenu {
			get { return _addButton.ContextMenu; }
			set {
				// A null menu hides the drop-down arrow but keeps the menu that was set before, so
				// the getter still returns it.
				if (value != null) {
					_addButton.UseDropDownArrow = true;
					_addButton.ContextMenu = value;
				}
				else {
					_addButton.UseDropDownArrow = false;
				}
			}
		}

		/// <summary>
		/// Add menu to the button.
		///	Not to be confused with the 'ContextMenu'
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Gets/Sets the menu for the Options Button")]
		public System.Windows.Forms.ContextMenu OptionsMenu {
			get { return _optionsButton.ContextMenu; }
			set { _optionsButton.ContextMenu = value; }
		}

		/// <summary>
		/// Sets/Gets the distance between the buttons.
		/// </summary>
		[System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Sets the distance between buttons")]
		public int SpacerDistance {
			// The value is read back from _spacer1 rather than from _spacerSize.
			get {
				if (_buttonDirection == ButtonDirection.Vertical)
					return _spacer1.Height;
				else
					return _spacer1.Width;
			}
			set {
				// _spacerSize is stored so that later RedoLayout calls use it. Separators added
				// through AddButton are not resized here.
				_spacerSize = value;
				if (_buttonDirection == ButtonDirection.Vertical) {
					_spacers[0].Width = value;
					for (int i = 1; i < _spacers.Length; i++) {
						_spacers[i].Height = value;
					}
				}
				else {
					for (int i = 0; i < _spacers.Length; i++) {
						_spacers[i].Width = value;
					}
				}
			}
		}
		#endregion
		#region Button Events, passed through to buttons
		/// <summary>
		/// Passes the Click event of the OK button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler OkButtonClick {
			// Handlers are attached directly to the inner button. Removing a handler therefore
			// needs the same delegate instance that was added.
			add { _okButton.Click += value; }
			remove { _okButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Cancel button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler CancelButtonClick {
			add { _cancelButton.Click += value; }
			remove { _cancelButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Add button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler AddButtonClick {
			add { _addButton.Click += value; }
			remove { _addButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Edit button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler EditButtonClick {
			add { _editButton.Click += value; }
			remove { _editButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Delete button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler DeleteButtonClick {
			add { _deleteButton.Click += value; }
			remove { _deleteButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Options Button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler OptionsButtonClick {
			add { _optionsButton.Click += value; }
			remove { _optionsButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Up button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler UpButtonClick {
			add { _upButton.Click += value; }
			remove { _upButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Down button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler DownButtonClick {
			add { _downButton.Click += value; }
			remove { _downButton.Click -= value; }
		}

		/// <summary>
		/// Passes the Click event of the Select All button.
		/// </summary>
		[System.ComponentModel.Category("Button Events")]
		public event EventHandler SelectAllButtonClick {
			add { _selectAllButton.Click += value; }
			remove { _selectAllButton.Click -= value; }
		}
		#endregion
		private void InitializeComponent() {
			this._smallButtonPanel = new System.Windows.Forms.Panel();
			this._spacer1 = new System.Windows.Forms.Label();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._addButton = new DropDownButton();
			this._spacer3 = new System.Windows.Forms.Label();
			this._editButton = new System.Windows.Forms.Button();
			this._spacer4 = new System.Windows.Forms.Label();
			this._deleteButton = new System.Windows.Forms.Button();
			this._spacer5 = new System.Windows.Forms.Label();
			this._optionsButton = new DropDownButton();
			this._spacer6 = new System.Windows.Forms.Label();
			this._spacer7 = new System.Windows.Forms.Label();
			this._spacer2 = new System.Windows.Forms.Label();
			this._spacer8 = new System.Windows.Forms.Label();
			this._upButton = new System.Windows.Forms.Button();
			this._spacer9 = new System.Windows.Forms.Label();
			this._downButton = new System.Windows.Forms.Button();
			this._selectAllButton = new System.Windows.Forms.Button();
			this._spacer10 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _smallButtonPanel
			// 
			this._smallButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._smallButtonPanel.Location = new System.Drawing.Point(0, 0);
			this._smallButtonPanel.Name = "_smallButtonPanel";
			this._smallButtonPanel.Size = new System.Drawing.Size(80, 24);
			this._smallButtonPanel.TabIndex = 11;
			// 
			// _spacer1
			// 
			this._spacer1.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer1.Location = new System.Drawing.Point(0, 24);
			this._spacer1.Name = "_spacer1";
			this._spacer1.Size = new System.Drawing.Size(80, 6);
			this._spacer1.TabIndex = 12;
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okButton.Location = new System.Drawing.Point(0, 30);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(80, 23);
			this._okButton.TabIndex = 13;
			this._okButton.Text = "OK";
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelButton.Location = new System.Drawing.Point(0, 59);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(80, 23);
			this._cancelButton.TabIndex = 15;
			this._cancelButton.Text = "Cancel";
			// 
			// _addButton
			// 
			this._addButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addButton.Location = new System.Drawing.Point(0, 88);
			this._addButton.Name = "_addButton";
			this._addButton.Size = new System.Drawing.Size(80, 23);
			this._addButton.TabIndex = 17;
			this._addButton.Text = "&Add";
			this._addButton.UseDropDownArrow = false;
			// 
			// _spacer3
			// 
			this._spacer3.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer3.Location = new System.Drawing.Point(0, 82);
			this._spacer3.Name = "_spacer3";
			this._spacer3.Size = new System.Drawing.Size(80, 6);
			this._spacer3.TabIndex = 16;
			// 
			// _editButton
			// 
			this._editButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._editButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._editButton.Location = new System.Drawing.Point(0, 117);
			this._editButton.Name = "_editButton";
			this._editButton.Size = new System.Drawing.Size(80, 23);
			this._editButton.TabIndex = 19;
			this._editButton.Text = "&Edit";
			// 
			// _spacer4
			// 
			this._spacer4.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer4.Location = new System.Drawing.Point(0, 111);
			this._spacer4.Name = "_spacer4";
			this._spacer4.Size = new System.Drawing.Size(80, 6);
			this._spacer4.TabIndex = 18;
			// 
			// _deleteButton
			// 
			this._deleteButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._deleteButton.Location = new System.Drawing.Point(0, 146);
			this._deleteButton.Name = "_deleteButton";
			this._deleteButton.Size = new System.Drawing.Size(80, 23);
			this._deleteButton.TabIndex = 21;
			this._deleteButton.Text = "&Delete";
			// 
			// _spacer5
			// 
			this._spacer5.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer5.Location = new System.Drawing.Point(0, 140);
			this._spacer5.Name = "_spacer5";
			this._spacer5.Size = new System.Drawing.Size(80, 6);
			this._spacer5.TabIndex = 20;
			// 
			// _optionsButton
			// 
			this._optionsButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._optionsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._optionsButton.Location = new System.Drawing.Point(0, 175);
			this._optionsButton.Name = "_optionsButton";
			this._optionsButton.Size = new System.Drawing.Size(80, 23);
			this._optionsButton.TabIndex = 23;
			this._optionsButton.Text = "&Options";
			// 
			// _spacer6
			// 
			this._spacer6.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer6.Location = new System.Drawing.Point(0, 169);
			this._spacer6.Name = "_spacer6";
			this._spacer6.Size = new System.Drawing.Size(80, 6);
			this._spacer6.TabIndex = 22;
			// 
			// _spacer7
			// 
			this._spacer7.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer7.Location = new System.Drawing.Point(0, 198);
			this._spacer7.Name = "_spacer7";
			this._spacer7.Size = new System.Drawing.Size(80, 6);
			this._spacer7.TabIndex = 24;
			// 
			// _spacer2
			// 
			this._spacer2.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer2.Location = new System.Drawing.Point(0, 53);
			this._spacer2.Name = "_spacer2";
			this._spacer2.Size = new System.Drawing.Size(80, 6);
			this._spacer2.TabIndex = 14;
			// 
			// _spacer8
			// 
			this._spacer8.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer8.Location = new System.Drawing.Point(0, 204);
			this._spacer8.Name = "_spacer8";
			this._spacer8.Size = new System.Drawing.Size(80, 6);
			this._spacer8.TabIndex = 26;
			// 
			// _upButton
			// 
			this._upButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._upButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._upButton.Location = new System.Drawing.Point(0, 210);
			this._upButton.Name = "_upButton";
			this._upButton.Size = new System.Drawing.Size(80, 23);
			this._upButton.TabIndex = 27;
			this._upButton.Text = "&Up";
			// 
			// _spacer9
			// 
			this._spacer9.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer9.Location = new System.Drawing.Point(0, 233);
			this._spacer9.Name = "_spacer9";
			this._spacer9.Size = new System.Drawing.Size(80, 6);
			this._spacer9.TabIndex = 28;
			// 
			// _downButton
			// 
			this._downButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._downButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._downButton.Location = new System.Drawing.Point(0, 239);
			this._downButton.Name = "_downButton";
			this._downButton.Size = new System.Drawing.Size(80, 23);
			this._downButton.TabIndex = 29;
			this._downButton.Text = "Do&wn";
			// 
			// _selectAllButton
			// 
			this._selectAllButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._selectAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._selectAllButton.Location = new System.Drawing.Point(0, 268);
			this._selectAllButton.Name = "_selectAllButton";
			this._selectAllButton.Size = new System.Drawing.Size(80, 23);
			this._selectAllButton.TabIndex = 31;
			this._selectAllButton.Text = "&Select All";
			// 
			// _spacer10
			// 
			this._spacer10.Dock = System.Windows.Forms.DockStyle.Top;
			this._spacer10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._spacer10.Location = new System.Drawing.Point(0, 262);
			this._spacer10.Name = "_spacer10";
			this._spacer10.Size = new System.Drawing.Size(80, 6);
			this._spacer10.TabIndex = 30;
			// 
			// ButtonList
			// 
			this.Controls.Add(this._selectAllButton);
			this.Controls.Add(this._spacer10);
			this.Controls.Add(this._downButton);
			this.Controls.Add(this._spacer9);
			this.Controls.Add(this._upButton);
			this.Controls.Add(this._spacer8);
			this.Controls.Add(this._spacer7);
			this.Controls.Add(this._optionsButton);
			this.Controls.Add(this._spacer6);
			this.Controls.Add(this._deleteButton);
			this.Controls.Add(this._spacer5);
			this.Controls.Add(this._editButton);
			this.Controls.Add(this._spacer4);
			this.Controls.Add(this._addButton);
			this.Controls.Add(this._spacer3);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._spacer2);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._spacer1);
			this.Controls.Add(this._smallButtonPanel);
			this.Name = "ButtonList";
			this.Size = new System.Drawing.Size(80, 315);
			this.Resize += new System.EventHandler(OnResize);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Every resize rebuilds the layout, because spacer and panel sizes depend on the control's
		/// current width or height.
		/// </summary>
		private void OnResize(object sender, EventArgs e) {
			RedoLayout();
		}

		/// <summary>
		/// This is the spacer placed under each button added through AddButton. Its defaults match
		/// the designer spacers at 80 x 6, docked to the top.
		/// </summary>
		public class Separator : Label {
			public Separator() {
				Dock = DockStyle.Top;
				FlatStyle = FlatStyle.System;
				Name = "_addedButtonSpacer";
				Size = new System.Drawing.Size(80, 6);
			}

		}
	}

}
