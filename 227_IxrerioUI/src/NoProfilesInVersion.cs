/*
 * A dialog shown when no live profile, or only some, uses the current version: it lists in a tree
 * the other versions that hold live profiles, and shows support details and an optional uninstall
 * hint. The caller constructs it and must call Initialize before showing it. Initialize loads
 * ProfileVersionData, fills the labels, removes the uninstall group when the version is not
 * historical, and hands the data to FillVersions. The someProfilesStyle flag, kept in a field,
 * changes the title, the message and which profiles FillVersions lists. The link runs the profile
 * version manager, and the buttons close the dialog with OK or Abort.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Busi;
using Core.Data;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Interface.ITables;

using Core.UI;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.UI.Low;
using Ixrerio.UI.DataTransfer;


namespace Ixrerio.UI
{
	/// <summary>
	/// Form that is displayed when no profiles are found that use the current version.
	/// </summary>
	public class NoProfilesInVersion : Xm8Form
	{
		/// <summary>
		/// When true, FillVersions leaves out installed profiles and may list current-version
		/// profiles under the current actual version.
		/// </summary>
		private bool _someProfilesStyle = false;
		/// <summary>
		/// Kept from Initialize for the version manager and the shutdown check in the link handler.
		/// </summary>
		private XfrDelegates _xfrDelegates;
		private System.Windows.Forms.GroupBox _groupBox;
		private System.Windows.Forms.Button _buttonExit;
		private System.Windows.Forms.Button _buttonInstall;
		private System.Windows.Forms.LinkLabel _linkLabelManager;
		private System.Windows.Forms.Label _labelSupport;
		private System.Windows.Forms.Label _labelMessage;
		private System.Windows.Forms.Label _labelAddrPrompt;
		private System.Windows.Forms.Label _labelCDKeyPrompt;
		private System.Windows.Forms.GroupBox _groupBoxSupport;
		private System.Windows.Forms.Label _labelAddr;
		private System.Windows.Forms.Label _labelCDKey;
		private System.Windows.Forms.GroupBox _groupBoxUninstall;
		private System.Windows.Forms.Label _labelUninstall;
		private System.Windows.Forms.TreeView _treeViewVersions;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public NoProfilesInVersion()
		{
			InitializeComponent();

			// Replace the language.
			ReplaceLanguage();
		}

		/// <summary>
		/// If versionData.Load fails, this returns false with Load's reason and leaves the labels
		/// at their designer text; on success reason is null.
		/// </summary>
		public bool Initialize(Interface.ITables.IXm8State xm8State, XfrDelegates xfrDelegates, bool someProfilesStyle, [CanBeNull] out string reason)
		{
			// Set our state object.
			Initialize(xm8State);
			_xfrDelegates = xfrDelegates;
			_someProfilesStyle = someProfilesStyle;

			// Load the version data.
			ProfileVersionData versionData = new ProfileVersionData();
			if (!versionData.Load(this.Xm8State, out reason))
			{
				return false;
			}

			// Display different messages.
			if (someProfilesStyle)
			{
				this.Text = RS.OTHER_PROFILES_FOUND;
			}
			string currDisplay = versionData.StoredOrActualToDisplay(VersionData.CurrentVersionStoredValue, null);
			_labelMessage.Text = (someProfilesStyle) ? RS.SOME_PROFILES_FOR_OTHER_VERSIONS(currDisplay) : RS.NO_PROFILES_FOR_THIS_VERSION(currDisplay);
			// The designer text of _labelSupport holds a {0} placeholder, which this fills with
			// the support URL.
			_labelSupport.Text = string.Format(_labelSupport.Text, Core.Data.Urls.GetURL(UrlEnum.Support));
			_labelCDKey.Text = IniFileRecord.FormatCDKey(IniFileRecord.GetCDKey(xm8State.CoreTables));
			_labelUninstall.Text = (someProfilesStyle) ? string.Empty : RS.NO_PROFILES_MAY_WANT_TO_UNINSTALL(versionData.StoredOrActualToDisplay(VersionData.CurrentVersionStoredValue, null));

			bool usingTempAddr;
			// A null address shows as empty, and a temporary address gets the translated marker
			// appended in parentheses.
			_labelAddr.Text = IniFileRecord.GetXactNetAddress(xm8State.CoreTables, out usingTempAddr) ?? string.Empty;
			if (usingTempAddr)
			{
				_labelAddr.Text += string.Format(" ({0})", Core.Data.Res.RS.TEMPORARY);
			}

			// Show the uninstall information only for historical versions.
			if (!VersionData.IsHistoricalVersion)
			{
				// Remove the uninstall group.
				int heightChange = _groupBoxUninstall.Height;
				_groupBoxUninstall.Hide();

				// Shrink.
				AnchorStyles assAnchor = _groupBox.Anchor;
				AnchorStyles supportAnchor = _groupBoxSupport.Anchor;

				// The groups are anchored to the bottom, so they are pinned Top|Left while the
				// form shrinks and then restored. For example, with the uninstall group 51 high,
				// the form loses 51 and the bottom-anchored Exit button moves up from 324 to 273,
				// just under the support group that ends at 262.
				_groupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				_groupBoxSupport.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				this.Height -= heightChange;
				_groupBox.Anchor = assAnchor;
				_groupBoxSupport.Anchor = supportAnchor;
			}

			FillVersions(versionData);

			// Success.
			reason = null;
			return true;
		}

		/// <summary>
		/// Builds a sorted map from version display text to sorted profile names, then rebuilds the
		/// tree from it. Only live profiles with a shared record that is not a system profile and
		/// belongs to Estimating are considered.
		/// </summary>
		private void FillVersions(ProfileVersionData versionData)
		{
			SysSortedList<string, SysSortedList<string>> versions = new SysSortedList<string, SysSortedList<string>>();

			// Look through all live profiles.
			LiveProfileDoc liveProfile;
			if (versionData.LastLive != null && versionData.LastLive.LiveProfiles.GetFirst(out liveProfile))
			{
				// Filled only in some-profiles style, with translated names of valid, non-system
				// installed profiles; any live profile with one of these names is left out of the
				// tree.
				SysDictionary<string> existingProfiles = new SysDictionary<string>();

				// Add any trial profiles for this version as an existing profile,
				// since this version was live.
				if (_someProfilesStyle)
				{
					IEnumerable<JoinedProfileRecord> profileRecs = this.CoreState.CoreTables.GetInstalledProfileRecs(this.Xm8State.Application, false, false);
					foreach (JoinedProfileRecord jProfRec in profileRecs)
					{
						if (jProfRec.IsValid(false) && !jProfRec.Profile.IsSystemProfile)
						{
							string profName = Language.GetTranslatedProfileName(jProfRec.Profile.Name);
							existingProfiles.AddIfNotExists(profName);
						}
					}
				}

				do
				{
					SharedProfileRecord sharedProfRec;
					if (versionData.SharedRecs.TryGetValue(liveProfile.ID, out sharedProfRec)
						&& !sharedProfRec.IsSystemProfile
						&& (sharedProfRec.Application == ApplicationEnum.Estimating))
					{
						// Find out what version to display.
						string displayKey = null;
						if (liveProfile.StoredVersion == VersionData.CurrentVersionStoredValue)
						{
							// Stays empty when the profile has no allowed-version document, and
							// otherwise tracks the highest actual version in it.
							string veryLatestActualVersion = string.Empty;
							ProfileVersionDoc profileAllowedVersions = versionData.CurrentAllowed.GetProfileVersionDoc(liveProfile.ID);
							bool allowedVersionIsCurrent = false;
							AllowedVersionDoc allowedVersion = new AllowedVersionDoc();

							if (profileAllowedVersions != null
								&& profileAllowedVersions.AllowedVersions.GetFirst(out allowedVersion))
							{
								do
								{
									if (VersionData.CompareVersions(allowedVersion.ActualVersion, veryLatestActualVersion) > 0)
									{
										veryLatestActualVersion = allowedVersion.ActualVersion;
									}

									// Set when any allowed version equals the current actual
									// version, whatever the order of the list.
									if (VersionData.CompareVersions(allowedVersion.ActualVersion, VersionData.CurrentVersionActualValue) == 0)
									{
										allowedVersionIsCurrent = true;
									}
								}
								while(profileAllowedVersions.AllowedVersions.GetNext(ref allowedVersion));
							}

							// Profiles stored at the current version get a key in only two cases;
							// otherwise displayKey stays null and the profile is skipped.
							if (_someProfilesStyle && (allowedVersionIsCurrent != false))
							{
								displayKey = versionData.StoredOrActualToDisplay(VersionData.CurrentVersionActualValue, null);
							}
							else if (VersionData.CompareVersions(veryLatestActualVersion, versionData.StoredToActualVersion(liveProfile.StoredVersion)) > 0)
							{
								displayKey = versionData.StoredOrActualToDisplay(veryLatestActualVersion, null);
							}
						}
						else
						{
							displayKey = versionData.StoredOrActualToDisplay(liveProfile.StoredVersion, null);
						}

						// Add the profile to the lookup.
						if (displayKey != null)
						{
							string profName = Language.GetTranslatedProfileName(versionData.GetProfileName(liveProfile.ID));

							// Names are compared after translation, so one name can appear under
							// several versions but only once under each.
							if (!existingProfiles.Contains(profName))
							{
								SysSortedList<string> profList;
								if (!versions.TryGetValue(displayKey, out profList))
								{
									profList = new SysSortedList<string>();
									versions.Add(displayKey, profList);
								}

								if (!profList.Contains(profName))
								{
									profList.Add(profName);
								}
							}
						}
					}
				}
				while (versionData.LastLive.LiveProfiles.GetNext(ref liveProfile));
			}

			// Clear the nodes.
			_treeViewVersions.Nodes.Clear();

			// Add the nodes.
			foreach (KeyValuePair<string, SysSortedList<string>> versionPair in versions)
			{
				TreeNode versionPairNode = new TreeNode(versionPair.Key);
				foreach (string profileName in versionPair.Value)
				{
					versionPairNode.Nodes.Add(profileName);
				}

				_treeViewVersions.Nodes.Add(versionPairNode);
			}
		}

		/// <summary>
		/// Loads the manager and, only if that works, reconciles versions. A shutdown detected
		/// after reconciling closes the dialog with Abort. Errors are shown only when a non-empty
		/// reason comes back.
		/// </summary>
		private void _linkLabelVersionManager_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Run the profile version manager.
			ProfileVersionManager profVersMgr = new ProfileVersionManager(this.Xm8State, null, _xfrDelegates);
			string reason;
			bool success = profVersMgr.Load(this.Xm8State, out reason);

			if (success)
			{
				success = profVersMgr.ReconcileProfileVersions(true, out reason, false, false);
				if (XactNetConnect.CheckForShutdown(null, _xfrDelegates))
				{
					this.DialogResult = DialogResult.Abort;
					this.Close();
					return;
				}
			}

			if (!success && !string.IsNullOrEmpty(reason))
			{
				MessageBoxOld.InfoNoParent(string.Format("{0}\n\n{1}", RS.COULD_NOT_MOVE_PROFILE_DATA, reason));
			}
		}

		private void _buttonInstall_Click(object sender, System.EventArgs e)
		{
			// OK is the result that sets the install choice apart from the Abort returned by Exit.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void _buttonExit_Click(object sender, System.EventArgs e)
		{
			// This Click handler sets Abort, overriding the designer's Cancel; Escape also lands
			// here because _buttonExit is the form's CancelButton.
			this.DialogResult = DialogResult.Abort;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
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
			this._groupBox = new System.Windows.Forms.GroupBox();
			this._treeViewVersions = new System.Windows.Forms.TreeView();
			this._linkLabelManager = new System.Windows.Forms.LinkLabel();
			this._buttonInstall = new System.Windows.Forms.Button();
			this._labelMessage = new System.Windows.Forms.Label();
			this._buttonExit = new System.Windows.Forms.Button();
			this._labelSupport = new System.Windows.Forms.Label();
			this._labelCDKeyPrompt = new System.Windows.Forms.Label();
			this._labelAddrPrompt = new System.Windows.Forms.Label();
			this._groupBoxSupport = new System.Windows.Forms.GroupBox();
			this._labelAddr = new System.Windows.Forms.Label();
			this._labelCDKey = new System.Windows.Forms.Label();
			this._groupBoxUninstall = new System.Windows.Forms.GroupBox();
			this._labelUninstall = new System.Windows.Forms.Label();
			this._groupBox.SuspendLayout();
			this._groupBoxSupport.SuspendLayout();
			this._groupBoxUninstall.SuspendLayout();
			this.SuspendLayout();
			// 
			// _groupBox
			// 
			this._groupBox.Anchor = (AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._groupBox.Controls.Add(this._treeViewVersions);
			this._groupBox.Controls.Add(this._linkLabelManager);
			this._groupBox.Controls.Add(this._buttonInstall);
			this._groupBox.Controls.Add(this._labelMessage);
			this._groupBox.Location = new System.Drawing.Point(12, 12);
			this._groupBox.Name = "_groupBox";
			this._groupBox.Size = new System.Drawing.Size(368, 139);
			this._groupBox.TabIndex = 0;
			this._groupBox.TabStop = false;
			this._groupBox.Text = "Information";
			// 
			// _treeViewVersions
			// 
			this._treeViewVersions.Anchor = (AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._treeViewVersions.Location = new System.Drawing.Point(6, 48);
			this._treeViewVersions.Name = "_treeViewVersions";
			this._treeViewVersions.Size = new System.Drawing.Size(356, 54);
			this._treeViewVersions.TabIndex = 1;
			// 
			// _linkLabelManager
			// 
			this._linkLabelManager.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._linkLabelManager.AutoSize = true;
			this._linkLabelManager.Location = new System.Drawing.Point(6, 115);
			this._linkLabelManager.Name = "_linkLabelManager";
			this._linkLabelManager.Size = new System.Drawing.Size(145, 13);
			this._linkLabelManager.TabIndex = 2;
			this._linkLabelManager.TabStop = true;
			this._linkLabelManager.Text = "View Profile Version Manager";
			this._linkLabelManager.LinkClicked += new LinkLabelLinkClickedEventHandler(this._linkLabelVersionManager_LinkClicked);
			// 
			// _buttonInstall
			// 
			this._buttonInstall.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._buttonInstall.Location = new System.Drawing.Point(227, 110);
			this._buttonInstall.Name = "_buttonInstall";
			this._buttonInstall.Size = new System.Drawing.Size(135, 23);
			this._buttonInstall.TabIndex = 3;
			this._buttonInstall.Text = "&Install New Profiles";
			this._buttonInstall.UseVisualStyleBackColor = true;
			this._buttonInstall.Click += new System.EventHandler(this._buttonInstall_Click);
			// 
			// _labelMessage
			// 
			this._labelMessage.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._labelMessage.Location = new System.Drawing.Point(6, 16);
			this._labelMessage.Name = "_labelMessage";
			this._labelMessage.Size = new System.Drawing.Size(356, 29);
			this._labelMessage.TabIndex = 0;
			this._labelMessage.Text = @"No profiles found that are using version 25.0.  Data should be accessible from one of the following versions:";
			// 
			// _buttonExit
			// 
			this._buttonExit.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonExit.Location = new System.Drawing.Point(305, 324);
			this._buttonExit.Name = "_buttonExit";
			this._buttonExit.Size = new System.Drawing.Size(75, 23);
			this._buttonExit.TabIndex = 2;
			this._buttonExit.Text = "E&xit";
			this._buttonExit.UseVisualStyleBackColor = true;
			this._buttonExit.Click += new System.EventHandler(this._buttonExit_Click);
			// 
			// _labelSupport
			// 
			this._labelSupport.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._labelSupport.Location = new System.Drawing.Point(6, 16);
			this._labelSupport.Name = "_labelSupport";
			this._labelSupport.Size = new System.Drawing.Size(356, 41);
			this._labelSupport.TabIndex = 0;
			this._labelSupport.Text = "If you cannot access your data from the versions listed, please contact Technical" +
				" Support through the eService Center at {0}.";
			// 
			// _labelCDKeyPrompt
			// 
			this._labelCDKeyPrompt.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._labelCDKeyPrompt.Location = new System.Drawing.Point(45, 61);
			this._labelCDKeyPrompt.Name = "_labelCDKeyPrompt";
			this._labelCDKeyPrompt.Size = new System.Drawing.Size(129, 13);
			this._labelCDKeyPrompt.TabIndex = 1;
			this._labelCDKeyPrompt.Text = "Product Key Code:";
			// 
			// _labelAddrPrompt
			// 
			this._labelAddrPrompt.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._labelAddrPrompt.Location = new System.Drawing.Point(45, 80);
			this._labelAddrPrompt.Name = "_labelAddrPrompt";
			this._labelAddrPrompt.Size = new System.Drawing.Size(129, 13);
			this._labelAddrPrompt.TabIndex = 3;
			this._labelAddrPrompt.Text = "XactNet Address:";
			// 
			// _groupBoxSupport
			// 
			this._groupBoxSupport.Anchor = (AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._groupBoxSupport.Controls.Add(this._labelAddr);
			this._groupBoxSupport.Controls.Add(this._labelCDKey);
			this._groupBoxSupport.Controls.Add(this._labelSupport);
			this._groupBoxSupport.Controls.Add(this._labelAddrPrompt);
			this._groupBoxSupport.Controls.Add(this._labelCDKeyPrompt);
			this._groupBoxSupport.Location = new System.Drawing.Point(12, 157);
			this._groupBoxSupport.Name = "_groupBoxSupport";
			this._groupBoxSupport.Size = new System.Drawing.Size(368, 105);
			this._groupBoxSupport.TabIndex = 1;
			this._groupBoxSupport.TabStop = false;
			this._groupBoxSupport.Text = "Support";
			// 
			// _labelAddr
			// 
			this._labelAddr.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this._labelAddr.Location = new System.Drawing.Point(180, 80);
			this._labelAddr.Name = "_labelAddr";
			this._labelAddr.Size = new System.Drawing.Size(182, 13);
			this._labelAddr.TabIndex = 4;
			this._labelAddr.Text = "<address1>";
			// 
			// _labelCDKey
			// 
			this._labelCDKey.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this._labelCDKey.Location = new System.Drawing.Point(180, 61);
			this._labelCDKey.Name = "_labelCDKey";
			this._labelCDKey.Size = new System.Drawing.Size(182, 13);
			this._labelCDKey.TabIndex = 2;
			this._labelCDKey.Text = "XXXX-XXXX-XXXX-XXXX";
			// 
			// _groupBoxUninstall
			// 
			this._groupBoxUninstall.Anchor = (AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._groupBoxUninstall.Controls.Add(this._labelUninstall);
			this._groupBoxUninstall.Location = new System.Drawing.Point(12, 268);
			this._groupBoxUninstall.Name = "_groupBoxUninstall";
			this._groupBoxUninstall.Size = new System.Drawing.Size(368, 51);
			this._groupBoxUninstall.TabIndex = 5;
			this._groupBoxUninstall.TabStop = false;
			this._groupBoxUninstall.Text = "Uninstall";
			// 
			// _labelUninstall
			// 
			this._labelUninstall.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._labelUninstall.Location = new System.Drawing.Point(6, 16);
			this._labelUninstall.Name = "_labelUninstall";
			this._labelUninstall.Size = new System.Drawing.Size(356, 32);
			this._labelUninstall.TabIndex = 0;
			this._labelUninstall.Text = "If you do not plan on using version 25.0 in the future, you may uninstall it from" +
				" Add or Remove Programs.";
			// 
			// NoProfilesInVersion
			// 
			this.AcceptButton = this._linkLabelManager;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonExit;
			this.ClientSize = new System.Drawing.Size(392, 359);
			this.Controls.Add(this._groupBoxUninstall);
			this.Controls.Add(this._groupBoxSupport);
			this.Controls.Add(this._buttonExit);
			this.Controls.Add(this._groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NoProfilesInVersion";
			this.Text = "No Profiles Found";
			this._groupBox.ResumeLayout(false);
			this._groupBox.PerformLayout();
			this._groupBoxSupport.ResumeLayout(false);
			this._groupBoxUninstall.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
