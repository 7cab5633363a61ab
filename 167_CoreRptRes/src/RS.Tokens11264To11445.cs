/*
 * Exposes a block of read-only static string properties on the partial class RS, each a one-line
 * getter that hands a fixed key to RC.GetStr and returns that call's result unchanged. No field or
 * shared state is declared here: every read of a property makes a new call, so two reads of the
 * same member mean two calls. The members are sorted by the characters of their names rather than
 * by numeric value, so shorter names such as RES_TOK_113 sit among the five-digit ones. Because RS
 * is partial, these members join the others declared in the other parts of the class under one
 * type.
 */
namespace Core.Rpt.Res
{
    using Core.Sys;

    /// <summary>
    /// Provides access to localized string resources.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// The key literal passed to GetStr is spelled exactly like the property name, and every
        /// member below follows that pattern. Renaming a property without changing its literal, or
        /// the reverse, splits the two apart; the compiler checks neither, since the key is only a
        /// string.
        /// </summary>
        [NotNull]
        public static string RES_TOK_11264 { get { return RC.GetStr("RES_TOK_11264"); } }

        /// <summary>
        /// Each getter has no body beyond the return, so it adds no null check, trimming,
        /// formatting or fallback of its own; the NotNull promise rests wholly on what GetStr
        /// returns for the key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_11265 { get { return RC.GetStr("RES_TOK_11265"); } }

        [NotNull]
        public static string RES_TOK_11266 { get { return RC.GetStr("RES_TOK_11266"); } }

        [NotNull]
        public static string RES_TOK_11267 { get { return RC.GetStr("RES_TOK_11267"); } }

        [NotNull]
        public static string RES_TOK_11268 { get { return RC.GetStr("RES_TOK_11268"); } }

        [NotNull]
        public static string RES_TOK_11269 { get { return RC.GetStr("RES_TOK_11269"); } }

        /// <summary>
        /// Placed between 11269 and 11270 because names are compared character by character: "1127"
        /// shares the prefix "1126" up to its fourth digit and then sorts ahead of "11270" by being
        /// shorter. A new member added by hand should follow the same rule so the list stays
        /// searchable by eye.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1127 { get { return RC.GetStr("RES_TOK_1127"); } }

        [NotNull]
        public static string RES_TOK_11270 { get { return RC.GetStr("RES_TOK_11270"); } }

        [NotNull]
        public static string RES_TOK_11271 { get { return RC.GetStr("RES_TOK_11271"); } }

        [NotNull]
        public static string RES_TOK_11272 { get { return RC.GetStr("RES_TOK_11272"); } }

        [NotNull]
        public static string RES_TOK_11273 { get { return RC.GetStr("RES_TOK_11273"); } }

        [NotNull]
        public static string RES_TOK_11274 { get { return RC.GetStr("RES_TOK_11274"); } }

        [NotNull]
        public static string RES_TOK_11275 { get { return RC.GetStr("RES_TOK_11275"); } }

        [NotNull]
        public static string RES_TOK_11276 { get { return RC.GetStr("RES_TOK_11276"); } }

        [NotNull]
        public static string RES_TOK_11277 { get { return RC.GetStr("RES_TOK_11277"); } }

        [NotNull]
        public static string RES_TOK_11278 { get { return RC.GetStr("RES_TOK_11278"); } }

        [NotNull]
        public static string RES_TOK_11279 { get { return RC.GetStr("RES_TOK_11279"); } }

        /// <summary>
        /// RES_TOK_1128 lands between 11279 and 11280 by the same text ordering, not because of any
        /// numeric link to its neighbours.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1128 { get { return RC.GetStr("RES_TOK_1128"); } }

        [NotNull]
        public static string RES_TOK_11280 { get { return RC.GetStr("RES_TOK_11280"); } }

        [NotNull]
        public static string RES_TOK_11281 { get { return RC.GetStr("RES_TOK_11281"); } }

