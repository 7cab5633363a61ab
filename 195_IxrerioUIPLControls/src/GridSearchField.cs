using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

// devexpress
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Search field for grid forms
	/// </summary>
	public class GridSearchField : UserControl
	{
		private DevExpress.XtraEditors.ButtonEdit _edit;
		private DevExpress.XtraGrid.Views.Grid.GridView _view;
		private bool _updating;
		private bool _editChange = false;
		private bool _edited = false;
		private bool _editKey;

		// Must be static because UI can be deleted by Pane when switching panes, but the class is not
		private static object _syncRoot = new object();

        /// <summary>
        /// Constructor for <see cref="GridSearchField"/> class
        /// </summary>
        public GridSearchField()
        {
            InitializeComponent();
            Application.Idle += new EventHandler(this.Application_Idle);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// This is removed whether or not disposing is set, because a static application event
			// would otherwise keep this control alive after disposal.
			Application.Idle -= new EventHandler(this.Application_Idle);

			if (disposing)
			{
				if (_edit != null && !_edit.IsDisposed)
                    _edit.Dispose();

				// The grid view belongs to its grid, so it is only unhooked and the reference dropped here.
				if (_view != null)
					_view.FocusedRowChanged -= new FocusedRowChangedEventHandler( _view_FocusedRowChanged );
				_view = null; // don't dispose it
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Component designer
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridSearchField));
            this._edit = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this._edit)).BeginInit();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.Dock = System.Windows.Forms.DockStyle.Fill;
            this._edit.Enabled = true;
            this._edit.Location = new System.Drawing.Point(0, 0);
            this._edit.Name = "_edit";
            this._edit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top)
                        | DevExpress.XtraEditors.Controls.BorderSide.Right)
                        | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
            this._edit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            // Manually set up buttons because I want the "x" to clear the text.  
            EditorButton eb = new EditorButton();
            eb.BackColor = System.Drawing.SystemColors.Control;
            eb.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            eb.Caption = "";
            eb.Image = ((System.Drawing.Image)(resources.GetObject("editorButton1.Image")));
            eb.IsLeft = true;
            eb.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            this._edit.Properties.Buttons.Add(eb);
            this._edit.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this._edit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._edit.Properties.ContextMenuStrip = null;
            this._edit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._edit.Properties.MaxLength = 80;
            this._edit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._edit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            this._edit.Size = new System.Drawing.Size(144, 24);
            this._edit.TabIndex = 0;
            this._edit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonClickEventHandler(_edit_ButtonClick);
            this._edit.ValueChanged += new EventHandler(_edit_ValueChanged);
            this._edit.KeyDown += new KeyEventHandler(_edit_KeyDown);
            // 
            // GridSearchField
            // 
            this.Controls.Add(this._edit);
            this.Name = "GridSearchField";
            this.Size = new System.Drawing.Size(144, 23);
            ((System.ComponentModel.ISupportInitialize)(this._edit)).EndInit();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Edit
		/// </summary>
		[Browsable(false)]
		public DevExpress.XtraEditors.ButtonEdit Editor 
		{
			get 
			{ 
				return _edit; 
			}
		} // Editor

		/// <summary>
		/// Text
		/// </summary>
		public new string Text
		{
			set 
			{ 
				// Text set through this property is treated as a typed search on the next idle
				// pass.
				_editKey = false;
				_edit.Text = value; 
			}
			get 
			{ 
				return _edit.Text; 
			}
		} // Text

		/// <summary>
		/// GridView
		/// </summary>
		public DevExpress.XtraGrid.Views.Grid.GridView GridView
		{
			set 
			{ 
				SetView( value ); 
			}
			get 
			{ 
				return _view; 
			}
		} // GridView
          
		/// <summary>
		/// CharacterCasing
		/// </summary>
		public CharacterCasing CharacterCasing
		{
            set { _edit.Properties.CharacterCasing = value; }
            get { return _edit.Properties.CharacterCasing;  }
		} // CharacterCasing

		/// <summary>
		/// SelectAll
		/// </summary>
		public void SelectAll()
		{
			_edit.SelectAll();
		} // SelectAll

		/// <summary>
		/// Application_Idle
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Application_Idle(object sender, EventArgs e)
		{
			if (this.Disposing) 
				return;

			// Matching is deferred to idle time so it runs once after typing settles, not inside
			// the ValueChanged handler.
			if (_edited)
			{
				lock(_syncRoot)
				{
					// While this flag is set, the focus change that FindRow causes does not
					// rewrite the text. The text is completed here instead, so the caret stays in
					// place.
					_editChange = true;
					string val = _edit.Text;
					string gridText;
			
					// outline with hit, if possible
					if (val.Length > 0)
						FindRow( val );

					if (TextMatches( val, out gridText ))
					{
						_updating = true;
						_edit.Text = CaseText( gridText );
						_updating = false;

						// After completion the typed prefix stays unselected and the completed
						// tail is selected, so the next keystroke overwrites only the tail. For
						// example, typing "AB" against "ABCDE" selects 3 characters starting at 2.
						int hit = _edit.Text.Length - val.Length;
						if (hit >= 0)
						{
							_edit.SelectionStart = val.Length;
							_edit.SelectionLength = hit;
						}
					}
					_editChange = false;
					_edited = false;
				}
			}
		} // Application_Idle

		/// <summary>
		/// SetView
		/// </summary>
		/// <param name="view"></param>
		private void SetView( GridView view )
		{
			// The old view is unhooked first so a replaced view no longer drives this field.
			if (_view != null)
				_view.FocusedRowChanged -= new FocusedRowChangedEventHandler( _view_FocusedRowChanged );

			_view = view;
			if (_view != null)
				_view.FocusedRowChanged += new FocusedRowChangedEventHandler( _view_FocusedRowChanged );
		} // SetView

		/// <summary>
		/// _view_FocusedRowChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _view_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			GridColumn sCol = GetSortCol();
			if (sCol == null)
				return;

			if (!_editChange)
			{
				_editKey = false;
				_updating = true;
				_edit.Text = CaseText( GetGridText( sCol ) );
				_updating = false;
			}
		} // _view_FocusedRowChanged

		/// <summary>
		/// FindRow
		/// </summary>
		/// <param name="val"></param>
		private void FindRow(string val)
		{
			GridColumn sCol = GetSortCol();
			if (sCol == null)
				return;

			val = val.ToUpper();

			int count = _view.RowCount;
			for(int i = 0; i < count; i++)
			{
				string gridText = _view.GetRowCellDisplayText(i, sCol);
				// A match is a case-insensitive prefix of the display text in the search column,
				// and the first row in view order wins.
				if (gridText.ToUpper().IndexOf(val) == 0)
				{
					_view.ClearSelection();

					if (_view.FocusedRowHandle != i)
						_view.FocusedRowHandle = i;
					else
						_view_FocusedRowChanged( _view, new FocusedRowChangedEventArgs(i,i) );

					_view.SelectRow(i);
					_view.TopRowIndex = i;
					return;
				}
			}
		} // FindRow

		/// <summary>
		/// TextMatches
		/// </summary>
		/// <param name="val"></param>
		/// <param name="gridText"></param>
		/// <returns></returns>
		private bool TextMatches(string val, out string gridText)
		{
			gridText = "";
			GridColumn sCol = GetSortCol();
			// An empty view, an empty entry or no usable column never counts as a match.
			if (sCol == null || _view.RowCount == 0 || val.Length == 0)
				return false;

			gridText = _view.GetRowCellDisplayText(_view.FocusedRowHandle, sCol);
			return gridText.ToUpper().IndexOf(val.ToUpper()) == 0;
		} // TextMatches
                          
		/// <summary>
		/// GetGridText
		/// </summary>
		/// <param name="sCol"></param>
		/// <returns></returns>
		private string GetGridText(GridColumn sCol)
		{
			if (sCol == null || _view.RowCount == 0)
				return "";
			return _view.GetRowCellDisplayText(_view.FocusedRowHandle, sCol).ToUpper();
		} // GetGridText

		/// <summary>
		/// GetSortCol
		/// </summary>
		/// <returns></returns>
		private GridColumn GetSortCol()
		{
			if (_view == null || _view.Columns == null || _view.Columns.Count <= 0 || _view.VisibleColumnCount <= 0)
				return null;

			// The fallback column is used when no visible column qualifies below, even if it is
			// itself hidden.
			GridColumn sCol = _view.Columns[0]; // settle for first column

			// locate prime sort column
			if (_view.SortedColumnCount > 0)
			{
				foreach (GridColumn col in _view.Columns)
				{
					// The primary sort column is the one with SortIndex 0. If it is hidden, the
					// first column is used instead of another visible one.
					if (col.VisibleIndex >= 0 && col.SortIndex == 0)
					{
						sCol = col;
						break;
					}
				}
			}
			else // no sort, use first column
			{
				foreach (GridColumn col in _view.Columns)
				{
					if (col.VisibleIndex >= 0)
					{
						sCol = col;
						break;
					}
				}
			}
			return sCol;
		} // GetSortCol

		private string CaseText(string text)
		{
			switch (CharacterCasing)
			{
				case CharacterCasing.Upper: return text.ToUpper();
				case CharacterCasing.Lower: return text.ToLower();
				default: return text;
			}
		}

		/// <summary>
		/// _edit_ValueChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _edit_ValueChanged(object sender, EventArgs e)
		{
			// Text set by code selects everything, so the next keystroke replaces it and does not
			// append to it.
			if (_updating)
			{
				_edit.SelectAll();
				return;
			}

			// After Backspace, Delete or Ctrl+X the edit is not treated as a search, so deleting
			// characters does not re-complete the text straight away.
			if (!_editKey)
				_edited = true;
		} // _edit_ValueChanged

		/// <summary>
		/// _edit_KeyDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _edit_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || (e.KeyCode == Keys.X && e.Control))
			{
				_editKey = true;
				return;
			}

			_editKey = false;

			if (e.KeyCode == Keys.Down
				|| e.KeyCode == Keys.Up
				|| e.KeyCode == Keys.Next
				|| e.KeyCode == Keys.Prior
				|| e.KeyCode == Keys.Return
				|| e.KeyCode == Keys.F2)
			{
				// Navigation keys are passed to the grid so the user can move rows while focus
				// stays in the search box.
				_view.GridControl.ReceiveKey(e); // this is a trick that allows movement in grid without clicking
				e.Handled = true;
			}
		} // _edit_KeyDown

		/// <summary>
		/// _edit_ButtonClick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _edit_ButtonClick(object sender, ButtonClickEventArgs e)
		{
			// clear text when clicked
			if (e.Button == 0)
			{
				_edit.Text = "";
			}
		} // _edit_ButtonClick
	} // GridSearchField
}
