using XVRS = Ixrerio.Data.XVRes.XVRS;

namespace XV.UI.AsBuilt
{
	/// <summary>
	/// As Built AdditionSection class
	/// </summary>
	public class AdditionsSection : XV.UI.AdditionsSection
	{
		XV.XVDataAB _pXVData = null;
		XVWriterAB _pXVWrit = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionsSection()
		{
		} //*** end of constructor  ***

		/// <summary>
		/// Initializer member function
		/// </summary>
		/// <param name="xvData">XVData object</param>
		/// <param name="xvWrit">XVWriter object</param>
		public void Initialize( XV.XVDataAB xvData,
			XVWriterAB xvWrit)
		{
			// The base section gets the same data and writer before the as-built fields are
			// stored.
			base.Initialize( xvData, xvWrit);
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			return;
		} //*** end of Initialize overload 1 member function ***

		/// <summary>
		/// Method to set up the stories selection comboboxes
		/// </summary>
		protected override void SetupStoriesSelection() 
		{
			int TotalAdditionStories = _pXVData.GetQuestions( 
				(int)XVDataAB.ABQuestionSection.Profile).Count;
			// One entry per question in the ADDITIONSTORIES section; an empty section gives an
			// empty array.
			StoryData[] Stories = new StoryData[ TotalAdditionStories];
			for ( int i = 0; i < TotalAdditionStories; i++)
			{
				string Tag = _pXVData.GetTagForQuestionSectionAndIndex(
					(int)XVDataAB.ABQuestionSection.Profile, i);
				// The description is translated for the writer's profile code before it is
				// displayed.
				string Descr = _pXVWrit.Translator.IHEldaVioRealToDisp( 
					_pXVData.GetStructTypeDesc( Tag), _pXVWrit.ProfileCode);
				StoryData StoryItem = new StoryData( Tag, Descr);
				Stories[i] = StoryItem;
			} // *** end of for ***
			base.AdditionStoriesSelections = Stories;
			return;
		} //*** end of SetupStoriesSelection member function ***

		/// <summary>
		/// Method to set the default values
		/// </summary>
		protected override void SetupDefaults()
		{
			// A YearBuilt of 0 means no year was entered, so the profile's default year is used
			// instead and the additions default never starts at year 0.
			int Tmp = _pXVData.YearBuilt;
			if ( Tmp == 0)
				Tmp = _pXVData.InitialDefaultYearBuilt;
			base.SetDefaultItemData( 
				Ixrerio.Data.XVRes.XVRS.ADDITION, Tmp, 0, "1");
			// 1600 is the earliest year accepted at all; 1850 is the earliest year the calculation
			// is run for, so 1600 to 1849 can be entered but not calculated.
			base.MinimumYearAbsolute = 1600;
			base.MinimumYearCalcable = 1850;
			base.HomeYearBuilt = Tmp;
			return;
		} //*** end of SetupDefaults member function ***
	} // *** end of AdditionsSection class ***
} // *** end of namespace ***