        [NotNull]
        public static string RES_TOK_11282 { get { return RC.GetStr("RES_TOK_11282"); } }

        [NotNull]
        public static string RES_TOK_11283 { get { return RC.GetStr("RES_TOK_11283"); } }

        [NotNull]
        public static string RES_TOK_11284 { get { return RC.GetStr("RES_TOK_11284"); } }

        [NotNull]
        public static string RES_TOK_11285 { get { return RC.GetStr("RES_TOK_11285"); } }

        [NotNull]
        public static string RES_TOK_11286 { get { return RC.GetStr("RES_TOK_11286"); } }

        [NotNull]
        public static string RES_TOK_11287 { get { return RC.GetStr("RES_TOK_11287"); } }

        [NotNull]
        public static string RES_TOK_11288 { get { return RC.GetStr("RES_TOK_11288"); } }

        [NotNull]
        public static string RES_TOK_11289 { get { return RC.GetStr("RES_TOK_11289"); } }

        [NotNull]
        public static string RES_TOK_1129 { get { return RC.GetStr("RES_TOK_1129"); } }

        [NotNull]
        public static string RES_TOK_11290 { get { return RC.GetStr("RES_TOK_11290"); } }

        [NotNull]
        public static string RES_TOK_11291 { get { return RC.GetStr("RES_TOK_11291"); } }

        [NotNull]
        public static string RES_TOK_11292 { get { return RC.GetStr("RES_TOK_11292"); } }

        [NotNull]
        public static string RES_TOK_11293 { get { return RC.GetStr("RES_TOK_11293"); } }

        [NotNull]
        public static string RES_TOK_11294 { get { return RC.GetStr("RES_TOK_11294"); } }

        [NotNull]
        public static string RES_TOK_11295 { get { return RC.GetStr("RES_TOK_11295"); } }

        [NotNull]
        public static string RES_TOK_11296 { get { return RC.GetStr("RES_TOK_11296"); } }

        [NotNull]
        public static string RES_TOK_11297 { get { return RC.GetStr("RES_TOK_11297"); } }

        [NotNull]
        public static string RES_TOK_11298 { get { return RC.GetStr("RES_TOK_11298"); } }

        [NotNull]
        public static string RES_TOK_11299 { get { return RC.GetStr("RES_TOK_11299"); } }

        /// <summary>
        /// A three-digit name follows the same rule: "113" is a prefix of "1130", so RES_TOK_113
        /// sorts just before RES_TOK_1130 and after every name starting "1129".
        /// </summary>
        [NotNull]
        public static string RES_TOK_113 { get { return RC.GetStr("RES_TOK_113"); } }

        [NotNull]
        public static string RES_TOK_1130 { get { return RC.GetStr("RES_TOK_1130"); } }

        /// <summary>
        /// As an example, reading RS.RES_TOK_11300 evaluates RC.GetStr("RES_TOK_11300") at that
        /// moment and returns its string; nothing is kept in RS afterwards, so a caller needing one
        /// fixed value across several uses must keep the result itself.
        /// </summary>
        [NotNull]
        public static string RES_TOK_11300 { get { return RC.GetStr("RES_TOK_11300"); } }

        [NotNull]
        public static string RES_TOK_11301 { get { return RC.GetStr("RES_TOK_11301"); } }

        [NotNull]
        public static string RES_TOK_11302 { get { return RC.GetStr("RES_TOK_11302"); } }

        [NotNull]
        public static string RES_TOK_11303 { get { return RC.GetStr("RES_TOK_11303"); } }

        [NotNull]
        public static string RES_TOK_11304 { get { return RC.GetStr("RES_TOK_11304"); } }

        [NotNull]
        public static string RES_TOK_11305 { get { return RC.GetStr("RES_TOK_11305"); } }

        [NotNull]
        public static string RES_TOK_11306 { get { return RC.GetStr("RES_TOK_11306"); } }

