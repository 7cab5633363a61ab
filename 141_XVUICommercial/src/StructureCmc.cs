/*
 * Runs a page that holds one primary structure section plus one section for each attached
 * secondary occupancy, and rebuilds the attached sections on every load. LoadData disposes the old
 * attached sections, reloads the primary section, then walks the document's secondary occupancies.
 * For each attached one it creates, adds and loads a section, and labels it with its square
 * footage. SaveData and ValidatePage visit the primary section first, then the attached sections
 * in list order, and merge validation errors into a single PageErrorInfo.
 */
using System;
using System.Windows.Forms;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;

namespace XV.UI.Commercial
{
	internal class StructureCmc : XVWriterChild, IFocusableControl
	{
		#region Private Instance Variables

        private XVDataCmc     _pXVData;
        private XVWriterCmc   _pXVWrit;

        /// <summary>
        /// Created once in the constructor and kept for the page's lifetime; LoadData reloads it
        /// but never disposes it.
        /// </summary>
        private StructureSectionCmc _pStructureSection;

		private bool _firstTime; 
		private int _uiSectionSeen;
		
		/// <summary>
		/// Holds the attached sections, rebuilt in LoadData; position i holds the (i+1)th attached
		/// occupancy in document order, which the ID-based SetFocus relies on.
		/// </summary>
		private System.Collections.Generic.List<StructureSectionCmc> _secondaryOccSections;

		#endregion Private Instance Variables

        #region Construction and Finalization
		public StructureCmc(XVDataCmc xvData, XVWriterCmc xvWrit, int pageID, int uiSectionSeen)
		{
			_type = 2;
            _pXVWrit = xvWrit;

			_firstTime = true;
			_uiSectionSeen = uiSectionSeen;			

            _pXVData = xvData;
            
            // Create the building section which is attached to this page always
            _pStructureSection = new StructureSectionCmc();
            _pStructureSection.Initialize(_pXVData, _pXVWrit, uiSectionSeen);
			
			// Create the dynamic attached building sections
			_secondaryOccSections = new System.Collections.Generic.List<StructureSectionCmc>();		

			this.Controls.Add(_pStructureSection);
		}
		#endregion Construction and Finalization

		#region Overriden Methods
		public bool HandleSpecialCases()
		{
			return(true);
		}
		#endregion Overriden Methods
		#region Miscellaneous Methods

        private void SetTabOrders()
        {
            // Only the primary section gets an explicit tab index.
            _pStructureSection.TabIndex = 0;     
 
        }
		#endregion Miscellaneous Methods

		#region LoadData
		public override void LoadData()
		{
			if (_firstTime)
			{
				
				_firstTime = false;
			}
			
		    // Dispose of existing secondaryOcc sections
		    int secondaryOccSectionCount = _secondaryOccSections.Count;
		    // Each section leaves Controls before it is disposed, so the page never hosts a
		    // disposed control; the list itself is cleared only after the primary section reloads.
		    for (int i = 0; i < secondaryOccSectionCount; ++i)
		    {
		        StructureSectionCmc pSection = _secondaryOccSections[i];
		        this.Controls.Remove(pSection);
		        pSection.Dispose();
		    }
		    
		    _pStructureSection.LoadData();
		    
		    // Remove and delete secondaryOcc sections
            _secondaryOccSections.Clear();

            string cardText = XVRS.PRIMARY_BUILDING;
            // The check is needed because "#,#" formats zero as an empty string; for 12500 the
            // suffix gets "12,500" under a comma-grouping culture.
            if (_pStructureSection.TotalSF > 0)
            {
                cardText += " " + XVRS._0_SqDOT_FtDOT(_pStructureSection.TotalSF.ToString("#,#"));
            }
            _pStructureSection.CardText = cardText;

		    // Put the attached secondary building structure sections on this page
		    XVDoc pXVDoc = _pXVData.NewXVDoc;
            XVSecondaryOccupanciesDoc pAttachedDocColl = pXVDoc.SecondaryOccupancies;
            XVSecondaryOccupancyDoc pAttachedDoc = new XVSecondaryOccupancyDoc();
		    int index = 0;
		    // One document object serves as the cursor; it is filled by GetFirst and passed as
		    // both arguments to GetNext until GetNext returns false.
		    if (pAttachedDocColl.GetFirst(pAttachedDoc))
		    {
		        do
		        {
		            if (pAttachedDoc.Attached == true)
		            {
		                // Only attached occupancies advance the counter, so attached, unattached,
		                // attached gives labels numbered 1 and 2.
		                index++;
		                    
		                StructureSectionCmc pSection = new StructureSectionCmc();
		                pSection.Initialize(pAttachedDoc, _pXVData, _pXVWrit, _uiSectionSeen);
		                
                         // Add the section to our collection
                        _secondaryOccSections.Add(pSection);
		                
		                // The section is added to Controls before LoadData runs on it.
		                this.Controls.Add(pSection);
		                pSection.LoadData();

		                // setup card text for this section
                        cardText = XVRS.ATTACHED_BUILDING_0(index.ToString());
                        if (pSection.TotalSF > 0)
                        {
                            cardText += " " + XVRS._0_SqDOT_FtDOT(pSection.TotalSF.ToString("#,#"));
                        }
                        pSection.CardText = cardText;
		            }
		        }
		        while (pAttachedDocColl.GetNext(pAttachedDoc, pAttachedDoc));
		    }

            SetTabOrders();

			// Runs only after every section is loaded; it marks this page as focused, visited and
			// current.
			_pXVWrit.PutFocusPageID(this.WinID );
			_pXVData.PutPageVisitedInInterview(this.WinID, true );
			
			//Keep track of current page
         	_pXVData.CurrentPage = this.WinID;
		}
		#endregion LoadData


