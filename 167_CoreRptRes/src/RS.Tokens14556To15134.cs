/*
 * Exposes a block of named resource strings as static read-only properties of RS. Each getter
 * passes a key equal to its own property name to RC.GetStr and returns that result unchanged. The
 * class keeps no state, so every read makes a fresh call and there is no required call order. The
 * members are listed in ordinal string order of their names, not numeric order. That is why
 * RES_TOK_146 sits between RES_TOK_1459 and RES_TOK_1460, and why the block begins at
 * RES_TOK_14556 and ends at RES_TOK_15134.
 */
namespace Core.Rpt.Res {
    using System;
    using Core.Sys;

    ///<summary>Resource string provider class</summary>
    public static partial class RS {
        /// <summary>
        /// The attribute is only metadata and the getter does no null check, so the non-null
        /// promise holds exactly as far as RC.GetStr's result does. The key literal must stay
        /// identical to the property name; a typo still compiles and silently reads a different
        /// key. This entry sorts first because "14556" and "1456" agree on "145", and then '5'
        /// precedes '6'.
        /// </summary>
        [NotNull]
        public static String RES_TOK_14556 { get { return RC.GetStr("RES_TOK_14556"); } }

        /// <summary>
        /// RES_TOK_1456 through RES_TOK_1459 follow in plain numeric order, since names of equal
        /// length sort ordinally the same way their numbers do.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1456 { get { return RC.GetStr("RES_TOK_1456"); } }

        [NotNull]
        public static String RES_TOK_1457 { get { return RC.GetStr("RES_TOK_1457"); } }

        [NotNull]
        public static String RES_TOK_1458 { get { return RC.GetStr("RES_TOK_1458"); } }

        [NotNull]
        public static String RES_TOK_1459 { get { return RC.GetStr("RES_TOK_1459"); } }

        /// <summary>
        /// RES_TOK_146 comes after RES_TOK_1459 and before RES_TOK_1460. Against "1459" the third
        /// digit '6' beats '5', and "146" is a prefix of "1460", and a string that is a prefix of
        /// another sorts first.
        /// </summary>
        [NotNull]
        public static String RES_TOK_146 { get { return RC.GetStr("RES_TOK_146"); } }

        /// <summary>
        /// Each getter evaluates its expression on every read and stores nothing in a field, so a
        /// property read inside a loop repeats the lookup once per iteration; keep the returned
        /// string in a local if one value is wanted throughout.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1460 { get { return RC.GetStr("RES_TOK_1460"); } }

        [NotNull]
        public static String RES_TOK_1461 { get { return RC.GetStr("RES_TOK_1461"); } }

        [NotNull]
        public static String RES_TOK_1462 { get { return RC.GetStr("RES_TOK_1462"); } }

        [NotNull]
        public static String RES_TOK_1463 { get { return RC.GetStr("RES_TOK_1463"); } }

        [NotNull]
        public static String RES_TOK_1464 { get { return RC.GetStr("RES_TOK_1464"); } }

        [NotNull]
        public static String RES_TOK_1465 { get { return RC.GetStr("RES_TOK_1465"); } }

        [NotNull]
        public static String RES_TOK_1466 { get { return RC.GetStr("RES_TOK_1466"); } }

        [NotNull]
        public static String RES_TOK_1467 { get { return RC.GetStr("RES_TOK_1467"); } }

        [NotNull]
        public static String RES_TOK_1468 { get { return RC.GetStr("RES_TOK_1468"); } }

        [NotNull]
        public static String RES_TOK_1469 { get { return RC.GetStr("RES_TOK_1469"); } }

        /// <summary>
        /// RES_TOK_147 follows RES_TOK_1469 for the same reason RES_TOK_146 follows RES_TOK_1459:
        /// names are compared digit by digit as text, not as the numbers 147 and 1469.
        /// </summary>
        [NotNull]
        public static String RES_TOK_147 { get { return RC.GetStr("RES_TOK_147"); } }

        /// <summary>
        /// Because these are properties and not constants, they cannot be used in attribute
        /// arguments, switch case labels or any other place that needs a compile-time constant
        /// string.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1470 { get { return RC.GetStr("RES_TOK_1470"); } }

        [NotNull]
        public static String RES_TOK_1471 { get { return RC.GetStr("RES_TOK_1471"); } }

