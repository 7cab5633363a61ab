/*
 * Builds the residential Interior page as a stack of eight section controls that share one data
 * object and one writer, and passes each page-level call on to those sections. The constructor
 * creates and initializes every section before adding it. LoadData, SaveData, ClearData and
 * ValidatePage then call the sections in a fixed order. Focus is restored by matching the runtime
 * type of the writer's recorded focus section. Validation results from the sections are chained
 * into one error list, and null means no errors.
 */
using System;
using System.Windows.Forms;

using Core.UI;

using Ixrerio.Data.ProjDoc;

namespace XV.UI.Residential
{
	internal class InteriorPage : XVWriterChild, IPage
	{
		/// <summary>
		/// Assigned only in the constructor and handed unchanged to every section.
		/// </summary>
		private XV.XVDataRes						_pXVData;
		private XVWriterRes							_pXVWrit;

		private InteriorWallMaterialSection 		_pInteriorWallMaterialSection;
		private InteriorFloorMaterialSection		_pInteriorFloorMaterialSection;
		private InteriorWallFinishesSection			_pInteriorWallFinishesSection;
		private InteriorCeilingFinishesSection		_pInteriorCeilingFinishesSection;
		private ResListItemSection					_pStaircasesAndConveyances;
		private ResListItemSection					_pElectricalFeaturesSection;
		private ResListItemSection					_pLightingSection;
		private RoomsSection						_pRoomsSection;
		private bool								_firstTime;

		public InteriorPage(XV.XVDataRes xvData, XVWriterRes xvWrit)
		{
			// _type holds this page's toolbar ID, the same value LoadData and ValidatePage pass as
			// the page ID.
			_type		         = (int)XVWriterRes.ToolBarIDResInt.Interior;
			_pXVData		     = xvData;
			_pXVWrit		     = xvWrit;
			_firstTime           = true;
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			_pInteriorWallMaterialSection = new InteriorWallMaterialSection();
			// Every section is initialized with the same data and writer pair, so all eight read
			// and write one shared project state.
			_pInteriorWallMaterialSection.Initialize(_pXVData, _pXVWrit );
			_pInteriorFloorMaterialSection = new InteriorFloorMaterialSection();
			_pInteriorFloorMaterialSection.Initialize(_pXVData, _pXVWrit );
			_pInteriorWallFinishesSection = new InteriorWallFinishesSection();
			_pInteriorWallFinishesSection.Initialize(_pXVData, _pXVWrit );
			_pInteriorCeilingFinishesSection = new InteriorCeilingFinishesSection();
			_pInteriorCeilingFinishesSection.Initialize(_pXVData, _pXVWrit );
			_pStaircasesAndConveyances = new ResListItemSection();
			// The three list sections share one class and differ only in the question section and
			// title resource they are given; both flags are true for all three.
			_pStaircasesAndConveyances.Initialize(_pXVData, _pXVWrit, 
				XV.XVDataRes.ResQuestSection.StaircasesAndConveyances, 
				Ixrerio.Data.XVRes.XVRS.STAIRCASES_AND_CONVEYANCES,
				true, //useQuestions
				true );//pageIsInt
			_pElectricalFeaturesSection = new ResListItemSection();
			_pElectricalFeaturesSection.Initialize(_pXVData, _pXVWrit, 
				XV.XVDataRes.ResQuestSection.ElectricalFeatures, 
				Ixrerio.Data.XVRes.XVRS.ELECTRICAL_FEATURES,
				true, //useQuestions
				true );//pageIsInt
			_pLightingSection = new ResListItemSection();
			_pLightingSection.Initialize(_pXVData, _pXVWrit, 
				XV.XVDataRes.ResQuestSection.Lighting, 
				Ixrerio.Data.XVRes.XVRS.LIGHTING,
				true, //useQuestions
				true );//pageIsInt
			_pRoomsSection = new RoomsSection();
			_pRoomsSection.Initialize(_pXVData, _pXVWrit );
			Controls.Add(_pInteriorWallMaterialSection);
			Controls.Add(_pInteriorFloorMaterialSection);
			Controls.Add(_pInteriorWallFinishesSection);
			Controls.Add(_pInteriorCeilingFinishesSection);
			Controls.Add(_pStaircasesAndConveyances);
			Controls.Add(_pElectricalFeaturesSection);
			Controls.Add(_pLightingSection);
			Controls.Add(_pRoomsSection);
			SetTabOrders();
		}

		/// <summary>
		/// Tab indices follow the order the sections were created and added in, from wall material
		/// (0) to rooms (7).
		/// </summary>
		private void SetTabOrders()
		{
			_pInteriorWallMaterialSection.TabIndex		= 0;
			_pInteriorFloorMaterialSection.TabIndex		= 1;
			_pInteriorWallFinishesSection.TabIndex		= 2;
			_pInteriorCeilingFinishesSection.TabIndex	= 3;
			_pStaircasesAndConveyances.TabIndex			= 4;
			_pElectricalFeaturesSection.TabIndex		= 5;
			_pLightingSection.TabIndex					= 6;
			_pRoomsSection.TabIndex						= 7;
		}
		
