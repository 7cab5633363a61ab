/*
 * Exposes named text entries as static members of RS, each of which forwards a fixed string key to
 * RC.GetStr and returns whatever that call gives back. Every member except one is a read-only
 * property whose key literal is exactly the property's own name. RES_TOK_95900 is the only method:
 * it also sends one caller-supplied argument. RS declares no fields and keeps no state, so members
 * can be read in any order and any number of times. The members are listed in ordinal text order
 * of their names, not numeric order.
 */
namespace Jalterel.Core.ResourceStrings.Report {

    public static partial class RS {
		
		/// <summary>
		/// Read-only static property with no setter. Reading it runs the getter body on every
		/// access. Nothing is cached in RS, so two reads make two separate RC.GetStr calls.
		/// </summary>
		public static string RES_TOK_9546 {
			get {
                    // The literal passed here must match the property name character for
                    // character. The compiler does not check a string against a member name, so a
                    // property renamed without its literal, or a copied block left with the old
                    // literal, would compile and silently read a different key. The result of
                    // RC.GetStr is returned as is, with no null check, trimming or default applied
                    // in this class.
                    return RC.GetStr("RES_TOK_9546");
				}
		}
		
		public static string RES_TOK_9547 {
			get {
                    return RC.GetStr("RES_TOK_9547");
				}
		}
		
		public static string RES_TOK_9548 {
			get {
                    return RC.GetStr("RES_TOK_9548");
				}
		}
		
		public static string RES_TOK_9549 {
			get {
                    return RC.GetStr("RES_TOK_9549");
				}
		}
		
		/// <summary>
		/// This is where ordinal ordering shows. "RES_TOK_9549" sorts before "RES_TOK_955" because
		/// the fourth digit '4' is less than '5'. "RES_TOK_955" sorts before "RES_TOK_9550" because
		/// it is a prefix of it. That is why this three-digit key sits between 9549 and 9550 rather
		/// than far above them.
		/// </summary>
		public static string RES_TOK_955 {
			get {
                    // Same key-equals-name rule as every getter: the argument is "RES_TOK_955",
                    // not a four-digit key, even though its neighbours have four digits.
                    return RC.GetStr("RES_TOK_955");
				}
		}
		
		public static string RES_TOK_9550 {
			get {
                    return RC.GetStr("RES_TOK_9550");
				}
		}
		
		public static string RES_TOK_9551 {
			get {
                    return RC.GetStr("RES_TOK_9551");
				}
		}
		
		public static string RES_TOK_9552 {
			get {
                    return RC.GetStr("RES_TOK_9552");
				}
		}
		
		public static string RES_TOK_9553 {
			get {
                    return RC.GetStr("RES_TOK_9553");
				}
		}
		
		public static string RES_TOK_9554 {
			get {
                    return RC.GetStr("RES_TOK_9554");
				}
		}
		
		public static string RES_TOK_9555 {
			get {
                    return RC.GetStr("RES_TOK_9555");
				}
		}
		
		public static string RES_TOK_9556 {
			get {
                    return RC.GetStr("RES_TOK_9556");
				}
		}
		
		public static string RES_TOK_9557 {
			get {
                    return RC.GetStr("RES_TOK_9557");
				}
		}
		
		public static string RES_TOK_9558 {
			get {
                    return RC.GetStr("RES_TOK_9558");
				}
		}
		
		public static string RES_TOK_9559 {
			get {
                    return RC.GetStr("RES_TOK_9559");
				}
		}
		
		/// <summary>
		/// The same prefix rule places "RES_TOK_956" after "RES_TOK_9559" and before
		/// "RES_TOK_9560". Each three-digit key from 955 to 979 appears right before its own
		/// four-digit family.
		/// </summary>
		public static string RES_TOK_956 {
			get {
                    return RC.GetStr("RES_TOK_956");
				}
		}
		
		public static string RES_TOK_9560 {
			get {
                    return RC.GetStr("RES_TOK_9560");
				}
		}
		
		public static string RES_TOK_9561 {
			get {
                    return RC.GetStr("RES_TOK_9561");
				}
		}
		
		public static string RES_TOK_9562 {
			get {
                    return RC.GetStr("RES_TOK_9562");
				}
		}
		
		public static string RES_TOK_9563 {
			get {
                    return RC.GetStr("RES_TOK_9563");
				}
		}
		
		public static string RES_TOK_9564 {
			get {
                    return RC.GetStr("RES_TOK_9564");
				}
		}
		
		public static string RES_TOK_9565 {
			get {
                    return RC.GetStr("RES_TOK_9565");
				}
		}
		
		public static string RES_TOK_9566 {
			get {
                    return RC.GetStr("RES_TOK_9566");
				}
		}
		
		public static string RES_TOK_9567 {
			get {
                    return RC.GetStr("RES_TOK_9567");
				}
		}
		
		public static string RES_TOK_9568 {
			get {
                    return RC.GetStr("RES_TOK_9568");
				}
		}
		
		public static string RES_TOK_9569 {
			get {
                    return RC.GetStr("RES_TOK_9569");
				}
		}
		
