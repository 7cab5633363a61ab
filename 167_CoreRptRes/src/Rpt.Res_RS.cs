/*
 * Exposes read-only static string properties on RS. Each property forwards one fixed key to
 * RC.GetStr and returns that call's result unchanged. For every member shown, the key is the exact
 * text of the property's own name, so callers use a compile-time name instead of a raw key string.
 * Nothing is stored, so every read repeats the lookup, and the class keeps no state and needs no
 * setup order of its own. Members are ordered by comparing their names character by character, not
 * by numeric value, which explains the interleaving of short and long numbers below.
 */
namespace Core.Rpt.Res {
	using Core.Sys;
    
	public static partial class RS {

		/// <summary>
		/// The getter's whole body is one call to RC.GetStr with the literal "RES_TOK_1366", and it
		/// returns the result as is. The [NotNull] marking adds no check inside the getter. Any
		/// guarantee that the value is non-null therefore rests on what RC.GetStr returns. The
		/// literal and the property name are separate tokens. If either one is edited alone, the
		/// code still compiles but the property asks for a different key than its name suggests.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1366 {get {return RC.GetStr("RES_TOK_1366");}}

		/// <summary>
		/// Each read makes a fresh RC.GetStr call because no backing field holds an earlier result.
		/// Reading RES_TOK_1367 three times in a loop makes three calls, and a caller that needs
		/// the value repeatedly has to hold it in a local itself.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1367 {get {return RC.GetStr("RES_TOK_1367");}}

		[NotNull]
		public static string RES_TOK_1368 {get {return RC.GetStr("RES_TOK_1368");}}

		[NotNull]
		public static string RES_TOK_1369 {get {return RC.GetStr("RES_TOK_1369");}}

		/// <summary>
		/// RES_TOK_137 sits between 1369 and 1370 because the names are compared as text. Against
		/// "1369", the third characters differ: '7' is greater than '6', so 137 comes after.
		/// Against "1370", "137" is a prefix and the shorter string sorts first, so 137 comes
		/// before.
		/// </summary>
		[NotNull]
		public static string RES_TOK_137 {get {return RC.GetStr("RES_TOK_137");}}

		[NotNull]
		public static string RES_TOK_1370 {get {return RC.GetStr("RES_TOK_1370");}}

		[NotNull]
		public static string RES_TOK_1371 {get {return RC.GetStr("RES_TOK_1371");}}

		[NotNull]
		public static string RES_TOK_1372 {get {return RC.GetStr("RES_TOK_1372");}}

		[NotNull]
		public static string RES_TOK_1373 {get {return RC.GetStr("RES_TOK_1373");}}

		[NotNull]
		public static string RES_TOK_1374 {get {return RC.GetStr("RES_TOK_1374");}}

		[NotNull]
		public static string RES_TOK_1375 {get {return RC.GetStr("RES_TOK_1375");}}

		[NotNull]
		public static string RES_TOK_1376 {get {return RC.GetStr("RES_TOK_1376");}}

		[NotNull]
		public static string RES_TOK_1377 {get {return RC.GetStr("RES_TOK_1377");}}

		[NotNull]
		public static string RES_TOK_1378 {get {return RC.GetStr("RES_TOK_1378");}}

		[NotNull]
		public static string RES_TOK_1379 {get {return RC.GetStr("RES_TOK_1379");}}

		/// <summary>
		/// The same text ordering places RES_TOK_138 after RES_TOK_1379 and before RES_TOK_1380.
		/// The three-digit name ends where the four-digit names of the 137x group have all been
		/// listed. A new member whose name is numerically between two others may still belong far
		/// from them in this list.
		/// </summary>
		[NotNull]
		public static string RES_TOK_138 {get {return RC.GetStr("RES_TOK_138");}}

		[NotNull]
		public static string RES_TOK_1380 {get {return RC.GetStr("RES_TOK_1380");}}

		[NotNull]
		public static string RES_TOK_1381 {get {return RC.GetStr("RES_TOK_1381");}}

