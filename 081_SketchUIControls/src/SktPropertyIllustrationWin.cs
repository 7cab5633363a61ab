/*
 * Owned tool window that shows one illustration image, zoomed to fit, and fades in and out on a 50
 * ms timer. When ApplicationData.NoFade is set it shows and hides at once, and no timer is
 * created. If setting Opacity throws Win32Exception, the window turns fading off for the whole
 * application and goes back to full opacity.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.UI;

namespace Sketch.UI.Controls
{
	public class SktPropertyIllustrationWin : FormBase
	{
		private System.Windows.Forms.Timer _fadeTimer;
		private bool _fadingIn = false;
		internal bool _opacityFailed = false;
		public SktPropertyIllustrationWin()
			: base()
		{
			InitializeComponent();
			// The timer exists only if fading was on at construction; ShowFadeIn and HideFadeOut
			// check NoFade again before they use it.
			if (!ApplicationData.NoFade)
			{
				_fadeTimer = new System.Windows.Forms.Timer();
				_fadeTimer.Interval = 50;
				_fadeTimer.Tick += new EventHandler(FadeTimer_Tick);
			}
			LanguageReplacer.Replace(this);
		}

		public void Initialize([Core.Sys.NotNull] Form form)
		{
			this.Owner = form;
		}

		public Image DisplayImage
		{
			[Core.Sys.NotNull]
			set
			{
				_picBox.Image = value;
			}
		}

		public void ShowFadeIn()
		{
			if (ApplicationData.NoFade)
			{
				base.Show();
			}
			else
			{
				Opacity = 0.0;
				base.Show();
				_fadingIn = true;
				_fadeTimer.Start();
			}
		}

		public void HideFadeOut()
		{
			if (ApplicationData.NoFade)
			{
				base.Hide();
			}
			else
			{
				_fadingIn = false;
				_fadeTimer.Start();
			}
		}

		private void FadeTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// Each tick moves opacity by 0.15. Fading in from 0 passes 0.89 after about six
				// ticks (around 300 ms) and is set to 0.95. Fading out from 0.95 drops below 0.15
				// after six ticks (0.80 … 0.05), is set to 0.10, and the window hides.
				Opacity += _fadingIn ? 0.15 : -0.15;
				if (_fadingIn && Opacity > 0.89)
				{
					Opacity = 0.95;
					_fadeTimer.Stop();
				}
				else if (!_fadingIn && Opacity < 0.15)
				{
					Opacity = 0.10;
					_fadeTimer.Stop();
					base.Hide();
				}
			}
			catch (Win32Exception)
			{
				// Setting NoFade here makes later show and hide calls skip the timer, so the
				// failing opacity change is not tried again.
				_opacityFailed = true;
				ApplicationData.NoFade = true;
				_fadeTimer.Stop();
				// A window that was fading out is still hidden, so the hide request takes effect.
				if (!_fadingIn)
				{
					base.Hide();
				}
				try
				{
					Opacity = 1.0;
				}
				catch (Win32Exception)
				{
					// May need to close this window to prevent wonky hang on exit.
					Close();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Created when the field is initialized, so it exists before InitializeComponent sets it
		/// up.
		/// </summary>
		private PictureBox _picBox = new PictureBox();
		//NOTE: The following procedure is required by the Windows Form Designer
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)_picBox).BeginInit();
			this.SuspendLayout();
			// 
			// _picBox
			// 
			this._picBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._picBox.Location = new System.Drawing.Point(0, 0);
			this._picBox.Name = "_picBox";
			this._picBox.Size = new System.Drawing.Size(220, 220);
			this._picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._picBox.TabIndex = 0;
			this._picBox.TabStop = false;
			// 
			// SktPropertyIllustrationWin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(220, 220);
			this.Controls.Add(this._picBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SktPropertyIllustration";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "";
			((System.ComponentModel.ISupportInitialize)_picBox).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
