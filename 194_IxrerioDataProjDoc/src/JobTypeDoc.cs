/*
 * Models one JOB_TYPE element that has no attributes or children of its own; it is the item type
 * of ReferralJobTypesDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc
{
     public class JobTypeDoc : XactDocContained
    {
        public JobTypeDoc() :
          base(TAG_NAME)
        {
        }

        public JobTypeDoc(JobTypeDoc peer) :
          base(peer)
        {
        }

        /// <summary>
        /// Typed overload that only forwards to the base Assign.
        /// </summary>
        public void Assign(JobTypeDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
         private static readonly XMLTag TAG_NAME
            = XMLTagStrings.GetTag("JOB_TYPE");
    }
}
