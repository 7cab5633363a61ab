/*
 * Specialises QrDataDoc for unfiltered QR data, stored under an UNFILTERED_QR_DATA element. The
 * explicit IQrDataDoc members adapt the base class's properties to the interface: XWDateTime
 * values become DateTime, the reinspection flag becomes a nullable bool, and the sub-documents are
 * exposed as their interfaces. ClearReasons resets the reason on every action reached through the
 * groups.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class UnfilteredQrDataDoc : QrDataDoc, IUnfilteredQrDataDoc
    {
        #region Constructor
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNFILTERED_QR_DATA");

        public UnfilteredQrDataDoc() : base(TAG_NAME)
        {
        }

        public UnfilteredQrDataDoc(UnfilteredQrDataDoc peer) : base(peer)
        {
        }

        public UnfilteredQrDataDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }
        #endregion Constructor

        #region Interface properties

        /// <summary>
        /// Null while the attribute is absent (HasReinspectedOnSite); setting null leaves it as it is.
        /// </summary>
        bool? IQrDataDoc.ReinspectedOnSite
        {
            get { return HasReinspectedOnSite ? ReinspectedOnSite : (bool?)null; }
            set { if (value.HasValue) ReinspectedOnSite = value.Value; }
        }

        /// <summary>
        /// Both date members convert between the interface's DateTime and the XWDateTime the base
        /// stores; a write always calls the base setter, since a DateTime cannot be null.
        /// </summary>
        DateTime IQrDataDoc.DateTimeReinspected
        {
            get { return this.DateTimeReinspected.DateTime; }
            set { this.DateTimeReinspected = new XWDateTime(value); }
        }

        DateTime IQrDataDoc.DateTimeContacted
        {
            get { return this.DateTimeContacted.DateTime; }
            set { this.DateTimeContacted = new XWDateTime(value); }
        }

        IQrDataQuestionGroupsDoc IQrDataDoc.QuestionGroups
        {
            get { return QuestionGroups; }
        }

        IQrDataQuestionsDoc IQrDataDoc.Questions
        {
            get { return Questions; }
        }

        IQrDataGroupsDoc IQrDataDoc.Groups
        {
            get { return Groups; }
        }

        IQrDataTotalsDoc IQrDataDoc.Totals
        {
            get { return Totals; }
        }

        IQrDataMappedInfoDoc IQrDataDoc.MappedInfo
        {
            get { return MappedInfo; }
        }
        #endregion Interface properties

        #region Properties
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// After copying from peer, the element's tag is set back to UNFILTERED_QR_DATA so it keeps
        /// this class's tag whatever base.Assign left on it.
        /// </summary>
        public void Assign(UnfilteredQrDataDoc peer)
        {
            base.Assign(peer);
            Element.Tag = EleTag;
        }

        /// <summary>
        /// Clears all user specified reasons
        /// </summary>
        public void ClearReasons()
        {
            // The foreach casts each entry to QrDataGroupDoc, QrDataItemDoc and QrDataItemActDoc
            // in turn, so an entry of another type throws InvalidCastException; with no groups the
            // method does nothing.
            foreach (QrDataGroupDoc unfilter_group in Groups)
            {
                foreach (QrDataItemDoc item in unfilter_group)
                {
                    foreach (QrDataItemActDoc item_action in item)
                    {
                        item_action.Reason = 0;
                    }
                }
            }
        }

        #endregion Methods
    }
}
