using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Container of description change entries stored under DESC_CHANGES.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DescriptionChangesDoc : XactDocContainer<ContentsComparison.DescriptionChangeDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DESC_CHANGES");

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DescriptionChangesDoc"/> class.
		/// </summary>
		public DescriptionChangesDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DescriptionChangesDoc"/> class from a peer.
		/// </summary>
		/// <param name="peer">A peer.</param>
		public DescriptionChangesDoc([NotNull] DescriptionChangesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DescriptionChangesDoc"/> class within a parent.
		/// </summary>
		/// <param name="parent">The parent of this Doc.</param>
		public DescriptionChangesDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		#endregion Constructors

		/// <summary>
		/// The element tag must stay TAG_NAME so reading and writing use the same name.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
	}
}
