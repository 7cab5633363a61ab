/*
 * A WinForms user control that edits the image printing options held in the estimate's settings.
 * Initialize stores the estimate data and calls RefreshData. When images cannot be printed,
 * RefreshData hides the option groups and shows an explanatory message; otherwise it loads the
 * image count, detail, annotation and layout settings into the controls. Save writes the controls
 * back to the same settings and runs whenever focus leaves the control. Change handlers keep the
 * layout buttons and the separate-page box consistent with the chosen count and detail setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixrerio.UI.Low;
using Ixrerio.Busi.EstimateData;
using Core.UI;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Print
{
	public class ImageOptions : Xm8UserControl
	{
		#region Variables
		private EstData _estData;
        private System.ComponentModel.IContainer components;
        private GroupBox _gbLayout;
        private RadioButton _rbLandscape;
        private RadioButton _rbPortrait;
        private GroupBox _gbImages;
        private CheckBox _cbPrintAnnotations;
        private CheckBox _cbDetailSepPg;
        private CheckBox _cbImgDetail;
        private Label _lblNumImgs;
        private ComboBox _cmbNumImgs;
		private Label _lblNotAvail;
		#endregion

		public ImageOptions()
		{
			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		#region Methods
		public void Initialize(EstData estData, Boolean canPrintImages, Boolean rptDocContainsImgs)
		{
			base.Initialize(estData.Xm8State);
			this._estData = estData;

			RefreshData(canPrintImages, rptDocContainsImgs);
		}

		internal void RefreshData(Boolean canPrintImages, Boolean rptDocContainsImgs)
		{
			if (!canPrintImages)
			{
				this._gbImages.Hide();
				this._gbLayout.Hide();
				this._lblNotAvail.Text = RS.PRINT_UI_NOT_AVAIL;

				// Regular and aerial images are both counted, and the message suffix depends on
				// whether the report includes images and whether the project has any.
				Boolean containsImages = this._estData.Images.Count + this._estData.Info.AerialImages.Count > 0;

				if (rptDocContainsImgs && !containsImages)
				{
					this._lblNotAvail.Text += RS.PRINT_UI_INCLUDE_IMG_IN_PROJ;
				}
				else if (!rptDocContainsImgs)
				{
					this._lblNotAvail.Text += RS.PRINT_UI_INCLUDE_IMAGES;
				}
				else
				{
					this._lblNotAvail.Text += RS.PRINT_UI_CHECK_IMAGES_PR_SEL;
				}

				this._lblNotAvail.Show();

				return;
			}

			this._gbImages.Show();
			this._gbLayout.Show();
			this._lblNotAvail.Hide();

			// The stored count maps to a combo index as 1→0, 2→1, 4→2 and 8→3; any other value,
			// such as 3, falls back to one per page.
			switch(this._estData.Setting.ImageOpts.ImageNumberPerPage)
			{
			case 1:
				this._cmbNumImgs.SelectedIndex = 0;
				break;
			case 2:
				this._cmbNumImgs.SelectedIndex = 1;
				break;
			case 4:
				this._cmbNumImgs.SelectedIndex = 2;
				break;
			case 8:
				this._cmbNumImgs.SelectedIndex = 3;
				break;
			default:
				this._cmbNumImgs.SelectedIndex = 0;
				break;
			}

			this._cbImgDetail.Checked = this._estData.Setting.ImageOpts.ImageDetail;
			this._cbDetailSepPg.Checked = this._estData.Setting.ImageOpts.ImageDetailOnSeparatedPage;
			this._cbPrintAnnotations.Checked = this._estData.Setting.ImageOpts.PrintAnnotations;
			// The rules are re-applied after the stored values load, since loading the
			// separate-page value may set one that the chosen count or detail setting does not
			// allow.
			UpdateImageCheckboxes();			

			// Layout is applied after the count so it overrides the radio choice forced by the
			// combo's change handler. An empty or "Portrait" value selects portrait, and anything
			// else selects landscape.
			String imageLayout = this._estData.Setting.ImageOpts.ImageLayout;
			if (imageLayout.Length == 0 || imageLayout == "Portrait")
			{
				this._rbPortrait.Checked = true;
			}
			else
			{
				this._rbLandscape.Checked = true;
			}
		}

		internal void Save()
		{
			if (this._lblNotAvail.Visible)
			{
				return;
			}

			// This is the inverse of the mapping in RefreshData; an index of -1 leaves the stored
			// count unchanged.
			switch(this._cmbNumImgs.SelectedIndex)
			{
			case 0:
				this._estData.Setting.ImageOpts.ImageNumberPerPage = 1;
				break;
			case 1:
				this._estData.Setting.ImageOpts.ImageNumberPerPage = 2;
				break;
			case 2:
				this._estData.Setting.ImageOpts.ImageNumberPerPage = 4;
				break;
			case 3:
				this._estData.Setting.ImageOpts.ImageNumberPerPage = 8;
				break;
			}
			this._estData.Setting.ImageOpts.ImageDetail = this._cbImgDetail.Checked;
			this._estData.Setting.ImageOpts.ImageDetailOnSeparatedPage = this._cbDetailSepPg.Checked;
			this._estData.Setting.ImageOpts.PrintAnnotations = this._cbPrintAnnotations.Checked;
			this._estData.Setting.ImageOpts.ImageLayout = (this._rbPortrait.Checked ? "Portrait" : "Landscape");
		}

		/// <summary>
		/// With 4 or 8 images per page, the separate-page box follows the detail box and is locked.
		/// Otherwise it is enabled only when detail is on, and it is cleared when detail is off.
		/// </summary>
		private void UpdateImageCheckboxes()
		{
			if (this._cmbNumImgs.SelectedIndex > 1)
			{
				this._cbDetailSepPg.Checked = this._cbImgDetail.Checked;
				this._cbDetailSepPg.Enabled = false;
			}
			else if (!this._cbImgDetail.Checked)
			{
				this._cbDetailSepPg.Checked = false;
				this._cbDetailSepPg.Enabled = false;
			}
			else
				this._cbDetailSepPg.Enabled = true;
		}
		#endregion Methods

		#region Event-handlers
		private void _cmbNumImgs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (sender is ComboBox)
			{
				ComboBox cb = (ComboBox)sender;

				// Index 0 frees both orientations, indexes 1 and 3 force portrait, and index 2
				// forces landscape.
				switch (cb.SelectedIndex)
				{
				case 0:
					this._rbPortrait.Enabled = true;
					this._rbLandscape.Enabled = true;
					break;
				case 1: // 2 images-per-page
					this._rbPortrait.Enabled = true;
					this._rbPortrait.Checked = true;
					this._rbLandscape.Enabled = false;
					break;
				case 2: // 4 images-per-page
				case 3: // 8 images-per-page
					if (cb.SelectedIndex == 2)
					{
						this._rbLandscape.Enabled = true;
						this._rbPortrait.Enabled = false;
						this._rbLandscape.Checked = true;
					}
					else if (cb.SelectedIndex == 3)
					{
						this._rbPortrait.Enabled = true;
						this._rbLandscape.Enabled = false;
						this._rbPortrait.Checked = true;
					}					
					break;
				}
			}

			UpdateImageCheckboxes();
		}

		private void _cbImgDetail_CheckedChanged(object sender, EventArgs e)
		{
			UpdateImageCheckboxes();
		}

		/// <summary>
		/// Because saving happens on Leave, the settings change only once focus moves out of the
		/// control.
		/// </summary>
		private void ImageOptions_Leave(object sender, EventArgs e)
		{
			Save();
		}
		#endregion

		#region Designer-Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._gbLayout = new GroupBox();
			this._rbLandscape = new RadioButton();
			this._rbPortrait = new RadioButton();
			this._gbImages = new GroupBox();
			this._cbPrintAnnotations = new CheckBox();
			this._cbDetailSepPg = new CheckBox();
			this._cbImgDetail = new CheckBox();
			this._lblNumImgs = new Label();
			this._cmbNumImgs = new ComboBox();
			this._lblNotAvail = new Label();
			this._gbLayout.SuspendLayout();
			this._gbImages.SuspendLayout();
			this.SuspendLayout();

			this._gbLayout.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._gbLayout.Controls.Add(this._rbLandscape);
			this._gbLayout.Controls.Add(this._rbPortrait);
			this._gbLayout.FlatStyle = FlatStyle.System;
			this._gbLayout.Location = new System.Drawing.Point(3, 138);
			this._gbLayout.Name = "_gbLayout";
			this._gbLayout.Size = new System.Drawing.Size(545, 56);
			this._gbLayout.TabIndex = 1;
			this._gbLayout.TabStop = false;
			this._gbLayout.Text = "Layout";

			this._rbLandscape.AutoSize = true;
			this._rbLandscape.FlatStyle = FlatStyle.System;
			this._rbLandscape.Location = new System.Drawing.Point(155, 25);
			this._rbLandscape.Name = "_rbLandscape";
			this._rbLandscape.Size = new System.Drawing.Size(84, 18);
			this._rbLandscape.TabIndex = 1;
			this._rbLandscape.Text = "Landscape";

			this._rbPortrait.AutoSize = true;
			this._rbPortrait.Checked = true;
			this._rbPortrait.FlatStyle = FlatStyle.System;
			this._rbPortrait.Location = new System.Drawing.Point(25, 25);
			this._rbPortrait.Name = "_rbPortrait";
			this._rbPortrait.Size = new System.Drawing.Size(64, 18);
			this._rbPortrait.TabIndex = 0;
			this._rbPortrait.TabStop = true;
			this._rbPortrait.Text = "Portrait";

			this._gbImages.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._gbImages.Controls.Add(this._cbPrintAnnotations);
			this._gbImages.Controls.Add(this._cbDetailSepPg);
			this._gbImages.Controls.Add(this._cbImgDetail);
			this._gbImages.Controls.Add(this._lblNumImgs);
			this._gbImages.Controls.Add(this._cmbNumImgs);
			this._gbImages.FlatStyle = FlatStyle.System;
			this._gbImages.Location = new System.Drawing.Point(3, 3);
			this._gbImages.Name = "_gbImages";
			this._gbImages.Size = new System.Drawing.Size(545, 129);
			this._gbImages.TabIndex = 0;
			this._gbImages.TabStop = false;
			this._gbImages.Text = "Images";

			this._cbPrintAnnotations.FlatStyle = FlatStyle.System;
			this._cbPrintAnnotations.Location = new System.Drawing.Point(25, 93);
			this._cbPrintAnnotations.Name = "_cbPrintAnnotations";
			this._cbPrintAnnotations.Size = new System.Drawing.Size(285, 24);
			this._cbPrintAnnotations.TabIndex = 4;
			this._cbPrintAnnotations.Text = "Print Image Annotations";

			this._cbDetailSepPg.FlatStyle = FlatStyle.System;
			this._cbDetailSepPg.Location = new System.Drawing.Point(25, 72);
			this._cbDetailSepPg.Name = "_cbDetailSepPg";
			this._cbDetailSepPg.Size = new System.Drawing.Size(285, 24);
			this._cbDetailSepPg.TabIndex = 3;
			this._cbDetailSepPg.Text = "Detail on Separate Page";

			this._cbImgDetail.FlatStyle = FlatStyle.System;
			this._cbImgDetail.Location = new System.Drawing.Point(25, 52);
			this._cbImgDetail.Name = "_cbImgDetail";
			this._cbImgDetail.Size = new System.Drawing.Size(285, 24);
			this._cbImgDetail.TabIndex = 2;
			this._cbImgDetail.Text = "Print Image Detail";
			this._cbImgDetail.CheckedChanged += this._cbImgDetail_CheckedChanged;

			this._lblNumImgs.FlatStyle = FlatStyle.System;
			this._lblNumImgs.Location = new System.Drawing.Point(95, 28);
			this._lblNumImgs.Name = "_lblNumImgs";
			this._lblNumImgs.Size = new System.Drawing.Size(266, 23);
			this._lblNumImgs.TabIndex = 1;
			this._lblNumImgs.Text = "Number of Images per Page";

			this._cmbNumImgs.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbNumImgs.Items.AddRange(new object[] { "1", "2", "4", "8" });
			this._cmbNumImgs.Location = new System.Drawing.Point(25, 25);
			this._cmbNumImgs.Name = "_cmbNumImgs";
			this._cmbNumImgs.Size = new System.Drawing.Size(64, 21);
			this._cmbNumImgs.TabIndex = 0;
			this._cmbNumImgs.SelectedIndexChanged += this._cmbNumImgs_SelectedIndexChanged;

			this._lblNotAvail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lblNotAvail.FlatStyle = FlatStyle.System;
			this._lblNotAvail.Location = new System.Drawing.Point(91, 129);
			this._lblNotAvail.Name = "_lblNotAvail";
			this._lblNotAvail.Size = new System.Drawing.Size(368, 56);
			this._lblNotAvail.TabIndex = 2;
			this._lblNotAvail.Text = "the reason why this is not available";
			this._lblNotAvail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this.Controls.Add(this._lblNotAvail);
			this.Controls.Add(this._gbLayout);
			this.Controls.Add(this._gbImages);
			this.Name = "ImageOptions";
			this.Size = new System.Drawing.Size(551, 315);
			this.Leave += this.ImageOptions_Leave;
			this._gbLayout.ResumeLayout(false);
			this._gbLayout.PerformLayout();
			this._gbImages.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