		[NotNull]
		public static string RES_TOK_1382 {get {return RC.GetStr("RES_TOK_1382");}}

		[NotNull]
		public static string RES_TOK_1383 {get {return RC.GetStr("RES_TOK_1383");}}

		[NotNull]
		public static string RES_TOK_1384 {get {return RC.GetStr("RES_TOK_1384");}}

		[NotNull]
		public static string RES_TOK_1385 {get {return RC.GetStr("RES_TOK_1385");}}

		[NotNull]
		public static string RES_TOK_1386 {get {return RC.GetStr("RES_TOK_1386");}}

		[NotNull]
		public static string RES_TOK_1387 {get {return RC.GetStr("RES_TOK_1387");}}

		[NotNull]
		public static string RES_TOK_1388 {get {return RC.GetStr("RES_TOK_1388");}}

		[NotNull]
		public static string RES_TOK_1389 {get {return RC.GetStr("RES_TOK_1389");}}

		/// <summary>
		/// RES_TOK_139 follows the same rule. "139" differs from "1389" at the third character,
		/// where '9' is greater than '8', and it is a prefix of "1390", so it lands between those
		/// two.
		/// </summary>
		[NotNull]
		public static string RES_TOK_139 {get {return RC.GetStr("RES_TOK_139");}}

		[NotNull]
		public static string RES_TOK_1390 {get {return RC.GetStr("RES_TOK_1390");}}

		[NotNull]
		public static string RES_TOK_1391 {get {return RC.GetStr("RES_TOK_1391");}}

		[NotNull]
		public static string RES_TOK_1392 {get {return RC.GetStr("RES_TOK_1392");}}

		[NotNull]
		public static string RES_TOK_1393 {get {return RC.GetStr("RES_TOK_1393");}}

		[NotNull]
		public static string RES_TOK_1394 {get {return RC.GetStr("RES_TOK_1394");}}

		[NotNull]
		public static string RES_TOK_1395 {get {return RC.GetStr("RES_TOK_1395");}}

		[NotNull]
		public static string RES_TOK_1396 {get {return RC.GetStr("RES_TOK_1396");}}

		[NotNull]
		public static string RES_TOK_1397 {get {return RC.GetStr("RES_TOK_1397");}}

		[NotNull]
		public static string RES_TOK_1398 {get {return RC.GetStr("RES_TOK_1398");}}

		[NotNull]
		public static string RES_TOK_1399 {get {return RC.GetStr("RES_TOK_1399");}}

		/// <summary>
		/// RES_TOK_14 comes right after RES_TOK_1399. At the second character '4' beats '3', and
		/// "14" is a prefix of every following name, so it precedes RES_TOK_140. This two-digit
		/// name has the shortest key in this block, but it is built the same way as all the others.
		/// </summary>
		[NotNull]
		public static string RES_TOK_14 {get {return RC.GetStr("RES_TOK_14");}}

		[NotNull]
		public static string RES_TOK_140 {get {return RC.GetStr("RES_TOK_140");}}

		[NotNull]
		public static string RES_TOK_1400 {get {return RC.GetStr("RES_TOK_1400");}}

		/// <summary>
		/// RES_TOK_14000 follows RES_TOK_1400 because "1400" is its prefix. This opens the
		/// five-digit run. From here the four-digit names 1401 through 1414 are interleaved with
		/// the 14000-series names rather than grouped together.
		/// </summary>
		[NotNull]
		public static string RES_TOK_14000 {get {return RC.GetStr("RES_TOK_14000");}}

		[NotNull]
		public static string RES_TOK_14001 {get {return RC.GetStr("RES_TOK_14001");}}

		[NotNull]
		public static string RES_TOK_14002 {get {return RC.GetStr("RES_TOK_14002");}}

		[NotNull]
		public static string RES_TOK_14003 {get {return RC.GetStr("RES_TOK_14003");}}

		[NotNull]
		public static string RES_TOK_14004 {get {return RC.GetStr("RES_TOK_14004");}}

		[NotNull]
		public static string RES_TOK_14005 {get {return RC.GetStr("RES_TOK_14005");}}

