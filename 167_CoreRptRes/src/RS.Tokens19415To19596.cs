/*
 * Exposes a run of text tokens as read-only static string properties, so callers write
 * RS.RES_TOK_19415 instead of passing a key by hand. Every getter here hands RC.GetStr a string
 * literal spelled exactly like the property's own name and returns whatever comes back, unchanged.
 * No field, cache or other state is kept, so properties can be read in any order and any number of
 * times, and each read makes a fresh call. The properties are listed in ordinal string order of
 * their names, which is why shorter names such as RES_TOK_1942 and RES_TOK_195 sit among the
 * five-digit ones.
 */
using System.Runtime.CompilerServices;
using Core.Sys;

namespace Core.Rpt.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The getter body is the whole mechanism: the literal "RES_TOK_19415" is the lookup key,
		/// and the result goes straight to the caller with no trimming, formatting or fallback
		/// value. Because the class is static, there is no instance to create or set up before the
		/// first read.
		/// </summary>
		[NotNull] public static string RES_TOK_19415 {
			// Only this literal ties the property to its key, and the compiler never compares the
			// two. Renaming the property through a refactoring tool leaves the old key in place,
			// and a typo in the literal still compiles and simply asks RC.GetStr for a different
			// key.
			get { return RC.GetStr("RES_TOK_19415"); }
		}
		/// <summary>
		/// The NotNull attribute tells callers and analyzers to treat the result as non-null. The
		/// getter performs no null or empty check of its own, so that promise rests entirely on
		/// what RC.GetStr returns for this key.
		/// </summary>
		[NotNull] public static string RES_TOK_19416 {
			get { return RC.GetStr("RES_TOK_19416"); }
		}
		/// <summary>
		/// There is no setter, so callers cannot assign these values through RS. Changing the text
		/// a caller sees means changing what RC.GetStr returns for the key, not editing this
		/// property.
		/// </summary>
		[NotNull] public static string RES_TOK_19417 {
			get { return RC.GetStr("RES_TOK_19417"); }
		}
		[NotNull] public static string RES_TOK_19418 {
			get { return RC.GetStr("RES_TOK_19418"); }
		}
		[NotNull] public static string RES_TOK_19419 {
			get { return RC.GetStr("RES_TOK_19419"); }
		}
		/// <summary>
		/// RES_TOK_1942 lands after RES_TOK_19419 by ordinal comparison. Both names share
		/// "RES_TOK_194", and the next characters are '2' and '1'. Because '2' is greater, the
		/// four-digit name follows the whole 19415 to 19419 run rather than coming first as it
		/// would numerically.
		/// </summary>
		[NotNull] public static string RES_TOK_1942 {
			get { return RC.GetStr("RES_TOK_1942"); }
		}
		/// <summary>
		/// RES_TOK_19420 comes right after RES_TOK_1942 because the shorter name is a prefix of the
		/// longer one, and in ordinal order a prefix sorts before any string that extends it. The
		/// same pairing repeats for 1943 through 1949 below, each four-digit name heading its own
		/// run of ten.
		/// </summary>
		[NotNull] public static string RES_TOK_19420 {
			get { return RC.GetStr("RES_TOK_19420"); }
		}
		[NotNull] public static string RES_TOK_19421 {
			get { return RC.GetStr("RES_TOK_19421"); }
		}
		[NotNull] public static string RES_TOK_19422 {
			get { return RC.GetStr("RES_TOK_19422"); }
		}
		[NotNull] public static string RES_TOK_19423 {
			get { return RC.GetStr("RES_TOK_19423"); }
		}
		[NotNull] public static string RES_TOK_19424 {
			get { return RC.GetStr("RES_TOK_19424"); }
		}
		[NotNull] public static string RES_TOK_19425 {
			get { return RC.GetStr("RES_TOK_19425"); }
		}
		[NotNull] public static string RES_TOK_19426 {
			get { return RC.GetStr("RES_TOK_19426"); }
		}
		[NotNull] public static string RES_TOK_19427 {
			get { return RC.GetStr("RES_TOK_19427"); }
		}
		[NotNull] public static string RES_TOK_19428 {
			get { return RC.GetStr("RES_TOK_19428"); }
		}
		[NotNull] public static string RES_TOK_19429 {
			get { return RC.GetStr("RES_TOK_19429"); }
		}
		/// <summary>
		/// When inserting a token, place it where an ordinal comparison of the full property name
		/// puts it, so a sorted listing of the names matches the file. The compiler does not depend
		/// on declaration order, so a misplaced entry still works and only makes the list harder to
		/// scan.
		/// </summary>
		[NotNull] public static string RES_TOK_1943 {
			get { return RC.GetStr("RES_TOK_1943"); }
		}
		[NotNull] public static string RES_TOK_19430 {
			get { return RC.GetStr("RES_TOK_19430"); }
		}
		[NotNull] public static string RES_TOK_19431 {
			get { return RC.GetStr("RES_TOK_19431"); }
		}
		[NotNull] public static string RES_TOK_19432 {
			get { return RC.GetStr("RES_TOK_19432"); }
		}
		[NotNull] public static string RES_TOK_19433 {
			get { return RC.GetStr("RES_TOK_19433"); }
		}
		[NotNull] public static string RES_TOK_19434 {
			get { return RC.GetStr("RES_TOK_19434"); }
		}
		[NotNull] public static string RES_TOK_19435 {
			get { return RC.GetStr("RES_TOK_19435"); }
		}
		[NotNull] public static string RES_TOK_19436 {
			get { return RC.GetStr("RES_TOK_19436"); }
		}
		[NotNull] public static string RES_TOK_19437 {
			get { return RC.GetStr("RES_TOK_19437"); }
		}
		[NotNull] public static string RES_TOK_19438 {
			get { return RC.GetStr("RES_TOK_19438"); }
		}
		[NotNull] public static string RES_TOK_19439 {
			get { return RC.GetStr("RES_TOK_19439"); }
		}
		/// <summary>
		/// Each key literal appears once in this run, so no two properties here read the same key.
		/// If a block is copied to add a token, both the property name and the literal have to be
		/// edited; changing only the name leaves two properties returning the same text.
		/// </summary>
		[NotNull] public static string RES_TOK_1944 {
			get { return RC.GetStr("RES_TOK_1944"); }
		}
		[NotNull] public static string RES_TOK_19440 {
			get { return RC.GetStr("RES_TOK_19440"); }
		}
		[NotNull] public static string RES_TOK_19441 {
			get { return RC.GetStr("RES_TOK_19441"); }
		}
		[NotNull] public static string RES_TOK_19442 {
			get { return RC.GetStr("RES_TOK_19442"); }
		}
		[NotNull] public static string RES_TOK_19443 {
			get { return RC.GetStr("RES_TOK_19443"); }
		}
		[NotNull] public static string RES_TOK_19444 {
			get { return RC.GetStr("RES_TOK_19444"); }
		}
		[NotNull] public static string RES_TOK_19445 {
			get { return RC.GetStr("RES_TOK_19445"); }
		}
		[NotNull] public static string RES_TOK_19446 {
			get { return RC.GetStr("RES_TOK_19446"); }
		}
		[NotNull] public static string RES_TOK_19447 {
			get { return RC.GetStr("RES_TOK_19447"); }
		}
		[NotNull] public static string RES_TOK_19448 {
			get { return RC.GetStr("RES_TOK_19448"); }
		}
		[NotNull] public static string RES_TOK_19449 {
			get { return RC.GetStr("RES_TOK_19449"); }
		}
		[NotNull] public static string RES_TOK_1945 {
			get { return RC.GetStr("RES_TOK_1945"); }
		}
		[NotNull] public static string RES_TOK_19450 {
			get { return RC.GetStr("RES_TOK_19450"); }
		}
		[NotNull] public static string RES_TOK_19451 {
			get { return RC.GetStr("RES_TOK_19451"); }
		}
		[NotNull] public static string RES_TOK_19452 {
			get { return RC.GetStr("RES_TOK_19452"); }
		}
		[NotNull] public static string RES_TOK_19453 {
			get { return RC.GetStr("RES_TOK_19453"); }
		}
		[NotNull] public static string RES_TOK_19454 {
			get { return RC.GetStr("RES_TOK_19454"); }
		}
		[NotNull] public static string RES_TOK_19455 {
			get { return RC.GetStr("RES_TOK_19455"); }
		}
		[NotNull] public static string RES_TOK_19456 {
			get { return RC.GetStr("RES_TOK_19456"); }
		}
		[NotNull] public static string RES_TOK_19457 {
			get { return RC.GetStr("RES_TOK_19457"); }
		}
		[NotNull] public static string RES_TOK_19458 {
			get { return RC.GetStr("RES_TOK_19458"); }
		}
		[NotNull] public static string RES_TOK_19459 {
			get { return RC.GetStr("RES_TOK_19459"); }
		}
		[NotNull] public static string RES_TOK_1946 {
			// Every access calls RC.GetStr again. A caller that reads RES_TOK_1946 inside a loop
			// of a hundred iterations makes a hundred calls, while storing the value in a local
			// first makes one.
			get { return RC.GetStr("RES_TOK_1946"); }
		}
		[NotNull] public static string RES_TOK_19460 {
			get { return RC.GetStr("RES_TOK_19460"); }
		}
		[NotNull] public static string RES_TOK_19461 {
			get { return RC.GetStr("RES_TOK_19461"); }
		}
		[NotNull] public static string RES_TOK_19462 {
			get { return RC.GetStr("RES_TOK_19462"); }
		}
		[NotNull] public static string RES_TOK_19463 {
			get { return RC.GetStr("RES_TOK_19463"); }
		}
		[NotNull] public static string RES_TOK_19464 {
			get { return RC.GetStr("RES_TOK_19464"); }
		}
		[NotNull] public static string RES_TOK_19465 {
			get { return RC.GetStr("RES_TOK_19465"); }
		}
		[NotNull] public static string RES_TOK_19466 {
			get { return RC.GetStr("RES_TOK_19466"); }
		}
		[NotNull] public static string RES_TOK_19467 {
			get { return RC.GetStr("RES_TOK_19467"); }
		}
		[NotNull] public static string RES_TOK_19468 {
			get { return RC.GetStr("RES_TOK_19468"); }
		}
		[NotNull] public static string RES_TOK_19469 {
			get { return RC.GetStr("RES_TOK_19469"); }
		}
		[NotNull] public static string RES_TOK_1947 {
			get { return RC.GetStr("RES_TOK_1947"); }
		}
		[NotNull] public static string RES_TOK_19470 {
			get { return RC.GetStr("RES_TOK_19470"); }
		}
		[NotNull] public static string RES_TOK_19471 {
			get { return RC.GetStr("RES_TOK_19471"); }
		}
		[NotNull] public static string RES_TOK_19472 {
			get { return RC.GetStr("RES_TOK_19472"); }
		}
		[NotNull] public static string RES_TOK_19473 {
			get { return RC.GetStr("RES_TOK_19473"); }
		}
		[NotNull] public static string RES_TOK_19474 {
			get { return RC.GetStr("RES_TOK_19474"); }
		}
		[NotNull] public static string RES_TOK_19475 {
			get { return RC.GetStr("RES_TOK_19475"); }
		}
		[NotNull] public static string RES_TOK_19476 {
			get { return RC.GetStr("RES_TOK_19476"); }
		}
		[NotNull] public static string RES_TOK_19477 {
			get { return RC.GetStr("RES_TOK_19477"); }
		}
		[NotNull] public static string RES_TOK_19478 {
			get { return RC.GetStr("RES_TOK_19478"); }
		}
		[NotNull] public static string RES_TOK_19479 {
			get { return RC.GetStr("RES_TOK_19479"); }
		}
		[NotNull] public static string RES_TOK_1948 {
			get { return RC.GetStr("RES_TOK_1948"); }
		}
		[NotNull] public static string RES_TOK_19480 {
			get { return RC.GetStr("RES_TOK_19480"); }
		}
		[NotNull] public static string RES_TOK_19481 {
			get { return RC.GetStr("RES_TOK_19481"); }
		}
		[NotNull] public static string RES_TOK_19482 {
			get { return RC.GetStr("RES_TOK_19482"); }
		}
		[NotNull] public static string RES_TOK_19483 {
			get { return RC.GetStr("RES_TOK_19483"); }
		}
		[NotNull] public static string RES_TOK_19484 {
			get { return RC.GetStr("RES_TOK_19484"); }
		}
		[NotNull] public static string RES_TOK_19485 {
			get { return RC.GetStr("RES_TOK_19485"); }
		}
		[NotNull] public static string RES_TOK_19486 {
			get { return RC.GetStr("RES_TOK_19486"); }
		}
		[NotNull] public static string RES_TOK_19487 {
			get { return RC.GetStr("RES_TOK_19487"); }
		}
		[NotNull] public static string RES_TOK_19488 {
			get { return RC.GetStr("RES_TOK_19488"); }
		}
		[NotNull] public static string RES_TOK_19489 {
			get { return RC.GetStr("RES_TOK_19489"); }
		}
		/// <summary>
		/// RES_TOK_1949 is the last four-digit name that starts with "194". After its run of ten
		/// ends at 19499, the names move to the "195" prefix.
		/// </summary>
		[NotNull] public static string RES_TOK_1949 {
			get { return RC.GetStr("RES_TOK_1949"); }
		}
		[NotNull] public static string RES_TOK_19490 {
			get { return RC.GetStr("RES_TOK_19490"); }
		}
		[NotNull] public static string RES_TOK_19491 {
			get { return RC.GetStr("RES_TOK_19491"); }
		}
		[NotNull] public static string RES_TOK_19492 {
			get { return RC.GetStr("RES_TOK_19492"); }
		}
		[NotNull] public static string RES_TOK_19493 {
			get { return RC.GetStr("RES_TOK_19493"); }
		}
		[NotNull] public static string RES_TOK_19494 {
			get { return RC.GetStr("RES_TOK_19494"); }
		}
		[NotNull] public static string RES_TOK_19495 {
			get { return RC.GetStr("RES_TOK_19495"); }
		}
		[NotNull] public static string RES_TOK_19496 {
			get { return RC.GetStr("RES_TOK_19496"); }
		}
		[NotNull] public static string RES_TOK_19497 {
			get { return RC.GetStr("RES_TOK_19497"); }
		}
		[NotNull] public static string RES_TOK_19498 {
			get { return RC.GetStr("RES_TOK_19498"); }
		}
		[NotNull] public static string RES_TOK_19499 {
			get { return RC.GetStr("RES_TOK_19499"); }
		}
		/// <summary>
		/// RES_TOK_195 follows RES_TOK_19499 because at the third digit '5' is greater than '4', so
		/// this three-digit name sorts after everything beginning with "194". It is also a prefix
		/// of "1950", which places it directly before RES_TOK_1950.
		/// </summary>
		[NotNull] public static string RES_TOK_195 {
			get { return RC.GetStr("RES_TOK_195"); }
		}
		/// <summary>
		/// RES_TOK_1950 follows RES_TOK_195 as its extension and precedes RES_TOK_19500, which
		/// extends it in turn. This is the only place in the run where three prefix levels nest:
		/// 195, then 1950, then 19500 to 19509.
		/// </summary>
		[NotNull] public static string RES_TOK_1950 {
			get { return RC.GetStr("RES_TOK_1950"); }
		}
		[NotNull] public static string RES_TOK_19500 {
			get { return RC.GetStr("RES_TOK_19500"); }
		}
		[NotNull] public static string RES_TOK_19501 {
			get { return RC.GetStr("RES_TOK_19501"); }
		}
		[NotNull] public static string RES_TOK_19502 {
			get { return RC.GetStr("RES_TOK_19502"); }
		}
		[NotNull] public static string RES_TOK_19503 {
			get { return RC.GetStr("RES_TOK_19503"); }
		}
		[NotNull] public static string RES_TOK_19504 {
			get { return RC.GetStr("RES_TOK_19504"); }
		}
		[NotNull] public static string RES_TOK_19505 {
			get { return RC.GetStr("RES_TOK_19505"); }
		}
		[NotNull] public static string RES_TOK_19506 {
			get { return RC.GetStr("RES_TOK_19506"); }
		}
		[NotNull] public static string RES_TOK_19507 {
			get { return RC.GetStr("RES_TOK_19507"); }
		}
		[NotNull] public static string RES_TOK_19508 {
			get { return RC.GetStr("RES_TOK_19508"); }
		}
		[NotNull] public static string RES_TOK_19509 {
			get { return RC.GetStr("RES_TOK_19509"); }
		}
		/// <summary>
		/// From here the pattern returns to pairs. RES_TOK_1951 sits between RES_TOK_19509 and
		/// RES_TOK_19510 because "1951" is greater than "19509" at the fourth digit and is a prefix
		/// of "19510".
		/// </summary>
		[NotNull] public static string RES_TOK_1951 {
			get { return RC.GetStr("RES_TOK_1951"); }
		}
		[NotNull] public static string RES_TOK_19510 {
			get { return RC.GetStr("RES_TOK_19510"); }
		}
		[NotNull] public static string RES_TOK_19511 {
			get { return RC.GetStr("RES_TOK_19511"); }
		}
		[NotNull] public static string RES_TOK_19512 {
			get { return RC.GetStr("RES_TOK_19512"); }
		}
		[NotNull] public static string RES_TOK_19513 {
			get { return RC.GetStr("RES_TOK_19513"); }
		}
		[NotNull] public static string RES_TOK_19514 {
			get { return RC.GetStr("RES_TOK_19514"); }
		}
		[NotNull] public static string RES_TOK_19515 {
			get { return RC.GetStr("RES_TOK_19515"); }
		}
		[NotNull] public static string RES_TOK_19516 {
			get { return RC.GetStr("RES_TOK_19516"); }
		}
		[NotNull] public static string RES_TOK_19517 {
			get { return RC.GetStr("RES_TOK_19517"); }
		}
		[NotNull] public static string RES_TOK_19518 {
			get { return RC.GetStr("RES_TOK_19518"); }
		}
		[NotNull] public static string RES_TOK_19519 {
			get { return RC.GetStr("RES_TOK_19519"); }
		}
		[NotNull] public static string RES_TOK_1952 {
			get { return RC.GetStr("RES_TOK_1952"); }
		}
		[NotNull] public static string RES_TOK_19520 {
			get { return RC.GetStr("RES_TOK_19520"); }
		}
		[NotNull] public static string RES_TOK_19521 {
			get { return RC.GetStr("RES_TOK_19521"); }
		}
		[NotNull] public static string RES_TOK_19522 {
			get { return RC.GetStr("RES_TOK_19522"); }
		}
		[NotNull] public static string RES_TOK_19523 {
			get { return RC.GetStr("RES_TOK_19523"); }
		}
		[NotNull] public static string RES_TOK_19524 {
			get { return RC.GetStr("RES_TOK_19524"); }
		}
		[NotNull] public static string RES_TOK_19525 {
			get { return RC.GetStr("RES_TOK_19525"); }
		}
		[NotNull] public static string RES_TOK_19526 {
			get { return RC.GetStr("RES_TOK_19526"); }
		}
		[NotNull] public static string RES_TOK_19527 {
			get { return RC.GetStr("RES_TOK_19527"); }
		}
		[NotNull] public static string RES_TOK_19528 {
			get { return RC.GetStr("RES_TOK_19528"); }
		}
		[NotNull] public static string RES_TOK_19529 {
			get { return RC.GetStr("RES_TOK_19529"); }
		}
		[NotNull] public static string RES_TOK_1953 {
			get { return RC.GetStr("RES_TOK_1953"); }
		}
		[NotNull] public static string RES_TOK_19530 {
			get { return RC.GetStr("RES_TOK_19530"); }
		}
		[NotNull] public static string RES_TOK_19531 {
			get { return RC.GetStr("RES_TOK_19531"); }
		}
		[NotNull] public static string RES_TOK_19532 {
			get { return RC.GetStr("RES_TOK_19532"); }
		}
		[NotNull] public static string RES_TOK_19533 {
			get { return RC.GetStr("RES_TOK_19533"); }
		}
		[NotNull] public static string RES_TOK_19534 {
			get { return RC.GetStr("RES_TOK_19534"); }
		}
		[NotNull] public static string RES_TOK_19535 {
			get { return RC.GetStr("RES_TOK_19535"); }
		}
		[NotNull] public static string RES_TOK_19536 {
			get { return RC.GetStr("RES_TOK_19536"); }
		}
		[NotNull] public static string RES_TOK_19537 {
			get { return RC.GetStr("RES_TOK_19537"); }
		}
		[NotNull] public static string RES_TOK_19538 {
			get { return RC.GetStr("RES_TOK_19538"); }
		}
		[NotNull] public static string RES_TOK_19539 {
			get { return RC.GetStr("RES_TOK_19539"); }
		}
		[NotNull] public static string RES_TOK_1954 {
			get { return RC.GetStr("RES_TOK_1954"); }
		}
		[NotNull] public static string RES_TOK_19540 {
			get { return RC.GetStr("RES_TOK_19540"); }
		}
		[NotNull] public static string RES_TOK_19541 {
			get { return RC.GetStr("RES_TOK_19541"); }
		}
		[NotNull] public static string RES_TOK_19542 {
			get { return RC.GetStr("RES_TOK_19542"); }
		}
		[NotNull] public static string RES_TOK_19543 {
			get { return RC.GetStr("RES_TOK_19543"); }
		}
		[NotNull] public static string RES_TOK_19544 {
			get { return RC.GetStr("RES_TOK_19544"); }
		}
		[NotNull] public static string RES_TOK_19545 {
			get { return RC.GetStr("RES_TOK_19545"); }
		}
		[NotNull] public static string RES_TOK_19546 {
			get { return RC.GetStr("RES_TOK_19546"); }
		}
		[NotNull] public static string RES_TOK_19547 {
			get { return RC.GetStr("RES_TOK_19547"); }
		}
		[NotNull] public static string RES_TOK_19548 {
			get { return RC.GetStr("RES_TOK_19548"); }
		}
		[NotNull] public static string RES_TOK_19549 {
			get { return RC.GetStr("RES_TOK_19549"); }
		}
		[NotNull] public static string RES_TOK_1955 {
			get { return RC.GetStr("RES_TOK_1955"); }
		}
		/// <summary>
		/// These getters read and write no shared field, so concurrent reads of different
		/// properties do not interfere with one another inside this code. Whether parallel calls
		/// are acceptable depends only on RC.GetStr.
		/// </summary>
		[NotNull] public static string RES_TOK_19550 {
			get { return RC.GetStr("RES_TOK_19550"); }
		}
		[NotNull] public static string RES_TOK_19551 {
			get { return RC.GetStr("RES_TOK_19551"); }
		}
		[NotNull] public static string RES_TOK_19552 {
			get { return RC.GetStr("RES_TOK_19552"); }
		}
		[NotNull] public static string RES_TOK_19553 {
			get { return RC.GetStr("RES_TOK_19553"); }
		}
		[NotNull] public static string RES_TOK_19554 {
			get { return RC.GetStr("RES_TOK_19554"); }
		}
		[NotNull] public static string RES_TOK_19555 {
			get { return RC.GetStr("RES_TOK_19555"); }
		}
		[NotNull] public static string RES_TOK_19556 {
			get { return RC.GetStr("RES_TOK_19556"); }
		}
		[NotNull] public static string RES_TOK_19557 {
			get { return RC.GetStr("RES_TOK_19557"); }
		}
		[NotNull] public static string RES_TOK_19558 {
			get { return RC.GetStr("RES_TOK_19558"); }
		}
		[NotNull] public static string RES_TOK_19559 {
			get { return RC.GetStr("RES_TOK_19559"); }
		}
		[NotNull] public static string RES_TOK_1956 {
			get { return RC.GetStr("RES_TOK_1956"); }
		}
		[NotNull] public static string RES_TOK_19560 {
			get { return RC.GetStr("RES_TOK_19560"); }
		}
		[NotNull] public static string RES_TOK_19561 {
			get { return RC.GetStr("RES_TOK_19561"); }
		}
		[NotNull] public static string RES_TOK_19562 {
			get { return RC.GetStr("RES_TOK_19562"); }
		}
		[NotNull] public static string RES_TOK_19563 {
			get { return RC.GetStr("RES_TOK_19563"); }
		}
		[NotNull] public static string RES_TOK_19564 {
			get { return RC.GetStr("RES_TOK_19564"); }
		}
		[NotNull] public static string RES_TOK_19565 {
			get { return RC.GetStr("RES_TOK_19565"); }
		}
		[NotNull] public static string RES_TOK_19566 {
			get { return RC.GetStr("RES_TOK_19566"); }
		}
		[NotNull] public static string RES_TOK_19567 {
			get { return RC.GetStr("RES_TOK_19567"); }
		}
		[NotNull] public static string RES_TOK_19568 {
			get { return RC.GetStr("RES_TOK_19568"); }
		}
		[NotNull] public static string RES_TOK_19569 {
			get { return RC.GetStr("RES_TOK_19569"); }
		}
		/// <summary>
		/// Attributes such as NotNull are metadata. Nothing at run time stops a null returned by
		/// RC.GetStr from reaching the caller of RES_TOK_1957; only static analysis reads the
		/// annotation.
		/// </summary>
		[NotNull] public static string RES_TOK_1957 {
			get { return RC.GetStr("RES_TOK_1957"); }
		}
		[NotNull] public static string RES_TOK_19570 {
			get { return RC.GetStr("RES_TOK_19570"); }
		}
		[NotNull] public static string RES_TOK_19571 {
			get { return RC.GetStr("RES_TOK_19571"); }
		}
		[NotNull] public static string RES_TOK_19572 {
			get { return RC.GetStr("RES_TOK_19572"); }
		}
		[NotNull] public static string RES_TOK_19573 {
			get { return RC.GetStr("RES_TOK_19573"); }
		}
		[NotNull] public static string RES_TOK_19574 {
			get { return RC.GetStr("RES_TOK_19574"); }
		}
		[NotNull] public static string RES_TOK_19575 {
			get { return RC.GetStr("RES_TOK_19575"); }
		}
		[NotNull] public static string RES_TOK_19576 {
			get { return RC.GetStr("RES_TOK_19576"); }
		}
		[NotNull] public static string RES_TOK_19577 {
			get { return RC.GetStr("RES_TOK_19577"); }
		}
		[NotNull] public static string RES_TOK_19578 {
			get { return RC.GetStr("RES_TOK_19578"); }
		}
		[NotNull] public static string RES_TOK_19579 {
			get { return RC.GetStr("RES_TOK_19579"); }
		}
		[NotNull] public static string RES_TOK_1958 {
			get { return RC.GetStr("RES_TOK_1958"); }
		}
		[NotNull] public static string RES_TOK_19580 {
			get { return RC.GetStr("RES_TOK_19580"); }
		}
		[NotNull] public static string RES_TOK_19581 {
			get { return RC.GetStr("RES_TOK_19581"); }
		}
		[NotNull] public static string RES_TOK_19582 {
			get { return RC.GetStr("RES_TOK_19582"); }
		}
		[NotNull] public static string RES_TOK_19583 {
			get { return RC.GetStr("RES_TOK_19583"); }
		}
		[NotNull] public static string RES_TOK_19584 {
			get { return RC.GetStr("RES_TOK_19584"); }
		}
		[NotNull] public static string RES_TOK_19585 {
			get { return RC.GetStr("RES_TOK_19585"); }
		}
		[NotNull] public static string RES_TOK_19586 {
			get { return RC.GetStr("RES_TOK_19586"); }
		}
		[NotNull] public static string RES_TOK_19587 {
			get { return RC.GetStr("RES_TOK_19587"); }
		}
		[NotNull] public static string RES_TOK_19588 {
			get { return RC.GetStr("RES_TOK_19588"); }
		}
		[NotNull] public static string RES_TOK_19589 {
			get { return RC.GetStr("RES_TOK_19589"); }
		}
		/// <summary>
		/// RES_TOK_1959 follows RES_TOK_19589 and comes before the final 19590 to 19596 block. This
		/// is the same prefix placement that put RES_TOK_1942 near the top of the run.
		/// </summary>
		[NotNull] public static string RES_TOK_1959 {
			get { return RC.GetStr("RES_TOK_1959"); }
		}
		[NotNull] public static string RES_TOK_19590 {
			get { return RC.GetStr("RES_TOK_19590"); }
		}
		[NotNull] public static string RES_TOK_19591 {
			get { return RC.GetStr("RES_TOK_19591"); }
		}
		[NotNull] public static string RES_TOK_19592 {
			get { return RC.GetStr("RES_TOK_19592"); }
		}
		[NotNull] public static string RES_TOK_19593 {
			get { return RC.GetStr("RES_TOK_19593"); }
		}
		[NotNull] public static string RES_TOK_19594 {
			get { return RC.GetStr("RES_TOK_19594"); }
		}
		[NotNull] public static string RES_TOK_19595 {
			get { return RC.GetStr("RES_TOK_19595"); }
		}
		/// <summary>
		/// RES_TOK_19596 closes the run. Every property above follows this one-line getter shape,
		/// so a new entry copies it with its own name written in both the declaration and the key
		/// literal.
		/// </summary>
		[NotNull] public static string RES_TOK_19596 {
			get { return RC.GetStr("RES_TOK_19596"); }
		}
	}
}
