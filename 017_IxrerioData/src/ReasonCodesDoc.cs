/*
 * Root REASON_CODES element holding ReasonStatusDoc entries keyed by status type, plus a
 * lastModified date. Lookups go from status to carrier reason group, then to reason and
 * translation. GetJobNotSoldReason resolves one description, and GetJobNotSoldReasons builds the
 * whole list. Condense passes down to every status.
 */
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data
{
    public class ReasonCodesDoc : XactDocContainer<ReasonStatusDoc>
    {
        public ReasonCodesDoc()
            : base(TAG_NAME)
        {
        }

        public ReasonCodesDoc([Core.Sys.NoRes.NotNull] ReasonCodesDoc peer)
            : base(peer)
        {
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASON_CODES");

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

        public XWDateTime LastModified
        {
            get { return ReadDateTime(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }

        /// <summary>
        /// A profile company code that does not parse as an integer is treated as carrier 0. Any
        /// missing level (status, group, reason or description) yields an empty string. Example:
        /// code "ABC" with reasonId 7 looks for reason 7 in the first group listing carrier 0.
        /// Unlike GetJobNotSoldReasons, this path does not skip inactive groups or reasons.
        /// </summary>
        public string GetJobNotSoldReason(string cultureCode, string profileCompanyCode, int reasonId)
        {
            int overallCompanyId;
            overallCompanyId = int.TryParse(profileCompanyCode, out overallCompanyId) ? overallCompanyId : 0;
            var status = this.FirstOrDefault(s => s.Type == ReasonStatusDoc.JOB_NOT_SOLD);

            var reasonGroup = status?.GetBestReasonGroupForCarrierId(overallCompanyId);

            return reasonGroup?.Reasons?.FirstOrDefault(reasonDoc => reasonDoc.ID == reasonId)?.GetDescription(cultureCode) ?? string.Empty;
        }

        public void Assign([Core.Sys.NoRes.NotNull] ReasonCodesDoc peer)
        {
            base.Assign(peer);
        }

        public ReasonList GetJobNotSoldReasons(int carrierID, string culture)
        {
            // Looks up by key, which ReasonStatusDoc.GetKey makes the type number as text, so "20"
            // finds the job-not-sold status.
            if (Get(ReasonStatusDoc.JOB_NOT_SOLD.ToString(), out ReasonStatusDoc status))
                return status.GetReasonList(carrierID, culture);
            return new ReasonList();
        }

        public void Condense()
        {
            foreach (ReasonStatusDoc doc in this)
                doc.Condense();
        }
    }
}
