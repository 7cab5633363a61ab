namespace Ixrerio.Data.ProjDoc {
	using System ;
	using System.Collections.Generic;
	using Core.Sys;

	/// <summary>
	/// List of coverages chosen for printing; each is matched by name, base type and additional
	/// type together.
	/// </summary>
	[ClassCertified (NoMonetaryCalculations=true)]
	public partial class CoveragePrintFilters : XactDocContainer<CoveragePrintFilter> {
		private static readonly XMLTag	TAG_NAME			= XMLTagStrings.GetTag ("COVERAGEPRINTFILTERS") ;

		public						CoveragePrintFilters ()
			: base(TAG_NAME)
		{
		}

		public						CoveragePrintFilters (CoveragePrintFilters peer)
			: base(peer)
		{
		}

		public						CoveragePrintFilters (XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag	EleTag
		{
			get { return TAG_NAME ; }
		}

		/// <summary>
		/// Adds a new coveragesprintfilter to the collection
		/// </summary>
		public void Add (string coverageName, CovBaseType coverageType, AdditionalCovType additionalCovType)
		{
			//Add new coverageprintfilter
			CoveragePrintFilter newFilter = new CoveragePrintFilter () ;
			newFilter.CovName = coverageName ;
			newFilter.CovType = coverageType ;
			newFilter.AdditionalCoverageType = additionalCovType ;

			Add (newFilter) ;
		}

		/// <summary>
		/// Removes a coveragesprintfilter from the collection
		/// </summary>
		public bool Remove (string name, CovBaseType type,AdditionalCovType additionalCovType)
		{
			CoveragePrintFilter filter ;
			GetFirst(out filter) ;
			while (filter != null)
			{
				//Remove if they match
				if (filter.CovName == name && filter.CovType == type && filter.AdditionalCoverageType == additionalCovType)
				{
					Remove(filter) ;
					return true ;
				}
				GetNext(ref filter) ;
			}
			return false ;
		}

		/// <summary>
		/// Determines if the current coverage exists in the coverage print filter collection
		/// </summary>
		public bool Find (string coverageName, string subLimitName, CovBaseType type, AdditionalCovType additionalCovType, out CoveragePrintFilter filter)
		{
			GetFirst(out filter) ;
			while (filter != null)
			{
				if (filter.CovName == coverageName || filter.CovName == subLimitName)
				{
					if (filter.CovType == type && filter.AdditionalCoverageType == additionalCovType)
					{
						return true ;
					}
				}
				GetNext(ref filter) ;
			}
			return false ;
		}

		/// <summary>
		/// Determines if the passed coverage matches a CoveragePrintFilter
		/// </summary>
		public bool Find ([NotNull]CoverageDoc cov, AdditionalCovType additionalCovType, out CoveragePrintFilter filter)
		{
			GetFirst(out filter) ;
			while (filter != null)
			{
				//Match of cov name and type
				if (filter.CovName == cov.Name && filter.CovType == cov.Type && filter.AdditionalCoverageType == additionalCovType)
				{
					return true ;
				}

				//Does not match as coverage, but will if checked if the current cov is a sublimit
				SubLimitDoc sub ;
				if (cov.SubLimits.GetFirst(out sub))
				{
					do
					{
						//Match  sublimit
						if (filter.CovName == sub.Feature && filter.CovType == cov.Type && filter.AdditionalCoverageType == additionalCovType)
						{
							return true ;
						}
					}
					while (cov.SubLimits.GetNext(ref sub)) ;
				}

				GetNext(ref filter) ;
			}
			return false ;
		}

		/// <summary>
		/// Wrapper of the find function that does not accept a sublimit name argument
		/// </summary>
		public bool Find (string name, CovBaseType type, AdditionalCovType additionalCovType, out CoveragePrintFilter filter)
		{
			GetFirst(out filter) ;
			while (filter != null)
			{
				if (filter.CovName == name && filter.CovType == type && filter.AdditionalCoverageType == additionalCovType)
				{
					return true ;
				}
				GetNext(ref filter) ;
			}
			return false ;
		}

		/// <summary>
		/// Determines if the passed CoveragePrintFilter exists
		/// </summary>
		public bool Find (CoveragePrintFilter toFind, out CoveragePrintFilter result)
		{
			return Find(toFind.CovName, toFind.CovType,toFind.AdditionalCoverageType, out result) ;
		}

		/// <summary>
		/// Wrapper of the find function that does not accept a out argument
		/// </summary>
		public bool Find (CoveragePrintFilter toFind)
		{
			CoveragePrintFilter empty ;
			return Find(toFind, out empty) ;
		}

		/// <summary>
		/// Returns a generic list with all of the coveragePrintFilters
		/// </summary>
		public List<CoveragePrintFilter> GetAll ()
		{
			List<CoveragePrintFilter> filters = new List<CoveragePrintFilter> () ;
			foreach (CoveragePrintFilter filter in this)
			{
				filters.Add(filter) ;
			}
			return filters ;
		}

		/// <summary>
		/// Returns a CovName[] corresponding to coverages found in the xml file.
		/// </summary>
		[NotNull]
		public string[] GetCovNames ()
		{
			string[] array = new string [this.Count] ;
			for (int i=0;i<this.Count;i++)
			{
				CoveragePrintFilter filter = this[i] ;
				if (filter != null)
					array[i] = filter.CovName ;
			}
			return array ;
		}
	}
}