        [NotNull]
        public static string RES_TOK_11307 { get { return RC.GetStr("RES_TOK_11307"); } }

        [NotNull]
        public static string RES_TOK_11308 { get { return RC.GetStr("RES_TOK_11308"); } }

        [NotNull]
        public static string RES_TOK_11309 { get { return RC.GetStr("RES_TOK_11309"); } }

        [NotNull]
        public static string RES_TOK_1131 { get { return RC.GetStr("RES_TOK_1131"); } }

        [NotNull]
        public static string RES_TOK_11310 { get { return RC.GetStr("RES_TOK_11310"); } }

        [NotNull]
        public static string RES_TOK_11311 { get { return RC.GetStr("RES_TOK_11311"); } }

        [NotNull]
        public static string RES_TOK_11312 { get { return RC.GetStr("RES_TOK_11312"); } }

        [NotNull]
        public static string RES_TOK_11313 { get { return RC.GetStr("RES_TOK_11313"); } }

        [NotNull]
        public static string RES_TOK_11314 { get { return RC.GetStr("RES_TOK_11314"); } }

        [NotNull]
        public static string RES_TOK_11315 { get { return RC.GetStr("RES_TOK_11315"); } }

        [NotNull]
        public static string RES_TOK_11316 { get { return RC.GetStr("RES_TOK_11316"); } }

        [NotNull]
        public static string RES_TOK_11317 { get { return RC.GetStr("RES_TOK_11317"); } }

        [NotNull]
        public static string RES_TOK_11318 { get { return RC.GetStr("RES_TOK_11318"); } }

        [NotNull]
        public static string RES_TOK_11319 { get { return RC.GetStr("RES_TOK_11319"); } }

        [NotNull]
        public static string RES_TOK_1132 { get { return RC.GetStr("RES_TOK_1132"); } }

        /// <summary>
        /// Every member is static and has only a getter, so callers use RS.Name with no instance
        /// and cannot assign through these properties.
        /// </summary>
        [NotNull]
        public static string RES_TOK_11320 { get { return RC.GetStr("RES_TOK_11320"); } }

        [NotNull]
        public static string RES_TOK_11321 { get { return RC.GetStr("RES_TOK_11321"); } }

        [NotNull]
        public static string RES_TOK_11322 { get { return RC.GetStr("RES_TOK_11322"); } }

        [NotNull]
        public static string RES_TOK_11323 { get { return RC.GetStr("RES_TOK_11323"); } }

        [NotNull]
        public static string RES_TOK_11324 { get { return RC.GetStr("RES_TOK_11324"); } }

        [NotNull]
        public static string RES_TOK_11325 { get { return RC.GetStr("RES_TOK_11325"); } }

        [NotNull]
        public static string RES_TOK_11326 { get { return RC.GetStr("RES_TOK_11326"); } }

        [NotNull]
        public static string RES_TOK_11327 { get { return RC.GetStr("RES_TOK_11327"); } }

        [NotNull]
        public static string RES_TOK_11328 { get { return RC.GetStr("RES_TOK_11328"); } }

        [NotNull]
        public static string RES_TOK_11329 { get { return RC.GetStr("RES_TOK_11329"); } }

        [NotNull]
        public static string RES_TOK_1133 { get { return RC.GetStr("RES_TOK_1133"); } }

        [NotNull]
        public static string RES_TOK_11330 { get { return RC.GetStr("RES_TOK_11330"); } }

        [NotNull]
        public static string RES_TOK_11331 { get { return RC.GetStr("RES_TOK_11331"); } }

        [NotNull]
        public static string RES_TOK_11332 { get { return RC.GetStr("RES_TOK_11332"); } }

        [NotNull]
        public static string RES_TOK_11333 { get { return RC.GetStr("RES_TOK_11333"); } }

        [NotNull]
        public static string RES_TOK_11334 { get { return RC.GetStr("RES_TOK_11334"); } }

