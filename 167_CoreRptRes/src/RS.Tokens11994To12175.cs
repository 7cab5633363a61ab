/*
 * Exposes a run of read-only string properties on the static partial class RS, so callers read
 * them as RS.RES_TOK_n with no instance. Each property passes a fixed string literal, spelled the
 * same as its own name, to RC.GetStr and returns whatever that call gives back. The properties
 * keep no state of their own and need no call order among themselves. Because every getter is
 * expression-bodied, each read makes a fresh call to RC.GetStr rather than returning a stored
 * value.
 */
using System;
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {

        /// <summary>
        /// Every member below has the same two-line shape: the NotNull attribute, then a getter
        /// whose string literal must match the property name. The literal is written separately
        /// from the name, so renaming the property, or editing the literal, still compiles but
        /// changes which key is passed to RC.GetStr.
        /// </summary>
        [NotNull]
        public static String RES_TOK_11994 => RC.GetStr("RES_TOK_11994");

        [NotNull]
        public static String RES_TOK_11995 => RC.GetStr("RES_TOK_11995");

        [NotNull]
        public static String RES_TOK_11996 => RC.GetStr("RES_TOK_11996");

        [NotNull]
        public static String RES_TOK_11997 => RC.GetStr("RES_TOK_11997");

        [NotNull]
        public static String RES_TOK_11998 => RC.GetStr("RES_TOK_11998");

        [NotNull]
        public static String RES_TOK_11999 => RC.GetStr("RES_TOK_11999");

        /// <summary>
        /// Entries are not in numeric order: RES_TOK_12 sits between RES_TOK_11999 and RES_TOK_120,
        /// and short names such as RES_TOK_1201 sit among the five-digit ones. Find or add an entry
        /// by searching for its name, not by counting positions.
        /// </summary>
        [NotNull]
        public static String RES_TOK_12 => RC.GetStr("RES_TOK_12");

        [NotNull]
        public static String RES_TOK_120 => RC.GetStr("RES_TOK_120");

        [NotNull]
        public static String RES_TOK_1200 => RC.GetStr("RES_TOK_1200");

        [NotNull]
        public static String RES_TOK_12000 => RC.GetStr("RES_TOK_12000");

        [NotNull]
        public static String RES_TOK_12001 => RC.GetStr("RES_TOK_12001");

        [NotNull]
        public static String RES_TOK_12002 => RC.GetStr("RES_TOK_12002");

        [NotNull]
        public static String RES_TOK_12003 => RC.GetStr("RES_TOK_12003");

        [NotNull]
        public static String RES_TOK_12004 => RC.GetStr("RES_TOK_12004");

        [NotNull]
        public static String RES_TOK_12005 => RC.GetStr("RES_TOK_12005");

        [NotNull]
        public static String RES_TOK_12006 => RC.GetStr("RES_TOK_12006");

        [NotNull]
        public static String RES_TOK_12007 => RC.GetStr("RES_TOK_12007");

        [NotNull]
        public static String RES_TOK_12008 => RC.GetStr("RES_TOK_12008");

        [NotNull]
        public static String RES_TOK_12009 => RC.GetStr("RES_TOK_12009");

        [NotNull]
        public static String RES_TOK_1201 => RC.GetStr("RES_TOK_1201");

        [NotNull]
        public static String RES_TOK_12010 => RC.GetStr("RES_TOK_12010");

        [NotNull]
        public static String RES_TOK_12011 => RC.GetStr("RES_TOK_12011");

        [NotNull]
        public static String RES_TOK_12012 => RC.GetStr("RES_TOK_12012");

        [NotNull]
        public static String RES_TOK_12013 => RC.GetStr("RES_TOK_12013");

        [NotNull]
        public static String RES_TOK_12014 => RC.GetStr("RES_TOK_12014");

        [NotNull]
        public static String RES_TOK_12015 => RC.GetStr("RES_TOK_12015");

        [NotNull]
        public static String RES_TOK_12016 => RC.GetStr("RES_TOK_12016");

        [NotNull]
        public static String RES_TOK_12017 => RC.GetStr("RES_TOK_12017");

        [NotNull]
        public static String RES_TOK_12018 => RC.GetStr("RES_TOK_12018");

        [NotNull]
        public static String RES_TOK_12019 => RC.GetStr("RES_TOK_12019");

        [NotNull]
        public static String RES_TOK_1202 => RC.GetStr("RES_TOK_1202");

        [NotNull]
        public static String RES_TOK_12020 => RC.GetStr("RES_TOK_12020");

        [NotNull]
        public static String RES_TOK_12021 => RC.GetStr("RES_TOK_12021");

        [NotNull]
        public static String RES_TOK_12022 => RC.GetStr("RES_TOK_12022");

        [NotNull]
        public static String RES_TOK_12023 => RC.GetStr("RES_TOK_12023");

        [NotNull]
        public static String RES_TOK_12024 => RC.GetStr("RES_TOK_12024");

        [NotNull]
        public static String RES_TOK_12025 => RC.GetStr("RES_TOK_12025");

        [NotNull]
        public static String RES_TOK_12026 => RC.GetStr("RES_TOK_12026");

        [NotNull]
        public static String RES_TOK_12027 => RC.GetStr("RES_TOK_12027");

        [NotNull]
        public static String RES_TOK_12028 => RC.GetStr("RES_TOK_12028");

        [NotNull]
        public static String RES_TOK_12029 => RC.GetStr("RES_TOK_12029");

        [NotNull]
        public static String RES_TOK_1203 => RC.GetStr("RES_TOK_1203");

        [NotNull]
        public static String RES_TOK_12030 => RC.GetStr("RES_TOK_12030");

        [NotNull]
        public static String RES_TOK_12031 => RC.GetStr("RES_TOK_12031");

        [NotNull]
        public static String RES_TOK_12032 => RC.GetStr("RES_TOK_12032");

        [NotNull]
        public static String RES_TOK_12033 => RC.GetStr("RES_TOK_12033");

        [NotNull]
        public static String RES_TOK_12034 => RC.GetStr("RES_TOK_12034");

        [NotNull]
        public static String RES_TOK_12036 => RC.GetStr("RES_TOK_12036");

        [NotNull]
        public static String RES_TOK_12037 => RC.GetStr("RES_TOK_12037");

        [NotNull]
        public static String RES_TOK_12038 => RC.GetStr("RES_TOK_12038");

        [NotNull]
        public static String RES_TOK_12039 => RC.GetStr("RES_TOK_12039");

        [NotNull]
        public static String RES_TOK_1204 => RC.GetStr("RES_TOK_1204");

        [NotNull]
        public static String RES_TOK_12040 => RC.GetStr("RES_TOK_12040");

        [NotNull]
        public static String RES_TOK_12041 => RC.GetStr("RES_TOK_12041");

        [NotNull]
        public static String RES_TOK_12042 => RC.GetStr("RES_TOK_12042");

        [NotNull]
        public static String RES_TOK_12043 => RC.GetStr("RES_TOK_12043");

        [NotNull]
        public static String RES_TOK_12044 => RC.GetStr("RES_TOK_12044");

        [NotNull]
        public static String RES_TOK_12045 => RC.GetStr("RES_TOK_12045");

        [NotNull]
        public static String RES_TOK_12047 => RC.GetStr("RES_TOK_12047");

        [NotNull]
        public static String RES_TOK_12048 => RC.GetStr("RES_TOK_12048");

        [NotNull]
        public static String RES_TOK_12049 => RC.GetStr("RES_TOK_12049");

        [NotNull]
        public static String RES_TOK_1205 => RC.GetStr("RES_TOK_1205");

        [NotNull]
        public static String RES_TOK_12050 => RC.GetStr("RES_TOK_12050");

        [NotNull]
        public static String RES_TOK_12051 => RC.GetStr("RES_TOK_12051");

        [NotNull]
        public static String RES_TOK_12052 => RC.GetStr("RES_TOK_12052");

        [NotNull]
        public static String RES_TOK_12053 => RC.GetStr("RES_TOK_12053");

        [NotNull]
        public static String RES_TOK_12054 => RC.GetStr("RES_TOK_12054");

        [NotNull]
        public static String RES_TOK_12055 => RC.GetStr("RES_TOK_12055");

        [NotNull]
        public static String RES_TOK_12056 => RC.GetStr("RES_TOK_12056");

        [NotNull]
        public static String RES_TOK_12057 => RC.GetStr("RES_TOK_12057");

        [NotNull]
        public static String RES_TOK_12058 => RC.GetStr("RES_TOK_12058");

        [NotNull]
        public static String RES_TOK_12059 => RC.GetStr("RES_TOK_12059");

        [NotNull]
        public static String RES_TOK_1206 => RC.GetStr("RES_TOK_1206");

        [NotNull]
        public static String RES_TOK_12060 => RC.GetStr("RES_TOK_12060");

        [NotNull]
        public static String RES_TOK_12061 => RC.GetStr("RES_TOK_12061");

        [NotNull]
        public static String RES_TOK_12062 => RC.GetStr("RES_TOK_12062");

        [NotNull]
        public static String RES_TOK_12063 => RC.GetStr("RES_TOK_12063");

        [NotNull]
        public static String RES_TOK_12064 => RC.GetStr("RES_TOK_12064");

        [NotNull]
        public static String RES_TOK_12065 => RC.GetStr("RES_TOK_12065");

        [NotNull]
        public static String RES_TOK_12066 => RC.GetStr("RES_TOK_12066");

        [NotNull]
        public static String RES_TOK_12067 => RC.GetStr("RES_TOK_12067");

        [NotNull]
        public static String RES_TOK_12068 => RC.GetStr("RES_TOK_12068");

        [NotNull]
        public static String RES_TOK_12069 => RC.GetStr("RES_TOK_12069");

        [NotNull]
        public static String RES_TOK_1207 => RC.GetStr("RES_TOK_1207");

        [NotNull]
        public static String RES_TOK_12070 => RC.GetStr("RES_TOK_12070");

        [NotNull]
        public static String RES_TOK_12071 => RC.GetStr("RES_TOK_12071");

        [NotNull]
        public static String RES_TOK_12072 => RC.GetStr("RES_TOK_12072");

        [NotNull]
        public static String RES_TOK_12073 => RC.GetStr("RES_TOK_12073");

        [NotNull]
        public static String RES_TOK_12074 => RC.GetStr("RES_TOK_12074");

        [NotNull]
        public static String RES_TOK_12075 => RC.GetStr("RES_TOK_12075");

        [NotNull]
        public static String RES_TOK_12076 => RC.GetStr("RES_TOK_12076");

        [NotNull]
        public static String RES_TOK_12077 => RC.GetStr("RES_TOK_12077");

        [NotNull]
        public static String RES_TOK_12078 => RC.GetStr("RES_TOK_12078");

        [NotNull]
        public static String RES_TOK_12079 => RC.GetStr("RES_TOK_12079");

        [NotNull]
        public static String RES_TOK_1208 => RC.GetStr("RES_TOK_1208");

        [NotNull]
        public static String RES_TOK_12080 => RC.GetStr("RES_TOK_12080");

        [NotNull]
        public static String RES_TOK_12081 => RC.GetStr("RES_TOK_12081");

        [NotNull]
        public static String RES_TOK_12082 => RC.GetStr("RES_TOK_12082");

        [NotNull]
        public static String RES_TOK_12083 => RC.GetStr("RES_TOK_12083");

        [NotNull]
        public static String RES_TOK_12084 => RC.GetStr("RES_TOK_12084");

        [NotNull]
        public static String RES_TOK_12085 => RC.GetStr("RES_TOK_12085");

        [NotNull]
        public static String RES_TOK_12086 => RC.GetStr("RES_TOK_12086");

        [NotNull]
        public static String RES_TOK_12087 => RC.GetStr("RES_TOK_12087");

        [NotNull]
        public static String RES_TOK_12088 => RC.GetStr("RES_TOK_12088");

        [NotNull]
        public static String RES_TOK_12089 => RC.GetStr("RES_TOK_12089");

        [NotNull]
        public static String RES_TOK_1209 => RC.GetStr("RES_TOK_1209");

        [NotNull]
        public static String RES_TOK_12090 => RC.GetStr("RES_TOK_12090");

        [NotNull]
        public static String RES_TOK_12091 => RC.GetStr("RES_TOK_12091");

        [NotNull]
        public static String RES_TOK_12092 => RC.GetStr("RES_TOK_12092");

        [NotNull]
        public static String RES_TOK_12093 => RC.GetStr("RES_TOK_12093");

        [NotNull]
        public static String RES_TOK_12094 => RC.GetStr("RES_TOK_12094");

        [NotNull]
        public static String RES_TOK_12095 => RC.GetStr("RES_TOK_12095");

        [NotNull]
        public static String RES_TOK_12096 => RC.GetStr("RES_TOK_12096");

        [NotNull]
        public static String RES_TOK_12097 => RC.GetStr("RES_TOK_12097");

        [NotNull]
        public static String RES_TOK_12098 => RC.GetStr("RES_TOK_12098");

        [NotNull]
        public static String RES_TOK_12099 => RC.GetStr("RES_TOK_12099");

        [NotNull]
        public static String RES_TOK_121 => RC.GetStr("RES_TOK_121");

        [NotNull]
        public static String RES_TOK_12100 => RC.GetStr("RES_TOK_12100");

        [NotNull]
        public static String RES_TOK_12101 => RC.GetStr("RES_TOK_12101");

        [NotNull]
        public static String RES_TOK_12102 => RC.GetStr("RES_TOK_12102");

        [NotNull]
        public static String RES_TOK_12103 => RC.GetStr("RES_TOK_12103");

        [NotNull]
        public static String RES_TOK_12104 => RC.GetStr("RES_TOK_12104");

        [NotNull]
        public static String RES_TOK_12105 => RC.GetStr("RES_TOK_12105");

        [NotNull]
        public static String RES_TOK_12106 => RC.GetStr("RES_TOK_12106");

        [NotNull]
        public static String RES_TOK_12107 => RC.GetStr("RES_TOK_12107");

        [NotNull]
        public static String RES_TOK_12108 => RC.GetStr("RES_TOK_12108");

        [NotNull]
        public static String RES_TOK_12109 => RC.GetStr("RES_TOK_12109");

        [NotNull]
        public static String RES_TOK_1210 => RC.GetStr("RES_TOK_1210");

        [NotNull]
        public static String RES_TOK_1211 => RC.GetStr("RES_TOK_1211");

        [NotNull]
        public static String RES_TOK_12110 => RC.GetStr("RES_TOK_12110");

        [NotNull]
        public static String RES_TOK_12111 => RC.GetStr("RES_TOK_12111");

        [NotNull]
        public static String RES_TOK_12112 => RC.GetStr("RES_TOK_12112");

        [NotNull]
        public static String RES_TOK_12113 => RC.GetStr("RES_TOK_12113");

        [NotNull]
        public static String RES_TOK_12114 => RC.GetStr("RES_TOK_12114");

        [NotNull]
        public static String RES_TOK_12115 => RC.GetStr("RES_TOK_12115");

        [NotNull]
        public static String RES_TOK_12116 => RC.GetStr("RES_TOK_12116");

        [NotNull]
        public static String RES_TOK_12117 => RC.GetStr("RES_TOK_12117");

        [NotNull]
        public static String RES_TOK_12118 => RC.GetStr("RES_TOK_12118");

        [NotNull]
        public static String RES_TOK_12119 => RC.GetStr("RES_TOK_12119");

        [NotNull]
        public static String RES_TOK_1212 => RC.GetStr("RES_TOK_1212");

        [NotNull]
        public static String RES_TOK_12120 => RC.GetStr("RES_TOK_12120");

        [NotNull]
        public static String RES_TOK_12121 => RC.GetStr("RES_TOK_12121");

        [NotNull]
        public static String RES_TOK_12122 => RC.GetStr("RES_TOK_12122");

        [NotNull]
        public static String RES_TOK_12123 => RC.GetStr("RES_TOK_12123");

        [NotNull]
        public static String RES_TOK_12124 => RC.GetStr("RES_TOK_12124");

        [NotNull]
        public static String RES_TOK_12125 => RC.GetStr("RES_TOK_12125");

        [NotNull]
        public static String RES_TOK_12126 => RC.GetStr("RES_TOK_12126");

        [NotNull]
        public static String RES_TOK_12127 => RC.GetStr("RES_TOK_12127");

        [NotNull]
        public static String RES_TOK_12128 => RC.GetStr("RES_TOK_12128");

        [NotNull]
        public static String RES_TOK_12129 => RC.GetStr("RES_TOK_12129");

        [NotNull]
        public static String RES_TOK_1213 => RC.GetStr("RES_TOK_1213");

        [NotNull]
        public static String RES_TOK_12130 => RC.GetStr("RES_TOK_12130");

        [NotNull]
        public static String RES_TOK_12131 => RC.GetStr("RES_TOK_12131");

        [NotNull]
        public static String RES_TOK_12132 => RC.GetStr("RES_TOK_12132");

        [NotNull]
        public static String RES_TOK_12133 => RC.GetStr("RES_TOK_12133");

        [NotNull]
        public static String RES_TOK_12134 => RC.GetStr("RES_TOK_12134");

        [NotNull]
        public static String RES_TOK_12135 => RC.GetStr("RES_TOK_12135");

        [NotNull]
        public static String RES_TOK_12136 => RC.GetStr("RES_TOK_12136");

        [NotNull]
        public static String RES_TOK_12137 => RC.GetStr("RES_TOK_12137");

        [NotNull]
        public static String RES_TOK_12138 => RC.GetStr("RES_TOK_12138");

        [NotNull]
        public static String RES_TOK_12139 => RC.GetStr("RES_TOK_12139");

        [NotNull]
        public static String RES_TOK_1214 => RC.GetStr("RES_TOK_1214");

        [NotNull]
        public static String RES_TOK_12140 => RC.GetStr("RES_TOK_12140");

        [NotNull]
        public static String RES_TOK_12141 => RC.GetStr("RES_TOK_12141");

        [NotNull]
        public static String RES_TOK_12142 => RC.GetStr("RES_TOK_12142");

        [NotNull]
        public static String RES_TOK_12143 => RC.GetStr("RES_TOK_12143");

        [NotNull]
        public static String RES_TOK_12144 => RC.GetStr("RES_TOK_12144");

        [NotNull]
        public static String RES_TOK_12145 => RC.GetStr("RES_TOK_12145");

        [NotNull]
        public static String RES_TOK_12146 => RC.GetStr("RES_TOK_12146");

        [NotNull]
        public static String RES_TOK_12147 => RC.GetStr("RES_TOK_12147");

        [NotNull]
        public static String RES_TOK_12148 => RC.GetStr("RES_TOK_12148");

        [NotNull]
        public static String RES_TOK_12149 => RC.GetStr("RES_TOK_12149");

        [NotNull]
        public static String RES_TOK_1215 => RC.GetStr("RES_TOK_1215");

        [NotNull]
        public static String RES_TOK_12150 => RC.GetStr("RES_TOK_12150");

        [NotNull]
        public static String RES_TOK_12151 => RC.GetStr("RES_TOK_12151");

        [NotNull]
        public static String RES_TOK_12152 => RC.GetStr("RES_TOK_12152");

        [NotNull]
        public static String RES_TOK_12153 => RC.GetStr("RES_TOK_12153");

        [NotNull]
        public static String RES_TOK_12154 => RC.GetStr("RES_TOK_12154");

        [NotNull]
        public static String RES_TOK_12155 => RC.GetStr("RES_TOK_12155");

        [NotNull]
        public static String RES_TOK_12156 => RC.GetStr("RES_TOK_12156");

        [NotNull]
        public static String RES_TOK_12157 => RC.GetStr("RES_TOK_12157");

        [NotNull]
        public static String RES_TOK_12158 => RC.GetStr("RES_TOK_12158");

        [NotNull]
        public static String RES_TOK_12159 => RC.GetStr("RES_TOK_12159");

        [NotNull]
        public static String RES_TOK_1216 => RC.GetStr("RES_TOK_1216");

        [NotNull]
        public static String RES_TOK_12160 => RC.GetStr("RES_TOK_12160");

        [NotNull]
        public static String RES_TOK_12161 => RC.GetStr("RES_TOK_12161");

        [NotNull]
        public static String RES_TOK_12162 => RC.GetStr("RES_TOK_12162");

        [NotNull]
        public static String RES_TOK_12163 => RC.GetStr("RES_TOK_12163");

        [NotNull]
        public static String RES_TOK_12164 => RC.GetStr("RES_TOK_12164");

        [NotNull]
        public static String RES_TOK_12165 => RC.GetStr("RES_TOK_12165");

        [NotNull]
        public static String RES_TOK_12166 => RC.GetStr("RES_TOK_12166");

        [NotNull]
        public static String RES_TOK_12167 => RC.GetStr("RES_TOK_12167");

        [NotNull]
        public static String RES_TOK_12168 => RC.GetStr("RES_TOK_12168");

        [NotNull]
        public static String RES_TOK_12169 => RC.GetStr("RES_TOK_12169");

        [NotNull]
        public static String RES_TOK_1217 => RC.GetStr("RES_TOK_1217");

        [NotNull]
        public static String RES_TOK_12170 => RC.GetStr("RES_TOK_12170");

        [NotNull]
        public static String RES_TOK_12171 => RC.GetStr("RES_TOK_12171");

        [NotNull]
        public static String RES_TOK_12172 => RC.GetStr("RES_TOK_12172");

        [NotNull]
        public static String RES_TOK_12173 => RC.GetStr("RES_TOK_12173");

        [NotNull]
        public static String RES_TOK_12174 => RC.GetStr("RES_TOK_12174");

        /// <summary>
        /// A new entry needs the same attribute and a literal that matches its name, since the
        /// getter sends that literal to RC.GetStr unchanged.
        /// </summary>
        [NotNull]
        public static String RES_TOK_12175 => RC.GetStr("RES_TOK_12175");

    }
}