        [NotNull]
        public static String RES_TOK_1472 { get { return RC.GetStr("RES_TOK_1472"); } }

        [NotNull]
        public static String RES_TOK_1473 { get { return RC.GetStr("RES_TOK_1473"); } }

        [NotNull]
        public static String RES_TOK_1474 { get { return RC.GetStr("RES_TOK_1474"); } }

        [NotNull]
        public static String RES_TOK_1475 { get { return RC.GetStr("RES_TOK_1475"); } }

        [NotNull]
        public static String RES_TOK_1476 { get { return RC.GetStr("RES_TOK_1476"); } }

        [NotNull]
        public static String RES_TOK_1477 { get { return RC.GetStr("RES_TOK_1477"); } }

        [NotNull]
        public static String RES_TOK_1478 { get { return RC.GetStr("RES_TOK_1478"); } }

        [NotNull]
        public static String RES_TOK_1479 { get { return RC.GetStr("RES_TOK_1479"); } }

        /// <summary>
        /// RES_TOK_148 sits between RES_TOK_1479 and RES_TOK_1480, another instance of the prefix
        /// rule.
        /// </summary>
        [NotNull]
        public static String RES_TOK_148 { get { return RC.GetStr("RES_TOK_148"); } }

        /// <summary>
        /// Adding a member means adding both the attribute line and the getter line with a matching
        /// key. Placing it by ordinal name keeps the list searchable; the position has no effect on
        /// behaviour.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1480 { get { return RC.GetStr("RES_TOK_1480"); } }

        [NotNull]
        public static String RES_TOK_1481 { get { return RC.GetStr("RES_TOK_1481"); } }

        [NotNull]
        public static String RES_TOK_1482 { get { return RC.GetStr("RES_TOK_1482"); } }

        [NotNull]
        public static String RES_TOK_1483 { get { return RC.GetStr("RES_TOK_1483"); } }

        [NotNull]
        public static String RES_TOK_1484 { get { return RC.GetStr("RES_TOK_1484"); } }

        [NotNull]
        public static String RES_TOK_1485 { get { return RC.GetStr("RES_TOK_1485"); } }

        [NotNull]
        public static String RES_TOK_1486 { get { return RC.GetStr("RES_TOK_1486"); } }

        [NotNull]
        public static String RES_TOK_1487 { get { return RC.GetStr("RES_TOK_1487"); } }

        [NotNull]
        public static String RES_TOK_1488 { get { return RC.GetStr("RES_TOK_1488"); } }

        [NotNull]
        public static String RES_TOK_1489 { get { return RC.GetStr("RES_TOK_1489"); } }

        /// <summary>
        /// RES_TOK_149 precedes RES_TOK_1490 because "149" is a prefix of "1490".
        /// </summary>
        [NotNull]
        public static String RES_TOK_149 { get { return RC.GetStr("RES_TOK_149"); } }

        [NotNull]
        public static String RES_TOK_1490 { get { return RC.GetStr("RES_TOK_1490"); } }

        [NotNull]
        public static String RES_TOK_1491 { get { return RC.GetStr("RES_TOK_1491"); } }

        [NotNull]
        public static String RES_TOK_1492 { get { return RC.GetStr("RES_TOK_1492"); } }

        [NotNull]
        public static String RES_TOK_1493 { get { return RC.GetStr("RES_TOK_1493"); } }

        [NotNull]
        public static String RES_TOK_1494 { get { return RC.GetStr("RES_TOK_1494"); } }

        [NotNull]
        public static String RES_TOK_1495 { get { return RC.GetStr("RES_TOK_1495"); } }

        [NotNull]
        public static String RES_TOK_1496 { get { return RC.GetStr("RES_TOK_1496"); } }

        [NotNull]
        public static String RES_TOK_1497 { get { return RC.GetStr("RES_TOK_1497"); } }

        [NotNull]
        public static String RES_TOK_1498 { get { return RC.GetStr("RES_TOK_1498"); } }

        [NotNull]
        public static String RES_TOK_1499 { get { return RC.GetStr("RES_TOK_1499"); } }