		public override void LoadData()
		{
			if(_firstTime)
			{
				_firstTime			= false;
			}
			// The page records itself as the writer's focus page and as visited before the
			// sections load, and becomes the current page only after all eight have loaded.
			_pXVWrit.PutFocusPageID((int)XVWriterRes.ToolBarIDResInt.Interior);
			_pXVData.PutPageVisitedInInterview( (int)XVWriterRes.ToolBarIDResInt.Interior, true );
			_pInteriorWallMaterialSection.LoadData();
			_pInteriorFloorMaterialSection.LoadData();
			_pInteriorWallFinishesSection.LoadData();
			_pInteriorCeilingFinishesSection.LoadData();
			_pStaircasesAndConveyances.LoadData();
			_pElectricalFeaturesSection.LoadData();
			_pLightingSection.LoadData();			
			_pRoomsSection.LoadData();
			_pXVData.CurrentPage = (int)XVWriterRes.ToolBarIDResInt.Interior;
		}		

		public override void ClearData()
		{
			_pInteriorWallMaterialSection.ClearData();
			_pInteriorFloorMaterialSection.ClearData();
			_pInteriorWallFinishesSection.ClearData();
			_pStaircasesAndConveyances.ClearData();
			_pInteriorCeilingFinishesSection.ClearData();
			_pElectricalFeaturesSection.ClearData();
			_pLightingSection.ClearData();
		}

		public override void SetFocus()
		{
			// With no recorded focus section, focus goes to the wall material section.
			if(_pXVWrit.FocusSection == null)
			{
				_pInteriorWallMaterialSection.SetFocus();
				return;
			}
			
			Control	control	= _pXVWrit.FocusSection;
			Type	type	= control.GetType();
			
			// A section whose type matches the recorded one gets SetFocusControl, which refocuses
			// its last focused child by name. A recorded InteriorFeaturesSection sends focus to
			// the ceiling finishes section, and any other type falls to the wall material section.
			if(type == _pInteriorWallMaterialSection.GetType())
				_pInteriorWallMaterialSection.SetFocusControl();
			else
				if(type == _pInteriorFloorMaterialSection.GetType())
					_pInteriorFloorMaterialSection.SetFocusControl();
				else
					if(type == _pInteriorWallFinishesSection.GetType())
						_pInteriorWallFinishesSection.SetFocusControl();
					else
						if(type == _pInteriorCeilingFinishesSection.GetType())
							_pInteriorCeilingFinishesSection.SetFocusControl();
						else
							if(type == _pRoomsSection.GetType())
								_pRoomsSection.SetFocusControl();
							else
								if(type == typeof(InteriorFeaturesSection))
									_pInteriorCeilingFinishesSection.SetFocus();
								else
									_pInteriorWallMaterialSection.SetFocus();
			return;
		}

		public override void SaveData( bool clearPicklists )
		{
			// The rooms section saves first, then the others in page order; clearPicklists is
			// passed unchanged to each.
			_pRoomsSection.SaveData(clearPicklists);
			_pInteriorWallMaterialSection.SaveData(clearPicklists);
			_pInteriorFloorMaterialSection.SaveData(clearPicklists);
			_pInteriorWallFinishesSection.SaveData(clearPicklists);
			_pInteriorCeilingFinishesSection.SaveData(clearPicklists);
			_pStaircasesAndConveyances.SaveData(clearPicklists);
			_pElectricalFeaturesSection.SaveData(clearPicklists);
			_pLightingSection.SaveData(clearPicklists);

			return;
		}		
		
		public override PageErrorInfo ValidatePage() 
		{
			PageErrorInfo	info	= null;			
			
			PageErrorInfo	info1			= null;
			PageErrorInfo	info2			= null;
			PageErrorInfo	info3			= null;
			PageErrorInfo	info4			= null;
			PageErrorInfo	info5			= null;	
			PageErrorInfo	info8			= null;	


			// Only the wall material, floor material, wall finishes, ceiling finishes and rooms
			// sections are validated here.
			info1			= _pInteriorWallMaterialSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Interior);
			info2			= _pInteriorFloorMaterialSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Interior);
			info3			= _pInteriorWallFinishesSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Interior);
			info4			= _pInteriorCeilingFinishesSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Interior);
			info8			= _pRoomsSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Interior);
			
			// Merging in a fixed order keeps the earliest failing section's error at the head. For
			// example, if floor and rooms fail, the result is the floor error with the rooms error
			// appended.
			info = AddPageErrorInfo( info, info1 );
			info = AddPageErrorInfo( info, info2 );
			info = AddPageErrorInfo( info, info3 );
			info = AddPageErrorInfo( info, info4 );
			info = AddPageErrorInfo( info, info5 );
			info = AddPageErrorInfo( info, info8 );
			
			return info;
		}
		
		/// <summary>
		/// A null section leaves info unchanged. The first non-null section becomes the head, and
		/// later ones are appended with AddToList, so all-null input returns null.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo( PageErrorInfo info, PageErrorInfo section )
		{
			if(section != null)
			{
				if ( info == null )
				{
					info = section;
				}
				else
				{
					info.AddToList( section );
				}
			}
			return info;
		}
	}
}
