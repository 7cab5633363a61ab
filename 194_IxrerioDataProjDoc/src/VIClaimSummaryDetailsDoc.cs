/*
 * Holds an ordered list of claim summary detail entries as child elements and gives typed access
 * to them. Add, remove, count and navigation each delegate to the matching base child call. Every
 * lookup builds a fresh VIClaimSummaryDetailDoc and hands it to the base, so callers get a new
 * wrapper on each call rather than a stored one. GetACVTotal walks the children with GetFirst and
 * GetNext and sums their ACV values.
 */
using Core.Sys;
namespace Ixrerio.Data.ProjDoc
{
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.VIClaimSummaryDetailDoc")]
	[ClassCertified(NoMonetaryCalculations=false)]
	public partial class VIClaimSummaryDetailsDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VI_CS_DETAILS");
		public int Count
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				return base.GetChildCount();
			}
		}
		protected override XMLTag EleTag
		{
			get
			{
				return VIClaimSummaryDetailsDoc.TAG_NAME;
			}
		}
		public VIClaimSummaryDetailsDoc() : 
				base(VIClaimSummaryDetailsDoc.TAG_NAME)
		{
		}
		public VIClaimSummaryDetailsDoc(VIClaimSummaryDetailsDoc peer) : 
				base(peer)
		{
		}
		public VIClaimSummaryDetailsDoc(XactDoc parent) : 
				base(parent, VIClaimSummaryDetailsDoc.TAG_NAME)
		{
		}
		/// <summary>
		/// A null appendBeforeDoc appends doc after the last child. Otherwise doc is inserted in
		/// front of appendBeforeDoc.
		/// </summary>
		public void Add(VIClaimSummaryDetailDoc appendBeforeDoc, VIClaimSummaryDetailDoc doc)
		{
			if (appendBeforeDoc == null)
			{
				base.AppendChild(doc);
				return;
			}
			base.AddChildBefore(appendBeforeDoc, doc);
		}
		public void Remove(VIClaimSummaryDetailDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// When there are no children, this returns false and sets doc to null.
		/// </summary>
		public bool GetFirst(out VIClaimSummaryDetailDoc doc)
		{
			VIClaimSummaryDetailDoc vIClaimSummaryDetailDoc = new VIClaimSummaryDetailDoc();
			if (base.GetFirstChild(vIClaimSummaryDetailDoc))
			{
				doc = vIClaimSummaryDetailDoc;
				return true;
			}
			doc = null;
			return false;
		}
		public bool GetNext(VIClaimSummaryDetailDoc doc, out VIClaimSummaryDetailDoc nextDoc)
		{
			VIClaimSummaryDetailDoc vIClaimSummaryDetailDoc = new VIClaimSummaryDetailDoc();
			if (base.GetNextChild(doc, vIClaimSummaryDetailDoc))
			{
				nextDoc = vIClaimSummaryDetailDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}
		/// <summary>
		/// Advances the caller's variable in place, which lets a do-while loop step through every
		/// child. doc reaches the other overload by value, so overwriting the out target cannot
		/// disturb the lookup. At the end the variable is left null.
		/// </summary>
		public bool GetNext(ref VIClaimSummaryDetailDoc doc)
		{
			return this.GetNext(doc, out doc);
		}
		public bool GetPrev(VIClaimSummaryDetailDoc doc, out VIClaimSummaryDetailDoc prevDoc)
		{
			VIClaimSummaryDetailDoc vIClaimSummaryDetailDoc = new VIClaimSummaryDetailDoc();
			if (base.GetPrevChild(doc, vIClaimSummaryDetailDoc))
			{
				prevDoc = vIClaimSummaryDetailDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}
		public bool GetPrev(ref VIClaimSummaryDetailDoc doc)
		{
			return this.GetPrev(doc, out doc);
		}
		public int GetChildPos(VIClaimSummaryDetailDoc childDoc)
		{
			return base.GetChildPos(childDoc);
		}
		public bool GetNth(int n, out VIClaimSummaryDetailDoc doc)
		{
			VIClaimSummaryDetailDoc vIClaimSummaryDetailDoc = new VIClaimSummaryDetailDoc();
			if (base.GetNthChild(n, vIClaimSummaryDetailDoc))
			{
				doc = vIClaimSummaryDetailDoc;
				return true;
			}
			doc = null;
			return false;
		}
		/// <summary>
		/// Sums ACV over every child in order, starting from 0.0. With no children the loop body
		/// never runs and 0.0 is returned. For example, entries with ACV 1200.5 and 300 give
		/// 1500.5.
		/// </summary>
		[MethodCertified]
		public double GetACVTotal()
		{
			double num = 0.0;
			VIClaimSummaryDetailDoc vIClaimSummaryDetailDoc;
			if (this.GetFirst(out vIClaimSummaryDetailDoc))
			{
				do
				{
					num += vIClaimSummaryDetailDoc.ACV;
				}
				while (this.GetNext(ref vIClaimSummaryDetailDoc));
			}
			return num;
		}
		public void RemoveAll()
		{
			base.RemoveAllChildren();
		}
	}
}
