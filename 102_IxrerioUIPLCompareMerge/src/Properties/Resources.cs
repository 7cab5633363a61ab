using System.Drawing;

namespace Ixrerio.UI.PLCompareMerge.Properties
{
	/// <summary>
	/// The images of this part's resources (the price-list swap button's picture). The tree holds neither the
	/// resource file nor its art, so it is a blank (transparent) placeholder of a button image's size.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap swap2 { get { return new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb); } }
	}
}
