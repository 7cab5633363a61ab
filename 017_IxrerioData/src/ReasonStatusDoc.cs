/*
 * One STATUS element, keyed by its numeric type, holding reason groups that each list carrier IDs.
 * Both lookups prefer a group that names the given carrier and fall back to one that names carrier
 * 0. GetReasonList also skips inactive groups and turns the chosen group's reasons into a
 * ReasonList for a culture.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using System.Linq;

namespace Ixrerio.Data
{
    public class ReasonStatusDoc : XactDocContainer<ReasonGroupDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STATUS");

        /// <summary>
        /// Type value of the job-not-sold status; ReasonCodesDoc looks the status up by this
        /// number.
        /// </summary>
        public const int JOB_NOT_SOLD = 20;

        public ReasonStatusDoc()
            : base(TAG_NAME)
        {
        }

        public ReasonStatusDoc([Core.Sys.NoRes.NotNull] ReasonStatusDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

        public int Type
        {
            get { return ReadInt(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        public void Assign([Core.Sys.NoRes.NotNull] ReasonStatusDoc peer)
        {
            base.Assign(peer);
        }

        public override string GetKey()
        {
            return Type.ToString();
        }

        /// <summary>
        /// Takes the first active group that lists carrierID. Otherwise it takes the last active
        /// group that lists 0, since later matches overwrite noCarrierInactive. Example: with
        /// active groups [0], [0, 12] and [15], carrier 15 picks the third group and carrier 9
        /// picks the second. With no match an empty list is returned.
        /// </summary>
        public ReasonList GetReasonList(int carrierID, string culture)
        {
            ReasonGroupDoc noCarrierInactive = null;
            ReasonGroupDoc inactive = null;

            foreach (ReasonGroupDoc doc in this)
            {
                if (!doc.Inactive)
                {
                    if (doc.CarrierIDs.Contains(carrierID))
                    {
                        inactive = doc;
                        break;
                    }
                    else if (doc.CarrierIDs.Contains(0))
                    {
                        noCarrierInactive = doc;
                    }
                }
            }

            if (inactive == null)
            {
                inactive = noCarrierInactive;
            }

            if (inactive != null)
            {
                return inactive.Reasons.GetReasonList(culture);
            }
            return new ReasonList();
        }

        /// <summary>
        /// Unlike GetReasonList, this ignores Inactive and takes the first group listing carrier 0
        /// rather than the last. Returns null when neither kind of group is found.
        /// </summary>
        public ReasonGroupDoc GetBestReasonGroupForCarrierId(int carrierId)
        {
            var candidate = this.FirstOrDefault(reasonGroup => reasonGroup.CarrierIDs.Contains(carrierId));
            
            if (candidate == null)
            {
                candidate = this.FirstOrDefault(reasonGroup => reasonGroup.CarrierIDs.Contains(0));
            }

            return candidate;
        }

        public void Condense()
        {
            foreach (ReasonGroupDoc doc in this)
                doc.Condense();
        }
    }
}
