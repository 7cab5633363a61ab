/*
 * A ComboBox with a read-only mode. While read-only and enabled, it switches the base control to
 * Simple style, applies configurable read-only colors, swallows typed characters and the Up, Down
 * and Delete keys, and on focus offers a copy and select-all context menu. Leaving read-only, or
 * disabling the control, restores the saved drop-down style and original colors. Pressing Tab
 * while the list is dropped down also raises SelectionChangeCommitted.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Core.UI {
	/// <summary>
	/// A subclassed ComboBox to provide further enhancements over the basic control.
	/// </summary>
	public class ImprovedComboBox : System.Windows.Forms.ComboBox {
      private bool _readOnly;
      private Color _readOnlyForeColor = SystemColors.WindowText;
      private Color _readOnlyBackColor = SystemColors.Control;
      private ContextMenuStrip _readOnlyMenu;
      private ToolStripMenuItem _copyMenuItem;
      private ToolStripMenuItem _selectMenuItem;

      /// <summary>
      /// These hold the colors from before read-only was applied. _readOnlyApplied records whether
      /// read-only visuals are currently on the base control.
      /// </summary>
      private Color   _origForeColor;
      private Color   _origBackColor;
      private bool    _readOnlyApplied;

      /// <summary>
      /// This is the style the caller asked for. It is kept apart because the base style is forced
      /// to Simple while read-only.
      /// </summary>
      private ComboBoxStyle _dropDownStyle;


		public ImprovedComboBox() {
         Enter += new EventHandler(ImprovedComboBox_Enter);
         _dropDownStyle = ComboBoxStyle.DropDown;
      }


		protected override void Dispose(bool disposing) {
         if (disposing) {
            if (_readOnlyMenu != null) {
               _readOnlyMenu.Dispose();
            }
            if (_copyMenuItem != null) {
               _copyMenuItem.Dispose();
            }
            if (_selectMenuItem != null) {
               _selectMenuItem.Dispose();
            }
            
            this.Enter -= new EventHandler(ImprovedComboBox_Enter);
         }         

         base.Dispose(disposing);
		}


      /// <summary>
      /// This is the only place that changes the base style and colors for read-only. It is called
      /// from the ReadOnly setter and from OnEnabledChanged.
      /// </summary>
      private void SetReadOnly(bool readOnly) {
         // Colors are captured only on the off-to-on transition, so calling this twice with true
         // does not save the read-only colors as the originals.
         if (readOnly && !_readOnlyApplied) {
            _dropDownStyle = DropDownStyle;

            _origBackColor = base.BackColor;
            _origForeColor = base.ForeColor;
         }
         
         // The menu is swapped only if one is already assigned, because the read-only menu is
         // first built in the Enter handler.
         if (ContextMenuStrip != null) { 
            ContextMenuStrip = readOnly ? _readOnlyMenu : null;
         }
            
         base.DropDownStyle = readOnly ? ComboBoxStyle.Simple : _dropDownStyle;
         // When read-only was never applied, the saved colors were never captured, so the colors
         // are left alone.
         if (readOnly || _readOnlyApplied) {
            base.BackColor = readOnly ? _readOnlyBackColor : _origBackColor;
            base.ForeColor = readOnly ? _readOnlyForeColor : _origForeColor;
         }
         _readOnlyApplied = readOnly;
      }

		[Category("Behavior")]
		[Description("Indicates whether the ComboBox is ReadOnly")]
		[DefaultValue(false)]
		public bool ReadOnly {
			get { return _readOnly; }
			set {
            // While disabled, only the flag is stored. OnEnabledChanged applies it once the
            // control is enabled again.
            if (Enabled) {
               SetReadOnly(value);
            }
            _readOnly = value;
         }
		}



      private void ImprovedComboBox_Enter(Object sender, EventArgs args) {
         if (ReadOnly) {
            // The menu and its items are built on the first entry while read-only and reused after
            // that. Dispose releases them.
            if (_readOnlyMenu == null) {
               _readOnlyMenu = new ContextMenuStrip();
               _copyMenuItem = new ToolStripMenuItem(Data.Res.RS.CUI_COPY);
               _copyMenuItem.ShortcutKeys = Keys.C | Keys.Control;
               _copyMenuItem.ShortcutKeyDisplayString = Shortcut.CtrlC.ToString();
               _copyMenuItem.ShowShortcutKeys = false;
               _copyMenuItem.Click += new EventHandler(_copyMenuItem_Click);
               _selectMenuItem = new ToolStripMenuItem(Data.Res.RS.CUI_SELECT_ALL);
               _selectMenuItem.Click += new EventHandler(_selectMenuItem_Click);

               _readOnlyMenu.Items.Add(_copyMenuItem);
               _readOnlyMenu.Items.Add(_selectMenuItem);
               _readOnlyMenu.Opened += new EventHandler(_readOnlyMenu_Opened);
            }
            ContextMenuStrip = _readOnlyMenu;
         }
         else {
            ContextMenuStrip = null;
         }
      }

      protected override void OnEnabledChanged(EventArgs e) {
         base.OnEnabledChanged(e);
         
         // For example, disabling a read-only box calls SetReadOnly(false), which restores the
         // original colors and style.
         SetReadOnly(Enabled && ReadOnly);
      }



		[DefaultValue(ComboBoxStyle.DropDown)]
      public new ComboBoxStyle DropDownStyle {
		   get { return _dropDownStyle; }
         set {
            // While read-only, the new style is only remembered, and SetReadOnly(false) later
            // hands it to the base control.
            if (_dropDownStyle != value) {
               _dropDownStyle = value;

               if (!ReadOnly) {
                  base.DropDownStyle = value;
               }
            }
         }
      }
      
      public Color ReadOnlyForeColor {
         get { return _readOnlyForeColor; }
         set { _readOnlyForeColor = value; }
      }

      public Color ReadOnlyBackColor {
         get { return _readOnlyBackColor; }
         set { _readOnlyBackColor = value; }
      }
      
      

		protected override void OnKeyDown(KeyEventArgs e) {
			// The check is on ReadOnly alone, not on Enabled.
			if (ReadOnly && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Delete)) {
				e.Handled = true;
			}
			else {
				base.OnKeyDown(e);
			}
		}


		protected override void OnKeyPress(KeyPressEventArgs e) {
			if (ReadOnly) {
				e.Handled = true;
			}
			else {
				base.OnKeyPress(e);
			}
		}



      protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
         if (DroppedDown && keyData == Keys.Tab) {
            // raise SelectionChangeCommitted event on Tab key
            OnSelectionChangeCommitted(new EventArgs());
         }

         return base.ProcessCmdKey(ref msg, keyData);
      }
       

		
		#region ReadOnly commands

      private void _copyMenuItem_Click(Object sender, EventArgs e) {
         try {
            // Passing true asks for the text to remain on the clipboard after the application
            // exits. A clipboard that cannot be opened raises ExternalException, which is ignored.
            Clipboard.SetDataObject(SelectedText, true);
         }
         catch (System.Runtime.InteropServices.ExternalException) { }
      }   

      private void _selectMenuItem_Click(Object sender, EventArgs e) {
         SelectAll();
      }

      private void _readOnlyMenu_Opened(Object sender, EventArgs e) {
         // Copy is enabled only when some text is selected, checked each time the menu opens.
         _copyMenuItem.Enabled = SelectedText.Length > 0;
      }

		#endregion readonly commands
	}
}
