/*
 * A WinForms control that shows a percent picklist of exterior wall materials inside a card, with
 * a wood-siding checkbox and an "Exterior Features" link underneath. Initialize must run first to
 * hand over the data and writer objects and wire the handlers. LoadData then fills the picklist
 * from question section 9 answers, and SaveData writes each picklist value back under its question
 * tag. While LoadData runs, _onLoad stops change handlers from marking the section edited. Layout
 * is recomputed whenever the picklist resizes, and the host hears about it through the control's
 * size-changed and got-focus events.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using XV;
using XV.UI;

namespace XV.UI.Residential
{   
	public class ExteriorWallMaterialsSection : UserControl
	{
		private XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;
		private ExteriorFeatures _pExteriorFeatures;
		/// <summary>
		/// True only while LoadData runs, so the PicklistChanged and CheckedChanged handlers skip
		/// edit tracking for values being filled in.
		/// </summary>
		private bool _onLoad;
		/// <summary>
		/// Set by Initialize and cleared by the first SaveData; once it is false, LoadData turns on
		/// error icons even if the results page was never seen.
		/// </summary>
		private bool _firstTime;
		/// <summary>
		/// Cached from IsCondoBWI in LoadData; decides checkbox visibility and which layout
		/// AdjustHeights uses.
		/// </summary>
		private bool _isCondo;
		/// <summary>
		/// Read only by UpdateOldHomeHasWoodSiding; stays 0 until LoadData assigns it through
		/// YearBuilt.
		/// </summary>
		private int _yearBuilt;
		private Core.UI.Card _crdExteriorWallMaterial;
		private System.Windows.Forms.LinkLabel _btnExteriorFeatures;
		private System.ComponentModel.Container components = null;
		public Core.UI.Picklist _pklstExteriorWallMaterials;
		private System.Windows.Forms.CheckBox _cbOldHomeHasWoodSiding;

		public ExteriorWallMaterialsSection()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent so the child controls it works on already exist.
			LanguageReplacer.Replace(this);
		}

		#region Notification

		#region Event / Delegate Declares

		public event EventHandler ExteriorWallMaterialsSectionGotFocus;
		public event EventHandler ExteriorWallMaterialsSizeChangedEvent;

		#endregion

		#endregion

		#region Initialize

		/// <summary>
		/// Must be called before LoadData, SaveData or any focus event, because those dereference
		/// _pXVData and _pXVWrit. The PicklistChanged handler wired here keeps the checkbox
		/// visibility current; edit tracking is wired separately in OnCreateControl.
		/// </summary>
		public void Initialize(XV.XVDataRes xvData, XVWriterRes xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTime = true;
			_cbOldHomeHasWoodSiding.Visible = false;

			// Event Handlers
			_pklstExteriorWallMaterials.SizeChanged += new System.EventHandler(ExteriorWallMaterialsSizeChanged);
			_btnExteriorFeatures.GotFocus += new System.EventHandler(ButtonExteriorFeaturesGotFocus);
			_pklstExteriorWallMaterials.GotFocus += new System.EventHandler(PicklistExteriorWallMaterialsGotFocus);
			_pklstExteriorWallMaterials.PicklistChanged += new PicklistChangedEventHandler(_pklstExteriorWallMaterials_PicklistChanged);
		}
		/// <summary>
		/// The picklist and checkbox follow the flag, while the link stays usable in read-only
		/// mode.
		/// </summary>
		public void SetEnabled(bool enabled)
		{			
			_pklstExteriorWallMaterials.Enabled = enabled;
			_cbOldHomeHasWoodSiding.Enabled = enabled;
			// allow features to be viewed
			_btnExteriorFeatures.Enabled = true;
		}
		/// <summary>
		/// Setting the year does not refresh the checkbox; it takes effect on the next picklist
		/// change.
		/// </summary>
		public int YearBuilt
		{
			set
			{
				_yearBuilt = value;
			}
		}

		void _pklstExteriorWallMaterials_PicklistChanged(object sender, PicklistChangedEventArgs e)
		{
			UpdateOldHomeHasWoodSiding();
		}

		/// <summary>
		/// The checkbox shows only for a non-condo built before 1956 whose "AL" or "VL" entry is
		/// above zero. In every other case it is also unchecked, so SaveData cannot store a stale
		/// true. For example, year 1950 with "AL" at 30 shows it, while year 1960 hides and clears
		/// it.
		/// </summary>
		private void UpdateOldHomeHasWoodSiding()
		{
			if (!_isCondo && _yearBuilt < 1956)
			{
				if (_pklstExteriorWallMaterials.GetValueByKey("AL") > 0 || _pklstExteriorWallMaterials.GetValueByKey("VL") > 0)
				{
					_cbOldHomeHasWoodSiding.Visible = true;
				}
				else
				{
					_cbOldHomeHasWoodSiding.Checked = false;
					_cbOldHomeHasWoodSiding.Visible = false;
				}
			}
			else
			{
				_cbOldHomeHasWoodSiding.Checked = false;
				_cbOldHomeHasWoodSiding.Visible = false;
			}
		}

		private void ButtonExteriorFeaturesGotFocus(object sender, System.EventArgs e)
		{
			OnExteriorWallMaterialsSectionGotFocus(sender, e);
		}

		private void PicklistExteriorWallMaterialsGotFocus(object sender, System.EventArgs e)
		{
			OnExteriorWallMaterialsSectionGotFocus(sender, e);
		}

		/// <summary>
		/// Raised only after AdjustHeights and AdjustWidth, so listeners read the final size.
		/// </summary>
		private void OnExteriorWallMaterialsSizeChanged()
		{
			if (ExteriorWallMaterialsSizeChangedEvent != null)
			{
				ExteriorWallMaterialsSizeChangedEvent(this, 
					new EventArgs());
			}
		}

		private void ExteriorWallMaterialsSizeChanged(object sender, System.EventArgs e)
		{
			AdjustHeights();
			AdjustWidth();
			OnExteriorWallMaterialsSizeChanged();
		}

		/// <summary>
		/// For a non-condo, the checkbox is stacked under the picklist and the link under the
		/// checkbox, using the checkbox bounds even while it is hidden. For a condo, the hidden
		/// picklist is skipped and the link takes the picklist's designer Top of 32. Example: if
		/// the picklist ends at 96, the checkbox spans 96 to 120 and the link (13 high) ends at
		/// 133, making the card 141 high.
		/// </summary>
		public void AdjustHeights()
		{
			if (!_isCondo)
			{
				_cbOldHomeHasWoodSiding.Top = _pklstExteriorWallMaterials.Bottom;
				_btnExteriorFeatures.Top = _cbOldHomeHasWoodSiding.Bottom;
			}
			else
			{
				_btnExteriorFeatures.Top = 32;
			}
			
			// add 8 for bottom padding
			_crdExteriorWallMaterial.Height = _btnExteriorFeatures.Bottom + 8;
			// add 4 for bottom padding
			Height = _crdExteriorWallMaterial.Bottom + 4;
		}

		/// <summary>
		/// Width tracks the picklist plus 2, and the link is centered. With a 512-wide picklist the
		/// width is 514, and the 91-wide link sits at Left (514 - 91) / 2 = 211.
		/// </summary>
		public void AdjustWidth()
		{
			Width = _pklstExteriorWallMaterials.Width + 2;			
			_btnExteriorFeatures.Left = (ClientRectangle.Width - _btnExteriorFeatures.Width) / 2;
		}

		#endregion

		#region Dispose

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_crdExteriorWallMaterial = new Core.UI.Card();
			_cbOldHomeHasWoodSiding = new System.Windows.Forms.CheckBox();
			_btnExteriorFeatures = new System.Windows.Forms.LinkLabel();
			_pklstExteriorWallMaterials = new Core.UI.Picklist();
			_crdExteriorWallMaterial.SuspendLayout();
			this.SuspendLayout();
			// 
			// _crdExteriorWallMaterial
			// 
			this._crdExteriorWallMaterial.CardBackColor = System.Drawing.Color.White;
			this._crdExteriorWallMaterial.CardForeColor = System.Drawing.Color.Empty;
			this._crdExteriorWallMaterial.Collapsible = false;
			this._crdExteriorWallMaterial.Controls.Add(this._cbOldHomeHasWoodSiding);
			this._crdExteriorWallMaterial.Controls.Add(this._btnExteriorFeatures);
			this._crdExteriorWallMaterial.Controls.Add(this._pklstExteriorWallMaterials);
			this._crdExteriorWallMaterial.Dock = System.Windows.Forms.DockStyle.Top;
			this._crdExteriorWallMaterial.Location = new System.Drawing.Point(0, 4);
			this._crdExteriorWallMaterial.Name = "_crdExteriorWallMaterial";
			this._crdExteriorWallMaterial.Size = new System.Drawing.Size(799, 180);
			this._crdExteriorWallMaterial.TabIndex = 0;
			this._crdExteriorWallMaterial.TabStop = false;
			this._crdExteriorWallMaterial.Text = "Exterior Wall Material";
			// 
			// _cbOldHomeHasWoodSiding
			// 
			this._cbOldHomeHasWoodSiding.Location = new System.Drawing.Point(8, 104);
			this._cbOldHomeHasWoodSiding.Name = "_cbOldHomeHasWoodSiding";
			this._cbOldHomeHasWoodSiding.Size = new System.Drawing.Size(784, 24);
			this._cbOldHomeHasWoodSiding.TabIndex = 3;
			this._cbOldHomeHasWoodSiding.Text = "Wood siding exists beneath the siding material selected above";			
			// 
			// _btnExteriorFeatures
			// 
			this._btnExteriorFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._btnExteriorFeatures.AutoSize = true;
			this._btnExteriorFeatures.Location = new System.Drawing.Point(354, 104);
			this._btnExteriorFeatures.Name = "_btnExteriorFeatures";
			this._btnExteriorFeatures.Size = new System.Drawing.Size(91, 13);
			this._btnExteriorFeatures.TabIndex = 2;
			this._btnExteriorFeatures.TabStop = true;
			this._btnExteriorFeatures.Text = "Exterior Features";
			this._btnExteriorFeatures.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _pklstExteriorWallMaterials
			//
			#region Picklist Members

			this._pklstExteriorWallMaterials.AddRemoveButton = true;
			this._pklstExteriorWallMaterials.AddRemoveLeft = 389;
			this._pklstExteriorWallMaterials.AddRemoveSecondColumnLeft = 426;
			this._pklstExteriorWallMaterials.AllowPast100 = false;
			this._pklstExteriorWallMaterials.AllowUnder100 = false;
			this._pklstExteriorWallMaterials.AllowZero = true;
			this._pklstExteriorWallMaterials.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstExteriorWallMaterials.CheckBox = true;
			this._pklstExteriorWallMaterials.CheckBoxLeft = 10;
			this._pklstExteriorWallMaterials.CheckBoxSecondColumnWidth = 152;
			this._pklstExteriorWallMaterials.CheckBoxWidth = 210;
			this._pklstExteriorWallMaterials.ComboBox = true;
			this._pklstExteriorWallMaterials.ComboBoxLeft = 125;
			this._pklstExteriorWallMaterials.ComboBoxSecondColumnLeft = 172;
			this._pklstExteriorWallMaterials.ComboBoxSecondColumnWidth = 152;
			this._pklstExteriorWallMaterials.ComboBoxWidth = 175;
			this._pklstExteriorWallMaterials.DistributePercentsOverGroupsOnly = false;
			this._pklstExteriorWallMaterials.Location = new System.Drawing.Point(2, 32);
			this._pklstExteriorWallMaterials.Name = "_pklstExteriorWallMaterials";
			this._pklstExteriorWallMaterials.NumberOfPicklistItems = 1;
			this._pklstExteriorWallMaterials.OneColumn = false;
			this._pklstExteriorWallMaterials.Percent = true;
			this._pklstExteriorWallMaterials.PercentSignSecondColumnLeft = 400;
			this._pklstExteriorWallMaterials.PicklistItemHeight = 25;
			this._pklstExteriorWallMaterials.SecondColumnLeft = 0;
			this._pklstExteriorWallMaterials.ShowErrorIcons = false;
			this._pklstExteriorWallMaterials.Size = new System.Drawing.Size(512, 64);
			this._pklstExteriorWallMaterials.SquareFootageSecondColumnLeft = 401;
			this._pklstExteriorWallMaterials.SuspendColumnProperties = true;
			this._pklstExteriorWallMaterials.SuspendTotalLabelsVisibilites = false;
			this._pklstExteriorWallMaterials.TabIndex = 1;
			this._pklstExteriorWallMaterials.UpDown = true;
			this._pklstExteriorWallMaterials.UpDownDecrement = 1;
			this._pklstExteriorWallMaterials.UpDownIncrement = 10;
			this._pklstExteriorWallMaterials.UpDownLeft = 315;
			this._pklstExteriorWallMaterials.UpDownMax = 100;
			this._pklstExteriorWallMaterials.UpDownMaxLength = 3;
			this._pklstExteriorWallMaterials.UpDownMin = 0;
			this._pklstExteriorWallMaterials.UpDownSecondColumnLeft = 358;
			this._pklstExteriorWallMaterials.UpDownSecondColumnWidth = 42;
			this._pklstExteriorWallMaterials.UpDownUseCommas = false;
			this._pklstExteriorWallMaterials.UpDownWidth = 42;
			this._pklstExteriorWallMaterials.UseSecondColumnProperties = false;
			this._pklstExteriorWallMaterials.UseSystemColors = true;

			#endregion

			// 
			// ExteriorWallMaterialsSection
			// 
			this.Controls.Add(this._crdExteriorWallMaterial);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ExteriorWallMaterialsSection";
			this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.Size = new System.Drawing.Size(799, 184);
			_crdExteriorWallMaterial.ResumeLayout(false);
			_crdExteriorWallMaterial.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Events and Delegates

		/// <summary>
		/// These handlers run alongside the ones added in Initialize. One picklist change therefore
		/// both updates the checkbox and marks the section edited, and one focus event both records
		/// the control name and notifies the host.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			_pklstExteriorWallMaterials.PicklistChanged += new PicklistChangedEventHandler(_pklstExteriorWallMaterials_Changed);
			_btnExteriorFeatures.Click += new System.EventHandler(_btnExteriorFeatures_Click);
			_btnExteriorFeatures.GotFocus += new System.EventHandler(_btnExteriorFeatures_GotFocus);
			_pklstExteriorWallMaterials.GotFocus += new System.EventHandler(_pklstExteriorWallMaterials_GotFocus);
			_cbOldHomeHasWoodSiding.CheckedChanged += new System.EventHandler(_cbOldHomeHasWoodSiding_CheckedChanged);
		}

		/// <summary>
		/// Outside loading, marks question section 9 and the changed item's tag as edited, then
		/// flags the writer as changed.
		/// </summary>
		private void _pklstExteriorWallMaterials_Changed(object sender, PicklistChangedEventArgs e)
		{
			if (!_onLoad)
			{
				_pXVData.PutQuestionSectionEdited(9, true);
				_pXVData.PutTagEditedForQuestionSection(9, e.Tag, true);
				SetChanged();
			}
		}

		/// <summary>
		/// The page number passed to Navigate depends on interview mode, matching the choice in
		/// OpenExteriorFeaturesPopUp.
		/// </summary>
		private void _btnExteriorFeatures_Click(object sender, System.EventArgs e)
		{
			if (_pXVWrit.CurrentModeIsInterview)
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_NEXT, 7);
			}
			else
			{
				_pXVWrit.Navigate(NavigateCommand.NAVIGATE_NEXT, 15);
			}
		}

		/// <summary>
		/// Builds an ExteriorFeatures form with the mode-dependent page number and runs its
		/// LoadData. It then hides and disposes the form without showing it, so any effect comes
		/// from that load.
		/// </summary>
		public void OpenExteriorFeaturesPopUp()
		{
			int extFeaturesPageLookup = 7;
			if (!_pXVWrit.CurrentModeIsInterview)
			{
				extFeaturesPageLookup = 15;
			}
			_pExteriorFeatures = new ExteriorFeatures(_pXVData, _pXVWrit, extFeaturesPageLookup);
			_pExteriorFeatures.Text = XVRS.EXTERIOR_FEATURES;
			_pExteriorFeatures.LoadData();
			_pExteriorFeatures.Visible = false;
			_pExteriorFeatures.Dispose();
		}

		/// <summary>
		/// FocusSection is updated unless the writer asked to suspend it. The suspend flag is reset
		/// on every call, so a suspension covers just one focus notification. The original sender
		/// is passed on to listeners.
		/// </summary>
		private void OnExteriorWallMaterialsSectionGotFocus(object sender, EventArgs e)
		{
			if (_pXVWrit.GetSuspendSettingFocusSection() == false)
			{
				_pXVWrit.FocusSection = this;
			}
			_pXVWrit.PutSuspendSettingFocusSection(false);
			if (ExteriorWallMaterialsSectionGotFocus != null)
			{
				ExteriorWallMaterialsSectionGotFocus(sender, e);
			}
		}

		/// <summary>
		/// Records the focused control's name so SetFocusControl can restore focus to it later.
		/// </summary>
		private void _btnExteriorFeatures_GotFocus(object sender, System.EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control) sender).Name);
		}

		private void _pklstExteriorWallMaterials_GotFocus(object sender, System.EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control) sender).Name);
		}

		private void _cbOldHomeHasWoodSiding_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// Marks the writer as changed and makes quality points recalculate.
		/// </summary>
		private void SetChanged()
		{
			_pXVWrit.SetChanged();
			_pXVData.ShouldCalculateQualityPoints = true;
		}

		#endregion

		#region Load / Save / Clear Data

		/// <summary>
		/// For a condo, the picklist and checkbox data are not loaded and the picklist is hidden.
		/// Enabled state and layout are applied in both cases. Error icons appear once the results
		/// page has been seen or after a first save.
		/// </summary>
		public void LoadData()
		{
			_onLoad = true;
			using (new WaitIndicator())
			{
				// Cache whether this is a condo or not
				_isCondo = _pXVData.IsCondoBWI;
				if (!_isCondo)
				{
					if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
					{
						// Turn on Error Icons if Results Page Visited
						_pklstExteriorWallMaterials.ShowErrorIcons = true;
					}

					YearBuilt = _pXVData.YearBuilt;
					LoadExteriorWallMaterials();
					_cbOldHomeHasWoodSiding.Checked = _pXVData.OldHomeHasWoodSiding;
					_pXVData.PutUISectionSeen(3, true);
				}

				if (_pXVWrit.IsReadOnly)
				{
					SetEnabled(false);
				}
				else
				{
					SetEnabled(true);
				}

				_pklstExteriorWallMaterials.Visible = !_isCondo;

				AdjustHeights();
				AdjustWidth();
			}
			_onLoad = false;
		}

		public void ClearData()
		{
			_pklstExteriorWallMaterials.ClearPicklist();
		}

		/// <summary>
		/// For each section 9 question, the stored answer is read under the section filter and its
		/// description and group are translated for the profile. Grouped items get a category,
		/// others a single label. The step of 5 replaces the designer's 10.
		/// </summary>
		private void LoadExteriorWallMaterials()
		{
			_pklstExteriorWallMaterials.UpDownIncrement = 5;
			_pklstExteriorWallMaterials.UpDownDecrement = 1;

			Questions pQuestions = _pXVData.GetQuestions(9);
			ABSymbolTree3Doc pXpertVars = _pXVData.EstData.Info.XpertVars;
		ABPairSet pFilter = new ABPairSet();
			int iCount = pQuestions.Count;
			XVData.CreateSectionFilter(pFilter, XVData.xvDataQuestSectTags[9]);
			for (int i = 0; i < iCount; i++)
			{
				string sTag = pQuestions[i].Tag;
				string sDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(pQuestions[i].Desc, _pXVData.ProfileCode);
				string sGroup = _pXVWrit.Translator.IHEldaVioRealToDisp(pQuestions[i].Group, _pXVData.ProfileCode);

				ABPair pAns = new ABPair(sTag, 0);
				pXpertVars.GetAnswer(pFilter, pAns);

				double rValue = pAns.Answer.GetDouble();
			
				// if there is a group then populate picklist with groups
				if (sGroup.Length == 0)
					PopulateExteriorWallMaterialsPicklist(sDesc, sTag, rValue, true);	
				else
					PopulateExteriorWallMaterialsPicklist(sGroup, sDesc, sTag, rValue, true);
			}

			_pklstExteriorWallMaterials.SetPropertiesForTwoColumns(true);
			_pklstExteriorWallMaterials.SetTotalPercent();
		}

		private void PopulateExteriorWallMaterialsPicklist(string category, string type, string tag, double newValue, 
			bool showAlways)
		{
			_pklstExteriorWallMaterials.AddPicklistItem(category, type, tag, newValue, showAlways);
		}
		private void PopulateExteriorWallMaterialsPicklist(string desc, string tag, double newValue, 
			bool showAlways)
		{
			_pklstExteriorWallMaterials.AddPicklistItem(desc, tag, newValue, showAlways);
		}

		/// <summary>
		/// The checkbox value is saved first, then the picklist answers. For a condo, stored wall
		/// materials are cleared after the save. The first save ends _firstTime.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			using (new WaitIndicator())
			{
				_pXVData.OldHomeHasWoodSiding = _cbOldHomeHasWoodSiding.Checked;

				SaveExteriorWallMaterials(clearPicklists);
				if (_pXVData.IsCondoBWI)
				{
					_pXVData.ClearExteriorWallMaterials();
				}
				if (_firstTime)
				{
					_firstTime = false;
				}
			}
		}

		/// <summary>
		/// Answers are written only for residential data, with each question tag getting the
		/// picklist's integer value. Clearing the picklist is independent of that check.
		/// </summary>
		private void SaveExteriorWallMaterials(bool clearPicklists)
		{
			if (_pXVData.IsResidential)
			{
				Questions pQuestions = _pXVData.GetQuestions(9);
				ABSymbolTree3Doc pXpertVars = _pXVData.EstData.Info.XpertVars;
				ABPairSet pFilter = new ABPairSet();
				int iCount = pQuestions.Count;
				XVData.CreateSectionFilter(pFilter, XVData.xvDataQuestSectTags[9]);
				for (int i = 0; i < iCount; i++)
				{
					string sTag = pQuestions[i].Tag;
					int rValue = _pklstExteriorWallMaterials.GetValueByKey(sTag);
					ABPair pAns = new ABPair(sTag, rValue);
					pXpertVars.SaveAnswer(pFilter, pAns);
				}
			}

			if (clearPicklists)
				_pklstExteriorWallMaterials.ClearPicklist();
		}
		#endregion

		#region Validation

		/// <summary>
		/// Returns null for a condo or a valid section. Otherwise it returns an error that points
		/// focus at the picklist with the "total 100 percent" message.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID)
		{
			if (_pXVData.IsCondoBWI)
			{
				return null;
			}

			PageErrorInfo errInfo = null;
			ABSymbolTree3Doc pXpertVars = _pXVData.EstData.Info.XpertVars;
			if (!_pXVData.ValidateSection(pXpertVars, 9, 
				_pXVData.GetQuestionSectionTag(9), false, false))
			{
				errInfo = AddPageErrorInfo(errInfo, pageID, _pklstExteriorWallMaterials, 
					XVRS.THE_EXTERIOR_WALL_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT);
			}
			return errInfo;
		}

		/// <summary>
		/// The first error creates the info object; later ones are appended to its list, and the
		/// same object is returned.
		/// </summary>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, 
			Control focusControl, string message)
		{
			if (info == null)
			{
				PageErrorInfo newInfo = new PageErrorInfo(pageID, focusControl, message);
				info = newInfo;
			}
			else
			{
				info.AddToList(pageID, focusControl, message);
			}
			return info;
		}
		#endregion

		#region Set Focus

		public void SetFocus()
		{
			_pklstExteriorWallMaterials.Focus();
		}
		/// <summary>
		/// Assumes the card is the control's only direct child, as InitializeComponent sets up.
		/// Only the card's immediate children are checked, the first one whose name matches the
		/// recorded name gets focus, and nothing happens when none match.
		/// </summary>
		public void SetFocusControl()
		{
			string sFocusName = _pXVWrit.GetFocusControlName();
			Control[] c = new Control[1];
			Controls.CopyTo(c, 0);
			Control pCrdColTop = c[0];
			int iCount = pCrdColTop.Controls.Count;
			Control[] pCtrl = new Control[iCount];
			pCrdColTop.Controls.CopyTo(pCtrl, 0);
			for (int i = 0; i < iCount; i++)
			{
				Control pControl = pCtrl[i];
				String sControlName = pControl.Name;
				if (sControlName == sFocusName)
				{
					pControl.Focus();
					return;
				}
			}
		}
		#endregion
	}
}