		/// <summary>
		/// "RES_TOK_957" follows the same placement as 955 and 956: after "RES_TOK_9569", ahead of
		/// "RES_TOK_9570".
		/// </summary>
		public static string RES_TOK_957 {
			get {
                    return RC.GetStr("RES_TOK_957");
				}
		}
		
		public static string RES_TOK_9570 {
			get {
                    return RC.GetStr("RES_TOK_9570");
				}
		}
		
		public static string RES_TOK_9571 {
			get {
                    return RC.GetStr("RES_TOK_9571");
				}
		}
		
		public static string RES_TOK_9572 {
			get {
                    return RC.GetStr("RES_TOK_9572");
				}
		}
		
		public static string RES_TOK_9573 {
			get {
                    return RC.GetStr("RES_TOK_9573");
				}
		}
		
		public static string RES_TOK_9574 {
			get {
                    return RC.GetStr("RES_TOK_9574");
				}
		}
		
		public static string RES_TOK_9575 {
			get {
                    return RC.GetStr("RES_TOK_9575");
				}
		}
		
		public static string RES_TOK_9576 {
			get {
                    return RC.GetStr("RES_TOK_9576");
				}
		}
		
		public static string RES_TOK_9577 {
			get {
                    return RC.GetStr("RES_TOK_9577");
				}
		}
		
		public static string RES_TOK_9578 {
			get {
                    return RC.GetStr("RES_TOK_9578");
				}
		}
		
		public static string RES_TOK_9579 {
			get {
                    return RC.GetStr("RES_TOK_9579");
				}
		}
		
		/// <summary>
		/// "RES_TOK_958" sits between "RES_TOK_9579" and "RES_TOK_9580", following the same prefix
		/// ordering.
		/// </summary>
		public static string RES_TOK_958 {
			get {
                    return RC.GetStr("RES_TOK_958");
				}
		}
		
		public static string RES_TOK_9580 {
			get {
                    return RC.GetStr("RES_TOK_9580");
				}
		}
		
		public static string RES_TOK_9581 {
			get {
                    return RC.GetStr("RES_TOK_9581");
				}
		}
		
		public static string RES_TOK_9582 {
			get {
                    return RC.GetStr("RES_TOK_9582");
				}
		}
		
		public static string RES_TOK_9583 {
			get {
                    return RC.GetStr("RES_TOK_9583");
				}
		}
		
		public static string RES_TOK_9584 {
			get {
                    return RC.GetStr("RES_TOK_9584");
				}
		}
		
		public static string RES_TOK_9585 {
			get {
                    return RC.GetStr("RES_TOK_9585");
				}
		}
		
		public static string RES_TOK_9586 {
			get {
                    return RC.GetStr("RES_TOK_9586");
				}
		}
		
		public static string RES_TOK_9587 {
			get {
                    return RC.GetStr("RES_TOK_9587");
				}
		}
		
		public static string RES_TOK_9588 {
			get {
                    return RC.GetStr("RES_TOK_9588");
				}
		}
		
		public static string RES_TOK_9589 {
			get {
                    return RC.GetStr("RES_TOK_9589");
				}
		}
		
		/// <summary>
		/// "RES_TOK_959" precedes its four-digit family. Here that family also contains the
		/// five-digit entry RES_TOK_95900, which sorts directly after "RES_TOK_9590" because "9590"
		/// is its prefix.
		/// </summary>
		public static string RES_TOK_959 {
			get {
                    return RC.GetStr("RES_TOK_959");
				}
		}
		
		public static string RES_TOK_9590 {
			get {
                    return RC.GetStr("RES_TOK_9590");
				}
		}
		
		/// <summary>
		/// The only member of RS that takes a parameter, so it is a method rather than a property
		/// and callers must write RS.RES_TOK_95900(value). It calls the RC.GetStr overload that
		/// takes the key plus an object array. Changing it to a property, or any property to a
		/// method, changes every call site.
		/// </summary>
		public static string RES_TOK_95900(object arg0) {
			// A new one-element array is built on each call with arg0 as its single element. A
			// null arg0 becomes a null element, while the array itself is always non-null. A
			// value-type argument is boxed when passed as object.
			return RC.GetStr("RES_TOK_95900", new object[]{arg0});
		}
		
		/// <summary>
		/// Ordinal order resumes after the five-digit entry: "RES_TOK_95900" is followed by
		/// "RES_TOK_9591" because the fifth character '0' in "95900" is less than '1'.
		/// </summary>
		public static string RES_TOK_9591 {
			get {
                    return RC.GetStr("RES_TOK_9591");
				}
		}
		
		public static string RES_TOK_9592 {
			get {
                    return RC.GetStr("RES_TOK_9592");
				}
		}
		
		public static string RES_TOK_9593 {
			get {
                    return RC.GetStr("RES_TOK_9593");
				}
		}
		
		public static string RES_TOK_9594 {
			get {
                    return RC.GetStr("RES_TOK_9594");
				}
		}
		
		public static string RES_TOK_9595 {
			get {
                    return RC.GetStr("RES_TOK_9595");
				}
		}
		
		public static string RES_TOK_9596 {
			get {
                    return RC.GetStr("RES_TOK_9596");
				}
		}
		