		[NotNull]
		public static string RES_TOK_14006 {get {return RC.GetStr("RES_TOK_14006");}}

		[NotNull]
		public static string RES_TOK_14007 {get {return RC.GetStr("RES_TOK_14007");}}

		[NotNull]
		public static string RES_TOK_14008 {get {return RC.GetStr("RES_TOK_14008");}}

		[NotNull]
		public static string RES_TOK_14009 {get {return RC.GetStr("RES_TOK_14009");}}

		/// <summary>
		/// RES_TOK_1401 comes after RES_TOK_14009. Comparing "1401" with "14009", the fourth
		/// characters are '1' and '0', so 1401 sorts later. It also precedes "14010" as a prefix.
		/// As a result, each four-digit name appears once after every ten five-digit names.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1401 {get {return RC.GetStr("RES_TOK_1401");}}

		[NotNull]
		public static string RES_TOK_14010 {get {return RC.GetStr("RES_TOK_14010");}}

		[NotNull]
		public static string RES_TOK_14011 {get {return RC.GetStr("RES_TOK_14011");}}

		[NotNull]
		public static string RES_TOK_14012 {get {return RC.GetStr("RES_TOK_14012");}}

		[NotNull]
		public static string RES_TOK_14013 {get {return RC.GetStr("RES_TOK_14013");}}

		[NotNull]
		public static string RES_TOK_14014 {get {return RC.GetStr("RES_TOK_14014");}}

		[NotNull]
		public static string RES_TOK_14015 {get {return RC.GetStr("RES_TOK_14015");}}

		[NotNull]
		public static string RES_TOK_14016 {get {return RC.GetStr("RES_TOK_14016");}}

		[NotNull]
		public static string RES_TOK_14017 {get {return RC.GetStr("RES_TOK_14017");}}

		[NotNull]
		public static string RES_TOK_14018 {get {return RC.GetStr("RES_TOK_14018");}}

		[NotNull]
		public static string RES_TOK_14019 {get {return RC.GetStr("RES_TOK_14019");}}

		/// <summary>
		/// RES_TOK_1402 repeats the pattern of 1401. It closes the 14010–14019 group and opens the
		/// 14020–14029 group. The same boundary recurs for 1403 through 1409, each placed after the
		/// 140x9 name with the matching tens digit.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1402 {get {return RC.GetStr("RES_TOK_1402");}}

		[NotNull]
		public static string RES_TOK_14020 {get {return RC.GetStr("RES_TOK_14020");}}

		[NotNull]
		public static string RES_TOK_14021 {get {return RC.GetStr("RES_TOK_14021");}}

		[NotNull]
		public static string RES_TOK_14022 {get {return RC.GetStr("RES_TOK_14022");}}

		[NotNull]
		public static string RES_TOK_14023 {get {return RC.GetStr("RES_TOK_14023");}}

		[NotNull]
		public static string RES_TOK_14024 {get {return RC.GetStr("RES_TOK_14024");}}

		[NotNull]
		public static string RES_TOK_14025 {get {return RC.GetStr("RES_TOK_14025");}}

		[NotNull]
		public static string RES_TOK_14026 {get {return RC.GetStr("RES_TOK_14026");}}

		[NotNull]
		public static string RES_TOK_14027 {get {return RC.GetStr("RES_TOK_14027");}}

		[NotNull]
		public static string RES_TOK_14028 {get {return RC.GetStr("RES_TOK_14028");}}

		[NotNull]
		public static string RES_TOK_14029 {get {return RC.GetStr("RES_TOK_14029");}}

		[NotNull]
		public static string RES_TOK_1403 {get {return RC.GetStr("RES_TOK_1403");}}

		[NotNull]
		public static string RES_TOK_14030 {get {return RC.GetStr("RES_TOK_14030");}}

		[NotNull]
		public static string RES_TOK_14031 {get {return RC.GetStr("RES_TOK_14031");}}

		[NotNull]
		public static string RES_TOK_14032 {get {return RC.GetStr("RES_TOK_14032");}}

