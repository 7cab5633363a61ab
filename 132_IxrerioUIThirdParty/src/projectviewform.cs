/*
 * Lets the user edit the predecessor order of the estimate's phases in a ProjectView. Initialize
 * keeps the current phases as a snapshot and loads the tree. OK compares the tree's phases with
 * that snapshot and writes them back, marking the estimate changed, only when they differ. Reset
 * reloads the tree from the estimate, and Cancel leaves the estimate as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ThirdParty
{
	public class ProjectViewForm : Xm8Form
	{
		#region Member fields

		private ProjectView _projView;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private EstData _estData;
		private System.Windows.Forms.Button _resetBtn;
		private PhasesLevDoc _origPhases;
		private System.ComponentModel.Container components;

		#endregion

		#region Public methods

		public ProjectViewForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			base.ReplaceLanguage();
		}

		public void Initialize(EstData estData, bool readOnly)
		{
			base.Initialize(estData.Xm8State);
			_estData = estData;
			_projView.ReadOnly = readOnly;
			// Taken before any tree edit so that the OK handler compares the edited phases against
			// the state at opening.
			_origPhases = new PhasesLevDoc(estData.Phases);
			_projView.ResetData(_estData, _estData.Info.ProjCode);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Event handlers

		private void _okBtn_Click(object sender, System.EventArgs e)
		{
			PhasesLevDoc newPhases = _projView.GetPhases();
			// An unchanged tree leaves both the phases and the Changed flag untouched.
			if (XactDoc.IsDifferent(_origPhases, newPhases))
			{
				_estData.Phases = newPhases;
				_estData.Changed = true;
			}
		}

		/// <summary>
		/// Rebuilds from _estData, discarding drags made since the last load.
		/// </summary>
		private void _resetBtn_Click(object sender, System.EventArgs e)
		{
			_projView.ResetData(_estData, _estData.Info.ProjCode);
		}
		#endregion

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectViewForm));
			this._projView = new Ixrerio.UI.ThirdParty.ProjectView();
			this._okBtn = new System.Windows.Forms.Button();
			this._cancelBtn = new System.Windows.Forms.Button();
			this._resetBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _projView
			// 
			this._projView.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._projView.Location = new System.Drawing.Point(0, 0);
			this._projView.Name = "_projView";
			this._projView.ReadOnly = false;
			this._projView.Size = new System.Drawing.Size(350, 298);
			this._projView.TabIndex = 0;
			// 
			// _okBtn
			// 
			this._okBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okBtn.Location = new System.Drawing.Point(356, 8);
			this._okBtn.Name = "_okBtn";
			this._okBtn.TabIndex = 1;
			this._okBtn.Text = "OK";
			this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
			// 
			// _cancelBtn
			// 
			this._cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelBtn.Location = new System.Drawing.Point(356, 36);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.TabIndex = 2;
			this._cancelBtn.Text = "Cancel";
			// 
			// _resetBtn
			// 
			this._resetBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._resetBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._resetBtn.Location = new System.Drawing.Point(356, 88);
			this._resetBtn.Name = "_resetBtn";
			this._resetBtn.TabIndex = 3;
			this._resetBtn.Text = "Reset";
			this._resetBtn.Click += new System.EventHandler(this._resetBtn_Click);
			// 
			// ProjectViewForm
			// 
			this.AcceptButton = this._okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelBtn;
			this.ClientSize = new System.Drawing.Size(436, 300);
			this.Controls.Add(this._resetBtn);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._okBtn);
			this.Controls.Add(this._projView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectViewForm";
			this.Text = "Project View";
			this.Load += new System.EventHandler(this.ProjectViewForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Re-applies fill docking to the tree while the panel's layout is suspended, then runs a
		/// single layout pass with ResumeLayout(true).
		/// </summary>
		private void ProjectViewForm_Load(object sender, System.EventArgs e)
		{
			_projView.MainPanel.SuspendLayout();
			_projView.TreeView.Dock = DockStyle.Fill;
			_projView.TreeView.Width = 0;
			_projView.MainPanel.ResumeLayout(true);
		}
	}
}
