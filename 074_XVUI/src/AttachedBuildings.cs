using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;

namespace XV.UI
{
	/// <summary>
	/// Hosts a yes/no header and one BuildingContainer below it. The control's height follows the
	/// container while the answer is yes, and shrinks to the header when it is no.
	/// </summary>
	public class AttachedBuildings : UserControl
	{
		#region Fields (6)

		private bool _showErrorIcons;

		private Panel _pnlHeader;
		private ComboBox _cmbAttachedBuildings;
		private EmphasisLabel _lblAttachedBuildings;
		private System.Windows.Forms.Label label1;

		private System.ComponentModel.Container components = null;

		#endregion Fields

		#region Constructors (1)

		public AttachedBuildings()
		{
			this.InitializeComponent();
			// Language replacement runs before the emphasis labels are initialized, so the rich
			// text box is built from the replaced label text.
			LanguageReplacer.Replace("XV.UI.AttachedBuildings", this);

			this.InitializeEmphasisLabels();
		}

		#endregion Constructors

		#region Delegates and Events (4)

		// Events (4) 

		public event AttachedBuildingsChangedEventHandler AttachedBuildingsChanged;

		/// <summary>Triggered when the either of <see cref="XV.UI.AttachedBuildings.AttachedBuildingsExist"/> or <see cref="XV.UI.AttachedBuildings.TotalSquareFootage"/> changes.</summary>
		public event EventHandler SquareFootageChanged;

		public event UseComboBoxSelectedIndexChangedEventHandler UseComboBoxSelectedIndexChanged;

		public event AddAttachedBuildingClickedEventHandler AddAttachedBuildingClicked;

		#endregion Delegates and Events

		#region Delegates (3)

		public delegate void AddAttachedBuildingClickedEventHandler();
		public delegate void AttachedBuildingsChangedEventHandler(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc);
		public delegate void UseComboBoxSelectedIndexChangedEventHandler();

		#endregion Delegates

		#region Properties (4)

		/// <summary>Whether there are any attached buildings; utilizes yes/no selection on page.</summary>
		public bool AttachedBuildingsExist
		{
			get
			{
				// Yes/no is read from the combo's display text, not its index. It must match
				// exactly what SysString.GetYesNoDisplay(true) returns, and the designer list must
				// hold that same text.
				return _cmbAttachedBuildings.Text == SysString.GetYesNoDisplay(true);
			}

			set
			{
				// On a DropDownList, setting Text selects the matching item. When the selection
				// changes, SelectedIndexChanged fires and also raises SquareFootageChanged. The
				// explicit call below still applies the layout when the selection does not change.
				_cmbAttachedBuildings.Text = SysString.GetYesNoDisplay(value);
				SetupForAttachedBuildings(value);
			}
		}

		/// <summary>Whether or not to show a colored triangle icon in the top left corner of any <see cref="System.Windows.Forms.Panel"/> that has a <see cref="System.Windows.Forms.ErrorProvider"/> icon with a value assigned to it.</summary>
		public bool ShowErrorIcons
		{
			get
			{
				return this._showErrorIcons;
			}

			set
			{
				this._showErrorIcons = value;
				// Forwards the setting to whichever container is current. A container added later
				// copies the value in AddBuildingContainer.
				this._buildingContainer.ShowErrorIcons = this._showErrorIcons;
			}
		}

		/// <summary>Total square footage; gets the attached buildings' square footages.</summary>
		public int TotalSquareFootage
		{
			get
			{
				return this._buildingContainer.GetTotalSquareFootage();
			}
		}

		public bool UseDimensions
		{
			get;
			set;
		}

		#endregion Properties

		#region Methods (20)