        /// <summary>
        /// RES_TOK_15 is the shortest name in the block, yet it appears after RES_TOK_14556 even
        /// though 15 is numerically far smaller. Ordinal order places "15" after every string
        /// starting "14", and, as a prefix, before every name starting "150".
        /// </summary>
        [NotNull]
        public static String RES_TOK_15 { get { return RC.GetStr("RES_TOK_15"); } }

        /// <summary>
        /// RES_TOK_150 precedes RES_TOK_1500, which in turn precedes the five-digit run starting at
        /// RES_TOK_15000.
        /// </summary>
        [NotNull]
        public static String RES_TOK_150 { get { return RC.GetStr("RES_TOK_150"); } }

        /// <summary>
        /// RES_TOK_1500 is a prefix of RES_TOK_15000, so it comes first; the ten names
        /// RES_TOK_15000 to RES_TOK_15009 then all come before RES_TOK_1501.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1500 { get { return RC.GetStr("RES_TOK_1500"); } }

        /// <summary>
        /// Start of the first run of ten five-digit names; after each run the next four-digit name
        /// appears, here RES_TOK_1501 after RES_TOK_15009.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15000 { get { return RC.GetStr("RES_TOK_15000"); } }

        [NotNull]
        public static String RES_TOK_15001 { get { return RC.GetStr("RES_TOK_15001"); } }

        [NotNull]
        public static String RES_TOK_15002 { get { return RC.GetStr("RES_TOK_15002"); } }

        [NotNull]
        public static String RES_TOK_15003 { get { return RC.GetStr("RES_TOK_15003"); } }

        [NotNull]
        public static String RES_TOK_15004 { get { return RC.GetStr("RES_TOK_15004"); } }

        [NotNull]
        public static String RES_TOK_15005 { get { return RC.GetStr("RES_TOK_15005"); } }

        [NotNull]
        public static String RES_TOK_15006 { get { return RC.GetStr("RES_TOK_15006"); } }

        [NotNull]
        public static String RES_TOK_15007 { get { return RC.GetStr("RES_TOK_15007"); } }

        [NotNull]
        public static String RES_TOK_15008 { get { return RC.GetStr("RES_TOK_15008"); } }

        [NotNull]
        public static String RES_TOK_15009 { get { return RC.GetStr("RES_TOK_15009"); } }

        /// <summary>
        /// RES_TOK_1501 follows RES_TOK_15009 because the two agree on "150" and then '1' beats '0'
        /// at the fourth digit; as a prefix, "1501" also sorts before RES_TOK_15010.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1501 { get { return RC.GetStr("RES_TOK_1501"); } }

        [NotNull]
        public static String RES_TOK_15010 { get { return RC.GetStr("RES_TOK_15010"); } }

        [NotNull]
        public static String RES_TOK_15011 { get { return RC.GetStr("RES_TOK_15011"); } }

        [NotNull]
        public static String RES_TOK_15012 { get { return RC.GetStr("RES_TOK_15012"); } }

        [NotNull]
        public static String RES_TOK_15013 { get { return RC.GetStr("RES_TOK_15013"); } }

        [NotNull]
        public static String RES_TOK_15014 { get { return RC.GetStr("RES_TOK_15014"); } }

        [NotNull]
        public static String RES_TOK_15015 { get { return RC.GetStr("RES_TOK_15015"); } }

        [NotNull]
        public static String RES_TOK_15016 { get { return RC.GetStr("RES_TOK_15016"); } }

        [NotNull]
        public static String RES_TOK_15017 { get { return RC.GetStr("RES_TOK_15017"); } }

        [NotNull]
        public static String RES_TOK_15018 { get { return RC.GetStr("RES_TOK_15018"); } }

        [NotNull]
        public static String RES_TOK_15019 { get { return RC.GetStr("RES_TOK_15019"); } }

        /// <summary>
        /// The same pattern repeats: RES_TOK_1502 sits between RES_TOK_15019 and RES_TOK_15020.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1502 { get { return RC.GetStr("RES_TOK_1502"); } }

        /// <summary>
        /// Every getter has the same shape, so searching for a quoted key such as "RES_TOK_15020"
        /// finds the getter that reads it.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15020 { get { return RC.GetStr("RES_TOK_15020"); } }

        [NotNull]
        public static String RES_TOK_15021 { get { return RC.GetStr("RES_TOK_15021"); } }