		public static string RES_TOK_9597 {
			get {
                    return RC.GetStr("RES_TOK_9597");
				}
		}
		
		public static string RES_TOK_9598 {
			get {
                    return RC.GetStr("RES_TOK_9598");
				}
		}
		
		public static string RES_TOK_9599 {
			get {
                    return RC.GetStr("RES_TOK_9599");
				}
		}
		
		/// <summary>
		/// "RES_TOK_96" is the shortest key in this class and has only two digits. It sorts after
		/// "RES_TOK_9599" because its second digit '6' is greater than '5'. It sorts before
		/// "RES_TOK_960" because it is a prefix of that name.
		/// </summary>
		public static string RES_TOK_96 {
			get {
                    // The key is the two-character-suffix literal "RES_TOK_96", which is distinct
                    // from "RES_TOK_960" and "RES_TOK_9600". A typo that drops or adds a digit
                    // would still compile but would address another entry.
                    return RC.GetStr("RES_TOK_96");
				}
		}
		
		/// <summary>
		/// "RES_TOK_960" is followed immediately by "RES_TOK_9600". That is the same
		/// three-then-four-digit pattern seen from 955 onward.
		/// </summary>
		public static string RES_TOK_960 {
			get {
                    return RC.GetStr("RES_TOK_960");
				}
		}
		
		public static string RES_TOK_9600 {
			get {
                    return RC.GetStr("RES_TOK_9600");
				}
		}
		
		public static string RES_TOK_9601 {
			get {
                    return RC.GetStr("RES_TOK_9601");
				}
		}
		
		public static string RES_TOK_9602 {
			get {
                    return RC.GetStr("RES_TOK_9602");
				}
		}
		
		public static string RES_TOK_9603 {
			get {
                    return RC.GetStr("RES_TOK_9603");
				}
		}
		
		public static string RES_TOK_9604 {
			get {
                    return RC.GetStr("RES_TOK_9604");
				}
		}
		
		public static string RES_TOK_9605 {
			get {
                    return RC.GetStr("RES_TOK_9605");
				}
		}
		
		public static string RES_TOK_9606 {
			get {
                    return RC.GetStr("RES_TOK_9606");
				}
		}
		
		public static string RES_TOK_9607 {
			get {
                    return RC.GetStr("RES_TOK_9607");
				}
		}
		
		public static string RES_TOK_9608 {
			get {
                    return RC.GetStr("RES_TOK_9608");
				}
		}
		
		public static string RES_TOK_9609 {
			get {
                    return RC.GetStr("RES_TOK_9609");
				}
		}
		
		public static string RES_TOK_961 {
			get {
                    return RC.GetStr("RES_TOK_961");
				}
		}
		
		public static string RES_TOK_9610 {
			get {
                    return RC.GetStr("RES_TOK_9610");
				}
		}
		
		public static string RES_TOK_9611 {
			get {
                    return RC.GetStr("RES_TOK_9611");
				}
		}
		
		public static string RES_TOK_9612 {
			get {
                    return RC.GetStr("RES_TOK_9612");
				}
		}
		
		public static string RES_TOK_9613 {
			get {
                    return RC.GetStr("RES_TOK_9613");
				}
		}
		
		public static string RES_TOK_9614 {
			get {
                    return RC.GetStr("RES_TOK_9614");
				}
		}
		
		public static string RES_TOK_9615 {
			get {
                    return RC.GetStr("RES_TOK_9615");
				}
		}
		
		public static string RES_TOK_9616 {
			get {
                    return RC.GetStr("RES_TOK_9616");
				}
		}
		
		public static string RES_TOK_9617 {
			get {
                    return RC.GetStr("RES_TOK_9617");
				}
		}
		
		public static string RES_TOK_9618 {
			get {
                    return RC.GetStr("RES_TOK_9618");
				}
		}
		
		public static string RES_TOK_9619 {
			get {
                    return RC.GetStr("RES_TOK_9619");
				}
		}
		
		public static string RES_TOK_962 {
			get {
                    return RC.GetStr("RES_TOK_962");
				}
		}
		
		public static string RES_TOK_9620 {
			get {
                    return RC.GetStr("RES_TOK_9620");
				}
		}
		
		public static string RES_TOK_9621 {
			get {
                    return RC.GetStr("RES_TOK_9621");
				}
		}
		
		public static string RES_TOK_9622 {
			get {
                    return RC.GetStr("RES_TOK_9622");
				}
		}
		
		public static string RES_TOK_9623 {
			get {
                    return RC.GetStr("RES_TOK_9623");
				}
		}
		
		public static string RES_TOK_9624 {
			get {
                    return RC.GetStr("RES_TOK_9624");
				}
		}
		
		public static string RES_TOK_9625 {
			get {
                    return RC.GetStr("RES_TOK_9625");
				}
		}
		
		public static string RES_TOK_9626 {
			get {
                    return RC.GetStr("RES_TOK_9626");
				}
		}
		
		public static string RES_TOK_9627 {
			get {
                    return RC.GetStr("RES_TOK_9627");
				}
		}
		
