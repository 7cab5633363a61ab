/*
 * Event data carrying a byte count; the parameterless constructor leaves it at 0, and it can be
 * set later.
 */
using System;

namespace Core.Sys
{
	public class EncryptionProgressEventArgs : EventArgs
	{
		private int _bytes;

		public EncryptionProgressEventArgs()
		{
		}

		public EncryptionProgressEventArgs(int bytes)
		{
			_bytes = bytes;
		}

		public int Bytes
		{
			get { return _bytes; }
			set { _bytes = value; }
		}
	}
}
