/*
 * Exposes 201 read-only static string properties on the static class RS. Each one returns
 * RC.GetStr called with a string literal equal to the property's own name. No value is kept in the
 * class, so every read makes a new RC.GetStr call and hands back whatever that call returns. The
 * properties share no state, take no input and depend on no call order among themselves, so
 * callers may read them in any order. Members are listed in ordinal string order of their names,
 * not numeric order, which is why short names such as RES_TOK_158, RES_TOK_16 and RES_TOK_161 sit
 * among the longer ones.
 */
namespace Core.Rpt.Res {
    public static partial class RS {
        /// <summary>
        /// Every property here has the same shape: static, getter-only, marked with
        /// Core.Sys.NotNull, and with a body that passes its own name as a literal to RC.GetStr.
        /// With no setter, none of them can be assigned from outside. Because the class is static,
        /// none needs an instance. RES_TOK_1576 is the lowest name in ordinal order within this
        /// list, so any new name that sorts lower belongs above it.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1576 {
            // The key is written as a plain literal rather than with nameof. Renaming the property
            // therefore does not change the key, and editing the literal does not change the name.
            // The two must be kept equal by hand, character for character, prefix and underscores
            // included, or the property will ask RC.GetStr for a different key than its name
            // suggests.
            get { return RC.GetStr("RES_TOK_1576"); }
        }
        /// <summary>
        /// Names from RES_TOK_1576 to RES_TOK_1579 share the characters RES_TOK_157 and differ only
        /// in the last digit, so within this short run ordinal and numeric order agree.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1577 {
            get { return RC.GetStr("RES_TOK_1577"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1578 {
            get { return RC.GetStr("RES_TOK_1578"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1579 {
            // Because this is a property and not a static readonly field, the text is fetched on
            // each read rather than once when the type is first initialised. A change in what
            // RC.GetStr returns therefore shows up on the next read of the property.
            get { return RC.GetStr("RES_TOK_1579"); }
        }
        /// <summary>
        /// RES_TOK_158 comes after RES_TOK_1579 because names are compared character by character.
        /// Both begin with RES_TOK_15, and then '7' is lower than '8', so the four-digit 1579 sorts
        /// first even though 158 is the smaller number.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_158 {
            // Nothing in this getter catches exceptions, so anything RC.GetStr throws for this key
            // reaches the code that read the property.
            get { return RC.GetStr("RES_TOK_158"); }
        }
        /// <summary>
        /// RES_TOK_1580 follows RES_TOK_158 because RES_TOK_158 is a prefix of it. In ordinal
        /// order, a string sorts before any longer string that starts with it.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1580 {
            get { return RC.GetStr("RES_TOK_1580"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1581 {
            get { return RC.GetStr("RES_TOK_1581"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1582 {
            get { return RC.GetStr("RES_TOK_1582"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1583 {
            get { return RC.GetStr("RES_TOK_1583"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1584 {
            // The value is passed through unchanged. An empty string from RC.GetStr reaches the
            // caller as an empty string, with no trimming, formatting or default applied in this
            // class.
            get { return RC.GetStr("RES_TOK_1584"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1585 {
            get { return RC.GetStr("RES_TOK_1585"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1586 {
            get { return RC.GetStr("RES_TOK_1586"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1587 {
            get { return RC.GetStr("RES_TOK_1587"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1588 {
            get { return RC.GetStr("RES_TOK_1588"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1589 {
            get { return RC.GetStr("RES_TOK_1589"); }
        }
        /// <summary>
        /// After RES_TOK_1589 the next name differs at the position holding '8' versus '9', so
        /// RES_TOK_159 comes next. By the prefix rule, the run RES_TOK_1590 to RES_TOK_1599 then
        /// follows it.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_159 {
            get { return RC.GetStr("RES_TOK_159"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1590 {
            // Each read costs one RC.GetStr call. Code that uses the same property many times in a
            // loop can read it once into a local, since nothing here remembers an earlier result.
            get { return RC.GetStr("RES_TOK_1590"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1591 {
            get { return RC.GetStr("RES_TOK_1591"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1592 {
            get { return RC.GetStr("RES_TOK_1592"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1593 {
            get { return RC.GetStr("RES_TOK_1593"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1594 {
            get { return RC.GetStr("RES_TOK_1594"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1595 {
            // The getter writes no field, so concurrent reads from several threads share no state
            // inside this class; whatever sharing there is happens within RC.GetStr.
            get { return RC.GetStr("RES_TOK_1595"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1596 {
            get { return RC.GetStr("RES_TOK_1596"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1597 {
            get { return RC.GetStr("RES_TOK_1597"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1598 {
            get { return RC.GetStr("RES_TOK_1598"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1599 {
            get { return RC.GetStr("RES_TOK_1599"); }
        }
        /// <summary>
        /// RES_TOK_16 follows RES_TOK_1599 because, after RES_TOK_1, every RES_TOK_15 name has '5'
        /// where this one has '6', so the whole 15 group sorts first. As a prefix of every later
        /// name, RES_TOK_16 then heads the 16 group.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_16 {
            get { return RC.GetStr("RES_TOK_16"); }
        }
        /// <summary>
        /// RES_TOK_160 is a prefix of RES_TOK_1600 and of each five-digit RES_TOK_160 name, so it
        /// precedes all of them.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_160 {
            get { return RC.GetStr("RES_TOK_160"); }
        }
        /// <summary>
        /// RES_TOK_1600 sorts before RES_TOK_16001 by the same prefix rule. That is what places the
        /// run RES_TOK_16001 to RES_TOK_16009 between RES_TOK_1600 and RES_TOK_1601.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1600 {
            get { return RC.GetStr("RES_TOK_1600"); }
        }
        /// <summary>
        /// Member order has no effect on behaviour, because C# binds properties by name. A new
        /// property placed out of ordinal order compiles and works the same; the ordering only
        /// helps a reader find a key and keeps diffs small.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_16001 {
            get { return RC.GetStr("RES_TOK_16001"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16002 {
            get { return RC.GetStr("RES_TOK_16002"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16003 {
            get { return RC.GetStr("RES_TOK_16003"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16004 {
            get { return RC.GetStr("RES_TOK_16004"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16005 {
            get { return RC.GetStr("RES_TOK_16005"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16006 {
            get { return RC.GetStr("RES_TOK_16006"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16007 {
            get { return RC.GetStr("RES_TOK_16007"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16008 {
            get { return RC.GetStr("RES_TOK_16008"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16009 {
            get { return RC.GetStr("RES_TOK_16009"); }
        }
        /// <summary>
        /// Worked comparison: RES_TOK_16009 and RES_TOK_1601 agree through RES_TOK_160, then '0' is
        /// lower than '1', so 16009 comes first. The same step puts each four-digit name from
        /// RES_TOK_1601 to RES_TOK_1615 at the head of the five-digit names that extend it, here
        /// RES_TOK_16010 to RES_TOK_16019.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1601 {
            get { return RC.GetStr("RES_TOK_1601"); }
        }
        /// <summary>
        /// To add a key, copy this three-line pattern, set both the property name and the literal
        /// to the new key, and insert it where ordinal comparison places it rather than where its
        /// number would fall.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_16010 {
            get { return RC.GetStr("RES_TOK_16010"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16011 {
            get { return RC.GetStr("RES_TOK_16011"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16012 {
            get { return RC.GetStr("RES_TOK_16012"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16013 {
            get { return RC.GetStr("RES_TOK_16013"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16014 {
            get { return RC.GetStr("RES_TOK_16014"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16015 {
            get { return RC.GetStr("RES_TOK_16015"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16016 {
            get { return RC.GetStr("RES_TOK_16016"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16017 {
            get { return RC.GetStr("RES_TOK_16017"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16018 {
            get { return RC.GetStr("RES_TOK_16018"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16019 {
            get { return RC.GetStr("RES_TOK_16019"); }
        }
        /// <summary>
        /// RES_TOK_1602 follows RES_TOK_16019 for the same reason RES_TOK_1601 follows
        /// RES_TOK_16009: the names agree through RES_TOK_160, and then '1' is lower than '2'.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1602 {
            get { return RC.GetStr("RES_TOK_1602"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16020 {
            get { return RC.GetStr("RES_TOK_16020"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16021 {
            get { return RC.GetStr("RES_TOK_16021"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16022 {
            get { return RC.GetStr("RES_TOK_16022"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16023 {
            get { return RC.GetStr("RES_TOK_16023"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16024 {
            get { return RC.GetStr("RES_TOK_16024"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16025 {
            get { return RC.GetStr("RES_TOK_16025"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16026 {
            get { return RC.GetStr("RES_TOK_16026"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16027 {
            get { return RC.GetStr("RES_TOK_16027"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16028 {
            get { return RC.GetStr("RES_TOK_16028"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16029 {
            get { return RC.GetStr("RES_TOK_16029"); }
        }
        /// <summary>
        /// The Core.Sys.NotNull marker states that the result is not null. The getter passes
        /// RC.GetStr's result straight through, so that statement rests on what RC.GetStr returns
        /// for this key.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1603 {
            get { return RC.GetStr("RES_TOK_1603"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16030 {
            get { return RC.GetStr("RES_TOK_16030"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16031 {
            get { return RC.GetStr("RES_TOK_16031"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16032 {
            get { return RC.GetStr("RES_TOK_16032"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16033 {
            get { return RC.GetStr("RES_TOK_16033"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16034 {
            get { return RC.GetStr("RES_TOK_16034"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16035 {
            get { return RC.GetStr("RES_TOK_16035"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16036 {
            get { return RC.GetStr("RES_TOK_16036"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16037 {
            get { return RC.GetStr("RES_TOK_16037"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16038 {
            get { return RC.GetStr("RES_TOK_16038"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16039 {
            get { return RC.GetStr("RES_TOK_16039"); }
        }
        /// <summary>
        /// Nothing here checks keys up front. Each literal is handed to RC.GetStr only when its own
        /// property is read, so a wrong key shows up, if at all, only at that read.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1604 {
            get { return RC.GetStr("RES_TOK_1604"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16040 {
            get { return RC.GetStr("RES_TOK_16040"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16041 {
            get { return RC.GetStr("RES_TOK_16041"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16042 {
            get { return RC.GetStr("RES_TOK_16042"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16043 {
            get { return RC.GetStr("RES_TOK_16043"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16044 {
            get { return RC.GetStr("RES_TOK_16044"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16045 {
            get { return RC.GetStr("RES_TOK_16045"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16046 {
            get { return RC.GetStr("RES_TOK_16046"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16047 {
            get { return RC.GetStr("RES_TOK_16047"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16048 {
            get { return RC.GetStr("RES_TOK_16048"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16049 {
            get { return RC.GetStr("RES_TOK_16049"); }
        }
        /// <summary>
        /// A misspelt property name at a call site is a compile error, but a misspelt literal
        /// inside the getter compiles without complaint. The literal is the part that needs care
        /// when editing.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1605 {
            get { return RC.GetStr("RES_TOK_1605"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16050 {
            get { return RC.GetStr("RES_TOK_16050"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16051 {
            get { return RC.GetStr("RES_TOK_16051"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16052 {
            get { return RC.GetStr("RES_TOK_16052"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16053 {
            get { return RC.GetStr("RES_TOK_16053"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16054 {
            get { return RC.GetStr("RES_TOK_16054"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16055 {
            get { return RC.GetStr("RES_TOK_16055"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16056 {
            get { return RC.GetStr("RES_TOK_16056"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16057 {
            get { return RC.GetStr("RES_TOK_16057"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16058 {
            get { return RC.GetStr("RES_TOK_16058"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16059 {
            get { return RC.GetStr("RES_TOK_16059"); }
        }
        /// <summary>
        /// Every name here is the RES_TOK_ prefix followed only by decimal digits. Because the
        /// prefix is identical throughout, every ordering decision in this list is made on the
        /// digits alone.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1606 {
            get { return RC.GetStr("RES_TOK_1606"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16060 {
            get { return RC.GetStr("RES_TOK_16060"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16061 {
            get { return RC.GetStr("RES_TOK_16061"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16062 {
            get { return RC.GetStr("RES_TOK_16062"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16063 {
            get { return RC.GetStr("RES_TOK_16063"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16064 {
            get { return RC.GetStr("RES_TOK_16064"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16065 {
            get { return RC.GetStr("RES_TOK_16065"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16066 {
            get { return RC.GetStr("RES_TOK_16066"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16067 {
            get { return RC.GetStr("RES_TOK_16067"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16068 {
            get { return RC.GetStr("RES_TOK_16068"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16069 {
            get { return RC.GetStr("RES_TOK_16069"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1607 {
            get { return RC.GetStr("RES_TOK_1607"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16070 {
            get { return RC.GetStr("RES_TOK_16070"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16071 {
            get { return RC.GetStr("RES_TOK_16071"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16072 {
            get { return RC.GetStr("RES_TOK_16072"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16073 {
            get { return RC.GetStr("RES_TOK_16073"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16074 {
            get { return RC.GetStr("RES_TOK_16074"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16075 {
            get { return RC.GetStr("RES_TOK_16075"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16076 {
            get { return RC.GetStr("RES_TOK_16076"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16077 {
            get { return RC.GetStr("RES_TOK_16077"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16078 {
            get { return RC.GetStr("RES_TOK_16078"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16079 {
            get { return RC.GetStr("RES_TOK_16079"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1608 {
            get { return RC.GetStr("RES_TOK_1608"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16080 {
            get { return RC.GetStr("RES_TOK_16080"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16081 {
            get { return RC.GetStr("RES_TOK_16081"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16082 {
            get { return RC.GetStr("RES_TOK_16082"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16083 {
            get { return RC.GetStr("RES_TOK_16083"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16084 {
            get { return RC.GetStr("RES_TOK_16084"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16085 {
            get { return RC.GetStr("RES_TOK_16085"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16086 {
            get { return RC.GetStr("RES_TOK_16086"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16087 {
            get { return RC.GetStr("RES_TOK_16087"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16088 {
            get { return RC.GetStr("RES_TOK_16088"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16089 {
            get { return RC.GetStr("RES_TOK_16089"); }
        }
        /// <summary>
        /// RES_TOK_1609 heads the last block of the 160 group. Its ten five-digit names,
        /// RES_TOK_16090 to RES_TOK_16099, close that group.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1609 {
            get { return RC.GetStr("RES_TOK_1609"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16090 {
            get { return RC.GetStr("RES_TOK_16090"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16091 {
            get { return RC.GetStr("RES_TOK_16091"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16092 {
            get { return RC.GetStr("RES_TOK_16092"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16093 {
            get { return RC.GetStr("RES_TOK_16093"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16094 {
            get { return RC.GetStr("RES_TOK_16094"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16095 {
            get { return RC.GetStr("RES_TOK_16095"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16096 {
            get { return RC.GetStr("RES_TOK_16096"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16097 {
            get { return RC.GetStr("RES_TOK_16097"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16098 {
            get { return RC.GetStr("RES_TOK_16098"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16099 {
            get { return RC.GetStr("RES_TOK_16099"); }
        }
        /// <summary>
        /// RES_TOK_161 follows RES_TOK_16099 because the two agree through RES_TOK_16, and then '0'
        /// is lower than '1'. It is a prefix of every remaining name in this list, so it comes
        /// before RES_TOK_1610 and the rest.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_161 {
            get { return RC.GetStr("RES_TOK_161"); }
        }
        /// <summary>
        /// RES_TOK_1610 extends RES_TOK_161 and is in turn extended by RES_TOK_16100 to
        /// RES_TOK_16109. The prefix rule therefore places the three levels 161, 1610 and 16100 one
        /// after another.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1610 {
            get { return RC.GetStr("RES_TOK_1610"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16100 {
            get { return RC.GetStr("RES_TOK_16100"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16101 {
            get { return RC.GetStr("RES_TOK_16101"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16102 {
            get { return RC.GetStr("RES_TOK_16102"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16103 {
            get { return RC.GetStr("RES_TOK_16103"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16104 {
            get { return RC.GetStr("RES_TOK_16104"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16105 {
            get { return RC.GetStr("RES_TOK_16105"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16106 {
            get { return RC.GetStr("RES_TOK_16106"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16107 {
            get { return RC.GetStr("RES_TOK_16107"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16108 {
            get { return RC.GetStr("RES_TOK_16108"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16109 {
            get { return RC.GetStr("RES_TOK_16109"); }
        }
        /// <summary>
        /// From here to the end the pattern is regular. Each name from RES_TOK_1611 to RES_TOK_1615
        /// is followed by the five-digit names that begin with it, ten per block apart from the
        /// last.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1611 {
            get { return RC.GetStr("RES_TOK_1611"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16110 {
            get { return RC.GetStr("RES_TOK_16110"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16111 {
            get { return RC.GetStr("RES_TOK_16111"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16112 {
            get { return RC.GetStr("RES_TOK_16112"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16113 {
            get { return RC.GetStr("RES_TOK_16113"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16114 {
            get { return RC.GetStr("RES_TOK_16114"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16115 {
            get { return RC.GetStr("RES_TOK_16115"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16116 {
            get { return RC.GetStr("RES_TOK_16116"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16117 {
            get { return RC.GetStr("RES_TOK_16117"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16118 {
            get { return RC.GetStr("RES_TOK_16118"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16119 {
            get { return RC.GetStr("RES_TOK_16119"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1612 {
            get { return RC.GetStr("RES_TOK_1612"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16120 {
            get { return RC.GetStr("RES_TOK_16120"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16121 {
            get { return RC.GetStr("RES_TOK_16121"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16122 {
            get { return RC.GetStr("RES_TOK_16122"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16123 {
            get { return RC.GetStr("RES_TOK_16123"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16124 {
            get { return RC.GetStr("RES_TOK_16124"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16125 {
            get { return RC.GetStr("RES_TOK_16125"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16126 {
            get { return RC.GetStr("RES_TOK_16126"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16127 {
            get { return RC.GetStr("RES_TOK_16127"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16128 {
            get { return RC.GetStr("RES_TOK_16128"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16129 {
            get { return RC.GetStr("RES_TOK_16129"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1613 {
            get { return RC.GetStr("RES_TOK_1613"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16130 {
            get { return RC.GetStr("RES_TOK_16130"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16131 {
            get { return RC.GetStr("RES_TOK_16131"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16132 {
            get { return RC.GetStr("RES_TOK_16132"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16133 {
            get { return RC.GetStr("RES_TOK_16133"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16134 {
            get { return RC.GetStr("RES_TOK_16134"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16135 {
            get { return RC.GetStr("RES_TOK_16135"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16136 {
            get { return RC.GetStr("RES_TOK_16136"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16137 {
            get { return RC.GetStr("RES_TOK_16137"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16138 {
            get { return RC.GetStr("RES_TOK_16138"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16139 {
            get { return RC.GetStr("RES_TOK_16139"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_1614 {
            get { return RC.GetStr("RES_TOK_1614"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16140 {
            get { return RC.GetStr("RES_TOK_16140"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16141 {
            get { return RC.GetStr("RES_TOK_16141"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16142 {
            get { return RC.GetStr("RES_TOK_16142"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16143 {
            get { return RC.GetStr("RES_TOK_16143"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16144 {
            get { return RC.GetStr("RES_TOK_16144"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16145 {
            get { return RC.GetStr("RES_TOK_16145"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16146 {
            get { return RC.GetStr("RES_TOK_16146"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16147 {
            get { return RC.GetStr("RES_TOK_16147"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16148 {
            get { return RC.GetStr("RES_TOK_16148"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16149 {
            get { return RC.GetStr("RES_TOK_16149"); }
        }
        /// <summary>
        /// RES_TOK_1615 heads the final block, which holds only seven five-digit names:
        /// RES_TOK_16150 to RES_TOK_16156.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_1615 {
            get { return RC.GetStr("RES_TOK_1615"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16150 {
            get { return RC.GetStr("RES_TOK_16150"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16151 {
            get { return RC.GetStr("RES_TOK_16151"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16152 {
            get { return RC.GetStr("RES_TOK_16152"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16153 {
            get { return RC.GetStr("RES_TOK_16153"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16154 {
            get { return RC.GetStr("RES_TOK_16154"); }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_16155 {
            get { return RC.GetStr("RES_TOK_16155"); }
        }
        /// <summary>
        /// RES_TOK_16156 is the highest name in ordinal order in this list. A new key that sorts
        /// after it goes below this property and before the closing braces.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_16156 {
            // The key here, like every other key, is a compile-time constant literal. No string is
            // built at run time to form the key, and the same interned string is passed on every
            // read.
            get { return RC.GetStr("RES_TOK_16156"); }
        }
    }
}
