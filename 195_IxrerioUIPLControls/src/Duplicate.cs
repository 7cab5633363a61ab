/*
 * A modal dialog that asks how to resolve a paste whose code already exists: clone it under
 * another code, replace the existing record, or skip it. Init turns a DuplicateException into a
 * display type name and display codes, then fills the title, explanation and radio button
 * captions. Call Init before showing the form, because it resets the per-use state and stores the
 * delegates used when a button is clicked. OK or OK to All maps the checked radio button to a
 * DialogResult and, if the "always" box is checked, passes the chosen action to the delegates.
 * RememberChoice, PasteDuplicate and All let the caller read the outcome afterwards.
 */
namespace Ixrerio.UI.PLControls {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Core.UI;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.Res;
	using Ixrerio.Interface.ITables;

	public class Duplicate : FormBase {
		private System.Windows.Forms.Label _explanation;
		private System.Windows.Forms.Button _abort;
		private System.Windows.Forms.CheckBox _always;
		private Core.UI.NoFlickerGroupBox _resolutionGrp;
		private System.Windows.Forms.RadioButton _clone;
		private System.Windows.Forms.RadioButton _replace;
		private System.Windows.Forms.RadioButton _skip;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.Button _okAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public Duplicate() {
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.ReplaceLanguage();

			this.components = null;
			this._clone.Tag = PasteDuplicates.Clone;
			this._replace.Tag = PasteDuplicates.Replace;
			this._skip.Tag = PasteDuplicates.Skip;
		}
		public void Init (
			PLDelegates			plDelegates,
			DuplicateException	de,
			IXm8State			xm8State,
			bool				pasteOnlyOne	)
		{
			string	type;
			string	code, alt;

			// The enum name is only a fallback caption: every named case replaces it with a
			// resource string, so only the default branch shows the raw enum name.
			type = de.Type.ToString();
			switch (de.Type) {
			case DuplicateException.DuplicateType.Header:
				type = RS.PL_CONTROLS_ITEM_HEADING;
				code = xm8State.Translator.CatCodeToDisplay( de.NewCode );
				alt  = xm8State.Translator.CatCodeToDisplay( de.AlternativeCode );
				break;
			case DuplicateException.DuplicateType.Item:
				type = RS.PL_CONTROLS_ITEM;
				code = xm8State.Translator.ItemCodeToDisplay( de.NewCode );
				alt  = xm8State.Translator.ItemCodeToDisplay( de.AlternativeCode );
				break;
			case DuplicateException.DuplicateType.Category:
				type = RS.PL_CONTROLS_CATEGORY;
				code = xm8State.Translator.CatCodeToDisplay( de.NewCode );
				alt  = xm8State.Translator.CatCodeToDisplay( de.AlternativeCode );
				break;
			case DuplicateException.DuplicateType.Component:
				// Div picks the caption: "M" gives the material text, "L" the labor text, and any
				// other value, null included, falls to the equipment text. Div is also passed on
				// to the code translator.
				if ( de.Div == "M" ) {
					type = RS.PL_CONTROLS_MAT_COMP;
				}
				else if ( de.Div == "L" ) {
					type = RS.PL_CONTROLS_LABOR_COMP;
				}
				else {
					type = RS.PL_CONTROLS_EQUIP_COMP;
				}

				code = xm8State.Translator.CmpCodeToDisplay( de.Div, de.NewCode );
				alt  = xm8State.Translator.CmpCodeToDisplay( de.Div, de.AlternativeCode );
				break;
			case DuplicateException.DuplicateType.SupportingEvent:
				if ( de.Div == "M" ) {
					type = RS.PL_CONTROLS_MAT_SUP_EVENT;
				}
				else if ( de.Div == "L" ) {
					type = RS.PL_CONTROLS_LABOR_SUP_EVENT;
				}
				else {
					type = RS.PL_CONTROLS_EQUP_SUP_EVENT;
				}

				code = xm8State.Translator.SptCodeToDisplay( de.Div, de.NewCode );
				alt  = xm8State.Translator.SptCodeToDisplay( de.Div, de.AlternativeCode );
				break;

			case DuplicateException.DuplicateType.BurdenTax:
				type = RS.PL_CONTROLS_GLOBAL_BURDEN;
				code = xm8State.Translator.BurdenTaxDescToDisplay( de.NewCode );
				alt  = xm8State.Translator.BurdenTaxDescToDisplay( de.AlternativeCode );
				break;

			case DuplicateException.DuplicateType.SalesTax:
				type = RS.PL_CONTROLS_SALES_TAX;
				code = xm8State.Translator.SalesTaxDescToDisplay( de.NewCode );
				alt  = xm8State.Translator.SalesTaxDescToDisplay( de.AlternativeCode );
				break;

			// Jurisdiction, sales tax list and labor minimum group codes are shown exactly as
			// stored, without going through the translator.
			case DuplicateException.DuplicateType.Jurisdiction:
				type = RS.PL_CONTROLS_JURISDICTION;
				code = de.NewCode;
				alt  = de.AlternativeCode;
				break;

			case DuplicateException.DuplicateType.SalesTaxItemList:
				type = RS.PL_CONTROLS_SALES_TAX_LIST;
				code = de.NewCode;
				alt  = de.AlternativeCode;
				break;

			case DuplicateException.DuplicateType.LaborMinGroup:
				type = RS.PL_CONTROLS_LABOR_MIN_GROUP;
				code = de.NewCode;
				alt  = de.AlternativeCode;
				break;

			default:
				code = de.NewCode;
				alt  = de.AlternativeCode;
				break;
			}

			this.Init( plDelegates, type, code, alt, pasteOnlyOne );
		}