		/// <summary>Adds a <see cref="XV.UI.BuildingContainer"/> to this control; calls <see cref="XV.UI.BuildingContainer.SetupBuildingItems"/>.</summary>
		public void AddBuildingContainer()
		{
			// Removes the designer placeholder label so the real container can take its place
			// under the header.
			this.Controls.Remove(label1);

			_buildingContainer = new BuildingContainer();
			// ShowErrorIcons and UseDimensions are copied before SetupBuildingItems so the items
			// are built with these settings.
			_buildingContainer.ShowErrorIcons = ShowErrorIcons;
			_buildingContainer.UseDimensions = UseDimensions;
			_buildingContainer.SetupBuildingItems();

			// Set after setup and before the handlers are attached, so the container is flagged as
			// attached before it raises any events here.
			_buildingContainer.IsAttached = true;

			this.Controls.Add(_buildingContainer);
			// The container goes directly under the header, and this control grows to its bottom
			// edge so nothing is clipped.
			_buildingContainer.Top = this._pnlHeader.Bottom;
			this.Height = _buildingContainer.Bottom;

			// Handlers attach to this new instance only. The container created at field
			// initialization never forwards events.
			_buildingContainer.BuildingContainerChanged += _buildingContainer_BuildingContainerChanged;
			_buildingContainer.SizeChanged += _buildingContainer_SizeChanged;
			_buildingContainer.SquareFootageChanged += _buildingContainer_SquareFootageChanged;
			_buildingContainer.UseComboBoxSelectedIndexChanged += _buildingContainer_UseComboBoxSelectedIndexChanged;
			_buildingContainer.AddBuildingItemClicked += _buildingContainer_AddBuildingItemClicked;

			_buildingContainer.TabIndex = 1;
		}

		/// <summary>Adds <see cref="XV.UI.UseItem"/>s to the <see cref="XV.UI.BuildingContainer"/>; sets <see cref="XV.UI.AttachedBuildings.AttachedBuildingsExist"/> and calls <see cref="XV.UI.BuildingContainer.AddUseItems"/>.</summary>
		///<param name="useDatas">The data to set the <see cref="XV.UI.UseItem"/>s to.</param>
		public void AddUseItems(List<List<UseDataToSave>> useDatas)
		{
			// An empty list means no attached buildings. The container is then disabled and
			// collapsed, and the empty list is still passed on.
			AttachedBuildingsExist = (useDatas.Count > 0);
			_buildingContainer.AddUseItems(useDatas);
		}

		/// <summary>Whether any square footage information entered by the user applies; calls <see cref="XV.UI.BuildingContainer.AnySquareFootagesApply"/>.</summary>
		/// <returns><b>True</b> if any square footage applies, otherwise <b>false</b>.</returns>
		public bool AnySquareFootagesApply()
		{
			return _buildingContainer.AnySquareFootagesApply();
		}

		/// <summary>Calls <see cref="XV.UI.BuildingContainer.ClearUses"/> to clear <see cref="XV.UI.UseItem"/>s.</summary>
		public void ClearUses()
		{
			_buildingContainer.ClearUses();
		}

		/// <summary>Gets secondary occupancies' use data and square footages for saving purposes; calls <see cref="XV.UI.BuildingContainer.GetUseDataToSave"/>.</summary>
		/// <returns>The use data and the square footages.</returns>
		public List<List<UseDataToSave>> GetUseDataToSave()
		{
			return _buildingContainer.GetUseDataToSave();
		}

		/// <summary>Calls <see cref="Core.UI.EmphasisLabel.InitializeRichTextBox"/>.</summary>
		public void InitializeAfterLoad()
		{
			// Repeats the constructor's initialization once the control is loaded.
			_lblAttachedBuildings.InitializeRichTextBox();
		}

		/// <summary>Calls <see cref="Core.UI.EmphasisLabel.InitializeRichTextBox"/>.</summary>
		private void InitializeEmphasisLabels()
		{
			_lblAttachedBuildings.InitializeRichTextBox();
		}

