using System;

namespace Core.Sys
{
	/// <summary>
	/// A structure that would serve in a situation where the list item will have a value and display string
	/// that is different such as SerialNo and DocScanUn.
	/// </summary>
	public struct MultiFieldItem
	{
		private readonly String _displayStr;
		private readonly String _fullDataStr;

		public MultiFieldItem(string displayStr, string fullDataStr)
		{
			_displayStr = displayStr;
			_fullDataStr = fullDataStr;
		}

		public String DisplayString
		{
			get
			{
				return _displayStr;
			}
		}

		public string FullDataString
		{
			get
			{
				return _fullDataStr;
			}
		}

		/// <summary>
		/// List controls that show ToString display DisplayString, while FullDataString carries the
		/// value. A default instance has both null.
		/// </summary>
		public override string ToString()
		{
			return DisplayString;
		}
	}
}
