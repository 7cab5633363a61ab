/*
 * Carries to progress handlers the byte count of one processed chunk, which is not a running
 * total; the count can also be set after construction.
 */
using System;

namespace Core.Sys
{
    /// <summary>
    /// Summary description for EncryptionProgressEventArgs.
    /// </summary>
    public class EncryptionProgressEventArgs : EventArgs
    {
        public EncryptionProgressEventArgs()
        {}

        public EncryptionProgressEventArgs(int bytes)
        {
            this._bytes = bytes;
        }

        private int _bytes;

        public int Bytes
        {
            get{return this._bytes;}
            set{this._bytes = value;}
        }
    }
}
