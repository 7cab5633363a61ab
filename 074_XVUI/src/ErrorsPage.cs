/*
 * Lists validation errors as a column of link labels and, when one is clicked, takes the writer to
 * the page that holds the error and focuses the offending control. Initialize has to run before
 * the other members, because it stores the data and writer references and hooks the inner panel's
 * border painting. ResetErrors removes the links from its previous call and lays out one new link
 * per entry of a PageErrorInfo chain below a hidden template link. It then grows the panel and the
 * page to fit. A click passes through LinkLabels_LinkClicked to OnLinkClicked, which either starts
 * a download navigation or navigates and sets focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Ixrerio.Data.ProjPLShared;

namespace XV.UI
{
	public class ErrorsPage : XVWriterChild
	{
		private System.Windows.Forms.Label _title;
		private System.Windows.Forms.LinkLabel _origLinkLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label _lblNote;

		/// <summary>
		/// Vertical step in pixels for each text line of the previous link; it is multiplied by
		/// that link's line count.
		/// </summary>
		const int LINK_OFFSET_Y = 8;
		/// <summary>
		/// Horizontal indent in pixels for entries marked Indented.
		/// </summary>
		const int LINK_OFFSET_X = 10;

		private System.Windows.Forms.Panel _innerPnl;
		/// <summary>
		/// Links created by the last ResetErrors call, kept so that the next call can remove
		/// exactly those from the panel.
		/// </summary>
		private List<Control> _tempLabels = new List<Control>();

		XVData _pXVData;
		XVWriter _pXVWrit;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		private bool _isAgricultural;

		public ErrorsPage()
		{
			_sizing = Ixrerio.UI.Writer.WriterChildSize.ApplyNothing;
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);


			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent so the designer-created controls already exist when
			// it is applied.
			Core.UI.LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Calling this a second time adds a second Paint handler to the inner panel.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit, int pageID, bool isAgricultural)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_type = pageID;
			_isAgricultural = isAgricultural;
			this._innerPnl.Paint += new PaintEventHandler(_innerPnl_Paint);
		}
		void _innerPnl_Paint(object sender, PaintEventArgs e)
		{
			PaintBorderOn(_innerPnl, e);
		}

		/// <summary>
		/// Only records this page as the current page in the shared data; nothing is loaded.
		/// </summary>
		public override void LoadData()
		{
			_pXVData.CurrentPage = this.WinID;
		}
		public override void ClearData()
		{
		}

		public override void SaveData(bool clearPicklists)
		{
		}

		public override void SetFocus()
		{
		}

		/// <summary>
		/// A null result reports that this page itself has no errors.
		/// </summary>
		public override PageErrorInfo ValidatePage()
		{
			return null;
		}

		protected void OnLinkClicked(PageErrorInfo e)
		{
			int pageID = e.PageID;

			// For ECS companies, a link whose message equals the ECS download resource text
			// triggers a download navigation instead of a page jump.
			if ((_pXVData.Xm8State.CompanyType == Core.Data.CompanyTypeEnum.ECSCompany) && (e.Message == Ixrerio.Data.Res.RS.GLOBAL_ECS_DOWNLOAD))
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_DO, Ixrerio.Data.Res.RS.GLOBAL_ECS_DOWNLOAD);
				return;
			}

			// Navigate to the page with the invalid control.
			_pXVWrit.Navigate(NavigateCommand.NAVIGATE_TO, pageID);
			_pXVWrit.CheckParametersItem(pageID);

			// There are two focus paths: a direct control reference carried by the error, or, when
			// there is none, the active page's focus interface keyed by IDs.
			if (e.FocusControl != null)
			{
				if (_pXVData.IsResidential || _pXVData.IsCondoBWI || _pXVData.IsCondoAB || _pXVData.IsManHome)
				{
					// For residential, condo and manufactured-home data on page 0, the combo box
					// text carried by the error is written back into its combo box before
					// focusing.
					if (pageID == 0)
					{
						//Bug 10725
						if (e.ComboBoxControl != null && e.ComboBoxText.Length > 0)
						{
							e.ComboBoxControl.Text = e.ComboBoxText;
						}
					}
				}
				e.FocusControl.Focus();
        // After focusing, a ColumnEditor on page 0 gets its caret at position 0 with an empty
        // selection.
        if (pageID == 0 && e.FocusControl is Core.UI.ColumnEditor)
        {
          (e.FocusControl as Core.UI.ColumnEditor).SelectionStart = 0;
          (e.FocusControl as Core.UI.ColumnEditor).SelectionLength = 0;
        }
				// Same condition as the combo box restore; the active window, if it supports
				// address focusing, then refreshes its address error providers.
				if ((_pXVData.IsResidential || _pXVData.IsCondoBWI || _pXVData.IsCondoAB || _pXVData.IsManHome) &&
					pageID == 0 && e.ComboBoxControl != null && e.ComboBoxText.Length > 0)
				{
					XVWriterChild win = (XVWriterChild)_pXVWrit.GetActiveWindow();
					IAddressFocusableControl o = win as IAddressFocusableControl;
					if (null != o)
					{
						o.SetAddressErrorProviders();
					}
				}
			}
			else
			{
				// The cast assumes the active window is an XVWriterChild and throws otherwise.
				XVWriterChild child = (XVWriterChild)_pXVWrit.GetActiveWindow();
				bool isCL = _pXVData.IsCommercial;
				bool isAgricultural = _pXVData.IsAgricultural;
				bool isManHome = _pXVData.IsManHome;

				// Agricultural or commercial pages 2 to 4 focus by occupancy and control ID, and
				// page 1 by building, dimension, use and control ID. Manufactured home page 0
				// focuses by occupancy and control ID. Any other combination sets no focus.
				if ((isAgricultural && (pageID == 3 || pageID == 4 || pageID == 2)) || (isCL && (pageID == 3 || pageID == 4 || pageID == 2)))
				{
					IFocusableControl o = child as IFocusableControl;
					if (null != o)
					{
						o.SetFocus(e.OccupancyID, e.ControlID);
					}
				}                
                else if ((isAgricultural && (pageID == 1)) || (isCL && (pageID == 1)))
				{
					IFocusableControl o = child as IFocusableControl;
					if (null != o)
					{
						o.SetFocus(e.BuildingID, e.BuildingDimension, e.UseID, e.ControlID);
					}
				}
				else if (isManHome && pageID == 0)
				{
					IFocusableControl o = child as IFocusableControl;
					if (null != o)
					{
						o.SetFocus(e.OccupancyID, e.ControlID);
					}
				}
			}
		}
		public void ResetErrors(PageErrorInfo e)
		{
			System.Windows.Forms.LinkLabel last = null;
			bool hasIndented = false;
			int lastY = 0;
			int lastLines = 0;

			// Clears the links from the previous call before building new ones.
			foreach (Control lnkLabel in _tempLabels)
			{
				_innerPnl.Controls.Remove(lnkLabel);
			}
			_tempLabels.Clear();

			//new labels
			while (e != null)
			{
				System.Windows.Forms.LinkLabel lbl = new System.Windows.Forms.LinkLabel();

				Point loc;

				// For a link after the first, the vertical offset is applied twice, so the step is
				// 16 pixels per previous line. Example: with the template at (24,88), the first
				// link sits at y 88 and a second link after a one-line link sits at 88+8+8=104.
				if (last != null)
				{
					loc = last.Location;
					loc.Offset(0, LINK_OFFSET_Y * lastLines);
				}
				else
				{
					loc = this._origLinkLabel.Location;
				}
				loc.X = this._origLinkLabel.Location.X;
				loc.Offset(0, LINK_OFFSET_Y * lastLines);
				// An indented entry has to follow another entry, because it reads the previous
				// link's position. Example: after a one-line link at (24,88), it lands at (34,96).
				if (e.Indented)
				{
					loc.X = this._origLinkLabel.Location.X;
					loc.Y = last.Location.Y;	//line up with above link, not next below it.
					loc.Offset(LINK_OFFSET_X, LINK_OFFSET_Y * lastLines);
					hasIndented = true;
				}
				lbl.Location = loc;

				// Size, tab stop and the next tab index carry over from the previous link, or from
				// the template for the first link, whose tab index becomes 7.
				if (last != null)
					lbl.Size = last.Size;
				else
					lbl.Size = this._origLinkLabel.Size;
				if (last != null)
					lbl.TabIndex = last.TabIndex + 1;
				else
					lbl.TabIndex = this._origLinkLabel.TabIndex + 1;
				if (last != null)
					lbl.TabStop = last.TabStop;
				else
					lbl.TabStop = this._origLinkLabel.TabStop;

				this._tempLabels.Add(lbl);
				// Tracks the top of the newest link plus 8, which is used to place the note below
				// the last link.
				lastY = lbl.Location.Y + LINK_OFFSET_Y;
				last = lbl;
				last.Height *= e.Lines;
				last.Text = e.Message;
				// The tag keeps the error so the click handler can recover it.
				last.Tag = e;
				last.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(LinkLabels_LinkClicked);
				if (last != this._origLinkLabel)
					_innerPnl.Controls.Add(last);
				last.BringToFront();

                last.Enabled = e.Enabled;

				lastLines = e.Lines;
				e = e.Next;
			}
			// The note appears only when at least one entry was indented, 15 pixels below the last
			// link; Math.Max lets the panel and page heights grow but never shrink.
			if (hasIndented)
			{
				_lblNote.Top = lastY + 15;
				_lblNote.Visible = true;
				_innerPnl.Height = Math.Max(this.Height, _lblNote.Bottom + 15);
				this.Height = Math.Max(this.Height, _lblNote.Bottom + 15);
			}
			else
			{
				this._lblNote.Visible = false;
				this._innerPnl.Height = Math.Max(this.Height, last.Bottom + 15);
				this.Height = Math.Max(this.Height, last.Bottom + 15);
			}
		}

		/// <summary>
		/// After the normal click handling, ECS companies with force close set save and close the
		/// writer when the download link is clicked.
		/// </summary>
		private void LinkLabels_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel lnkLabel = (LinkLabel)sender;
			OnLinkClicked((PageErrorInfo)lnkLabel.Tag);

			if ((_pXVData.Xm8State.CompanyType == Core.Data.CompanyTypeEnum.ECSCompany) && _pXVWrit.IsForceClose && (((PageErrorInfo)lnkLabel.Tag).Message == Ixrerio.Data.Res.RS.GLOBAL_ECS_DOWNLOAD))
            {
                _pXVWrit.SaveAndClose();
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The template link _origLinkLabel stays hidden and only supplies position, size and tab
		/// settings for the generated links.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorsPage));
			this._title = new System.Windows.Forms.Label();
			this._origLinkLabel = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this._lblNote = new System.Windows.Forms.Label();
			this._innerPnl = new System.Windows.Forms.Panel();
			this._innerPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// _title
			// 
			this._title.BackColor = System.Drawing.Color.Transparent;
			this._title.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._title.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._title.Location = new System.Drawing.Point(212, 8);
			this._title.Name = "_title";
			this._title.Size = new System.Drawing.Size(128, 24);
			this._title.TabIndex = 3;
			this._title.Text = "Results";
			this._title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _origLinkLabel
			// 
			this._origLinkLabel.Location = new System.Drawing.Point(24, 88);
			this._origLinkLabel.Name = "_origLinkLabel";
			this._origLinkLabel.Size = new System.Drawing.Size(504, 16);
			this._origLinkLabel.TabIndex = 6;
			this._origLinkLabel.TabStop = true;
			this._origLinkLabel.Text = "Error link";
			this._origLinkLabel.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(512, 40);
			this.label1.TabIndex = 5;
			this.label1.Text = resources.GetString("label1.Text");
			// 
			// _lblNote
			// 
			this._lblNote.Enabled = false;
			this._lblNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblNote.Location = new System.Drawing.Point(24, 112);
			this._lblNote.Name = "_lblNote";
			this._lblNote.Size = new System.Drawing.Size(504, 16);
			this._lblNote.TabIndex = 7;
			this._lblNote.Text = "*Type of Construction percentage must first be valid.";
			this._lblNote.Visible = false;
			// 
			// _innerPnl
			// 
			this._innerPnl.Controls.Add(this._title);
			this._innerPnl.Controls.Add(this._origLinkLabel);
			this._innerPnl.Controls.Add(this.label1);
			this._innerPnl.Controls.Add(this._lblNote);
			this._innerPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this._innerPnl.Location = new System.Drawing.Point(0, 0);
			this._innerPnl.Name = "_innerPnl";
			this._innerPnl.Size = new System.Drawing.Size(552, 368);
			this._innerPnl.TabIndex = 8;
			// 
			// ErrorsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScroll = false;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._innerPnl);
			this.Name = "ErrorsPage";
			this.Size = new System.Drawing.Size(552, 368);
			this._innerPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
