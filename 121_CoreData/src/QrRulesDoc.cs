/*
 * Wraps the QR_RULES XML element and its child sections as typed documents. QrRulesDoc builds a
 * wrapper for each child section on first access. QrQuestions and QrReasons pick the question or
 * reason set for a carrier/sender pair, fall back to the set keyed "0,0", and flatten the active
 * items into object arrays. The carrier containers share one lookup: they walk the children with
 * GetFirst/GetNext, split each Carrier attribute on '|' and match "carrierID,senderID" exactly.
 */
namespace Core.Data
{
    using System;
    using System.Collections.Generic;
    using Core.Sys;
    using Jalterel.Core.Project.Rules;

	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrRulesDoc : LastModifiedDoc, IQrRulesDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QR_RULES");

		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

		/// <summary>
		/// Cached child wrappers. Each is built lazily by its property with this document as
		/// parent, and DestroySubElements drops them again.
		/// </summary>
		private QrQuestionRefsDoc   _qrQuestionRefs;
		private QrReasonRefsDoc	    _qrReasonRefs;
		private QrCarrierQuestionsDoc _qrCarrierQuestions;
		private QrQuestionGroupRefsDoc _qrQuestionGroupRefs;
		private QrCarrierReasonsDoc _qrCarrierReasons;
		private QrOptionRefsDoc     _qrOptionRefs;
        private QrReInspectionOnSitesDoc _qrReinspectedOnSites;

		public QrRulesDoc() : base(TAG_NAME) 
		{}
		public QrRulesDoc(QrRulesDoc peer) : base(peer)
		{}
        public QrRulesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public Int32 Version
		{
			get
			{
				return ReadInt(ATTR_VERSION);
			}
		}

		/// <summary>
		/// Creates the wrapper on first read and returns that same instance afterwards.
		/// </summary>
		public QrQuestionRefsDoc QrQuestionRefs
		{
			get
			{
				if (_qrQuestionRefs == null) 
					_qrQuestionRefs = new QrQuestionRefsDoc(this);
				return _qrQuestionRefs;
			}
			set
			{
				// Assigning to this property goes through the getter, which creates the field on
				// first read.
				QrQuestionRefs.Assign(value);
			}
		}

		public QrQuestionGroupRefsDoc QrQuestionGroupRefs
		{
			get
			{
				if (_qrQuestionGroupRefs == null) 
					_qrQuestionGroupRefs = new QrQuestionGroupRefsDoc(this);
				return _qrQuestionGroupRefs;
			}
			set
			{
				QrQuestionGroupRefs.Assign(value);
			}
		}
		public QrReasonRefsDoc QrReasonRefs
		{
			get
			{
				if (_qrReasonRefs == null)
					_qrReasonRefs = new QrReasonRefsDoc(this);
				return _qrReasonRefs;
			} 
			set
			{
				QrReasonRefs.Assign(value);
			}
		}

		public QrOptionRefsDoc QrOptionRefs
		{
			get
			{
				if (_qrOptionRefs == null)
					_qrOptionRefs = new QrOptionRefsDoc(this);
				return _qrOptionRefs;
			} 
			set
			{
				QrOptionRefs.Assign(value);
			}
		}

		public QrCarrierQuestionsDoc QrCarrierQuestions
		{
			get
			{
				if (_qrCarrierQuestions == null)
					_qrCarrierQuestions = new QrCarrierQuestionsDoc(this);
				return _qrCarrierQuestions;
			} 
			set
			{
				QrCarrierQuestions.Assign(value);
			}
		}

		public QrCarrierReasonsDoc QrCarrierReasons
		{
			get
			{
				if (_qrCarrierReasons == null)
					_qrCarrierReasons = new QrCarrierReasonsDoc(this);
				return _qrCarrierReasons;
			} 
			set
			{
				QrCarrierReasons.Assign(value);
			}
		}

		

