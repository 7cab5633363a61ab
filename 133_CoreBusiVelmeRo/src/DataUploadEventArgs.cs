/*
 * Event payload carrying an uploaded document as raw bytes, together with its profile, user and
 * claim number, all fixed at construction.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class DataUploadEventArgs : EventArgs
    {
        private readonly byte[] _doc;
        private readonly string _profile;
        private readonly string _user;
        private readonly string _claimNumber;

        public DataUploadEventArgs(byte[] doc, string profile, string user, string claimNumber)
        {
            _doc = doc;
            _profile = profile;
            _user = user;
            _claimNumber = claimNumber;
        }

        /// <summary>
        /// This returns the same array that was given to the constructor, so any change made
        /// through it is seen by every holder.
        /// </summary>
        public byte[] Doc { get { return _doc; } }
        public string Profile { get { return _profile; } }
        public string User { get { return _user; } }
        public string ClaimNumber { get { return _claimNumber; } }


    }
}
