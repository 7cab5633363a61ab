using Android.Content;
using Android.OS;
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// A utility class to help with passing <see cref="EstimateKeyPlus"/> through <see cref="Intent"/> objects.
    /// </summary>
    public static class EstimateKeyUtil
    {
        public const string EstimateKeyUtilKey = "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey";

        /// <summary>
        /// Obtains an estimate key from a bundle.
        /// </summary>
        /// <param name="bundle">The bundle to contain the estimate key.</param>
        /// <param name="key">The key for the bundle to access the data.</param>
        /// <returns>The estimate key if present; otherwise null.</returns>
        public static EstimateKeyPlus GetEstimateKey(this Bundle bundle, string key = EstimateKeyUtilKey)
        {
            // A null bundle or an absent key both give null.
            if (bundle == null)
            {
                return null;
            }

            var strEstKey = bundle.GetString(key);
            return strEstKey == null ? null : strEstKey.DeserializeEstKeyPlus();
        }

        /// <summary>
        /// Places an estimate key into a bundle.
        /// </summary>
        /// <param name="bundle">The Android bundle destination.</param>
        /// <param name="estimateKey">The value to set the estimate key to.</param>
        /// <param name="key">The key for the bundle to access the data.</param>
        public static void SetEstimateKey(this Bundle bundle, EstimateKeyPlus estimateKey, string key = EstimateKeyUtilKey)
        {
            if (bundle != null)
            {
                // estimateKey is serialized without a null check, so passing a null key is not
                // handled here.
                bundle.PutString(key, estimateKey.SerializeEstKey());
            }
        }

        /// <summary>
        /// Obtains an estimate key from an intent.
        /// </summary>
        /// <param name="intent">The intent to contain the estimate key.</param>
        /// <param name="key">The key for the bundle to access the data.</param>
        /// <returns>The estimate key if present; otherwise null.</returns>
        public static EstimateKeyPlus GetEstimateKey(this Intent intent, string key = EstimateKeyUtilKey)
        {
            if (intent == null)
            {
                return null;
            }

            var strEstKey = intent.GetStringExtra(key);
            return strEstKey == null ? null : strEstKey.DeserializeEstKeyPlus();
        }

        /// <summary>
        /// Places an estimate key into an intent.
        /// </summary>
        /// <param name="intent">The intent to pass the target information inside.</param>
        /// <param name="estimateKey">The value to set the estimate key to.</param>
        /// <param name="key">The key for the bundle to access the data.</param>
        public static void SetEstimateKey(this Intent intent, EstimateKeyPlus estimateKey, string key = EstimateKeyUtilKey)
        {
            if (intent != null)
            {
                // The same null rule as the bundle overload. The key is stored as a string extra,
                // so it can be read back with GetStringExtra.
                intent.PutExtra(key, estimateKey.SerializeEstKey());
            }
        }

        /// <summary>
        /// Copies an estimate key from one intent to another, if the source intent contained one.
        /// </summary>
        /// <param name="from">The source intent.</param>
        /// <param name="to">The destination intent.</param>
        /// <param name="key">The key for the bundle to access the data.</param>
        public static void CopyEstimateKey(Intent from, Intent to, string key = EstimateKeyUtilKey)
        {
            // The serialized string is copied as-is, with no round trip through EstimateKeyPlus.
            // Both intents must be non-null.
            if (from.HasExtra(key))
            {
                to.PutExtra(key, from.GetStringExtra(key));
            }
        }
    }
}