        [NotNull]
        public static String RES_TOK_15022 { get { return RC.GetStr("RES_TOK_15022"); } }

        [NotNull]
        public static String RES_TOK_15023 { get { return RC.GetStr("RES_TOK_15023"); } }

        [NotNull]
        public static String RES_TOK_15024 { get { return RC.GetStr("RES_TOK_15024"); } }

        [NotNull]
        public static String RES_TOK_15025 { get { return RC.GetStr("RES_TOK_15025"); } }

        [NotNull]
        public static String RES_TOK_15026 { get { return RC.GetStr("RES_TOK_15026"); } }

        [NotNull]
        public static String RES_TOK_15027 { get { return RC.GetStr("RES_TOK_15027"); } }

        [NotNull]
        public static String RES_TOK_15028 { get { return RC.GetStr("RES_TOK_15028"); } }

        [NotNull]
        public static String RES_TOK_15029 { get { return RC.GetStr("RES_TOK_15029"); } }

        /// <summary>
        /// Reads of different properties do not depend on one another; no getter relies on another
        /// having been read first.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1503 { get { return RC.GetStr("RES_TOK_1503"); } }

        [NotNull]
        public static String RES_TOK_15030 { get { return RC.GetStr("RES_TOK_15030"); } }

        [NotNull]
        public static String RES_TOK_15031 { get { return RC.GetStr("RES_TOK_15031"); } }

        [NotNull]
        public static String RES_TOK_15032 { get { return RC.GetStr("RES_TOK_15032"); } }

        [NotNull]
        public static String RES_TOK_15033 { get { return RC.GetStr("RES_TOK_15033"); } }

        [NotNull]
        public static String RES_TOK_15034 { get { return RC.GetStr("RES_TOK_15034"); } }

        [NotNull]
        public static String RES_TOK_15035 { get { return RC.GetStr("RES_TOK_15035"); } }

        [NotNull]
        public static String RES_TOK_15036 { get { return RC.GetStr("RES_TOK_15036"); } }

        [NotNull]
        public static String RES_TOK_15037 { get { return RC.GetStr("RES_TOK_15037"); } }

        [NotNull]
        public static String RES_TOK_15038 { get { return RC.GetStr("RES_TOK_15038"); } }

        [NotNull]
        public static String RES_TOK_15039 { get { return RC.GetStr("RES_TOK_15039"); } }

        /// <summary>
        /// RES_TOK_1504 marks the boundary between the 1503x and 1504x runs: it is greater than
        /// "15039" at the fourth digit and a prefix of "15040".
        /// </summary>
        [NotNull]
        public static String RES_TOK_1504 { get { return RC.GetStr("RES_TOK_1504"); } }

        [NotNull]
        public static String RES_TOK_15040 { get { return RC.GetStr("RES_TOK_15040"); } }

        [NotNull]
        public static String RES_TOK_15041 { get { return RC.GetStr("RES_TOK_15041"); } }

        [NotNull]
        public static String RES_TOK_15042 { get { return RC.GetStr("RES_TOK_15042"); } }

        [NotNull]
        public static String RES_TOK_15043 { get { return RC.GetStr("RES_TOK_15043"); } }

        [NotNull]
        public static String RES_TOK_15044 { get { return RC.GetStr("RES_TOK_15044"); } }

        [NotNull]
        public static String RES_TOK_15045 { get { return RC.GetStr("RES_TOK_15045"); } }

        [NotNull]
        public static String RES_TOK_15046 { get { return RC.GetStr("RES_TOK_15046"); } }

        [NotNull]
        public static String RES_TOK_15047 { get { return RC.GetStr("RES_TOK_15047"); } }

        [NotNull]
        public static String RES_TOK_15048 { get { return RC.GetStr("RES_TOK_15048"); } }

        [NotNull]
        public static String RES_TOK_15049 { get { return RC.GetStr("RES_TOK_15049"); } }

        /// <summary>
        /// RES_TOK_1505 falls between RES_TOK_15049 and RES_TOK_15050 by the same prefix rule.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1505 { get { return RC.GetStr("RES_TOK_1505"); } }

        /// <summary>
        /// The getters take no arguments and have no setter, so callers can only read. A key cannot
        /// be changed or supplied at run time through these members.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15050 { get { return RC.GetStr("RES_TOK_15050"); } }

