namespace Jalterel.Core.Project.Extensions.AerialImageDoc {
    public static class AerialImageDocUtilities {
		/// <summary>
		/// Check whether the provider ID is Bing or Google in the service,
		/// as we'd like to treat them differently in aerial image related business logic.
		/// </summary>
		/// <param name="providerID">provider ID</param>
		public static bool IsNonTransferableProvider(string providerID) {
			// Only Bing and Google count as non-transferable. Any other ID, including null, gives
			// false.
			return (providerID == AerialImageConstants.PROVIDER_ID_BING)
				|| (providerID == AerialImageConstants.PROVIDER_ID_GOOGLE);
		}
    }
}