        public QrReInspectionOnSitesDoc QrReinspectedOnSites
        {
            get
            {
                if (_qrReinspectedOnSites == null)
                    _qrReinspectedOnSites = new QrReInspectionOnSitesDoc(this);
                return _qrReinspectedOnSites;
            }
            set
            {
                QrReinspectedOnSites.Assign(value);
            }
        }

		/// <summary>
		/// These explicit interface members return the same lazily created wrappers as the public
		/// properties, so both views share one instance.
		/// </summary>
		IQrQuestionRefsDoc IQrRulesDoc.QrQuestionRefs { get { return QrQuestionRefs; } }
		IQrQuestionGroupRefsDoc IQrRulesDoc.QrQuestionGroupRefs { get { return QrQuestionGroupRefs; } }
		IQrReasonRefsDoc IQrRulesDoc.QrReasonRefs { get { return QrReasonRefs; } }
		IQrOptionRefsDoc IQrRulesDoc.QrOptionRefs { get { return QrOptionRefs; } }
		IQrCarrierQuestionsDoc IQrRulesDoc.QrCarrierQuestions { get { return QrCarrierQuestions; } }
		IQrCarrierReasonsDoc IQrRulesDoc.QrCarrierReasons { get { return QrCarrierReasons; } }
		IQrReInspectionOnSitesDoc IQrRulesDoc.QrReinspectedOnSites { get { return QrReinspectedOnSites; } }

		public void Assign(QrRulesDoc peer)
		{
			base.Assign(peer);
        }

        /// <summary>
        /// Returns an empty list when neither the carrier/sender pair nor "0,0" has a question set.
        /// Each row has twelve elements in fixed positions: ID, Group, Order, Opt1 to Opt5,
        /// Default, Description, CommentsRequired and the group order. Position is the only key a
        /// reader of a row has.
        /// </summary>
        public List<Object[]> QrQuestions(String carrierID, String senderID)
        {
            List<Object[]> ret = new List<object[]>(0);

            QrQuestionsDoc qrqd = QrCarrierQuestions.Get(carrierID, senderID);
            QrQuestionDoc question;
            if (qrqd != null && qrqd.GetFirst(out question))
                do
                {
                    // Inside a do-while, continue jumps to the GetNext condition, so inactive
                    // questions are skipped and the walk still advances.
                    if (question.Inactive)
                        continue;
                    // get the optional order
                    QrQuestionGroupRefDoc groupRef;
                    // The group order stays 0 when the question's group has no group reference.
                    int order = 0;
                    if (this.QrQuestionGroupRefs.Get(question.Group, out groupRef) && groupRef != null)
                        order = groupRef.Order;
                    ret.Add(new object[] { question.ID, question.Group, question.Order, question.Opt1, question.Opt2, question.Opt3, question.Opt4, question.Opt5, question.Default, question.Description, question.CommentsRequired, order });
                } while (qrqd.GetNext(ref question));

            return ret;
        }
 
        /// <summary>
        /// Walks reasons the same way as QrQuestions and yields three-element rows of ID,
        /// Description and Type, for active reasons only.
        /// </summary>
        public List<Object[]> QrReasons(String carrierID, String senderID)
        {
            List<Object[]> ret = new List<object[]>(0);

            QrReasonsDoc qrrd = QrCarrierReasons.Get(carrierID, senderID);
            QrReasonDoc reason;
            if (qrrd != null && qrrd.GetFirst(out reason))
                do
                {
                    if (reason.Inactive)
                        continue;
                    ret.Add(new object[] { reason.ID, reason.Description, reason.Type });
                } while (qrrd.GetNext(ref reason));

            return ret;
        }
                        
