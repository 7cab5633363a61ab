/*
 * Holds three timestamps, for when price list data was collected, sent and archived, and a
 * SmartObject string.
 */
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	public class PLDataCollectionInfo
	{
		#region Public members
		public XWDateTime Archived
        {
			get; set;
        }

		public XWDateTime Collected
        {
			get; set;
        }
        
		public XWDateTime Sent
        {
			get; set;
        }
        
		public string SmartObject
        {
			get; set;
        }
		#endregion
	};
}