        [NotNull]
        public static String RES_TOK_15051 { get { return RC.GetStr("RES_TOK_15051"); } }

        [NotNull]
        public static String RES_TOK_15052 { get { return RC.GetStr("RES_TOK_15052"); } }

        [NotNull]
        public static String RES_TOK_15053 { get { return RC.GetStr("RES_TOK_15053"); } }

        [NotNull]
        public static String RES_TOK_15054 { get { return RC.GetStr("RES_TOK_15054"); } }

        [NotNull]
        public static String RES_TOK_15055 { get { return RC.GetStr("RES_TOK_15055"); } }

        [NotNull]
        public static String RES_TOK_15056 { get { return RC.GetStr("RES_TOK_15056"); } }

        [NotNull]
        public static String RES_TOK_15057 { get { return RC.GetStr("RES_TOK_15057"); } }

        [NotNull]
        public static String RES_TOK_15058 { get { return RC.GetStr("RES_TOK_15058"); } }

        [NotNull]
        public static String RES_TOK_15059 { get { return RC.GetStr("RES_TOK_15059"); } }

        [NotNull]
        public static String RES_TOK_1506 { get { return RC.GetStr("RES_TOK_1506"); } }

        /// <summary>
        /// Because the key is a literal, renaming a property with a refactoring tool changes only
        /// the name, not the string. The two can drift apart unless the literal is edited along
        /// with it.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15060 { get { return RC.GetStr("RES_TOK_15060"); } }

        [NotNull]
        public static String RES_TOK_15061 { get { return RC.GetStr("RES_TOK_15061"); } }

        [NotNull]
        public static String RES_TOK_15062 { get { return RC.GetStr("RES_TOK_15062"); } }

        [NotNull]
        public static String RES_TOK_15063 { get { return RC.GetStr("RES_TOK_15063"); } }

        [NotNull]
        public static String RES_TOK_15064 { get { return RC.GetStr("RES_TOK_15064"); } }

        [NotNull]
        public static String RES_TOK_15065 { get { return RC.GetStr("RES_TOK_15065"); } }

        [NotNull]
        public static String RES_TOK_15066 { get { return RC.GetStr("RES_TOK_15066"); } }

        [NotNull]
        public static String RES_TOK_15067 { get { return RC.GetStr("RES_TOK_15067"); } }

        [NotNull]
        public static String RES_TOK_15068 { get { return RC.GetStr("RES_TOK_15068"); } }

        [NotNull]
        public static String RES_TOK_15069 { get { return RC.GetStr("RES_TOK_15069"); } }

        [NotNull]
        public static String RES_TOK_1507 { get { return RC.GetStr("RES_TOK_1507"); } }

        /// <summary>
        /// RS is static, so these members are reached only as RS.RES_TOK_ followed by the number,
        /// with no instance to create or share.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15070 { get { return RC.GetStr("RES_TOK_15070"); } }

        [NotNull]
        public static String RES_TOK_15071 { get { return RC.GetStr("RES_TOK_15071"); } }

        [NotNull]
        public static String RES_TOK_15072 { get { return RC.GetStr("RES_TOK_15072"); } }

        [NotNull]
        public static String RES_TOK_15073 { get { return RC.GetStr("RES_TOK_15073"); } }

        [NotNull]
        public static String RES_TOK_15074 { get { return RC.GetStr("RES_TOK_15074"); } }

        [NotNull]
        public static String RES_TOK_15075 { get { return RC.GetStr("RES_TOK_15075"); } }

        [NotNull]
        public static String RES_TOK_15076 { get { return RC.GetStr("RES_TOK_15076"); } }

        [NotNull]
        public static String RES_TOK_15077 { get { return RC.GetStr("RES_TOK_15077"); } }

        [NotNull]
        public static String RES_TOK_15078 { get { return RC.GetStr("RES_TOK_15078"); } }

        [NotNull]
        public static String RES_TOK_15079 { get { return RC.GetStr("RES_TOK_15079"); } }

        [NotNull]
        public static String RES_TOK_1508 { get { return RC.GetStr("RES_TOK_1508"); } }

        /// <summary>
        /// An exception thrown inside RC.GetStr propagates straight to the caller, because the
        /// getters catch nothing.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15080 { get { return RC.GetStr("RES_TOK_15080"); } }

