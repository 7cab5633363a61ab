/*
 * Exposes report text through the static class RS. Each member hands a string key to RC.GetStr and
 * returns its result, and nearly all of them are read-only properties. RS stores no values, so
 * every read makes a new call and sees whatever RC.GetStr returns at that moment. One member,
 * RES_TOK_15264, is a method: it forwards two caller values along with its key. Members are listed
 * in ordinal string order of their names, not numeric order, which is why short names such as
 * RES_TOK_153 and RES_TOK_16 sit among five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The getter is a single call, and its key literal matches the property name character for
        /// character. Each member in this class body keeps that match. If someone edits only the
        /// literal, the property fetches a different key under an unchanged name, and the compiler
        /// cannot catch it.
        /// </summary>
        public static string RES_TOK_15238 { get { return RC.GetStr("RES_TOK_15238"); } }
        public static string RES_TOK_15239 { get { return RC.GetStr("RES_TOK_15239"); } }
        /// <summary>
        /// RES_TOK_1524 lands between 15239 and 15240 because names are compared character by
        /// character. "15239" loses to "1524" at the fourth digit, since 3 is less than 4. "1524"
        /// then comes before "15240" because it is a prefix of it. A new member belongs where its
        /// name string sorts, not where its number would.
        /// </summary>
        public static string RES_TOK_1524 { get { return RC.GetStr("RES_TOK_1524"); } }
        public static string RES_TOK_15240 { get { return RC.GetStr("RES_TOK_15240"); } }
        public static string RES_TOK_15241 { get { return RC.GetStr("RES_TOK_15241"); } }
        public static string RES_TOK_15242 { get { return RC.GetStr("RES_TOK_15242"); } }
        /// <summary>
        /// Nothing is cached here. Each access runs the getter and calls RC.GetStr again, so a loop
        /// that reads a property a thousand times makes a thousand calls. A caller that needs the
        /// text several times can read it once into a local variable.
        /// </summary>
        public static string RES_TOK_15243 { get { return RC.GetStr("RES_TOK_15243"); } }
        public static string RES_TOK_15244 { get { return RC.GetStr("RES_TOK_15244"); } }
        public static string RES_TOK_15245 { get { return RC.GetStr("RES_TOK_15245"); } }
        public static string RES_TOK_15246 { get { return RC.GetStr("RES_TOK_15246"); } }
        public static string RES_TOK_15247 { get { return RC.GetStr("RES_TOK_15247"); } }
        public static string RES_TOK_15248 { get { return RC.GetStr("RES_TOK_15248"); } }
        public static string RES_TOK_15249 { get { return RC.GetStr("RES_TOK_15249"); } }
        /// <summary>
        /// The prefix rule repeats every ten entries: after 15249 comes 1525, then 15250. Going by
        /// number, 1525 looks misplaced. Searching by name string finds it right where it is.
        /// </summary>
        public static string RES_TOK_1525 { get { return RC.GetStr("RES_TOK_1525"); } }
        public static string RES_TOK_15250 { get { return RC.GetStr("RES_TOK_15250"); } }
        public static string RES_TOK_15251 { get { return RC.GetStr("RES_TOK_15251"); } }
        public static string RES_TOK_15252 { get { return RC.GetStr("RES_TOK_15252"); } }
        public static string RES_TOK_15253 { get { return RC.GetStr("RES_TOK_15253"); } }
        public static string RES_TOK_15254 { get { return RC.GetStr("RES_TOK_15254"); } }
        public static string RES_TOK_15255 { get { return RC.GetStr("RES_TOK_15255"); } }
        public static string RES_TOK_15256 { get { return RC.GetStr("RES_TOK_15256"); } }
        public static string RES_TOK_15257 { get { return RC.GetStr("RES_TOK_15257"); } }
        public static string RES_TOK_15258 { get { return RC.GetStr("RES_TOK_15258"); } }
        public static string RES_TOK_15259 { get { return RC.GetStr("RES_TOK_15259"); } }
        /// <summary>
        /// RES_TOK_1526 follows 15259 and precedes 15260 for the same reason, a mismatch at the
        /// fourth digit and then a prefix. Each four-digit name in this run heads the five-digit
        /// names that extend it.
        /// </summary>
        public static string RES_TOK_1526 { get { return RC.GetStr("RES_TOK_1526"); } }
        public static string RES_TOK_15260 { get { return RC.GetStr("RES_TOK_15260"); } }
        public static string RES_TOK_15261 { get { return RC.GetStr("RES_TOK_15261"); } }
        public static string RES_TOK_15262 { get { return RC.GetStr("RES_TOK_15262"); } }
        public static string RES_TOK_15263 { get { return RC.GetStr("RES_TOK_15263"); } }
        /// <summary>
        /// Unlike its neighbours, this member is a method, so callers write RS.RES_TOK_15264(a, b)
        /// with parentheses. Each call builds a new two-element object array, with arg0 at index 0
        /// and arg1 at index 1, and passes it to RC.GetStr after the key. Swapping the arguments at
        /// a call site swaps their slots in the array. Value types such as int are boxed into
        /// object. A null argument goes into the array unchanged, and how it is handled depends on
        /// RC.GetStr. Turning this member into a property would break every call site.
        /// </summary>
        public static string RES_TOK_15264(object arg0, object arg1) { return RC.GetStr("RES_TOK_15264", new object[] { arg0, arg1 }); }
        public static string RES_TOK_15265 { get { return RC.GetStr("RES_TOK_15265"); } }
        public static string RES_TOK_15266 { get { return RC.GetStr("RES_TOK_15266"); } }
        /// <summary>
        /// Names 1527, 1528 and 1529 follow one another directly. A four-digit name always sorts
        /// before any five-digit name it is a prefix of, so such a name would go right after its
        /// four-digit head.
        /// </summary>
        public static string RES_TOK_1527 { get { return RC.GetStr("RES_TOK_1527"); } }
        public static string RES_TOK_1528 { get { return RC.GetStr("RES_TOK_1528"); } }
        public static string RES_TOK_1529 { get { return RC.GetStr("RES_TOK_1529"); } }
        /// <summary>
        /// The three-digit RES_TOK_153 comes after RES_TOK_1529 because its third digit, 3, beats
        /// the 2 in "152". Length only matters once one string runs out of characters. For the same
        /// reason, 153 comes right before 1530, which it prefixes.
        /// </summary>
        public static string RES_TOK_153 { get { return RC.GetStr("RES_TOK_153"); } }
        public static string RES_TOK_1530 { get { return RC.GetStr("RES_TOK_1530"); } }
        public static string RES_TOK_1531 { get { return RC.GetStr("RES_TOK_1531"); } }
        public static string RES_TOK_1532 { get { return RC.GetStr("RES_TOK_1532"); } }
        public static string RES_TOK_1533 { get { return RC.GetStr("RES_TOK_1533"); } }
        public static string RES_TOK_1534 { get { return RC.GetStr("RES_TOK_1534"); } }
        public static string RES_TOK_1535 { get { return RC.GetStr("RES_TOK_1535"); } }
        public static string RES_TOK_1536 { get { return RC.GetStr("RES_TOK_1536"); } }
        public static string RES_TOK_1537 { get { return RC.GetStr("RES_TOK_1537"); } }
        public static string RES_TOK_1538 { get { return RC.GetStr("RES_TOK_1538"); } }
        public static string RES_TOK_1539 { get { return RC.GetStr("RES_TOK_1539"); } }
        /// <summary>
        /// RES_TOK_154 sits between 1539 and 1540 in the same way as 153. The run 1540 to 1549 then
        /// proceeds in plain numeric order, because all of those names have the same length.
        /// </summary>
        public static string RES_TOK_154 { get { return RC.GetStr("RES_TOK_154"); } }
        public static string RES_TOK_1540 { get { return RC.GetStr("RES_TOK_1540"); } }
        public static string RES_TOK_1541 { get { return RC.GetStr("RES_TOK_1541"); } }
        public static string RES_TOK_1542 { get { return RC.GetStr("RES_TOK_1542"); } }
        public static string RES_TOK_1543 { get { return RC.GetStr("RES_TOK_1543"); } }
        public static string RES_TOK_1544 { get { return RC.GetStr("RES_TOK_1544"); } }
        public static string RES_TOK_1545 { get { return RC.GetStr("RES_TOK_1545"); } }
        public static string RES_TOK_1546 { get { return RC.GetStr("RES_TOK_1546"); } }
        public static string RES_TOK_1547 { get { return RC.GetStr("RES_TOK_1547"); } }
        public static string RES_TOK_1548 { get { return RC.GetStr("RES_TOK_1548"); } }
        public static string RES_TOK_1549 { get { return RC.GetStr("RES_TOK_1549"); } }
        /// <summary>
        /// RS is a static class, so it cannot be instantiated and has no per-object state. Callers
        /// always reach these members through the type name, such as RS.RES_TOK_155.
        /// </summary>
        public static string RES_TOK_155 { get { return RC.GetStr("RES_TOK_155"); } }
        public static string RES_TOK_1550 { get { return RC.GetStr("RES_TOK_1550"); } }
        public static string RES_TOK_1551 { get { return RC.GetStr("RES_TOK_1551"); } }
        public static string RES_TOK_1552 { get { return RC.GetStr("RES_TOK_1552"); } }
        public static string RES_TOK_1553 { get { return RC.GetStr("RES_TOK_1553"); } }
        public static string RES_TOK_1554 { get { return RC.GetStr("RES_TOK_1554"); } }
        public static string RES_TOK_1555 { get { return RC.GetStr("RES_TOK_1555"); } }
        public static string RES_TOK_1556 { get { return RC.GetStr("RES_TOK_1556"); } }
        public static string RES_TOK_1557 { get { return RC.GetStr("RES_TOK_1557"); } }
        public static string RES_TOK_1558 { get { return RC.GetStr("RES_TOK_1558"); } }
        public static string RES_TOK_1559 { get { return RC.GetStr("RES_TOK_1559"); } }
        public static string RES_TOK_156 { get { return RC.GetStr("RES_TOK_156"); } }
        public static string RES_TOK_1560 { get { return RC.GetStr("RES_TOK_1560"); } }
        public static string RES_TOK_1561 { get { return RC.GetStr("RES_TOK_1561"); } }
        public static string RES_TOK_1562 { get { return RC.GetStr("RES_TOK_1562"); } }
        public static string RES_TOK_1563 { get { return RC.GetStr("RES_TOK_1563"); } }
        public static string RES_TOK_1564 { get { return RC.GetStr("RES_TOK_1564"); } }
        public static string RES_TOK_1565 { get { return RC.GetStr("RES_TOK_1565"); } }
        public static string RES_TOK_1566 { get { return RC.GetStr("RES_TOK_1566"); } }
        public static string RES_TOK_1567 { get { return RC.GetStr("RES_TOK_1567"); } }
        public static string RES_TOK_1568 { get { return RC.GetStr("RES_TOK_1568"); } }
        public static string RES_TOK_1569 { get { return RC.GetStr("RES_TOK_1569"); } }
        public static string RES_TOK_157 { get { return RC.GetStr("RES_TOK_157"); } }
        public static string RES_TOK_1570 { get { return RC.GetStr("RES_TOK_1570"); } }
        public static string RES_TOK_1571 { get { return RC.GetStr("RES_TOK_1571"); } }
        public static string RES_TOK_1572 { get { return RC.GetStr("RES_TOK_1572"); } }
        public static string RES_TOK_1573 { get { return RC.GetStr("RES_TOK_1573"); } }
        public static string RES_TOK_1574 { get { return RC.GetStr("RES_TOK_1574"); } }
        public static string RES_TOK_1575 { get { return RC.GetStr("RES_TOK_1575"); } }
        public static string RES_TOK_1576 { get { return RC.GetStr("RES_TOK_1576"); } }
        public static string RES_TOK_1577 { get { return RC.GetStr("RES_TOK_1577"); } }
        public static string RES_TOK_1578 { get { return RC.GetStr("RES_TOK_1578"); } }
        public static string RES_TOK_1579 { get { return RC.GetStr("RES_TOK_1579"); } }
        /// <summary>
        /// These properties have only a getter. Code that tries to assign to one, such as
        /// RS.RES_TOK_158 = "x", fails to compile, so the returned text depends only on what
        /// RC.GetStr gives back.
        /// </summary>
        public static string RES_TOK_158 { get { return RC.GetStr("RES_TOK_158"); } }
        public static string RES_TOK_1580 { get { return RC.GetStr("RES_TOK_1580"); } }
        public static string RES_TOK_1581 { get { return RC.GetStr("RES_TOK_1581"); } }
        public static string RES_TOK_1582 { get { return RC.GetStr("RES_TOK_1582"); } }
        public static string RES_TOK_1583 { get { return RC.GetStr("RES_TOK_1583"); } }
        public static string RES_TOK_1584 { get { return RC.GetStr("RES_TOK_1584"); } }
        public static string RES_TOK_1585 { get { return RC.GetStr("RES_TOK_1585"); } }
        public static string RES_TOK_1586 { get { return RC.GetStr("RES_TOK_1586"); } }
        public static string RES_TOK_1587 { get { return RC.GetStr("RES_TOK_1587"); } }
        public static string RES_TOK_1588 { get { return RC.GetStr("RES_TOK_1588"); } }
        public static string RES_TOK_1589 { get { return RC.GetStr("RES_TOK_1589"); } }
        public static string RES_TOK_159 { get { return RC.GetStr("RES_TOK_159"); } }
        public static string RES_TOK_1590 { get { return RC.GetStr("RES_TOK_1590"); } }
        public static string RES_TOK_1591 { get { return RC.GetStr("RES_TOK_1591"); } }
        public static string RES_TOK_1592 { get { return RC.GetStr("RES_TOK_1592"); } }
        public static string RES_TOK_1593 { get { return RC.GetStr("RES_TOK_1593"); } }
        public static string RES_TOK_1594 { get { return RC.GetStr("RES_TOK_1594"); } }
        public static string RES_TOK_1595 { get { return RC.GetStr("RES_TOK_1595"); } }
        public static string RES_TOK_1596 { get { return RC.GetStr("RES_TOK_1596"); } }
        public static string RES_TOK_1597 { get { return RC.GetStr("RES_TOK_1597"); } }
        public static string RES_TOK_1598 { get { return RC.GetStr("RES_TOK_1598"); } }
        public static string RES_TOK_1599 { get { return RC.GetStr("RES_TOK_1599"); } }
        /// <summary>
        /// RES_TOK_16 is the shortest name here, and it sits after 1599 and before 160. "1599"
        /// loses to "16" at the second digit, since 5 is less than 6, and "16" is a prefix of
        /// "160". Someone scanning numerically for 16 would look near the top and miss it.
        /// </summary>
        public static string RES_TOK_16 { get { return RC.GetStr("RES_TOK_16"); } }
        public static string RES_TOK_160 { get { return RC.GetStr("RES_TOK_160"); } }
        public static string RES_TOK_1600 { get { return RC.GetStr("RES_TOK_1600"); } }
        /// <summary>
        /// RES_TOK_16001 follows 1600 because "1600" is its prefix. It comes before 1601 because at
        /// the fourth digit 0 is less than 1. From here on, each four-digit name is followed by its
        /// ten five-digit extensions, for example 1602 and then 16020 through 16029.
        /// </summary>
        public static string RES_TOK_16001 { get { return RC.GetStr("RES_TOK_16001"); } }
        public static string RES_TOK_16002 { get { return RC.GetStr("RES_TOK_16002"); } }
        public static string RES_TOK_16003 { get { return RC.GetStr("RES_TOK_16003"); } }
        public static string RES_TOK_16004 { get { return RC.GetStr("RES_TOK_16004"); } }
        public static string RES_TOK_16005 { get { return RC.GetStr("RES_TOK_16005"); } }
        public static string RES_TOK_16006 { get { return RC.GetStr("RES_TOK_16006"); } }
        public static string RES_TOK_16007 { get { return RC.GetStr("RES_TOK_16007"); } }
        public static string RES_TOK_16008 { get { return RC.GetStr("RES_TOK_16008"); } }
        public static string RES_TOK_16009 { get { return RC.GetStr("RES_TOK_16009"); } }
        public static string RES_TOK_1601 { get { return RC.GetStr("RES_TOK_1601"); } }
        public static string RES_TOK_16010 { get { return RC.GetStr("RES_TOK_16010"); } }
        public static string RES_TOK_16011 { get { return RC.GetStr("RES_TOK_16011"); } }
        public static string RES_TOK_16012 { get { return RC.GetStr("RES_TOK_16012"); } }
        public static string RES_TOK_16013 { get { return RC.GetStr("RES_TOK_16013"); } }
        public static string RES_TOK_16014 { get { return RC.GetStr("RES_TOK_16014"); } }
        public static string RES_TOK_16015 { get { return RC.GetStr("RES_TOK_16015"); } }
        public static string RES_TOK_16016 { get { return RC.GetStr("RES_TOK_16016"); } }
        public static string RES_TOK_16017 { get { return RC.GetStr("RES_TOK_16017"); } }
        public static string RES_TOK_16018 { get { return RC.GetStr("RES_TOK_16018"); } }
        /// <summary>
        /// The key is an ordinary string literal, so renaming only the property identifier leaves
        /// the literal as it was. After such a rename the name and key no longer match, and callers
        /// get the text for the old key under the new name.
        /// </summary>
        public static string RES_TOK_16019 { get { return RC.GetStr("RES_TOK_16019"); } }
        public static string RES_TOK_1602 { get { return RC.GetStr("RES_TOK_1602"); } }
        public static string RES_TOK_16020 { get { return RC.GetStr("RES_TOK_16020"); } }
        public static string RES_TOK_16021 { get { return RC.GetStr("RES_TOK_16021"); } }
        public static string RES_TOK_16022 { get { return RC.GetStr("RES_TOK_16022"); } }
        public static string RES_TOK_16023 { get { return RC.GetStr("RES_TOK_16023"); } }
        public static string RES_TOK_16024 { get { return RC.GetStr("RES_TOK_16024"); } }
        public static string RES_TOK_16025 { get { return RC.GetStr("RES_TOK_16025"); } }
        public static string RES_TOK_16026 { get { return RC.GetStr("RES_TOK_16026"); } }
        public static string RES_TOK_16027 { get { return RC.GetStr("RES_TOK_16027"); } }
        public static string RES_TOK_16028 { get { return RC.GetStr("RES_TOK_16028"); } }
        public static string RES_TOK_16029 { get { return RC.GetStr("RES_TOK_16029"); } }
        public static string RES_TOK_1603 { get { return RC.GetStr("RES_TOK_1603"); } }
        public static string RES_TOK_16030 { get { return RC.GetStr("RES_TOK_16030"); } }
        public static string RES_TOK_16031 { get { return RC.GetStr("RES_TOK_16031"); } }
        public static string RES_TOK_16032 { get { return RC.GetStr("RES_TOK_16032"); } }
        public static string RES_TOK_16033 { get { return RC.GetStr("RES_TOK_16033"); } }
        public static string RES_TOK_16034 { get { return RC.GetStr("RES_TOK_16034"); } }
        public static string RES_TOK_16035 { get { return RC.GetStr("RES_TOK_16035"); } }
        public static string RES_TOK_16036 { get { return RC.GetStr("RES_TOK_16036"); } }
        public static string RES_TOK_16037 { get { return RC.GetStr("RES_TOK_16037"); } }
        public static string RES_TOK_16038 { get { return RC.GetStr("RES_TOK_16038"); } }
        public static string RES_TOK_16039 { get { return RC.GetStr("RES_TOK_16039"); } }
        public static string RES_TOK_1604 { get { return RC.GetStr("RES_TOK_1604"); } }
        public static string RES_TOK_16040 { get { return RC.GetStr("RES_TOK_16040"); } }
        public static string RES_TOK_16041 { get { return RC.GetStr("RES_TOK_16041"); } }
        public static string RES_TOK_16042 { get { return RC.GetStr("RES_TOK_16042"); } }
        public static string RES_TOK_16043 { get { return RC.GetStr("RES_TOK_16043"); } }
        public static string RES_TOK_16044 { get { return RC.GetStr("RES_TOK_16044"); } }
        public static string RES_TOK_16045 { get { return RC.GetStr("RES_TOK_16045"); } }
        public static string RES_TOK_16046 { get { return RC.GetStr("RES_TOK_16046"); } }
        public static string RES_TOK_16047 { get { return RC.GetStr("RES_TOK_16047"); } }
        public static string RES_TOK_16048 { get { return RC.GetStr("RES_TOK_16048"); } }
        public static string RES_TOK_16049 { get { return RC.GetStr("RES_TOK_16049"); } }
        public static string RES_TOK_1605 { get { return RC.GetStr("RES_TOK_1605"); } }
        /// <summary>
        /// Declaration order has no effect at runtime, because the compiler resolves members by
        /// name. The ordinal order only helps readers locate an entry and decide where a new one
        /// belongs.
        /// </summary>
        public static string RES_TOK_16050 { get { return RC.GetStr("RES_TOK_16050"); } }
        public static string RES_TOK_16051 { get { return RC.GetStr("RES_TOK_16051"); } }
        public static string RES_TOK_16052 { get { return RC.GetStr("RES_TOK_16052"); } }
        public static string RES_TOK_16053 { get { return RC.GetStr("RES_TOK_16053"); } }
        public static string RES_TOK_16054 { get { return RC.GetStr("RES_TOK_16054"); } }
        public static string RES_TOK_16055 { get { return RC.GetStr("RES_TOK_16055"); } }
        public static string RES_TOK_16056 { get { return RC.GetStr("RES_TOK_16056"); } }
        public static string RES_TOK_16057 { get { return RC.GetStr("RES_TOK_16057"); } }
        public static string RES_TOK_16058 { get { return RC.GetStr("RES_TOK_16058"); } }
        public static string RES_TOK_16059 { get { return RC.GetStr("RES_TOK_16059"); } }
        public static string RES_TOK_1606 { get { return RC.GetStr("RES_TOK_1606"); } }
        public static string RES_TOK_16060 { get { return RC.GetStr("RES_TOK_16060"); } }
        public static string RES_TOK_16061 { get { return RC.GetStr("RES_TOK_16061"); } }
        public static string RES_TOK_16062 { get { return RC.GetStr("RES_TOK_16062"); } }
        public static string RES_TOK_16063 { get { return RC.GetStr("RES_TOK_16063"); } }
        public static string RES_TOK_16064 { get { return RC.GetStr("RES_TOK_16064"); } }
        public static string RES_TOK_16065 { get { return RC.GetStr("RES_TOK_16065"); } }
        public static string RES_TOK_16066 { get { return RC.GetStr("RES_TOK_16066"); } }
        public static string RES_TOK_16067 { get { return RC.GetStr("RES_TOK_16067"); } }
        public static string RES_TOK_16068 { get { return RC.GetStr("RES_TOK_16068"); } }
        public static string RES_TOK_16069 { get { return RC.GetStr("RES_TOK_16069"); } }
        public static string RES_TOK_1607 { get { return RC.GetStr("RES_TOK_1607"); } }
        public static string RES_TOK_16070 { get { return RC.GetStr("RES_TOK_16070"); } }
        public static string RES_TOK_16071 { get { return RC.GetStr("RES_TOK_16071"); } }
        public static string RES_TOK_16072 { get { return RC.GetStr("RES_TOK_16072"); } }
        public static string RES_TOK_16073 { get { return RC.GetStr("RES_TOK_16073"); } }
        public static string RES_TOK_16074 { get { return RC.GetStr("RES_TOK_16074"); } }
        public static string RES_TOK_16075 { get { return RC.GetStr("RES_TOK_16075"); } }
        public static string RES_TOK_16076 { get { return RC.GetStr("RES_TOK_16076"); } }
        public static string RES_TOK_16077 { get { return RC.GetStr("RES_TOK_16077"); } }
        public static string RES_TOK_16078 { get { return RC.GetStr("RES_TOK_16078"); } }
        public static string RES_TOK_16079 { get { return RC.GetStr("RES_TOK_16079"); } }
        public static string RES_TOK_1608 { get { return RC.GetStr("RES_TOK_1608"); } }
        public static string RES_TOK_16080 { get { return RC.GetStr("RES_TOK_16080"); } }
        public static string RES_TOK_16081 { get { return RC.GetStr("RES_TOK_16081"); } }
        /// <summary>
        /// Because RS is declared partial, the compiler merges every declaration of RS in the
        /// namespace into one type. A member name declared twice across them stops the build with a
        /// duplicate-member error.
        /// </summary>
        public static string RES_TOK_16082 { get { return RC.GetStr("RES_TOK_16082"); } }
        public static string RES_TOK_16083 { get { return RC.GetStr("RES_TOK_16083"); } }
        public static string RES_TOK_16084 { get { return RC.GetStr("RES_TOK_16084"); } }
        public static string RES_TOK_16085 { get { return RC.GetStr("RES_TOK_16085"); } }
        public static string RES_TOK_16086 { get { return RC.GetStr("RES_TOK_16086"); } }
        public static string RES_TOK_16087 { get { return RC.GetStr("RES_TOK_16087"); } }
        public static string RES_TOK_16088 { get { return RC.GetStr("RES_TOK_16088"); } }
        public static string RES_TOK_16089 { get { return RC.GetStr("RES_TOK_16089"); } }
        public static string RES_TOK_1609 { get { return RC.GetStr("RES_TOK_1609"); } }
        public static string RES_TOK_16090 { get { return RC.GetStr("RES_TOK_16090"); } }
        public static string RES_TOK_16091 { get { return RC.GetStr("RES_TOK_16091"); } }
        public static string RES_TOK_16092 { get { return RC.GetStr("RES_TOK_16092"); } }
        public static string RES_TOK_16093 { get { return RC.GetStr("RES_TOK_16093"); } }
        public static string RES_TOK_16094 { get { return RC.GetStr("RES_TOK_16094"); } }
        public static string RES_TOK_16095 { get { return RC.GetStr("RES_TOK_16095"); } }
        public static string RES_TOK_16096 { get { return RC.GetStr("RES_TOK_16096"); } }
        public static string RES_TOK_16097 { get { return RC.GetStr("RES_TOK_16097"); } }
        public static string RES_TOK_16098 { get { return RC.GetStr("RES_TOK_16098"); } }
        public static string RES_TOK_16099 { get { return RC.GetStr("RES_TOK_16099"); } }
        /// <summary>
        /// RES_TOK_161 appears after 16099 and before 1610. "16099" loses at the third digit, since
        /// 0 is less than 1, and "161" is a prefix of "1610". The run then resumes with 1610
        /// followed by 16100 through 16109.
        /// </summary>
        public static string RES_TOK_161 { get { return RC.GetStr("RES_TOK_161"); } }
        public static string RES_TOK_1610 { get { return RC.GetStr("RES_TOK_1610"); } }
        public static string RES_TOK_16100 { get { return RC.GetStr("RES_TOK_16100"); } }
        public static string RES_TOK_16101 { get { return RC.GetStr("RES_TOK_16101"); } }
        public static string RES_TOK_16102 { get { return RC.GetStr("RES_TOK_16102"); } }
        public static string RES_TOK_16103 { get { return RC.GetStr("RES_TOK_16103"); } }
        public static string RES_TOK_16104 { get { return RC.GetStr("RES_TOK_16104"); } }
        public static string RES_TOK_16105 { get { return RC.GetStr("RES_TOK_16105"); } }
        public static string RES_TOK_16106 { get { return RC.GetStr("RES_TOK_16106"); } }
        public static string RES_TOK_16107 { get { return RC.GetStr("RES_TOK_16107"); } }
        public static string RES_TOK_16108 { get { return RC.GetStr("RES_TOK_16108"); } }
        public static string RES_TOK_16109 { get { return RC.GetStr("RES_TOK_16109"); } }
        public static string RES_TOK_1611 { get { return RC.GetStr("RES_TOK_1611"); } }
        public static string RES_TOK_16110 { get { return RC.GetStr("RES_TOK_16110"); } }
        public static string RES_TOK_16111 { get { return RC.GetStr("RES_TOK_16111"); } }
        public static string RES_TOK_16112 { get { return RC.GetStr("RES_TOK_16112"); } }
        public static string RES_TOK_16113 { get { return RC.GetStr("RES_TOK_16113"); } }
        public static string RES_TOK_16114 { get { return RC.GetStr("RES_TOK_16114"); } }
        public static string RES_TOK_16115 { get { return RC.GetStr("RES_TOK_16115"); } }
        public static string RES_TOK_16116 { get { return RC.GetStr("RES_TOK_16116"); } }
        public static string RES_TOK_16117 { get { return RC.GetStr("RES_TOK_16117"); } }
        /// <summary>
        /// Each member is public and static in the namespace Jalterel.Core.ResourceStrings.Report.
        /// Code elsewhere needs that namespace in scope, or must fully qualify the class name, to
        /// use these members.
        /// </summary>
        public static string RES_TOK_16118 { get { return RC.GetStr("RES_TOK_16118"); } }
        public static string RES_TOK_16119 { get { return RC.GetStr("RES_TOK_16119"); } }
        public static string RES_TOK_1612 { get { return RC.GetStr("RES_TOK_1612"); } }
        public static string RES_TOK_16120 { get { return RC.GetStr("RES_TOK_16120"); } }
        public static string RES_TOK_16121 { get { return RC.GetStr("RES_TOK_16121"); } }
        public static string RES_TOK_16122 { get { return RC.GetStr("RES_TOK_16122"); } }
        public static string RES_TOK_16123 { get { return RC.GetStr("RES_TOK_16123"); } }
        public static string RES_TOK_16124 { get { return RC.GetStr("RES_TOK_16124"); } }
        public static string RES_TOK_16125 { get { return RC.GetStr("RES_TOK_16125"); } }
        public static string RES_TOK_16126 { get { return RC.GetStr("RES_TOK_16126"); } }
        public static string RES_TOK_16127 { get { return RC.GetStr("RES_TOK_16127"); } }
        public static string RES_TOK_16128 { get { return RC.GetStr("RES_TOK_16128"); } }
        public static string RES_TOK_16129 { get { return RC.GetStr("RES_TOK_16129"); } }
        public static string RES_TOK_1613 { get { return RC.GetStr("RES_TOK_1613"); } }
        public static string RES_TOK_16130 { get { return RC.GetStr("RES_TOK_16130"); } }
        public static string RES_TOK_16131 { get { return RC.GetStr("RES_TOK_16131"); } }
        public static string RES_TOK_16132 { get { return RC.GetStr("RES_TOK_16132"); } }
        public static string RES_TOK_16133 { get { return RC.GetStr("RES_TOK_16133"); } }
        public static string RES_TOK_16134 { get { return RC.GetStr("RES_TOK_16134"); } }
        public static string RES_TOK_16135 { get { return RC.GetStr("RES_TOK_16135"); } }
        public static string RES_TOK_16136 { get { return RC.GetStr("RES_TOK_16136"); } }
        public static string RES_TOK_16137 { get { return RC.GetStr("RES_TOK_16137"); } }
        public static string RES_TOK_16138 { get { return RC.GetStr("RES_TOK_16138"); } }
        public static string RES_TOK_16139 { get { return RC.GetStr("RES_TOK_16139"); } }
        public static string RES_TOK_1614 { get { return RC.GetStr("RES_TOK_1614"); } }
        public static string RES_TOK_16140 { get { return RC.GetStr("RES_TOK_16140"); } }
        public static string RES_TOK_16141 { get { return RC.GetStr("RES_TOK_16141"); } }
        public static string RES_TOK_16142 { get { return RC.GetStr("RES_TOK_16142"); } }
        public static string RES_TOK_16143 { get { return RC.GetStr("RES_TOK_16143"); } }
        public static string RES_TOK_16144 { get { return RC.GetStr("RES_TOK_16144"); } }
        public static string RES_TOK_16145 { get { return RC.GetStr("RES_TOK_16145"); } }
        public static string RES_TOK_16146 { get { return RC.GetStr("RES_TOK_16146"); } }
        public static string RES_TOK_16147 { get { return RC.GetStr("RES_TOK_16147"); } }
        public static string RES_TOK_16148 { get { return RC.GetStr("RES_TOK_16148"); } }
        public static string RES_TOK_16149 { get { return RC.GetStr("RES_TOK_16149"); } }
        /// <summary>
        /// RES_TOK_1615 follows 16149 because "16149" loses at the fourth digit, 4 against 5. It
        /// comes before 16150 because it is that name's prefix.
        /// </summary>
        public static string RES_TOK_1615 { get { return RC.GetStr("RES_TOK_1615"); } }
        public static string RES_TOK_16150 { get { return RC.GetStr("RES_TOK_16150"); } }
        /// <summary>
        /// RES_TOK_16151 is the last name in string order in this class body. Names such as
        /// RES_TOK_16152 or RES_TOK_162 would sort after it, so they would be added below this
        /// line.
        /// </summary>
        public static string RES_TOK_16151 { get { return RC.GetStr("RES_TOK_16151"); } }
    }
}
