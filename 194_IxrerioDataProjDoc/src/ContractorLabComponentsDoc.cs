using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// This class maintains a list of ComponentDoc objects that are to be treated as contractor labor.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.ComponentDoc")]
	public partial class ContractorLabComponentsDoc : ComponentDivDoc
	{
		/// <summary>
		/// The tag is static so every instance and the EleTag override agree on one element name.
		/// </summary>
		internal readonly static XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTRACTOR_LAB_COMPONENTS");

		public ContractorLabComponentsDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor; base(peer) takes over the peer's element rather than building a new
		/// one.
		/// </summary>
		public ContractorLabComponentsDoc([NotNull] ContractorLabComponentsDoc	peer)
			: base(peer) {}

		public ContractorLabComponentsDoc([NotNull] XactDoc	parent)
			: base(parent, TAG_NAME) {}

		/// <summary>  Defines the XML element tag name for this element </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}


	}
}
