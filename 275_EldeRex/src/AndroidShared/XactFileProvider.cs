/*
 * Registers a non-exported FileProvider under the app's fileprovider authority. Its shareable
 * paths come from @xml/file_paths, and GrantUriPermissions lets the app grant other apps temporary
 * access to those URIs.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Java.IO;
using Java.Net;

namespace EldeRex.AndroidShared
{
	[ContentProvider(new[] { "com.fendanex.jalterel.fileprovider" }, Exported = false, GrantUriPermissions = true)]
	[MetaData("android.support.FILE_PROVIDER_PATHS", Resource = "@xml/file_paths")]
	public class XactFileProvider : FileProvider
	{
	}
}
