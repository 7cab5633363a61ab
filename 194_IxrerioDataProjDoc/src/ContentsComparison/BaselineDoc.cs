/*
 * Maps the BASELINE XML element, which carries one string attribute, extFile_baseline, holding a
 * baseline file name. The property reads and writes that attribute directly through the base
 * XactDoc string accessors.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class BaselineDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BASELINE");

		private static readonly XMLTag ATTR_EXTFILE_BASELINE = XMLTagStrings.GetTag("extFile_baseline");

		#region Constructors
		//  Constructors
		public BaselineDoc() : base(TAG_NAME) { }
		public BaselineDoc([NotNull] BaselineDoc peer) : base(peer) { }
		public BaselineDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region B/L File Name
		//  B/L File Name
		public string BaselineFileName
		{
			// Schema metadata marks the attribute as required, but the setter itself writes
			// whatever value it receives without checking it.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required)]
			get
			{
				return base.ReadString(ATTR_EXTFILE_BASELINE);
			}
			set
			{
				base.Write(ATTR_EXTFILE_BASELINE, value);
			}
		}
		#endregion

	}
}
