/*
 * Event data carrying one section name, fixed once the object is built; the parameterless
 * constructor sets it to an empty string.
 */
using System;

namespace Jalterel.Core.Project.Report
{
    public class SearchingNewSectionEventArgs : EventArgs
    {
        private readonly string _sectionName;
        
        public SearchingNewSectionEventArgs()
        {
            _sectionName = "";
        }

        /// <summary>
        /// Stores sectionName as given, so a null argument comes back as null from SectionName.
        /// </summary>
        public SearchingNewSectionEventArgs(string sectionName)
        {
            _sectionName = sectionName;
        }

        public string SectionName { get { return _sectionName; } }

    }
}
