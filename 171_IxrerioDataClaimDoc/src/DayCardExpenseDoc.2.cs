/*
 * Describes one day card expense entry under an EXPENSE element as a contained document with no
 * parent. Its attributes cover amount, hours, miles, rate, codes and flags.
 */
using Jalterel.Core.Project.ClaimOut;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class DayCardExpenseDoc : XactDocContained
  {
    /// <summary>
    /// Uses the same EXPENSE element name and shared attribute names as ExpenseDoc. It adds
    /// activity and object codes, updated, file number, rate and day card finish.
    /// </summary>
    static DayCardExpenseDoc()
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
      ATTR_ACT_CODE = XMLTagStrings.GetTag("actCode");
      ATTR_OBJ_CODE = XMLTagStrings.GetTag("objCode");
      ATTR_UPDATE = XMLTagStrings.GetTag("updated");
      ATTR_FILE_NO = XMLTagStrings.GetTag("fileNumber");
      ATTR_RATE = XMLTagStrings.GetTag("rate");
      ATTR_DAY_CARD_FINISH = XMLTagStrings.GetTag("dayCardFinish");
    }


    /// <summary>
    /// Only the element tag goes to the base; no parent is supplied.
    /// </summary>
    public DayCardExpenseDoc() : base(TAG_NAME) { }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }

  }
}