		[NotNull]
		public static string RES_TOK_14033 {get {return RC.GetStr("RES_TOK_14033");}}

		[NotNull]
		public static string RES_TOK_14034 {get {return RC.GetStr("RES_TOK_14034");}}

		[NotNull]
		public static string RES_TOK_14035 {get {return RC.GetStr("RES_TOK_14035");}}

		[NotNull]
		public static string RES_TOK_14036 {get {return RC.GetStr("RES_TOK_14036");}}

		[NotNull]
		public static string RES_TOK_14037 {get {return RC.GetStr("RES_TOK_14037");}}

		[NotNull]
		public static string RES_TOK_14038 {get {return RC.GetStr("RES_TOK_14038");}}

		[NotNull]
		public static string RES_TOK_14039 {get {return RC.GetStr("RES_TOK_14039");}}

		[NotNull]
		public static string RES_TOK_1404 {get {return RC.GetStr("RES_TOK_1404");}}

		[NotNull]
		public static string RES_TOK_14040 {get {return RC.GetStr("RES_TOK_14040");}}

		[NotNull]
		public static string RES_TOK_14041 {get {return RC.GetStr("RES_TOK_14041");}}

		[NotNull]
		public static string RES_TOK_14042 {get {return RC.GetStr("RES_TOK_14042");}}

		[NotNull]
		public static string RES_TOK_14043 {get {return RC.GetStr("RES_TOK_14043");}}

		[NotNull]
		public static string RES_TOK_14044 {get {return RC.GetStr("RES_TOK_14044");}}

		[NotNull]
		public static string RES_TOK_14045 {get {return RC.GetStr("RES_TOK_14045");}}

		[NotNull]
		public static string RES_TOK_14046 {get {return RC.GetStr("RES_TOK_14046");}}

		[NotNull]
		public static string RES_TOK_14047 {get {return RC.GetStr("RES_TOK_14047");}}

		[NotNull]
		public static string RES_TOK_14048 {get {return RC.GetStr("RES_TOK_14048");}}

		[NotNull]
		public static string RES_TOK_14049 {get {return RC.GetStr("RES_TOK_14049");}}

		[NotNull]
		public static string RES_TOK_1405 {get {return RC.GetStr("RES_TOK_1405");}}

		[NotNull]
		public static string RES_TOK_14050 {get {return RC.GetStr("RES_TOK_14050");}}

		[NotNull]
		public static string RES_TOK_14051 {get {return RC.GetStr("RES_TOK_14051");}}

		[NotNull]
		public static string RES_TOK_14052 {get {return RC.GetStr("RES_TOK_14052");}}

		[NotNull]
		public static string RES_TOK_14053 {get {return RC.GetStr("RES_TOK_14053");}}

		[NotNull]
		public static string RES_TOK_14054 {get {return RC.GetStr("RES_TOK_14054");}}

		[NotNull]
		public static string RES_TOK_14055 {get {return RC.GetStr("RES_TOK_14055");}}

		[NotNull]
		public static string RES_TOK_14056 {get {return RC.GetStr("RES_TOK_14056");}}

		[NotNull]
		public static string RES_TOK_14057 {get {return RC.GetStr("RES_TOK_14057");}}

		[NotNull]
		public static string RES_TOK_14058 {get {return RC.GetStr("RES_TOK_14058");}}

		[NotNull]
		public static string RES_TOK_14059 {get {return RC.GetStr("RES_TOK_14059");}}

		[NotNull]
		public static string RES_TOK_1406 {get {return RC.GetStr("RES_TOK_1406");}}

		[NotNull]
		public static string RES_TOK_14060 {get {return RC.GetStr("RES_TOK_14060");}}

		[NotNull]
		public static string RES_TOK_14061 {get {return RC.GetStr("RES_TOK_14061");}}

		[NotNull]
		public static string RES_TOK_14062 {get {return RC.GetStr("RES_TOK_14062");}}

		[NotNull]
		public static string RES_TOK_14063 {get {return RC.GetStr("RES_TOK_14063");}}