		public static string RES_TOK_9628 {
			get {
                    return RC.GetStr("RES_TOK_9628");
				}
		}
		
		public static string RES_TOK_9629 {
			get {
                    return RC.GetStr("RES_TOK_9629");
				}
		}
		
		public static string RES_TOK_963 {
			get {
                    return RC.GetStr("RES_TOK_963");
				}
		}
		
		public static string RES_TOK_9630 {
			get {
                    return RC.GetStr("RES_TOK_9630");
				}
		}
		
		public static string RES_TOK_9631 {
			get {
                    return RC.GetStr("RES_TOK_9631");
				}
		}
		
		public static string RES_TOK_9632 {
			get {
                    return RC.GetStr("RES_TOK_9632");
				}
		}
		
		public static string RES_TOK_9633 {
			get {
                    return RC.GetStr("RES_TOK_9633");
				}
		}
		
		public static string RES_TOK_9634 {
			get {
                    return RC.GetStr("RES_TOK_9634");
				}
		}
		
		public static string RES_TOK_9635 {
			get {
                    return RC.GetStr("RES_TOK_9635");
				}
		}
		
		public static string RES_TOK_9636 {
			get {
                    return RC.GetStr("RES_TOK_9636");
				}
		}
		
		public static string RES_TOK_9637 {
			get {
                    return RC.GetStr("RES_TOK_9637");
				}
		}
		
		public static string RES_TOK_9638 {
			get {
                    return RC.GetStr("RES_TOK_9638");
				}
		}
		
		public static string RES_TOK_9639 {
			get {
                    return RC.GetStr("RES_TOK_9639");
				}
		}
		
		public static string RES_TOK_964 {
			get {
                    return RC.GetStr("RES_TOK_964");
				}
		}
		
		public static string RES_TOK_9640 {
			get {
                    return RC.GetStr("RES_TOK_9640");
				}
		}
		
		public static string RES_TOK_9641 {
			get {
                    return RC.GetStr("RES_TOK_9641");
				}
		}
		
		public static string RES_TOK_9642 {
			get {
                    return RC.GetStr("RES_TOK_9642");
				}
		}
		
		public static string RES_TOK_9643 {
			get {
                    return RC.GetStr("RES_TOK_9643");
				}
		}
		
		public static string RES_TOK_9644 {
			get {
                    return RC.GetStr("RES_TOK_9644");
				}
		}
		
		public static string RES_TOK_9645 {
			get {
                    return RC.GetStr("RES_TOK_9645");
				}
		}
		
		public static string RES_TOK_9646 {
			get {
                    return RC.GetStr("RES_TOK_9646");
				}
		}
		
		public static string RES_TOK_9647 {
			get {
                    return RC.GetStr("RES_TOK_9647");
				}
		}
		
		public static string RES_TOK_9648 {
			get {
                    return RC.GetStr("RES_TOK_9648");
				}
		}
		
		public static string RES_TOK_9649 {
			get {
                    return RC.GetStr("RES_TOK_9649");
				}
		}
		
		public static string RES_TOK_965 {
			get {
                    return RC.GetStr("RES_TOK_965");
				}
		}
		
		public static string RES_TOK_9650 {
			get {
                    return RC.GetStr("RES_TOK_9650");
				}
		}
		
		public static string RES_TOK_9651 {
			get {
                    return RC.GetStr("RES_TOK_9651");
				}
		}
		
		public static string RES_TOK_9652 {
			get {
                    return RC.GetStr("RES_TOK_9652");
				}
		}
		
		public static string RES_TOK_9653 {
			get {
                    return RC.GetStr("RES_TOK_9653");
				}
		}
		
		public static string RES_TOK_9654 {
			get {
                    return RC.GetStr("RES_TOK_9654");
				}
		}
		
		public static string RES_TOK_9655 {
			get {
                    return RC.GetStr("RES_TOK_9655");
				}
		}
		
		public static string RES_TOK_9656 {
			get {
                    return RC.GetStr("RES_TOK_9656");
				}
		}
		
		public static string RES_TOK_9657 {
			get {
                    return RC.GetStr("RES_TOK_9657");
				}
		}
		
		/// <summary>
		/// A five-digit key placed by the prefix rule. "RES_TOK_9657" is its prefix, so it comes
		/// directly after 9657 and before "RES_TOK_9658". Like every property here, its literal
		/// repeats its name exactly.
		/// </summary>
		public static string RES_TOK_96570 {
			get {
                    return RC.GetStr("RES_TOK_96570");
				}
		}
		
		public static string RES_TOK_9658 {
			get {
                    return RC.GetStr("RES_TOK_9658");
				}
		}
		
		public static string RES_TOK_9659 {
			get {
                    return RC.GetStr("RES_TOK_9659");
				}
		}
		
		public static string RES_TOK_966 {
			get {
                    return RC.GetStr("RES_TOK_966");
				}
		}
		
		public static string RES_TOK_9660 {
			get {
                    return RC.GetStr("RES_TOK_9660");
				}
		}
		
		public static string RES_TOK_9661 {
			get {
                    return RC.GetStr("RES_TOK_9661");
				}
		}
		