        [NotNull]
        public static string RES_TOK_11335 { get { return RC.GetStr("RES_TOK_11335"); } }

        [NotNull]
        public static string RES_TOK_11336 { get { return RC.GetStr("RES_TOK_11336"); } }

        [NotNull]
        public static string RES_TOK_11337 { get { return RC.GetStr("RES_TOK_11337"); } }

        [NotNull]
        public static string RES_TOK_11338 { get { return RC.GetStr("RES_TOK_11338"); } }

        [NotNull]
        public static string RES_TOK_11339 { get { return RC.GetStr("RES_TOK_11339"); } }

        [NotNull]
        public static string RES_TOK_1134 { get { return RC.GetStr("RES_TOK_1134"); } }

        [NotNull]
        public static string RES_TOK_11340 { get { return RC.GetStr("RES_TOK_11340"); } }

        [NotNull]
        public static string RES_TOK_11341 { get { return RC.GetStr("RES_TOK_11341"); } }

        [NotNull]
        public static string RES_TOK_11342 { get { return RC.GetStr("RES_TOK_11342"); } }

        [NotNull]
        public static string RES_TOK_11343 { get { return RC.GetStr("RES_TOK_11343"); } }

        [NotNull]
        public static string RES_TOK_11344 { get { return RC.GetStr("RES_TOK_11344"); } }

        [NotNull]
        public static string RES_TOK_11345 { get { return RC.GetStr("RES_TOK_11345"); } }

        [NotNull]
        public static string RES_TOK_11346 { get { return RC.GetStr("RES_TOK_11346"); } }

        [NotNull]
        public static string RES_TOK_11347 { get { return RC.GetStr("RES_TOK_11347"); } }

        [NotNull]
        public static string RES_TOK_11348 { get { return RC.GetStr("RES_TOK_11348"); } }

        [NotNull]
        public static string RES_TOK_11349 { get { return RC.GetStr("RES_TOK_11349"); } }

        /// <summary>
        /// All member names share one class across every partial part of RS, so a name declared
        /// twice in any two parts is a compile error rather than a silent override.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1135 { get { return RC.GetStr("RES_TOK_1135"); } }

        [NotNull]
        public static string RES_TOK_11350 { get { return RC.GetStr("RES_TOK_11350"); } }

        [NotNull]
        public static string RES_TOK_11351 { get { return RC.GetStr("RES_TOK_11351"); } }

        [NotNull]
        public static string RES_TOK_11352 { get { return RC.GetStr("RES_TOK_11352"); } }

        [NotNull]
        public static string RES_TOK_11353 { get { return RC.GetStr("RES_TOK_11353"); } }

        [NotNull]
        public static string RES_TOK_11354 { get { return RC.GetStr("RES_TOK_11354"); } }

        [NotNull]
        public static string RES_TOK_11355 { get { return RC.GetStr("RES_TOK_11355"); } }

        [NotNull]
        public static string RES_TOK_11356 { get { return RC.GetStr("RES_TOK_11356"); } }

        [NotNull]
        public static string RES_TOK_11357 { get { return RC.GetStr("RES_TOK_11357"); } }

        [NotNull]
        public static string RES_TOK_11358 { get { return RC.GetStr("RES_TOK_11358"); } }

        [NotNull]
        public static string RES_TOK_11359 { get { return RC.GetStr("RES_TOK_11359"); } }

        [NotNull]
        public static string RES_TOK_1136 { get { return RC.GetStr("RES_TOK_1136"); } }

        [NotNull]
        public static string RES_TOK_11360 { get { return RC.GetStr("RES_TOK_11360"); } }

        [NotNull]
        public static string RES_TOK_11361 { get { return RC.GetStr("RES_TOK_11361"); } }

        [NotNull]
        public static string RES_TOK_11362 { get { return RC.GetStr("RES_TOK_11362"); } }