		/// <summary>Raises <see cref="XV.UI.AttachedBuildings.AttachedBuildingsChanged"/>.</summary>
		/// <param name="purposeChanged">Whether or not the attached building's purpose changed.</param>
		/// <param name="qualityChanged">Whether or not the attached building's quality changed.</param>
		/// <param name="secondaryOccupancyDoc">The <see cref="Ixrerio.Data.ProjDoc.XVSecondaryOccupancyDoc"/> for the secondary occupancy that changed.</param>
		private void OnAttachedBuildingsChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			// The handler is copied to a local first so that an unsubscribe between the null check
			// and the call cannot leave a null delegate to invoke.
			AttachedBuildingsChangedEventHandler attachedBuildingsChanged = this.AttachedBuildingsChanged;

			if (attachedBuildingsChanged != null)
				attachedBuildingsChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
		}

		/// <summary>Called when the <see cref="XV.UI.BuildingContainer"/> 's 'Add Building Item' is clicked.</summary>
		private void OnAddAttachedBuildingClicked()
		{
			// Same local-copy pattern as OnAttachedBuildingsChanged.
			AddAttachedBuildingClickedEventHandler addAttachedBuildingClicked = this.AddAttachedBuildingClicked;

			if (addAttachedBuildingClicked != null)
				addAttachedBuildingClicked();
		}

		/// <summary>
		/// Passes the focus request through to the container and returns its result.
		/// </summary>
		public bool SetFocus(int buildingID, bool buildingDimension, int useID, int controlID)
		{
			return _buildingContainer.SetFocus(buildingID, buildingDimension, useID, controlID);
		}

		/// <summary>Enables or disables the <see cref="XV.UI.BuildingContainer"/> and sizes this control accordingly.</summary>
		/// <param name="attachedBuildingsExist">Whether there are any attached buildings.</param>
		private void SetupForAttachedBuildings(bool attachedBuildingsExist)
		{
			// When enabled, this control is sized to the container's bottom edge. When disabled,
			// it is cut back to the header's bottom edge, which hides the container without
			// removing it.
			if (attachedBuildingsExist)
			{
				this._buildingContainer.Enabled = true;
				this.Height = this._buildingContainer.Bottom;
			}
			else
			{
				this._buildingContainer.Enabled = false;
				this.Height = this._pnlHeader.Bottom;
			}
		}

		/// <summary>Sets data for display; calls <see cref="XV.UI.BuildingContainer.SetUseDatas"/>.</summary>
		/// <param name="useDatasIAU">List of <see cref="XV.UI.UseData"/> containing use data from the inside attached building section of the survey page.</param>
		/// <param name="useDatasIBU">List of <see cref="XV.UI.UseData"/> containing use data from the inside basement/utility building section of the survey page.</param>
		public void SetUseDatas(List<UseData> useDatasIAU, List<UseData> useDatasIBU)
		{
			_buildingContainer.SetUseDatas(useDatasIAU, useDatasIBU);
		}

		/// <summary>Set up for Total Square Footage Summary details page; calls <see cref="XV.UI.BuildingContainer.SetDataForSFDetail"/>.</summary>
		/// <param name="isCommercial">Whether or not it's commercial; if <b>true</b> means that it's commercial, if <b>false</b> means that it's residential.</param>
		/// <param name="isReadOnly">Whether or not it's open as read-only; if <b>true</b>, is read-only.</param>
		/// <param name="useInfo">Contains info about a specific use type.</param>
		/// <param name="aboveGradeLimits">Contains above-grade limits.</param>
		/// <param name="belowGradeLimit">The below-grade limit.</param>
		/// <param name="belowGradeInclusions">List of <see cref="System.String"/> with below-grade items to include in calculations.</param>
		/// <param name="belowGradeExclusions">List of <see cref="System.String"/> with below-grade items to exclude in calculations.</param>
		/// <param name="minAboveGradeLevelsRequired">Minimum above grade levels required.</param>
		public void SetDataForSFDetail(bool isCommercial, bool isReadOnly, Dictionary<string, string> useInfo, Dictionary<string, int> aboveGradeLimits, int belowGradeLimit, List<string> belowGradeInclusions, List<string> belowGradeExclusions, int minAboveGradeLevelsRequired)
		{
			_buildingContainer.SetDataForSFDetail(isCommercial, isReadOnly, useInfo, aboveGradeLimits, belowGradeLimit, belowGradeInclusions, belowGradeExclusions, minAboveGradeLevelsRequired);

			// The container's content and height can change during SetDataForSFDetail. Sizing is
			// applied again so a "no" answer keeps the control collapsed to the header.
			SetupForAttachedBuildings(this.AttachedBuildingsExist);
		}

