/*
 * Wizard page that picks one of four install kinds and, for every kind but Local, a data folder.
 * Initialize must run once after construction: it stores the shared business object and error
 * callbacks, sets texts, preselects a kind, then applies the visibility rule. Each radio or text
 * change recomputes whether the host may enable Next, through the EnableNext event. DoNext writes
 * the chosen kind and path into the business object, lets it validate them, and reports the first
 * failure through the error callback.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace xiwrapper
{
	internal class TypeControl : UserControl
	{
		/// <summary>
		/// Raised with whether Next may be enabled; it is invoked without a null check, so a
		/// handler must be attached before Initialize, whose InitControls and TypeChanged both
		/// raise it.
		/// </summary>
		internal event EnableNextHandler EnableNext;

		/// <summary>
		/// Read from the radio buttons each time: Both, Network and Workstation are checked in
		/// turn, and Local is the fallback when none of them is checked.
		/// </summary>
		InstallTypeEnum InstallType
		{
			get
			{
				if (_radioButtonBoth.Checked) return InstallTypeEnum.Both;
				if (_radioButtonNetwork.Checked) return InstallTypeEnum.Network;
				if (_radioButtonWorkstation.Checked) return InstallTypeEnum.Workstation;
				return InstallTypeEnum.Local;
			}
		}

		InstallWrapperBusi _busi;

		#region local variables

		SetErrorHandler _setErrorFunction;
		ClearErrorHandler _clearErrorFunction;

		/// <summary>
		/// Tag value marking a control hidden by ShowControl; ValidateDataPath reads it rather than
		/// Visible, since Visible also reports false whenever a parent is not shown.
		/// </summary>
		const string HIDDEN_TAG = "Hidden";

		#endregion

		#region constructors

		internal TypeControl()
		{
			InitializeComponent();
		}

		internal void Initialize(InstallWrapperBusi busi, SetErrorHandler setErrorFunction, ClearErrorHandler clearErrorFunction)
		{
			InstallWrapper.SetControlColors(this);

			_busi = busi;

			_setErrorFunction = setErrorFunction;
			_clearErrorFunction = clearErrorFunction;

			InitLanguage();

			InitControls();

			// Needed because InitControls may leave Local checked as it already was, which raises
			// no CheckedChanged and would skip the visibility rule.
			TypeChanged();
		}

		void InitLanguage()
		{
			_labelInstallType.Text = XiWrapper.Res.RC.GetStr("INSTALL_TYPE");
			_radioButtonLocal.Text = XiWrapper.Res.RC.GetStr("LOCAL_INSTALL");
			_radioButtonNetwork.Text = XiWrapper.Res.RC.GetStr("NETWORK_INSTALL");
			_radioButtonWorkstation.Text = XiWrapper.Res.RC.GetStr("WORKSTATION_INSTALL");
			_radioButtonBoth.Text = XiWrapper.Res.RC.GetStr("LOCAL_AND_WORKSTATION_INSTALL");
			_labelDataPath.Text = XiWrapper.Res.RC.GetStr("DATA_PATH");
		}

		void InitControls()
		{
			// A previous install fixes the page: IsWorkstation true selects Network, false or
			// unknown selects Local, its data path is shown, and every input is disabled.
			if (_busi.HasPreviousInstall)
			{
				if (_busi.PreviousInstall.IsWorkstation.HasValue && _busi.PreviousInstall.IsWorkstation.Value)
				{
					_radioButtonNetwork.Checked = true;
				}
				else
				{
					_radioButtonLocal.Checked = true;
				}
				_textBoxDataPath.Text = _busi.PreviousInstall.BaseDataPath ?? string.Empty;

				_radioButtonBoth.Enabled = false;
				_radioButtonLocal.Enabled = false;
				_radioButtonNetwork.Enabled = false;
				_radioButtonWorkstation.Enabled = false;

				_textBoxDataPath.Enabled = false;
				_btnBrowse.Enabled = false;
			}
			else
			{
				switch (_busi.InstallType)
				{
					case InstallTypeEnum.Local:
						_radioButtonLocal.Checked = true;
						break;
					case InstallTypeEnum.Both:
						_radioButtonBoth.Checked = true;
						break;
					case InstallTypeEnum.Network:
						_radioButtonNetwork.Checked = true;
						break;
					case InstallTypeEnum.Workstation:
						_radioButtonWorkstation.Checked = true;
						break;
				}
			}
		}

		#endregion

		#region ui helper functions

		static void ShowControl(bool show, Control control)
		{
			control.Visible = show;
			control.Tag = show ? null : HIDDEN_TAG;
		}

		void TypeChanged()
		{
			// Local hides the path row and allows Next at once; other kinds show it and allow Next
			// only for non-empty text, e.g. Network with an empty box gives EnableNext(false).
			var show = InstallType != InstallTypeEnum.Local;
			ShowControl(show, _labelDataPath);
			ShowControl(show, _textBoxDataPath);
			ShowControl(show, _btnBrowse);
			if (InstallType == InstallTypeEnum.Local)
			{
				EnableNext.Invoke(true);
			}
			else
			{
				EnableNext.Invoke(_textBoxDataPath.Text.Length > 0);
			}
		}

		#endregion

		#region field validation functions

		bool ValidateInstallType(out string reason)
		{
			// The selection is stored in the business object before validating, so it holds the
			// new kind even when validation fails.
			_busi.InstallType = InstallType;

			if (!_busi.ValidateInstallType(_labelInstallType.Text, out reason))
			{
				return false;
			}

			reason = null;
			return true;
		}

		bool ValidateDataPath(out string reason)
		{
			string path;
			// A hidden path box (Local) is replaced by the business default, so text left in the
			// box from an earlier kind is not submitted.
			if (_textBoxDataPath.Tag as string == HIDDEN_TAG)
			{
				path = _busi.DefaultBaseDataPath;
			}
			else
			{
				path = _textBoxDataPath.Text;
			}

			_busi.SetBaseDataPath(path);

			if (!_busi.ValidateBaseDataPath(_labelDataPath.Text, out reason))
			{
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Checks the kind before the path and stops at the first failure; the error goes on the
		/// matching label, focus on the selected radio button or the path box; all outs are null on
		/// success.
		/// </summary>
		bool ValidateAllFields(out Control errorControl, out Control focusControl, out string reason)
		{
			if (!ValidateInstallType(out reason))
			{
				errorControl = _labelInstallType;
				switch (InstallType)
				{
					case InstallTypeEnum.Network:
						focusControl = _radioButtonNetwork;
						break;
					case InstallTypeEnum.Workstation:
						focusControl = _radioButtonWorkstation;
						break;
					case InstallTypeEnum.Both:
						focusControl = _radioButtonBoth;
						break;
					default:
						focusControl = _radioButtonLocal;
						break;

				}
				return false;
			}

			if (!ValidateDataPath(out reason))
			{
				errorControl = _labelDataPath;
				focusControl = _textBoxDataPath;
				return false;
			}

			reason = null;
			errorControl = null;
			focusControl = null;

			return true;
		}

		#endregion

		#region next, back, finish

		/// <summary>
		/// On success the kind and path already sit in the business object.
		/// </summary>
		internal bool DoNext()
		{
			Control eControl, fControl;
			string reason;
			if (!ValidateAllFields(out eControl, out fControl, out reason))
			{
				OnSetError(_inputErr, eControl, reason, fControl);
				return false;
			}

			return true;
		}

		#endregion

		#region setting control error indicators

		/// <summary>
		/// Both callbacks are optional; a null handler makes setting or clearing an error do
		/// nothing.
		/// </summary>
		void OnSetError(ErrorProvider provider, Control control, string error, Control focusControl)
		{
			if (_setErrorFunction != null)
			{
				_setErrorFunction(provider, control, error, focusControl);
			}
		}

		void OnClearError(ErrorProvider provider, Control control)
		{
			if (_clearErrorFunction != null)
			{
				_clearErrorFunction(provider, control);
			}
		}

		#endregion

		#region UI Action Handlers

		/// <summary>
		/// Clears the path error and reapplies the Next rule of TypeChanged without touching
		/// visibility.
		/// </summary>
		void _textBoxDataPath_TextChanged(object sender, EventArgs e)
		{
			OnClearError(_inputErr, _labelDataPath);
			if (InstallType == InstallTypeEnum.Local)
			{
				EnableNext.Invoke(true);
			}
			else
			{
				EnableNext.Invoke(_textBoxDataPath.Text.Length > 0);
			}
		}

		void _btnBrowse_Click(object sender, EventArgs e)
		{
			// The dialog starts at the current text; cancelling leaves it unchanged, accepting
			// raises TextChanged.
			_folderBrowser.SelectedPath = _textBoxDataPath.Text;
			if (_folderBrowser.ShowDialog() == DialogResult.OK)
			{
				_textBoxDataPath.Text = _folderBrowser.SelectedPath;
			}
		}

		/// <summary>
		/// Unchecking the former button also raises CheckedChanged; acting only on the newly
		/// checked one runs TypeChanged once per switch.
		/// </summary>
		void _radioButtonLocal_CheckedChanged(object sender, EventArgs e)
		{
			if (_radioButtonLocal.Checked)
				TypeChanged();
		}

		void _radioButtonNetwork_CheckedChanged(object sender, EventArgs e)
		{
			if (_radioButtonNetwork.Checked)
				TypeChanged();
		}

		void _radioButtonWorkstation_CheckedChanged(object sender, EventArgs e)
		{
			if (_radioButtonWorkstation.Checked)
				TypeChanged();
		}

		void _radioButtonBoth_CheckedChanged(object sender, EventArgs e)
		{
			if (_radioButtonBoth.Checked)
				TypeChanged();
		}

		#endregion

		#region Windows Form Designer generated members

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._radioButtonNetwork = new System.Windows.Forms.RadioButton();
			this._radioButtonBoth = new System.Windows.Forms.RadioButton();
			this._radioButtonLocal = new System.Windows.Forms.RadioButton();
			this._radioButtonWorkstation = new System.Windows.Forms.RadioButton();
			this._labelInstallType = new System.Windows.Forms.Label();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._textBoxDataPath = new System.Windows.Forms.TextBox();
			this._labelDataPath = new System.Windows.Forms.Label();
			this._inputErr = new System.Windows.Forms.ErrorProvider(this.components);
			this._folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this._inputErr)).BeginInit();
			this.SuspendLayout();
			// 
			// _radioButtonNetwork
			// 
			this._radioButtonNetwork.AutoSize = true;
			this._radioButtonNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonNetwork.Location = new System.Drawing.Point(130, 32);
			this._radioButtonNetwork.Name = "_radioButtonNetwork";
			this._radioButtonNetwork.Size = new System.Drawing.Size(65, 17);
			this._radioButtonNetwork.TabIndex = 2;
			this._radioButtonNetwork.TabStop = true;
			this._radioButtonNetwork.Text = "Network";
			this._radioButtonNetwork.UseVisualStyleBackColor = true;
			this._radioButtonNetwork.CheckedChanged += new System.EventHandler(this._radioButtonNetwork_CheckedChanged);
			// 
			// _radioButtonBoth
			// 
			this._radioButtonBoth.AutoSize = true;
			this._radioButtonBoth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonBoth.Location = new System.Drawing.Point(130, 78);
			this._radioButtonBoth.Name = "_radioButtonBoth";
			this._radioButtonBoth.Size = new System.Drawing.Size(132, 17);
			this._radioButtonBoth.TabIndex = 4;
			this._radioButtonBoth.TabStop = true;
			this._radioButtonBoth.Text = "Local and Workstation";
			this._radioButtonBoth.UseVisualStyleBackColor = true;
			this._radioButtonBoth.CheckedChanged += new System.EventHandler(this._radioButtonBoth_CheckedChanged);
			// 
			// _radioButtonLocal
			// 
			this._radioButtonLocal.AutoSize = true;
			this._radioButtonLocal.Checked = true;
			this._radioButtonLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonLocal.Location = new System.Drawing.Point(130, 9);
			this._radioButtonLocal.Name = "_radioButtonLocal";
			this._radioButtonLocal.Size = new System.Drawing.Size(51, 17);
			this._radioButtonLocal.TabIndex = 1;
			this._radioButtonLocal.TabStop = true;
			this._radioButtonLocal.Text = "Local";
			this._radioButtonLocal.UseVisualStyleBackColor = true;
			this._radioButtonLocal.CheckedChanged += new System.EventHandler(this._radioButtonLocal_CheckedChanged);
			// 
			// _radioButtonWorkstation
			// 
			this._radioButtonWorkstation.AutoSize = true;
			this._radioButtonWorkstation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonWorkstation.Location = new System.Drawing.Point(130, 55);
			this._radioButtonWorkstation.Name = "_radioButtonWorkstation";
			this._radioButtonWorkstation.Size = new System.Drawing.Size(82, 17);
			this._radioButtonWorkstation.TabIndex = 3;
			this._radioButtonWorkstation.TabStop = true;
			this._radioButtonWorkstation.Text = "Workstation";
			this._radioButtonWorkstation.UseVisualStyleBackColor = true;
			this._radioButtonWorkstation.CheckedChanged += new System.EventHandler(this._radioButtonWorkstation_CheckedChanged);
			// 
			// _labelInstallType
			// 
			this._labelInstallType.AutoSize = true;
			this._labelInstallType.Location = new System.Drawing.Point(8, 11);
			this._labelInstallType.Name = "_labelInstallType";
			this._labelInstallType.Size = new System.Drawing.Size(61, 13);
			this._labelInstallType.TabIndex = 0;
			this._labelInstallType.Text = "Install Type";
			// 
			// _btnBrowse
			// 
			this._btnBrowse.BackColor = System.Drawing.Color.Transparent;
			this._btnBrowse.BackgroundImage = global::xiwrapper.Properties.Resources.buttonBkg;
			this._btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._btnBrowse.ForeColor = System.Drawing.Color.White;
			this._btnBrowse.Location = new System.Drawing.Point(407, 100);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(27, 22);
			this._btnBrowse.TabIndex = 7;
			this._btnBrowse.Text = "...";
			this._btnBrowse.UseVisualStyleBackColor = true;
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _textBoxDataPath
			// 
			this._textBoxDataPath.Location = new System.Drawing.Point(130, 101);
			this._textBoxDataPath.Name = "_textBoxDataPath";
			this._textBoxDataPath.Size = new System.Drawing.Size(275, 20);
			this._textBoxDataPath.TabIndex = 6;
			this._textBoxDataPath.TextChanged += new System.EventHandler(this._textBoxDataPath_TextChanged);
			// 
			// _labelDataPath
			// 
			this._labelDataPath.AutoSize = true;
			this._labelDataPath.Location = new System.Drawing.Point(8, 104);
			this._labelDataPath.Name = "_labelDataPath";
			this._labelDataPath.Size = new System.Drawing.Size(58, 13);
			this._labelDataPath.TabIndex = 5;
			this._labelDataPath.Text = "Data Path:";
			// 
			// _inputErr
			// 
			this._inputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._inputErr.ContainerControl = this;
			// 
			// TypeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._btnBrowse);
			this.Controls.Add(this._textBoxDataPath);
			this.Controls.Add(this._labelDataPath);
			this.Controls.Add(this._labelInstallType);
			this.Controls.Add(this._radioButtonWorkstation);
			this.Controls.Add(this._radioButtonBoth);
			this.Controls.Add(this._radioButtonNetwork);
			this.Controls.Add(this._radioButtonLocal);
			this.Name = "TypeControl";
			this.Size = new System.Drawing.Size(494, 222);
			((System.ComponentModel.ISupportInitialize)(this._inputErr)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.RadioButton _radioButtonNetwork;
		private System.Windows.Forms.RadioButton _radioButtonBoth;
		private System.Windows.Forms.RadioButton _radioButtonLocal;
		private System.Windows.Forms.RadioButton _radioButtonWorkstation;
		private System.Windows.Forms.Label _labelInstallType;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.TextBox _textBoxDataPath;
		private System.Windows.Forms.Label _labelDataPath;
		private System.Windows.Forms.ErrorProvider _inputErr;
		private System.Windows.Forms.FolderBrowserDialog _folderBrowser;
		private IContainer components;

		#endregion
	}
}
