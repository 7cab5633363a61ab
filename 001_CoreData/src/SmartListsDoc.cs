/*
 * Holds smart list documents as a collection under the SMARTLISTS element and exposes them through
 * a list built on first access.
 */
using System.Collections.Generic;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
	public class SmartListsDoc : XactDoc, ISmartListsDoc, ICollectionDoc<ISmartListDoc>
	{
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SMARTLISTS");

		private XactDocList<ISmartListDoc, SmartListDoc> _smartListsDoc;

		public SmartListsDoc(XactDoc parent) : base(parent, TAG_ID) { }
        protected override XMLTag EleTag => TAG_ID;
		public IList<ISmartListDoc> Items => _smartListsDoc ?? (_smartListsDoc = new XactDocList<ISmartListDoc, SmartListDoc>(this));
    	public ISmartListDoc CreateItem() => new SmartListDoc();
		/// <summary>
		/// Dropping the list makes the next Items read build a new one over this element.
		/// </summary>
		protected override void DestroySubElements() => _smartListsDoc = null;
	}
}
