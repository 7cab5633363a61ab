/*
 * Event payload for an estimate upload, holding an estimate code, profile, integer flag set, XNID,
 * claim number and QR marker. The private setters make it read-only after construction.
 */
using System;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
    public class EstimateUploadEventArgs
        : EventArgs
    {
        public EstimateUploadEventArgs(
            string estCode,
            string profile,
            int flags, [NotNull] string xnID,
            string claimNum,
            bool isQR)
        {
            Estimate = estCode;
            Profile = profile;
            Flags = flags;
            // xnID is stored without a null check.
            XNID = xnID;
            ClaimNum = claimNum;
            IsQR = isQR;
        }

        public string Estimate { get; private set; }

        public string Profile { get; private set; }

        public int Flags { get; private set; }

        [NotNull]
        public string XNID { get; private set; }

        public string ClaimNum { get; private set; }

        public bool IsQR { get; private set; }
    }
}