		public static string RES_TOK_9662 {
			get {
                    return RC.GetStr("RES_TOK_9662");
				}
		}
		
		public static string RES_TOK_9663 {
			get {
                    return RC.GetStr("RES_TOK_9663");
				}
		}
		
		public static string RES_TOK_9664 {
			get {
                    return RC.GetStr("RES_TOK_9664");
				}
		}
		
		public static string RES_TOK_9665 {
			get {
                    return RC.GetStr("RES_TOK_9665");
				}
		}
		
		public static string RES_TOK_9666 {
			get {
                    return RC.GetStr("RES_TOK_9666");
				}
		}
		
		public static string RES_TOK_9667 {
			get {
                    return RC.GetStr("RES_TOK_9667");
				}
		}
		
		public static string RES_TOK_9668 {
			get {
                    return RC.GetStr("RES_TOK_9668");
				}
		}
		
		public static string RES_TOK_9669 {
			get {
                    return RC.GetStr("RES_TOK_9669");
				}
		}
		
		public static string RES_TOK_967 {
			get {
                    return RC.GetStr("RES_TOK_967");
				}
		}
		
		public static string RES_TOK_9670 {
			get {
                    return RC.GetStr("RES_TOK_9670");
				}
		}
		
		public static string RES_TOK_9671 {
			get {
                    return RC.GetStr("RES_TOK_9671");
				}
		}
		
		public static string RES_TOK_9672 {
			get {
                    return RC.GetStr("RES_TOK_9672");
				}
		}
		
		public static string RES_TOK_9673 {
			get {
                    return RC.GetStr("RES_TOK_9673");
				}
		}
		
		public static string RES_TOK_9674 {
			get {
                    return RC.GetStr("RES_TOK_9674");
				}
		}
		
		public static string RES_TOK_9675 {
			get {
                    return RC.GetStr("RES_TOK_9675");
				}
		}
		
		public static string RES_TOK_9676 {
			get {
                    return RC.GetStr("RES_TOK_9676");
				}
		}
		
		public static string RES_TOK_9677 {
			get {
                    return RC.GetStr("RES_TOK_9677");
				}
		}
		
		public static string RES_TOK_9678 {
			get {
                    return RC.GetStr("RES_TOK_9678");
				}
		}
		
		public static string RES_TOK_9679 {
			get {
                    return RC.GetStr("RES_TOK_9679");
				}
		}
		
		public static string RES_TOK_968 {
			get {
                    return RC.GetStr("RES_TOK_968");
				}
		}
		
		public static string RES_TOK_9680 {
			get {
                    return RC.GetStr("RES_TOK_9680");
				}
		}
		
		public static string RES_TOK_9681 {
			get {
                    return RC.GetStr("RES_TOK_9681");
				}
		}
		
		public static string RES_TOK_9682 {
			get {
                    return RC.GetStr("RES_TOK_9682");
				}
		}
		
		public static string RES_TOK_9683 {
			get {
                    return RC.GetStr("RES_TOK_9683");
				}
		}
		
		public static string RES_TOK_9684 {
			get {
                    return RC.GetStr("RES_TOK_9684");
				}
		}
		
		public static string RES_TOK_9685 {
			get {
                    return RC.GetStr("RES_TOK_9685");
				}
		}
		
		public static string RES_TOK_9686 {
			get {
                    return RC.GetStr("RES_TOK_9686");
				}
		}
		
		public static string RES_TOK_9687 {
			get {
                    return RC.GetStr("RES_TOK_9687");
				}
		}
		
		public static string RES_TOK_9688 {
			get {
                    return RC.GetStr("RES_TOK_9688");
				}
		}
		
		public static string RES_TOK_9689 {
			get {
                    return RC.GetStr("RES_TOK_9689");
				}
		}
		
		public static string RES_TOK_969 {
			get {
                    return RC.GetStr("RES_TOK_969");
				}
		}
		
		public static string RES_TOK_9690 {
			get {
                    return RC.GetStr("RES_TOK_9690");
				}
		}
		
		public static string RES_TOK_9691 {
			get {
                    return RC.GetStr("RES_TOK_9691");
				}
		}
		
		public static string RES_TOK_9692 {
			get {
                    return RC.GetStr("RES_TOK_9692");
				}
		}
		
		public static string RES_TOK_9693 {
			get {
                    return RC.GetStr("RES_TOK_9693");
				}
		}
		
		public static string RES_TOK_9694 {
			get {
                    return RC.GetStr("RES_TOK_9694");
				}
		}
		
		public static string RES_TOK_9695 {
			get {
                    return RC.GetStr("RES_TOK_9695");
				}
		}
		
		public static string RES_TOK_9696 {
			get {
                    return RC.GetStr("RES_TOK_9696");
				}
		}
		
		public static string RES_TOK_9697 {
			get {
                    return RC.GetStr("RES_TOK_9697");
				}
		}
		
		public static string RES_TOK_9698 {
			get {
                    return RC.GetStr("RES_TOK_9698");
				}
		}
		
		public static string RES_TOK_9699 {
			get {
                    return RC.GetStr("RES_TOK_9699");
				}
		}
		
