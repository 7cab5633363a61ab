/*
 * Carries a section tag, given directly or read from a section's SectionTag, for
 * DynamicSectionGotFocus handlers.
 */
using System;

namespace XV.UI
{
	public class DynamicSectionEventArgs : EventArgs
	{
		#region vars
        private string _sectionTag;
		#endregion

		public DynamicSectionEventArgs(string sectionTag) { 
            _sectionTag = sectionTag;
		}

		public DynamicSectionEventArgs(DynamicSection dynSect)
		{
            this._sectionTag = dynSect.SectionTag;
		}
	}
}
