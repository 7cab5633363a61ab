/*
 * Copies a payment option from source to dest: the selected choice and comment, up to three payee
 * names, the payee mailing address, the billing ID, and the check number, amount and digit. Every
 * field is a plain assignment, so a property added to the interface is not carried over until a
 * line is added here.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class PaymentOptionDocExtensions {
        public static void CopyTo(this IPaymentOptionDoc source, IPaymentOptionDoc dest) {
            dest.SelectedText = source.SelectedText;
            dest.Comment = source.Comment;
            dest.PayeeName1 = source.PayeeName1;
            dest.PayeeName2 = source.PayeeName2;
            dest.PayeeName3 = source.PayeeName3;
            dest.PayeeAddr1 = source.PayeeAddr1;
            dest.PayeeAddr2 = source.PayeeAddr2;
            dest.PayeeCity = source.PayeeCity;
            dest.PayeeState = source.PayeeState;
            dest.PayeeCountry = source.PayeeCountry;
            dest.PayeeZip = source.PayeeZip;
            dest.BillingProvidedID = source.BillingProvidedID;
            dest.CheckNumber = source.CheckNumber;
            dest.CheckAmount = source.CheckAmount;
            dest.CheckDigit = source.CheckDigit;
        }
    }
}