		public void Init (
			PLDelegates	plDelegates,
			string	type,
			string	code,
			string	altCode,
			bool	pasteOnlyOne	)
		{
			// Reset so a reused dialog starts with OK to All unset and with Prompt, meaning no
			// remembered action.
			this._all = false;
			this._pasteDuplicates = PasteDuplicates.Prompt;
			_plDelegates = plDelegates;

			// Set title to repeat type and code for future reference.
			this.Text = RS.PL_CONTROLS_DUP_TITLE( type, code );
			// The title should act as the second visual cue (in addition to the icon)
			// that data of some type is involved. It typically coincides with the database
			// table name.
			_explanation.Text = RS.PL_CONTROLS_TYPE_CODE_EXISTS( type, code );
			// A null or empty alternative code switches the clone caption to one that names no
			// code; otherwise the new code is shown in the caption.
			if ( altCode == null || altCode.Length == 0 ) {
				_clone.Text = RS.PL_CONTROLS_CREATE_NEW_ALT_NAME( type );
			}
			else {
				_clone.Text = RS.PL_CONTROLS_CREATE_NEW_NAMED( type, altCode );
			}

			_replace.Text = RS.PL_CONTROLS_REPLACE_EXISTING( type );
			_skip.Text = RS.PL_CONTROLS_LEAVE_DONT_COPY(type);

			// These buttons are only shown when pasting multiple Records/Categories:
			_okAll.Visible = !pasteOnlyOne;
			_abort.Visible = !pasteOnlyOne;
		}
		/// <summary>
		/// Shorthand for a single paste with no alternative code, so OK to All and Abort stay
		/// hidden.
		/// </summary>
		public void Init( PLDelegates plDelegates, string type, string code ) {
			this.Init( plDelegates, type, code, null, false );
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing )	{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Duplicate));
			this._explanation = new System.Windows.Forms.Label();
			this._abort = new System.Windows.Forms.Button();
			this._always = new System.Windows.Forms.CheckBox();
			this._resolutionGrp = new Core.UI.NoFlickerGroupBox();
			this._skip = new System.Windows.Forms.RadioButton();
			this._replace = new System.Windows.Forms.RadioButton();
			this._clone = new System.Windows.Forms.RadioButton();
			this._ok = new System.Windows.Forms.Button();
			this._okAll = new System.Windows.Forms.Button();
			this._resolutionGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _explanation
			// 
			this._explanation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._explanation.Location = new System.Drawing.Point(8, 8);
			this._explanation.Name = "_explanation";
			this._explanation.Size = new System.Drawing.Size(330, 40);
			this._explanation.TabIndex = 0;
			// 
			// _abort
			// 
			this._abort.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this._abort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._abort.Location = new System.Drawing.Point(272, 256);
			this._abort.Name = "_abort";
			this._abort.Size = new System.Drawing.Size(75, 23);
			this._abort.TabIndex = 4;
			this._abort.Text = "A&bort";
			// 
			// _always
			// 
			this._always.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._always.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._always.Location = new System.Drawing.Point(32, 160);
			this._always.Name = "_always";
			this._always.Size = new System.Drawing.Size(306, 24);
			this._always.TabIndex = 3;
			this._always.Text = "Always perform the above action when pasting duplicates";
			this._always.CheckedChanged += new System.EventHandler(this._always_CheckedChanged);
			// 
			// _resolutionGrp
			// 
			this._resolutionGrp.Controls.Add(this._skip);
			this._resolutionGrp.Controls.Add(this._replace);
			this._resolutionGrp.Controls.Add(this._clone);
			this._resolutionGrp.Controls.Add(this._always);
			this._resolutionGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._resolutionGrp.Location = new System.Drawing.Point(8, 56);
			this._resolutionGrp.Name = "_resolutionGrp";
			this._resolutionGrp.Size = new System.Drawing.Size(346, 188);
			this._resolutionGrp.TabIndex = 1;
			this._resolutionGrp.TabStop = false;
			this._resolutionGrp.Text = "Paste Action";
			// 
			// _skip
			// 
			this._skip.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._skip.Location = new System.Drawing.Point(16, 114);
			this._skip.Name = "_skip";
			this._skip.Size = new System.Drawing.Size(320, 40);
			this._skip.TabIndex = 2;
			this._skip.Text = "Skip";
			this._skip.CheckedChanged += new System.EventHandler(this.Action_Changed);
			// 
			// _replace
			// 
			this._replace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._replace.Location = new System.Drawing.Point(16, 68);
			this._replace.Name = "_replace";
			this._replace.Size = new System.Drawing.Size(320, 40);
			this._replace.TabIndex = 1;
			this._replace.Text = "Replace";
			this._replace.CheckedChanged += new System.EventHandler(this.Action_Changed);
			// 
			// _clone
			// 
			this._clone.Checked = true;
			this._clone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._clone.Location = new System.Drawing.Point(16, 22);
			this._clone.Name = "_clone";
			this._clone.Size = new System.Drawing.Size(320, 40);
			this._clone.TabIndex = 0;
			this._clone.TabStop = true;
			this._clone.Text = "Clone";
			this._clone.CheckedChanged += new System.EventHandler(this.Action_Changed);
			// 
			// _ok
			// 
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point(16, 256);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(75, 23);
			this._ok.TabIndex = 2;
			this._ok.Text = "&OK";
			this._ok.Click += new System.EventHandler(this.Button_Click);
			// 
			// _okAll
			// 
			this._okAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okAll.Location = new System.Drawing.Point(112, 256);
			this._okAll.Name = "_okAll";
			this._okAll.Size = new System.Drawing.Size(75, 23);
			this._okAll.TabIndex = 3;
			this._okAll.Text = "OK to &All";
			this._okAll.Click += new System.EventHandler(this.Button_Click);
			// 
			// Duplicate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(362, 288);
			this.Controls.Add(this._okAll);
			this.Controls.Add(this._ok);
			this.Controls.Add(this._resolutionGrp);
			this.Controls.Add(this._abort);
			this.Controls.Add(this._explanation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Duplicate";
			this._resolutionGrp.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// Allow callers to distinguish clicks of OK or OK To All.
		public bool All	{
			get {
				return this._all;
			}
		}
		/// <summary>
		/// Callers read the choice from DialogResult: clone gives No, replace gives Yes, and skip
		/// gives Cancel. Abort has its own DialogResult from the designer and is not wired to this
		/// handler, so clicking it leaves All false and reports nothing to the delegates.
		/// </summary>
		private void Button_Click (object sender, System.EventArgs e) {
			PasteDuplicates	pasteDuplicate = PasteDuplicates.Prompt;
			if ( sender == this._okAll ) {
				_all = true;
			}
			if ( this._clone.Checked ) {
				this.DialogResult = DialogResult.No;
				pasteDuplicate = PasteDuplicates.Clone;
			}
			else if ( this._replace.Checked ) {
				this.DialogResult = DialogResult.Yes;
				pasteDuplicate = PasteDuplicates.Replace;
			}
			else {
				this.DialogResult = DialogResult.Cancel;
				pasteDuplicate = PasteDuplicates.Skip;
			}

			// The delegates learn of the choice only if the box is still checked at click time;
			// otherwise the next duplicate prompts again.
			if ( this._always.Checked ) {
				_plDelegates.SetPasteDuplicates( pasteDuplicate );
			}
			this.Close();
		}

		/// <summary>
		/// Re-derives the remembered action whenever the box is toggled. For example, checking it
		/// while Replace is selected gives Replace, and unchecking it gives Prompt again.
		/// </summary>
		private void _always_CheckedChanged (object sender, System.EventArgs e) {
			SetPasteDuplicates();
		}

#region Delegated Service(s)
		PLDelegates	_plDelegates;

		// CarryOver for the AppState PLControlState
		bool				_all;
		/// <summary>
		/// Holds Prompt while the "always" box is unchecked. While it is checked, it mirrors the
		/// selected radio button.
		/// </summary>
		PasteDuplicates		_pasteDuplicates;

#endregion

#region Properties
		/// <summary>
		/// True only while the "always" box was checked at the last box or radio change.
		/// </summary>
		public bool RememberChoice {
			get {
				return this._pasteDuplicates != PasteDuplicates.Prompt;
			}
		}
		public PasteDuplicates PasteDuplicate {
			get { return _pasteDuplicates; }
		}
#endregion

		/// <summary>
		/// If no radio button is checked, the earlier value is kept. This state cannot persist
		/// here, because _clone starts checked and the buttons share one group.
		/// </summary>
		private void SetPasteDuplicates() {
			if ( this._always.Checked ) {
				if ( this._clone.Checked ) {
					this._pasteDuplicates = PasteDuplicates.Clone;
				}
				else if ( this._replace.Checked ) {
					this._pasteDuplicates = PasteDuplicates.Replace;
				}
				else if ( this._skip.Checked ) {
					this._pasteDuplicates = PasteDuplicates.Skip;
				}
			}
			else {
				this._pasteDuplicates = PasteDuplicates.Prompt;
			}
		}
		/// <summary>
		/// A single radio click raises CheckedChanged on both the button being cleared and the one
		/// being set. The last event sees the final selection, so the stored action ends up
		/// matching it.
		/// </summary>
		private void Action_Changed (object sender, System.EventArgs e) {
			SetPasteDuplicates();
		}
	}
}
