/*
 * Declares TestLineSeg, an empty class with no members at all.
 */
using System.Windows;
using System.Windows.Media.Media3D;


namespace Sketch.Sys
{
	public class TestLineSeg
	{
	}//TestLineSeg
}
