/*
 * Bundles get-only commercial, homeowner and payment-option sub-documents with one settable EstRCV
 * figure.
 */
namespace Jalterel.Core.Project.ClaimDoc {

  public interface ILossRecapDoc {
    ICommercialLossDataDoc CommercialInfo { get; }

    IHomeownerLossDataDoc HomeownerInfo { get; }

    IPaymentOptionDoc PaymentOptions { get; }

    double EstRCV { get; set; }
  }
}