		#region ClearData
		public override void ClearData()
		{
		}
		#endregion ClearData

		#region OverridenSetFocus
		public override void SetFocus()
		{
			// check if page was scrolled away and then traveled back via horiz scroll bar
			if (_pXVWrit.FocusSection == null)
			{	//then scrolled back thru horiz scroll bar
                _pStructureSection.SetFocus();
				return;
			}

			//otherwise normal tabbing back onto this page
			Control pControl = _pXVWrit.FocusSection;
            // Every section here is a StructureSectionCmc, so any section held as FocusSection,
            // primary or attached, takes the first branch.
            if (pControl.GetType() == _pStructureSection.GetType())
            {
                _pStructureSection.SetFocusControl();
            }
            else
            {
                _pStructureSection.SetFocus();
            }
		}

		public bool SetFocus(int secondaryOccID, int controlID)
		{
		    // Treats the ID as a 1-based position, so ID 1 maps to the first attached section; IDs
		    // outside the list return false.
		    int index = secondaryOccID - 1;
		    if (index >= 0 && index < _secondaryOccSections.Count)
		    {
		        StructureSectionCmc section = _secondaryOccSections[index];
		        return section.SetFocus(secondaryOccID, controlID);
		    }
		    return false;
		}
		
        public bool SetFocus(int buildingId, bool buildingDimension, int useID, int controlID)
		{
		    // This overload always reports that focus was not placed.
		    return false;
		}

		#endregion OverridenSetFocus

		#region SaveData
		public override void SaveData(bool clearPicklists)
		{			// Save the building section which is attached to this page always
			// The primary section is saved first, then the attached sections in the order they
			// were created.
			_pStructureSection.SaveData(clearPicklists);
			
			// Save the dynamic attached building sections
		    for (int i = 0; i < _secondaryOccSections.Count; ++i)
		    {
		        StructureSectionCmc pSection = _secondaryOccSections[i];
		        pSection.SaveData(clearPicklists);
		    }
		}
		#endregion SaveData
		#region ValidatePage
		public override PageErrorInfo ValidatePage()
		{
			PageErrorInfo pPageError      = null;
		    PageErrorInfo pSectionErrInfo = null;
			
			// Validate the building section which is attached to this page always
            pSectionErrInfo = _pStructureSection.ValidatePage(this.WinID);
		    pPageError = AddPageErrorInfo(pPageError, pSectionErrInfo);
			
			// Validate the dynamic attached building sections
		    for (int i = 0; i < _secondaryOccSections.Count; ++i)
		    {
		        StructureSectionCmc pSection = _secondaryOccSections[i];
                pSectionErrInfo = pSection.ValidatePage(this.WinID);
		        pPageError = AddPageErrorInfo(pPageError, pSectionErrInfo);
		    }
           
    		return pPageError;
		}
		#endregion ValidatePage
		#region Private Methods
		/// <summary>
		/// The first non-null section result becomes the accumulator and later results are appended
		/// to it, so the primary section's own error object can collect the others; the result is
		/// null only when every section returns null.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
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
		#endregion Private Methods
	}
}