		[NotNull]
		public static string RES_TOK_14064 {get {return RC.GetStr("RES_TOK_14064");}}

		[NotNull]
		public static string RES_TOK_14065 {get {return RC.GetStr("RES_TOK_14065");}}

		[NotNull]
		public static string RES_TOK_14066 {get {return RC.GetStr("RES_TOK_14066");}}

		[NotNull]
		public static string RES_TOK_14067 {get {return RC.GetStr("RES_TOK_14067");}}

		[NotNull]
		public static string RES_TOK_14068 {get {return RC.GetStr("RES_TOK_14068");}}

		[NotNull]
		public static string RES_TOK_14069 {get {return RC.GetStr("RES_TOK_14069");}}

		[NotNull]
		public static string RES_TOK_1407 {get {return RC.GetStr("RES_TOK_1407");}}

		[NotNull]
		public static string RES_TOK_14070 {get {return RC.GetStr("RES_TOK_14070");}}

		[NotNull]
		public static string RES_TOK_14071 {get {return RC.GetStr("RES_TOK_14071");}}

		[NotNull]
		public static string RES_TOK_14072 {get {return RC.GetStr("RES_TOK_14072");}}

		[NotNull]
		public static string RES_TOK_14073 {get {return RC.GetStr("RES_TOK_14073");}}

		[NotNull]
		public static string RES_TOK_14074 {get {return RC.GetStr("RES_TOK_14074");}}

		[NotNull]
		public static string RES_TOK_14075 {get {return RC.GetStr("RES_TOK_14075");}}

		[NotNull]
		public static string RES_TOK_14076 {get {return RC.GetStr("RES_TOK_14076");}}

		[NotNull]
		public static string RES_TOK_14077 {get {return RC.GetStr("RES_TOK_14077");}}

		[NotNull]
		public static string RES_TOK_14078 {get {return RC.GetStr("RES_TOK_14078");}}

		[NotNull]
		public static string RES_TOK_14079 {get {return RC.GetStr("RES_TOK_14079");}}

		[NotNull]
		public static string RES_TOK_1408 {get {return RC.GetStr("RES_TOK_1408");}}

		[NotNull]
		public static string RES_TOK_14080 {get {return RC.GetStr("RES_TOK_14080");}}

		[NotNull]
		public static string RES_TOK_14081 {get {return RC.GetStr("RES_TOK_14081");}}

		[NotNull]
		public static string RES_TOK_14082 {get {return RC.GetStr("RES_TOK_14082");}}

		[NotNull]
		public static string RES_TOK_14083 {get {return RC.GetStr("RES_TOK_14083");}}

		[NotNull]
		public static string RES_TOK_14084 {get {return RC.GetStr("RES_TOK_14084");}}

		[NotNull]
		public static string RES_TOK_14085 {get {return RC.GetStr("RES_TOK_14085");}}

		[NotNull]
		public static string RES_TOK_14086 {get {return RC.GetStr("RES_TOK_14086");}}

		[NotNull]
		public static string RES_TOK_14087 {get {return RC.GetStr("RES_TOK_14087");}}

		[NotNull]
		public static string RES_TOK_14088 {get {return RC.GetStr("RES_TOK_14088");}}

		[NotNull]
		public static string RES_TOK_14089 {get {return RC.GetStr("RES_TOK_14089");}}

		[NotNull]
		public static string RES_TOK_1409 {get {return RC.GetStr("RES_TOK_1409");}}

		[NotNull]
		public static string RES_TOK_14090 {get {return RC.GetStr("RES_TOK_14090");}}

		[NotNull]
		public static string RES_TOK_14091 {get {return RC.GetStr("RES_TOK_14091");}}

		[NotNull]
		public static string RES_TOK_14092 {get {return RC.GetStr("RES_TOK_14092");}}

		[NotNull]
		public static string RES_TOK_14093 {get {return RC.GetStr("RES_TOK_14093");}}

		[NotNull]
		public static string RES_TOK_14094 {get {return RC.GetStr("RES_TOK_14094");}}

		[NotNull]
		public static string RES_TOK_14095 {get {return RC.GetStr("RES_TOK_14095");}}

