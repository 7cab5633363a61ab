/*
 * Exposes named strings as read-only static properties of RS. Each getter passes its own property
 * name, as a string literal, to RC.GetStr and returns the result unchanged, so RS.RES_TOK_10005
 * yields whatever RC.GetStr("RES_TOK_10005") returns at that moment. RS declares no fields, so
 * nothing is kept between reads and no call order is needed. The properties are listed in ordinal
 * order of their names, which is why RES_TOK_1001 appears after RES_TOK_10009 rather than after
 * RES_TOK_1000.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// INVALID_IMAGE comes before every RES_TOK_ name because ordinal comparison of the first
        /// character puts 'I' before 'R'. Its position is the only difference: it still passes its
        /// own name to RC.GetStr on each read.
        /// </summary>
        public static string INVALID_IMAGE
        {
            // The getter has no try/catch, null check or fallback. Any exception thrown by
            // RC.GetStr reaches whoever read the property, and a null result is returned to the
            // caller as it is.
            get { return RC.GetStr("INVALID_IMAGE"); }
        }
        /// <summary>
        /// REP_PRINT_TOC sits between INVALID_IMAGE and the RES_TOK_ block. It shares "RE" with the
        /// RES_TOK_ names, and then 'P' compares below the 'S' of "RES".
        /// </summary>
        public static string REP_PRINT_TOC
        {
            // The literal is the only link between this property and the key that RC.GetStr
            // receives. The compiler does not check it against the property name, so renaming one
            // without the other still compiles and quietly passes a different key.
            get { return RC.GetStr("REP_PRINT_TOC"); }
        }
        /// <summary>
        /// RES_TOK_1 opens the token block because it is a prefix of every other RES_TOK_ name, and
        /// in ordinal order a string sorts before any longer string it is a prefix of.
        /// </summary>
        public static string RES_TOK_1
        {
            // Nothing is stored after the call, so two reads of RES_TOK_1 make two separate calls
            // to RC.GetStr with the same key. Each read returns whatever its own call yields.
            get { return RC.GetStr("RES_TOK_1"); }
        }
        /// <summary>
        /// The digits in a name are compared as text, not as numbers. RES_TOK_10 follows RES_TOK_1
        /// and precedes RES_TOK_100, RES_TOK_1000 and RES_TOK_10000, because each of these is the
        /// previous name plus one more '0'.
        /// </summary>
        public static string RES_TOK_10
        {
            get { return RC.GetStr("RES_TOK_10"); }
        }
        public static string RES_TOK_100
        {
            get { return RC.GetStr("RES_TOK_100"); }
        }
        public static string RES_TOK_1000
        {
            get { return RC.GetStr("RES_TOK_1000"); }
        }
        /// <summary>
        /// RES_TOK_10000 starts the run from 10000 to 10009. That run stays unbroken because all
        /// ten names agree through "RES_TOK_1000" and differ only in their final digit.
        /// </summary>
        public static string RES_TOK_10000
        {
            get { return RC.GetStr("RES_TOK_10000"); }
        }
        /// <summary>
        /// Like every property in RS, RES_TOK_10001 has only a getter, so an assignment such as
        /// RS.RES_TOK_10001 = "x" fails at compile time. What a read returns can change only
        /// through RC.GetStr.
        /// </summary>
        public static string RES_TOK_10001
        {
            get { return RC.GetStr("RES_TOK_10001"); }
        }
        public static string RES_TOK_10002
        {
            get { return RC.GetStr("RES_TOK_10002"); }
        }
        public static string RES_TOK_10003
        {
            get { return RC.GetStr("RES_TOK_10003"); }
        }
        public static string RES_TOK_10004
        {
            get { return RC.GetStr("RES_TOK_10004"); }
        }
        public static string RES_TOK_10005
        {
            get { return RC.GetStr("RES_TOK_10005"); }
        }
        /// <summary>
        /// The number in a name such as RES_TOK_10006 has no numeric use in this code. It is just
        /// part of the literal that selects the key, so no arithmetic or range check relates one
        /// property to another.
        /// </summary>
        public static string RES_TOK_10006
        {
            get { return RC.GetStr("RES_TOK_10006"); }
        }
        public static string RES_TOK_10007
        {
            get { return RC.GetStr("RES_TOK_10007"); }
        }
        public static string RES_TOK_10008
        {
            get { return RC.GetStr("RES_TOK_10008"); }
        }
        public static string RES_TOK_10009
        {
            get { return RC.GetStr("RES_TOK_10009"); }
        }
        /// <summary>
        /// RES_TOK_1001 follows RES_TOK_10009. Both names begin "RES_TOK_100"; the next characters
        /// are '1' and '0', and '0' sorts lower, so the whole 1000x run comes first.
        /// </summary>
        public static string RES_TOK_1001
        {
            get { return RC.GetStr("RES_TOK_1001"); }
        }
        /// <summary>
        /// RES_TOK_10010 follows RES_TOK_1001 because the shorter name is a prefix of the longer
        /// one. The same rule places each four-digit name directly before the five-digit run that
        /// extends it.
        /// </summary>
        public static string RES_TOK_10010
        {
            get { return RC.GetStr("RES_TOK_10010"); }
        }
        public static string RES_TOK_10011
        {
            get { return RC.GetStr("RES_TOK_10011"); }
        }
        public static string RES_TOK_10012
        {
            get { return RC.GetStr("RES_TOK_10012"); }
        }
        public static string RES_TOK_10013
        {
            get { return RC.GetStr("RES_TOK_10013"); }
        }
        public static string RES_TOK_10014
        {
            get { return RC.GetStr("RES_TOK_10014"); }
        }
        public static string RES_TOK_10015
        {
            get { return RC.GetStr("RES_TOK_10015"); }
        }
        public static string RES_TOK_10016
        {
            get { return RC.GetStr("RES_TOK_10016"); }
        }
        public static string RES_TOK_10017
        {
            get { return RC.GetStr("RES_TOK_10017"); }
        }
        public static string RES_TOK_10018
        {
            get { return RC.GetStr("RES_TOK_10018"); }
        }
        public static string RES_TOK_10019
        {
            get { return RC.GetStr("RES_TOK_10019"); }
        }
        /// <summary>
        /// RES_TOK_1002 breaks into the five-digit sequence between RES_TOK_10019 and
        /// RES_TOK_10020. Against 10019 the names split after "RES_TOK_100", where '2' exceeds '1',
        /// and 1002 is a prefix of 10020.
        /// </summary>
        public static string RES_TOK_1002
        {
            get { return RC.GetStr("RES_TOK_1002"); }
        }
        public static string RES_TOK_10020
        {
            get { return RC.GetStr("RES_TOK_10020"); }
        }
        public static string RES_TOK_10021
        {
            get { return RC.GetStr("RES_TOK_10021"); }
        }
        public static string RES_TOK_10022
        {
            get { return RC.GetStr("RES_TOK_10022"); }
        }
        public static string RES_TOK_10023
        {
            get { return RC.GetStr("RES_TOK_10023"); }
        }
        public static string RES_TOK_10024
        {
            get { return RC.GetStr("RES_TOK_10024"); }
        }
        public static string RES_TOK_10025
        {
            get { return RC.GetStr("RES_TOK_10025"); }
        }
        public static string RES_TOK_10026
        {
            get { return RC.GetStr("RES_TOK_10026"); }
        }
        public static string RES_TOK_10027
        {
            get { return RC.GetStr("RES_TOK_10027"); }
        }
        public static string RES_TOK_10028
        {
            get { return RC.GetStr("RES_TOK_10028"); }
        }
        public static string RES_TOK_10029
        {
            get { return RC.GetStr("RES_TOK_10029"); }
        }
        /// <summary>
        /// The same pattern puts RES_TOK_1003 after RES_TOK_10029. Every block of ten five-digit
        /// names is followed by the four-digit name that prefixes the next block.
        /// </summary>
        public static string RES_TOK_1003
        {
            get { return RC.GetStr("RES_TOK_1003"); }
        }
        public static string RES_TOK_10030
        {
            get { return RC.GetStr("RES_TOK_10030"); }
        }
        public static string RES_TOK_10031
        {
            get { return RC.GetStr("RES_TOK_10031"); }
        }
        public static string RES_TOK_10032
        {
            get { return RC.GetStr("RES_TOK_10032"); }
        }
        public static string RES_TOK_10033
        {
            get { return RC.GetStr("RES_TOK_10033"); }
        }
        public static string RES_TOK_10034
        {
            get { return RC.GetStr("RES_TOK_10034"); }
        }
        public static string RES_TOK_10035
        {
            get { return RC.GetStr("RES_TOK_10035"); }
        }
        public static string RES_TOK_10036
        {
            get { return RC.GetStr("RES_TOK_10036"); }
        }
        public static string RES_TOK_10037
        {
            get { return RC.GetStr("RES_TOK_10037"); }
        }
        public static string RES_TOK_10038
        {
            get { return RC.GetStr("RES_TOK_10038"); }
        }
        public static string RES_TOK_10039
        {
            get { return RC.GetStr("RES_TOK_10039"); }
        }
        /// <summary>
        /// Member order has no effect on behavior in C#, so moving a property changes nothing at
        /// run time. Keeping the ordinal order only makes an existing name easy to find and tells
        /// where a new one goes.
        /// </summary>
        public static string RES_TOK_1004
        {
            get { return RC.GetStr("RES_TOK_1004"); }
        }
        public static string RES_TOK_10040
        {
            get { return RC.GetStr("RES_TOK_10040"); }
        }
        public static string RES_TOK_10041
        {
            get { return RC.GetStr("RES_TOK_10041"); }
        }
        public static string RES_TOK_10042
        {
            get { return RC.GetStr("RES_TOK_10042"); }
        }
        public static string RES_TOK_10043
        {
            get { return RC.GetStr("RES_TOK_10043"); }
        }
        public static string RES_TOK_10044
        {
            get { return RC.GetStr("RES_TOK_10044"); }
        }
        public static string RES_TOK_10045
        {
            get { return RC.GetStr("RES_TOK_10045"); }
        }
        public static string RES_TOK_10046
        {
            get { return RC.GetStr("RES_TOK_10046"); }
        }
        public static string RES_TOK_10047
        {
            get { return RC.GetStr("RES_TOK_10047"); }
        }
        public static string RES_TOK_10048
        {
            get { return RC.GetStr("RES_TOK_10048"); }
        }
        public static string RES_TOK_10049
        {
            get { return RC.GetStr("RES_TOK_10049"); }
        }
        /// <summary>
        /// Reading RES_TOK_1005 is a method call each time. A caller that uses it inside a loop
        /// calls RC.GetStr once per iteration unless it keeps the result in a local variable.
        /// </summary>
        public static string RES_TOK_1005
        {
            get { return RC.GetStr("RES_TOK_1005"); }
        }
        public static string RES_TOK_10050
        {
            get { return RC.GetStr("RES_TOK_10050"); }
        }
        public static string RES_TOK_10051
        {
            get { return RC.GetStr("RES_TOK_10051"); }
        }
        public static string RES_TOK_10052
        {
            get { return RC.GetStr("RES_TOK_10052"); }
        }
        public static string RES_TOK_10053
        {
            get { return RC.GetStr("RES_TOK_10053"); }
        }
        public static string RES_TOK_10054
        {
            get { return RC.GetStr("RES_TOK_10054"); }
        }
        public static string RES_TOK_10055
        {
            get { return RC.GetStr("RES_TOK_10055"); }
        }
        public static string RES_TOK_10056
        {
            get { return RC.GetStr("RES_TOK_10056"); }
        }
        public static string RES_TOK_10057
        {
            get { return RC.GetStr("RES_TOK_10057"); }
        }
        public static string RES_TOK_10058
        {
            get { return RC.GetStr("RES_TOK_10058"); }
        }
        public static string RES_TOK_10059
        {
            get { return RC.GetStr("RES_TOK_10059"); }
        }
        /// <summary>
        /// RS holds no state and takes no locks, so reads of RES_TOK_1006 or any other property
        /// share nothing inside RS. How concurrent reads behave depends only on RC.GetStr.
        /// </summary>
        public static string RES_TOK_1006
        {
            get { return RC.GetStr("RES_TOK_1006"); }
        }
        public static string RES_TOK_10060
        {
            get { return RC.GetStr("RES_TOK_10060"); }
        }
        public static string RES_TOK_10061
        {
            get { return RC.GetStr("RES_TOK_10061"); }
        }
        public static string RES_TOK_10062
        {
            get { return RC.GetStr("RES_TOK_10062"); }
        }
        public static string RES_TOK_10063
        {
            get { return RC.GetStr("RES_TOK_10063"); }
        }
        public static string RES_TOK_10064
        {
            get { return RC.GetStr("RES_TOK_10064"); }
        }
        public static string RES_TOK_10065
        {
            get { return RC.GetStr("RES_TOK_10065"); }
        }
        public static string RES_TOK_10066
        {
            get { return RC.GetStr("RES_TOK_10066"); }
        }
        public static string RES_TOK_10067
        {
            get { return RC.GetStr("RES_TOK_10067"); }
        }
        public static string RES_TOK_10068
        {
            get { return RC.GetStr("RES_TOK_10068"); }
        }
        public static string RES_TOK_10069
        {
            get { return RC.GetStr("RES_TOK_10069"); }
        }
        public static string RES_TOK_1007
        {
            get { return RC.GetStr("RES_TOK_1007"); }
        }
        public static string RES_TOK_10070
        {
            get { return RC.GetStr("RES_TOK_10070"); }
        }
        public static string RES_TOK_10071
        {
            get { return RC.GetStr("RES_TOK_10071"); }
        }
        public static string RES_TOK_10072
        {
            get { return RC.GetStr("RES_TOK_10072"); }
        }
        public static string RES_TOK_10073
        {
            get { return RC.GetStr("RES_TOK_10073"); }
        }
        public static string RES_TOK_10074
        {
            get { return RC.GetStr("RES_TOK_10074"); }
        }
        public static string RES_TOK_10075
        {
            get { return RC.GetStr("RES_TOK_10075"); }
        }
        public static string RES_TOK_10076
        {
            get { return RC.GetStr("RES_TOK_10076"); }
        }
        public static string RES_TOK_10077
        {
            get { return RC.GetStr("RES_TOK_10077"); }
        }
        public static string RES_TOK_10078
        {
            get { return RC.GetStr("RES_TOK_10078"); }
        }
        public static string RES_TOK_10079
        {
            get { return RC.GetStr("RES_TOK_10079"); }
        }
        /// <summary>
        /// Two properties with the same name would not compile, but two different names passing the
        /// same literal would. Here each literal equals its own property's name, so no two
        /// properties pass the same key.
        /// </summary>
        public static string RES_TOK_1008
        {
            get { return RC.GetStr("RES_TOK_1008"); }
        }
        public static string RES_TOK_10080
        {
            get { return RC.GetStr("RES_TOK_10080"); }
        }
        public static string RES_TOK_10081
        {
            get { return RC.GetStr("RES_TOK_10081"); }
        }
        public static string RES_TOK_10082
        {
            get { return RC.GetStr("RES_TOK_10082"); }
        }
        public static string RES_TOK_10083
        {
            get { return RC.GetStr("RES_TOK_10083"); }
        }
        public static string RES_TOK_10084
        {
            get { return RC.GetStr("RES_TOK_10084"); }
        }
        public static string RES_TOK_10085
        {
            get { return RC.GetStr("RES_TOK_10085"); }
        }
        public static string RES_TOK_10086
        {
            get { return RC.GetStr("RES_TOK_10086"); }
        }
        public static string RES_TOK_10087
        {
            get { return RC.GetStr("RES_TOK_10087"); }
        }
        public static string RES_TOK_10088
        {
            get { return RC.GetStr("RES_TOK_10088"); }
        }
        public static string RES_TOK_10089
        {
            get { return RC.GetStr("RES_TOK_10089"); }
        }
        public static string RES_TOK_1009
        {
            get { return RC.GetStr("RES_TOK_1009"); }
        }
        public static string RES_TOK_10090
        {
            get { return RC.GetStr("RES_TOK_10090"); }
        }
        public static string RES_TOK_10091
        {
            get { return RC.GetStr("RES_TOK_10091"); }
        }
        public static string RES_TOK_10092
        {
            get { return RC.GetStr("RES_TOK_10092"); }
        }
        public static string RES_TOK_10093
        {
            get { return RC.GetStr("RES_TOK_10093"); }
        }
        public static string RES_TOK_10094
        {
            get { return RC.GetStr("RES_TOK_10094"); }
        }
        public static string RES_TOK_10095
        {
            get { return RC.GetStr("RES_TOK_10095"); }
        }
        public static string RES_TOK_10096
        {
            get { return RC.GetStr("RES_TOK_10096"); }
        }
        public static string RES_TOK_10097
        {
            get { return RC.GetStr("RES_TOK_10097"); }
        }
        public static string RES_TOK_10098
        {
            get { return RC.GetStr("RES_TOK_10098"); }
        }
        public static string RES_TOK_10099
        {
            get { return RC.GetStr("RES_TOK_10099"); }
        }
        /// <summary>
        /// RES_TOK_101 appears only after RES_TOK_10099. The names share "RES_TOK_10" and then
        /// compare '1' against '0', so every 100xx name sorts ahead of it.
        /// </summary>
        public static string RES_TOK_101
        {
            get { return RC.GetStr("RES_TOK_101"); }
        }
        /// <summary>
        /// RES_TOK_1010 follows RES_TOK_101 as its one-character extension. RES_TOK_10100 to
        /// RES_TOK_10109 then come before RES_TOK_1011, because after "RES_TOK_101" the character
        /// '0' sorts below '1'.
        /// </summary>
        public static string RES_TOK_1010
        {
            get { return RC.GetStr("RES_TOK_1010"); }
        }
        public static string RES_TOK_10100
        {
            get { return RC.GetStr("RES_TOK_10100"); }
        }
        public static string RES_TOK_10101
        {
            get { return RC.GetStr("RES_TOK_10101"); }
        }
        public static string RES_TOK_10102
        {
            get { return RC.GetStr("RES_TOK_10102"); }
        }
        public static string RES_TOK_10103
        {
            get { return RC.GetStr("RES_TOK_10103"); }
        }
        public static string RES_TOK_10104
        {
            get { return RC.GetStr("RES_TOK_10104"); }
        }
        public static string RES_TOK_10105
        {
            get { return RC.GetStr("RES_TOK_10105"); }
        }
        public static string RES_TOK_10106
        {
            get { return RC.GetStr("RES_TOK_10106"); }
        }
        public static string RES_TOK_10107
        {
            get { return RC.GetStr("RES_TOK_10107"); }
        }
        public static string RES_TOK_10108
        {
            get { return RC.GetStr("RES_TOK_10108"); }
        }
        public static string RES_TOK_10109
        {
            get { return RC.GetStr("RES_TOK_10109"); }
        }
        /// <summary>
        /// RES_TOK_1011 is placed exactly as RES_TOK_1001 was, one level further on: after the ten
        /// names 10100 to 10109 and before RES_TOK_10110, which it prefixes.
        /// </summary>
        public static string RES_TOK_1011
        {
            get { return RC.GetStr("RES_TOK_1011"); }
        }
        public static string RES_TOK_10110
        {
            get { return RC.GetStr("RES_TOK_10110"); }
        }
        public static string RES_TOK_10111
        {
            get { return RC.GetStr("RES_TOK_10111"); }
        }
        public static string RES_TOK_10112
        {
            get { return RC.GetStr("RES_TOK_10112"); }
        }
        public static string RES_TOK_10113
        {
            get { return RC.GetStr("RES_TOK_10113"); }
        }
        public static string RES_TOK_10114
        {
            get { return RC.GetStr("RES_TOK_10114"); }
        }
        public static string RES_TOK_10115
        {
            get { return RC.GetStr("RES_TOK_10115"); }
        }
        public static string RES_TOK_10116
        {
            get { return RC.GetStr("RES_TOK_10116"); }
        }
        public static string RES_TOK_10117
        {
            get { return RC.GetStr("RES_TOK_10117"); }
        }
        public static string RES_TOK_10118
        {
            get { return RC.GetStr("RES_TOK_10118"); }
        }
        public static string RES_TOK_10119
        {
            get { return RC.GetStr("RES_TOK_10119"); }
        }
        public static string RES_TOK_1012
        {
            get { return RC.GetStr("RES_TOK_1012"); }
        }
        public static string RES_TOK_10120
        {
            get { return RC.GetStr("RES_TOK_10120"); }
        }
        public static string RES_TOK_10121
        {
            get { return RC.GetStr("RES_TOK_10121"); }
        }
        public static string RES_TOK_10122
        {
            get { return RC.GetStr("RES_TOK_10122"); }
        }
        public static string RES_TOK_10123
        {
            get { return RC.GetStr("RES_TOK_10123"); }
        }
        public static string RES_TOK_10124
        {
            get { return RC.GetStr("RES_TOK_10124"); }
        }
        public static string RES_TOK_10125
        {
            get { return RC.GetStr("RES_TOK_10125"); }
        }
        public static string RES_TOK_10126
        {
            get { return RC.GetStr("RES_TOK_10126"); }
        }
        public static string RES_TOK_10127
        {
            get { return RC.GetStr("RES_TOK_10127"); }
        }
        public static string RES_TOK_10128
        {
            get { return RC.GetStr("RES_TOK_10128"); }
        }
        public static string RES_TOK_10129
        {
            get { return RC.GetStr("RES_TOK_10129"); }
        }
        public static string RES_TOK_1013
        {
            get { return RC.GetStr("RES_TOK_1013"); }
        }
        public static string RES_TOK_10130
        {
            get { return RC.GetStr("RES_TOK_10130"); }
        }
        public static string RES_TOK_10131
        {
            get { return RC.GetStr("RES_TOK_10131"); }
        }
        public static string RES_TOK_10132
        {
            get { return RC.GetStr("RES_TOK_10132"); }
        }
        public static string RES_TOK_10133
        {
            get { return RC.GetStr("RES_TOK_10133"); }
        }
        public static string RES_TOK_10134
        {
            get { return RC.GetStr("RES_TOK_10134"); }
        }
        public static string RES_TOK_10135
        {
            get { return RC.GetStr("RES_TOK_10135"); }
        }
        public static string RES_TOK_10136
        {
            get { return RC.GetStr("RES_TOK_10136"); }
        }
        public static string RES_TOK_10137
        {
            get { return RC.GetStr("RES_TOK_10137"); }
        }
        public static string RES_TOK_10138
        {
            get { return RC.GetStr("RES_TOK_10138"); }
        }
        public static string RES_TOK_10139
        {
            get { return RC.GetStr("RES_TOK_10139"); }
        }
        /// <summary>
        /// The getter returns the call's result directly, with no formatting, trimming or
        /// concatenation. Reading RS.RES_TOK_1014 is therefore equivalent to writing
        /// RC.GetStr("RES_TOK_1014") at the same spot.
        /// </summary>
        public static string RES_TOK_1014
        {
            get { return RC.GetStr("RES_TOK_1014"); }
        }
        public static string RES_TOK_10140
        {
            get { return RC.GetStr("RES_TOK_10140"); }
        }
        public static string RES_TOK_10141
        {
            get { return RC.GetStr("RES_TOK_10141"); }
        }
        public static string RES_TOK_10142
        {
            get { return RC.GetStr("RES_TOK_10142"); }
        }
        public static string RES_TOK_10143
        {
            get { return RC.GetStr("RES_TOK_10143"); }
        }
        public static string RES_TOK_10144
        {
            get { return RC.GetStr("RES_TOK_10144"); }
        }
        public static string RES_TOK_10145
        {
            get { return RC.GetStr("RES_TOK_10145"); }
        }
        public static string RES_TOK_10146
        {
            get { return RC.GetStr("RES_TOK_10146"); }
        }
        public static string RES_TOK_10147
        {
            get { return RC.GetStr("RES_TOK_10147"); }
        }
        public static string RES_TOK_10148
        {
            get { return RC.GetStr("RES_TOK_10148"); }
        }
        public static string RES_TOK_10149
        {
            get { return RC.GetStr("RES_TOK_10149"); }
        }
        public static string RES_TOK_1015
        {
            get { return RC.GetStr("RES_TOK_1015"); }
        }
        public static string RES_TOK_10150
        {
            get { return RC.GetStr("RES_TOK_10150"); }
        }
        public static string RES_TOK_10151
        {
            get { return RC.GetStr("RES_TOK_10151"); }
        }
        public static string RES_TOK_10152
        {
            get { return RC.GetStr("RES_TOK_10152"); }
        }
        public static string RES_TOK_10153
        {
            get { return RC.GetStr("RES_TOK_10153"); }
        }
        public static string RES_TOK_10154
        {
            get { return RC.GetStr("RES_TOK_10154"); }
        }
        public static string RES_TOK_10155
        {
            get { return RC.GetStr("RES_TOK_10155"); }
        }
        public static string RES_TOK_10156
        {
            get { return RC.GetStr("RES_TOK_10156"); }
        }
        public static string RES_TOK_10157
        {
            get { return RC.GetStr("RES_TOK_10157"); }
        }
        public static string RES_TOK_10158
        {
            get { return RC.GetStr("RES_TOK_10158"); }
        }
        public static string RES_TOK_10159
        {
            get { return RC.GetStr("RES_TOK_10159"); }
        }
        public static string RES_TOK_1016
        {
            get { return RC.GetStr("RES_TOK_1016"); }
        }
        public static string RES_TOK_10160
        {
            get { return RC.GetStr("RES_TOK_10160"); }
        }
        public static string RES_TOK_10161
        {
            get { return RC.GetStr("RES_TOK_10161"); }
        }
        public static string RES_TOK_10162
        {
            get { return RC.GetStr("RES_TOK_10162"); }
        }
        public static string RES_TOK_10163
        {
            get { return RC.GetStr("RES_TOK_10163"); }
        }
        public static string RES_TOK_10164
        {
            get { return RC.GetStr("RES_TOK_10164"); }
        }
        public static string RES_TOK_10165
        {
            get { return RC.GetStr("RES_TOK_10165"); }
        }
        public static string RES_TOK_10166
        {
            get { return RC.GetStr("RES_TOK_10166"); }
        }
        public static string RES_TOK_10167
        {
            get { return RC.GetStr("RES_TOK_10167"); }
        }
        public static string RES_TOK_10168
        {
            get { return RC.GetStr("RES_TOK_10168"); }
        }
        public static string RES_TOK_10169
        {
            get { return RC.GetStr("RES_TOK_10169"); }
        }
        /// <summary>
        /// Because the property's type is string, whatever RC.GetStr returns for "RES_TOK_1017"
        /// must be usable as a string for this getter to compile. No conversion is written here.
        /// </summary>
        public static string RES_TOK_1017
        {
            get { return RC.GetStr("RES_TOK_1017"); }
        }
        public static string RES_TOK_10170
        {
            get { return RC.GetStr("RES_TOK_10170"); }
        }
        public static string RES_TOK_10171
        {
            get { return RC.GetStr("RES_TOK_10171"); }
        }
        public static string RES_TOK_10172
        {
            get { return RC.GetStr("RES_TOK_10172"); }
        }
        public static string RES_TOK_10173
        {
            get { return RC.GetStr("RES_TOK_10173"); }
        }
        public static string RES_TOK_10174
        {
            get { return RC.GetStr("RES_TOK_10174"); }
        }
        public static string RES_TOK_10175
        {
            get { return RC.GetStr("RES_TOK_10175"); }
        }
        public static string RES_TOK_10176
        {
            get { return RC.GetStr("RES_TOK_10176"); }
        }
        public static string RES_TOK_10177
        {
            get { return RC.GetStr("RES_TOK_10177"); }
        }
        public static string RES_TOK_10178
        {
            get { return RC.GetStr("RES_TOK_10178"); }
        }
        public static string RES_TOK_10179
        {
            get { return RC.GetStr("RES_TOK_10179"); }
        }
        public static string RES_TOK_1018
        {
            get { return RC.GetStr("RES_TOK_1018"); }
        }
        public static string RES_TOK_10180
        {
            get { return RC.GetStr("RES_TOK_10180"); }
        }
        public static string RES_TOK_10181
        {
            get { return RC.GetStr("RES_TOK_10181"); }
        }
        public static string RES_TOK_10182
        {
            get { return RC.GetStr("RES_TOK_10182"); }
        }
        public static string RES_TOK_10183
        {
            get { return RC.GetStr("RES_TOK_10183"); }
        }
        public static string RES_TOK_10184
        {
            get { return RC.GetStr("RES_TOK_10184"); }
        }
        public static string RES_TOK_10185
        {
            get { return RC.GetStr("RES_TOK_10185"); }
        }
        public static string RES_TOK_10186
        {
            get { return RC.GetStr("RES_TOK_10186"); }
        }
        public static string RES_TOK_10187
        {
            get { return RC.GetStr("RES_TOK_10187"); }
        }
        public static string RES_TOK_10188
        {
            get { return RC.GetStr("RES_TOK_10188"); }
        }
        public static string RES_TOK_10189
        {
            get { return RC.GetStr("RES_TOK_10189"); }
        }
        public static string RES_TOK_1019
        {
            get { return RC.GetStr("RES_TOK_1019"); }
        }
        public static string RES_TOK_10190
        {
            get { return RC.GetStr("RES_TOK_10190"); }
        }
        public static string RES_TOK_10191
        {
            get { return RC.GetStr("RES_TOK_10191"); }
        }
        public static string RES_TOK_10192
        {
            get { return RC.GetStr("RES_TOK_10192"); }
        }
        public static string RES_TOK_10193
        {
            get { return RC.GetStr("RES_TOK_10193"); }
        }
        public static string RES_TOK_10194
        {
            get { return RC.GetStr("RES_TOK_10194"); }
        }
        public static string RES_TOK_10195
        {
            get { return RC.GetStr("RES_TOK_10195"); }
        }
        public static string RES_TOK_10196
        {
            get { return RC.GetStr("RES_TOK_10196"); }
        }
        public static string RES_TOK_10197
        {
            get { return RC.GetStr("RES_TOK_10197"); }
        }
        public static string RES_TOK_10198
        {
            get { return RC.GetStr("RES_TOK_10198"); }
        }
        public static string RES_TOK_10199
        {
            get { return RC.GetStr("RES_TOK_10199"); }
        }
        /// <summary>
        /// RES_TOK_102 sorts after RES_TOK_10199 by the same comparison that put RES_TOK_101 after
        /// RES_TOK_10099. It comes before RES_TOK_1020, which extends it by one character.
        /// </summary>
        public static string RES_TOK_102
        {
            get { return RC.GetStr("RES_TOK_102"); }
        }
        /// <summary>
        /// RES_TOK_1020 then heads the 10200 to 10209 run, just as RES_TOK_1010 headed the 10100
        /// run. The two-level pattern repeats for each new three-digit prefix.
        /// </summary>
        public static string RES_TOK_1020
        {
            get { return RC.GetStr("RES_TOK_1020"); }
        }
        public static string RES_TOK_10200
        {
            get { return RC.GetStr("RES_TOK_10200"); }
        }
        public static string RES_TOK_10201
        {
            get { return RC.GetStr("RES_TOK_10201"); }
        }
        public static string RES_TOK_10202
        {
            get { return RC.GetStr("RES_TOK_10202"); }
        }
        public static string RES_TOK_10203
        {
            get { return RC.GetStr("RES_TOK_10203"); }
        }
        public static string RES_TOK_10204
        {
            get { return RC.GetStr("RES_TOK_10204"); }
        }
        public static string RES_TOK_10205
        {
            get { return RC.GetStr("RES_TOK_10205"); }
        }
        public static string RES_TOK_10206
        {
            get { return RC.GetStr("RES_TOK_10206"); }
        }
        public static string RES_TOK_10207
        {
            get { return RC.GetStr("RES_TOK_10207"); }
        }
        public static string RES_TOK_10208
        {
            get { return RC.GetStr("RES_TOK_10208"); }
        }
        public static string RES_TOK_10209
        {
            get { return RC.GetStr("RES_TOK_10209"); }
        }
        public static string RES_TOK_1021
        {
            get { return RC.GetStr("RES_TOK_1021"); }
        }
        public static string RES_TOK_10210
        {
            get { return RC.GetStr("RES_TOK_10210"); }
        }
        public static string RES_TOK_10211
        {
            get { return RC.GetStr("RES_TOK_10211"); }
        }
        public static string RES_TOK_10212
        {
            get { return RC.GetStr("RES_TOK_10212"); }
        }
        public static string RES_TOK_10213
        {
            get { return RC.GetStr("RES_TOK_10213"); }
        }
        public static string RES_TOK_10214
        {
            get { return RC.GetStr("RES_TOK_10214"); }
        }
        public static string RES_TOK_10215
        {
            get { return RC.GetStr("RES_TOK_10215"); }
        }
        public static string RES_TOK_10216
        {
            get { return RC.GetStr("RES_TOK_10216"); }
        }
        public static string RES_TOK_10217
        {
            get { return RC.GetStr("RES_TOK_10217"); }
        }
        public static string RES_TOK_10218
        {
            get { return RC.GetStr("RES_TOK_10218"); }
        }
        public static string RES_TOK_10219
        {
            get { return RC.GetStr("RES_TOK_10219"); }
        }
        public static string RES_TOK_1022
        {
            get { return RC.GetStr("RES_TOK_1022"); }
        }
        public static string RES_TOK_10220
        {
            get { return RC.GetStr("RES_TOK_10220"); }
        }
        public static string RES_TOK_10221
        {
            get { return RC.GetStr("RES_TOK_10221"); }
        }
        public static string RES_TOK_10222
        {
            get { return RC.GetStr("RES_TOK_10222"); }
        }
        public static string RES_TOK_10223
        {
            get { return RC.GetStr("RES_TOK_10223"); }
        }
        public static string RES_TOK_10224
        {
            get { return RC.GetStr("RES_TOK_10224"); }
        }
        public static string RES_TOK_10225
        {
            get { return RC.GetStr("RES_TOK_10225"); }
        }
        public static string RES_TOK_10226
        {
            get { return RC.GetStr("RES_TOK_10226"); }
        }
        public static string RES_TOK_10227
        {
            get { return RC.GetStr("RES_TOK_10227"); }
        }
        public static string RES_TOK_10228
        {
            get { return RC.GetStr("RES_TOK_10228"); }
        }
        public static string RES_TOK_10229
        {
            get { return RC.GetStr("RES_TOK_10229"); }
        }
        /// <summary>
        /// A typo in a literal such as "RES_TOK_1023" still compiles, since any string is accepted.
        /// The mismatch shows up only through whatever RC.GetStr does with the key it receives.
        /// </summary>
        public static string RES_TOK_1023
        {
            get { return RC.GetStr("RES_TOK_1023"); }
        }
        public static string RES_TOK_10230
        {
            get { return RC.GetStr("RES_TOK_10230"); }
        }
        public static string RES_TOK_10231
        {
            get { return RC.GetStr("RES_TOK_10231"); }
        }
        public static string RES_TOK_10232
        {
            get { return RC.GetStr("RES_TOK_10232"); }
        }
        public static string RES_TOK_10233
        {
            get { return RC.GetStr("RES_TOK_10233"); }
        }
        public static string RES_TOK_10234
        {
            get { return RC.GetStr("RES_TOK_10234"); }
        }
        public static string RES_TOK_10235
        {
            get { return RC.GetStr("RES_TOK_10235"); }
        }
        public static string RES_TOK_10236
        {
            get { return RC.GetStr("RES_TOK_10236"); }
        }
        public static string RES_TOK_10237
        {
            get { return RC.GetStr("RES_TOK_10237"); }
        }
        public static string RES_TOK_10238
        {
            get { return RC.GetStr("RES_TOK_10238"); }
        }
        public static string RES_TOK_10239
        {
            get { return RC.GetStr("RES_TOK_10239"); }
        }
        /// <summary>
        /// RES_TOK_1024 sits between RES_TOK_10239 and RES_TOK_10240. Against 10239 the names split
        /// after "RES_TOK_102", where '4' exceeds '3', and 1024 is a prefix of 10240.
        /// </summary>
        public static string RES_TOK_1024
        {
            get { return RC.GetStr("RES_TOK_1024"); }
        }
        public static string RES_TOK_10240
        {
            get { return RC.GetStr("RES_TOK_10240"); }
        }
        public static string RES_TOK_10241
        {
            get { return RC.GetStr("RES_TOK_10241"); }
        }
        public static string RES_TOK_10242
        {
            get { return RC.GetStr("RES_TOK_10242"); }
        }
        public static string RES_TOK_10243
        {
            get { return RC.GetStr("RES_TOK_10243"); }
        }
        public static string RES_TOK_10244
        {
            get { return RC.GetStr("RES_TOK_10244"); }
        }
        public static string RES_TOK_10245
        {
            get { return RC.GetStr("RES_TOK_10245"); }
        }
        public static string RES_TOK_10246
        {
            get { return RC.GetStr("RES_TOK_10246"); }
        }
        public static string RES_TOK_10247
        {
            get { return RC.GetStr("RES_TOK_10247"); }
        }
        public static string RES_TOK_10248
        {
            get { return RC.GetStr("RES_TOK_10248"); }
        }
        /// <summary>
        /// RES_TOK_10249 is the last property. A new name RES_TOK_10250 would sort after it,
        /// because after the shared "RES_TOK_102" the next characters compare '5' above '4'. Any
        /// new property needs its literal changed together with its name.
        /// </summary>
        public static string RES_TOK_10249
        {
            get { return RC.GetStr("RES_TOK_10249"); }
        }
    }
}
