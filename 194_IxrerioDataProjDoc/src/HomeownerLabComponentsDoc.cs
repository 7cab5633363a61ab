using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// This class maintains a list of ComponentDoc objects that are to be treated as labor by the homeowner (or not to be treated labor at all).
	/// 
	/// IMPORTANT NOTE: This class must NOT contain any monetary values.  This is because sketches can contain all "COMPONENT" elements,
	/// meaning that there could be a HomeownerLabComponents element and a ContractorLabComponents element within a SKETCH.  Since sketch uses one version
	/// of the ContractorLabComponents class and EscXM uses another version, if there were a subelement of any sort that required monetary calcs, we would
	/// have big trouble.  We do not have the monetary calc code available to sketch.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.ComponentDoc")]
	public partial class HomeownerLabComponentsDoc : ComponentDivDoc
	{
		/// <summary>
		/// This class carries no money fields, as its certification attribute and summary require;
		/// any sub-element added here must stay free of monetary calcs.
		/// </summary>
		internal readonly static XMLTag TAG_NAME = XMLTagStrings.GetTag("HOMEOWNER_LAB_COMPONENTS");



		public HomeownerLabComponentsDoc() : base(TAG_NAME) {}

		public HomeownerLabComponentsDoc([NotNull] HomeownerLabComponentsDoc	peer)
			: base(peer) {}

		/// <summary>
		/// Attaches a new element under the given parent using this class's tag.
		/// </summary>
		public HomeownerLabComponentsDoc([NotNull] XactDoc	parent)
			: base(parent, TAG_NAME) {}

		/// <summary>  Defines the XML element tag name for this element </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}
}
