using System.Collections.Generic;
using System.Collections;
using Core.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;
    using Jalterel.Core.Project;

    /// <summary>
	/// This class is a doc wrapper for the management of the valuation pricelist timezones
	/// </summary>
	public class PostalTimeZonesDoc : XactDocContainer<PostalTimeZoneDoc>, IPostalTimeZonesDoc, ICollectionDoc<IPostalTimeZoneDoc>
	{
		#region General
		/// <summary>
		/// This is the identifier of the doc in the XML file
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.TIMEZONES);

		/// <summary>
		/// Creates a new instance of this class
		/// </summary>
		public PostalTimeZonesDoc() : base(TAG_ID) { }

		#endregion

        #region Access
        /// <summary>
        /// This is the implementation of IPostalTimeZonesDoc
        /// </summary>
        public IList<IPostalTimeZoneDoc> Items
        {
            // A new list wrapper is created on every access over the same container.
            get { return new XactDoc.XactDocList<IPostalTimeZoneDoc, PostalTimeZoneDoc>(this); }
        }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return PostalTimeZonesDoc.TAG_ID; }
        }

        /// <summary>
        /// This is the interface implementation for ICollectionDoc
        /// </summary>
        public IPostalTimeZoneDoc CreateItem()
        {
            // The new item is not added to this container; the caller must add it.
            return new PostalTimeZoneDoc();
        }
        #endregion
    }
}
