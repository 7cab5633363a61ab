#pragma warning disable 1591

namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The string literal, not the property name, is what reaches RC.GetStr; since nameof is
        /// not used, renaming the property leaves the requested key unchanged, and editing the
        /// literal changes the key while the name stays put. Keep the two identical, as every entry
        /// in this class does, so a member can be found from its key and a key from its member.
        /// </summary>
        public static string RES_TOK_16152 => RC.GetStr("RES_TOK_16152");
        /// <summary>
        /// An expression-bodied property has only a getter, so an assignment such as
        /// RS.RES_TOK_16153 = "x" fails to compile; the only way a caller gets a value here is
        /// through the RC.GetStr call.
        /// </summary>
        public static string RES_TOK_16153 => RC.GetStr("RES_TOK_16153");
        public static string RES_TOK_16154 => RC.GetStr("RES_TOK_16154");
        public static string RES_TOK_16155 => RC.GetStr("RES_TOK_16155");
        public static string RES_TOK_16156 => RC.GetStr("RES_TOK_16156");
        public static string RES_TOK_16157 => RC.GetStr("RES_TOK_16157");
        public static string RES_TOK_16158 => RC.GetStr("RES_TOK_16158");
        public static string RES_TOK_16159 => RC.GetStr("RES_TOK_16159");
        /// <summary>
        /// Entries follow ordinal string order of their names rather than numeric order: comparing
        /// RES_TOK_16159 with RES_TOK_1616, the fourth digit differs, 5 against 6, so 16159 comes
        /// first, and RES_TOK_1616 precedes RES_TOK_16160 because it is a prefix of it.
        /// </summary>
        public static string RES_TOK_1616 => RC.GetStr("RES_TOK_1616");
        public static string RES_TOK_16160 => RC.GetStr("RES_TOK_16160");
        public static string RES_TOK_16161 => RC.GetStr("RES_TOK_16161");
        public static string RES_TOK_16162 => RC.GetStr("RES_TOK_16162");
        public static string RES_TOK_16163 => RC.GetStr("RES_TOK_16163");
        public static string RES_TOK_16164 => RC.GetStr("RES_TOK_16164");
        public static string RES_TOK_16165 => RC.GetStr("RES_TOK_16165");
        public static string RES_TOK_16166 => RC.GetStr("RES_TOK_16166");
        public static string RES_TOK_16167 => RC.GetStr("RES_TOK_16167");
        public static string RES_TOK_16168 => RC.GetStr("RES_TOK_16168");
        public static string RES_TOK_16169 => RC.GetStr("RES_TOK_16169");
        /// <summary>
        /// The same rule puts RES_TOK_1617 after RES_TOK_16169 and before RES_TOK_16170; in C# the
        /// order in which members are declared has no effect on behavior, so this order only helps
        /// a reader find a key by scanning.
        /// </summary>
        public static string RES_TOK_1617 => RC.GetStr("RES_TOK_1617");
        public static string RES_TOK_16170 => RC.GetStr("RES_TOK_16170");
        public static string RES_TOK_16171 => RC.GetStr("RES_TOK_16171");
        public static string RES_TOK_16172 => RC.GetStr("RES_TOK_16172");
        public static string RES_TOK_16173 => RC.GetStr("RES_TOK_16173");
        public static string RES_TOK_16174 => RC.GetStr("RES_TOK_16174");
        public static string RES_TOK_16175 => RC.GetStr("RES_TOK_16175");
        public static string RES_TOK_16176 => RC.GetStr("RES_TOK_16176");
        public static string RES_TOK_16177 => RC.GetStr("RES_TOK_16177");
        public static string RES_TOK_16178 => RC.GetStr("RES_TOK_16178");
        public static string RES_TOK_16179 => RC.GetStr("RES_TOK_16179");
        public static string RES_TOK_1618 => RC.GetStr("RES_TOK_1618");
        public static string RES_TOK_16180 => RC.GetStr("RES_TOK_16180");
        public static string RES_TOK_16181 => RC.GetStr("RES_TOK_16181");
        public static string RES_TOK_16182 => RC.GetStr("RES_TOK_16182");
        public static string RES_TOK_16183 => RC.GetStr("RES_TOK_16183");
        public static string RES_TOK_16184 => RC.GetStr("RES_TOK_16184");
        public static string RES_TOK_16185 => RC.GetStr("RES_TOK_16185");
        public static string RES_TOK_16186 => RC.GetStr("RES_TOK_16186");
        public static string RES_TOK_16187 => RC.GetStr("RES_TOK_16187");
        public static string RES_TOK_16188 => RC.GetStr("RES_TOK_16188");
        public static string RES_TOK_16189 => RC.GetStr("RES_TOK_16189");
        public static string RES_TOK_1619 => RC.GetStr("RES_TOK_1619");
        public static string RES_TOK_16190 => RC.GetStr("RES_TOK_16190");
        public static string RES_TOK_16191 => RC.GetStr("RES_TOK_16191");
        public static string RES_TOK_16192 => RC.GetStr("RES_TOK_16192");
        public static string RES_TOK_16193 => RC.GetStr("RES_TOK_16193");
        public static string RES_TOK_16194 => RC.GetStr("RES_TOK_16194");
        public static string RES_TOK_16195 => RC.GetStr("RES_TOK_16195");
        public static string RES_TOK_16196 => RC.GetStr("RES_TOK_16196");
        public static string RES_TOK_16197 => RC.GetStr("RES_TOK_16197");
        public static string RES_TOK_16198 => RC.GetStr("RES_TOK_16198");
        public static string RES_TOK_16199 => RC.GetStr("RES_TOK_16199");
        /// <summary>
        /// RES_TOK_162 has three digits yet sits between RES_TOK_16199 and RES_TOK_1620: against
        /// 16199 the third digit decides, 1 against 2, so 16199 comes first, and 162 is a prefix of
        /// 1620, so it comes before that.
        /// </summary>
        public static string RES_TOK_162 => RC.GetStr("RES_TOK_162");
        /// <summary>
        /// RES_TOK_1620 follows RES_TOK_162 and precedes RES_TOK_16200 because in each pair the
        /// shorter name is a prefix of the longer one, and a prefix sorts first in ordinal
        /// comparison.
        /// </summary>
        public static string RES_TOK_1620 => RC.GetStr("RES_TOK_1620");
        public static string RES_TOK_16200 => RC.GetStr("RES_TOK_16200");
        public static string RES_TOK_16201 => RC.GetStr("RES_TOK_16201");
        public static string RES_TOK_16202 => RC.GetStr("RES_TOK_16202");
        public static string RES_TOK_16203 => RC.GetStr("RES_TOK_16203");
        public static string RES_TOK_16204 => RC.GetStr("RES_TOK_16204");
        public static string RES_TOK_16205 => RC.GetStr("RES_TOK_16205");
        public static string RES_TOK_16206 => RC.GetStr("RES_TOK_16206");
        public static string RES_TOK_16207 => RC.GetStr("RES_TOK_16207");
        public static string RES_TOK_16208 => RC.GetStr("RES_TOK_16208");
        public static string RES_TOK_16209 => RC.GetStr("RES_TOK_16209");
        public static string RES_TOK_1621 => RC.GetStr("RES_TOK_1621");
        public static string RES_TOK_16210 => RC.GetStr("RES_TOK_16210");
        public static string RES_TOK_16211 => RC.GetStr("RES_TOK_16211");
        public static string RES_TOK_16212 => RC.GetStr("RES_TOK_16212");
        public static string RES_TOK_16213 => RC.GetStr("RES_TOK_16213");
        public static string RES_TOK_16214 => RC.GetStr("RES_TOK_16214");
        public static string RES_TOK_16215 => RC.GetStr("RES_TOK_16215");
        public static string RES_TOK_16216 => RC.GetStr("RES_TOK_16216");
        public static string RES_TOK_16217 => RC.GetStr("RES_TOK_16217");
        public static string RES_TOK_16218 => RC.GetStr("RES_TOK_16218");
        public static string RES_TOK_16219 => RC.GetStr("RES_TOK_16219");
        public static string RES_TOK_1622 => RC.GetStr("RES_TOK_1622");
        public static string RES_TOK_16220 => RC.GetStr("RES_TOK_16220");
        public static string RES_TOK_16221 => RC.GetStr("RES_TOK_16221");
        public static string RES_TOK_16222 => RC.GetStr("RES_TOK_16222");
        public static string RES_TOK_16223 => RC.GetStr("RES_TOK_16223");
        public static string RES_TOK_16224 => RC.GetStr("RES_TOK_16224");
        public static string RES_TOK_16225 => RC.GetStr("RES_TOK_16225");
        public static string RES_TOK_16226 => RC.GetStr("RES_TOK_16226");
        public static string RES_TOK_16227 => RC.GetStr("RES_TOK_16227");
        public static string RES_TOK_16228 => RC.GetStr("RES_TOK_16228");
        public static string RES_TOK_16229 => RC.GetStr("RES_TOK_16229");
        public static string RES_TOK_1623 => RC.GetStr("RES_TOK_1623");
        public static string RES_TOK_16230 => RC.GetStr("RES_TOK_16230");
        public static string RES_TOK_16231 => RC.GetStr("RES_TOK_16231");
        public static string RES_TOK_16232 => RC.GetStr("RES_TOK_16232");
        public static string RES_TOK_16233 => RC.GetStr("RES_TOK_16233");
        public static string RES_TOK_16234 => RC.GetStr("RES_TOK_16234");
        public static string RES_TOK_16235 => RC.GetStr("RES_TOK_16235");
        public static string RES_TOK_16236 => RC.GetStr("RES_TOK_16236");
        public static string RES_TOK_16237 => RC.GetStr("RES_TOK_16237");
        public static string RES_TOK_16238 => RC.GetStr("RES_TOK_16238");
        public static string RES_TOK_16239 => RC.GetStr("RES_TOK_16239");
        public static string RES_TOK_1624 => RC.GetStr("RES_TOK_1624");
        public static string RES_TOK_16240 => RC.GetStr("RES_TOK_16240");
        public static string RES_TOK_16241 => RC.GetStr("RES_TOK_16241");
        public static string RES_TOK_16242 => RC.GetStr("RES_TOK_16242");
        public static string RES_TOK_16243 => RC.GetStr("RES_TOK_16243");
        public static string RES_TOK_16244 => RC.GetStr("RES_TOK_16244");
        public static string RES_TOK_16245 => RC.GetStr("RES_TOK_16245");
        public static string RES_TOK_16246 => RC.GetStr("RES_TOK_16246");
        public static string RES_TOK_16247 => RC.GetStr("RES_TOK_16247");
        public static string RES_TOK_16248 => RC.GetStr("RES_TOK_16248");
        public static string RES_TOK_16249 => RC.GetStr("RES_TOK_16249");
        public static string RES_TOK_1625 => RC.GetStr("RES_TOK_1625");
        public static string RES_TOK_16250 => RC.GetStr("RES_TOK_16250");
        public static string RES_TOK_16251 => RC.GetStr("RES_TOK_16251");
        public static string RES_TOK_16252 => RC.GetStr("RES_TOK_16252");
        public static string RES_TOK_16253 => RC.GetStr("RES_TOK_16253");
        public static string RES_TOK_16254 => RC.GetStr("RES_TOK_16254");
        public static string RES_TOK_16255 => RC.GetStr("RES_TOK_16255");
        public static string RES_TOK_16256 => RC.GetStr("RES_TOK_16256");
        public static string RES_TOK_16257 => RC.GetStr("RES_TOK_16257");
        public static string RES_TOK_16258 => RC.GetStr("RES_TOK_16258");
        public static string RES_TOK_16259 => RC.GetStr("RES_TOK_16259");
        public static string RES_TOK_1626 => RC.GetStr("RES_TOK_1626");
        public static string RES_TOK_16260 => RC.GetStr("RES_TOK_16260");
        public static string RES_TOK_16261 => RC.GetStr("RES_TOK_16261");
        public static string RES_TOK_16262 => RC.GetStr("RES_TOK_16262");
        public static string RES_TOK_16263 => RC.GetStr("RES_TOK_16263");
        public static string RES_TOK_16264 => RC.GetStr("RES_TOK_16264");
        public static string RES_TOK_16265 => RC.GetStr("RES_TOK_16265");
        public static string RES_TOK_16266 => RC.GetStr("RES_TOK_16266");
        public static string RES_TOK_16267 => RC.GetStr("RES_TOK_16267");
        public static string RES_TOK_16268 => RC.GetStr("RES_TOK_16268");
        public static string RES_TOK_16269 => RC.GetStr("RES_TOK_16269");
        public static string RES_TOK_1627 => RC.GetStr("RES_TOK_1627");
        public static string RES_TOK_16270 => RC.GetStr("RES_TOK_16270");
        public static string RES_TOK_16271 => RC.GetStr("RES_TOK_16271");
        public static string RES_TOK_16272 => RC.GetStr("RES_TOK_16272");
        public static string RES_TOK_16273 => RC.GetStr("RES_TOK_16273");
        public static string RES_TOK_16274 => RC.GetStr("RES_TOK_16274");
        public static string RES_TOK_16275 => RC.GetStr("RES_TOK_16275");
        public static string RES_TOK_16276 => RC.GetStr("RES_TOK_16276");
        public static string RES_TOK_16277 => RC.GetStr("RES_TOK_16277");
        public static string RES_TOK_16278 => RC.GetStr("RES_TOK_16278");
        public static string RES_TOK_16279 => RC.GetStr("RES_TOK_16279");
        public static string RES_TOK_1628 => RC.GetStr("RES_TOK_1628");
        public static string RES_TOK_16280 => RC.GetStr("RES_TOK_16280");
        public static string RES_TOK_16281 => RC.GetStr("RES_TOK_16281");
        public static string RES_TOK_16282 => RC.GetStr("RES_TOK_16282");
        public static string RES_TOK_16283 => RC.GetStr("RES_TOK_16283");
        public static string RES_TOK_16284 => RC.GetStr("RES_TOK_16284");
        public static string RES_TOK_16285 => RC.GetStr("RES_TOK_16285");
        public static string RES_TOK_16286 => RC.GetStr("RES_TOK_16286");
        public static string RES_TOK_16287 => RC.GetStr("RES_TOK_16287");
        public static string RES_TOK_16288 => RC.GetStr("RES_TOK_16288");
        public static string RES_TOK_16289 => RC.GetStr("RES_TOK_16289");
        public static string RES_TOK_1629 => RC.GetStr("RES_TOK_1629");
        public static string RES_TOK_16290 => RC.GetStr("RES_TOK_16290");
        public static string RES_TOK_16291 => RC.GetStr("RES_TOK_16291");
        public static string RES_TOK_16292 => RC.GetStr("RES_TOK_16292");
        public static string RES_TOK_16293 => RC.GetStr("RES_TOK_16293");
        public static string RES_TOK_16294 => RC.GetStr("RES_TOK_16294");
        public static string RES_TOK_16295 => RC.GetStr("RES_TOK_16295");
        public static string RES_TOK_16296 => RC.GetStr("RES_TOK_16296");
        public static string RES_TOK_16297 => RC.GetStr("RES_TOK_16297");
        public static string RES_TOK_16298 => RC.GetStr("RES_TOK_16298");
        public static string RES_TOK_16299 => RC.GetStr("RES_TOK_16299");
        /// <summary>
        /// A new entry should be placed by the same comparison: RES_TOK_163 goes after
        /// RES_TOK_16299, where the third digit 3 beats 2, and before RES_TOK_1630, of which it is
        /// a prefix.
        /// </summary>
        public static string RES_TOK_163 => RC.GetStr("RES_TOK_163");
        public static string RES_TOK_1630 => RC.GetStr("RES_TOK_1630");
        /// <summary>
        /// These getters take no arguments and do no checking of their own, so if RC.GetStr throws
        /// or returns null for a key, that outcome reaches the caller of the property unchanged.
        /// </summary>
        public static string RES_TOK_16300 => RC.GetStr("RES_TOK_16300");
        public static string RES_TOK_16301 => RC.GetStr("RES_TOK_16301");
        public static string RES_TOK_16302 => RC.GetStr("RES_TOK_16302");
        public static string RES_TOK_16303 => RC.GetStr("RES_TOK_16303");
        public static string RES_TOK_16304 => RC.GetStr("RES_TOK_16304");
        public static string RES_TOK_16305 => RC.GetStr("RES_TOK_16305");
        public static string RES_TOK_16306 => RC.GetStr("RES_TOK_16306");
        public static string RES_TOK_16307 => RC.GetStr("RES_TOK_16307");
        public static string RES_TOK_16308 => RC.GetStr("RES_TOK_16308");
        public static string RES_TOK_16309 => RC.GetStr("RES_TOK_16309");
        public static string RES_TOK_1631 => RC.GetStr("RES_TOK_1631");
        public static string RES_TOK_16310 => RC.GetStr("RES_TOK_16310");
        public static string RES_TOK_16311 => RC.GetStr("RES_TOK_16311");
        public static string RES_TOK_16312 => RC.GetStr("RES_TOK_16312");
        public static string RES_TOK_16313 => RC.GetStr("RES_TOK_16313");
        public static string RES_TOK_16314 => RC.GetStr("RES_TOK_16314");
        public static string RES_TOK_16315 => RC.GetStr("RES_TOK_16315");
        public static string RES_TOK_16316 => RC.GetStr("RES_TOK_16316");
        public static string RES_TOK_16317 => RC.GetStr("RES_TOK_16317");
        public static string RES_TOK_16318 => RC.GetStr("RES_TOK_16318");
        public static string RES_TOK_16319 => RC.GetStr("RES_TOK_16319");
        public static string RES_TOK_1632 => RC.GetStr("RES_TOK_1632");
        public static string RES_TOK_16320 => RC.GetStr("RES_TOK_16320");
        public static string RES_TOK_16321 => RC.GetStr("RES_TOK_16321");
        public static string RES_TOK_16322 => RC.GetStr("RES_TOK_16322");
        public static string RES_TOK_16323 => RC.GetStr("RES_TOK_16323");
        public static string RES_TOK_16324 => RC.GetStr("RES_TOK_16324");
        public static string RES_TOK_16325 => RC.GetStr("RES_TOK_16325");
        public static string RES_TOK_16326 => RC.GetStr("RES_TOK_16326");
        public static string RES_TOK_16327 => RC.GetStr("RES_TOK_16327");
        public static string RES_TOK_16328 => RC.GetStr("RES_TOK_16328");
        public static string RES_TOK_16329 => RC.GetStr("RES_TOK_16329");
        public static string RES_TOK_1633 => RC.GetStr("RES_TOK_1633");
        public static string RES_TOK_16330 => RC.GetStr("RES_TOK_16330");
        public static string RES_TOK_16331 => RC.GetStr("RES_TOK_16331");
        public static string RES_TOK_16332 => RC.GetStr("RES_TOK_16332");
        public static string RES_TOK_16333 => RC.GetStr("RES_TOK_16333");
        public static string RES_TOK_16334 => RC.GetStr("RES_TOK_16334");
        public static string RES_TOK_16335 => RC.GetStr("RES_TOK_16335");
        public static string RES_TOK_16336 => RC.GetStr("RES_TOK_16336");
        public static string RES_TOK_16337 => RC.GetStr("RES_TOK_16337");
        public static string RES_TOK_16338 => RC.GetStr("RES_TOK_16338");
        public static string RES_TOK_16339 => RC.GetStr("RES_TOK_16339");
        public static string RES_TOK_1634 => RC.GetStr("RES_TOK_1634");
        public static string RES_TOK_16340 => RC.GetStr("RES_TOK_16340");
        public static string RES_TOK_16341 => RC.GetStr("RES_TOK_16341");
        public static string RES_TOK_16342 => RC.GetStr("RES_TOK_16342");
        public static string RES_TOK_16343 => RC.GetStr("RES_TOK_16343");
        public static string RES_TOK_16344 => RC.GetStr("RES_TOK_16344");
        public static string RES_TOK_16345 => RC.GetStr("RES_TOK_16345");
        public static string RES_TOK_16346 => RC.GetStr("RES_TOK_16346");
        public static string RES_TOK_16347 => RC.GetStr("RES_TOK_16347");
        public static string RES_TOK_16348 => RC.GetStr("RES_TOK_16348");
        public static string RES_TOK_16349 => RC.GetStr("RES_TOK_16349");
        public static string RES_TOK_1635 => RC.GetStr("RES_TOK_1635");
        public static string RES_TOK_16350 => RC.GetStr("RES_TOK_16350");
        public static string RES_TOK_16351 => RC.GetStr("RES_TOK_16351");
        public static string RES_TOK_16352 => RC.GetStr("RES_TOK_16352");
        public static string RES_TOK_16353 => RC.GetStr("RES_TOK_16353");
        public static string RES_TOK_16354 => RC.GetStr("RES_TOK_16354");
        public static string RES_TOK_16355 => RC.GetStr("RES_TOK_16355");
        public static string RES_TOK_16356 => RC.GetStr("RES_TOK_16356");
        public static string RES_TOK_16357 => RC.GetStr("RES_TOK_16357");
        public static string RES_TOK_16358 => RC.GetStr("RES_TOK_16358");
        public static string RES_TOK_16359 => RC.GetStr("RES_TOK_16359");
        public static string RES_TOK_1636 => RC.GetStr("RES_TOK_1636");
        public static string RES_TOK_16360 => RC.GetStr("RES_TOK_16360");
        public static string RES_TOK_16361 => RC.GetStr("RES_TOK_16361");
        public static string RES_TOK_16362 => RC.GetStr("RES_TOK_16362");
        public static string RES_TOK_16363 => RC.GetStr("RES_TOK_16363");
        public static string RES_TOK_16364 => RC.GetStr("RES_TOK_16364");
        public static string RES_TOK_16365 => RC.GetStr("RES_TOK_16365");
        public static string RES_TOK_16366 => RC.GetStr("RES_TOK_16366");
        public static string RES_TOK_16367 => RC.GetStr("RES_TOK_16367");
        public static string RES_TOK_16368 => RC.GetStr("RES_TOK_16368");
        public static string RES_TOK_16369 => RC.GetStr("RES_TOK_16369");
        public static string RES_TOK_1637 => RC.GetStr("RES_TOK_1637");
        public static string RES_TOK_16370 => RC.GetStr("RES_TOK_16370");
        public static string RES_TOK_16371 => RC.GetStr("RES_TOK_16371");
        public static string RES_TOK_16372 => RC.GetStr("RES_TOK_16372");
        public static string RES_TOK_16373 => RC.GetStr("RES_TOK_16373");
        public static string RES_TOK_16374 => RC.GetStr("RES_TOK_16374");
        public static string RES_TOK_16375 => RC.GetStr("RES_TOK_16375");
        /// <summary>
        /// After RES_TOK_16375 the names drop back to four digits: RES_TOK_1638 follows it because
        /// at the fourth digit 8 exceeds 7, and RES_TOK_1639 follows 1638 in turn.
        /// </summary>
        public static string RES_TOK_1638 => RC.GetStr("RES_TOK_1638");
        public static string RES_TOK_1639 => RC.GetStr("RES_TOK_1639");
        /// <summary>
        /// RES_TOK_164 follows RES_TOK_1639 because the third digit 4 exceeds 3, and precedes
        /// RES_TOK_1640 as its prefix, the same pattern seen for 162 and 163.
        /// </summary>
        public static string RES_TOK_164 => RC.GetStr("RES_TOK_164");
        public static string RES_TOK_1640 => RC.GetStr("RES_TOK_1640");
        public static string RES_TOK_1641 => RC.GetStr("RES_TOK_1641");
        public static string RES_TOK_1642 => RC.GetStr("RES_TOK_1642");
        public static string RES_TOK_1643 => RC.GetStr("RES_TOK_1643");
        public static string RES_TOK_1644 => RC.GetStr("RES_TOK_1644");
        public static string RES_TOK_1645 => RC.GetStr("RES_TOK_1645");
        public static string RES_TOK_1646 => RC.GetStr("RES_TOK_1646");
        public static string RES_TOK_1647 => RC.GetStr("RES_TOK_1647");
        public static string RES_TOK_1648 => RC.GetStr("RES_TOK_1648");
        public static string RES_TOK_1649 => RC.GetStr("RES_TOK_1649");
        /// <summary>
        /// RES_TOK_165 sits between RES_TOK_1649 and RES_TOK_1650 by the same two rules: the third
        /// digit 5 beats 4, and 165 is a prefix of 1650.
        /// </summary>
        public static string RES_TOK_165 => RC.GetStr("RES_TOK_165");
        public static string RES_TOK_1650 => RC.GetStr("RES_TOK_1650");
        /// <summary>
        /// RES_TOK_16500 comes right after RES_TOK_1650 by the prefix rule, so anyone looking for
        /// the 16500 keys by number must look here rather than next to RES_TOK_16375, their nearest
        /// lower numeric neighbour in this class.
        /// </summary>
        public static string RES_TOK_16500 => RC.GetStr("RES_TOK_16500");
        public static string RES_TOK_16501 => RC.GetStr("RES_TOK_16501");
        public static string RES_TOK_16502 => RC.GetStr("RES_TOK_16502");
        public static string RES_TOK_16503 => RC.GetStr("RES_TOK_16503");
        public static string RES_TOK_16504 => RC.GetStr("RES_TOK_16504");
        public static string RES_TOK_16505 => RC.GetStr("RES_TOK_16505");
        public static string RES_TOK_16506 => RC.GetStr("RES_TOK_16506");
        public static string RES_TOK_16507 => RC.GetStr("RES_TOK_16507");
        public static string RES_TOK_16508 => RC.GetStr("RES_TOK_16508");
        public static string RES_TOK_16509 => RC.GetStr("RES_TOK_16509");
        /// <summary>
        /// RES_TOK_1651 falls between RES_TOK_16509 and RES_TOK_16510: at the fourth digit 1
        /// exceeds 0, so it follows 16509, and being a prefix of 16510 it comes before that.
        /// </summary>
        public static string RES_TOK_1651 => RC.GetStr("RES_TOK_1651");
        public static string RES_TOK_16510 => RC.GetStr("RES_TOK_16510");
        public static string RES_TOK_16511 => RC.GetStr("RES_TOK_16511");
        public static string RES_TOK_16512 => RC.GetStr("RES_TOK_16512");
        public static string RES_TOK_16513 => RC.GetStr("RES_TOK_16513");
        public static string RES_TOK_16514 => RC.GetStr("RES_TOK_16514");
        public static string RES_TOK_16515 => RC.GetStr("RES_TOK_16515");
        public static string RES_TOK_16516 => RC.GetStr("RES_TOK_16516");
        /// <summary>
        /// Each read of a property such as RES_TOK_16517, including repeated reads in a loop, calls
        /// RC.GetStr again with the same key; a caller that needs the same text many times in one
        /// place can keep the returned string in a local to make that call once.
        /// </summary>
        public static string RES_TOK_16517 => RC.GetStr("RES_TOK_16517");
    }
}
