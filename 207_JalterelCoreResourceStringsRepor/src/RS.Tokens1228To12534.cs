/*
 * Exposes string resources as named, read-only static properties. Each getter passes a string
 * literal identical to its own property name to RC.GetStr and returns whatever that call yields,
 * so callers can write RS.RES_TOK_12345 instead of repeating the key text. This part of the class
 * stores nothing, and every read of a property makes a fresh call, so any caching, fallback or
 * culture handling belongs to RC.GetStr alone. Because RS is declared static and partial, it has
 * no instances, and its members may be spread over several files that share one set of member
 * names.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    using Jalterel.Core.ResourceStrings;

    public static partial class RS
    {
        /// <summary>
        /// The key is a plain literal rather than nameof(RES_TOK_1228), so renaming this property
        /// with a refactoring tool leaves the looked-up key unchanged. Property name and literal
        /// must be edited together, or the getter will ask RC.GetStr for a different entry than its
        /// name suggests. The compiler does not check the literal, so a mistyped key only shows up
        /// at run time.
        /// </summary>
        public static string RES_TOK_1228 { get { return RC.GetStr("RES_TOK_1228"); } }

        /// <summary>
        /// Properties are ordered by ordinal comparison of their names, not by numeric value.
        /// "RES_TOK_1228" sorts before "RES_TOK_12280" because it is a prefix of it, so the entries
        /// 12280 through 12289 sit between 1228 and 1229.
        /// </summary>
        public static string RES_TOK_12280 { get { return RC.GetStr("RES_TOK_12280"); } }

        public static string RES_TOK_12281 { get { return RC.GetStr("RES_TOK_12281"); } }

        public static string RES_TOK_12282 { get { return RC.GetStr("RES_TOK_12282"); } }

        public static string RES_TOK_12283 { get { return RC.GetStr("RES_TOK_12283"); } }

        public static string RES_TOK_12284 { get { return RC.GetStr("RES_TOK_12284"); } }

        public static string RES_TOK_12285 { get { return RC.GetStr("RES_TOK_12285"); } }

        public static string RES_TOK_12286 { get { return RC.GetStr("RES_TOK_12286"); } }

        public static string RES_TOK_12287 { get { return RC.GetStr("RES_TOK_12287"); } }

        public static string RES_TOK_12288 { get { return RC.GetStr("RES_TOK_12288"); } }

        public static string RES_TOK_12289 { get { return RC.GetStr("RES_TOK_12289"); } }

        /// <summary>
        /// Under that ordering, "RES_TOK_12289" comes before "RES_TOK_1229". Comparing the digits
        /// 12289 and 1229 one by one, the first three match and the fourth (8 against 9) decides
        /// it.
        /// </summary>
        public static string RES_TOK_1229 { get { return RC.GetStr("RES_TOK_1229"); } }

        public static string RES_TOK_12290 { get { return RC.GetStr("RES_TOK_12290"); } }

        public static string RES_TOK_12291 { get { return RC.GetStr("RES_TOK_12291"); } }

        public static string RES_TOK_12292 { get { return RC.GetStr("RES_TOK_12292"); } }

        public static string RES_TOK_12293 { get { return RC.GetStr("RES_TOK_12293"); } }

        public static string RES_TOK_12294 { get { return RC.GetStr("RES_TOK_12294"); } }

        /// <summary>
        /// Entries keep ordinal order even where the numbers do not step by one, so a new key is
        /// placed by comparing its name text with its neighbours, not by counting.
        /// </summary>
        public static string RES_TOK_12297 { get { return RC.GetStr("RES_TOK_12297"); } }

        public static string RES_TOK_12298 { get { return RC.GetStr("RES_TOK_12298"); } }

        public static string RES_TOK_12299 { get { return RC.GetStr("RES_TOK_12299"); } }

        /// <summary>
        /// "RES_TOK_123" follows "RES_TOK_12299" because the third digit (2 against 3) decides the
        /// comparison. This puts a three-digit key in the middle of the five-digit run, where a
        /// numeric sort would have placed it far earlier.
        /// </summary>
        public static string RES_TOK_123 { get { return RC.GetStr("RES_TOK_123"); } }

        /// <summary>
        /// "RES_TOK_1230" then opens the group 12300 to 12309. From here the file repeats the same
        /// shape: each four-digit key is followed by its ten five-digit extensions, then the next
        /// four-digit key.
        /// </summary>
        public static string RES_TOK_1230 { get { return RC.GetStr("RES_TOK_1230"); } }

        public static string RES_TOK_12300 { get { return RC.GetStr("RES_TOK_12300"); } }

        public static string RES_TOK_12301 { get { return RC.GetStr("RES_TOK_12301"); } }

        public static string RES_TOK_12302 { get { return RC.GetStr("RES_TOK_12302"); } }

        public static string RES_TOK_12303 { get { return RC.GetStr("RES_TOK_12303"); } }

        public static string RES_TOK_12304 { get { return RC.GetStr("RES_TOK_12304"); } }

        public static string RES_TOK_12305 { get { return RC.GetStr("RES_TOK_12305"); } }

        public static string RES_TOK_12306 { get { return RC.GetStr("RES_TOK_12306"); } }

        public static string RES_TOK_12307 { get { return RC.GetStr("RES_TOK_12307"); } }

        public static string RES_TOK_12308 { get { return RC.GetStr("RES_TOK_12308"); } }

        public static string RES_TOK_12309 { get { return RC.GetStr("RES_TOK_12309"); } }

        public static string RES_TOK_1231 { get { return RC.GetStr("RES_TOK_1231"); } }

        /// <summary>
        /// These are get-only properties with no setter, so an assignment such as RS.RES_TOK_12310
        /// = "x" does not compile. Their text can only change through what RC.GetStr returns for
        /// the key.
        /// </summary>
        public static string RES_TOK_12310 { get { return RC.GetStr("RES_TOK_12310"); } }

        public static string RES_TOK_12311 { get { return RC.GetStr("RES_TOK_12311"); } }

        public static string RES_TOK_12312 { get { return RC.GetStr("RES_TOK_12312"); } }

        public static string RES_TOK_12313 { get { return RC.GetStr("RES_TOK_12313"); } }

        public static string RES_TOK_12314 { get { return RC.GetStr("RES_TOK_12314"); } }

        public static string RES_TOK_12315 { get { return RC.GetStr("RES_TOK_12315"); } }

        public static string RES_TOK_12316 { get { return RC.GetStr("RES_TOK_12316"); } }

        public static string RES_TOK_12317 { get { return RC.GetStr("RES_TOK_12317"); } }

        public static string RES_TOK_12318 { get { return RC.GetStr("RES_TOK_12318"); } }

        public static string RES_TOK_12319 { get { return RC.GetStr("RES_TOK_12319"); } }

        public static string RES_TOK_1232 { get { return RC.GetStr("RES_TOK_1232"); } }

        public static string RES_TOK_12320 { get { return RC.GetStr("RES_TOK_12320"); } }

        public static string RES_TOK_12321 { get { return RC.GetStr("RES_TOK_12321"); } }

        public static string RES_TOK_12322 { get { return RC.GetStr("RES_TOK_12322"); } }

        public static string RES_TOK_12323 { get { return RC.GetStr("RES_TOK_12323"); } }

        public static string RES_TOK_12324 { get { return RC.GetStr("RES_TOK_12324"); } }

        public static string RES_TOK_12325 { get { return RC.GetStr("RES_TOK_12325"); } }

        public static string RES_TOK_12326 { get { return RC.GetStr("RES_TOK_12326"); } }

        public static string RES_TOK_12327 { get { return RC.GetStr("RES_TOK_12327"); } }

        public static string RES_TOK_12328 { get { return RC.GetStr("RES_TOK_12328"); } }

        public static string RES_TOK_12329 { get { return RC.GetStr("RES_TOK_12329"); } }

        /// <summary>
        /// Because the values come from a method call, they are not compile-time constants. They
        /// cannot appear in const declarations, attribute arguments or switch case labels; code
        /// needing that must compare against the property value at run time instead.
        /// </summary>
        public static string RES_TOK_1233 { get { return RC.GetStr("RES_TOK_1233"); } }

        public static string RES_TOK_12330 { get { return RC.GetStr("RES_TOK_12330"); } }

        public static string RES_TOK_12331 { get { return RC.GetStr("RES_TOK_12331"); } }

        public static string RES_TOK_12332 { get { return RC.GetStr("RES_TOK_12332"); } }

        public static string RES_TOK_12333 { get { return RC.GetStr("RES_TOK_12333"); } }

        public static string RES_TOK_12334 { get { return RC.GetStr("RES_TOK_12334"); } }

        public static string RES_TOK_12335 { get { return RC.GetStr("RES_TOK_12335"); } }

        public static string RES_TOK_12336 { get { return RC.GetStr("RES_TOK_12336"); } }

        public static string RES_TOK_12337 { get { return RC.GetStr("RES_TOK_12337"); } }

        public static string RES_TOK_12338 { get { return RC.GetStr("RES_TOK_12338"); } }

        public static string RES_TOK_12339 { get { return RC.GetStr("RES_TOK_12339"); } }

        /// <summary>
        /// The properties take no arguments, so they only serve keys known when the calling code is
        /// written. Code that builds a key at run time, for example by joining "RES_TOK_" with a
        /// number, has to make the same RC.GetStr call these getters make.
        /// </summary>
        public static string RES_TOK_1234 { get { return RC.GetStr("RES_TOK_1234"); } }

        public static string RES_TOK_12340 { get { return RC.GetStr("RES_TOK_12340"); } }

        public static string RES_TOK_12341 { get { return RC.GetStr("RES_TOK_12341"); } }

        public static string RES_TOK_12342 { get { return RC.GetStr("RES_TOK_12342"); } }

        public static string RES_TOK_12343 { get { return RC.GetStr("RES_TOK_12343"); } }

        public static string RES_TOK_12344 { get { return RC.GetStr("RES_TOK_12344"); } }

        public static string RES_TOK_12345 { get { return RC.GetStr("RES_TOK_12345"); } }

        public static string RES_TOK_12346 { get { return RC.GetStr("RES_TOK_12346"); } }

        public static string RES_TOK_12347 { get { return RC.GetStr("RES_TOK_12347"); } }

        public static string RES_TOK_12348 { get { return RC.GetStr("RES_TOK_12348"); } }

        public static string RES_TOK_12349 { get { return RC.GetStr("RES_TOK_12349"); } }

        /// <summary>
        /// Every read repeats the lookup. A loop that reads RS.RES_TOK_1235 a thousand times makes
        /// a thousand RC.GetStr calls unless the caller keeps the result in a local variable.
        /// </summary>
        public static string RES_TOK_1235 { get { return RC.GetStr("RES_TOK_1235"); } }

        public static string RES_TOK_12350 { get { return RC.GetStr("RES_TOK_12350"); } }

        public static string RES_TOK_12351 { get { return RC.GetStr("RES_TOK_12351"); } }

        public static string RES_TOK_12352 { get { return RC.GetStr("RES_TOK_12352"); } }

        public static string RES_TOK_12353 { get { return RC.GetStr("RES_TOK_12353"); } }

        public static string RES_TOK_12354 { get { return RC.GetStr("RES_TOK_12354"); } }

        public static string RES_TOK_12355 { get { return RC.GetStr("RES_TOK_12355"); } }

        public static string RES_TOK_12356 { get { return RC.GetStr("RES_TOK_12356"); } }

        public static string RES_TOK_12357 { get { return RC.GetStr("RES_TOK_12357"); } }

        public static string RES_TOK_12358 { get { return RC.GetStr("RES_TOK_12358"); } }

        public static string RES_TOK_12359 { get { return RC.GetStr("RES_TOK_12359"); } }

        public static string RES_TOK_1236 { get { return RC.GetStr("RES_TOK_1236"); } }

        public static string RES_TOK_12360 { get { return RC.GetStr("RES_TOK_12360"); } }

        public static string RES_TOK_12361 { get { return RC.GetStr("RES_TOK_12361"); } }

        public static string RES_TOK_12362 { get { return RC.GetStr("RES_TOK_12362"); } }

        public static string RES_TOK_12363 { get { return RC.GetStr("RES_TOK_12363"); } }

        public static string RES_TOK_12364 { get { return RC.GetStr("RES_TOK_12364"); } }

        public static string RES_TOK_12365 { get { return RC.GetStr("RES_TOK_12365"); } }

        public static string RES_TOK_12366 { get { return RC.GetStr("RES_TOK_12366"); } }

        public static string RES_TOK_12367 { get { return RC.GetStr("RES_TOK_12367"); } }

        public static string RES_TOK_12368 { get { return RC.GetStr("RES_TOK_12368"); } }

        public static string RES_TOK_12369 { get { return RC.GetStr("RES_TOK_12369"); } }

        /// <summary>
        /// No earlier result is held here, so any change in what RC.GetStr returns for a key is
        /// seen on the very next read of the matching property.
        /// </summary>
        public static string RES_TOK_1237 { get { return RC.GetStr("RES_TOK_1237"); } }

        public static string RES_TOK_12370 { get { return RC.GetStr("RES_TOK_12370"); } }

        public static string RES_TOK_12371 { get { return RC.GetStr("RES_TOK_12371"); } }

        public static string RES_TOK_12372 { get { return RC.GetStr("RES_TOK_12372"); } }

        public static string RES_TOK_12373 { get { return RC.GetStr("RES_TOK_12373"); } }

        public static string RES_TOK_12374 { get { return RC.GetStr("RES_TOK_12374"); } }

        public static string RES_TOK_12375 { get { return RC.GetStr("RES_TOK_12375"); } }

        public static string RES_TOK_12376 { get { return RC.GetStr("RES_TOK_12376"); } }

        public static string RES_TOK_12377 { get { return RC.GetStr("RES_TOK_12377"); } }

        public static string RES_TOK_12378 { get { return RC.GetStr("RES_TOK_12378"); } }

        public static string RES_TOK_12379 { get { return RC.GetStr("RES_TOK_12379"); } }

        /// <summary>
        /// A distinct name does not guarantee distinct text. RES_TOK_1238 and RES_TOK_12380 return
        /// the same string whenever RC.GetStr maps both keys to it, so callers should not compare
        /// these values to tell entries apart.
        /// </summary>
        public static string RES_TOK_1238 { get { return RC.GetStr("RES_TOK_1238"); } }

        public static string RES_TOK_12380 { get { return RC.GetStr("RES_TOK_12380"); } }

        public static string RES_TOK_12381 { get { return RC.GetStr("RES_TOK_12381"); } }

        public static string RES_TOK_12382 { get { return RC.GetStr("RES_TOK_12382"); } }

        public static string RES_TOK_12383 { get { return RC.GetStr("RES_TOK_12383"); } }

        public static string RES_TOK_12384 { get { return RC.GetStr("RES_TOK_12384"); } }

        public static string RES_TOK_12385 { get { return RC.GetStr("RES_TOK_12385"); } }

        public static string RES_TOK_12386 { get { return RC.GetStr("RES_TOK_12386"); } }

        public static string RES_TOK_12387 { get { return RC.GetStr("RES_TOK_12387"); } }

        public static string RES_TOK_12388 { get { return RC.GetStr("RES_TOK_12388"); } }

        public static string RES_TOK_12389 { get { return RC.GetStr("RES_TOK_12389"); } }

        public static string RES_TOK_1239 { get { return RC.GetStr("RES_TOK_1239"); } }

        public static string RES_TOK_12390 { get { return RC.GetStr("RES_TOK_12390"); } }

        public static string RES_TOK_12391 { get { return RC.GetStr("RES_TOK_12391"); } }

        public static string RES_TOK_12392 { get { return RC.GetStr("RES_TOK_12392"); } }

        public static string RES_TOK_12393 { get { return RC.GetStr("RES_TOK_12393"); } }

        public static string RES_TOK_12394 { get { return RC.GetStr("RES_TOK_12394"); } }

        public static string RES_TOK_12395 { get { return RC.GetStr("RES_TOK_12395"); } }

        public static string RES_TOK_12396 { get { return RC.GetStr("RES_TOK_12396"); } }

        public static string RES_TOK_12397 { get { return RC.GetStr("RES_TOK_12397"); } }

        public static string RES_TOK_12398 { get { return RC.GetStr("RES_TOK_12398"); } }

        public static string RES_TOK_12399 { get { return RC.GetStr("RES_TOK_12399"); } }

        /// <summary>
        /// "RES_TOK_124" follows "RES_TOK_12399" for the same reason "RES_TOK_123" followed
        /// "RES_TOK_12299": the third digit (3 against 4) settles the order before the shorter name
        /// runs out.
        /// </summary>
        public static string RES_TOK_124 { get { return RC.GetStr("RES_TOK_124"); } }

        public static string RES_TOK_1240 { get { return RC.GetStr("RES_TOK_1240"); } }

        public static string RES_TOK_12400 { get { return RC.GetStr("RES_TOK_12400"); } }

        public static string RES_TOK_12401 { get { return RC.GetStr("RES_TOK_12401"); } }

        public static string RES_TOK_12402 { get { return RC.GetStr("RES_TOK_12402"); } }

        public static string RES_TOK_12403 { get { return RC.GetStr("RES_TOK_12403"); } }

        public static string RES_TOK_12404 { get { return RC.GetStr("RES_TOK_12404"); } }

        public static string RES_TOK_12405 { get { return RC.GetStr("RES_TOK_12405"); } }

        public static string RES_TOK_12406 { get { return RC.GetStr("RES_TOK_12406"); } }

        public static string RES_TOK_12407 { get { return RC.GetStr("RES_TOK_12407"); } }

        public static string RES_TOK_12408 { get { return RC.GetStr("RES_TOK_12408"); } }

        public static string RES_TOK_12409 { get { return RC.GetStr("RES_TOK_12409"); } }

        public static string RES_TOK_1241 { get { return RC.GetStr("RES_TOK_1241"); } }

        public static string RES_TOK_12410 { get { return RC.GetStr("RES_TOK_12410"); } }

        public static string RES_TOK_12411 { get { return RC.GetStr("RES_TOK_12411"); } }

        public static string RES_TOK_12412 { get { return RC.GetStr("RES_TOK_12412"); } }

        public static string RES_TOK_12413 { get { return RC.GetStr("RES_TOK_12413"); } }

        public static string RES_TOK_12414 { get { return RC.GetStr("RES_TOK_12414"); } }

        public static string RES_TOK_12415 { get { return RC.GetStr("RES_TOK_12415"); } }

        public static string RES_TOK_12416 { get { return RC.GetStr("RES_TOK_12416"); } }

        public static string RES_TOK_12417 { get { return RC.GetStr("RES_TOK_12417"); } }

        public static string RES_TOK_12418 { get { return RC.GetStr("RES_TOK_12418"); } }

        public static string RES_TOK_12419 { get { return RC.GetStr("RES_TOK_12419"); } }

        /// <summary>
        /// This part of RS declares no fields, so concurrent reads from several threads touch no
        /// shared state of RS itself. Whatever sharing happens lives inside RC.GetStr.
        /// </summary>
        public static string RES_TOK_1242 { get { return RC.GetStr("RES_TOK_1242"); } }

        public static string RES_TOK_12420 { get { return RC.GetStr("RES_TOK_12420"); } }

        public static string RES_TOK_12421 { get { return RC.GetStr("RES_TOK_12421"); } }

        public static string RES_TOK_12422 { get { return RC.GetStr("RES_TOK_12422"); } }

        public static string RES_TOK_12423 { get { return RC.GetStr("RES_TOK_12423"); } }

        public static string RES_TOK_12424 { get { return RC.GetStr("RES_TOK_12424"); } }

        public static string RES_TOK_12425 { get { return RC.GetStr("RES_TOK_12425"); } }

        public static string RES_TOK_12426 { get { return RC.GetStr("RES_TOK_12426"); } }

        public static string RES_TOK_12427 { get { return RC.GetStr("RES_TOK_12427"); } }

        public static string RES_TOK_12428 { get { return RC.GetStr("RES_TOK_12428"); } }

        public static string RES_TOK_12429 { get { return RC.GetStr("RES_TOK_12429"); } }

        public static string RES_TOK_1243 { get { return RC.GetStr("RES_TOK_1243"); } }

        public static string RES_TOK_12430 { get { return RC.GetStr("RES_TOK_12430"); } }

        public static string RES_TOK_12431 { get { return RC.GetStr("RES_TOK_12431"); } }

        public static string RES_TOK_12432 { get { return RC.GetStr("RES_TOK_12432"); } }

        public static string RES_TOK_12433 { get { return RC.GetStr("RES_TOK_12433"); } }

        public static string RES_TOK_12434 { get { return RC.GetStr("RES_TOK_12434"); } }

        public static string RES_TOK_12435 { get { return RC.GetStr("RES_TOK_12435"); } }

        public static string RES_TOK_12436 { get { return RC.GetStr("RES_TOK_12436"); } }

        public static string RES_TOK_12437 { get { return RC.GetStr("RES_TOK_12437"); } }

        public static string RES_TOK_12438 { get { return RC.GetStr("RES_TOK_12438"); } }

        public static string RES_TOK_12439 { get { return RC.GetStr("RES_TOK_12439"); } }

        /// <summary>
        /// Property names must be unique across every partial part of RS. Adding RES_TOK_1244 in
        /// another file of the same class while this one exists causes a duplicate-member compile
        /// error.
        /// </summary>
        public static string RES_TOK_1244 { get { return RC.GetStr("RES_TOK_1244"); } }

        public static string RES_TOK_12440 { get { return RC.GetStr("RES_TOK_12440"); } }

        public static string RES_TOK_12441 { get { return RC.GetStr("RES_TOK_12441"); } }

        public static string RES_TOK_12442 { get { return RC.GetStr("RES_TOK_12442"); } }

        public static string RES_TOK_12443 { get { return RC.GetStr("RES_TOK_12443"); } }

        public static string RES_TOK_12444 { get { return RC.GetStr("RES_TOK_12444"); } }

        public static string RES_TOK_12445 { get { return RC.GetStr("RES_TOK_12445"); } }

        public static string RES_TOK_12446 { get { return RC.GetStr("RES_TOK_12446"); } }

        public static string RES_TOK_12447 { get { return RC.GetStr("RES_TOK_12447"); } }

        public static string RES_TOK_12448 { get { return RC.GetStr("RES_TOK_12448"); } }

        public static string RES_TOK_12449 { get { return RC.GetStr("RES_TOK_12449"); } }

        public static string RES_TOK_1245 { get { return RC.GetStr("RES_TOK_1245"); } }

        public static string RES_TOK_12450 { get { return RC.GetStr("RES_TOK_12450"); } }

        public static string RES_TOK_12451 { get { return RC.GetStr("RES_TOK_12451"); } }

        public static string RES_TOK_12452 { get { return RC.GetStr("RES_TOK_12452"); } }

        public static string RES_TOK_12453 { get { return RC.GetStr("RES_TOK_12453"); } }

        public static string RES_TOK_12454 { get { return RC.GetStr("RES_TOK_12454"); } }

        public static string RES_TOK_12455 { get { return RC.GetStr("RES_TOK_12455"); } }

        public static string RES_TOK_12456 { get { return RC.GetStr("RES_TOK_12456"); } }

        public static string RES_TOK_12457 { get { return RC.GetStr("RES_TOK_12457"); } }

        public static string RES_TOK_12458 { get { return RC.GetStr("RES_TOK_12458"); } }

        public static string RES_TOK_12459 { get { return RC.GetStr("RES_TOK_12459"); } }

        /// <summary>
        /// This part declares no static constructor or field initializers, so the first access to
        /// one of these properties runs no setup code from this file before RC.GetStr is called.
        /// </summary>
        public static string RES_TOK_1246 { get { return RC.GetStr("RES_TOK_1246"); } }

        public static string RES_TOK_12460 { get { return RC.GetStr("RES_TOK_12460"); } }

        public static string RES_TOK_12461 { get { return RC.GetStr("RES_TOK_12461"); } }

        public static string RES_TOK_12462 { get { return RC.GetStr("RES_TOK_12462"); } }

        public static string RES_TOK_12463 { get { return RC.GetStr("RES_TOK_12463"); } }

        public static string RES_TOK_12464 { get { return RC.GetStr("RES_TOK_12464"); } }

        public static string RES_TOK_12465 { get { return RC.GetStr("RES_TOK_12465"); } }

        public static string RES_TOK_12466 { get { return RC.GetStr("RES_TOK_12466"); } }

        public static string RES_TOK_12467 { get { return RC.GetStr("RES_TOK_12467"); } }

        public static string RES_TOK_12468 { get { return RC.GetStr("RES_TOK_12468"); } }

        public static string RES_TOK_12469 { get { return RC.GetStr("RES_TOK_12469"); } }

        public static string RES_TOK_1247 { get { return RC.GetStr("RES_TOK_1247"); } }

        public static string RES_TOK_12470 { get { return RC.GetStr("RES_TOK_12470"); } }

        public static string RES_TOK_12471 { get { return RC.GetStr("RES_TOK_12471"); } }

        public static string RES_TOK_12472 { get { return RC.GetStr("RES_TOK_12472"); } }

        public static string RES_TOK_12473 { get { return RC.GetStr("RES_TOK_12473"); } }

        public static string RES_TOK_12474 { get { return RC.GetStr("RES_TOK_12474"); } }

        public static string RES_TOK_12475 { get { return RC.GetStr("RES_TOK_12475"); } }

        public static string RES_TOK_12476 { get { return RC.GetStr("RES_TOK_12476"); } }

        public static string RES_TOK_12477 { get { return RC.GetStr("RES_TOK_12477"); } }

        public static string RES_TOK_12478 { get { return RC.GetStr("RES_TOK_12478"); } }

        public static string RES_TOK_12479 { get { return RC.GetStr("RES_TOK_12479"); } }

        /// <summary>
        /// Reflection over typeof(RS) sees these as public static properties whose getters are the
        /// methods get_RES_TOK_1248 and so on, listed together with members contributed by other
        /// partial parts.
        /// </summary>
        public static string RES_TOK_1248 { get { return RC.GetStr("RES_TOK_1248"); } }

        public static string RES_TOK_12480 { get { return RC.GetStr("RES_TOK_12480"); } }

        public static string RES_TOK_12481 { get { return RC.GetStr("RES_TOK_12481"); } }

        public static string RES_TOK_12482 { get { return RC.GetStr("RES_TOK_12482"); } }

        public static string RES_TOK_12483 { get { return RC.GetStr("RES_TOK_12483"); } }

        public static string RES_TOK_12484 { get { return RC.GetStr("RES_TOK_12484"); } }

        public static string RES_TOK_12485 { get { return RC.GetStr("RES_TOK_12485"); } }

        public static string RES_TOK_12486 { get { return RC.GetStr("RES_TOK_12486"); } }

        public static string RES_TOK_12487 { get { return RC.GetStr("RES_TOK_12487"); } }

        public static string RES_TOK_12488 { get { return RC.GetStr("RES_TOK_12488"); } }

        public static string RES_TOK_12489 { get { return RC.GetStr("RES_TOK_12489"); } }

        public static string RES_TOK_1249 { get { return RC.GetStr("RES_TOK_1249"); } }

        public static string RES_TOK_12490 { get { return RC.GetStr("RES_TOK_12490"); } }

        public static string RES_TOK_12491 { get { return RC.GetStr("RES_TOK_12491"); } }

        public static string RES_TOK_12492 { get { return RC.GetStr("RES_TOK_12492"); } }

        public static string RES_TOK_12493 { get { return RC.GetStr("RES_TOK_12493"); } }

        public static string RES_TOK_12494 { get { return RC.GetStr("RES_TOK_12494"); } }

        public static string RES_TOK_12495 { get { return RC.GetStr("RES_TOK_12495"); } }

        public static string RES_TOK_12496 { get { return RC.GetStr("RES_TOK_12496"); } }

        public static string RES_TOK_12497 { get { return RC.GetStr("RES_TOK_12497"); } }

        public static string RES_TOK_12498 { get { return RC.GetStr("RES_TOK_12498"); } }

        public static string RES_TOK_12499 { get { return RC.GetStr("RES_TOK_12499"); } }

        /// <summary>
        /// "RES_TOK_125" follows "RES_TOK_12499", closing the 124 block with the same third-digit
        /// comparison (4 against 5).
        /// </summary>
        public static string RES_TOK_125 { get { return RC.GetStr("RES_TOK_125"); } }

        /// <summary>
        /// "RES_TOK_1250" reopens the pattern with its group 12500 to 12509. Its position relies on
        /// a name that is a prefix of another sorting first, just as "RES_TOK_1228" did.
        /// </summary>
        public static string RES_TOK_1250 { get { return RC.GetStr("RES_TOK_1250"); } }

        public static string RES_TOK_12500 { get { return RC.GetStr("RES_TOK_12500"); } }

        public static string RES_TOK_12501 { get { return RC.GetStr("RES_TOK_12501"); } }

        public static string RES_TOK_12502 { get { return RC.GetStr("RES_TOK_12502"); } }

        public static string RES_TOK_12503 { get { return RC.GetStr("RES_TOK_12503"); } }

        public static string RES_TOK_12504 { get { return RC.GetStr("RES_TOK_12504"); } }

        public static string RES_TOK_12505 { get { return RC.GetStr("RES_TOK_12505"); } }

        public static string RES_TOK_12506 { get { return RC.GetStr("RES_TOK_12506"); } }

        public static string RES_TOK_12507 { get { return RC.GetStr("RES_TOK_12507"); } }

        public static string RES_TOK_12508 { get { return RC.GetStr("RES_TOK_12508"); } }

        public static string RES_TOK_12509 { get { return RC.GetStr("RES_TOK_12509"); } }

        public static string RES_TOK_1251 { get { return RC.GetStr("RES_TOK_1251"); } }

        public static string RES_TOK_12510 { get { return RC.GetStr("RES_TOK_12510"); } }

        public static string RES_TOK_12511 { get { return RC.GetStr("RES_TOK_12511"); } }

        public static string RES_TOK_12512 { get { return RC.GetStr("RES_TOK_12512"); } }

        public static string RES_TOK_12513 { get { return RC.GetStr("RES_TOK_12513"); } }

        public static string RES_TOK_12514 { get { return RC.GetStr("RES_TOK_12514"); } }

        public static string RES_TOK_12515 { get { return RC.GetStr("RES_TOK_12515"); } }

        public static string RES_TOK_12516 { get { return RC.GetStr("RES_TOK_12516"); } }

        public static string RES_TOK_12517 { get { return RC.GetStr("RES_TOK_12517"); } }

        public static string RES_TOK_12518 { get { return RC.GetStr("RES_TOK_12518"); } }

        public static string RES_TOK_12519 { get { return RC.GetStr("RES_TOK_12519"); } }

        /// <summary>
        /// "RES_TOK_1252" comes after "RES_TOK_12519", since the fourth digits 1 and 2 decide the
        /// order, and it is followed by its own group 12520 to 12529.
        /// </summary>
        public static string RES_TOK_1252 { get { return RC.GetStr("RES_TOK_1252"); } }

        public static string RES_TOK_12520 { get { return RC.GetStr("RES_TOK_12520"); } }

        public static string RES_TOK_12521 { get { return RC.GetStr("RES_TOK_12521"); } }

        public static string RES_TOK_12522 { get { return RC.GetStr("RES_TOK_12522"); } }

        public static string RES_TOK_12523 { get { return RC.GetStr("RES_TOK_12523"); } }

        public static string RES_TOK_12524 { get { return RC.GetStr("RES_TOK_12524"); } }

        public static string RES_TOK_12525 { get { return RC.GetStr("RES_TOK_12525"); } }

        public static string RES_TOK_12526 { get { return RC.GetStr("RES_TOK_12526"); } }

        public static string RES_TOK_12527 { get { return RC.GetStr("RES_TOK_12527"); } }

        public static string RES_TOK_12528 { get { return RC.GetStr("RES_TOK_12528"); } }

        public static string RES_TOK_12529 { get { return RC.GetStr("RES_TOK_12529"); } }

        /// <summary>
        /// "RES_TOK_1253" follows "RES_TOK_12529" by the fourth digit (2 against 3). Its group here
        /// runs from 12530 to 12534, the last name in this file.
        /// </summary>
        public static string RES_TOK_1253 { get { return RC.GetStr("RES_TOK_1253"); } }

        public static string RES_TOK_12530 { get { return RC.GetStr("RES_TOK_12530"); } }

        public static string RES_TOK_12531 { get { return RC.GetStr("RES_TOK_12531"); } }

        public static string RES_TOK_12532 { get { return RC.GetStr("RES_TOK_12532"); } }

        public static string RES_TOK_12533 { get { return RC.GetStr("RES_TOK_12533"); } }

        /// <summary>
        /// Under the ordering used throughout, any new key whose name compares greater than
        /// "RES_TOK_12534" would go below this property. A key such as "RES_TOK_12535" would come
        /// right after it, and "RES_TOK_1254" would follow that.
        /// </summary>
        public static string RES_TOK_12534 { get { return RC.GetStr("RES_TOK_12534"); } }
    }
}
