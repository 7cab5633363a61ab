/*
 * Represents one vendor request as a contained element with creation, receipt and cancel
 * timestamps, a status string and a lazily created general-info child. The interface members
 * convert XWDateTime to DateTime and back, and expose the child through its interface. The child
 * is cached in a field that DestroySubElements clears, so the next access to GeneralInfoDoc
 * creates a fresh wrapper under this element.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using NodaTime;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class VendorRequestDoc : XactDocContained, IVendorRequestDoc
    {
        internal static readonly XMLTag  TAG_NAME        = XMLTagStrings.GetTag("VENDOR_DEFAULTS");
        internal static readonly XMLTag  ATTR_CREATED    = XMLTagStrings.GetTag("created");
        internal static readonly XMLTag  ATTR_RECIEVED   = XMLTagStrings.GetTag("recieved");
        internal static readonly XMLTag  ATTR_CANCELED   = XMLTagStrings.GetTag("canceled");
        internal static readonly XMLTag  ATTR_STATUS     = XMLTagStrings.GetTag("status");

        /// <summary>
        /// Cached wrapper for the general-info child; null until GeneralInfoDoc is first read and
        /// again after DestroySubElements.
        /// </summary>
        private GeneralInfoDoc _generalInfoDoc;


        public VendorRequestDoc() :
            base(TAG_NAME)
        { }

        public VendorRequestDoc([NotNull] VendorDefaultsDoc peer) :
            base(peer)
        { }
            
        protected override void DestroySubElements()
        {
            _generalInfoDoc = null;
        }
        
		IGeneralInfoDoc IVendorRequestDoc.GeneralInfoDoc
		{
			get { return GeneralInfoDoc; }
		}

		/// <summary>
		/// Each timestamp member reads the XWDateTime property's DateTime and writes by wrapping
		/// the new value, so interface callers and direct callers share one attribute per
		/// timestamp.
		/// </summary>
		DateTime IVendorRequestDoc.TimeCreated
		{
			get { return TimeCreated.DateTime; }
			set { TimeCreated = new XWDateTime(value); }
		}

		DateTime IVendorRequestDoc.TimeRecieved
		{
			get { return TimeRecieved.DateTime; }
			set { TimeRecieved = new XWDateTime(value); }
		}

		DateTime IVendorRequestDoc.TimeCancelSent
		{
			get { return TimeCancelSent.DateTime; }
			set { TimeCancelSent = new XWDateTime(value); }
		}

        /// <summary>
        /// The getter never returns null because it creates the child on first use; the setter
        /// keeps that same child and copies value into it with Assign, so the object passed in is
        /// not stored.
        /// </summary>
        [NotNull]
        public GeneralInfoDoc GeneralInfoDoc
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _generalInfoDoc ?? (_generalInfoDoc = new GeneralInfoDoc(this)); }
            set { this.GeneralInfoDoc.Assign(value); }
        }

        public XWDateTime TimeCreated
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_CREATED); }
            set { Write(ATTR_CREATED, value); }
        }

        public XWDateTime TimeRecieved
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_RECIEVED); }
            set { Write(ATTR_RECIEVED, value); }
        }

        public XWDateTime TimeCancelSent
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_CANCELED); }
            set { Write(ATTR_CANCELED, value); }
        }

        public string StatusData
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_STATUS); }
            set { Write(ATTR_STATUS, value); }
        }
    }
}