		/// <summary>
		/// The second two-digit key. It sorts after "RES_TOK_9699" because '7' is greater than '6'
		/// in the second digit, and before "RES_TOK_970" because it is a prefix of it.
		/// </summary>
		public static string RES_TOK_97 {
			get {
                    return RC.GetStr("RES_TOK_97");
				}
		}
		
		/// <summary>
		/// From here the 97 range repeats the pattern of the 95 and 96 ranges. Each three-digit key
		/// from 970 to 979 comes just before its four-digit family.
		/// </summary>
		public static string RES_TOK_970 {
			get {
                    return RC.GetStr("RES_TOK_970");
				}
		}
		
		public static string RES_TOK_9700 {
			get {
                    return RC.GetStr("RES_TOK_9700");
				}
		}
		
		public static string RES_TOK_9701 {
			get {
                    return RC.GetStr("RES_TOK_9701");
				}
		}
		
		public static string RES_TOK_9702 {
			get {
                    return RC.GetStr("RES_TOK_9702");
				}
		}
		
		public static string RES_TOK_9703 {
			get {
                    return RC.GetStr("RES_TOK_9703");
				}
		}
		
		public static string RES_TOK_9704 {
			get {
                    return RC.GetStr("RES_TOK_9704");
				}
		}
		
		public static string RES_TOK_9705 {
			get {
                    return RC.GetStr("RES_TOK_9705");
				}
		}
		
		public static string RES_TOK_9706 {
			get {
                    return RC.GetStr("RES_TOK_9706");
				}
		}
		
		public static string RES_TOK_9707 {
			get {
                    return RC.GetStr("RES_TOK_9707");
				}
		}
		
		public static string RES_TOK_9708 {
			get {
                    return RC.GetStr("RES_TOK_9708");
				}
		}
		
		public static string RES_TOK_9709 {
			get {
                    return RC.GetStr("RES_TOK_9709");
				}
		}
		
		public static string RES_TOK_971 {
			get {
                    return RC.GetStr("RES_TOK_971");
				}
		}
		
		public static string RES_TOK_9710 {
			get {
                    return RC.GetStr("RES_TOK_9710");
				}
		}
		
		public static string RES_TOK_9711 {
			get {
                    return RC.GetStr("RES_TOK_9711");
				}
		}
		
		public static string RES_TOK_9712 {
			get {
                    return RC.GetStr("RES_TOK_9712");
				}
		}
		
		public static string RES_TOK_9713 {
			get {
                    return RC.GetStr("RES_TOK_9713");
				}
		}
		
		/// <summary>
		/// The third five-digit key, placed directly after its prefix "RES_TOK_9713" and before
		/// "RES_TOK_9714". All three five-digit members end in '0', and only RES_TOK_95900 is a
		/// method.
		/// </summary>
		public static string RES_TOK_97130 {
			get {
                    return RC.GetStr("RES_TOK_97130");
				}
		}
		
		/// <summary>
		/// The four-digit sequence continues normally after the five-digit insertion. A new name
		/// added here would need to be placed by the same ordinal rule to keep the listing
		/// consistent.
		/// </summary>
		public static string RES_TOK_9714 {
			get {
                    return RC.GetStr("RES_TOK_9714");
				}
		}
		
		public static string RES_TOK_9715 {
			get {
                    return RC.GetStr("RES_TOK_9715");
				}
		}
		
		public static string RES_TOK_9716 {
			get {
                    return RC.GetStr("RES_TOK_9716");
				}
		}
		
		public static string RES_TOK_9717 {
			get {
                    return RC.GetStr("RES_TOK_9717");
				}
		}
		
		public static string RES_TOK_9718 {
			get {
                    return RC.GetStr("RES_TOK_9718");
				}
		}
		
		public static string RES_TOK_9719 {
			get {
                    return RC.GetStr("RES_TOK_9719");
				}
		}
		
		public static string RES_TOK_972 {
			get {
                    return RC.GetStr("RES_TOK_972");
				}
		}
		
		public static string RES_TOK_9720 {
			get {
                    return RC.GetStr("RES_TOK_9720");
				}
		}
		
		public static string RES_TOK_9721 {
			get {
                    return RC.GetStr("RES_TOK_9721");
				}
		}
		
		public static string RES_TOK_9722 {
			get {
                    return RC.GetStr("RES_TOK_9722");
				}
		}
		
		public static string RES_TOK_9723 {
			get {
                    return RC.GetStr("RES_TOK_9723");
				}
		}
		
		public static string RES_TOK_9724 {
			get {
                    return RC.GetStr("RES_TOK_9724");
				}
		}
		
		public static string RES_TOK_9725 {
			get {
                    return RC.GetStr("RES_TOK_9725");
				}
		}
		
		public static string RES_TOK_9726 {
			get {
                    return RC.GetStr("RES_TOK_9726");
				}
		}
		
		public static string RES_TOK_9727 {
			get {
                    return RC.GetStr("RES_TOK_9727");
				}
		}
		
		public static string RES_TOK_9728 {
			get {
                    return RC.GetStr("RES_TOK_9728");
				}
		}
		
