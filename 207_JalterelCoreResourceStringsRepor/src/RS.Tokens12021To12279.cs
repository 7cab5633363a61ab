/*
 * Exposes a block of read-only static string properties. Each getter hands RC.GetStr a literal
 * identical to the property's own name and returns whatever comes back. The properties share no
 * state and need no particular order of calls. They are declared in character-by-character name
 * order rather than numeric order, so shorter names such as RES_TOK_1203, RES_TOK_121 and
 * RES_TOK_122 sit among the five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    using System;

    public static partial class RS
    {
        /// <summary>
        /// The literal inside the getter is typed out by hand rather than taken from the property,
        /// so renaming the property leaves the string unchanged and the two must be edited
        /// together. A mismatch between them still compiles without any warning.
        /// </summary>
        public static System.String RES_TOK_12021
        {
            // Only a getter is declared and there is no backing field, so callers can read the
            // value but never assign it.
            get
            {
                // The result is returned directly rather than kept anywhere, so two reads of the
                // property make two separate calls to RC.GetStr.
                return RC.GetStr("RES_TOK_12021");
            }
        }

        public static System.String RES_TOK_12022
        {
            get
            {
                return RC.GetStr("RES_TOK_12022");
            }
        }

        public static System.String RES_TOK_12023
        {
            get
            {
                return RC.GetStr("RES_TOK_12023");
            }
        }

        public static System.String RES_TOK_12024
        {
            get
            {
                return RC.GetStr("RES_TOK_12024");
            }
        }

        public static System.String RES_TOK_12025
        {
            get
            {
                return RC.GetStr("RES_TOK_12025");
            }
        }

        public static System.String RES_TOK_12026
        {
            get
            {
                return RC.GetStr("RES_TOK_12026");
            }
        }

        public static System.String RES_TOK_12027
        {
            get
            {
                return RC.GetStr("RES_TOK_12027");
            }
        }

        public static System.String RES_TOK_12028
        {
            get
            {
                return RC.GetStr("RES_TOK_12028");
            }
        }

        public static System.String RES_TOK_12029
        {
            get
            {
                return RC.GetStr("RES_TOK_12029");
            }
        }

        /// <summary>
        /// RES_TOK_1203 falls between RES_TOK_12029 and RES_TOK_12030 because names are compared
        /// one character at a time. After the shared "1203", this name ends first, and a shorter
        /// prefix sorts before any longer name that extends it. Declaration order has no effect on
        /// behaviour; it only keeps the list easy to scan.
        /// </summary>
        public static System.String RES_TOK_1203
        {
            get
            {
                return RC.GetStr("RES_TOK_1203");
            }
        }

        public static System.String RES_TOK_12030
        {
            get
            {
                return RC.GetStr("RES_TOK_12030");
            }
        }

        public static System.String RES_TOK_12031
        {
            get
            {
                return RC.GetStr("RES_TOK_12031");
            }
        }

        public static System.String RES_TOK_12032
        {
            get
            {
                return RC.GetStr("RES_TOK_12032");
            }
        }

        public static System.String RES_TOK_12033
        {
            get
            {
                return RC.GetStr("RES_TOK_12033");
            }
        }

        public static System.String RES_TOK_12034
        {
            get
            {
                return RC.GetStr("RES_TOK_12034");
            }
        }

        public static System.String RES_TOK_12036
        {
            get
            {
                return RC.GetStr("RES_TOK_12036");
            }
        }

        public static System.String RES_TOK_12037
        {
            get
            {
                return RC.GetStr("RES_TOK_12037");
            }
        }

        public static System.String RES_TOK_12038
        {
            get
            {
                return RC.GetStr("RES_TOK_12038");
            }
        }

        public static System.String RES_TOK_12039
        {
            get
            {
                return RC.GetStr("RES_TOK_12039");
            }
        }

        /// <summary>
        /// The same ordering places RES_TOK_1204 after all the "1203…" names and directly before
        /// RES_TOK_12040, since "1204" is a prefix of "12040".
        /// </summary>
        public static System.String RES_TOK_1204
        {
            get
            {
                return RC.GetStr("RES_TOK_1204");
            }
        }

        public static System.String RES_TOK_12040
        {
            get
            {
                return RC.GetStr("RES_TOK_12040");
            }
        }

        public static System.String RES_TOK_12041
        {
            get
            {
                return RC.GetStr("RES_TOK_12041");
            }
        }

        public static System.String RES_TOK_12042
        {
            get
            {
                return RC.GetStr("RES_TOK_12042");
            }
        }

        public static System.String RES_TOK_12043
        {
            get
            {
                return RC.GetStr("RES_TOK_12043");
            }
        }

        public static System.String RES_TOK_12044
        {
            get
            {
                return RC.GetStr("RES_TOK_12044");
            }
        }

        public static System.String RES_TOK_12045
        {
            get
            {
                return RC.GetStr("RES_TOK_12045");
            }
        }

        public static System.String RES_TOK_12047
        {
            get
            {
                return RC.GetStr("RES_TOK_12047");
            }
        }

        public static System.String RES_TOK_12048
        {
            get
            {
                return RC.GetStr("RES_TOK_12048");
            }
        }

        public static System.String RES_TOK_12049
        {
            get
            {
                return RC.GetStr("RES_TOK_12049");
            }
        }

        public static System.String RES_TOK_1205
        {
            get
            {
                return RC.GetStr("RES_TOK_1205");
            }
        }

        public static System.String RES_TOK_12050
        {
            get
            {
                return RC.GetStr("RES_TOK_12050");
            }
        }

        public static System.String RES_TOK_12051
        {
            get
            {
                return RC.GetStr("RES_TOK_12051");
            }
        }

        public static System.String RES_TOK_12052
        {
            get
            {
                return RC.GetStr("RES_TOK_12052");
            }
        }

        public static System.String RES_TOK_12053
        {
            get
            {
                return RC.GetStr("RES_TOK_12053");
            }
        }

        public static System.String RES_TOK_12054
        {
            get
            {
                return RC.GetStr("RES_TOK_12054");
            }
        }

        public static System.String RES_TOK_12055
        {
            get
            {
                return RC.GetStr("RES_TOK_12055");
            }
        }

        public static System.String RES_TOK_12056
        {
            get
            {
                return RC.GetStr("RES_TOK_12056");
            }
        }

        public static System.String RES_TOK_12057
        {
            get
            {
                return RC.GetStr("RES_TOK_12057");
            }
        }

        public static System.String RES_TOK_12058
        {
            get
            {
                return RC.GetStr("RES_TOK_12058");
            }
        }

        public static System.String RES_TOK_12059
        {
            get
            {
                return RC.GetStr("RES_TOK_12059");
            }
        }

        public static System.String RES_TOK_1206
        {
            get
            {
                return RC.GetStr("RES_TOK_1206");
            }
        }

        public static System.String RES_TOK_12060
        {
            get
            {
                return RC.GetStr("RES_TOK_12060");
            }
        }

        public static System.String RES_TOK_12061
        {
            get
            {
                return RC.GetStr("RES_TOK_12061");
            }
        }

        public static System.String RES_TOK_12062
        {
            get
            {
                return RC.GetStr("RES_TOK_12062");
            }
        }

        public static System.String RES_TOK_12063
        {
            get
            {
                return RC.GetStr("RES_TOK_12063");
            }
        }

        public static System.String RES_TOK_12064
        {
            get
            {
                return RC.GetStr("RES_TOK_12064");
            }
        }

        public static System.String RES_TOK_12065
        {
            get
            {
                return RC.GetStr("RES_TOK_12065");
            }
        }

        public static System.String RES_TOK_12066
        {
            get
            {
                return RC.GetStr("RES_TOK_12066");
            }
        }

        public static System.String RES_TOK_12067
        {
            get
            {
                return RC.GetStr("RES_TOK_12067");
            }
        }

        public static System.String RES_TOK_12068
        {
            get
            {
                return RC.GetStr("RES_TOK_12068");
            }
        }

        public static System.String RES_TOK_12069
        {
            get
            {
                return RC.GetStr("RES_TOK_12069");
            }
        }

        public static System.String RES_TOK_1207
        {
            get
            {
                return RC.GetStr("RES_TOK_1207");
            }
        }

        public static System.String RES_TOK_12070
        {
            get
            {
                return RC.GetStr("RES_TOK_12070");
            }
        }

        public static System.String RES_TOK_12071
        {
            get
            {
                return RC.GetStr("RES_TOK_12071");
            }
        }

        public static System.String RES_TOK_12072
        {
            get
            {
                return RC.GetStr("RES_TOK_12072");
            }
        }

        public static System.String RES_TOK_12073
        {
            get
            {
                return RC.GetStr("RES_TOK_12073");
            }
        }

        public static System.String RES_TOK_12074
        {
            get
            {
                return RC.GetStr("RES_TOK_12074");
            }
        }

        public static System.String RES_TOK_12075
        {
            get
            {
                return RC.GetStr("RES_TOK_12075");
            }
        }

        public static System.String RES_TOK_12076
        {
            get
            {
                return RC.GetStr("RES_TOK_12076");
            }
        }

        public static System.String RES_TOK_12077
        {
            get
            {
                return RC.GetStr("RES_TOK_12077");
            }
        }

        public static System.String RES_TOK_12078
        {
            get
            {
                return RC.GetStr("RES_TOK_12078");
            }
        }

        public static System.String RES_TOK_12079
        {
            get
            {
                return RC.GetStr("RES_TOK_12079");
            }
        }

        public static System.String RES_TOK_1208
        {
            get
            {
                return RC.GetStr("RES_TOK_1208");
            }
        }

        public static System.String RES_TOK_12080
        {
            get
            {
                return RC.GetStr("RES_TOK_12080");
            }
        }

        public static System.String RES_TOK_12081
        {
            get
            {
                return RC.GetStr("RES_TOK_12081");
            }
        }

        public static System.String RES_TOK_12082
        {
            get
            {
                return RC.GetStr("RES_TOK_12082");
            }
        }

        public static System.String RES_TOK_12083
        {
            get
            {
                return RC.GetStr("RES_TOK_12083");
            }
        }

        public static System.String RES_TOK_12084
        {
            get
            {
                return RC.GetStr("RES_TOK_12084");
            }
        }

        public static System.String RES_TOK_12085
        {
            get
            {
                return RC.GetStr("RES_TOK_12085");
            }
        }

        public static System.String RES_TOK_12086
        {
            get
            {
                return RC.GetStr("RES_TOK_12086");
            }
        }

        public static System.String RES_TOK_12087
        {
            get
            {
                return RC.GetStr("RES_TOK_12087");
            }
        }

        public static System.String RES_TOK_12088
        {
            get
            {
                return RC.GetStr("RES_TOK_12088");
            }
        }

        public static System.String RES_TOK_12089
        {
            get
            {
                return RC.GetStr("RES_TOK_12089");
            }
        }

        public static System.String RES_TOK_1209
        {
            get
            {
                return RC.GetStr("RES_TOK_1209");
            }
        }

        public static System.String RES_TOK_12090
        {
            get
            {
                return RC.GetStr("RES_TOK_12090");
            }
        }

        public static System.String RES_TOK_12091
        {
            get
            {
                return RC.GetStr("RES_TOK_12091");
            }
        }

        public static System.String RES_TOK_12092
        {
            get
            {
                return RC.GetStr("RES_TOK_12092");
            }
        }

        public static System.String RES_TOK_12093
        {
            get
            {
                return RC.GetStr("RES_TOK_12093");
            }
        }

        public static System.String RES_TOK_12094
        {
            get
            {
                return RC.GetStr("RES_TOK_12094");
            }
        }

        public static System.String RES_TOK_12095
        {
            get
            {
                return RC.GetStr("RES_TOK_12095");
            }
        }

        public static System.String RES_TOK_12096
        {
            get
            {
                return RC.GetStr("RES_TOK_12096");
            }
        }

        public static System.String RES_TOK_12097
        {
            get
            {
                return RC.GetStr("RES_TOK_12097");
            }
        }

        public static System.String RES_TOK_12098
        {
            get
            {
                return RC.GetStr("RES_TOK_12098");
            }
        }

        public static System.String RES_TOK_12099
        {
            get
            {
                return RC.GetStr("RES_TOK_12099");
            }
        }

        /// <summary>
        /// RES_TOK_121 follows RES_TOK_12099 because "121" and "12099" first differ at the third
        /// digit, where '1' is greater than '0', so every "120…" name comes earlier. It then
        /// precedes RES_TOK_1210 as that name's shorter prefix.
        /// </summary>
        public static System.String RES_TOK_121
        {
            get
            {
                return RC.GetStr("RES_TOK_121");
            }
        }

        public static System.String RES_TOK_1210
        {
            get
            {
                return RC.GetStr("RES_TOK_1210");
            }
        }

        public static System.String RES_TOK_12100
        {
            get
            {
                return RC.GetStr("RES_TOK_12100");
            }
        }

        public static System.String RES_TOK_12101
        {
            get
            {
                return RC.GetStr("RES_TOK_12101");
            }
        }

        public static System.String RES_TOK_12102
        {
            get
            {
                return RC.GetStr("RES_TOK_12102");
            }
        }

        public static System.String RES_TOK_12103
        {
            get
            {
                return RC.GetStr("RES_TOK_12103");
            }
        }

        public static System.String RES_TOK_12104
        {
            get
            {
                return RC.GetStr("RES_TOK_12104");
            }
        }

        public static System.String RES_TOK_12105
        {
            get
            {
                return RC.GetStr("RES_TOK_12105");
            }
        }

        public static System.String RES_TOK_12106
        {
            get
            {
                return RC.GetStr("RES_TOK_12106");
            }
        }

        public static System.String RES_TOK_12107
        {
            get
            {
                return RC.GetStr("RES_TOK_12107");
            }
        }

        public static System.String RES_TOK_12108
        {
            get
            {
                return RC.GetStr("RES_TOK_12108");
            }
        }

        public static System.String RES_TOK_12109
        {
            get
            {
                return RC.GetStr("RES_TOK_12109");
            }
        }

        public static System.String RES_TOK_1211
        {
            get
            {
                return RC.GetStr("RES_TOK_1211");
            }
        }

        public static System.String RES_TOK_12110
        {
            get
            {
                return RC.GetStr("RES_TOK_12110");
            }
        }

        public static System.String RES_TOK_12111
        {
            get
            {
                return RC.GetStr("RES_TOK_12111");
            }
        }

        public static System.String RES_TOK_12112
        {
            get
            {
                return RC.GetStr("RES_TOK_12112");
            }
        }

        public static System.String RES_TOK_12113
        {
            get
            {
                return RC.GetStr("RES_TOK_12113");
            }
        }

        public static System.String RES_TOK_12114
        {
            get
            {
                return RC.GetStr("RES_TOK_12114");
            }
        }

        public static System.String RES_TOK_12115
        {
            get
            {
                return RC.GetStr("RES_TOK_12115");
            }
        }

        public static System.String RES_TOK_12116
        {
            get
            {
                return RC.GetStr("RES_TOK_12116");
            }
        }

        public static System.String RES_TOK_12117
        {
            get
            {
                return RC.GetStr("RES_TOK_12117");
            }
        }

        public static System.String RES_TOK_12118
        {
            get
            {
                return RC.GetStr("RES_TOK_12118");
            }
        }

        public static System.String RES_TOK_12119
        {
            get
            {
                return RC.GetStr("RES_TOK_12119");
            }
        }

        public static System.String RES_TOK_1212
        {
            get
            {
                return RC.GetStr("RES_TOK_1212");
            }
        }

        public static System.String RES_TOK_12120
        {
            get
            {
                return RC.GetStr("RES_TOK_12120");
            }
        }

        public static System.String RES_TOK_12121
        {
            get
            {
                return RC.GetStr("RES_TOK_12121");
            }
        }

        public static System.String RES_TOK_12122
        {
            get
            {
                return RC.GetStr("RES_TOK_12122");
            }
        }

        public static System.String RES_TOK_12123
        {
            get
            {
                return RC.GetStr("RES_TOK_12123");
            }
        }

        public static System.String RES_TOK_12124
        {
            get
            {
                return RC.GetStr("RES_TOK_12124");
            }
        }

        public static System.String RES_TOK_12125
        {
            get
            {
                return RC.GetStr("RES_TOK_12125");
            }
        }

        public static System.String RES_TOK_12126
        {
            get
            {
                return RC.GetStr("RES_TOK_12126");
            }
        }

        public static System.String RES_TOK_12127
        {
            get
            {
                return RC.GetStr("RES_TOK_12127");
            }
        }

        public static System.String RES_TOK_12128
        {
            get
            {
                return RC.GetStr("RES_TOK_12128");
            }
        }

        public static System.String RES_TOK_12129
        {
            get
            {
                return RC.GetStr("RES_TOK_12129");
            }
        }

        public static System.String RES_TOK_1213
        {
            get
            {
                return RC.GetStr("RES_TOK_1213");
            }
        }

        public static System.String RES_TOK_12130
        {
            get
            {
                return RC.GetStr("RES_TOK_12130");
            }
        }

        public static System.String RES_TOK_12131
        {
            get
            {
                return RC.GetStr("RES_TOK_12131");
            }
        }

        public static System.String RES_TOK_12132
        {
            get
            {
                return RC.GetStr("RES_TOK_12132");
            }
        }

        public static System.String RES_TOK_12133
        {
            get
            {
                return RC.GetStr("RES_TOK_12133");
            }
        }

        public static System.String RES_TOK_12134
        {
            get
            {
                return RC.GetStr("RES_TOK_12134");
            }
        }

        public static System.String RES_TOK_12135
        {
            get
            {
                return RC.GetStr("RES_TOK_12135");
            }
        }

        public static System.String RES_TOK_12136
        {
            get
            {
                return RC.GetStr("RES_TOK_12136");
            }
        }

        public static System.String RES_TOK_12137
        {
            get
            {
                return RC.GetStr("RES_TOK_12137");
            }
        }

        public static System.String RES_TOK_12138
        {
            get
            {
                return RC.GetStr("RES_TOK_12138");
            }
        }

        public static System.String RES_TOK_12139
        {
            get
            {
                return RC.GetStr("RES_TOK_12139");
            }
        }

        public static System.String RES_TOK_1214
        {
            get
            {
                return RC.GetStr("RES_TOK_1214");
            }
        }

        public static System.String RES_TOK_12140
        {
            get
            {
                return RC.GetStr("RES_TOK_12140");
            }
        }

        public static System.String RES_TOK_12141
        {
            get
            {
                return RC.GetStr("RES_TOK_12141");
            }
        }

        public static System.String RES_TOK_12142
        {
            get
            {
                return RC.GetStr("RES_TOK_12142");
            }
        }

        public static System.String RES_TOK_12143
        {
            get
            {
                return RC.GetStr("RES_TOK_12143");
            }
        }

        public static System.String RES_TOK_12144
        {
            get
            {
                return RC.GetStr("RES_TOK_12144");
            }
        }

        public static System.String RES_TOK_12145
        {
            get
            {
                return RC.GetStr("RES_TOK_12145");
            }
        }

        public static System.String RES_TOK_12146
        {
            get
            {
                return RC.GetStr("RES_TOK_12146");
            }
        }

        public static System.String RES_TOK_12147
        {
            get
            {
                return RC.GetStr("RES_TOK_12147");
            }
        }

        public static System.String RES_TOK_12148
        {
            get
            {
                return RC.GetStr("RES_TOK_12148");
            }
        }

        public static System.String RES_TOK_12149
        {
            get
            {
                return RC.GetStr("RES_TOK_12149");
            }
        }

        public static System.String RES_TOK_1215
        {
            get
            {
                return RC.GetStr("RES_TOK_1215");
            }
        }

        public static System.String RES_TOK_12150
        {
            get
            {
                return RC.GetStr("RES_TOK_12150");
            }
        }

        public static System.String RES_TOK_12151
        {
            get
            {
                return RC.GetStr("RES_TOK_12151");
            }
        }

        public static System.String RES_TOK_12152
        {
            get
            {
                return RC.GetStr("RES_TOK_12152");
            }
        }

        public static System.String RES_TOK_12153
        {
            get
            {
                return RC.GetStr("RES_TOK_12153");
            }
        }

        public static System.String RES_TOK_12154
        {
            get
            {
                return RC.GetStr("RES_TOK_12154");
            }
        }

        public static System.String RES_TOK_12155
        {
            get
            {
                return RC.GetStr("RES_TOK_12155");
            }
        }

        public static System.String RES_TOK_12156
        {
            get
            {
                return RC.GetStr("RES_TOK_12156");
            }
        }

        public static System.String RES_TOK_12157
        {
            get
            {
                return RC.GetStr("RES_TOK_12157");
            }
        }

        public static System.String RES_TOK_12158
        {
            get
            {
                return RC.GetStr("RES_TOK_12158");
            }
        }

        public static System.String RES_TOK_12159
        {
            get
            {
                return RC.GetStr("RES_TOK_12159");
            }
        }

        public static System.String RES_TOK_1216
        {
            get
            {
                return RC.GetStr("RES_TOK_1216");
            }
        }

        public static System.String RES_TOK_12160
        {
            get
            {
                return RC.GetStr("RES_TOK_12160");
            }
        }

        public static System.String RES_TOK_12161
        {
            get
            {
                return RC.GetStr("RES_TOK_12161");
            }
        }

        public static System.String RES_TOK_12162
        {
            get
            {
                return RC.GetStr("RES_TOK_12162");
            }
        }

        public static System.String RES_TOK_12163
        {
            get
            {
                return RC.GetStr("RES_TOK_12163");
            }
        }

        public static System.String RES_TOK_12164
        {
            get
            {
                return RC.GetStr("RES_TOK_12164");
            }
        }

        public static System.String RES_TOK_12165
        {
            get
            {
                return RC.GetStr("RES_TOK_12165");
            }
        }

        public static System.String RES_TOK_12166
        {
            get
            {
                return RC.GetStr("RES_TOK_12166");
            }
        }

        public static System.String RES_TOK_12167
        {
            get
            {
                return RC.GetStr("RES_TOK_12167");
            }
        }

        public static System.String RES_TOK_12168
        {
            get
            {
                return RC.GetStr("RES_TOK_12168");
            }
        }

        public static System.String RES_TOK_12169
        {
            get
            {
                return RC.GetStr("RES_TOK_12169");
            }
        }

        public static System.String RES_TOK_1217
        {
            get
            {
                return RC.GetStr("RES_TOK_1217");
            }
        }

        public static System.String RES_TOK_12170
        {
            get
            {
                return RC.GetStr("RES_TOK_12170");
            }
        }

        public static System.String RES_TOK_12171
        {
            get
            {
                return RC.GetStr("RES_TOK_12171");
            }
        }

        public static System.String RES_TOK_12172
        {
            get
            {
                return RC.GetStr("RES_TOK_12172");
            }
        }

        public static System.String RES_TOK_12173
        {
            get
            {
                return RC.GetStr("RES_TOK_12173");
            }
        }

        public static System.String RES_TOK_12174
        {
            get
            {
                return RC.GetStr("RES_TOK_12174");
            }
        }

        public static System.String RES_TOK_12175
        {
            get
            {
                return RC.GetStr("RES_TOK_12175");
            }
        }

        public static System.String RES_TOK_12176
        {
            get
            {
                return RC.GetStr("RES_TOK_12176");
            }
        }

        public static System.String RES_TOK_12177
        {
            get
            {
                return RC.GetStr("RES_TOK_12177");
            }
        }

        public static System.String RES_TOK_12178
        {
            get
            {
                return RC.GetStr("RES_TOK_12178");
            }
        }

        public static System.String RES_TOK_12179
        {
            get
            {
                return RC.GetStr("RES_TOK_12179");
            }
        }

        public static System.String RES_TOK_1218
        {
            get
            {
                return RC.GetStr("RES_TOK_1218");
            }
        }

        public static System.String RES_TOK_12180
        {
            get
            {
                return RC.GetStr("RES_TOK_12180");
            }
        }

        public static System.String RES_TOK_12181
        {
            get
            {
                return RC.GetStr("RES_TOK_12181");
            }
        }

        public static System.String RES_TOK_12182
        {
            get
            {
                return RC.GetStr("RES_TOK_12182");
            }
        }

        public static System.String RES_TOK_12183
        {
            get
            {
                return RC.GetStr("RES_TOK_12183");
            }
        }

        public static System.String RES_TOK_12184
        {
            get
            {
                return RC.GetStr("RES_TOK_12184");
            }
        }

        public static System.String RES_TOK_12185
        {
            get
            {
                return RC.GetStr("RES_TOK_12185");
            }
        }

        public static System.String RES_TOK_12186
        {
            get
            {
                return RC.GetStr("RES_TOK_12186");
            }
        }

        public static System.String RES_TOK_12187
        {
            get
            {
                return RC.GetStr("RES_TOK_12187");
            }
        }

        public static System.String RES_TOK_12188
        {
            get
            {
                return RC.GetStr("RES_TOK_12188");
            }
        }

        public static System.String RES_TOK_12189
        {
            get
            {
                return RC.GetStr("RES_TOK_12189");
            }
        }

        public static System.String RES_TOK_1219
        {
            get
            {
                return RC.GetStr("RES_TOK_1219");
            }
        }

        public static System.String RES_TOK_12190
        {
            get
            {
                return RC.GetStr("RES_TOK_12190");
            }
        }

        public static System.String RES_TOK_12191
        {
            get
            {
                return RC.GetStr("RES_TOK_12191");
            }
        }

        public static System.String RES_TOK_12192
        {
            get
            {
                return RC.GetStr("RES_TOK_12192");
            }
        }

        public static System.String RES_TOK_12193
        {
            get
            {
                return RC.GetStr("RES_TOK_12193");
            }
        }

        public static System.String RES_TOK_12194
        {
            get
            {
                return RC.GetStr("RES_TOK_12194");
            }
        }

        public static System.String RES_TOK_12195
        {
            get
            {
                return RC.GetStr("RES_TOK_12195");
            }
        }

        public static System.String RES_TOK_12196
        {
            get
            {
                return RC.GetStr("RES_TOK_12196");
            }
        }

        public static System.String RES_TOK_12197
        {
            get
            {
                return RC.GetStr("RES_TOK_12197");
            }
        }

        public static System.String RES_TOK_12198
        {
            get
            {
                return RC.GetStr("RES_TOK_12198");
            }
        }

        public static System.String RES_TOK_12199
        {
            get
            {
                return RC.GetStr("RES_TOK_12199");
            }
        }

        /// <summary>
        /// RES_TOK_122 comes after every "121…" name and before RES_TOK_1220 for the same reason:
        /// the third digit '2' outranks '1', and the shorter prefix sorts first.
        /// </summary>
        public static System.String RES_TOK_122
        {
            get
            {
                return RC.GetStr("RES_TOK_122");
            }
        }

        public static System.String RES_TOK_1220
        {
            get
            {
                return RC.GetStr("RES_TOK_1220");
            }
        }

        public static System.String RES_TOK_12200
        {
            get
            {
                return RC.GetStr("RES_TOK_12200");
            }
        }

        public static System.String RES_TOK_12201
        {
            get
            {
                return RC.GetStr("RES_TOK_12201");
            }
        }

        public static System.String RES_TOK_12202
        {
            get
            {
                return RC.GetStr("RES_TOK_12202");
            }
        }

        public static System.String RES_TOK_12203
        {
            get
            {
                return RC.GetStr("RES_TOK_12203");
            }
        }

        public static System.String RES_TOK_12204
        {
            get
            {
                return RC.GetStr("RES_TOK_12204");
            }
        }

        public static System.String RES_TOK_12205
        {
            get
            {
                return RC.GetStr("RES_TOK_12205");
            }
        }

        public static System.String RES_TOK_12206
        {
            get
            {
                return RC.GetStr("RES_TOK_12206");
            }
        }

        public static System.String RES_TOK_12207
        {
            get
            {
                return RC.GetStr("RES_TOK_12207");
            }
        }

        public static System.String RES_TOK_12208
        {
            get
            {
                return RC.GetStr("RES_TOK_12208");
            }
        }

        public static System.String RES_TOK_12209
        {
            get
            {
                return RC.GetStr("RES_TOK_12209");
            }
        }

        public static System.String RES_TOK_1221
        {
            get
            {
                return RC.GetStr("RES_TOK_1221");
            }
        }

        public static System.String RES_TOK_12210
        {
            get
            {
                return RC.GetStr("RES_TOK_12210");
            }
        }

        public static System.String RES_TOK_12211
        {
            get
            {
                return RC.GetStr("RES_TOK_12211");
            }
        }

        public static System.String RES_TOK_12212
        {
            get
            {
                return RC.GetStr("RES_TOK_12212");
            }
        }

        public static System.String RES_TOK_12213
        {
            get
            {
                return RC.GetStr("RES_TOK_12213");
            }
        }

        public static System.String RES_TOK_12214
        {
            get
            {
                return RC.GetStr("RES_TOK_12214");
            }
        }

        public static System.String RES_TOK_12215
        {
            get
            {
                return RC.GetStr("RES_TOK_12215");
            }
        }

        public static System.String RES_TOK_12216
        {
            get
            {
                return RC.GetStr("RES_TOK_12216");
            }
        }

        public static System.String RES_TOK_12217
        {
            get
            {
                return RC.GetStr("RES_TOK_12217");
            }
        }

        public static System.String RES_TOK_12218
        {
            get
            {
                return RC.GetStr("RES_TOK_12218");
            }
        }

        public static System.String RES_TOK_12219
        {
            get
            {
                return RC.GetStr("RES_TOK_12219");
            }
        }

        public static System.String RES_TOK_1222
        {
            get
            {
                return RC.GetStr("RES_TOK_1222");
            }
        }

        public static System.String RES_TOK_12220
        {
            get
            {
                return RC.GetStr("RES_TOK_12220");
            }
        }

        public static System.String RES_TOK_12221
        {
            get
            {
                return RC.GetStr("RES_TOK_12221");
            }
        }

        public static System.String RES_TOK_12222
        {
            get
            {
                return RC.GetStr("RES_TOK_12222");
            }
        }

        public static System.String RES_TOK_12223
        {
            get
            {
                return RC.GetStr("RES_TOK_12223");
            }
        }

        public static System.String RES_TOK_12224
        {
            get
            {
                return RC.GetStr("RES_TOK_12224");
            }
        }

        public static System.String RES_TOK_12226
        {
            get
            {
                return RC.GetStr("RES_TOK_12226");
            }
        }

        public static System.String RES_TOK_12228
        {
            get
            {
                return RC.GetStr("RES_TOK_12228");
            }
        }

        public static System.String RES_TOK_12229
        {
            get
            {
                return RC.GetStr("RES_TOK_12229");
            }
        }

        public static System.String RES_TOK_1223
        {
            get
            {
                return RC.GetStr("RES_TOK_1223");
            }
        }

        public static System.String RES_TOK_12230
        {
            get
            {
                return RC.GetStr("RES_TOK_12230");
            }
        }

        public static System.String RES_TOK_12231
        {
            get
            {
                return RC.GetStr("RES_TOK_12231");
            }
        }

        public static System.String RES_TOK_12232
        {
            get
            {
                return RC.GetStr("RES_TOK_12232");
            }
        }

        public static System.String RES_TOK_12233
        {
            get
            {
                return RC.GetStr("RES_TOK_12233");
            }
        }

        public static System.String RES_TOK_12234
        {
            get
            {
                return RC.GetStr("RES_TOK_12234");
            }
        }

        public static System.String RES_TOK_12235
        {
            get
            {
                return RC.GetStr("RES_TOK_12235");
            }
        }

        public static System.String RES_TOK_12236
        {
            get
            {
                return RC.GetStr("RES_TOK_12236");
            }
        }

        public static System.String RES_TOK_12237
        {
            get
            {
                return RC.GetStr("RES_TOK_12237");
            }
        }

        public static System.String RES_TOK_12238
        {
            get
            {
                return RC.GetStr("RES_TOK_12238");
            }
        }

        public static System.String RES_TOK_12239
        {
            get
            {
                return RC.GetStr("RES_TOK_12239");
            }
        }

        public static System.String RES_TOK_1224
        {
            get
            {
                return RC.GetStr("RES_TOK_1224");
            }
        }

        public static System.String RES_TOK_12240
        {
            get
            {
                return RC.GetStr("RES_TOK_12240");
            }
        }

        public static System.String RES_TOK_12241
        {
            get
            {
                return RC.GetStr("RES_TOK_12241");
            }
        }

        public static System.String RES_TOK_12242
        {
            get
            {
                return RC.GetStr("RES_TOK_12242");
            }
        }

        public static System.String RES_TOK_12243
        {
            get
            {
                return RC.GetStr("RES_TOK_12243");
            }
        }

        public static System.String RES_TOK_12244
        {
            get
            {
                return RC.GetStr("RES_TOK_12244");
            }
        }

        public static System.String RES_TOK_12245
        {
            get
            {
                return RC.GetStr("RES_TOK_12245");
            }
        }

        public static System.String RES_TOK_12246
        {
            get
            {
                return RC.GetStr("RES_TOK_12246");
            }
        }

        public static System.String RES_TOK_12247
        {
            get
            {
                return RC.GetStr("RES_TOK_12247");
            }
        }

        public static System.String RES_TOK_12248
        {
            get
            {
                return RC.GetStr("RES_TOK_12248");
            }
        }

        public static System.String RES_TOK_12249
        {
            get
            {
                return RC.GetStr("RES_TOK_12249");
            }
        }

        public static System.String RES_TOK_1225
        {
            get
            {
                return RC.GetStr("RES_TOK_1225");
            }
        }

        public static System.String RES_TOK_12250
        {
            get
            {
                return RC.GetStr("RES_TOK_12250");
            }
        }

        public static System.String RES_TOK_12251
        {
            get
            {
                return RC.GetStr("RES_TOK_12251");
            }
        }

        public static System.String RES_TOK_12252
        {
            get
            {
                return RC.GetStr("RES_TOK_12252");
            }
        }

        public static System.String RES_TOK_12253
        {
            get
            {
                return RC.GetStr("RES_TOK_12253");
            }
        }

        public static System.String RES_TOK_12254
        {
            get
            {
                return RC.GetStr("RES_TOK_12254");
            }
        }

        public static System.String RES_TOK_12255
        {
            get
            {
                return RC.GetStr("RES_TOK_12255");
            }
        }

        public static System.String RES_TOK_12256
        {
            get
            {
                return RC.GetStr("RES_TOK_12256");
            }
        }

        public static System.String RES_TOK_12257
        {
            get
            {
                return RC.GetStr("RES_TOK_12257");
            }
        }

        public static System.String RES_TOK_12258
        {
            get
            {
                return RC.GetStr("RES_TOK_12258");
            }
        }

        public static System.String RES_TOK_12259
        {
            get
            {
                return RC.GetStr("RES_TOK_12259");
            }
        }

        public static System.String RES_TOK_1226
        {
            get
            {
                return RC.GetStr("RES_TOK_1226");
            }
        }

        public static System.String RES_TOK_12260
        {
            get
            {
                return RC.GetStr("RES_TOK_12260");
            }
        }

        public static System.String RES_TOK_12261
        {
            get
            {
                return RC.GetStr("RES_TOK_12261");
            }
        }

        public static System.String RES_TOK_12262
        {
            get
            {
                return RC.GetStr("RES_TOK_12262");
            }
        }

        public static System.String RES_TOK_12263
        {
            get
            {
                return RC.GetStr("RES_TOK_12263");
            }
        }

        public static System.String RES_TOK_12264
        {
            get
            {
                return RC.GetStr("RES_TOK_12264");
            }
        }

        public static System.String RES_TOK_12265
        {
            get
            {
                return RC.GetStr("RES_TOK_12265");
            }
        }

        public static System.String RES_TOK_12266
        {
            get
            {
                return RC.GetStr("RES_TOK_12266");
            }
        }

        public static System.String RES_TOK_12267
        {
            get
            {
                return RC.GetStr("RES_TOK_12267");
            }
        }

        public static System.String RES_TOK_12268
        {
            get
            {
                return RC.GetStr("RES_TOK_12268");
            }
        }

        public static System.String RES_TOK_12269
        {
            get
            {
                return RC.GetStr("RES_TOK_12269");
            }
        }

        public static System.String RES_TOK_1227
        {
            get
            {
                return RC.GetStr("RES_TOK_1227");
            }
        }

        public static System.String RES_TOK_12270
        {
            get
            {
                return RC.GetStr("RES_TOK_12270");
            }
        }

        public static System.String RES_TOK_12271
        {
            get
            {
                return RC.GetStr("RES_TOK_12271");
            }
        }

        public static System.String RES_TOK_12272
        {
            get
            {
                return RC.GetStr("RES_TOK_12272");
            }
        }

        public static System.String RES_TOK_12273
        {
            get
            {
                return RC.GetStr("RES_TOK_12273");
            }
        }

        public static System.String RES_TOK_12274
        {
            get
            {
                return RC.GetStr("RES_TOK_12274");
            }
        }

        public static System.String RES_TOK_12275
        {
            get
            {
                return RC.GetStr("RES_TOK_12275");
            }
        }

        public static System.String RES_TOK_12276
        {
            get
            {
                return RC.GetStr("RES_TOK_12276");
            }
        }

        public static System.String RES_TOK_12277
        {
            get
            {
                return RC.GetStr("RES_TOK_12277");
            }
        }

        public static System.String RES_TOK_12278
        {
            get
            {
                return RC.GetStr("RES_TOK_12278");
            }
        }

        /// <summary>
        /// Under this character ordering RES_TOK_12279 is the highest name in the block. A name
        /// such as RES_TOK_1228 would sort after it.
        /// </summary>
        public static System.String RES_TOK_12279
        {
            get
            {
                return RC.GetStr("RES_TOK_12279");
            }
        }
    }
}
