/*
 * Wizard page that lists versions as checkable tree nodes with their profiles as children, and
 * turns the checked nodes into the selection handed to the business object. Express mode shows the
 * tree read-only with default checks; Advanced lets the user toggle nodes whose NodeTag allows it.
 * Every reload rebuilds all nodes from the business data, so manual checks are lost when the mode
 * or the unavailable-versions link changes. DoNext copies the checked versions and profiles, lets
 * the business object validate them and records the mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace xiwrapper
{
	internal class VersionsControl : UserControl
	{
		InstallWrapperBusi _busi;

		SetErrorHandler _setErrorFunction;
		ClearErrorHandler _clearErrorFunction;

		/// <summary>
		/// The link text doubles as the state: true while it offers to exclude, i.e. while
		/// unavailable versions are shown.
		/// </summary>
		bool IncludeUnavailable
		{
			get { return _linkLabelVersions.Text == XiWrapper.Res.RC.GetStr("EXCLUDE_UNAVAILABLE"); }
			set { _linkLabelVersions.Text = value == false ? XiWrapper.Res.RC.GetStr("INCLUDE_UNAVAILABLE") : XiWrapper.Res.RC.GetStr("EXCLUDE_UNAVAILABLE"); }
		}

		internal VersionsControl()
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

			IncludeUnavailable = false;
			_linkLabelVersions.Hide();

			// A Network install forces Advanced mode; the explicit MethodChanged below loads the
			// tree also when no radio button changed.
			if (_busi.InstallType == InstallTypeEnum.Network)
			{
				_rbAdvance.Checked = true;
				_rbExpress.Enabled = false;
			}
			MethodChanged();
		}

		void InitLanguage()
		{
			_rbExpress.Text = XiWrapper.Res.RC.GetStr("EXPRESS_DESC");
			_rbAdvance.Text = XiWrapper.Res.RC.GetStr("ADVANCED_DESC");
		}

		/// <summary>
		/// enable is false in Express mode and greys every node; unavailable versions are counted
		/// even when skipped so the link can appear.
		/// </summary>
		void LoadTreeNodes(bool enable, bool includeUnavailable)
		{
			_treeView.Nodes.Clear();

			int unavailCount = 0;
			bool selection = false;
			Xm8Version largestAvailable = null;

			// Loop through the versions backwards
			foreach (var versionPair in _busi.XactNetVersions.Reverse())
			{
				var version = versionPair.Value;
				if (!version.Available)
				{
					unavailCount++;
					if (includeUnavailable == false)
						continue;
				}

				string dispText = versionPair.Value.GetDisplayText(_busi.VersionLookupList);
				var tagText = dispText;

				// The node text gets the extra text in parentheses while the tag keeps the bare
				// display text used for matching: display text A with extra text B shows as "A
				// (B)" and is matched as "A".
				if (!string.IsNullOrEmpty(version.ExtraText))
					tagText += String.Format(" ({0})", version.ExtraText);

				var node = _treeView.Nodes.Add(tagText);
				node.ForeColor = (enable && version.Available) ? System.Drawing.Color.Black : System.Drawing.Color.DarkGray;

				// Only available versions get a tag, so unavailable version nodes cannot be
				// toggled by the user and GetSelectedVersions ignores them.
				if (version.Available)
				{
					node.Tag = new NodeTag(dispText, true);

					// Updated before the profiles below, so ProfileEnabled compares against the
					// largest available version met so far, the current one included.
					if (largestAvailable == null || version.CompareTo(largestAvailable) > 0)
						largestAvailable = version;
				}

				node.Checked = version.CheckedByDefault;
				selection |= node.Checked;

				// Sorts the business object's own profile list in place.
				versionPair.Value.Profiles.Sort();

				// Loop through the profiles
				foreach (var profilePair in versionPair.Value.Profiles)
				{
					if (profilePair.Code == "00")
						continue;

					bool check, canChangeCheck, enabled = true;
					enabled = ProfileEnabled(version, profilePair, largestAvailable, out check, out canChangeCheck);

					// Untagged (disabled) profiles cannot be toggled; locked ones carry a tag with
					// CanChangeCheck false and are drawn gray.
					var no = node.Nodes.Add(profilePair.Name);
					no.Checked = check;
					if (enabled)
						no.Tag = new NodeTag(dispText, canChangeCheck);
					no.ForeColor = canChangeCheck ? node.ForeColor : System.Drawing.Color.DarkGray;
				}
			}

			// With nothing unavailable the link has no use, so the state resets to excluded and
			// the link hides.
			if (unavailCount > 0)
			{
				_linkLabelVersions.Show();
			}
			else
			{
				IncludeUnavailable = false;
				_linkLabelVersions.Hide();
			}
		}

		/// <summary>
		/// A profile is locked when its version equals an existing network install's (unless the
		/// kind is Both) or, with a previous install, the largest available version. Locked
		/// profiles are checked only when already installed and disabled otherwise; unlocked ones
		/// are checked if the version is available and checked by default.
		/// </summary>
		bool ProfileEnabled(Xm8Version version, Profile profile, Xm8Version largestAvailable, out bool check, out bool canChangeCheck)
		{
			bool enabled = version.Available;
			canChangeCheck = true;

			if (_busi.HasNetworkInstall && _busi.InstallType != InstallTypeEnum.Both && _busi.NetworkInstall.Version.CompareTo(version) == 0)
			{
				canChangeCheck = false;
			}

			if (_busi.HasPreviousInstall && version.CompareTo(largestAvailable) == 0)
			{
				canChangeCheck = false;
			}

			if (!canChangeCheck)
			{
				check = _busi.ExistingInstall.InstalledProfiles.ContainsKey(profile.ID);
				if (!check)
					enabled = false;
			}
			else
			{
				check = enabled && version.CheckedByDefault;
			}

			return enabled;
		}

		bool ValidateInstallVersions(out string reason)
		{
			_busi.SetSelectedVersions(GetSelectedVersions());
			if (!_busi.ValidateSelectedVersions(out reason))
			{
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Each tagged, checked version node is matched by display text to the first version with
		/// that text and copied with major, minor and unassigned licenses, plus copies of the
		/// profiles whose names match its checked children.
		/// </summary>
		Xm8VersionList GetSelectedVersions()
		{
			var ret = new Xm8VersionList();

			foreach (TreeNode vnode in _treeView.Nodes)
			{
				var info = vnode.Tag as NodeTag;
				if (info == null)
					continue;

				if (!vnode.Checked)
					continue;

				foreach (var version in _busi.XactNetVersions)
				{
					if (info.Text == version.Value.GetDisplayText(_busi.VersionLookupList))
					{
						var newVersion = new Xm8Version(version.Value.Major, version.Value.Minor)
						{
							UnassignedLicenses = version.Value.UnassignedLicenses
						};

						ret.Add(newVersion.Key, newVersion);

						// Now loop through the profiles
						foreach (TreeNode pnode in vnode.Nodes)
						{
							if (!pnode.Checked)
								continue;

							var profiles = newVersion.Profiles;
							foreach (var profile in version.Value.Profiles)
							{
								if (pnode.Text == profile.Name)
								{
									var newProfile = new Profile(profile.ID,
										profile.Application, profile.Code,
										profile.Name, profile.Folder);
									profiles.AddOrUpdate(newProfile);
									break;
								}
							}
						}
						break;
					}
				}
			}
			return ret;
		}

		internal bool DoNext()
		{
			string reason;
			if (!ValidateInstallVersions(out reason))
			{
				// The error marks whichever mode button is selected, with no focus target;
				// Advanced is stored only after validation succeeds.
				var control = _rbAdvance.Checked ? (Control)_rbAdvance : (Control)_rbExpress;
				OnSetError(_inputErr, control, reason, null);
				return false;
			}

			_busi.Advanced = _rbAdvance.Checked;

			return true;
		}

		static bool AllChildrenNodesUnchecked(TreeNode p)
		{
			foreach (TreeNode n in p.Nodes)
			{
				if (n.Checked)
					return false;
			}

			return true;
		}

		void MethodChanged()
		{
			LoadTreeNodes(_rbExpress.Checked == false, IncludeUnavailable);
			OnClearError(_inputErr, _rbExpress);
			OnClearError(_inputErr, _rbAdvance);
		}

		static bool CanChangeNodeCheck(TreeNode node)
		{
			var tag = node.Tag as NodeTag;
			return tag != null && tag.CanChangeCheck;
		}

		/// <summary>
		/// Changes made by code honour the same lock as clicks: untagged or locked nodes keep their
		/// state.
		/// </summary>
		static void CheckNode(TreeNode node, bool check)
		{
			if (CanChangeNodeCheck(node))
				node.Checked = check;
		}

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

		#region UI action handlers

		/// <summary>
		/// A switch raises CheckedChanged on both buttons, so the tree is reloaded twice.
		/// </summary>
		void _rbExpress_CheckedChanged(object sender, EventArgs e)
		{
			MethodChanged();
		}

		void _rbAdvance_CheckedChanged(object sender, EventArgs e)
		{
			MethodChanged();
		}

		void _treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			// Only user actions are filtered; changes made by code report TreeViewAction.Unknown
			// and pass, so Express mode still shows default checks.
			if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
			{
				if (_rbExpress.Checked || !CanChangeNodeCheck(e.Node))
				{
					e.Cancel = true;
				}
			}
		}

		void _treeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// The same filter stops the CheckNode calls below, which raise AfterCheck with
			// TreeViewAction.Unknown, from cascading further.
			if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
			{
				// If the node was checked, then make sure all of its children are also checked/unchecked.
				foreach (TreeNode node in e.Node.Nodes)
				{
					CheckNode(node, e.Node.Checked);
				}

				// If the node was checked and has a parent, then make sure the parent is checked.
				if (e.Node.Checked && e.Node.Parent != null)
				{
					CheckNode(e.Node.Parent, true);
				}
				else if ((e.Node.Nodes == null || e.Node.Nodes.Count == 0))
				{
					// The node being clicked is a child.
					if (e.Node.Parent != null && AllChildrenNodesUnchecked(e.Node.Parent))
						CheckNode(e.Node.Parent, false);
				}
			}

			OnClearError(_inputErr, _rbExpress);
			OnClearError(_inputErr, _rbAdvance);
		}

		void _linkLabelVersions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Rebuilding resets all checks to their defaults.
			IncludeUnavailable = !IncludeUnavailable;
			LoadTreeNodes(_rbExpress.Checked == false, IncludeUnavailable);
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
			this._rbExpress = new System.Windows.Forms.RadioButton();
			this._rbAdvance = new System.Windows.Forms.RadioButton();
			this._inputErr = new System.Windows.Forms.ErrorProvider(this.components);
			this._linkLabelVersions = new System.Windows.Forms.LinkLabel();
			this._treeView = new xiwrapper.InsTreeView();
			((System.ComponentModel.ISupportInitialize)(this._inputErr)).BeginInit();
			this.SuspendLayout();
			// 
			// _rbExpress
			// 
			this._rbExpress.AutoSize = true;
			this._rbExpress.Checked = true;
			this._rbExpress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._rbExpress.Location = new System.Drawing.Point(3, 3);
			this._rbExpress.Name = "_rbExpress";
			this._rbExpress.Size = new System.Drawing.Size(62, 17);
			this._rbExpress.TabIndex = 0;
			this._rbExpress.TabStop = true;
			this._rbExpress.Text = "Express";
			this._rbExpress.UseVisualStyleBackColor = true;
			this._rbExpress.CheckedChanged += new System.EventHandler(this._rbExpress_CheckedChanged);
			// 
			// _rbAdvance
			// 
			this._rbAdvance.AutoSize = true;
			this._rbAdvance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._rbAdvance.Location = new System.Drawing.Point(3, 26);
			this._rbAdvance.Name = "_rbAdvance";
			this._rbAdvance.Size = new System.Drawing.Size(74, 17);
			this._rbAdvance.TabIndex = 1;
			this._rbAdvance.TabStop = true;
			this._rbAdvance.Text = "Advanced";
			this._rbAdvance.UseVisualStyleBackColor = true;
			this._rbAdvance.CheckedChanged += new System.EventHandler(this._rbAdvance_CheckedChanged);
			// 
			// _inputErr
			// 
			this._inputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._inputErr.ContainerControl = this;
			// 
			// _linkLabelVersions
			// 
			this._linkLabelVersions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._linkLabelVersions.AutoSize = true;
			this._linkLabelVersions.Location = new System.Drawing.Point(29, 293);
			this._linkLabelVersions.Name = "_linkLabelVersions";
			this._linkLabelVersions.Size = new System.Drawing.Size(140, 13);
			this._linkLabelVersions.TabIndex = 3;
			this._linkLabelVersions.TabStop = true;
			this._linkLabelVersions.Text = "Show versions for all profiles";
			this._linkLabelVersions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelVersions_LinkClicked);
			// 
			// _treeView
			// 
			this._treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._treeView.CheckBoxes = true;
			this._treeView.Location = new System.Drawing.Point(21, 49);
			this._treeView.Name = "_treeView";
			this._treeView.Size = new System.Drawing.Size(360, 237);
			this._treeView.TabIndex = 2;
			this._treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this._treeView_AfterCheck);
			this._treeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this._treeView_BeforeCheck);
			// 
			// VersionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._linkLabelVersions);
			this.Controls.Add(this._treeView);
			this.Controls.Add(this._rbAdvance);
			this.Controls.Add(this._rbExpress);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "VersionsControl";
			this.Size = new System.Drawing.Size(657, 313);
			((System.ComponentModel.ISupportInitialize)(this._inputErr)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.RadioButton _rbExpress;
		private System.Windows.Forms.RadioButton _rbAdvance;
		private InsTreeView _treeView;
		private System.Windows.Forms.ErrorProvider _inputErr;
		private System.Windows.Forms.LinkLabel _linkLabelVersions;
		private IContainer components;

		#endregion

	}

	/// <summary>
	/// Attached to nodes the user may act on; Text is the bare display text used to find the
	/// version again, CanChangeCheck says whether clicks may toggle the node.
	/// </summary>
	class NodeTag
	{
		internal readonly string Text;
		internal readonly bool CanChangeCheck;

		internal NodeTag(string text, bool canChangeCheck)
		{
			Text = text;
			CanChangeCheck = canChangeCheck;
		}
	}
}
