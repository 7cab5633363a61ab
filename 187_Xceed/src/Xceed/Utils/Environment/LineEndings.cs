/*
 * Exposes the platform's newline string through one static property, and the class cannot be
 * instantiated.
 */
using System;

namespace Xceed.Utils.Environment
{
	internal class LineEndings
	{
		private LineEndings()
		{
		}

		#region Public Methods

		public static string NewLine
		{
			get
			{
				return System.Environment.NewLine;
			}
		}

		#endregion
	}
}
