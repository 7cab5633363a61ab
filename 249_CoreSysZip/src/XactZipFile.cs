using System.IO;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
	/// <summary>
	/// An abstracted file
	/// </summary>
	public class XactZipFile : IVirtualFile
	{
		/// <summary>
		/// The full path and name
		/// </summary>
		[NotNull]
		public string FullName { get; private set; }

		/// <summary>
		/// Info about the zip file
		/// </summary>
		[NotNull]
		private readonly XactZipInfo _zipInfo;

		/// <summary>
		/// Creates a file represented by the specified full name
		/// </summary>
		/// <param name="fullName"></param>
		/// <param name="zipInfo"></param>
		public XactZipFile([NotNull] string fullName, [NotNull] XactZipInfo zipInfo)
		{
			// The name is kept as given, with no trimming, and is the same key the zip's lookups
			// and reads use.
			FullName = fullName;
			_zipInfo = zipInfo;
		}

		/// <summary>
		/// Gets the file's name
		/// </summary>
		[NotNull]
		public string Name { get { return XactZipInfo.GetName(FullName); } }

		/// <summary>
		/// Gets the file's directory
		/// </summary>
		[NotNull]
		public IVirtualDirectory Directory { get { return new XactZipDirectory(XactZipInfo.GetParent(FullName) ?? string.Empty, _zipInfo); } }

		/// <summary>
		/// Returns a displayable version of the item
		/// </summary>
		/// <returns></returns>
		public override string ToString() { return FullName; }

		/// <summary>
		/// Checks if the file exists
		/// </summary>
		/// <returns></returns>
		public bool Exists() { return _zipInfo.Zip.ContainsFile(FullName); }

		/// <summary>
		/// Gets the data contents of the file
		/// </summary>
		/// <returns></returns>
		[NotNull]
		public Stream OpenRead() { return new MemoryStream(_zipInfo.Zip.ReadFile(FullName)); }
	}
}
