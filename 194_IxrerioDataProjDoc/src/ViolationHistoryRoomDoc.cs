using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// One room's violations in a ViolationHistoryDoc: the room's id and name, and a child
    /// ViolationHistoryResultDoc per violation. Written from its callers (ViolationHistoryDoc, which holds
    /// these, and Jalterel.Core.Project's ViolationHistoryDocExtensions, which find a room by RoomId and
    /// a violation in it by RuleId); the tree held no copy.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ViolationHistoryRoomDoc : XactDocContained, IViolationHistoryRoomDoc
    {
        public ViolationHistoryRoomDoc() : base(TAG_NAME)
        {
        }

        public ViolationHistoryRoomDoc(ViolationHistoryRoomDoc peer) : base(peer)
        {
        }

        public int RoomId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_integer)]
            get { return ReadInt(AttrRoomId); }
            set { Write(AttrRoomId, value); }
        }

        public string RoomName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(AttrRoomName); }
            set { Write(AttrRoomName, value); }
        }

        /// <summary>
        /// The room's violations, a live list over the child elements.
        /// </summary>
        public IList<IViolationHistoryResultDoc> Items
        {
            get { return new XactDocList<IViolationHistoryResultDoc, ViolationHistoryResultDoc>(this); }
        }

        /// <summary>
        /// Returns a new, detached violation; it is not added to Items.
        /// </summary>
        public IViolationHistoryResultDoc CreateItem()
        {
            return new ViolationHistoryResultDoc();
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM");

        internal static readonly XMLTag AttrRoomId = XMLTagStrings.GetTag("roomID");
        internal static readonly XMLTag AttrRoomName = XMLTagStrings.GetTag("roomName");
    }
}
