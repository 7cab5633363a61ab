// Written for the build from its caller (FrmPreview.GoTo: the preview's go-to-page dialog, which presets
// the page range and the current page and reads the chosen page back on OK), in the style of FrmSearch.
using System;
using System.Windows.Forms;

namespace Core.UI.Reporting
{
	/// <summary>
	/// Modal dialog that asks for a 1-based page number between MinPage and MaxPage.
	/// </summary>
	public class FrmGoTo : FormBase
	{
		private System.Windows.Forms.NumericUpDown _nudPage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _btnGo;
		private int _page = 1;

		public FrmGoTo()
		{
			InitializeComponent();
			base.ReplaceLanguage();

			this.DialogResult = DialogResult.Cancel;
			this.KeyPreview = true;
		}

		private void InitializeComponent()
		{
			this._nudPage = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this._btnGo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this._nudPage.Location = new System.Drawing.Point(85, 20);
			this._nudPage.Name = "_nudPage";
			this._nudPage.Size = new System.Drawing.Size(80, 20);
			this._nudPage.TabIndex = 1;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(25, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Page";
			this._btnGo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnGo.Location = new System.Drawing.Point(180, 19);
			this._btnGo.Name = "_btnGo";
			this._btnGo.Size = new System.Drawing.Size(75, 23);
			this._btnGo.TabIndex = 2;
			this._btnGo.Text = "&Go to";
			this._btnGo.Click += new System.EventHandler(this._btnGo_Click);
			this.AcceptButton = this._btnGo;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 60);
			this.Controls.Add(this._btnGo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._nudPage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmGoTo";
			this.Text = "Go to page";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmGoTo_KeyDown);
			this.ResumeLayout(false);
		}

		public int MinPage { get; set; }

		public int MaxPage { get; set; }

		/// <summary>
		/// The page shown when the dialog opens.
		/// </summary>
		public void SetPage(int page)
		{
			this._page = page;
		}

		/// <summary>
		/// The page chosen, kept within MinPage and MaxPage.
		/// </summary>
		public int SelectedPage
		{
			get{ return this._page; }
		}

		protected override void OnLoad( System.EventArgs e )
		{
			base.OnLoad (e);

			this._nudPage.Minimum = this.MinPage;
			this._nudPage.Maximum = Math.Max(this.MinPage, this.MaxPage);
			this._nudPage.Value = Math.Max(this._nudPage.Minimum, Math.Min(this._nudPage.Maximum, this._page));
		}

		private void _btnGo_Click(object sender, System.EventArgs e)
		{
			this._page = (int)this._nudPage.Value;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void FrmGoTo_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}
	}
}