		/// <summary>
		/// Dropping the cached wrappers makes the next property read build fresh ones.
		/// </summary>
		protected override void DestroySubElements()
		{
			_qrQuestionRefs = null;
			_qrQuestionGroupRefs = null;
			_qrReasonRefs = null;
			_qrCarrierQuestions = null;
			_qrCarrierReasons = null;
			_qrOptionRefs = null;
            _qrReinspectedOnSites = null;
		}

	}


	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrReInspectionOnSitesDoc : XactDocContainer<QrReInspectionOnSiteDoc>, IQrReInspectionOnSitesDoc
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("REINSPECT_ONSITES");

		public QrReInspectionOnSitesDoc() : base(TAG_ID)
		{}
        public QrReInspectionOnSitesDoc(XactDoc parent)
            : base(parent, TAG_ID)
		{}

		/// <summary>
		/// Each read builds a new list view over this container's children.
		/// </summary>
		public IList<IQrReInspectionOnSiteDoc> Items { get { return new XactDocList<IQrReInspectionOnSiteDoc, QrReInspectionOnSiteDoc>(this); } }

		public IQrReInspectionOnSiteDoc CreateItem() { return new QrReInspectionOnSiteDoc(); }

        /// <summary>
        /// Finds the entry whose '|'-separated Carrier list holds "carrierID,senderID" exactly; for
        /// example, "12,3" matches Carrier "7,1|12,3". On a miss it retries once with "0,0", and
        /// the "0,0" call returns null instead of recursing again.
        /// </summary>
        public QrReInspectionOnSiteDoc Get(String carrierID, String senderID)
        {
            String carrierSender = carrierID + "," + senderID;
            QrReInspectionOnSiteDoc doc;

            if (GetFirst(out doc))
                do
                {
                    String carriersTimed = doc.Carrier;
                    String[] test = carriersTimed.Split('|');
                    foreach (String existing in test)
                        if (existing == carrierSender)
                            return doc;
                } while (GetNext(ref doc));

            if (carrierID == "0" && senderID == "0") // if not found and we are requesting the default, bail
                return null;

            // didn't find it, try using "0,0" from the global message hierarchy
            return Get("0", "0");
        }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrReInspectionOnSiteDoc : XactDocContained, IQrReInspectionOnSiteDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REINSPECT_ONSITE");

		private static readonly XMLTag ATTR_CARRIER = XMLTagStrings.GetTag("carrier");

		private static readonly XMLTag ATTR_REINSPECTED_ONSITE = XMLTagStrings.GetTag("reinspectedOnSite");

		public QrReInspectionOnSiteDoc() : base(TAG_NAME)
		{}

		public QrReInspectionOnSiteDoc(QrReInspectionOnSitesDoc parent)
			: base(parent, TAG_NAME)
		{}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public String Carrier
		{
			get
			{
				return ReadString(ATTR_CARRIER);
			}								   
			set
			{
                Write(ATTR_CARRIER, value);
			}

		}

        /// <summary>
        /// True when the reinspectedOnSite attribute is present, whatever its value; an absent
        /// attribute gives false.
        /// </summary>
        public Boolean ReinspectedOnSiteHasDefault
        {
            get
            {
                if (!AttributeExists(ATTR_REINSPECTED_ONSITE)) //reinspected on site doesnt exist. Default is used and is re-writable 
                    return false;

                return true;
            }
        }

		/// <summary>
		/// An absent attribute reads as false; a present attribute is read as a boolean.
		/// </summary>
		public Boolean ReinspectedOnSite
		{
			get
			{
				return this.AttributeExists(ATTR_REINSPECTED_ONSITE) && 
					this.ReadBool(ATTR_REINSPECTED_ONSITE);
			}
			set
			{
                WriteEmptyIsSig(ATTR_REINSPECTED_ONSITE, value);
			}
		}

	}



	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrCarrierReasonsDoc : XactDoc, IQrCarrierReasonsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CARRIER_REASONS");

		public QrCarrierReasonsDoc() : base(TAG_NAME) 
		{}
		public QrCarrierReasonsDoc(QrCarrierReasonsDoc peer) : base(peer) 
		{}
		public QrCarrierReasonsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{}

		public void Assign(QrCarrierReasonsDoc peer)
		{
			base.Assign(peer);
		}

		public IList<IQrReasonsDoc> Items { get { return new XactDocList<IQrReasonsDoc, QrReasonsDoc>(this); } }

		public IQrReasonsDoc CreateItem() { return new QrReasonsDoc(); }


		/// <summary>
		/// Allocates an empty QrReasonsDoc and lets GetFirstChild bind it to the first child; doc
		/// is null when there are no children.
		/// </summary>
		public Boolean GetFirst(out QrReasonsDoc doc)
		{
			QrReasonsDoc first = new QrReasonsDoc();

			if (this.GetFirstChild(first))
			{
				doc = first;
				return true;
			}
	
			doc = null;
			return false;
		}

		public Boolean GetNext(QrReasonsDoc doc, out QrReasonsDoc nextDoc)
		{
			QrReasonsDoc next = new QrReasonsDoc();

			if (this.GetNextChild(doc, next))
			{
				nextDoc = next;
				return true;
			}
			
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Passes the current doc in and writes the next one back into the same variable, or null
		/// at the end, so callers can loop over one variable in a do-while.
		/// </summary>
		public Boolean GetNext(ref QrReasonsDoc doc)
		{
			return this.GetNext(doc, out doc);
		}


		public QrReasonsDoc Get(String carrierID, String senderID)
		{
			String carrierSender = carrierID + "," + senderID;
			QrReasonsDoc doc;

			if (this.GetFirst(out doc))
				do
				{
					String carrierSenderTimed = doc.Carrier;
                    // The pieces are not trimmed, so a Carrier of "12,3| 7,1" does not match the
                    // key "7,1".
                    String[] carriersTimed = carrierSenderTimed.Split('|');

                    foreach (String placeHolder in carriersTimed)
                        if (placeHolder == carrierSender)
                            return doc;

				} while (this.GetNext(ref doc));	

			// Stopping here when the default set itself is missing keeps the fallback to a single
			// retry.
			if (carrierID == "0" && senderID == "0")
				return null;

			// didn't find it, try using "0" from the global message hierarchy
			return Get("0", "0");
		}


	}

	/// <summary>
	/// A REASONS element holding REASON children; its Carrier attribute lists the carrier/sender
	/// keys it serves.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrReasonsDoc : XactDoc, IQrReasonsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASONS");

        private static readonly XMLTag ATTR_CARRIER = XMLTagStrings.GetTag("carrier");

		public QrReasonsDoc() : base(TAG_NAME) 
		{}

		public QrReasonsDoc(QrReasonsDoc peer) : base(peer) 
		{}

        public QrReasonsDoc(XactDoc parent) : base(parent, TAG_NAME)
        { }

		protected override XMLTag EleTag 
		{
			get
			{
				return TAG_NAME;
			}
		}

        public String Carrier
        {
            get
            {
                return ReadString(ATTR_CARRIER);
            }
        }

		public void Assign(QrReasonsDoc peer)
		{
			base.Assign(peer);
		}

		public IList<IQrReasonDoc> Items { get { return new XactDocList<IQrReasonDoc, QrReasonDoc>(this); } }

		public IQrReasonDoc CreateItem() { return new QrReasonDoc(); }

		public Boolean GetFirst(out QrReasonDoc doc)
		{
			QrReasonDoc first = new QrReasonDoc();

			if (this.GetFirstChild(first))
			{
				doc = first;
				return true;
			}
	
			doc = null;
			return false;
		}

		public Boolean GetNext(QrReasonDoc doc, out QrReasonDoc nextDoc)
		{
			QrReasonDoc next = new QrReasonDoc();

			if (this.GetNextChild(doc, next))
			{
				nextDoc = next;
				return true;
			}
			
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Same in-place advance as QrCarrierReasonsDoc.GetNext, over single reasons.
		/// </summary>
		public Boolean GetNext(ref QrReasonDoc doc)
		{
			return this.GetNext(doc, out doc);
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrReasonDoc : XactDoc, IQrReasonDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASON");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("idNum");

		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

		private static readonly XMLTag ATTR_INACTIVE = XMLTagStrings.GetTag("inactive");

        public QrReasonDoc() : base(TAG_NAME) 
		{}

		public QrReasonDoc(QrReasonDoc peer) : base(peer) 
		{}

        public QrReasonDoc(XactDoc parent) : base(parent, TAG_NAME)
		{}

		protected override XMLTag EleTag 
		{
			get
			{
				return TAG_NAME;
			}
		}

		public Int32 ID
		{
			get
			{
				return ReadInt(ATTR_ID);
			}
		}

		public QRItemReasonType Type
		{
			get
			{
				// The stored integer is cast to the enum without a range check, so an unlisted
				// number becomes an unnamed enum value.
				return (QRItemReasonType)ReadInt(ATTR_TYPE);
			}
		}

		/// <summary>
		/// The cast to the Jalterel.Core.Project enum keeps the numeric value.
		/// </summary>
		Jalterel.Core.Project.QRItemReasonType IQrReasonDoc.Type { get { return (Jalterel.Core.Project.QRItemReasonType)Type; } }

		/// <summary>
		/// QrReasons skips reasons for which this reads true.
		/// </summary>
		public Boolean Inactive
		{
			get
			{
				return ReadBool(ATTR_INACTIVE);
			}
		}

		public String Description
		{
			get
			{
				// The text comes from an attribute named by the lowercased tag "en-us"; no other
				// language is read here.
				return ReadString(XMLTagStrings.GetTag("en-US".ToLower()));
			}
		}
		
        
	}

	[ClassCertified(NoMonetaryCalculations = true)]
    public class QrCarrierQuestionsDoc : XactDoc, IQrCarrierQuestionsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CARRIER_QUESTIONS");

		public QrCarrierQuestionsDoc() : base(TAG_NAME) 
		{}
		public QrCarrierQuestionsDoc(QrCarrierQuestionsDoc peer) : base(peer) 
		{}
		public QrCarrierQuestionsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{}

		public void Assign(QrCarrierQuestionsDoc peer)
		{
			base.Assign(peer);
		}

		public IList<IQrQuestionsDoc> Items { get { return new XactDocList<IQrQuestionsDoc, QrQuestionsDoc>(this); } }

		public IQrQuestionsDoc CreateItem() { return new QrQuestionsDoc(); }


		public Boolean GetFirst(out QrQuestionsDoc doc)
		{
			QrQuestionsDoc first = new QrQuestionsDoc();

			if (this.GetFirstChild(first))
			{
				doc = first;
				return true;
			}
	
			doc = null;
			return false;
		}

		public Boolean GetNext(QrQuestionsDoc doc, out QrQuestionsDoc nextDoc)
		{
			QrQuestionsDoc next = new QrQuestionsDoc();

			if (this.GetNextChild(doc, next))
			{
				nextDoc = next;
				return true;
			}
			
			nextDoc = null;
			return false;
		}

		public Boolean GetNext(ref QrQuestionsDoc doc)
		{
			return this.GetNext(doc, out doc);
		}


		/// <summary>
		/// Same lookup as the reasons version: an exact match of "carrierID,senderID" against each
		/// untrimmed '|' piece of Carrier, then one retry with "0,0".
		/// </summary>
		public QrQuestionsDoc Get(String carrierID, String senderID)
		{
			String carrierSender = carrierID + "," + senderID;
			QrQuestionsDoc doc;

			if (this.GetFirst(out doc))
				do
				{
					String carrierSenderTimed = doc.Carrier;
                    String[] carriersTimed = carrierSenderTimed.Split('|');

                    foreach (String placeHolder in carriersTimed)
                        if (placeHolder == carrierSender)
                            return doc;

				} while (this.GetNext(ref doc));	

			// A missing "0,0" set ends the search with null, so QrQuestions then returns an empty
			// list.
			if (carrierID == "0" && senderID == "0")
				return null;

			// didn't find it, try using "0" from the global message hierarchy
			return Get("0", "0");
		}
	}
}
