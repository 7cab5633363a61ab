/*
 * Exposes a run of named text entries as read-only static string properties on RS. Each getter
 * passes its own name, written as a string literal, to RC.GetStr and returns whatever that call
 * yields. All 201 getters have the same one-line body, and none holds a field or shares state with
 * another, so they can be read in any order and any number of times. Members are ordered by
 * comparing key strings character by character, not by numeric value. That is why short keys such
 * as RES_TOK_1255 and RES_TOK_126 sit between longer ones.
 */
namespace Core.Rpt.Res {
    using Core.Sys;

    public static partial class RS {
        /// <summary>
        /// RES_TOK_12541 opens the run and shows the shape every member below repeats: a [NotNull]
        /// annotation, a static string property and a get accessor with no setter. RS is a static
        /// class, so callers read this as RS.RES_TOK_12541 and never through an instance, and the
        /// language rejects any instance member added to it. No declaration in RS stores the
        /// returned string, so no read depends on an earlier read having happened first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_12541 {
            // Only a get accessor is declared, so assigning to the property is a compile error.
            // The body runs again on every read rather than once at startup. The value a caller
            // sees can therefore differ between reads only if RC.GetStr returns something
            // different for the same key.
            get {
                // The key is a string literal that spells the property name exactly, here
                // "RES_TOK_12541". The compiler does not link the two: renaming the property
                // leaves the literal unchanged, and a mistyped literal still compiles and reads a
                // different key. An edit to either side must be copied to the other by hand.
                // Nothing here catches an exception thrown by RC.GetStr, so it reaches whoever
                // read the property.
                return RC.GetStr("RES_TOK_12541");
            }
        }

        [NotNull]
        public static string RES_TOK_12542 {
            get {
                return RC.GetStr("RES_TOK_12542");
            }
        }

        [NotNull]
        public static string RES_TOK_12543 {
            get {
                return RC.GetStr("RES_TOK_12543");
            }
        }

        [NotNull]
        public static string RES_TOK_12544 {
            get {
                return RC.GetStr("RES_TOK_12544");
            }
        }

        [NotNull]
        public static string RES_TOK_12545 {
            get {
                return RC.GetStr("RES_TOK_12545");
            }
        }

        [NotNull]
        public static string RES_TOK_12546 {
            get {
                return RC.GetStr("RES_TOK_12546");
            }
        }

        [NotNull]
        public static string RES_TOK_12547 {
            get {
                return RC.GetStr("RES_TOK_12547");
            }
        }

        [NotNull]
        public static string RES_TOK_12548 {
            get {
                return RC.GetStr("RES_TOK_12548");
            }
        }

        [NotNull]
        public static string RES_TOK_12549 {
            get {
                return RC.GetStr("RES_TOK_12549");
            }
        }

