/*
 * Carries a profile, a project code and two flags that are set once in the constructor and then
 * read back unchanged.
 */
using Core.Sys;

namespace Ixrerio.MP.XactNet
{
    public class SendProjParameters
    {
        readonly string _profile;
        readonly string _projCode;
        readonly bool _upAndDown;
        readonly bool _reStart;

        /// <summary>
        /// Values are stored as given, with no null or empty checks.
        /// </summary>
        public SendProjParameters(string profile, string projCode, bool upAndDown, bool reStart)
        {
            _profile = profile;
            _projCode = projCode;
            _upAndDown = upAndDown;
            _reStart = reStart;
        }

        public string Profile { get { return _profile; } }
        public string ProjCode { get { return _projCode; } }
        public bool UpAndDown { get { return _upAndDown; } }
        public bool Restart { get { return _reStart; } }
    }
}
