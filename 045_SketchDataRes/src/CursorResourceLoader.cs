using System.IO;
using System.Windows.Forms;

namespace Sketch.Data.Res
{
	/// <summary>
	/// Builds WinForms cursors from the bytes of embedded .cur files.
	/// </summary>
	public static class CursorResourceLoader
	{
		/// <summary>
		/// Makes a cursor from .cur file bytes that begin at offset in the array.
		/// </summary>
		public static Cursor LoadEmbeddedCursor(byte[] cursorBytes, int offset)
		{
			using (var stream = new MemoryStream(cursorBytes, offset, cursorBytes.Length - offset))
			{
				return new Cursor(stream);
			}
		}
	}
}