		public static string RES_TOK_9729 {
			get {
                    return RC.GetStr("RES_TOK_9729");
				}
		}
		
		public static string RES_TOK_973 {
			get {
                    return RC.GetStr("RES_TOK_973");
				}
		}
		
		public static string RES_TOK_9730 {
			get {
                    return RC.GetStr("RES_TOK_9730");
				}
		}
		
		public static string RES_TOK_9731 {
			get {
                    return RC.GetStr("RES_TOK_9731");
				}
		}
		
		public static string RES_TOK_9732 {
			get {
                    return RC.GetStr("RES_TOK_9732");
				}
		}
		
		public static string RES_TOK_9733 {
			get {
                    return RC.GetStr("RES_TOK_9733");
				}
		}
		
		public static string RES_TOK_9734 {
			get {
                    return RC.GetStr("RES_TOK_9734");
				}
		}
		
		public static string RES_TOK_9735 {
			get {
                    return RC.GetStr("RES_TOK_9735");
				}
		}
		
		public static string RES_TOK_9736 {
			get {
                    return RC.GetStr("RES_TOK_9736");
				}
		}
		
		public static string RES_TOK_9737 {
			get {
                    return RC.GetStr("RES_TOK_9737");
				}
		}
		
		public static string RES_TOK_9738 {
			get {
                    return RC.GetStr("RES_TOK_9738");
				}
		}
		
		public static string RES_TOK_9739 {
			get {
                    return RC.GetStr("RES_TOK_9739");
				}
		}
		
		public static string RES_TOK_974 {
			get {
                    return RC.GetStr("RES_TOK_974");
				}
		}
		
		public static string RES_TOK_9740 {
			get {
                    return RC.GetStr("RES_TOK_9740");
				}
		}
		
		public static string RES_TOK_9741 {
			get {
                    return RC.GetStr("RES_TOK_9741");
				}
		}
		
		public static string RES_TOK_9742 {
			get {
                    return RC.GetStr("RES_TOK_9742");
				}
		}
		
		public static string RES_TOK_9743 {
			get {
                    return RC.GetStr("RES_TOK_9743");
				}
		}
		
		public static string RES_TOK_9744 {
			get {
                    return RC.GetStr("RES_TOK_9744");
				}
		}
		
		public static string RES_TOK_9745 {
			get {
                    return RC.GetStr("RES_TOK_9745");
				}
		}
		
		public static string RES_TOK_9746 {
			get {
                    return RC.GetStr("RES_TOK_9746");
				}
		}
		
		public static string RES_TOK_9747 {
			get {
                    return RC.GetStr("RES_TOK_9747");
				}
		}
		
		public static string RES_TOK_9748 {
			get {
                    return RC.GetStr("RES_TOK_9748");
				}
		}
		
		public static string RES_TOK_9749 {
			get {
                    return RC.GetStr("RES_TOK_9749");
				}
		}
		
		public static string RES_TOK_975 {
			get {
                    return RC.GetStr("RES_TOK_975");
				}
		}
		
		public static string RES_TOK_9750 {
			get {
                    return RC.GetStr("RES_TOK_9750");
				}
		}
		
		public static string RES_TOK_9751 {
			get {
                    return RC.GetStr("RES_TOK_9751");
				}
		}
		
		public static string RES_TOK_9752 {
			get {
                    return RC.GetStr("RES_TOK_9752");
				}
		}
		
		public static string RES_TOK_9753 {
			get {
                    return RC.GetStr("RES_TOK_9753");
				}
		}
		
		public static string RES_TOK_9754 {
			get {
                    return RC.GetStr("RES_TOK_9754");
				}
		}
		
		public static string RES_TOK_9755 {
			get {
                    return RC.GetStr("RES_TOK_9755");
				}
		}
		
		public static string RES_TOK_9756 {
			get {
                    return RC.GetStr("RES_TOK_9756");
				}
		}
		
		public static string RES_TOK_9757 {
			get {
                    return RC.GetStr("RES_TOK_9757");
				}
		}
		
		public static string RES_TOK_9758 {
			get {
                    return RC.GetStr("RES_TOK_9758");
				}
		}
		
		public static string RES_TOK_9759 {
			get {
                    return RC.GetStr("RES_TOK_9759");
				}
		}
		
		public static string RES_TOK_976 {
			get {
                    return RC.GetStr("RES_TOK_976");
				}
		}
		
		public static string RES_TOK_9760 {
			get {
                    return RC.GetStr("RES_TOK_9760");
				}
		}
		
		public static string RES_TOK_9761 {
			get {
                    return RC.GetStr("RES_TOK_9761");
				}
		}
		
		public static string RES_TOK_9762 {
			get {
                    return RC.GetStr("RES_TOK_9762");
				}
		}
		
		public static string RES_TOK_9763 {
			get {
                    return RC.GetStr("RES_TOK_9763");
				}
		}
		
		public static string RES_TOK_9764 {
			get {
                    return RC.GetStr("RES_TOK_9764");
				}
		}
		
		public static string RES_TOK_9765 {
			get {
                    return RC.GetStr("RES_TOK_9765");
				}
		}
		