        /// <summary>
        /// RES_TOK_1255 sits between RES_TOK_12549 and RES_TOK_12550 because of how the key strings
        /// compare. Against "12549", the first three characters match and then '5' is greater than
        /// '4', so "1255" comes after it. Against "12550", "1255" matches all four leading
        /// characters and is shorter, so it comes before it. Placing a new member by numeric value
        /// would break this order without breaking compilation.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1255 {
            get {
                // The four-digit key here and the five-digit key of RES_TOK_12550 differ only by a
                // trailing zero, yet they name separate entries. Dropping or adding one digit in a
                // literal while editing silently switches which entry is read, and no compile
                // error flags it.
                return RC.GetStr("RES_TOK_1255");
            }
        }

        /// <summary>
        /// The five-digit keys run unbroken from 12541 to 12721, which is 181 members. Alongside
        /// them are 18 four-digit keys from 1255 to 1272 and the two three-digit keys 126 and 127,
        /// for 201 properties in all.
        /// </summary>
        [NotNull]
        public static string RES_TOK_12550 {
            get {
                return RC.GetStr("RES_TOK_12550");
            }
        }

        [NotNull]
        public static string RES_TOK_12551 {
            get {
                return RC.GetStr("RES_TOK_12551");
            }
        }

        [NotNull]
        public static string RES_TOK_12552 {
            get {
                return RC.GetStr("RES_TOK_12552");
            }
        }

        [NotNull]
        public static string RES_TOK_12553 {
            get {
                return RC.GetStr("RES_TOK_12553");
            }
        }

        [NotNull]
        public static string RES_TOK_12554 {
            get {
                return RC.GetStr("RES_TOK_12554");
            }
        }

        [NotNull]
        public static string RES_TOK_12555 {
            get {
                return RC.GetStr("RES_TOK_12555");
            }
        }

        [NotNull]
        public static string RES_TOK_12556 {
            get {
                return RC.GetStr("RES_TOK_12556");
            }
        }

        [NotNull]
        public static string RES_TOK_12557 {
            get {
                return RC.GetStr("RES_TOK_12557");
            }
        }

        [NotNull]
        public static string RES_TOK_12558 {
            get {
                return RC.GetStr("RES_TOK_12558");
            }
        }

        [NotNull]
        public static string RES_TOK_12559 {
            get {
                return RC.GetStr("RES_TOK_12559");
            }
        }

        /// <summary>
        /// The prefix rule repeats every ten keys. After RES_TOK_12559, the next string in order is
        /// "1256", which is a prefix of "12560". So RES_TOK_1256 goes here and RES_TOK_12560
        /// follows directly, even though 1256 is numerically far below both neighbours.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1256 {
            get {
                return RC.GetStr("RES_TOK_1256");
            }
        }

        [NotNull]
        public static string RES_TOK_12560 {
            get {
                return RC.GetStr("RES_TOK_12560");
            }
        }

        [NotNull]
        public static string RES_TOK_12561 {
            get {
                return RC.GetStr("RES_TOK_12561");
            }
        }

        [NotNull]
        public static string RES_TOK_12562 {
            get {
                return RC.GetStr("RES_TOK_12562");
            }
        }

        [NotNull]
        public static string RES_TOK_12563 {
            get {
                return RC.GetStr("RES_TOK_12563");
            }
        }

        [NotNull]
        public static string RES_TOK_12564 {
            get {
                return RC.GetStr("RES_TOK_12564");
            }
        }

        [NotNull]
        public static string RES_TOK_12565 {
            get {
                return RC.GetStr("RES_TOK_12565");
            }
        }

        [NotNull]
        public static string RES_TOK_12566 {
            get {
                return RC.GetStr("RES_TOK_12566");
            }
        }

        [NotNull]
        public static string RES_TOK_12567 {
            get {
                return RC.GetStr("RES_TOK_12567");
            }
        }

        [NotNull]
        public static string RES_TOK_12568 {
            get {
                return RC.GetStr("RES_TOK_12568");
            }
        }

        [NotNull]
        public static string RES_TOK_12569 {
            get {
                return RC.GetStr("RES_TOK_12569");
            }
        }

        /// <summary>
        /// "1257" sorts after "12569" because its fourth character '7' is greater than '6'. It
        /// sorts before "12570" because it is that key's prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1257 {
            get {
                return RC.GetStr("RES_TOK_1257");
            }
        }

        [NotNull]
        public static string RES_TOK_12570 {
            get {
                return RC.GetStr("RES_TOK_12570");
            }
        }

        [NotNull]
        public static string RES_TOK_12571 {
            get {
                return RC.GetStr("RES_TOK_12571");
            }
        }

        [NotNull]
        public static string RES_TOK_12572 {
            get {
                return RC.GetStr("RES_TOK_12572");
            }
        }

        [NotNull]
        public static string RES_TOK_12573 {
            get {
                return RC.GetStr("RES_TOK_12573");
            }
        }

        [NotNull]
        public static string RES_TOK_12574 {
            get {
                return RC.GetStr("RES_TOK_12574");
            }
        }

        [NotNull]
        public static string RES_TOK_12575 {
            get {
                return RC.GetStr("RES_TOK_12575");
            }
        }

        [NotNull]
        public static string RES_TOK_12576 {
            get {
                return RC.GetStr("RES_TOK_12576");
            }
        }

        [NotNull]
        public static string RES_TOK_12577 {
            get {
                return RC.GetStr("RES_TOK_12577");
            }
        }

        [NotNull]
        public static string RES_TOK_12578 {
            get {
                return RC.GetStr("RES_TOK_12578");
            }
        }

        [NotNull]
        public static string RES_TOK_12579 {
            get {
                return RC.GetStr("RES_TOK_12579");
            }
        }

        /// <summary>
        /// To find a member by its key, scan in string order. All keys that begin with "1258" sit
        /// together: RES_TOK_1258 first, then RES_TOK_12580 through RES_TOK_12589, and only then
        /// RES_TOK_1259.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1258 {
            get {
                return RC.GetStr("RES_TOK_1258");
            }
        }

        [NotNull]
        public static string RES_TOK_12580 {
            get {
                return RC.GetStr("RES_TOK_12580");
            }
        }

        [NotNull]
        public static string RES_TOK_12581 {
            get {
                return RC.GetStr("RES_TOK_12581");
            }
        }

        [NotNull]
        public static string RES_TOK_12582 {
            get {
                return RC.GetStr("RES_TOK_12582");
            }
        }

        [NotNull]
        public static string RES_TOK_12583 {
            get {
                return RC.GetStr("RES_TOK_12583");
            }
        }

        [NotNull]
        public static string RES_TOK_12584 {
            get {
                return RC.GetStr("RES_TOK_12584");
            }
        }

        [NotNull]
        public static string RES_TOK_12585 {
            get {
                return RC.GetStr("RES_TOK_12585");
            }
        }

        [NotNull]
        public static string RES_TOK_12586 {
            get {
                return RC.GetStr("RES_TOK_12586");
            }
        }

        [NotNull]
        public static string RES_TOK_12587 {
            get {
                return RC.GetStr("RES_TOK_12587");
            }
        }

        [NotNull]
        public static string RES_TOK_12588 {
            get {
                return RC.GetStr("RES_TOK_12588");
            }
        }

        [NotNull]
        public static string RES_TOK_12589 {
            get {
                return RC.GetStr("RES_TOK_12589");
            }
        }

        [NotNull]
        public static string RES_TOK_1259 {
            get {
                return RC.GetStr("RES_TOK_1259");
            }
        }

        [NotNull]
        public static string RES_TOK_12590 {
            get {
                return RC.GetStr("RES_TOK_12590");
            }
        }

        [NotNull]
        public static string RES_TOK_12591 {
            get {
                return RC.GetStr("RES_TOK_12591");
            }
        }

        [NotNull]
        public static string RES_TOK_12592 {
            get {
                return RC.GetStr("RES_TOK_12592");
            }
        }

        [NotNull]
        public static string RES_TOK_12593 {
            get {
                return RC.GetStr("RES_TOK_12593");
            }
        }

        [NotNull]
        public static string RES_TOK_12594 {
            get {
                return RC.GetStr("RES_TOK_12594");
            }
        }

        [NotNull]
        public static string RES_TOK_12595 {
            get {
                return RC.GetStr("RES_TOK_12595");
            }
        }

        [NotNull]
        public static string RES_TOK_12596 {
            get {
                return RC.GetStr("RES_TOK_12596");
            }
        }

        [NotNull]
        public static string RES_TOK_12597 {
            get {
                return RC.GetStr("RES_TOK_12597");
            }
        }

        [NotNull]
        public static string RES_TOK_12598 {
            get {
                return RC.GetStr("RES_TOK_12598");
            }
        }

        [NotNull]
        public static string RES_TOK_12599 {
            get {
                return RC.GetStr("RES_TOK_12599");
            }
        }

        /// <summary>
        /// RES_TOK_126 is the first three-digit key in the run. "12599" and "126" agree on "12",
        /// and then '5' is less than '6', so "12599" comes first. "126" is a prefix of "1260", so
        /// it comes before that. Hence the order 12599, 126, 1260, 12600 seen here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_126 {
            get {
                // Each read is a fresh call to RC.GetStr. Code that uses RES_TOK_126 many times in
                // a loop repeats the lookup on every pass. Holding the result in a local variable
                // keeps a single value for the whole loop.
                return RC.GetStr("RES_TOK_126");
            }
        }

        /// <summary>
        /// RES_TOK_1260 shows three levels of prefix at once: "126" is a prefix of "1260", which is
        /// a prefix of "12600". The three properties therefore appear in order of length, and
        /// RES_TOK_12601 then continues the five-digit run.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1260 {
            get {
                return RC.GetStr("RES_TOK_1260");
            }
        }

        [NotNull]
        public static string RES_TOK_12600 {
            get {
                return RC.GetStr("RES_TOK_12600");
            }
        }

        [NotNull]
        public static string RES_TOK_12601 {
            get {
                return RC.GetStr("RES_TOK_12601");
            }
        }

        [NotNull]
        public static string RES_TOK_12602 {
            get {
                return RC.GetStr("RES_TOK_12602");
            }
        }

        [NotNull]
        public static string RES_TOK_12603 {
            get {
                return RC.GetStr("RES_TOK_12603");
            }
        }

        [NotNull]
        public static string RES_TOK_12604 {
            get {
                return RC.GetStr("RES_TOK_12604");
            }
        }

        [NotNull]
        public static string RES_TOK_12605 {
            get {
                return RC.GetStr("RES_TOK_12605");
            }
        }

        [NotNull]
        public static string RES_TOK_12606 {
            get {
                return RC.GetStr("RES_TOK_12606");
            }
        }

        [NotNull]
        public static string RES_TOK_12607 {
            get {
                return RC.GetStr("RES_TOK_12607");
            }
        }

        [NotNull]
        public static string RES_TOK_12608 {
            get {
                return RC.GetStr("RES_TOK_12608");
            }
        }

        [NotNull]
        public static string RES_TOK_12609 {
            get {
                return RC.GetStr("RES_TOK_12609");
            }
        }

        [NotNull]
        public static string RES_TOK_1261 {
            get {
                return RC.GetStr("RES_TOK_1261");
            }
        }

        [NotNull]
        public static string RES_TOK_12610 {
            get {
                return RC.GetStr("RES_TOK_12610");
            }
        }

        [NotNull]
        public static string RES_TOK_12611 {
            get {
                return RC.GetStr("RES_TOK_12611");
            }
        }

        [NotNull]
        public static string RES_TOK_12612 {
            get {
                return RC.GetStr("RES_TOK_12612");
            }
        }

        [NotNull]
        public static string RES_TOK_12613 {
            get {
                return RC.GetStr("RES_TOK_12613");
            }
        }

        [NotNull]
        public static string RES_TOK_12614 {
            get {
                return RC.GetStr("RES_TOK_12614");
            }
        }

        [NotNull]
        public static string RES_TOK_12615 {
            get {
                return RC.GetStr("RES_TOK_12615");
            }
        }

        [NotNull]
        public static string RES_TOK_12616 {
            get {
                return RC.GetStr("RES_TOK_12616");
            }
        }

        [NotNull]
        public static string RES_TOK_12617 {
            get {
                return RC.GetStr("RES_TOK_12617");
            }
        }

        [NotNull]
        public static string RES_TOK_12618 {
            get {
                return RC.GetStr("RES_TOK_12618");
            }
        }

        [NotNull]
        public static string RES_TOK_12619 {
            get {
                return RC.GetStr("RES_TOK_12619");
            }
        }

        /// <summary>
        /// No getter in RS writes to any field. Concurrent reads of RES_TOK_1262 or its siblings
        /// therefore contend on nothing declared in RS, and whatever happens under concurrency
        /// depends on RC.GetStr alone.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1262 {
            get {
                return RC.GetStr("RES_TOK_1262");
            }
        }

        [NotNull]
        public static string RES_TOK_12620 {
            get {
                return RC.GetStr("RES_TOK_12620");
            }
        }

        [NotNull]
        public static string RES_TOK_12621 {
            get {
                return RC.GetStr("RES_TOK_12621");
            }
        }

        [NotNull]
        public static string RES_TOK_12622 {
            get {
                return RC.GetStr("RES_TOK_12622");
            }
        }

        [NotNull]
        public static string RES_TOK_12623 {
            get {
                return RC.GetStr("RES_TOK_12623");
            }
        }

        [NotNull]
        public static string RES_TOK_12624 {
            get {
                return RC.GetStr("RES_TOK_12624");
            }
        }

        [NotNull]
        public static string RES_TOK_12625 {
            get {
                return RC.GetStr("RES_TOK_12625");
            }
        }

        [NotNull]
        public static string RES_TOK_12626 {
            get {
                return RC.GetStr("RES_TOK_12626");
            }
        }

        [NotNull]
        public static string RES_TOK_12627 {
            get {
                return RC.GetStr("RES_TOK_12627");
            }
        }

        [NotNull]
        public static string RES_TOK_12628 {
            get {
                return RC.GetStr("RES_TOK_12628");
            }
        }

        [NotNull]
        public static string RES_TOK_12629 {
            get {
                return RC.GetStr("RES_TOK_12629");
            }
        }

        [NotNull]
        public static string RES_TOK_1263 {
            get {
                return RC.GetStr("RES_TOK_1263");
            }
        }

        [NotNull]
        public static string RES_TOK_12630 {
            get {
                return RC.GetStr("RES_TOK_12630");
            }
        }

        [NotNull]
        public static string RES_TOK_12631 {
            get {
                return RC.GetStr("RES_TOK_12631");
            }
        }

        [NotNull]
        public static string RES_TOK_12632 {
            get {
                return RC.GetStr("RES_TOK_12632");
            }
        }

        [NotNull]
        public static string RES_TOK_12633 {
            get {
                return RC.GetStr("RES_TOK_12633");
            }
        }

        [NotNull]
        public static string RES_TOK_12634 {
            get {
                return RC.GetStr("RES_TOK_12634");
            }
        }

        [NotNull]
        public static string RES_TOK_12635 {
            get {
                return RC.GetStr("RES_TOK_12635");
            }
        }

        [NotNull]
        public static string RES_TOK_12636 {
            get {
                return RC.GetStr("RES_TOK_12636");
            }
        }

        [NotNull]
        public static string RES_TOK_12637 {
            get {
                return RC.GetStr("RES_TOK_12637");
            }
        }

        [NotNull]
        public static string RES_TOK_12638 {
            get {
                return RC.GetStr("RES_TOK_12638");
            }
        }

        [NotNull]
        public static string RES_TOK_12639 {
            get {
                return RC.GetStr("RES_TOK_12639");
            }
        }

        /// <summary>
        /// The [NotNull] annotation is declared on the property, and the getter returns RC.GetStr's
        /// result as received. Whatever the annotation promises for RES_TOK_1264 rests on how that
        /// call behaves for this key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1264 {
            get {
                return RC.GetStr("RES_TOK_1264");
            }
        }

        [NotNull]
        public static string RES_TOK_12640 {
            get {
                return RC.GetStr("RES_TOK_12640");
            }
        }

        [NotNull]
        public static string RES_TOK_12641 {
            get {
                return RC.GetStr("RES_TOK_12641");
            }
        }

        [NotNull]
        public static string RES_TOK_12642 {
            get {
                return RC.GetStr("RES_TOK_12642");
            }
        }

        [NotNull]
        public static string RES_TOK_12643 {
            get {
                return RC.GetStr("RES_TOK_12643");
            }
        }

        [NotNull]
        public static string RES_TOK_12644 {
            get {
                return RC.GetStr("RES_TOK_12644");
            }
        }

        [NotNull]
        public static string RES_TOK_12645 {
            get {
                return RC.GetStr("RES_TOK_12645");
            }
        }

        [NotNull]
        public static string RES_TOK_12646 {
            get {
                return RC.GetStr("RES_TOK_12646");
            }
        }

        [NotNull]
        public static string RES_TOK_12647 {
            get {
                return RC.GetStr("RES_TOK_12647");
            }
        }

        [NotNull]
        public static string RES_TOK_12648 {
            get {
                return RC.GetStr("RES_TOK_12648");
            }
        }

        [NotNull]
        public static string RES_TOK_12649 {
            get {
                return RC.GetStr("RES_TOK_12649");
            }
        }

        /// <summary>
        /// Every member is public, so renaming or removing RES_TOK_1265 breaks each caller at
        /// compile time. Changing only the literal keeps every caller compiling but changes the
        /// text those callers receive, which no build step reports.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1265 {
            get {
                return RC.GetStr("RES_TOK_1265");
            }
        }

        [NotNull]
        public static string RES_TOK_12650 {
            get {
                return RC.GetStr("RES_TOK_12650");
            }
        }

        [NotNull]
        public static string RES_TOK_12651 {
            get {
                return RC.GetStr("RES_TOK_12651");
            }
        }

        [NotNull]
        public static string RES_TOK_12652 {
            get {
                return RC.GetStr("RES_TOK_12652");
            }
        }

        [NotNull]
        public static string RES_TOK_12653 {
            get {
                return RC.GetStr("RES_TOK_12653");
            }
        }

        [NotNull]
        public static string RES_TOK_12654 {
            get {
                return RC.GetStr("RES_TOK_12654");
            }
        }

        [NotNull]
        public static string RES_TOK_12655 {
            get {
                return RC.GetStr("RES_TOK_12655");
            }
        }

        [NotNull]
        public static string RES_TOK_12656 {
            get {
                return RC.GetStr("RES_TOK_12656");
            }
        }

        [NotNull]
        public static string RES_TOK_12657 {
            get {
                return RC.GetStr("RES_TOK_12657");
            }
        }

        [NotNull]
        public static string RES_TOK_12658 {
            get {
                return RC.GetStr("RES_TOK_12658");
            }
        }

        [NotNull]
        public static string RES_TOK_12659 {
            get {
                return RC.GetStr("RES_TOK_12659");
            }
        }

        [NotNull]
        public static string RES_TOK_1266 {
            get {
                return RC.GetStr("RES_TOK_1266");
            }
        }

        [NotNull]
        public static string RES_TOK_12660 {
            get {
                return RC.GetStr("RES_TOK_12660");
            }
        }

        [NotNull]
        public static string RES_TOK_12661 {
            get {
                return RC.GetStr("RES_TOK_12661");
            }
        }

        [NotNull]
        public static string RES_TOK_12662 {
            get {
                return RC.GetStr("RES_TOK_12662");
            }
        }

        [NotNull]
        public static string RES_TOK_12663 {
            get {
                return RC.GetStr("RES_TOK_12663");
            }
        }

        [NotNull]
        public static string RES_TOK_12664 {
            get {
                return RC.GetStr("RES_TOK_12664");
            }
        }

        [NotNull]
        public static string RES_TOK_12665 {
            get {
                return RC.GetStr("RES_TOK_12665");
            }
        }

        [NotNull]
        public static string RES_TOK_12666 {
            get {
                return RC.GetStr("RES_TOK_12666");
            }
        }

        [NotNull]
        public static string RES_TOK_12667 {
            get {
                return RC.GetStr("RES_TOK_12667");
            }
        }

        [NotNull]
        public static string RES_TOK_12668 {
            get {
                return RC.GetStr("RES_TOK_12668");
            }
        }

        [NotNull]
        public static string RES_TOK_12669 {
            get {
                return RC.GetStr("RES_TOK_12669");
            }
        }

        /// <summary>
        /// Members do not depend on one another. RES_TOK_1267 can be read before, after or without
        /// RES_TOK_12669 or RES_TOK_12670, because no getter sets up anything another getter needs.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1267 {
            get {
                return RC.GetStr("RES_TOK_1267");
            }
        }

        [NotNull]
        public static string RES_TOK_12670 {
            get {
                return RC.GetStr("RES_TOK_12670");
            }
        }

        [NotNull]
        public static string RES_TOK_12671 {
            get {
                return RC.GetStr("RES_TOK_12671");
            }
        }

        [NotNull]
        public static string RES_TOK_12672 {
            get {
                return RC.GetStr("RES_TOK_12672");
            }
        }

        [NotNull]
        public static string RES_TOK_12673 {
            get {
                return RC.GetStr("RES_TOK_12673");
            }
        }

        [NotNull]
        public static string RES_TOK_12674 {
            get {
                return RC.GetStr("RES_TOK_12674");
            }
        }

        [NotNull]
        public static string RES_TOK_12675 {
            get {
                return RC.GetStr("RES_TOK_12675");
            }
        }

        [NotNull]
        public static string RES_TOK_12676 {
            get {
                return RC.GetStr("RES_TOK_12676");
            }
        }

        [NotNull]
        public static string RES_TOK_12677 {
            get {
                return RC.GetStr("RES_TOK_12677");
            }
        }

        [NotNull]
        public static string RES_TOK_12678 {
            get {
                return RC.GetStr("RES_TOK_12678");
            }
        }

        [NotNull]
        public static string RES_TOK_12679 {
            get {
                return RC.GetStr("RES_TOK_12679");
            }
        }

        /// <summary>
        /// Each key is a separate member rather than an entry in a table. A caller that only learns
        /// a key at run time cannot reach RES_TOK_1268 through RS by name without reflection. RS
        /// serves call sites that spell the property in source.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1268 {
            get {
                return RC.GetStr("RES_TOK_1268");
            }
        }

        [NotNull]
        public static string RES_TOK_12680 {
            get {
                return RC.GetStr("RES_TOK_12680");
            }
        }

        [NotNull]
        public static string RES_TOK_12681 {
            get {
                return RC.GetStr("RES_TOK_12681");
            }
        }

        [NotNull]
        public static string RES_TOK_12682 {
            get {
                return RC.GetStr("RES_TOK_12682");
            }
        }

        [NotNull]
        public static string RES_TOK_12683 {
            get {
                return RC.GetStr("RES_TOK_12683");
            }
        }

        [NotNull]
        public static string RES_TOK_12684 {
            get {
                return RC.GetStr("RES_TOK_12684");
            }
        }

        [NotNull]
        public static string RES_TOK_12685 {
            get {
                return RC.GetStr("RES_TOK_12685");
            }
        }

        [NotNull]
        public static string RES_TOK_12686 {
            get {
                return RC.GetStr("RES_TOK_12686");
            }
        }

        [NotNull]
        public static string RES_TOK_12687 {
            get {
                return RC.GetStr("RES_TOK_12687");
            }
        }

        [NotNull]
        public static string RES_TOK_12688 {
            get {
                return RC.GetStr("RES_TOK_12688");
            }
        }

        [NotNull]
        public static string RES_TOK_12689 {
            get {
                return RC.GetStr("RES_TOK_12689");
            }
        }

        /// <summary>
        /// "1269" sorts after "12689" because '9' is greater than '8' in the fourth place, and
        /// RES_TOK_12690 follows it as its one-digit extension. The keys 12691 to 12699 then close
        /// the "1269" group before RES_TOK_127.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1269 {
            get {
                return RC.GetStr("RES_TOK_1269");
            }
        }

        [NotNull]
        public static string RES_TOK_12690 {
            get {
                return RC.GetStr("RES_TOK_12690");
            }
        }

        [NotNull]
        public static string RES_TOK_12691 {
            get {
                return RC.GetStr("RES_TOK_12691");
            }
        }

        [NotNull]
        public static string RES_TOK_12692 {
            get {
                return RC.GetStr("RES_TOK_12692");
            }
        }

        [NotNull]
        public static string RES_TOK_12693 {
            get {
                return RC.GetStr("RES_TOK_12693");
            }
        }

        [NotNull]
        public static string RES_TOK_12694 {
            get {
                return RC.GetStr("RES_TOK_12694");
            }
        }

        [NotNull]
        public static string RES_TOK_12695 {
            get {
                return RC.GetStr("RES_TOK_12695");
            }
        }

        [NotNull]
        public static string RES_TOK_12696 {
            get {
                return RC.GetStr("RES_TOK_12696");
            }
        }

        [NotNull]
        public static string RES_TOK_12697 {
            get {
                return RC.GetStr("RES_TOK_12697");
            }
        }

        [NotNull]
        public static string RES_TOK_12698 {
            get {
                return RC.GetStr("RES_TOK_12698");
            }
        }

        [NotNull]
        public static string RES_TOK_12699 {
            get {
                return RC.GetStr("RES_TOK_12699");
            }
        }

        /// <summary>
        /// RES_TOK_127 is the second three-digit key. "12699" precedes it because '6' is less than
        /// '7' at the third character, and "127" precedes "1270" because it is that key's prefix.
        /// This is the same rule that placed RES_TOK_126 after RES_TOK_12599.
        /// </summary>
        [NotNull]
        public static string RES_TOK_127 {
            get {
                return RC.GetStr("RES_TOK_127");
            }
        }

        /// <summary>
        /// "127", "1270" and "12700" nest as prefixes in the same way as the 126 group. They appear
        /// in that order, and RES_TOK_12701 then resumes the five-digit sequence.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1270 {
            get {
                return RC.GetStr("RES_TOK_1270");
            }
        }

        /// <summary>
        /// Property names must be unique within RS, so adding a second RES_TOK_12700, or repeating
        /// any name, fails to compile. Two differently named properties that pass the same literal,
        /// however, would both compile and both return the same entry.
        /// </summary>
        [NotNull]
        public static string RES_TOK_12700 {
            get {
                return RC.GetStr("RES_TOK_12700");
            }
        }

        [NotNull]
        public static string RES_TOK_12701 {
            get {
                return RC.GetStr("RES_TOK_12701");
            }
        }

        [NotNull]
        public static string RES_TOK_12702 {
            get {
                return RC.GetStr("RES_TOK_12702");
            }
        }

        [NotNull]
        public static string RES_TOK_12703 {
            get {
                return RC.GetStr("RES_TOK_12703");
            }
        }

        [NotNull]
        public static string RES_TOK_12704 {
            get {
                return RC.GetStr("RES_TOK_12704");
            }
        }

        [NotNull]
        public static string RES_TOK_12705 {
            get {
                return RC.GetStr("RES_TOK_12705");
            }
        }

        [NotNull]
        public static string RES_TOK_12706 {
            get {
                return RC.GetStr("RES_TOK_12706");
            }
        }

        [NotNull]
        public static string RES_TOK_12707 {
            get {
                return RC.GetStr("RES_TOK_12707");
            }
        }

        [NotNull]
        public static string RES_TOK_12708 {
            get {
                return RC.GetStr("RES_TOK_12708");
            }
        }

        [NotNull]
        public static string RES_TOK_12709 {
            get {
                return RC.GetStr("RES_TOK_12709");
            }
        }

        [NotNull]
        public static string RES_TOK_1271 {
            get {
                return RC.GetStr("RES_TOK_1271");
            }
        }

        [NotNull]
        public static string RES_TOK_12710 {
            get {
                return RC.GetStr("RES_TOK_12710");
            }
        }

        [NotNull]
        public static string RES_TOK_12711 {
            get {
                return RC.GetStr("RES_TOK_12711");
            }
        }

        [NotNull]
        public static string RES_TOK_12712 {
            get {
                return RC.GetStr("RES_TOK_12712");
            }
        }

        [NotNull]
        public static string RES_TOK_12713 {
            get {
                return RC.GetStr("RES_TOK_12713");
            }
        }

        [NotNull]
        public static string RES_TOK_12714 {
            get {
                return RC.GetStr("RES_TOK_12714");
            }
        }

        [NotNull]
        public static string RES_TOK_12715 {
            get {
                return RC.GetStr("RES_TOK_12715");
            }
        }

        [NotNull]
        public static string RES_TOK_12716 {
            get {
                return RC.GetStr("RES_TOK_12716");
            }
        }

        [NotNull]
        public static string RES_TOK_12717 {
            get {
                return RC.GetStr("RES_TOK_12717");
            }
        }

        [NotNull]
        public static string RES_TOK_12718 {
            get {
                return RC.GetStr("RES_TOK_12718");
            }
        }

        [NotNull]
        public static string RES_TOK_12719 {
            get {
                return RC.GetStr("RES_TOK_12719");
            }
        }

        /// <summary>
        /// RES_TOK_1272 is the last four-digit key placed here. "12719" and "1272" match on "127",
        /// and then '1' is less than '2', so this member follows RES_TOK_12719 and comes before
        /// RES_TOK_12720, its one-digit extension.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1272 {
            get {
                return RC.GetStr("RES_TOK_1272");
            }
        }

        [NotNull]
        public static string RES_TOK_12720 {
            get {
                return RC.GetStr("RES_TOK_12720");
            }
        }

        /// <summary>
        /// RES_TOK_12721 is the final member and the highest five-digit key. A new RES_TOK_12722
        /// would follow it in string order. A new three- or four-digit key would be placed by the
        /// prefix comparisons traced at RES_TOK_1255 and RES_TOK_126.
        /// </summary>
        [NotNull]
        public static string RES_TOK_12721 {
            get {
                // The literal here must stay identical to the property name, "RES_TOK_12721". That
                // exact match is what lets a reader tell, from the property name alone, which
                // entry RC.GetStr is asked for.
                return RC.GetStr("RES_TOK_12721");
            }
        }
    }
}
