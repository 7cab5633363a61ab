/*
 * Shows a caller-supplied AdditionsSection above a strip of bottom buttons and drives its
 * validate, save and discard flow. After construction, Initialize must be called. It docks the
 * section to fill the client area above the buttons, then lays out the buttons. An editable
 * section shows Submit and Cancel at one-third and two-thirds of the form width. A read-only
 * section shows only a centred OK. Submit validates and saves through the section. Closing asks
 * before discarding edited rows unless a submit has just completed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.XVRes; 

namespace XV.UI
{
	public class Additions : FormBase
	{
        private System.Windows.Forms.Button _btnSubmit;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private XV.UI.AdditionsSection _additionsSection;
        /// <summary>
        /// Set only by Submit after validation passes, so the Closing handler lets that close
        /// through without the lose-changes prompt.
        /// </summary>
        private bool _allowCloseNoPrompt = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public Additions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LanguageReplacer.Replace(this); 
		}

        public void Initialize(AdditionsSection additionsSection) 
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);

            // The section must be assigned before RepositionBtns runs, because RepositionBtns
            // reads its IsReadOnly. SizeChanged calls RepositionBtns again on every resize.
            InitAdditionSection(additionsSection);
            RepositionBtns();
        }

        private void InitAdditionSection(AdditionsSection additionsSection) 
        {
            if(additionsSection != null) 
            {
                Controls.Add(additionsSection);
                _additionsSection = additionsSection;
                _additionsSection.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                                            | AnchorStyles.Left | AnchorStyles.Right;
                // With the designer sizes, the client height is 334 and the button strip is 36, so
                // the section gets 298 pixels of height.
                Size sectionSize = new Size(ClientSize.Width, ClientSize.Height - BottomButtonSpaceHeight);
                _additionsSection.Size = sectionSize;
                _additionsSection.TabIndex = 0;
                // The section takes tab index 0, so the designer's button tab order is shifted
                // down by one.
                _btnSubmit.TabIndex = 1;
                _btnCancel.TabIndex = 2;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Additions));
            this._btnSubmit = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnSubmit
            // 
            this._btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSubmit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSubmit.Location = new System.Drawing.Point(140, 304);
            this._btnSubmit.Name = "_btnSubmit";
            this._btnSubmit.Size = new System.Drawing.Size(75, 24);
            this._btnSubmit.TabIndex = 0;
            this._btnSubmit.Text = "Submit";
            this._btnSubmit.Click += new System.EventHandler(this._btnSubmit_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(308, 304);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 24);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(224, 304);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 24);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // Additions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 334);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnSubmit);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(335, 240);
            this.Name = "Additions";
            this.Text = "Additions";
            this.SizeChanged += new System.EventHandler(this.Additions_SizeChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Additions_Closing);
            this.ResumeLayout(false);

        }
		#endregion

        private void Additions_SizeChanged(object sender, EventArgs e)
        {
            RepositionBtns();
        }

        private void RepositionBtns() 
        {
            if(!_additionsSection.IsReadOnly) 
            {
                // Integer math, for example: Width 400 gives a block of 133, so Submit's left is
                // 133-37=96 and Cancel's left is 266-37=229.
                int sectionBlockWidth = Width / 3;
                _btnSubmit.Left = sectionBlockWidth - (_btnSubmit.Width / 2);
                _btnCancel.Left = (2 * sectionBlockWidth) - (_btnCancel.Width / 2);
            } 
            else 
            {
                int sectionBlockWidth = Width / 2;
                _btnOK.Left = sectionBlockWidth -(_btnOK.Width / 2);
            }
            _btnSubmit.Enabled = !_additionsSection.IsReadOnly;
            _btnSubmit.Visible = !_additionsSection.IsReadOnly;
            _btnCancel.Enabled = !_additionsSection.IsReadOnly;
            _btnCancel.Visible = !_additionsSection.IsReadOnly;
            _btnOK.Enabled = _additionsSection.IsReadOnly;
            _btnOK.Visible = _additionsSection.IsReadOnly;
        }

        private void _btnSubmit_Click(object sender, System.EventArgs e) 
        {
            if(!_additionsSection.ValidateAdditions()) 
            {
                // Submit's DialogResult is OK, so resetting it to None keeps the modal form open
                // when validation fails.
                DialogResult = DialogResult.None;
            } 
            else 
            {
                if(!_additionsSection.SaveData()) 
                {
                    // A failed save is only reported. The form still closes below.
                    MessageBoxOld.SeriousError(this, "There was an error saving the additions data.");
                }
                _allowCloseNoPrompt = true;
                Close();
            }
        }

        private void Additions_Closing(object sender, System.ComponentModel.CancelEventArgs e) 
        {
            // Prompts only when the section is editable, no submit has completed, and some row was
            // edited. Answering No cancels any close, including one from Cancel, OK or the window
            // frame.
            if(!_additionsSection.IsReadOnly && !_allowCloseNoPrompt && _additionsSection.ItemsEdited 
               && (MessageBoxOld.YesNoQuestion(this, XVRS.CANCEL_LOSE_CHANGES_PROMPT) == DialogResult.No)) 
            {
                e.Cancel = true;
                return;
            }
        }

        private void _btnCancel_Click(object sender, System.EventArgs e) 
        {
            Close();
        }

        private void _btnOK_Click(object sender, System.EventArgs e) 
        {
            Close();
        }

        public int BottomButtonSpaceHeight
        {
            get {
                // Assumes the gap below Submit is repeated above it. For example, bottom 334 minus
                // 328 is a border of 6, so the strip is 24+12=36.
                int border = ClientRectangle.Bottom - _btnSubmit.Bottom;
                return _btnSubmit.Height + (2 * border);
            }
        }

    }
}
