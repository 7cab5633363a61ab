namespace Core.Sys.Windows
{
	/// <summary> A multi field item. Intended for use in a combo box where the display and bound data values differ. </summary>
	public struct MultiFieldItem
	{
		private readonly string _displayStr;
		private readonly string _fullDataStr;

		/// <summary> Constructor. </summary>
		/// <param name="displayStr"> The display string. </param>
		/// <param name="fullDataStr"> The full data string. </param>
		public MultiFieldItem(string displayStr, string fullDataStr)
		{
			_displayStr = displayStr;
			_fullDataStr = fullDataStr;
		}

		/// <summary> Gets the display string. </summary>
		/// <value> The displayed string. </value>
		public string DisplayString
		{
			get{ return _displayStr; }
		}

		/// <summary> Gets the full data string. </summary>
		/// <value> The full data string. </value>
		public string FullDataString
		{
			get{ return _fullDataStr; }
		}

		/// <summary> Returns a string that represents the current object. </summary>
		/// <returns> A string that represents the current object. </returns>
		public override string ToString()
		{
			return _displayStr;
		}
	}
}
