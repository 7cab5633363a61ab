/*
 * Hosts the interior features section as a writer page and forwards load, clear, save and focus
 * calls to it. The constructor creates the section, hands it the data and writer objects, and
 * sizes the page to the section's width. The focus logic restores a stored control only when the
 * remembered focus section has the section's type.
 */
using System;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
	/// <summary>
	/// Page holding the Interior Features section.
	/// </summary>
	internal class InteriorFeatures : XVWriterChild, IPage
	{
		private const int VERTICAL_BUFFER_SPACE = 4;
	
		private XVDataRes	_pXVData;
		private XVWriterRes	_pXVWrit;
		
		private InteriorFeaturesSection _pInteriorFeaturesSection;

		public InteriorFeatures(XVDataRes xvData, XVWriterRes xvWrit, int pageID) 
		{
			// The page ID is stored in the inherited _type field.
			_type							= pageID;
			_pXVData						= xvData;
			_pXVWrit						= xvWrit;

			//*** double buffer for speed ***
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			//***
		
			_pInteriorFeaturesSection									= new InteriorFeaturesSection();
			_pInteriorFeaturesSection.Initialize(_pXVData, _pXVWrit);

			this.Width														= _pInteriorFeaturesSection.Width;
			this.Controls.Add(_pInteriorFeaturesSection);
			_pInteriorFeaturesSection.TabIndex								= 0;
		}

		public override void LoadData()
		{
			_pInteriorFeaturesSection.LoadData();

			// The current page ID depends on the mode, but the focus page and the visited flag
			// below are always recorded under the interview ID.
			if (_pXVWrit.CurrentModeIsInterview)
				_pXVData.CurrentPage									= (int)XVData.ToolBarIDInt.Features_End;
			else
				_pXVData.CurrentPage									= (int)XVData.ToolBarIDInt.FeaturesFS_End;

			_pXVWrit.PutFocusPageID((int)XVData.ToolBarIDInt.Features_End);
			_pXVData.PutPageVisitedInInterview((int)XVData.ToolBarIDInt.Features_End, true);
		}

		public override void ClearData()
		{
			_pInteriorFeaturesSection.ClearData();
		}

		public override void SaveData(Boolean clearPicklists) 
		{
			using (new WaitIndicator()) 
			{
				_pInteriorFeaturesSection.SaveData(clearPicklists);
			}
		}
		
		public override void SetFocus() 
		{
			// With no focus section remembered, the section's default focus is used.
			if (_pXVWrit.FocusSection == null)
			{
				_pInteriorFeaturesSection.SetFocus();
				return;
			}

			Control FocusSection	= _pXVWrit.FocusSection;
			// Only a remembered section of the same type restores its stored control; any other
			// section falls back to the default.
			if (FocusSection.GetType() == _pInteriorFeaturesSection.GetType()) 
			{
				_pInteriorFeaturesSection.SetFocusControl();
			} 
			else 
			{
				_pInteriorFeaturesSection.SetFocus();
			}
		}

		public override PageErrorInfo ValidatePage() 
		{
			PageErrorInfo info					= null;
			PageErrorInfo section				= null;

			info = AddPageErrorInfo(info, section);

			return info;
		}

		/// <summary>
		/// Merges a section's errors into the page list. A null section leaves info unchanged, and
		/// the first non-null section becomes the list.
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
	}
}
