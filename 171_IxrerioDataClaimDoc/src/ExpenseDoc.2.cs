/*
 * Holds one expense entry under an EXPENSE element as a contained document with no parent. It
 * registers tags for amount, personal car, code, hours, miles, work type and charge flags.
 */
using Jalterel.Core.Project.ClaimOut;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class ExpenseDoc : XactDocContained
  {
    static ExpenseDoc()
    {
      TAG_NAME = XMLTagStrings.GetTag("EXPENSE");
      ATTR_AMT = XMLTagStrings.GetTag("amount");
      ATTR_CAR = XMLTagStrings.GetTag("personalCar");
      ATTR_CODE = XMLTagStrings.GetTag("code");
      ATTR_EMP = XMLTagStrings.GetTag("paidByEmp");
      ATTR_HOURS = XMLTagStrings.GetTag("hours");
      ATTR_MILES = XMLTagStrings.GetTag("miles");
      ATTR_NOCHARGE = XMLTagStrings.GetTag("noCharge");
      ATTR_PRORATED = XMLTagStrings.GetTag("prorated");
      ATTR_WORKTYPE = XMLTagStrings.GetTag("workType");
      ATTR_CODE_DESC = XMLTagStrings.GetTag("codeDesc");
    }


    /// <summary>
    /// Shares the EXPENSE element name with DayCardExpenseDoc, so the element name alone does not
    /// tell the two apart.
    /// </summary>
    public ExpenseDoc() : base(TAG_NAME) { }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }

  }
}