		/// <summary>Whether or not the SF Edit Label should display.</summary>
		/// <returns><b>True</b> if the SF Edit label should show, otherwise <b>false</b>.</returns>
		public bool ShowSFEditLabel()
		{
			return _buildingContainer.ShowSFEditLabel();
		}

		/// <summary>Called when the <see cref="XV.UI.BuildingContainer"/> triggers <see cref="XV.UI.BuildingContainer.BuildingContainerChanged"/>; calls <see cref="XV.UI.AttachedBuildings.OnAttachedBuildingsChanged"/>.</summary>
		/// <param name="purposeChanged">Whether or not the attached building's purpose changed.</param>
		/// <param name="qualityChanged">Whether or not the attached building's quality changed.</param>
		/// <param name="secondaryOccupancyDoc">The <see cref="Ixrerio.Data.ProjDoc.XVSecondaryOccupancyDoc"/> for the secondary occupancy that changed.</param>
		private void _buildingContainer_BuildingContainerChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
		{
			OnAttachedBuildingsChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
		}

		/// <summary>Called when the <see cref="XV.UI.BuildingContainer"/> triggers <see cref="XV.UI.BuildingContainer.AddBuildingItemClicked"/>; calls <see cref="XV.UI.AttachedBuildings.OnAddAttachedBuildingClicked"/>.</summary>
		private void _buildingContainer_AddBuildingItemClicked()
		{
			OnAddAttachedBuildingClicked();
		}

		/// <summary>Called when the size of <see cref="XV.UI.BuildingContainer"/> changes; sets <b>this.Height</b> via <see cref="System.Windows.Forms.Control.Bottom"/>.</summary>
		/// <param name="sender">The <see cref="XV.UI.BuildingContainer"/> that th size changed on.</param>
		/// <param name="e">The event's arguments.</param>
		private void _buildingContainer_SizeChanged(object sender, EventArgs e)
		{
			// Keeps this control tall enough for the container as its items are added or removed.
			this.Height = this._buildingContainer.Bottom;
		}

		/// <summary>Called when the <see cref="XV.UI.BuildingContainer"/> triggers <see cref="XV.UI.BuildingContainer.SquareFootageChanged"/>.</summary>
		/// <param name="sender">The <see cref="XV.UI.BuildingContainer"/> that triggered the event.</param>
		/// <param name="e">The event's arguments.</param>
		private void  _buildingContainer_SquareFootageChanged(object sender, EventArgs e)
		{
			// Same local-copy pattern. The sender is passed through unchanged, so subscribers may
			// get either the container or the yes/no combo box.
			EventHandler squareFootageChanged = this.SquareFootageChanged;

			if (squareFootageChanged != null)
				squareFootageChanged(sender, e);
		}

		/// <summary>Called when the <see cref="XV.UI.BuildingContainer"/> triggers <see cref="XV.UI.BuildingContainer.UseComboBoxSelectedIndexChanged"/>.</summary>
		private void _buildingContainer_UseComboBoxSelectedIndexChanged()
		{
			// Same local-copy pattern, forwarding the container's use combo change.
			UseComboBoxSelectedIndexChangedEventHandler useComboBoxSelectedIndexChanged = this.UseComboBoxSelectedIndexChanged;

			if (useComboBoxSelectedIndexChanged != null)
				useComboBoxSelectedIndexChanged();
		}

