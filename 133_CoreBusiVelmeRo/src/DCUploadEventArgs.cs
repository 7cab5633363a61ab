/*
 * Event payload for a DC upload, identified by code, profile, estimate flag and report stamp.
 * Handlers can set IsUpdated and change IsCustomFile.
 */
using System;

namespace Core.Busi.VelmeRo
{

    public class DCUploadEventArgs: EventArgs
    {
        private readonly string _code;
        private readonly bool _isEstimate;
        private readonly string _profile;
        private readonly string _reportStamp;

        public DCUploadEventArgs(string code, string profile,
            bool isEstimate, string reportStamp, bool isCustomFile)
        {
            _code = code;
            _profile = profile;
            _isEstimate = isEstimate;
            _reportStamp = reportStamp;
            IsCustomFile = isCustomFile;
            // IsUpdated starts false on every instance, so a handler has to set it to report an
            // update.
            IsUpdated = false;
        }

        public string Code { get { return _code; } }
        public string Profile { get { return _profile; } }
        public bool IsEstimate{ get { return _isEstimate; } }
        public bool IsUpdated { get; set; }
        public string ReportStamp { get { return _reportStamp; } }
        public bool IsCustomFile { get; set; }
    }
}
