/*
 * Records violation history for one date as a VIOLATION_HISTORY element holding
 * ViolationHistoryRoomDoc children and a required date attribute. Items offers a typed view of
 * those children that is built on first read, cached, and dropped by DestroySubElements. The
 * interface exposes the date as a plain DateTime, while the class keeps the XWDateTime.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ViolationHistoryDoc 
        : XactDocContainer<ViolationHistoryRoomDoc>
        , IViolationHistoryDoc
     {
        public ViolationHistoryDoc() 
            : base(TAG_NAME) 
        {
        }

        public ViolationHistoryDoc(XactDoc parent) 
            : base(parent, TAG_NAME) 
        {
        }

        public ViolationHistoryDoc(ViolationHistoryDoc peer) 
            : base(peer) 
        {
        }

        /// <summary>
        /// Explicit implementation for IViolationHistoryDoc callers; reads and writes both go
        /// through the public Date property, so they share one stored attribute.
        /// </summary>
        DateTime IViolationHistoryDoc.Date
        {
            get { return Date.DateTime; }
            // A plain DateTime set through the interface is wrapped with SaveFormat.TimeZone before
            // storing. Reading back through the interface returns only its DateTime part.
            set { Date = new XWDateTime(value, SaveFormat.TimeZone); }
        }

        /// <summary>
        /// The date these violations occurred.
        /// </summary>
        public XWDateTime Date
        {
            // Declared in the schema metadata as a required XWDateTime attribute.
            [SchemaMethod(
            SchemaType = SchemaType.Attribute,
            TypeOfData = TypeOfData.type_XWDateTime,
            Use = SchemaUsage.required,
            RequiresReview = true)]
            get { return ReadDateTime(AttrDate); }
            set { Write(AttrDate, value); }
        }
        
        /// <summary>
        /// Gets a list of all child ViolationHistoryRoomDoc
        /// </summary>
        /// <returns>The list</returns>
        public IList<IViolationHistoryRoomDoc> Items
        {
            get
            {
                // Created on first read and reused until DestroySubElements clears it.
                if (_violationHistoryRoomDocs == null)
                    _violationHistoryRoomDocs = new XactDocList<IViolationHistoryRoomDoc, ViolationHistoryRoomDoc>(this);

                return _violationHistoryRoomDocs;
            }
        }
        
        /// <summary>
        /// Returns a new, unattached room document; this method does not add it to Items.
        /// </summary>
        public IViolationHistoryRoomDoc CreateItem()
        {
            return new ViolationHistoryRoomDoc();
        }

        /// <summary>
        /// Clears the cached view so the next Items read rebuilds it over the current children.
        /// </summary>
        protected override void DestroySubElements()
        {
            _violationHistoryRoomDocs = null;
        }

        internal static readonly XMLTag TAG_NAME
          = XMLTagStrings.GetTag("VIOLATION_HISTORY");

        internal static readonly XMLTag AttrDate
          = XMLTagStrings.GetTag("date");

        private XactDocList<IViolationHistoryRoomDoc, ViolationHistoryRoomDoc> _violationHistoryRoomDocs;
    }
}
