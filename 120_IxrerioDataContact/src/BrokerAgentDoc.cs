/*
 * Company-type document; both constructors give the generic base one fixed name and value.
 */
using Core.Sys;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.Contact
{
   [ClassCertified(NoMonetaryCalculations = true)]
   public class BrokerAgentDoc : CompanyTypeDoc<BrokerAgentDoc>
   {
      public BrokerAgentDoc() : base("BrokerAgent", "10")
      {
      }

      /// <summary>
      /// Same name and value as above, plus the parent document.
      /// </summary>
      public BrokerAgentDoc(XactDoc parent) : base(parent, "BrokerAgent", "10")
      {
      }
   }
}
