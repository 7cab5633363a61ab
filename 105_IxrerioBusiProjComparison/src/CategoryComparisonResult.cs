using Core.Sys;

namespace Ixrerio.Busi.ProjComparison
{
	/// <summary>
	/// Result for one category pair, where side 1 and side 2 each hold a category code that may be
	/// null or empty when the category exists on one side only.
	/// </summary>
	public class CategoryComparisonResult
	{
		private string _catCode1;
		private string _catCode2;
		private SummaryItemComparisonResults _summaryItemResults;

		/// <summary>
		/// Public property "SummaryItemResults".
		/// </summary>
		[NotNull]
		public SummaryItemComparisonResults SummaryItemResults
		{
			get
			{
				// Created lazily, so the getter never returns null even after the setter was given
				// null.
				return _summaryItemResults ?? (_summaryItemResults = new SummaryItemComparisonResults());
			}
			set
			{
				_summaryItemResults = value;
			}
		}

		/// <summary>
		/// Public property "ComparisonType".
		/// </summary>
		public ComparisonType ComparisonType { get; private set; }
		/// <summary>
		/// Public property "TotalExcludingIdenticalItems1".
		/// </summary>
		public double TotalExcludingIdenticalItems1 { get; set; }
		/// <summary>
		/// Public property "TotalExcludingIdenticalItems2".
		/// </summary>
		public double TotalExcludingIdenticalItems2 { get; set; }

		/// <summary>
		/// Public property "CatCode1".
		/// </summary>
		[CanBeNull]
		public string CatCode1
		{
			get
			{
				return _catCode1;
			}
			set
			{
				// Every change to either code recomputes ComparisonType, so the two setters can
				// run in either order.
				_catCode1 = value;
				SetComparisonType();
			}
		}
		/// <summary>
		/// Public property "CatCode2".
		/// </summary>
		[CanBeNull]
		public string CatCode2
		{
			get
			{
				return _catCode2;
			}
			set
			{
				_catCode2 = value;
				SetComparisonType();
			}
		}

		/// <summary>
		/// Public property "NetChange".
		/// </summary>
		public double NetChange
		{
			get
			{
				// Positive when the second estimate is higher, rounded to cents: 100.004 to 112.5
				// gives 12.5.
				return SysMath.Round(TotalExcludingIdenticalItems2 - TotalExcludingIdenticalItems1, 2);
			}
		}
		/// <summary>
		/// Replaces CERes_CategoryComparison::HasCategoryComparisonDifferences().
		/// </summary>
		/// <returns></returns>
		public bool HasDifferences()
		{
			// An added or removed category always counts as a difference, even when its summary
			// items match.
			return ComparisonType != ComparisonType.Matched || SummaryItemResults.HasDifferences();
		}

		/// <summary>
		/// Replaces CERes_CategoryComparison::HasCategoryComparisonNetTotalDifference().
		/// </summary>
		/// <returns></returns>
		public bool HasNetChangeDifference()
		{
			return SummaryItemResults.HasNetChangeDifference();
		}

		/// <summary>
		/// Private method "SetComparisonType".
		/// </summary>
		private void SetComparisonType()
		{
			// Both codes empty also falls through to Matched, as does two different non-empty
			// codes.
			if (string.IsNullOrEmpty(CatCode1) && !string.IsNullOrEmpty(CatCode2))
				ComparisonType = ComparisonType.Added;
			else if (!string.IsNullOrEmpty(CatCode1) && string.IsNullOrEmpty(CatCode2))
				ComparisonType = ComparisonType.Removed;
			else
				ComparisonType = ComparisonType.Matched;
		}
	}
}