		public static string RES_TOK_9766 {
			get {
                    return RC.GetStr("RES_TOK_9766");
				}
		}
		
		public static string RES_TOK_9767 {
			get {
                    return RC.GetStr("RES_TOK_9767");
				}
		}
		
		public static string RES_TOK_9768 {
			get {
                    return RC.GetStr("RES_TOK_9768");
				}
		}
		
		public static string RES_TOK_9769 {
			get {
                    return RC.GetStr("RES_TOK_9769");
				}
		}
		
		public static string RES_TOK_977 {
			get {
                    return RC.GetStr("RES_TOK_977");
				}
		}
		
		public static string RES_TOK_9770 {
			get {
                    return RC.GetStr("RES_TOK_9770");
				}
		}
		
		public static string RES_TOK_9771 {
			get {
                    return RC.GetStr("RES_TOK_9771");
				}
		}
		
		public static string RES_TOK_9772 {
			get {
                    return RC.GetStr("RES_TOK_9772");
				}
		}
		
		public static string RES_TOK_9773 {
			get {
                    return RC.GetStr("RES_TOK_9773");
				}
		}
		
		public static string RES_TOK_9774 {
			get {
                    return RC.GetStr("RES_TOK_9774");
				}
		}
		
		public static string RES_TOK_9775 {
			get {
                    return RC.GetStr("RES_TOK_9775");
				}
		}
		
		public static string RES_TOK_9776 {
			get {
                    return RC.GetStr("RES_TOK_9776");
				}
		}
		
		public static string RES_TOK_9777 {
			get {
                    return RC.GetStr("RES_TOK_9777");
				}
		}
		
		public static string RES_TOK_9778 {
			get {
                    return RC.GetStr("RES_TOK_9778");
				}
		}
		
		public static string RES_TOK_9779 {
			get {
                    return RC.GetStr("RES_TOK_9779");
				}
		}
		
		public static string RES_TOK_978 {
			get {
                    return RC.GetStr("RES_TOK_978");
				}
		}
		
		public static string RES_TOK_9780 {
			get {
                    return RC.GetStr("RES_TOK_9780");
				}
		}
		
		public static string RES_TOK_9781 {
			get {
                    return RC.GetStr("RES_TOK_9781");
				}
		}
		
		public static string RES_TOK_9782 {
			get {
                    return RC.GetStr("RES_TOK_9782");
				}
		}
		
		public static string RES_TOK_9783 {
			get {
                    return RC.GetStr("RES_TOK_9783");
				}
		}
		
		public static string RES_TOK_9784 {
			get {
                    return RC.GetStr("RES_TOK_9784");
				}
		}
		
		public static string RES_TOK_9785 {
			get {
                    return RC.GetStr("RES_TOK_9785");
				}
		}
		
		public static string RES_TOK_9786 {
			get {
                    return RC.GetStr("RES_TOK_9786");
				}
		}
		
		public static string RES_TOK_9787 {
			get {
                    return RC.GetStr("RES_TOK_9787");
				}
		}
		
		public static string RES_TOK_9788 {
			get {
                    return RC.GetStr("RES_TOK_9788");
				}
		}
		
		public static string RES_TOK_9789 {
			get {
                    return RC.GetStr("RES_TOK_9789");
				}
		}
		
		/// <summary>
		/// "RES_TOK_979" is the last three-digit key in the class and precedes the final four-digit
		/// run, 9790 to 9798.
		/// </summary>
		public static string RES_TOK_979 {
			get {
                    return RC.GetStr("RES_TOK_979");
				}
		}
		
		public static string RES_TOK_9790 {
			get {
                    return RC.GetStr("RES_TOK_9790");
				}
		}
		
		public static string RES_TOK_9791 {
			get {
                    return RC.GetStr("RES_TOK_9791");
				}
		}
		
		public static string RES_TOK_9792 {
			get {
                    return RC.GetStr("RES_TOK_9792");
				}
		}
		
		public static string RES_TOK_9793 {
			get {
                    return RC.GetStr("RES_TOK_9793");
				}
		}
		
		public static string RES_TOK_9794 {
			get {
                    return RC.GetStr("RES_TOK_9794");
				}
		}
		
		public static string RES_TOK_9795 {
			get {
                    return RC.GetStr("RES_TOK_9795");
				}
		}
		
		public static string RES_TOK_9796 {
			get {
                    return RC.GetStr("RES_TOK_9796");
				}
		}
		
		public static string RES_TOK_9797 {
			get {
                    return RC.GetStr("RES_TOK_9797");
				}
		}
		
		/// <summary>
		/// The last member in ordinal order. Under that order, a hypothetical "RES_TOK_9799" would
		/// follow it directly, while "RES_TOK_980" would also come after it, since '8' is greater
		/// than '7' in the second digit.
		/// </summary>
		public static string RES_TOK_9798 {
			get {
                    // Like every getter in RS, it performs a single forwarding call and adds no
                    // behaviour of its own. Any failure or unexpected return value comes from
                    // RC.GetStr, not from this class.
                    return RC.GetStr("RES_TOK_9798");
				}
		}
	}
}