        [NotNull]
        public static String RES_TOK_15081 { get { return RC.GetStr("RES_TOK_15081"); } }

        [NotNull]
        public static String RES_TOK_15082 { get { return RC.GetStr("RES_TOK_15082"); } }

        [NotNull]
        public static String RES_TOK_15083 { get { return RC.GetStr("RES_TOK_15083"); } }

        [NotNull]
        public static String RES_TOK_15084 { get { return RC.GetStr("RES_TOK_15084"); } }

        [NotNull]
        public static String RES_TOK_15085 { get { return RC.GetStr("RES_TOK_15085"); } }

        [NotNull]
        public static String RES_TOK_15086 { get { return RC.GetStr("RES_TOK_15086"); } }

        [NotNull]
        public static String RES_TOK_15087 { get { return RC.GetStr("RES_TOK_15087"); } }

        [NotNull]
        public static String RES_TOK_15088 { get { return RC.GetStr("RES_TOK_15088"); } }

        [NotNull]
        public static String RES_TOK_15089 { get { return RC.GetStr("RES_TOK_15089"); } }

        [NotNull]
        public static String RES_TOK_1509 { get { return RC.GetStr("RES_TOK_1509"); } }

        /// <summary>
        /// RES_TOK_15090 to RES_TOK_15099 close the names starting "150"; RES_TOK_151 comes next,
        /// since '1' beats '0' at the third digit.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15090 { get { return RC.GetStr("RES_TOK_15090"); } }

        [NotNull]
        public static String RES_TOK_15091 { get { return RC.GetStr("RES_TOK_15091"); } }

        [NotNull]
        public static String RES_TOK_15092 { get { return RC.GetStr("RES_TOK_15092"); } }

        [NotNull]
        public static String RES_TOK_15093 { get { return RC.GetStr("RES_TOK_15093"); } }

        [NotNull]
        public static String RES_TOK_15094 { get { return RC.GetStr("RES_TOK_15094"); } }

        [NotNull]
        public static String RES_TOK_15095 { get { return RC.GetStr("RES_TOK_15095"); } }

        [NotNull]
        public static String RES_TOK_15096 { get { return RC.GetStr("RES_TOK_15096"); } }

        [NotNull]
        public static String RES_TOK_15097 { get { return RC.GetStr("RES_TOK_15097"); } }

        [NotNull]
        public static String RES_TOK_15098 { get { return RC.GetStr("RES_TOK_15098"); } }

        [NotNull]
        public static String RES_TOK_15099 { get { return RC.GetStr("RES_TOK_15099"); } }

        /// <summary>
        /// RES_TOK_151 comes after all the names starting "150" and before RES_TOK_1510, which in
        /// turn precedes the run RES_TOK_15100 to RES_TOK_15109.
        /// </summary>
        [NotNull]
        public static String RES_TOK_151 { get { return RC.GetStr("RES_TOK_151"); } }

        /// <summary>
        /// RES_TOK_1510 is a prefix of RES_TOK_15100, hence its place directly before that run.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1510 { get { return RC.GetStr("RES_TOK_1510"); } }

        /// <summary>
        /// From here on, the runs read 1510x, 1511x, 1512x and 1513x, each preceded by its
        /// four-digit prefix name.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15100 { get { return RC.GetStr("RES_TOK_15100"); } }

        [NotNull]
        public static String RES_TOK_15101 { get { return RC.GetStr("RES_TOK_15101"); } }

        [NotNull]
        public static String RES_TOK_15102 { get { return RC.GetStr("RES_TOK_15102"); } }

        [NotNull]
        public static String RES_TOK_15103 { get { return RC.GetStr("RES_TOK_15103"); } }

        [NotNull]
        public static String RES_TOK_15104 { get { return RC.GetStr("RES_TOK_15104"); } }

        [NotNull]
        public static String RES_TOK_15105 { get { return RC.GetStr("RES_TOK_15105"); } }

        [NotNull]
        public static String RES_TOK_15106 { get { return RC.GetStr("RES_TOK_15106"); } }

        [NotNull]
        public static String RES_TOK_15107 { get { return RC.GetStr("RES_TOK_15107"); } }

