/*
 * A writer page that stacks the heating/cooling, specialty-systems and, for residential data,
 * auxiliary-structures sections, and passes load, clear, save, focus and validation calls on to
 * each of them in turn. The sections are created and initialized in the constructor, so the data
 * and writer objects must be ready before it runs. The auxiliary section exists only when
 * IsResidential is true at construction, and load, clear and save check that stored flag before
 * using it.
 */
using System.Windows.Forms;
using Ixrerio.UI.Writer;
using Ixrerio.Data.XVRes;


namespace XV.UI.Residential
{
	/// <summary>
	/// Summary description for Systems.
	/// </summary>
	internal class Systems : XVWriterChild
	{
		private readonly XVDataRes				_pXVData;
		private readonly XVWriterRes			_pXVWrit;		

		
		private	readonly HeatingCoolingFireplacesSection _pHeatingCoolingSection;
		private readonly SpecialtySystemsSection _pSpecialtySystemsSection;
		private readonly AuxiliaryStructuresSection _pAuxiliaryStructuresSection;
		
		private bool _firstTime;

		private readonly bool			_showAuxiliaryStructures;

		public Systems (XVDataRes xvData, XVWriterRes xvWrit)
		{
			_type = (int)XVWriterRes.ToolBarIDResInt.Systems;

			_pXVData  = xvData;
			_pXVWrit  = xvWrit;

			_firstTime        = true;
			// Read once here; later calls use this value rather than asking the data object again.
			_showAuxiliaryStructures = _pXVData.IsResidential;

			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			_pHeatingCoolingSection = new HeatingCoolingFireplacesSection();
	
			_pHeatingCoolingSection.Initialize( _pXVData,_pXVWrit );
			_pSpecialtySystemsSection = new SpecialtySystemsSection();

			_pSpecialtySystemsSection.Initialize( _pXVData,_pXVWrit );
			this.Controls.Add( _pHeatingCoolingSection );			
			this.Controls.Add( _pSpecialtySystemsSection );

			if(_showAuxiliaryStructures)
			{
				_pAuxiliaryStructuresSection = new AuxiliaryStructuresSection();
				_pAuxiliaryStructuresSection.Initialize( _pXVData,_pXVWrit );
				this.Controls.Add( _pAuxiliaryStructuresSection );
			}

			// Tab order follows the stacking: heating/cooling 0, specialty systems 1 and, when
			// present, auxiliary structures 2.
			SetTabOrders();
		}

		private void SetTabOrders()
		{
			_pHeatingCoolingSection.TabIndex = 0;
			_pSpecialtySystemsSection.TabIndex = 1;
			if(_showAuxiliaryStructures)
			{
				_pAuxiliaryStructuresSection.TabIndex = 2;
			}
		}


#region Base Methods
		/// <summary>
		/// Records this page as the focus page and as visited in the interview, loads the sections
		/// in tab order, and only then sets CurrentPage.
		/// </summary>
		public override void LoadData()
		{
			if (_firstTime)
			{
				_firstTime = false;
			}

			// set focus page
			_pXVWrit.PutFocusPageID( (int)XVWriterRes.ToolBarIDResInt.Systems ); 
			
			// The page has now been viewed
			_pXVData.PutPageVisitedInInterview ( (int)XVWriterRes.ToolBarIDResInt.Systems,true );
	
			_pHeatingCoolingSection.LoadData();
			_pSpecialtySystemsSection.LoadData();
			if(_showAuxiliaryStructures)
			{
				_pAuxiliaryStructuresSection.LoadData();
			}

            _pXVData.CurrentPage = (int)XVWriterRes.ToolBarIDResInt.Systems;

		}

		public override void ClearData()
		{
			_pHeatingCoolingSection.ClearData();
			_pSpecialtySystemsSection.ClearData();
			if(_showAuxiliaryStructures)
			{
				_pAuxiliaryStructuresSection.ClearData();
			}
		}


		/// <summary>
		/// With no recorded focus section, focus goes to heating/cooling; otherwise the recorded
		/// section's runtime type decides which section restores its last focused control, and any
		/// other type falls back to heating/cooling.
		/// </summary>
		public override void SetFocus() 
		{ 
			if ( _pXVWrit.FocusSection == null)
			{
				_pHeatingCoolingSection.SetFocus();
			}
			else 
			{
				Control focusSection = _pXVWrit.FocusSection;

				// Call SetFocusControl for the last Focus section
				if (focusSection.GetType() == _pHeatingCoolingSection.GetType() ) 
				{
					_pHeatingCoolingSection.SetFocusControl();
				}
				else if (focusSection.GetType() == _pSpecialtySystemsSection.GetType() ) 
				{
					_pSpecialtySystemsSection.SetFocusControl();
				}
				else 
				{
					_pHeatingCoolingSection.SetFocus();
				}
			}
		}

			// Skip this level
		public override void SaveData(bool clearPicklists)
		{
			_pHeatingCoolingSection.SaveData(clearPicklists);
			_pSpecialtySystemsSection.SaveData(clearPicklists);
			if(_showAuxiliaryStructures)
			{
				_pAuxiliaryStructuresSection.SaveData(clearPicklists);
			}
		}


			// Skip this level
		public override PageErrorInfo ValidatePage()
		{
			PageErrorInfo info = null;
			// Each section's result is merged through AddPageErrorInfo; the auxiliary section is
			// checked only when the data object currently reports residential data.
			PageErrorInfo heatingSection = _pHeatingCoolingSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Systems);
			PageErrorInfo specialtySection = _pSpecialtySystemsSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Systems);
			info = AddPageErrorInfo(info, heatingSection);
			info = AddPageErrorInfo(info, specialtySection);
			
			if(_pXVData.IsResidential)
			{
				PageErrorInfo auxiliarySection = _pAuxiliaryStructuresSection.ValidatePage((int)XVWriterRes.ToolBarIDResInt.Systems);
				info = AddPageErrorInfo(info, auxiliarySection);
			}

			return info;
		}
			
		/// <summary>
		/// Keeps the first non-null result as the head and appends later ones to its list; null
		/// sections are skipped, so if every section returns null the result is null.
		/// </summary>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
		{
			if (section != null)
			{
				if (info == null)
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
#endregion
	}
}
