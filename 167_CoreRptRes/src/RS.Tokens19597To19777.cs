/*
 * Exposes a block of string-valued static properties on RS, each a getter that passes its own
 * property name as a string literal to RC.GetStr and returns that call's result unchanged. Nothing
 * is stored in the class, so each read makes a fresh call and returns whatever RC.GetStr gives at
 * that moment. No call order among the properties is needed. The 201 members cover the consecutive
 * keys RES_TOK_19597 through RES_TOK_19777 plus twenty shorter keys, RES_TOK_196, RES_TOK_197 and
 * RES_TOK_1960 through RES_TOK_1977. All of them are ordered by character-by-character comparison
 * of their names rather than by numeric value.
 */
using Core.Sys;

namespace Core.Rpt.Res {
	
	public static partial class RS {
		/// <summary>
		/// The string literal in each getter must match the property name character for character.
		/// A mismatch would still compile and would quietly return the value for a different key,
		/// so check both when adding or renaming an entry. The [NotNull] mark is an annotation on
		/// the declaration only. This getter does no null check of its own and hands back whatever
		/// RC.GetStr returns.
		/// </summary>
		[NotNull] public static string RES_TOK_19597 { get { return RC.GetStr("RES_TOK_19597"); } }
		[NotNull] public static string RES_TOK_19598 { get { return RC.GetStr("RES_TOK_19598"); } }
		[NotNull] public static string RES_TOK_19599 { get { return RC.GetStr("RES_TOK_19599"); } }
		/// <summary>
		/// RES_TOK_196 sits here because names are compared one character at a time. After the
		/// shared prefix RES_TOK_19, the digit 6 is greater than the 5 of the 1959x keys, so every
		/// 1959x key comes first. As a prefix of RES_TOK_19600, the shorter RES_TOK_196 then sorts
		/// before it. Keep this rule when inserting a key, or a reader scanning the list will not
		/// find it where expected.
		/// </summary>
		[NotNull] public static string RES_TOK_196 { get { return RC.GetStr("RES_TOK_196"); } }
		/// <summary>
		/// RES_TOK_1960 precedes RES_TOK_19600 for the same prefix reason. Each of the four-digit
		/// keys 1960 through 1969 opens the run of five-digit keys that share its first four
		/// digits.
		/// </summary>
		[NotNull] public static string RES_TOK_1960 { get { return RC.GetStr("RES_TOK_1960"); } }
		[NotNull] public static string RES_TOK_19600 { get { return RC.GetStr("RES_TOK_19600"); } }
		[NotNull] public static string RES_TOK_19601 { get { return RC.GetStr("RES_TOK_19601"); } }
		[NotNull] public static string RES_TOK_19602 { get { return RC.GetStr("RES_TOK_19602"); } }
		[NotNull] public static string RES_TOK_19603 { get { return RC.GetStr("RES_TOK_19603"); } }
		[NotNull] public static string RES_TOK_19604 { get { return RC.GetStr("RES_TOK_19604"); } }
		[NotNull] public static string RES_TOK_19605 { get { return RC.GetStr("RES_TOK_19605"); } }
		[NotNull] public static string RES_TOK_19606 { get { return RC.GetStr("RES_TOK_19606"); } }
		[NotNull] public static string RES_TOK_19607 { get { return RC.GetStr("RES_TOK_19607"); } }
		[NotNull] public static string RES_TOK_19608 { get { return RC.GetStr("RES_TOK_19608"); } }
		[NotNull] public static string RES_TOK_19609 { get { return RC.GetStr("RES_TOK_19609"); } }
		/// <summary>
		/// For example, RES_TOK_1961 lands between RES_TOK_19609 and RES_TOK_19610. At the fourth
		/// digit, 0 is less than 1, so 19609 comes first. Against 19610, the shorter string 1961 is
		/// a prefix and wins.
		/// </summary>
		[NotNull] public static string RES_TOK_1961 { get { return RC.GetStr("RES_TOK_1961"); } }
		[NotNull] public static string RES_TOK_19610 { get { return RC.GetStr("RES_TOK_19610"); } }
		[NotNull] public static string RES_TOK_19611 { get { return RC.GetStr("RES_TOK_19611"); } }
		[NotNull] public static string RES_TOK_19612 { get { return RC.GetStr("RES_TOK_19612"); } }
		[NotNull] public static string RES_TOK_19613 { get { return RC.GetStr("RES_TOK_19613"); } }
		[NotNull] public static string RES_TOK_19614 { get { return RC.GetStr("RES_TOK_19614"); } }
		[NotNull] public static string RES_TOK_19615 { get { return RC.GetStr("RES_TOK_19615"); } }
		[NotNull] public static string RES_TOK_19616 { get { return RC.GetStr("RES_TOK_19616"); } }
		[NotNull] public static string RES_TOK_19617 { get { return RC.GetStr("RES_TOK_19617"); } }
		[NotNull] public static string RES_TOK_19618 { get { return RC.GetStr("RES_TOK_19618"); } }
		[NotNull] public static string RES_TOK_19619 { get { return RC.GetStr("RES_TOK_19619"); } }
		[NotNull] public static string RES_TOK_1962 { get { return RC.GetStr("RES_TOK_1962"); } }
		[NotNull] public static string RES_TOK_19620 { get { return RC.GetStr("RES_TOK_19620"); } }
		[NotNull] public static string RES_TOK_19621 { get { return RC.GetStr("RES_TOK_19621"); } }
		[NotNull] public static string RES_TOK_19622 { get { return RC.GetStr("RES_TOK_19622"); } }
		[NotNull] public static string RES_TOK_19623 { get { return RC.GetStr("RES_TOK_19623"); } }
		[NotNull] public static string RES_TOK_19624 { get { return RC.GetStr("RES_TOK_19624"); } }
		[NotNull] public static string RES_TOK_19625 { get { return RC.GetStr("RES_TOK_19625"); } }
		[NotNull] public static string RES_TOK_19626 { get { return RC.GetStr("RES_TOK_19626"); } }
		[NotNull] public static string RES_TOK_19627 { get { return RC.GetStr("RES_TOK_19627"); } }
		[NotNull] public static string RES_TOK_19628 { get { return RC.GetStr("RES_TOK_19628"); } }
		[NotNull] public static string RES_TOK_19629 { get { return RC.GetStr("RES_TOK_19629"); } }
		[NotNull] public static string RES_TOK_1963 { get { return RC.GetStr("RES_TOK_1963"); } }
		[NotNull] public static string RES_TOK_19630 { get { return RC.GetStr("RES_TOK_19630"); } }
		[NotNull] public static string RES_TOK_19631 { get { return RC.GetStr("RES_TOK_19631"); } }
		[NotNull] public static string RES_TOK_19632 { get { return RC.GetStr("RES_TOK_19632"); } }
		[NotNull] public static string RES_TOK_19633 { get { return RC.GetStr("RES_TOK_19633"); } }
		[NotNull] public static string RES_TOK_19634 { get { return RC.GetStr("RES_TOK_19634"); } }
		[NotNull] public static string RES_TOK_19635 { get { return RC.GetStr("RES_TOK_19635"); } }
		[NotNull] public static string RES_TOK_19636 { get { return RC.GetStr("RES_TOK_19636"); } }
		[NotNull] public static string RES_TOK_19637 { get { return RC.GetStr("RES_TOK_19637"); } }
		[NotNull] public static string RES_TOK_19638 { get { return RC.GetStr("RES_TOK_19638"); } }
		[NotNull] public static string RES_TOK_19639 { get { return RC.GetStr("RES_TOK_19639"); } }
		[NotNull] public static string RES_TOK_1964 { get { return RC.GetStr("RES_TOK_1964"); } }
		[NotNull] public static string RES_TOK_19640 { get { return RC.GetStr("RES_TOK_19640"); } }
		[NotNull] public static string RES_TOK_19641 { get { return RC.GetStr("RES_TOK_19641"); } }
		[NotNull] public static string RES_TOK_19642 { get { return RC.GetStr("RES_TOK_19642"); } }
		[NotNull] public static string RES_TOK_19643 { get { return RC.GetStr("RES_TOK_19643"); } }
		[NotNull] public static string RES_TOK_19644 { get { return RC.GetStr("RES_TOK_19644"); } }
		[NotNull] public static string RES_TOK_19645 { get { return RC.GetStr("RES_TOK_19645"); } }
		[NotNull] public static string RES_TOK_19646 { get { return RC.GetStr("RES_TOK_19646"); } }
		[NotNull] public static string RES_TOK_19647 { get { return RC.GetStr("RES_TOK_19647"); } }
		[NotNull] public static string RES_TOK_19648 { get { return RC.GetStr("RES_TOK_19648"); } }
		[NotNull] public static string RES_TOK_19649 { get { return RC.GetStr("RES_TOK_19649"); } }
		[NotNull] public static string RES_TOK_1965 { get { return RC.GetStr("RES_TOK_1965"); } }
		[NotNull] public static string RES_TOK_19650 { get { return RC.GetStr("RES_TOK_19650"); } }
		[NotNull] public static string RES_TOK_19651 { get { return RC.GetStr("RES_TOK_19651"); } }
		[NotNull] public static string RES_TOK_19652 { get { return RC.GetStr("RES_TOK_19652"); } }
		[NotNull] public static string RES_TOK_19653 { get { return RC.GetStr("RES_TOK_19653"); } }
		[NotNull] public static string RES_TOK_19654 { get { return RC.GetStr("RES_TOK_19654"); } }
		[NotNull] public static string RES_TOK_19655 { get { return RC.GetStr("RES_TOK_19655"); } }
		[NotNull] public static string RES_TOK_19656 { get { return RC.GetStr("RES_TOK_19656"); } }
		[NotNull] public static string RES_TOK_19657 { get { return RC.GetStr("RES_TOK_19657"); } }
		[NotNull] public static string RES_TOK_19658 { get { return RC.GetStr("RES_TOK_19658"); } }
		[NotNull] public static string RES_TOK_19659 { get { return RC.GetStr("RES_TOK_19659"); } }
		[NotNull] public static string RES_TOK_1966 { get { return RC.GetStr("RES_TOK_1966"); } }
		[NotNull] public static string RES_TOK_19660 { get { return RC.GetStr("RES_TOK_19660"); } }
		[NotNull] public static string RES_TOK_19661 { get { return RC.GetStr("RES_TOK_19661"); } }
		[NotNull] public static string RES_TOK_19662 { get { return RC.GetStr("RES_TOK_19662"); } }
		[NotNull] public static string RES_TOK_19663 { get { return RC.GetStr("RES_TOK_19663"); } }
		[NotNull] public static string RES_TOK_19664 { get { return RC.GetStr("RES_TOK_19664"); } }
		[NotNull] public static string RES_TOK_19665 { get { return RC.GetStr("RES_TOK_19665"); } }
		[NotNull] public static string RES_TOK_19666 { get { return RC.GetStr("RES_TOK_19666"); } }
		[NotNull] public static string RES_TOK_19667 { get { return RC.GetStr("RES_TOK_19667"); } }
		[NotNull] public static string RES_TOK_19668 { get { return RC.GetStr("RES_TOK_19668"); } }
		[NotNull] public static string RES_TOK_19669 { get { return RC.GetStr("RES_TOK_19669"); } }
		[NotNull] public static string RES_TOK_1967 { get { return RC.GetStr("RES_TOK_1967"); } }
		[NotNull] public static string RES_TOK_19670 { get { return RC.GetStr("RES_TOK_19670"); } }
		[NotNull] public static string RES_TOK_19671 { get { return RC.GetStr("RES_TOK_19671"); } }
		[NotNull] public static string RES_TOK_19672 { get { return RC.GetStr("RES_TOK_19672"); } }
		[NotNull] public static string RES_TOK_19673 { get { return RC.GetStr("RES_TOK_19673"); } }
		[NotNull] public static string RES_TOK_19674 { get { return RC.GetStr("RES_TOK_19674"); } }
		[NotNull] public static string RES_TOK_19675 { get { return RC.GetStr("RES_TOK_19675"); } }
		[NotNull] public static string RES_TOK_19676 { get { return RC.GetStr("RES_TOK_19676"); } }
		[NotNull] public static string RES_TOK_19677 { get { return RC.GetStr("RES_TOK_19677"); } }
		[NotNull] public static string RES_TOK_19678 { get { return RC.GetStr("RES_TOK_19678"); } }
		[NotNull] public static string RES_TOK_19679 { get { return RC.GetStr("RES_TOK_19679"); } }
		[NotNull] public static string RES_TOK_1968 { get { return RC.GetStr("RES_TOK_1968"); } }
		[NotNull] public static string RES_TOK_19680 { get { return RC.GetStr("RES_TOK_19680"); } }
		[NotNull] public static string RES_TOK_19681 { get { return RC.GetStr("RES_TOK_19681"); } }
		[NotNull] public static string RES_TOK_19682 { get { return RC.GetStr("RES_TOK_19682"); } }
		[NotNull] public static string RES_TOK_19683 { get { return RC.GetStr("RES_TOK_19683"); } }
		[NotNull] public static string RES_TOK_19684 { get { return RC.GetStr("RES_TOK_19684"); } }
		[NotNull] public static string RES_TOK_19685 { get { return RC.GetStr("RES_TOK_19685"); } }
		[NotNull] public static string RES_TOK_19686 { get { return RC.GetStr("RES_TOK_19686"); } }
		[NotNull] public static string RES_TOK_19687 { get { return RC.GetStr("RES_TOK_19687"); } }
		[NotNull] public static string RES_TOK_19688 { get { return RC.GetStr("RES_TOK_19688"); } }
		[NotNull] public static string RES_TOK_19689 { get { return RC.GetStr("RES_TOK_19689"); } }
		[NotNull] public static string RES_TOK_1969 { get { return RC.GetStr("RES_TOK_1969"); } }
		[NotNull] public static string RES_TOK_19690 { get { return RC.GetStr("RES_TOK_19690"); } }
		[NotNull] public static string RES_TOK_19691 { get { return RC.GetStr("RES_TOK_19691"); } }
		[NotNull] public static string RES_TOK_19692 { get { return RC.GetStr("RES_TOK_19692"); } }
		[NotNull] public static string RES_TOK_19693 { get { return RC.GetStr("RES_TOK_19693"); } }
		[NotNull] public static string RES_TOK_19694 { get { return RC.GetStr("RES_TOK_19694"); } }
		[NotNull] public static string RES_TOK_19695 { get { return RC.GetStr("RES_TOK_19695"); } }
		[NotNull] public static string RES_TOK_19696 { get { return RC.GetStr("RES_TOK_19696"); } }
		[NotNull] public static string RES_TOK_19697 { get { return RC.GetStr("RES_TOK_19697"); } }
		[NotNull] public static string RES_TOK_19698 { get { return RC.GetStr("RES_TOK_19698"); } }
		[NotNull] public static string RES_TOK_19699 { get { return RC.GetStr("RES_TOK_19699"); } }
		/// <summary>
		/// RES_TOK_197 follows RES_TOK_19699 for the same reason RES_TOK_196 followed
		/// RES_TOK_19599: at the third digit, 7 is greater than 6. As the shortest key starting
		/// with 197, it comes before every other key with that start.
		/// </summary>
		[NotNull] public static string RES_TOK_197 { get { return RC.GetStr("RES_TOK_197"); } }
		/// <summary>
		/// RES_TOK_1970 onward repeat the pattern, with each four-digit key placed directly before
		/// the five-digit keys that extend it.
		/// </summary>
		[NotNull] public static string RES_TOK_1970 { get { return RC.GetStr("RES_TOK_1970"); } }
		[NotNull] public static string RES_TOK_19700 { get { return RC.GetStr("RES_TOK_19700"); } }
		[NotNull] public static string RES_TOK_19701 { get { return RC.GetStr("RES_TOK_19701"); } }
		[NotNull] public static string RES_TOK_19702 { get { return RC.GetStr("RES_TOK_19702"); } }
		[NotNull] public static string RES_TOK_19703 { get { return RC.GetStr("RES_TOK_19703"); } }
		[NotNull] public static string RES_TOK_19704 { get { return RC.GetStr("RES_TOK_19704"); } }
		[NotNull] public static string RES_TOK_19705 { get { return RC.GetStr("RES_TOK_19705"); } }
		[NotNull] public static string RES_TOK_19706 { get { return RC.GetStr("RES_TOK_19706"); } }
		[NotNull] public static string RES_TOK_19707 { get { return RC.GetStr("RES_TOK_19707"); } }
		[NotNull] public static string RES_TOK_19708 { get { return RC.GetStr("RES_TOK_19708"); } }
		[NotNull] public static string RES_TOK_19709 { get { return RC.GetStr("RES_TOK_19709"); } }
		[NotNull] public static string RES_TOK_1971 { get { return RC.GetStr("RES_TOK_1971"); } }
		[NotNull] public static string RES_TOK_19710 { get { return RC.GetStr("RES_TOK_19710"); } }
		[NotNull] public static string RES_TOK_19711 { get { return RC.GetStr("RES_TOK_19711"); } }
		[NotNull] public static string RES_TOK_19712 { get { return RC.GetStr("RES_TOK_19712"); } }
		[NotNull] public static string RES_TOK_19713 { get { return RC.GetStr("RES_TOK_19713"); } }
		[NotNull] public static string RES_TOK_19714 { get { return RC.GetStr("RES_TOK_19714"); } }
		[NotNull] public static string RES_TOK_19715 { get { return RC.GetStr("RES_TOK_19715"); } }
		[NotNull] public static string RES_TOK_19716 { get { return RC.GetStr("RES_TOK_19716"); } }
		[NotNull] public static string RES_TOK_19717 { get { return RC.GetStr("RES_TOK_19717"); } }
		[NotNull] public static string RES_TOK_19718 { get { return RC.GetStr("RES_TOK_19718"); } }
		[NotNull] public static string RES_TOK_19719 { get { return RC.GetStr("RES_TOK_19719"); } }
		[NotNull] public static string RES_TOK_1972 { get { return RC.GetStr("RES_TOK_1972"); } }
		[NotNull] public static string RES_TOK_19720 { get { return RC.GetStr("RES_TOK_19720"); } }
		[NotNull] public static string RES_TOK_19721 { get { return RC.GetStr("RES_TOK_19721"); } }
		[NotNull] public static string RES_TOK_19722 { get { return RC.GetStr("RES_TOK_19722"); } }
		[NotNull] public static string RES_TOK_19723 { get { return RC.GetStr("RES_TOK_19723"); } }
		[NotNull] public static string RES_TOK_19724 { get { return RC.GetStr("RES_TOK_19724"); } }
		[NotNull] public static string RES_TOK_19725 { get { return RC.GetStr("RES_TOK_19725"); } }
		[NotNull] public static string RES_TOK_19726 { get { return RC.GetStr("RES_TOK_19726"); } }
		[NotNull] public static string RES_TOK_19727 { get { return RC.GetStr("RES_TOK_19727"); } }
		[NotNull] public static string RES_TOK_19728 { get { return RC.GetStr("RES_TOK_19728"); } }
		[NotNull] public static string RES_TOK_19729 { get { return RC.GetStr("RES_TOK_19729"); } }
		[NotNull] public static string RES_TOK_1973 { get { return RC.GetStr("RES_TOK_1973"); } }
		[NotNull] public static string RES_TOK_19730 { get { return RC.GetStr("RES_TOK_19730"); } }
		[NotNull] public static string RES_TOK_19731 { get { return RC.GetStr("RES_TOK_19731"); } }
		[NotNull] public static string RES_TOK_19732 { get { return RC.GetStr("RES_TOK_19732"); } }
		[NotNull] public static string RES_TOK_19733 { get { return RC.GetStr("RES_TOK_19733"); } }
		[NotNull] public static string RES_TOK_19734 { get { return RC.GetStr("RES_TOK_19734"); } }
		[NotNull] public static string RES_TOK_19735 { get { return RC.GetStr("RES_TOK_19735"); } }
		[NotNull] public static string RES_TOK_19736 { get { return RC.GetStr("RES_TOK_19736"); } }
		[NotNull] public static string RES_TOK_19737 { get { return RC.GetStr("RES_TOK_19737"); } }
		[NotNull] public static string RES_TOK_19738 { get { return RC.GetStr("RES_TOK_19738"); } }
		[NotNull] public static string RES_TOK_19739 { get { return RC.GetStr("RES_TOK_19739"); } }
		[NotNull] public static string RES_TOK_1974 { get { return RC.GetStr("RES_TOK_1974"); } }
		[NotNull] public static string RES_TOK_19740 { get { return RC.GetStr("RES_TOK_19740"); } }
		[NotNull] public static string RES_TOK_19741 { get { return RC.GetStr("RES_TOK_19741"); } }
		[NotNull] public static string RES_TOK_19742 { get { return RC.GetStr("RES_TOK_19742"); } }
		[NotNull] public static string RES_TOK_19743 { get { return RC.GetStr("RES_TOK_19743"); } }
		[NotNull] public static string RES_TOK_19744 { get { return RC.GetStr("RES_TOK_19744"); } }
		[NotNull] public static string RES_TOK_19745 { get { return RC.GetStr("RES_TOK_19745"); } }
		[NotNull] public static string RES_TOK_19746 { get { return RC.GetStr("RES_TOK_19746"); } }
		[NotNull] public static string RES_TOK_19747 { get { return RC.GetStr("RES_TOK_19747"); } }
		[NotNull] public static string RES_TOK_19748 { get { return RC.GetStr("RES_TOK_19748"); } }
		[NotNull] public static string RES_TOK_19749 { get { return RC.GetStr("RES_TOK_19749"); } }
		[NotNull] public static string RES_TOK_1975 { get { return RC.GetStr("RES_TOK_1975"); } }
		[NotNull] public static string RES_TOK_19750 { get { return RC.GetStr("RES_TOK_19750"); } }
		[NotNull] public static string RES_TOK_19751 { get { return RC.GetStr("RES_TOK_19751"); } }
		[NotNull] public static string RES_TOK_19752 { get { return RC.GetStr("RES_TOK_19752"); } }
		[NotNull] public static string RES_TOK_19753 { get { return RC.GetStr("RES_TOK_19753"); } }
		[NotNull] public static string RES_TOK_19754 { get { return RC.GetStr("RES_TOK_19754"); } }
		[NotNull] public static string RES_TOK_19755 { get { return RC.GetStr("RES_TOK_19755"); } }
		[NotNull] public static string RES_TOK_19756 { get { return RC.GetStr("RES_TOK_19756"); } }
		[NotNull] public static string RES_TOK_19757 { get { return RC.GetStr("RES_TOK_19757"); } }
		[NotNull] public static string RES_TOK_19758 { get { return RC.GetStr("RES_TOK_19758"); } }
		[NotNull] public static string RES_TOK_19759 { get { return RC.GetStr("RES_TOK_19759"); } }
		[NotNull] public static string RES_TOK_1976 { get { return RC.GetStr("RES_TOK_1976"); } }
		[NotNull] public static string RES_TOK_19760 { get { return RC.GetStr("RES_TOK_19760"); } }
		[NotNull] public static string RES_TOK_19761 { get { return RC.GetStr("RES_TOK_19761"); } }
		[NotNull] public static string RES_TOK_19762 { get { return RC.GetStr("RES_TOK_19762"); } }
		[NotNull] public static string RES_TOK_19763 { get { return RC.GetStr("RES_TOK_19763"); } }
		[NotNull] public static string RES_TOK_19764 { get { return RC.GetStr("RES_TOK_19764"); } }
		[NotNull] public static string RES_TOK_19765 { get { return RC.GetStr("RES_TOK_19765"); } }
		[NotNull] public static string RES_TOK_19766 { get { return RC.GetStr("RES_TOK_19766"); } }
		[NotNull] public static string RES_TOK_19767 { get { return RC.GetStr("RES_TOK_19767"); } }
		[NotNull] public static string RES_TOK_19768 { get { return RC.GetStr("RES_TOK_19768"); } }
		[NotNull] public static string RES_TOK_19769 { get { return RC.GetStr("RES_TOK_19769"); } }
		/// <summary>
		/// RES_TOK_1977 is followed by only eight keys, RES_TOK_19770 to RES_TOK_19777, rather than
		/// the ten that follow each earlier four-digit key, because the five-digit run ends at
		/// 19777.
		/// </summary>
		[NotNull] public static string RES_TOK_1977 { get { return RC.GetStr("RES_TOK_1977"); } }
		[NotNull] public static string RES_TOK_19770 { get { return RC.GetStr("RES_TOK_19770"); } }
		[NotNull] public static string RES_TOK_19771 { get { return RC.GetStr("RES_TOK_19771"); } }
		[NotNull] public static string RES_TOK_19772 { get { return RC.GetStr("RES_TOK_19772"); } }
		[NotNull] public static string RES_TOK_19773 { get { return RC.GetStr("RES_TOK_19773"); } }
		[NotNull] public static string RES_TOK_19774 { get { return RC.GetStr("RES_TOK_19774"); } }
		[NotNull] public static string RES_TOK_19775 { get { return RC.GetStr("RES_TOK_19775"); } }
		[NotNull] public static string RES_TOK_19776 { get { return RC.GetStr("RES_TOK_19776"); } }
		/// <summary>
		/// RES_TOK_19777 is the highest five-digit key here and the last in name order. Like every
		/// getter above, it calls RC.GetStr on each read, so a caller wanting the same string
		/// across several uses can read it once into a local.
		/// </summary>
		[NotNull] public static string RES_TOK_19777 { get { return RC.GetStr("RES_TOK_19777"); } }
	}

}
