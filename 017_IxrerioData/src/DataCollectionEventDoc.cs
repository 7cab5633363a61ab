#region Using directives

using System;
using Core.Sys;
using Core.Data.Estimation;

#endregion

namespace Ixrerio.Data
{
    /// <summary>
    /// Denotes a DataCollectionEvent stored within a Date Collection Call for Obsellistie Service Routine.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DataCollectionEventDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(@"DCOL_EVENT");
        private const string ID_PREFIX = "DCOL_E";
        private static readonly XMLTag ATTR_EVENT_ID = XMLTagStrings.GetTag(@"eventID");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag(@"type");
        private static readonly XMLTag ATRR_DURRATION = XMLTagStrings.GetTag(@"durration");
        private static readonly XMLTag ATRR_RECURSIVE_EVERY = XMLTagStrings.GetTag(@"recursiveEvery");
        private static readonly XMLTag ATTR_END_TIME_TICK = XMLTagStrings.GetTag(@"endTimeTick");
        private static readonly XMLTag ATTR_EVENT_ORIG_ID = XMLTagStrings.GetTag(@"eventOrigID");

        /// <summary>
        /// Default contructor.
        /// </summary>
        public DataCollectionEventDoc()
            : base(TAG_ID)
        { }

        /// <summary>
        /// Used when a DataCollectionEventDoc is constructed from a peer.
        /// </summary>
        /// <param name="peer">The peer containing the data.</param>
        public DataCollectionEventDoc([NotNull] DataCollectionEventDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// Gets or sets the elementary tag for the instance of DataCollectionEventDoc.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Performs a deep copy from another instance.
        /// </summary>
        /// <param name="peer">Is the instance to copy from.</param>
        public void Assign([NotNull] DataCollectionEventDoc peer)
        {
            Assign((XactDoc)peer);
        }

        /// <summary>
        /// Compares two DataCollectionEventDocs to see if they ae the same or not.
        /// </summary>
        /// <param name="peer">Is the instance to compare to.</param>
        /// <returns>True or false depeding on the result of the comparision.</returns>
        public bool IsSameAs([NotNull] DataCollectionEventDoc peer)
        {
            // Events match on equal IDs first, or else on their original IDs, so an edited event
            // still matches the copy it was edited from.
            if (this.IDString == peer.IDString)
                return true;

            string origIDString = this.OrigIDString;
            string peerOrigIDString = peer.OrigIDString;

            // An event that was never edited has no original time, so its own ID stands in as its
            // original ID.
            if (this.OriginalTime.IsEmpty)
                origIDString = this.IDString;

            if (peer.OriginalTime.IsEmpty)
                peerOrigIDString = peer.IDString;

            if (origIDString == peerOrigIDString)
                return true;

            return false;
        }

        /// <summary>
        /// Gets the IDPrefix used in the event identifier.
        /// </summary>
        public static string IDPrefix
        {
            get { return ID_PREFIX; }
        }

        /// <summary>
        /// Gets or sets the Time at which the event happened.
        /// </summary>
        [NotNull]
        public XWDateTime Time
        {
            get
            {
                string tickString = this.IDString;
                // The ID attribute holds the prefix followed by the tick count, so stripping the
                // prefix leaves the ticks; an ID that is empty or lacks numeric ticks after the
                // prefix throws here.
                DateTime myTime = new DateTime(Convert.ToInt64(tickString.Substring(IDPrefix.Length)));
                return new XWDateTime(myTime, SaveFormat.DateTime);
            }

            set
            {
                // Writing Time rewrites the event ID, so two events saved at the same tick get the
                // same ID.
                this.IDString = IDPrefix + value.Ticks;
            }
        }

        /// <summary>
        /// Gets or sets the Time at which the event ended.
        /// </summary>
        [NotNull]
        public XWDateTime EndTime
        {
            get
            {
                // The end time is stored as bare ticks with no prefix, unlike the event ID.
                DateTime myTime = new DateTime(Convert.ToInt64(EndTimeTickString));
                return new XWDateTime(myTime, SaveFormat.DateTime);
            }

            set
            {
                this.EndTimeTickString = value.Ticks.ToString();
            }
        }

        /// <summary>
        /// Gets the Time at which the event originlly happened, if it was edited.
        /// </summary>
        [NotNull]
        public XWDateTime OriginalTime
        {
            get
            {
                string tickString = OrigIDString;
                // An empty original ID means the event was never edited; it reports tick zero,
                // which IsSameAs reads as empty.
                if (tickString.Length == 0)
                    return new XWDateTime(new DateTime(0L), SaveFormat.DateTime);

                DateTime myTime = new DateTime(Convert.ToInt64(tickString.Substring(IDPrefix.Length)));
                return new XWDateTime(myTime, SaveFormat.DateTime);
            }

            set
            {
                this.OrigIDString = IDPrefix + value.Ticks;
            }
        }

        private string IDString
        {
            get { return ReadString(ATTR_EVENT_ID); }
            set { this.Write(ATTR_EVENT_ID, value); }
        }

        private string OrigIDString
        {
            get { return ReadString(ATTR_EVENT_ORIG_ID); }
            set { this.Write(ATTR_EVENT_ORIG_ID, value); }
        }

        private string EndTimeTickString
        {
            get { return ReadString(ATTR_END_TIME_TICK); }
            set { this.Write(ATTR_END_TIME_TICK, value); }
        }

        /// <summary>
        /// Gets or sets the Type of event that desribes this dataset.
        /// </summary>
        /// <value>The type of event from DataCollectionEventType.</value>
        /// <seealso cref="DataCollectionEventType"/>
        public int Type
        {
            get { return ReadInt(ATTR_TYPE); }
            // Unlike the other integers, the type is written so that an empty value still counts
            // as significant.
            set { this.WriteEmptyIsSig(ATTR_TYPE, value); }
        }

        /// <summary>
        /// Gets or sets the Duration of the event.
        /// </summary>
        public int Duration
        {
            get { return ReadInt(ATRR_DURRATION); }
            set { this.Write(ATRR_DURRATION, value); }
        }

        /// <summary>
        /// Gets or sets the value that defines if the event is recursive and how frequent to recur.
        /// </summary>
        /// <see cref="DataCollectionEventRecursiveEvery"/>
        public int RecursiveEvery
        {
            get { return ReadInt(ATRR_RECURSIVE_EVERY); }
            set { this.Write(ATRR_RECURSIVE_EVERY, value); }
        }

        /// <summary>
        /// Gets the Day containing the DataCollectionEvent instance.
        /// </summary>
        public DataCollectionDayEventsDoc DayEvent
        {
            get
            {
                // A blank day document is filled by GetParent; null is returned when this event
                // sits in no day.
                DataCollectionDayEventsDoc dcDayEvent = new DataCollectionDayEventsDoc();

                if (GetParent(dcDayEvent))
                    return dcDayEvent;

                return null;
            }
        }
    }
}