		[NotNull]
		public static string RES_TOK_14096 {get {return RC.GetStr("RES_TOK_14096");}}

		[NotNull]
		public static string RES_TOK_14097 {get {return RC.GetStr("RES_TOK_14097");}}

		[NotNull]
		public static string RES_TOK_14098 {get {return RC.GetStr("RES_TOK_14098");}}

		[NotNull]
		public static string RES_TOK_14099 {get {return RC.GetStr("RES_TOK_14099");}}

		/// <summary>
		/// RES_TOK_141 appears after RES_TOK_14099 because "141" beats "140..." at the third
		/// character. It precedes RES_TOK_1410 because it is a prefix of it. This is where the
		/// ordering moves from the 140 family to the 141 family.
		/// </summary>
		[NotNull]
		public static string RES_TOK_141 {get {return RC.GetStr("RES_TOK_141");}}

		/// <summary>
		/// RES_TOK_1410 follows RES_TOK_141 as its extension and in turn is a prefix of
		/// RES_TOK_14100. This mirrors how 1400 led into the 14000 run, so the 14100-series names
		/// that come next are interleaved with 1411, 1412 and onward in the same way.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1410 {get {return RC.GetStr("RES_TOK_1410");}}

		/// <summary>
		/// RES_TOK_14100 starts the second five-digit run. Like every member here, it passes a key
		/// whose text is character-for-character its own name. Two members can therefore never
		/// resolve the same key unless their literals are edited to match, even though both would
		/// still compile.
		/// </summary>
		[NotNull]
		public static string RES_TOK_14100 {get {return RC.GetStr("RES_TOK_14100");}}

		[NotNull]
		public static string RES_TOK_14101 {get {return RC.GetStr("RES_TOK_14101");}}

		[NotNull]
		public static string RES_TOK_14102 {get {return RC.GetStr("RES_TOK_14102");}}

		[NotNull]
		public static string RES_TOK_14103 {get {return RC.GetStr("RES_TOK_14103");}}

		[NotNull]
		public static string RES_TOK_14104 {get {return RC.GetStr("RES_TOK_14104");}}

		[NotNull]
		public static string RES_TOK_14105 {get {return RC.GetStr("RES_TOK_14105");}}

		[NotNull]
		public static string RES_TOK_14106 {get {return RC.GetStr("RES_TOK_14106");}}

		[NotNull]
		public static string RES_TOK_14107 {get {return RC.GetStr("RES_TOK_14107");}}

		[NotNull]
		public static string RES_TOK_14108 {get {return RC.GetStr("RES_TOK_14108");}}

		[NotNull]
		public static string RES_TOK_14109 {get {return RC.GetStr("RES_TOK_14109");}}

		[NotNull]
		public static string RES_TOK_1411 {get {return RC.GetStr("RES_TOK_1411");}}

		[NotNull]
		public static string RES_TOK_14110 {get {return RC.GetStr("RES_TOK_14110");}}

		[NotNull]
		public static string RES_TOK_14111 {get {return RC.GetStr("RES_TOK_14111");}}

		[NotNull]
		public static string RES_TOK_14112 {get {return RC.GetStr("RES_TOK_14112");}}

		[NotNull]
		public static string RES_TOK_14113 {get {return RC.GetStr("RES_TOK_14113");}}

		[NotNull]
		public static string RES_TOK_14114 {get {return RC.GetStr("RES_TOK_14114");}}

		[NotNull]
		public static string RES_TOK_14115 {get {return RC.GetStr("RES_TOK_14115");}}

		[NotNull]
		public static string RES_TOK_14116 {get {return RC.GetStr("RES_TOK_14116");}}

		[NotNull]
		public static string RES_TOK_14117 {get {return RC.GetStr("RES_TOK_14117");}}

		[NotNull]
		public static string RES_TOK_14118 {get {return RC.GetStr("RES_TOK_14118");}}

		[NotNull]
		public static string RES_TOK_14119 {get {return RC.GetStr("RES_TOK_14119");}}

