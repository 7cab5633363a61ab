/*
 * Defines 201 read-only static string properties on RS, and each one passes a fixed key to
 * RC.GetStr and returns what that call gives back. The class has no fields, so nothing is cached.
 * Every read of a property makes a fresh RC.GetStr call with its key. Each key is a literal that
 * matches its property's name letter for letter; RES_TOK_1036, for example, passes "RES_TOK_1036".
 * The keys cover 104, 105 and 1036 through 1054, and each of 1036 to 1053 is followed by its ten
 * keys ending 0 to 9.
 */
using Core.Sys;

namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// Each getter is a single expression that hands its key literal to RC.GetStr and returns
		/// the result unchanged, with no fallback, trimming or formatting. The literal is typed out
		/// rather than taken from the property name, so renaming a property does not change the key
		/// it looks up, and the two must be edited together to keep the name-equals-key pattern.
		/// The NotNull attribute is an annotation on the return; the getter itself adds no null
		/// check.
		/// </summary>
		[NotNull] public static string RES_TOK_1036 { get { return RC.GetStr("RES_TOK_1036"); } }
		/// <summary>
		/// The ten keys 10360 to 10369 come right after 1036 because 1036 is a prefix of each, and
		/// in ordinal string order a prefix sorts before every longer string that starts with it.
		/// </summary>
		[NotNull] public static string RES_TOK_10360 { get { return RC.GetStr("RES_TOK_10360"); } }
		[NotNull] public static string RES_TOK_10361 { get { return RC.GetStr("RES_TOK_10361"); } }
		[NotNull] public static string RES_TOK_10362 { get { return RC.GetStr("RES_TOK_10362"); } }
		[NotNull] public static string RES_TOK_10363 { get { return RC.GetStr("RES_TOK_10363"); } }
		[NotNull] public static string RES_TOK_10364 { get { return RC.GetStr("RES_TOK_10364"); } }
		[NotNull] public static string RES_TOK_10365 { get { return RC.GetStr("RES_TOK_10365"); } }
		[NotNull] public static string RES_TOK_10366 { get { return RC.GetStr("RES_TOK_10366"); } }
		[NotNull] public static string RES_TOK_10367 { get { return RC.GetStr("RES_TOK_10367"); } }
		[NotNull] public static string RES_TOK_10368 { get { return RC.GetStr("RES_TOK_10368"); } }
		[NotNull] public static string RES_TOK_10369 { get { return RC.GetStr("RES_TOK_10369"); } }
		/// <summary>
		/// RES_TOK_1037 comes after RES_TOK_10369 rather than right after 1036. Comparing one
		/// character at a time, both start with 103, and at the fourth digit 6 is less than 7, so
		/// every key starting with 1036 sorts first. The pattern of one base key plus ten longer
		/// keys repeats from here.
		/// </summary>
		[NotNull] public static string RES_TOK_1037 { get { return RC.GetStr("RES_TOK_1037"); } }
		[NotNull] public static string RES_TOK_10370 { get { return RC.GetStr("RES_TOK_10370"); } }
		[NotNull] public static string RES_TOK_10371 { get { return RC.GetStr("RES_TOK_10371"); } }
		[NotNull] public static string RES_TOK_10372 { get { return RC.GetStr("RES_TOK_10372"); } }
		[NotNull] public static string RES_TOK_10373 { get { return RC.GetStr("RES_TOK_10373"); } }
		[NotNull] public static string RES_TOK_10374 { get { return RC.GetStr("RES_TOK_10374"); } }
		[NotNull] public static string RES_TOK_10375 { get { return RC.GetStr("RES_TOK_10375"); } }
		[NotNull] public static string RES_TOK_10376 { get { return RC.GetStr("RES_TOK_10376"); } }
		[NotNull] public static string RES_TOK_10377 { get { return RC.GetStr("RES_TOK_10377"); } }
		[NotNull] public static string RES_TOK_10378 { get { return RC.GetStr("RES_TOK_10378"); } }
		[NotNull] public static string RES_TOK_10379 { get { return RC.GetStr("RES_TOK_10379"); } }
		/// <summary>
		/// 1038 sits after 10379 under the same character-by-character rule: any key 1037x loses to
		/// 1038 at the fourth digit, 7 against 8, whatever the digit x is.
		/// </summary>
		[NotNull] public static string RES_TOK_1038 { get { return RC.GetStr("RES_TOK_1038"); } }
		[NotNull] public static string RES_TOK_10380 { get { return RC.GetStr("RES_TOK_10380"); } }
		[NotNull] public static string RES_TOK_10381 { get { return RC.GetStr("RES_TOK_10381"); } }
		[NotNull] public static string RES_TOK_10382 { get { return RC.GetStr("RES_TOK_10382"); } }
		[NotNull] public static string RES_TOK_10383 { get { return RC.GetStr("RES_TOK_10383"); } }
		[NotNull] public static string RES_TOK_10384 { get { return RC.GetStr("RES_TOK_10384"); } }
		[NotNull] public static string RES_TOK_10385 { get { return RC.GetStr("RES_TOK_10385"); } }
		[NotNull] public static string RES_TOK_10386 { get { return RC.GetStr("RES_TOK_10386"); } }
		[NotNull] public static string RES_TOK_10387 { get { return RC.GetStr("RES_TOK_10387"); } }
		[NotNull] public static string RES_TOK_10388 { get { return RC.GetStr("RES_TOK_10388"); } }
		[NotNull] public static string RES_TOK_10389 { get { return RC.GetStr("RES_TOK_10389"); } }
		/// <summary>
		/// The 1039 block is the last one whose keys start with 103. Its final key 10399 is
		/// followed by 104, not by 1040.
		/// </summary>
		[NotNull] public static string RES_TOK_1039 { get { return RC.GetStr("RES_TOK_1039"); } }
		[NotNull] public static string RES_TOK_10390 { get { return RC.GetStr("RES_TOK_10390"); } }
		[NotNull] public static string RES_TOK_10391 { get { return RC.GetStr("RES_TOK_10391"); } }
		[NotNull] public static string RES_TOK_10392 { get { return RC.GetStr("RES_TOK_10392"); } }
		[NotNull] public static string RES_TOK_10393 { get { return RC.GetStr("RES_TOK_10393"); } }
		[NotNull] public static string RES_TOK_10394 { get { return RC.GetStr("RES_TOK_10394"); } }
		[NotNull] public static string RES_TOK_10395 { get { return RC.GetStr("RES_TOK_10395"); } }
		[NotNull] public static string RES_TOK_10396 { get { return RC.GetStr("RES_TOK_10396"); } }
		[NotNull] public static string RES_TOK_10397 { get { return RC.GetStr("RES_TOK_10397"); } }
		[NotNull] public static string RES_TOK_10398 { get { return RC.GetStr("RES_TOK_10398"); } }
		[NotNull] public static string RES_TOK_10399 { get { return RC.GetStr("RES_TOK_10399"); } }
		/// <summary>
		/// RES_TOK_104 sits between 10399 and 1040 although its number is far smaller. Against
		/// 10399 the third digit decides, 3 against 4, and against 1040 it is a prefix, so it comes
		/// first. A new key should be placed by this string comparison, not by numeric value, to
		/// keep the layout.
		/// </summary>
		[NotNull] public static string RES_TOK_104 { get { return RC.GetStr("RES_TOK_104"); } }
		/// <summary>
		/// 1040 follows 104 because 104 is its prefix, and 10400 to 10409 follow 1040 for the same
		/// reason.
		/// </summary>
		[NotNull] public static string RES_TOK_1040 { get { return RC.GetStr("RES_TOK_1040"); } }
		[NotNull] public static string RES_TOK_10400 { get { return RC.GetStr("RES_TOK_10400"); } }
		[NotNull] public static string RES_TOK_10401 { get { return RC.GetStr("RES_TOK_10401"); } }
		[NotNull] public static string RES_TOK_10402 { get { return RC.GetStr("RES_TOK_10402"); } }
		[NotNull] public static string RES_TOK_10403 { get { return RC.GetStr("RES_TOK_10403"); } }
		[NotNull] public static string RES_TOK_10404 { get { return RC.GetStr("RES_TOK_10404"); } }
		[NotNull] public static string RES_TOK_10405 { get { return RC.GetStr("RES_TOK_10405"); } }
		[NotNull] public static string RES_TOK_10406 { get { return RC.GetStr("RES_TOK_10406"); } }
		[NotNull] public static string RES_TOK_10407 { get { return RC.GetStr("RES_TOK_10407"); } }
		[NotNull] public static string RES_TOK_10408 { get { return RC.GetStr("RES_TOK_10408"); } }
		[NotNull] public static string RES_TOK_10409 { get { return RC.GetStr("RES_TOK_10409"); } }
		/// <summary>
		/// From here the blocks run from 1041 to 1049 without a break. Each base key is compared
		/// with the previous block's last key at the fourth digit; 10409 against 1041 gives 0
		/// against 1, so the 1040 block finishes first.
		/// </summary>
		[NotNull] public static string RES_TOK_1041 { get { return RC.GetStr("RES_TOK_1041"); } }
		[NotNull] public static string RES_TOK_10410 { get { return RC.GetStr("RES_TOK_10410"); } }
		[NotNull] public static string RES_TOK_10411 { get { return RC.GetStr("RES_TOK_10411"); } }
		[NotNull] public static string RES_TOK_10412 { get { return RC.GetStr("RES_TOK_10412"); } }
		[NotNull] public static string RES_TOK_10413 { get { return RC.GetStr("RES_TOK_10413"); } }
		[NotNull] public static string RES_TOK_10414 { get { return RC.GetStr("RES_TOK_10414"); } }
		[NotNull] public static string RES_TOK_10415 { get { return RC.GetStr("RES_TOK_10415"); } }
		[NotNull] public static string RES_TOK_10416 { get { return RC.GetStr("RES_TOK_10416"); } }
		[NotNull] public static string RES_TOK_10417 { get { return RC.GetStr("RES_TOK_10417"); } }
		[NotNull] public static string RES_TOK_10418 { get { return RC.GetStr("RES_TOK_10418"); } }
		[NotNull] public static string RES_TOK_10419 { get { return RC.GetStr("RES_TOK_10419"); } }
		/// <summary>
		/// 1042 follows 10419 because the first three digits 104 match and then 1 is less than 2 at
		/// the fourth position.
		/// </summary>
		[NotNull] public static string RES_TOK_1042 { get { return RC.GetStr("RES_TOK_1042"); } }
		[NotNull] public static string RES_TOK_10420 { get { return RC.GetStr("RES_TOK_10420"); } }
		[NotNull] public static string RES_TOK_10421 { get { return RC.GetStr("RES_TOK_10421"); } }
		[NotNull] public static string RES_TOK_10422 { get { return RC.GetStr("RES_TOK_10422"); } }
		[NotNull] public static string RES_TOK_10423 { get { return RC.GetStr("RES_TOK_10423"); } }
		[NotNull] public static string RES_TOK_10424 { get { return RC.GetStr("RES_TOK_10424"); } }
		[NotNull] public static string RES_TOK_10425 { get { return RC.GetStr("RES_TOK_10425"); } }
		[NotNull] public static string RES_TOK_10426 { get { return RC.GetStr("RES_TOK_10426"); } }
		[NotNull] public static string RES_TOK_10427 { get { return RC.GetStr("RES_TOK_10427"); } }
		[NotNull] public static string RES_TOK_10428 { get { return RC.GetStr("RES_TOK_10428"); } }
		[NotNull] public static string RES_TOK_10429 { get { return RC.GetStr("RES_TOK_10429"); } }
		/// <summary>
		/// A key such as RES_TOK_10435 is one digit longer than its base 1043, and that extra digit
		/// is the only thing that places it after 1043 and before 1044.
		/// </summary>
		[NotNull] public static string RES_TOK_1043 { get { return RC.GetStr("RES_TOK_1043"); } }
		[NotNull] public static string RES_TOK_10430 { get { return RC.GetStr("RES_TOK_10430"); } }
		[NotNull] public static string RES_TOK_10431 { get { return RC.GetStr("RES_TOK_10431"); } }
		[NotNull] public static string RES_TOK_10432 { get { return RC.GetStr("RES_TOK_10432"); } }
		[NotNull] public static string RES_TOK_10433 { get { return RC.GetStr("RES_TOK_10433"); } }
		[NotNull] public static string RES_TOK_10434 { get { return RC.GetStr("RES_TOK_10434"); } }
		[NotNull] public static string RES_TOK_10435 { get { return RC.GetStr("RES_TOK_10435"); } }
		[NotNull] public static string RES_TOK_10436 { get { return RC.GetStr("RES_TOK_10436"); } }
		[NotNull] public static string RES_TOK_10437 { get { return RC.GetStr("RES_TOK_10437"); } }
		[NotNull] public static string RES_TOK_10438 { get { return RC.GetStr("RES_TOK_10438"); } }
		[NotNull] public static string RES_TOK_10439 { get { return RC.GetStr("RES_TOK_10439"); } }
		/// <summary>
		/// 1044 follows 10439 because 3 is less than 4 at the fourth digit. Reading the list as
		/// numbers would suggest a jump backwards, since 1044 is numerically far smaller than
		/// 10439.
		/// </summary>
		[NotNull] public static string RES_TOK_1044 { get { return RC.GetStr("RES_TOK_1044"); } }
		[NotNull] public static string RES_TOK_10440 { get { return RC.GetStr("RES_TOK_10440"); } }
		[NotNull] public static string RES_TOK_10441 { get { return RC.GetStr("RES_TOK_10441"); } }
		[NotNull] public static string RES_TOK_10442 { get { return RC.GetStr("RES_TOK_10442"); } }
		[NotNull] public static string RES_TOK_10443 { get { return RC.GetStr("RES_TOK_10443"); } }
		[NotNull] public static string RES_TOK_10444 { get { return RC.GetStr("RES_TOK_10444"); } }
		[NotNull] public static string RES_TOK_10445 { get { return RC.GetStr("RES_TOK_10445"); } }
		[NotNull] public static string RES_TOK_10446 { get { return RC.GetStr("RES_TOK_10446"); } }
		[NotNull] public static string RES_TOK_10447 { get { return RC.GetStr("RES_TOK_10447"); } }
		[NotNull] public static string RES_TOK_10448 { get { return RC.GetStr("RES_TOK_10448"); } }
		[NotNull] public static string RES_TOK_10449 { get { return RC.GetStr("RES_TOK_10449"); } }
		/// <summary>
		/// Like every getter here, the ones in the 1045 block call RC.GetStr on each read. Code
		/// that reads the same property inside a loop makes one call per iteration, and holding the
		/// result in a local keeps it to one call.
		/// </summary>
		[NotNull] public static string RES_TOK_1045 { get { return RC.GetStr("RES_TOK_1045"); } }
		[NotNull] public static string RES_TOK_10450 { get { return RC.GetStr("RES_TOK_10450"); } }
		[NotNull] public static string RES_TOK_10451 { get { return RC.GetStr("RES_TOK_10451"); } }
		[NotNull] public static string RES_TOK_10452 { get { return RC.GetStr("RES_TOK_10452"); } }
		[NotNull] public static string RES_TOK_10453 { get { return RC.GetStr("RES_TOK_10453"); } }
		[NotNull] public static string RES_TOK_10454 { get { return RC.GetStr("RES_TOK_10454"); } }
		[NotNull] public static string RES_TOK_10455 { get { return RC.GetStr("RES_TOK_10455"); } }
		[NotNull] public static string RES_TOK_10456 { get { return RC.GetStr("RES_TOK_10456"); } }
		[NotNull] public static string RES_TOK_10457 { get { return RC.GetStr("RES_TOK_10457"); } }
		[NotNull] public static string RES_TOK_10458 { get { return RC.GetStr("RES_TOK_10458"); } }
		[NotNull] public static string RES_TOK_10459 { get { return RC.GetStr("RES_TOK_10459"); } }
		/// <summary>
		/// 1046 follows 10459 at the fourth digit, 5 against 6.
		/// </summary>
		[NotNull] public static string RES_TOK_1046 { get { return RC.GetStr("RES_TOK_1046"); } }
		[NotNull] public static string RES_TOK_10460 { get { return RC.GetStr("RES_TOK_10460"); } }
		[NotNull] public static string RES_TOK_10461 { get { return RC.GetStr("RES_TOK_10461"); } }
		[NotNull] public static string RES_TOK_10462 { get { return RC.GetStr("RES_TOK_10462"); } }
		[NotNull] public static string RES_TOK_10463 { get { return RC.GetStr("RES_TOK_10463"); } }
		[NotNull] public static string RES_TOK_10464 { get { return RC.GetStr("RES_TOK_10464"); } }
		[NotNull] public static string RES_TOK_10465 { get { return RC.GetStr("RES_TOK_10465"); } }
		[NotNull] public static string RES_TOK_10466 { get { return RC.GetStr("RES_TOK_10466"); } }
		[NotNull] public static string RES_TOK_10467 { get { return RC.GetStr("RES_TOK_10467"); } }
		[NotNull] public static string RES_TOK_10468 { get { return RC.GetStr("RES_TOK_10468"); } }
		[NotNull] public static string RES_TOK_10469 { get { return RC.GetStr("RES_TOK_10469"); } }
		/// <summary>
		/// The eleven properties of the 1047 block, like all of them, have identical bodies apart
		/// from the key. On this side of the call, the key literal is the only thing that makes one
		/// property's result differ from another's.
		/// </summary>
		[NotNull] public static string RES_TOK_1047 { get { return RC.GetStr("RES_TOK_1047"); } }
		[NotNull] public static string RES_TOK_10470 { get { return RC.GetStr("RES_TOK_10470"); } }
		[NotNull] public static string RES_TOK_10471 { get { return RC.GetStr("RES_TOK_10471"); } }
		[NotNull] public static string RES_TOK_10472 { get { return RC.GetStr("RES_TOK_10472"); } }
		[NotNull] public static string RES_TOK_10473 { get { return RC.GetStr("RES_TOK_10473"); } }
		[NotNull] public static string RES_TOK_10474 { get { return RC.GetStr("RES_TOK_10474"); } }
		[NotNull] public static string RES_TOK_10475 { get { return RC.GetStr("RES_TOK_10475"); } }
		[NotNull] public static string RES_TOK_10476 { get { return RC.GetStr("RES_TOK_10476"); } }
		[NotNull] public static string RES_TOK_10477 { get { return RC.GetStr("RES_TOK_10477"); } }
		[NotNull] public static string RES_TOK_10478 { get { return RC.GetStr("RES_TOK_10478"); } }
		[NotNull] public static string RES_TOK_10479 { get { return RC.GetStr("RES_TOK_10479"); } }
		/// <summary>
		/// 1048 follows 10479 at the fourth digit, 7 against 8.
		/// </summary>
		[NotNull] public static string RES_TOK_1048 { get { return RC.GetStr("RES_TOK_1048"); } }
		[NotNull] public static string RES_TOK_10480 { get { return RC.GetStr("RES_TOK_10480"); } }
		[NotNull] public static string RES_TOK_10481 { get { return RC.GetStr("RES_TOK_10481"); } }
		[NotNull] public static string RES_TOK_10482 { get { return RC.GetStr("RES_TOK_10482"); } }
		[NotNull] public static string RES_TOK_10483 { get { return RC.GetStr("RES_TOK_10483"); } }
		[NotNull] public static string RES_TOK_10484 { get { return RC.GetStr("RES_TOK_10484"); } }
		[NotNull] public static string RES_TOK_10485 { get { return RC.GetStr("RES_TOK_10485"); } }
		[NotNull] public static string RES_TOK_10486 { get { return RC.GetStr("RES_TOK_10486"); } }
		[NotNull] public static string RES_TOK_10487 { get { return RC.GetStr("RES_TOK_10487"); } }
		[NotNull] public static string RES_TOK_10488 { get { return RC.GetStr("RES_TOK_10488"); } }
		[NotNull] public static string RES_TOK_10489 { get { return RC.GetStr("RES_TOK_10489"); } }
		/// <summary>
		/// The last key of the 1049 block, 10499, is followed by 105, not by 1050.
		/// </summary>
		[NotNull] public static string RES_TOK_1049 { get { return RC.GetStr("RES_TOK_1049"); } }
		[NotNull] public static string RES_TOK_10490 { get { return RC.GetStr("RES_TOK_10490"); } }
		[NotNull] public static string RES_TOK_10491 { get { return RC.GetStr("RES_TOK_10491"); } }
		[NotNull] public static string RES_TOK_10492 { get { return RC.GetStr("RES_TOK_10492"); } }
		[NotNull] public static string RES_TOK_10493 { get { return RC.GetStr("RES_TOK_10493"); } }
		[NotNull] public static string RES_TOK_10494 { get { return RC.GetStr("RES_TOK_10494"); } }
		[NotNull] public static string RES_TOK_10495 { get { return RC.GetStr("RES_TOK_10495"); } }
		[NotNull] public static string RES_TOK_10496 { get { return RC.GetStr("RES_TOK_10496"); } }
		[NotNull] public static string RES_TOK_10497 { get { return RC.GetStr("RES_TOK_10497"); } }
		[NotNull] public static string RES_TOK_10498 { get { return RC.GetStr("RES_TOK_10498"); } }
		[NotNull] public static string RES_TOK_10499 { get { return RC.GetStr("RES_TOK_10499"); } }
		/// <summary>
		/// RES_TOK_105 lands after 10499 and before 1050 for the same reasons as 104: at the third
		/// digit 4 is less than 5, and 105 is a prefix of 1050.
		/// </summary>
		[NotNull] public static string RES_TOK_105 { get { return RC.GetStr("RES_TOK_105"); } }
		/// <summary>
		/// 1050 follows 105 because 105 is its prefix. From here the blocks 1050 to 1053 return to
		/// the plain pattern of one base key and ten longer keys.
		/// </summary>
		[NotNull] public static string RES_TOK_1050 { get { return RC.GetStr("RES_TOK_1050"); } }
		[NotNull] public static string RES_TOK_10500 { get { return RC.GetStr("RES_TOK_10500"); } }
		[NotNull] public static string RES_TOK_10501 { get { return RC.GetStr("RES_TOK_10501"); } }
		[NotNull] public static string RES_TOK_10502 { get { return RC.GetStr("RES_TOK_10502"); } }
		[NotNull] public static string RES_TOK_10503 { get { return RC.GetStr("RES_TOK_10503"); } }
		[NotNull] public static string RES_TOK_10504 { get { return RC.GetStr("RES_TOK_10504"); } }
		[NotNull] public static string RES_TOK_10505 { get { return RC.GetStr("RES_TOK_10505"); } }
		[NotNull] public static string RES_TOK_10506 { get { return RC.GetStr("RES_TOK_10506"); } }
		[NotNull] public static string RES_TOK_10507 { get { return RC.GetStr("RES_TOK_10507"); } }
		[NotNull] public static string RES_TOK_10508 { get { return RC.GetStr("RES_TOK_10508"); } }
		[NotNull] public static string RES_TOK_10509 { get { return RC.GetStr("RES_TOK_10509"); } }
		/// <summary>
		/// 1051 follows 10509 at the fourth digit, 0 against 1.
		/// </summary>
		[NotNull] public static string RES_TOK_1051 { get { return RC.GetStr("RES_TOK_1051"); } }
		[NotNull] public static string RES_TOK_10510 { get { return RC.GetStr("RES_TOK_10510"); } }
		[NotNull] public static string RES_TOK_10511 { get { return RC.GetStr("RES_TOK_10511"); } }
		[NotNull] public static string RES_TOK_10512 { get { return RC.GetStr("RES_TOK_10512"); } }
		[NotNull] public static string RES_TOK_10513 { get { return RC.GetStr("RES_TOK_10513"); } }
		[NotNull] public static string RES_TOK_10514 { get { return RC.GetStr("RES_TOK_10514"); } }
		[NotNull] public static string RES_TOK_10515 { get { return RC.GetStr("RES_TOK_10515"); } }
		[NotNull] public static string RES_TOK_10516 { get { return RC.GetStr("RES_TOK_10516"); } }
		[NotNull] public static string RES_TOK_10517 { get { return RC.GetStr("RES_TOK_10517"); } }
		[NotNull] public static string RES_TOK_10518 { get { return RC.GetStr("RES_TOK_10518"); } }
		[NotNull] public static string RES_TOK_10519 { get { return RC.GetStr("RES_TOK_10519"); } }
		/// <summary>
		/// 1052 follows 10519 at the fourth digit, 1 against 2.
		/// </summary>
		[NotNull] public static string RES_TOK_1052 { get { return RC.GetStr("RES_TOK_1052"); } }
		[NotNull] public static string RES_TOK_10520 { get { return RC.GetStr("RES_TOK_10520"); } }
		[NotNull] public static string RES_TOK_10521 { get { return RC.GetStr("RES_TOK_10521"); } }
		[NotNull] public static string RES_TOK_10522 { get { return RC.GetStr("RES_TOK_10522"); } }
		[NotNull] public static string RES_TOK_10523 { get { return RC.GetStr("RES_TOK_10523"); } }
		[NotNull] public static string RES_TOK_10524 { get { return RC.GetStr("RES_TOK_10524"); } }
		[NotNull] public static string RES_TOK_10525 { get { return RC.GetStr("RES_TOK_10525"); } }
		[NotNull] public static string RES_TOK_10526 { get { return RC.GetStr("RES_TOK_10526"); } }
		[NotNull] public static string RES_TOK_10527 { get { return RC.GetStr("RES_TOK_10527"); } }
		[NotNull] public static string RES_TOK_10528 { get { return RC.GetStr("RES_TOK_10528"); } }
		[NotNull] public static string RES_TOK_10529 { get { return RC.GetStr("RES_TOK_10529"); } }
		/// <summary>
		/// The 1053 block is the last one with ten longer keys. 10539 ends it, and 1054 follows at
		/// the fourth digit, 3 against 4.
		/// </summary>
		[NotNull] public static string RES_TOK_1053 { get { return RC.GetStr("RES_TOK_1053"); } }
		[NotNull] public static string RES_TOK_10530 { get { return RC.GetStr("RES_TOK_10530"); } }
		[NotNull] public static string RES_TOK_10531 { get { return RC.GetStr("RES_TOK_10531"); } }
		[NotNull] public static string RES_TOK_10532 { get { return RC.GetStr("RES_TOK_10532"); } }
		[NotNull] public static string RES_TOK_10533 { get { return RC.GetStr("RES_TOK_10533"); } }
		[NotNull] public static string RES_TOK_10534 { get { return RC.GetStr("RES_TOK_10534"); } }
		[NotNull] public static string RES_TOK_10535 { get { return RC.GetStr("RES_TOK_10535"); } }
		[NotNull] public static string RES_TOK_10536 { get { return RC.GetStr("RES_TOK_10536"); } }
		[NotNull] public static string RES_TOK_10537 { get { return RC.GetStr("RES_TOK_10537"); } }
		[NotNull] public static string RES_TOK_10538 { get { return RC.GetStr("RES_TOK_10538"); } }
		[NotNull] public static string RES_TOK_10539 { get { return RC.GetStr("RES_TOK_10539"); } }
		/// <summary>
		/// RES_TOK_1054 ends the list. Unlike 1036 to 1053, it has no five-digit keys after it, so
		/// the final entry is a single base key rather than a block of eleven.
		/// </summary>
		[NotNull] public static string RES_TOK_1054 { get { return RC.GetStr("RES_TOK_1054"); } }
	}
}
