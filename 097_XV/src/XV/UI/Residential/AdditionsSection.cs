using Core.UI;
using Core.Sys;

using Ixrerio.Data.XVRes;
using Ixrerio.Data.XV;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
	public class AdditionsSection : XV.UI.AdditionsSection
	{
		#region Components
		private XV.XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;
		#endregion	
		#region Initialize
		/// <summary>
		/// Default constructor
		/// </summary>
		public AdditionsSection() : base()
		{

		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Initialize
		/// </summary>
		public void Initialize(XV.XVDataRes xvData, XVWriterRes xvWrit)
		{
			base.Initialize(xvData, xvWrit);
			_pXVData = xvData;
			_pXVWrit = xvWrit;
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// SetupStories
		/// </summary>
		protected override void SetupStoriesSelection()
		{
            // Each addition question becomes one story choice, in question order, with its
            // translated description.
            int nQuestions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile).Count;

			// Set the number of selections
			//
			StoryData[] stories = new StoryData[nQuestions];

			// Loop through all of the additions in the xact file and setup selections
			//
			for(int i = 0; i < nQuestions; i++)
			{
				string tag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataRes.ResQuestSection.Profile, i);

				string description = "";
				description = _pXVData.GetStructTypeDesc(tag);

				description = _pXVWrit.Translator.IHEldaVioRealToDisp(description, _pXVWrit.ProfileCode);
				
				StoryData storyData = new StoryData(tag, description);

				// Add data to the STORIES array to be used to add the picklist item
				//
				stories[i] = storyData;
			}
			
			// Set up the object data.
			//
			AdditionStoriesSelections = stories;
		}
		/// <summary>
		/// SetupDefaults
		/// </summary>
		protected override void SetupDefaults()
		{
			// This will be 0 in the validating data mode.
			//
			int defaultYearBuilt = _pXVData.YearBuilt;

			// Set up the on the screen defaults
			//
			if (defaultYearBuilt == 0)
			{
				// A year of 0 means no year has been entered, so the initial default year is used
				// instead.
				defaultYearBuilt = _pXVData.InitialDefaultYearBuilt;
			}

			// The addition entry gets the chosen year and a count default of "1".
			SetDefaultItemData(XVRS.ADDITION, defaultYearBuilt, 0, "1");	

			// Base year on xact type residential.
			//
			MinimumYearAbsolute = 1600;
			// Years from 1600 are accepted, but only years from 1850 are used in calculations.
			MinimumYearCalcable = 1850; 

			HomeYearBuilt = defaultYearBuilt; // home year built was just used in the combo box.
		}
		#endregion
	}
}
