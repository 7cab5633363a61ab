/*
 * Hosts one section control and passes load, focus, save and validation on to it. On load it
 * records this page as focused and visited, loads the section, then marks the given section number
 * as seen.
 */
using System.Windows.Forms;
using Core.UI;
using CoreData=Core.Data;
using CoreSys=Core.Sys;
using XMIData=Ixrerio.Data;
using BusiTables=Ixrerio.Interface.ITables;

namespace XV.UI.Commercial 
{
	internal class UseCmc : XVWriterChild, IPage
	{
		private XVDataCmc _pXVData = null;
		private XVWriterCmc _pXVWrit = null;	//The Writer.
		private UseSectionCmc _pUseSectionCmc = null;
		private bool _firstTime;
		private int _uiSectionSeen = 0;

		// Constructors.
		public UseCmc(XVDataCmc xvData, XVWriterCmc xvWrit, int pageID, int uiSectionSeen)
		{
			_pXVWrit = xvWrit;
			_type = pageID;
			_firstTime = true;
			_uiSectionSeen = uiSectionSeen;

			_pXVData = xvData;

		    // The section is this page's only child control, so SetTabOrders gives it tab index 0.
		    _pUseSectionCmc = new UseSectionCmc(xvData, xvWrit, uiSectionSeen);
			this.Controls.Add(_pUseSectionCmc);

			SetTabOrders();
		}

		public bool HandleSpecialCases()
		{
            return true;
		}

		private void SetTabOrders() 
		{
			_pUseSectionCmc.TabIndex = 0;
		}

		public override void LoadData() 
		{
			if(_firstTime) 
			{
				_firstTime=false;
			}
			_pXVWrit.PutFocusPageID(WinID);
			_pXVData.PutPageVisitedInInterview(WinID, true);
			_pUseSectionCmc.LoadData();
			// Runs only after the section has loaded, so the section is flagged as seen after its
			// data is shown.
			_pXVData.PutUISectionSeen(_uiSectionSeen, true);
		}
		
		public override void ClearData() 
		{
		}
		
		public override void SetFocus() 
		{
			_pUseSectionCmc.SetFocus();
		}
		
		public override void SaveData(bool clearPicklists) 
		{
			_pUseSectionCmc.SaveData(clearPicklists);
		}
		
		public override PageErrorInfo ValidatePage() 
		{
           	PageErrorInfo pUsageErrorInfo = null;

			// Passes the page ID stored in _type by the constructor.
			PageErrorInfo pSectionErrorInfo = _pUseSectionCmc.ValidatePage(_type);
			pUsageErrorInfo = AddPageErrorInfo(pUsageErrorInfo, pSectionErrorInfo);

			return pUsageErrorInfo;
		}

		/// <summary>
		/// Returns info unchanged when section is null, returns section when info is null, and
		/// otherwise appends section to info's list.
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
	}
}