        [NotNull]
        public static string RES_TOK_11363 { get { return RC.GetStr("RES_TOK_11363"); } }

        [NotNull]
        public static string RES_TOK_11364 { get { return RC.GetStr("RES_TOK_11364"); } }

        [NotNull]
        public static string RES_TOK_11365 { get { return RC.GetStr("RES_TOK_11365"); } }

        [NotNull]
        public static string RES_TOK_11366 { get { return RC.GetStr("RES_TOK_11366"); } }

        [NotNull]
        public static string RES_TOK_11367 { get { return RC.GetStr("RES_TOK_11367"); } }

        [NotNull]
        public static string RES_TOK_11368 { get { return RC.GetStr("RES_TOK_11368"); } }

        [NotNull]
        public static string RES_TOK_11369 { get { return RC.GetStr("RES_TOK_11369"); } }

        [NotNull]
        public static string RES_TOK_1137 { get { return RC.GetStr("RES_TOK_1137"); } }

        [NotNull]
        public static string RES_TOK_11370 { get { return RC.GetStr("RES_TOK_11370"); } }

        [NotNull]
        public static string RES_TOK_11371 { get { return RC.GetStr("RES_TOK_11371"); } }

        [NotNull]
        public static string RES_TOK_11372 { get { return RC.GetStr("RES_TOK_11372"); } }

        [NotNull]
        public static string RES_TOK_11373 { get { return RC.GetStr("RES_TOK_11373"); } }

        [NotNull]
        public static string RES_TOK_11374 { get { return RC.GetStr("RES_TOK_11374"); } }

        [NotNull]
        public static string RES_TOK_11375 { get { return RC.GetStr("RES_TOK_11375"); } }

        [NotNull]
        public static string RES_TOK_11376 { get { return RC.GetStr("RES_TOK_11376"); } }

        [NotNull]
        public static string RES_TOK_11377 { get { return RC.GetStr("RES_TOK_11377"); } }

        [NotNull]
        public static string RES_TOK_11378 { get { return RC.GetStr("RES_TOK_11378"); } }

        [NotNull]
        public static string RES_TOK_11379 { get { return RC.GetStr("RES_TOK_11379"); } }

        [NotNull]
        public static string RES_TOK_1138 { get { return RC.GetStr("RES_TOK_1138"); } }

        [NotNull]
        public static string RES_TOK_11380 { get { return RC.GetStr("RES_TOK_11380"); } }

        [NotNull]
        public static string RES_TOK_11381 { get { return RC.GetStr("RES_TOK_11381"); } }

        [NotNull]
        public static string RES_TOK_11382 { get { return RC.GetStr("RES_TOK_11382"); } }

        [NotNull]
        public static string RES_TOK_11383 { get { return RC.GetStr("RES_TOK_11383"); } }

        [NotNull]
        public static string RES_TOK_11384 { get { return RC.GetStr("RES_TOK_11384"); } }

        [NotNull]
        public static string RES_TOK_11385 { get { return RC.GetStr("RES_TOK_11385"); } }

        [NotNull]
        public static string RES_TOK_11386 { get { return RC.GetStr("RES_TOK_11386"); } }

        [NotNull]
        public static string RES_TOK_11387 { get { return RC.GetStr("RES_TOK_11387"); } }

        [NotNull]
        public static string RES_TOK_11388 { get { return RC.GetStr("RES_TOK_11388"); } }

        [NotNull]
        public static string RES_TOK_11389 { get { return RC.GetStr("RES_TOK_11389"); } }

        [NotNull]
        public static string RES_TOK_1139 { get { return RC.GetStr("RES_TOK_1139"); } }

        [NotNull]
        public static string RES_TOK_11390 { get { return RC.GetStr("RES_TOK_11390"); } }

        [NotNull]
        public static string RES_TOK_11391 { get { return RC.GetStr("RES_TOK_11391"); } }

