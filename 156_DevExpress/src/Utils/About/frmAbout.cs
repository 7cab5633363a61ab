using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace DevExpress.Utils.About{
	public class frmAbout : System.Windows.Forms.Form{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.PictureBox linkPicture;
		private string text;
		private string copyright1;
		private string copyright2 = "ALL RIGHTS RESERVED";
		private string demo = "(Demo version for evaluation purposes only)";
		private System.Windows.Forms.Timer timer1;
		private System.Drawing.Font font1;
		private System.Drawing.Font font2;
		private System.Drawing.Font font3;
		private System.Drawing.Font font4;
		private System.Windows.Forms.LinkLabel llbDevExpress;
		private bool IsDemo = false;
		private double dOpacity;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Opens the dialog with ShowDialog, so the call blocks until the user closes it.
		/// </summary>
		public static void Show(string title, Type t, bool isDemo){
			frmAbout frmAbout =new frmAbout(title+" "+GetVersion(t),isDemo);
			frmAbout.ShowDialog();
		}
		public static void Show(string title, Type t){
			Show(title,t,false);
		}
		private static string GetVersion(Type t){
			string version="";
			string ss=t.Assembly.ToString();
			if(ss.IndexOf("Version=")!=-1){
				// The 8 skips the text "Version=" itself.
				ss=ss.Substring(ss.IndexOf("Version=")+8);
				if (ss.IndexOf(", ")!=-1)
					ss=ss.Substring(0,ss.IndexOf(", "));
				version=ss;
			}
			return version;
		}
		/// <summary>
		/// The shorter constructors fill in defaults: the current year, font size 14 and an opacity
		/// step of 0.1.
		/// </summary>
		public frmAbout(string s, double dOpacity) : this (s, false, dOpacity) { }
		public frmAbout(string s) : this (s, false) { }
		public frmAbout(string s, int fontSize, double dOpacity) : this(s, false, DateTime.Now.Year, fontSize, dOpacity, null) { }
		public frmAbout(string s, int fontSize) : this(s, false, DateTime.Now.Year, fontSize, 0.1, null) { }

		public frmAbout(string s, bool isDemo, double dOpacity)
			: this(s, isDemo, DateTime.Now.Year, 14, dOpacity, null) {
		}

		public frmAbout(string s, bool isDemo)
			: this(s, isDemo, DateTime.Now.Year, 14, 0.1, null) {
		}
		public frmAbout(string s, bool isDemo, int year, int fontSize, double dOpacity, Image img)
			: base() {
			InitializeComponent();
			Icon=null;
			text=s;
			IsDemo=isDemo;
			this.dOpacity=dOpacity;
			if (year<2001) year=2001;
			copyright1="Copyright c 1999-"+year.ToString()+" Example Software Inc.";
			Image image;
			if (img==null){
				image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.Utils.about.jpg"));
			}else 
				image=img;
			// The client area takes the image's size, and the fixed control positions below assume
			// that layout.
			ClientSize = image.Size;
			BackgroundImage = image;
			llbDevExpress.Text="www.devexpress.com";
			llbDevExpress.Width= this.Width;
			llbDevExpress.Location=new Point(0,55);
			linkPicture.Location=new Point(50,50);
			// Because the OK button is both the accept and the cancel button, Enter and Esc both
			// close the dialog with DialogResult.OK.
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnOk;
			this.btnOk.Location=new Point(110,129);
			this.btnOk.Size=new Size(84,25);
			btnOk.ForeColor=Color.FromArgb(26,39,99);
			// Any font-creation failure is swallowed. If font1 stays null, Paint draws nothing.
			try {
				llbDevExpress.Font = new Font("Microsoft Sans Serif", 10);
				btnOk.Font=new Font("Arial", 9, FontStyle.Bold);
				// Sizes below 14 use regular weight, and Paint then skips the grey shadow layer.
				font1 = new Font("Arial", fontSize, fontSize<14 ? FontStyle.Regular : FontStyle.Bold);
				font2 = new Font("Arial", 9);
				font3 = new Font("Arial", 7, FontStyle.Bold);
				// The large background title is only created for size 14 or more on non-demo
				// dialogs. For example, size 14 gives 28 point.
				if (fontSize>=14 && !IsDemo) font4 = new Font("Arial Black", fontSize*2, FontStyle.Bold);
			} catch{}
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.llbDevExpress = new System.Windows.Forms.LinkLabel();
			this.btnOk = new System.Windows.Forms.Button();
			this.linkPicture = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// llbDevExpress
			// 
			this.llbDevExpress.BackColor = System.Drawing.Color.Transparent;
			this.llbDevExpress.Name = "llbDevExpress";
			this.llbDevExpress.Size = new System.Drawing.Size(342, 20);
			this.llbDevExpress.TabIndex = 1;
			this.llbDevExpress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.llbDevExpress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDevExpress_LinkClicked);
			this.llbDevExpress.MouseEnter += new System.EventHandler(this.llbDevExpress_MouseEnter);
			this.llbDevExpress.MouseLeave += new System.EventHandler(this.llbDevExpress_MouseLeave);
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.Color.Transparent;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(5, 28);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(87, 27);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "&Ok";
			// 
			// linkPicture
			// 
			this.linkPicture.BackColor = System.Drawing.Color.Transparent;
			this.linkPicture.Image = ((System.Drawing.Image)(resources.GetObject("linkPicture.Image")));
			this.linkPicture.Location = new System.Drawing.Point(12, 64);
			this.linkPicture.Name = "linkPicture";
			this.linkPicture.Size = new System.Drawing.Size(27, 27);
			this.linkPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.linkPicture.TabIndex = 2;
			this.linkPicture.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmAbout
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(340, 159);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.linkPicture,
																		  this.btnOk,
																		  this.llbDevExpress});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.Opacity = 0;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.TopMost = true;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAbout_Paint);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Later strings are painted over earlier ones. The title is drawn as the wide pale font4
		/// layer first, then the grey shadow offset to 12,12, then the red text at 10,10.
		/// </summary>
		private void frmAbout_Paint(object sender, System.Windows.Forms.PaintEventArgs e){
			if (font1==null) return;
			StringFormat fmt = new StringFormat();
			fmt.Alignment = StringAlignment.Center;
			Brush copyrightBrush=new SolidBrush(Color.FromArgb(223,234,255));
			Brush redBrush=new SolidBrush(Color.FromArgb(167,19,2));
			Brush BackColor=new SolidBrush(Color.FromArgb(228,239,255));
			e.Graphics.DrawString(copyright1, font3, copyrightBrush, new Rectangle(0, 95, Width, 105), fmt);
			e.Graphics.DrawString(copyright2, font3, copyrightBrush, new Rectangle(0, 105, Width, 115), fmt);
			if (IsDemo) {
				// NoWrap keeps the demo notice on a single line.
				fmt.FormatFlags |= StringFormatFlags.NoWrap;
				e.Graphics.DrawString(demo, font2, redBrush, new Rectangle(0,30,Width,45), fmt);
			}
			if (font4!=null)e.Graphics.DrawString(text, font4, BackColor, new Rectangle(0, 0, Width, 55), fmt);
			if (font1.Size>=14){
				e.Graphics.DrawString(text, font1, new SolidBrush(Color.Gainsboro), new Rectangle(12, 12, Width-18, 45), fmt);
			}
			e.Graphics.DrawString(text, font1, redBrush, new Rectangle(10, 10, Width-20, 45), fmt);
		}		
		#region имплементация ссылок на сайт
		/// <summary>
		/// Marks the link as visited, then starts a process with the site address as its file name
		/// and the "Open" verb.
		/// </summary>
		protected void llbDevExpress_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			llbDevExpress.LinkVisited = true;
			System.Diagnostics.Process proc = new System.Diagnostics.Process();
			proc.StartInfo.FileName="http://www.devexpress.com";
			proc.StartInfo.Verb="Open";
			proc.StartInfo.WindowStyle=System.Diagnostics.ProcessWindowStyle.Normal;
			proc.Start();
		}

		/// <summary>
		/// The mouse-enter and mouse-leave handlers swap the link's colour and bold weight as a
		/// hover effect.
		/// </summary>
		protected void llbDevExpress_MouseLeave(object sender, System.EventArgs e) {
			llbDevExpress.LinkColor =Color.FromArgb(0,0,255);
			try { llbDevExpress.Font = new Font("Microsoft Sans Serif", 10); } catch{}
		}

		protected void llbDevExpress_MouseEnter(object sender, System.EventArgs e) {
			llbDevExpress.LinkColor =Color.FromArgb(100,100,255);
			try { llbDevExpress.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold); } catch{}
		}
		#endregion
		/// <summary>
		/// InitializeComponent starts Opacity at 0. Each tick adds dOpacity, so the default step of
		/// 0.1 takes about ten ticks, and the timer stops once Opacity reaches 1.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e) {
			if (this.Opacity<1) {
				Opacity+=dOpacity;
				return;
			}
			timer1.Enabled=false;
		}
	}
}
