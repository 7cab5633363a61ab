/*
 * Defines a block of read-only static string properties. Each one passes its own identifier,
 * produced by nameof, to RC.GetStr and returns whatever that call gives back. No field is declared
 * here, so nothing is cached and every read repeats the call. The class is static and partial, so
 * these members join the other parts of RS in one type that is never instantiated, and no name may
 * be declared twice across those parts. The members are sorted by comparing their names as text
 * rather than as numbers, which is why short names such as RES_TOK_213, RES_TOK_22 and RES_TOK_23
 * sit among the four-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        #region "RES_TOK_2123 - RES_TOK_2301"

        /// <summary>
        /// The compiler turns nameof(RES_TOK_2123) into the literal text RES_TOK_2123, so the
        /// argument given to RC.GetStr always equals the property's own name. Renaming the property
        /// through a refactoring changes that argument as well, and nothing else in this file ties
        /// the two together.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2123 => RC.GetStr(nameof(RES_TOK_2123));

        /// <summary>
        /// NotNull is only an annotation here: the getter has no null check or fallback of its own.
        /// Whether the promise holds therefore depends on what RC.GetStr returns for the name
        /// RES_TOK_2124.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2124 => RC.GetStr(nameof(RES_TOK_2124));

        /// <summary>
        /// The =&gt; form makes this a get-only property whose body runs on every read. A loop that
        /// reads it a thousand times makes a thousand calls to RC.GetStr, and holding the value in
        /// a local avoids that. With no setter, any assignment to it fails at compile time.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2125 => RC.GetStr(nameof(RES_TOK_2125));

        [NotNull]
        public static string RES_TOK_2126 => RC.GetStr(nameof(RES_TOK_2126));

        [NotNull]
        public static string RES_TOK_2127 => RC.GetStr(nameof(RES_TOK_2127));

        [NotNull]
        public static string RES_TOK_2128 => RC.GetStr(nameof(RES_TOK_2128));

        [NotNull]
        public static string RES_TOK_2129 => RC.GetStr(nameof(RES_TOK_2129));

        /// <summary>
        /// RES_TOK_213 falls between 2129 and 2130 because of text ordering. Against "2129", the
        /// fourth character '3' beats '2', so it comes after. Against "2130", "213" is a prefix,
        /// and the shorter string sorts first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_213 => RC.GetStr(nameof(RES_TOK_213));

        [NotNull]
        public static string RES_TOK_2130 => RC.GetStr(nameof(RES_TOK_2130));

        [NotNull]
        public static string RES_TOK_2131 => RC.GetStr(nameof(RES_TOK_2131));

        [NotNull]
        public static string RES_TOK_2132 => RC.GetStr(nameof(RES_TOK_2132));

        [NotNull]
        public static string RES_TOK_2133 => RC.GetStr(nameof(RES_TOK_2133));

        [NotNull]
        public static string RES_TOK_2134 => RC.GetStr(nameof(RES_TOK_2134));

        [NotNull]
        public static string RES_TOK_2135 => RC.GetStr(nameof(RES_TOK_2135));

        [NotNull]
        public static string RES_TOK_2136 => RC.GetStr(nameof(RES_TOK_2136));

        [NotNull]
        public static string RES_TOK_2137 => RC.GetStr(nameof(RES_TOK_2137));

        [NotNull]
        public static string RES_TOK_2138 => RC.GetStr(nameof(RES_TOK_2138));

        [NotNull]
        public static string RES_TOK_2139 => RC.GetStr(nameof(RES_TOK_2139));

        /// <summary>
        /// The same rule puts RES_TOK_214 after 2139 and before 2140. Comparing "214" with "2139",
        /// the third digit '4' is greater than '3', and "214" is a prefix of "2140".
        /// </summary>
        [NotNull]
        public static string RES_TOK_214 => RC.GetStr(nameof(RES_TOK_214));

        [NotNull]
        public static string RES_TOK_2140 => RC.GetStr(nameof(RES_TOK_2140));

        [NotNull]
        public static string RES_TOK_2141 => RC.GetStr(nameof(RES_TOK_2141));

        [NotNull]
        public static string RES_TOK_2142 => RC.GetStr(nameof(RES_TOK_2142));

        [NotNull]
        public static string RES_TOK_2143 => RC.GetStr(nameof(RES_TOK_2143));

        [NotNull]
        public static string RES_TOK_2144 => RC.GetStr(nameof(RES_TOK_2144));

        [NotNull]
        public static string RES_TOK_2145 => RC.GetStr(nameof(RES_TOK_2145));

        [NotNull]
        public static string RES_TOK_2146 => RC.GetStr(nameof(RES_TOK_2146));

        [NotNull]
        public static string RES_TOK_2147 => RC.GetStr(nameof(RES_TOK_2147));

        [NotNull]
        public static string RES_TOK_2148 => RC.GetStr(nameof(RES_TOK_2148));

        [NotNull]
        public static string RES_TOK_2149 => RC.GetStr(nameof(RES_TOK_2149));

        [NotNull]
        public static string RES_TOK_215 => RC.GetStr(nameof(RES_TOK_215));

        [NotNull]
        public static string RES_TOK_2150 => RC.GetStr(nameof(RES_TOK_2150));

        /// <summary>
        /// RES_TOK_21500 follows 2150 because "2150" is a prefix of "21500". It comes before 2151
        /// because at the fourth digit '0' is less than '1'. Both facts come from text ordering,
        /// not from the numeric value 21500.
        /// </summary>
        [NotNull]
        public static string RES_TOK_21500 => RC.GetStr(nameof(RES_TOK_21500));

        /// <summary>
        /// RES_TOK_21501 and RES_TOK_21500 are the only five-digit names in this part. They stay
        /// next to each other because they differ only in their last digit, and "21501" still sorts
        /// below "2151" at the fourth digit.
        /// </summary>
        [NotNull]
        public static string RES_TOK_21501 => RC.GetStr(nameof(RES_TOK_21501));

        [NotNull]
        public static string RES_TOK_2151 => RC.GetStr(nameof(RES_TOK_2151));

        [NotNull]
        public static string RES_TOK_2152 => RC.GetStr(nameof(RES_TOK_2152));

        [NotNull]
        public static string RES_TOK_2153 => RC.GetStr(nameof(RES_TOK_2153));

        [NotNull]
        public static string RES_TOK_2154 => RC.GetStr(nameof(RES_TOK_2154));

        [NotNull]
        public static string RES_TOK_2155 => RC.GetStr(nameof(RES_TOK_2155));

        [NotNull]
        public static string RES_TOK_2156 => RC.GetStr(nameof(RES_TOK_2156));

        [NotNull]
        public static string RES_TOK_2157 => RC.GetStr(nameof(RES_TOK_2157));

        [NotNull]
        public static string RES_TOK_2158 => RC.GetStr(nameof(RES_TOK_2158));

        [NotNull]
        public static string RES_TOK_2159 => RC.GetStr(nameof(RES_TOK_2159));

        [NotNull]
        public static string RES_TOK_216 => RC.GetStr(nameof(RES_TOK_216));

        [NotNull]
        public static string RES_TOK_2160 => RC.GetStr(nameof(RES_TOK_2160));

        [NotNull]
        public static string RES_TOK_2161 => RC.GetStr(nameof(RES_TOK_2161));

        [NotNull]
        public static string RES_TOK_2162 => RC.GetStr(nameof(RES_TOK_2162));

        [NotNull]
        public static string RES_TOK_2163 => RC.GetStr(nameof(RES_TOK_2163));

        [NotNull]
        public static string RES_TOK_2164 => RC.GetStr(nameof(RES_TOK_2164));

        [NotNull]
        public static string RES_TOK_2165 => RC.GetStr(nameof(RES_TOK_2165));

        [NotNull]
        public static string RES_TOK_2166 => RC.GetStr(nameof(RES_TOK_2166));

        [NotNull]
        public static string RES_TOK_2167 => RC.GetStr(nameof(RES_TOK_2167));

        [NotNull]
        public static string RES_TOK_2168 => RC.GetStr(nameof(RES_TOK_2168));

        [NotNull]
        public static string RES_TOK_2169 => RC.GetStr(nameof(RES_TOK_2169));

        /// <summary>
        /// RES_TOK_217 sits between 2169 and 2170: "217" beats "2169" at the third digit ('7' over
        /// '6') and is a prefix of "2170".
        /// </summary>
        [NotNull]
        public static string RES_TOK_217 => RC.GetStr(nameof(RES_TOK_217));

        [NotNull]
        public static string RES_TOK_2170 => RC.GetStr(nameof(RES_TOK_2170));

        [NotNull]
        public static string RES_TOK_2171 => RC.GetStr(nameof(RES_TOK_2171));

        [NotNull]
        public static string RES_TOK_2172 => RC.GetStr(nameof(RES_TOK_2172));

        [NotNull]
        public static string RES_TOK_2173 => RC.GetStr(nameof(RES_TOK_2173));

        [NotNull]
        public static string RES_TOK_2174 => RC.GetStr(nameof(RES_TOK_2174));

        [NotNull]
        public static string RES_TOK_2175 => RC.GetStr(nameof(RES_TOK_2175));

        [NotNull]
        public static string RES_TOK_2176 => RC.GetStr(nameof(RES_TOK_2176));

        [NotNull]
        public static string RES_TOK_2177 => RC.GetStr(nameof(RES_TOK_2177));

        [NotNull]
        public static string RES_TOK_2178 => RC.GetStr(nameof(RES_TOK_2178));

        [NotNull]
        public static string RES_TOK_2179 => RC.GetStr(nameof(RES_TOK_2179));

        [NotNull]
        public static string RES_TOK_218 => RC.GetStr(nameof(RES_TOK_218));

        [NotNull]
        public static string RES_TOK_2180 => RC.GetStr(nameof(RES_TOK_2180));

        [NotNull]
        public static string RES_TOK_2181 => RC.GetStr(nameof(RES_TOK_2181));

        [NotNull]
        public static string RES_TOK_2182 => RC.GetStr(nameof(RES_TOK_2182));

        [NotNull]
        public static string RES_TOK_2183 => RC.GetStr(nameof(RES_TOK_2183));

        [NotNull]
        public static string RES_TOK_2184 => RC.GetStr(nameof(RES_TOK_2184));

        [NotNull]
        public static string RES_TOK_2185 => RC.GetStr(nameof(RES_TOK_2185));

        [NotNull]
        public static string RES_TOK_2186 => RC.GetStr(nameof(RES_TOK_2186));

        [NotNull]
        public static string RES_TOK_2187 => RC.GetStr(nameof(RES_TOK_2187));

        [NotNull]
        public static string RES_TOK_2188 => RC.GetStr(nameof(RES_TOK_2188));

        [NotNull]
        public static string RES_TOK_2189 => RC.GetStr(nameof(RES_TOK_2189));

        /// <summary>
        /// RES_TOK_219 follows 2189 ('9' over '8' at the third digit) and comes before 2190, of
        /// which it is a prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_219 => RC.GetStr(nameof(RES_TOK_219));

        [NotNull]
        public static string RES_TOK_2190 => RC.GetStr(nameof(RES_TOK_2190));

        [NotNull]
        public static string RES_TOK_2191 => RC.GetStr(nameof(RES_TOK_2191));

        [NotNull]
        public static string RES_TOK_2192 => RC.GetStr(nameof(RES_TOK_2192));

        [NotNull]
        public static string RES_TOK_2193 => RC.GetStr(nameof(RES_TOK_2193));

        [NotNull]
        public static string RES_TOK_2194 => RC.GetStr(nameof(RES_TOK_2194));

        [NotNull]
        public static string RES_TOK_2195 => RC.GetStr(nameof(RES_TOK_2195));

        [NotNull]
        public static string RES_TOK_2196 => RC.GetStr(nameof(RES_TOK_2196));

        [NotNull]
        public static string RES_TOK_2197 => RC.GetStr(nameof(RES_TOK_2197));

        [NotNull]
        public static string RES_TOK_2198 => RC.GetStr(nameof(RES_TOK_2198));

        [NotNull]
        public static string RES_TOK_2199 => RC.GetStr(nameof(RES_TOK_2199));

        /// <summary>
        /// RES_TOK_22 comes after 2199 because the second digit '2' beats '1'. It comes before 220
        /// because "22" is a prefix of "220". Numerically it is far below 2123, yet in text order
        /// it lies inside this part's range.
        /// </summary>
        [NotNull]
        public static string RES_TOK_22 => RC.GetStr(nameof(RES_TOK_22));

        [NotNull]
        public static string RES_TOK_220 => RC.GetStr(nameof(RES_TOK_220));

        [NotNull]
        public static string RES_TOK_2200 => RC.GetStr(nameof(RES_TOK_2200));

        [NotNull]
        public static string RES_TOK_2201 => RC.GetStr(nameof(RES_TOK_2201));

        [NotNull]
        public static string RES_TOK_2202 => RC.GetStr(nameof(RES_TOK_2202));

        [NotNull]
        public static string RES_TOK_2203 => RC.GetStr(nameof(RES_TOK_2203));

        [NotNull]
        public static string RES_TOK_2204 => RC.GetStr(nameof(RES_TOK_2204));

        [NotNull]
        public static string RES_TOK_2205 => RC.GetStr(nameof(RES_TOK_2205));

        [NotNull]
        public static string RES_TOK_2206 => RC.GetStr(nameof(RES_TOK_2206));

        [NotNull]
        public static string RES_TOK_2207 => RC.GetStr(nameof(RES_TOK_2207));

        [NotNull]
        public static string RES_TOK_2208 => RC.GetStr(nameof(RES_TOK_2208));

        [NotNull]
        public static string RES_TOK_2209 => RC.GetStr(nameof(RES_TOK_2209));

        [NotNull]
        public static string RES_TOK_221 => RC.GetStr(nameof(RES_TOK_221));

        [NotNull]
        public static string RES_TOK_2210 => RC.GetStr(nameof(RES_TOK_2210));

        [NotNull]
        public static string RES_TOK_2211 => RC.GetStr(nameof(RES_TOK_2211));

        [NotNull]
        public static string RES_TOK_2212 => RC.GetStr(nameof(RES_TOK_2212));

        [NotNull]
        public static string RES_TOK_2213 => RC.GetStr(nameof(RES_TOK_2213));

        [NotNull]
        public static string RES_TOK_2214 => RC.GetStr(nameof(RES_TOK_2214));

        [NotNull]
        public static string RES_TOK_2215 => RC.GetStr(nameof(RES_TOK_2215));

        [NotNull]
        public static string RES_TOK_2216 => RC.GetStr(nameof(RES_TOK_2216));

        [NotNull]
        public static string RES_TOK_2217 => RC.GetStr(nameof(RES_TOK_2217));

        [NotNull]
        public static string RES_TOK_2218 => RC.GetStr(nameof(RES_TOK_2218));

        [NotNull]
        public static string RES_TOK_2219 => RC.GetStr(nameof(RES_TOK_2219));

        /// <summary>
        /// RES_TOK_222 is placed after 2219 ('2' over '1' at the third digit) and before 2220,
        /// which begins with "222".
        /// </summary>
        [NotNull]
        public static string RES_TOK_222 => RC.GetStr(nameof(RES_TOK_222));

        [NotNull]
        public static string RES_TOK_2220 => RC.GetStr(nameof(RES_TOK_2220));

        [NotNull]
        public static string RES_TOK_2221 => RC.GetStr(nameof(RES_TOK_2221));

        [NotNull]
        public static string RES_TOK_2222 => RC.GetStr(nameof(RES_TOK_2222));

        [NotNull]
        public static string RES_TOK_2223 => RC.GetStr(nameof(RES_TOK_2223));

        [NotNull]
        public static string RES_TOK_2224 => RC.GetStr(nameof(RES_TOK_2224));

        [NotNull]
        public static string RES_TOK_2225 => RC.GetStr(nameof(RES_TOK_2225));

        [NotNull]
        public static string RES_TOK_2226 => RC.GetStr(nameof(RES_TOK_2226));

        [NotNull]
        public static string RES_TOK_2227 => RC.GetStr(nameof(RES_TOK_2227));

        [NotNull]
        public static string RES_TOK_2228 => RC.GetStr(nameof(RES_TOK_2228));

        [NotNull]
        public static string RES_TOK_2229 => RC.GetStr(nameof(RES_TOK_2229));

        [NotNull]
        public static string RES_TOK_223 => RC.GetStr(nameof(RES_TOK_223));

        [NotNull]
        public static string RES_TOK_2230 => RC.GetStr(nameof(RES_TOK_2230));

        [NotNull]
        public static string RES_TOK_2231 => RC.GetStr(nameof(RES_TOK_2231));

        [NotNull]
        public static string RES_TOK_2232 => RC.GetStr(nameof(RES_TOK_2232));

        [NotNull]
        public static string RES_TOK_2233 => RC.GetStr(nameof(RES_TOK_2233));

        [NotNull]
        public static string RES_TOK_2234 => RC.GetStr(nameof(RES_TOK_2234));

        [NotNull]
        public static string RES_TOK_2235 => RC.GetStr(nameof(RES_TOK_2235));

        [NotNull]
        public static string RES_TOK_2236 => RC.GetStr(nameof(RES_TOK_2236));

        [NotNull]
        public static string RES_TOK_2237 => RC.GetStr(nameof(RES_TOK_2237));

        [NotNull]
        public static string RES_TOK_2238 => RC.GetStr(nameof(RES_TOK_2238));

        [NotNull]
        public static string RES_TOK_2239 => RC.GetStr(nameof(RES_TOK_2239));

        [NotNull]
        public static string RES_TOK_224 => RC.GetStr(nameof(RES_TOK_224));

        [NotNull]
        public static string RES_TOK_2240 => RC.GetStr(nameof(RES_TOK_2240));

        [NotNull]
        public static string RES_TOK_2241 => RC.GetStr(nameof(RES_TOK_2241));

        [NotNull]
        public static string RES_TOK_2242 => RC.GetStr(nameof(RES_TOK_2242));

        [NotNull]
        public static string RES_TOK_2243 => RC.GetStr(nameof(RES_TOK_2243));

        [NotNull]
        public static string RES_TOK_2244 => RC.GetStr(nameof(RES_TOK_2244));

        [NotNull]
        public static string RES_TOK_2245 => RC.GetStr(nameof(RES_TOK_2245));

        [NotNull]
        public static string RES_TOK_2246 => RC.GetStr(nameof(RES_TOK_2246));

        [NotNull]
        public static string RES_TOK_2247 => RC.GetStr(nameof(RES_TOK_2247));

        [NotNull]
        public static string RES_TOK_2248 => RC.GetStr(nameof(RES_TOK_2248));

        [NotNull]
        public static string RES_TOK_2249 => RC.GetStr(nameof(RES_TOK_2249));

        /// <summary>
        /// RES_TOK_225 follows 2249 and comes before 2250, by the same third-digit and prefix
        /// comparisons used for the other three-digit names.
        /// </summary>
        [NotNull]
        public static string RES_TOK_225 => RC.GetStr(nameof(RES_TOK_225));

        [NotNull]
        public static string RES_TOK_2250 => RC.GetStr(nameof(RES_TOK_2250));

        [NotNull]
        public static string RES_TOK_2251 => RC.GetStr(nameof(RES_TOK_2251));

        [NotNull]
        public static string RES_TOK_2252 => RC.GetStr(nameof(RES_TOK_2252));

        [NotNull]
        public static string RES_TOK_2253 => RC.GetStr(nameof(RES_TOK_2253));

        [NotNull]
        public static string RES_TOK_2254 => RC.GetStr(nameof(RES_TOK_2254));

        [NotNull]
        public static string RES_TOK_2255 => RC.GetStr(nameof(RES_TOK_2255));

        [NotNull]
        public static string RES_TOK_2256 => RC.GetStr(nameof(RES_TOK_2256));

        [NotNull]
        public static string RES_TOK_2257 => RC.GetStr(nameof(RES_TOK_2257));

        [NotNull]
        public static string RES_TOK_2258 => RC.GetStr(nameof(RES_TOK_2258));

        [NotNull]
        public static string RES_TOK_2259 => RC.GetStr(nameof(RES_TOK_2259));

        [NotNull]
        public static string RES_TOK_226 => RC.GetStr(nameof(RES_TOK_226));

        [NotNull]
        public static string RES_TOK_2260 => RC.GetStr(nameof(RES_TOK_2260));

        [NotNull]
        public static string RES_TOK_2261 => RC.GetStr(nameof(RES_TOK_2261));

        [NotNull]
        public static string RES_TOK_2262 => RC.GetStr(nameof(RES_TOK_2262));

        [NotNull]
        public static string RES_TOK_2263 => RC.GetStr(nameof(RES_TOK_2263));

        [NotNull]
        public static string RES_TOK_2264 => RC.GetStr(nameof(RES_TOK_2264));

        [NotNull]
        public static string RES_TOK_2265 => RC.GetStr(nameof(RES_TOK_2265));

        [NotNull]
        public static string RES_TOK_2266 => RC.GetStr(nameof(RES_TOK_2266));

        [NotNull]
        public static string RES_TOK_2267 => RC.GetStr(nameof(RES_TOK_2267));

        [NotNull]
        public static string RES_TOK_2268 => RC.GetStr(nameof(RES_TOK_2268));

        [NotNull]
        public static string RES_TOK_2269 => RC.GetStr(nameof(RES_TOK_2269));

        [NotNull]
        public static string RES_TOK_227 => RC.GetStr(nameof(RES_TOK_227));

        [NotNull]
        public static string RES_TOK_2270 => RC.GetStr(nameof(RES_TOK_2270));

        [NotNull]
        public static string RES_TOK_2271 => RC.GetStr(nameof(RES_TOK_2271));

        [NotNull]
        public static string RES_TOK_2272 => RC.GetStr(nameof(RES_TOK_2272));

        [NotNull]
        public static string RES_TOK_2273 => RC.GetStr(nameof(RES_TOK_2273));

        [NotNull]
        public static string RES_TOK_2274 => RC.GetStr(nameof(RES_TOK_2274));

        [NotNull]
        public static string RES_TOK_2275 => RC.GetStr(nameof(RES_TOK_2275));

        [NotNull]
        public static string RES_TOK_2276 => RC.GetStr(nameof(RES_TOK_2276));

        [NotNull]
        public static string RES_TOK_2277 => RC.GetStr(nameof(RES_TOK_2277));

        [NotNull]
        public static string RES_TOK_2278 => RC.GetStr(nameof(RES_TOK_2278));

        [NotNull]
        public static string RES_TOK_2279 => RC.GetStr(nameof(RES_TOK_2279));

        /// <summary>
        /// RES_TOK_228 lies between 2279 and 2280: '8' beats '7' at the third digit, and "228" is a
        /// prefix of "2280".
        /// </summary>
        [NotNull]
        public static string RES_TOK_228 => RC.GetStr(nameof(RES_TOK_228));

        [NotNull]
        public static string RES_TOK_2280 => RC.GetStr(nameof(RES_TOK_2280));

        [NotNull]
        public static string RES_TOK_2281 => RC.GetStr(nameof(RES_TOK_2281));

        [NotNull]
        public static string RES_TOK_2282 => RC.GetStr(nameof(RES_TOK_2282));

        [NotNull]
        public static string RES_TOK_2283 => RC.GetStr(nameof(RES_TOK_2283));

        [NotNull]
        public static string RES_TOK_2284 => RC.GetStr(nameof(RES_TOK_2284));

        [NotNull]
        public static string RES_TOK_2285 => RC.GetStr(nameof(RES_TOK_2285));

        [NotNull]
        public static string RES_TOK_2286 => RC.GetStr(nameof(RES_TOK_2286));

        [NotNull]
        public static string RES_TOK_2287 => RC.GetStr(nameof(RES_TOK_2287));

        [NotNull]
        public static string RES_TOK_2288 => RC.GetStr(nameof(RES_TOK_2288));

        [NotNull]
        public static string RES_TOK_2289 => RC.GetStr(nameof(RES_TOK_2289));

        [NotNull]
        public static string RES_TOK_229 => RC.GetStr(nameof(RES_TOK_229));

        [NotNull]
        public static string RES_TOK_2290 => RC.GetStr(nameof(RES_TOK_2290));

        [NotNull]
        public static string RES_TOK_2291 => RC.GetStr(nameof(RES_TOK_2291));

        [NotNull]
        public static string RES_TOK_2292 => RC.GetStr(nameof(RES_TOK_2292));

        [NotNull]
        public static string RES_TOK_2293 => RC.GetStr(nameof(RES_TOK_2293));

        [NotNull]
        public static string RES_TOK_2294 => RC.GetStr(nameof(RES_TOK_2294));

        [NotNull]
        public static string RES_TOK_2295 => RC.GetStr(nameof(RES_TOK_2295));

        [NotNull]
        public static string RES_TOK_2296 => RC.GetStr(nameof(RES_TOK_2296));

        [NotNull]
        public static string RES_TOK_2297 => RC.GetStr(nameof(RES_TOK_2297));

        [NotNull]
        public static string RES_TOK_2298 => RC.GetStr(nameof(RES_TOK_2298));

        [NotNull]
        public static string RES_TOK_2299 => RC.GetStr(nameof(RES_TOK_2299));

        /// <summary>
        /// RES_TOK_23 follows 2299 because '3' beats '2' at the second digit. It then leads the run
        /// 230, 2300, 2301, since each of those begins with "23".
        /// </summary>
        [NotNull]
        public static string RES_TOK_23 => RC.GetStr(nameof(RES_TOK_23));

        /// <summary>
        /// RES_TOK_230 comes after 23, which is its prefix, and before 2300, of which it is itself
        /// a prefix. This shows the shorter-first rule applied twice in a row.
        /// </summary>
        [NotNull]
        public static string RES_TOK_230 => RC.GetStr(nameof(RES_TOK_230));

        [NotNull]
        public static string RES_TOK_2300 => RC.GetStr(nameof(RES_TOK_2300));

        /// <summary>
        /// This is the last member of the region. The region's bounds 2123 and 2301 are a range in
        /// text order, not in numbers, which is why names like 22, 23, 213 to 230, 21500 and 21501
        /// all fall inside it. To keep the file sorted, a new name goes wherever its text compares,
        /// so RES_TOK_2302 would sort after this entry and lie outside this region's bounds.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2301 => RC.GetStr(nameof(RES_TOK_2301));

        #endregion
    }
}
