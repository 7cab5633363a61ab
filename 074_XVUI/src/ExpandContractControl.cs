/*
 * Shows a title row (plus or minus button, section name, description) above a card that hosts one
 * section control, and folds the card away or shows it. Expanding sets this control's height to
 * the card's bottom plus a small margin, and contracting cuts it to the card's top, so only the
 * title row stays visible. The control placed in SectionControl drives the card's height through
 * its Resize event, and the outer height follows only while expanded. A shared _sizing flag is set
 * while any of these resize paths runs, and it makes nested calls from events raised meanwhile do
 * nothing. ReadOnly keeps the hosted control disabled even when expanded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Core.UI;

#region Fendanex

namespace XV.UI
{
	/// <summary>
	/// ExpandContractControl defines a user control that simulates a card with an expand/contract button.
	/// </summary>
	public class ExpandContractControl : UserControl
	{
		/// <summary>
		/// Serves as the card's left offset and as the extra card height over the section control,
		/// e.g. a section 90 high gives a card client height of 118.
		/// </summary>
		private const int CARD_SIZE_MARGIN = 28;
		/// <summary>
		/// Gap kept below the card's bottom edge when expanded.
		/// </summary>
		private const int BOTTOM_MARGIN = 2;

		private Control _sectionControl;
		private bool _expanded;
		/// <summary>
		/// Re-entry guard; while true, Expand, Contract, the card Enter handler and the section
		/// resize handler return without acting.
		/// </summary>
		private bool _sizing;
		private bool _readOnly;
		private Button _buttonPlus;
		private Button _buttonMinus;
		private Label _labelSection;
		private Label _labelSectionDescription;
		private Card _card;

		/// <summary>
		/// Construct an ExpandContractControl.
		/// </summary>
		public ExpandContractControl() 
		{
			// Double buffering with all painting done in WM_PAINT reduces flicker while the height
			// changes.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		#region InitializeComponent and Событие обработчиков
		private void InitializeComponent()
		{
			this._buttonPlus = new System.Windows.Forms.Button();
			this._buttonMinus = new System.Windows.Forms.Button();
			this._labelSectionDescription = new System.Windows.Forms.Label();
			this._labelSection = new System.Windows.Forms.Label();
			this._card = new Core.UI.Card();
			this.SuspendLayout();
			// 
			// _buttonPlus
			// 
			this._buttonPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._buttonPlus.Location = new System.Drawing.Point(4, 4);
			this._buttonPlus.Name = "_buttonPlus";
			this._buttonPlus.Size = new System.Drawing.Size(25, 25);
			this._buttonPlus.TabIndex = 0;
			this._buttonPlus.Text = "+";
			this._buttonPlus.Click += new System.EventHandler(this._buttonPlus_Click);
			// 
			// _buttonMinus
			// 
			this._buttonMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._buttonMinus.Location = new System.Drawing.Point(4, 4);
			this._buttonMinus.Name = "_buttonMinus";
			this._buttonMinus.Size = new System.Drawing.Size(25, 25);
			this._buttonMinus.TabIndex = 1;
			this._buttonMinus.Text = "-";
			this._buttonMinus.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this._buttonMinus.Visible = false;
			this._buttonMinus.Click += new System.EventHandler(this._buttonMinus_Click);
			// 
			// _labelSectionDescription
			// 
			this._labelSectionDescription.Location = new System.Drawing.Point(350, 4);
			this._labelSectionDescription.Name = "_labelSectionDescription";
			this._labelSectionDescription.Size = new System.Drawing.Size(447, 23);
			this._labelSectionDescription.TabIndex = 3;
			this._labelSectionDescription.Text = "Miscellaneous Custom Upgrades you can define";
			this._labelSectionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._labelSectionDescription.UseMnemonic = false;
			// 
			// _labelSection
			// 
			this._labelSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelSection.Location = new System.Drawing.Point(32, 4);
			this._labelSection.Name = "_labelSection";
			this._labelSection.Size = new System.Drawing.Size(312, 23);
			this._labelSection.TabIndex = 2;
			this._labelSection.Text = "User Defined Features";
			this._labelSection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _card
			// 
			this._card.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._card.CardBackColor = System.Drawing.Color.White;
			this._card.CardForeColor = System.Drawing.Color.Empty;
			this._card.Collapsible = false;
			this._card.Location = new System.Drawing.Point(CARD_SIZE_MARGIN, 32);
			this._card.Name = "_card";
			this._card.Size = new System.Drawing.Size(770, 118);
			this._card.TabIndex = 3;
			this._card.TabStop = false;
			this._card.Enter += new System.EventHandler(this._card_Enter);
			// 
			// ExpandContractControl
			// 
			this.Controls.Add(this._card);
			this.Controls.Add(this._buttonPlus);
			this.Controls.Add(this._buttonMinus);
			this.Controls.Add(this._labelSection);
			this.Controls.Add(this._labelSectionDescription);
			this.Name = "ExpandContractControl";
			this.Size = new System.Drawing.Size(800, 150);
			this.ResumeLayout(false);
		}

		private void _buttonPlus_Click(object sender, EventArgs e)
		{
			Expand();
		}

		private void _buttonMinus_Click(object sender, EventArgs e)
		{
			Contract();
		}

		/// <summary>
		/// Hooked to the section control's Resize event; the card always tracks the section height,
		/// but this control grows only when expanded, so a contracted card stays hidden.
		/// </summary>
		private void _sectionControl_SizeChanged(object sender, EventArgs e)
		{
			if (!_sizing) 
			{
				_sizing = true;
				this.SuspendLayout();
				_card.ClientSize = new Size(_card.ClientSize.Width, _sectionControl.Height + CARD_SIZE_MARGIN);
				if (_expanded) 
				{
					this.Height = _card.Bottom + BOTTOM_MARGIN;
				}
				this.ResumeLayout();
				_sizing = false;
			}
		}

		/// <summary>
		/// Moving focus into the card, such as tabbing into the hosted control, opens it
		/// automatically so the focused control is visible.
		/// </summary>
		private void _card_Enter(object sender, EventArgs e)
		{
			if (!_sizing) 
			{
				Expand();
				_buttonMinus.Visible = true;
				_buttonPlus.Visible = false;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Defines the action if the expand button is clicked.
		/// </summary>
		public void Expand() 
		{
			if (!_sizing) 
			{
				_sizing = true;
				// The section is editable only when expanded and not read-only.
				_sectionControl.Enabled = !_readOnly;
				// With the card at top 32 and height 118, its bottom is 150 and this control
				// becomes 152 high.
				this.Height = _card.Bottom + BOTTOM_MARGIN;
				_expanded = true;
				_buttonMinus.Visible = true;
				_buttonPlus.Visible = false;
				_sizing = false;
			}
		}

		/// <summary>
		/// Defines the action if the contract button is clicked.
		/// </summary>
		public void Contract() 
		{
			if (!_sizing) 
			{
				_sizing = true;
				_sectionControl.Enabled = false;
				// Height equal to the card's top clips the card off entirely, leaving only the
				// title row.
				this.Height = _card.Top;
				_expanded = false;
				_buttonPlus.Visible = true;
				// Focus moves to the plus button before the minus button is hidden and the section
				// disabled.
				_buttonPlus.Focus();
				_buttonMinus.Visible = false;
				_sizing = false;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets/Sets the SectionControl.
		/// </summary>
		public Control SectionControl 
		{
			set 
			{
				SuspendLayout();
				if (_sectionControl != null)
				{
					// The old control is detached from the card and its resize handler unhooked,
					// so it no longer drives this control's height.
					_card.Controls.Remove(_sectionControl);
					_sectionControl.Resize -= new EventHandler(_sectionControl_SizeChanged);
				}
				_sectionControl = value;
				if (_sectionControl != null) 
				{
					// The card is sized for the new control before it is placed into the card's
					// display area.
					_card.ClientSize = new Size(_card.ClientSize.Width, _sectionControl.Height + CARD_SIZE_MARGIN);
					_sectionControl.Location = _card.DisplayRectangle.Location;
					_sectionControl.Size = _card.DisplayRectangle.Size;
					_sectionControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					_card.Controls.Add(_sectionControl);
					// The new control's enabled state follows the current expanded and read-only
					// state.
					_sectionControl.Enabled = _expanded && !_readOnly;
					// Hooked only after the size is set above, so the setup's own resize does not
					// run the handler.
					_sectionControl.Resize += new EventHandler(_sectionControl_SizeChanged);
					if (_expanded) 
					{
						Height = _card.Bottom + BOTTOM_MARGIN;
					} 
					else 
					{
						Height = _card.Top;
					}
				}
				ResumeLayout();
			}

			get { return _sectionControl; }
		}

		/// <summary>
		/// Gets/Sets the SectionName.
		/// </summary>
		public string SectionName 
		{
			get { return _labelSection.Text; }
			set { _labelSection.Text = value; }
		}

		/// <summary>
		/// Gets/Sets SectionDescription.
		/// </summary>
		public string SectionDescription 
		{
			get { return _labelSectionDescription.Text; }
			set { _labelSectionDescription.Text = value; }
		}

		/// <summary>
		/// Gets/Sets CardText.
		/// </summary>
		public string CardText 
		{
			get { return _card.Text; }
			set { _card.Text = value; }
		}

		/// <summary>
		/// Gets/Sets the ReadOnly status.
		/// </summary>
		public bool ReadOnly 
		{
			get { return _readOnly; }
			set 
			{
				_readOnly = value;
				// Setting read-only disables the section at once; clearing it re-enables nothing
				// until the next Expand or SectionControl assignment.
				if (_readOnly && _sectionControl != null) 
				{
					_sectionControl.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the section name width when the description size needs to change.
		/// </summary>
		public int SectionNameWidth 
		{
			get { return _labelSection.Width; }
			set 
			{
				// The description label starts at the name label's right edge and fills the rest;
				// a name label at x 32 and width 200 gives a description at 232, 568 wide in an
				// 800-wide control.
				_labelSection.Width = value;
				_labelSectionDescription.Left = _labelSection.Right;
				_labelSectionDescription.Width = this.Width - _labelSectionDescription.Left;
			}
		}
		#endregion
	}
}
#endregion
