/*
 * Shows the interior wall finish defaults as a percentage picklist, loads it from and saves it to
 * the project's answer tree, and resizes itself around an optional list of rooms that differ from
 * those defaults. LoadData fills the picklist under a load flag, so the change handler marks only
 * edits the user makes afterwards. SaveData writes each value to the project and to every room
 * that has not been edited in this section. Focus events record this section and the focused
 * child's name with the writer, and SetFocusControl later uses that name to return focus.
 * ValidatePage reports one error on the picklist when the section fails validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Data;
using Core.Data.Estimation;
using Core.UI;
using Core.Sys;

using Ixrerio.Data.ProjDoc;

namespace XV.UI.Residential
{
	public class InteriorWallFinishesSection : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Gap in pixels between stacked controls and below the card.
		/// </summary>
		private const int SPACE_BETWEEN_CONTROLS = 4;
		private XV.XVDataRes					_pXVData;
		private XVWriterRes						_pXVWrit;
		/// <summary>
		/// Set after the first LoadData; later loads turn on the picklist's error icons.
		/// </summary>
		private bool							_initialized;
		/// <summary>
		/// True while LoadData fills the picklist, so changes raised by loading are not recorded as
		/// user edits.
		/// </summary>
		private bool							_onLoad;
		private Core.UI.Card _crdInteriorWallFinishes;
		private System.Windows.Forms.Label _lblEditedRooms;
		private System.Windows.Forms.Label _lblEditedRoomsHeader;
		private System.ComponentModel.Container components = null;
		public Core.UI.Picklist _pklstInteriorWallFinishes;

		/// <summary>
		/// Raised after this section has tried to record itself as the writer's focus section.
		/// </summary>
		public event EventHandler InteriorWallFinishesSectionGotFocus;
		/// <summary>
		/// Raised after AdjustHeights whenever the picklist's size changes, so a container can lay
		/// out again.
		/// </summary>
		public event EventHandler InteriorWallFinishesSizeChangedEvent;
		public InteriorWallFinishesSection()
		{
			// This call is required by the Windows.Forms Designer.
		    SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		    SetStyle(ControlStyles.UserPaint, true);
		    SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace(this);
		}
		
		/// <summary>
		/// Call this before the control is created, since the handlers wired here and in
		/// OnCreateControl use the stored data and writer.
		/// </summary>
		public void Initialize(XV.XVDataRes xvData, XVWriterRes xvWrit)
		{
			_pXVData		= xvData;
			_pXVWrit		= xvWrit;
			_pklstInteriorWallFinishes.SizeChanged	+= new EventHandler(InteriorWallFinishesSizeChanged);
			_pklstInteriorWallFinishes.GotFocus		+= new EventHandler(PicklistInteriorWallFinishesGotFocus);
			return;
		}

		private void PicklistInteriorWallFinishesGotFocus(object sender, EventArgs e)
		{
			OnInteriorWallFinishesSectionGotFocus(sender, e);
		}

		public void SetEnabled(Boolean enabled)
		{
			// No other control is enabled right now, so we can use this
			// as an "all" flag
			_pklstInteriorWallFinishes.Enabled = enabled;
		}

		private void OnInteriorWallFinishesSizeChanged()
		{
			if (InteriorWallFinishesSizeChangedEvent != null)
				InteriorWallFinishesSizeChangedEvent(this, new EventArgs());
		}

		private void InteriorWallFinishesSizeChanged(object sender, EventArgs e)
		{
			AdjustHeights();
			OnInteriorWallFinishesSizeChanged();
		}

		/// <summary>
		/// Stacks the header and room list below the picklist and sizes the card to end 4 pixels
		/// below them. With the designer sizes, the picklist ends at 96, the header spans 100 to
		/// 116 and the list 116 to 188, giving a card height of 192. With no room text, both labels
		/// hide and the card shrinks by 16 and 72 to 104.
		/// </summary>
		public void AdjustHeights()
		{
			_lblEditedRoomsHeader.Top	= _pklstInteriorWallFinishes.Bottom + SPACE_BETWEEN_CONTROLS;
			_lblEditedRooms.Top			= _lblEditedRoomsHeader.Bottom;
			_crdInteriorWallFinishes.Height= _lblEditedRooms.Bottom + SPACE_BETWEEN_CONTROLS;
			if( _lblEditedRooms.Text.Length == 0 )
			{
				_lblEditedRoomsHeader.Visible = false;
				_lblEditedRooms.Visible = false;
				_crdInteriorWallFinishes.Height -= _lblEditedRoomsHeader.Height;
				_crdInteriorWallFinishes.Height -= _lblEditedRooms.Height;
			}
			else
			{
				_lblEditedRoomsHeader.Visible = true;
				_lblEditedRooms.Visible = true;
			}
			// The control ends 4 pixels below the card and is 4 pixels wider than the picklist.
			Height = _crdInteriorWallFinishes.Bottom + SPACE_BETWEEN_CONTROLS;
			Width = _pklstInteriorWallFinishes.Width + SPACE_BETWEEN_CONTROLS;
			return;
		}		
		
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._crdInteriorWallFinishes = new Core.UI.Card();
			this._pklstInteriorWallFinishes = new Core.UI.Picklist();
			this._lblEditedRooms = new System.Windows.Forms.Label();
			this._lblEditedRoomsHeader = new System.Windows.Forms.Label();
			this._crdInteriorWallFinishes.SuspendLayout();
			this.SuspendLayout();
			// 
			// _crdInteriorWallFinishes
			// 
			this._crdInteriorWallFinishes.AutoAdjustHeight = false;
			this._crdInteriorWallFinishes.CardBackColor = System.Drawing.Color.White;
			this._crdInteriorWallFinishes.CardForeColor = System.Drawing.Color.Empty;
			this._crdInteriorWallFinishes.Collapsible = false;
			this._crdInteriorWallFinishes.Controls.Add(this._pklstInteriorWallFinishes);
			this._crdInteriorWallFinishes.Controls.Add(this._lblEditedRooms);
			this._crdInteriorWallFinishes.Controls.Add(this._lblEditedRoomsHeader);
			this._crdInteriorWallFinishes.Dock = System.Windows.Forms.DockStyle.Top;
			this._crdInteriorWallFinishes.Location = new System.Drawing.Point(0, 4);
			this._crdInteriorWallFinishes.MaximumHeight = 0;
			this._crdInteriorWallFinishes.Name = "_crdInteriorWallFinishes";
			this._crdInteriorWallFinishes.Size = new System.Drawing.Size(572, 200);
			this._crdInteriorWallFinishes.SizingMethod = default(Core.UI.CardSizingMethod);
			this._crdInteriorWallFinishes.State = default(Core.UI.CardState);
			this._crdInteriorWallFinishes.TabIndex = 6;
			this._crdInteriorWallFinishes.TabStop = false;
			this._crdInteriorWallFinishes.Text = "Interior Wall Finishes";
			this._crdInteriorWallFinishes.UseSystemColors = true;
			// 
			// _pklstInteriorWallFinishes
			// 
			this._pklstInteriorWallFinishes.AddRemoveButton = true;
			this._pklstInteriorWallFinishes.AddRemoveLeft = 373;
			this._pklstInteriorWallFinishes.AddRemoveSecondColumnLeft = 290;
			this._pklstInteriorWallFinishes.AllowPast100 = false;
			this._pklstInteriorWallFinishes.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklstInteriorWallFinishes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(246)), ((System.Byte)(242)), ((System.Byte)(225)));
			this._pklstInteriorWallFinishes.CheckBox = true;
			this._pklstInteriorWallFinishes.CheckBoxLeft = 10;
			this._pklstInteriorWallFinishes.CheckBoxSecondColumnWidth = 80;
			this._pklstInteriorWallFinishes.CheckBoxWidth = 304;
			this._pklstInteriorWallFinishes.ComboBox = true;
			this._pklstInteriorWallFinishes.ComboBoxLeft = 100;
			this._pklstInteriorWallFinishes.ComboBoxSecondColumnLeft = 75;
			this._pklstInteriorWallFinishes.ComboBoxSecondColumnWidth = 145;
			this._pklstInteriorWallFinishes.ComboBoxWidth = 185;
			this._pklstInteriorWallFinishes.DistributePercentsOverGroupsOnly = false;
			this._pklstInteriorWallFinishes.Location = new System.Drawing.Point(1, 32);
			this._pklstInteriorWallFinishes.Name = "_pklstInteriorWallFinishes";
			this._pklstInteriorWallFinishes.NumberOfPicklistItems = 0;
			this._pklstInteriorWallFinishes.OneColumn = false;
			this._pklstInteriorWallFinishes.Percent = true;
			this._pklstInteriorWallFinishes.PercentSignSecondColumnLeft = 276;
			this._pklstInteriorWallFinishes.PicklistItemHeight = 23;
			this._pklstInteriorWallFinishes.SecondColumnLeft = 0;
			this._pklstInteriorWallFinishes.ShowErrorIcons = false;
			this._pklstInteriorWallFinishes.Size = new System.Drawing.Size(520, 64);
			this._pklstInteriorWallFinishes.SuspendColumnProperties = true;
			this._pklstInteriorWallFinishes.TabIndex = 0;
			this._pklstInteriorWallFinishes.UpDown = true;
			this._pklstInteriorWallFinishes.UpDownDecrement = 1;
			this._pklstInteriorWallFinishes.UpDownIncrement = 10;
			this._pklstInteriorWallFinishes.UpDownLeft = 300;
			this._pklstInteriorWallFinishes.UpDownMax = 100;
			this._pklstInteriorWallFinishes.UpDownMin = 0;
			this._pklstInteriorWallFinishes.UpDownSecondColumnLeft = 230;
			this._pklstInteriorWallFinishes.UpDownSecondColumnWidth = 42;
			this._pklstInteriorWallFinishes.UpDownWidth = 42;
			this._pklstInteriorWallFinishes.UseSecondColumnProperties = false;
			this._pklstInteriorWallFinishes.UseSystemColors = true;
			// 
			// _lblEditedRooms
			// 
			this._lblEditedRooms.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblEditedRooms.Location = new System.Drawing.Point(8, 120);
			this._lblEditedRooms.Name = "_lblEditedRooms";
			this._lblEditedRooms.Size = new System.Drawing.Size(496, 72);
			this._lblEditedRooms.TabIndex = 2;
			this._lblEditedRooms.BackColor = System.Drawing.Color.Empty;
			// 
			// _lblEditedRoomsHeader
			// 
			this._lblEditedRoomsHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblEditedRoomsHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblEditedRoomsHeader.Location = new System.Drawing.Point(8, 104);
			this._lblEditedRoomsHeader.Name = "_lblEditedRoomsHeader";
			this._lblEditedRoomsHeader.Size = new System.Drawing.Size(496, 16);
			this._lblEditedRoomsHeader.TabIndex = 1;
			this._lblEditedRoomsHeader.Text = "The following rooms have been modified from the above defaults:";
			this._lblEditedRoomsHeader.BackColor = System.Drawing.Color.Empty;
			// 
			// InteriorWallFinishesSection
			// 
			this.Controls.Add(this._crdInteriorWallFinishes);
			this.DockPadding.Bottom = 4;
			this.DockPadding.Top = 4;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "InteriorWallFinishesSection";
			this.Size = new System.Drawing.Size(572, 208);
			this._crdInteriorWallFinishes.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The change and focus-name handlers are attached when the control is created, after
		/// Initialize has supplied the data objects.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			WireUpEventHandlers();
		}

		private void WireUpEventHandlers()
		{
			_pklstInteriorWallFinishes.PicklistChanged	+= new PicklistChangedEventHandler(_pklstInteriorWallFinishes_Changed);
			_pklstInteriorWallFinishes.GotFocus			+= new EventHandler(_pklstInteriorWallFinishes_GotFocus);
		}

		/// <summary>
		/// Outside loading, a change marks both the whole section and the changed item's tag as
		/// edited. It then flags the document as changed and quality points for recalculation.
		/// </summary>
		private void _pklstInteriorWallFinishes_Changed(object sender, PicklistChangedEventArgs e)
		{
			if(!_onLoad)
			{
				_pXVData.PutQuestionSectionEdited((int)XV.XVDataRes.ResQuestSection.InteriorWallFinish, true);
				_pXVData.PutTagEditedForQuestionSection((int)XV.XVDataRes.ResQuestSection.InteriorWallFinish, e.Tag, true);
				SetChanged();
			}
			return;
		}

		private void OnInteriorWallFinishesSectionGotFocus(object sender, EventArgs e)
		{
			// When the writer's suspension flag is set, this section is not recorded. The flag is
			// then cleared, so a suspension covers only one focus event.
			if( !_pXVWrit.GetSuspendSettingFocusSection() )
				_pXVWrit.FocusSection = this;
			_pXVWrit.PutSuspendSettingFocusSection( false );
			if(InteriorWallFinishesSectionGotFocus != null)
				InteriorWallFinishesSectionGotFocus( sender, e );
			return;
		}

		private void _pklstInteriorWallFinishes_GotFocus(object sender, EventArgs e)
		{
			// The focused control's name is what SetFocusControl later searches for.
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
			return;
		}

		private void SetChanged()
		{
			_pXVWrit.SetChanged(true);
			_pXVData.ShouldCalculateQualityPoints = true;
		}

		public void LoadData()
		{
			// _onLoad stays true until the picklist is filled and enabled, which keeps the change
			// handler quiet.
			_onLoad = true;

			using(new WaitIndicator())
			{
				// Error icons show only if the results page has been seen or this is not the first
				// load.
				if( _pXVWrit.GetResultsPageSeen() || _initialized )
					_pklstInteriorWallFinishes.ShowErrorIcons = true;
				LoadInteriorWallFinishes();
				
				if(_pXVWrit.IsReadOnly)
					SetEnabled(false);
				else
					SetEnabled(true);
				
				_pXVData.PutUISectionSeen((int)XV.XVDataRes.XDR_UI_SECTION.XDR_UI_WALL_FINISH, true);
				_initialized = true;
				
				_onLoad = false;
				// Heights are adjusted last, once the picklist holds its items.
				AdjustHeights();
			}
			return;
		}

		public void ClearData()
		{
			_pklstInteriorWallFinishes.ClearPicklist();
			return;
		}

		private void LoadInteriorWallFinishes()
		{
			// Each load sets increment and decrement to 5 and 1, replacing the designer's 10 and
			// 1.
			_pklstInteriorWallFinishes.UpDownIncrement = 5;
			_pklstInteriorWallFinishes.UpDownDecrement = 1;

			double	valInt	= 0;

			Questions	questions	= (Questions)_pXVData.GetQuestions(
				(int)XV.XVDataRes.ResQuestSection.InteriorWallFinish);

			Ixrerio.Data.ProjDoc.ProjectDoc		estData = (Ixrerio.Data.ProjDoc.ProjectDoc)_pXVData.EstData;
			Core.Sys.ABSymbolTree3Doc		info	= estData.Info.XpertVars;
			Core.Sys.ABPairSet				filter	= new Core.Sys.ABPairSet();

			int								count		= questions.Count;

			// The filter limits answer reads to the tags of the wall finish section.
			XV.XVData.CreateSectionFilter( filter, XV.XVData.xvDataQuestSectTags[(int)XV.XVDataRes.ResQuestSection.InteriorWallFinish] );
			
			for (int k = 0; k < count; k++)
			{
				bool	checkFlag	= true;
				double	val			= valInt;
				
				string	tag			= questions[k].Tag;
				// Description and group are translated for display using the data's profile code.
				string	desc		= _pXVWrit.Translator.IHEldaVioRealToDisp(questions[k].Desc,  _pXVData.ProfileCode);
				string	group		= _pXVWrit.Translator.IHEldaVioRealToDisp(questions[k].Group, _pXVData.ProfileCode);

				// Each answer is read by tag from the project-level answers into a pair seeded
				// with 0, and is taken as an integer.
				ABPair readPair = new ABPair( tag, 0 ); 
				info.GetAnswer(filter, readPair);		
				val = readPair.Answer.GetInt();;
				
				// Items with no group are added as single entries; grouped items get the group as
				// category and the description as type. checkFlag is always true, so every item is
				// shown.
				if(group.Length == 0)
					PopulateInteriorWallFinishesPicklist(desc, tag, val, checkFlag);
				else
					PopulateInteriorWallFinishesPicklist(group, desc, tag, val, checkFlag);
			}

			// After all items are added, the picklist switches to two columns and computes its
			// total.
			_pklstInteriorWallFinishes.SetPropertiesForTwoColumns(true);
			_pklstInteriorWallFinishes.SetTotalPercent();
			
		}

		private void PopulateInteriorWallFinishesPicklist( string desc, string tag, double newValue, bool showAlways ) 
		{
			_pklstInteriorWallFinishes.AddPicklistItem(desc, tag, newValue, showAlways);
		}
		private void PopulateInteriorWallFinishesPicklist(string category, string type, string tag, double newValue, bool showAlways)
		{
			_pklstInteriorWallFinishes.AddPicklistItem(category, type, tag, newValue, showAlways);	
		}

		public void SaveData(bool clearPicklists)
		{
			using(new WaitIndicator())
			{
				SaveInteriorWallFinishes(clearPicklists);
			}
			return;
		}

		/// <summary>
		/// Reads every question's value from the picklist and writes it first to qualifying rooms,
		/// then to the project-level answers.
		/// </summary>
		private void SaveInteriorWallFinishes(bool clearPicklists)
		{
			Questions	questions	= (Questions)_pXVData.GetQuestions(
				(int)XV.XVDataRes.ResQuestSection.InteriorWallFinish);

			Ixrerio.Data.ProjDoc.ProjectDoc		estData = (Ixrerio.Data.ProjDoc.ProjectDoc)_pXVData.EstData;
			Core.Sys.ABSymbolTree3Doc		info	= estData.Info.XpertVars;
			XV.XVRoomsDoc					xvRooms	= new XV.XVRoomsDoc( _pXVData.XVRooms );
			XV.XVRoomDoc					xvRoom	= new XV.XVRoomDoc( );
			Ixrerio.Busi.EstimateData.GroupMarks marks	= new Ixrerio.Busi.EstimateData.GroupMarks();
			Core.Sys.ABPairSet				filter	= new Core.Sys.ABPairSet();
			
			int								count	= questions.Count;
			// Attached rooms and garages are excluded from the collection, and attached types are
			// skipped again inside the loop.
			xvRooms.ExcludeAttachedAndGarages();
			xvRooms.MarkAll(marks);
			XV.XVData.CreateSectionFilter( filter, XV.XVData.xvDataQuestSectTags[(int)XV.XVDataRes.ResQuestSection.InteriorWallFinish] );

			for (int k = 0; k < count; k++)
			{
				string tag	 = questions[k].Tag;
				int    newVal= _pklstInteriorWallFinishes.GetValueByKey( tag );

				ABPair	writePair = new ABPair( tag, newVal ); 
				
				// save to each building
				if(xvRooms.GetFirst(xvRoom))
				{ 
					do
					{
						if(!GroupingRoutines.IsAttachedType(xvRoom.Type))
						{
							if (!xvRoom.GetQuestionSectionEdited((int)XV.XVDataRes.ResQuestSection.InteriorWallFinish))
							{
								Core.Sys.ABSymbolTree3Doc roomInfo	= xvRoom.XpertVars;
								roomInfo.SaveAnswer(filter, writePair);
							}
						}
					} while(xvRooms.GetNext(xvRoom, xvRoom));
				}

				// The project-level answer is written for every question, whatever the rooms hold.
				info.SaveAnswer(filter, writePair);
			}
			
			// Clearing comes after all answers are written, because the values are read from the
			// picklist.
			if(clearPicklists)
				_pklstInteriorWallFinishes.ClearPicklist();
		}

		public PageErrorInfo ValidatePage(int pageID)
		{
			// EldaVio builds skip this check, and null means no error.
			if(Core.Data.BuildType.IsEldaVio)
				return null;

			// If ValidateSection fails on the project-level answers, one error pointing at the
			// picklist is returned; otherwise the result stays null.
			PageErrorInfo info = null;
			
			Core.Sys.ABSymbolTree3Doc info1	= ((Ixrerio.Data.ProjDoc.ProjectDoc)_pXVData.EstData).Info.XpertVars;
			if( !_pXVData.ValidateSection( info1, 
				(int)XV.XVDataRes.ResQuestSection.InteriorWallFinish,
				_pXVData.GetQuestionSectionTag( (int)XV.XVDataRes.ResQuestSection.InteriorWallFinish ), false, false) )
			
			info = AddPageErrorInfo(info, pageID, _pklstInteriorWallFinishes, Ixrerio.Data.XVRes.XVRS.INTERIOR_WALL_FINISH_DOES_NOT_TOTAL_100PERCENTDOT );
			
			return info;
		}
		
		/// <summary>
		/// The first call creates the error info and later calls append to it; here at most one
		/// message is added.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
		{
			if (info == null)
			{								
				PageErrorInfo newInfo = new PageErrorInfo(pageID, focusControl, message );
				info = newInfo;
			}
			else
			{				
				info.AddToList(pageID, focusControl, message);
			}
			return info;
		}

		/// <summary>
		/// Takes the control's first child, which InitializeComponent makes the card, and focuses
		/// the card child whose name matches the recorded focus control name. With no match, focus
		/// is left unchanged.
		/// </summary>
		public void SetFocusControl()
		{
			string controlName = (string) _pXVWrit.GetFocusControlName();
			Control[] panels = new Control[ 1 ];
			Control control = null;

			Controls.CopyTo( panels, 0 );
			Control panel = panels[ 0 ];

			int controlCount = panel.Controls.Count;
			Control[] controls = new Control[ controlCount ];
			panel.Controls.CopyTo( controls, 0 );
			
			for( int i = 0; i < controlCount; i++ )
			{
				control			= controls[i];
				string cName	= control.Name;
				string	s		= cName;

				if(s == controlName)
				{			
					control.Focus();
					return;
				}
			}
			return;
		}

	}
}
