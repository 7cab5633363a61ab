using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Stores all of the <see cref="CategoryAddonDoc"/> defaults for any category codes that need them
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class CategoryAddonsDoc : UserPreferenceXactDocContainer<CategoryAddonDoc>
	{
		#region Ids
		/// <summary>
		/// The Doc's Element tag
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAT_ADDONS");
		#endregion

		#region Ctor(s)
		/// <summary>
		/// basic ctor
		/// </summary>
		public CategoryAddonsDoc() : base(TAG_NAME)
		{
			
		}
		/// <summary>
		/// Copy Ctor
		/// </summary>
		public CategoryAddonsDoc([NotNull] CategoryAddonsDoc peer) : base((UserPreferenceXactDocContainer<CategoryAddonDoc>)peer)
		{
		}
		/// <summary>
		/// Assign Ctor
		/// </summary>
		public CategoryAddonsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{

		}
		#endregion

		#region XactDoc Overrides

		/// <summary>
		/// Returns the Doc's Element Tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Matches the tag given to the base constructors so the element name stays the same
			// for every construction path.
			get { return TAG_NAME; }
		}
		#endregion

		/// <summary>
		/// Assign to this = passed in doc
		/// </summary>
		public void Assign([NotNull] CategoryAddonsDoc peer)
		{
			// The cast picks the base container overload; without it the call would resolve to
			// this method and recurse forever.
			base.Assign((XactDocContainer<CategoryAddonDoc>)peer);
		}

	}
}
