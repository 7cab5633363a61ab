/*
 * Base for history entries that record a guid, creation, completion and receipt times, an imported
 * flag, an accepted-agreement date, and child rooms and item-field-map elements. Every constructor
 * stamps the creation time with the current UTC time. The two child wrappers are created lazily
 * with this entry as parent and cached until DestroySubElements drops them. The agreement date is
 * written only by SetAcceptedAgreementDate.
 */
using System;
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public abstract partial class BaseHistoryEntryDoc : XactDocContained
    {
        private static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("guid");
        private static readonly XMLTag ATTR_CREATED_DATETIME = XMLTagStrings.GetTag("created");
        private static readonly XMLTag ATTR_IMPORTED = XMLTagStrings.GetTag("imported");
        private static readonly XMLTag ATTR_COMPLETED = XMLTagStrings.GetTag("completed");
        private static readonly XMLTag ATTR_RECEIVED = XMLTagStrings.GetTag("received");
        private static readonly XMLTag ATTR_ACCEPTED_AGREEMENT_DATE = XMLTagStrings.GetTag("agr");

        /// <summary>
        /// Cached child wrappers; each is null until first read through Rooms or ItemFieldMap, and
        /// DestroySubElements resets both.
        /// </summary>
        private RoomsDoc _rooms;
        private ItemFieldMapDoc _itemFieldMap;

        protected BaseHistoryEntryDoc(XMLTag tag)
            : base(tag)
        {
            InitCreatedDateTime();
        }

        protected BaseHistoryEntryDoc([NotNull] BaseHistoryEntryDoc peer)
            : base(peer)
        {
            // Runs after base(peer), so the copy's creation time is the moment of copying and
            // replaces any value carried over from the peer.
            InitCreatedDateTime();
        }

        private void InitCreatedDateTime()
        {
            // Stored with SaveFormat.TimeZone; CreatedDateTime has no setter, so only construction
            // writes this value.
            Write(ATTR_CREATED_DATETIME, new XWDateTime(DateTime.UtcNow, SaveFormat.TimeZone));
        }

        public string Guid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_GUID);
            }
            set
            {
                Write(ATTR_GUID, value);
            }
        }

        public XWDateTime CreatedDateTime
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(ATTR_CREATED_DATETIME);
            }
        }

        public DateTimeOffset AcceptedAgreementDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Keeps only the DateTime part of the stored value and wraps it with a zero
                // offset, so the result is treated as UTC.
                var dt = ReadDateTime(ATTR_ACCEPTED_AGREEMENT_DATE).DateTime;
                return new DateTimeOffset(dt, TimeSpan.Zero);
            }
        }

        public RoomsDoc Rooms
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                return _rooms ?? (_rooms = new RoomsDoc(this));
            }
            set
            {
                // Copies the given content into the existing child wrapper instead of replacing
                // the reference, so the cached wrapper stays the one parented to this entry.
                Rooms.Assign(value);
            }
        }

        public bool Imported
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_IMPORTED);
            }
            set
            {
                Write(ATTR_IMPORTED, value);
            }
        }

        public XWDateTime CompletedDateTime
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(ATTR_COMPLETED);
            }
            set
            {
                Write(ATTR_COMPLETED, value);
            }
        }

        public XWDateTime ReceivedDateTime
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(ATTR_RECEIVED);
            }
            set
            {
                Write(ATTR_RECEIVED, value);
            }
        }

        public bool HasItemFieldMap
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Checks the cache first, then the XML, so callers can test for a map without the
                // getter. Reading ItemFieldMap creates and caches a wrapper, after which this
                // returns true.
                return _itemFieldMap != null || ReadXMLElement(ItemFieldMapDoc.TAG_NAME) != null;
            }
        }

        [NotNull]
        public ItemFieldMapDoc ItemFieldMap
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, Documentation = "ADDED:11-27-12 jqm 114736 d92136.")]
            get
            {
                return _itemFieldMap ?? (_itemFieldMap = new ItemFieldMapDoc(this));
            }
            set
            {
                ItemFieldMap.Assign(value);
            }
        }

        public void Assign([NotNull] BaseHistoryEntryDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Clearing the caches after the base teardown makes the next Rooms or ItemFieldMap
            // read build a new wrapper instead of reusing a stale one.
            base.DestroySubElements();
            _rooms = null;
            _itemFieldMap = null;
        }

        public void SetAcceptedAgreementDate()
        {
            // Writes only when the current value reads back as MinValue, so the first call stamps
            // the current UTC time and later calls leave it unchanged.
            if (AcceptedAgreementDate == DateTimeOffset.MinValue)
            {
                Write(ATTR_ACCEPTED_AGREEMENT_DATE, new XWDateTime(DateTime.UtcNow, SaveFormat.TimeZone));
            }
        }
    }
}
