/*
 * Immutable event payload for a postal match, holding an estimate code, profile, claim number, a
 * PL value with its stamp, and Juris, Postal and SmartObjStamp values.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class PostalMatchEventArgs: EventArgs
    {
        private readonly string _claimNum;
        private readonly string _estCode;
        private readonly string _juris;
        private readonly string _pl;
        private readonly string _postal;
        private readonly string _profile;
        private readonly string _stamp;
        /// <summary>
        /// The constructor overwrites this empty-string initializer, so a null smartObjStamp
        /// argument still ends up as null.
        /// </summary>
        private readonly string _smartObjStamp = string.Empty;

        public PostalMatchEventArgs(string estCode, string profile, string claimNum, string pl, string plStamp, string juris, string postal, string smartObjStamp)
        {
            _estCode = estCode;
            _profile = profile;
            _claimNum = claimNum;
            _pl = pl;
            // plStamp is stored as _stamp and exposed through Stamp, which is separate from
            // SmartObjStamp.
            _stamp = plStamp;
            _juris = juris;
            _postal = postal;
            _smartObjStamp = smartObjStamp;
        }

        public string Estimate { get { return _estCode; } }
        public string Profile { get { return _profile; } }
        public string ClaimNum { get { return _claimNum;  } }
        public string PL { get { return _pl; } }
        public string Stamp { get { return _stamp; } }
        public string Juris { get { return _juris; } }
        public string Postal { get { return _postal; } }
        public string SmartObjStamp { get { return _smartObjStamp; } }
    }
}
