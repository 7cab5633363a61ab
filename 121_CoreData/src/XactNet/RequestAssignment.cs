/*
 * Defines the messages and XML documents used to choose among assignment results. A
 * RequestAssignmentXactDoc is built from a byte buffer and exposes a lazily bound Choices
 * container. Its entries are RequestAssignmentChoiceDoc elements holding string attributes such as
 * address, status, transaction IDs and estimate. RequestAssignmentChoiceTransmittable copies those
 * same eight values into a data contract and back. RequestAssignmentChoicesMessage pairs a choices
 * document with a callback that receives a sequence of choices and a string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Sys;
using Core.Sys.ScaledXML;
using Document = Core.Sys.ScaledXML.Document;

namespace Core.Data.XactNet
{
    /// <summary>
    /// Carries a stamp string and an error type; both are readonly and set only by the constructor.
    /// </summary>
    public class InventoryReceivedForCompletedAssignmentMessage : XactMessage
    {
        public readonly string Stamp;
        public readonly XactNetErrorTypeEnum Type;

        public InventoryReceivedForCompletedAssignmentMessage(string stamp, XactNetErrorTypeEnum type)
        {
            Stamp = stamp;
            Type = type;
        }
    }

    /// <summary>
    /// Pairs the choices document to act on with a callback that takes a sequence of choices and a
    /// string; both are fixed at construction.
    /// </summary>
    public class RequestAssignmentChoicesMessage : XactMessage
    {
        public readonly Action<IEnumerable<RequestAssignmentChoiceDoc>, string> Callback;
        public readonly RequestAssignmentChoicesDoc Doc;

        public RequestAssignmentChoicesMessage(RequestAssignmentChoicesDoc doc, Action<IEnumerable<RequestAssignmentChoiceDoc>, string> callback)
        {
            Doc = doc;
            Callback = callback;
        }
    }
    /// <summary>
    /// A serializable wrapper class.
    /// </summary>
    /// <remarks>
    /// This is to constrain changes to the registration output
    /// schema to changes that can be expressed in any of: Jalterel <see cref="RequestAssignmentChoiceDoc"/>,
    /// Fendanex.Services web service response, or hand-written data.
    /// </remarks>
    public class RequestAssignmentChoiceDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID
            = XMLTagStrings.GetTag("RESULT");
        private static readonly XMLTag ATTR_XMLNS
            = XMLTagStrings.GetTag("xmlns");
        private static readonly XMLTag ATTR_XNADDRESS
            = XMLTagStrings.GetTag("xnAddress");
        private static readonly XMLTag ATTR_ASSIGNMENT_STATUS
            = XMLTagStrings.GetTag("assignmentStatus");
        private static readonly XMLTag ATTR_TRANSACTION_ID
            = XMLTagStrings.GetTag("transactionID");
        private static readonly XMLTag ATTR_TRANSACTION_ID2
            = XMLTagStrings.GetTag("transactionID2");
        private static readonly XMLTag ATTR_USERS_NAME
            = XMLTagStrings.GetTag("usersName");
        private static readonly XMLTag ATTR_DATA_SET
            = XMLTagStrings.GetTag("dataSet");
        private static readonly XMLTag ATTR_GROSS_ESTIMATE
            = XMLTagStrings.GetTag("grossEstimate");
        private static readonly XMLTag ATTR_CLAIM_REP_CODE
            = XMLTagStrings.GetTag("claimRepCode");

        private const String VALUE_XMLNS = "http://vendor.example/registration.xsd";

        public RequestAssignmentChoiceDoc() : base(TAG_ID) { Write(ATTR_XMLNS, VALUE_XMLNS); }
        public RequestAssignmentChoiceDoc([NotNull] RequestAssignmentChoiceDoc peer) : base(peer) { }

        public String XnAddress
        {
            get { return ReadString(ATTR_XNADDRESS); }
            set { Write(ATTR_XNADDRESS, value); }
        }
        public String AssignmentStatus
        {
            get { return ReadString(ATTR_ASSIGNMENT_STATUS); }
            set { Write(ATTR_ASSIGNMENT_STATUS, value); }
        }
        public String TransactionID
        {
            get { return ReadString(ATTR_TRANSACTION_ID); }
            set { Write(ATTR_TRANSACTION_ID, value); }
        }
        public String TransactionID2
        {
            get { return ReadString(ATTR_TRANSACTION_ID2); }
            set { Write(ATTR_TRANSACTION_ID2, value); }
        }
        public String UsersName
        {
            get { return ReadString(ATTR_USERS_NAME); }
            set { Write(ATTR_USERS_NAME, value); }
        }
        public String DataSet
        {
            get { return ReadString(ATTR_DATA_SET); }
            set { Write(ATTR_DATA_SET, value); }
        }
        public String GrossEstimate
        {
            get { return ReadString(ATTR_GROSS_ESTIMATE); }
            set { Write(ATTR_GROSS_ESTIMATE, value); }
        }
        public String ClaimRepCode
        {
            get { return ReadString(ATTR_CLAIM_REP_CODE); }
            set { Write(ATTR_CLAIM_REP_CODE, value); }
        }
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Typed overload that forwards to base.Assign.
        /// </summary>
        public void Assign([NotNull] RequestAssignmentChoiceDoc peer)
        {
            base.Assign(peer);
        }
    }
    /// <summary>
    /// A DataContract that directly maps the <see cref="RequestAssignmentChoiceDoc"/> properties.
    /// </summary>
    /// <remarks>
    /// For use in interop method signatures.
    /// This is better than keeping the corresponding members public in the RequestAssignmentChoiceDoc
    /// as this class is intended as the inter-op type, and no one should depend on it properly representing
    /// the content of a RequestAssignmentChoiceDoc.
    /// This is also better than leaking C# data types, as this is still an XML data contract and
    /// no one should depend on it being backed by the C# object.
    /// </remarks>
    /// <seealso cref="RequestAssignmentChoiceDoc"/>
    [DataContract]
    public class RequestAssignmentChoiceTransmittable
    {
        public RequestAssignmentChoiceTransmittable([NotNull] RequestAssignmentChoiceDoc peer)
        {
            XnAddress = peer.XnAddress;
            ClaimRepCode = peer.ClaimRepCode;
            DataSet = peer.DataSet;
            AssignmentStatus = peer.AssignmentStatus;
            GrossEstimate = peer.GrossEstimate;
            TransactionID = peer.TransactionID;
            TransactionID2 = peer.TransactionID2;
            UsersName = peer.UsersName;
        }
        /// <summary>
        /// Builds a new document through the default constructor, so the xmlns attribute is set,
        /// then writes each value back.
        /// </summary>
        public RequestAssignmentChoiceDoc ToDoc()
        {
            RequestAssignmentChoiceDoc doc = new RequestAssignmentChoiceDoc();
            doc.XnAddress = XnAddress;
            doc.ClaimRepCode = ClaimRepCode;
            doc.DataSet = DataSet;
            doc.AssignmentStatus = AssignmentStatus;
            doc.GrossEstimate = GrossEstimate;
            doc.TransactionID = TransactionID;
            doc.TransactionID2 = TransactionID2;
            doc.UsersName = UsersName;
            return doc;
        }
        /// <summary>
        /// Only members marked DataMember are part of the contract.
        /// </summary>
        [DataMember]
        public String XnAddress { get; set; }
        [DataMember]
        public String AssignmentStatus { get; set; }
        [DataMember]
        public String TransactionID { get; set; }
        [DataMember]
        public String TransactionID2 { get; set; }
        [DataMember]
        public String UsersName { get; set; }
        [DataMember]
        public String DataSet { get; set; }
        [DataMember]
        public String GrossEstimate { get; set; }
        [DataMember]
        public String ClaimRepCode { get; set; }
    }
    /// <summary>
    /// A serializable wrapper class.
    /// </summary>
    public class RequestAssignmentChoicesDoc : XactDocContainer<RequestAssignmentChoiceDoc>
    {
        private static readonly XMLTag TAG_ID
            = XMLTagStrings.GetTag("RESULTS");
        private static readonly XMLTag ATTR_CLAIM_NUMBER
            = XMLTagStrings.GetTag("claimNumber");

        public RequestAssignmentChoicesDoc() : base(TAG_ID) { }
        public RequestAssignmentChoicesDoc([NotNull] RequestAssignmentChoicesDoc peer) : base(peer) { }
        public RequestAssignmentChoicesDoc([NotNull] XactDoc parent) : base(parent, TAG_ID) { }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// The claim number is stored as an attribute on the container element, not on each choice.
        /// </summary>
        public String ClaimNumber
        {
            get { return ReadString(ATTR_CLAIM_NUMBER); }
            set { Write(ATTR_CLAIM_NUMBER, value); }
        }

        public void Assign([NotNull] RequestAssignmentChoicesDoc peer)
        {
            base.Assign(peer);
        }
    }

    public class RequestAssignmentXactDoc : XactDoc
    {
        /// <summary>
        /// Cached choices wrapper; it is null until Choices is first read, and again after
        /// DestroySubElements.
        /// </summary>
        private RequestAssignmentChoicesDoc _choicesDoc;

        private static readonly XMLTag TAG_ID
            = XMLTagStrings.GetTag("XACTDOC");

        public RequestAssignmentXactDoc() : base(TAG_ID) { }
        public RequestAssignmentXactDoc([NotNull] RequestAssignmentXactDoc peer) : base(peer) { }
        public RequestAssignmentXactDoc([NotNull] XactDoc parent) : base(parent, TAG_ID) { }
        public RequestAssignmentXactDoc([NotNull] Document doc) : base(doc) { }

        protected override void DestroySubElements()
        {
            // Clearing the cache before the base call means the next Choices read builds and binds
            // a new wrapper.
            _choicesDoc = null;
            base.DestroySubElements();
        }

        public RequestAssignmentChoicesDoc Choices
        {
            get
            {
                // The wrapper is created with this document as its parent. GetFirstChild is called
                // on it only when DoesChildExist reports a matching child; otherwise it is
                // returned as created.
                if (_choicesDoc == null)
                {
                    _choicesDoc = new RequestAssignmentChoicesDoc(this);
                    if (DoesChildExist(_choicesDoc))
                        GetFirstChild(_choicesDoc);
                }
                return _choicesDoc;
            }
            // Setting copies the given container's content into the existing one through Assign;
            // going through the Choices getter ensures that target exists.
            set { Choices.Assign(value); }
        }

        /// <summary>
        /// Reads the buffer into a new Document and wraps it; the Choices element is not looked up
        /// until Choices is read.
        /// </summary>
        public static RequestAssignmentXactDoc Create([NotNull] byte[] data)
        {
            Document doc = new Document();
            doc.ReadFromBuffer(data, false);

            RequestAssignmentXactDoc requestAssignment = new RequestAssignmentXactDoc(doc);
            return requestAssignment;
        }
    }
}
