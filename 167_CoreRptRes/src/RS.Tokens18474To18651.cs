/*
 * Exposes text resources as static members of the class RS, each forwarding its own name as a
 * lookup key to RC.GetStr and returning whatever that call gives back. Most members are read-only
 * properties with no input. Three are methods that pack their arguments into an object array and
 * pass it along with the key. Nothing is cached or shared between members, so every read repeats
 * the lookup. Members are listed in ordinal string order of their names rather than numeric order,
 * which is why shorter tokens such as 1848, 185 and 186 sit among the five-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal must stay identical to the property name, because nothing ties the two
        /// together. The compiler checks neither, so renaming one without the other makes the
        /// getter ask RC for a different entry than its name suggests. Every getter below follows
        /// this same one-line pattern.
        /// </summary>
        [NotNull] public static string RES_TOK_18474 { get { return RC.GetStr("RES_TOK_18474"); } }

        /// <summary>
        /// The getter calls RC.GetStr on each access and keeps no copy. A caller that reads the
        /// property twice triggers two separate lookups, and whether both return equal strings
        /// depends on RC, not on this code. Copy the value into a local when it must stay fixed
        /// across several uses.
        /// </summary>
        [NotNull] public static string RES_TOK_18475 { get { return RC.GetStr("RES_TOK_18475"); } }

        [NotNull] public static string RES_TOK_18476 { get { return RC.GetStr("RES_TOK_18476"); } }

        [NotNull] public static string RES_TOK_18477 { get { return RC.GetStr("RES_TOK_18477"); } }

        [NotNull] public static string RES_TOK_18478 { get { return RC.GetStr("RES_TOK_18478"); } }

        [NotNull] public static string RES_TOK_18479 { get { return RC.GetStr("RES_TOK_18479"); } }

        /// <summary>
        /// This name sits between 18479 and 18480 because names are compared character by
        /// character. "1848" and "18480" match in their first four characters, so the shorter
        /// string sorts first. "18479" differs at the fourth character, and '7' is less than '8',
        /// so it sorts earlier still. New entries should be placed by the same rule.
        /// </summary>
        [NotNull] public static string RES_TOK_1848 { get { return RC.GetStr("RES_TOK_1848"); } }

        [NotNull] public static string RES_TOK_18480 { get { return RC.GetStr("RES_TOK_18480"); } }

        [NotNull] public static string RES_TOK_18481 { get { return RC.GetStr("RES_TOK_18481"); } }

        [NotNull] public static string RES_TOK_18482 { get { return RC.GetStr("RES_TOK_18482"); } }

        [NotNull] public static string RES_TOK_18483 { get { return RC.GetStr("RES_TOK_18483"); } }

        [NotNull] public static string RES_TOK_18484 { get { return RC.GetStr("RES_TOK_18484"); } }

        [NotNull] public static string RES_TOK_18485 { get { return RC.GetStr("RES_TOK_18485"); } }

        [NotNull] public static string RES_TOK_18486 { get { return RC.GetStr("RES_TOK_18486"); } }

        [NotNull] public static string RES_TOK_18487 { get { return RC.GetStr("RES_TOK_18487"); } }

        [NotNull] public static string RES_TOK_18488 { get { return RC.GetStr("RES_TOK_18488"); } }

        [NotNull] public static string RES_TOK_18489 { get { return RC.GetStr("RES_TOK_18489"); } }

        /// <summary>
        /// [NotNull] annotates the returned string for callers. The getter makes no null check of
        /// its own and returns the result of RC.GetStr unchanged.
        /// </summary>
        [NotNull] public static string RES_TOK_1849 { get { return RC.GetStr("RES_TOK_1849"); } }

        [NotNull] public static string RES_TOK_18490 { get { return RC.GetStr("RES_TOK_18490"); } }

        [NotNull] public static string RES_TOK_18491 { get { return RC.GetStr("RES_TOK_18491"); } }

        [NotNull] public static string RES_TOK_18492 { get { return RC.GetStr("RES_TOK_18492"); } }

        [NotNull] public static string RES_TOK_18493 { get { return RC.GetStr("RES_TOK_18493"); } }

        [NotNull] public static string RES_TOK_18494 { get { return RC.GetStr("RES_TOK_18494"); } }

        [NotNull] public static string RES_TOK_18495 { get { return RC.GetStr("RES_TOK_18495"); } }

        [NotNull] public static string RES_TOK_18496 { get { return RC.GetStr("RES_TOK_18496"); } }

        [NotNull] public static string RES_TOK_18497 { get { return RC.GetStr("RES_TOK_18497"); } }

        [NotNull] public static string RES_TOK_18498 { get { return RC.GetStr("RES_TOK_18498"); } }

        [NotNull] public static string RES_TOK_18499 { get { return RC.GetStr("RES_TOK_18499"); } }

        /// <summary>
        /// A three-digit token, traced with the same ordering rule. Comparing "185" with "18499",
        /// the third characters are '5' and '4', so 18499 comes first. "185" is a prefix of "1850",
        /// so it comes before every name that begins with 1850.
        /// </summary>
        [NotNull] public static string RES_TOK_185 { get { return RC.GetStr("RES_TOK_185"); } }

        /// <summary>
        /// Follows 185 by the prefix rule and precedes 18500 for the same reason. The run of 1850x
        /// names therefore starts only after this entry.
        /// </summary>
        [NotNull] public static string RES_TOK_1850 { get { return RC.GetStr("RES_TOK_1850"); } }

        [NotNull] public static string RES_TOK_18500 { get { return RC.GetStr("RES_TOK_18500"); } }

        [NotNull] public static string RES_TOK_18501 { get { return RC.GetStr("RES_TOK_18501"); } }

        [NotNull] public static string RES_TOK_18502 { get { return RC.GetStr("RES_TOK_18502"); } }

        [NotNull] public static string RES_TOK_18503 { get { return RC.GetStr("RES_TOK_18503"); } }

        [NotNull] public static string RES_TOK_18504 { get { return RC.GetStr("RES_TOK_18504"); } }

        [NotNull] public static string RES_TOK_18505 { get { return RC.GetStr("RES_TOK_18505"); } }

        [NotNull] public static string RES_TOK_18506 { get { return RC.GetStr("RES_TOK_18506"); } }

        [NotNull] public static string RES_TOK_18507 { get { return RC.GetStr("RES_TOK_18507"); } }

        [NotNull] public static string RES_TOK_18508 { get { return RC.GetStr("RES_TOK_18508"); } }

        [NotNull] public static string RES_TOK_18509 { get { return RC.GetStr("RES_TOK_18509"); } }

        [NotNull] public static string RES_TOK_1851 { get { return RC.GetStr("RES_TOK_1851"); } }

        [NotNull] public static string RES_TOK_18510 { get { return RC.GetStr("RES_TOK_18510"); } }

        [NotNull] public static string RES_TOK_18511 { get { return RC.GetStr("RES_TOK_18511"); } }

        [NotNull] public static string RES_TOK_18512 { get { return RC.GetStr("RES_TOK_18512"); } }

        [NotNull] public static string RES_TOK_18513 { get { return RC.GetStr("RES_TOK_18513"); } }

        [NotNull] public static string RES_TOK_18514 { get { return RC.GetStr("RES_TOK_18514"); } }

        [NotNull] public static string RES_TOK_18515 { get { return RC.GetStr("RES_TOK_18515"); } }

        [NotNull] public static string RES_TOK_18516 { get { return RC.GetStr("RES_TOK_18516"); } }

        [NotNull] public static string RES_TOK_18517 { get { return RC.GetStr("RES_TOK_18517"); } }

        [NotNull] public static string RES_TOK_18518 { get { return RC.GetStr("RES_TOK_18518"); } }

        [NotNull] public static string RES_TOK_18519 { get { return RC.GetStr("RES_TOK_18519"); } }

        [NotNull] public static string RES_TOK_1852 { get { return RC.GetStr("RES_TOK_1852"); } }

        [NotNull] public static string RES_TOK_18520 { get { return RC.GetStr("RES_TOK_18520"); } }

        [NotNull] public static string RES_TOK_18521 { get { return RC.GetStr("RES_TOK_18521"); } }

        [NotNull] public static string RES_TOK_18522 { get { return RC.GetStr("RES_TOK_18522"); } }

        [NotNull] public static string RES_TOK_18523 { get { return RC.GetStr("RES_TOK_18523"); } }

        [NotNull] public static string RES_TOK_18524 { get { return RC.GetStr("RES_TOK_18524"); } }

        [NotNull] public static string RES_TOK_18525 { get { return RC.GetStr("RES_TOK_18525"); } }

        [NotNull] public static string RES_TOK_18526 { get { return RC.GetStr("RES_TOK_18526"); } }

        [NotNull] public static string RES_TOK_18527 { get { return RC.GetStr("RES_TOK_18527"); } }

        [NotNull] public static string RES_TOK_18528 { get { return RC.GetStr("RES_TOK_18528"); } }

        [NotNull] public static string RES_TOK_18529 { get { return RC.GetStr("RES_TOK_18529"); } }

        [NotNull] public static string RES_TOK_1853 { get { return RC.GetStr("RES_TOK_1853"); } }

        [NotNull] public static string RES_TOK_18530 { get { return RC.GetStr("RES_TOK_18530"); } }

        [NotNull] public static string RES_TOK_18531 { get { return RC.GetStr("RES_TOK_18531"); } }

        [NotNull] public static string RES_TOK_18532 { get { return RC.GetStr("RES_TOK_18532"); } }

        [NotNull] public static string RES_TOK_18533 { get { return RC.GetStr("RES_TOK_18533"); } }

        [NotNull] public static string RES_TOK_18534 { get { return RC.GetStr("RES_TOK_18534"); } }

        [NotNull] public static string RES_TOK_18535 { get { return RC.GetStr("RES_TOK_18535"); } }

        [NotNull] public static string RES_TOK_18536 { get { return RC.GetStr("RES_TOK_18536"); } }

        [NotNull] public static string RES_TOK_18537 { get { return RC.GetStr("RES_TOK_18537"); } }

        [NotNull] public static string RES_TOK_18538 { get { return RC.GetStr("RES_TOK_18538"); } }

        [NotNull] public static string RES_TOK_18539 { get { return RC.GetStr("RES_TOK_18539"); } }

        /// <summary>
        /// From here on the pattern repeats: each five-digit name ending in 9 is followed by the
        /// next four-digit name. For example, 18539 is followed by 1854 and then 18540, because
        /// "1854" is a prefix of "18540".
        /// </summary>
        [NotNull] public static string RES_TOK_1854 { get { return RC.GetStr("RES_TOK_1854"); } }

        [NotNull] public static string RES_TOK_18540 { get { return RC.GetStr("RES_TOK_18540"); } }

        [NotNull] public static string RES_TOK_18541 { get { return RC.GetStr("RES_TOK_18541"); } }

        [NotNull] public static string RES_TOK_18542 { get { return RC.GetStr("RES_TOK_18542"); } }

        [NotNull] public static string RES_TOK_18543 { get { return RC.GetStr("RES_TOK_18543"); } }

        [NotNull] public static string RES_TOK_18544 { get { return RC.GetStr("RES_TOK_18544"); } }

        [NotNull] public static string RES_TOK_18545 { get { return RC.GetStr("RES_TOK_18545"); } }

        [NotNull] public static string RES_TOK_18546 { get { return RC.GetStr("RES_TOK_18546"); } }

        [NotNull] public static string RES_TOK_18547 { get { return RC.GetStr("RES_TOK_18547"); } }

        [NotNull] public static string RES_TOK_18548 { get { return RC.GetStr("RES_TOK_18548"); } }

        [NotNull] public static string RES_TOK_18549 { get { return RC.GetStr("RES_TOK_18549"); } }

        [NotNull] public static string RES_TOK_1855 { get { return RC.GetStr("RES_TOK_1855"); } }

        [NotNull] public static string RES_TOK_18550 { get { return RC.GetStr("RES_TOK_18550"); } }

        [NotNull] public static string RES_TOK_18551 { get { return RC.GetStr("RES_TOK_18551"); } }

        [NotNull] public static string RES_TOK_18552 { get { return RC.GetStr("RES_TOK_18552"); } }

        [NotNull] public static string RES_TOK_18553 { get { return RC.GetStr("RES_TOK_18553"); } }

        [NotNull] public static string RES_TOK_18554 { get { return RC.GetStr("RES_TOK_18554"); } }

        [NotNull] public static string RES_TOK_18555 { get { return RC.GetStr("RES_TOK_18555"); } }

        [NotNull] public static string RES_TOK_18556 { get { return RC.GetStr("RES_TOK_18556"); } }

        [NotNull] public static string RES_TOK_18557 { get { return RC.GetStr("RES_TOK_18557"); } }

        [NotNull] public static string RES_TOK_18558 { get { return RC.GetStr("RES_TOK_18558"); } }

        [NotNull] public static string RES_TOK_18559 { get { return RC.GetStr("RES_TOK_18559"); } }

        [NotNull] public static string RES_TOK_1856 { get { return RC.GetStr("RES_TOK_1856"); } }

        [NotNull] public static string RES_TOK_18560 { get { return RC.GetStr("RES_TOK_18560"); } }

        [NotNull] public static string RES_TOK_18561 { get { return RC.GetStr("RES_TOK_18561"); } }

        [NotNull] public static string RES_TOK_18562 { get { return RC.GetStr("RES_TOK_18562"); } }

        [NotNull] public static string RES_TOK_18563 { get { return RC.GetStr("RES_TOK_18563"); } }

        [NotNull] public static string RES_TOK_18564 { get { return RC.GetStr("RES_TOK_18564"); } }

        [NotNull] public static string RES_TOK_18565 { get { return RC.GetStr("RES_TOK_18565"); } }

        [NotNull] public static string RES_TOK_18566 { get { return RC.GetStr("RES_TOK_18566"); } }

        [NotNull] public static string RES_TOK_18567 { get { return RC.GetStr("RES_TOK_18567"); } }

        [NotNull] public static string RES_TOK_18568 { get { return RC.GetStr("RES_TOK_18568"); } }

        [NotNull] public static string RES_TOK_18569 { get { return RC.GetStr("RES_TOK_18569"); } }

        [NotNull] public static string RES_TOK_1857 { get { return RC.GetStr("RES_TOK_1857"); } }

        [NotNull] public static string RES_TOK_18570 { get { return RC.GetStr("RES_TOK_18570"); } }

        [NotNull] public static string RES_TOK_18571 { get { return RC.GetStr("RES_TOK_18571"); } }

        [NotNull] public static string RES_TOK_18572 { get { return RC.GetStr("RES_TOK_18572"); } }

        [NotNull] public static string RES_TOK_18573 { get { return RC.GetStr("RES_TOK_18573"); } }

        [NotNull] public static string RES_TOK_18574 { get { return RC.GetStr("RES_TOK_18574"); } }

        [NotNull] public static string RES_TOK_18575 { get { return RC.GetStr("RES_TOK_18575"); } }

        [NotNull] public static string RES_TOK_18576 { get { return RC.GetStr("RES_TOK_18576"); } }

        [NotNull] public static string RES_TOK_18577 { get { return RC.GetStr("RES_TOK_18577"); } }

        [NotNull] public static string RES_TOK_18578 { get { return RC.GetStr("RES_TOK_18578"); } }

        [NotNull] public static string RES_TOK_18579 { get { return RC.GetStr("RES_TOK_18579"); } }

        [NotNull] public static string RES_TOK_1858 { get { return RC.GetStr("RES_TOK_1858"); } }

        [NotNull] public static string RES_TOK_18580 { get { return RC.GetStr("RES_TOK_18580"); } }

        [NotNull] public static string RES_TOK_18581 { get { return RC.GetStr("RES_TOK_18581"); } }

        [NotNull] public static string RES_TOK_18582 { get { return RC.GetStr("RES_TOK_18582"); } }

        [NotNull] public static string RES_TOK_18583 { get { return RC.GetStr("RES_TOK_18583"); } }

        [NotNull] public static string RES_TOK_18584 { get { return RC.GetStr("RES_TOK_18584"); } }

        [NotNull] public static string RES_TOK_18585 { get { return RC.GetStr("RES_TOK_18585"); } }

        [NotNull] public static string RES_TOK_18586 { get { return RC.GetStr("RES_TOK_18586"); } }

        [NotNull] public static string RES_TOK_18587 { get { return RC.GetStr("RES_TOK_18587"); } }

        [NotNull] public static string RES_TOK_18588 { get { return RC.GetStr("RES_TOK_18588"); } }

        [NotNull] public static string RES_TOK_18589 { get { return RC.GetStr("RES_TOK_18589"); } }

        [NotNull] public static string RES_TOK_1859 { get { return RC.GetStr("RES_TOK_1859"); } }

        [NotNull] public static string RES_TOK_18590 { get { return RC.GetStr("RES_TOK_18590"); } }

        [NotNull] public static string RES_TOK_18591 { get { return RC.GetStr("RES_TOK_18591"); } }

        [NotNull] public static string RES_TOK_18592 { get { return RC.GetStr("RES_TOK_18592"); } }

        [NotNull] public static string RES_TOK_18593 { get { return RC.GetStr("RES_TOK_18593"); } }

        [NotNull] public static string RES_TOK_18594 { get { return RC.GetStr("RES_TOK_18594"); } }

        [NotNull] public static string RES_TOK_18595 { get { return RC.GetStr("RES_TOK_18595"); } }

        [NotNull] public static string RES_TOK_18596 { get { return RC.GetStr("RES_TOK_18596"); } }

        [NotNull] public static string RES_TOK_18597 { get { return RC.GetStr("RES_TOK_18597"); } }

        [NotNull] public static string RES_TOK_18598 { get { return RC.GetStr("RES_TOK_18598"); } }

        [NotNull] public static string RES_TOK_18599 { get { return RC.GetStr("RES_TOK_18599"); } }

        /// <summary>
        /// Marks the point where the third digit of the token changes from 5 to 6. Entries above
        /// start with 185, and entries below start with 186.
        /// </summary>
        [NotNull] public static string RES_TOK_186 { get { return RC.GetStr("RES_TOK_186"); } }

        [NotNull] public static string RES_TOK_1860 { get { return RC.GetStr("RES_TOK_1860"); } }

        [NotNull] public static string RES_TOK_18600 { get { return RC.GetStr("RES_TOK_18600"); } }

        [NotNull] public static string RES_TOK_18601 { get { return RC.GetStr("RES_TOK_18601"); } }

        [NotNull] public static string RES_TOK_18602 { get { return RC.GetStr("RES_TOK_18602"); } }

        [NotNull] public static string RES_TOK_18603 { get { return RC.GetStr("RES_TOK_18603"); } }

        [NotNull] public static string RES_TOK_18604 { get { return RC.GetStr("RES_TOK_18604"); } }

        [NotNull] public static string RES_TOK_18605 { get { return RC.GetStr("RES_TOK_18605"); } }

        [NotNull] public static string RES_TOK_18606 { get { return RC.GetStr("RES_TOK_18606"); } }

        [NotNull] public static string RES_TOK_18607 { get { return RC.GetStr("RES_TOK_18607"); } }

        /// <summary>
        /// Unlike the properties, this member is a method because its lookup takes two values. arg0
        /// goes to index 0 and arg1 to index 1 of a new array handed to RC.GetStr together with the
        /// key. Swapping the parameters swaps their positions in the array, so their order must
        /// match what the stored entry expects. Both are marked [NotNull], but they are passed on
        /// here without any check.
        /// </summary>
        [NotNull] public static string RES_TOK_18608([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("RES_TOK_18608", new object[] { arg0, arg1 }); }

        /// <summary>
        /// Takes a single value, placed at index 0 of a one-element array. A fresh array is
        /// allocated on every call, so nothing is shared between calls.
        /// </summary>
        [NotNull] public static string RES_TOK_18609([NotNull] object arg0) { return RC.GetStr("RES_TOK_18609", new object[] { arg0 }); }

        /// <summary>
        /// Back to the property form right after the two methods. Methods and properties share one
        /// ordering, so parameterised members are not grouped separately.
        /// </summary>
        [NotNull] public static string RES_TOK_1861 { get { return RC.GetStr("RES_TOK_1861"); } }

        [NotNull] public static string RES_TOK_18610 { get { return RC.GetStr("RES_TOK_18610"); } }

        [NotNull] public static string RES_TOK_18611 { get { return RC.GetStr("RES_TOK_18611"); } }

        [NotNull] public static string RES_TOK_18612 { get { return RC.GetStr("RES_TOK_18612"); } }

        [NotNull] public static string RES_TOK_18613 { get { return RC.GetStr("RES_TOK_18613"); } }

        [NotNull] public static string RES_TOK_18614 { get { return RC.GetStr("RES_TOK_18614"); } }

        /// <summary>
        /// The only parameterised member in the 1861x run. Turning it into a property would drop
        /// the argument array, and every caller that passes arg0 would stop compiling.
        /// </summary>
        [NotNull] public static string RES_TOK_18615([NotNull] object arg0) { return RC.GetStr("RES_TOK_18615", new object[] { arg0 }); }

        /// <summary>
        /// A plain property again. If its stored entry ever starts expecting a value, it must
        /// become a method like the one above, because a property getter cannot receive arguments.
        /// </summary>
        [NotNull] public static string RES_TOK_18616 { get { return RC.GetStr("RES_TOK_18616"); } }

        [NotNull] public static string RES_TOK_18617 { get { return RC.GetStr("RES_TOK_18617"); } }

        [NotNull] public static string RES_TOK_18618 { get { return RC.GetStr("RES_TOK_18618"); } }

        [NotNull] public static string RES_TOK_18619 { get { return RC.GetStr("RES_TOK_18619"); } }

        [NotNull] public static string RES_TOK_1862 { get { return RC.GetStr("RES_TOK_1862"); } }

        [NotNull] public static string RES_TOK_18620 { get { return RC.GetStr("RES_TOK_18620"); } }

        [NotNull] public static string RES_TOK_18621 { get { return RC.GetStr("RES_TOK_18621"); } }

        [NotNull] public static string RES_TOK_18622 { get { return RC.GetStr("RES_TOK_18622"); } }

        [NotNull] public static string RES_TOK_18623 { get { return RC.GetStr("RES_TOK_18623"); } }

        [NotNull] public static string RES_TOK_18624 { get { return RC.GetStr("RES_TOK_18624"); } }

        [NotNull] public static string RES_TOK_18625 { get { return RC.GetStr("RES_TOK_18625"); } }

        [NotNull] public static string RES_TOK_18626 { get { return RC.GetStr("RES_TOK_18626"); } }

        [NotNull] public static string RES_TOK_18627 { get { return RC.GetStr("RES_TOK_18627"); } }

        [NotNull] public static string RES_TOK_18628 { get { return RC.GetStr("RES_TOK_18628"); } }

        [NotNull] public static string RES_TOK_18629 { get { return RC.GetStr("RES_TOK_18629"); } }

        [NotNull] public static string RES_TOK_1863 { get { return RC.GetStr("RES_TOK_1863"); } }

        [NotNull] public static string RES_TOK_18630 { get { return RC.GetStr("RES_TOK_18630"); } }

        [NotNull] public static string RES_TOK_18631 { get { return RC.GetStr("RES_TOK_18631"); } }

        [NotNull] public static string RES_TOK_18632 { get { return RC.GetStr("RES_TOK_18632"); } }

        [NotNull] public static string RES_TOK_18633 { get { return RC.GetStr("RES_TOK_18633"); } }

        [NotNull] public static string RES_TOK_18634 { get { return RC.GetStr("RES_TOK_18634"); } }

        [NotNull] public static string RES_TOK_18635 { get { return RC.GetStr("RES_TOK_18635"); } }

        [NotNull] public static string RES_TOK_18636 { get { return RC.GetStr("RES_TOK_18636"); } }

        [NotNull] public static string RES_TOK_18637 { get { return RC.GetStr("RES_TOK_18637"); } }

        [NotNull] public static string RES_TOK_18638 { get { return RC.GetStr("RES_TOK_18638"); } }

        [NotNull] public static string RES_TOK_18639 { get { return RC.GetStr("RES_TOK_18639"); } }

        [NotNull] public static string RES_TOK_1864 { get { return RC.GetStr("RES_TOK_1864"); } }

        [NotNull] public static string RES_TOK_18640 { get { return RC.GetStr("RES_TOK_18640"); } }

        [NotNull] public static string RES_TOK_18641 { get { return RC.GetStr("RES_TOK_18641"); } }

        [NotNull] public static string RES_TOK_18642 { get { return RC.GetStr("RES_TOK_18642"); } }

        [NotNull] public static string RES_TOK_18643 { get { return RC.GetStr("RES_TOK_18643"); } }

        [NotNull] public static string RES_TOK_18644 { get { return RC.GetStr("RES_TOK_18644"); } }

        [NotNull] public static string RES_TOK_18645 { get { return RC.GetStr("RES_TOK_18645"); } }

        [NotNull] public static string RES_TOK_18646 { get { return RC.GetStr("RES_TOK_18646"); } }

        [NotNull] public static string RES_TOK_18647 { get { return RC.GetStr("RES_TOK_18647"); } }

        [NotNull] public static string RES_TOK_18648 { get { return RC.GetStr("RES_TOK_18648"); } }

        [NotNull] public static string RES_TOK_18649 { get { return RC.GetStr("RES_TOK_18649"); } }

        /// <summary>
        /// Same prefix rule as 1854: "1865" is shorter than "18650" and matches it in its first
        /// four characters, so it precedes the final two entries.
        /// </summary>
        [NotNull] public static string RES_TOK_1865 { get { return RC.GetStr("RES_TOK_1865"); } }

        [NotNull] public static string RES_TOK_18650 { get { return RC.GetStr("RES_TOK_18650"); } }

        /// <summary>
        /// A new member added after this one keeps the ordinal order only if its name sorts above
        /// "RES_TOK_18651". RES_TOK_18652 would qualify, and so would RES_TOK_1866, because '6' is
        /// greater than '5' at the fourth character. RES_TOK_18649x would not, since it sorts
        /// before 1865.
        /// </summary>
        [NotNull] public static string RES_TOK_18651 { get { return RC.GetStr("RES_TOK_18651"); } }
    }
}
