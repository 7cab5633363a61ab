/*
 * Supplies a closed set of fixed analytics strings about missing photos and videos and about login
 * conditions. The constructor is private, so only the static properties create instances. Each
 * read builds a new object, so two reads compare unequal by reference and callers should compare
 * Value instead.
 */
namespace Shared.Logging
{
    public class Info : IAnalyticsString
    {
        public string Value { get; }

        private Info(string info)
        {
            this.Value = info;
        }

        public static Info PhotosMissingFromEstimate
        {
            get
            {
                return new Info("Photos Missing From Estimate");
            }
        }

        public static Info MissingPhotosFound
        {
            get
            {
                // The Found and NotFound pairs differ only in their last words, so matching on the
                // text needs the full string.
                return new Info("Photos Missing From XSS - Found Locally");
            }
        }

        public static Info MissingPhotosNotFound
        {
            get
            {
                return new Info("Photos Missing From XSS - Not Found Locally");
            }
        }

        public static Info VideosMissingFromEstimate
        {
            get
            {
                return new Info("Videos Missing From Estimate");
            }
        }

        public static Info MissingVideosFound
        {
            get
            {
                return new Info("Videos Missing From S3 - Found Locally");
            }
        }

        public static Info MissingVideosNotFound
        {
            get
            {
                return new Info("Videos Missing From S3 - Not Found Locally");
            }
        }

        public static Info NoInstances
        {
            get
            {
                return new Info("User had no instances when logging in");
            }
        }

        public static Info NoMobileLicense
        {
            get
            {
                return new Info("User had no mobile license when logging in");
            }
        }

        public static Info ExpiredAccount
        {
            get
            {
                return new Info("User's account was expired when logging in");
            }
        }
    }
}
