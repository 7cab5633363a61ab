/*
 * Copies a GL recommendation section and turns it into a report sentence. GetRecommendText
 * switches on the Recommend value against the string constants declared here and builds the
 * matching text from the amount, payee, free text or diary fields.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GLRecommendDocExtensions
    {
        #region Constants
        /// <summary>
        /// PAYMENT, NO_PAYMENT, OTHER and DIARY are the Recommend values GetRecommendText
        /// recognises; comparison is exact and case-sensitive.
        /// </summary>
        public const string RECOMMEND = "Recommended";
        public const string PAYMENT = "Payment";
        public const string NO_PAYMENT = "NoPayment";
        public const string OTHER = "Other";
        public const string DIARY = "Diary";
        #endregion

        public static void CopyTo(this IGLRecommendDoc source, IGLRecommendDoc dest)
        {
            dest.RecommendType = source.RecommendType;
            dest.RecommendAmount = source.RecommendAmount;
            dest.AmountType = source.AmountType;
            dest.Other = source.Other;
            dest.Recommend = source.Recommend;
            dest.PaymentTo = source.PaymentTo;
            dest.Days = source.Days;
            dest.Reserve = source.Reserve;
        }

        /// <summary>
        /// Any Recommend value outside the four handled cases, including null, falls through the
        /// switch and yields the empty string.
        /// </summary>
        public static string GetRecommendText(this IGLRecommendDoc doc)
        {
            string text = "";
            switch (doc.Recommend)
            {
                case PAYMENT:
                    // The "c" format is culture dependent; under en-US a RecommendAmount of 1234.5
                    // renders as $1,234.50.
                    text = $"I recommend payment to {doc.PaymentTo} in the {doc.AmountType} amount of {doc.RecommendAmount.ToString("c")}.";
                    break;
                case NO_PAYMENT:
                    text = $"Because this loss does not exceed the deductible, please close this file without payment.";
                    break;
                case OTHER:
                    // The free-text Other field is returned unchanged, so a null Other yields null
                    // rather than an empty string.
                    text = doc.Other;
                    break;
                case DIARY:
                    // Uses the same currency format as the payment case ("C" and "c" are
                    // equivalent), with Days inserted as is.
                    text = $"Please diary your file for {doc.Days} days and suggest a reserve amount of {doc.Reserve.ToString("C")}";
                    break;
            }
            return text;
        }
    }
}
