/*
 * Exposes a set of named text values as static read-only string properties, each of which hands
 * its own identifier to RC.GetStr and returns whatever comes back. The only path is caller to
 * property to RC.GetStr to caller. None of the properties keeps a field, a cache or any other
 * state. Any property can therefore be read at any time, in any order, and independently of the
 * others. RS is declared partial, so its members can be spread across several source files that
 * the compiler merges into one class.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    #region RC
    using Jalterel.Core.ResourceStrings;
    #endregion

    /// <summary>
    /// Resource strings.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Because the getter is expression-bodied, there is no backing field, and every read of
        /// RES_TOK_1485 calls RC.GetStr again. A caller that needs one value across repeated use
        /// must store it itself. nameof(RES_TOK_1485) is a compile-time constant equal to the text
        /// "RES_TOK_1485", so the key passed always matches the identifier. A rename refactoring
        /// changes the key string as well, which means the entry RC.GetStr looks up must be renamed
        /// in step.
        /// </summary>
        public static string RES_TOK_1485 => RC.GetStr(nameof(RES_TOK_1485));

        public static string RES_TOK_1486 => RC.GetStr(nameof(RES_TOK_1486));

        public static string RES_TOK_1487 => RC.GetStr(nameof(RES_TOK_1487));

        public static string RES_TOK_1488 => RC.GetStr(nameof(RES_TOK_1488));

        public static string RES_TOK_1489 => RC.GetStr(nameof(RES_TOK_1489));

        /// <summary>
        /// RES_TOK_149 sits between 1489 and 1490 because the members are ordered by
        /// character-by-character text comparison, not by numeric value. "1489" and "149" first
        /// differ at the fourth character, where '8' comes before '9'. "149" is a prefix of "1490",
        /// so the shorter one sorts first. This order has no effect at runtime.
        /// </summary>
        public static string RES_TOK_149 => RC.GetStr(nameof(RES_TOK_149));

        public static string RES_TOK_1490 => RC.GetStr(nameof(RES_TOK_1490));

        public static string RES_TOK_1491 => RC.GetStr(nameof(RES_TOK_1491));

        public static string RES_TOK_1492 => RC.GetStr(nameof(RES_TOK_1492));

        public static string RES_TOK_1493 => RC.GetStr(nameof(RES_TOK_1493));

        public static string RES_TOK_1494 => RC.GetStr(nameof(RES_TOK_1494));

        public static string RES_TOK_1495 => RC.GetStr(nameof(RES_TOK_1495));

        public static string RES_TOK_1496 => RC.GetStr(nameof(RES_TOK_1496));

        public static string RES_TOK_1497 => RC.GetStr(nameof(RES_TOK_1497));

        public static string RES_TOK_1498 => RC.GetStr(nameof(RES_TOK_1498));

        public static string RES_TOK_1499 => RC.GetStr(nameof(RES_TOK_1499));

        /// <summary>
        /// The same text ordering places RES_TOK_15 right after RES_TOK_1499. "1499" and "15" first
        /// differ at the second character, where '4' comes before '5'. "15" in turn comes before
        /// "150" because it is a prefix of it.
        /// </summary>
        public static string RES_TOK_15 => RC.GetStr(nameof(RES_TOK_15));

        public static string RES_TOK_150 => RC.GetStr(nameof(RES_TOK_150));

        public static string RES_TOK_1500 => RC.GetStr(nameof(RES_TOK_1500));

        /// <summary>
        /// RES_TOK_15000 follows RES_TOK_1500 because "1500" is a prefix of "15000". From here the
        /// five-digit names 15000 to 15099 are interleaved with the four-digit names 1501 to 1509
        /// under the same text ordering.
        /// </summary>
        public static string RES_TOK_15000 => RC.GetStr(nameof(RES_TOK_15000));

        public static string RES_TOK_15001 => RC.GetStr(nameof(RES_TOK_15001));

        public static string RES_TOK_15002 => RC.GetStr(nameof(RES_TOK_15002));

        public static string RES_TOK_15003 => RC.GetStr(nameof(RES_TOK_15003));

        public static string RES_TOK_15004 => RC.GetStr(nameof(RES_TOK_15004));

        public static string RES_TOK_15005 => RC.GetStr(nameof(RES_TOK_15005));

        public static string RES_TOK_15006 => RC.GetStr(nameof(RES_TOK_15006));

        public static string RES_TOK_15007 => RC.GetStr(nameof(RES_TOK_15007));

        public static string RES_TOK_15008 => RC.GetStr(nameof(RES_TOK_15008));

        public static string RES_TOK_15009 => RC.GetStr(nameof(RES_TOK_15009));

        /// <summary>
        /// RES_TOK_1501 lands between 15009 and 15010. "15009" and "1501" first differ at the
        /// fourth character, where '0' precedes '1'. "1501" is then a prefix of "15010". So a
        /// reader scanning for a numeric neighbour should search by name rather than by position.
        /// </summary>
        public static string RES_TOK_1501 => RC.GetStr(nameof(RES_TOK_1501));

        public static string RES_TOK_15010 => RC.GetStr(nameof(RES_TOK_15010));

        public static string RES_TOK_15011 => RC.GetStr(nameof(RES_TOK_15011));

        public static string RES_TOK_15012 => RC.GetStr(nameof(RES_TOK_15012));

        public static string RES_TOK_15013 => RC.GetStr(nameof(RES_TOK_15013));

        public static string RES_TOK_15014 => RC.GetStr(nameof(RES_TOK_15014));

        public static string RES_TOK_15015 => RC.GetStr(nameof(RES_TOK_15015));

        public static string RES_TOK_15016 => RC.GetStr(nameof(RES_TOK_15016));

        public static string RES_TOK_15017 => RC.GetStr(nameof(RES_TOK_15017));

        public static string RES_TOK_15018 => RC.GetStr(nameof(RES_TOK_15018));

        public static string RES_TOK_15019 => RC.GetStr(nameof(RES_TOK_15019));

        /// <summary>
        /// The result of RC.GetStr passes through without any check or conversion. Whatever it
        /// produces for "RES_TOK_1502", including a null or an exception, reaches the caller of
        /// RS.RES_TOK_1502 unchanged.
        /// </summary>
        public static string RES_TOK_1502 => RC.GetStr(nameof(RES_TOK_1502));

        public static string RES_TOK_15020 => RC.GetStr(nameof(RES_TOK_15020));

        public static string RES_TOK_15021 => RC.GetStr(nameof(RES_TOK_15021));

        public static string RES_TOK_15022 => RC.GetStr(nameof(RES_TOK_15022));

        public static string RES_TOK_15023 => RC.GetStr(nameof(RES_TOK_15023));

        public static string RES_TOK_15024 => RC.GetStr(nameof(RES_TOK_15024));

        public static string RES_TOK_15025 => RC.GetStr(nameof(RES_TOK_15025));

        public static string RES_TOK_15026 => RC.GetStr(nameof(RES_TOK_15026));

        public static string RES_TOK_15027 => RC.GetStr(nameof(RES_TOK_15027));

        public static string RES_TOK_15028 => RC.GetStr(nameof(RES_TOK_15028));

        public static string RES_TOK_15029 => RC.GetStr(nameof(RES_TOK_15029));

        public static string RES_TOK_1503 => RC.GetStr(nameof(RES_TOK_1503));

        public static string RES_TOK_15030 => RC.GetStr(nameof(RES_TOK_15030));

        public static string RES_TOK_15031 => RC.GetStr(nameof(RES_TOK_15031));

        public static string RES_TOK_15032 => RC.GetStr(nameof(RES_TOK_15032));

        public static string RES_TOK_15033 => RC.GetStr(nameof(RES_TOK_15033));

        public static string RES_TOK_15034 => RC.GetStr(nameof(RES_TOK_15034));

        public static string RES_TOK_15035 => RC.GetStr(nameof(RES_TOK_15035));

        public static string RES_TOK_15036 => RC.GetStr(nameof(RES_TOK_15036));

        public static string RES_TOK_15037 => RC.GetStr(nameof(RES_TOK_15037));

        public static string RES_TOK_15038 => RC.GetStr(nameof(RES_TOK_15038));

        public static string RES_TOK_15039 => RC.GetStr(nameof(RES_TOK_15039));

        public static string RES_TOK_1504 => RC.GetStr(nameof(RES_TOK_1504));

        public static string RES_TOK_15040 => RC.GetStr(nameof(RES_TOK_15040));

        public static string RES_TOK_15041 => RC.GetStr(nameof(RES_TOK_15041));

        public static string RES_TOK_15042 => RC.GetStr(nameof(RES_TOK_15042));

        public static string RES_TOK_15043 => RC.GetStr(nameof(RES_TOK_15043));

        public static string RES_TOK_15044 => RC.GetStr(nameof(RES_TOK_15044));

        public static string RES_TOK_15045 => RC.GetStr(nameof(RES_TOK_15045));

        public static string RES_TOK_15046 => RC.GetStr(nameof(RES_TOK_15046));

        public static string RES_TOK_15047 => RC.GetStr(nameof(RES_TOK_15047));

        public static string RES_TOK_15048 => RC.GetStr(nameof(RES_TOK_15048));

        public static string RES_TOK_15049 => RC.GetStr(nameof(RES_TOK_15049));

        /// <summary>
        /// The key argument is a string constant produced by nameof. No string is built at runtime
        /// to form the key, so the only work per read is the RC.GetStr call itself.
        /// </summary>
        public static string RES_TOK_1505 => RC.GetStr(nameof(RES_TOK_1505));

        public static string RES_TOK_15050 => RC.GetStr(nameof(RES_TOK_15050));

        public static string RES_TOK_15051 => RC.GetStr(nameof(RES_TOK_15051));

        public static string RES_TOK_15052 => RC.GetStr(nameof(RES_TOK_15052));

        public static string RES_TOK_15053 => RC.GetStr(nameof(RES_TOK_15053));

        public static string RES_TOK_15054 => RC.GetStr(nameof(RES_TOK_15054));

        public static string RES_TOK_15055 => RC.GetStr(nameof(RES_TOK_15055));

        public static string RES_TOK_15056 => RC.GetStr(nameof(RES_TOK_15056));

        public static string RES_TOK_15057 => RC.GetStr(nameof(RES_TOK_15057));

        public static string RES_TOK_15058 => RC.GetStr(nameof(RES_TOK_15058));

        public static string RES_TOK_15059 => RC.GetStr(nameof(RES_TOK_15059));

        /// <summary>
        /// Like every member here, RES_TOK_1506 is a property rather than a constant. Its value is
        /// fetched at the moment of reading, not fixed at compile time. For the same reason it
        /// cannot be used where C# requires a constant, such as an attribute argument or a case
        /// label.
        /// </summary>
        public static string RES_TOK_1506 => RC.GetStr(nameof(RES_TOK_1506));

        public static string RES_TOK_15060 => RC.GetStr(nameof(RES_TOK_15060));

        public static string RES_TOK_15061 => RC.GetStr(nameof(RES_TOK_15061));

        public static string RES_TOK_15062 => RC.GetStr(nameof(RES_TOK_15062));

        public static string RES_TOK_15063 => RC.GetStr(nameof(RES_TOK_15063));

        public static string RES_TOK_15064 => RC.GetStr(nameof(RES_TOK_15064));

        public static string RES_TOK_15065 => RC.GetStr(nameof(RES_TOK_15065));

        public static string RES_TOK_15066 => RC.GetStr(nameof(RES_TOK_15066));

        public static string RES_TOK_15067 => RC.GetStr(nameof(RES_TOK_15067));

        public static string RES_TOK_15068 => RC.GetStr(nameof(RES_TOK_15068));

        public static string RES_TOK_15069 => RC.GetStr(nameof(RES_TOK_15069));

        public static string RES_TOK_1507 => RC.GetStr(nameof(RES_TOK_1507));

        public static string RES_TOK_15070 => RC.GetStr(nameof(RES_TOK_15070));

        public static string RES_TOK_15071 => RC.GetStr(nameof(RES_TOK_15071));

        public static string RES_TOK_15072 => RC.GetStr(nameof(RES_TOK_15072));

        public static string RES_TOK_15073 => RC.GetStr(nameof(RES_TOK_15073));

        public static string RES_TOK_15074 => RC.GetStr(nameof(RES_TOK_15074));

        public static string RES_TOK_15075 => RC.GetStr(nameof(RES_TOK_15075));

        public static string RES_TOK_15076 => RC.GetStr(nameof(RES_TOK_15076));

        public static string RES_TOK_15077 => RC.GetStr(nameof(RES_TOK_15077));

        public static string RES_TOK_15078 => RC.GetStr(nameof(RES_TOK_15078));

        public static string RES_TOK_15079 => RC.GetStr(nameof(RES_TOK_15079));

        public static string RES_TOK_1508 => RC.GetStr(nameof(RES_TOK_1508));

        public static string RES_TOK_15080 => RC.GetStr(nameof(RES_TOK_15080));

        public static string RES_TOK_15081 => RC.GetStr(nameof(RES_TOK_15081));

        public static string RES_TOK_15082 => RC.GetStr(nameof(RES_TOK_15082));

        public static string RES_TOK_15083 => RC.GetStr(nameof(RES_TOK_15083));

        public static string RES_TOK_15084 => RC.GetStr(nameof(RES_TOK_15084));

        public static string RES_TOK_15085 => RC.GetStr(nameof(RES_TOK_15085));

        public static string RES_TOK_15086 => RC.GetStr(nameof(RES_TOK_15086));

        public static string RES_TOK_15087 => RC.GetStr(nameof(RES_TOK_15087));

        public static string RES_TOK_15088 => RC.GetStr(nameof(RES_TOK_15088));

        public static string RES_TOK_15089 => RC.GetStr(nameof(RES_TOK_15089));

        public static string RES_TOK_1509 => RC.GetStr(nameof(RES_TOK_1509));

        public static string RES_TOK_15090 => RC.GetStr(nameof(RES_TOK_15090));

        public static string RES_TOK_15091 => RC.GetStr(nameof(RES_TOK_15091));

        public static string RES_TOK_15092 => RC.GetStr(nameof(RES_TOK_15092));

        public static string RES_TOK_15093 => RC.GetStr(nameof(RES_TOK_15093));

        public static string RES_TOK_15094 => RC.GetStr(nameof(RES_TOK_15094));

        public static string RES_TOK_15095 => RC.GetStr(nameof(RES_TOK_15095));

        public static string RES_TOK_15096 => RC.GetStr(nameof(RES_TOK_15096));

        public static string RES_TOK_15097 => RC.GetStr(nameof(RES_TOK_15097));

        public static string RES_TOK_15098 => RC.GetStr(nameof(RES_TOK_15098));

        public static string RES_TOK_15099 => RC.GetStr(nameof(RES_TOK_15099));

        /// <summary>
        /// RES_TOK_151 follows RES_TOK_15099. "15099" and "151" first differ at the third
        /// character, where '0' comes before '1'. "151" then precedes "1510" as its prefix.
        /// </summary>
        public static string RES_TOK_151 => RC.GetStr(nameof(RES_TOK_151));

        /// <summary>
        /// Callers reference the property by name, so a misspelt member name fails at compile time.
        /// The key RC.GetStr receives is fixed by that same name, so the C# side cannot pass a key
        /// that differs from the identifier.
        /// </summary>
        public static string RES_TOK_1510 => RC.GetStr(nameof(RES_TOK_1510));

        public static string RES_TOK_15100 => RC.GetStr(nameof(RES_TOK_15100));

        public static string RES_TOK_15101 => RC.GetStr(nameof(RES_TOK_15101));

        public static string RES_TOK_15102 => RC.GetStr(nameof(RES_TOK_15102));

        public static string RES_TOK_15103 => RC.GetStr(nameof(RES_TOK_15103));

        public static string RES_TOK_15104 => RC.GetStr(nameof(RES_TOK_15104));

        public static string RES_TOK_15105 => RC.GetStr(nameof(RES_TOK_15105));

        public static string RES_TOK_15106 => RC.GetStr(nameof(RES_TOK_15106));

        public static string RES_TOK_15107 => RC.GetStr(nameof(RES_TOK_15107));

        public static string RES_TOK_15108 => RC.GetStr(nameof(RES_TOK_15108));

        public static string RES_TOK_15109 => RC.GetStr(nameof(RES_TOK_15109));

        public static string RES_TOK_1511 => RC.GetStr(nameof(RES_TOK_1511));

        public static string RES_TOK_15110 => RC.GetStr(nameof(RES_TOK_15110));

        public static string RES_TOK_15111 => RC.GetStr(nameof(RES_TOK_15111));

        public static string RES_TOK_15112 => RC.GetStr(nameof(RES_TOK_15112));

        public static string RES_TOK_15113 => RC.GetStr(nameof(RES_TOK_15113));

        public static string RES_TOK_15114 => RC.GetStr(nameof(RES_TOK_15114));

        public static string RES_TOK_15115 => RC.GetStr(nameof(RES_TOK_15115));

        public static string RES_TOK_15116 => RC.GetStr(nameof(RES_TOK_15116));

        public static string RES_TOK_15117 => RC.GetStr(nameof(RES_TOK_15117));

        public static string RES_TOK_15118 => RC.GetStr(nameof(RES_TOK_15118));

        public static string RES_TOK_15119 => RC.GetStr(nameof(RES_TOK_15119));

        public static string RES_TOK_1512 => RC.GetStr(nameof(RES_TOK_1512));

        public static string RES_TOK_15120 => RC.GetStr(nameof(RES_TOK_15120));

        public static string RES_TOK_15121 => RC.GetStr(nameof(RES_TOK_15121));

        public static string RES_TOK_15122 => RC.GetStr(nameof(RES_TOK_15122));

        public static string RES_TOK_15123 => RC.GetStr(nameof(RES_TOK_15123));

        public static string RES_TOK_15124 => RC.GetStr(nameof(RES_TOK_15124));

        public static string RES_TOK_15125 => RC.GetStr(nameof(RES_TOK_15125));

        public static string RES_TOK_15126 => RC.GetStr(nameof(RES_TOK_15126));

        public static string RES_TOK_15127 => RC.GetStr(nameof(RES_TOK_15127));

        public static string RES_TOK_15128 => RC.GetStr(nameof(RES_TOK_15128));

        public static string RES_TOK_15129 => RC.GetStr(nameof(RES_TOK_15129));

        public static string RES_TOK_1513 => RC.GetStr(nameof(RES_TOK_1513));

        public static string RES_TOK_15130 => RC.GetStr(nameof(RES_TOK_15130));

        public static string RES_TOK_15131 => RC.GetStr(nameof(RES_TOK_15131));

        public static string RES_TOK_15132 => RC.GetStr(nameof(RES_TOK_15132));

        public static string RES_TOK_15133 => RC.GetStr(nameof(RES_TOK_15133));

        public static string RES_TOK_15134 => RC.GetStr(nameof(RES_TOK_15134));

        public static string RES_TOK_15135 => RC.GetStr(nameof(RES_TOK_15135));

        public static string RES_TOK_15136 => RC.GetStr(nameof(RES_TOK_15136));

        public static string RES_TOK_15137 => RC.GetStr(nameof(RES_TOK_15137));

        public static string RES_TOK_15138 => RC.GetStr(nameof(RES_TOK_15138));

        public static string RES_TOK_15139 => RC.GetStr(nameof(RES_TOK_15139));

        public static string RES_TOK_1514 => RC.GetStr(nameof(RES_TOK_1514));

        public static string RES_TOK_15140 => RC.GetStr(nameof(RES_TOK_15140));

        public static string RES_TOK_15141 => RC.GetStr(nameof(RES_TOK_15141));

        public static string RES_TOK_15142 => RC.GetStr(nameof(RES_TOK_15142));

        public static string RES_TOK_15143 => RC.GetStr(nameof(RES_TOK_15143));

        public static string RES_TOK_15144 => RC.GetStr(nameof(RES_TOK_15144));

        public static string RES_TOK_15145 => RC.GetStr(nameof(RES_TOK_15145));

        public static string RES_TOK_15146 => RC.GetStr(nameof(RES_TOK_15146));

        public static string RES_TOK_15147 => RC.GetStr(nameof(RES_TOK_15147));

        public static string RES_TOK_15148 => RC.GetStr(nameof(RES_TOK_15148));

        public static string RES_TOK_15149 => RC.GetStr(nameof(RES_TOK_15149));

        /// <summary>
        /// Reading RES_TOK_1515 in a debugger watch or tooltip evaluates the getter, because it is
        /// a property. That evaluation triggers the same RC.GetStr call a normal read would.
        /// </summary>
        public static string RES_TOK_1515 => RC.GetStr(nameof(RES_TOK_1515));

        public static string RES_TOK_15150 => RC.GetStr(nameof(RES_TOK_15150));

        public static string RES_TOK_15151 => RC.GetStr(nameof(RES_TOK_15151));

        public static string RES_TOK_15152 => RC.GetStr(nameof(RES_TOK_15152));

        public static string RES_TOK_15153 => RC.GetStr(nameof(RES_TOK_15153));

        public static string RES_TOK_15154 => RC.GetStr(nameof(RES_TOK_15154));

        public static string RES_TOK_15155 => RC.GetStr(nameof(RES_TOK_15155));

        public static string RES_TOK_15156 => RC.GetStr(nameof(RES_TOK_15156));

        public static string RES_TOK_15157 => RC.GetStr(nameof(RES_TOK_15157));

        public static string RES_TOK_15158 => RC.GetStr(nameof(RES_TOK_15158));

        public static string RES_TOK_15159 => RC.GetStr(nameof(RES_TOK_15159));

        public static string RES_TOK_1516 => RC.GetStr(nameof(RES_TOK_1516));

        public static string RES_TOK_15160 => RC.GetStr(nameof(RES_TOK_15160));

        public static string RES_TOK_15161 => RC.GetStr(nameof(RES_TOK_15161));

        public static string RES_TOK_15162 => RC.GetStr(nameof(RES_TOK_15162));

        public static string RES_TOK_15163 => RC.GetStr(nameof(RES_TOK_15163));

        public static string RES_TOK_15164 => RC.GetStr(nameof(RES_TOK_15164));

        public static string RES_TOK_15165 => RC.GetStr(nameof(RES_TOK_15165));

        public static string RES_TOK_15166 => RC.GetStr(nameof(RES_TOK_15166));

        public static string RES_TOK_15167 => RC.GetStr(nameof(RES_TOK_15167));

        public static string RES_TOK_15168 => RC.GetStr(nameof(RES_TOK_15168));

        public static string RES_TOK_15169 => RC.GetStr(nameof(RES_TOK_15169));

        public static string RES_TOK_1517 => RC.GetStr(nameof(RES_TOK_1517));

        public static string RES_TOK_15170 => RC.GetStr(nameof(RES_TOK_15170));

        public static string RES_TOK_15171 => RC.GetStr(nameof(RES_TOK_15171));

        public static string RES_TOK_15172 => RC.GetStr(nameof(RES_TOK_15172));

        public static string RES_TOK_15173 => RC.GetStr(nameof(RES_TOK_15173));

        public static string RES_TOK_15174 => RC.GetStr(nameof(RES_TOK_15174));

        public static string RES_TOK_15175 => RC.GetStr(nameof(RES_TOK_15175));

        public static string RES_TOK_15176 => RC.GetStr(nameof(RES_TOK_15176));

        public static string RES_TOK_15177 => RC.GetStr(nameof(RES_TOK_15177));

        public static string RES_TOK_15178 => RC.GetStr(nameof(RES_TOK_15178));

        public static string RES_TOK_15179 => RC.GetStr(nameof(RES_TOK_15179));

        public static string RES_TOK_1518 => RC.GetStr(nameof(RES_TOK_1518));

        public static string RES_TOK_15180 => RC.GetStr(nameof(RES_TOK_15180));

        public static string RES_TOK_15181 => RC.GetStr(nameof(RES_TOK_15181));

        public static string RES_TOK_15182 => RC.GetStr(nameof(RES_TOK_15182));

        public static string RES_TOK_15183 => RC.GetStr(nameof(RES_TOK_15183));

        public static string RES_TOK_15184 => RC.GetStr(nameof(RES_TOK_15184));

        public static string RES_TOK_15185 => RC.GetStr(nameof(RES_TOK_15185));

        public static string RES_TOK_15186 => RC.GetStr(nameof(RES_TOK_15186));

        public static string RES_TOK_15187 => RC.GetStr(nameof(RES_TOK_15187));

        public static string RES_TOK_15188 => RC.GetStr(nameof(RES_TOK_15188));

        public static string RES_TOK_15189 => RC.GetStr(nameof(RES_TOK_15189));

        public static string RES_TOK_1519 => RC.GetStr(nameof(RES_TOK_1519));

        public static string RES_TOK_15190 => RC.GetStr(nameof(RES_TOK_15190));

        public static string RES_TOK_15191 => RC.GetStr(nameof(RES_TOK_15191));

        public static string RES_TOK_15192 => RC.GetStr(nameof(RES_TOK_15192));

        public static string RES_TOK_15193 => RC.GetStr(nameof(RES_TOK_15193));

        public static string RES_TOK_15194 => RC.GetStr(nameof(RES_TOK_15194));

        public static string RES_TOK_15195 => RC.GetStr(nameof(RES_TOK_15195));

        public static string RES_TOK_15196 => RC.GetStr(nameof(RES_TOK_15196));

        public static string RES_TOK_15197 => RC.GetStr(nameof(RES_TOK_15197));

        public static string RES_TOK_15198 => RC.GetStr(nameof(RES_TOK_15198));

        public static string RES_TOK_15199 => RC.GetStr(nameof(RES_TOK_15199));

        /// <summary>
        /// RES_TOK_152 is placed after RES_TOK_15199 by the same text rule. "15199" and "152" first
        /// differ at the third character, where '1' precedes '2'.
        /// </summary>
        public static string RES_TOK_152 => RC.GetStr(nameof(RES_TOK_152));

        /// <summary>
        /// RES_TOK_1520 comes straight after RES_TOK_152 because "152" is a prefix of "1520". It is
        /// followed by the five-digit names 15200 to 15209 before 1521 appears.
        /// </summary>
        public static string RES_TOK_1520 => RC.GetStr(nameof(RES_TOK_1520));

        public static string RES_TOK_15200 => RC.GetStr(nameof(RES_TOK_15200));

        public static string RES_TOK_15201 => RC.GetStr(nameof(RES_TOK_15201));

        public static string RES_TOK_15202 => RC.GetStr(nameof(RES_TOK_15202));

        public static string RES_TOK_15203 => RC.GetStr(nameof(RES_TOK_15203));

        public static string RES_TOK_15204 => RC.GetStr(nameof(RES_TOK_15204));

        public static string RES_TOK_15205 => RC.GetStr(nameof(RES_TOK_15205));

        public static string RES_TOK_15206 => RC.GetStr(nameof(RES_TOK_15206));

        public static string RES_TOK_15207 => RC.GetStr(nameof(RES_TOK_15207));

        public static string RES_TOK_15208 => RC.GetStr(nameof(RES_TOK_15208));

        public static string RES_TOK_15209 => RC.GetStr(nameof(RES_TOK_15209));

        /// <summary>
        /// RES_TOK_1521 sits between 15209 and 15210. "15209" and "1521" first differ at the fourth
        /// character, where '0' precedes '1'.
        /// </summary>
        public static string RES_TOK_1521 => RC.GetStr(nameof(RES_TOK_1521));

        public static string RES_TOK_15210 => RC.GetStr(nameof(RES_TOK_15210));

        public static string RES_TOK_15211 => RC.GetStr(nameof(RES_TOK_15211));

        public static string RES_TOK_15212 => RC.GetStr(nameof(RES_TOK_15212));

        public static string RES_TOK_15213 => RC.GetStr(nameof(RES_TOK_15213));

        public static string RES_TOK_15214 => RC.GetStr(nameof(RES_TOK_15214));

        public static string RES_TOK_15215 => RC.GetStr(nameof(RES_TOK_15215));

        public static string RES_TOK_15216 => RC.GetStr(nameof(RES_TOK_15216));

        public static string RES_TOK_15217 => RC.GetStr(nameof(RES_TOK_15217));

        public static string RES_TOK_15218 => RC.GetStr(nameof(RES_TOK_15218));

        public static string RES_TOK_15219 => RC.GetStr(nameof(RES_TOK_15219));

        public static string RES_TOK_1522 => RC.GetStr(nameof(RES_TOK_1522));

        public static string RES_TOK_15220 => RC.GetStr(nameof(RES_TOK_15220));

        public static string RES_TOK_15221 => RC.GetStr(nameof(RES_TOK_15221));

        public static string RES_TOK_15222 => RC.GetStr(nameof(RES_TOK_15222));

        public static string RES_TOK_15223 => RC.GetStr(nameof(RES_TOK_15223));

        public static string RES_TOK_15224 => RC.GetStr(nameof(RES_TOK_15224));

        public static string RES_TOK_15225 => RC.GetStr(nameof(RES_TOK_15225));

        public static string RES_TOK_15226 => RC.GetStr(nameof(RES_TOK_15226));

        public static string RES_TOK_15227 => RC.GetStr(nameof(RES_TOK_15227));

        public static string RES_TOK_15228 => RC.GetStr(nameof(RES_TOK_15228));

        public static string RES_TOK_15229 => RC.GetStr(nameof(RES_TOK_15229));

        /// <summary>
        /// RES_TOK_1523 is followed by 15230 to 15237 because "1523" is a prefix of each of them.
        /// That run of five-digit names closes the list.
        /// </summary>
        public static string RES_TOK_1523 => RC.GetStr(nameof(RES_TOK_1523));

        public static string RES_TOK_15230 => RC.GetStr(nameof(RES_TOK_15230));

        public static string RES_TOK_15231 => RC.GetStr(nameof(RES_TOK_15231));

        public static string RES_TOK_15232 => RC.GetStr(nameof(RES_TOK_15232));

        public static string RES_TOK_15233 => RC.GetStr(nameof(RES_TOK_15233));

        public static string RES_TOK_15234 => RC.GetStr(nameof(RES_TOK_15234));

        public static string RES_TOK_15235 => RC.GetStr(nameof(RES_TOK_15235));

        public static string RES_TOK_15236 => RC.GetStr(nameof(RES_TOK_15236));

        /// <summary>
        /// RES_TOK_15237 depends on nothing in this class beyond its own name. Its result is
        /// exactly what RC.GetStr returns for "RES_TOK_15237", and reading it changes no state held
        /// by RS.
        /// </summary>
        public static string RES_TOK_15237 => RC.GetStr(nameof(RES_TOK_15237));
    }
}
