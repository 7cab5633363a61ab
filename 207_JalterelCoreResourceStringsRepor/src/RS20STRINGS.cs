/*
 * Exposes resource keys as static properties of the partial class RS. Each read-only getter passes
 * a string literal equal to its own property name to RC.GetStr and returns that call's result
 * unchanged. No fields, caching or other state are kept here, so this file needs no setup call,
 * and reads can happen in any order and repeat the lookup call each time. The members run from
 * RES_TOK_20164 to RES_TOK_20709 in ordinal string order of their names, not numeric order. Other
 * partial declarations of RS can add further members to the same class.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class RS
	{
		/// <summary>
		/// Typical member of the pattern. Callers write RS.RES_TOK_20164 instead of the raw key, so
		/// a misspelled property name fails at compile time. The string literal inside is the one
		/// place in this file where the key text itself is written.
		/// </summary>
		public static string RES_TOK_20164 {
			// Getter only, with no backing field. Each access calls RC.GetStr again, so two reads
			// in a row make two calls and return whatever that call gives at each moment.
			get{
				// The literal must match the property name character for character. The compiler
				// does not check this, so editing one without the other makes the property pass a
				// different key with no build error. A null or empty result from the call is
				// returned as is, since nothing here checks it.
				return RC.GetStr("RES_TOK_20164");
			}
		}
		/// <summary>
		/// These are static properties, not const fields, so their values are not compile-time
		/// constants. They cannot serve as attribute arguments, const initializers, default
		/// parameter values or switch case labels. Code that needs a constant at those places must
		/// use the key text some other way.
		/// </summary>
		public static string RES_TOK_20165 {
			get{
				return RC.GetStr("RES_TOK_20165");
			}
		}
		public static string RES_TOK_20166 {
			get{
				return RC.GetStr("RES_TOK_20166");
			}
		}
		public static string RES_TOK_20167 {
			get{
				return RC.GetStr("RES_TOK_20167");
			}
		}
		public static string RES_TOK_20168 {
			get{
				return RC.GetStr("RES_TOK_20168");
			}
		}
		public static string RES_TOK_20169 {
			get{
				return RC.GetStr("RES_TOK_20169");
			}
		}
		/// <summary>
		/// RES_TOK_2017 follows RES_TOK_20169 because names compare character by character. Both
		/// share "RES_TOK_201", then '6' sorts before '7', so the five-digit 20169 comes before the
		/// four-digit 2017. A new member keeps the file's order only if inserted by this comparison
		/// rather than by numeric value.
		/// </summary>
		public static string RES_TOK_2017 {
			get{
				return RC.GetStr("RES_TOK_2017");
			}
		}
		public static string RES_TOK_20170 {
			get{
				return RC.GetStr("RES_TOK_20170");
			}
		}
		public static string RES_TOK_20171 {
			get{
				return RC.GetStr("RES_TOK_20171");
			}
		}
		public static string RES_TOK_20172 {
			get{
				return RC.GetStr("RES_TOK_20172");
			}
		}
		public static string RES_TOK_20173 {
			get{
				return RC.GetStr("RES_TOK_20173");
			}
		}
		public static string RES_TOK_20174 {
			get{
				return RC.GetStr("RES_TOK_20174");
			}
		}
		public static string RES_TOK_20175 {
			get{
				return RC.GetStr("RES_TOK_20175");
			}
		}
		public static string RES_TOK_2018 {
			get{
				return RC.GetStr("RES_TOK_2018");
			}
		}
		public static string RES_TOK_2019 {
			get{
				return RC.GetStr("RES_TOK_2019");
			}
		}
		/// <summary>
		/// RES_TOK_202 comes after RES_TOK_2019 even though 202 is the smaller number. The names
		/// first differ where one has '1' and the other '2', so "RES_TOK_2019" sorts first.
		/// </summary>
		public static string RES_TOK_202 {
			get{
				return RC.GetStr("RES_TOK_202");
			}
		}
		/// <summary>
		/// RES_TOK_2020 follows RES_TOK_202 because a name that is a prefix of another sorts first.
		/// "RES_TOK_202" and "RES_TOK_2020" are still distinct strings of different length, and
		/// each property passes only its own.
		/// </summary>
		public static string RES_TOK_2020 {
			get{
				return RC.GetStr("RES_TOK_2020");
			}
		}
		public static string RES_TOK_2021 {
			get{
				return RC.GetStr("RES_TOK_2021");
			}
		}
		public static string RES_TOK_2022 {
			get{
				return RC.GetStr("RES_TOK_2022");
			}
		}
		public static string RES_TOK_2023 {
			get{
				return RC.GetStr("RES_TOK_2023");
			}
		}
		public static string RES_TOK_2024 {
			get{
				return RC.GetStr("RES_TOK_2024");
			}
		}
		public static string RES_TOK_2025 {
			get{
				return RC.GetStr("RES_TOK_2025");
			}
		}
		public static string RES_TOK_2026 {
			get{
				return RC.GetStr("RES_TOK_2026");
			}
		}
		public static string RES_TOK_2027 {
			get{
				return RC.GetStr("RES_TOK_2027");
			}
		}
		public static string RES_TOK_2028 {
			get{
				return RC.GetStr("RES_TOK_2028");
			}
		}
		public static string RES_TOK_2029 {
			get{
				return RC.GetStr("RES_TOK_2029");
			}
		}
		/// <summary>
		/// Same rule as above: "RES_TOK_2029" sorts before "RES_TOK_203" because '2' is less than
		/// '3' at the first differing digit.
		/// </summary>
		public static string RES_TOK_203 {
			get{
				return RC.GetStr("RES_TOK_203");
			}
		}
		public static string RES_TOK_2030 {
			get{
				return RC.GetStr("RES_TOK_2030");
			}
		}
		public static string RES_TOK_2031 {
			get{
				return RC.GetStr("RES_TOK_2031");
			}
		}
		public static string RES_TOK_2032 {
			get{
				return RC.GetStr("RES_TOK_2032");
			}
		}
		public static string RES_TOK_2033 {
			get{
				return RC.GetStr("RES_TOK_2033");
			}
		}
		public static string RES_TOK_2034 {
			get{
				return RC.GetStr("RES_TOK_2034");
			}
		}
		public static string RES_TOK_2035 {
			get{
				return RC.GetStr("RES_TOK_2035");
			}
		}
		public static string RES_TOK_2036 {
			get{
				return RC.GetStr("RES_TOK_2036");
			}
		}
		public static string RES_TOK_2037 {
			get{
				return RC.GetStr("RES_TOK_2037");
			}
		}
		public static string RES_TOK_2038 {
			get{
				return RC.GetStr("RES_TOK_2038");
			}
		}
		public static string RES_TOK_2039 {
			get{
				return RC.GetStr("RES_TOK_2039");
			}
		}
		public static string RES_TOK_204 {
			get{
				return RC.GetStr("RES_TOK_204");
			}
		}
		public static string RES_TOK_2040 {
			get{
				return RC.GetStr("RES_TOK_2040");
			}
		}
		public static string RES_TOK_2041 {
			get{
				return RC.GetStr("RES_TOK_2041");
			}
		}
		public static string RES_TOK_2042 {
			get{
				return RC.GetStr("RES_TOK_2042");
			}
		}
		public static string RES_TOK_2043 {
			get{
				return RC.GetStr("RES_TOK_2043");
			}
		}
		public static string RES_TOK_2044 {
			get{
				return RC.GetStr("RES_TOK_2044");
			}
		}
		public static string RES_TOK_2045 {
			get{
				return RC.GetStr("RES_TOK_2045");
			}
		}
		public static string RES_TOK_2046 {
			get{
				return RC.GetStr("RES_TOK_2046");
			}
		}
		public static string RES_TOK_2047 {
			get{
				return RC.GetStr("RES_TOK_2047");
			}
		}
		public static string RES_TOK_2048 {
			get{
				return RC.GetStr("RES_TOK_2048");
			}
		}
		public static string RES_TOK_2049 {
			get{
				return RC.GetStr("RES_TOK_2049");
			}
		}
		public static string RES_TOK_205 {
			get{
				return RC.GetStr("RES_TOK_205");
			}
		}
		public static string RES_TOK_2050 {
			get{
				return RC.GetStr("RES_TOK_2050");
			}
		}
		/// <summary>
		/// RES_TOK_20500 follows RES_TOK_2050 by the prefix rule. The run RES_TOK_20500 through
		/// RES_TOK_20509 then sits before RES_TOK_2051 below.
		/// </summary>
		public static string RES_TOK_20500 {
			get{
				return RC.GetStr("RES_TOK_20500");
			}
		}
		public static string RES_TOK_20501 {
			get{
				return RC.GetStr("RES_TOK_20501");
			}
		}
		public static string RES_TOK_20502 {
			get{
				return RC.GetStr("RES_TOK_20502");
			}
		}
		public static string RES_TOK_20503 {
			get{
				return RC.GetStr("RES_TOK_20503");
			}
		}
		public static string RES_TOK_20504 {
			get{
				return RC.GetStr("RES_TOK_20504");
			}
		}
		public static string RES_TOK_20505 {
			get{
				return RC.GetStr("RES_TOK_20505");
			}
		}
		public static string RES_TOK_20506 {
			get{
				return RC.GetStr("RES_TOK_20506");
			}
		}
		public static string RES_TOK_20507 {
			get{
				return RC.GetStr("RES_TOK_20507");
			}
		}
		public static string RES_TOK_20508 {
			get{
				return RC.GetStr("RES_TOK_20508");
			}
		}
		public static string RES_TOK_20509 {
			get{
				return RC.GetStr("RES_TOK_20509");
			}
		}
		/// <summary>
		/// RES_TOK_2051 follows RES_TOK_20509 because "2050" is less than "2051" at the fourth
		/// digit, so the extra fifth digit of 20509 is never compared.
		/// </summary>
		public static string RES_TOK_2051 {
			get{
				return RC.GetStr("RES_TOK_2051");
			}
		}
		public static string RES_TOK_20510 {
			get{
				return RC.GetStr("RES_TOK_20510");
			}
		}
		public static string RES_TOK_20511 {
			get{
				return RC.GetStr("RES_TOK_20511");
			}
		}
		public static string RES_TOK_20512 {
			get{
				return RC.GetStr("RES_TOK_20512");
			}
		}
		public static string RES_TOK_20513 {
			get{
				return RC.GetStr("RES_TOK_20513");
			}
		}
		public static string RES_TOK_20514 {
			get{
				return RC.GetStr("RES_TOK_20514");
			}
		}
		public static string RES_TOK_20515 {
			get{
				return RC.GetStr("RES_TOK_20515");
			}
		}
		public static string RES_TOK_20516 {
			get{
				return RC.GetStr("RES_TOK_20516");
			}
		}
		public static string RES_TOK_20517 {
			get{
				return RC.GetStr("RES_TOK_20517");
			}
		}
		public static string RES_TOK_20518 {
			get{
				return RC.GetStr("RES_TOK_20518");
			}
		}
		public static string RES_TOK_20519 {
			get{
				return RC.GetStr("RES_TOK_20519");
			}
		}
		/// <summary>
		/// From here the file repeats one shape: each four-digit name 205n is followed by its ten
		/// five-digit names 205n0 to 205n9. For example, RES_TOK_2052 is followed by RES_TOK_20520
		/// through RES_TOK_20529, and then RES_TOK_2053.
		/// </summary>
		public static string RES_TOK_2052 {
			get{
				return RC.GetStr("RES_TOK_2052");
			}
		}
		public static string RES_TOK_20520 {
			get{
				return RC.GetStr("RES_TOK_20520");
			}
		}
		public static string RES_TOK_20521 {
			get{
				return RC.GetStr("RES_TOK_20521");
			}
		}
		public static string RES_TOK_20522 {
			get{
				return RC.GetStr("RES_TOK_20522");
			}
		}
		public static string RES_TOK_20523 {
			get{
				return RC.GetStr("RES_TOK_20523");
			}
		}
		public static string RES_TOK_20524 {
			get{
				return RC.GetStr("RES_TOK_20524");
			}
		}
		public static string RES_TOK_20525 {
			get{
				return RC.GetStr("RES_TOK_20525");
			}
		}
		public static string RES_TOK_20526 {
			get{
				return RC.GetStr("RES_TOK_20526");
			}
		}
		public static string RES_TOK_20527 {
			get{
				return RC.GetStr("RES_TOK_20527");
			}
		}
		public static string RES_TOK_20528 {
			get{
				return RC.GetStr("RES_TOK_20528");
			}
		}
		public static string RES_TOK_20529 {
			get{
				return RC.GetStr("RES_TOK_20529");
			}
		}
		public static string RES_TOK_2053 {
			get{
				return RC.GetStr("RES_TOK_2053");
			}
		}
		public static string RES_TOK_20530 {
			get{
				return RC.GetStr("RES_TOK_20530");
			}
		}
		public static string RES_TOK_20531 {
			get{
				return RC.GetStr("RES_TOK_20531");
			}
		}
		public static string RES_TOK_20532 {
			get{
				return RC.GetStr("RES_TOK_20532");
			}
		}
		public static string RES_TOK_20533 {
			get{
				return RC.GetStr("RES_TOK_20533");
			}
		}
		public static string RES_TOK_20534 {
			get{
				return RC.GetStr("RES_TOK_20534");
			}
		}
		public static string RES_TOK_20535 {
			get{
				return RC.GetStr("RES_TOK_20535");
			}
		}
		public static string RES_TOK_20536 {
			get{
				return RC.GetStr("RES_TOK_20536");
			}
		}
		public static string RES_TOK_20537 {
			get{
				return RC.GetStr("RES_TOK_20537");
			}
		}
		public static string RES_TOK_20538 {
			get{
				return RC.GetStr("RES_TOK_20538");
			}
		}
		public static string RES_TOK_20539 {
			get{
				return RC.GetStr("RES_TOK_20539");
			}
		}
		public static string RES_TOK_2054 {
			get{
				return RC.GetStr("RES_TOK_2054");
			}
		}
		public static string RES_TOK_20540 {
			get{
				return RC.GetStr("RES_TOK_20540");
			}
		}
		public static string RES_TOK_20541 {
			get{
				return RC.GetStr("RES_TOK_20541");
			}
		}
		public static string RES_TOK_20542 {
			get{
				return RC.GetStr("RES_TOK_20542");
			}
		}
		public static string RES_TOK_20543 {
			get{
				return RC.GetStr("RES_TOK_20543");
			}
		}
		public static string RES_TOK_20544 {
			get{
				return RC.GetStr("RES_TOK_20544");
			}
		}
		public static string RES_TOK_20545 {
			get{
				return RC.GetStr("RES_TOK_20545");
			}
		}
		public static string RES_TOK_20546 {
			get{
				return RC.GetStr("RES_TOK_20546");
			}
		}
		public static string RES_TOK_20547 {
			get{
				return RC.GetStr("RES_TOK_20547");
			}
		}
		public static string RES_TOK_20548 {
			get{
				return RC.GetStr("RES_TOK_20548");
			}
		}
		public static string RES_TOK_20549 {
			get{
				return RC.GetStr("RES_TOK_20549");
			}
		}
		public static string RES_TOK_2055 {
			get{
				return RC.GetStr("RES_TOK_2055");
			}
		}
		public static string RES_TOK_20550 {
			get{
				return RC.GetStr("RES_TOK_20550");
			}
		}
		public static string RES_TOK_20551 {
			get{
				return RC.GetStr("RES_TOK_20551");
			}
		}
		public static string RES_TOK_20552 {
			get{
				return RC.GetStr("RES_TOK_20552");
			}
		}
		public static string RES_TOK_20553 {
			get{
				return RC.GetStr("RES_TOK_20553");
			}
		}
		public static string RES_TOK_20554 {
			get{
				return RC.GetStr("RES_TOK_20554");
			}
		}
		public static string RES_TOK_20555 {
			get{
				return RC.GetStr("RES_TOK_20555");
			}
		}
		public static string RES_TOK_20556 {
			get{
				return RC.GetStr("RES_TOK_20556");
			}
		}
		public static string RES_TOK_20557 {
			get{
				return RC.GetStr("RES_TOK_20557");
			}
		}
		public static string RES_TOK_20558 {
			get{
				return RC.GetStr("RES_TOK_20558");
			}
		}
		public static string RES_TOK_20559 {
			get{
				return RC.GetStr("RES_TOK_20559");
			}
		}
		public static string RES_TOK_2056 {
			get{
				return RC.GetStr("RES_TOK_2056");
			}
		}
		public static string RES_TOK_20560 {
			get{
				return RC.GetStr("RES_TOK_20560");
			}
		}
		public static string RES_TOK_20561 {
			get{
				return RC.GetStr("RES_TOK_20561");
			}
		}
		public static string RES_TOK_20562 {
			get{
				return RC.GetStr("RES_TOK_20562");
			}
		}
		public static string RES_TOK_20563 {
			get{
				return RC.GetStr("RES_TOK_20563");
			}
		}
		public static string RES_TOK_20564 {
			get{
				return RC.GetStr("RES_TOK_20564");
			}
		}
		public static string RES_TOK_20565 {
			get{
				return RC.GetStr("RES_TOK_20565");
			}
		}
		public static string RES_TOK_20566 {
			get{
				return RC.GetStr("RES_TOK_20566");
			}
		}
		public static string RES_TOK_20567 {
			get{
				return RC.GetStr("RES_TOK_20567");
			}
		}
		public static string RES_TOK_20568 {
			get{
				return RC.GetStr("RES_TOK_20568");
			}
		}
		public static string RES_TOK_20569 {
			get{
				return RC.GetStr("RES_TOK_20569");
			}
		}
		public static string RES_TOK_2057 {
			get{
				return RC.GetStr("RES_TOK_2057");
			}
		}
		public static string RES_TOK_20570 {
			get{
				return RC.GetStr("RES_TOK_20570");
			}
		}
		public static string RES_TOK_20571 {
			get{
				return RC.GetStr("RES_TOK_20571");
			}
		}
		public static string RES_TOK_20572 {
			get{
				return RC.GetStr("RES_TOK_20572");
			}
		}
		public static string RES_TOK_20573 {
			get{
				return RC.GetStr("RES_TOK_20573");
			}
		}
		public static string RES_TOK_20574 {
			get{
				return RC.GetStr("RES_TOK_20574");
			}
		}
		public static string RES_TOK_20575 {
			get{
				return RC.GetStr("RES_TOK_20575");
			}
		}
		public static string RES_TOK_20576 {
			get{
				return RC.GetStr("RES_TOK_20576");
			}
		}
		public static string RES_TOK_20577 {
			get{
				return RC.GetStr("RES_TOK_20577");
			}
		}
		public static string RES_TOK_20578 {
			get{
				return RC.GetStr("RES_TOK_20578");
			}
		}
		public static string RES_TOK_20579 {
			get{
				return RC.GetStr("RES_TOK_20579");
			}
		}
		/// <summary>
		/// Renaming or removing one of these properties breaks every call site that names it at
		/// compile time. The key literal in the getter can change only together with the matching
		/// entry wherever RC.GetStr looks it up.
		/// </summary>
		public static string RES_TOK_2058 {
			get{
				return RC.GetStr("RES_TOK_2058");
			}
		}
		public static string RES_TOK_20580 {
			get{
				return RC.GetStr("RES_TOK_20580");
			}
		}
		public static string RES_TOK_20581 {
			get{
				return RC.GetStr("RES_TOK_20581");
			}
		}
		public static string RES_TOK_20582 {
			get{
				return RC.GetStr("RES_TOK_20582");
			}
		}
		public static string RES_TOK_20583 {
			get{
				return RC.GetStr("RES_TOK_20583");
			}
		}
		public static string RES_TOK_20584 {
			get{
				return RC.GetStr("RES_TOK_20584");
			}
		}
		public static string RES_TOK_20585 {
			get{
				return RC.GetStr("RES_TOK_20585");
			}
		}
		public static string RES_TOK_20586 {
			get{
				return RC.GetStr("RES_TOK_20586");
			}
		}
		public static string RES_TOK_20587 {
			get{
				return RC.GetStr("RES_TOK_20587");
			}
		}
		public static string RES_TOK_20588 {
			get{
				return RC.GetStr("RES_TOK_20588");
			}
		}
		public static string RES_TOK_20589 {
			get{
				return RC.GetStr("RES_TOK_20589");
			}
		}
		public static string RES_TOK_2059 {
			get{
				return RC.GetStr("RES_TOK_2059");
			}
		}
		public static string RES_TOK_20590 {
			get{
				return RC.GetStr("RES_TOK_20590");
			}
		}
		public static string RES_TOK_20591 {
			get{
				return RC.GetStr("RES_TOK_20591");
			}
		}
		public static string RES_TOK_20592 {
			get{
				return RC.GetStr("RES_TOK_20592");
			}
		}
		public static string RES_TOK_20593 {
			get{
				return RC.GetStr("RES_TOK_20593");
			}
		}
		public static string RES_TOK_20594 {
			get{
				return RC.GetStr("RES_TOK_20594");
			}
		}
		public static string RES_TOK_20595 {
			get{
				return RC.GetStr("RES_TOK_20595");
			}
		}
		public static string RES_TOK_20596 {
			get{
				return RC.GetStr("RES_TOK_20596");
			}
		}
		public static string RES_TOK_20597 {
			get{
				return RC.GetStr("RES_TOK_20597");
			}
		}
		public static string RES_TOK_20598 {
			get{
				return RC.GetStr("RES_TOK_20598");
			}
		}
		public static string RES_TOK_20599 {
			get{
				return RC.GetStr("RES_TOK_20599");
			}
		}
		/// <summary>
		/// RES_TOK_206 comes after RES_TOK_20599 because the names first differ where one has '5'
		/// and the other '6'. The three-digit name sorts later despite being numerically far
		/// smaller.
		/// </summary>
		public static string RES_TOK_206 {
			get{
				return RC.GetStr("RES_TOK_206");
			}
		}
		public static string RES_TOK_2060 {
			get{
				return RC.GetStr("RES_TOK_2060");
			}
		}
		/// <summary>
		/// RES_TOK_20600 follows RES_TOK_2060 by the prefix rule. The 206n blocks below repeat the
		/// 205n shape: RES_TOK_2061, then RES_TOK_20610 through RES_TOK_20619, and so on.
		/// </summary>
		public static string RES_TOK_20600 {
			get{
				return RC.GetStr("RES_TOK_20600");
			}
		}
		public static string RES_TOK_20601 {
			get{
				return RC.GetStr("RES_TOK_20601");
			}
		}
		public static string RES_TOK_20602 {
			get{
				return RC.GetStr("RES_TOK_20602");
			}
		}
		public static string RES_TOK_20603 {
			get{
				return RC.GetStr("RES_TOK_20603");
			}
		}
		public static string RES_TOK_20604 {
			get{
				return RC.GetStr("RES_TOK_20604");
			}
		}
		public static string RES_TOK_20605 {
			get{
				return RC.GetStr("RES_TOK_20605");
			}
		}
		public static string RES_TOK_20606 {
			get{
				return RC.GetStr("RES_TOK_20606");
			}
		}
		public static string RES_TOK_20607 {
			get{
				return RC.GetStr("RES_TOK_20607");
			}
		}
		public static string RES_TOK_20608 {
			get{
				return RC.GetStr("RES_TOK_20608");
			}
		}
		public static string RES_TOK_20609 {
			get{
				return RC.GetStr("RES_TOK_20609");
			}
		}
		public static string RES_TOK_2061 {
			get{
				return RC.GetStr("RES_TOK_2061");
			}
		}
		public static string RES_TOK_20610 {
			get{
				return RC.GetStr("RES_TOK_20610");
			}
		}
		public static string RES_TOK_20611 {
			get{
				return RC.GetStr("RES_TOK_20611");
			}
		}
		public static string RES_TOK_20612 {
			get{
				return RC.GetStr("RES_TOK_20612");
			}
		}
		public static string RES_TOK_20613 {
			get{
				return RC.GetStr("RES_TOK_20613");
			}
		}
		public static string RES_TOK_20614 {
			get{
				return RC.GetStr("RES_TOK_20614");
			}
		}
		public static string RES_TOK_20615 {
			get{
				return RC.GetStr("RES_TOK_20615");
			}
		}
		public static string RES_TOK_20616 {
			get{
				return RC.GetStr("RES_TOK_20616");
			}
		}
		public static string RES_TOK_20617 {
			get{
				return RC.GetStr("RES_TOK_20617");
			}
		}
		public static string RES_TOK_20618 {
			get{
				return RC.GetStr("RES_TOK_20618");
			}
		}
		public static string RES_TOK_20619 {
			get{
				return RC.GetStr("RES_TOK_20619");
			}
		}
		public static string RES_TOK_2062 {
			get{
				return RC.GetStr("RES_TOK_2062");
			}
		}
		public static string RES_TOK_20620 {
			get{
				return RC.GetStr("RES_TOK_20620");
			}
		}
		public static string RES_TOK_20621 {
			get{
				return RC.GetStr("RES_TOK_20621");
			}
		}
		public static string RES_TOK_20622 {
			get{
				return RC.GetStr("RES_TOK_20622");
			}
		}
		public static string RES_TOK_20623 {
			get{
				return RC.GetStr("RES_TOK_20623");
			}
		}
		public static string RES_TOK_20624 {
			get{
				return RC.GetStr("RES_TOK_20624");
			}
		}
		public static string RES_TOK_20625 {
			get{
				return RC.GetStr("RES_TOK_20625");
			}
		}
		public static string RES_TOK_20626 {
			get{
				return RC.GetStr("RES_TOK_20626");
			}
		}
		public static string RES_TOK_20627 {
			get{
				return RC.GetStr("RES_TOK_20627");
			}
		}
		public static string RES_TOK_20628 {
			get{
				return RC.GetStr("RES_TOK_20628");
			}
		}
		public static string RES_TOK_20629 {
			get{
				return RC.GetStr("RES_TOK_20629");
			}
		}
		public static string RES_TOK_2063 {
			get{
				return RC.GetStr("RES_TOK_2063");
			}
		}
		public static string RES_TOK_20630 {
			get{
				return RC.GetStr("RES_TOK_20630");
			}
		}
		public static string RES_TOK_20631 {
			get{
				return RC.GetStr("RES_TOK_20631");
			}
		}
		public static string RES_TOK_20632 {
			get{
				return RC.GetStr("RES_TOK_20632");
			}
		}
		public static string RES_TOK_20633 {
			get{
				return RC.GetStr("RES_TOK_20633");
			}
		}
		public static string RES_TOK_20634 {
			get{
				return RC.GetStr("RES_TOK_20634");
			}
		}
		public static string RES_TOK_20635 {
			get{
				return RC.GetStr("RES_TOK_20635");
			}
		}
		public static string RES_TOK_20636 {
			get{
				return RC.GetStr("RES_TOK_20636");
			}
		}
		public static string RES_TOK_20637 {
			get{
				return RC.GetStr("RES_TOK_20637");
			}
		}
		public static string RES_TOK_20638 {
			get{
				return RC.GetStr("RES_TOK_20638");
			}
		}
		public static string RES_TOK_20639 {
			get{
				return RC.GetStr("RES_TOK_20639");
			}
		}
		public static string RES_TOK_2064 {
			get{
				return RC.GetStr("RES_TOK_2064");
			}
		}
		public static string RES_TOK_20640 {
			get{
				return RC.GetStr("RES_TOK_20640");
			}
		}
		public static string RES_TOK_20641 {
			get{
				return RC.GetStr("RES_TOK_20641");
			}
		}
		public static string RES_TOK_20642 {
			get{
				return RC.GetStr("RES_TOK_20642");
			}
		}
		public static string RES_TOK_20643 {
			get{
				return RC.GetStr("RES_TOK_20643");
			}
		}
		public static string RES_TOK_20644 {
			get{
				return RC.GetStr("RES_TOK_20644");
			}
		}
		public static string RES_TOK_20645 {
			get{
				return RC.GetStr("RES_TOK_20645");
			}
		}
		public static string RES_TOK_20646 {
			get{
				return RC.GetStr("RES_TOK_20646");
			}
		}
		public static string RES_TOK_20647 {
			get{
				return RC.GetStr("RES_TOK_20647");
			}
		}
		public static string RES_TOK_20648 {
			get{
				return RC.GetStr("RES_TOK_20648");
			}
		}
		public static string RES_TOK_20649 {
			get{
				return RC.GetStr("RES_TOK_20649");
			}
		}
		public static string RES_TOK_2065 {
			get{
				return RC.GetStr("RES_TOK_2065");
			}
		}
		public static string RES_TOK_20650 {
			get{
				return RC.GetStr("RES_TOK_20650");
			}
		}
		public static string RES_TOK_20651 {
			get{
				return RC.GetStr("RES_TOK_20651");
			}
		}
		public static string RES_TOK_20652 {
			get{
				return RC.GetStr("RES_TOK_20652");
			}
		}
		public static string RES_TOK_20653 {
			get{
				return RC.GetStr("RES_TOK_20653");
			}
		}
		public static string RES_TOK_20654 {
			get{
				return RC.GetStr("RES_TOK_20654");
			}
		}
		public static string RES_TOK_20655 {
			get{
				return RC.GetStr("RES_TOK_20655");
			}
		}
		public static string RES_TOK_20656 {
			get{
				return RC.GetStr("RES_TOK_20656");
			}
		}
		public static string RES_TOK_20657 {
			get{
				return RC.GetStr("RES_TOK_20657");
			}
		}
		public static string RES_TOK_20658 {
			get{
				return RC.GetStr("RES_TOK_20658");
			}
		}
		public static string RES_TOK_20659 {
			get{
				return RC.GetStr("RES_TOK_20659");
			}
		}
		public static string RES_TOK_2066 {
			get{
				return RC.GetStr("RES_TOK_2066");
			}
		}
		public static string RES_TOK_20660 {
			get{
				return RC.GetStr("RES_TOK_20660");
			}
		}
		public static string RES_TOK_20661 {
			get{
				return RC.GetStr("RES_TOK_20661");
			}
		}
		public static string RES_TOK_20662 {
			get{
				return RC.GetStr("RES_TOK_20662");
			}
		}
		public static string RES_TOK_20663 {
			get{
				return RC.GetStr("RES_TOK_20663");
			}
		}
		public static string RES_TOK_20664 {
			get{
				return RC.GetStr("RES_TOK_20664");
			}
		}
		public static string RES_TOK_20665 {
			get{
				return RC.GetStr("RES_TOK_20665");
			}
		}
		public static string RES_TOK_20666 {
			get{
				return RC.GetStr("RES_TOK_20666");
			}
		}
		public static string RES_TOK_20667 {
			get{
				return RC.GetStr("RES_TOK_20667");
			}
		}
		public static string RES_TOK_20668 {
			get{
				return RC.GetStr("RES_TOK_20668");
			}
		}
		public static string RES_TOK_20669 {
			get{
				return RC.GetStr("RES_TOK_20669");
			}
		}
		public static string RES_TOK_2067 {
			get{
				return RC.GetStr("RES_TOK_2067");
			}
		}
		public static string RES_TOK_20670 {
			get{
				return RC.GetStr("RES_TOK_20670");
			}
		}
		public static string RES_TOK_20671 {
			get{
				return RC.GetStr("RES_TOK_20671");
			}
		}
		public static string RES_TOK_20672 {
			get{
				return RC.GetStr("RES_TOK_20672");
			}
		}
		public static string RES_TOK_20673 {
			get{
				return RC.GetStr("RES_TOK_20673");
			}
		}
		public static string RES_TOK_20674 {
			get{
				return RC.GetStr("RES_TOK_20674");
			}
		}
		public static string RES_TOK_20675 {
			get{
				return RC.GetStr("RES_TOK_20675");
			}
		}
		public static string RES_TOK_20676 {
			get{
				return RC.GetStr("RES_TOK_20676");
			}
		}
		public static string RES_TOK_20677 {
			get{
				return RC.GetStr("RES_TOK_20677");
			}
		}
		public static string RES_TOK_20678 {
			get{
				return RC.GetStr("RES_TOK_20678");
			}
		}
		public static string RES_TOK_20679 {
			get{
				return RC.GetStr("RES_TOK_20679");
			}
		}
		public static string RES_TOK_2068 {
			get{
				return RC.GetStr("RES_TOK_2068");
			}
		}
		public static string RES_TOK_20680 {
			get{
				return RC.GetStr("RES_TOK_20680");
			}
		}
		public static string RES_TOK_20681 {
			get{
				return RC.GetStr("RES_TOK_20681");
			}
		}
		public static string RES_TOK_20682 {
			get{
				return RC.GetStr("RES_TOK_20682");
			}
		}
		public static string RES_TOK_20683 {
			get{
				return RC.GetStr("RES_TOK_20683");
			}
		}
		public static string RES_TOK_20684 {
			get{
				return RC.GetStr("RES_TOK_20684");
			}
		}
		public static string RES_TOK_20685 {
			get{
				return RC.GetStr("RES_TOK_20685");
			}
		}
		public static string RES_TOK_20686 {
			get{
				return RC.GetStr("RES_TOK_20686");
			}
		}
		public static string RES_TOK_20687 {
			get{
				return RC.GetStr("RES_TOK_20687");
			}
		}
		public static string RES_TOK_20688 {
			get{
				return RC.GetStr("RES_TOK_20688");
			}
		}
		public static string RES_TOK_20689 {
			get{
				return RC.GetStr("RES_TOK_20689");
			}
		}
		public static string RES_TOK_2069 {
			get{
				return RC.GetStr("RES_TOK_2069");
			}
		}
		public static string RES_TOK_20690 {
			get{
				return RC.GetStr("RES_TOK_20690");
			}
		}
		public static string RES_TOK_20691 {
			get{
				return RC.GetStr("RES_TOK_20691");
			}
		}
		public static string RES_TOK_20692 {
			get{
				return RC.GetStr("RES_TOK_20692");
			}
		}
		public static string RES_TOK_20693 {
			get{
				return RC.GetStr("RES_TOK_20693");
			}
		}
		public static string RES_TOK_20694 {
			get{
				return RC.GetStr("RES_TOK_20694");
			}
		}
		public static string RES_TOK_20695 {
			get{
				return RC.GetStr("RES_TOK_20695");
			}
		}
		public static string RES_TOK_20696 {
			get{
				return RC.GetStr("RES_TOK_20696");
			}
		}
		public static string RES_TOK_20697 {
			get{
				return RC.GetStr("RES_TOK_20697");
			}
		}
		public static string RES_TOK_20698 {
			get{
				return RC.GetStr("RES_TOK_20698");
			}
		}
		public static string RES_TOK_20699 {
			get{
				return RC.GetStr("RES_TOK_20699");
			}
		}
		/// <summary>
		/// RES_TOK_207 follows RES_TOK_20699 for the same reason RES_TOK_206 followed
		/// RES_TOK_20599: '6' sorts before '7' at the first differing digit.
		/// </summary>
		public static string RES_TOK_207 {
			get{
				return RC.GetStr("RES_TOK_207");
			}
		}

		/// <summary>
		/// RES_TOK_2070 follows RES_TOK_207 by the prefix rule. The blank line above is only
		/// whitespace and does not change the class or the order.
		/// </summary>
		public static string RES_TOK_2070 {
			get{
				return RC.GetStr("RES_TOK_2070");
			}
		}
		/// <summary>
		/// RES_TOK_20700 opens the five-digit run under RES_TOK_2070, sorting after the shorter
		/// name it extends.
		/// </summary>
		public static string RES_TOK_20700 {
			get{
				return RC.GetStr("RES_TOK_20700");
			}
		}
		public static string RES_TOK_20701 {
			get{
				return RC.GetStr("RES_TOK_20701");
			}
		}
		public static string RES_TOK_20702 {
			get{
				return RC.GetStr("RES_TOK_20702");
			}
		}
		public static string RES_TOK_20703 {
			get{
				return RC.GetStr("RES_TOK_20703");
			}
		}
		public static string RES_TOK_20704 {
			get{
				return RC.GetStr("RES_TOK_20704");
			}
		}
		public static string RES_TOK_20705 {
			get{
				return RC.GetStr("RES_TOK_20705");
			}
		}
		public static string RES_TOK_20706 {
			get{
				return RC.GetStr("RES_TOK_20706");
			}
		}
		public static string RES_TOK_20707 {
			get{
				return RC.GetStr("RES_TOK_20707");
			}
		}
		public static string RES_TOK_20708 {
			get{
				return RC.GetStr("RES_TOK_20708");
			}
		}
		/// <summary>
		/// Last member in this part of RS. A new member kept in the same order would go after it if
		/// its name sorts after "RES_TOK_20709". For example, RES_TOK_2071 would come next because
		/// "2070" is less than "2071" at the fourth digit.
		/// </summary>
		public static string RES_TOK_20709 {
			get{
				return RC.GetStr("RES_TOK_20709");
			}
		}
	}
}
