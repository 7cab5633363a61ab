/*
 * Provides the editor for the interior finishes section of an as-built document: an average wall
 * height spinner plus three item replacement groups for floor covering, wall finish and ceiling
 * finish. Initialize must run before LoadData, because it stores the data and writer objects that
 * every later call reads. LoadData and SaveData both reach the InteriorFinishesUpgradesSectionDoc
 * through NewXVDoc.AsBuiltDoc and move each group's items through WorksheetAB helpers. Validation
 * merges the wall height check with each group's own check into one chained PageErrorInfo. The
 * _onLoad and _firstTime flags stop loading from marking the writer changed and stop validation
 * from running before the first load completes.
 */
namespace XV.UI.AsBuilt
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Core.UI;
	using XV.UI.Residential;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.XVRes;

	/// <summary>
	/// Summary description for InteriorFinishesSection.
	/// </summary>
	public class InteriorFinishesSection : System.Windows.Forms.UserControl, XV.UI.IPage, IErrorFocusControl
	{
		/// <summary>
		/// The three paint styles together make the control draw off-screen in its own paint
		/// handler, which reduces flicker when the groups resize and the control lays itself out
		/// again.
		/// </summary>
		public InteriorFinishesSection()
		{
			// set styles to reduce flicker
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// replace literal strings with ones from the language file
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="xvData"></param>
		/// <param name="xvWrit"></param>
		public void Initialize(XV.XVDataAB xvData, XVWriterAB xvWrit)
		{
			// These references are dereferenced without null checks in LoadData, SaveData and
			// OnDataChanged, so they must be set before any of those run.
			this._pXVData = xvData;
			this._pXVWrit = xvWrit;
			
			//  "Carpet pad was..." check box/text
			//
			// This kludgy item replacement pair intends to stop the display of the check box (for the Carpet Replacing
			// Hardwood dependent Carpet Padding) when both Hardwood and Carpet as selected.
			List<ItemReplPair> icPairs = new List<ItemReplPair>();
			// Builds every carpet and hardwood combination, 2 carpet tags times 5 hardwood tags
			// giving 10 pairs, from (LMT, CPT) through (SP, CDGW); each pair takes the hardwood
			// tag first and the carpet tag second.
			for (int i = 0; i < CARPET_TAGS.Length; i++)
			{
				for (int j = 0; j < HARDWOOD_TAGS.Length; j++)
				{
					ItemReplPair icPair = new ItemReplPair(HARDWOOD_TAGS[j], CARPET_TAGS[i]);
					icPairs.Add(icPair);
				}
			}
			// Only the floor covering group gets check box text; the designer leaves the other two
			// groups' text empty.
			_irgControlFloorCovering.CheckBoxText = CARPET_OVER_HARDWOOD_CHECKBOX_TEXT;
			// These replacement pairs are used to "invert" the show/don't show logic
			// For example if we don't like the Carpet Placed where Hardwood Exists then we need to "Uncheck" the check box. 
			// Unchecking the check box is how we hiding things here. So, we use a thing called CheckBoxDisplayConditions
			//这些替代对被用来“求反”显示/不显示逻辑
			// 例如，我们不喜欢地板被铺在了原有的实木地板上，那么我们需要“取消选中”复选框。 
			// 取消选中复选框是我们在这里隐藏东西的方式。我们使用一种叫做CheckBoxDisplayConditions的东西
			this._irgControlFloorCovering.CheckBoxDisplayConditions = icPairs;

			// Error Icon alignment for Average Wall Height
			_errorProvider.SetIconAlignment(this._numericUpDownAWH, ErrorIconAlignment.MiddleLeft);

			// Stays true until the end of LoadData, so data changed events raised while the page
			// is first filled skip the wall height check.
			_firstTime = true;

			// add data changed handler
			this._numericUpDownAWH.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(OnDataChanged);
			this._irgControlFloorCovering.DataChanged += new System.EventHandler(OnDataChanged);
			this._irgControlWallFinish.DataChanged += new System.EventHandler(OnDataChanged);
			this._irgControlCeilingFinish.DataChanged += new System.EventHandler(OnDataChanged);
		}
		/// <summary>
		/// Overloaded dispose method.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Only managed components such as the error provider are released when disposing is
			// true; the base class handles the rest.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InteriorFinishesSection));
			this._labelOriginalItem = new System.Windows.Forms.Label();
			this._labelPercentHomeCovered = new System.Windows.Forms.Label();
			this._labelReplacedWith = new System.Windows.Forms.Label();
			this._labelQuality = new System.Windows.Forms.Label();
			this._labelAWH = new System.Windows.Forms.Label();
			this._labelInFeet = new System.Windows.Forms.Label();
			this._panelAWH = new System.Windows.Forms.Panel();
			this._numericUpDownAWH = new Core.UI.AsymSpinner2();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._irgControlCeilingFinish = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._irgControlWallFinish = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._irgControlFloorCovering = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._panelAWH.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _labelOriginalItem
			// 
			this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._labelOriginalItem.Location = new System.Drawing.Point(160, 40);
			this._labelOriginalItem.Name = "_labelOriginalItem";
			this._labelOriginalItem.Size = new System.Drawing.Size(219, 28);
			this._labelOriginalItem.TabIndex = 0;
			this._labelOriginalItem.Text = "Original Item";
			this._labelOriginalItem.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelPercentHomeCovered
			// 
			this._labelPercentHomeCovered.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._labelPercentHomeCovered.Location = new System.Drawing.Point(373, 12);
			this._labelPercentHomeCovered.Name = "_labelPercentHomeCovered";
			this._labelPercentHomeCovered.Size = new System.Drawing.Size(90, 56);
			this._labelPercentHomeCovered.TabIndex = 1;
			this._labelPercentHomeCovered.Text = "% of Home Covered";
			this._labelPercentHomeCovered.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _labelReplacedWith
			// 
			this._labelReplacedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._labelReplacedWith.Location = new System.Drawing.Point(463, 40);
			this._labelReplacedWith.Name = "_labelReplacedWith";
			this._labelReplacedWith.Size = new System.Drawing.Size(162, 28);
			this._labelReplacedWith.TabIndex = 2;
			this._labelReplacedWith.Text = "Replaced With";
			this._labelReplacedWith.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelQuality
			// 
			this._labelQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._labelQuality.Location = new System.Drawing.Point(633, 40);
			this._labelQuality.Name = "_labelQuality";
			this._labelQuality.Size = new System.Drawing.Size(91, 28);
			this._labelQuality.TabIndex = 3;
			this._labelQuality.Text = "Quality";
			this._labelQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._labelQuality.Visible = false;
			// 
			// _labelAWH
			// 
			this._labelAWH.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._labelAWH.Location = new System.Drawing.Point(4, 8);
			this._labelAWH.Name = "_labelAWH";
			this._labelAWH.Size = new System.Drawing.Size(145, 20);
			this._labelAWH.TabIndex = 0;
			this._labelAWH.Text = "Average Wall Height:";
			this._labelAWH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelInFeet
			// 
			this._labelInFeet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._labelInFeet.Location = new System.Drawing.Point(200, 8);
			this._labelInFeet.Name = "_labelInFeet";
			this._labelInFeet.Size = new System.Drawing.Size(78, 20);
			this._labelInFeet.TabIndex = 2;
			this._labelInFeet.Text = "(in feet)";
			this._labelInFeet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _panelAWH
			// 
			this._panelAWH.Controls.Add(this._numericUpDownAWH);
			this._panelAWH.Controls.Add(this._labelInFeet);
			this._panelAWH.Controls.Add(this._labelAWH);
			this._panelAWH.Location = new System.Drawing.Point(4, 4);
			this._panelAWH.Name = "_panelAWH";
			this._panelAWH.Size = new System.Drawing.Size(284, 32);
			this._panelAWH.TabIndex = 0;
			// 
			// _numericUpDownAWH
			// 
			this._numericUpDownAWH.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._numericUpDownAWH.Increment = 1;
			this._numericUpDownAWH.Location = new System.Drawing.Point(148, 8);
			this._numericUpDownAWH.MaxLength = 0;
			this._numericUpDownAWH.MaxValue = 35;
			this._numericUpDownAWH.MinValue = 6;
			this._numericUpDownAWH.Name = "_numericUpDownAWH";
			this._numericUpDownAWH.Size = new System.Drawing.Size(48, 23);
			this._numericUpDownAWH.TabIndex = 1;
			this._numericUpDownAWH.Value = 8;
			this._numericUpDownAWH.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._numericUpDownAWH_Spinner2ValueChanged);
			// 
			// _errorProvider
			// 
			this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._errorProvider.ContainerControl = this;
			// 
			// _irgControlCeilingFinish
			// 
			this._irgControlCeilingFinish.CheckBoxText = "";
			this._irgControlCeilingFinish.DisplayText = "Ceiling Finish:";
			this._irgControlCeilingFinish.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._irgControlCeilingFinish.LabelWidth = 150;
			this._irgControlCeilingFinish.Location = new System.Drawing.Point(8, 125);
			this._irgControlCeilingFinish.MaxQuantity = 100;
			this._irgControlCeilingFinish.Name = "_irgControlCeilingFinish";
			this._irgControlCeilingFinish.OriginalItemWidth = 235;
			this._irgControlCeilingFinish.PercentVisible = true;
			this._irgControlCeilingFinish.QualityVisible = false;
			this._irgControlCeilingFinish.QuantityVisible = false;
			this._irgControlCeilingFinish.ReplacementItemVisible = true;
			this._irgControlCeilingFinish.ReplacementItemWidth = 235;
			this._irgControlCeilingFinish.ShowErrorIcons = false;
			this._irgControlCeilingFinish.Size = new System.Drawing.Size(760, 29);
			this._irgControlCeilingFinish.TabIndex = 10;
			this._irgControlCeilingFinish.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irgControlWallFinish
			// 
			this._irgControlWallFinish.CheckBoxText = "";
			this._irgControlWallFinish.DisplayText = "Wall Finish:";
			this._irgControlWallFinish.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._irgControlWallFinish.LabelWidth = 150;
			this._irgControlWallFinish.Location = new System.Drawing.Point(8, 97);
			this._irgControlWallFinish.MaxQuantity = 100;
			this._irgControlWallFinish.Name = "_irgControlWallFinish";
			this._irgControlWallFinish.OriginalItemWidth = 235;
			this._irgControlWallFinish.PercentVisible = true;
			this._irgControlWallFinish.QualityVisible = false;
			this._irgControlWallFinish.QuantityVisible = false;
			this._irgControlWallFinish.ReplacementItemVisible = true;
			this._irgControlWallFinish.ReplacementItemWidth = 235;
			this._irgControlWallFinish.ShowErrorIcons = false;
			this._irgControlWallFinish.Size = new System.Drawing.Size(760, 29);
			this._irgControlWallFinish.TabIndex = 9;
			this._irgControlWallFinish.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irgControlFloorCovering
			// 
			this._irgControlFloorCovering.CheckBoxText = "";
			this._irgControlFloorCovering.DisplayText = "Floor Covering:";
			this._irgControlFloorCovering.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this._irgControlFloorCovering.LabelWidth = 150;
			this._irgControlFloorCovering.Location = new System.Drawing.Point(8, 69);
			this._irgControlFloorCovering.MaxQuantity = 100;
			this._irgControlFloorCovering.Name = "_irgControlFloorCovering";
			this._irgControlFloorCovering.OriginalItemWidth = 235;
			this._irgControlFloorCovering.PercentVisible = true;
			this._irgControlFloorCovering.QualityVisible = false;
			this._irgControlFloorCovering.QuantityVisible = false;
			this._irgControlFloorCovering.ReplacementItemVisible = true;
			this._irgControlFloorCovering.ReplacementItemWidth = 235;
			this._irgControlFloorCovering.ShowErrorIcons = false;
			this._irgControlFloorCovering.Size = new System.Drawing.Size(760, 29);
			this._irgControlFloorCovering.TabIndex = 8;
			this._irgControlFloorCovering.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// InteriorFinishesSection
			// 
			this.Controls.Add(this._panelAWH);
			this.Controls.Add(this._irgControlCeilingFinish);
			this.Controls.Add(this._irgControlWallFinish);
			this.Controls.Add(this._irgControlFloorCovering);
			this.Controls.Add(this._labelQuality);
			this.Controls.Add(this._labelReplacedWith);
			this.Controls.Add(this._labelPercentHomeCovered);
			this.Controls.Add(this._labelOriginalItem);
			this.Name = "InteriorFinishesSection";
			this.Size = new System.Drawing.Size(768, 160);
			this._panelAWH.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
        /// <summary>
        /// Read through a property so the text comes from the resource class each time it is used.
        /// </summary>
        private static string CARPET_OVER_HARDWOOD_CHECKBOX_TEXT { get { return XVRS.CARPET_WAS_INSTALLED_OVER_EXISTING_HARDWOOD; } }
        /// <summary>
        /// These tags feed only the check box display pairs built in Initialize.
        /// </summary>
        private static string[] CARPET_TAGS = { "CPT", "CDGW" };
        private static string[] HARDWOOD_TAGS = { "LMT", "HP", "HPE", "HPQ", "SP" };

		// re-layout the controls when any of them have changed sizes
		private void LayoutControls()
		{
			// Floor covering keeps its designer position, wall finish is stacked under it and
			// ceiling finish under wall finish; the control's height then follows the last group,
			// so a group growing from 29 to 58 pixels grows the whole section by 29.
			this.SuspendLayout();
			_irgControlWallFinish.Top = _irgControlFloorCovering.Bottom;
			_irgControlCeilingFinish.Top = _irgControlWallFinish.Bottom;

			// height
			this.Height = _irgControlCeilingFinish.Bottom;
			this.ResumeLayout();
		}
		// add or initialize errors
		private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
		{
			// A null section leaves info unchanged; the first non-null section becomes the head,
			// and later ones are appended to it with AddToList.
			if(section != null)
			{
				if(info == null)
				{
					info = section;
				}
				else
				{
					info.AddToList(section);
				}
			}
			return info;
		}

		// validate Average Wall Height
		// The Average Wall Height is checked whenever a wall or ceiling finish selection exists.
		private PageErrorInfo ValidateAWH(int pageID)
		{
			// Wall height matters only when a wall or ceiling finish selection exists; floor
			// covering selections never trigger this check.
			List<ItemReplSelections> wallFinishURS = _irgControlWallFinish.UserSelections;
			List<ItemReplSelections> ceilingFinishURS = _irgControlCeilingFinish.UserSelections;

			if ((wallFinishURS != null && wallFinishURS.Count > 0) || (ceilingFinishURS != null && ceilingFinishURS.Count > 0))
			{
				// The bounds are the spinner's own limits, 6 and 35 from the designer.
				if(_numericUpDownAWH.Value < _numericUpDownAWH.MinValue || _numericUpDownAWH.Value > _numericUpDownAWH.MaxValue)
				{	// put up error - Value is out of valid range
					string errMsg = XVRS.AWH_REQUIRED_FOR_WALL_CEILING_FINISH_MESSAGE;

					_errorProvider.SetError(_numericUpDownAWH, errMsg);
					// Passing this control as the error owner lets the page route focus back here
					// through SetFocusTo.
					return new PageErrorInfo(pageID, this, null, 0, 0, errMsg);
				}
				// Clears any earlier icon once the value is back in range.
				_errorProvider.SetError(_numericUpDownAWH, null);
			}
			else
			{	// remove error
				_errorProvider.SetError(_numericUpDownAWH, null);
			}
			return null;
		}
		// setEnabled
		private void SetEnabled(bool enabled)
		{
			_numericUpDownAWH.Enabled = enabled;
			_irgControlCeilingFinish.SetEnabled(enabled);
			_irgControlFloorCovering.SetEnabled(enabled);
			_irgControlWallFinish.SetEnabled(enabled);
		}

		private void ItemReplacementControl_SizeChanged(object sender, System.EventArgs e)
		{
			LayoutControls();
		}

		// showErrorIcons
		private void _numericUpDownAWH_Spinner2ValueChanged(object sender, System.EventArgs e)
		{
			// The returned error is discarded; this call only updates the error icon, and it uses
			// page ID 0.
			if(_showErrorIcons)
				ValidateAWH(0);
		}

		// ValidateData
		public PageErrorInfo ValidateData(int pageID)
		{
			// AWH
			PageErrorInfo info = ValidateAWH(pageID);

			// floor covering
			PageErrorInfo section = this._irgControlFloorCovering.ValidateData(pageID, null, null, 0);
			if(section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// wall finish
			section = this._irgControlWallFinish.ValidateData(pageID, null, null, 0);
			if(section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// ceiling finish
			section = this._irgControlCeilingFinish.ValidateData(pageID, null, null, 0);
			if(section != null)
			{
				info = AddErrorInfo(info, section);
			}

			return info;
		}

		// HasData
		#region HasData
		public bool HasData 
		{
			get 
			{
				// Wall height is not counted, so a page with only a changed height reports no
				// data.
				return this._irgControlFloorCovering.HasData ||
					this._irgControlWallFinish.HasData ||
					this._irgControlCeilingFinish.HasData;
			}
		}
		#endregion

		// ShowErrorIcons
		#region ShowErrorIcons
		public bool ShowErrorIcons
		{
			get { return _showErrorIcons; }
			set
			{
				// The flag is kept here for the spinner handler and is also pushed down so each
				// group shows or hides its own icons.
				this._showErrorIcons = value;
				this._irgControlFloorCovering.ShowErrorIcons = value;
				this._irgControlWallFinish.ShowErrorIcons = value;
				this._irgControlCeilingFinish.ShowErrorIcons = value;
			}
		}
		#endregion

		// SetFocusTo
		#region SetFocusTo
		public void SetFocusTo(string kitchenID, int controlID, int subcontrolID)
		{
			// All three arguments are ignored; the only error this control raises itself is on the
			// spinner.
			this._numericUpDownAWH.Focus();
		}
		#endregion

		// LoadData
		#region LoadData
		public void LoadData()
		{
			// While true, OnDataChanged does not mark the writer changed, so filling the controls
			// from the document does not count as a user edit.
			_onLoad = true;

			// get the xvdoc
			XVDoc pXVDoc = _pXVData.NewXVDoc;

			// Sanity check.
			XVAsBuiltDoc pAsBuiltDoc = pXVDoc.AsBuiltDoc;
			System.Diagnostics.Debug.Assert(pAsBuiltDoc != null);

			InteriorFinishesUpgradesSectionDoc pIntFinishesDoc = pAsBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			System.Diagnostics.Debug.Assert(pIntFinishesDoc != null);

			// load the data
			LoadFloorCoveringData(pIntFinishesDoc);
			LoadWallFinishData(pIntFinishesDoc);
			LoadCeilingFinishData(pIntFinishesDoc);

			// Average Wall Height value
			double dAverageWallHeight = pIntFinishesDoc.AverageStoryHeight;
			// An out-of-range stored height leaves the spinner at its current value, 8 on first
			// load; in range, the cast truncates, so 8.75 shows as 8.
			if(dAverageWallHeight >= _numericUpDownAWH.MinValue && dAverageWallHeight <= _numericUpDownAWH.MaxValue)
			{
				_numericUpDownAWH.Value = (int) dAverageWallHeight;
			}

			// set enabled
			if(_pXVWrit.IsReadOnly)
			{
				this.SetEnabled(false);
			}
			else
			{
				this.SetEnabled(true);
			}
			// Both flags are cleared only after all groups and the spinner are filled, so later
			// edits mark changes and validate.
			_firstTime = false;
			_onLoad = false;
		}
		/// <summary>
		/// Each load method first applies the saved selections for its group, then fills the group
		/// from the document's items when a section doc exists.
		/// </summary>
		private void LoadFloorCoveringData(Ixrerio.Data.ProjDoc.InteriorFinishesUpgradesSectionDoc pIntFinishesDoc)
		{
			// set pre-existing selection value
			WorksheetAB.LoadIRGroupSelections(1, _irgControlFloorCovering, _pXVData, _pXVWrit);

			// default it
			if(pIntFinishesDoc != null)
			{
				XVReplItemsDoc pItemsDoc = pIntFinishesDoc.FloorCoveringItems;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pItemsDoc, _irgControlFloorCovering, _pXVWrit);
			}
		}
		private void LoadWallFinishData(Ixrerio.Data.ProjDoc.InteriorFinishesUpgradesSectionDoc pIntFinishesDoc)
		{
			// set pre-existing selection value
			WorksheetAB.LoadIRGroupSelections(2, _irgControlWallFinish, _pXVData, _pXVWrit);

			// default it
			if(pIntFinishesDoc != null)
			{
				XVReplItemsDoc pItemsDoc = pIntFinishesDoc.WallFinishItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pItemsDoc, _irgControlWallFinish, _pXVWrit);
			}
		}
		private void LoadCeilingFinishData(Ixrerio.Data.ProjDoc.InteriorFinishesUpgradesSectionDoc pIntFinishesDoc)
		{
			// set pre-existing selection value
			WorksheetAB.LoadIRGroupSelections(3, _irgControlCeilingFinish, _pXVData, _pXVWrit);

			// default it
			if(pIntFinishesDoc != null)
			{
				XVReplItemsDoc pItemsDoc = pIntFinishesDoc.CeilingFinishItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(pItemsDoc, _irgControlCeilingFinish, _pXVWrit);
			}
		}
		#endregion

		// SetFocus
		#region SetFocus
		public void SetFocus()
		{
			this.Focus();
		}
		#endregion

		// ClearData
		#region ClearData
		public void ClearData()
		{
		}
		#endregion

		// SaveData
		#region SaveData
		public void SaveData(bool clearPicklists)
		{
			// get XVDoc
			XVDoc	 pXVDoc = _pXVData.NewXVDoc;
			// Same path as LoadData, so saving writes back to the section that was loaded.
			XVAsBuiltDoc pAsBuiltDoc = pXVDoc.AsBuiltDoc;
			System.Diagnostics.Debug.Assert(pAsBuiltDoc != null);

			InteriorFinishesUpgradesSectionDoc pIntFinishesDoc = pAsBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			System.Diagnostics.Debug.Assert(pIntFinishesDoc != null);

			// save data
			SaveFloorCoveringData(pIntFinishesDoc, clearPicklists);
			this.SaveWallFinishData(pIntFinishesDoc, clearPicklists);
			this.SaveCeilingFinishData(pIntFinishesDoc, clearPicklists);

			// save Average Wall Height
			decimal dAverageWallHeight = _numericUpDownAWH.Value;
			// The spinner holds whole feet, so the stored height is always a whole number after a
			// save.
			pIntFinishesDoc.AverageStoryHeight = (double)dAverageWallHeight;
		}
		private void SaveFloorCoveringData(Ixrerio.Data.ProjDoc.InteriorFinishesUpgradesSectionDoc pIntFinishesDoc, bool clearPicklists)
		{
			// Sanity check.
			System.Diagnostics.Debug.Assert(pIntFinishesDoc != null);

			XVReplItemsDoc pItemsDoc = pIntFinishesDoc.FloorCoveringItems;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pItemsDoc, _irgControlFloorCovering, clearPicklists, _pXVWrit);
		}
		private void SaveWallFinishData(Ixrerio.Data.ProjDoc.InteriorFinishesUpgradesSectionDoc pIntFinishesDoc, bool clearPicklists)
		{
			// Sanity check.
			System.Diagnostics.Debug.Assert(pIntFinishesDoc != null);

			XVReplItemsDoc pItemsDoc = pIntFinishesDoc.WallFinishItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pItemsDoc, _irgControlWallFinish, clearPicklists, _pXVWrit);
		}
		private void SaveCeilingFinishData(Ixrerio.Data.ProjDoc.InteriorFinishesUpgradesSectionDoc pIntFinishesDoc, bool clearPicklists)
		{
			// Sanity check.
			System.Diagnostics.Debug.Assert(pIntFinishesDoc != null);

			XVReplItemsDoc pItemsDoc = pIntFinishesDoc.CeilingFinishItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(pItemsDoc, _irgControlCeilingFinish, clearPicklists, _pXVWrit);
		}
		#endregion

		// ValidatePage
		#region ValidatePage
		public PageErrorInfo ValidatePage()
		{
			// Page ID 0 is the same value the change handlers pass to ValidateAWH.
			return this.ValidateData(0);
		}
		#endregion

		// OnDataChanged
		#region OnDataChanged
		private void OnDataChanged(object sender, EventArgs e)
		{
			// Marking the writer changed and validating are separate gates: a change during
			// LoadData does neither, while a change after Initialize but before any load marks the
			// writer but skips validation.
			if(!_onLoad)
			{
				_pXVWrit.SetChanged();
			}
			if(!_firstTime)
			{
				ValidateAWH(0);
			}
		}
		#endregion

		#region Data members

		// XV data members
		private XV.XVDataAB   _pXVData;
		private XVWriterAB _pXVWrit;

		// state flag for updating the data
		private bool _onLoad;

		// suppresses validation until the first load has completed
		private bool _firstTime;

		// ShowErrorIcons
		private bool _showErrorIcons;

		// Labels
		private System.Windows.Forms.Label _labelOriginalItem;
		private System.Windows.Forms.Label _labelPercentHomeCovered;
		private System.Windows.Forms.Label _labelReplacedWith;
		private System.Windows.Forms.Label _labelQuality;

		// Item replacement controls
		private ItemReplacementGroupControl _irgControlFloorCovering;
		private ItemReplacementGroupControl _irgControlWallFinish;
		private ItemReplacementGroupControl _irgControlCeilingFinish;

		// Average wall height
		private System.Windows.Forms.Label _labelAWH;
		private System.Windows.Forms.Label _labelInFeet;
		private System.Windows.Forms.Panel _panelAWH;
		/// <summary>
		/// Designer limits are 6 to 35 with a starting value of 8 and step 1.
		/// </summary>
		private Core.UI.AsymSpinner2 _numericUpDownAWH;
		private System.Windows.Forms.ErrorProvider _errorProvider;

		// component member
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
