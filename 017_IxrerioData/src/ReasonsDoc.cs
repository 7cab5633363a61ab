/*
 * REASONS container of ReasonDoc entries. GetReasonList turns the active entries into Reason
 * values with descriptions for a culture, and Condense passes down to each entry.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;


namespace Ixrerio.Data
{
    public class ReasonsDoc : XactDocContainer<ReasonDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASONS");

        public ReasonsDoc()
            : base(TAG_NAME)
        {
        }

        public ReasonsDoc([Core.Sys.NoRes.NotNull] ReasonsDoc peer)
            : base(peer)
        {
        }

        public ReasonsDoc([Core.Sys.NoRes.NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign([Core.Sys.NoRes.NotNull] ReasonsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Inactive reasons are left out. The rest keep document order, and each Reason gets the
        /// entry's ID, its description for the culture and its old reason type. An empty container
        /// gives an empty list.
        /// </summary>
        public ReasonList GetReasonList(string culture)
        {
            ReasonList list = new ReasonList();
            foreach (ReasonDoc doc in this)
            {
                if (!doc.Inactive)
                {
                    list.Add(new Reason(doc.ID, doc.GetDescription(culture), doc.OldReasonType));
                }
            }
            return list;
        }

        public void Condense()
        {
            foreach (ReasonDoc doc in this)
                doc.Condense();
        }
    }
}
