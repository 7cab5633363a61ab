/*
 * Event payload naming the estimate code and profile of a feedback upload; both properties stay
 * writable.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class FeedbackUploadEventArgs: EventArgs
    {
        public FeedbackUploadEventArgs(string estCode, string profile)
        {
            EstimateCode = estCode;
            Profile = profile;
        }

        public string EstimateCode { get; set; }
        public string Profile { get; set; }
    }
}
