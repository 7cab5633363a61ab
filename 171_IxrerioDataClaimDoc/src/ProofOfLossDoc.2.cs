using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// POL document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=false)]
	public class ProofOfLossDoc : XactDoc
	{
		/// <summary>
		/// Create.
		/// </summary>
		public ProofOfLossDoc(XMLTag tag) : base( tag)
		{
			// Empty.
		}

		/// <summary>
		/// Create.
		/// </summary>
		public ProofOfLossDoc([NotNull] ProofOfLossDoc peer) : base (peer)
		{
			// Empty.
		}

		/// <summary>
		/// Create.
		/// </summary>
		public ProofOfLossDoc( [NotNull] XactDoc parent, XMLTag tag) : base( parent, tag)
		{
			// Empty.
		}
	}
}
