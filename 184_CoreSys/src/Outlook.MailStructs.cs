/*
 * Declares sequentially laid out, one-byte-packed classes with ANSI strings for marshalling: an
 * attachment's position, path and name, and a message envelope's summary fields.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Core.Sys
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public class MailAttach
	{
		public int position;
		public string path;
		public string name;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public class MailEnvelop
	{
		public string id;
		public DateTime date;
		public string from;
		public string subject;
		public bool unread;
		public int atts;
	}
}
