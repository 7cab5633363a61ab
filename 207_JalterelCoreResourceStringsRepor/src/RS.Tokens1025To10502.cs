/*
 * Exposes a run of read-only static string properties on RS. When read, each property calls
 * RC.GetStr with a key equal to its own property name and returns that call's result unchanged.
 * Nothing is computed, stored or checked here; the only logic is the mapping from a property name
 * to the identical key literal. Callers read a property such as RS.RES_TOK_10250 instead of typing
 * the key, so a misspelled property name fails to compile. A mismatch between a name and its
 * literal still compiles. The properties follow the text order of their names, not numeric order,
 * which is why shorter names sit among the five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal must stay character for character equal to the property name. The
        /// compiler does not link the two, so renaming only the property would leave it reading the
        /// old key, and editing only the literal would make the name point at a different entry.
        /// Every property below has this same one-line shape, so this rule applies to each of them.
        /// </summary>
        public static string RES_TOK_1025 { get { return RC.GetStr("RES_TOK_1025"); } }
        /// <summary>
        /// RES_TOK_10250 comes right after RES_TOK_1025 because the names are sorted as text. Both
        /// start with RES_TOK_1025, and the shorter string sorts first. A new entry belongs at its
        /// position in this text comparison, not at its numeric position.
        /// </summary>
        public static string RES_TOK_10250 { get { return RC.GetStr("RES_TOK_10250"); } }
        public static string RES_TOK_10251 { get { return RC.GetStr("RES_TOK_10251"); } }
        public static string RES_TOK_10252 { get { return RC.GetStr("RES_TOK_10252"); } }
        public static string RES_TOK_10253 { get { return RC.GetStr("RES_TOK_10253"); } }
        public static string RES_TOK_10254 { get { return RC.GetStr("RES_TOK_10254"); } }
        /// <summary>
        /// The getter calls RC.GetStr again on every read, and nothing stores the result in a field
        /// on RS. Each read returns whatever GetStr gives at that moment, and this code does not
        /// promise that two reads return the same string instance.
        /// </summary>
        public static string RES_TOK_10255 { get { return RC.GetStr("RES_TOK_10255"); } }
        public static string RES_TOK_10256 { get { return RC.GetStr("RES_TOK_10256"); } }
        public static string RES_TOK_10257 { get { return RC.GetStr("RES_TOK_10257"); } }
        public static string RES_TOK_10258 { get { return RC.GetStr("RES_TOK_10258"); } }
        public static string RES_TOK_10259 { get { return RC.GetStr("RES_TOK_10259"); } }
        /// <summary>
        /// RES_TOK_1026 follows RES_TOK_10259 because the digit strings 10259 and 1026 first differ
        /// at their fourth digit, where 5 is less than 6. That puts the whole run of ten names from
        /// RES_TOK_10250 to RES_TOK_10259 before RES_TOK_1026.
        /// </summary>
        public static string RES_TOK_1026 { get { return RC.GetStr("RES_TOK_1026"); } }
        public static string RES_TOK_10260 { get { return RC.GetStr("RES_TOK_10260"); } }
        public static string RES_TOK_10261 { get { return RC.GetStr("RES_TOK_10261"); } }
        public static string RES_TOK_10262 { get { return RC.GetStr("RES_TOK_10262"); } }
        public static string RES_TOK_10263 { get { return RC.GetStr("RES_TOK_10263"); } }
        public static string RES_TOK_10264 { get { return RC.GetStr("RES_TOK_10264"); } }
        public static string RES_TOK_10265 { get { return RC.GetStr("RES_TOK_10265"); } }
        public static string RES_TOK_10266 { get { return RC.GetStr("RES_TOK_10266"); } }
        public static string RES_TOK_10267 { get { return RC.GetStr("RES_TOK_10267"); } }
        public static string RES_TOK_10268 { get { return RC.GetStr("RES_TOK_10268"); } }
        public static string RES_TOK_10269 { get { return RC.GetStr("RES_TOK_10269"); } }
        /// <summary>
        /// The layout repeats for each four-digit stem: first the stem itself, then its ten
        /// five-digit names ending in 0 through 9. Here that is RES_TOK_1027 followed by
        /// RES_TOK_10270 to RES_TOK_10279, and the next stem, 1028, starts after 10279.
        /// </summary>
        public static string RES_TOK_1027 { get { return RC.GetStr("RES_TOK_1027"); } }
        public static string RES_TOK_10270 { get { return RC.GetStr("RES_TOK_10270"); } }
        public static string RES_TOK_10271 { get { return RC.GetStr("RES_TOK_10271"); } }
        public static string RES_TOK_10272 { get { return RC.GetStr("RES_TOK_10272"); } }
        public static string RES_TOK_10273 { get { return RC.GetStr("RES_TOK_10273"); } }
        public static string RES_TOK_10274 { get { return RC.GetStr("RES_TOK_10274"); } }
        public static string RES_TOK_10275 { get { return RC.GetStr("RES_TOK_10275"); } }
        public static string RES_TOK_10276 { get { return RC.GetStr("RES_TOK_10276"); } }
        public static string RES_TOK_10277 { get { return RC.GetStr("RES_TOK_10277"); } }
        public static string RES_TOK_10278 { get { return RC.GetStr("RES_TOK_10278"); } }
        public static string RES_TOK_10279 { get { return RC.GetStr("RES_TOK_10279"); } }
        public static string RES_TOK_1028 { get { return RC.GetStr("RES_TOK_1028"); } }
        public static string RES_TOK_10280 { get { return RC.GetStr("RES_TOK_10280"); } }
        public static string RES_TOK_10281 { get { return RC.GetStr("RES_TOK_10281"); } }
        public static string RES_TOK_10282 { get { return RC.GetStr("RES_TOK_10282"); } }
        public static string RES_TOK_10283 { get { return RC.GetStr("RES_TOK_10283"); } }
        public static string RES_TOK_10284 { get { return RC.GetStr("RES_TOK_10284"); } }
        public static string RES_TOK_10285 { get { return RC.GetStr("RES_TOK_10285"); } }
        public static string RES_TOK_10286 { get { return RC.GetStr("RES_TOK_10286"); } }
        public static string RES_TOK_10287 { get { return RC.GetStr("RES_TOK_10287"); } }
        public static string RES_TOK_10288 { get { return RC.GetStr("RES_TOK_10288"); } }
        public static string RES_TOK_10289 { get { return RC.GetStr("RES_TOK_10289"); } }
        /// <summary>
        /// These are static members of a static class, so they are read as RS.RES_TOK_ followed by
        /// the digits, without any instance. The class itself cannot be instantiated, and nothing
        /// here keeps per-object state.
        /// </summary>
        public static string RES_TOK_1029 { get { return RC.GetStr("RES_TOK_1029"); } }
        public static string RES_TOK_10290 { get { return RC.GetStr("RES_TOK_10290"); } }
        public static string RES_TOK_10291 { get { return RC.GetStr("RES_TOK_10291"); } }
        public static string RES_TOK_10292 { get { return RC.GetStr("RES_TOK_10292"); } }
        public static string RES_TOK_10293 { get { return RC.GetStr("RES_TOK_10293"); } }
        public static string RES_TOK_10294 { get { return RC.GetStr("RES_TOK_10294"); } }
        public static string RES_TOK_10295 { get { return RC.GetStr("RES_TOK_10295"); } }
        public static string RES_TOK_10296 { get { return RC.GetStr("RES_TOK_10296"); } }
        public static string RES_TOK_10297 { get { return RC.GetStr("RES_TOK_10297"); } }
        public static string RES_TOK_10298 { get { return RC.GetStr("RES_TOK_10298"); } }
        public static string RES_TOK_10299 { get { return RC.GetStr("RES_TOK_10299"); } }
        public static string RES_TOK_103 { get { return RC.GetStr("RES_TOK_103"); } }
        public static string RES_TOK_1030 { get { return RC.GetStr("RES_TOK_1030"); } }
        public static string RES_TOK_10300 { get { return RC.GetStr("RES_TOK_10300"); } }
        public static string RES_TOK_10301 { get { return RC.GetStr("RES_TOK_10301"); } }
        public static string RES_TOK_10302 { get { return RC.GetStr("RES_TOK_10302"); } }
        public static string RES_TOK_10303 { get { return RC.GetStr("RES_TOK_10303"); } }
        public static string RES_TOK_10304 { get { return RC.GetStr("RES_TOK_10304"); } }
        public static string RES_TOK_10305 { get { return RC.GetStr("RES_TOK_10305"); } }
        public static string RES_TOK_10306 { get { return RC.GetStr("RES_TOK_10306"); } }
        public static string RES_TOK_10307 { get { return RC.GetStr("RES_TOK_10307"); } }
        public static string RES_TOK_10308 { get { return RC.GetStr("RES_TOK_10308"); } }
        public static string RES_TOK_10309 { get { return RC.GetStr("RES_TOK_10309"); } }
        public static string RES_TOK_1031 { get { return RC.GetStr("RES_TOK_1031"); } }
        public static string RES_TOK_10310 { get { return RC.GetStr("RES_TOK_10310"); } }
        public static string RES_TOK_10311 { get { return RC.GetStr("RES_TOK_10311"); } }
        public static string RES_TOK_10312 { get { return RC.GetStr("RES_TOK_10312"); } }
        public static string RES_TOK_10313 { get { return RC.GetStr("RES_TOK_10313"); } }
        public static string RES_TOK_10314 { get { return RC.GetStr("RES_TOK_10314"); } }
        public static string RES_TOK_10315 { get { return RC.GetStr("RES_TOK_10315"); } }
        public static string RES_TOK_10316 { get { return RC.GetStr("RES_TOK_10316"); } }
        public static string RES_TOK_10317 { get { return RC.GetStr("RES_TOK_10317"); } }
        public static string RES_TOK_10318 { get { return RC.GetStr("RES_TOK_10318"); } }
        public static string RES_TOK_10319 { get { return RC.GetStr("RES_TOK_10319"); } }
        /// <summary>
        /// The key argument is a string literal, so every read passes the same interned instance of
        /// the text. No key string is built or concatenated at run time, and each property depends
        /// only on its fixed literal.
        /// </summary>
        public static string RES_TOK_1032 { get { return RC.GetStr("RES_TOK_1032"); } }
        public static string RES_TOK_10320 { get { return RC.GetStr("RES_TOK_10320"); } }
        public static string RES_TOK_10321 { get { return RC.GetStr("RES_TOK_10321"); } }
        public static string RES_TOK_10322 { get { return RC.GetStr("RES_TOK_10322"); } }
        public static string RES_TOK_10323 { get { return RC.GetStr("RES_TOK_10323"); } }
        public static string RES_TOK_10324 { get { return RC.GetStr("RES_TOK_10324"); } }
        public static string RES_TOK_10325 { get { return RC.GetStr("RES_TOK_10325"); } }
        public static string RES_TOK_10326 { get { return RC.GetStr("RES_TOK_10326"); } }
        public static string RES_TOK_10327 { get { return RC.GetStr("RES_TOK_10327"); } }
        public static string RES_TOK_10328 { get { return RC.GetStr("RES_TOK_10328"); } }
        public static string RES_TOK_10329 { get { return RC.GetStr("RES_TOK_10329"); } }
        public static string RES_TOK_1033 { get { return RC.GetStr("RES_TOK_1033"); } }
        public static string RES_TOK_10330 { get { return RC.GetStr("RES_TOK_10330"); } }
        public static string RES_TOK_10331 { get { return RC.GetStr("RES_TOK_10331"); } }
        public static string RES_TOK_10332 { get { return RC.GetStr("RES_TOK_10332"); } }
        public static string RES_TOK_10333 { get { return RC.GetStr("RES_TOK_10333"); } }
        public static string RES_TOK_10334 { get { return RC.GetStr("RES_TOK_10334"); } }
        public static string RES_TOK_10335 { get { return RC.GetStr("RES_TOK_10335"); } }
        public static string RES_TOK_10336 { get { return RC.GetStr("RES_TOK_10336"); } }
        public static string RES_TOK_10337 { get { return RC.GetStr("RES_TOK_10337"); } }
        public static string RES_TOK_10338 { get { return RC.GetStr("RES_TOK_10338"); } }
        public static string RES_TOK_10339 { get { return RC.GetStr("RES_TOK_10339"); } }
        public static string RES_TOK_1034 { get { return RC.GetStr("RES_TOK_1034"); } }
        public static string RES_TOK_10340 { get { return RC.GetStr("RES_TOK_10340"); } }
        public static string RES_TOK_10341 { get { return RC.GetStr("RES_TOK_10341"); } }
        public static string RES_TOK_10342 { get { return RC.GetStr("RES_TOK_10342"); } }
        public static string RES_TOK_10343 { get { return RC.GetStr("RES_TOK_10343"); } }
        public static string RES_TOK_10344 { get { return RC.GetStr("RES_TOK_10344"); } }
        public static string RES_TOK_10345 { get { return RC.GetStr("RES_TOK_10345"); } }
        public static string RES_TOK_10346 { get { return RC.GetStr("RES_TOK_10346"); } }
        public static string RES_TOK_10347 { get { return RC.GetStr("RES_TOK_10347"); } }
        public static string RES_TOK_10348 { get { return RC.GetStr("RES_TOK_10348"); } }
        public static string RES_TOK_10349 { get { return RC.GetStr("RES_TOK_10349"); } }
        /// <summary>
        /// The getter adds no null check, default text or fallback key. Whatever value RC.GetStr
        /// returns, null included, reaches the caller as is, so code that concatenates or formats
        /// these values must handle every result GetStr can produce.
        /// </summary>
        public static string RES_TOK_1035 { get { return RC.GetStr("RES_TOK_1035"); } }
        public static string RES_TOK_10350 { get { return RC.GetStr("RES_TOK_10350"); } }
        public static string RES_TOK_10351 { get { return RC.GetStr("RES_TOK_10351"); } }
        public static string RES_TOK_10352 { get { return RC.GetStr("RES_TOK_10352"); } }
        public static string RES_TOK_10353 { get { return RC.GetStr("RES_TOK_10353"); } }
        public static string RES_TOK_10354 { get { return RC.GetStr("RES_TOK_10354"); } }
        public static string RES_TOK_10355 { get { return RC.GetStr("RES_TOK_10355"); } }
        public static string RES_TOK_10356 { get { return RC.GetStr("RES_TOK_10356"); } }
        public static string RES_TOK_10357 { get { return RC.GetStr("RES_TOK_10357"); } }
        public static string RES_TOK_10358 { get { return RC.GetStr("RES_TOK_10358"); } }
        public static string RES_TOK_10359 { get { return RC.GetStr("RES_TOK_10359"); } }
        public static string RES_TOK_1036 { get { return RC.GetStr("RES_TOK_1036"); } }
        public static string RES_TOK_10360 { get { return RC.GetStr("RES_TOK_10360"); } }
        public static string RES_TOK_10361 { get { return RC.GetStr("RES_TOK_10361"); } }
        public static string RES_TOK_10362 { get { return RC.GetStr("RES_TOK_10362"); } }
        public static string RES_TOK_10363 { get { return RC.GetStr("RES_TOK_10363"); } }
        public static string RES_TOK_10364 { get { return RC.GetStr("RES_TOK_10364"); } }
        public static string RES_TOK_10365 { get { return RC.GetStr("RES_TOK_10365"); } }
        public static string RES_TOK_10366 { get { return RC.GetStr("RES_TOK_10366"); } }
        public static string RES_TOK_10367 { get { return RC.GetStr("RES_TOK_10367"); } }
        public static string RES_TOK_10368 { get { return RC.GetStr("RES_TOK_10368"); } }
        public static string RES_TOK_10369 { get { return RC.GetStr("RES_TOK_10369"); } }
        public static string RES_TOK_1037 { get { return RC.GetStr("RES_TOK_1037"); } }
        public static string RES_TOK_10370 { get { return RC.GetStr("RES_TOK_10370"); } }
        public static string RES_TOK_10371 { get { return RC.GetStr("RES_TOK_10371"); } }
        public static string RES_TOK_10372 { get { return RC.GetStr("RES_TOK_10372"); } }
        public static string RES_TOK_10373 { get { return RC.GetStr("RES_TOK_10373"); } }
        public static string RES_TOK_10374 { get { return RC.GetStr("RES_TOK_10374"); } }
        public static string RES_TOK_10375 { get { return RC.GetStr("RES_TOK_10375"); } }
        public static string RES_TOK_10376 { get { return RC.GetStr("RES_TOK_10376"); } }
        public static string RES_TOK_10377 { get { return RC.GetStr("RES_TOK_10377"); } }
        public static string RES_TOK_10378 { get { return RC.GetStr("RES_TOK_10378"); } }
        public static string RES_TOK_10379 { get { return RC.GetStr("RES_TOK_10379"); } }
        public static string RES_TOK_1038 { get { return RC.GetStr("RES_TOK_1038"); } }
        public static string RES_TOK_10380 { get { return RC.GetStr("RES_TOK_10380"); } }
        public static string RES_TOK_10381 { get { return RC.GetStr("RES_TOK_10381"); } }
        public static string RES_TOK_10382 { get { return RC.GetStr("RES_TOK_10382"); } }
        public static string RES_TOK_10383 { get { return RC.GetStr("RES_TOK_10383"); } }
        public static string RES_TOK_10384 { get { return RC.GetStr("RES_TOK_10384"); } }
        public static string RES_TOK_10385 { get { return RC.GetStr("RES_TOK_10385"); } }
        public static string RES_TOK_10386 { get { return RC.GetStr("RES_TOK_10386"); } }
        public static string RES_TOK_10387 { get { return RC.GetStr("RES_TOK_10387"); } }
        public static string RES_TOK_10388 { get { return RC.GetStr("RES_TOK_10388"); } }
        public static string RES_TOK_10389 { get { return RC.GetStr("RES_TOK_10389"); } }
        /// <summary>
        /// Nothing in these getters catches exceptions, so an exception thrown inside RC.GetStr
        /// passes straight out of the property read to the caller. A property read therefore fails
        /// whenever the GetStr call for its key fails.
        /// </summary>
        public static string RES_TOK_1039 { get { return RC.GetStr("RES_TOK_1039"); } }
        public static string RES_TOK_10390 { get { return RC.GetStr("RES_TOK_10390"); } }
        public static string RES_TOK_10391 { get { return RC.GetStr("RES_TOK_10391"); } }
        public static string RES_TOK_10392 { get { return RC.GetStr("RES_TOK_10392"); } }
        public static string RES_TOK_10393 { get { return RC.GetStr("RES_TOK_10393"); } }
        public static string RES_TOK_10394 { get { return RC.GetStr("RES_TOK_10394"); } }
        public static string RES_TOK_10395 { get { return RC.GetStr("RES_TOK_10395"); } }
        public static string RES_TOK_10396 { get { return RC.GetStr("RES_TOK_10396"); } }
        public static string RES_TOK_10397 { get { return RC.GetStr("RES_TOK_10397"); } }
        public static string RES_TOK_10398 { get { return RC.GetStr("RES_TOK_10398"); } }
        public static string RES_TOK_10399 { get { return RC.GetStr("RES_TOK_10399"); } }
        /// <summary>
        /// RES_TOK_104 follows RES_TOK_10399 and precedes RES_TOK_1040. Against 10399, the third
        /// digit of 104 is 4, which is greater than 3, so 104 sorts later. Against 1040, 104 is a
        /// prefix, so the shorter name sorts first.
        /// </summary>
        public static string RES_TOK_104 { get { return RC.GetStr("RES_TOK_104"); } }
        public static string RES_TOK_1040 { get { return RC.GetStr("RES_TOK_1040"); } }
        public static string RES_TOK_10400 { get { return RC.GetStr("RES_TOK_10400"); } }
        public static string RES_TOK_10401 { get { return RC.GetStr("RES_TOK_10401"); } }
        public static string RES_TOK_10402 { get { return RC.GetStr("RES_TOK_10402"); } }
        public static string RES_TOK_10403 { get { return RC.GetStr("RES_TOK_10403"); } }
        public static string RES_TOK_10404 { get { return RC.GetStr("RES_TOK_10404"); } }
        public static string RES_TOK_10405 { get { return RC.GetStr("RES_TOK_10405"); } }
        public static string RES_TOK_10406 { get { return RC.GetStr("RES_TOK_10406"); } }
        public static string RES_TOK_10407 { get { return RC.GetStr("RES_TOK_10407"); } }
        public static string RES_TOK_10408 { get { return RC.GetStr("RES_TOK_10408"); } }
        public static string RES_TOK_10409 { get { return RC.GetStr("RES_TOK_10409"); } }
        public static string RES_TOK_1041 { get { return RC.GetStr("RES_TOK_1041"); } }
        public static string RES_TOK_10410 { get { return RC.GetStr("RES_TOK_10410"); } }
        public static string RES_TOK_10411 { get { return RC.GetStr("RES_TOK_10411"); } }
        public static string RES_TOK_10412 { get { return RC.GetStr("RES_TOK_10412"); } }
        public static string RES_TOK_10413 { get { return RC.GetStr("RES_TOK_10413"); } }
        public static string RES_TOK_10414 { get { return RC.GetStr("RES_TOK_10414"); } }
        public static string RES_TOK_10415 { get { return RC.GetStr("RES_TOK_10415"); } }
        public static string RES_TOK_10416 { get { return RC.GetStr("RES_TOK_10416"); } }
        public static string RES_TOK_10417 { get { return RC.GetStr("RES_TOK_10417"); } }
        public static string RES_TOK_10418 { get { return RC.GetStr("RES_TOK_10418"); } }
        public static string RES_TOK_10419 { get { return RC.GetStr("RES_TOK_10419"); } }
        public static string RES_TOK_1042 { get { return RC.GetStr("RES_TOK_1042"); } }
        public static string RES_TOK_10420 { get { return RC.GetStr("RES_TOK_10420"); } }
        public static string RES_TOK_10421 { get { return RC.GetStr("RES_TOK_10421"); } }
        public static string RES_TOK_10422 { get { return RC.GetStr("RES_TOK_10422"); } }
        public static string RES_TOK_10423 { get { return RC.GetStr("RES_TOK_10423"); } }
        public static string RES_TOK_10424 { get { return RC.GetStr("RES_TOK_10424"); } }
        public static string RES_TOK_10425 { get { return RC.GetStr("RES_TOK_10425"); } }
        public static string RES_TOK_10426 { get { return RC.GetStr("RES_TOK_10426"); } }
        public static string RES_TOK_10427 { get { return RC.GetStr("RES_TOK_10427"); } }
        public static string RES_TOK_10428 { get { return RC.GetStr("RES_TOK_10428"); } }
        public static string RES_TOK_10429 { get { return RC.GetStr("RES_TOK_10429"); } }
        /// <summary>
        /// Each property has only a get accessor, so callers cannot assign to it. The text a caller
        /// sees can change only through what RC.GetStr returns for the key, never through RS.
        /// </summary>
        public static string RES_TOK_1043 { get { return RC.GetStr("RES_TOK_1043"); } }
        public static string RES_TOK_10430 { get { return RC.GetStr("RES_TOK_10430"); } }
        public static string RES_TOK_10431 { get { return RC.GetStr("RES_TOK_10431"); } }
        public static string RES_TOK_10432 { get { return RC.GetStr("RES_TOK_10432"); } }
        public static string RES_TOK_10433 { get { return RC.GetStr("RES_TOK_10433"); } }
        public static string RES_TOK_10434 { get { return RC.GetStr("RES_TOK_10434"); } }
        public static string RES_TOK_10435 { get { return RC.GetStr("RES_TOK_10435"); } }
        public static string RES_TOK_10436 { get { return RC.GetStr("RES_TOK_10436"); } }
        public static string RES_TOK_10437 { get { return RC.GetStr("RES_TOK_10437"); } }
        public static string RES_TOK_10438 { get { return RC.GetStr("RES_TOK_10438"); } }
        public static string RES_TOK_10439 { get { return RC.GetStr("RES_TOK_10439"); } }
        public static string RES_TOK_1044 { get { return RC.GetStr("RES_TOK_1044"); } }
        public static string RES_TOK_10440 { get { return RC.GetStr("RES_TOK_10440"); } }
        public static string RES_TOK_10441 { get { return RC.GetStr("RES_TOK_10441"); } }
        public static string RES_TOK_10442 { get { return RC.GetStr("RES_TOK_10442"); } }
        public static string RES_TOK_10443 { get { return RC.GetStr("RES_TOK_10443"); } }
        public static string RES_TOK_10444 { get { return RC.GetStr("RES_TOK_10444"); } }
        public static string RES_TOK_10445 { get { return RC.GetStr("RES_TOK_10445"); } }
        public static string RES_TOK_10446 { get { return RC.GetStr("RES_TOK_10446"); } }
        public static string RES_TOK_10447 { get { return RC.GetStr("RES_TOK_10447"); } }
        public static string RES_TOK_10448 { get { return RC.GetStr("RES_TOK_10448"); } }
        public static string RES_TOK_10449 { get { return RC.GetStr("RES_TOK_10449"); } }
        public static string RES_TOK_1045 { get { return RC.GetStr("RES_TOK_1045"); } }
        public static string RES_TOK_10450 { get { return RC.GetStr("RES_TOK_10450"); } }
        public static string RES_TOK_10451 { get { return RC.GetStr("RES_TOK_10451"); } }
        public static string RES_TOK_10452 { get { return RC.GetStr("RES_TOK_10452"); } }
        public static string RES_TOK_10453 { get { return RC.GetStr("RES_TOK_10453"); } }
        public static string RES_TOK_10454 { get { return RC.GetStr("RES_TOK_10454"); } }
        public static string RES_TOK_10455 { get { return RC.GetStr("RES_TOK_10455"); } }
        public static string RES_TOK_10456 { get { return RC.GetStr("RES_TOK_10456"); } }
        public static string RES_TOK_10457 { get { return RC.GetStr("RES_TOK_10457"); } }
        public static string RES_TOK_10458 { get { return RC.GetStr("RES_TOK_10458"); } }
        public static string RES_TOK_10459 { get { return RC.GetStr("RES_TOK_10459"); } }
        public static string RES_TOK_1046 { get { return RC.GetStr("RES_TOK_1046"); } }
        public static string RES_TOK_10460 { get { return RC.GetStr("RES_TOK_10460"); } }
        public static string RES_TOK_10461 { get { return RC.GetStr("RES_TOK_10461"); } }
        public static string RES_TOK_10462 { get { return RC.GetStr("RES_TOK_10462"); } }
        public static string RES_TOK_10463 { get { return RC.GetStr("RES_TOK_10463"); } }
        public static string RES_TOK_10464 { get { return RC.GetStr("RES_TOK_10464"); } }
        public static string RES_TOK_10465 { get { return RC.GetStr("RES_TOK_10465"); } }
        public static string RES_TOK_10466 { get { return RC.GetStr("RES_TOK_10466"); } }
        public static string RES_TOK_10467 { get { return RC.GetStr("RES_TOK_10467"); } }
        public static string RES_TOK_10468 { get { return RC.GetStr("RES_TOK_10468"); } }
        public static string RES_TOK_10469 { get { return RC.GetStr("RES_TOK_10469"); } }
        /// <summary>
        /// Because the name and its literal match, searching the code for a key such as
        /// RES_TOK_1047 finds both the property and the literal it passes. This holds only as long
        /// as the two are kept identical.
        /// </summary>
        public static string RES_TOK_1047 { get { return RC.GetStr("RES_TOK_1047"); } }
        public static string RES_TOK_10470 { get { return RC.GetStr("RES_TOK_10470"); } }
        public static string RES_TOK_10471 { get { return RC.GetStr("RES_TOK_10471"); } }
        public static string RES_TOK_10472 { get { return RC.GetStr("RES_TOK_10472"); } }
        public static string RES_TOK_10473 { get { return RC.GetStr("RES_TOK_10473"); } }
        public static string RES_TOK_10474 { get { return RC.GetStr("RES_TOK_10474"); } }
        public static string RES_TOK_10475 { get { return RC.GetStr("RES_TOK_10475"); } }
        public static string RES_TOK_10476 { get { return RC.GetStr("RES_TOK_10476"); } }
        public static string RES_TOK_10477 { get { return RC.GetStr("RES_TOK_10477"); } }
        public static string RES_TOK_10478 { get { return RC.GetStr("RES_TOK_10478"); } }
        public static string RES_TOK_10479 { get { return RC.GetStr("RES_TOK_10479"); } }
        public static string RES_TOK_1048 { get { return RC.GetStr("RES_TOK_1048"); } }
        public static string RES_TOK_10480 { get { return RC.GetStr("RES_TOK_10480"); } }
        public static string RES_TOK_10481 { get { return RC.GetStr("RES_TOK_10481"); } }
        public static string RES_TOK_10482 { get { return RC.GetStr("RES_TOK_10482"); } }
        public static string RES_TOK_10483 { get { return RC.GetStr("RES_TOK_10483"); } }
        public static string RES_TOK_10484 { get { return RC.GetStr("RES_TOK_10484"); } }
        public static string RES_TOK_10485 { get { return RC.GetStr("RES_TOK_10485"); } }
        public static string RES_TOK_10486 { get { return RC.GetStr("RES_TOK_10486"); } }
        public static string RES_TOK_10487 { get { return RC.GetStr("RES_TOK_10487"); } }
        public static string RES_TOK_10488 { get { return RC.GetStr("RES_TOK_10488"); } }
        public static string RES_TOK_10489 { get { return RC.GetStr("RES_TOK_10489"); } }
        public static string RES_TOK_1049 { get { return RC.GetStr("RES_TOK_1049"); } }
        public static string RES_TOK_10490 { get { return RC.GetStr("RES_TOK_10490"); } }
        public static string RES_TOK_10491 { get { return RC.GetStr("RES_TOK_10491"); } }
        public static string RES_TOK_10492 { get { return RC.GetStr("RES_TOK_10492"); } }
        public static string RES_TOK_10493 { get { return RC.GetStr("RES_TOK_10493"); } }
        public static string RES_TOK_10494 { get { return RC.GetStr("RES_TOK_10494"); } }
        public static string RES_TOK_10495 { get { return RC.GetStr("RES_TOK_10495"); } }
        public static string RES_TOK_10496 { get { return RC.GetStr("RES_TOK_10496"); } }
        public static string RES_TOK_10497 { get { return RC.GetStr("RES_TOK_10497"); } }
        public static string RES_TOK_10498 { get { return RC.GetStr("RES_TOK_10498"); } }
        public static string RES_TOK_10499 { get { return RC.GetStr("RES_TOK_10499"); } }
        /// <summary>
        /// RES_TOK_105 follows RES_TOK_10499 because its third digit, 5, is greater than 4. It
        /// comes before RES_TOK_1050 because, as a prefix of that name, it is the shorter string.
        /// </summary>
        public static string RES_TOK_105 { get { return RC.GetStr("RES_TOK_105"); } }
        public static string RES_TOK_1050 { get { return RC.GetStr("RES_TOK_1050"); } }
        /// <summary>
        /// The 1050 stem does not have the full set of ten five-digit names the earlier stems have.
        /// Only RES_TOK_10500, RES_TOK_10501 and RES_TOK_10502 follow it here.
        /// </summary>
        public static string RES_TOK_10500 { get { return RC.GetStr("RES_TOK_10500"); } }
        public static string RES_TOK_10501 { get { return RC.GetStr("RES_TOK_10501"); } }
        /// <summary>
        /// RES_TOK_10502 is the last entry in this block. A name that sorts after it as text, such
        /// as RES_TOK_10503, would go after this line if it were added here.
        /// </summary>
        public static string RES_TOK_10502 { get { return RC.GetStr("RES_TOK_10502"); } }
    }
}
