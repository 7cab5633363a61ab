using System.Drawing;

namespace Core.UI.Properties
{
	/// <summary>
	/// The images of Core.UI's resources (the message box icons, the loading screens and the
	/// invalid-value mark). The tree holds neither the resource file nor its art, so each is a
	/// blank (transparent) placeholder of its kind's size.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap info { get { return Blank(32, 32); } }
		internal static Bitmap error { get { return Blank(32, 32); } }
		internal static Bitmap warning { get { return Blank(32, 32); } }
		internal static Bitmap invalid { get { return Blank(16, 16); } }
		internal static Bitmap xrLoading { get { return Blank(400, 300); } }
		internal static Bitmap xm8Loading { get { return Blank(400, 300); } }

		private static Bitmap Blank(int width, int height)
		{
			return new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		}
	}
}
