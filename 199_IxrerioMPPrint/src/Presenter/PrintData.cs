using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Ixrerio.MP.Print.Presenter
{
    public class PrintData
    {
        public string FullDataStr { get; set; }
        public string Path { get; set; }
        public bool IsSDCP { get; set; }
    }

    /// <summary>
    /// Display row for a payment list; all values are fixed after construction.
    /// </summary>
    public class PaymentListRow
    {
        /// <summary>
        /// A null payment throws at the date line, because Payment is dereferenced without a check.
        /// </summary>
        public PaymentListRow(IPTPaymentDoc payment, string description, string coverage)
        {
            Payment = payment;
            Description = description;
            // Date and amount are formatted once, here, with the current culture, so later edits
            // to the payment or culture changes are not reflected in the row.
            ShortDate = Payment.Date.ToShortDateString();
            // "C" applies the current culture's currency symbol and decimal places.
            CurrencyAmount = Payment.GetAmount().ToString("C");
            Coverage = coverage;
            CheckNumber = Payment.CheckNumber;
        }

        /// <summary>
        /// The original project document payment
        /// </summary>
        public IPTPaymentDoc Payment { get; private set; }

        /// <summary>
        /// Payment description
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Formatted date string for the payment date
        /// </summary>
        public string ShortDate { get; private set; }

        /// <summary>
        /// Formatted currency string for the payment amount
        /// </summary>
        public string CurrencyAmount { get; private set; }

        /// <summary>
        /// Coverage type the payment is credited towards.
        /// </summary>
        public string Coverage { get; private set; }

        /// <summary>
        /// Payment check number
        /// </summary>
        public string CheckNumber { get; private set; }
    }
}
