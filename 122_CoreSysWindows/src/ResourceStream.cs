/*
 * Gets a WPF application resource's stream, or null when the lookup returns no info.
 */
using System;
using System.IO;
using System.Windows;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {
	
	public static class ResourceStream {
		[CanBeNull]
		public static Stream GetResourceStream(Uri uri) {
			return Application.GetResourceStream(uri)?.Stream;
		}
	}
}
