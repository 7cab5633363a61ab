/*
 * Shows one image in a fixed dialog, optionally beside a read-only panel of labelled definition
 * lines, and sizes the dialog to fit the image. The image can be set directly or through
 * ImageName, which loads it from the graphics table. Either way the previous bitmap is disposed
 * and SizeForm resizes the client area. Each of the five text setters stores its value and
 * rebuilds every line of the text box. ShowDefinition is only read by SizeForm, so set it before
 * the image; a later change has no effect until another image is set.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// User interface for rendering graphics to the screen for project Footprint image, Covered Areas image, etc
	/// </summary>
	public class GraphicForm : Xm8Form
	{
		// variables
		private bool _showDef;
		private System.Windows.Forms.Panel _panelButtons;
		private System.Windows.Forms.Panel _panelTopSpace;
		private System.Windows.Forms.Panel _panelCenter;
		private System.Windows.Forms.TextBox _textBoxDefinition;
		private System.Windows.Forms.Splitter _splitter;
		private System.Windows.Forms.Button _buttonPrint;
		private System.Windows.Forms.Label _labelDefinition;
		private System.Windows.Forms.Button _buttonClose;
		private System.Windows.Forms.PictureBox _image;
		private System.ComponentModel.Container components;
		/// <summary>
		/// These start empty, so SetDefText skips any part that was never set.
		/// </summary>
		private string _includes = "";
		private string _excludes = "";
		private string _quality = "";
		private string _reference = "";
		private string _notes = "";
        /// <summary>
        /// Constructor for <see cref="GraphicForm"/>
        /// </summary>
        public GraphicForm()
		{
            InitializeComponent();

			ReplaceLanguage();
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// The bitmap is disposed whatever the disposing flag is, because the Image setter
			// makes its own copies.
			if (_image != null && _image.Image != null)
				_image.Image.Dispose();

			if (disposing && components != null) 
				components.Dispose();

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer

		private void InitializeComponent()
		{
            _panelButtons = new System.Windows.Forms.Panel();
            _buttonClose = new System.Windows.Forms.Button();
            _buttonPrint = new System.Windows.Forms.Button();
            _panelTopSpace = new System.Windows.Forms.Panel();
            _labelDefinition = new System.Windows.Forms.Label();
            _panelCenter = new System.Windows.Forms.Panel();
            _image = new System.Windows.Forms.PictureBox();
            _splitter = new System.Windows.Forms.Splitter();
            _textBoxDefinition = new System.Windows.Forms.TextBox();
            _panelButtons.SuspendLayout();
            _panelTopSpace.SuspendLayout();
            _panelCenter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_image)).BeginInit();
            this.SuspendLayout();
            // 
            // _panelButtons
            // 
            _panelButtons.Controls.Add(_buttonClose);
            _panelButtons.Controls.Add(_buttonPrint);
            _panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            _panelButtons.Location = new System.Drawing.Point(0, 295);
            _panelButtons.Name = "_panelButtons";
            _panelButtons.Size = new System.Drawing.Size(442, 40);
            _panelButtons.TabIndex = 0;
            // 
            // _buttonClose
            // 
            _buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _buttonClose.Location = new System.Drawing.Point(355, 8);
            _buttonClose.Name = "_buttonClose";
            _buttonClose.Size = new System.Drawing.Size(75, 23);
            _buttonClose.TabIndex = 0;
            _buttonClose.Text = "Close";
            _buttonClose.Click += new System.EventHandler(OnClose);
            // 
            // _buttonPrint
            // 
            _buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _buttonPrint.Location = new System.Drawing.Point(274, 8);
            _buttonPrint.Name = "_buttonPrint";
            _buttonPrint.Size = new System.Drawing.Size(75, 23);
            _buttonPrint.TabIndex = 1;
            _buttonPrint.Text = "&Print";
            _buttonPrint.Click += new System.EventHandler(OnPrint);
            // 
            // _panelTopSpace
            // 
            _panelTopSpace.Controls.Add(_labelDefinition);
            _panelTopSpace.Dock = System.Windows.Forms.DockStyle.Top;
            _panelTopSpace.Location = new System.Drawing.Point(0, 0);
            _panelTopSpace.Name = "_panelTopSpace";
            _panelTopSpace.Size = new System.Drawing.Size(442, 40);
            _panelTopSpace.TabIndex = 3;
            _panelTopSpace.Visible = false;
            // 
            // _labelDefinition
            // 
            _labelDefinition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _labelDefinition.Location = new System.Drawing.Point(8, 16);
            _labelDefinition.Name = "_labelDefinition";
            _labelDefinition.Size = new System.Drawing.Size(100, 16);
            _labelDefinition.TabIndex = 0;
            _labelDefinition.Text = "Definition:";
            // 
            // _panelCenter
            // 
            _panelCenter.Controls.Add(_image);
            _panelCenter.Controls.Add(_splitter);
            _panelCenter.Controls.Add(_textBoxDefinition);
            _panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            _panelCenter.Location = new System.Drawing.Point(0, 40);
            _panelCenter.Name = "_panelCenter";
            _panelCenter.Size = new System.Drawing.Size(442, 255);
            _panelCenter.TabIndex = 5;
            // 
            // _image
            // 
            _image.Dock = System.Windows.Forms.DockStyle.Fill;
            _image.Location = new System.Drawing.Point(136, 0);
            _image.Name = "_image";
            _image.Size = new System.Drawing.Size(306, 255);
            _image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            _image.TabIndex = 7;
            _image.TabStop = false;
            // 
            // _splitter
            // 
            _splitter.Enabled = false;
            _splitter.Location = new System.Drawing.Point(128, 0);
            _splitter.MinExtra = 0;
            _splitter.MinSize = 0;
            _splitter.Name = "_splitter";
            _splitter.Size = new System.Drawing.Size(8, 255);
            _splitter.TabIndex = 6;
            _splitter.TabStop = false;
            _splitter.Visible = false;
            // 
            // _textBoxDefinition
            // 
            _textBoxDefinition.Dock = System.Windows.Forms.DockStyle.Left;
            _textBoxDefinition.Enabled = false;
            _textBoxDefinition.Location = new System.Drawing.Point(0, 0);
            _textBoxDefinition.Multiline = true;
            _textBoxDefinition.Name = "_textBoxDefinition";
            _textBoxDefinition.ReadOnly = true;
            _textBoxDefinition.Size = new System.Drawing.Size(128, 255);
            _textBoxDefinition.TabIndex = 5;
            _textBoxDefinition.Text = "Includes: Some includes here, and maybe some there, too.\r\nQuality: Some meaningle" +
                "ss quality data here.";
            _textBoxDefinition.Visible = false;
            // 
            // GraphicForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = _buttonClose;
            this.ClientSize = new System.Drawing.Size(442, 335);
            this.Controls.Add(_panelCenter);
            this.Controls.Add(_panelTopSpace);
            this.Controls.Add(_panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "GraphicForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Graphic";
            _panelButtons.ResumeLayout(false);
            _panelTopSpace.ResumeLayout(false);
            _panelCenter.ResumeLayout(false);
            _panelCenter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_image)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		/// <summary>
		/// Image
		/// </summary>
		public Image Image 
		{
			set
			{
				// The previous bitmap is disposed even when the new value is null, and then it
				// is removed from the picture box in that case.
				if (_image.Image != null)
				{
					_image.Image.Dispose();
					_image.Image = null;
				}

				if (value != null)
				{
					_image.Image = value;
					SizeForm();
				}
			}
			get
			{
				return _image.Image;
			}
		} // Image

		/// <summary>
		/// Includes
		/// </summary>
		public string Includes
		{
			set
			{
				_includes = value;
				SetDefText();
			}
		} // Includes

		/// <summary>
		/// Excludes
		/// </summary>
		public string Excludes
		{
			set
			{
				_excludes = value;
				SetDefText();
			}
		} // Excludes

		/// <summary>
		/// Quality
		/// </summary>
		public string Quality
		{
			set
			{
				_quality = value;
				SetDefText();
			}
		} // Quality

		/// <summary>
		/// Reference
		/// </summary>
		public string Reference
		{
			set
			{
				_reference = value;
				SetDefText();
			}
		} // Reference

		/// <summary>
		/// Notes
		/// </summary>
		public string Notes
		{
			set
			{
				_notes = value;
				SetDefText();
			}
		} // Notes

		/// <summary>
		/// ImageName
		/// </summary>
		public string ImageName
		{
			set
			{
				System.IO.MemoryStream ms;

				if (Xm8State != null)
				{
					// If the lookup fails, the current image and form size stay as they were.
					if (Xm8State.Xm8Tables.Graphics.SelectGraphic(GraphicsInfo.TypeEnum.PriceListItem, value, out ms))
					{
						try
						{
							// The bitmap is copied because an image from Image.FromStream needs
							// its stream kept open, and the stream is closed below.
							using (Image img = Image.FromStream(ms))
								Image = new Bitmap(img);
						}
						catch (Exception)
						{
							// do not render
						}
						finally
						{
							// Closing happens even when decoding throws; the exception is
							// swallowed and the image is left unchanged.
							ms.Close();
						}
					}
				}
			}
		} // ImageName

		/// <summary>
		/// ShowDefinition
		/// </summary>
		public bool ShowDefinition
		{
			set
			{
				_showDef = value;
			}
			get
			{
				return _showDef;
			}
		} // ShowDefinition

		/// <summary>
		/// OnClose
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClose(object sender, EventArgs e)
		{
			Close();
		} // OnClose

		/// <summary>
		/// OnPrint
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPrint(object sender, EventArgs e)
		{
		} // OnPrint

		/// <summary>
		/// SetDefText
		/// </summary>
		private void SetDefText()
		{
			// Lines are always built in this fixed order: includes, excludes, quality, reference,
			// notes.
			List<string> list = new List<string>();

			AddIfExists( RS.PROJPLSHARED_UI_INCLUDES, _includes, list );
			AddIfExists( RS.PROJPLSHARED_UI_EXCLUDES, _excludes, list );
			AddIfExists( RS.PROJPLSHARED_UI_QUALITY, _quality, list );
			AddIfExists( RS.PROJPLSHARED_UI_REFERENCE, _reference, list );
			AddIfExists( RS.PROJPLSHARED_UI_NOTES, _notes, list );

			_textBoxDefinition.Lines = list.ToArray();
		} // SetDefText

		/// <summary>
		/// AddIfExists
		/// </summary>
		/// <param name="prepend"></param>
		/// <param name="val"></param>
		/// <param name="list"></param>
		private void AddIfExists(string prepend, string val, List<string> list)
		{
			// Null or empty values add no line. For example, with only Quality set to "B", the
			// result is the single line quality label plus " B".
			if (!string.IsNullOrEmpty(val))
				list.Add(prepend + " " + val);
		} // AddIfExists

		/// <summary>
		/// SizeForm
		/// </summary>
		private void SizeForm()
		{
			int width = _image.Width;
			int height = _image.Height;

			if (_image.Image != null)
			{
				// The image's own pixel size is used, and the picture box stretches to the new
				// client size.
				width = _image.Image.Width;
				height = _image.Image.Height;
			}
		
			// With the definition shown, a 300x200 image gives 300+128+8 = 436 wide and 200+40+40
			// = 280 high.
			if (_showDef)
			{
				_panelButtons.Dock = DockStyle.Bottom;
				width  += _textBoxDefinition.Width + _splitter.Width;
				height += _panelButtons.Height + _panelTopSpace.Height;
			}
			else
			{
				// The button panel is undocked, so it no longer reserves a bottom strip and the
				// client area equals the image size.
				_panelButtons.Dock = DockStyle.None;
			}
			_panelTopSpace.Visible		= _showDef;
			_textBoxDefinition.Visible	= _showDef;
			_splitter.Visible			= _showDef;
			ClientSize = new Size(width, height);
		} // SizeForm
	}
}
