/*
 * Exposes a block of string tokens as static read-only properties on the partial class RS. Each
 * getter passes its own name, as a string literal, to RC.GetStr and returns what that call yields.
 * No value is stored here, so every property read makes a fresh GetStr call, and the code holds no
 * state and needs no call order. Members are sorted by comparing their names as text, character by
 * character, not by numeric value. That is why short keys such as RES_TOK_13 and RES_TOK_14 sit
 * among five-digit ones. Because the class is partial, its members may be split across several
 * declarations that compile into one class.
 */
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.ResourceStrings.Report {
    static public partial class RS {
        /// <summary>
        /// Under character-by-character comparison, this first key and the last one, RES_TOK_14102,
        /// bound every name in the list. For example, RES_TOK_13480 falls inside because its digit
        /// after "RES_TOK_1" is 3. That lies between the 2 of 12791 and the 4 of 14102.
        /// </summary>
        static public string RES_TOK_12791 { get { return RC.GetStr("RES_TOK_12791"); } }
        /// <summary>
        /// The literal in each getter must match its property name exactly. The property name is
        /// only the C# handle; the literal is the key GetStr receives. Renaming the property alone
        /// leaves the key unchanged, and editing only the literal makes the property fetch a
        /// different entry with no compile error.
        /// </summary>
        static public string RES_TOK_12792 { get { return RC.GetStr("RES_TOK_12792"); } }
        static public string RES_TOK_12793 { get { return RC.GetStr("RES_TOK_12793"); } }
        static public string RES_TOK_12794 { get { return RC.GetStr("RES_TOK_12794"); } }
        /// <summary>
        /// These are properties with bodies, not fields or constants, so reading RES_TOK_12795
        /// twice calls RC.GetStr twice. A caller that needs the same text many times, such as
        /// inside a loop, can read it once into a local.
        /// </summary>
        static public string RES_TOK_12795 { get { return RC.GetStr("RES_TOK_12795"); } }
        static public string RES_TOK_12796 { get { return RC.GetStr("RES_TOK_12796"); } }
        /// <summary>
        /// The getters hand the returned string back unchanged, with no trimming, formatting or
        /// null check. Whatever RC.GetStr returns reaches the caller as it is.
        /// </summary>
        static public string RES_TOK_12797 { get { return RC.GetStr("RES_TOK_12797"); } }
        static public string RES_TOK_12798 { get { return RC.GetStr("RES_TOK_12798"); } }
        static public string RES_TOK_12799 { get { return RC.GetStr("RES_TOK_12799"); } }
        /// <summary>
        /// RES_TOK_128 sorts after RES_TOK_12799 because, comparing "12799" with "128", the third
        /// digit 7 is below 8. It sorts before RES_TOK_1280 because a string that is a prefix of
        /// another comes first. Numerically 128 is far smaller than its neighbours, which shows the
        /// order follows text, not number.
        /// </summary>
        static public string RES_TOK_128 { get { return RC.GetStr("RES_TOK_128"); } }
        /// <summary>
        /// The prefix rule places each four-digit key directly ahead of its five-digit extensions.
        /// Here "1280" precedes "12800", and the same rule puts RES_TOK_1281 just before
        /// RES_TOK_12810 further down.
        /// </summary>
        static public string RES_TOK_1280 { get { return RC.GetStr("RES_TOK_1280"); } }
        static public string RES_TOK_12800 { get { return RC.GetStr("RES_TOK_12800"); } }
        static public string RES_TOK_12801 { get { return RC.GetStr("RES_TOK_12801"); } }
        static public string RES_TOK_12802 { get { return RC.GetStr("RES_TOK_12802"); } }
        static public string RES_TOK_12803 { get { return RC.GetStr("RES_TOK_12803"); } }
        /// <summary>
        /// The run RES_TOK_12800 to RES_TOK_12809 is unbroken. After 12809 the list steps back to
        /// RES_TOK_1281, because "1281" is shorter than "12810" and shares its prefix.
        /// </summary>
        static public string RES_TOK_12804 { get { return RC.GetStr("RES_TOK_12804"); } }
        static public string RES_TOK_12805 { get { return RC.GetStr("RES_TOK_12805"); } }
        static public string RES_TOK_12806 { get { return RC.GetStr("RES_TOK_12806"); } }
        static public string RES_TOK_12807 { get { return RC.GetStr("RES_TOK_12807"); } }
        static public string RES_TOK_12808 { get { return RC.GetStr("RES_TOK_12808"); } }
        static public string RES_TOK_12809 { get { return RC.GetStr("RES_TOK_12809"); } }
        static public string RES_TOK_1281 { get { return RC.GetStr("RES_TOK_1281"); } }
        static public string RES_TOK_12810 { get { return RC.GetStr("RES_TOK_12810"); } }
        static public string RES_TOK_12811 { get { return RC.GetStr("RES_TOK_12811"); } }
        static public string RES_TOK_12812 { get { return RC.GetStr("RES_TOK_12812"); } }
        static public string RES_TOK_12813 { get { return RC.GetStr("RES_TOK_12813"); } }
        static public string RES_TOK_12814 { get { return RC.GetStr("RES_TOK_12814"); } }
        static public string RES_TOK_12815 { get { return RC.GetStr("RES_TOK_12815"); } }
        static public string RES_TOK_12816 { get { return RC.GetStr("RES_TOK_12816"); } }
        static public string RES_TOK_12817 { get { return RC.GetStr("RES_TOK_12817"); } }
        static public string RES_TOK_12818 { get { return RC.GetStr("RES_TOK_12818"); } }
        static public string RES_TOK_12819 { get { return RC.GetStr("RES_TOK_12819"); } }
        /// <summary>
        /// RES_TOK_1282 sits between 12819 and 12820 for the same prefix reason. The five-digit run
        /// that begins with 1282 stops at RES_TOK_12821. To keep the order, a new key RES_TOK_12822
        /// would go right after that line.
        /// </summary>
        static public string RES_TOK_1282 { get { return RC.GetStr("RES_TOK_1282"); } }
        static public string RES_TOK_12820 { get { return RC.GetStr("RES_TOK_12820"); } }
        static public string RES_TOK_12821 { get { return RC.GetStr("RES_TOK_12821"); } }
        /// <summary>
        /// From here on, most keys have four digits. Three-digit keys such as RES_TOK_129 and
        /// RES_TOK_130 are interleaved wherever their text sorts.
        /// </summary>
        static public string RES_TOK_1283 { get { return RC.GetStr("RES_TOK_1283"); } }
        static public string RES_TOK_1284 { get { return RC.GetStr("RES_TOK_1284"); } }
        static public string RES_TOK_1285 { get { return RC.GetStr("RES_TOK_1285"); } }
        static public string RES_TOK_1286 { get { return RC.GetStr("RES_TOK_1286"); } }
        static public string RES_TOK_1287 { get { return RC.GetStr("RES_TOK_1287"); } }
        static public string RES_TOK_1288 { get { return RC.GetStr("RES_TOK_1288"); } }
        static public string RES_TOK_1289 { get { return RC.GetStr("RES_TOK_1289"); } }
        /// <summary>
        /// RES_TOK_129 lands after RES_TOK_1289 because the third digit 8 is below 9. It lands
        /// before RES_TOK_1290 because "129" is a prefix of "1290".
        /// </summary>
        static public string RES_TOK_129 { get { return RC.GetStr("RES_TOK_129"); } }
        static public string RES_TOK_1290 { get { return RC.GetStr("RES_TOK_1290"); } }
        static public string RES_TOK_1291 { get { return RC.GetStr("RES_TOK_1291"); } }
        static public string RES_TOK_1292 { get { return RC.GetStr("RES_TOK_1292"); } }
        static public string RES_TOK_1293 { get { return RC.GetStr("RES_TOK_1293"); } }
        static public string RES_TOK_1294 { get { return RC.GetStr("RES_TOK_1294"); } }
        static public string RES_TOK_1295 { get { return RC.GetStr("RES_TOK_1295"); } }
        static public string RES_TOK_1296 { get { return RC.GetStr("RES_TOK_1296"); } }
        static public string RES_TOK_1297 { get { return RC.GetStr("RES_TOK_1297"); } }
        static public string RES_TOK_1298 { get { return RC.GetStr("RES_TOK_1298"); } }
        static public string RES_TOK_1299 { get { return RC.GetStr("RES_TOK_1299"); } }
        /// <summary>
        /// RES_TOK_13 follows RES_TOK_1299 because its second digit 3 is above 2. It precedes
        /// RES_TOK_130 as that key's prefix. This two-digit key marks where the leading pair of
        /// digits changes from 12 to 13.
        /// </summary>
        static public string RES_TOK_13 { get { return RC.GetStr("RES_TOK_13"); } }
        static public string RES_TOK_130 { get { return RC.GetStr("RES_TOK_130"); } }
        static public string RES_TOK_1300 { get { return RC.GetStr("RES_TOK_1300"); } }
        static public string RES_TOK_1301 { get { return RC.GetStr("RES_TOK_1301"); } }
        static public string RES_TOK_1302 { get { return RC.GetStr("RES_TOK_1302"); } }
        static public string RES_TOK_1303 { get { return RC.GetStr("RES_TOK_1303"); } }
        static public string RES_TOK_1304 { get { return RC.GetStr("RES_TOK_1304"); } }
        static public string RES_TOK_1305 { get { return RC.GetStr("RES_TOK_1305"); } }
        static public string RES_TOK_1306 { get { return RC.GetStr("RES_TOK_1306"); } }
        static public string RES_TOK_1307 { get { return RC.GetStr("RES_TOK_1307"); } }
        static public string RES_TOK_1308 { get { return RC.GetStr("RES_TOK_1308"); } }
        static public string RES_TOK_1309 { get { return RC.GetStr("RES_TOK_1309"); } }
        /// <summary>
        /// Each property declares only a get accessor, so callers read it as RS.RES_TOK_131. Any
        /// assignment to one fails to compile.
        /// </summary>
        static public string RES_TOK_131 { get { return RC.GetStr("RES_TOK_131"); } }
        static public string RES_TOK_1310 { get { return RC.GetStr("RES_TOK_1310"); } }
        static public string RES_TOK_1311 { get { return RC.GetStr("RES_TOK_1311"); } }
        static public string RES_TOK_1312 { get { return RC.GetStr("RES_TOK_1312"); } }
        static public string RES_TOK_1313 { get { return RC.GetStr("RES_TOK_1313"); } }
        static public string RES_TOK_1314 { get { return RC.GetStr("RES_TOK_1314"); } }
        static public string RES_TOK_1315 { get { return RC.GetStr("RES_TOK_1315"); } }
        static public string RES_TOK_1316 { get { return RC.GetStr("RES_TOK_1316"); } }
        static public string RES_TOK_1317 { get { return RC.GetStr("RES_TOK_1317"); } }
        static public string RES_TOK_1318 { get { return RC.GetStr("RES_TOK_1318"); } }
        static public string RES_TOK_1319 { get { return RC.GetStr("RES_TOK_1319"); } }
        /// <summary>
        /// RS is declared static here, so the combined class can have no instances. Any member
        /// added in another declaration of RS must also be static.
        /// </summary>
        static public string RES_TOK_132 { get { return RC.GetStr("RES_TOK_132"); } }
        static public string RES_TOK_1320 { get { return RC.GetStr("RES_TOK_1320"); } }
        static public string RES_TOK_1321 { get { return RC.GetStr("RES_TOK_1321"); } }
        static public string RES_TOK_1322 { get { return RC.GetStr("RES_TOK_1322"); } }
        static public string RES_TOK_1323 { get { return RC.GetStr("RES_TOK_1323"); } }
        static public string RES_TOK_1324 { get { return RC.GetStr("RES_TOK_1324"); } }
        static public string RES_TOK_1325 { get { return RC.GetStr("RES_TOK_1325"); } }
        static public string RES_TOK_1326 { get { return RC.GetStr("RES_TOK_1326"); } }
        static public string RES_TOK_1327 { get { return RC.GetStr("RES_TOK_1327"); } }
        static public string RES_TOK_1328 { get { return RC.GetStr("RES_TOK_1328"); } }
        static public string RES_TOK_1329 { get { return RC.GetStr("RES_TOK_1329"); } }
        /// <summary>
        /// All declarations of the partial class RS share one member namespace. A property named
        /// like one of these in any other declaration of RS would be a duplicate-member compile
        /// error, so check existing names before adding a key.
        /// </summary>
        static public string RES_TOK_133 { get { return RC.GetStr("RES_TOK_133"); } }
        static public string RES_TOK_1330 { get { return RC.GetStr("RES_TOK_1330"); } }
        static public string RES_TOK_1331 { get { return RC.GetStr("RES_TOK_1331"); } }
        static public string RES_TOK_1332 { get { return RC.GetStr("RES_TOK_1332"); } }
        static public string RES_TOK_1333 { get { return RC.GetStr("RES_TOK_1333"); } }
        static public string RES_TOK_1334 { get { return RC.GetStr("RES_TOK_1334"); } }
        static public string RES_TOK_1335 { get { return RC.GetStr("RES_TOK_1335"); } }
        static public string RES_TOK_1336 { get { return RC.GetStr("RES_TOK_1336"); } }
        static public string RES_TOK_1337 { get { return RC.GetStr("RES_TOK_1337"); } }
        static public string RES_TOK_1338 { get { return RC.GetStr("RES_TOK_1338"); } }
        static public string RES_TOK_1339 { get { return RC.GetStr("RES_TOK_1339"); } }
        /// <summary>
        /// No member refers to another, so a single line can be added or removed without touching
        /// its neighbours. Removing one still breaks, at compile time, any caller that reads that
        /// property.
        /// </summary>
        static public string RES_TOK_134 { get { return RC.GetStr("RES_TOK_134"); } }
        static public string RES_TOK_1340 { get { return RC.GetStr("RES_TOK_1340"); } }
        static public string RES_TOK_1341 { get { return RC.GetStr("RES_TOK_1341"); } }
        static public string RES_TOK_1342 { get { return RC.GetStr("RES_TOK_1342"); } }
        static public string RES_TOK_1343 { get { return RC.GetStr("RES_TOK_1343"); } }
        static public string RES_TOK_1344 { get { return RC.GetStr("RES_TOK_1344"); } }
        static public string RES_TOK_1345 { get { return RC.GetStr("RES_TOK_1345"); } }
        static public string RES_TOK_1346 { get { return RC.GetStr("RES_TOK_1346"); } }
        static public string RES_TOK_1347 { get { return RC.GetStr("RES_TOK_1347"); } }
        static public string RES_TOK_1348 { get { return RC.GetStr("RES_TOK_1348"); } }
        /// <summary>
        /// RES_TOK_13480 follows "1348" as its prefix extension and precedes "1349", where the
        /// fourth digit 9 exceeds 8. Between the 12821 run and RES_TOK_14000, it is the only
        /// five-digit key.
        /// </summary>
        static public string RES_TOK_13480 { get { return RC.GetStr("RES_TOK_13480"); } }
        static public string RES_TOK_1349 { get { return RC.GetStr("RES_TOK_1349"); } }
        static public string RES_TOK_135 { get { return RC.GetStr("RES_TOK_135"); } }
        static public string RES_TOK_1350 { get { return RC.GetStr("RES_TOK_1350"); } }
        static public string RES_TOK_1351 { get { return RC.GetStr("RES_TOK_1351"); } }
        static public string RES_TOK_1352 { get { return RC.GetStr("RES_TOK_1352"); } }
        static public string RES_TOK_1353 { get { return RC.GetStr("RES_TOK_1353"); } }
        static public string RES_TOK_1354 { get { return RC.GetStr("RES_TOK_1354"); } }
        static public string RES_TOK_1355 { get { return RC.GetStr("RES_TOK_1355"); } }
        static public string RES_TOK_1356 { get { return RC.GetStr("RES_TOK_1356"); } }
        static public string RES_TOK_1357 { get { return RC.GetStr("RES_TOK_1357"); } }
        static public string RES_TOK_1358 { get { return RC.GetStr("RES_TOK_1358"); } }
        static public string RES_TOK_1359 { get { return RC.GetStr("RES_TOK_1359"); } }
        /// <summary>
        /// RES_TOK_136 shows the pattern that repeats through the 13xx range. Each three-digit key
        /// sits after the four-digit key ending in 9 that shares its first two digits (1359), and
        /// before its own four-digit extension (1360).
        /// </summary>
        static public string RES_TOK_136 { get { return RC.GetStr("RES_TOK_136"); } }
        static public string RES_TOK_1360 { get { return RC.GetStr("RES_TOK_1360"); } }
        static public string RES_TOK_1361 { get { return RC.GetStr("RES_TOK_1361"); } }
        static public string RES_TOK_1362 { get { return RC.GetStr("RES_TOK_1362"); } }
        static public string RES_TOK_1363 { get { return RC.GetStr("RES_TOK_1363"); } }
        static public string RES_TOK_1364 { get { return RC.GetStr("RES_TOK_1364"); } }
        static public string RES_TOK_1365 { get { return RC.GetStr("RES_TOK_1365"); } }
        static public string RES_TOK_1366 { get { return RC.GetStr("RES_TOK_1366"); } }
        static public string RES_TOK_1367 { get { return RC.GetStr("RES_TOK_1367"); } }
        static public string RES_TOK_1368 { get { return RC.GetStr("RES_TOK_1368"); } }
        static public string RES_TOK_1369 { get { return RC.GetStr("RES_TOK_1369"); } }
        static public string RES_TOK_137 { get { return RC.GetStr("RES_TOK_137"); } }
        static public string RES_TOK_1370 { get { return RC.GetStr("RES_TOK_1370"); } }
        static public string RES_TOK_1371 { get { return RC.GetStr("RES_TOK_1371"); } }
        static public string RES_TOK_1372 { get { return RC.GetStr("RES_TOK_1372"); } }
        static public string RES_TOK_1373 { get { return RC.GetStr("RES_TOK_1373"); } }
        static public string RES_TOK_1374 { get { return RC.GetStr("RES_TOK_1374"); } }
        static public string RES_TOK_1375 { get { return RC.GetStr("RES_TOK_1375"); } }
        /// <summary>
        /// The getters touch no fields of their own. Any behaviour under concurrent reads comes
        /// from RC.GetStr alone.
        /// </summary>
        static public string RES_TOK_1376 { get { return RC.GetStr("RES_TOK_1376"); } }
        static public string RES_TOK_1377 { get { return RC.GetStr("RES_TOK_1377"); } }
        static public string RES_TOK_1378 { get { return RC.GetStr("RES_TOK_1378"); } }
        static public string RES_TOK_1379 { get { return RC.GetStr("RES_TOK_1379"); } }
        static public string RES_TOK_138 { get { return RC.GetStr("RES_TOK_138"); } }
        static public string RES_TOK_1380 { get { return RC.GetStr("RES_TOK_1380"); } }
        static public string RES_TOK_1381 { get { return RC.GetStr("RES_TOK_1381"); } }
        static public string RES_TOK_1382 { get { return RC.GetStr("RES_TOK_1382"); } }
        static public string RES_TOK_1383 { get { return RC.GetStr("RES_TOK_1383"); } }
        static public string RES_TOK_1384 { get { return RC.GetStr("RES_TOK_1384"); } }
        static public string RES_TOK_1385 { get { return RC.GetStr("RES_TOK_1385"); } }
        static public string RES_TOK_1386 { get { return RC.GetStr("RES_TOK_1386"); } }
        static public string RES_TOK_1387 { get { return RC.GetStr("RES_TOK_1387"); } }
        static public string RES_TOK_1388 { get { return RC.GetStr("RES_TOK_1388"); } }
        static public string RES_TOK_1389 { get { return RC.GetStr("RES_TOK_1389"); } }
        /// <summary>
        /// RES_TOK_139 precedes RES_TOK_1390, so the 139x keys close the run of 13-prefixed keys
        /// that started at RES_TOK_13.
        /// </summary>
        static public string RES_TOK_139 { get { return RC.GetStr("RES_TOK_139"); } }
        static public string RES_TOK_1390 { get { return RC.GetStr("RES_TOK_1390"); } }
        static public string RES_TOK_1391 { get { return RC.GetStr("RES_TOK_1391"); } }
        static public string RES_TOK_1392 { get { return RC.GetStr("RES_TOK_1392"); } }
        static public string RES_TOK_1393 { get { return RC.GetStr("RES_TOK_1393"); } }
        static public string RES_TOK_1394 { get { return RC.GetStr("RES_TOK_1394"); } }
        static public string RES_TOK_1395 { get { return RC.GetStr("RES_TOK_1395"); } }
        static public string RES_TOK_1396 { get { return RC.GetStr("RES_TOK_1396"); } }
        static public string RES_TOK_1397 { get { return RC.GetStr("RES_TOK_1397"); } }
        static public string RES_TOK_1398 { get { return RC.GetStr("RES_TOK_1398"); } }
        static public string RES_TOK_1399 { get { return RC.GetStr("RES_TOK_1399"); } }
        /// <summary>
        /// RES_TOK_14 follows RES_TOK_1399 because its second digit 4 is above 3, and it precedes
        /// RES_TOK_140 as that key's prefix. It opens the 14-prefixed keys just as RES_TOK_13
        /// opened the 13-prefixed ones.
        /// </summary>
        static public string RES_TOK_14 { get { return RC.GetStr("RES_TOK_14"); } }
        static public string RES_TOK_140 { get { return RC.GetStr("RES_TOK_140"); } }
        static public string RES_TOK_1400 { get { return RC.GetStr("RES_TOK_1400"); } }
        /// <summary>
        /// RES_TOK_14000 follows "1400" as its extension. It begins the densest run: ten five-digit
        /// keys follow each four-digit key from 1400 to 1409, and RES_TOK_1401 comes only after
        /// RES_TOK_14009.
        /// </summary>
        static public string RES_TOK_14000 { get { return RC.GetStr("RES_TOK_14000"); } }
        static public string RES_TOK_14001 { get { return RC.GetStr("RES_TOK_14001"); } }
        static public string RES_TOK_14002 { get { return RC.GetStr("RES_TOK_14002"); } }
        static public string RES_TOK_14003 { get { return RC.GetStr("RES_TOK_14003"); } }
        static public string RES_TOK_14004 { get { return RC.GetStr("RES_TOK_14004"); } }
        static public string RES_TOK_14005 { get { return RC.GetStr("RES_TOK_14005"); } }
        static public string RES_TOK_14006 { get { return RC.GetStr("RES_TOK_14006"); } }
        static public string RES_TOK_14007 { get { return RC.GetStr("RES_TOK_14007"); } }
        static public string RES_TOK_14008 { get { return RC.GetStr("RES_TOK_14008"); } }
        static public string RES_TOK_14009 { get { return RC.GetStr("RES_TOK_14009"); } }
        static public string RES_TOK_1401 { get { return RC.GetStr("RES_TOK_1401"); } }
        static public string RES_TOK_14010 { get { return RC.GetStr("RES_TOK_14010"); } }
        static public string RES_TOK_14011 { get { return RC.GetStr("RES_TOK_14011"); } }
        static public string RES_TOK_14012 { get { return RC.GetStr("RES_TOK_14012"); } }
        static public string RES_TOK_14013 { get { return RC.GetStr("RES_TOK_14013"); } }
        static public string RES_TOK_14014 { get { return RC.GetStr("RES_TOK_14014"); } }
        static public string RES_TOK_14015 { get { return RC.GetStr("RES_TOK_14015"); } }
        static public string RES_TOK_14016 { get { return RC.GetStr("RES_TOK_14016"); } }
        static public string RES_TOK_14017 { get { return RC.GetStr("RES_TOK_14017"); } }
        static public string RES_TOK_14018 { get { return RC.GetStr("RES_TOK_14018"); } }
        static public string RES_TOK_14019 { get { return RC.GetStr("RES_TOK_14019"); } }
        /// <summary>
        /// GetStr receives the whole literal. RES_TOK_1402 and RES_TOK_14020 are therefore separate
        /// keys despite their shared prefix, and nothing here maps one to the other.
        /// </summary>
        static public string RES_TOK_1402 { get { return RC.GetStr("RES_TOK_1402"); } }
        static public string RES_TOK_14020 { get { return RC.GetStr("RES_TOK_14020"); } }
        static public string RES_TOK_14021 { get { return RC.GetStr("RES_TOK_14021"); } }
        static public string RES_TOK_14022 { get { return RC.GetStr("RES_TOK_14022"); } }
        static public string RES_TOK_14023 { get { return RC.GetStr("RES_TOK_14023"); } }
        static public string RES_TOK_14024 { get { return RC.GetStr("RES_TOK_14024"); } }
        static public string RES_TOK_14025 { get { return RC.GetStr("RES_TOK_14025"); } }
        static public string RES_TOK_14026 { get { return RC.GetStr("RES_TOK_14026"); } }
        static public string RES_TOK_14027 { get { return RC.GetStr("RES_TOK_14027"); } }
        static public string RES_TOK_14028 { get { return RC.GetStr("RES_TOK_14028"); } }
        static public string RES_TOK_14029 { get { return RC.GetStr("RES_TOK_14029"); } }
        static public string RES_TOK_1403 { get { return RC.GetStr("RES_TOK_1403"); } }
        static public string RES_TOK_14030 { get { return RC.GetStr("RES_TOK_14030"); } }
        static public string RES_TOK_14031 { get { return RC.GetStr("RES_TOK_14031"); } }
        static public string RES_TOK_14032 { get { return RC.GetStr("RES_TOK_14032"); } }
        static public string RES_TOK_14033 { get { return RC.GetStr("RES_TOK_14033"); } }
        static public string RES_TOK_14034 { get { return RC.GetStr("RES_TOK_14034"); } }
        static public string RES_TOK_14035 { get { return RC.GetStr("RES_TOK_14035"); } }
        static public string RES_TOK_14036 { get { return RC.GetStr("RES_TOK_14036"); } }
        static public string RES_TOK_14037 { get { return RC.GetStr("RES_TOK_14037"); } }
        static public string RES_TOK_14038 { get { return RC.GetStr("RES_TOK_14038"); } }
        static public string RES_TOK_14039 { get { return RC.GetStr("RES_TOK_14039"); } }
        static public string RES_TOK_1404 { get { return RC.GetStr("RES_TOK_1404"); } }
        static public string RES_TOK_14040 { get { return RC.GetStr("RES_TOK_14040"); } }
        static public string RES_TOK_14041 { get { return RC.GetStr("RES_TOK_14041"); } }
        static public string RES_TOK_14042 { get { return RC.GetStr("RES_TOK_14042"); } }
        static public string RES_TOK_14043 { get { return RC.GetStr("RES_TOK_14043"); } }
        static public string RES_TOK_14044 { get { return RC.GetStr("RES_TOK_14044"); } }
        static public string RES_TOK_14045 { get { return RC.GetStr("RES_TOK_14045"); } }
        static public string RES_TOK_14046 { get { return RC.GetStr("RES_TOK_14046"); } }
        static public string RES_TOK_14047 { get { return RC.GetStr("RES_TOK_14047"); } }
        static public string RES_TOK_14048 { get { return RC.GetStr("RES_TOK_14048"); } }
        static public string RES_TOK_14049 { get { return RC.GetStr("RES_TOK_14049"); } }
        /// <summary>
        /// Nothing in the code stops two properties from passing the same literal; if they did,
        /// both would return the same text. When a line is copied to add a key, both the name and
        /// the literal need the new number.
        /// </summary>
        static public string RES_TOK_1405 { get { return RC.GetStr("RES_TOK_1405"); } }
        static public string RES_TOK_14050 { get { return RC.GetStr("RES_TOK_14050"); } }
        static public string RES_TOK_14051 { get { return RC.GetStr("RES_TOK_14051"); } }
        static public string RES_TOK_14052 { get { return RC.GetStr("RES_TOK_14052"); } }
        static public string RES_TOK_14053 { get { return RC.GetStr("RES_TOK_14053"); } }
        static public string RES_TOK_14054 { get { return RC.GetStr("RES_TOK_14054"); } }
        static public string RES_TOK_14055 { get { return RC.GetStr("RES_TOK_14055"); } }
        static public string RES_TOK_14056 { get { return RC.GetStr("RES_TOK_14056"); } }
        static public string RES_TOK_14057 { get { return RC.GetStr("RES_TOK_14057"); } }
        static public string RES_TOK_14058 { get { return RC.GetStr("RES_TOK_14058"); } }
        static public string RES_TOK_14059 { get { return RC.GetStr("RES_TOK_14059"); } }
        static public string RES_TOK_1406 { get { return RC.GetStr("RES_TOK_1406"); } }
        static public string RES_TOK_14060 { get { return RC.GetStr("RES_TOK_14060"); } }
        static public string RES_TOK_14061 { get { return RC.GetStr("RES_TOK_14061"); } }
        static public string RES_TOK_14062 { get { return RC.GetStr("RES_TOK_14062"); } }
        static public string RES_TOK_14063 { get { return RC.GetStr("RES_TOK_14063"); } }
        static public string RES_TOK_14064 { get { return RC.GetStr("RES_TOK_14064"); } }
        static public string RES_TOK_14065 { get { return RC.GetStr("RES_TOK_14065"); } }
        static public string RES_TOK_14066 { get { return RC.GetStr("RES_TOK_14066"); } }
        static public string RES_TOK_14067 { get { return RC.GetStr("RES_TOK_14067"); } }
        static public string RES_TOK_14068 { get { return RC.GetStr("RES_TOK_14068"); } }
        static public string RES_TOK_14069 { get { return RC.GetStr("RES_TOK_14069"); } }
        /// <summary>
        /// All declarations of RS compile into one class in namespace
        /// Jalterel.Core.ResourceStrings.Report. Moving a property between declarations therefore
        /// does not change how callers reach it.
        /// </summary>
        static public string RES_TOK_1407 { get { return RC.GetStr("RES_TOK_1407"); } }
        static public string RES_TOK_14070 { get { return RC.GetStr("RES_TOK_14070"); } }
        static public string RES_TOK_14071 { get { return RC.GetStr("RES_TOK_14071"); } }
        static public string RES_TOK_14072 { get { return RC.GetStr("RES_TOK_14072"); } }
        static public string RES_TOK_14073 { get { return RC.GetStr("RES_TOK_14073"); } }
        static public string RES_TOK_14074 { get { return RC.GetStr("RES_TOK_14074"); } }
        static public string RES_TOK_14075 { get { return RC.GetStr("RES_TOK_14075"); } }
        static public string RES_TOK_14076 { get { return RC.GetStr("RES_TOK_14076"); } }
        static public string RES_TOK_14077 { get { return RC.GetStr("RES_TOK_14077"); } }
        static public string RES_TOK_14078 { get { return RC.GetStr("RES_TOK_14078"); } }
        static public string RES_TOK_14079 { get { return RC.GetStr("RES_TOK_14079"); } }
        static public string RES_TOK_1408 { get { return RC.GetStr("RES_TOK_1408"); } }
        static public string RES_TOK_14080 { get { return RC.GetStr("RES_TOK_14080"); } }
        static public string RES_TOK_14081 { get { return RC.GetStr("RES_TOK_14081"); } }
        static public string RES_TOK_14082 { get { return RC.GetStr("RES_TOK_14082"); } }
        static public string RES_TOK_14083 { get { return RC.GetStr("RES_TOK_14083"); } }
        static public string RES_TOK_14084 { get { return RC.GetStr("RES_TOK_14084"); } }
        static public string RES_TOK_14085 { get { return RC.GetStr("RES_TOK_14085"); } }
        static public string RES_TOK_14086 { get { return RC.GetStr("RES_TOK_14086"); } }
        static public string RES_TOK_14087 { get { return RC.GetStr("RES_TOK_14087"); } }
        static public string RES_TOK_14088 { get { return RC.GetStr("RES_TOK_14088"); } }
        static public string RES_TOK_14089 { get { return RC.GetStr("RES_TOK_14089"); } }
        /// <summary>
        /// RES_TOK_1409 sorts after RES_TOK_14089 because the fourth digit 9 is above 8. It
        /// precedes its extensions 14090 to 14099, which finish the 140-prefixed keys.
        /// </summary>
        static public string RES_TOK_1409 { get { return RC.GetStr("RES_TOK_1409"); } }
        static public string RES_TOK_14090 { get { return RC.GetStr("RES_TOK_14090"); } }
        static public string RES_TOK_14091 { get { return RC.GetStr("RES_TOK_14091"); } }
        static public string RES_TOK_14092 { get { return RC.GetStr("RES_TOK_14092"); } }
        static public string RES_TOK_14093 { get { return RC.GetStr("RES_TOK_14093"); } }
        static public string RES_TOK_14094 { get { return RC.GetStr("RES_TOK_14094"); } }
        static public string RES_TOK_14095 { get { return RC.GetStr("RES_TOK_14095"); } }
        static public string RES_TOK_14096 { get { return RC.GetStr("RES_TOK_14096"); } }
        static public string RES_TOK_14097 { get { return RC.GetStr("RES_TOK_14097"); } }
        static public string RES_TOK_14098 { get { return RC.GetStr("RES_TOK_14098"); } }
        static public string RES_TOK_14099 { get { return RC.GetStr("RES_TOK_14099"); } }
        /// <summary>
        /// RES_TOK_141 follows RES_TOK_14099 because the third digit 1 is above 0. It precedes
        /// RES_TOK_1410 as that key's prefix.
        /// </summary>
        static public string RES_TOK_141 { get { return RC.GetStr("RES_TOK_141"); } }
        /// <summary>
        /// RES_TOK_1410 sits ahead of RES_TOK_14100 by the prefix rule, so the 1410 extensions
        /// start on the next line.
        /// </summary>
        static public string RES_TOK_1410 { get { return RC.GetStr("RES_TOK_1410"); } }
        static public string RES_TOK_14100 { get { return RC.GetStr("RES_TOK_14100"); } }
        static public string RES_TOK_14101 { get { return RC.GetStr("RES_TOK_14101"); } }
        /// <summary>
        /// RES_TOK_14102 is the last key and the upper bound of the list. Under the same ordering,
        /// a new RES_TOK_14103 would sort directly after this line.
        /// </summary>
        static public string RES_TOK_14102 { get { return RC.GetStr("RES_TOK_14102"); } }
    }
}
