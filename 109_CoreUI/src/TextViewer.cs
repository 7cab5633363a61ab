using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web;
using Core.Sys;
using Core.Data;
using Core.Data.Res;
using System.Text.RegularExpressions;

namespace Core.UI
{
	public class TextViewer : FormBase
	{
		#region Controls

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel _topPanel;
		private System.Windows.Forms.ToolBar _toolBar;
		private System.Windows.Forms.ToolBarButton _btnBack;
		private System.Windows.Forms.ToolBarButton _btnForward;
		private System.Windows.Forms.ToolBarButton _btnPrint;
		private System.Windows.Forms.ImageList _toolBarImages;
		private System.Windows.Forms.LinkLabel _commentLink;
		private System.Windows.Forms.Timer _timer;
		private System.Windows.Forms.TextBox _commentField;
		private System.Windows.Forms.Label _commentLabel;
		private System.Windows.Forms.Button _sendButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Panel _footerPanel;
		private System.Windows.Forms.Panel _centerPanel;
		private System.Windows.Forms.Label _ratingLabel;
		private System.Windows.Forms.ComboBox _ratingCombo;
		private System.Windows.Forms.Label _emailLabel;
		private System.Windows.Forms.TextBox _emailField;
		private System.Windows.Forms.WebBrowser _webBrowser;
		private System.Windows.Forms.Label _rttTitle;
		private System.Windows.Forms.Label _noticeLabel;
		private System.Windows.Forms.LinkLabel _lnk24hrSupport;
		private System.Windows.Forms.LinkLabel _lnkUserGuide;
		private System.Windows.Forms.Label _lblAdobeRequirements;
		private string _currentUrl;

		#endregion
		
