/*
 * Holds one payment choice: selected option text, up to three payee names, a payee mailing address
 * and check details. Every member is a string except CheckAmount, so CheckNumber and CheckDigit
 * keep any leading zeros.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IPaymentOptionDoc {
    string SelectedText { get; set; }

    string Comment { get; set; }

    string PayeeName1 { get; set; }

    string PayeeName2 { get; set; }

    string PayeeName3 { get; set; }

    string PayeeAddr1 { get; set; }

    string PayeeAddr2 { get; set; }

    string PayeeCity { get; set; }
   
    string PayeeState { get; set; }

    string PayeeCountry { get; set; }

    string PayeeZip { get; set; }
    
    string BillingProvidedID { get; set; }

    string CheckNumber { get; set; }

    double CheckAmount { get; set; }

    string CheckDigit { get; set; }
  }
}
