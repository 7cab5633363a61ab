/*
 * Exposes two shared colors, BACK_COLOR and LINK_COLOR, built from fixed RGB values.
 */
using Ixrerio.Busi.EstimateData;
using System.Drawing;

namespace Ixrerio.UI.EWD
{
    public class Miscellaneous
    {
	public static Color BACK_COLOR = Color.FromArgb(202, 214, 226); 
	public static Color LINK_COLOR = Color.FromArgb(51, 54, 133); 

	}
}
