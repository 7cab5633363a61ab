/*
 * Gives callers get-only static string properties on the partial class RS, and each getter passes
 * a string literal equal to its own property name to RC.GetStr and returns what that call yields.
 * Nothing is stored here: there is no field, cache or shared state, so each read makes a new call
 * and reads can come in any order. The properties are sorted by comparing their names character by
 * character rather than by numeric value, so shorter names such as RES_TOK_1709, RES_TOK_171 and
 * RES_TOK_172 sit inside the five-digit run. Because RS is partial, every part of RS shares one
 * set of member names, and a name repeated in any part stops the build.
 */
using Jalterel.Core;

namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Every property in this part has the same shape as this one: a static get accessor and no
        /// setter. Callers read RS.RES_TOK_17084 without an instance and cannot assign to it. Only
        /// the name changes from member to member, and that name appears again inside the body as
        /// the lookup string.
        /// </summary>
        public static string RES_TOK_17084 {
            get {
                // This literal is the only link between the property and the entry it asks
                // RC.GetStr for. The compiler treats it as plain text, so renaming the property
                // without editing the literal, or the reverse, still builds and only shows up as a
                // different lookup at run time. The returned value goes back to the caller as is,
                // with no trimming, fallback or caching in this getter.
                return RC.GetStr("RES_TOK_17084");
            }
        }
        
        public static string RES_TOK_17085 {
            get {
                return RC.GetStr("RES_TOK_17085");
            }
        }
        
        public static string RES_TOK_17086 {
            get {
                return RC.GetStr("RES_TOK_17086");
            }
        }
        
        public static string RES_TOK_17087 {
            get {
                return RC.GetStr("RES_TOK_17087");
            }
        }
        
        public static string RES_TOK_17088 {
            get {
                return RC.GetStr("RES_TOK_17088");
            }
        }
        
        public static string RES_TOK_17089 {
            get {
                return RC.GetStr("RES_TOK_17089");
            }
        }
        
        /// <summary>
        /// RES_TOK_1709 falls between RES_TOK_17089 and RES_TOK_17090 because the names are
        /// compared one character at a time. "17089" and "1709" agree on 1, 7 and 0, and then '8'
        /// is less than '9', so 17089 comes first. Against "17090", the name "1709" is a prefix,
        /// and the shorter string sorts first.
        /// </summary>
        public static string RES_TOK_1709 {
            get {
                return RC.GetStr("RES_TOK_1709");
            }
        }
        
        /// <summary>
        /// The ten names RES_TOK_17090 to RES_TOK_17099 follow their four-digit prefix RES_TOK_1709
        /// directly. That grouping is what lets a maintainer find a member by scanning, so a new
        /// entry needs to go where the character-by-character order puts it, not where its number
        /// alone would suggest.
        /// </summary>
        public static string RES_TOK_17090 {
            get {
                return RC.GetStr("RES_TOK_17090");
            }
        }
        
        public static string RES_TOK_17091 {
            get {
                return RC.GetStr("RES_TOK_17091");
            }
        }
        
        public static string RES_TOK_17092 {
            get {
                return RC.GetStr("RES_TOK_17092");
            }
        }
        
        public static string RES_TOK_17093 {
            get {
                return RC.GetStr("RES_TOK_17093");
            }
        }
        
        public static string RES_TOK_17094 {
            get {
                return RC.GetStr("RES_TOK_17094");
            }
        }
        
        public static string RES_TOK_17095 {
            get {
                return RC.GetStr("RES_TOK_17095");
            }
        }
        
        public static string RES_TOK_17096 {
            get {
                return RC.GetStr("RES_TOK_17096");
            }
        }
        
        public static string RES_TOK_17097 {
            get {
                return RC.GetStr("RES_TOK_17097");
            }
        }
        
        public static string RES_TOK_17098 {
            get {
                return RC.GetStr("RES_TOK_17098");
            }
        }
        
        public static string RES_TOK_17099 {
            get {
                return RC.GetStr("RES_TOK_17099");
            }
        }
        
        /// <summary>
        /// RES_TOK_171 follows RES_TOK_17099 because the third character decides: '0' in "17099" is
        /// less than '1' in "171". It then comes before RES_TOK_1710 because "171" is a prefix of
        /// "1710". The members here are therefore not one contiguous numeric range, since 171 is
        /// far below 17084 yet appears in this part.
        /// </summary>
        public static string RES_TOK_171 {
            get {
                return RC.GetStr("RES_TOK_171");
            }
        }
        
        /// <summary>
        /// RES_TOK_1710 comes after RES_TOK_171, which is the same text minus the last digit, and
        /// before RES_TOK_17100 by the same prefix rule. From here on the layout repeats for each
        /// ten: one four-digit name, then the ten five-digit names that extend it, for example 1710
        /// and then 17100 to 17109.
        /// </summary>
        public static string RES_TOK_1710 {
            get {
                return RC.GetStr("RES_TOK_1710");
            }
        }
        
        /// <summary>
        /// RES_TOK_17100 starts the 17100s. Like every getter here it performs its lookup on each
        /// read. A caller that reads it inside a loop therefore makes one RC.GetStr call per pass,
        /// not one in total.
        /// </summary>
        public static string RES_TOK_17100 {
            get {
                return RC.GetStr("RES_TOK_17100");
            }
        }
        
        public static string RES_TOK_17101 {
            get {
                return RC.GetStr("RES_TOK_17101");
            }
        }
        
        public static string RES_TOK_17102 {
            get {
                return RC.GetStr("RES_TOK_17102");
            }
        }
        
        public static string RES_TOK_17103 {
            get {
                return RC.GetStr("RES_TOK_17103");
            }
        }
        
        public static string RES_TOK_17104 {
            get {
                return RC.GetStr("RES_TOK_17104");
            }
        }
        
        public static string RES_TOK_17105 {
            get {
                return RC.GetStr("RES_TOK_17105");
            }
        }
        
        public static string RES_TOK_17106 {
            get {
                return RC.GetStr("RES_TOK_17106");
            }
        }
        
        public static string RES_TOK_17107 {
            get {
                return RC.GetStr("RES_TOK_17107");
            }
        }
        
        public static string RES_TOK_17108 {
            get {
                return RC.GetStr("RES_TOK_17108");
            }
        }
        
        public static string RES_TOK_17109 {
            get {
                return RC.GetStr("RES_TOK_17109");
            }
        }
        
        /// <summary>
        /// RES_TOK_1711 follows RES_TOK_17109. Both start with "171", and then the '0' of "17109"
        /// is below the '1' of "1711". It comes before RES_TOK_17110 because it is a prefix of that
        /// name.
        /// </summary>
        public static string RES_TOK_1711 {
            get {
                return RC.GetStr("RES_TOK_1711");
            }
        }
        
        public static string RES_TOK_17110 {
            get {
                return RC.GetStr("RES_TOK_17110");
            }
        }
        
        public static string RES_TOK_17111 {
            get {
                return RC.GetStr("RES_TOK_17111");
            }
        }
        
        public static string RES_TOK_17112 {
            get {
                return RC.GetStr("RES_TOK_17112");
            }
        }
        
        public static string RES_TOK_17113 {
            get {
                return RC.GetStr("RES_TOK_17113");
            }
        }
        
        public static string RES_TOK_17114 {
            get {
                return RC.GetStr("RES_TOK_17114");
            }
        }
        
        public static string RES_TOK_17115 {
            get {
                return RC.GetStr("RES_TOK_17115");
            }
        }
        
        public static string RES_TOK_17116 {
            get {
                return RC.GetStr("RES_TOK_17116");
            }
        }
        
        public static string RES_TOK_17117 {
            get {
                return RC.GetStr("RES_TOK_17117");
            }
        }
        
        public static string RES_TOK_17118 {
            get {
                return RC.GetStr("RES_TOK_17118");
            }
        }
        
        public static string RES_TOK_17119 {
            get {
                return RC.GetStr("RES_TOK_17119");
            }
        }
        
        /// <summary>
        /// Comparing "17119" with "1712", the fourth character decides, because '1' sorts before
        /// '2'. That is why RES_TOK_1712 sits after the whole 1711x group rather than right after
        /// RES_TOK_1711.
        /// </summary>
        public static string RES_TOK_1712 {
            get {
                return RC.GetStr("RES_TOK_1712");
            }
        }
        
        public static string RES_TOK_17120 {
            get {
                return RC.GetStr("RES_TOK_17120");
            }
        }
        
        public static string RES_TOK_17121 {
            get {
                return RC.GetStr("RES_TOK_17121");
            }
        }
        
        public static string RES_TOK_17122 {
            get {
                return RC.GetStr("RES_TOK_17122");
            }
        }
        
        public static string RES_TOK_17123 {
            get {
                return RC.GetStr("RES_TOK_17123");
            }
        }
        
        public static string RES_TOK_17124 {
            get {
                return RC.GetStr("RES_TOK_17124");
            }
        }
        
        public static string RES_TOK_17125 {
            get {
                return RC.GetStr("RES_TOK_17125");
            }
        }
        
        public static string RES_TOK_17126 {
            get {
                return RC.GetStr("RES_TOK_17126");
            }
        }
        
        public static string RES_TOK_17127 {
            get {
                return RC.GetStr("RES_TOK_17127");
            }
        }
        
        public static string RES_TOK_17128 {
            get {
                return RC.GetStr("RES_TOK_17128");
            }
        }
        
        public static string RES_TOK_17129 {
            get {
                return RC.GetStr("RES_TOK_17129");
            }
        }
        
        /// <summary>
        /// RES_TOK_1713 follows RES_TOK_17129: the first three characters match, and '2' is below
        /// '3'. The getter keeps nothing between calls, so concurrent reads of this property share
        /// no data of this part's own.
        /// </summary>
        public static string RES_TOK_1713 {
            get {
                return RC.GetStr("RES_TOK_1713");
            }
        }
        
        public static string RES_TOK_17130 {
            get {
                return RC.GetStr("RES_TOK_17130");
            }
        }
        
        public static string RES_TOK_17131 {
            get {
                return RC.GetStr("RES_TOK_17131");
            }
        }
        
        public static string RES_TOK_17132 {
            get {
                return RC.GetStr("RES_TOK_17132");
            }
        }
        
        public static string RES_TOK_17133 {
            get {
                return RC.GetStr("RES_TOK_17133");
            }
        }
        
        public static string RES_TOK_17134 {
            get {
                return RC.GetStr("RES_TOK_17134");
            }
        }
        
        public static string RES_TOK_17135 {
            get {
                return RC.GetStr("RES_TOK_17135");
            }
        }
        
        public static string RES_TOK_17136 {
            get {
                return RC.GetStr("RES_TOK_17136");
            }
        }
        
        public static string RES_TOK_17137 {
            get {
                return RC.GetStr("RES_TOK_17137");
            }
        }
        
        public static string RES_TOK_17138 {
            get {
                return RC.GetStr("RES_TOK_17138");
            }
        }
        
        public static string RES_TOK_17139 {
            get {
                return RC.GetStr("RES_TOK_17139");
            }
        }
        
        /// <summary>
        /// A second RES_TOK_1714, whether in this part or in another part of RS, is a duplicate
        /// member and the build fails. The partial modifier merges all parts into one class, so
        /// names must be unique across them, not just within this listing.
        /// </summary>
        public static string RES_TOK_1714 {
            get {
                return RC.GetStr("RES_TOK_1714");
            }
        }
        
        public static string RES_TOK_17140 {
            get {
                return RC.GetStr("RES_TOK_17140");
            }
        }
        
        public static string RES_TOK_17141 {
            get {
                return RC.GetStr("RES_TOK_17141");
            }
        }
        
        public static string RES_TOK_17142 {
            get {
                return RC.GetStr("RES_TOK_17142");
            }
        }
        
        public static string RES_TOK_17143 {
            get {
                return RC.GetStr("RES_TOK_17143");
            }
        }
        
        public static string RES_TOK_17144 {
            get {
                return RC.GetStr("RES_TOK_17144");
            }
        }
        
        public static string RES_TOK_17145 {
            get {
                return RC.GetStr("RES_TOK_17145");
            }
        }
        
        public static string RES_TOK_17146 {
            get {
                return RC.GetStr("RES_TOK_17146");
            }
        }
        
        public static string RES_TOK_17147 {
            get {
                return RC.GetStr("RES_TOK_17147");
            }
        }
        
        public static string RES_TOK_17148 {
            get {
                return RC.GetStr("RES_TOK_17148");
            }
        }
        
        public static string RES_TOK_17149 {
            get {
                return RC.GetStr("RES_TOK_17149");
            }
        }
        
        /// <summary>
        /// RES_TOK_1715 follows RES_TOK_17149 because '4' sorts before '5' in the fourth position.
        /// The property name and the literal are separate tokens, so searching for the key text
        /// finds both the declaration and the string. Those two hits are how to check that they
        /// still agree.
        /// </summary>
        public static string RES_TOK_1715 {
            get {
                return RC.GetStr("RES_TOK_1715");
            }
        }
        
        public static string RES_TOK_17150 {
            get {
                return RC.GetStr("RES_TOK_17150");
            }
        }
        
        public static string RES_TOK_17151 {
            get {
                return RC.GetStr("RES_TOK_17151");
            }
        }
        
        public static string RES_TOK_17152 {
            get {
                return RC.GetStr("RES_TOK_17152");
            }
        }
        
        public static string RES_TOK_17153 {
            get {
                return RC.GetStr("RES_TOK_17153");
            }
        }
        
        public static string RES_TOK_17154 {
            get {
                return RC.GetStr("RES_TOK_17154");
            }
        }
        
        public static string RES_TOK_17155 {
            get {
                return RC.GetStr("RES_TOK_17155");
            }
        }
        
        public static string RES_TOK_17156 {
            get {
                return RC.GetStr("RES_TOK_17156");
            }
        }
        
        public static string RES_TOK_17157 {
            get {
                return RC.GetStr("RES_TOK_17157");
            }
        }
        
        public static string RES_TOK_17158 {
            get {
                return RC.GetStr("RES_TOK_17158");
            }
        }
        
        public static string RES_TOK_17159 {
            get {
                return RC.GetStr("RES_TOK_17159");
            }
        }
        
        /// <summary>
        /// RES_TOK_1716 comes after RES_TOK_17159 and before RES_TOK_17160. The fourth characters
        /// '5' and '6' decide the first comparison, and the prefix rule decides the second.
        /// </summary>
        public static string RES_TOK_1716 {
            get {
                return RC.GetStr("RES_TOK_1716");
            }
        }
        
        public static string RES_TOK_17160 {
            get {
                return RC.GetStr("RES_TOK_17160");
            }
        }
        
        public static string RES_TOK_17161 {
            get {
                return RC.GetStr("RES_TOK_17161");
            }
        }
        
        public static string RES_TOK_17162 {
            get {
                return RC.GetStr("RES_TOK_17162");
            }
        }
        
        public static string RES_TOK_17163 {
            get {
                return RC.GetStr("RES_TOK_17163");
            }
        }
        
        public static string RES_TOK_17164 {
            get {
                return RC.GetStr("RES_TOK_17164");
            }
        }
        
        public static string RES_TOK_17165 {
            get {
                return RC.GetStr("RES_TOK_17165");
            }
        }
        
        public static string RES_TOK_17166 {
            get {
                return RC.GetStr("RES_TOK_17166");
            }
        }
        
        public static string RES_TOK_17167 {
            get {
                return RC.GetStr("RES_TOK_17167");
            }
        }
        
        public static string RES_TOK_17168 {
            get {
                return RC.GetStr("RES_TOK_17168");
            }
        }
        
        public static string RES_TOK_17169 {
            get {
                return RC.GetStr("RES_TOK_17169");
            }
        }
        
        /// <summary>
        /// The declared type is string, and whatever GetStr gives back reaches the caller
        /// unchanged. Any handling of an absent or empty value therefore has to happen in RC.GetStr
        /// or at the call site, because this getter has no branch of its own.
        /// </summary>
        public static string RES_TOK_1717 {
            get {
                return RC.GetStr("RES_TOK_1717");
            }
        }
        
        public static string RES_TOK_17170 {
            get {
                return RC.GetStr("RES_TOK_17170");
            }
        }
        
        public static string RES_TOK_17171 {
            get {
                return RC.GetStr("RES_TOK_17171");
            }
        }
        
        public static string RES_TOK_17172 {
            get {
                return RC.GetStr("RES_TOK_17172");
            }
        }
        
        public static string RES_TOK_17173 {
            get {
                return RC.GetStr("RES_TOK_17173");
            }
        }
        
        public static string RES_TOK_17174 {
            get {
                return RC.GetStr("RES_TOK_17174");
            }
        }
        
        public static string RES_TOK_17175 {
            get {
                return RC.GetStr("RES_TOK_17175");
            }
        }
        
        public static string RES_TOK_17176 {
            get {
                return RC.GetStr("RES_TOK_17176");
            }
        }
        
        public static string RES_TOK_17177 {
            get {
                return RC.GetStr("RES_TOK_17177");
            }
        }
        
        public static string RES_TOK_17178 {
            get {
                return RC.GetStr("RES_TOK_17178");
            }
        }
        
        public static string RES_TOK_17179 {
            get {
                return RC.GetStr("RES_TOK_17179");
            }
        }
        
        /// <summary>
        /// RES_TOK_1718 comes after RES_TOK_17179 because "17179" and "1718" differ first at the
        /// fourth character, '7' against '8'. The ten RES_TOK_1718x names that follow all share the
        /// four-digit name as their prefix.
        /// </summary>
        public static string RES_TOK_1718 {
            get {
                return RC.GetStr("RES_TOK_1718");
            }
        }
        
        public static string RES_TOK_17180 {
            get {
                return RC.GetStr("RES_TOK_17180");
            }
        }
        
        public static string RES_TOK_17181 {
            get {
                return RC.GetStr("RES_TOK_17181");
            }
        }
        
        public static string RES_TOK_17182 {
            get {
                return RC.GetStr("RES_TOK_17182");
            }
        }
        
        public static string RES_TOK_17183 {
            get {
                return RC.GetStr("RES_TOK_17183");
            }
        }
        
        public static string RES_TOK_17184 {
            get {
                return RC.GetStr("RES_TOK_17184");
            }
        }
        
        public static string RES_TOK_17185 {
            get {
                return RC.GetStr("RES_TOK_17185");
            }
        }
        
        public static string RES_TOK_17186 {
            get {
                return RC.GetStr("RES_TOK_17186");
            }
        }
        
        public static string RES_TOK_17187 {
            get {
                return RC.GetStr("RES_TOK_17187");
            }
        }
        
        public static string RES_TOK_17188 {
            get {
                return RC.GetStr("RES_TOK_17188");
            }
        }
        
        public static string RES_TOK_17189 {
            get {
                return RC.GetStr("RES_TOK_17189");
            }
        }
        
        /// <summary>
        /// RES_TOK_1719 is the last four-digit name in the 171 series. After its ten five-digit
        /// names the listing moves to RES_TOK_172 rather than to 17200, because "172" is shorter
        /// and shares the first three characters.
        /// </summary>
        public static string RES_TOK_1719 {
            get {
                return RC.GetStr("RES_TOK_1719");
            }
        }
        
        public static string RES_TOK_17190 {
            get {
                return RC.GetStr("RES_TOK_17190");
            }
        }
        
        public static string RES_TOK_17191 {
            get {
                return RC.GetStr("RES_TOK_17191");
            }
        }
        
        public static string RES_TOK_17192 {
            get {
                return RC.GetStr("RES_TOK_17192");
            }
        }
        
        public static string RES_TOK_17193 {
            get {
                return RC.GetStr("RES_TOK_17193");
            }
        }
        
        public static string RES_TOK_17194 {
            get {
                return RC.GetStr("RES_TOK_17194");
            }
        }
        
        public static string RES_TOK_17195 {
            get {
                return RC.GetStr("RES_TOK_17195");
            }
        }
        
        public static string RES_TOK_17196 {
            get {
                return RC.GetStr("RES_TOK_17196");
            }
        }
        
        public static string RES_TOK_17197 {
            get {
                return RC.GetStr("RES_TOK_17197");
            }
        }
        
        public static string RES_TOK_17198 {
            get {
                return RC.GetStr("RES_TOK_17198");
            }
        }
        
        public static string RES_TOK_17199 {
            get {
                return RC.GetStr("RES_TOK_17199");
            }
        }
        
        /// <summary>
        /// RES_TOK_172 follows RES_TOK_17199 because the third character decides: '1' in "17199" is
        /// below '2' in "172". It is a prefix of every name from RES_TOK_1720 through
        /// RES_TOK_17299, so it comes before all of them.
        /// </summary>
        public static string RES_TOK_172 {
            get {
                return RC.GetStr("RES_TOK_172");
            }
        }
        
        /// <summary>
        /// RES_TOK_1720 extends "172" by one character and comes before RES_TOK_17200 as that
        /// name's prefix. The 172 block repeats the layout of the 171 block: one four-digit name
        /// per ten, each followed by its ten five-digit names.
        /// </summary>
        public static string RES_TOK_1720 {
            get {
                return RC.GetStr("RES_TOK_1720");
            }
        }
        
        /// <summary>
        /// RES_TOK_17200 shows the three levels of nesting in the order: "172" is a prefix of
        /// "1720", and "1720" is a prefix of "17200". Each level sorts ahead of the longer names it
        /// starts.
        /// </summary>
        public static string RES_TOK_17200 {
            get {
                return RC.GetStr("RES_TOK_17200");
            }
        }
        
        public static string RES_TOK_17201 {
            get {
                return RC.GetStr("RES_TOK_17201");
            }
        }
        
        public static string RES_TOK_17202 {
            get {
                return RC.GetStr("RES_TOK_17202");
            }
        }
        
        public static string RES_TOK_17203 {
            get {
                return RC.GetStr("RES_TOK_17203");
            }
        }
        
        public static string RES_TOK_17204 {
            get {
                return RC.GetStr("RES_TOK_17204");
            }
        }
        
        public static string RES_TOK_17205 {
            get {
                return RC.GetStr("RES_TOK_17205");
            }
        }
        
        public static string RES_TOK_17206 {
            get {
                return RC.GetStr("RES_TOK_17206");
            }
        }
        
        public static string RES_TOK_17207 {
            get {
                return RC.GetStr("RES_TOK_17207");
            }
        }
        
        public static string RES_TOK_17208 {
            get {
                return RC.GetStr("RES_TOK_17208");
            }
        }
        
        public static string RES_TOK_17209 {
            get {
                return RC.GetStr("RES_TOK_17209");
            }
        }
        
        /// <summary>
        /// RES_TOK_1721 follows RES_TOK_17209. The names share 1, 7 and 2, then '0' is below '1',
        /// so the 1720x group ends before this name begins.
        /// </summary>
        public static string RES_TOK_1721 {
            get {
                return RC.GetStr("RES_TOK_1721");
            }
        }
        
        public static string RES_TOK_17210 {
            get {
                return RC.GetStr("RES_TOK_17210");
            }
        }
        
        public static string RES_TOK_17211 {
            get {
                return RC.GetStr("RES_TOK_17211");
            }
        }
        
        public static string RES_TOK_17212 {
            get {
                return RC.GetStr("RES_TOK_17212");
            }
        }
        
        public static string RES_TOK_17213 {
            get {
                return RC.GetStr("RES_TOK_17213");
            }
        }
        
        public static string RES_TOK_17214 {
            get {
                return RC.GetStr("RES_TOK_17214");
            }
        }
        
        public static string RES_TOK_17215 {
            get {
                return RC.GetStr("RES_TOK_17215");
            }
        }
        
        public static string RES_TOK_17216 {
            get {
                return RC.GetStr("RES_TOK_17216");
            }
        }
        
        public static string RES_TOK_17217 {
            get {
                return RC.GetStr("RES_TOK_17217");
            }
        }
        
        public static string RES_TOK_17218 {
            get {
                return RC.GetStr("RES_TOK_17218");
            }
        }
        
        public static string RES_TOK_17219 {
            get {
                return RC.GetStr("RES_TOK_17219");
            }
        }
        
        /// <summary>
        /// Apart from the call, the getter does nothing. A debugger watch or tooltip that evaluates
        /// RS.RES_TOK_1722 therefore runs RC.GetStr as well, the same as reading it from code.
        /// </summary>
        public static string RES_TOK_1722 {
            get {
                return RC.GetStr("RES_TOK_1722");
            }
        }
        
        public static string RES_TOK_17220 {
            get {
                return RC.GetStr("RES_TOK_17220");
            }
        }
        
        public static string RES_TOK_17221 {
            get {
                return RC.GetStr("RES_TOK_17221");
            }
        }
        
        public static string RES_TOK_17222 {
            get {
                return RC.GetStr("RES_TOK_17222");
            }
        }
        
        public static string RES_TOK_17223 {
            get {
                return RC.GetStr("RES_TOK_17223");
            }
        }
        
        public static string RES_TOK_17224 {
            get {
                return RC.GetStr("RES_TOK_17224");
            }
        }
        
        public static string RES_TOK_17225 {
            get {
                return RC.GetStr("RES_TOK_17225");
            }
        }
        
        public static string RES_TOK_17226 {
            get {
                return RC.GetStr("RES_TOK_17226");
            }
        }
        
        public static string RES_TOK_17227 {
            get {
                return RC.GetStr("RES_TOK_17227");
            }
        }
        
        public static string RES_TOK_17228 {
            get {
                return RC.GetStr("RES_TOK_17228");
            }
        }
        
        public static string RES_TOK_17229 {
            get {
                return RC.GetStr("RES_TOK_17229");
            }
        }
        
        /// <summary>
        /// The members are public, so any code that can see RS can read them. Renaming a property
        /// breaks those callers at compile time, while changing only the literal leaves them
        /// building and changes what they receive.
        /// </summary>
        public static string RES_TOK_1723 {
            get {
                return RC.GetStr("RES_TOK_1723");
            }
        }
        
        public static string RES_TOK_17230 {
            get {
                return RC.GetStr("RES_TOK_17230");
            }
        }
        
        public static string RES_TOK_17231 {
            get {
                return RC.GetStr("RES_TOK_17231");
            }
        }
        
        public static string RES_TOK_17232 {
            get {
                return RC.GetStr("RES_TOK_17232");
            }
        }
        
        public static string RES_TOK_17233 {
            get {
                return RC.GetStr("RES_TOK_17233");
            }
        }
        
        public static string RES_TOK_17234 {
            get {
                return RC.GetStr("RES_TOK_17234");
            }
        }
        
        public static string RES_TOK_17235 {
            get {
                return RC.GetStr("RES_TOK_17235");
            }
        }
        
        public static string RES_TOK_17236 {
            get {
                return RC.GetStr("RES_TOK_17236");
            }
        }
        
        public static string RES_TOK_17237 {
            get {
                return RC.GetStr("RES_TOK_17237");
            }
        }
        
        public static string RES_TOK_17238 {
            get {
                return RC.GetStr("RES_TOK_17238");
            }
        }
        
        public static string RES_TOK_17239 {
            get {
                return RC.GetStr("RES_TOK_17239");
            }
        }
        
        /// <summary>
        /// RES_TOK_1724 follows RES_TOK_17239 because "1723" and "1724" differ at the fourth
        /// character. It comes before RES_TOK_17240 as that name's prefix, which keeps the 1724x
        /// group together.
        /// </summary>
        public static string RES_TOK_1724 {
            get {
                return RC.GetStr("RES_TOK_1724");
            }
        }
        
        public static string RES_TOK_17240 {
            get {
                return RC.GetStr("RES_TOK_17240");
            }
        }
        
        public static string RES_TOK_17241 {
            get {
                return RC.GetStr("RES_TOK_17241");
            }
        }
        
        public static string RES_TOK_17242 {
            get {
                return RC.GetStr("RES_TOK_17242");
            }
        }
        
        public static string RES_TOK_17243 {
            get {
                return RC.GetStr("RES_TOK_17243");
            }
        }
        
        public static string RES_TOK_17244 {
            get {
                return RC.GetStr("RES_TOK_17244");
            }
        }
        
        public static string RES_TOK_17245 {
            get {
                return RC.GetStr("RES_TOK_17245");
            }
        }
        
        public static string RES_TOK_17246 {
            get {
                return RC.GetStr("RES_TOK_17246");
            }
        }
        
        public static string RES_TOK_17247 {
            get {
                return RC.GetStr("RES_TOK_17247");
            }
        }
        
        public static string RES_TOK_17248 {
            get {
                return RC.GetStr("RES_TOK_17248");
            }
        }
        
        public static string RES_TOK_17249 {
            get {
                return RC.GetStr("RES_TOK_17249");
            }
        }
        
        /// <summary>
        /// Callers bind to the member name, so removing a property is caught by the compiler at
        /// every place it is used. The lookup text in the return line is never checked by the
        /// build, and only a run shows whether it finds anything.
        /// </summary>
        public static string RES_TOK_1725 {
            get {
                return RC.GetStr("RES_TOK_1725");
            }
        }
        
        public static string RES_TOK_17250 {
            get {
                return RC.GetStr("RES_TOK_17250");
            }
        }
        
        public static string RES_TOK_17251 {
            get {
                return RC.GetStr("RES_TOK_17251");
            }
        }
        
        public static string RES_TOK_17252 {
            get {
                return RC.GetStr("RES_TOK_17252");
            }
        }
        
        public static string RES_TOK_17253 {
            get {
                return RC.GetStr("RES_TOK_17253");
            }
        }
        
        public static string RES_TOK_17254 {
            get {
                return RC.GetStr("RES_TOK_17254");
            }
        }
        
        public static string RES_TOK_17255 {
            get {
                return RC.GetStr("RES_TOK_17255");
            }
        }
        
        public static string RES_TOK_17256 {
            get {
                return RC.GetStr("RES_TOK_17256");
            }
        }
        
        public static string RES_TOK_17257 {
            get {
                return RC.GetStr("RES_TOK_17257");
            }
        }
        
        public static string RES_TOK_17258 {
            get {
                return RC.GetStr("RES_TOK_17258");
            }
        }
        
        public static string RES_TOK_17259 {
            get {
                return RC.GetStr("RES_TOK_17259");
            }
        }
        
        /// <summary>
        /// RES_TOK_1726 follows RES_TOK_17259. The comparison stops at the fourth character, '5'
        /// against '6', so the last digit of 17259 never matters.
        /// </summary>
        public static string RES_TOK_1726 {
            get {
                return RC.GetStr("RES_TOK_1726");
            }
        }
        
        public static string RES_TOK_17260 {
            get {
                return RC.GetStr("RES_TOK_17260");
            }
        }
        
        public static string RES_TOK_17261 {
            get {
                return RC.GetStr("RES_TOK_17261");
            }
        }
        
        public static string RES_TOK_17262 {
            get {
                return RC.GetStr("RES_TOK_17262");
            }
        }
        
        public static string RES_TOK_17263 {
            get {
                return RC.GetStr("RES_TOK_17263");
            }
        }
        
        public static string RES_TOK_17264 {
            get {
                return RC.GetStr("RES_TOK_17264");
            }
        }
        
        public static string RES_TOK_17265 {
            get {
                return RC.GetStr("RES_TOK_17265");
            }
        }
        
        public static string RES_TOK_17266 {
            get {
                return RC.GetStr("RES_TOK_17266");
            }
        }
        
        public static string RES_TOK_17267 {
            get {
                return RC.GetStr("RES_TOK_17267");
            }
        }
        
        public static string RES_TOK_17268 {
            get {
                return RC.GetStr("RES_TOK_17268");
            }
        }
        
        public static string RES_TOK_17269 {
            get {
                return RC.GetStr("RES_TOK_17269");
            }
        }
        
        /// <summary>
        /// The literal is the only argument passed, so within this code the result depends on the
        /// key alone. The getter adds no formatting, culture or arguments of its own before
        /// returning.
        /// </summary>
        public static string RES_TOK_1727 {
            get {
                return RC.GetStr("RES_TOK_1727");
            }
        }
        
        public static string RES_TOK_17270 {
            get {
                return RC.GetStr("RES_TOK_17270");
            }
        }
        
        public static string RES_TOK_17271 {
            get {
                return RC.GetStr("RES_TOK_17271");
            }
        }
        
        public static string RES_TOK_17272 {
            get {
                return RC.GetStr("RES_TOK_17272");
            }
        }
        
        public static string RES_TOK_17273 {
            get {
                return RC.GetStr("RES_TOK_17273");
            }
        }
        
        public static string RES_TOK_17274 {
            get {
                return RC.GetStr("RES_TOK_17274");
            }
        }
        
        public static string RES_TOK_17275 {
            get {
                return RC.GetStr("RES_TOK_17275");
            }
        }
        
        public static string RES_TOK_17276 {
            get {
                return RC.GetStr("RES_TOK_17276");
            }
        }
        
        public static string RES_TOK_17277 {
            get {
                return RC.GetStr("RES_TOK_17277");
            }
        }
        
        public static string RES_TOK_17278 {
            get {
                return RC.GetStr("RES_TOK_17278");
            }
        }
        
        public static string RES_TOK_17279 {
            get {
                return RC.GetStr("RES_TOK_17279");
            }
        }
        
        /// <summary>
        /// RES_TOK_1728 follows RES_TOK_17279 and comes before RES_TOK_17280, by the
        /// fourth-character rule and then the prefix rule. Scanning for a number means finding its
        /// four-digit group first and then looking inside that group.
        /// </summary>
        public static string RES_TOK_1728 {
            get {
                return RC.GetStr("RES_TOK_1728");
            }
        }
        
        public static string RES_TOK_17280 {
            get {
                return RC.GetStr("RES_TOK_17280");
            }
        }
        
        public static string RES_TOK_17281 {
            get {
                return RC.GetStr("RES_TOK_17281");
            }
        }
        
        public static string RES_TOK_17282 {
            get {
                return RC.GetStr("RES_TOK_17282");
            }
        }
        
        public static string RES_TOK_17283 {
            get {
                return RC.GetStr("RES_TOK_17283");
            }
        }
        
        public static string RES_TOK_17284 {
            get {
                return RC.GetStr("RES_TOK_17284");
            }
        }
        
        public static string RES_TOK_17285 {
            get {
                return RC.GetStr("RES_TOK_17285");
            }
        }
        
        public static string RES_TOK_17286 {
            get {
                return RC.GetStr("RES_TOK_17286");
            }
        }
        
        public static string RES_TOK_17287 {
            get {
                return RC.GetStr("RES_TOK_17287");
            }
        }
        
        public static string RES_TOK_17288 {
            get {
                return RC.GetStr("RES_TOK_17288");
            }
        }
        
        public static string RES_TOK_17289 {
            get {
                return RC.GetStr("RES_TOK_17289");
            }
        }
        
        /// <summary>
        /// RES_TOK_1729 is the last four-digit name in the 172 series. After RES_TOK_17299 the
        /// listing goes to RES_TOK_173, not to 17300, because the shorter "173" sorts ahead of
        /// every name it starts.
        /// </summary>
        public static string RES_TOK_1729 {
            get {
                return RC.GetStr("RES_TOK_1729");
            }
        }
        
        public static string RES_TOK_17290 {
            get {
                return RC.GetStr("RES_TOK_17290");
            }
        }
        
        public static string RES_TOK_17291 {
            get {
                return RC.GetStr("RES_TOK_17291");
            }
        }
        
        public static string RES_TOK_17292 {
            get {
                return RC.GetStr("RES_TOK_17292");
            }
        }
        
        public static string RES_TOK_17293 {
            get {
                return RC.GetStr("RES_TOK_17293");
            }
        }
        
        public static string RES_TOK_17294 {
            get {
                return RC.GetStr("RES_TOK_17294");
            }
        }
        
        public static string RES_TOK_17295 {
            get {
                return RC.GetStr("RES_TOK_17295");
            }
        }
        
        public static string RES_TOK_17296 {
            get {
                return RC.GetStr("RES_TOK_17296");
            }
        }
        
        public static string RES_TOK_17297 {
            get {
                return RC.GetStr("RES_TOK_17297");
            }
        }
        
        public static string RES_TOK_17298 {
            get {
                return RC.GetStr("RES_TOK_17298");
            }
        }
        
        public static string RES_TOK_17299 {
            get {
                return RC.GetStr("RES_TOK_17299");
            }
        }
        
        /// <summary>
        /// RES_TOK_173 follows RES_TOK_17299 because the third character decides: '2' in "17299" is
        /// below '3' in "173". It is the third three-digit name in this part, after RES_TOK_171 and
        /// RES_TOK_172.
        /// </summary>
        public static string RES_TOK_173 {
            get {
                return RC.GetStr("RES_TOK_173");
            }
        }
        
        /// <summary>
        /// RES_TOK_1730 is a prefix of RES_TOK_17300 to RES_TOK_17309 and comes before all of them.
        /// It follows RES_TOK_173, which is in turn its own prefix.
        /// </summary>
        public static string RES_TOK_1730 {
            get {
                return RC.GetStr("RES_TOK_1730");
            }
        }
        
        /// <summary>
        /// RES_TOK_17300 starts the 17300s and has the same single-call, no-state getter as every
        /// other member. Nothing here depends on any earlier property having been read.
        /// </summary>
        public static string RES_TOK_17300 {
            get {
                return RC.GetStr("RES_TOK_17300");
            }
        }
        
        public static string RES_TOK_17301 {
            get {
                return RC.GetStr("RES_TOK_17301");
            }
        }
        
        public static string RES_TOK_17302 {
            get {
                return RC.GetStr("RES_TOK_17302");
            }
        }
        
        public static string RES_TOK_17303 {
            get {
                return RC.GetStr("RES_TOK_17303");
            }
        }
        
        public static string RES_TOK_17304 {
            get {
                return RC.GetStr("RES_TOK_17304");
            }
        }
        
        public static string RES_TOK_17305 {
            get {
                return RC.GetStr("RES_TOK_17305");
            }
        }
        
        public static string RES_TOK_17306 {
            get {
                return RC.GetStr("RES_TOK_17306");
            }
        }
        
        public static string RES_TOK_17307 {
            get {
                return RC.GetStr("RES_TOK_17307");
            }
        }
        
        public static string RES_TOK_17308 {
            get {
                return RC.GetStr("RES_TOK_17308");
            }
        }
        
        public static string RES_TOK_17309 {
            get {
                return RC.GetStr("RES_TOK_17309");
            }
        }
        
        /// <summary>
        /// RES_TOK_1731 follows RES_TOK_17309 because "1730" and "1731" differ at the fourth
        /// character. The five-digit names RES_TOK_17310 to RES_TOK_17319 follow it.
        /// </summary>
        public static string RES_TOK_1731 {
            get {
                return RC.GetStr("RES_TOK_1731");
            }
        }
        
        public static string RES_TOK_17310 {
            get {
                return RC.GetStr("RES_TOK_17310");
            }
        }
        
        public static string RES_TOK_17311 {
            get {
                return RC.GetStr("RES_TOK_17311");
            }
        }
        
        public static string RES_TOK_17312 {
            get {
                return RC.GetStr("RES_TOK_17312");
            }
        }
        
        public static string RES_TOK_17313 {
            get {
                return RC.GetStr("RES_TOK_17313");
            }
        }
        
        public static string RES_TOK_17314 {
            get {
                return RC.GetStr("RES_TOK_17314");
            }
        }
        
        public static string RES_TOK_17315 {
            get {
                return RC.GetStr("RES_TOK_17315");
            }
        }
        
        public static string RES_TOK_17316 {
            get {
                return RC.GetStr("RES_TOK_17316");
            }
        }
        
        public static string RES_TOK_17317 {
            get {
                return RC.GetStr("RES_TOK_17317");
            }
        }
        
        public static string RES_TOK_17318 {
            get {
                return RC.GetStr("RES_TOK_17318");
            }
        }
        
        public static string RES_TOK_17319 {
            get {
                return RC.GetStr("RES_TOK_17319");
            }
        }
        
        /// <summary>
        /// RES_TOK_1732 follows RES_TOK_17319 for the same reason, '1' against '2' in the fourth
        /// position. It comes before RES_TOK_17320 as that name's prefix.
        /// </summary>
        public static string RES_TOK_1732 {
            get {
                return RC.GetStr("RES_TOK_1732");
            }
        }
        
        public static string RES_TOK_17320 {
            get {
                return RC.GetStr("RES_TOK_17320");
            }
        }
        
        public static string RES_TOK_17321 {
            get {
                return RC.GetStr("RES_TOK_17321");
            }
        }
        
        public static string RES_TOK_17322 {
            get {
                return RC.GetStr("RES_TOK_17322");
            }
        }
        
        public static string RES_TOK_17323 {
            get {
                return RC.GetStr("RES_TOK_17323");
            }
        }
        
        public static string RES_TOK_17324 {
            get {
                return RC.GetStr("RES_TOK_17324");
            }
        }
        
        public static string RES_TOK_17325 {
            get {
                return RC.GetStr("RES_TOK_17325");
            }
        }
        
        public static string RES_TOK_17326 {
            get {
                return RC.GetStr("RES_TOK_17326");
            }
        }
        
        public static string RES_TOK_17327 {
            get {
                return RC.GetStr("RES_TOK_17327");
            }
        }
        
        public static string RES_TOK_17328 {
            get {
                return RC.GetStr("RES_TOK_17328");
            }
        }
        
        public static string RES_TOK_17329 {
            get {
                return RC.GetStr("RES_TOK_17329");
            }
        }
        
        /// <summary>
        /// RES_TOK_1733 follows RES_TOK_17329 because the fourth characters are '2' and '3'. It is
        /// the last four-digit name in this part.
        /// </summary>
        public static string RES_TOK_1733 {
            get {
                return RC.GetStr("RES_TOK_1733");
            }
        }
        
        /// <summary>
        /// RES_TOK_17330 starts the final group, which runs up to RES_TOK_17337. The names are
        /// still placed by the same character-by-character order.
        /// </summary>
        public static string RES_TOK_17330 {
            get {
                return RC.GetStr("RES_TOK_17330");
            }
        }
        
        public static string RES_TOK_17331 {
            get {
                return RC.GetStr("RES_TOK_17331");
            }
        }
        
        public static string RES_TOK_17332 {
            get {
                return RC.GetStr("RES_TOK_17332");
            }
        }
        
        public static string RES_TOK_17333 {
            get {
                return RC.GetStr("RES_TOK_17333");
            }
        }
        
        public static string RES_TOK_17334 {
            get {
                return RC.GetStr("RES_TOK_17334");
            }
        }
        
        public static string RES_TOK_17335 {
            get {
                return RC.GetStr("RES_TOK_17335");
            }
        }
        
        public static string RES_TOK_17336 {
            get {
                return RC.GetStr("RES_TOK_17336");
            }
        }
        
        /// <summary>
        /// RES_TOK_17337 is the last member in this part. Any new name that sorts after "17337" by
        /// the same character-by-character rule would go below it, and any that sorts earlier goes
        /// where that rule puts it among the members above.
        /// </summary>
        public static string RES_TOK_17337 {
            get {
                return RC.GetStr("RES_TOK_17337");
            }
        }
    }
}
