namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Helper class for logic around feature flag for pay per estimate.
    /// </summary>
    public static class PayPerEstimate
    {
        /// <summary>
        /// Whether to enable or disable features for pay per estimate
        /// </summary>
        public static bool IsEnabled()
        {
            return Preferences.Instance.IsPayPerEstimate;
        }

        /// <summary>
        /// Whether to show account confirmation message/actions for pay per estimate
        /// </summary>
        public static bool ShouldShowAccountConfirmation()
        {
            return Preferences.Instance.ShowPayPerEstimateAccountConfirmMessage;
        }
    }
}