		/// <summary>called when a different yes/no selection is made; calls <see cref="XV.UI.AttachedBuildings.SetupForAttachedBuildings"/> and <see cref="XV.UI.AttachedBuildings._buildingContainer_SquareFootageChanged"/>.</summary>
		/// <param name="sender">The <see cref="System.Windows.Forms.ComboBox"/> with the yes/no choice.</param>
		/// <param name="e">The event's arguments.</param>
		private void _cmbAttachedBuildings_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reads the same text comparison as AttachedBuildingsExist so the layout and the
			// property agree.
			SetupForAttachedBuildings(_cmbAttachedBuildings.Text == SysString.GetYesNoDisplay(true));
			// Changing the yes/no answer changes which square footage applies, so
			// SquareFootageChanged is raised with the combo box as sender.
			_buildingContainer_SquareFootageChanged(sender, e);
		}

		#endregion Methods


		/// <summary>
		/// Created at construction so the properties and pass-through methods have a container to
		/// call before AddBuildingContainer runs. AddBuildingContainer replaces this instance with
		/// the one that is shown.
		/// </summary>
		private BuildingContainer _buildingContainer = new BuildingContainer();

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._pnlHeader = new System.Windows.Forms.Panel();
			this._lblAttachedBuildings = new EmphasisLabel();
			this._cmbAttachedBuildings = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this._pnlHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnlHeader
			// 
			this._pnlHeader.Controls.Add(this._lblAttachedBuildings);
			this._pnlHeader.Controls.Add(this._cmbAttachedBuildings);
			this._pnlHeader.Location = new System.Drawing.Point(0, 0);
			this._pnlHeader.Name = "_pnlHeader";
			this._pnlHeader.Size = new System.Drawing.Size(696, 48);
			this._pnlHeader.TabIndex = 0;
			//
			// lblAttachedBuildings
			//
			this._lblAttachedBuildings.BackColor = System.Drawing.SystemColors.Control;
			this._lblAttachedBuildings.BorderStyle = BorderStyle.None;
			this._lblAttachedBuildings.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblAttachedBuildings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblAttachedBuildings.LabelText = "Are there any <b>Attached Buildings</b> to the primary structure?:";
			this._lblAttachedBuildings.Location = new System.Drawing.Point(8, 10);
			this._lblAttachedBuildings.Name = "_lblAttachedBuildings";
			this._lblAttachedBuildings.ReadOnly = true;
			this._lblAttachedBuildings.ScrollBars = RichTextBoxScrollBars.None;
			this._lblAttachedBuildings.Size = new System.Drawing.Size(344, 16);
			this._lblAttachedBuildings.TabIndex = 0;
			this._lblAttachedBuildings.TabStop = false;
			this._lblAttachedBuildings.Text = "Are there any Attached Buildings to the primary structure?:";
			//
			// cmbAttachedBuildings
			//
			this._cmbAttachedBuildings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbAttachedBuildings.Items.AddRange(new object[] {
			"No",
			"Yes"});
			this._cmbAttachedBuildings.Location = new System.Drawing.Point(356, 8);
			this._cmbAttachedBuildings.Name = "_cmbAttachedBuildings";
			this._cmbAttachedBuildings.Size = new System.Drawing.Size(56, 21);
			this._cmbAttachedBuildings.TabIndex = 1;
			this._cmbAttachedBuildings.SelectedIndexChanged += new System.EventHandler(this._cmbAttachedBuildings_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Add Building Container Here";
			// 
			// AttachedBuildings
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this._pnlHeader);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "AttachedBuildings";
			this.Size = new System.Drawing.Size(768, 88);
			this._pnlHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Only managed components are disposed, and only when called from Dispose rather than
			// the finalizer.
			if (disposing)
				if (this.components != null)
					this.components.Dispose();
			base.Dispose(disposing);
		}
	}
}
