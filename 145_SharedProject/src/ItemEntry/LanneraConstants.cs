/*
 * Holds a fixed table, CatSelDictionary, that maps each of seven key codes to a list of code
 * strings. The private constants name every code once, the private lists group them per key, and
 * the public dictionary ties each key to its list, so a caller looks up a key and gets its list
 * back.
 */
using System.Collections.Generic;

namespace Shared.Project.ItemEntry
{
    public static class LanneraConstants
    {
        /// <summary>
        /// Keys of CatSelDictionary; the dictionary uses the default case-sensitive ordinal string
        /// comparison, so a key in different casing is not found.
        /// </summary>
        private const string FCC = "FCC";
        private const string FCR = "FCR";
        private const string FCS = "FCS";
        private const string FCT = "FCT";
        private const string FCV = "FCV";
        private const string FCW = "FCW";
        private const string SDG = "SDG";
        /// <summary>
        /// NFCP appears in six lists, one under each FC key, while the NSP codes appear only under
        /// SDG.
        /// </summary>
        private const string NFCP = "NFCP";
        private const string NFCPCT = "NFCPCT";
        private const string NFCPGD = "NFCPGD";
        private const string NFCPPAD = "NFCPPAD";
        private const string NFCPMBL = "NFCPMBL";
        private const string NFCPSL = "NFCPSL";
        private const string NFCPQ = "NFCPQ";
        private const string NFCPS = "NFCPS";
        private const string NFCPUL = "NFCPUL";
        private const string NFCPVT = "NFCPVT";
        private const string NFCPVTS = "NFCPVTS";
        private const string NFCPENG = "NFCPENG";
        private const string NFCPLAM = "NFCPLAM";
        private const string NFCPPQ = "NFCPPQ";
        private const string NFCPSNF = "NFCPSNF";
        private const string NSPBEV = "NSPBEV";
        private const string NSPCHSH = "NSPCHSH";
        private const string NSPFCLP = "NSPFCLP";
        private const string NSPFCSH = "NSPFCSH";
        private const string NSPFCV = "NSPFCV";
        private const string NSPHB = "NSPHB";
        private const string NSPLOG = "NSPLOG";
        private const string NSPMLAP = "NSPMLAP";
        private const string NSPMTL = "NSPMTL";
        private const string NSPMTLS = "NSPMTLS";
        private const string NSPPNL = "NSPPNL";
        private const string NSPPNLI = "NSPPNLI";
        private const string NSPSHIP = "NSPSHIP";
        private const string NSPSTUC = "NSPSTUC";
        private const string NSPTG = "NSPTG";
        private const string NSPVIN = "NSPVIN";
        private const string NSPVINS = "NSPVINS";

        /// <summary>
        /// List sizes are FCC 4, FCR 1, FCS 3, FCT 3, FCV 4, FCW 5 and SDG 17, with no duplicates
        /// within any list.
        /// </summary>
        private static readonly List<string> _fccSels = new List<string>()
        {
            NFCP,
            NFCPCT,
            NFCPGD,
            NFCPPAD,
        };
        private static readonly List<string> _fcrSels = new List<string>()
        {
            NFCP,
        };
        private static readonly List<string> _fcsSels = new List<string>()
        {
            NFCP,
            NFCPMBL,
            NFCPSL,
        };
        private static readonly List<string> _fctSels = new List<string>()
        {
            NFCP,
            NFCPQ,
            NFCPS,
        };
        private static readonly List<string> _fcvSels = new List<string>()
        {
            NFCP,
            NFCPUL,
            NFCPVT,
            NFCPVTS,
        };
        private static readonly List<string> _fcwSels = new List<string>()
        {
            NFCP,
            NFCPENG,
            NFCPLAM,
            NFCPPQ,
            NFCPSNF,
        };
        private static readonly List<string> _sdgSels = new List<string>()
        {
            NSPBEV,
            NSPCHSH,
            NSPFCLP,
            NSPFCSH,
            NSPFCV,
            NSPHB,
            NSPLOG,
            NSPMLAP,
            NSPMTL,
            NSPMTLS,
            NSPPNL,
            NSPPNLI,
            NSPSHIP,
            NSPSTUC,
            NSPTG,
            NSPVIN,
            NSPVINS,
        };

        /// <summary>
        /// The dictionary holds these same list instances, not copies, so a change made through it
        /// also shows in the private fields. An unknown key throws KeyNotFoundException from the
        /// indexer, while TryGetValue returns false.
        /// </summary>
        public static Dictionary<string, List<string>> CatSelDictionary = new Dictionary<string, List<string>>()
        {
            {FCC, _fccSels },
            {FCR, _fcrSels },
            {FCS, _fcsSels },
            {FCT, _fctSels },
            {FCV, _fcvSels },
            {FCW, _fcwSels },
            {SDG, _sdgSels },
        };
    }
}
