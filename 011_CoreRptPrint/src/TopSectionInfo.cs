using System.Collections.Generic;

namespace Core.Rpt.Print
{
    /// <summary>
    /// One entry of a contents listing; SubInfo holds nested entries.
    /// </summary>
    public class TopSectionInfo
    {
        public string _desc = "";
        public int  _pageNum;

        /// <summary>
        /// Never null, so callers can add children directly.
        /// </summary>
        List<TopSectionInfo> _subInfo = new List<TopSectionInfo>(1);

        public TopSectionInfo(string desc)
        {
            _desc = desc;
        }

        public List<TopSectionInfo> SubInfo
        {
            get { return _subInfo; }
        }
    }

}// namespace