        [NotNull]
        public static string RES_TOK_11392 { get { return RC.GetStr("RES_TOK_11392"); } }

        [NotNull]
        public static string RES_TOK_11393 { get { return RC.GetStr("RES_TOK_11393"); } }

        [NotNull]
        public static string RES_TOK_11394 { get { return RC.GetStr("RES_TOK_11394"); } }

        [NotNull]
        public static string RES_TOK_11395 { get { return RC.GetStr("RES_TOK_11395"); } }

        [NotNull]
        public static string RES_TOK_11396 { get { return RC.GetStr("RES_TOK_11396"); } }

        [NotNull]
        public static string RES_TOK_11397 { get { return RC.GetStr("RES_TOK_11397"); } }

        [NotNull]
        public static string RES_TOK_11398 { get { return RC.GetStr("RES_TOK_11398"); } }

        [NotNull]
        public static string RES_TOK_11399 { get { return RC.GetStr("RES_TOK_11399"); } }

        /// <summary>
        /// RES_TOK_114 sorts after RES_TOK_11399 and before RES_TOK_1140 for the same reason
        /// RES_TOK_113 sat before RES_TOK_1130.
        /// </summary>
        [NotNull]
        public static string RES_TOK_114 { get { return RC.GetStr("RES_TOK_114"); } }

        [NotNull]
        public static string RES_TOK_1140 { get { return RC.GetStr("RES_TOK_1140"); } }

        [NotNull]
        public static string RES_TOK_11400 { get { return RC.GetStr("RES_TOK_11400"); } }

        [NotNull]
        public static string RES_TOK_11401 { get { return RC.GetStr("RES_TOK_11401"); } }

        [NotNull]
        public static string RES_TOK_11402 { get { return RC.GetStr("RES_TOK_11402"); } }

        [NotNull]
        public static string RES_TOK_11403 { get { return RC.GetStr("RES_TOK_11403"); } }

        [NotNull]
        public static string RES_TOK_11404 { get { return RC.GetStr("RES_TOK_11404"); } }

        [NotNull]
        public static string RES_TOK_11405 { get { return RC.GetStr("RES_TOK_11405"); } }

        [NotNull]
        public static string RES_TOK_11406 { get { return RC.GetStr("RES_TOK_11406"); } }

        [NotNull]
        public static string RES_TOK_11407 { get { return RC.GetStr("RES_TOK_11407"); } }

        [NotNull]
        public static string RES_TOK_11408 { get { return RC.GetStr("RES_TOK_11408"); } }

        [NotNull]
        public static string RES_TOK_11409 { get { return RC.GetStr("RES_TOK_11409"); } }

        /// <summary>
        /// RES_TOK_1141 sorts between 11409 and 11410 by text order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1141 { get { return RC.GetStr("RES_TOK_1141"); } }

        [NotNull]
        public static string RES_TOK_11410 { get { return RC.GetStr("RES_TOK_11410"); } }

        [NotNull]
        public static string RES_TOK_11411 { get { return RC.GetStr("RES_TOK_11411"); } }

        [NotNull]
        public static string RES_TOK_11412 { get { return RC.GetStr("RES_TOK_11412"); } }

        [NotNull]
        public static string RES_TOK_11413 { get { return RC.GetStr("RES_TOK_11413"); } }

        [NotNull]
        public static string RES_TOK_11414 { get { return RC.GetStr("RES_TOK_11414"); } }

        [NotNull]
        public static string RES_TOK_11415 { get { return RC.GetStr("RES_TOK_11415"); } }

        [NotNull]
        public static string RES_TOK_11416 { get { return RC.GetStr("RES_TOK_11416"); } }

        [NotNull]
        public static string RES_TOK_11417 { get { return RC.GetStr("RES_TOK_11417"); } }

        [NotNull]
        public static string RES_TOK_11418 { get { return RC.GetStr("RES_TOK_11418"); } }

