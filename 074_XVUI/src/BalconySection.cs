/*
 * A user control that edits the balconies of one occupancy section: a balcony item grid (_balcony)
 * and three picklists for built-in benches, staircases and other items. Initialize must run first;
 * it stores the data source and writer, takes the working document and subscribes to the
 * children's change and size events. LoadData fills the grid's choices and the picklists from the
 * document section chosen by index, with change tracking off, and SaveData rewrites that section's
 * containers from the controls. Index 0 selects the primary occupancy and any other index a
 * secondary occupancy found with GetByNth. Child changes are raised as BalconySectionChanged and,
 * once LoadData has wired it, mark the writer as changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.Data.XVRes;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Ixrerio.Busi.PL;
using Core.Busi.SmartObjects;

namespace XV.UI{	
	public class BalconySection : System.Windows.Forms.UserControl
	{

		#region Constants
		/// <summary>
		/// Upper limit passed for "other" items whose question type is PERCENT.
		/// </summary>
		private const Int32 PERCENT_LIMIT = 100;
		/// <summary>
		/// Upper limit passed for count-type "other" items; it equals the UpDownMax of 9999 set on
		/// every picklist in InitializeComponent.
		/// </summary>
		private const Int32 COUNT_LIMIT = 9999;

		/// <summary>
		/// Section index that selects the primary occupancy's balconies instead of a secondary
		/// occupancy.
		/// </summary>
		private const Int32 PRIMARY_INDEX = 0;
		#endregion

		#region Fields

        private XVData _pXVData;
		private XVWriter _pXVWrit;
		/// <summary>
		/// Set to true at the start of LoadBalconies, so that only the first stored balcony info is
		/// passed to SetBalconyItem with true.
		/// </summary>
		private bool _firstBalcony = false;
		/// <summary>
		/// Gate read by _balcony_Changed: false while LoadData or SaveData run, so updates made by
		/// code do not mark the writer as changed.
		/// </summary>
		private bool _allowChangedEvent;
		/// <summary>
		/// Taken from NewXVDoc in Initialize; every load and save reads and writes balconies
		/// through this document.
		/// </summary>
		private XVDoc _pXVDoc;

		public Balcony _balcony;
        public Picklist _benchesPicklist;
        public Picklist _staircasesPicklist;
        public Picklist _otherPicklist;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Events

		// define the event
		public event EventHandler BalconySectionChanged;		
		#endregion

		#region Constructors
		/// <summary>
		/// Double buffering with user painting avoids flicker; LanguageReplacer runs after
		/// InitializeComponent so the child controls it works on already exist.
		/// </summary>
		public BalconySection()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			InitializeComponent();
			LanguageReplacer.Replace(this);
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Must be called once before LoadData or SaveData, which use the three fields set here;
		/// each call adds another set of event handlers.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit) 
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_pXVDoc  = _pXVData.NewXVDoc;
			_balcony.BalconyItemChanged += new System.EventHandler(this.BalconyItemChangedResponse);
			_balcony.SizeChanged += new System.EventHandler(this.SizeChangedResponse);
			_benchesPicklist.SizeChanged += new System.EventHandler(this.SizeChangedResponse);
			_benchesPicklist.PicklistChanged +=  new PicklistChangedEventHandler(this.BalconyPicklistsChangedResponse);
            _staircasesPicklist.SizeChanged += new System.EventHandler(this.SizeChangedResponse);
            _staircasesPicklist.PicklistChanged +=  new PicklistChangedEventHandler(this.BalconyPicklistsChangedResponse);
            _otherPicklist.SizeChanged += new System.EventHandler(this.SizeChangedResponse);
            _otherPicklist.PicklistChanged +=  new PicklistChangedEventHandler(this.BalconyPicklistsChangedResponse);
		}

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

		/// <summary>
		/// Passes on the sender of the child that changed, not this control.
		/// </summary>
		private void OnBalconySectionChanged(object sender, EventArgs e)
		{
			if(BalconySectionChanged != null)
			BalconySectionChanged(sender, e);
		}

		#endregion

		#region Private Methodsk
		private void BalconyItemChangedResponse(object sender, EventArgs e) 
		{
			OnBalconySectionChanged(sender, e);
		}

		/// <summary>
		/// The picklist-specific arguments are dropped and EventArgs.Empty is raised, so listeners
		/// only learn that something changed.
		/// </summary>
		private void BalconyPicklistsChangedResponse(object sender, PicklistChangedEventArgs pe)
		{
			OnBalconySectionChanged(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Re-stacks the children top to bottom as balcony, other, benches, staircases with a 4 px
		/// gap, then fits the control's height. Example: if _balcony.Bottom is 27 and each picklist
		/// is 66 high, other goes to 31 (bottom 97), benches to 101 (bottom 167), staircases to 171
		/// (bottom 237), and Height becomes 241.
		/// </summary>
		private void SizeChangedResponse(object sender, EventArgs e) 
		{
			_otherPicklist.Top = _balcony.Bottom + 4;
            _benchesPicklist.Top = _otherPicklist.Bottom + 4;
            _staircasesPicklist.Top = _benchesPicklist.Bottom + 4;
            Height = _staircasesPicklist.Bottom + 4;
        }

		/// <summary>
		/// Order matters: tracking is turned off, the grid gets its choices before LoadBalconies
		/// sets items from them, and the writer-marking handler is wired only after loading so
		/// loaded values do not count as user edits.
		/// </summary>
		public void LoadData(int sectionIndex)
		{
			using (new WaitIndicator())
			{
				_allowChangedEvent = false;
                AllowChangedEvent(false);
                PopulateBalconies();
				LoadBalconies(sectionIndex);
                WireUpEvents();
                _allowChangedEvent = true;
                AllowChangedEvent(true);
			}
		}

		/// <summary>
		/// Collects the material, size and railing questions into parallel description and tag
		/// lists and hands all six to the grid in one call.
		/// </summary>
		private void PopulateBalconies()
		{
			List<string> tBalconyDescList   = new List<string>();
			List<string> tBalconyTagList    = new List<string>();
			List<string> tSizeDescList      = new List<string>();
			List<string> tSizeTagList       = new List<string>();
			List<string> tRailingDescList   = new List<string>();
			List<string> tRailingTagList    = new List<string>();
			
			PopulateBalconySection(XVDataCmc.CmcQuestSection.BalconyMaterial,  tBalconyDescList,  tBalconyTagList);
			PopulateBalconySection(XVDataCmc.CmcQuestSection.BalconySize,      tSizeDescList,     tSizeTagList);
			PopulateBalconySection(XVDataCmc.CmcQuestSection.BalconyRailing,   tRailingDescList,  tRailingTagList);
			_balcony.AddBalconyFromIH(tBalconyDescList, tBalconyTagList, tSizeDescList, tSizeTagList, tRailingDescList, tRailingTagList);
		}

		/// <summary>
		/// Appends in question order, so position i in descList and tagList belongs to the same
		/// question; the description is translated for display with the profile code while the tag
		/// is kept as is.
		/// </summary>
		private void PopulateBalconySection(XVDataCmc.CmcQuestSection section, List<string> descList, List<string> tagList)
		{
			Questions tQuestions = _pXVData.GetQuestions((int) section);

			int tQuestSize = tQuestions.Count;
			for (int i = 0; i < tQuestSize; i++)
			{
				string tDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(tQuestions[i].Desc, _pXVData.ProfileCode);
				descList.Add(tDesc);
				string tTag  = tQuestions[i].Tag;
				tagList.Add(tTag);
			}
		}

        /// <summary>
        /// Adds one item per bench question, even when its stored total for that tag is zero.
        /// </summary>
        private void LoadBenchesPicklist(XVBalconiesDoc balconies)
        {
            Questions tQuestions = _pXVData.GetQuestions((int) XVDataCmc.CmcQuestSection.BalconyBuiltInBenches);
            int tQuestSize = tQuestions.Count;
			for (int i = 0; i < tQuestSize; i++)
			{
				string tTag  = tQuestions[i].Tag;
				string tDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(tQuestions[i].Desc, _pXVData.ProfileCode);
				double tValue = balconies.GetBuiltInBenchTotal(tTag);
                _benchesPicklist.AddPicklistItem(XVRS.LINEAR_LENGTH_OF_BUILT_IN_BENCHES, tDesc, tTag, tValue, true);
			}
        }

        /// <summary>
        /// Same pattern as the bench list, with stored staircase totals as values.
        /// </summary>
        private void LoadStaircasePicklist(XVBalconiesDoc balconies)
        {
            Questions tQuestions = _pXVData.GetQuestions((int) XVDataCmc.CmcQuestSection.BalconyStaircases);
            int tQuestSize = tQuestions.Count;
			for (int i = 0; i < tQuestSize; i++)
			{
				string tTag  = tQuestions[i].Tag;
				string tDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(tQuestions[i].Desc, _pXVData.ProfileCode);
				double tValue = balconies.GetStaircaseTotal(tTag);
                _staircasesPicklist.AddPicklistItem(XVRS.BALCONY_STAIRCASES_ENTER_NUMBER_OF_STAIRCASES, tDesc, tTag, tValue, true);
			}
        }

        /// <summary>
        /// Type must equal "PERCENT" exactly to get the percent limit; any other type becomes a
        /// count item limited to COUNT_LIMIT, and each item uses its question's Increment.
        /// </summary>
        private void LoadOtherPicklist(XVBalconiesDoc balconies)
        {
            Questions tQuestions = _pXVData.GetQuestions((int) XVDataCmc.CmcQuestSection.BalconyOther);
            int tQuestSize = tQuestions.Count;
			for (int i = 0; i < tQuestSize; i++)
			{
				string tTag  = tQuestions[i].Tag;
				string tDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(tQuestions[i].Desc, _pXVData.ProfileCode);
				string tType = tQuestions[i].Type;
				int    tIncrement = tQuestions[i].Increment;
				double tValue = balconies.GetOtherTotal(tTag);

				if (tType == "PERCENT")
				{
                    _otherPicklist.AddPicklistItem(tDesc, tTag, tValue, true, PERCENT_LIMIT, Core.UI.PicklistItemType.Percent, tIncrement);
				} 
				else 
				{
                    _otherPicklist.AddPicklistItem(tDesc, tTag, tValue, true, COUNT_LIMIT, Core.UI.PicklistItemType.Count, tIncrement);
				}
			}
        }
		
        // This loads the Balconies checked in the material, Size, Railing
        // Balcony panel but doesn't check the Exterior rooms Balcony box
        private void LoadBalconies(int sectionIndex)
		{
			_firstBalcony = true;
   
			// Get the balconies of the primary occupancy or of the
			// selected secondary occupancy.
			XVBalconiesDoc tBalconies = new XVBalconiesDoc();
			// If GetByNth finds no secondary occupancy at this index, tBalconies stays the new
			// empty document, so no items are set and the picklists load from it.
			if (sectionIndex != PRIMARY_INDEX)
			{
				XVSecondaryOccupanciesDoc tSecondaryOccupancies = _pXVDoc.SecondaryOccupancies;    
				XVSecondaryOccupancyDoc tSecondaryOccupancy = new XVSecondaryOccupancyDoc();
				if (tSecondaryOccupancies.GetByNth(sectionIndex, tSecondaryOccupancy))
				{
					tBalconies = tSecondaryOccupancy.Balconies;
				}
			}	 
			else
			{
				tBalconies = _pXVDoc.Balconies;
			}

			XVBalconyInfosDoc tInfoContainer = tBalconies.Infos;
   
			XVBalconyInfoDoc tInfo;
			// GetFirst returns false when there are no stored infos, which skips the do-while;
			// otherwise GetNext advances tInfo until it returns false.
			if (tInfoContainer.GetFirst(out tInfo))
			{
				do 
				{
					string tBalconyMaterial = tInfo.MaterialDesc;
					string tBalconySize     = tInfo.SizeDesc;
					string tBalconyRailing  = tInfo.RailingDesc;
					Int32 tBalconyCount     = Convert.ToInt32(tInfo.Value);
				    // The first info is set with true and every later one with false.
				    if (_firstBalcony)
					{
						_balcony.SetBalconyItem(tBalconyMaterial, tBalconySize, tBalconyRailing, tBalconyCount, true);
						_firstBalcony = false;
					} 
					else 
					{
						_balcony.SetBalconyItem(tBalconyMaterial, tBalconySize, tBalconyRailing, tBalconyCount,  false);
					}
				} while (tInfoContainer.GetNext(ref tInfo));
			}

			LoadBenchesPicklist(tBalconies);
            LoadStaircasePicklist(tBalconies);
            LoadOtherPicklist(tBalconies);
		}

        private void WireUpEvents()
        {
            // Subscribes this control to its own event, so child changes reach _balcony_Changed.
            this.BalconySectionChanged +=new EventHandler(this._balcony_Changed);
        }

		/// <summary>
		/// Marks the writer as changed only while the gate is open.
		/// </summary>
		private void _balcony_Changed(object sender, System.EventArgs e)
		{
			if (_allowChangedEvent)
				SetChanged();
		}

		private void SetChanged()
		{
			_pXVWrit.SetChanged(true);
		}

		/// <summary>
		/// Closes the gate, then saves grid items, benches, staircases and other in that order;
		/// with clearPicklists true each control is cleared right after its values are written.
		/// </summary>
		public void SaveData(bool clearPicklists, int sectionIndex)
		{
			using (new WaitIndicator())
			{
				_allowChangedEvent = false;

				SaveBalconyItems(clearPicklists, sectionIndex);
				SaveBenches(clearPicklists, sectionIndex);
                SaveStaircases(clearPicklists, sectionIndex);
                SaveOther(clearPicklists, sectionIndex);
                
				_allowChangedEvent = true;
			}
        }

        private void SaveBalconyItems(bool clearBalconies, int sectionIndex)
        {
            // Like items are merged before the count is read, so the loop below sees the merged
            // list.
            _balcony.CombineLikeItems();
            int tTotalItems = _balcony._alBalconyItems.Count;

            using (new WaitIndicator())
            {
                // As in LoadBalconies, a missing secondary occupancy leaves a new document here
                // that nothing else in this method refers to after it returns.
                XVBalconiesDoc tBalconies = new XVBalconiesDoc();
                if (sectionIndex != PRIMARY_INDEX)
                {
                    XVSecondaryOccupanciesDoc tSecondaryOccupancies = _pXVDoc.SecondaryOccupancies;    
                    XVSecondaryOccupancyDoc tSecondaryOccupancy = new XVSecondaryOccupancyDoc();
                    if (tSecondaryOccupancies.GetByNth(sectionIndex, tSecondaryOccupancy))
                    {
                        tBalconies = tSecondaryOccupancy.Balconies;
                    }
                }
                else
                {
                    tBalconies = _pXVDoc.Balconies;
                }

                XVBalconyInfosDoc tBalconyCont = tBalconies.Infos;
                // Stored infos are removed first, so the saved set replaces the old one rather
                // than adding to it.
                tBalconyCont.RemoveAll();

                for (int i = 0; i < tTotalItems; i++)
                {
                    XVBalconyInfoDoc tBalconyInfo = new XVBalconyInfoDoc();
                    Int32 tCount = _balcony.GetCount(i);
					
                    // Items with a count of zero or less are left out of the saved data.
                    if (tCount > 0)
                    {
						tBalconyInfo.Value = tCount;

						tBalconyInfo.MaterialDesc = _balcony.GetBalconyItemMaterialDesc(i);
						tBalconyInfo.MaterialTag  = _balcony.GetBalconyItemMaterialTag(i);
						tBalconyInfo.SizeDesc     = _balcony.GetBalconyItemSizeDesc(i);
						tBalconyInfo.SizeTag      = _balcony.GetBalconyItemSizeTag(i);
						tBalconyInfo.RailingDesc  = _balcony.GetBalconyItemRailingDesc(i);
						tBalconyInfo.RailingTag   = _balcony.GetBalconyItemRailingTag(i);

                        tBalconyCont.Add(tBalconyInfo);
                    }
                }

                // Clearing comes after every item has been read, since the getters above use the
                // grid's current items.
                if (clearBalconies)
                {
                    this.ClearBalconies();
                }
            }
        }

        /// <summary>
        /// Rebuilds the bench container from the picklist, keeping only tags with a value above
        /// zero.
        /// </summary>
        private void SaveBenches(bool clearBenches, int sectionIndex)
        {
            using (new WaitIndicator())
			{	
				XVBalconiesDoc tBalconies = new XVBalconiesDoc();
                if (sectionIndex != PRIMARY_INDEX)
                {
                    XVSecondaryOccupanciesDoc tSecondaryOccupancies = _pXVDoc.SecondaryOccupancies;    
                    XVSecondaryOccupancyDoc tSecondaryOccupancy = new XVSecondaryOccupancyDoc();
                    if (tSecondaryOccupancies.GetByNth(sectionIndex, tSecondaryOccupancy))
                    {
                        tBalconies = tSecondaryOccupancy.Balconies;
                    }
                }
                else
                {
                    tBalconies = _pXVDoc.Balconies;
                }

				XVBalconyBuiltInBenchesDoc tCont = tBalconies.BuiltInBenches;
				tCont.RemoveAll();

				Questions tQuestions = _pXVData.GetQuestions((int) XVDataCmc.CmcQuestSection.BalconyBuiltInBenches);
				int tQuestSize = tQuestions.Count;
				for (int i = 0; i < tQuestSize; i++)
				{
					XVBalconyBuiltInBenchDoc tDoc = new XVBalconyBuiltInBenchDoc();
					string tTag = tQuestions[i].Tag;
					// The stored Desc is the untranslated question text, not the display text
					// shown in the picklist.
					string tDesc = tQuestions[i].Desc;
					Int32 tValue = _benchesPicklist.GetValueByKey(tTag);

					if (tValue > 0)
					{
						tDoc.Value = tValue;
						tDoc.Desc = tDesc;
						tDoc.Tag = tTag;
						tCont.Add(tDoc);
					}
				}

				if (clearBenches)
					_benchesPicklist.ClearPicklist();
			}
        }

        /// <summary>
        /// Same steps as SaveBenches, applied to the staircase container and picklist.
        /// </summary>
        private void SaveStaircases(bool clearStaircases, int sectionIndex)
        {
            using (new WaitIndicator())
			{	
				XVBalconiesDoc tBalconies = new XVBalconiesDoc();
                if (sectionIndex != PRIMARY_INDEX)
                {
                    XVSecondaryOccupanciesDoc tSecondaryOccupancies = _pXVDoc.SecondaryOccupancies;    
                    XVSecondaryOccupancyDoc tSecondaryOccupancy = new XVSecondaryOccupancyDoc();
                    if (tSecondaryOccupancies.GetByNth(sectionIndex, tSecondaryOccupancy))
                    {
                        tBalconies = tSecondaryOccupancy.Balconies;
                    }
                }
                else
                {
                    tBalconies = _pXVDoc.Balconies;
                }

				XVBalconyStaircasesDoc tCont = tBalconies.Staircases;
				tCont.RemoveAll();

				Questions tQuestions = _pXVData.GetQuestions((int) XVDataCmc.CmcQuestSection.BalconyStaircases);
				int tQuestSize = tQuestions.Count;
				for (int i = 0; i < tQuestSize; i++)
				{
					XVBalconyStaircaseDoc tDoc = new XVBalconyStaircaseDoc();
					string tTag = tQuestions[i].Tag;
					string tDesc = tQuestions[i].Desc;
					Int32 tValue = _staircasesPicklist.GetValueByKey(tTag);

					if (tValue > 0)
					{
						tDoc.Value = tValue;
						tDoc.Desc = tDesc;
						tDoc.Tag = tTag;
						tCont.Add(tDoc);
					}
				}

				if (clearStaircases)
	                _staircasesPicklist.ClearPicklist();
			}
        }

        /// <summary>
        /// Same steps as SaveBenches, applied to the "other" container and picklist, with percent
        /// and count items stored alike as integer values.
        /// </summary>
        private void SaveOther(bool clearOther, int sectionIndex)
        {
            using (new WaitIndicator())
			{	
				XVBalconiesDoc tBalconies = new XVBalconiesDoc();
                if (sectionIndex != PRIMARY_INDEX)
                {
                    XVSecondaryOccupanciesDoc tSecondaryOccupancies = _pXVDoc.SecondaryOccupancies;    
                    XVSecondaryOccupancyDoc tSecondaryOccupancy = new XVSecondaryOccupancyDoc();
                    if (tSecondaryOccupancies.GetByNth(sectionIndex, tSecondaryOccupancy))
                    {
                        tBalconies = tSecondaryOccupancy.Balconies;
                    }
                }
                else
                {
                    tBalconies = _pXVDoc.Balconies;
                }

				XVBalconyOthersDoc tCont = tBalconies.Others;
				tCont.RemoveAll();

				Questions tQuestions = _pXVData.GetQuestions((int) XVDataCmc.CmcQuestSection.BalconyOther);
				int tQuestSize = tQuestions.Count;
				for (int i = 0; i < tQuestSize; i++)
				{
					XVBalconyOtherDoc tDoc = new XVBalconyOtherDoc();
					string tTag = tQuestions[i].Tag;
					string tDesc = tQuestions[i].Desc;
					Int32 tValue = _otherPicklist.GetValueByKey(tTag);

					if (tValue > 0)
					{
						tDoc.Value = tValue;
						tDoc.Desc = tDesc;
						tDoc.Tag = tTag;
						tCont.Add(tDoc);
					}
				}

				if (clearOther)
					_otherPicklist.ClearPicklist();
			}
        }

		/// <summary>
		/// Forwards only to the balcony grid; the picklists' events are not affected.
		/// </summary>
		public void AllowChangedEvent(bool allow) 
		{
			_balcony.AllowChangedEvent(allow);
		}

		public void ClearBalconies()
		{
			_balcony.Clear();
		}

		#endregion

		#region Component Object Designer generated code
        /// <summary>
        /// Designer layout with initial tops of 2, 30, 94 and 160; SizeChangedResponse replaces
        /// these positions whenever a child's size changes.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager tResources = new ComponentResourceManager(typeof(BalconySection));
            _otherPicklist = new Picklist();
            _staircasesPicklist = new Picklist();
            _benchesPicklist = new Picklist();
            _balcony = new Balcony();
            SuspendLayout();
            // 
            // _otherPicklist
            // 
            _otherPicklist.AddRemoveButton = true;
            _otherPicklist.AddRemoveLeft = 738;
            _otherPicklist.AddRemoveSecondColumnLeft = 426;
            _otherPicklist.AllowPast100 = false;
            _otherPicklist.AllowUnder100 = false;
            _otherPicklist.AlternatingBackColor = SystemColors.Control;
            _otherPicklist.CheckBox = true;
            _otherPicklist.CheckBoxLeft = 26;
            _otherPicklist.CheckBoxSecondColumnWidth = 152;
            _otherPicklist.CheckBoxWidth = 250;
            _otherPicklist.ComboBox = true;
            _otherPicklist.ComboBoxLeft = 338;
            _otherPicklist.ComboBoxSecondColumnLeft = 172;
            _otherPicklist.ComboBoxSecondColumnWidth = 152;
            _otherPicklist.ComboBoxWidth = 200;
            _otherPicklist.DistributePercentsOverGroupsOnly = false;
            _otherPicklist.Location = new Point(0, 30);
            _otherPicklist.Name = "_otherPicklist";
            _otherPicklist.NumberOfPicklistItems = 0;
            _otherPicklist.OneColumn = true;
            _otherPicklist.Percent = false;
            _otherPicklist.PercentSignSecondColumnLeft = 400;
            _otherPicklist.PicklistItemHeight = 25;
            _otherPicklist.SecondColumnLeft = 0;
            _otherPicklist.ShowErrorIcons = false;
            _otherPicklist.Size = new Size(802, 66);
            _otherPicklist.SquareFootageSecondColumnLeft = 400;
            _otherPicklist.SuspendColumnProperties = false;
            _otherPicklist.SuspendTotalLabelsVisibilites = false;
            _otherPicklist.TabIndex = 1;
            _otherPicklist.UpDown = true;
            _otherPicklist.UpDownDecrement = 1;
            _otherPicklist.UpDownIncrement = 1;
            _otherPicklist.UpDownLeft = 641;
            _otherPicklist.UpDownMax = 9999;
            _otherPicklist.UpDownMaxLength = 4;
            _otherPicklist.UpDownMin = 0;
            _otherPicklist.UpDownSecondColumnLeft = 358;
            _otherPicklist.UpDownSecondColumnWidth = 42;
            _otherPicklist.UpDownUseCommas = false;
            _otherPicklist.UpDownWidth = 65;
            _otherPicklist.UseSecondColumnProperties = false;
            _otherPicklist.UseSystemColors = true;
            // 
            // _staircasesPicklist
            // 
            _staircasesPicklist.AddRemoveButton = true;
            _staircasesPicklist.AddRemoveLeft = 738;
            _staircasesPicklist.AddRemoveSecondColumnLeft = 426;
            _staircasesPicklist.AllowPast100 = false;
            _staircasesPicklist.AllowUnder100 = false;
            _staircasesPicklist.AlternatingBackColor = SystemColors.Control;
            _staircasesPicklist.CheckBox = true;
            _staircasesPicklist.CheckBoxLeft = 26;
            _staircasesPicklist.CheckBoxSecondColumnWidth = 152;
            _staircasesPicklist.CheckBoxWidth = 250;
            _staircasesPicklist.ComboBox = true;
            _staircasesPicklist.ComboBoxLeft = 338;
            _staircasesPicklist.ComboBoxSecondColumnLeft = 172;
            _staircasesPicklist.ComboBoxSecondColumnWidth = 152;
            _staircasesPicklist.ComboBoxWidth = 200;
            _staircasesPicklist.DistributePercentsOverGroupsOnly = false;
            _staircasesPicklist.Location = new Point(0, 160);
            _staircasesPicklist.Name = "_staircasesPicklist";
            _staircasesPicklist.NumberOfPicklistItems = 0;
            _staircasesPicklist.OneColumn = true;
            _staircasesPicklist.Percent = false;
            _staircasesPicklist.PercentSignSecondColumnLeft = 400;
            _staircasesPicklist.PicklistItemHeight = 25;
            _staircasesPicklist.SecondColumnLeft = 0;
            _staircasesPicklist.ShowErrorIcons = false;
            _staircasesPicklist.Size = new Size(802, 66);
            _staircasesPicklist.SquareFootageSecondColumnLeft = 400;
            _staircasesPicklist.SuspendColumnProperties = false;
            _staircasesPicklist.SuspendTotalLabelsVisibilites = false;
            _staircasesPicklist.TabIndex = 3;
            _staircasesPicklist.Tag = "";
            _staircasesPicklist.UpDown = true;
            _staircasesPicklist.UpDownDecrement = 1;
            _staircasesPicklist.UpDownIncrement = 1;
            _staircasesPicklist.UpDownLeft = 641;
            _staircasesPicklist.UpDownMax = 9999;
            _staircasesPicklist.UpDownMaxLength = 4;
            _staircasesPicklist.UpDownMin = 0;
            _staircasesPicklist.UpDownSecondColumnLeft = 358;
            _staircasesPicklist.UpDownSecondColumnWidth = 42;
            _staircasesPicklist.UpDownUseCommas = false;
            _staircasesPicklist.UpDownWidth = 65;
            _staircasesPicklist.UseSecondColumnProperties = false;
            _staircasesPicklist.UseSystemColors = true;
            // 
            // _benchesPicklist
            // 
            _benchesPicklist.AddRemoveButton = true;
            _benchesPicklist.AddRemoveLeft = 738;
            _benchesPicklist.AddRemoveSecondColumnLeft = 426;
            _benchesPicklist.AllowPast100 = false;
            _benchesPicklist.AllowUnder100 = false;
            _benchesPicklist.AlternatingBackColor = SystemColors.Control;
            _benchesPicklist.CheckBox = true;
            _benchesPicklist.CheckBoxLeft = 26;
            _benchesPicklist.CheckBoxSecondColumnWidth = 152;
            _benchesPicklist.CheckBoxWidth = 250;
            _benchesPicklist.ComboBox = true;
            _benchesPicklist.ComboBoxLeft = 338;
            _benchesPicklist.ComboBoxSecondColumnLeft = 172;
            _benchesPicklist.ComboBoxSecondColumnWidth = 152;
            _benchesPicklist.ComboBoxWidth = 200;
            _benchesPicklist.DistributePercentsOverGroupsOnly = false;
            _benchesPicklist.Location = new Point(0, 94);
            _benchesPicklist.Name = "_benchesPicklist";
            _benchesPicklist.NumberOfPicklistItems = 0;
            _benchesPicklist.OneColumn = true;
            _benchesPicklist.Percent = false;
            _benchesPicklist.PercentSignSecondColumnLeft = 400;
            _benchesPicklist.PicklistItemHeight = 25;
            _benchesPicklist.SecondColumnLeft = 0;
            _benchesPicklist.ShowErrorIcons = false;
            _benchesPicklist.Size = new Size(802, 66);
            _benchesPicklist.SquareFootageSecondColumnLeft = 400;
            _benchesPicklist.SuspendColumnProperties = false;
            _benchesPicklist.SuspendTotalLabelsVisibilites = false;
            _benchesPicklist.TabIndex = 2;
            _benchesPicklist.Tag = "";
            _benchesPicklist.UpDown = true;
            _benchesPicklist.UpDownDecrement = 1;
            _benchesPicklist.UpDownIncrement = 1;
            _benchesPicklist.UpDownLeft = 641;
            _benchesPicklist.UpDownMax = 9999;
            _benchesPicklist.UpDownMaxLength = 4;
            _benchesPicklist.UpDownMin = 0;
            _benchesPicklist.UpDownSecondColumnLeft = 358;
            _benchesPicklist.UpDownSecondColumnWidth = 42;
            _benchesPicklist.UpDownUseCommas = false;
            _benchesPicklist.UpDownWidth = 65;
            _benchesPicklist.UseSecondColumnProperties = false;
            _benchesPicklist.UseSystemColors = true;
            // 
            // _balcony
            // 
            _balcony.BackColor = SystemColors.Control;
            _balcony.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            _balcony.Location = new Point(0, 2);
            _balcony.Name = "_balcony";
            _balcony.Size = new Size(799, 25);
            _balcony.TabIndex = 0;
            // 
            // BalconySection
            // 
            Controls.Add(_balcony);
            Controls.Add(_staircasesPicklist);
            Controls.Add(_benchesPicklist);
            Controls.Add(_otherPicklist);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            Name = "BalconySection";
            Size = new Size(802, 228);
            ResumeLayout(false);

        }
		#endregion

	}
}