        [NotNull]
        public static String RES_TOK_15108 { get { return RC.GetStr("RES_TOK_15108"); } }

        [NotNull]
        public static String RES_TOK_15109 { get { return RC.GetStr("RES_TOK_15109"); } }

        /// <summary>
        /// RES_TOK_1511 follows RES_TOK_15109 because '1' beats '0' at the fourth digit.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1511 { get { return RC.GetStr("RES_TOK_1511"); } }

        /// <summary>
        /// Names of equal length inside a run, such as RES_TOK_15110 to RES_TOK_15119, sort in
        /// plain numeric order.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15110 { get { return RC.GetStr("RES_TOK_15110"); } }

        [NotNull]
        public static String RES_TOK_15111 { get { return RC.GetStr("RES_TOK_15111"); } }

        [NotNull]
        public static String RES_TOK_15112 { get { return RC.GetStr("RES_TOK_15112"); } }

        [NotNull]
        public static String RES_TOK_15113 { get { return RC.GetStr("RES_TOK_15113"); } }

        [NotNull]
        public static String RES_TOK_15114 { get { return RC.GetStr("RES_TOK_15114"); } }

        [NotNull]
        public static String RES_TOK_15115 { get { return RC.GetStr("RES_TOK_15115"); } }

        [NotNull]
        public static String RES_TOK_15116 { get { return RC.GetStr("RES_TOK_15116"); } }

        [NotNull]
        public static String RES_TOK_15117 { get { return RC.GetStr("RES_TOK_15117"); } }

        [NotNull]
        public static String RES_TOK_15118 { get { return RC.GetStr("RES_TOK_15118"); } }

        [NotNull]
        public static String RES_TOK_15119 { get { return RC.GetStr("RES_TOK_15119"); } }

        /// <summary>
        /// RES_TOK_1512 precedes the 1512x run.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1512 { get { return RC.GetStr("RES_TOK_1512"); } }

        /// <summary>
        /// The returned string is whatever RC.GetStr gives back for the key; no formatting,
        /// trimming or fallback is applied here.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15120 { get { return RC.GetStr("RES_TOK_15120"); } }

        [NotNull]
        public static String RES_TOK_15121 { get { return RC.GetStr("RES_TOK_15121"); } }

        [NotNull]
        public static String RES_TOK_15122 { get { return RC.GetStr("RES_TOK_15122"); } }

        [NotNull]
        public static String RES_TOK_15123 { get { return RC.GetStr("RES_TOK_15123"); } }

        [NotNull]
        public static String RES_TOK_15124 { get { return RC.GetStr("RES_TOK_15124"); } }

        [NotNull]
        public static String RES_TOK_15125 { get { return RC.GetStr("RES_TOK_15125"); } }

        [NotNull]
        public static String RES_TOK_15126 { get { return RC.GetStr("RES_TOK_15126"); } }

        [NotNull]
        public static String RES_TOK_15127 { get { return RC.GetStr("RES_TOK_15127"); } }

        [NotNull]
        public static String RES_TOK_15128 { get { return RC.GetStr("RES_TOK_15128"); } }

        [NotNull]
        public static String RES_TOK_15129 { get { return RC.GetStr("RES_TOK_15129"); } }

        /// <summary>
        /// RES_TOK_1513 precedes the last run, which stops at RES_TOK_15134.
        /// </summary>
        [NotNull]
        public static String RES_TOK_1513 { get { return RC.GetStr("RES_TOK_1513"); } }

        [NotNull]
        public static String RES_TOK_15130 { get { return RC.GetStr("RES_TOK_15130"); } }

        [NotNull]
        public static String RES_TOK_15131 { get { return RC.GetStr("RES_TOK_15131"); } }

        [NotNull]
        public static String RES_TOK_15132 { get { return RC.GetStr("RES_TOK_15132"); } }

        [NotNull]
        public static String RES_TOK_15133 { get { return RC.GetStr("RES_TOK_15133"); } }

        /// <summary>
        /// RES_TOK_15134 is the ordinal maximum of the names declared here. Like every other
        /// getter, it returns RC.GetStr's result for its own name with no check of its own.
        /// </summary>
        [NotNull]
        public static String RES_TOK_15134 { get { return RC.GetStr("RES_TOK_15134"); } }
    }
}
