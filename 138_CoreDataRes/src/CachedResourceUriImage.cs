namespace Core.Data.Res
{
	using System.Windows.Controls;

	/// <summary>
	/// An Image for XAML whose Source names an image resource (e.g. Source="Folder" in Core.UI's
	/// MaterialFolderBrowser); WPF's image loading keeps the decoded images cached by their URI.
	/// </summary>
	public class CachedResourceUriImage : Image
	{
	}
}
