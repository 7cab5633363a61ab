/*
 * Records one schedule code as the code attribute of a contained HIDDEN_SCHEDULE element. Such
 * entries mark schedules to hide from the available schedules.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// A document used to hide a schedule in available schedules.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class HiddenScheduleDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HIDDEN_SCHEDULE");
        internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public HiddenScheduleDoc()
            : base(TAG_NAME)
        { }

        public HiddenScheduleDoc([NotNull] HiddenScheduleDoc peer)
            : base(peer)
        { }

        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
    }
}