        [NotNull]
        public static string RES_TOK_11419 { get { return RC.GetStr("RES_TOK_11419"); } }

        [NotNull]
        public static string RES_TOK_1142 { get { return RC.GetStr("RES_TOK_1142"); } }

        [NotNull]
        public static string RES_TOK_11420 { get { return RC.GetStr("RES_TOK_11420"); } }

        [NotNull]
        public static string RES_TOK_11421 { get { return RC.GetStr("RES_TOK_11421"); } }

        [NotNull]
        public static string RES_TOK_11422 { get { return RC.GetStr("RES_TOK_11422"); } }

        [NotNull]
        public static string RES_TOK_11423 { get { return RC.GetStr("RES_TOK_11423"); } }

        [NotNull]
        public static string RES_TOK_11424 { get { return RC.GetStr("RES_TOK_11424"); } }

        [NotNull]
        public static string RES_TOK_11425 { get { return RC.GetStr("RES_TOK_11425"); } }

        [NotNull]
        public static string RES_TOK_11426 { get { return RC.GetStr("RES_TOK_11426"); } }

        [NotNull]
        public static string RES_TOK_11427 { get { return RC.GetStr("RES_TOK_11427"); } }

        [NotNull]
        public static string RES_TOK_11428 { get { return RC.GetStr("RES_TOK_11428"); } }

        [NotNull]
        public static string RES_TOK_11429 { get { return RC.GetStr("RES_TOK_11429"); } }

        /// <summary>
        /// RES_TOK_1143 sorts between 11429 and 11430 by text order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1143 { get { return RC.GetStr("RES_TOK_1143"); } }

        [NotNull]
        public static string RES_TOK_11430 { get { return RC.GetStr("RES_TOK_11430"); } }

        [NotNull]
        public static string RES_TOK_11431 { get { return RC.GetStr("RES_TOK_11431"); } }

        [NotNull]
        public static string RES_TOK_11432 { get { return RC.GetStr("RES_TOK_11432"); } }

        [NotNull]
        public static string RES_TOK_11433 { get { return RC.GetStr("RES_TOK_11433"); } }

        [NotNull]
        public static string RES_TOK_11434 { get { return RC.GetStr("RES_TOK_11434"); } }

        [NotNull]
        public static string RES_TOK_11435 { get { return RC.GetStr("RES_TOK_11435"); } }

        [NotNull]
        public static string RES_TOK_11436 { get { return RC.GetStr("RES_TOK_11436"); } }

        [NotNull]
        public static string RES_TOK_11437 { get { return RC.GetStr("RES_TOK_11437"); } }

        [NotNull]
        public static string RES_TOK_11438 { get { return RC.GetStr("RES_TOK_11438"); } }

        [NotNull]
        public static string RES_TOK_11439 { get { return RC.GetStr("RES_TOK_11439"); } }

        /// <summary>
        /// RES_TOK_11440 follows RES_TOK_11439 directly, since no member whose name falls between
        /// the two by text order is declared in this block.
        /// </summary>
        [NotNull]
        public static string RES_TOK_11440 { get { return RC.GetStr("RES_TOK_11440"); } }

        [NotNull]
        public static string RES_TOK_11441 { get { return RC.GetStr("RES_TOK_11441"); } }

        [NotNull]
        public static string RES_TOK_11442 { get { return RC.GetStr("RES_TOK_11442"); } }

        [NotNull]
        public static string RES_TOK_11443 { get { return RC.GetStr("RES_TOK_11443"); } }

        [NotNull]
        public static string RES_TOK_11444 { get { return RC.GetStr("RES_TOK_11444"); } }

        /// <summary>
        /// The last member of this block; its getter follows the same one-call pattern as all the
        /// others, with the literal again matching the property name.
        /// </summary>
        [NotNull]
        public static string RES_TOK_11445 { get { return RC.GetStr("RES_TOK_11445"); } }
    }
}
