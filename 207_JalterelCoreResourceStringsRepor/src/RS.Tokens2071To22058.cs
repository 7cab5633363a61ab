/*
 * Exposes a block of read-only static string properties on RS. Each property passes its own
 * identifier, produced by nameof, to RC.GetStr and returns the result of that call unchanged.
 * Nothing here holds a field or caches a value, so every read makes a fresh call, and there is no
 * shared state or required call order within this code. The properties are listed in ordinal order
 * of their names, not numeric order. That is why short names such as RES_TOK_208 and RES_TOK_21
 * appear among much longer ones. The class is static and partial, so callers read these as
 * RS.RES_TOK_2071 and never create an instance.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class RS
	{
		/// <summary>
		/// The key is nameof(RES_TOK_2071), a compile-time constant equal to the property's own
		/// identifier, "RES_TOK_2071". Property name and lookup key therefore cannot drift apart
		/// through a typo. Renaming the property silently changes the key sent to RC.GetStr. What
		/// comes back for a key with no matching entry is decided inside RC.GetStr, not here. Every
		/// getter below follows this exact pattern, so the same rules hold for each of them.
		/// </summary>
		public static string RES_TOK_2071 { get { return RC.GetStr(nameof(RES_TOK_2071)); } }
		/// <summary>
		/// This sorts right after RES_TOK_2071 because "RES_TOK_2071" is a prefix of
		/// "RES_TOK_20710". In ordinal comparison the shorter, prefix string comes first, and then
		/// RES_TOK_20710 through RES_TOK_20719 follow before RES_TOK_2072. Moving entries around
		/// has no effect on behaviour, but keeping this order makes a given name easy to find.
		/// </summary>
		public static string RES_TOK_20710 { get { return RC.GetStr(nameof(RES_TOK_20710)); } }
		public static string RES_TOK_20711 { get { return RC.GetStr(nameof(RES_TOK_20711)); } }
		public static string RES_TOK_20712 { get { return RC.GetStr(nameof(RES_TOK_20712)); } }
		public static string RES_TOK_20713 { get { return RC.GetStr(nameof(RES_TOK_20713)); } }
		public static string RES_TOK_20714 { get { return RC.GetStr(nameof(RES_TOK_20714)); } }
		public static string RES_TOK_20715 { get { return RC.GetStr(nameof(RES_TOK_20715)); } }
		public static string RES_TOK_20716 { get { return RC.GetStr(nameof(RES_TOK_20716)); } }
		public static string RES_TOK_20717 { get { return RC.GetStr(nameof(RES_TOK_20717)); } }
		public static string RES_TOK_20718 { get { return RC.GetStr(nameof(RES_TOK_20718)); } }
		public static string RES_TOK_20719 { get { return RC.GetStr(nameof(RES_TOK_20719)); } }
		/// <summary>
		/// RES_TOK_2072 comes only after all ten RES_TOK_2071x names. Comparing "RES_TOK_2071x"
		/// with "RES_TOK_2072", the first difference is '1' against '2' at the same position, so
		/// the whole 2071x group sorts first. Numeric size plays no part in the placement.
		/// </summary>
		public static string RES_TOK_2072 { get { return RC.GetStr(nameof(RES_TOK_2072)); } }
		public static string RES_TOK_20720 { get { return RC.GetStr(nameof(RES_TOK_20720)); } }
		public static string RES_TOK_20721 { get { return RC.GetStr(nameof(RES_TOK_20721)); } }
		public static string RES_TOK_20722 { get { return RC.GetStr(nameof(RES_TOK_20722)); } }
		public static string RES_TOK_20723 { get { return RC.GetStr(nameof(RES_TOK_20723)); } }
		public static string RES_TOK_20724 { get { return RC.GetStr(nameof(RES_TOK_20724)); } }
		public static string RES_TOK_20725 { get { return RC.GetStr(nameof(RES_TOK_20725)); } }
		public static string RES_TOK_20726 { get { return RC.GetStr(nameof(RES_TOK_20726)); } }
		public static string RES_TOK_20727 { get { return RC.GetStr(nameof(RES_TOK_20727)); } }
		public static string RES_TOK_20728 { get { return RC.GetStr(nameof(RES_TOK_20728)); } }
		public static string RES_TOK_20729 { get { return RC.GetStr(nameof(RES_TOK_20729)); } }
		public static string RES_TOK_2073 { get { return RC.GetStr(nameof(RES_TOK_2073)); } }
		public static string RES_TOK_20730 { get { return RC.GetStr(nameof(RES_TOK_20730)); } }
		public static string RES_TOK_20731 { get { return RC.GetStr(nameof(RES_TOK_20731)); } }
		public static string RES_TOK_20732 { get { return RC.GetStr(nameof(RES_TOK_20732)); } }
		public static string RES_TOK_20733 { get { return RC.GetStr(nameof(RES_TOK_20733)); } }
		public static string RES_TOK_20734 { get { return RC.GetStr(nameof(RES_TOK_20734)); } }
		public static string RES_TOK_20735 { get { return RC.GetStr(nameof(RES_TOK_20735)); } }
		public static string RES_TOK_20736 { get { return RC.GetStr(nameof(RES_TOK_20736)); } }
		public static string RES_TOK_20737 { get { return RC.GetStr(nameof(RES_TOK_20737)); } }
		public static string RES_TOK_20738 { get { return RC.GetStr(nameof(RES_TOK_20738)); } }
		public static string RES_TOK_20739 { get { return RC.GetStr(nameof(RES_TOK_20739)); } }
		/// <summary>
		/// The same prefix rule repeats for each tens group. RES_TOK_2074 is followed by
		/// RES_TOK_20740 through RES_TOK_20749, then RES_TOK_2075 starts the next group. A new name
		/// with this prefix belongs just after the shorter name it extends.
		/// </summary>
		public static string RES_TOK_2074 { get { return RC.GetStr(nameof(RES_TOK_2074)); } }
		public static string RES_TOK_20740 { get { return RC.GetStr(nameof(RES_TOK_20740)); } }
		public static string RES_TOK_20741 { get { return RC.GetStr(nameof(RES_TOK_20741)); } }
		public static string RES_TOK_20742 { get { return RC.GetStr(nameof(RES_TOK_20742)); } }
		public static string RES_TOK_20743 { get { return RC.GetStr(nameof(RES_TOK_20743)); } }
		public static string RES_TOK_20744 { get { return RC.GetStr(nameof(RES_TOK_20744)); } }
		public static string RES_TOK_20745 { get { return RC.GetStr(nameof(RES_TOK_20745)); } }
		public static string RES_TOK_20746 { get { return RC.GetStr(nameof(RES_TOK_20746)); } }
		public static string RES_TOK_20747 { get { return RC.GetStr(nameof(RES_TOK_20747)); } }
		public static string RES_TOK_20748 { get { return RC.GetStr(nameof(RES_TOK_20748)); } }
		public static string RES_TOK_20749 { get { return RC.GetStr(nameof(RES_TOK_20749)); } }
		public static string RES_TOK_2075 { get { return RC.GetStr(nameof(RES_TOK_2075)); } }
		public static string RES_TOK_20750 { get { return RC.GetStr(nameof(RES_TOK_20750)); } }
		public static string RES_TOK_20751 { get { return RC.GetStr(nameof(RES_TOK_20751)); } }
		public static string RES_TOK_20752 { get { return RC.GetStr(nameof(RES_TOK_20752)); } }
		public static string RES_TOK_20753 { get { return RC.GetStr(nameof(RES_TOK_20753)); } }
		public static string RES_TOK_20754 { get { return RC.GetStr(nameof(RES_TOK_20754)); } }
		public static string RES_TOK_20755 { get { return RC.GetStr(nameof(RES_TOK_20755)); } }
		public static string RES_TOK_20756 { get { return RC.GetStr(nameof(RES_TOK_20756)); } }
		public static string RES_TOK_20757 { get { return RC.GetStr(nameof(RES_TOK_20757)); } }
		public static string RES_TOK_20758 { get { return RC.GetStr(nameof(RES_TOK_20758)); } }
		public static string RES_TOK_20759 { get { return RC.GetStr(nameof(RES_TOK_20759)); } }
		public static string RES_TOK_2076 { get { return RC.GetStr(nameof(RES_TOK_2076)); } }
		public static string RES_TOK_20760 { get { return RC.GetStr(nameof(RES_TOK_20760)); } }
		public static string RES_TOK_20761 { get { return RC.GetStr(nameof(RES_TOK_20761)); } }
		public static string RES_TOK_20762 { get { return RC.GetStr(nameof(RES_TOK_20762)); } }
		public static string RES_TOK_20763 { get { return RC.GetStr(nameof(RES_TOK_20763)); } }
		public static string RES_TOK_20764 { get { return RC.GetStr(nameof(RES_TOK_20764)); } }
		public static string RES_TOK_20765 { get { return RC.GetStr(nameof(RES_TOK_20765)); } }
		public static string RES_TOK_20766 { get { return RC.GetStr(nameof(RES_TOK_20766)); } }
		public static string RES_TOK_20767 { get { return RC.GetStr(nameof(RES_TOK_20767)); } }
		public static string RES_TOK_20768 { get { return RC.GetStr(nameof(RES_TOK_20768)); } }
		public static string RES_TOK_20769 { get { return RC.GetStr(nameof(RES_TOK_20769)); } }
		public static string RES_TOK_2077 { get { return RC.GetStr(nameof(RES_TOK_2077)); } }
		public static string RES_TOK_20770 { get { return RC.GetStr(nameof(RES_TOK_20770)); } }
		public static string RES_TOK_20771 { get { return RC.GetStr(nameof(RES_TOK_20771)); } }
		public static string RES_TOK_20772 { get { return RC.GetStr(nameof(RES_TOK_20772)); } }
		public static string RES_TOK_20773 { get { return RC.GetStr(nameof(RES_TOK_20773)); } }
		public static string RES_TOK_20774 { get { return RC.GetStr(nameof(RES_TOK_20774)); } }
		public static string RES_TOK_20775 { get { return RC.GetStr(nameof(RES_TOK_20775)); } }
		public static string RES_TOK_20776 { get { return RC.GetStr(nameof(RES_TOK_20776)); } }
		public static string RES_TOK_20777 { get { return RC.GetStr(nameof(RES_TOK_20777)); } }
		public static string RES_TOK_20778 { get { return RC.GetStr(nameof(RES_TOK_20778)); } }
		public static string RES_TOK_20779 { get { return RC.GetStr(nameof(RES_TOK_20779)); } }
		public static string RES_TOK_2078 { get { return RC.GetStr(nameof(RES_TOK_2078)); } }
		/// <summary>
		/// RES_TOK_20780 is the only five-digit name under RES_TOK_2078. The listing therefore
		/// moves straight on to RES_TOK_2079, because no RES_TOK_20781 or later names follow it in
		/// this file.
		/// </summary>
		public static string RES_TOK_20780 { get { return RC.GetStr(nameof(RES_TOK_20780)); } }
		public static string RES_TOK_2079 { get { return RC.GetStr(nameof(RES_TOK_2079)); } }
		/// <summary>
		/// RES_TOK_208 sits after RES_TOK_2079 even though 208 is numerically far smaller.
		/// Comparing "RES_TOK_2079" with "RES_TOK_208", the first differing character is '7'
		/// against '8', so the four-digit name sorts first. After that, "RES_TOK_208" is a prefix
		/// of "RES_TOK_2080" through "RES_TOK_2089", so those follow it.
		/// </summary>
		public static string RES_TOK_208 { get { return RC.GetStr(nameof(RES_TOK_208)); } }
		public static string RES_TOK_2080 { get { return RC.GetStr(nameof(RES_TOK_2080)); } }
		public static string RES_TOK_2081 { get { return RC.GetStr(nameof(RES_TOK_2081)); } }
		public static string RES_TOK_2082 { get { return RC.GetStr(nameof(RES_TOK_2082)); } }
		public static string RES_TOK_2083 { get { return RC.GetStr(nameof(RES_TOK_2083)); } }
		public static string RES_TOK_2084 { get { return RC.GetStr(nameof(RES_TOK_2084)); } }
		public static string RES_TOK_2085 { get { return RC.GetStr(nameof(RES_TOK_2085)); } }
		public static string RES_TOK_2086 { get { return RC.GetStr(nameof(RES_TOK_2086)); } }
		public static string RES_TOK_2087 { get { return RC.GetStr(nameof(RES_TOK_2087)); } }
		public static string RES_TOK_2088 { get { return RC.GetStr(nameof(RES_TOK_2088)); } }
		public static string RES_TOK_2089 { get { return RC.GetStr(nameof(RES_TOK_2089)); } }
		/// <summary>
		/// RES_TOK_209 follows the same rule as RES_TOK_208. It comes after RES_TOK_2089 because
		/// '8' sorts before '9' at the differing position. It is then the prefix for RES_TOK_2090
		/// to RES_TOK_2099 on the lines that follow.
		/// </summary>
		public static string RES_TOK_209 { get { return RC.GetStr(nameof(RES_TOK_209)); } }
		public static string RES_TOK_2090 { get { return RC.GetStr(nameof(RES_TOK_2090)); } }
		public static string RES_TOK_2091 { get { return RC.GetStr(nameof(RES_TOK_2091)); } }
		public static string RES_TOK_2092 { get { return RC.GetStr(nameof(RES_TOK_2092)); } }
		public static string RES_TOK_2093 { get { return RC.GetStr(nameof(RES_TOK_2093)); } }
		public static string RES_TOK_2094 { get { return RC.GetStr(nameof(RES_TOK_2094)); } }
		public static string RES_TOK_2095 { get { return RC.GetStr(nameof(RES_TOK_2095)); } }
		public static string RES_TOK_2096 { get { return RC.GetStr(nameof(RES_TOK_2096)); } }
		public static string RES_TOK_2097 { get { return RC.GetStr(nameof(RES_TOK_2097)); } }
		public static string RES_TOK_2098 { get { return RC.GetStr(nameof(RES_TOK_2098)); } }
		public static string RES_TOK_2099 { get { return RC.GetStr(nameof(RES_TOK_2099)); } }
		/// <summary>
		/// RES_TOK_21 has only two digits but belongs here. "RES_TOK_2099" and "RES_TOK_21" differ
		/// first at '0' against '1', so every name starting with "RES_TOK_20" sorts before it. It
		/// in turn prefixes RES_TOK_210 and RES_TOK_2100, which come next.
		/// </summary>
		public static string RES_TOK_21 { get { return RC.GetStr(nameof(RES_TOK_21)); } }
		/// <summary>
		/// RES_TOK_210 precedes RES_TOK_2100 through RES_TOK_2109 because it is their common
		/// prefix. RES_TOK_211 then starts the next run, since "RES_TOK_2109" and "RES_TOK_211"
		/// differ first at '0' against '1'.
		/// </summary>
		public static string RES_TOK_210 { get { return RC.GetStr(nameof(RES_TOK_210)); } }
		public static string RES_TOK_2100 { get { return RC.GetStr(nameof(RES_TOK_2100)); } }
		public static string RES_TOK_2101 { get { return RC.GetStr(nameof(RES_TOK_2101)); } }
		public static string RES_TOK_2102 { get { return RC.GetStr(nameof(RES_TOK_2102)); } }
		public static string RES_TOK_2103 { get { return RC.GetStr(nameof(RES_TOK_2103)); } }
		public static string RES_TOK_2104 { get { return RC.GetStr(nameof(RES_TOK_2104)); } }
		public static string RES_TOK_2105 { get { return RC.GetStr(nameof(RES_TOK_2105)); } }
		public static string RES_TOK_2106 { get { return RC.GetStr(nameof(RES_TOK_2106)); } }
		public static string RES_TOK_2107 { get { return RC.GetStr(nameof(RES_TOK_2107)); } }
		public static string RES_TOK_2108 { get { return RC.GetStr(nameof(RES_TOK_2108)); } }
		public static string RES_TOK_2109 { get { return RC.GetStr(nameof(RES_TOK_2109)); } }
		public static string RES_TOK_211 { get { return RC.GetStr(nameof(RES_TOK_211)); } }
		public static string RES_TOK_2110 { get { return RC.GetStr(nameof(RES_TOK_2110)); } }
		public static string RES_TOK_2111 { get { return RC.GetStr(nameof(RES_TOK_2111)); } }
		public static string RES_TOK_2112 { get { return RC.GetStr(nameof(RES_TOK_2112)); } }
		public static string RES_TOK_2113 { get { return RC.GetStr(nameof(RES_TOK_2113)); } }
		public static string RES_TOK_2114 { get { return RC.GetStr(nameof(RES_TOK_2114)); } }
		public static string RES_TOK_2115 { get { return RC.GetStr(nameof(RES_TOK_2115)); } }
		public static string RES_TOK_2116 { get { return RC.GetStr(nameof(RES_TOK_2116)); } }
		public static string RES_TOK_2117 { get { return RC.GetStr(nameof(RES_TOK_2117)); } }
		public static string RES_TOK_2118 { get { return RC.GetStr(nameof(RES_TOK_2118)); } }
		public static string RES_TOK_2119 { get { return RC.GetStr(nameof(RES_TOK_2119)); } }
		public static string RES_TOK_212 { get { return RC.GetStr(nameof(RES_TOK_212)); } }
		public static string RES_TOK_2120 { get { return RC.GetStr(nameof(RES_TOK_2120)); } }
		public static string RES_TOK_2121 { get { return RC.GetStr(nameof(RES_TOK_2121)); } }
		public static string RES_TOK_2122 { get { return RC.GetStr(nameof(RES_TOK_2122)); } }
		public static string RES_TOK_2123 { get { return RC.GetStr(nameof(RES_TOK_2123)); } }
		public static string RES_TOK_2124 { get { return RC.GetStr(nameof(RES_TOK_2124)); } }
		public static string RES_TOK_2125 { get { return RC.GetStr(nameof(RES_TOK_2125)); } }
		public static string RES_TOK_2126 { get { return RC.GetStr(nameof(RES_TOK_2126)); } }
		public static string RES_TOK_2127 { get { return RC.GetStr(nameof(RES_TOK_2127)); } }
		public static string RES_TOK_2128 { get { return RC.GetStr(nameof(RES_TOK_2128)); } }
		public static string RES_TOK_2129 { get { return RC.GetStr(nameof(RES_TOK_2129)); } }
		public static string RES_TOK_213 { get { return RC.GetStr(nameof(RES_TOK_213)); } }
		public static string RES_TOK_2130 { get { return RC.GetStr(nameof(RES_TOK_2130)); } }
		public static string RES_TOK_2131 { get { return RC.GetStr(nameof(RES_TOK_2131)); } }
		public static string RES_TOK_2132 { get { return RC.GetStr(nameof(RES_TOK_2132)); } }
		public static string RES_TOK_2133 { get { return RC.GetStr(nameof(RES_TOK_2133)); } }
		public static string RES_TOK_2134 { get { return RC.GetStr(nameof(RES_TOK_2134)); } }
		public static string RES_TOK_2135 { get { return RC.GetStr(nameof(RES_TOK_2135)); } }
		public static string RES_TOK_2136 { get { return RC.GetStr(nameof(RES_TOK_2136)); } }
		public static string RES_TOK_2137 { get { return RC.GetStr(nameof(RES_TOK_2137)); } }
		public static string RES_TOK_2138 { get { return RC.GetStr(nameof(RES_TOK_2138)); } }
		public static string RES_TOK_2139 { get { return RC.GetStr(nameof(RES_TOK_2139)); } }
		public static string RES_TOK_214 { get { return RC.GetStr(nameof(RES_TOK_214)); } }
		public static string RES_TOK_2140 { get { return RC.GetStr(nameof(RES_TOK_2140)); } }
		public static string RES_TOK_2141 { get { return RC.GetStr(nameof(RES_TOK_2141)); } }
		public static string RES_TOK_2142 { get { return RC.GetStr(nameof(RES_TOK_2142)); } }
		public static string RES_TOK_2143 { get { return RC.GetStr(nameof(RES_TOK_2143)); } }
		public static string RES_TOK_2144 { get { return RC.GetStr(nameof(RES_TOK_2144)); } }
		public static string RES_TOK_2145 { get { return RC.GetStr(nameof(RES_TOK_2145)); } }
		public static string RES_TOK_2146 { get { return RC.GetStr(nameof(RES_TOK_2146)); } }
		public static string RES_TOK_2147 { get { return RC.GetStr(nameof(RES_TOK_2147)); } }
		public static string RES_TOK_2148 { get { return RC.GetStr(nameof(RES_TOK_2148)); } }
		public static string RES_TOK_2149 { get { return RC.GetStr(nameof(RES_TOK_2149)); } }
		public static string RES_TOK_215 { get { return RC.GetStr(nameof(RES_TOK_215)); } }
		public static string RES_TOK_2150 { get { return RC.GetStr(nameof(RES_TOK_2150)); } }
		/// <summary>
		/// RES_TOK_21500 and RES_TOK_21501 fall between RES_TOK_2150 and RES_TOK_2151.
		/// "RES_TOK_2150" is a prefix of both, and "RES_TOK_2150x" sorts before "RES_TOK_2151"
		/// because '0' is lower than '1' at the fourth digit. These are the only five-digit names
		/// between the 2071x–2078x groups and the 22000-series.
		/// </summary>
		public static string RES_TOK_21500 { get { return RC.GetStr(nameof(RES_TOK_21500)); } }
		public static string RES_TOK_21501 { get { return RC.GetStr(nameof(RES_TOK_21501)); } }
		/// <summary>
		/// Four-digit names resume here with RES_TOK_2151 right after the two RES_TOK_2150x
		/// entries. Searching for a name by numeric value alone would look in the wrong place. The
		/// rule is plain character-by-character comparison.
		/// </summary>
		public static string RES_TOK_2151 { get { return RC.GetStr(nameof(RES_TOK_2151)); } }
		public static string RES_TOK_2152 { get { return RC.GetStr(nameof(RES_TOK_2152)); } }
		public static string RES_TOK_2153 { get { return RC.GetStr(nameof(RES_TOK_2153)); } }
		public static string RES_TOK_2154 { get { return RC.GetStr(nameof(RES_TOK_2154)); } }
		public static string RES_TOK_2155 { get { return RC.GetStr(nameof(RES_TOK_2155)); } }
		public static string RES_TOK_2156 { get { return RC.GetStr(nameof(RES_TOK_2156)); } }
		public static string RES_TOK_2157 { get { return RC.GetStr(nameof(RES_TOK_2157)); } }
		public static string RES_TOK_2158 { get { return RC.GetStr(nameof(RES_TOK_2158)); } }
		public static string RES_TOK_2159 { get { return RC.GetStr(nameof(RES_TOK_2159)); } }
		public static string RES_TOK_216 { get { return RC.GetStr(nameof(RES_TOK_216)); } }
		public static string RES_TOK_2160 { get { return RC.GetStr(nameof(RES_TOK_2160)); } }
		public static string RES_TOK_2161 { get { return RC.GetStr(nameof(RES_TOK_2161)); } }
		public static string RES_TOK_2162 { get { return RC.GetStr(nameof(RES_TOK_2162)); } }
		public static string RES_TOK_2163 { get { return RC.GetStr(nameof(RES_TOK_2163)); } }
		public static string RES_TOK_2164 { get { return RC.GetStr(nameof(RES_TOK_2164)); } }
		public static string RES_TOK_2165 { get { return RC.GetStr(nameof(RES_TOK_2165)); } }
		public static string RES_TOK_2166 { get { return RC.GetStr(nameof(RES_TOK_2166)); } }
		public static string RES_TOK_2167 { get { return RC.GetStr(nameof(RES_TOK_2167)); } }
		public static string RES_TOK_2168 { get { return RC.GetStr(nameof(RES_TOK_2168)); } }
		public static string RES_TOK_2169 { get { return RC.GetStr(nameof(RES_TOK_2169)); } }
		public static string RES_TOK_217 { get { return RC.GetStr(nameof(RES_TOK_217)); } }
		public static string RES_TOK_2170 { get { return RC.GetStr(nameof(RES_TOK_2170)); } }
		public static string RES_TOK_2171 { get { return RC.GetStr(nameof(RES_TOK_2171)); } }
		public static string RES_TOK_2172 { get { return RC.GetStr(nameof(RES_TOK_2172)); } }
		public static string RES_TOK_2173 { get { return RC.GetStr(nameof(RES_TOK_2173)); } }
		public static string RES_TOK_2174 { get { return RC.GetStr(nameof(RES_TOK_2174)); } }
		public static string RES_TOK_2175 { get { return RC.GetStr(nameof(RES_TOK_2175)); } }
		public static string RES_TOK_2176 { get { return RC.GetStr(nameof(RES_TOK_2176)); } }
		public static string RES_TOK_2177 { get { return RC.GetStr(nameof(RES_TOK_2177)); } }
		public static string RES_TOK_2178 { get { return RC.GetStr(nameof(RES_TOK_2178)); } }
		public static string RES_TOK_2179 { get { return RC.GetStr(nameof(RES_TOK_2179)); } }
		public static string RES_TOK_218 { get { return RC.GetStr(nameof(RES_TOK_218)); } }
		public static string RES_TOK_2180 { get { return RC.GetStr(nameof(RES_TOK_2180)); } }
		public static string RES_TOK_2181 { get { return RC.GetStr(nameof(RES_TOK_2181)); } }
		public static string RES_TOK_2182 { get { return RC.GetStr(nameof(RES_TOK_2182)); } }
		public static string RES_TOK_2183 { get { return RC.GetStr(nameof(RES_TOK_2183)); } }
		public static string RES_TOK_2184 { get { return RC.GetStr(nameof(RES_TOK_2184)); } }
		public static string RES_TOK_2185 { get { return RC.GetStr(nameof(RES_TOK_2185)); } }
		public static string RES_TOK_2186 { get { return RC.GetStr(nameof(RES_TOK_2186)); } }
		public static string RES_TOK_2187 { get { return RC.GetStr(nameof(RES_TOK_2187)); } }
		public static string RES_TOK_2188 { get { return RC.GetStr(nameof(RES_TOK_2188)); } }
		public static string RES_TOK_2189 { get { return RC.GetStr(nameof(RES_TOK_2189)); } }
		public static string RES_TOK_219 { get { return RC.GetStr(nameof(RES_TOK_219)); } }
		public static string RES_TOK_2190 { get { return RC.GetStr(nameof(RES_TOK_2190)); } }
		public static string RES_TOK_2191 { get { return RC.GetStr(nameof(RES_TOK_2191)); } }
		public static string RES_TOK_2192 { get { return RC.GetStr(nameof(RES_TOK_2192)); } }
		public static string RES_TOK_2193 { get { return RC.GetStr(nameof(RES_TOK_2193)); } }
		public static string RES_TOK_2194 { get { return RC.GetStr(nameof(RES_TOK_2194)); } }
		public static string RES_TOK_2195 { get { return RC.GetStr(nameof(RES_TOK_2195)); } }
		public static string RES_TOK_2196 { get { return RC.GetStr(nameof(RES_TOK_2196)); } }
		public static string RES_TOK_2197 { get { return RC.GetStr(nameof(RES_TOK_2197)); } }
		public static string RES_TOK_2198 { get { return RC.GetStr(nameof(RES_TOK_2198)); } }
		public static string RES_TOK_2199 { get { return RC.GetStr(nameof(RES_TOK_2199)); } }
		/// <summary>
		/// RES_TOK_22 comes after RES_TOK_2199 for the same reason RES_TOK_21 came after
		/// RES_TOK_2099. The first differing character, '1' against '2', puts all "RES_TOK_21"
		/// names first. It then prefixes RES_TOK_220 and RES_TOK_2200.
		/// </summary>
		public static string RES_TOK_22 { get { return RC.GetStr(nameof(RES_TOK_22)); } }
		public static string RES_TOK_220 { get { return RC.GetStr(nameof(RES_TOK_220)); } }
		public static string RES_TOK_2200 { get { return RC.GetStr(nameof(RES_TOK_2200)); } }
		/// <summary>
		/// The 22000-series is interleaved with four-digit names. RES_TOK_22000 to RES_TOK_22009
		/// follow RES_TOK_2200, then RES_TOK_2201 appears, then RES_TOK_22010 to RES_TOK_22019, and
		/// so on. Each four-digit name RES_TOK_220d is the prefix of the ten five-digit names
		/// RES_TOK_220d0 to RES_TOK_220d9.
		/// </summary>
		public static string RES_TOK_22000 { get { return RC.GetStr(nameof(RES_TOK_22000)); } }
		public static string RES_TOK_22001 { get { return RC.GetStr(nameof(RES_TOK_22001)); } }
		public static string RES_TOK_22002 { get { return RC.GetStr(nameof(RES_TOK_22002)); } }
		public static string RES_TOK_22003 { get { return RC.GetStr(nameof(RES_TOK_22003)); } }
		public static string RES_TOK_22004 { get { return RC.GetStr(nameof(RES_TOK_22004)); } }
		public static string RES_TOK_22005 { get { return RC.GetStr(nameof(RES_TOK_22005)); } }
		public static string RES_TOK_22006 { get { return RC.GetStr(nameof(RES_TOK_22006)); } }
		public static string RES_TOK_22007 { get { return RC.GetStr(nameof(RES_TOK_22007)); } }
		public static string RES_TOK_22008 { get { return RC.GetStr(nameof(RES_TOK_22008)); } }
		public static string RES_TOK_22009 { get { return RC.GetStr(nameof(RES_TOK_22009)); } }
		/// <summary>
		/// RES_TOK_2201 sits between RES_TOK_22009 and RES_TOK_22010. Against "RES_TOK_22009" it
		/// differs first at '0' against '1', so it comes later. It is also a prefix of
		/// "RES_TOK_22010", so it comes before that name.
		/// </summary>
		public static string RES_TOK_2201 { get { return RC.GetStr(nameof(RES_TOK_2201)); } }
		public static string RES_TOK_22010 { get { return RC.GetStr(nameof(RES_TOK_22010)); } }
		public static string RES_TOK_22011 { get { return RC.GetStr(nameof(RES_TOK_22011)); } }
		public static string RES_TOK_22012 { get { return RC.GetStr(nameof(RES_TOK_22012)); } }
		public static string RES_TOK_22013 { get { return RC.GetStr(nameof(RES_TOK_22013)); } }
		public static string RES_TOK_22014 { get { return RC.GetStr(nameof(RES_TOK_22014)); } }
		public static string RES_TOK_22015 { get { return RC.GetStr(nameof(RES_TOK_22015)); } }
		public static string RES_TOK_22016 { get { return RC.GetStr(nameof(RES_TOK_22016)); } }
		public static string RES_TOK_22017 { get { return RC.GetStr(nameof(RES_TOK_22017)); } }
		public static string RES_TOK_22018 { get { return RC.GetStr(nameof(RES_TOK_22018)); } }
		public static string RES_TOK_22019 { get { return RC.GetStr(nameof(RES_TOK_22019)); } }
		public static string RES_TOK_2202 { get { return RC.GetStr(nameof(RES_TOK_2202)); } }
		public static string RES_TOK_22020 { get { return RC.GetStr(nameof(RES_TOK_22020)); } }
		public static string RES_TOK_22021 { get { return RC.GetStr(nameof(RES_TOK_22021)); } }
		public static string RES_TOK_22022 { get { return RC.GetStr(nameof(RES_TOK_22022)); } }
		public static string RES_TOK_22023 { get { return RC.GetStr(nameof(RES_TOK_22023)); } }
		public static string RES_TOK_22024 { get { return RC.GetStr(nameof(RES_TOK_22024)); } }
		public static string RES_TOK_22025 { get { return RC.GetStr(nameof(RES_TOK_22025)); } }
		public static string RES_TOK_22026 { get { return RC.GetStr(nameof(RES_TOK_22026)); } }
		public static string RES_TOK_22027 { get { return RC.GetStr(nameof(RES_TOK_22027)); } }
		public static string RES_TOK_22028 { get { return RC.GetStr(nameof(RES_TOK_22028)); } }
		public static string RES_TOK_22029 { get { return RC.GetStr(nameof(RES_TOK_22029)); } }
		public static string RES_TOK_2203 { get { return RC.GetStr(nameof(RES_TOK_2203)); } }
		public static string RES_TOK_22030 { get { return RC.GetStr(nameof(RES_TOK_22030)); } }
		public static string RES_TOK_22031 { get { return RC.GetStr(nameof(RES_TOK_22031)); } }
		public static string RES_TOK_22032 { get { return RC.GetStr(nameof(RES_TOK_22032)); } }
		public static string RES_TOK_22033 { get { return RC.GetStr(nameof(RES_TOK_22033)); } }
		public static string RES_TOK_22034 { get { return RC.GetStr(nameof(RES_TOK_22034)); } }
		public static string RES_TOK_22035 { get { return RC.GetStr(nameof(RES_TOK_22035)); } }
		public static string RES_TOK_22036 { get { return RC.GetStr(nameof(RES_TOK_22036)); } }
		public static string RES_TOK_22037 { get { return RC.GetStr(nameof(RES_TOK_22037)); } }
		public static string RES_TOK_22038 { get { return RC.GetStr(nameof(RES_TOK_22038)); } }
		public static string RES_TOK_22039 { get { return RC.GetStr(nameof(RES_TOK_22039)); } }
		public static string RES_TOK_2204 { get { return RC.GetStr(nameof(RES_TOK_2204)); } }
		public static string RES_TOK_22040 { get { return RC.GetStr(nameof(RES_TOK_22040)); } }
		public static string RES_TOK_22041 { get { return RC.GetStr(nameof(RES_TOK_22041)); } }
		public static string RES_TOK_22042 { get { return RC.GetStr(nameof(RES_TOK_22042)); } }
		public static string RES_TOK_22043 { get { return RC.GetStr(nameof(RES_TOK_22043)); } }
		public static string RES_TOK_22044 { get { return RC.GetStr(nameof(RES_TOK_22044)); } }
		public static string RES_TOK_22045 { get { return RC.GetStr(nameof(RES_TOK_22045)); } }
		public static string RES_TOK_22046 { get { return RC.GetStr(nameof(RES_TOK_22046)); } }
		public static string RES_TOK_22047 { get { return RC.GetStr(nameof(RES_TOK_22047)); } }
		public static string RES_TOK_22048 { get { return RC.GetStr(nameof(RES_TOK_22048)); } }
		public static string RES_TOK_22049 { get { return RC.GetStr(nameof(RES_TOK_22049)); } }
		/// <summary>
		/// RES_TOK_2205 is the last four-digit name in this file. It is followed only by
		/// RES_TOK_22050 to RES_TOK_22058, so the listing stops partway through that group of ten.
		/// </summary>
		public static string RES_TOK_2205 { get { return RC.GetStr(nameof(RES_TOK_2205)); } }
		public static string RES_TOK_22050 { get { return RC.GetStr(nameof(RES_TOK_22050)); } }
		public static string RES_TOK_22051 { get { return RC.GetStr(nameof(RES_TOK_22051)); } }
		public static string RES_TOK_22052 { get { return RC.GetStr(nameof(RES_TOK_22052)); } }
		public static string RES_TOK_22053 { get { return RC.GetStr(nameof(RES_TOK_22053)); } }
		public static string RES_TOK_22054 { get { return RC.GetStr(nameof(RES_TOK_22054)); } }
		public static string RES_TOK_22055 { get { return RC.GetStr(nameof(RES_TOK_22055)); } }
		public static string RES_TOK_22056 { get { return RC.GetStr(nameof(RES_TOK_22056)); } }
		public static string RES_TOK_22057 { get { return RC.GetStr(nameof(RES_TOK_22057)); } }
		/// <summary>
		/// RES_TOK_22058 is the last entry here and closes the ordinal range that began at
		/// RES_TOK_2071. Declaring a property with a name that already exists on RS, in this
		/// declaration or any other partial declaration of the class, is a compile-time error. A
		/// duplicate key therefore cannot appear through this class.
		/// </summary>
		public static string RES_TOK_22058 { get { return RC.GetStr(nameof(RES_TOK_22058)); } }
	}
}