		public TextViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		public void Initialize( bool allowFeedback )
		{
			_webBrowser.CanGoBackChanged += _webBrowser_CanGoBackChanged;
			_webBrowser.CanGoForwardChanged += _webBrowser_CanGoForwardChanged;

			// _mode starts as Comment, so this first toggle switches to Read and collapses the
			// footer to the link only.
			ToggleComment();

			new CenterBehaviour( this, _commentLink );
			new CenterBehaviour( this, _lblAdobeRequirements );
			new CenterBehaviour( this, _noticeLabel );
			new CenterBehaviour( this, _sendButton, _cancelButton );

			_sendButton.Enabled = false;
			// Set after ToggleComment, which makes the link visible, so a caller can hide feedback
			// entirely.
			_commentLink.Visible = allowFeedback;
			_rttTitle.ForeColor = Card.GetModifiedGroupBoxTitleColor();

			if (BuildType.Product != BuildProductEnum.Jalterel)
			{
				_lnkUserGuide.Hide();
			}
			else
			{
				_lnkUserGuide.Text = RS.USERS_GUIDE(ApplicationData.GetApplicationForDisplay());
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
				// The browser is disposed explicitly as well as through the control tree.
				_webBrowser.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextViewer));
			this._topPanel = new System.Windows.Forms.Panel();
			this._rttTitle = new System.Windows.Forms.Label();
			this._toolBar = new System.Windows.Forms.ToolBar();
			this._btnBack = new System.Windows.Forms.ToolBarButton();
			this._btnForward = new System.Windows.Forms.ToolBarButton();
			this._btnPrint = new System.Windows.Forms.ToolBarButton();
			this._toolBarImages = new System.Windows.Forms.ImageList(this.components);
			this._timer = new System.Windows.Forms.Timer(this.components);
			this._commentLink = new System.Windows.Forms.LinkLabel();
			this._commentField = new System.Windows.Forms.TextBox();
			this._commentLabel = new System.Windows.Forms.Label();
			this._sendButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._footerPanel = new System.Windows.Forms.Panel();
			this._lblAdobeRequirements = new System.Windows.Forms.Label();
			this._lnkUserGuide = new System.Windows.Forms.LinkLabel();
			this._lnk24hrSupport = new System.Windows.Forms.LinkLabel();
			this._noticeLabel = new System.Windows.Forms.Label();
			this._emailLabel = new System.Windows.Forms.Label();
			this._emailField = new System.Windows.Forms.TextBox();
			this._ratingLabel = new System.Windows.Forms.Label();
			this._ratingCombo = new System.Windows.Forms.ComboBox();
			this._centerPanel = new System.Windows.Forms.Panel();
			this._webBrowser = new System.Windows.Forms.WebBrowser();
			this._topPanel.SuspendLayout();
			this._footerPanel.SuspendLayout();
			this._centerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _topPanel
			// 
			this._topPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this._topPanel.Controls.Add(this._rttTitle);
			this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._topPanel.Location = new System.Drawing.Point(0, 0);
			this._topPanel.Name = "_topPanel";
			this._topPanel.Size = new System.Drawing.Size(747, 29);
			this._topPanel.TabIndex = 0;
			// 
			// _toolBar
			// 
			this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnBack,
            this._btnForward,
            this._btnPrint});
			this._toolBar.ButtonSize = new System.Drawing.Size(30, 30);
			this._toolBar.DropDownArrows = true;
			this._toolBar.ImageList = this._toolBarImages;
			this._toolBar.Location = new System.Drawing.Point(0, 29);
			this._toolBar.Name = "_toolBar";
			this._toolBar.ShowToolTips = true;
			this._toolBar.Size = new System.Drawing.Size(747, 36);
			this._toolBar.TabIndex = 1;
			this._toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolBar_ButtonClick);
			// 
			// _btnBack
			// 
			this._btnBack.Enabled = false;
			this._btnBack.ImageIndex = 1;
			this._btnBack.Name = "_btnBack";
			this._btnBack.Tag = "0";
			// 
			// _btnForward
			// 
			this._btnForward.Enabled = false;
			this._btnForward.ImageIndex = 2;
			this._btnForward.Name = "_btnForward";
			this._btnForward.Tag = "1";
			// 
			// _btnPrint
			// 
			this._btnPrint.ImageIndex = 0;
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Tag = "2";
			// 
			// _toolBarImages
			// 
			this._toolBarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_toolBarImages.ImageStream")));
			this._toolBarImages.TransparentColor = System.Drawing.Color.White;
			this._toolBarImages.Images.SetKeyName(0, "");
			this._toolBarImages.Images.SetKeyName(1, "");
			this._toolBarImages.Images.SetKeyName(2, "");
			// 
			// _timer
			// 
			this._timer.Tick += new System.EventHandler(this._timer_Tick);
			// 
			// _commentLink
			// 
			this._commentLink.AutoSize = true;
			this._commentLink.Location = new System.Drawing.Point(12, 25);
			this._commentLink.Name = "_commentLink";
			this._commentLink.Size = new System.Drawing.Size(204, 13);
			this._commentLink.TabIndex = 0;
			this._commentLink.TabStop = true;
			this._commentLink.Text = "Click here to comment on this help topic...";
			this._commentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._commentLink_LinkClicked);
			// 
			// _commentField
			// 
			this._commentField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._commentField.Location = new System.Drawing.Point(109, 133);
			this._commentField.Multiline = true;
			this._commentField.Name = "_commentField";
			this._commentField.Size = new System.Drawing.Size(452, 110);
			this._commentField.TabIndex = 6;
			this._commentField.TextChanged += new System.EventHandler(this._commentField_TextChanged);
			// 
			// _commentLabel
			// 
			this._commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._commentLabel.Location = new System.Drawing.Point(10, 136);
			this._commentLabel.Name = "_commentLabel";
			this._commentLabel.Size = new System.Drawing.Size(93, 13);
			this._commentLabel.TabIndex = 5;
			this._commentLabel.Text = "Comments:";
			this._commentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _sendButton
			// 
			this._sendButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this._sendButton.Location = new System.Drawing.Point(270, 249);
			this._sendButton.Name = "_sendButton";
			this._sendButton.Size = new System.Drawing.Size(75, 23);
			this._sendButton.TabIndex = 7;
			this._sendButton.Text = "Send...";
			this._sendButton.UseVisualStyleBackColor = true;
			this._sendButton.Click += new System.EventHandler(this._sendButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this._cancelButton.Location = new System.Drawing.Point(351, 249);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 8;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _footerPanel
			// 
			this._footerPanel.Controls.Add(this._lblAdobeRequirements);
			this._footerPanel.Controls.Add(this._lnkUserGuide);
			this._footerPanel.Controls.Add(this._lnk24hrSupport);
			this._footerPanel.Controls.Add(this._noticeLabel);
			this._footerPanel.Controls.Add(this._emailLabel);
			this._footerPanel.Controls.Add(this._emailField);
			this._footerPanel.Controls.Add(this._ratingLabel);
			this._footerPanel.Controls.Add(this._ratingCombo);
			this._footerPanel.Controls.Add(this._commentLabel);
			this._footerPanel.Controls.Add(this._commentLink);
			this._footerPanel.Controls.Add(this._cancelButton);
			this._footerPanel.Controls.Add(this._sendButton);
			this._footerPanel.Controls.Add(this._commentField);
			this._footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footerPanel.Location = new System.Drawing.Point(0, 314);
			this._footerPanel.Name = "_footerPanel";
			this._footerPanel.Size = new System.Drawing.Size(747, 278);
			this._footerPanel.TabIndex = 2;
			// 
			// _lblAdobeRequirements
			// 
			this._lblAdobeRequirements.AutoSize = true;
			this._lblAdobeRequirements.Location = new System.Drawing.Point(10, 3);
			this._lblAdobeRequirements.Name = "_lblAdobeRequirements";
			this._lblAdobeRequirements.Size = new System.Drawing.Size(301, 13);
			this._lblAdobeRequirements.TabIndex = 13;
			this._lblAdobeRequirements.Text = "This video requires Adobe Flash Player 10.0 (or higher) to play.";
			// 
			// _lnkUserGuide
			// 
			this._lnkUserGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._lnkUserGuide.AutoSize = true;
			this._lnkUserGuide.Location = new System.Drawing.Point(565, 166);
			this._lnkUserGuide.Name = "_lnkUserGuide";
			this._lnkUserGuide.Size = new System.Drawing.Size(117, 13);
			this._lnkUserGuide.TabIndex = 12;
			this._lnkUserGuide.TabStop = true;
			this._lnkUserGuide.Tag = "http://www.docs.example/pdf/users-guide.pdf";
			this._lnkUserGuide.Text = "Jalterel User\'s Guide";
			this._lnkUserGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SupportLinkClicked);
			// 
			// _lnk24hrSupport
			// 
			this._lnk24hrSupport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._lnk24hrSupport.AutoSize = true;
			this._lnk24hrSupport.Location = new System.Drawing.Point(565, 136);
			this._lnk24hrSupport.Name = "_lnk24hrSupport";
			this._lnk24hrSupport.Size = new System.Drawing.Size(118, 13);
			this._lnk24hrSupport.TabIndex = 11;
			this._lnk24hrSupport.TabStop = true;
			this._lnk24hrSupport.Tag = "http://support.docs.example";
			this._lnk24hrSupport.Text = "24 Hour Online Support";
			this._lnk24hrSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SupportLinkClicked);
			// 
			// _noticeLabel
			// 
			this._noticeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._noticeLabel.Location = new System.Drawing.Point(360, 25);
			this._noticeLabel.Name = "_noticeLabel";
			this._noticeLabel.Size = new System.Drawing.Size(375, 47);
			this._noticeLabel.TabIndex = 10;
			this._noticeLabel.Text = "Please rate this help topic and enter a comment that will be sent to Fendanex.   E" +
				"ntering your e-mail address will allow us to contact you if necessary.";
			this._noticeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _emailLabel
			// 
			this._emailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._emailLabel.Location = new System.Drawing.Point(10, 110);
			this._emailLabel.Name = "_emailLabel";
			this._emailLabel.Size = new System.Drawing.Size(93, 13);
			this._emailLabel.TabIndex = 3;
			this._emailLabel.Text = "E-mail: (optional)";
			this._emailLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _emailField
			// 
			this._emailField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._emailField.Location = new System.Drawing.Point(109, 107);
			this._emailField.Name = "_emailField";
			this._emailField.Size = new System.Drawing.Size(452, 20);
			this._emailField.TabIndex = 4;
			// 
			// _ratingLabel
			// 
			this._ratingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._ratingLabel.Location = new System.Drawing.Point(10, 83);
			this._ratingLabel.Name = "_ratingLabel";
			this._ratingLabel.Size = new System.Drawing.Size(93, 13);
			this._ratingLabel.TabIndex = 1;
			this._ratingLabel.Text = "Rating:";
			this._ratingLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _ratingCombo
			// 
			this._ratingCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._ratingCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ratingCombo.FormattingEnabled = true;
			this._ratingCombo.Items.AddRange(new object[] {
            "1 / 5",
            "2 / 5",
            "3 / 5",
            "4 / 5",
            "5 / 5"});
			this._ratingCombo.Location = new System.Drawing.Point(109, 80);
			this._ratingCombo.Name = "_ratingCombo";
			this._ratingCombo.Size = new System.Drawing.Size(121, 21);
			this._ratingCombo.TabIndex = 2;
			this._ratingCombo.SelectedIndexChanged += new System.EventHandler(this._commentField_TextChanged);
			// 
			// _centerPanel
			// 
			this._centerPanel.Controls.Add(this._webBrowser);
			this._centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._centerPanel.Location = new System.Drawing.Point(0, 65);
			this._centerPanel.Name = "_centerPanel";
			this._centerPanel.Size = new System.Drawing.Size(747, 249);
			this._centerPanel.TabIndex = 4;
			// 
			// _webBrowser
			// 
			this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this._webBrowser.Location = new System.Drawing.Point(0, 0);
			this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this._webBrowser.Name = "_webBrowser";
			this._webBrowser.Size = new System.Drawing.Size(747, 249);
			this._webBrowser.TabIndex = 0;
			this._webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this._webBrowser_Navigated);
			this._webBrowser.SizeChanged += new System.EventHandler(this._webBrowser_SizeChanged);
			// 
			// TextViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(747, 592);
			this.Controls.Add(this._centerPanel);
			this.Controls.Add(this._footerPanel);
			this.Controls.Add(this._toolBar);
			this.Controls.Add(this._topPanel);
			this.MinimumSize = new System.Drawing.Size(762, 604);
			this.Name = "TextViewer";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.TextViewer_Load);
			this._topPanel.ResumeLayout(false);
			this._topPanel.PerformLayout();
			this._footerPanel.ResumeLayout(false);
			this._footerPanel.PerformLayout();
			this._centerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		

		public void LoadURL( string fileName, string caption )
		{
			_currentUrl = fileName;
			// Flash videos are recognised by "swf_" in the path; only they show the player
			// requirement label.
			_lblAdobeRequirements.Visible = _currentUrl.Contains("swf_");

			this.Text = caption;

			// Navigation is deferred to the timer; the Load handler also navigates, so the page
			// may be requested twice.
			_timer.Start();
		}

		#region Mode 

		enum Mode
		{
			Read,
			Comment
		};

		private Mode _mode = Mode.Comment;

		/// <summary>
		/// Flips between Read and Comment, showing or hiding the feedback controls and resizing the
		/// footer to 48 or 284 pixels. Each call reverses the previous one, so calls must stay
		/// paired.
		/// </summary>
		private void ToggleComment()
		{
			if (_mode == Mode.Read)
			{
				_mode = Mode.Comment;

				_noticeLabel.BackColor = System.Drawing.SystemColors.Info;
				_noticeLabel.ForeColor = System.Drawing.SystemColors.InfoText;
				_noticeLabel.Visible = true;
				_commentLabel.Visible = true;
				_commentField.Visible = true;
				_sendButton.Visible = true;
				_cancelButton.Visible = true;

				_commentLink.Visible = false;
				_footerPanel.Height = 284;
				_ratingCombo.Focus();
			}
			else
			{
				_mode = Mode.Read;
				_noticeLabel.Visible = false;
				_commentLabel.Visible = false;
				_commentField.Visible = false;
				_sendButton.Visible = false;
				_cancelButton.Visible = false;

				_commentLink.Visible = true;
				_footerPanel.Height = 48;

				_webBrowser.Focus();
			}
		}
		#endregion

		#region static

		private static bool GetURLFromINIFile( string path, ref string url )
		{
			IniFile ini = new IniFile( path );
			string error;

			if( ini.Load( out error ) &&
				ini.GetValue( "System Settings", "Web Services URL", ref url, out error ) )
			{
				return true;
			}

			return false;
		}
		#endregion
		
		#region Navigation

		private void Navigate()
		{
			if( !string.IsNullOrEmpty( _currentUrl ) )
			{
				try
				{
					_webBrowser.Navigate( _currentUrl );
				}
				catch( Exception )
				{
				}
			}
		}
		#endregion

		#region Event Handlers

		#region WebBrowser

		enum HtmlControlAction
		{
			Back = 0,
			Forward = 1,
			Print = 2
		};

		private void _webBrowser_CanGoBackChanged(object sender, System.EventArgs e)
		{
			_btnBack.Enabled = _webBrowser.CanGoBack;
		}

		private void _webBrowser_CanGoForwardChanged(object sender, System.EventArgs e)
		{
			_btnForward.Enabled = _webBrowser.CanGoForward;
		}

		private void _toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Button tags hold "0", "1" and "2", matching the HtmlControlAction values; changing a
			// tag in the designer changes which action runs.
			int buttonIndex = System.Convert.ToInt32( e.Button.Tag );
			
			if( _webBrowser != null )
			{
				switch( buttonIndex )
				{
					case (int)HtmlControlAction.Back:
						_webBrowser.GoBack();
						break;
					case (int)HtmlControlAction.Forward:
						_webBrowser.GoForward();
						break;
					case (int)HtmlControlAction.Print:
						using( WaitIndicator wait = new WaitIndicator() )
						{
							_webBrowser.ShowPrintDialog();
						}
						break;
				}
			}
		}

		private void _timer_Tick(object sender, System.EventArgs e)
		{
			// Navigation waits until the browser reports Complete, because LoadURL can be called
			// before the control has finished its own start-up page; the timer then stops so the
			// page loads once.
			if( _webBrowser.ReadyState == WebBrowserReadyState.Complete )
			{
				Navigate();
				_timer.Stop();
			}
		}
		#endregion

		#region Comments

		private void _cancelButton_Click(object sender, System.EventArgs e)
		{
			ToggleComment();
		}

		private void _sendButton_Click(object sender, System.EventArgs e)
		{
			// A comment is required even though the Send button also enables on a rating alone; a
			// rating without text never posts.
			if( string.IsNullOrEmpty(_currentUrl)
				|| string.IsNullOrEmpty( _commentField.Text ) )
			{
				return;
			}

			// This check can only pass when the comment is non-empty, given the return above.
			if( _ratingCombo.Text.Length == 0
				&& _commentField.Text.Length == 0 )
			{
				return;
			}

			string tempCurrentUrl = _currentUrl;
			try
			{
				// Only the file name is reported as the topic ID; if the URL has characters
				// GetFileName rejects, the full URL is sent instead.
				tempCurrentUrl = Path.GetFileName(_currentUrl);
			}
			catch
			{ }

			// The e-mail is appended to the comment text as well as sent in its own EMAIL field.
			String comment = string.Format( "{0}\n\n{1}", _commentField.Text, _emailField.Text );

			// Each value is URL-encoded so '&' or '=' in a comment cannot split the form fields.
			string data = string.Format( "ID={0}&CMT={1}&RATE={2}&EMAIL={3}&VER={4}",
				HttpUtility.UrlEncode( tempCurrentUrl ),
				HttpUtility.UrlEncode( comment ),
				HttpUtility.UrlEncode( _ratingCombo.Text ),
				HttpUtility.UrlEncode( _emailField.Text ),
				HttpUtility.UrlEncode( Application.ProductVersion ) );
			
			Log.WriteLog( LogLevel.Debug, "Posting help feedback: {0}", data );

			string error;

			UrlHelper url = Urls.GetUrlHelper( UrlEnum.Collector );
			url.Path = "/collector/rtt.aspx";

			HttpUtils utils = new HttpUtils();
			utils.Post( url.ToString(), data, out error );

			// A non-empty error is the service's reply text, with literal "\n" sequences turned
			// into line breaks; an empty error shows the could-not-connect warning. The panel
			// closes either way.
			if( !string.IsNullOrEmpty( error ) )
			{
				error = Regex.Replace(error, @"\\n", "\n");
				System.Windows.Forms.MessageBox.Show( this, error );
			}
			else
			{
				error = RS.UNABLE_CONNECT_INTERNET;

				MessageBoxOld.Warning( this, error );
			}

			ToggleComment();
		}

		private void _commentLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ToggleComment();
		}

		private void _commentField_TextChanged(object sender, System.EventArgs e)
		{
			bool enable = _commentField.Text.Length > 0 || _ratingCombo.Text.Length > 0;
			_sendButton.Enabled = enable;
		}

		private void _webBrowser_Navigated( object sender, WebBrowserNavigatedEventArgs e )
		{
			// The feedback ID follows the page the user is reading now, not the one passed to
			// LoadURL, so links followed inside the browser change what a comment is attached to.
			_currentUrl = _webBrowser.Url.ToString();
		}

		#endregion

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// 0x100 and 0x104 are WM_KEYDOWN and WM_SYSKEYDOWN, so Escape closes the window on key
			// press, including with Alt held.
			if (msg.Msg == 0x100 || msg.Msg == 0x104)
			{
				if (keyData == Keys.Escape)
				{
					Close();
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		private void TextViewer_Load(object sender, EventArgs e)
		{
			Rectangle workArea = Screen.GetWorkingArea(this);
			// A window taller than the working area is shrunk to 20 pixels less than it and moved
			// 5 pixels below its top.
			if (Height > workArea.Height)
			{
				Height = workArea.Height - 20;
				Top = workArea.Top + 5;
			}

			Navigate();
		}

		private void _webBrowser_SizeChanged(object sender, EventArgs e)
		{
			if( _currentUrl != null )
			{
				// if _currentUrl is a file, check for #xxxxxx (to scroll to bookmark in html doc)
				string [] tokens = _currentUrl.Split('#');
				if (tokens.Length >= 2 && _webBrowser.Document != null)
				{
					// The text after the last '#' in the current URL is taken as an element id, so
					// a resize keeps the bookmarked anchor in view. With no '#' the split yields
					// one token and nothing scrolls.
					HtmlElement element = _webBrowser.Document.GetElementById(tokens[tokens.Length - 1]);
					if (element != null)
					{
						element.ScrollIntoView(true); // scrolled!
					}
				}
			}
			Update();
		}

		private void SupportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var control = (LinkLabel)sender;
			var tag = (string)control.Tag;

			if (string.IsNullOrEmpty(tag)) return;

			string url;
			Core.Sys.App.LaunchAppForFile(tag, out url);
		}
	}

	public class TextViewerControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel _pnl;
		private WebBrowserEx _webBrowser;

		public TextViewerControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		private void InitializeComponent()
		{
			_pnl            = new System.Windows.Forms.Panel();
			_webBrowser     = new WebBrowserEx();

			_pnl.SuspendLayout();
			SuspendLayout();
			_pnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			_pnl.Controls.Add(_webBrowser);
			_pnl.Dock = System.Windows.Forms.DockStyle.Fill;
			_pnl.Location = new System.Drawing.Point(0, 0);
			_pnl.Name = "_pnl";
			_pnl.Size = new System.Drawing.Size(752, 459);
			_pnl.TabIndex = 0;
			_webBrowser.AllowWebBrowserDrop = false;
			_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			_webBrowser.IsWebBrowserContextMenuEnabled = false;
			_webBrowser.Location = new System.Drawing.Point(0, 0);
			_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			_webBrowser.Name = "_webBrowser";
			_webBrowser.Size = new System.Drawing.Size(750, 457);
			_webBrowser.TabIndex = 0;

			Controls.Add(_pnl);
			Name = "TextViewerControl";
			Size = new System.Drawing.Size(752, 459);

			_pnl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public void LoadURL( string fileName )
		{
			_webBrowser.Navigate( fileName );
		}

		public void Print()
		{
			_webBrowser.ShowPrintDialog();
		}
	}
	
	/// <summary>
	/// This webbrowser class overrides the WndProc behavior to ignore 
	/// mouse messages.
	/// </summary>
	/// <remarks>This is necessary because the Web Browser control allows default actions
	/// to occur when the mouse is clicked, such as navigating between pages.</remarks>
	public class WebBrowserEx : System.Windows.Forms.WebBrowser
	{
		private const int WM_MOUSEACTIVATE = 0x0021;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;

		public WebBrowserEx()
			: base()
		{
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				case WM_MOUSEACTIVATE:
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:

					// reject message to ignore mouse notifications
					DefWndProc(ref m);
					break;

				default:
					base.WndProc(ref m);
					break;
			}
		}
	}

	public class ToolTipControl
	{
		readonly Control _control;
		readonly ToolTip _toolTip = new ToolTip();

		public ToolTipControl( Control control )
		{
			_control = control;
		}

#if false // Xceed.Grid is not in the build and these have no caller.
		public void AddToDataCells( Xceed.Grid.DataRow dataRow )
		{
			Xceed.Grid.Collections.CellList cellList = dataRow.Cells;

			foreach( Xceed.Grid.DataCell dataCell in cellList )
			{
				dataCell.MouseEnter += DataCell_MouseEnter;
				dataCell.MouseLeave += MouseLeave;
			}
		}

		public void DataCell_MouseEnter( object sender, EventArgs e )
		{
			Xceed.Grid.DataCell dataCell = ( Xceed.Grid.DataCell )sender;
			int width = dataCell.GetFittedWidth();
			System.Drawing.Rectangle displayRectangle = dataCell.DisplayRectangle;
			
			if( width > displayRectangle.Width )
			{
				// A tooltip is set only when the cell's full text is wider than its visible area;
				// the tooltip attaches to the whole owning control, not the cell.
				_toolTip.SetToolTip( _control, dataCell.Value.ToString() );
			}
		}

#endif
		public void MouseLeave( object sender, EventArgs e )
		{
			// Clears every tooltip on the control, so leaving any cell removes the text set by the
			// last one entered.
			_toolTip.RemoveAll();
		}
	}
}
