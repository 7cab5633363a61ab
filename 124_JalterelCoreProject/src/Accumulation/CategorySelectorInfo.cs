using System.Linq;


namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Class to hold summary totals for a category/selector pair.
	/// </summary>
	public class CategorySelectorInfo
	{
		public CategorySelectorInfo(string cat, string sel, string desc, ActivityBreakdown totals)
		{
			Category = cat;
			Selector = sel;
			Description = desc;
			// Copies the totals so later Add calls don't change the caller's breakdown.
			Totals = new ActivityBreakdown(totals);
		}

		/// <summary>
		/// Copy construct.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public CategorySelectorInfo(CategorySelectorInfo peer)
		{
			Assign(peer);
		}
		/// <summary>
		/// Gets the category.
		/// </summary>
		/// <value>
		/// The category.
		/// </value>
		public string Category { get; private set; }
		/// <summary>
		/// Gets the selector.
		/// </summary>
		/// <value>
		/// The selector.
		/// </value>
		public string Selector { get; private set; }
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; private set; }
		/// <summary>
		/// Gets the totals.
		/// </summary>
		/// <value>
		/// The totals.
		/// </value>
		public ActivityBreakdown Totals
		{
			get;
			private set;
		}

		/// <summary>
		/// Assign the members of this instance from the peer.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public void Assign(CategorySelectorInfo peer)
		{
			Category = peer.Category;
			Selector = peer.Selector;
			Description = peer.Description;
			Totals = new ActivityBreakdown(peer.Totals);
		}

		/// <summary>
		/// Adds the passed totals to the totals of this instance.
		/// </summary>
		public void Add(ActivityBreakdown actBD)
		{
			// Adds into this instance's own copy made at construction or Assign.
			Totals.Add(actBD);
		}
	}
}
