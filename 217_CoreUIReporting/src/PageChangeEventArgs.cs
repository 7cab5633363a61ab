using System;

namespace Core.UI.Reporting
{
	/// <summary>
	/// PageChangeEventArgs - event args when pages change
	/// </summary>
	public class PageChangeEventArgs : System.EventArgs
	{
		#region IMembersPrivate
		/// <summary>
		/// Set once at construction and never changed.
		/// </summary>
		private readonly int _pageNum;
		#endregion
		
		public PageChangeEventArgs( int pageNum )
		{
			this._pageNum = pageNum;
		}

		#region Properties

		/// <summary>
		/// The new page number
		/// </summary>
		public int PageNum
		{
			get{ return this._pageNum; }
		}
		#endregion
	}
}