		[NotNull]
		public static string RES_TOK_1412 {get {return RC.GetStr("RES_TOK_1412");}}

		[NotNull]
		public static string RES_TOK_14120 {get {return RC.GetStr("RES_TOK_14120");}}

		[NotNull]
		public static string RES_TOK_14121 {get {return RC.GetStr("RES_TOK_14121");}}

		[NotNull]
		public static string RES_TOK_14122 {get {return RC.GetStr("RES_TOK_14122");}}

		[NotNull]
		public static string RES_TOK_14123 {get {return RC.GetStr("RES_TOK_14123");}}

		[NotNull]
		public static string RES_TOK_14124 {get {return RC.GetStr("RES_TOK_14124");}}

		[NotNull]
		public static string RES_TOK_14125 {get {return RC.GetStr("RES_TOK_14125");}}

		[NotNull]
		public static string RES_TOK_14126 {get {return RC.GetStr("RES_TOK_14126");}}

		[NotNull]
		public static string RES_TOK_14127 {get {return RC.GetStr("RES_TOK_14127");}}

		[NotNull]
		public static string RES_TOK_14128 {get {return RC.GetStr("RES_TOK_14128");}}

		[NotNull]
		public static string RES_TOK_14129 {get {return RC.GetStr("RES_TOK_14129");}}

		[NotNull]
		public static string RES_TOK_1413 {get {return RC.GetStr("RES_TOK_1413");}}

		[NotNull]
		public static string RES_TOK_14130 {get {return RC.GetStr("RES_TOK_14130");}}

		[NotNull]
		public static string RES_TOK_14131 {get {return RC.GetStr("RES_TOK_14131");}}

		[NotNull]
		public static string RES_TOK_14132 {get {return RC.GetStr("RES_TOK_14132");}}

		[NotNull]
		public static string RES_TOK_14133 {get {return RC.GetStr("RES_TOK_14133");}}

		[NotNull]
		public static string RES_TOK_14134 {get {return RC.GetStr("RES_TOK_14134");}}

		[NotNull]
		public static string RES_TOK_14135 {get {return RC.GetStr("RES_TOK_14135");}}

		[NotNull]
		public static string RES_TOK_14136 {get {return RC.GetStr("RES_TOK_14136");}}

		[NotNull]
		public static string RES_TOK_14137 {get {return RC.GetStr("RES_TOK_14137");}}

		[NotNull]
		public static string RES_TOK_14138 {get {return RC.GetStr("RES_TOK_14138");}}

		[NotNull]
		public static string RES_TOK_14139 {get {return RC.GetStr("RES_TOK_14139");}}

		/// <summary>
		/// RES_TOK_1414 marks the start of the last ten-name group. It comes after RES_TOK_14139,
		/// since '4' beats '3' at the fourth character, and before RES_TOK_14140, as its prefix.
		/// Only the names up to 14145 follow it in this declaration.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1414 {get {return RC.GetStr("RES_TOK_1414");}}

		[NotNull]
		public static string RES_TOK_14140 {get {return RC.GetStr("RES_TOK_14140");}}

		[NotNull]
		public static string RES_TOK_14141 {get {return RC.GetStr("RES_TOK_14141");}}

		[NotNull]
		public static string RES_TOK_14142 {get {return RC.GetStr("RES_TOK_14142");}}

		[NotNull]
		public static string RES_TOK_14143 {get {return RC.GetStr("RES_TOK_14143");}}

		[NotNull]
		public static string RES_TOK_14144 {get {return RC.GetStr("RES_TOK_14144");}}

		/// <summary>
		/// RES_TOK_14145 is the last member declared here. Any property added after it, or anywhere
		/// in the list, needs its string literal to match its name exactly. It should also be
		/// placed by character comparison of names so the ordering stays consistent. For example, a
		/// hypothetical RES_TOK_142 would belong after RES_TOK_14199, not after RES_TOK_141.
		/// </summary>
		[NotNull]
		public static string RES_TOK_14145 {get {return RC.GetStr("RES_TOK_14145");}}

 	}

}
