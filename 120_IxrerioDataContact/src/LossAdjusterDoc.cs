/*
 * Company-type document that passes the generic base a fixed name and value from each constructor.
 */
using Core.Sys;
using Core.Sys.XactDocs;
namespace Ixrerio.Data.Contact
{
   [ClassCertified(NoMonetaryCalculations = true)]
   public class LossAdjusterDoc : CompanyTypeDoc<LossAdjusterDoc>
   {
      public LossAdjusterDoc() : base("LossAdjuster", "11")
      {
      }

      /// <summary>
      /// Also forwards the given parent to the base.
      /// </summary>
      public LossAdjusterDoc(XactDoc parent) : base(parent, "LossAdjuster", "11")
      {
      }
   }
}
