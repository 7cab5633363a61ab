/*
 * Holds reserved section names and tells whether a section, or a name, is one of them by exact,
 * case-sensitive string match.
 */
namespace Jalterel.Core.Report
{
    public class SpecialSectionNames
    {
        public const string HEADER = "HEADER";
        public const string FIRST_PAGE_HEADER = "FIRST_PAGE_HEADER";
        public const string REPORT_HEADER = "REPORT_HEADER";
        public const string BODY = "BODY";
        public const string SECTION_HEADER = "SECTION_HEADER";
        public const string FOOTER = "FOOTER";
        public const string FIRST_PAGE_FOOTER = "FIRST_PAGE_FOOTER";
        public const string REPORT_FOOTER = "REPORT_FOOTER";
        public const string SECTION_PAGE_HEADER = "SECTION_PAGE_HEADER";
        public const string SECTION_PAGE_FOOTER = "SECTION_PAGE_FOOTER";
        public const string CONFIG = "CONFIG";
        public const string LOOKUP = "LOOKUP";

        /// <summary>
        /// Only the section's Name is checked.
        /// </summary>
        public static bool IsSpecialSection(Section s)
        {
            return IsSpecialSection(s.Name);
        }
        
        public static bool IsSpecialSection(string s)
        {
            // The ten header, footer and body names plus CONFIG return true; LOOKUP, any other
            // name and a null name fall to the default and return false.
            switch (s)
            {
                case HEADER:
                case FIRST_PAGE_HEADER:
                case REPORT_HEADER:
                case BODY:
                case FOOTER:
                case FIRST_PAGE_FOOTER:
                case REPORT_FOOTER:
                case SECTION_HEADER:
                case SECTION_PAGE_HEADER:
                case SECTION_PAGE_FOOTER:
                    // Image tokens and custom page footer images have
                    // sections called CONFIG w/in them.
                    // The check below just ignores any special section CONFIG.
                case CONFIG:
                    return true;
                default:
                    return false;
            }
        }
    }
}
