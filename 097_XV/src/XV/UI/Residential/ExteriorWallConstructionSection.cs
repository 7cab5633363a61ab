/*
 * A user control that shows the exterior wall construction questions as a percent picklist inside
 * a card, loads their answers from the estimate's symbol tree and writes edits back. Initialize
 * must run first: it stores the data and writer objects and hooks the picklist events. LoadData
 * fills the picklist while _onLoad suppresses edit tracking. SaveData writes each answer back, or
 * clears the section data for a condo. ValidatePage returns a page error tied to the picklist when
 * the section fails validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Sys;
using Core.UI.Extended;
using Core.Interface.ITables;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
	public class ExteriorWallConstructionSection : System.Windows.Forms.UserControl
	{
		private Core.UI.Card _crdExteriorWallConstruction;
		private Core.UI.Picklist _pklstExteriorWallConstruction;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;
		/// <summary>
		/// True while LoadData fills the picklist, so that changes raised by populating it are not
		/// recorded as user edits.
		/// </summary>
		private bool _onLoad;
		/// <summary>
		/// Set by Initialize and cleared by the first SaveData; until then, and until the results
		/// page has been seen, LoadData keeps error icons hidden.
		/// </summary>
		private bool _firstTime;
		/// <summary>
		/// Captured once in Initialize and used by the save path; ValidatePage reads IsCondoBWI
		/// again instead.
		/// </summary>
		private bool _isCondo;

		public ExteriorWallConstructionSection()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace(this);
		}

		private void _pklstExteriorWallConstruction_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
		{
			if ( _onLoad ) return;

			Core.UI.Picklist picklist = sender as Core.UI.Picklist;
			if ( picklist == null ) return;

			// Flags both the whole section and the specific question tag as edited, then marks the
			// writer as changed so the edit is persisted.
			_pXVData.PutQuestionSectionEdited( (int)XVDataRes.ResQuestSection.ExteriorWallType, true );
			_pXVData.PutTagEditedForQuestionSection( (int)XVDataRes.ResQuestSection.ExteriorWallType, e.Tag, true );
			_pXVWrit.SetChanged();
		}

		private void _pklstExteriorWallConstruction_SizeChanged(object sender, EventArgs e)
		{
			AdjustHeight();
			AdjustWidth();
		}

		/// <summary>
		/// Must run before LoadData, SaveData or ValidatePage, since they all use the stored data
		/// and writer objects.
		/// </summary>
		public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTime = true;
			_isCondo = _pXVData.IsCondoBWI;

			_pklstExteriorWallConstruction.PicklistChanged += new Core.UI.PicklistChangedEventHandler(_pklstExteriorWallConstruction_PicklistChanged);
			_pklstExteriorWallConstruction.SizeChanged += new EventHandler(_pklstExteriorWallConstruction_SizeChanged);
		}

		public void AdjustHeight()
		{
			// Leaves a 12-pixel margin below the picklist; with the designer layout, Bottom is 32
			// + 64 = 96, giving a height of 108.
			this.Height = _pklstExteriorWallConstruction.Bottom + 12;
		}

		public void AdjustWidth()
		{
			// With the designer width of 512, the control becomes 514 wide, matching the
			// picklist's left offset of 2.
			this.Width = _pklstExteriorWallConstruction.Width + 2;
		}

		public void SetEnabled(bool enabled)
		{
			_pklstExteriorWallConstruction.Enabled = enabled;
		}

		public void LoadData()
		{
			_onLoad= true;
			using(Core.Sys.WaitIndicator waitDlg = new Core.Sys.WaitIndicator())
			{

				// Error icons appear once the results page has been seen or after at least one
				// save, not on the first untouched load.
				if ( _pXVWrit.GetResultsPageSeen() || !_firstTime )
					_pklstExteriorWallConstruction.ShowErrorIcons = true;

				LoadExteriorWallConstruction();

				_pXVData.PutUISectionSeen((int)XVDataRes.XDR_UI_SECTION.XDR_UI_EXT_CONST, true);
				bool enabled = !_pXVWrit.IsReadOnly;
				SetEnabled(enabled);
				AdjustHeight();
				AdjustWidth();
			}
			_onLoad = false;
		}

		public void ClearData()
		{
			_pklstExteriorWallConstruction.ClearPicklist();
		}

		private void LoadExteriorWallConstruction()
		{
			// Sets steps of 5 up and 1 down, overriding the designer's increment of 10.
			_pklstExteriorWallConstruction.UpDownIncrement = 5;
			_pklstExteriorWallConstruction.UpDownDecrement = 1;

			Questions questions = _pXVData.GetQuestions(((int)XVDataRes.ResQuestSection.ExteriorWallType));
			int qSize = questions.Count;

			ABSymbolTree3Doc symbolTree = _pXVData.EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();
			// Restricts symbol-tree lookups to answers under this section's tag.
			XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[((int)XVDataRes.ResQuestSection.ExteriorWallType)]);

			for (int i = 0; i < qSize; i++)
			{
				Question quest = (Question)questions[i];
				string tag = quest.Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp( quest.Desc, _pXVData.ProfileCode );
				string group = _pXVWrit.Translator.IHEldaVioRealToDisp( quest.Group, _pXVData.ProfileCode );
				// The pair starts with answer 0, and GetAnswer fills in the stored value for the
				// tag.
				ABPair pair = new ABPair(tag, 0);
				symbolTree.GetAnswer(filter, pair);
				int currVal = pair.Answer.GetInt();

				// Questions without a group become plain items; grouped ones pass the group as the
				// category column.
				if(group.Length == 0)
					PopulateExteriorWallConstructionPicklist(desc, tag, (double)currVal, true);
				else
					PopulateExteriorWallConstructionPicklist(group, desc, tag, (double)currVal, true);
			}

			_pklstExteriorWallConstruction.SetPropertiesForTwoColumns(true);
			// Runs after every item is added, so the total covers all rows.
			_pklstExteriorWallConstruction.SetTotalPercent();
		}

		private void PopulateExteriorWallConstructionPicklist(string category, string type, string tag, double newValue, bool showAlways)
		{
			_pklstExteriorWallConstruction.AddPicklistItem(category, type, tag, newValue, showAlways);
		}

		private void PopulateExteriorWallConstructionPicklist(string desc, string tag, double newValue, bool showAlways)
		{
			_pklstExteriorWallConstruction.AddPicklistItem(desc, tag, newValue, showAlways);
		}

		public void SaveData(bool clearPicklists)
		{		
			using(Core.Sys.WaitIndicator waitDlg = new Core.Sys.WaitIndicator())
			{	
				SaveExteriorWallConstruction(clearPicklists);

				// For a condo, the per-question save is skipped and the section data is cleared
				// instead.
				if (_isCondo)
				{
					_pXVData.ClearExteriorWallConstruction();
				}

				if ( _firstTime ) _firstTime = false;
			}
		}

		public void SaveExteriorWallConstruction(bool clearPicklists)
		{
			// Condo sections write nothing here, but clearPicklists still empties the picklist.
			if (!_isCondo)
			{
				Questions questions = _pXVData.GetQuestions(((int)XVDataRes.ResQuestSection.ExteriorWallType));

				ABSymbolTree3Doc symbolTree = _pXVData.EstData.Info.XpertVars;
				ABPairSet filter = new ABPairSet();
				int qSize = questions.Count;
				XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[((int)XVDataRes.ResQuestSection.ExteriorWallType)]);

				for (int i = 0; i < qSize; i++)
				{
					Question quest = (Question)questions[i];
					string tag = quest.Tag;
					// Reads the current integer value shown for this tag and saves it under the
					// same section filter used for loading.
					int value = _pklstExteriorWallConstruction.GetValueByKey(tag);
					ABPair pair = new ABPair(tag, value);
					symbolTree.SaveAnswer(filter, pair);
				}
			}

			// clear picklists
			if (clearPicklists)
				_pklstExteriorWallConstruction.ClearPicklist();
		}

		public PageErrorInfo ValidatePage(int pageID)
		{
			// Condo sections are not validated, and null tells the caller the page has no errors.
			if (_pXVData.IsCondoBWI)
			{
				return null;
			}

			PageErrorInfo info = null;

			ABSymbolTree3Doc symbolTree = _pXVData.EstData.Info.XpertVars;
			if (!_pXVData.ValidateSection(symbolTree, (int)XVDataRes.ResQuestSection.ExteriorWallType, _pXVData.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.ExteriorWallType), false, false))
			{
				info = AddPageErrorInfo(info,pageID,_pklstExteriorWallConstruction, XVRS.THE_EXTERIOR_WALL_CONSTRUCTION_PERCENTAGE_DOES_NOT_TOTAL_100PERCENTDOT);
			}

			return info;
		}

		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, System.Windows.Forms.Control focusControl, string message)
		{
			// Creates the error info for the first error and appends later ones to the same
			// object.
			if ( info == null )
					info = new PageErrorInfo(pageID,focusControl,message);
			else 
				info.AddToList(pageID,focusControl,message);

			return info;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this._crdExteriorWallConstruction = new Core.UI.Card();
			this._pklstExteriorWallConstruction = new Core.UI.Picklist();
			this._crdExteriorWallConstruction.SuspendLayout();
			this.SuspendLayout();
			// 
			// _crdExteriorWallConstruction
			// 
			this._crdExteriorWallConstruction.CardBackColor = System.Drawing.Color.White;
			this._crdExteriorWallConstruction.CardForeColor = System.Drawing.Color.Empty;
			this._crdExteriorWallConstruction.Collapsible = false;
			this._crdExteriorWallConstruction.Controls.Add(this._pklstExteriorWallConstruction);
			this._crdExteriorWallConstruction.Dock = System.Windows.Forms.DockStyle.Fill;
			this._crdExteriorWallConstruction.Location = new System.Drawing.Point(0, 0);
			this._crdExteriorWallConstruction.Name = "_crdExteriorWallConstruction";
			this._crdExteriorWallConstruction.Size = new System.Drawing.Size(799, 184);
			this._crdExteriorWallConstruction.TabIndex = 0;
			this._crdExteriorWallConstruction.TabStop = false;
			this._crdExteriorWallConstruction.Text = "Exterior Wall Construction";
			// 
			// _pklstExteriorWallConstruction
			// 
			this._pklstExteriorWallConstruction.AddRemoveButton = true;
			this._pklstExteriorWallConstruction.AddRemoveLeft = 389;
			this._pklstExteriorWallConstruction.AddRemoveSecondColumnLeft = 426;
			this._pklstExteriorWallConstruction.AllowPast100 = false;
			this._pklstExteriorWallConstruction.AllowUnder100 = false;
			this._pklstExteriorWallConstruction.AllowZero = true;
			this._pklstExteriorWallConstruction.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstExteriorWallConstruction.CheckBox = true;
			this._pklstExteriorWallConstruction.CheckBoxLeft = 10;
			this._pklstExteriorWallConstruction.CheckBoxSecondColumnWidth = 152;
			this._pklstExteriorWallConstruction.CheckBoxWidth = 210;
			this._pklstExteriorWallConstruction.ComboBox = true;
			this._pklstExteriorWallConstruction.ComboBoxLeft = 125;
			this._pklstExteriorWallConstruction.ComboBoxSecondColumnLeft = 172;
			this._pklstExteriorWallConstruction.ComboBoxSecondColumnWidth = 152;
			this._pklstExteriorWallConstruction.ComboBoxWidth = 175;
			this._pklstExteriorWallConstruction.DistributePercentsOverGroupsOnly = false;
			this._pklstExteriorWallConstruction.Location = new System.Drawing.Point(2, 32);
			this._pklstExteriorWallConstruction.Name = "_pklstExteriorWallConstruction";
			this._pklstExteriorWallConstruction.NumberOfPicklistItems = 1;
			this._pklstExteriorWallConstruction.OneColumn = false;
			this._pklstExteriorWallConstruction.Percent = true;
			this._pklstExteriorWallConstruction.PercentSignSecondColumnLeft = 400;
			this._pklstExteriorWallConstruction.PicklistItemHeight = 25;
			this._pklstExteriorWallConstruction.SecondColumnLeft = 0;
			this._pklstExteriorWallConstruction.ShowErrorIcons = false;
			this._pklstExteriorWallConstruction.Size = new System.Drawing.Size(512, 64);
			this._pklstExteriorWallConstruction.SquareFootageSecondColumnLeft = 401;
			this._pklstExteriorWallConstruction.SuspendColumnProperties = true;
			this._pklstExteriorWallConstruction.SuspendTotalLabelsVisibilites = false;
			this._pklstExteriorWallConstruction.TabIndex = 0;
			this._pklstExteriorWallConstruction.UpDown = true;
			this._pklstExteriorWallConstruction.UpDownDecrement = 1;
			this._pklstExteriorWallConstruction.UpDownIncrement = 10;
			this._pklstExteriorWallConstruction.UpDownLeft = 315;
			this._pklstExteriorWallConstruction.UpDownMax = 100;
			this._pklstExteriorWallConstruction.UpDownMaxLength = 3;
			this._pklstExteriorWallConstruction.UpDownMin = 0;
			this._pklstExteriorWallConstruction.UpDownSecondColumnLeft = 358;
			this._pklstExteriorWallConstruction.UpDownSecondColumnWidth = 42;
			this._pklstExteriorWallConstruction.UpDownUseCommas = false;
			this._pklstExteriorWallConstruction.UpDownWidth = 42;
			this._pklstExteriorWallConstruction.UseSecondColumnProperties = false;
			this._pklstExteriorWallConstruction.UseSystemColors = true;
			// 
			// ExteriorWallConstructionSection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._crdExteriorWallConstruction);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ExteriorWallTypeSection";
			this.Size = new System.Drawing.Size(799, 184);
			this._crdExteriorWallConstruction.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
