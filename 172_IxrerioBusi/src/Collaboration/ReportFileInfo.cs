/*
 * Mutable value type of four strings; a default instance holds nulls.
 */
namespace Ixrerio.Busi.Collaboration {
    public struct ReportFileInfo {
        public string Code;
        public string FileName;
        public string Desc;
        public string TempFilename;
    }
}
