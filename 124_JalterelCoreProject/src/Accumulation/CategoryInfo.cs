using System;
using System.Linq;
using System.Linq.Expressions;

using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Object to hold information about a category.
	/// </summary>
	public class CategoryInfo
	{
		#region Constructors

		/// <summary>
		/// Copy the information from peer.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public CategoryInfo(CategoryInfo peer)
		{
			// initialize
			CatTotals = new ActivityBreakdown();
			CatCode = "";
			Assign(peer);
		}

		/// <summary>
		/// Setup using the values.
		/// </summary>
		/// <param name="catCode">The category code.</param>
		/// <param name="itemTotals">The item totals.</param>
		/// <param name="isLaborMinimum">if set to <c>true</c> [is labor minimum].</param>
		public CategoryInfo(string catCode, ActivityBreakdown itemTotals, bool isLaborMinimum)
		{
			CatCode = catCode;
			ItemCount = 1;
			CatTotals = new ActivityBreakdown(itemTotals);
			// A labor-minimum item still counts in CatTotals but starts the no-labor-minimum
			// totals empty.
			CatTotalsNoLabMins = isLaborMinimum ? new ActivityBreakdown() : new ActivityBreakdown(itemTotals);
			ComponentList = new ComponentList();
		}

		/// <summary>
		/// Setup using the values, put all the amounts into one repBy.
		/// </summary>
		/// <param name="catCode">The category code.</param>
		/// <param name="actCode">The act code.</param>
		/// <param name="totals">The totals.</param>
		/// <param name="isLaborMinimum">if set to <c>true</c> [is labor minimum].</param>
		public CategoryInfo(string catCode, string actCode, RepairedByBreakdown totals, bool isLaborMinimum)
		{
			CatCode = catCode;
			ItemCount = 1;
			CatTotals = new ActivityBreakdown(actCode, totals);
			CatTotalsNoLabMins = isLaborMinimum ? new ActivityBreakdown() : new ActivityBreakdown(actCode, totals);
			ComponentList = new ComponentList();
		}

		#endregion Constructors

		#region members

		public string CatCode { get; set; }

		/// <summary>
		/// Only the ActivityBreakdown overload of Add increments this; the per-activity overload
		/// leaves it unchanged.
		/// </summary>
		public int ItemCount { get; private set; }

		public ActivityBreakdown CatTotals { get; private set; }

		public ActivityBreakdown CatTotalsNoLabMins { get; private set; }

		public ComponentList ComponentList { get; private set; }

		/// <summary>
		/// Gets the labor hours.
		/// </summary>
		/// <value>
		/// The labor hours.
		/// </value>
		public double LaborHours { get { return ComponentList.LaborHours; } }

		#region T & M - private
		/// <summary>
		/// Created lazily and not copied by Assign, so a copied instance starts with empty T and M
		/// data.
		/// </summary>
		private CategoryTandMInfo _catTandMInfo;
		#endregion T & M - private

		#region T & M - public
		/// <summary>
		/// Gets the category t and m information.
		/// </summary>
		/// <value>
		/// The category t and m information.
		/// </value>
		public CategoryTandMInfo CategoryTandMInfo
		{
			get
			{
				if (_catTandMInfo == null)
					_catTandMInfo = new CategoryTandMInfo(CatCode);
				return _catTandMInfo;
			}
		}

		#endregion T & M - public

		#endregion members

		#region private functions

		/// <summary>
		/// Assign the passed peer information to this instance.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public void Assign(CategoryInfo peer)
		{
			CatCode = peer.CatCode;
			ItemCount = peer.ItemCount;
			CatTotals = new ActivityBreakdown(peer.CatTotals);
			CatTotalsNoLabMins = new ActivityBreakdown(peer.CatTotalsNoLabMins);
			ComponentList = new ComponentList(peer.ComponentList);
		}

		/// <summary>
		/// Adds the specified act total.
		/// </summary>
		/// <param name="actBD">The act total.</param>
		/// <param name="isLaborMinimum">if set to <c>true</c> [is labor minimum].</param>
		public void Add(ActivityBreakdown actBD, bool isLaborMinimum)
		{
			CatTotals.Add(actBD);
			if (!isLaborMinimum)
				CatTotalsNoLabMins.Add(actBD);
			++ItemCount;
		}

		/// <summary>
		/// Adds the specified activity code.
		/// </summary>
		/// <param name="actCode">The activity code.</param>
		/// <param name="totals">The totals.</param>
		/// <param name="isLaborMinimum">if set to <c>true</c> [is labor minimum].</param>
		public void Add(string actCode, RepairedByBreakdown totals, bool isLaborMinimum)
		{
			CatTotals.Add(actCode, totals);
			if (!isLaborMinimum)
				CatTotalsNoLabMins.Add(actCode, totals);
		}
		#endregion private functions
	}
}
