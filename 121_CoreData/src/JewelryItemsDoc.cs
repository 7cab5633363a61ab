/*
 * Holds a list of "item" children for JewelryItemDoc. Callers add and remove items, and they walk
 * the list with GetFirst followed by repeated GetNext calls. All list operations delegate to the
 * child methods of the base class.
 */
using Core.Sys;

namespace Core.Data {
	[Sys.ClassCertified(NoMonetaryCalculations = true)]
	[Sys.SchemaElement(AsContainerInSchemaFor = "Core.Data.JewelryItemDoc")]
	public class JewelryItemsDoc : Core.Sys.XactDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("items");

		#region Constructors
		public JewelryItemsDoc() : base(TAG_NAME) { }
		public JewelryItemsDoc(JewelryItemsDoc peer) : base(peer) { }
		public JewelryItemsDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public void Assign(JewelryItemsDoc peer) { base.Assign(peer); }

		#region PolymorphicOperations
		public void Add(JewelryItemDoc doc) { AppendChild(doc); }
		public void Remove(JewelryItemDoc doc) { RemoveChild(doc, null); }
		/// <summary>
		/// Fills the caller's doc with the first child and returns whether one exists.
		/// </summary>
		public bool GetFirst(JewelryItemDoc doc) { return GetFirstChild(doc); }
		/// <summary>
		/// Creates a new doc for every call, so the caller's doc is not overwritten; nextDoc is
		/// null when no next child is found.
		/// </summary>
		public bool GetNext(JewelryItemDoc doc, out JewelryItemDoc nextDoc) { JewelryItemDoc newDoc = new JewelryItemDoc(); bool ret = GetNextChild(doc, newDoc); nextDoc = ret ? newDoc : null; return ret; }
		/// <summary>
		/// Child count from the base; the attribute leaves it out of the generated schema.
		/// </summary>
		public int Count { [Sys.SchemaMethod(ExcludeFromSchema = true)] get { return GetChildCount(); } }
		#endregion
	}
}
