#pragma warning disable 1591

namespace Core.Rpt.Res {
	using Core.Sys;

	public static partial class RS {
		/// <summary>
		/// The [NotNull] annotation states to callers and analyzers that the getter does not return
		/// null. The getter itself does no check, so the promise rests on what RC.GetStr returns
		/// for the key. Every property in this class repeats the same two-line shape: the
		/// annotation, then a getter whose string literal matches the property name character for
		/// character.
		/// </summary>
		[NotNull]
		public static string RES_TOK_6120 { get => RC.GetStr( "RES_TOK_6120" ); }
		/// <summary>
		/// The key literal, not the property name, is what reaches RC.GetStr. When copying a line
		/// to add or rename a property, change both together. Otherwise, for example, RES_TOK_6121
		/// would silently pass a different key such as "RES_TOK_6120" and return that key's text.
		/// </summary>
		[NotNull]
		public static string RES_TOK_6121 { get => RC.GetStr( "RES_TOK_6121" ); }
		[NotNull]
		public static string RES_TOK_6122 { get => RC.GetStr( "RES_TOK_6122" ); }
		[NotNull]
		public static string RES_TOK_6123 { get => RC.GetStr( "RES_TOK_6123" ); }
		[NotNull]
		public static string RES_TOK_6124 { get => RC.GetStr( "RES_TOK_6124" ); }
		[NotNull]
		public static string RES_TOK_6125 { get => RC.GetStr( "RES_TOK_6125" ); }
		/// <summary>
		/// Each read makes a fresh RC.GetStr call with the same constant key. Two reads of
		/// RES_TOK_6126 can therefore differ only if RC.GetStr itself returns different strings for
		/// that key between the calls.
		/// </summary>
		[NotNull]
		public static string RES_TOK_6126 { get => RC.GetStr( "RES_TOK_6126" ); }
		[NotNull]
		public static string RES_TOK_6127 { get => RC.GetStr( "RES_TOK_6127" ); }
		[NotNull]
		public static string RES_TOK_6128 { get => RC.GetStr( "RES_TOK_6128" ); }
		[NotNull]
		public static string RES_TOK_6129 { get => RC.GetStr( "RES_TOK_6129" ); }
		/// <summary>
		/// The properties follow ordinal string order of their names, not numeric order. Comparing
		/// "6129" with "613" character by character, the third characters are '2' and '3', so
		/// RES_TOK_6129 sorts first. That places RES_TOK_613 here, between RES_TOK_6129 and
		/// RES_TOK_6130.
		/// </summary>
		[NotNull]
		public static string RES_TOK_613 { get => RC.GetStr( "RES_TOK_613" ); }
		/// <summary>
		/// A shorter name that is a prefix of a longer one sorts first. So "613" precedes "6130",
		/// and RES_TOK_6130 follows directly after RES_TOK_613.
		/// </summary>
		[NotNull]
		public static string RES_TOK_6130 { get => RC.GetStr( "RES_TOK_6130" ); }
		[NotNull]
		public static string RES_TOK_6131 { get => RC.GetStr( "RES_TOK_6131" ); }
		[NotNull]
		public static string RES_TOK_6132 { get => RC.GetStr( "RES_TOK_6132" ); }
		[NotNull]
		public static string RES_TOK_6133 { get => RC.GetStr( "RES_TOK_6133" ); }
		[NotNull]
		public static string RES_TOK_6134 { get => RC.GetStr( "RES_TOK_6134" ); }
		[NotNull]
		public static string RES_TOK_6135 { get => RC.GetStr( "RES_TOK_6135" ); }
		[NotNull]
		public static string RES_TOK_6136 { get => RC.GetStr( "RES_TOK_6136" ); }
		[NotNull]
		public static string RES_TOK_6137 { get => RC.GetStr( "RES_TOK_6137" ); }
		[NotNull]
		public static string RES_TOK_6138 { get => RC.GetStr( "RES_TOK_6138" ); }
		[NotNull]
		public static string RES_TOK_6139 { get => RC.GetStr( "RES_TOK_6139" ); }
		/// <summary>
		/// The same ordering rule places the three-digit name here. "6139" and "614" differ at the
		/// third character, '3' against '4', so RES_TOK_614 comes after RES_TOK_6139 and before
		/// RES_TOK_6140.
		/// </summary>
		[NotNull]
		public static string RES_TOK_614 { get => RC.GetStr( "RES_TOK_614" ); }
		[NotNull]
		public static string RES_TOK_6140 { get => RC.GetStr( "RES_TOK_6140" ); }
		[NotNull]
		public static string RES_TOK_6141 { get => RC.GetStr( "RES_TOK_6141" ); }
		[NotNull]
		public static string RES_TOK_6142 { get => RC.GetStr( "RES_TOK_6142" ); }
		[NotNull]
		public static string RES_TOK_6143 { get => RC.GetStr( "RES_TOK_6143" ); }
		[NotNull]
		public static string RES_TOK_6144 { get => RC.GetStr( "RES_TOK_6144" ); }
		[NotNull]
		public static string RES_TOK_6145 { get => RC.GetStr( "RES_TOK_6145" ); }
		[NotNull]
		public static string RES_TOK_6146 { get => RC.GetStr( "RES_TOK_6146" ); }
		[NotNull]
		public static string RES_TOK_6147 { get => RC.GetStr( "RES_TOK_6147" ); }
		[NotNull]
		public static string RES_TOK_6148 { get => RC.GetStr( "RES_TOK_6148" ); }
		[NotNull]
		public static string RES_TOK_6149 { get => RC.GetStr( "RES_TOK_6149" ); }
		[NotNull]
		public static string RES_TOK_615 { get => RC.GetStr( "RES_TOK_615" ); }
		[NotNull]
		public static string RES_TOK_6150 { get => RC.GetStr( "RES_TOK_6150" ); }
		[NotNull]
		public static string RES_TOK_6151 { get => RC.GetStr( "RES_TOK_6151" ); }
		[NotNull]
		public static string RES_TOK_6152 { get => RC.GetStr( "RES_TOK_6152" ); }
		[NotNull]
		public static string RES_TOK_6153 { get => RC.GetStr( "RES_TOK_6153" ); }
		[NotNull]
		public static string RES_TOK_6154 { get => RC.GetStr( "RES_TOK_6154" ); }
		[NotNull]
		public static string RES_TOK_6155 { get => RC.GetStr( "RES_TOK_6155" ); }
		[NotNull]
		public static string RES_TOK_6156 { get => RC.GetStr( "RES_TOK_6156" ); }
		[NotNull]
		public static string RES_TOK_6157 { get => RC.GetStr( "RES_TOK_6157" ); }
		[NotNull]
		public static string RES_TOK_6158 { get => RC.GetStr( "RES_TOK_6158" ); }
		[NotNull]
		public static string RES_TOK_6159 { get => RC.GetStr( "RES_TOK_6159" ); }
		[NotNull]
		public static string RES_TOK_616 { get => RC.GetStr( "RES_TOK_616" ); }
		[NotNull]
		public static string RES_TOK_6160 { get => RC.GetStr( "RES_TOK_6160" ); }
		[NotNull]
		public static string RES_TOK_6161 { get => RC.GetStr( "RES_TOK_6161" ); }
		[NotNull]
		public static string RES_TOK_6162 { get => RC.GetStr( "RES_TOK_6162" ); }
		[NotNull]
		public static string RES_TOK_6163 { get => RC.GetStr( "RES_TOK_6163" ); }
		[NotNull]
		public static string RES_TOK_6164 { get => RC.GetStr( "RES_TOK_6164" ); }
		[NotNull]
		public static string RES_TOK_6165 { get => RC.GetStr( "RES_TOK_6165" ); }
		[NotNull]
		public static string RES_TOK_6166 { get => RC.GetStr( "RES_TOK_6166" ); }
		[NotNull]
		public static string RES_TOK_6167 { get => RC.GetStr( "RES_TOK_6167" ); }
		[NotNull]
		public static string RES_TOK_6168 { get => RC.GetStr( "RES_TOK_6168" ); }
		[NotNull]
		public static string RES_TOK_6169 { get => RC.GetStr( "RES_TOK_6169" ); }
		/// <summary>
		/// RES_TOK_617 sits after RES_TOK_6169 for the same reason: at the third character, '6' is
		/// less than '7'.
		/// </summary>
		[NotNull]
		public static string RES_TOK_617 { get => RC.GetStr( "RES_TOK_617" ); }
		[NotNull]
		public static string RES_TOK_6170 { get => RC.GetStr( "RES_TOK_6170" ); }
		[NotNull]
		public static string RES_TOK_6171 { get => RC.GetStr( "RES_TOK_6171" ); }
		[NotNull]
		public static string RES_TOK_6172 { get => RC.GetStr( "RES_TOK_6172" ); }
		[NotNull]
		public static string RES_TOK_6173 { get => RC.GetStr( "RES_TOK_6173" ); }
		[NotNull]
		public static string RES_TOK_6174 { get => RC.GetStr( "RES_TOK_6174" ); }
		[NotNull]
		public static string RES_TOK_6175 { get => RC.GetStr( "RES_TOK_6175" ); }
		[NotNull]
		public static string RES_TOK_6176 { get => RC.GetStr( "RES_TOK_6176" ); }
		[NotNull]
		public static string RES_TOK_6177 { get => RC.GetStr( "RES_TOK_6177" ); }
		[NotNull]
		public static string RES_TOK_6178 { get => RC.GetStr( "RES_TOK_6178" ); }
		[NotNull]
		public static string RES_TOK_6179 { get => RC.GetStr( "RES_TOK_6179" ); }
		[NotNull]
		public static string RES_TOK_618 { get => RC.GetStr( "RES_TOK_618" ); }
		[NotNull]
		public static string RES_TOK_6180 { get => RC.GetStr( "RES_TOK_6180" ); }
		[NotNull]
		public static string RES_TOK_6181 { get => RC.GetStr( "RES_TOK_6181" ); }
		[NotNull]
		public static string RES_TOK_6182 { get => RC.GetStr( "RES_TOK_6182" ); }
		[NotNull]
		public static string RES_TOK_6183 { get => RC.GetStr( "RES_TOK_6183" ); }
		[NotNull]
		public static string RES_TOK_6184 { get => RC.GetStr( "RES_TOK_6184" ); }
		[NotNull]
		public static string RES_TOK_6185 { get => RC.GetStr( "RES_TOK_6185" ); }
		[NotNull]
		public static string RES_TOK_6186 { get => RC.GetStr( "RES_TOK_6186" ); }
		[NotNull]
		public static string RES_TOK_6187 { get => RC.GetStr( "RES_TOK_6187" ); }
		[NotNull]
		public static string RES_TOK_6188 { get => RC.GetStr( "RES_TOK_6188" ); }
		[NotNull]
		public static string RES_TOK_6189 { get => RC.GetStr( "RES_TOK_6189" ); }
		[NotNull]
		public static string RES_TOK_619 { get => RC.GetStr( "RES_TOK_619" ); }
		[NotNull]
		public static string RES_TOK_6190 { get => RC.GetStr( "RES_TOK_6190" ); }
		[NotNull]
		public static string RES_TOK_6191 { get => RC.GetStr( "RES_TOK_6191" ); }
		[NotNull]
		public static string RES_TOK_6192 { get => RC.GetStr( "RES_TOK_6192" ); }
		[NotNull]
		public static string RES_TOK_6193 { get => RC.GetStr( "RES_TOK_6193" ); }
		[NotNull]
		public static string RES_TOK_6194 { get => RC.GetStr( "RES_TOK_6194" ); }
		[NotNull]
		public static string RES_TOK_6195 { get => RC.GetStr( "RES_TOK_6195" ); }
		[NotNull]
		public static string RES_TOK_6196 { get => RC.GetStr( "RES_TOK_6196" ); }
		[NotNull]
		public static string RES_TOK_6197 { get => RC.GetStr( "RES_TOK_6197" ); }
		[NotNull]
		public static string RES_TOK_6198 { get => RC.GetStr( "RES_TOK_6198" ); }
		[NotNull]
		public static string RES_TOK_6199 { get => RC.GetStr( "RES_TOK_6199" ); }
		/// <summary>
		/// The two-digit name RES_TOK_62 comes after RES_TOK_6199 because their second characters
		/// are '2' and '1', and '1' sorts first. It comes before RES_TOK_620 because it is a prefix
		/// of that name.
		/// </summary>
		[NotNull]
		public static string RES_TOK_62 { get => RC.GetStr( "RES_TOK_62" ); }
		/// <summary>
		/// "62" is a prefix of "620", and "620" is a prefix of "6200", so these three names sort in
		/// order of length. That is why RES_TOK_620 falls between RES_TOK_62 and RES_TOK_6200.
		/// </summary>
		[NotNull]
		public static string RES_TOK_620 { get => RC.GetStr( "RES_TOK_620" ); }
		[NotNull]
		public static string RES_TOK_6200 { get => RC.GetStr( "RES_TOK_6200" ); }
		[NotNull]
		public static string RES_TOK_6201 { get => RC.GetStr( "RES_TOK_6201" ); }
		[NotNull]
		public static string RES_TOK_6202 { get => RC.GetStr( "RES_TOK_6202" ); }
		[NotNull]
		public static string RES_TOK_6203 { get => RC.GetStr( "RES_TOK_6203" ); }
		[NotNull]
		public static string RES_TOK_6204 { get => RC.GetStr( "RES_TOK_6204" ); }
		[NotNull]
		public static string RES_TOK_6205 { get => RC.GetStr( "RES_TOK_6205" ); }
		[NotNull]
		public static string RES_TOK_6206 { get => RC.GetStr( "RES_TOK_6206" ); }
		[NotNull]
		public static string RES_TOK_6207 { get => RC.GetStr( "RES_TOK_6207" ); }
		[NotNull]
		public static string RES_TOK_6208 { get => RC.GetStr( "RES_TOK_6208" ); }
		[NotNull]
		public static string RES_TOK_6209 { get => RC.GetStr( "RES_TOK_6209" ); }
		[NotNull]
		public static string RES_TOK_621 { get => RC.GetStr( "RES_TOK_621" ); }
		[NotNull]
		public static string RES_TOK_6210 { get => RC.GetStr( "RES_TOK_6210" ); }
		[NotNull]
		public static string RES_TOK_6211 { get => RC.GetStr( "RES_TOK_6211" ); }
		[NotNull]
		public static string RES_TOK_6212 { get => RC.GetStr( "RES_TOK_6212" ); }
		[NotNull]
		public static string RES_TOK_6213 { get => RC.GetStr( "RES_TOK_6213" ); }
		[NotNull]
		public static string RES_TOK_6214 { get => RC.GetStr( "RES_TOK_6214" ); }
		[NotNull]
		public static string RES_TOK_6215 { get => RC.GetStr( "RES_TOK_6215" ); }
		[NotNull]
		public static string RES_TOK_6216 { get => RC.GetStr( "RES_TOK_6216" ); }
		[NotNull]
		public static string RES_TOK_6217 { get => RC.GetStr( "RES_TOK_6217" ); }
		[NotNull]
		public static string RES_TOK_6218 { get => RC.GetStr( "RES_TOK_6218" ); }
		[NotNull]
		public static string RES_TOK_6219 { get => RC.GetStr( "RES_TOK_6219" ); }
		[NotNull]
		public static string RES_TOK_622 { get => RC.GetStr( "RES_TOK_622" ); }
		[NotNull]
		public static string RES_TOK_6220 { get => RC.GetStr( "RES_TOK_6220" ); }
		[NotNull]
		public static string RES_TOK_6221 { get => RC.GetStr( "RES_TOK_6221" ); }
		[NotNull]
		public static string RES_TOK_6222 { get => RC.GetStr( "RES_TOK_6222" ); }
		/// <summary>
		/// Keys here are not all consecutive. RES_TOK_6224 directly follows RES_TOK_6222 in this
		/// list. A new property should still be placed by its ordinal position among the names that
		/// are present.
		/// </summary>
		[NotNull]
		public static string RES_TOK_6224 { get => RC.GetStr( "RES_TOK_6224" ); }
		[NotNull]
		public static string RES_TOK_6225 { get => RC.GetStr( "RES_TOK_6225" ); }
		[NotNull]
		public static string RES_TOK_6227 { get => RC.GetStr( "RES_TOK_6227" ); }
		[NotNull]
		public static string RES_TOK_6228 { get => RC.GetStr( "RES_TOK_6228" ); }
		[NotNull]
		public static string RES_TOK_6229 { get => RC.GetStr( "RES_TOK_6229" ); }
		[NotNull]
		public static string RES_TOK_623 { get => RC.GetStr( "RES_TOK_623" ); }
		[NotNull]
		public static string RES_TOK_6230 { get => RC.GetStr( "RES_TOK_6230" ); }
		[NotNull]
		public static string RES_TOK_6231 { get => RC.GetStr( "RES_TOK_6231" ); }
		[NotNull]
		public static string RES_TOK_6233 { get => RC.GetStr( "RES_TOK_6233" ); }
		[NotNull]
		public static string RES_TOK_6234 { get => RC.GetStr( "RES_TOK_6234" ); }
		[NotNull]
		public static string RES_TOK_6235 { get => RC.GetStr( "RES_TOK_6235" ); }
		[NotNull]
		public static string RES_TOK_6237 { get => RC.GetStr( "RES_TOK_6237" ); }
		[NotNull]
		public static string RES_TOK_6238 { get => RC.GetStr( "RES_TOK_6238" ); }
		[NotNull]
		public static string RES_TOK_6239 { get => RC.GetStr( "RES_TOK_6239" ); }
		/// <summary>
		/// RES_TOK_624 follows RES_TOK_6239 because "623" sorts before "624". It precedes
		/// RES_TOK_6242 because "624" is a prefix of "6242".
		/// </summary>
		[NotNull]
		public static string RES_TOK_624 { get => RC.GetStr( "RES_TOK_624" ); }
		[NotNull]
		public static string RES_TOK_6242 { get => RC.GetStr( "RES_TOK_6242" ); }
		[NotNull]
		public static string RES_TOK_6243 { get => RC.GetStr( "RES_TOK_6243" ); }
		[NotNull]
		public static string RES_TOK_6245 { get => RC.GetStr( "RES_TOK_6245" ); }
		[NotNull]
		public static string RES_TOK_6247 { get => RC.GetStr( "RES_TOK_6247" ); }
		[NotNull]
		public static string RES_TOK_6249 { get => RC.GetStr( "RES_TOK_6249" ); }
		[NotNull]
		public static string RES_TOK_625 { get => RC.GetStr( "RES_TOK_625" ); }
		[NotNull]
		public static string RES_TOK_6251 { get => RC.GetStr( "RES_TOK_6251" ); }
		[NotNull]
		public static string RES_TOK_6254 { get => RC.GetStr( "RES_TOK_6254" ); }
		[NotNull]
		public static string RES_TOK_6255 { get => RC.GetStr( "RES_TOK_6255" ); }
		[NotNull]
		public static string RES_TOK_6256 { get => RC.GetStr( "RES_TOK_6256" ); }
		[NotNull]
		public static string RES_TOK_6257 { get => RC.GetStr( "RES_TOK_6257" ); }
		[NotNull]
		public static string RES_TOK_6258 { get => RC.GetStr( "RES_TOK_6258" ); }
		[NotNull]
		public static string RES_TOK_6259 { get => RC.GetStr( "RES_TOK_6259" ); }
		/// <summary>
		/// As with RES_TOK_614 and RES_TOK_617, the three-digit RES_TOK_626 sits between
		/// RES_TOK_6259 and RES_TOK_6260 under ordinal comparison.
		/// </summary>
		[NotNull]
		public static string RES_TOK_626 { get => RC.GetStr( "RES_TOK_626" ); }
		[NotNull]
		public static string RES_TOK_6260 { get => RC.GetStr( "RES_TOK_6260" ); }
		[NotNull]
		public static string RES_TOK_6261 { get => RC.GetStr( "RES_TOK_6261" ); }
		[NotNull]
		public static string RES_TOK_6262 { get => RC.GetStr( "RES_TOK_6262" ); }
		[NotNull]
		public static string RES_TOK_6263 { get => RC.GetStr( "RES_TOK_6263" ); }
		[NotNull]
		public static string RES_TOK_6264 { get => RC.GetStr( "RES_TOK_6264" ); }
		[NotNull]
		public static string RES_TOK_6265 { get => RC.GetStr( "RES_TOK_6265" ); }
		[NotNull]
		public static string RES_TOK_6266 { get => RC.GetStr( "RES_TOK_6266" ); }
		[NotNull]
		public static string RES_TOK_6267 { get => RC.GetStr( "RES_TOK_6267" ); }
		[NotNull]
		public static string RES_TOK_6268 { get => RC.GetStr( "RES_TOK_6268" ); }
		[NotNull]
		public static string RES_TOK_6269 { get => RC.GetStr( "RES_TOK_6269" ); }
		[NotNull]
		public static string RES_TOK_627 { get => RC.GetStr( "RES_TOK_627" ); }
		[NotNull]
		public static string RES_TOK_6270 { get => RC.GetStr( "RES_TOK_6270" ); }
		[NotNull]
		public static string RES_TOK_6271 { get => RC.GetStr( "RES_TOK_6271" ); }
		[NotNull]
		public static string RES_TOK_6272 { get => RC.GetStr( "RES_TOK_6272" ); }
		[NotNull]
		public static string RES_TOK_6273 { get => RC.GetStr( "RES_TOK_6273" ); }
		[NotNull]
		public static string RES_TOK_6274 { get => RC.GetStr( "RES_TOK_6274" ); }
		[NotNull]
		public static string RES_TOK_6275 { get => RC.GetStr( "RES_TOK_6275" ); }
		[NotNull]
		public static string RES_TOK_6276 { get => RC.GetStr( "RES_TOK_6276" ); }
		[NotNull]
		public static string RES_TOK_6277 { get => RC.GetStr( "RES_TOK_6277" ); }
		[NotNull]
		public static string RES_TOK_6278 { get => RC.GetStr( "RES_TOK_6278" ); }
		[NotNull]
		public static string RES_TOK_6279 { get => RC.GetStr( "RES_TOK_6279" ); }
		[NotNull]
		public static string RES_TOK_628 { get => RC.GetStr( "RES_TOK_628" ); }
		[NotNull]
		public static string RES_TOK_6280 { get => RC.GetStr( "RES_TOK_6280" ); }
		[NotNull]
		public static string RES_TOK_6281 { get => RC.GetStr( "RES_TOK_6281" ); }
		[NotNull]
		public static string RES_TOK_6282 { get => RC.GetStr( "RES_TOK_6282" ); }
		[NotNull]
		public static string RES_TOK_6283 { get => RC.GetStr( "RES_TOK_6283" ); }
		[NotNull]
		public static string RES_TOK_6284 { get => RC.GetStr( "RES_TOK_6284" ); }
		[NotNull]
		public static string RES_TOK_6285 { get => RC.GetStr( "RES_TOK_6285" ); }
		[NotNull]
		public static string RES_TOK_6286 { get => RC.GetStr( "RES_TOK_6286" ); }
		[NotNull]
		public static string RES_TOK_6287 { get => RC.GetStr( "RES_TOK_6287" ); }
		[NotNull]
		public static string RES_TOK_6288 { get => RC.GetStr( "RES_TOK_6288" ); }
		[NotNull]
		public static string RES_TOK_6289 { get => RC.GetStr( "RES_TOK_6289" ); }
		[NotNull]
		public static string RES_TOK_629 { get => RC.GetStr( "RES_TOK_629" ); }
		[NotNull]
		public static string RES_TOK_6290 { get => RC.GetStr( "RES_TOK_6290" ); }
		[NotNull]
		public static string RES_TOK_6291 { get => RC.GetStr( "RES_TOK_6291" ); }
		[NotNull]
		public static string RES_TOK_6292 { get => RC.GetStr( "RES_TOK_6292" ); }
		[NotNull]
		public static string RES_TOK_6293 { get => RC.GetStr( "RES_TOK_6293" ); }
		[NotNull]
		public static string RES_TOK_6294 { get => RC.GetStr( "RES_TOK_6294" ); }
		[NotNull]
		public static string RES_TOK_6295 { get => RC.GetStr( "RES_TOK_6295" ); }
		[NotNull]
		public static string RES_TOK_6296 { get => RC.GetStr( "RES_TOK_6296" ); }
		[NotNull]
		public static string RES_TOK_6297 { get => RC.GetStr( "RES_TOK_6297" ); }
		[NotNull]
		public static string RES_TOK_6298 { get => RC.GetStr( "RES_TOK_6298" ); }
		[NotNull]
		public static string RES_TOK_6299 { get => RC.GetStr( "RES_TOK_6299" ); }
		/// <summary>
		/// RES_TOK_63 comes after RES_TOK_6299 because the second characters are '3' and '2'. It
		/// then heads the group RES_TOK_630, RES_TOK_6300 and onward, since "63" is a prefix of
		/// each.
		/// </summary>
		[NotNull]
		public static string RES_TOK_63 { get => RC.GetStr( "RES_TOK_63" ); }
		[NotNull]
		public static string RES_TOK_630 { get => RC.GetStr( "RES_TOK_630" ); }
		[NotNull]
		public static string RES_TOK_6300 { get => RC.GetStr( "RES_TOK_6300" ); }
		[NotNull]
		public static string RES_TOK_6301 { get => RC.GetStr( "RES_TOK_6301" ); }
		[NotNull]
		public static string RES_TOK_6302 { get => RC.GetStr( "RES_TOK_6302" ); }
		[NotNull]
		public static string RES_TOK_6303 { get => RC.GetStr( "RES_TOK_6303" ); }
		[NotNull]
		public static string RES_TOK_6304 { get => RC.GetStr( "RES_TOK_6304" ); }
		[NotNull]
		public static string RES_TOK_6305 { get => RC.GetStr( "RES_TOK_6305" ); }
		[NotNull]
		public static string RES_TOK_6306 { get => RC.GetStr( "RES_TOK_6306" ); }
		[NotNull]
		public static string RES_TOK_6307 { get => RC.GetStr( "RES_TOK_6307" ); }
		[NotNull]
		public static string RES_TOK_6308 { get => RC.GetStr( "RES_TOK_6308" ); }
		[NotNull]
		public static string RES_TOK_6309 { get => RC.GetStr( "RES_TOK_6309" ); }
		/// <summary>
		/// "6309" sorts before "631" at the third character, where '0' is less than '1'. "631" then
		/// precedes "6310" because it is the shorter prefix, so RES_TOK_631 lies between those two.
		/// </summary>
		[NotNull]
		public static string RES_TOK_631 { get => RC.GetStr( "RES_TOK_631" ); }
		[NotNull]
		public static string RES_TOK_6310 { get => RC.GetStr( "RES_TOK_6310" ); }
		/// <summary>
		/// This is the highest name in the list under ordinal order. A property with a key such as
		/// RES_TOK_6312 would go after it, keeping the same annotation-and-getter shape with a
		/// matching key literal.
		/// </summary>
		[NotNull]
		public static string RES_TOK_6311 { get => RC.GetStr( "RES_TOK_6311" ); }
	}
}
