#pragma warning disable 1591
namespace Core.Rpt.Res
{
	using System.Resources;
	
	public static partial class RS {
		
		/// <summary>
		/// The fully qualified Core.Sys.NotNullAttribute marks the result as never null for callers
		/// and tools that read the annotation. The getter does no null check of its own, so the
		/// promise holds only as far as RC.GetStr never returns null for this key. The same
		/// attribute sits on every property below with the same meaning.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14146 {
			// A get-only accessor with no backing field: RS is static and keeps no cache, so each
			// read of RES_TOK_14146 makes a fresh RC.GetStr call. Any caching or choice of culture
			// lies inside RC, not here.
			get {
				// The key literal is spelled exactly as the property name, but the compiler does
				// not tie the two together. Renaming the property leaves the lookup key unchanged,
				// and editing the literal alone changes which entry is read, so keep both in step
				// whenever a member is added or changed.
				return RC.GetStr("RES_TOK_14146");
			}
		}
		
		/// <summary>
		/// The partial modifier lets RS be split across several declarations in the same namespace
		/// and assembly. A property name repeated in any of them is a compile error, so each
		/// RES_TOK name must be unique across the whole class, not just within this block.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14147 {
			get {
				// Neighbouring keys differ only in their last digit. When a block is duplicated, a
				// literal left unchanged from the previous member would still compile and would
				// return that member's text, so compare the literal against the property name.
				return RC.GetStr("RES_TOK_14147");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14148 {
			get {
				return RC.GetStr("RES_TOK_14148");
			}
		}
		
		/// <summary>
		/// RES_TOK_1415 follows RES_TOK_14148 because members are ordered as strings, not numbers.
		/// Comparing 14148 with 1415 character by character, 1, 4 and 1 match, then 4 is less than
		/// 5, so 14148 comes first even though it is numerically larger.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1415 {
			get {
				return RC.GetStr("RES_TOK_1415");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1416 {
			get {
				return RC.GetStr("RES_TOK_1416");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1417 {
			get {
				return RC.GetStr("RES_TOK_1417");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1418 {
			get {
				return RC.GetStr("RES_TOK_1418");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1419 {
			get {
				return RC.GetStr("RES_TOK_1419");
			}
		}
		
		/// <summary>
		/// RES_TOK_142 comes after RES_TOK_1419 by the same ordinal rule: the two share 14, and at
		/// the third character 1 is less than 2. The same rule lets a three-digit key sit between
		/// 14146 and 14555, since as a string 142 lies between them.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_142 {
			get {
				return RC.GetStr("RES_TOK_142");
			}
		}
		
		/// <summary>
		/// RES_TOK_1420 follows RES_TOK_142 because 142 is a prefix of 1420. In ordinal order, when
		/// one string is a prefix of another, the shorter one comes first.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1420 {
			get {
				return RC.GetStr("RES_TOK_1420");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1421 {
			get {
				return RC.GetStr("RES_TOK_1421");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1422 {
			get {
				return RC.GetStr("RES_TOK_1422");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1423 {
			get {
				return RC.GetStr("RES_TOK_1423");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1424 {
			get {
				return RC.GetStr("RES_TOK_1424");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1425 {
			get {
				return RC.GetStr("RES_TOK_1425");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1426 {
			get {
				return RC.GetStr("RES_TOK_1426");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1427 {
			get {
				return RC.GetStr("RES_TOK_1427");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1428 {
			get {
				return RC.GetStr("RES_TOK_1428");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1429 {
			get {
				return RC.GetStr("RES_TOK_1429");
			}
		}
		
		/// <summary>
		/// RES_TOK_143 comes after RES_TOK_1429 because at the third character 2 is less than 3.
		/// The whole run from 1430 to 1439 then follows it by the prefix rule.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_143 {
			get {
				return RC.GetStr("RES_TOK_143");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1430 {
			get {
				return RC.GetStr("RES_TOK_1430");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1431 {
			get {
				return RC.GetStr("RES_TOK_1431");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1432 {
			get {
				return RC.GetStr("RES_TOK_1432");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1433 {
			get {
				return RC.GetStr("RES_TOK_1433");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1434 {
			get {
				return RC.GetStr("RES_TOK_1434");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1435 {
			get {
				return RC.GetStr("RES_TOK_1435");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1436 {
			get {
				return RC.GetStr("RES_TOK_1436");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1437 {
			get {
				return RC.GetStr("RES_TOK_1437");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1438 {
			get {
				return RC.GetStr("RES_TOK_1438");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1439 {
			get {
				return RC.GetStr("RES_TOK_1439");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_144 {
			get {
				return RC.GetStr("RES_TOK_144");
			}
		}
		
		/// <summary>
		/// Three steps of the prefix rule meet here: 144 precedes 1440, which precedes 14400,
		/// because each is a prefix of the next. The ten five-digit keys 14400 to 14409 therefore
		/// come before RES_TOK_1441.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1440 {
			get {
				return RC.GetStr("RES_TOK_1440");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14400 {
			get {
				return RC.GetStr("RES_TOK_14400");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14401 {
			get {
				return RC.GetStr("RES_TOK_14401");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14402 {
			get {
				return RC.GetStr("RES_TOK_14402");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14403 {
			get {
				return RC.GetStr("RES_TOK_14403");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14404 {
			get {
				return RC.GetStr("RES_TOK_14404");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14405 {
			get {
				return RC.GetStr("RES_TOK_14405");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14406 {
			get {
				return RC.GetStr("RES_TOK_14406");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14407 {
			get {
				return RC.GetStr("RES_TOK_14407");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14408 {
			get {
				return RC.GetStr("RES_TOK_14408");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14409 {
			get {
				return RC.GetStr("RES_TOK_14409");
			}
		}
		
		/// <summary>
		/// RES_TOK_1441 comes after 14409 because at the fourth character 0 is less than 1. It
		/// comes before 14410 because it is a prefix of it.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1441 {
			get {
				return RC.GetStr("RES_TOK_1441");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14410 {
			get {
				return RC.GetStr("RES_TOK_14410");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14411 {
			get {
				return RC.GetStr("RES_TOK_14411");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14412 {
			get {
				return RC.GetStr("RES_TOK_14412");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14413 {
			get {
				return RC.GetStr("RES_TOK_14413");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14414 {
			get {
				return RC.GetStr("RES_TOK_14414");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14415 {
			get {
				return RC.GetStr("RES_TOK_14415");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14416 {
			get {
				return RC.GetStr("RES_TOK_14416");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14417 {
			get {
				return RC.GetStr("RES_TOK_14417");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14418 {
			get {
				return RC.GetStr("RES_TOK_14418");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14419 {
			get {
				return RC.GetStr("RES_TOK_14419");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14420 {
			get {
				return RC.GetStr("RES_TOK_14420");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14421 {
			get {
				return RC.GetStr("RES_TOK_14421");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14422 {
			get {
				return RC.GetStr("RES_TOK_14422");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14423 {
			get {
				return RC.GetStr("RES_TOK_14423");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14424 {
			get {
				return RC.GetStr("RES_TOK_14424");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14425 {
			get {
				return RC.GetStr("RES_TOK_14425");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14426 {
			get {
				return RC.GetStr("RES_TOK_14426");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14427 {
			get {
				return RC.GetStr("RES_TOK_14427");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14428 {
			get {
				return RC.GetStr("RES_TOK_14428");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14429 {
			get {
				return RC.GetStr("RES_TOK_14429");
			}
		}
		
		/// <summary>
		/// RES_TOK_1443 follows the run ending at 14429: the two agree on 1, 4 and 4, and then 2 is
		/// less than 3. A new member is placed by the same character-by-character comparison, not
		/// by its numeric value.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1443 {
			get {
				return RC.GetStr("RES_TOK_1443");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14430 {
			get {
				return RC.GetStr("RES_TOK_14430");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14431 {
			get {
				return RC.GetStr("RES_TOK_14431");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14432 {
			get {
				return RC.GetStr("RES_TOK_14432");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14433 {
			get {
				return RC.GetStr("RES_TOK_14433");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14434 {
			get {
				return RC.GetStr("RES_TOK_14434");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14435 {
			get {
				return RC.GetStr("RES_TOK_14435");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14436 {
			get {
				return RC.GetStr("RES_TOK_14436");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14437 {
			get {
				return RC.GetStr("RES_TOK_14437");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14438 {
			get {
				return RC.GetStr("RES_TOK_14438");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14439 {
			get {
				return RC.GetStr("RES_TOK_14439");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1444 {
			get {
				return RC.GetStr("RES_TOK_1444");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14440 {
			get {
				return RC.GetStr("RES_TOK_14440");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14441 {
			get {
				return RC.GetStr("RES_TOK_14441");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14442 {
			get {
				return RC.GetStr("RES_TOK_14442");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14443 {
			get {
				return RC.GetStr("RES_TOK_14443");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14444 {
			get {
				return RC.GetStr("RES_TOK_14444");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14445 {
			get {
				return RC.GetStr("RES_TOK_14445");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14446 {
			get {
				return RC.GetStr("RES_TOK_14446");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14447 {
			get {
				return RC.GetStr("RES_TOK_14447");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14448 {
			get {
				// The getter has no try or catch, so any exception RC.GetStr raises for this key
				// reaches the caller of RES_TOK_14448 unchanged.
				return RC.GetStr("RES_TOK_14448");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14449 {
			get {
				return RC.GetStr("RES_TOK_14449");
			}
		}
		
		/// <summary>
		/// RES_TOK_1445 comes after 14449 because the first three characters 144 match and at the
		/// fourth 4 is less than 5.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1445 {
			get {
				return RC.GetStr("RES_TOK_1445");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14450 {
			get {
				return RC.GetStr("RES_TOK_14450");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14451 {
			get {
				return RC.GetStr("RES_TOK_14451");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14452 {
			get {
				return RC.GetStr("RES_TOK_14452");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14453 {
			get {
				return RC.GetStr("RES_TOK_14453");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14454 {
			get {
				return RC.GetStr("RES_TOK_14454");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14455 {
			get {
				return RC.GetStr("RES_TOK_14455");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14456 {
			get {
				return RC.GetStr("RES_TOK_14456");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14457 {
			get {
				return RC.GetStr("RES_TOK_14457");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14458 {
			get {
				return RC.GetStr("RES_TOK_14458");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14459 {
			get {
				return RC.GetStr("RES_TOK_14459");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1446 {
			get {
				return RC.GetStr("RES_TOK_1446");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14460 {
			get {
				return RC.GetStr("RES_TOK_14460");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14461 {
			get {
				return RC.GetStr("RES_TOK_14461");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14462 {
			get {
				return RC.GetStr("RES_TOK_14462");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14463 {
			get {
				return RC.GetStr("RES_TOK_14463");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14464 {
			get {
				return RC.GetStr("RES_TOK_14464");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14465 {
			get {
				return RC.GetStr("RES_TOK_14465");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14466 {
			get {
				return RC.GetStr("RES_TOK_14466");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14467 {
			get {
				return RC.GetStr("RES_TOK_14467");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14468 {
			get {
				return RC.GetStr("RES_TOK_14468");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14469 {
			get {
				return RC.GetStr("RES_TOK_14469");
			}
		}
		
		/// <summary>
		/// RES_TOK_1447 comes after 14469: 1446 against 1447 is decided at the fourth character, so
		/// every five-digit key starting with 1446 precedes it.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1447 {
			get {
				return RC.GetStr("RES_TOK_1447");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14470 {
			get {
				return RC.GetStr("RES_TOK_14470");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14471 {
			get {
				return RC.GetStr("RES_TOK_14471");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14472 {
			get {
				return RC.GetStr("RES_TOK_14472");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14473 {
			get {
				return RC.GetStr("RES_TOK_14473");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14474 {
			get {
				return RC.GetStr("RES_TOK_14474");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14475 {
			get {
				return RC.GetStr("RES_TOK_14475");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14476 {
			get {
				return RC.GetStr("RES_TOK_14476");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14477 {
			get {
				return RC.GetStr("RES_TOK_14477");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14478 {
			get {
				return RC.GetStr("RES_TOK_14478");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14479 {
			get {
				return RC.GetStr("RES_TOK_14479");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1448 {
			get {
				return RC.GetStr("RES_TOK_1448");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14480 {
			get {
				return RC.GetStr("RES_TOK_14480");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14481 {
			get {
				return RC.GetStr("RES_TOK_14481");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14482 {
			get {
				return RC.GetStr("RES_TOK_14482");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14483 {
			get {
				return RC.GetStr("RES_TOK_14483");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14486 {
			get {
				return RC.GetStr("RES_TOK_14486");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14487 {
			get {
				return RC.GetStr("RES_TOK_14487");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14488 {
			get {
				return RC.GetStr("RES_TOK_14488");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14489 {
			get {
				return RC.GetStr("RES_TOK_14489");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1449 {
			get {
				return RC.GetStr("RES_TOK_1449");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14490 {
			get {
				return RC.GetStr("RES_TOK_14490");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14491 {
			get {
				return RC.GetStr("RES_TOK_14491");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14492 {
			get {
				return RC.GetStr("RES_TOK_14492");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14493 {
			get {
				return RC.GetStr("RES_TOK_14493");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14494 {
			get {
				return RC.GetStr("RES_TOK_14494");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14495 {
			get {
				return RC.GetStr("RES_TOK_14495");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14496 {
			get {
				return RC.GetStr("RES_TOK_14496");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14497 {
			get {
				return RC.GetStr("RES_TOK_14497");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14498 {
			get {
				return RC.GetStr("RES_TOK_14498");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14499 {
			get {
				return RC.GetStr("RES_TOK_14499");
			}
		}
		
		/// <summary>
		/// RES_TOK_145 comes after 14499 because 144 against 145 is decided at the third character.
		/// Every key in this class that starts with 144, of any length, therefore precedes it.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_145 {
			get {
				return RC.GetStr("RES_TOK_145");
			}
		}
		
		/// <summary>
		/// RES_TOK_1450 and then RES_TOK_14500 follow by the prefix rule: 145 is a prefix of 1450,
		/// and 1450 is a prefix of 14500.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1450 {
			get {
				return RC.GetStr("RES_TOK_1450");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14500 {
			get {
				return RC.GetStr("RES_TOK_14500");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14501 {
			get {
				return RC.GetStr("RES_TOK_14501");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14502 {
			get {
				// These getters are static and touch no shared field in RS, so this code adds no
				// ordering or locking concerns. Whether reads from several threads at once are
				// allowed depends on RC.
				return RC.GetStr("RES_TOK_14502");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14503 {
			get {
				return RC.GetStr("RES_TOK_14503");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14504 {
			get {
				return RC.GetStr("RES_TOK_14504");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14505 {
			get {
				return RC.GetStr("RES_TOK_14505");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14506 {
			get {
				return RC.GetStr("RES_TOK_14506");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14507 {
			get {
				return RC.GetStr("RES_TOK_14507");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14508 {
			get {
				return RC.GetStr("RES_TOK_14508");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14509 {
			get {
				return RC.GetStr("RES_TOK_14509");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1451 {
			get {
				return RC.GetStr("RES_TOK_1451");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14510 {
			get {
				return RC.GetStr("RES_TOK_14510");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14511 {
			get {
				return RC.GetStr("RES_TOK_14511");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14512 {
			get {
				return RC.GetStr("RES_TOK_14512");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14513 {
			get {
				return RC.GetStr("RES_TOK_14513");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14514 {
			get {
				return RC.GetStr("RES_TOK_14514");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14515 {
			get {
				return RC.GetStr("RES_TOK_14515");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14516 {
			get {
				return RC.GetStr("RES_TOK_14516");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14517 {
			get {
				return RC.GetStr("RES_TOK_14517");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14518 {
			get {
				return RC.GetStr("RES_TOK_14518");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14519 {
			get {
				return RC.GetStr("RES_TOK_14519");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1452 {
			get {
				return RC.GetStr("RES_TOK_1452");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14520 {
			get {
				return RC.GetStr("RES_TOK_14520");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14521 {
			get {
				return RC.GetStr("RES_TOK_14521");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14522 {
			get {
				return RC.GetStr("RES_TOK_14522");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14523 {
			get {
				return RC.GetStr("RES_TOK_14523");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14524 {
			get {
				return RC.GetStr("RES_TOK_14524");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14525 {
			get {
				return RC.GetStr("RES_TOK_14525");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14526 {
			get {
				return RC.GetStr("RES_TOK_14526");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14527 {
			get {
				return RC.GetStr("RES_TOK_14527");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14528 {
			get {
				return RC.GetStr("RES_TOK_14528");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14529 {
			get {
				return RC.GetStr("RES_TOK_14529");
			}
		}
		
		/// <summary>
		/// RES_TOK_1453 comes after 14529 because 1452 is less than 1453 at the fourth character.
		/// The run 14530 to 14539 then follows it.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1453 {
			get {
				return RC.GetStr("RES_TOK_1453");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14530 {
			get {
				return RC.GetStr("RES_TOK_14530");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14531 {
			get {
				return RC.GetStr("RES_TOK_14531");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14532 {
			get {
				return RC.GetStr("RES_TOK_14532");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14533 {
			get {
				return RC.GetStr("RES_TOK_14533");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14534 {
			get {
				return RC.GetStr("RES_TOK_14534");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14535 {
			get {
				return RC.GetStr("RES_TOK_14535");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14536 {
			get {
				return RC.GetStr("RES_TOK_14536");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14537 {
			get {
				return RC.GetStr("RES_TOK_14537");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14538 {
			get {
				return RC.GetStr("RES_TOK_14538");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14539 {
			get {
				return RC.GetStr("RES_TOK_14539");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1454 {
			get {
				return RC.GetStr("RES_TOK_1454");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14540 {
			get {
				return RC.GetStr("RES_TOK_14540");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14541 {
			get {
				return RC.GetStr("RES_TOK_14541");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14542 {
			get {
				return RC.GetStr("RES_TOK_14542");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14543 {
			get {
				return RC.GetStr("RES_TOK_14543");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14544 {
			get {
				return RC.GetStr("RES_TOK_14544");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14545 {
			get {
				return RC.GetStr("RES_TOK_14545");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14546 {
			get {
				return RC.GetStr("RES_TOK_14546");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14547 {
			get {
				return RC.GetStr("RES_TOK_14547");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14548 {
			get {
				return RC.GetStr("RES_TOK_14548");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14549 {
			get {
				return RC.GetStr("RES_TOK_14549");
			}
		}
		
		/// <summary>
		/// RES_TOK_1455 is the last four-digit key here. It comes after 14549 because 1454 is less
		/// than 1455 at the fourth character, and it comes before 14550 by the prefix rule.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_1455 {
			get {
				return RC.GetStr("RES_TOK_1455");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14550 {
			get {
				return RC.GetStr("RES_TOK_14550");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14551 {
			get {
				return RC.GetStr("RES_TOK_14551");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14552 {
			get {
				return RC.GetStr("RES_TOK_14552");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14553 {
			get {
				return RC.GetStr("RES_TOK_14553");
			}
		}
		
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14554 {
			get {
				return RC.GetStr("RES_TOK_14554");
			}
		}
		
		/// <summary>
		/// RES_TOK_14555 is the last member and the greatest key in ordinal order within this class
		/// declaration. A new key that compares greater as a string would go after this block.
		/// </summary>
		[Core.Sys.NotNullAttribute]
		public static string RES_TOK_14555 {
			get {
				// The RC.GetStr result is returned unchanged, with no trimming, formatting or
				// fallback, so a caller that needs placeholders filled or text adjusted must do
				// that on the returned value.
				return RC.GetStr("RES_TOK_14555");
			}
		}
	}
}
#pragma warning restore 1591
