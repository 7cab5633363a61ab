/*
 * Maps one DELETE entry, a line number and a description stored as the lineNum and desc
 * attributes. Its single constructor takes no parent, so an instance starts detached.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DeleteDoc : XactDocContained
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DELETE");
		/// <summary>
		/// The lineNum and desc attribute names are the same ones the price and depreciation change
		/// entries use.
		/// </summary>
		internal static readonly XMLTag TAG_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
		internal static readonly XMLTag TAG_DESCRIPTION = XMLTagStrings.GetTag("desc");
		#endregion

		#region Constructors
		//  Constructors
		public DeleteDoc() : base(TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Line Number
		//  Line Number
		public int LineNumber
		{
			// Read as an int through the base accessor; neither property carries schema metadata.
			get { return base.ReadInt(TAG_LINE_NUMBER); }
			set { base.Write(TAG_LINE_NUMBER, value); }
		}
		#endregion

		#region Description
		//  Description
		public string Description
		{
			get { return base.ReadString(TAG_DESCRIPTION); }
			set { base.Write(TAG_DESCRIPTION, value); }
		}
		#endregion
	}
}
