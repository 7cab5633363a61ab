using System;
using Core.Interface.ITables;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	/// <summary> A paged query params that holds which estimates to retrieve. Copyable</summary>
	[DataContract]
	public class EstimatePagedQueryParams : PagedQueryParams
	{
		/// <summary>
		/// A new query returns all estimates until a filter type is set.
		/// </summary>
		public EstimatePagedQueryParams()
		{
			FilterType = ProjFilterTypeEnum.AllProjects;
		}

		/// <summary>
		/// Profile is not copied, so the copy starts with a null profile.
		/// </summary>
		public EstimatePagedQueryParams([NotNull] EstimatePagedQueryParams toCopy) : base(toCopy)
		{
			FilterType = toCopy.FilterType;
			OrderBy = toCopy.OrderBy;
		}

		[DataMember]
		public EstimateOrderByEnum OrderBy { set; get; }

		[DataMember]
		public string Profile { set; get; }

		[DataMember]
		public ProjFilterTypeEnum FilterType { set; get; }

		/// <summary>
		/// Orders queries by OrderBy alone; any other query type compares as less, giving -1.
		/// </summary>
		protected override int OnCompareTo(PagedQueryParams other)
		{
			EstimatePagedQueryParams e = other as EstimatePagedQueryParams;
			return e == null ? -1 : OrderBy.CompareTo(e.OrderBy);
		}
	}

	/// <summary> Filter parameters that specify which estimates to retrieve when using IEstimate.FindEstimatesWith and IEmail.GetEmailInfo </summary>
	[Serializable]
	public class EstimateFilterParams
	{
		/// <summary>An empty/null value means don't check for user name </summary>
		public string PartialName;
		/// <summary> Filter on valuation state - if true, show any estimate with no valuations or draft valuations </summary>
		public bool HideValuations;
		/// <summary> If non-null, and Filter is true, match any estimate that matches the filter document</summary>
		public ProjFilterDoc FilterDoc;
		/// <summary> Apply the filter document </summary>
		public bool Filter;
		/// <summary> Apply Estimator/Profile feedback </summary>
		public bool Feedback;

		public EstimateFilterParams()
		{
		}

		/// <summary>
		/// Deep-copies the filter document so edits to the copy leave the peer unchanged.
		/// </summary>
		public EstimateFilterParams([NotNull] EstimateFilterParams peer)
		{
			PartialName = peer.PartialName;
			HideValuations = peer.HideValuations;
			if (peer.FilterDoc != null)
			{
				FilterDoc = new ProjFilterDoc(peer.FilterDoc);
			}
			Filter = peer.Filter;
			Feedback = peer.Feedback;
		}

		/// <summary>
		/// HideValuations is not reset here, so it keeps its value after clearing.
		/// </summary>
		public void Clear()
		{
			PartialName = null;
			FilterDoc = null;
			Filter = false;
			Feedback = false;
		}

		public static void SetHideValuationsIfNecessary(IEstimate tbl)
		{
		}
	}

	public class EstimateDescriptionObject
	{
		public string ProfileCode { get; set; }
		public string ProjectCode { get; set; }
		public bool Success { get; set; }
		public string ValuationCode { get; set; }
		public string XactInfoCode { get; set; }
		public bool IsAssignment { get; set; }
		public string Reason { get; set; }
		public ProjectType ProjectType { get; set; }
		public ProjectStatus ProjectStatus { get; set; }
		public string SmartObject { get; set; }
	};
}
