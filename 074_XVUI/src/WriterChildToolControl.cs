using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Core.UI;

namespace XV.UI
{
	/// <summary>
	/// Tool strip for writer child screens. Only the Parameters button takes part in checked-item
	/// tracking; Print, Modify ACV and Change Status just raise their events.
	/// </summary>
	public class WriterChildToolControl : UserControl
	{
		#region Class events

		public event EventHandler Print_Click;
		public event EventHandler Parameters_Click;
		public event EventHandler Modify_ACV_Click;
		public event EventHandler Change_Status_Click;

		#endregion Class events

		#region Construction / Destruction

		public WriterChildToolControl()
		{
            InitializeComponent();
            ToolStripTextBoxDisposeHelper.CreateToolStripDisposeHelpers( _toolStrip );
            LanguageReplacer.Replace( this );
		}

        #endregion Construction / Destruction

		#region Public methods

		public void Initialize( bool displayParams )
		{
			DisplayParams	= displayParams;
		}

		public bool CheckParametersItem()
		{
			return CheckItem( _paramButton );
		}

        /// <summary>
        ///    This function takes care of checking the specified item in the tool
        ///    strip control.  If the item is already the current item, the function exits
        ///    and returns false so that the same page is not shown repeatedly.  Otherwise the
        ///    current item (or, for a sub menu item, the last sub item) is set back to plain text,
        ///    the last selected item is updated, the current item is set to the passed in item
        ///    unless it is a sub menu item, and the passed in item is checked with a bold font.
        /// </summary>
        /// <param name="item">The menu item we wish to check</param>
        /// <returns>False if the item was already the current item, otherwise true</returns>
        public bool CheckItem( ToolStripItem item )
        {
            // if we have a last selected tool
            if( _currentItem != null )
            {
                // if we are checking the currently selected item, exit the function and return false
                if( _currentItem == item)
                {
                    return false;
                }

                // if the current item is a button
                if( _currentItem is ToolStripButton )
                {
                    // if the list of sub menu items does not contain the item.
                    if( !_subMenuItems.Contains( item.Text ) )
                    {
                        SetCurrentItemFontToUnchecked();
                    }
                    else
                    {
                        if( _lastSubItem != null )
                        {
                            // Only one sub item is shown bold at a time; the previous one is
                            // cleared before the new one is remembered.
                            SetItemFontToUnchecked( _lastSubItem );
                        }

                        _lastSubItem        = item;
                    }
                }
            }
            // If the current item is not null set the last selected item to the current item
            if( _currentItem != null )
            {
                _lastSelectedItem         = _currentItem;
            }
            else
            {
                _lastSelectedItem         = item;
            }

            // If the menu item is not a sub menu item, then set the current Item to the passed item
            if( !_subMenuItems.Contains( item.Text ) )
            {
                _currentItem              = item;
            }

            // Take the item and check the item and set its font to the checked font
            if( item != null && item is ToolStripButton )
            {
                ( (ToolStripButton)item ).Checked = true;
                if( item.Font != _toolStrip.Font )
                {
                    ( (ToolStripButton)item ).Font.Dispose();
                }
                ( (ToolStripButton)item ).Font = new Font( "Arial", 9, FontStyle.Bold );
            }

            return true;
        }

		/// <summary>
		/// Only a ToolStripButton current item is cleared; any other item type stays current. This
		/// method always returns true.
		/// </summary>
		public bool UncheckCurrentItem()
		{
			//uncheck the current checked item
			if( _currentItem != null )
			{
				if( _currentItem is ToolStripButton )
				{
					SetCurrentItemFontToUnchecked();
					_currentItem	= null;
				}
			}
			return true;
		}

