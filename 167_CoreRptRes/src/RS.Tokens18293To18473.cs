/*
 * Exposes read-only static string properties, and each getter passes one fixed key string to
 * RC.GetStr and returns what that call yields. No field stores a result, so every read of a
 * property runs a new lookup, and a loop that reads one many times makes that call each time. Each
 * key literal is spelled the same as the property that holds it. Members are ordered by comparing
 * their names character by character, not by numeric value. No state is shared between members,
 * and they can be called in any order.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {

        /// <summary>
        /// The lookup uses the quoted literal, not the property name. Renaming only the property
        /// still fetches the same entry, and editing only the literal changes which entry is read,
        /// so the two must be changed together. [NotNull] promises callers and analyzers a non-null
        /// string, but the getter does no null check of its own, so that promise depends entirely
        /// on what RC.GetStr returns.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18293 { get { return RC.GetStr("RES_TOK_18293"); } }

        /// <summary>
        /// As with every sibling here, there is no backing field. Two reads of this property can
        /// differ only if RC.GetStr gives different results for the same key between calls.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18294 { get { return RC.GetStr("RES_TOK_18294"); } }

        [NotNull]
        public static string RES_TOK_18295 { get { return RC.GetStr("RES_TOK_18295"); } }

        [NotNull]
        public static string RES_TOK_18296 { get { return RC.GetStr("RES_TOK_18296"); } }

        [NotNull]
        public static string RES_TOK_18297 { get { return RC.GetStr("RES_TOK_18297"); } }

        [NotNull]
        public static string RES_TOK_18298 { get { return RC.GetStr("RES_TOK_18298"); } }

        [NotNull]
        public static string RES_TOK_18299 { get { return RC.GetStr("RES_TOK_18299"); } }

        /// <summary>
        /// RES_TOK_183 falls between RES_TOK_18299 and RES_TOK_1830 because names are compared one
        /// character at a time. After the shared "18", the "3" in "183" is greater than the "2" in
        /// "18299". "183" is also a prefix of "1830", so it comes first. A new key belongs where
        /// this comparison places it, not at its numeric position.
        /// </summary>
        [NotNull]
        public static string RES_TOK_183 { get { return RC.GetStr("RES_TOK_183"); } }

        /// <summary>
        /// "1830" is a prefix of "18300", so RES_TOK_1830 comes before the five-digit run
        /// RES_TOK_18300 to RES_TOK_18309 that follows it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1830 { get { return RC.GetStr("RES_TOK_1830"); } }

        [NotNull]
        public static string RES_TOK_18300 { get { return RC.GetStr("RES_TOK_18300"); } }

        [NotNull]
        public static string RES_TOK_18301 { get { return RC.GetStr("RES_TOK_18301"); } }

        [NotNull]
        public static string RES_TOK_18302 { get { return RC.GetStr("RES_TOK_18302"); } }

        [NotNull]
        public static string RES_TOK_18303 { get { return RC.GetStr("RES_TOK_18303"); } }

        [NotNull]
        public static string RES_TOK_18304 { get { return RC.GetStr("RES_TOK_18304"); } }

        [NotNull]
        public static string RES_TOK_18305 { get { return RC.GetStr("RES_TOK_18305"); } }

        [NotNull]
        public static string RES_TOK_18306 { get { return RC.GetStr("RES_TOK_18306"); } }

        [NotNull]
        public static string RES_TOK_18307 { get { return RC.GetStr("RES_TOK_18307"); } }

        [NotNull]
        public static string RES_TOK_18308 { get { return RC.GetStr("RES_TOK_18308"); } }

        [NotNull]
        public static string RES_TOK_18309 { get { return RC.GetStr("RES_TOK_18309"); } }

        /// <summary>
        /// Worked example of the ordering: comparing "18309" with "1831", the first three
        /// characters match and then "0" is less than "1", so RES_TOK_18309 comes first. "1831" is
        /// in turn a prefix of "18310", so RES_TOK_1831 comes before RES_TOK_18310.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1831 { get { return RC.GetStr("RES_TOK_1831"); } }

        [NotNull]
        public static string RES_TOK_18310 { get { return RC.GetStr("RES_TOK_18310"); } }

        [NotNull]
        public static string RES_TOK_18311 { get { return RC.GetStr("RES_TOK_18311"); } }

        [NotNull]
        public static string RES_TOK_18312 { get { return RC.GetStr("RES_TOK_18312"); } }

        [NotNull]
        public static string RES_TOK_18313 { get { return RC.GetStr("RES_TOK_18313"); } }

        [NotNull]
        public static string RES_TOK_18314 { get { return RC.GetStr("RES_TOK_18314"); } }

        [NotNull]
        public static string RES_TOK_18315 { get { return RC.GetStr("RES_TOK_18315"); } }

        [NotNull]
        public static string RES_TOK_18316 { get { return RC.GetStr("RES_TOK_18316"); } }

        [NotNull]
        public static string RES_TOK_18317 { get { return RC.GetStr("RES_TOK_18317"); } }

        [NotNull]
        public static string RES_TOK_18318 { get { return RC.GetStr("RES_TOK_18318"); } }

        [NotNull]
        public static string RES_TOK_18319 { get { return RC.GetStr("RES_TOK_18319"); } }

        /// <summary>
        /// The same rule repeats for each short key from 1832 to 1839. Each one sits after the
        /// block whose fourth digit is one smaller, for example RES_TOK_18319, and before the
        /// five-digit block it prefixes.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1832 { get { return RC.GetStr("RES_TOK_1832"); } }

        [NotNull]
        public static string RES_TOK_18320 { get { return RC.GetStr("RES_TOK_18320"); } }

        [NotNull]
        public static string RES_TOK_18321 { get { return RC.GetStr("RES_TOK_18321"); } }

        [NotNull]
        public static string RES_TOK_18322 { get { return RC.GetStr("RES_TOK_18322"); } }

        [NotNull]
        public static string RES_TOK_18323 { get { return RC.GetStr("RES_TOK_18323"); } }

        [NotNull]
        public static string RES_TOK_18324 { get { return RC.GetStr("RES_TOK_18324"); } }

        [NotNull]
        public static string RES_TOK_18325 { get { return RC.GetStr("RES_TOK_18325"); } }

        [NotNull]
        public static string RES_TOK_18326 { get { return RC.GetStr("RES_TOK_18326"); } }

        [NotNull]
        public static string RES_TOK_18327 { get { return RC.GetStr("RES_TOK_18327"); } }

        [NotNull]
        public static string RES_TOK_18328 { get { return RC.GetStr("RES_TOK_18328"); } }

        [NotNull]
        public static string RES_TOK_18329 { get { return RC.GetStr("RES_TOK_18329"); } }

        [NotNull]
        public static string RES_TOK_1833 { get { return RC.GetStr("RES_TOK_1833"); } }

        [NotNull]
        public static string RES_TOK_18330 { get { return RC.GetStr("RES_TOK_18330"); } }

        [NotNull]
        public static string RES_TOK_18331 { get { return RC.GetStr("RES_TOK_18331"); } }

        [NotNull]
        public static string RES_TOK_18332 { get { return RC.GetStr("RES_TOK_18332"); } }

        [NotNull]
        public static string RES_TOK_18333 { get { return RC.GetStr("RES_TOK_18333"); } }

        [NotNull]
        public static string RES_TOK_18334 { get { return RC.GetStr("RES_TOK_18334"); } }

        [NotNull]
        public static string RES_TOK_18335 { get { return RC.GetStr("RES_TOK_18335"); } }

        [NotNull]
        public static string RES_TOK_18336 { get { return RC.GetStr("RES_TOK_18336"); } }

        [NotNull]
        public static string RES_TOK_18337 { get { return RC.GetStr("RES_TOK_18337"); } }

        [NotNull]
        public static string RES_TOK_18338 { get { return RC.GetStr("RES_TOK_18338"); } }

        [NotNull]
        public static string RES_TOK_18339 { get { return RC.GetStr("RES_TOK_18339"); } }

        [NotNull]
        public static string RES_TOK_1834 { get { return RC.GetStr("RES_TOK_1834"); } }

        [NotNull]
        public static string RES_TOK_18340 { get { return RC.GetStr("RES_TOK_18340"); } }

        [NotNull]
        public static string RES_TOK_18341 { get { return RC.GetStr("RES_TOK_18341"); } }

        [NotNull]
        public static string RES_TOK_18342 { get { return RC.GetStr("RES_TOK_18342"); } }

        [NotNull]
        public static string RES_TOK_18343 { get { return RC.GetStr("RES_TOK_18343"); } }

        [NotNull]
        public static string RES_TOK_18344 { get { return RC.GetStr("RES_TOK_18344"); } }

        [NotNull]
        public static string RES_TOK_18345 { get { return RC.GetStr("RES_TOK_18345"); } }

        [NotNull]
        public static string RES_TOK_18346 { get { return RC.GetStr("RES_TOK_18346"); } }

        [NotNull]
        public static string RES_TOK_18347 { get { return RC.GetStr("RES_TOK_18347"); } }

        [NotNull]
        public static string RES_TOK_18348 { get { return RC.GetStr("RES_TOK_18348"); } }

        [NotNull]
        public static string RES_TOK_18349 { get { return RC.GetStr("RES_TOK_18349"); } }

        [NotNull]
        public static string RES_TOK_1835 { get { return RC.GetStr("RES_TOK_1835"); } }

        /// <summary>
        /// The key is a plain string literal, so the compiler does not check it against any
        /// resource. A mistyped key still compiles, and the mistake only shows when RC.GetStr is
        /// called with it at run time.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18350 { get { return RC.GetStr("RES_TOK_18350"); } }

        [NotNull]
        public static string RES_TOK_18351 { get { return RC.GetStr("RES_TOK_18351"); } }

        [NotNull]
        public static string RES_TOK_18352 { get { return RC.GetStr("RES_TOK_18352"); } }

        [NotNull]
        public static string RES_TOK_18353 { get { return RC.GetStr("RES_TOK_18353"); } }

        [NotNull]
        public static string RES_TOK_18354 { get { return RC.GetStr("RES_TOK_18354"); } }

        [NotNull]
        public static string RES_TOK_18355 { get { return RC.GetStr("RES_TOK_18355"); } }

        [NotNull]
        public static string RES_TOK_18356 { get { return RC.GetStr("RES_TOK_18356"); } }

        [NotNull]
        public static string RES_TOK_18357 { get { return RC.GetStr("RES_TOK_18357"); } }

        [NotNull]
        public static string RES_TOK_18358 { get { return RC.GetStr("RES_TOK_18358"); } }

        [NotNull]
        public static string RES_TOK_18359 { get { return RC.GetStr("RES_TOK_18359"); } }

        /// <summary>
        /// Adding or removing a property here changes nothing about the others. Each getter is
        /// independent, and none of them reads another member.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1836 { get { return RC.GetStr("RES_TOK_1836"); } }

        [NotNull]
        public static string RES_TOK_18360 { get { return RC.GetStr("RES_TOK_18360"); } }

        [NotNull]
        public static string RES_TOK_18361 { get { return RC.GetStr("RES_TOK_18361"); } }

        [NotNull]
        public static string RES_TOK_18362 { get { return RC.GetStr("RES_TOK_18362"); } }

        [NotNull]
        public static string RES_TOK_18363 { get { return RC.GetStr("RES_TOK_18363"); } }

        [NotNull]
        public static string RES_TOK_18364 { get { return RC.GetStr("RES_TOK_18364"); } }

        [NotNull]
        public static string RES_TOK_18365 { get { return RC.GetStr("RES_TOK_18365"); } }

        [NotNull]
        public static string RES_TOK_18366 { get { return RC.GetStr("RES_TOK_18366"); } }

        [NotNull]
        public static string RES_TOK_18367 { get { return RC.GetStr("RES_TOK_18367"); } }

        [NotNull]
        public static string RES_TOK_18368 { get { return RC.GetStr("RES_TOK_18368"); } }

        [NotNull]
        public static string RES_TOK_18369 { get { return RC.GetStr("RES_TOK_18369"); } }

        [NotNull]
        public static string RES_TOK_1837 { get { return RC.GetStr("RES_TOK_1837"); } }

        [NotNull]
        public static string RES_TOK_18370 { get { return RC.GetStr("RES_TOK_18370"); } }

        [NotNull]
        public static string RES_TOK_18371 { get { return RC.GetStr("RES_TOK_18371"); } }

        [NotNull]
        public static string RES_TOK_18372 { get { return RC.GetStr("RES_TOK_18372"); } }

        [NotNull]
        public static string RES_TOK_18373 { get { return RC.GetStr("RES_TOK_18373"); } }

        [NotNull]
        public static string RES_TOK_18374 { get { return RC.GetStr("RES_TOK_18374"); } }

        [NotNull]
        public static string RES_TOK_18375 { get { return RC.GetStr("RES_TOK_18375"); } }

        [NotNull]
        public static string RES_TOK_18376 { get { return RC.GetStr("RES_TOK_18376"); } }

        [NotNull]
        public static string RES_TOK_18377 { get { return RC.GetStr("RES_TOK_18377"); } }

        [NotNull]
        public static string RES_TOK_18378 { get { return RC.GetStr("RES_TOK_18378"); } }

        [NotNull]
        public static string RES_TOK_18379 { get { return RC.GetStr("RES_TOK_18379"); } }

        [NotNull]
        public static string RES_TOK_1838 { get { return RC.GetStr("RES_TOK_1838"); } }

        [NotNull]
        public static string RES_TOK_18380 { get { return RC.GetStr("RES_TOK_18380"); } }

        [NotNull]
        public static string RES_TOK_18381 { get { return RC.GetStr("RES_TOK_18381"); } }

        [NotNull]
        public static string RES_TOK_18382 { get { return RC.GetStr("RES_TOK_18382"); } }

        [NotNull]
        public static string RES_TOK_18383 { get { return RC.GetStr("RES_TOK_18383"); } }

        [NotNull]
        public static string RES_TOK_18384 { get { return RC.GetStr("RES_TOK_18384"); } }

        [NotNull]
        public static string RES_TOK_18385 { get { return RC.GetStr("RES_TOK_18385"); } }

        [NotNull]
        public static string RES_TOK_18386 { get { return RC.GetStr("RES_TOK_18386"); } }

        [NotNull]
        public static string RES_TOK_18387 { get { return RC.GetStr("RES_TOK_18387"); } }

        [NotNull]
        public static string RES_TOK_18388 { get { return RC.GetStr("RES_TOK_18388"); } }

        [NotNull]
        public static string RES_TOK_18389 { get { return RC.GetStr("RES_TOK_18389"); } }

        [NotNull]
        public static string RES_TOK_1839 { get { return RC.GetStr("RES_TOK_1839"); } }

        [NotNull]
        public static string RES_TOK_18390 { get { return RC.GetStr("RES_TOK_18390"); } }

        [NotNull]
        public static string RES_TOK_18391 { get { return RC.GetStr("RES_TOK_18391"); } }

        [NotNull]
        public static string RES_TOK_18392 { get { return RC.GetStr("RES_TOK_18392"); } }

        [NotNull]
        public static string RES_TOK_18393 { get { return RC.GetStr("RES_TOK_18393"); } }

        [NotNull]
        public static string RES_TOK_18394 { get { return RC.GetStr("RES_TOK_18394"); } }

        [NotNull]
        public static string RES_TOK_18395 { get { return RC.GetStr("RES_TOK_18395"); } }

        [NotNull]
        public static string RES_TOK_18396 { get { return RC.GetStr("RES_TOK_18396"); } }

        [NotNull]
        public static string RES_TOK_18397 { get { return RC.GetStr("RES_TOK_18397"); } }

        [NotNull]
        public static string RES_TOK_18398 { get { return RC.GetStr("RES_TOK_18398"); } }

        [NotNull]
        public static string RES_TOK_18399 { get { return RC.GetStr("RES_TOK_18399"); } }

        /// <summary>
        /// RES_TOK_184 follows RES_TOK_18399 because the third character decides: "3" in "18399" is
        /// less than "4" in "184". The two keys are numerically far apart but end up next to each
        /// other.
        /// </summary>
        [NotNull]
        public static string RES_TOK_184 { get { return RC.GetStr("RES_TOK_184"); } }

        /// <summary>
        /// The short names mixed into this listing are exactly 183, 1830 to 1839, 184 and 1840 to
        /// 1847. Every other name runs from 18293 to 18473. The short ones sit among the long ones
        /// only because of the character-by-character order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1840 { get { return RC.GetStr("RES_TOK_1840"); } }

        [NotNull]
        public static string RES_TOK_18400 { get { return RC.GetStr("RES_TOK_18400"); } }

        [NotNull]
        public static string RES_TOK_18401 { get { return RC.GetStr("RES_TOK_18401"); } }

        [NotNull]
        public static string RES_TOK_18402 { get { return RC.GetStr("RES_TOK_18402"); } }

        [NotNull]
        public static string RES_TOK_18403 { get { return RC.GetStr("RES_TOK_18403"); } }

        [NotNull]
        public static string RES_TOK_18404 { get { return RC.GetStr("RES_TOK_18404"); } }

        [NotNull]
        public static string RES_TOK_18405 { get { return RC.GetStr("RES_TOK_18405"); } }

        [NotNull]
        public static string RES_TOK_18406 { get { return RC.GetStr("RES_TOK_18406"); } }

        [NotNull]
        public static string RES_TOK_18407 { get { return RC.GetStr("RES_TOK_18407"); } }

        [NotNull]
        public static string RES_TOK_18408 { get { return RC.GetStr("RES_TOK_18408"); } }

        [NotNull]
        public static string RES_TOK_18409 { get { return RC.GetStr("RES_TOK_18409"); } }

        /// <summary>
        /// "1841" sorts after "18409" because "1" is greater than "0" at the fourth character, and
        /// before "18410" because it is a prefix of that name.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1841 { get { return RC.GetStr("RES_TOK_1841"); } }

        [NotNull]
        public static string RES_TOK_18410 { get { return RC.GetStr("RES_TOK_18410"); } }

        [NotNull]
        public static string RES_TOK_18411 { get { return RC.GetStr("RES_TOK_18411"); } }

        [NotNull]
        public static string RES_TOK_18412 { get { return RC.GetStr("RES_TOK_18412"); } }

        [NotNull]
        public static string RES_TOK_18413 { get { return RC.GetStr("RES_TOK_18413"); } }

        [NotNull]
        public static string RES_TOK_18414 { get { return RC.GetStr("RES_TOK_18414"); } }

        [NotNull]
        public static string RES_TOK_18415 { get { return RC.GetStr("RES_TOK_18415"); } }

        [NotNull]
        public static string RES_TOK_18416 { get { return RC.GetStr("RES_TOK_18416"); } }

        [NotNull]
        public static string RES_TOK_18417 { get { return RC.GetStr("RES_TOK_18417"); } }

        [NotNull]
        public static string RES_TOK_18418 { get { return RC.GetStr("RES_TOK_18418"); } }

        [NotNull]
        public static string RES_TOK_18419 { get { return RC.GetStr("RES_TOK_18419"); } }

        [NotNull]
        public static string RES_TOK_1842 { get { return RC.GetStr("RES_TOK_1842"); } }

        [NotNull]
        public static string RES_TOK_18420 { get { return RC.GetStr("RES_TOK_18420"); } }

        [NotNull]
        public static string RES_TOK_18421 { get { return RC.GetStr("RES_TOK_18421"); } }

        [NotNull]
        public static string RES_TOK_18422 { get { return RC.GetStr("RES_TOK_18422"); } }

        [NotNull]
        public static string RES_TOK_18423 { get { return RC.GetStr("RES_TOK_18423"); } }

        [NotNull]
        public static string RES_TOK_18424 { get { return RC.GetStr("RES_TOK_18424"); } }

        [NotNull]
        public static string RES_TOK_18425 { get { return RC.GetStr("RES_TOK_18425"); } }

        [NotNull]
        public static string RES_TOK_18426 { get { return RC.GetStr("RES_TOK_18426"); } }

        [NotNull]
        public static string RES_TOK_18427 { get { return RC.GetStr("RES_TOK_18427"); } }

        [NotNull]
        public static string RES_TOK_18428 { get { return RC.GetStr("RES_TOK_18428"); } }

        [NotNull]
        public static string RES_TOK_18429 { get { return RC.GetStr("RES_TOK_18429"); } }

        /// <summary>
        /// Like every member, this getter takes no arguments and has no side effects in the shown
        /// code beyond the RC.GetStr call. Reading it has the same effect as calling that method
        /// directly with the same literal.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1843 { get { return RC.GetStr("RES_TOK_1843"); } }

        [NotNull]
        public static string RES_TOK_18430 { get { return RC.GetStr("RES_TOK_18430"); } }

        [NotNull]
        public static string RES_TOK_18431 { get { return RC.GetStr("RES_TOK_18431"); } }

        [NotNull]
        public static string RES_TOK_18432 { get { return RC.GetStr("RES_TOK_18432"); } }

        [NotNull]
        public static string RES_TOK_18433 { get { return RC.GetStr("RES_TOK_18433"); } }

        [NotNull]
        public static string RES_TOK_18434 { get { return RC.GetStr("RES_TOK_18434"); } }

        [NotNull]
        public static string RES_TOK_18435 { get { return RC.GetStr("RES_TOK_18435"); } }

        [NotNull]
        public static string RES_TOK_18436 { get { return RC.GetStr("RES_TOK_18436"); } }

        [NotNull]
        public static string RES_TOK_18437 { get { return RC.GetStr("RES_TOK_18437"); } }

        [NotNull]
        public static string RES_TOK_18438 { get { return RC.GetStr("RES_TOK_18438"); } }

        [NotNull]
        public static string RES_TOK_18439 { get { return RC.GetStr("RES_TOK_18439"); } }

        [NotNull]
        public static string RES_TOK_1844 { get { return RC.GetStr("RES_TOK_1844"); } }

        [NotNull]
        public static string RES_TOK_18440 { get { return RC.GetStr("RES_TOK_18440"); } }

        [NotNull]
        public static string RES_TOK_18441 { get { return RC.GetStr("RES_TOK_18441"); } }

        [NotNull]
        public static string RES_TOK_18442 { get { return RC.GetStr("RES_TOK_18442"); } }

        [NotNull]
        public static string RES_TOK_18443 { get { return RC.GetStr("RES_TOK_18443"); } }

        [NotNull]
        public static string RES_TOK_18444 { get { return RC.GetStr("RES_TOK_18444"); } }

        [NotNull]
        public static string RES_TOK_18445 { get { return RC.GetStr("RES_TOK_18445"); } }

        [NotNull]
        public static string RES_TOK_18446 { get { return RC.GetStr("RES_TOK_18446"); } }

        [NotNull]
        public static string RES_TOK_18447 { get { return RC.GetStr("RES_TOK_18447"); } }

        [NotNull]
        public static string RES_TOK_18448 { get { return RC.GetStr("RES_TOK_18448"); } }

        [NotNull]
        public static string RES_TOK_18449 { get { return RC.GetStr("RES_TOK_18449"); } }

        /// <summary>
        /// RES_TOK_1845 separates the 1844x block from the 1845x block. The four-digit name always
        /// comes first among the names it prefixes.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1845 { get { return RC.GetStr("RES_TOK_1845"); } }

        [NotNull]
        public static string RES_TOK_18450 { get { return RC.GetStr("RES_TOK_18450"); } }

        [NotNull]
        public static string RES_TOK_18451 { get { return RC.GetStr("RES_TOK_18451"); } }

        [NotNull]
        public static string RES_TOK_18452 { get { return RC.GetStr("RES_TOK_18452"); } }

        [NotNull]
        public static string RES_TOK_18453 { get { return RC.GetStr("RES_TOK_18453"); } }

        [NotNull]
        public static string RES_TOK_18454 { get { return RC.GetStr("RES_TOK_18454"); } }

        [NotNull]
        public static string RES_TOK_18455 { get { return RC.GetStr("RES_TOK_18455"); } }

        [NotNull]
        public static string RES_TOK_18456 { get { return RC.GetStr("RES_TOK_18456"); } }

        [NotNull]
        public static string RES_TOK_18457 { get { return RC.GetStr("RES_TOK_18457"); } }

        [NotNull]
        public static string RES_TOK_18458 { get { return RC.GetStr("RES_TOK_18458"); } }

        [NotNull]
        public static string RES_TOK_18459 { get { return RC.GetStr("RES_TOK_18459"); } }

        [NotNull]
        public static string RES_TOK_1846 { get { return RC.GetStr("RES_TOK_1846"); } }

        [NotNull]
        public static string RES_TOK_18460 { get { return RC.GetStr("RES_TOK_18460"); } }

        [NotNull]
        public static string RES_TOK_18461 { get { return RC.GetStr("RES_TOK_18461"); } }

        [NotNull]
        public static string RES_TOK_18462 { get { return RC.GetStr("RES_TOK_18462"); } }

        [NotNull]
        public static string RES_TOK_18463 { get { return RC.GetStr("RES_TOK_18463"); } }

        [NotNull]
        public static string RES_TOK_18464 { get { return RC.GetStr("RES_TOK_18464"); } }

        [NotNull]
        public static string RES_TOK_18465 { get { return RC.GetStr("RES_TOK_18465"); } }

        [NotNull]
        public static string RES_TOK_18466 { get { return RC.GetStr("RES_TOK_18466"); } }

        [NotNull]
        public static string RES_TOK_18467 { get { return RC.GetStr("RES_TOK_18467"); } }

        [NotNull]
        public static string RES_TOK_18468 { get { return RC.GetStr("RES_TOK_18468"); } }

        [NotNull]
        public static string RES_TOK_18469 { get { return RC.GetStr("RES_TOK_18469"); } }

        /// <summary>
        /// RES_TOK_1847 is the last of the short names. It lands after RES_TOK_18469 and before
        /// RES_TOK_18470, where "1847" is a prefix of "18470".
        /// </summary>
        [NotNull]
        public static string RES_TOK_1847 { get { return RC.GetStr("RES_TOK_1847"); } }

        [NotNull]
        public static string RES_TOK_18470 { get { return RC.GetStr("RES_TOK_18470"); } }

        [NotNull]
        public static string RES_TOK_18471 { get { return RC.GetStr("RES_TOK_18471"); } }

        [NotNull]
        public static string RES_TOK_18472 { get { return RC.GetStr("RES_TOK_18472"); } }

        /// <summary>
        /// RES_TOK_18473 is the highest name in this listing under character-by-character order, so
        /// any key that sorts above it goes after this member.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18473 { get { return RC.GetStr("RES_TOK_18473"); } }

    }
}
