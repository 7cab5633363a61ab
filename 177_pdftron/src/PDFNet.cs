/*
 * Initialize starts the native library, Terminate only forces a garbage collection, and both
 * return 1.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using pdftron;
using pdftron.Common;

namespace pdftron
{
	public class PDFNet
	{
		public static int Initialize()
		{
			Module.InitializeLibrary();
			return 1;
		}
		public static int Terminate()
		{
			GC.Collect();
			return 1;
		}
	}
}
