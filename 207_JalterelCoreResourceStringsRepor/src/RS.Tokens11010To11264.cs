/*
 * Exposes 282 read-only static string properties on RS, each of which forwards a fixed key to
 * RC.GetStr and returns whatever that call gives back. Every key literal is exactly the name of
 * the property that holds it, so callers get compile-time names for string lookups instead of
 * typing the keys themselves. No state is kept and no order of calls is needed, because each read
 * simply makes a fresh call. The properties are sorted by ordinal string order of their names, not
 * by numeric value, so short keys such as RES_TOK_1102, RES_TOK_111 and RES_TOK_112 sit among the
 * five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	using System.Resources;

	public static partial class RS
	{
		/// <summary>
		/// Every getter in this file has this exact shape, with no field, cache, null check or
		/// default value. Reading RES_TOK_11010 twice therefore calls RC.GetStr("RES_TOK_11010")
		/// twice, and whatever that call returns reaches the caller unchanged. The compiler does
		/// not compare the string literal with the property name, so a mistyped literal still
		/// builds and quietly sends a different key.
		/// </summary>
		public static string RES_TOK_11010 { get { return RC.GetStr("RES_TOK_11010"); } }
		public static string RES_TOK_11011 { get { return RC.GetStr("RES_TOK_11011"); } }
		public static string RES_TOK_11012 { get { return RC.GetStr("RES_TOK_11012"); } }
		public static string RES_TOK_11013 { get { return RC.GetStr("RES_TOK_11013"); } }
		public static string RES_TOK_11014 { get { return RC.GetStr("RES_TOK_11014"); } }
		public static string RES_TOK_11015 { get { return RC.GetStr("RES_TOK_11015"); } }
		public static string RES_TOK_11016 { get { return RC.GetStr("RES_TOK_11016"); } }
		public static string RES_TOK_11017 { get { return RC.GetStr("RES_TOK_11017"); } }
		public static string RES_TOK_11018 { get { return RC.GetStr("RES_TOK_11018"); } }
		public static string RES_TOK_11019 { get { return RC.GetStr("RES_TOK_11019"); } }
		/// <summary>
		/// RES_TOK_1102 sits here because of ordinal ordering. Compared with "RES_TOK_11019", the
		/// two names first differ after "RES_TOK_110", where '1' sorts before '2', so every 1101x
		/// name comes first. Compared with "RES_TOK_11020", "RES_TOK_1102" is a prefix of it, and
		/// the shorter string sorts first.
		/// </summary>
		public static string RES_TOK_1102 { get { return RC.GetStr("RES_TOK_1102"); } }
		/// <summary>
		/// From here up to RES_TOK_11029, every name starts with "RES_TOK_1102", so they follow the
		/// shorter RES_TOK_1102 directly. The same prefix rule repeats for each decade:
		/// RES_TOK_1103 leads 11030 to 11039, RES_TOK_1104 leads 11040 to 11049, and so on.
		/// </summary>
		public static string RES_TOK_11020 { get { return RC.GetStr("RES_TOK_11020"); } }
		public static string RES_TOK_11021 { get { return RC.GetStr("RES_TOK_11021"); } }
		public static string RES_TOK_11022 { get { return RC.GetStr("RES_TOK_11022"); } }
		public static string RES_TOK_11023 { get { return RC.GetStr("RES_TOK_11023"); } }
		public static string RES_TOK_11024 { get { return RC.GetStr("RES_TOK_11024"); } }
		public static string RES_TOK_11025 { get { return RC.GetStr("RES_TOK_11025"); } }
		public static string RES_TOK_11026 { get { return RC.GetStr("RES_TOK_11026"); } }
		public static string RES_TOK_11027 { get { return RC.GetStr("RES_TOK_11027"); } }
		public static string RES_TOK_11028 { get { return RC.GetStr("RES_TOK_11028"); } }
		public static string RES_TOK_11029 { get { return RC.GetStr("RES_TOK_11029"); } }
		/// <summary>
		/// The key "RES_TOK_1103" is passed exactly as written, without padding or reformatting. A
		/// number written as 1103 here is a different key from any five-digit number, so keeping
		/// the literal equal to the property name is what ties this accessor to its lookup.
		/// </summary>
		public static string RES_TOK_1103 { get { return RC.GetStr("RES_TOK_1103"); } }
		public static string RES_TOK_11030 { get { return RC.GetStr("RES_TOK_11030"); } }
		public static string RES_TOK_11031 { get { return RC.GetStr("RES_TOK_11031"); } }
		public static string RES_TOK_11032 { get { return RC.GetStr("RES_TOK_11032"); } }
		public static string RES_TOK_11033 { get { return RC.GetStr("RES_TOK_11033"); } }
		public static string RES_TOK_11034 { get { return RC.GetStr("RES_TOK_11034"); } }
		public static string RES_TOK_11035 { get { return RC.GetStr("RES_TOK_11035"); } }
		public static string RES_TOK_11036 { get { return RC.GetStr("RES_TOK_11036"); } }
		public static string RES_TOK_11037 { get { return RC.GetStr("RES_TOK_11037"); } }
		public static string RES_TOK_11038 { get { return RC.GetStr("RES_TOK_11038"); } }
		public static string RES_TOK_11039 { get { return RC.GetStr("RES_TOK_11039"); } }
		public static string RES_TOK_1104 { get { return RC.GetStr("RES_TOK_1104"); } }
		public static string RES_TOK_11040 { get { return RC.GetStr("RES_TOK_11040"); } }
		public static string RES_TOK_11041 { get { return RC.GetStr("RES_TOK_11041"); } }
		public static string RES_TOK_11042 { get { return RC.GetStr("RES_TOK_11042"); } }
		public static string RES_TOK_11043 { get { return RC.GetStr("RES_TOK_11043"); } }
		public static string RES_TOK_11044 { get { return RC.GetStr("RES_TOK_11044"); } }
		public static string RES_TOK_11045 { get { return RC.GetStr("RES_TOK_11045"); } }
		public static string RES_TOK_11046 { get { return RC.GetStr("RES_TOK_11046"); } }
		public static string RES_TOK_11047 { get { return RC.GetStr("RES_TOK_11047"); } }
		public static string RES_TOK_11048 { get { return RC.GetStr("RES_TOK_11048"); } }
		public static string RES_TOK_11049 { get { return RC.GetStr("RES_TOK_11049"); } }
		/// <summary>
		/// The pattern repeats: RES_TOK_1105 comes after RES_TOK_11049 and before RES_TOK_11050. To
		/// add a key in this range, find its ordinal position by comparing names character by
		/// character rather than by numeric size, so the list stays easy to scan.
		/// </summary>
		public static string RES_TOK_1105 { get { return RC.GetStr("RES_TOK_1105"); } }
		public static string RES_TOK_11050 { get { return RC.GetStr("RES_TOK_11050"); } }
		public static string RES_TOK_11051 { get { return RC.GetStr("RES_TOK_11051"); } }
		public static string RES_TOK_11052 { get { return RC.GetStr("RES_TOK_11052"); } }
		public static string RES_TOK_11053 { get { return RC.GetStr("RES_TOK_11053"); } }
		public static string RES_TOK_11054 { get { return RC.GetStr("RES_TOK_11054"); } }
		public static string RES_TOK_11055 { get { return RC.GetStr("RES_TOK_11055"); } }
		public static string RES_TOK_11056 { get { return RC.GetStr("RES_TOK_11056"); } }
		public static string RES_TOK_11057 { get { return RC.GetStr("RES_TOK_11057"); } }
		public static string RES_TOK_11058 { get { return RC.GetStr("RES_TOK_11058"); } }
		public static string RES_TOK_11059 { get { return RC.GetStr("RES_TOK_11059"); } }
		public static string RES_TOK_1106 { get { return RC.GetStr("RES_TOK_1106"); } }
		public static string RES_TOK_11060 { get { return RC.GetStr("RES_TOK_11060"); } }
		public static string RES_TOK_11061 { get { return RC.GetStr("RES_TOK_11061"); } }
		public static string RES_TOK_11062 { get { return RC.GetStr("RES_TOK_11062"); } }
		public static string RES_TOK_11063 { get { return RC.GetStr("RES_TOK_11063"); } }
		public static string RES_TOK_11064 { get { return RC.GetStr("RES_TOK_11064"); } }
		public static string RES_TOK_11065 { get { return RC.GetStr("RES_TOK_11065"); } }
		public static string RES_TOK_11066 { get { return RC.GetStr("RES_TOK_11066"); } }
		public static string RES_TOK_11067 { get { return RC.GetStr("RES_TOK_11067"); } }
		public static string RES_TOK_11068 { get { return RC.GetStr("RES_TOK_11068"); } }
		public static string RES_TOK_11069 { get { return RC.GetStr("RES_TOK_11069"); } }
		public static string RES_TOK_1107 { get { return RC.GetStr("RES_TOK_1107"); } }
		public static string RES_TOK_11070 { get { return RC.GetStr("RES_TOK_11070"); } }
		public static string RES_TOK_11071 { get { return RC.GetStr("RES_TOK_11071"); } }
		public static string RES_TOK_11072 { get { return RC.GetStr("RES_TOK_11072"); } }
		public static string RES_TOK_11073 { get { return RC.GetStr("RES_TOK_11073"); } }
		public static string RES_TOK_11074 { get { return RC.GetStr("RES_TOK_11074"); } }
		public static string RES_TOK_11075 { get { return RC.GetStr("RES_TOK_11075"); } }
		public static string RES_TOK_11076 { get { return RC.GetStr("RES_TOK_11076"); } }
		public static string RES_TOK_11077 { get { return RC.GetStr("RES_TOK_11077"); } }
		public static string RES_TOK_11078 { get { return RC.GetStr("RES_TOK_11078"); } }
		public static string RES_TOK_11079 { get { return RC.GetStr("RES_TOK_11079"); } }
		public static string RES_TOK_1108 { get { return RC.GetStr("RES_TOK_1108"); } }
		public static string RES_TOK_11080 { get { return RC.GetStr("RES_TOK_11080"); } }
		public static string RES_TOK_11081 { get { return RC.GetStr("RES_TOK_11081"); } }
		public static string RES_TOK_11082 { get { return RC.GetStr("RES_TOK_11082"); } }
		public static string RES_TOK_11083 { get { return RC.GetStr("RES_TOK_11083"); } }
		public static string RES_TOK_11084 { get { return RC.GetStr("RES_TOK_11084"); } }
		public static string RES_TOK_11085 { get { return RC.GetStr("RES_TOK_11085"); } }
		public static string RES_TOK_11086 { get { return RC.GetStr("RES_TOK_11086"); } }
		public static string RES_TOK_11087 { get { return RC.GetStr("RES_TOK_11087"); } }
		public static string RES_TOK_11088 { get { return RC.GetStr("RES_TOK_11088"); } }
		public static string RES_TOK_11089 { get { return RC.GetStr("RES_TOK_11089"); } }
		/// <summary>
		/// RES_TOK_1109 leads the last decade of the 110xx block, 11090 to 11099, just as the
		/// earlier four-digit names lead theirs.
		/// </summary>
		public static string RES_TOK_1109 { get { return RC.GetStr("RES_TOK_1109"); } }
		public static string RES_TOK_11090 { get { return RC.GetStr("RES_TOK_11090"); } }
		public static string RES_TOK_11091 { get { return RC.GetStr("RES_TOK_11091"); } }
		public static string RES_TOK_11092 { get { return RC.GetStr("RES_TOK_11092"); } }
		public static string RES_TOK_11093 { get { return RC.GetStr("RES_TOK_11093"); } }
		public static string RES_TOK_11094 { get { return RC.GetStr("RES_TOK_11094"); } }
		public static string RES_TOK_11095 { get { return RC.GetStr("RES_TOK_11095"); } }
		public static string RES_TOK_11096 { get { return RC.GetStr("RES_TOK_11096"); } }
		public static string RES_TOK_11097 { get { return RC.GetStr("RES_TOK_11097"); } }
		public static string RES_TOK_11098 { get { return RC.GetStr("RES_TOK_11098"); } }
		public static string RES_TOK_11099 { get { return RC.GetStr("RES_TOK_11099"); } }
		/// <summary>
		/// RES_TOK_111 follows RES_TOK_11099 because after the shared "RES_TOK_11", '0' sorts
		/// before '1'. That places every 110xx and 110x name before it. It is also a prefix of
		/// RES_TOK_1110 and RES_TOK_11100, which is why those two come right after it, in that
		/// order.
		/// </summary>
		public static string RES_TOK_111 { get { return RC.GetStr("RES_TOK_111"); } }
		/// <summary>
		/// RES_TOK_1110 starts the 111xx block the way RES_TOK_1102 started the 1102x decade. It is
		/// a prefix of RES_TOK_11100, so it is placed ahead of it.
		/// </summary>
		public static string RES_TOK_1110 { get { return RC.GetStr("RES_TOK_1110"); } }
		/// <summary>
		/// Names RES_TOK_11100 through RES_TOK_11199 run from here, broken only by the four-digit
		/// names RES_TOK_1111 through RES_TOK_1119, each placed just before its own decade.
		/// </summary>
		public static string RES_TOK_11100 { get { return RC.GetStr("RES_TOK_11100"); } }
		public static string RES_TOK_11101 { get { return RC.GetStr("RES_TOK_11101"); } }
		public static string RES_TOK_11102 { get { return RC.GetStr("RES_TOK_11102"); } }
		public static string RES_TOK_11103 { get { return RC.GetStr("RES_TOK_11103"); } }
		public static string RES_TOK_11104 { get { return RC.GetStr("RES_TOK_11104"); } }
		public static string RES_TOK_11105 { get { return RC.GetStr("RES_TOK_11105"); } }
		public static string RES_TOK_11106 { get { return RC.GetStr("RES_TOK_11106"); } }
		public static string RES_TOK_11107 { get { return RC.GetStr("RES_TOK_11107"); } }
		public static string RES_TOK_11108 { get { return RC.GetStr("RES_TOK_11108"); } }
		public static string RES_TOK_11109 { get { return RC.GetStr("RES_TOK_11109"); } }
		/// <summary>
		/// RES_TOK_1111 sits between RES_TOK_11109 and RES_TOK_11110. As before, '0' sorts before
		/// '1' at the fifth digit, and the four-digit name is a prefix of the next five-digit one.
		/// </summary>
		public static string RES_TOK_1111 { get { return RC.GetStr("RES_TOK_1111"); } }
		public static string RES_TOK_11110 { get { return RC.GetStr("RES_TOK_11110"); } }
		public static string RES_TOK_11111 { get { return RC.GetStr("RES_TOK_11111"); } }
		public static string RES_TOK_11112 { get { return RC.GetStr("RES_TOK_11112"); } }
		public static string RES_TOK_11113 { get { return RC.GetStr("RES_TOK_11113"); } }
		public static string RES_TOK_11114 { get { return RC.GetStr("RES_TOK_11114"); } }
		public static string RES_TOK_11115 { get { return RC.GetStr("RES_TOK_11115"); } }
		public static string RES_TOK_11116 { get { return RC.GetStr("RES_TOK_11116"); } }
		public static string RES_TOK_11117 { get { return RC.GetStr("RES_TOK_11117"); } }
		public static string RES_TOK_11118 { get { return RC.GetStr("RES_TOK_11118"); } }
		public static string RES_TOK_11119 { get { return RC.GetStr("RES_TOK_11119"); } }
		public static string RES_TOK_1112 { get { return RC.GetStr("RES_TOK_1112"); } }
		public static string RES_TOK_11120 { get { return RC.GetStr("RES_TOK_11120"); } }
		public static string RES_TOK_11121 { get { return RC.GetStr("RES_TOK_11121"); } }
		public static string RES_TOK_11122 { get { return RC.GetStr("RES_TOK_11122"); } }
		public static string RES_TOK_11123 { get { return RC.GetStr("RES_TOK_11123"); } }
		public static string RES_TOK_11124 { get { return RC.GetStr("RES_TOK_11124"); } }
		public static string RES_TOK_11125 { get { return RC.GetStr("RES_TOK_11125"); } }
		public static string RES_TOK_11126 { get { return RC.GetStr("RES_TOK_11126"); } }
		public static string RES_TOK_11127 { get { return RC.GetStr("RES_TOK_11127"); } }
		public static string RES_TOK_11128 { get { return RC.GetStr("RES_TOK_11128"); } }
		public static string RES_TOK_11129 { get { return RC.GetStr("RES_TOK_11129"); } }
		public static string RES_TOK_1113 { get { return RC.GetStr("RES_TOK_1113"); } }
		public static string RES_TOK_11130 { get { return RC.GetStr("RES_TOK_11130"); } }
		public static string RES_TOK_11131 { get { return RC.GetStr("RES_TOK_11131"); } }
		public static string RES_TOK_11132 { get { return RC.GetStr("RES_TOK_11132"); } }
		public static string RES_TOK_11133 { get { return RC.GetStr("RES_TOK_11133"); } }
		public static string RES_TOK_11134 { get { return RC.GetStr("RES_TOK_11134"); } }
		public static string RES_TOK_11135 { get { return RC.GetStr("RES_TOK_11135"); } }
		public static string RES_TOK_11136 { get { return RC.GetStr("RES_TOK_11136"); } }
		public static string RES_TOK_11137 { get { return RC.GetStr("RES_TOK_11137"); } }
		public static string RES_TOK_11138 { get { return RC.GetStr("RES_TOK_11138"); } }
		public static string RES_TOK_11139 { get { return RC.GetStr("RES_TOK_11139"); } }
		public static string RES_TOK_1114 { get { return RC.GetStr("RES_TOK_1114"); } }
		public static string RES_TOK_11140 { get { return RC.GetStr("RES_TOK_11140"); } }
		public static string RES_TOK_11141 { get { return RC.GetStr("RES_TOK_11141"); } }
		public static string RES_TOK_11142 { get { return RC.GetStr("RES_TOK_11142"); } }
		public static string RES_TOK_11143 { get { return RC.GetStr("RES_TOK_11143"); } }
		public static string RES_TOK_11144 { get { return RC.GetStr("RES_TOK_11144"); } }
		public static string RES_TOK_11145 { get { return RC.GetStr("RES_TOK_11145"); } }
		public static string RES_TOK_11146 { get { return RC.GetStr("RES_TOK_11146"); } }
		public static string RES_TOK_11147 { get { return RC.GetStr("RES_TOK_11147"); } }
		public static string RES_TOK_11148 { get { return RC.GetStr("RES_TOK_11148"); } }
		public static string RES_TOK_11149 { get { return RC.GetStr("RES_TOK_11149"); } }
		/// <summary>
		/// RES_TOK_1115 is another prefix entry. Its key is the literal "RES_TOK_1115" and nothing
		/// derives it from a neighbouring value, so renaming the property alone would leave it
		/// sending the old key.
		/// </summary>
		public static string RES_TOK_1115 { get { return RC.GetStr("RES_TOK_1115"); } }
		public static string RES_TOK_11150 { get { return RC.GetStr("RES_TOK_11150"); } }
		public static string RES_TOK_11151 { get { return RC.GetStr("RES_TOK_11151"); } }
		public static string RES_TOK_11152 { get { return RC.GetStr("RES_TOK_11152"); } }
		public static string RES_TOK_11153 { get { return RC.GetStr("RES_TOK_11153"); } }
		public static string RES_TOK_11154 { get { return RC.GetStr("RES_TOK_11154"); } }
		public static string RES_TOK_11155 { get { return RC.GetStr("RES_TOK_11155"); } }
		public static string RES_TOK_11156 { get { return RC.GetStr("RES_TOK_11156"); } }
		public static string RES_TOK_11157 { get { return RC.GetStr("RES_TOK_11157"); } }
		public static string RES_TOK_11158 { get { return RC.GetStr("RES_TOK_11158"); } }
		public static string RES_TOK_11159 { get { return RC.GetStr("RES_TOK_11159"); } }
		public static string RES_TOK_1116 { get { return RC.GetStr("RES_TOK_1116"); } }
		public static string RES_TOK_11160 { get { return RC.GetStr("RES_TOK_11160"); } }
		public static string RES_TOK_11161 { get { return RC.GetStr("RES_TOK_11161"); } }
		public static string RES_TOK_11162 { get { return RC.GetStr("RES_TOK_11162"); } }
		public static string RES_TOK_11163 { get { return RC.GetStr("RES_TOK_11163"); } }
		public static string RES_TOK_11164 { get { return RC.GetStr("RES_TOK_11164"); } }
		public static string RES_TOK_11165 { get { return RC.GetStr("RES_TOK_11165"); } }
		public static string RES_TOK_11166 { get { return RC.GetStr("RES_TOK_11166"); } }
		public static string RES_TOK_11167 { get { return RC.GetStr("RES_TOK_11167"); } }
		public static string RES_TOK_11168 { get { return RC.GetStr("RES_TOK_11168"); } }
		public static string RES_TOK_11169 { get { return RC.GetStr("RES_TOK_11169"); } }
		public static string RES_TOK_1117 { get { return RC.GetStr("RES_TOK_1117"); } }
		public static string RES_TOK_11170 { get { return RC.GetStr("RES_TOK_11170"); } }
		public static string RES_TOK_11171 { get { return RC.GetStr("RES_TOK_11171"); } }
		public static string RES_TOK_11172 { get { return RC.GetStr("RES_TOK_11172"); } }
		public static string RES_TOK_11173 { get { return RC.GetStr("RES_TOK_11173"); } }
		public static string RES_TOK_11174 { get { return RC.GetStr("RES_TOK_11174"); } }
		public static string RES_TOK_11175 { get { return RC.GetStr("RES_TOK_11175"); } }
		public static string RES_TOK_11176 { get { return RC.GetStr("RES_TOK_11176"); } }
		public static string RES_TOK_11177 { get { return RC.GetStr("RES_TOK_11177"); } }
		public static string RES_TOK_11178 { get { return RC.GetStr("RES_TOK_11178"); } }
		public static string RES_TOK_11179 { get { return RC.GetStr("RES_TOK_11179"); } }
		public static string RES_TOK_1118 { get { return RC.GetStr("RES_TOK_1118"); } }
		public static string RES_TOK_11180 { get { return RC.GetStr("RES_TOK_11180"); } }
		public static string RES_TOK_11181 { get { return RC.GetStr("RES_TOK_11181"); } }
		public static string RES_TOK_11182 { get { return RC.GetStr("RES_TOK_11182"); } }
		public static string RES_TOK_11183 { get { return RC.GetStr("RES_TOK_11183"); } }
		public static string RES_TOK_11184 { get { return RC.GetStr("RES_TOK_11184"); } }
		public static string RES_TOK_11185 { get { return RC.GetStr("RES_TOK_11185"); } }
		public static string RES_TOK_11186 { get { return RC.GetStr("RES_TOK_11186"); } }
		public static string RES_TOK_11187 { get { return RC.GetStr("RES_TOK_11187"); } }
		public static string RES_TOK_11188 { get { return RC.GetStr("RES_TOK_11188"); } }
		public static string RES_TOK_11189 { get { return RC.GetStr("RES_TOK_11189"); } }
		public static string RES_TOK_1119 { get { return RC.GetStr("RES_TOK_1119"); } }
		public static string RES_TOK_11190 { get { return RC.GetStr("RES_TOK_11190"); } }
		public static string RES_TOK_11191 { get { return RC.GetStr("RES_TOK_11191"); } }
		public static string RES_TOK_11192 { get { return RC.GetStr("RES_TOK_11192"); } }
		public static string RES_TOK_11193 { get { return RC.GetStr("RES_TOK_11193"); } }
		public static string RES_TOK_11194 { get { return RC.GetStr("RES_TOK_11194"); } }
		public static string RES_TOK_11195 { get { return RC.GetStr("RES_TOK_11195"); } }
		public static string RES_TOK_11196 { get { return RC.GetStr("RES_TOK_11196"); } }
		public static string RES_TOK_11197 { get { return RC.GetStr("RES_TOK_11197"); } }
		public static string RES_TOK_11198 { get { return RC.GetStr("RES_TOK_11198"); } }
		public static string RES_TOK_11199 { get { return RC.GetStr("RES_TOK_11199"); } }
		/// <summary>
		/// RES_TOK_112 comes after RES_TOK_11199 because, after "RES_TOK_11", '2' sorts above '1'.
		/// It precedes RES_TOK_1120 and RES_TOK_11200 because it is a prefix of both.
		/// </summary>
		public static string RES_TOK_112 { get { return RC.GetStr("RES_TOK_112"); } }
		/// <summary>
		/// RES_TOK_1120 opens the 112xx block and is followed by its own decade, 11200 to 11209.
		/// The same prefix placement continues up to RES_TOK_1126.
		/// </summary>
		public static string RES_TOK_1120 { get { return RC.GetStr("RES_TOK_1120"); } }
		public static string RES_TOK_11200 { get { return RC.GetStr("RES_TOK_11200"); } }
		public static string RES_TOK_11201 { get { return RC.GetStr("RES_TOK_11201"); } }
		public static string RES_TOK_11202 { get { return RC.GetStr("RES_TOK_11202"); } }
		public static string RES_TOK_11203 { get { return RC.GetStr("RES_TOK_11203"); } }
		public static string RES_TOK_11204 { get { return RC.GetStr("RES_TOK_11204"); } }
		public static string RES_TOK_11205 { get { return RC.GetStr("RES_TOK_11205"); } }
		public static string RES_TOK_11206 { get { return RC.GetStr("RES_TOK_11206"); } }
		public static string RES_TOK_11207 { get { return RC.GetStr("RES_TOK_11207"); } }
		public static string RES_TOK_11208 { get { return RC.GetStr("RES_TOK_11208"); } }
		public static string RES_TOK_11209 { get { return RC.GetStr("RES_TOK_11209"); } }
		/// <summary>
		/// RES_TOK_1121 falls between RES_TOK_11209 and RES_TOK_11210, by the same
		/// character-by-character comparison used for every other four-digit name here.
		/// </summary>
		public static string RES_TOK_1121 { get { return RC.GetStr("RES_TOK_1121"); } }
		public static string RES_TOK_11210 { get { return RC.GetStr("RES_TOK_11210"); } }
		public static string RES_TOK_11211 { get { return RC.GetStr("RES_TOK_11211"); } }
		public static string RES_TOK_11212 { get { return RC.GetStr("RES_TOK_11212"); } }
		public static string RES_TOK_11213 { get { return RC.GetStr("RES_TOK_11213"); } }
		public static string RES_TOK_11214 { get { return RC.GetStr("RES_TOK_11214"); } }
		public static string RES_TOK_11215 { get { return RC.GetStr("RES_TOK_11215"); } }
		public static string RES_TOK_11216 { get { return RC.GetStr("RES_TOK_11216"); } }
		public static string RES_TOK_11217 { get { return RC.GetStr("RES_TOK_11217"); } }
		public static string RES_TOK_11218 { get { return RC.GetStr("RES_TOK_11218"); } }
		public static string RES_TOK_11219 { get { return RC.GetStr("RES_TOK_11219"); } }
		public static string RES_TOK_1122 { get { return RC.GetStr("RES_TOK_1122"); } }
		public static string RES_TOK_11220 { get { return RC.GetStr("RES_TOK_11220"); } }
		public static string RES_TOK_11221 { get { return RC.GetStr("RES_TOK_11221"); } }
		public static string RES_TOK_11222 { get { return RC.GetStr("RES_TOK_11222"); } }
		public static string RES_TOK_11223 { get { return RC.GetStr("RES_TOK_11223"); } }
		public static string RES_TOK_11224 { get { return RC.GetStr("RES_TOK_11224"); } }
		public static string RES_TOK_11225 { get { return RC.GetStr("RES_TOK_11225"); } }
		public static string RES_TOK_11226 { get { return RC.GetStr("RES_TOK_11226"); } }
		public static string RES_TOK_11227 { get { return RC.GetStr("RES_TOK_11227"); } }
		public static string RES_TOK_11228 { get { return RC.GetStr("RES_TOK_11228"); } }
		public static string RES_TOK_11229 { get { return RC.GetStr("RES_TOK_11229"); } }
		public static string RES_TOK_1123 { get { return RC.GetStr("RES_TOK_1123"); } }
		public static string RES_TOK_11230 { get { return RC.GetStr("RES_TOK_11230"); } }
		public static string RES_TOK_11231 { get { return RC.GetStr("RES_TOK_11231"); } }
		public static string RES_TOK_11232 { get { return RC.GetStr("RES_TOK_11232"); } }
		public static string RES_TOK_11233 { get { return RC.GetStr("RES_TOK_11233"); } }
		public static string RES_TOK_11234 { get { return RC.GetStr("RES_TOK_11234"); } }
		public static string RES_TOK_11235 { get { return RC.GetStr("RES_TOK_11235"); } }
		public static string RES_TOK_11236 { get { return RC.GetStr("RES_TOK_11236"); } }
		public static string RES_TOK_11237 { get { return RC.GetStr("RES_TOK_11237"); } }
		public static string RES_TOK_11238 { get { return RC.GetStr("RES_TOK_11238"); } }
		public static string RES_TOK_11239 { get { return RC.GetStr("RES_TOK_11239"); } }
		/// <summary>
		/// RES_TOK_1124 is placed after RES_TOK_11239 and before RES_TOK_11240. Its getter has no
		/// special handling; it only passes a different literal.
		/// </summary>
		public static string RES_TOK_1124 { get { return RC.GetStr("RES_TOK_1124"); } }
		public static string RES_TOK_11240 { get { return RC.GetStr("RES_TOK_11240"); } }
		public static string RES_TOK_11241 { get { return RC.GetStr("RES_TOK_11241"); } }
		public static string RES_TOK_11242 { get { return RC.GetStr("RES_TOK_11242"); } }
		public static string RES_TOK_11243 { get { return RC.GetStr("RES_TOK_11243"); } }
		public static string RES_TOK_11244 { get { return RC.GetStr("RES_TOK_11244"); } }
		public static string RES_TOK_11245 { get { return RC.GetStr("RES_TOK_11245"); } }
		public static string RES_TOK_11246 { get { return RC.GetStr("RES_TOK_11246"); } }
		public static string RES_TOK_11247 { get { return RC.GetStr("RES_TOK_11247"); } }
		public static string RES_TOK_11248 { get { return RC.GetStr("RES_TOK_11248"); } }
		public static string RES_TOK_11249 { get { return RC.GetStr("RES_TOK_11249"); } }
		public static string RES_TOK_1125 { get { return RC.GetStr("RES_TOK_1125"); } }
		public static string RES_TOK_11250 { get { return RC.GetStr("RES_TOK_11250"); } }
		public static string RES_TOK_11251 { get { return RC.GetStr("RES_TOK_11251"); } }
		public static string RES_TOK_11252 { get { return RC.GetStr("RES_TOK_11252"); } }
		public static string RES_TOK_11253 { get { return RC.GetStr("RES_TOK_11253"); } }
		public static string RES_TOK_11254 { get { return RC.GetStr("RES_TOK_11254"); } }
		public static string RES_TOK_11255 { get { return RC.GetStr("RES_TOK_11255"); } }
		public static string RES_TOK_11256 { get { return RC.GetStr("RES_TOK_11256"); } }
		public static string RES_TOK_11257 { get { return RC.GetStr("RES_TOK_11257"); } }
		public static string RES_TOK_11258 { get { return RC.GetStr("RES_TOK_11258"); } }
		public static string RES_TOK_11259 { get { return RC.GetStr("RES_TOK_11259"); } }
		/// <summary>
		/// RES_TOK_1126 is the last four-digit name in the file. It leads only the partial decade
		/// 11260 to 11264, which ends the list.
		/// </summary>
		public static string RES_TOK_1126 { get { return RC.GetStr("RES_TOK_1126"); } }
		public static string RES_TOK_11260 { get { return RC.GetStr("RES_TOK_11260"); } }
		public static string RES_TOK_11261 { get { return RC.GetStr("RES_TOK_11261"); } }
		public static string RES_TOK_11262 { get { return RC.GetStr("RES_TOK_11262"); } }
		public static string RES_TOK_11263 { get { return RC.GetStr("RES_TOK_11263"); } }
		/// <summary>
		/// RES_TOK_11264 has the highest key here in ordinal order. A new accessor whose name sorts
		/// after it would go below this line. Like every other getter, it calls
		/// RC.GetStr("RES_TOK_11264") on each read, passing the same literal as its own name.
		/// </summary>
		public static string RES_TOK_11264 { get { return RC.GetStr("RES_TOK_11264"); } }
	}
}
