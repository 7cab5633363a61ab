/*
 * Exposes read-only static string properties, each of which passes one fixed key to RC.GetStr and
 * returns that call's result as it is. No field or cache is kept, so every read makes a new GetStr
 * call and gets whatever that call yields at that moment. The members are ordered by ordinal
 * comparison of their keys rather than by numeric value, which is why RES_TOK_2206 sits between
 * RES_TOK_22059 and RES_TOK_22060. Callers see only the property name, while the lookup uses only
 * the quoted literal, so the two are kept identical by hand.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    using System;

    public static partial class RS
    {
        /// <summary>
        /// The quoted literal is the only input to the lookup. Renaming this property would not
        /// change which entry is fetched, and editing the literal would change it with no compile
        /// error, because the compiler never compares a member name with a string constant. There
        /// is no setter, so any assignment to the property fails at compile time. The getter adds
        /// no null check or fallback, so whatever GetStr returns goes straight to the caller.
        /// </summary>
        public static String RES_TOK_22059 { get { return RC.GetStr("RES_TOK_22059"); } }
        /// <summary>
        /// Ordinal trace for this position: comparing "22059" with "2206", the first three
        /// characters match and then '5' is less than '6', so RES_TOK_22059 comes first. "2206" is
        /// also a prefix of "22060", and a prefix sorts before any longer key that starts with it,
        /// so this key comes before RES_TOK_22060.
        /// </summary>
        public static String RES_TOK_2206 { get { return RC.GetStr("RES_TOK_2206"); } }
        /// <summary>
        /// The pattern of a four-digit key followed by its ten five-digit extensions repeats for
        /// 2206 through 2213. For example, RES_TOK_2207 is followed by RES_TOK_22070 to
        /// RES_TOK_22079. RES_TOK_2214 has only one extension, RES_TOK_22140.
        /// </summary>
        public static String RES_TOK_22060 { get { return RC.GetStr("RES_TOK_22060"); } }
        public static String RES_TOK_22061 { get { return RC.GetStr("RES_TOK_22061"); } }
        public static String RES_TOK_22062 { get { return RC.GetStr("RES_TOK_22062"); } }
        public static String RES_TOK_22063 { get { return RC.GetStr("RES_TOK_22063"); } }
        public static String RES_TOK_22064 { get { return RC.GetStr("RES_TOK_22064"); } }
        public static String RES_TOK_22065 { get { return RC.GetStr("RES_TOK_22065"); } }
        public static String RES_TOK_22066 { get { return RC.GetStr("RES_TOK_22066"); } }
        public static String RES_TOK_22067 { get { return RC.GetStr("RES_TOK_22067"); } }
        public static String RES_TOK_22068 { get { return RC.GetStr("RES_TOK_22068"); } }
        public static String RES_TOK_22069 { get { return RC.GetStr("RES_TOK_22069"); } }
        public static String RES_TOK_2207 { get { return RC.GetStr("RES_TOK_2207"); } }
        public static String RES_TOK_22070 { get { return RC.GetStr("RES_TOK_22070"); } }
        public static String RES_TOK_22071 { get { return RC.GetStr("RES_TOK_22071"); } }
        public static String RES_TOK_22072 { get { return RC.GetStr("RES_TOK_22072"); } }
        public static String RES_TOK_22073 { get { return RC.GetStr("RES_TOK_22073"); } }
        public static String RES_TOK_22074 { get { return RC.GetStr("RES_TOK_22074"); } }
        public static String RES_TOK_22075 { get { return RC.GetStr("RES_TOK_22075"); } }
        public static String RES_TOK_22076 { get { return RC.GetStr("RES_TOK_22076"); } }
        public static String RES_TOK_22077 { get { return RC.GetStr("RES_TOK_22077"); } }
        public static String RES_TOK_22078 { get { return RC.GetStr("RES_TOK_22078"); } }
        public static String RES_TOK_22079 { get { return RC.GetStr("RES_TOK_22079"); } }
        public static String RES_TOK_2208 { get { return RC.GetStr("RES_TOK_2208"); } }
        public static String RES_TOK_22080 { get { return RC.GetStr("RES_TOK_22080"); } }
        public static String RES_TOK_22081 { get { return RC.GetStr("RES_TOK_22081"); } }
        public static String RES_TOK_22082 { get { return RC.GetStr("RES_TOK_22082"); } }
        public static String RES_TOK_22083 { get { return RC.GetStr("RES_TOK_22083"); } }
        public static String RES_TOK_22084 { get { return RC.GetStr("RES_TOK_22084"); } }
        public static String RES_TOK_22085 { get { return RC.GetStr("RES_TOK_22085"); } }
        public static String RES_TOK_22086 { get { return RC.GetStr("RES_TOK_22086"); } }
        public static String RES_TOK_22087 { get { return RC.GetStr("RES_TOK_22087"); } }
        public static String RES_TOK_22088 { get { return RC.GetStr("RES_TOK_22088"); } }
        public static String RES_TOK_22089 { get { return RC.GetStr("RES_TOK_22089"); } }
        public static String RES_TOK_2209 { get { return RC.GetStr("RES_TOK_2209"); } }
        public static String RES_TOK_22090 { get { return RC.GetStr("RES_TOK_22090"); } }
        public static String RES_TOK_22091 { get { return RC.GetStr("RES_TOK_22091"); } }
        public static String RES_TOK_22092 { get { return RC.GetStr("RES_TOK_22092"); } }
        public static String RES_TOK_22093 { get { return RC.GetStr("RES_TOK_22093"); } }
        public static String RES_TOK_22094 { get { return RC.GetStr("RES_TOK_22094"); } }
        public static String RES_TOK_22095 { get { return RC.GetStr("RES_TOK_22095"); } }
        public static String RES_TOK_22096 { get { return RC.GetStr("RES_TOK_22096"); } }
        public static String RES_TOK_22097 { get { return RC.GetStr("RES_TOK_22097"); } }
        public static String RES_TOK_22098 { get { return RC.GetStr("RES_TOK_22098"); } }
        public static String RES_TOK_22099 { get { return RC.GetStr("RES_TOK_22099"); } }
        /// <summary>
        /// RES_TOK_221 lands after RES_TOK_22099 because comparing "22099" with "221" gives '0'
        /// less than '1' at the third digit. It comes before RES_TOK_2210 because "221" is a prefix
        /// of "2210". A three-digit key therefore always sits just ahead of the four-digit keys
        /// that extend it.
        /// </summary>
        public static String RES_TOK_221 { get { return RC.GetStr("RES_TOK_221"); } }
        public static String RES_TOK_2210 { get { return RC.GetStr("RES_TOK_2210"); } }
        public static String RES_TOK_22100 { get { return RC.GetStr("RES_TOK_22100"); } }
        public static String RES_TOK_22101 { get { return RC.GetStr("RES_TOK_22101"); } }
        public static String RES_TOK_22102 { get { return RC.GetStr("RES_TOK_22102"); } }
        public static String RES_TOK_22103 { get { return RC.GetStr("RES_TOK_22103"); } }
        public static String RES_TOK_22104 { get { return RC.GetStr("RES_TOK_22104"); } }
        public static String RES_TOK_22105 { get { return RC.GetStr("RES_TOK_22105"); } }
        public static String RES_TOK_22106 { get { return RC.GetStr("RES_TOK_22106"); } }
        public static String RES_TOK_22107 { get { return RC.GetStr("RES_TOK_22107"); } }
        public static String RES_TOK_22108 { get { return RC.GetStr("RES_TOK_22108"); } }
        public static String RES_TOK_22109 { get { return RC.GetStr("RES_TOK_22109"); } }
        public static String RES_TOK_2211 { get { return RC.GetStr("RES_TOK_2211"); } }
        public static String RES_TOK_22110 { get { return RC.GetStr("RES_TOK_22110"); } }
        public static String RES_TOK_22111 { get { return RC.GetStr("RES_TOK_22111"); } }
        public static String RES_TOK_22112 { get { return RC.GetStr("RES_TOK_22112"); } }
        public static String RES_TOK_22113 { get { return RC.GetStr("RES_TOK_22113"); } }
        public static String RES_TOK_22114 { get { return RC.GetStr("RES_TOK_22114"); } }
        public static String RES_TOK_22115 { get { return RC.GetStr("RES_TOK_22115"); } }
        public static String RES_TOK_22116 { get { return RC.GetStr("RES_TOK_22116"); } }
        public static String RES_TOK_22117 { get { return RC.GetStr("RES_TOK_22117"); } }
        public static String RES_TOK_22118 { get { return RC.GetStr("RES_TOK_22118"); } }
        public static String RES_TOK_22119 { get { return RC.GetStr("RES_TOK_22119"); } }
        public static String RES_TOK_2212 { get { return RC.GetStr("RES_TOK_2212"); } }
        public static String RES_TOK_22120 { get { return RC.GetStr("RES_TOK_22120"); } }
        public static String RES_TOK_22121 { get { return RC.GetStr("RES_TOK_22121"); } }
        public static String RES_TOK_22122 { get { return RC.GetStr("RES_TOK_22122"); } }
        public static String RES_TOK_22123 { get { return RC.GetStr("RES_TOK_22123"); } }
        public static String RES_TOK_22124 { get { return RC.GetStr("RES_TOK_22124"); } }
        public static String RES_TOK_22125 { get { return RC.GetStr("RES_TOK_22125"); } }
        public static String RES_TOK_22126 { get { return RC.GetStr("RES_TOK_22126"); } }
        public static String RES_TOK_22127 { get { return RC.GetStr("RES_TOK_22127"); } }
        public static String RES_TOK_22128 { get { return RC.GetStr("RES_TOK_22128"); } }
        public static String RES_TOK_22129 { get { return RC.GetStr("RES_TOK_22129"); } }
        public static String RES_TOK_2213 { get { return RC.GetStr("RES_TOK_2213"); } }
        public static String RES_TOK_22130 { get { return RC.GetStr("RES_TOK_22130"); } }
        public static String RES_TOK_22131 { get { return RC.GetStr("RES_TOK_22131"); } }
        public static String RES_TOK_22132 { get { return RC.GetStr("RES_TOK_22132"); } }
        public static String RES_TOK_22133 { get { return RC.GetStr("RES_TOK_22133"); } }
        public static String RES_TOK_22134 { get { return RC.GetStr("RES_TOK_22134"); } }
        public static String RES_TOK_22135 { get { return RC.GetStr("RES_TOK_22135"); } }
        public static String RES_TOK_22136 { get { return RC.GetStr("RES_TOK_22136"); } }
        public static String RES_TOK_22137 { get { return RC.GetStr("RES_TOK_22137"); } }
        public static String RES_TOK_22138 { get { return RC.GetStr("RES_TOK_22138"); } }
        public static String RES_TOK_22139 { get { return RC.GetStr("RES_TOK_22139"); } }
        public static String RES_TOK_2214 { get { return RC.GetStr("RES_TOK_2214"); } }
        /// <summary>
        /// RES_TOK_22140 is the last five-digit key that starts with 22 in this class. Keeping the
        /// ordinal layout, a new key RES_TOK_22141 would go directly after this line, and
        /// RES_TOK_22150 would go after RES_TOK_2215.
        /// </summary>
        public static String RES_TOK_22140 { get { return RC.GetStr("RES_TOK_22140"); } }
        /// <summary>
        /// From here on no five-digit extensions follow, so the four-digit keys run one after
        /// another. The run breaks only where a three-digit key sorts in front of its own
        /// extensions, as RES_TOK_222 does below.
        /// </summary>
        public static String RES_TOK_2215 { get { return RC.GetStr("RES_TOK_2215"); } }
        public static String RES_TOK_2216 { get { return RC.GetStr("RES_TOK_2216"); } }
        public static String RES_TOK_2217 { get { return RC.GetStr("RES_TOK_2217"); } }
        public static String RES_TOK_2218 { get { return RC.GetStr("RES_TOK_2218"); } }
        public static String RES_TOK_2219 { get { return RC.GetStr("RES_TOK_2219"); } }
        /// <summary>
        /// Trace: "2219" against "222" differs at the third digit, where '1' is less than '2', so
        /// RES_TOK_222 follows RES_TOK_2219. As a prefix of "2220", it precedes RES_TOK_2220. The
        /// same reasoning places RES_TOK_223 through RES_TOK_229 at the head of their blocks.
        /// </summary>
        public static String RES_TOK_222 { get { return RC.GetStr("RES_TOK_222"); } }
        public static String RES_TOK_2220 { get { return RC.GetStr("RES_TOK_2220"); } }
        public static String RES_TOK_2221 { get { return RC.GetStr("RES_TOK_2221"); } }
        public static String RES_TOK_2222 { get { return RC.GetStr("RES_TOK_2222"); } }
        public static String RES_TOK_2223 { get { return RC.GetStr("RES_TOK_2223"); } }
        public static String RES_TOK_2224 { get { return RC.GetStr("RES_TOK_2224"); } }
        public static String RES_TOK_2225 { get { return RC.GetStr("RES_TOK_2225"); } }
        public static String RES_TOK_2226 { get { return RC.GetStr("RES_TOK_2226"); } }
        public static String RES_TOK_2227 { get { return RC.GetStr("RES_TOK_2227"); } }
        public static String RES_TOK_2228 { get { return RC.GetStr("RES_TOK_2228"); } }
        public static String RES_TOK_2229 { get { return RC.GetStr("RES_TOK_2229"); } }
        public static String RES_TOK_223 { get { return RC.GetStr("RES_TOK_223"); } }
        public static String RES_TOK_2230 { get { return RC.GetStr("RES_TOK_2230"); } }
        public static String RES_TOK_2231 { get { return RC.GetStr("RES_TOK_2231"); } }
        public static String RES_TOK_2232 { get { return RC.GetStr("RES_TOK_2232"); } }
        public static String RES_TOK_2233 { get { return RC.GetStr("RES_TOK_2233"); } }
        public static String RES_TOK_2234 { get { return RC.GetStr("RES_TOK_2234"); } }
        public static String RES_TOK_2235 { get { return RC.GetStr("RES_TOK_2235"); } }
        public static String RES_TOK_2236 { get { return RC.GetStr("RES_TOK_2236"); } }
        public static String RES_TOK_2237 { get { return RC.GetStr("RES_TOK_2237"); } }
        public static String RES_TOK_2238 { get { return RC.GetStr("RES_TOK_2238"); } }
        public static String RES_TOK_2239 { get { return RC.GetStr("RES_TOK_2239"); } }
        public static String RES_TOK_224 { get { return RC.GetStr("RES_TOK_224"); } }
        public static String RES_TOK_2240 { get { return RC.GetStr("RES_TOK_2240"); } }
        public static String RES_TOK_2241 { get { return RC.GetStr("RES_TOK_2241"); } }
        public static String RES_TOK_2242 { get { return RC.GetStr("RES_TOK_2242"); } }
        public static String RES_TOK_2243 { get { return RC.GetStr("RES_TOK_2243"); } }
        public static String RES_TOK_2244 { get { return RC.GetStr("RES_TOK_2244"); } }
        public static String RES_TOK_2245 { get { return RC.GetStr("RES_TOK_2245"); } }
        public static String RES_TOK_2246 { get { return RC.GetStr("RES_TOK_2246"); } }
        public static String RES_TOK_2247 { get { return RC.GetStr("RES_TOK_2247"); } }
        public static String RES_TOK_2248 { get { return RC.GetStr("RES_TOK_2248"); } }
        public static String RES_TOK_2249 { get { return RC.GetStr("RES_TOK_2249"); } }
        public static String RES_TOK_225 { get { return RC.GetStr("RES_TOK_225"); } }
        public static String RES_TOK_2250 { get { return RC.GetStr("RES_TOK_2250"); } }
        public static String RES_TOK_2251 { get { return RC.GetStr("RES_TOK_2251"); } }
        public static String RES_TOK_2252 { get { return RC.GetStr("RES_TOK_2252"); } }
        public static String RES_TOK_2253 { get { return RC.GetStr("RES_TOK_2253"); } }
        public static String RES_TOK_2254 { get { return RC.GetStr("RES_TOK_2254"); } }
        public static String RES_TOK_2255 { get { return RC.GetStr("RES_TOK_2255"); } }
        public static String RES_TOK_2256 { get { return RC.GetStr("RES_TOK_2256"); } }
        public static String RES_TOK_2257 { get { return RC.GetStr("RES_TOK_2257"); } }
        public static String RES_TOK_2258 { get { return RC.GetStr("RES_TOK_2258"); } }
        public static String RES_TOK_2259 { get { return RC.GetStr("RES_TOK_2259"); } }
        public static String RES_TOK_226 { get { return RC.GetStr("RES_TOK_226"); } }
        /// <summary>
        /// Two properties with the same name would not compile. Two differently named properties
        /// carrying the same literal would compile, and both would issue the same GetStr call. Only
        /// the quoted text decides which key is requested.
        /// </summary>
        public static String RES_TOK_2260 { get { return RC.GetStr("RES_TOK_2260"); } }
        public static String RES_TOK_2261 { get { return RC.GetStr("RES_TOK_2261"); } }
        public static String RES_TOK_2262 { get { return RC.GetStr("RES_TOK_2262"); } }
        public static String RES_TOK_2263 { get { return RC.GetStr("RES_TOK_2263"); } }
        public static String RES_TOK_2264 { get { return RC.GetStr("RES_TOK_2264"); } }
        public static String RES_TOK_2265 { get { return RC.GetStr("RES_TOK_2265"); } }
        public static String RES_TOK_2266 { get { return RC.GetStr("RES_TOK_2266"); } }
        public static String RES_TOK_2267 { get { return RC.GetStr("RES_TOK_2267"); } }
        public static String RES_TOK_2268 { get { return RC.GetStr("RES_TOK_2268"); } }
        public static String RES_TOK_2269 { get { return RC.GetStr("RES_TOK_2269"); } }
        public static String RES_TOK_227 { get { return RC.GetStr("RES_TOK_227"); } }
        public static String RES_TOK_2270 { get { return RC.GetStr("RES_TOK_2270"); } }
        public static String RES_TOK_2271 { get { return RC.GetStr("RES_TOK_2271"); } }
        public static String RES_TOK_2272 { get { return RC.GetStr("RES_TOK_2272"); } }
        public static String RES_TOK_2273 { get { return RC.GetStr("RES_TOK_2273"); } }
        public static String RES_TOK_2274 { get { return RC.GetStr("RES_TOK_2274"); } }
        public static String RES_TOK_2275 { get { return RC.GetStr("RES_TOK_2275"); } }
        public static String RES_TOK_2276 { get { return RC.GetStr("RES_TOK_2276"); } }
        public static String RES_TOK_2277 { get { return RC.GetStr("RES_TOK_2277"); } }
        public static String RES_TOK_2278 { get { return RC.GetStr("RES_TOK_2278"); } }
        public static String RES_TOK_2279 { get { return RC.GetStr("RES_TOK_2279"); } }
        public static String RES_TOK_228 { get { return RC.GetStr("RES_TOK_228"); } }
        public static String RES_TOK_2280 { get { return RC.GetStr("RES_TOK_2280"); } }
        public static String RES_TOK_2281 { get { return RC.GetStr("RES_TOK_2281"); } }
        public static String RES_TOK_2282 { get { return RC.GetStr("RES_TOK_2282"); } }
        public static String RES_TOK_2283 { get { return RC.GetStr("RES_TOK_2283"); } }
        public static String RES_TOK_2284 { get { return RC.GetStr("RES_TOK_2284"); } }
        public static String RES_TOK_2285 { get { return RC.GetStr("RES_TOK_2285"); } }
        public static String RES_TOK_2286 { get { return RC.GetStr("RES_TOK_2286"); } }
        public static String RES_TOK_2287 { get { return RC.GetStr("RES_TOK_2287"); } }
        public static String RES_TOK_2288 { get { return RC.GetStr("RES_TOK_2288"); } }
        public static String RES_TOK_2289 { get { return RC.GetStr("RES_TOK_2289"); } }
        public static String RES_TOK_229 { get { return RC.GetStr("RES_TOK_229"); } }
        public static String RES_TOK_2290 { get { return RC.GetStr("RES_TOK_2290"); } }
        public static String RES_TOK_2291 { get { return RC.GetStr("RES_TOK_2291"); } }
        public static String RES_TOK_2292 { get { return RC.GetStr("RES_TOK_2292"); } }
        public static String RES_TOK_2293 { get { return RC.GetStr("RES_TOK_2293"); } }
        public static String RES_TOK_2294 { get { return RC.GetStr("RES_TOK_2294"); } }
        public static String RES_TOK_2295 { get { return RC.GetStr("RES_TOK_2295"); } }
        public static String RES_TOK_2296 { get { return RC.GetStr("RES_TOK_2296"); } }
        public static String RES_TOK_2297 { get { return RC.GetStr("RES_TOK_2297"); } }
        public static String RES_TOK_2298 { get { return RC.GetStr("RES_TOK_2298"); } }
        public static String RES_TOK_2299 { get { return RC.GetStr("RES_TOK_2299"); } }
        /// <summary>
        /// RES_TOK_23 is the only two-digit key here. "2299" and "23" differ at the second digit,
        /// where '2' is less than '3', so it follows RES_TOK_2299. Being a prefix of "230", it
        /// comes before RES_TOK_230, which opens the 23 range.
        /// </summary>
        public static String RES_TOK_23 { get { return RC.GetStr("RES_TOK_23"); } }
        /// <summary>
        /// RES_TOK_230 precedes RES_TOK_2300 for the prefix reason, and RES_TOK_2300 in turn
        /// precedes the three five-digit keys that extend it.
        /// </summary>
        public static String RES_TOK_230 { get { return RC.GetStr("RES_TOK_230"); } }
        public static String RES_TOK_2300 { get { return RC.GetStr("RES_TOK_2300"); } }
        /// <summary>
        /// RES_TOK_23000 through RES_TOK_23002 sit between RES_TOK_2300 and RES_TOK_2301 because
        /// each starts with "2300". No other five-digit key beginning with 23 appears in this
        /// class.
        /// </summary>
        public static String RES_TOK_23000 { get { return RC.GetStr("RES_TOK_23000"); } }
        public static String RES_TOK_23001 { get { return RC.GetStr("RES_TOK_23001"); } }
        public static String RES_TOK_23002 { get { return RC.GetStr("RES_TOK_23002"); } }
        /// <summary>
        /// After the 2300 extensions, the four-digit keys resume at 2301. The blocks continue in
        /// steps of ten, each opened by its three-digit key: RES_TOK_231 before RES_TOK_2310,
        /// RES_TOK_232 before RES_TOK_2320, and so on.
        /// </summary>
        public static String RES_TOK_2301 { get { return RC.GetStr("RES_TOK_2301"); } }
        public static String RES_TOK_2302 { get { return RC.GetStr("RES_TOK_2302"); } }
        public static String RES_TOK_2303 { get { return RC.GetStr("RES_TOK_2303"); } }
        public static String RES_TOK_2304 { get { return RC.GetStr("RES_TOK_2304"); } }
        public static String RES_TOK_2305 { get { return RC.GetStr("RES_TOK_2305"); } }
        public static String RES_TOK_2306 { get { return RC.GetStr("RES_TOK_2306"); } }
        public static String RES_TOK_2307 { get { return RC.GetStr("RES_TOK_2307"); } }
        public static String RES_TOK_2308 { get { return RC.GetStr("RES_TOK_2308"); } }
        public static String RES_TOK_2309 { get { return RC.GetStr("RES_TOK_2309"); } }
        public static String RES_TOK_231 { get { return RC.GetStr("RES_TOK_231"); } }
        public static String RES_TOK_2310 { get { return RC.GetStr("RES_TOK_2310"); } }
        public static String RES_TOK_2311 { get { return RC.GetStr("RES_TOK_2311"); } }
        public static String RES_TOK_2312 { get { return RC.GetStr("RES_TOK_2312"); } }
        public static String RES_TOK_2313 { get { return RC.GetStr("RES_TOK_2313"); } }
        public static String RES_TOK_2314 { get { return RC.GetStr("RES_TOK_2314"); } }
        public static String RES_TOK_2315 { get { return RC.GetStr("RES_TOK_2315"); } }
        public static String RES_TOK_2316 { get { return RC.GetStr("RES_TOK_2316"); } }
        public static String RES_TOK_2317 { get { return RC.GetStr("RES_TOK_2317"); } }
        public static String RES_TOK_2318 { get { return RC.GetStr("RES_TOK_2318"); } }
        public static String RES_TOK_2319 { get { return RC.GetStr("RES_TOK_2319"); } }
        public static String RES_TOK_232 { get { return RC.GetStr("RES_TOK_232"); } }
        public static String RES_TOK_2320 { get { return RC.GetStr("RES_TOK_2320"); } }
        public static String RES_TOK_2321 { get { return RC.GetStr("RES_TOK_2321"); } }
        public static String RES_TOK_2322 { get { return RC.GetStr("RES_TOK_2322"); } }
        public static String RES_TOK_2323 { get { return RC.GetStr("RES_TOK_2323"); } }
        public static String RES_TOK_2324 { get { return RC.GetStr("RES_TOK_2324"); } }
        public static String RES_TOK_2325 { get { return RC.GetStr("RES_TOK_2325"); } }
        public static String RES_TOK_2326 { get { return RC.GetStr("RES_TOK_2326"); } }
        public static String RES_TOK_2327 { get { return RC.GetStr("RES_TOK_2327"); } }
        public static String RES_TOK_2328 { get { return RC.GetStr("RES_TOK_2328"); } }
        public static String RES_TOK_2329 { get { return RC.GetStr("RES_TOK_2329"); } }
        public static String RES_TOK_233 { get { return RC.GetStr("RES_TOK_233"); } }
        public static String RES_TOK_2330 { get { return RC.GetStr("RES_TOK_2330"); } }
        public static String RES_TOK_2331 { get { return RC.GetStr("RES_TOK_2331"); } }
        public static String RES_TOK_2332 { get { return RC.GetStr("RES_TOK_2332"); } }
        public static String RES_TOK_2333 { get { return RC.GetStr("RES_TOK_2333"); } }
        public static String RES_TOK_2334 { get { return RC.GetStr("RES_TOK_2334"); } }
        public static String RES_TOK_2335 { get { return RC.GetStr("RES_TOK_2335"); } }
        public static String RES_TOK_2336 { get { return RC.GetStr("RES_TOK_2336"); } }
        public static String RES_TOK_2337 { get { return RC.GetStr("RES_TOK_2337"); } }
        public static String RES_TOK_2338 { get { return RC.GetStr("RES_TOK_2338"); } }
        public static String RES_TOK_2339 { get { return RC.GetStr("RES_TOK_2339"); } }
        /// <summary>
        /// RES_TOK_234 opens the block RES_TOK_2340 to RES_TOK_2349. Its place follows from "2339"
        /// against "234": the third digit '3' is less than '4'.
        /// </summary>
        public static String RES_TOK_234 { get { return RC.GetStr("RES_TOK_234"); } }
        public static String RES_TOK_2340 { get { return RC.GetStr("RES_TOK_2340"); } }
        public static String RES_TOK_2341 { get { return RC.GetStr("RES_TOK_2341"); } }
        public static String RES_TOK_2342 { get { return RC.GetStr("RES_TOK_2342"); } }
        public static String RES_TOK_2343 { get { return RC.GetStr("RES_TOK_2343"); } }
        public static String RES_TOK_2344 { get { return RC.GetStr("RES_TOK_2344"); } }
        public static String RES_TOK_2345 { get { return RC.GetStr("RES_TOK_2345"); } }
        public static String RES_TOK_2346 { get { return RC.GetStr("RES_TOK_2346"); } }
        public static String RES_TOK_2347 { get { return RC.GetStr("RES_TOK_2347"); } }
        public static String RES_TOK_2348 { get { return RC.GetStr("RES_TOK_2348"); } }
        public static String RES_TOK_2349 { get { return RC.GetStr("RES_TOK_2349"); } }
        public static String RES_TOK_235 { get { return RC.GetStr("RES_TOK_235"); } }
        public static String RES_TOK_2350 { get { return RC.GetStr("RES_TOK_2350"); } }
        public static String RES_TOK_2351 { get { return RC.GetStr("RES_TOK_2351"); } }
        public static String RES_TOK_2352 { get { return RC.GetStr("RES_TOK_2352"); } }
        public static String RES_TOK_2353 { get { return RC.GetStr("RES_TOK_2353"); } }
        public static String RES_TOK_2354 { get { return RC.GetStr("RES_TOK_2354"); } }
        public static String RES_TOK_2355 { get { return RC.GetStr("RES_TOK_2355"); } }
        public static String RES_TOK_2356 { get { return RC.GetStr("RES_TOK_2356"); } }
        public static String RES_TOK_2357 { get { return RC.GetStr("RES_TOK_2357"); } }
        public static String RES_TOK_2358 { get { return RC.GetStr("RES_TOK_2358"); } }
        public static String RES_TOK_2359 { get { return RC.GetStr("RES_TOK_2359"); } }
        public static String RES_TOK_236 { get { return RC.GetStr("RES_TOK_236"); } }
        public static String RES_TOK_2360 { get { return RC.GetStr("RES_TOK_2360"); } }
        public static String RES_TOK_2361 { get { return RC.GetStr("RES_TOK_2361"); } }
        public static String RES_TOK_2362 { get { return RC.GetStr("RES_TOK_2362"); } }
        public static String RES_TOK_2363 { get { return RC.GetStr("RES_TOK_2363"); } }
        public static String RES_TOK_2364 { get { return RC.GetStr("RES_TOK_2364"); } }
        public static String RES_TOK_2365 { get { return RC.GetStr("RES_TOK_2365"); } }
        public static String RES_TOK_2366 { get { return RC.GetStr("RES_TOK_2366"); } }
        public static String RES_TOK_2367 { get { return RC.GetStr("RES_TOK_2367"); } }
        public static String RES_TOK_2368 { get { return RC.GetStr("RES_TOK_2368"); } }
        public static String RES_TOK_2369 { get { return RC.GetStr("RES_TOK_2369"); } }
        /// <summary>
        /// RES_TOK_237 follows RES_TOK_2369 because '6' is less than '7' at the third digit, and it
        /// precedes RES_TOK_2370 as its prefix.
        /// </summary>
        public static String RES_TOK_237 { get { return RC.GetStr("RES_TOK_237"); } }
        public static String RES_TOK_2370 { get { return RC.GetStr("RES_TOK_2370"); } }
        public static String RES_TOK_2371 { get { return RC.GetStr("RES_TOK_2371"); } }
        public static String RES_TOK_2372 { get { return RC.GetStr("RES_TOK_2372"); } }
        public static String RES_TOK_2373 { get { return RC.GetStr("RES_TOK_2373"); } }
        public static String RES_TOK_2374 { get { return RC.GetStr("RES_TOK_2374"); } }
        public static String RES_TOK_2375 { get { return RC.GetStr("RES_TOK_2375"); } }
        public static String RES_TOK_2376 { get { return RC.GetStr("RES_TOK_2376"); } }
        public static String RES_TOK_2377 { get { return RC.GetStr("RES_TOK_2377"); } }
        public static String RES_TOK_2378 { get { return RC.GetStr("RES_TOK_2378"); } }
        public static String RES_TOK_2379 { get { return RC.GetStr("RES_TOK_2379"); } }
        /// <summary>
        /// RES_TOK_238 opens the final block. Only RES_TOK_2380 through RES_TOK_2384 follow it, not
        /// a full ten.
        /// </summary>
        public static String RES_TOK_238 { get { return RC.GetStr("RES_TOK_238"); } }
        public static String RES_TOK_2380 { get { return RC.GetStr("RES_TOK_2380"); } }
        public static String RES_TOK_2381 { get { return RC.GetStr("RES_TOK_2381"); } }
        public static String RES_TOK_2382 { get { return RC.GetStr("RES_TOK_2382"); } }
        public static String RES_TOK_2383 { get { return RC.GetStr("RES_TOK_2383"); } }
        /// <summary>
        /// RES_TOK_2384 is the last key in this class, and under ordinal order it matches the upper
        /// end named in the path. Like every other member, it requests exactly its own name as the
        /// key, with no transformation of the text.
        /// </summary>
        public static String RES_TOK_2384 { get { return RC.GetStr("RES_TOK_2384"); } }
    }
}