		/// <summary>
		/// This procedure takes care of adding submenu menu items to the list of submenu items.
		/// </summary>
		/// <param name="subItemName">The name of the submenu item to be added to the list</param>
		public void AddSubMenuItems( string subItemName )
		{
			// Make sure the item does not exist in the current list.
			if( !_subMenuItems.Contains( subItemName ) )
			{
				_subMenuItems.Add( subItemName );
			}
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Assumes the item is a ToolStripButton; any other item type throws InvalidCastException.
		/// </summary>
		private void SetItemFontToUnchecked( ToolStripItem item )
		{
			// Take the item and uncheck the item and set its font to the unchecked font
			( (ToolStripButton)item ).Checked = false;
			( (ToolStripButton)item ).Font.Dispose();
			( (ToolStripButton)item ).Font = new Font( "Arial", 9, FontStyle.Regular );
		}

		private void SetCurrentItemFontToUnchecked()
		{
			SetItemFontToUnchecked( _currentItem );
		}

		#endregion Private methods

		#region Event handler methods

		private void _paramButton_Click( object sender, EventArgs e )
		{
			// A false result means the Parameters page is already showing, so the event is not
			// raised again.
			if( CheckItem( (ToolStripItem)sender ) == true )
			{
				if( Parameters_Click != null )
				{
					Parameters_Click( (ToolStripItem)sender, e );
				}
			}
		}

		private void _printButton_Click( object sender, EventArgs e )
		{
			if( Print_Click != null )
			{
				Print_Click( (ToolStripItem)sender, e );
			}
		}

		private void _modifyACVButton_Click( object sender, EventArgs e )
		{
			if( Modify_ACV_Click != null )
			{
				Modify_ACV_Click( (ToolStripItem)sender, e );
			}
		}

		private void _changeStatusButton_Click( object sender, EventArgs e )
		{
			if( Change_Status_Click != null )
			{
				Change_Status_Click( (ToolStripItem)sender, e );
			}
		}

		/// <summary>
		/// Modify the background of the tool strip to use a gradient
		/// </summary>
		private void _toolStrip_Paint( object sender, PaintEventArgs e )
		{
			//Get the light and dark related colors and setup the gradient
			LinearGradientBrush gradientBrush = new LinearGradientBrush( _toolStrip.DisplayRectangle, Color.FromKnownColor( KnownColor.ButtonHighlight ), Color.FromKnownColor( KnownColor.MenuBar ), LinearGradientMode.Vertical );

			//draw the gradient on the panel
			Graphics graphics = e.Graphics;
			// The fill covers this control's display rectangle, while the gradient is sized from
			// the tool strip's rectangle, which is the same because the strip is docked to fill
			// the control.
			graphics.FillRectangle( gradientBrush, this.DisplayRectangle );

			gradientBrush.Dispose();
		}

		#endregion Event handler methods

		#region Public members

		public ToolStrip _toolStrip;

		public ToolStripItem CurrentItem
		{
			get { return _currentItem; }
		}

		public ToolStripItem LastSelectedItem
		{
			get { return _lastSelectedItem; }
		}

		public bool DisplayParams
		{
			// Available, unlike Visible, also takes the button out of the strip's layout and
			// overflow, so the remaining buttons close up the gap.
			set { _paramButton.Available = value; }
		}

		public bool DisplayPrint
		{
			set { _printButton.Available		= value; }
		}

		public bool DisplayModifyACV
		{
			set
			{
				_modifyACVButton.Available		= value;
				// Each separator is shown and hidden together with its button so that a lone
				// separator is never left on the strip.
				_modifyACVSeparator.Available	= value;
			}
		}

		public bool DisplayChangeStatus
		{
			set
			{
				_changeStatusButton.Available		= value;
				_changeStatusSeparator.Available	= value;
			}
		}

		#endregion Public members

		#region Private members

		private System.ComponentModel.IContainer components;
		private ToolStripItem _currentItem;
		private ToolStripItem _lastSubItem;
		private ToolStripItem _lastSelectedItem;
		private ToolStripButton _paramButton;
		private ToolStripButton _printButton;
		private ToolStripButton _modifyACVButton;
		private ToolStripSeparator _modifyACVSeparator;
		private ToolStripButton _changeStatusButton;
		private ToolStripSeparator _changeStatusSeparator;
		private List<string> _subMenuItems	= new List<string>(0);

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) ) components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this._toolStrip = new System.Windows.Forms.ToolStrip();
			this._paramButton = new System.Windows.Forms.ToolStripButton();
			this._changeStatusButton = new System.Windows.Forms.ToolStripButton();
			this._changeStatusSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._modifyACVButton = new System.Windows.Forms.ToolStripButton();
			this._modifyACVSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._printButton = new System.Windows.Forms.ToolStripButton();
			this._toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _toolStrip
			// 
			this._toolStrip.BackColor = System.Drawing.SystemColors.Control;
			this._toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this._toolStrip.Font = new System.Drawing.Font("Arial", 9F);
			this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._paramButton,
            this._changeStatusButton,
            this._changeStatusSeparator,
            this._modifyACVButton,
            this._modifyACVSeparator,
            this._printButton});
			this._toolStrip.Location = new System.Drawing.Point(0, 0);
			this._toolStrip.Name = "_toolStrip";
			this._toolStrip.Size = new System.Drawing.Size(522, 28);
			this._toolStrip.TabIndex = 0;
			this._toolStrip.TabStop = true;
			this._toolStrip.Paint += new System.Windows.Forms.PaintEventHandler(this._toolStrip_Paint);
			// 
			// _paramButton
			// 
			this._paramButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._paramButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._paramButton.Name = "_paramButton";
			this._paramButton.Size = new System.Drawing.Size(76, 25);
			this._paramButton.Text = "Parameters";
			this._paramButton.Click += new System.EventHandler(this._paramButton_Click);
			// 
			// _changeStatusButton
			// 
			this._changeStatusButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._changeStatusButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._changeStatusButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._changeStatusButton.Name = "_changeStatusButton";
			this._changeStatusButton.Size = new System.Drawing.Size(93, 25);
			this._changeStatusButton.Text = "Change Status";
			this._changeStatusButton.Visible = false;
			this._changeStatusButton.Click += new System.EventHandler(this._changeStatusButton_Click);
			// 
			// _changeStatusSeparator
			// 
			this._changeStatusSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._changeStatusSeparator.Name = "_changeStatusSeparator";
			this._changeStatusSeparator.Size = new System.Drawing.Size(6, 28);
			this._changeStatusSeparator.Visible = false;
			// 
			// _modifyACVButton
			// 
			this._modifyACVButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._modifyACVButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._modifyACVButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._modifyACVButton.Name = "_modifyACVButton";
			this._modifyACVButton.Size = new System.Drawing.Size(71, 25);
			this._modifyACVButton.Text = "Modify ACV";
			this._modifyACVButton.Visible = false;
			this._modifyACVButton.Click += new System.EventHandler(this._modifyACVButton_Click);
			// 
			// _modifyACVSeparator
			// 
			this._modifyACVSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._modifyACVSeparator.Name = "_modifyACVSeparator";
			this._modifyACVSeparator.Size = new System.Drawing.Size(6, 28);
			this._modifyACVSeparator.Visible = false;
			// 
			// _printButton
			// 
			this._printButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._printButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._printButton.Name = "_printButton";
			this._printButton.Size = new System.Drawing.Size(36, 25);
			this._printButton.Text = "Print";
			this._printButton.Visible = false;
			this._printButton.Click += new System.EventHandler(this._printButton_Click);
			// 
			// WriterChildToolControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._toolStrip);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "WriterChildToolControl";
			this.Size = new System.Drawing.Size(522, 28);
			this._toolStrip.ResumeLayout(false);
			this._toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Component Designer generated code

		#endregion Private members
	}
}
