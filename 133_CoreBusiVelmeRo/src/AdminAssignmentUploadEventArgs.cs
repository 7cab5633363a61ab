/*
 * Immutable event payload for an admin assignment upload, carrying an estimate code, profile, XNID
 * and claim number that are set once and only read afterwards.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class AdminAssignmentUploadEventArgs : EventArgs
    {
        private readonly string _claimNum;
        private readonly string _estCode;
        private readonly string _profile;
        private readonly string _xnID;
      
        /// <summary>
        /// The parameter order differs from the field order: estimate code comes first and claim
        /// number comes last.
        /// </summary>
        public AdminAssignmentUploadEventArgs(string estCode, string profile, string xnID, string claimNum)
        {
            _estCode = estCode;
            _profile = profile;
            _xnID = xnID;
            _claimNum = claimNum;
        }

        public string Estimate { get { return _estCode; } }

        public string Profile { get { return _profile; } }

        public string XNID { get { return _xnID; } }

        public string ClaimNum { get { return _claimNum; } }
    }
}
